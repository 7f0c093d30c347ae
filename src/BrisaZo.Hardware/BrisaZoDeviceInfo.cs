/*
 * Carries the identity and firmware state copied from each device that GetDeviceInfoList could
 * briefly open, keyed by USB serial number.
 */
namespace BrisaZo.Hardware
{
    public class BrisaZoDeviceInfo
    {
        public string SerialNumber { get; set; }
        public FactoryDeviceType FactoryDeviceType { get; set; }
        public UserDeviceType UserDeviceType { get; set; }
        public string RadioMacId { get; set; }
        public bool BootloaderRunning { get; set; }
        public byte FirmwareRevision { get; set; }
        public byte FirmwarePubKeyNumber { get; set; }
    }
}
