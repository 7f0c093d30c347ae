/*
 * Byte values of the YModem protocol control characters, one per member.
 */
using BrisaZo.FTDI;

namespace BrisaZo.Firmware
{
    public enum YModemCommand
    {
        SOH = 0x01,
        STX = 0x02,
        EOT = 0x04,
        ACK = 0x06,
        NAK = 0x15,
        CAN = 0x18,
        C = 0x43
    }
}
