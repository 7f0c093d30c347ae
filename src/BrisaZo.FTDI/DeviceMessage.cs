/*
 * Holds one decoded frame: its type byte and its payload, without the length or checksum bytes.
 */
using System;

namespace BrisaZo.FTDI;

public record DeviceMessage
{
    public DeviceMessage(byte msgType, byte[] payload)
    {
        MsgType = msgType;
        Payload = payload;
    }

    public byte MsgType { get; init; }
    /// <summary>
    /// ESP32 payload. Can be null if there is no payload data
    /// </summary>
    public byte[] Payload { get; init; }

    public string GetHexPayload()
    {
        // Writes space-separated hex pairs, so {0x0A, 0xFF} gives "0A FF"; a null payload gives an
        // empty string.
        return Payload == null ? string.Empty : BitConverter.ToString(Payload).Replace("-", " ");
    }
}
