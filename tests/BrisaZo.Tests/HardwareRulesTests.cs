/*
 * Checks MacIdConverter, which converts three-byte IDs between dashed uppercase hex text, byte
 * arrays and integers, and checks the inputs it rejects.
 */
using BrisaZo.Hardware;
using Xunit;

namespace BrisaZo.Tests;

public class MacIdConverterTests
{
    [Fact]
    public void Converts_between_text_bytes_and_integer_first_byte_most_significant()
    {
        Assert.Equal("0A-1B-FF", MacIdConverter.FromByteArray(new byte[] { 0x0A, 0x1B, 0xFF }));
        Assert.Equal(new byte[] { 0x0A, 0x1B, 0xFF }, MacIdConverter.ToByteArray("0A-1B-FF"));
        // The first byte is the most significant: 0x0A × 65536 + 0x1B × 256 + 0xFF = 655360 + 6912
        // + 255 = 662527.
        Assert.Equal(0x0A1BFF, MacIdConverter.ToInt("0A-1B-FF"));
        Assert.Equal("0A-1B-FF", MacIdConverter.FromInt(0x0A1BFF));
    }

    [Theory]
    [InlineData("0a-1b-ff")]
    [InlineData("0A1BFF")]
    [InlineData("0A-1B-FF\n")]
    [InlineData("0A-1B")]
    public void Rejects_lowercase_undashed_and_trailing_text(string text)
    {
        // Lowercase, missing dashes, a trailing newline and a two-byte ID each fail both
        // IsValidMacId and ToByteArray.
        Assert.False(MacIdConverter.IsValidMacId(text));
        Assert.Throws<FormatException>(() => MacIdConverter.ToByteArray(text));
    }

    [Fact]
    public void Rejects_arrays_and_integers_out_of_range()
    {
        Assert.Throws<ArgumentOutOfRangeException>(() => MacIdConverter.FromByteArray(new byte[4]));
        // 0x1000000 is the smallest integer that needs four bytes; 0xFFFFFF is the largest
        // accepted.
        Assert.Throws<ArgumentOutOfRangeException>(() => MacIdConverter.FromInt(0x1000000));
    }
}
