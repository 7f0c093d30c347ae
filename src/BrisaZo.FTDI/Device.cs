/*
 * Drives one serial-bridge handle: static methods list bridges and open one by serial number, and
 * instances exchange framed messages over it. A frame is a type byte, a length byte, the payload
 * and an XOR checksum of everything before it; Write(byte, byte[]) builds one, and ReadMessage
 * parses one by reading the two-byte header and then length plus one bytes. WriteCommand sends one
 * frame and then reads and validates exactly one reply. Every handle operation takes one static
 * lock shared by all instances, so calls on different devices are serialized too, and locked
 * methods can call each other because the lock is reentrant.
 */
using BrisaZo.FTDI.Extensions;
using Polly;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using static BrisaZo.FTDI.Native;

namespace BrisaZo.FTDI;

public partial class Device : IDevice
{
    /// <summary>
    /// Counts retries after the first failure, so FT_OpenEx runs at most five times.
    /// </summary>
    private const int UsbRetryAttempts = 4;

    /// <summary>
    /// Each open retry and each listing pass waits a random span between these bounds.
    /// </summary>
    private static readonly TimeSpan UsbRetryDelayMinimum = TimeSpan.FromMilliseconds(40);
    private static readonly TimeSpan UsbRetryDelayMaximum = TimeSpan.FromMilliseconds(60);

    private static TimeSpan DefaultReadTimeout { get; } = TimeSpan.FromMilliseconds(1000);
    private static TimeSpan DefaultWriteTimeout { get; } = TimeSpan.FromMilliseconds(1000);

    private static readonly Random _rnd = new();
    private static readonly object _lockObject = new();
    private readonly IntPtr _deviceHandle;
    private bool _disposedValue;
    /// <summary>
    /// These hold the timeouts last accepted by the driver, so SetTimeout can skip the native call
    /// when nothing changes.
    /// </summary>
    private TimeSpan _readTimeout;
    private TimeSpan _writeTimeout;

    private Device(IntPtr deviceHandle, TimeSpan readTimeout, TimeSpan writeTimeout)
    {
        _deviceHandle = deviceHandle;
        _readTimeout = readTimeout;
        _writeTimeout = writeTimeout;
    }

    /// <summary>
    /// Writes provided command to the ESP32 and waits for it to respond with `expectedReplyMsgType`.
    /// If response is received then `expectedPayloadLength` is checked and DeviceMessage is returned.
    /// In other case an exception is thrown.
    /// </summary>
    /// <param name="deviceMessage">Message to send.</param>
    /// <param name="expectedReplyMsgType">Expected reply message type</param>
    /// <param name="expectedPayloadLength">Expected reply payload length. If null check is skipped</param>
    /// <returns>DeviceMessage response</returns>
    /// <exception cref="Exception"></exception>
    public DeviceMessage WriteCommand(DeviceMessage deviceMessage, byte expectedReplyMsgType, byte? expectedPayloadLength)
    {
        return WriteCommand(deviceMessage.MsgType, deviceMessage.Payload, expectedReplyMsgType, expectedPayloadLength);
    }

    /// <summary>
    /// Bytes already in either queue would be read as part of the reply, so the call throws rather
    /// than sending, and it does not purge them. A type or length mismatch throws only after the
    /// whole reply frame has been read. The expected length counts payload bytes only, not the
    /// checksum.
    /// </summary>
    public DeviceMessage WriteCommand(byte msgType, byte[] payload, byte expectedReplyMsgType, byte? expectedPayloadLength)
    {
        lock (_lockObject)
        {
            var status = FT_GetStatus(_deviceHandle, out var inRx, out var inTx, out _);
            FtdiException.ThrowOnStatusError(status, nameof(FT_GetStatus));
            if (inRx > 0)
            {
                throw new Exception(_T.NT("Rx queue is not empty"));
            }

            if (inTx > 0)
            {
                throw new Exception(_T.NT("Tx queue is not empty"));
            }

            Write(msgType, payload);

            var reply = ReadMessage();
            if (reply.MsgType != expectedReplyMsgType)
            {
                throw new Exception(_T.NT($"Expected reply with msg type {expectedReplyMsgType}, received {reply.MsgType}"));
            }

            if (expectedPayloadLength != null && reply.Payload.Length != expectedPayloadLength)
            {
                throw new Exception(_T.NT($"Expected reply with length of {expectedPayloadLength} bytes, received {reply.Payload.Length} bytes"));
            }
            return reply;
        }
    }

