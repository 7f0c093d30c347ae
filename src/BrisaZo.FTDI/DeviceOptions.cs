/*
 * Holds per-open settings; only the baud rate is configurable, and it defaults to 115200.
 */
namespace BrisaZo.FTDI;

public record DeviceOptions
{
    public uint BaudRate { get; set; } = 115200;
}
