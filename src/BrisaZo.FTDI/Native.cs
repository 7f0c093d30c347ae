/*
 * Declares the driver's constants, its status codes and its P/Invoke entry points in ftd2xx.dll.
 * Every call returns an FT_STATUS, and callers pass that status to
 * FtdiException.ThrowOnStatusError. The purge flags are bits, so RX | TX gives 3 and clears both
 * queues.
 */
using System;
using System.Runtime.InteropServices;
using static BrisaZo.FTDI.Native;

namespace BrisaZo.FTDI;

internal class Native
{
    public const uint FT_OPEN_BY_SERIAL_NUMBER = 1;

    public const uint FT_FLAGS_OPENED = 1;

    public const uint FT_PURGE_RX = 1;
    public const uint FT_PURGE_TX = 2;

    /// <summary>
    /// Values run in order from 0; FtdiStatus mirrors this order for its numeric cast.
    /// </summary>
    public enum FT_STATUS
    {
        FT_OK = 0,
        FT_INVALID_HANDLE,
        FT_DEVICE_NOT_FOUND,
        FT_DEVICE_NOT_OPENED,
        FT_IO_ERROR,
        FT_INSUFFICIENT_RESOURCES,
        FT_INVALID_PARAMETER,
        FT_INVALID_BAUD_RATE,

        FT_DEVICE_NOT_OPENED_FOR_ERASE,
        FT_DEVICE_NOT_OPENED_FOR_WRITE,
        FT_FAILED_TO_WRITE_DEVICE,
        FT_EEPROM_READ_FAILED,
        FT_EEPROM_WRITE_FAILED,
        FT_EEPROM_ERASE_FAILED,
        FT_EEPROM_NOT_PRESENT,
        FT_EEPROM_NOT_PROGRAMMED,
        FT_INVALID_ARGS,
        FT_NOT_SUPPORTED,
        FT_OTHER_ERROR
    };

    public const byte FT_PARITY_NONE = 0;
    public const byte FT_STOP_BITS_1 = 0;
    public const byte FT_BITS_8 = 8;
    public const byte FT_FLOW_NONE = 0;

    [DllImport("ftd2xx.dll")]
    internal static extern FT_STATUS FT_CreateDeviceInfoList(out uint numDevs);

    /// <summary>
    /// The driver writes the serial and description into unmanaged buffers that the caller
    /// allocates and passes as pointers.
    /// </summary>
    [DllImport("ftd2xx.dll")]
    internal static extern FT_STATUS FT_GetDeviceInfoDetail(
        int index,
        out uint flags,
        out uint type,
        out uint deviceId,
        out uint deviceLocationId,
        IntPtr serialNumberPtr,
        IntPtr descriptionPtr,
        out IntPtr handle);

    /// <summary>
    /// With FT_OPEN_BY_SERIAL_NUMBER, the string is marshalled as ANSI and matched against the
    /// device serial.
    /// </summary>
    [DllImport("ftd2xx.dll", CharSet = CharSet.Ansi)]
    internal static extern FT_STATUS FT_OpenEx(string serialNumber, uint type, out IntPtr handle);

    [DllImport("ftd2xx.dll")]
    internal static extern FT_STATUS FT_SetTimeouts(IntPtr handle, uint readTimeout, uint writeTimeout);

    [DllImport("ftd2xx.dll")]
    internal static extern FT_STATUS FT_SetBaudRate(IntPtr handle, uint baudRate);

    [DllImport("ftd2xx.dll")]
    internal static extern FT_STATUS FT_SetDataCharacteristics(IntPtr handle, byte wordLength, byte stopBits, byte parity);

    [DllImport("ftd2xx.dll")]
    internal static extern FT_STATUS FT_SetFlowControl(IntPtr handle, byte flowControl, byte xon, byte xoff);

    [DllImport("ftd2xx.dll")]
    internal static extern FT_STATUS FT_Purge(IntPtr handle, uint mask);

    [DllImport("ftd2xx.dll")]
    internal static extern FT_STATUS FT_Close(IntPtr handle);

    /// <summary>
    /// Read and write can return OK after transferring fewer bytes than requested when a timeout
    /// elapses, so callers compare the returned counts.
    /// </summary>
    [DllImport("ftd2xx.dll")]
    internal static extern FT_STATUS FT_Write(IntPtr handle, byte[] buffer, uint bytesToWrite, out uint written);

    [DllImport("ftd2xx.dll")]
    internal static extern FT_STATUS FT_Read(IntPtr handle, byte[] buffer, uint bytesToRead, out uint bytesReturned);

    /// <summary>
    /// Reports how many bytes are waiting in the receive queue and the transmit queue.
    /// </summary>
    [DllImport("ftd2xx.dll")]
    internal static extern FT_STATUS FT_GetStatus(IntPtr handle, out uint amountInRxQueue, out uint amountInTxQueue, out uint eventStatus);
}