    /// <summary>
    /// A null argument keeps the current value. The cached fields change only after FT_SetTimeouts
    /// succeeds, so a failed call leaves them matching the driver. Milliseconds are truncated, so
    /// 1500.7 ms is sent as 1500.
    /// </summary>
    private void SetTimeout(TimeSpan? readTimeout = null, TimeSpan? writeTimeout = null)
    {
        lock (_lockObject)
        {
            var newReadTimeout = readTimeout ?? _readTimeout;
            var newWriteTimeout = writeTimeout ?? _writeTimeout;
            if (newReadTimeout != _readTimeout || newWriteTimeout != _writeTimeout)
            {
                var status = FT_SetTimeouts(_deviceHandle, (uint)newReadTimeout.TotalMilliseconds, (uint)newWriteTimeout.TotalMilliseconds);
                FtdiException.ThrowOnStatusError(status, nameof(FT_SetTimeouts));
                _readTimeout = newReadTimeout;
                _writeTimeout = newWriteTimeout;
            }
        }
    }

    /// <summary>
    /// The driver can report success with fewer bytes written when the write timeout elapses, so a
    /// short count becomes a TimeoutException; the second check covers a count above the buffer
    /// length.
    /// </summary>
    public void Write(byte[] buffer)
    {
        lock (_lockObject)
        {
            var status = FT_Write(_deviceHandle, buffer, (uint)buffer.Length, out uint written);
            FtdiException.ThrowOnStatusError(status, nameof(FT_Write));
            if (written < buffer.Length)
            {
                throw new TimeoutException(_T.NT($"{nameof(FT_Write)} did not complete, {written} of {buffer.Length} bytes written"));
            }
            if (written != buffer.Length)
            {
                throw new Exception(_T.NT($"Written {written} instead of {buffer.Length} bytes"));
            }
        }
    }

    /// <summary>
    /// Uses the read timeout currently in effect. This is normally the default, but after a
    /// ReadMessage that failed on its header it is still that call's timeout. No byte within the
    /// timeout throws TimeoutException.
    /// </summary>
    public byte ReadByte()
    {
        lock (_lockObject)
        {
            var buffer = new byte[1];
            var status = FT_Read(_deviceHandle, buffer, 1, out uint bytesReturned);
            FtdiException.ThrowOnStatusError(status, nameof(FT_Read));
            if (bytesReturned != 1)
            {
                throw new TimeoutException();
            }
            return buffer[0];
        }
    }

    /// <summary>
    /// A null payload gives a three-byte frame. Example: type 0x01 with payload {0x02} gives 01 01
    /// 02 followed by the checksum 01^01^02 = 02. A payload longer than 255 bytes wraps the length
    /// byte, and CopyTo then throws because the frame is too short.
    /// </summary>
    private void Write(byte msgType, byte[] payload)
    {
        lock (_lockObject)
        {
            var size = (byte)(payload?.Length ?? 0);
            var newPayload = new byte[size + 3];
            newPayload[0] = msgType;
            newPayload[1] = size;
            payload?.CopyTo(newPayload, 2);
            newPayload[newPayload.GetUpperBound(0)] = CalculateChecksum(newPayload, true);
            Write(newPayload);
        }
    }

