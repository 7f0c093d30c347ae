/*
 * Bundles the three parts of a firmware image so they can be passed around together; only the
 * binary is required.
 */
using System;

namespace BrisaZo.Models
{
    public class FirmwareFilesCollection
    {
        public byte[] FirmwareBinary { get; set; }
        public byte[] FirmwareParams { get; set; }
        public byte[] FirmwareSignature { get; set; }

        public FirmwareFilesCollection(byte[] firmwareBinary, byte[] firmwareParams, byte[] firmwareSignature)
        {
            // A null binary throws ArgumentNullException at once, while a null params or signature
            // array is stored as given.
            FirmwareBinary = firmwareBinary ?? throw new ArgumentNullException(nameof(firmwareBinary));
            FirmwareParams = firmwareParams;
            FirmwareSignature = firmwareSignature;
        }
    }
}
