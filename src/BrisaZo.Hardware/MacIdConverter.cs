/*
 * Converts a device address between three forms: text such as "0A-1B-FF", a three-byte array, and
 * an integer from 0 to 0xFFFFFF. One shared compiled regex validates and splits the text, and both
 * integer conversions treat the first byte as the most significant.
 */
using System;
using System.Text.RegularExpressions;

namespace BrisaZo.Hardware;

#nullable disable

public static class MacIdConverter
{
    public static string FromByteArray(byte[] macId)
    {
        if (macId == null) { throw new ArgumentNullException(nameof(macId)); }
        // Accepts only zero-based arrays of exactly three bytes.
        if (macId.GetLowerBound(0) != 0 || macId.GetUpperBound(0) != 2) { throw new ArgumentOutOfRangeException(nameof(macId)); }
        // Each byte becomes two hex digits, uppercased so the result passes IsValidMacId: {0x0A,
        // 0x1B, 0xFF} gives "0A-1B-FF".
        return (
          Convert.ToString(macId[0], 16).PadLeft(2, '0') + _T.C("-") +
          Convert.ToString(macId[1], 16).PadLeft(2, '0') + _T.C("-") +
          Convert.ToString(macId[2], 16).PadLeft(2, '0')).ToUpperInvariant();
    }

    public static string FromInt(int macId)
    {
        // Example: 0x0A1BFF splits into 0x0A, 0x1B and 0xFF.
        if (macId < 0 || macId > 0xffffff) { throw new ArgumentOutOfRangeException(nameof(macId)); }
        return FromByteArray(new byte[] {
          (byte)((macId & 0xff0000) >> 16),
          (byte)((macId & 0x00ff00) >>  8),
          (byte)( macId & 0x0000ff) });
    }

    public static bool IsValidMacId(string macId)
    {
        if (macId == null) { throw new ArgumentNullException(nameof(macId)); }
        // Lowercase hex does not match, so "0a-1b-ff" is invalid.
        return CompiledRegex.ValidateAndCaptureMacId.IsMatch(macId);
    }

    public static byte[] ToByteArray(string macId)
    {
        if (macId == null) { throw new ArgumentNullException(nameof(macId)); }
        if (!IsValidMacId(macId)) { throw new FormatException(); }
        var match = CompiledRegex.ValidateAndCaptureMacId.Match(macId);
        return new[] {
          Convert.ToByte(match.Groups[1].Value, 16),
          Convert.ToByte(match.Groups[2].Value, 16),
          Convert.ToByte(match.Groups[3].Value, 16)
        };
    }

    public static int ToInt(string macId)
    {
        if (macId == null) { throw new ArgumentNullException(nameof(macId)); }
        if (!IsValidMacId(macId)) { throw new FormatException(); }
        var match = CompiledRegex.ValidateAndCaptureMacId.Match(macId);
        // The result stays within 0 to 0xFFFFFF, so it round-trips through FromInt.
        return
          (Convert.ToByte(match.Groups[1].Value, 16) << 16) |
          (Convert.ToByte(match.Groups[2].Value, 16) << 8) |
          (Convert.ToByte(match.Groups[3].Value, 16));
    }

    static class CompiledRegex
    {
        /// <summary>
        /// \A and \z anchor the whole string, so any extra character is rejected, including a
        /// trailing newline.
        /// </summary>
        public static Regex ValidateAndCaptureMacId = new Regex(_T.C(@"\A([0-9A-F]{2})-([0-9A-F]{2})-([0-9A-F]{2})\z"), RegexOptions.Compiled);
    }
}
