/*
 * Event data that carries the info of a detected device.
 */
using BrisaZo.Hardware;

namespace BrisaZo.Controls;

public class DeviceDetectedEventArgs : EventArgs
{
    public BrisaZoDeviceInfo DeviceInfo { get; set; }
}
