using BrisaZo.FTDI;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrisaZo.Tests;

/// <summary>
/// Plugs devices into the ftd2xx stand-in (libftd2xx.so on LD_LIBRARY_PATH) by writing its device
/// file. A device keeps its settings for the life of the test process, so each test uses serials
/// of its own.
/// </summary>
internal static class StandIn
{
    private static readonly string DevicesFile = Path.Combine(Path.GetTempPath(), "brisazo-tests-devices.txt");

    static StandIn() => Environment.SetEnvironmentVariable("BRISAZO_FTD2XX_DEVICES", DevicesFile);

    public static void Plug(params string[] lines) => File.WriteAllLines(DevicesFile, lines);

    public static string Receiver(string serial) => $"{serial} | GARNELIA Transceiver | 1 | 5 | 1 | 0 | app | 5";

    public static string Box5(string serial, string state = "app", int revisionAfterUpdate = 5) =>
        $"{serial} | GARNELIA BrisaZoBOX | 3 | 3 | 1 | 1 | {state} | {revisionAfterUpdate}";

    public static string Box2(string serial) => $"{serial} | GARNELIA BrisaZoBOX | 2 | 5 | 1 | 0 | app | 5";
}

/// <summary>
/// Passes every call on to the real device and records the type of each command sent.
/// </summary>
internal class RecordingDevice : IDevice
{
    private readonly IDevice _device;

    public RecordingDevice(IDevice device) => _device = device;

    public List<byte> SentTypes { get; } = new();

    public DeviceMessage WriteCommand(DeviceMessage deviceMessage, byte expectedReplyMsgType, byte? expectedPayloadLength = null)
    {
        SentTypes.Add(deviceMessage.MsgType);
        return _device.WriteCommand(deviceMessage, expectedReplyMsgType, expectedPayloadLength);
    }

    public void Close() => _device.Close();
    public byte ReadByte() => _device.ReadByte();
    public void Write(byte[] buffer) => _device.Write(buffer);
    public DeviceMessage ReadMessage(TimeSpan? readTimeout = default) => _device.ReadMessage(readTimeout);
    public void Dispose() => _device.Dispose();
}

/// <summary>
/// Answers the next message box from a timer that ticks in the box's own modal loop.
/// </summary>
internal static class MessageBoxes
{
    public static void AnswerNext(DialogResult answer)
    {
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (_, _) =>
        {
            var box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal);
            if (box == null)
                return;
            timer.Dispose();
            box.DialogResult = answer;
        };
        timer.Start();
    }
}
