/*
 * Identifies one listed bridge; the listing removes entries with a duplicate SerialNumber.
 */
namespace BrisaZo.FTDI;

public record DeviceInfo
{
    public string SerialNumber { get; init; }
    public string Description { get; init; }
}
