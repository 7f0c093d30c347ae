/*
 * Holds one reading of a device's identity, revisions, status flags and radio settings.
 * ReadAdvancedDeviceInfo fills it from the hardware info reply and from separate article number,
 * MAC ID, channel and net ID requests.
 */
namespace BrisaZo.Hardware
{
    public class AdvancedDeviceInfo
    {
        public FactoryDeviceType FactoryDeviceType { get; init; }
        public UserDeviceType UserDeviceType { get; init; }
        public RadioRegion RadioRegion { get; init; }
        
        public byte HardwareRevision { get; init; }
        public byte BootloaderRevision { get; init; }
        public byte FirmwareRevision { get; init; }
        public byte FirmwarePubKeyNumber { get; init; }
        public ProductionTestState ProductionTestState { get; init; }
        public bool BootloaderRunning { get; init; }
        /// <summary>
        /// True only when the flag byte has bit 3 set and bit 2 clear, so it implies
        /// BootloaderRunning.
        /// </summary>
        public bool FirmwareRequired { get; init; }
        public bool InvalidSignature { get; init; }

        public string ProductNo { get; init; }
        public string RadioMacId { get; init; }
        public int HfChannel { get; init; }
        public string AndonNetId { get; init; }
    }
}
