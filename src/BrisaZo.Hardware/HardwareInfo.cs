/*
 * Immutable snapshot of a device's identity and state: its device types and radio region,
 * single-byte revision numbers, production test state, and boot and firmware status flags.
 */
namespace BrisaZo.Hardware;

#nullable disable

public record HardwareInfo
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
    public bool FirmwareRequired { get; init; }
    public bool InvalidSignature { get; init; }
}