    /// <summary>
    /// The optional timeout applies only while waiting for the two header bytes. The payload and
    /// checksum are then read with the default timeout. A zero-length payload is returned as an
    /// empty array, not null.
    /// </summary>
    public DeviceMessage ReadMessage(TimeSpan? readTimeout = default)
    {
        lock (_lockObject)
        {
            var header = new byte[2];
            SetTimeout(readTimeout ?? DefaultReadTimeout);
            var status = FT_Read(_deviceHandle, header, (uint)header.Length, out uint bytesReturned);
            FtdiException.ThrowOnStatusError(status, nameof(FT_Read));
            if (bytesReturned < 2)
            {
                throw new TimeoutException(_T.NT($"{nameof(FT_Read)} did not complete, {bytesReturned} of {header.Length} bytes read"));
            }
            if (bytesReturned != 2)
            {
                throw new Exception(_T.NT($"Device returned {bytesReturned} bytes within timeout, 2 bytes are required to be a valid header"));
            }

            var payloadLength = header[1] + 1; // Extra byte for checksum.
            var payload = new byte[payloadLength];
            SetTimeout(DefaultReadTimeout);
            status = FT_Read(_deviceHandle, payload, (uint)payload.Length, out bytesReturned);
            FtdiException.ThrowOnStatusError(status, nameof(FT_Read));
            if (bytesReturned < payloadLength)
            {
                throw new TimeoutException(_T.NT($"{nameof(FT_Read)} did not complete, {bytesReturned} of {payload.Length} bytes read"));
            }
            if (bytesReturned != payloadLength)
            {
                throw new Exception(_T.NT($"Device returned {bytesReturned} of {payloadLength} bytes in payload"));
            }

            // The checksum covers the header and payload but not itself. Example: header 05 02 and
            // payload 0A 0B give 05^02^0A^0B = 06, so the last byte must be 06.
            var checksum = CalculateChecksum(header, payload, true);
            if (checksum != payload[payload.GetUpperBound(0)])
            {
                throw new Exception(_T.NT("Device returned bad checksum"));
            }

            var finalPayload = payload.Take(payloadLength - 1).ToArray();

            return new DeviceMessage(header[0], finalPayload);
        }
    }

    private static byte CalculateChecksum(byte[] header, byte[] payload, bool ignoreLastByte)
    {
        return CalculateChecksum(header.Concat(payload).ToArray(), ignoreLastByte);
    }

    /// <summary>
    /// XORs every byte, optionally skipping the last one, which is where frames keep their
    /// checksum.
    /// </summary>
    private static byte CalculateChecksum(byte[] buffer, bool ignoreLastByte)
    {
        byte checksum = 0;
        for (int i = buffer.GetLowerBound(0); i <= buffer.GetUpperBound(0) + (ignoreLastByte ? -1 : 0); ++i)
        {
            checksum ^= buffer[i];
        }
        return checksum;
    }

    private void CheckObjectDisposed()
    {
        if (_disposedValue)
        {
            throw new ObjectDisposedException(_T.NT("Object is disposed"));
        }
    }

