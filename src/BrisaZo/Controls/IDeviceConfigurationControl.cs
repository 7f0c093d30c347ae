/*
 * Contracts for pages that edit one device's configuration: load by serial number, save back,
 * import a StoredDeviceConfig, list valid factory types, react on page load. Export is separate,
 * so only some pages must produce a config.
 */
using BrisaZo.Hardware;

using BrisaZo.Hardware.Config;

namespace BrisaZo.Controls
{
    public interface IDeviceConfigurationControl
    {
        string SerialNumber { get; }

        string RadioMacId { get; }
        void LoadConfigurationFromDevice(string serialNumber);
        void SaveToDevice();
        void ImportFromStoredConfig(StoredDeviceConfig storedDeviceConfig);
        FactoryDeviceType[] GetValidFactoryDeviceTypes();
        void DialogPageLoaded();
    }

    public interface IDeviceConfigurationExportControl
    {
        StoredDeviceConfig GetExportConfig();
    }
}
