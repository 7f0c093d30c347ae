/*
 * Root object of a firmware update document, holding its list of per-device entries.
 */
using System.Collections.Generic;

namespace BrisaZo.Models
{
    public class FirmwareUpdateDocument
    {
        public List<DeviceFirmwareUpdate> Devices { get; set; }
    }
}
