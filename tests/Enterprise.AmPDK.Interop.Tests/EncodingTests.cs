/*
 * Exercises the interop layer's text conversions: UTF-8 decoded into an eka wide string, UTF-16
 * decoded into code points, and code points encoded back to UTF-8 or UTF-16. Helpers turn
 * space-separated hex into bytes and native buffers. The encoder tests pre-fill their output with
 * a sentinel, so any write past the reported length shows up. Invalid or out-of-range input is
 * expected to give '?' or a length of 0 rather than an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xunit;

public unsafe class EncodingTests
{
    private static byte[] Bytes(string hex)
    {
        // Empty entries are dropped, so an empty hex string gives no bytes, which the out-of-range
        // cases rely on.
        return hex.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(b => Convert.ToByte(b, 16)).ToArray();
    }

    /// <summary>
    /// The bytes as a terminated narrow text.
    /// </summary>
    private static sbyte* Utf8(string hex)
    {
        byte[] bytes = Bytes(hex);
        // One byte beyond the data is left for the terminator.
        byte* text = Native.Alloc(bytes.Length + 1);
        for (int i = 0; i < bytes.Length; i++)
            text[i] = bytes[i];
        return (sbyte*)text;
    }

    private static byte[] Read(sbyte* s, int n)
    {
        var bytes = new byte[n];
        for (int i = 0; i < n; i++)
            bytes[i] = (byte)s[i];
        return bytes;
    }

    [Fact]
    public void TextRoundTripsThroughAnEkaString()
    {
        // The string starts as the seven-character directory, and converting at offset 7 appends
        // the name after it.
        eka.types.wide_string_t* ds = Native.NewWide("C:\\dir\\");
        sbyte* name = Utf8("C3 A9 E2 82 AC F0 9F 98 80");
        Assert.Equal(0, Module1.ConvertNarrowToEkaString(&name, ds, 7));
        string text = Module1.ToClrString(ds);
        Assert.Equal("C:\\dir\\\u00E9\u20AC\uD83D\uDE00", text);

        var utf8 = new List<byte>();
        sbyte* unit = stackalloc sbyte[4];
        // Walks the wide string one code point at a time: DecodeUtf16 returns how many units it
        // used, 1 or 2, and each code point is re-encoded to UTF-8 for comparison with the .NET
        // encoder.
        for (char* p = ds->_Myptr, e = p + ds->_M_size; p < e;)
        {
            uint wc;
            p += Module1.DecodeUtf16(p, e, &wc);
            utf8.AddRange(Read(unit, (int)Module1.EncodeUtf8OrReplacement(wc, unit)));
        }

        Assert.Equal(Encoding.UTF8.GetBytes(text), utf8);
        // A null source is expected to leave the string empty.
        Module1.CopyToEkaString(null, ds);
        Assert.Equal("", Module1.ToClrString(ds));
    }

    /// <summary>
    /// A valid pair gives 0x10000 + ((hi - 0xD800) &lt;&lt; 10) + (lo - 0xDC00), so D800 DC00 gives
    /// 0x10000 and DBFF DFFF gives 0x10FFFF. Each of these takes one unit and comes back unchanged:
    /// a high surrogate with no room for a second unit, a high surrogate followed by a non-low
    /// unit, a lone low surrogate and a non-surrogate.
    /// </summary>
    [Theory]
    [InlineData(0xD800, 0xDC00, 2, 2u, 0x10000u)]
    [InlineData(0xDBFF, 0xDFFF, 2, 2u, 0x10FFFFu)]
    [InlineData(0xD83D, 0xDE00, 1, 1u, 0xD83Du)]
    [InlineData(0xDBFF, 0xE000, 2, 1u, 0xDBFFu)]
    [InlineData(0xDC00, 0xDC00, 2, 1u, 0xDC00u)]
    [InlineData(0xD7FF, 0xDC00, 2, 1u, 0xD7FFu)]
    public void DecodesPairsAndPassesLoneSurrogates(int first, int second, int units, uint taken, uint expected)
    {
        char* s = stackalloc char[2];
        s[0] = (char)first;
        s[1] = (char)second;
        uint wc;
        Assert.Equal(taken, Module1.DecodeUtf16(s, s + units, &wc));
        Assert.Equal(expected, wc);
    }

    /// <summary>
    /// Each of the first four values is the largest code point of its length, 1 to 4 bytes.
    /// 0x110000 is past the Unicode range, so the plain encoder writes nothing and returns 0, while
    /// the replacement variants write one '?'.
    /// </summary>
    [Theory]
    [InlineData(0x7Fu, "7F")]
    [InlineData(0x7FFu, "DF BF")]
    [InlineData(0xFFFFu, "EF BF BF")]
    [InlineData(0x10FFFFu, "F4 8F BF BF")]
    [InlineData(0x110000u, "")]
    public void EncodesUtf8AndReplacesTheOutOfRangeCodePoint(uint wc, string hex)
    {
        byte[] expected = Bytes(hex);
        sbyte* s = stackalloc sbyte[5];
        for (int i = 0; i < 5; i++)
            s[i] = 0x55;
        Assert.Equal((uint)expected.Length, Module1.GetUtf8Length(wc));
        Assert.Equal((uint)expected.Length, Module1.EncodeUtf8(wc, s));
        Assert.Equal(expected, Read(s, expected.Length));
        Assert.Equal(0x55, s[expected.Length]);

        byte[] replaced = expected.Length == 0 ? new[] { (byte)'?' } : expected;
        Assert.Equal((uint)replaced.Length, Module1.GetUtf8LengthOrReplacement(wc));
        Assert.Equal((uint)replaced.Length, Module1.EncodeUtf8OrReplacement(wc, s));
        Assert.Equal(replaced, Read(s, replaced.Length));
    }

    /// <summary>
    /// 0xFFFF fits in one unit and 0x10FFFF needs the pair DBFF DFFF. TryEncodeBmp succeeds only
    /// when one unit suffices, and otherwise the '#' at the start stays.
    /// </summary>
    [Theory]
    [InlineData(0xFFFFu, "\uFFFF")]
    [InlineData(0x10FFFFu, "\uDBFF\uDFFF")]
    [InlineData(0x110000u, "")]
    public void EncodesUtf16AndTheBmpAlone(uint wc, string expected)
    {
        char* s = stackalloc char[3];
        s[0] = s[1] = s[2] = '#';
        Assert.Equal((uint)expected.Length, Module1.GetUtf16Length(wc));
        Assert.Equal((uint)expected.Length, Module1.EncodeUtf16(wc, s));
        Assert.Equal(expected + "#", new string(s, 0, expected.Length + 1));

        s[0] = '#';
        Assert.Equal(expected.Length == 1, Module1.TryEncodeBmp(&wc, s));
        Assert.Equal(expected.Length == 1 ? expected[0] : '#', s[0]);
    }

    /// <summary>
    /// The string is cut at the offset before the decoded text is appended, as abcdefghij at 2
    /// becoming abZ shows. Each byte of a truncated, invalid or overlong sequence, or of one above
    /// 0x10FFFF, becomes its own '?'.
    /// </summary>
    [Theory]
    [InlineData("", 0u, "41 F0 9F 98 80", "A\uD83D\uDE00")]
    [InlineData("abcdefghij", 2u, "5A", "abZ")]
    [InlineData("ab", 2u, "41 C3", "abA?")]
    [InlineData("", 0u, "FF 41 E0 80 80", "?A???")]
    [InlineData("", 0u, "F4 90 80 80", "????")]
    public void WritesUtf8AsUtf16AtTheOffset(string initial, uint offset, string hex, string expected)
    {
        eka.types.wide_string_t* ds = Native.NewWide(initial);
        sbyte* text = Utf8(hex);
        Assert.Equal(0, Module1.DecodeUtf8IntoEkaString(&text, ds, offset));
        Assert.Equal(expected, EkaText.Of(ds));
    }
}
