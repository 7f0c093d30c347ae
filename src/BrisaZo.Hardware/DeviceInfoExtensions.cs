/*
 * Recognises supported devices by comparing the description a device reports against a fixed list
 * of accepted names.
 */
using BrisaZo.FTDI;
using System.Collections.Generic;

namespace BrisaZo.Hardware;

#nullable disable

public static class DeviceInfoExtensions
{
    public static List<string> SupportedDeviceDescriptions => new List<string>()
    {
        _T.C("GARNELIA BrisaZoBOX"),
        _T.C("GARNELIA Transceiver")
    };
    public static bool IsBrisaZoDeviceDescription(this DeviceInfo deviceInfo)
    {
        // Exact, case-sensitive match against a list rebuilt on each call.
        return SupportedDeviceDescriptions.Contains(deviceInfo.Description);
    }
}