    /// <summary>
    /// Close runs on both the Dispose path and the finalizer path. The flag is set only after Close
    /// returns, so if Close throws, a later call tries again.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!_disposedValue)
        {
            Close();
            _disposedValue = true;
        }
    }

    ~Device()
    {
        Dispose(false);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// After opening, sets 1000 ms timeouts, the baud rate from options, 8 data bits, 1 stop bit,
    /// no parity and no flow control, then purges both queues so old bytes cannot come before the
    /// first command. Any failure closes the handle before rethrowing. The new instance caches the
    /// same timeouts that were just set.
    /// </summary>
    public static Device Open(string serialNumber, DeviceOptions options)
    {
        lock (_lockObject)
        {
            //-- FT_STATUS Firmware error is thrown from FT_OPen, if USB device reported an error (disabled/no EEPROM/etc).
            //-- Retry because USB device might be re-enumerating and handle is not valid at the moment.
            var policy = Policy.Handle<FtdiException>(exception => exception.Status == FtdiStatus.DeviceNotOpened)
                               .WaitAndRetry(UsbRetryAttempts, _ => _rnd.NextTimeSpan(UsbRetryDelayMinimum, UsbRetryDelayMaximum));

            var deviceHandle = policy.Execute(() => OpenInternal(serialNumber));

            try
            {
                FtdiException.ThrowOnStatusError(FT_SetTimeouts(deviceHandle, (uint)DefaultReadTimeout.TotalMilliseconds, (uint)DefaultWriteTimeout.TotalMilliseconds), nameof(FT_SetTimeouts));
                FtdiException.ThrowOnStatusError(FT_SetBaudRate(deviceHandle, options.BaudRate), nameof(FT_SetBaudRate));
                FtdiException.ThrowOnStatusError(FT_SetDataCharacteristics(deviceHandle, FT_BITS_8, FT_STOP_BITS_1, FT_PARITY_NONE), nameof(FT_SetDataCharacteristics));
                FtdiException.ThrowOnStatusError(FT_SetFlowControl(deviceHandle, FT_FLOW_NONE, 0, 0), nameof(FT_SetFlowControl));
                FtdiException.ThrowOnStatusError(FT_Purge(deviceHandle, FT_PURGE_RX | FT_PURGE_TX), nameof(FT_Purge));

                return new Device(deviceHandle, DefaultReadTimeout, DefaultWriteTimeout);
            }
            catch (Exception)
            {
                FT_Close(deviceHandle);
                throw;
            }
        }
    }

    public static IntPtr OpenInternal(string serialNumber)
    {
        var status = FT_OpenEx(serialNumber, FT_OPEN_BY_SERIAL_NUMBER, out IntPtr deviceHandle);
        FtdiException.ThrowOnStatusError(status, nameof(FT_OpenEx));
        return deviceHandle;
    }

    /// <summary>
    /// For some reason FT_CreateDeviceInfoList returns all FTDI devices multiple times in a list.
    /// Also, it can throw FT_INVALID_HANDLE if device is powered off, or just throw random error,
    /// so some retry logic is required here.
    /// </summary>
    /// <param name="withRetry">
    /// On some computers(i5-10400T) listing devices might throw exceptions for random reason. First_5 attempts is free to
    /// settle down, and if after that there is still exception, then this method will throw an exception.
    /// </param>
    /// <returns>List of detected FTDI devices</returns>
    /// <exception cref="FtdiException">When there is a problem communicating with FTDI device.</exception>
    public static List<DeviceInfo> GetDeviceInfoList(bool withRetry)
    {
        // Keeps the first entry seen for each serial number across passes, so a device found in
        // any pass is included. Every pass ends with a 40–60 ms sleep, including the last one and
        // the single pass when withRetry is false, so five passes add about 200–300 ms. An
        // exception in any pass propagates and discards the entries gathered so far.
        var result = new List<DeviceInfo>();

        var pass = withRetry ? 5 : 1;
        for (var i = 1; i <= pass; ++i)
        {
            foreach (var item in GetDeviceInfoListInternal())
            {
                if (!result.Any(x => x.SerialNumber == item.SerialNumber))
                {
                    result.Add(item);
                }
            }
            _rnd.Sleep(UsbRetryDelayMinimum, UsbRetryDelayMaximum);
        }

        return result;
    }

    /// <summary>
    /// Returns false when the native library cannot be loaded or when the call returns any status
    /// other than OK. Other exceptions propagate.
    /// </summary>
    public static bool IsFtdiDriverInstalledAndWorking()
    {
        lock (_lockObject)
        {
            try
            {
                return FT_CreateDeviceInfoList(out _) == FT_STATUS.FT_OK;
            }
            catch (DllNotFoundException)
            {
                return false;
            }
        }
    }
}
