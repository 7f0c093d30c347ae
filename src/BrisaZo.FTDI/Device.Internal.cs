/*
 * The driver calls behind Close and the device listing: FT_Close, and FT_CreateDeviceInfoList
 * followed by FT_GetDeviceInfoDetail for each index into buffers allocated here.
 */
using System.Runtime.InteropServices;
using static BrisaZo.FTDI.Native;

namespace BrisaZo.FTDI;

public partial class Device
{
    private const int SerialNumberBufferSize = 16;
    private const int DescriptionBufferSize = 64;

    private bool _closed;

    /// <summary>
    /// Dispose closes again after an explicit Close, so a closed handle is not closed twice.
    /// </summary>
    public void Close()
    {
        lock (_lockObject)
        {
            if (_closed)
            {
                return;
            }
            FtdiException.ThrowOnStatusError(FT_Close(_deviceHandle), nameof(FT_Close));
            _closed = true;
        }
    }

    private static List<DeviceInfo> GetDeviceInfoListInternal()
    {
        lock (_lockObject)
        {
            FtdiException.ThrowOnStatusError(FT_CreateDeviceInfoList(out var count), nameof(FT_CreateDeviceInfoList));

            var result = new List<DeviceInfo>();
            var serialNumberPtr = Marshal.AllocHGlobal(SerialNumberBufferSize);
            var descriptionPtr = Marshal.AllocHGlobal(DescriptionBufferSize);
            try
            {
                for (var index = 0; index < count; ++index)
                {
                    var status = FT_GetDeviceInfoDetail(index, out _, out _, out _, out _, serialNumberPtr, descriptionPtr, out _);
                    FtdiException.ThrowOnStatusError(status, nameof(FT_GetDeviceInfoDetail));
                    result.Add(new DeviceInfo
                    {
                        SerialNumber = Marshal.PtrToStringAnsi(serialNumberPtr),
                        Description = Marshal.PtrToStringAnsi(descriptionPtr),
                    });
                }
            }
            finally
            {
                Marshal.FreeHGlobal(serialNumberPtr);
                Marshal.FreeHGlobal(descriptionPtr);
            }
            return result;
        }
    }
}
