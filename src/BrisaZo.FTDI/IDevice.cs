/*
 * The device operations exposed to callers; disposing an instance closes its handle.
 */
using System;

namespace BrisaZo.FTDI;

public interface IDevice : IDisposable
{
    void Close();
    byte ReadByte();
    void Write(byte[] buffer);
    DeviceMessage ReadMessage(TimeSpan? readTimeout = default);
    DeviceMessage WriteCommand(DeviceMessage deviceMessage, byte expectedReplyMsgType, byte? expectedPayloadLength = null);
}
