/*
 * Holds one device entry of a firmware update document: factory device type, a revision byte and a
 * public key number byte.
 */
using BrisaZo.Hardware;

namespace BrisaZo.Models
{
    public class DeviceFirmwareUpdate
    {
        public FactoryDeviceType FactoryDeviceType { get; set; }
        public byte Revision { get; set; }
        public byte FirmwarePubKeyNumber { get; set; }
    }
}
