/*
 * Exercises the engine's text formatting through Module1. Each test builds eka wide strings with
 * Native and fills format_options_t through the Options helper. It then calls one formatting
 * routine and reads the text back with EkaText.Of. The message test chains several writes through
 * one format stream onto its destination string. The last test uses a RecordingAllocator to watch
 * a string move from inline storage to a single live heap block.
 */
using System;
using Xunit;

public unsafe class FormattingTests
{
    /// <summary>
    /// InitFormatOptions runs first, so every field except width, fill and alignment keeps its
    /// initialized default.
    /// </summary>
    private static eka.stream.format_options_t Options(int width, char fill, int align)
    {
        eka.stream.format_options_t o;
        Module1.InitFormatOptions(&o);
        o.width = width;
        o.fill_char = fill;
        o.alignf = align;
        return o;
    }

    [Fact]
    public void StreamWritesAMessage()
    {
        eka.types.wide_string_t* ds = Native.NewWide();
        // Zeroed raw memory that InitWithDefaults binds to ds; everything written through os lands
        // in ds.
        var os = (eka.stream.wide_format_stream*)Native.Alloc(28);
        Module1.InitWithDefaults(os, ds);
        var iid = (eka.format_iid*)Native.Alloc(4);
        Module1.InitIid(iid, 0xBEEF);
        eka.wide_string_ref name;
        Module1.InitFromString(&name, Native.Wide(" io"));
        // The expected text follows the writes in order: "iid ", 0xBEEF as "0000beef", " io" from
        // Print, then '#' and 42 written straight to ds with the stream's own options.
        Module1.WriteText(os, (g.narrow_literal*)Native.Ascii("iid "));
        Module1.WriteIid((eka.stream.detail.format_stream_proxy*)os, iid);
        Module1.Print(os, &name);
        Module1.FormatChar(ds, Module1.GetOptions(os), (sbyte)'#');
        Module1.FormatUnsignedInt(ds, Module1.GetOptions(os), 42);
        Assert.Equal("iid 0000beef io#42", EkaText.Of(ds));
    }

    /// <summary>
    /// Align -1 puts "0xab" first and the fill after it, 0 pads between prefix and digits, and 1
    /// pads in front; a width of 3 is below the 4 characters of "0xab", so no fill is added.
    /// </summary>
    [Theory]
    [InlineData(-1, 7, "0xab***")]
    [InlineData(0, 7, "0x***ab")]
    [InlineData(1, 7, "***0xab")]
    [InlineData(1, 3, "0xab")]
    public void PadsToTheWidthByAlignment(int align, int width, string expected)
    {
        eka.stream.format_options_t o = Options(width, '*', align);
        eka.types.wide_string_t* wide = Native.NewWide();
        eka.types.wide_string_t* narrow = Native.NewWide();
        uint n = (uint)expected.Length;
        // WritePadded takes wide digits and WriteFormatted narrow ones, each with a wide prefix
        // and explicit lengths; both must return the written length and give the same text.
        Assert.Equal(n, Module1.WritePadded(wide, &o, Native.Wide("ab"), 2, Native.Wide("0x"), 2));
        Assert.Equal(n, Module1.WriteFormatted(narrow, &o, Native.Ascii("ab"), 2, Native.Wide("0x"), 2));
        Assert.Equal(expected, EkaText.Of(wide));
        Assert.Equal(expected, EkaText.Of(narrow));
    }

    [Theory]
    [InlineData(-1, "abcdefg")]
    [InlineData(3, "  abc")]
    [InlineData(9, "abcdefg")]
    public void WritesAtMostPrecisionBytes(int precision, string expected)
    {
        // Width 5, right-aligned with spaces: precision 3 cuts "abcdefg" to "abc" and pads it to "
        // abc", while -1 and 9 (past the 7 bytes) write the whole string, already wider than 5.
        eka.stream.format_options_t o = Options(5, ' ', 1);
        o.precision = precision;
        eka.types.wide_string_t* ds = Native.NewWide();
        Assert.Equal((uint)expected.Length, Module1.WriteStringFormatted(ds, &o, Native.Ascii("abcdefg")));
        Assert.Equal(expected, EkaText.Of(ds));
    }

    [Theory]
    [InlineData(255u, 16, 0, 0, "ff")]
    [InlineData(255u, 16, 1, 4, "00FF")]
    [InlineData(0u, 10, 0, 0, "0")]
    [InlineData(uint.MaxValue, 2, 0, 0, "11111111111111111111111111111111")]
    public void WritesTheNumberInTheRadix(uint value, int radix, int upper, int width, string expected)
    {
        // Zero fill with right alignment turns width into leading zeros: 255 in radix 16,
        // uppercase, width 4 gives "00FF"; 0 prints one digit and uint.MaxValue in radix 2 gives
        // 32 ones.
        eka.stream.format_options_t o = Options(width, '0', 1);
        o.radix = radix;
        o.uppercase = (sbyte)upper;
        eka.types.wide_string_t* ds = Native.NewWide();
        Assert.Equal((uint)expected.Length, Module1.WriteNumber(ds, &o, value));
        Assert.Equal(expected, EkaText.Of(ds));
    }

    [Fact]
    public void LongOutputMovesToTheHeapWhole()
    {
        var alloc = new RecordingAllocator();
        eka.types.wide_string_t* ds = Native.NewWide(alloc);
        eka.stream.format_options_t o = Options(7, '-', 1);
        // "abc" padded with '-' to width 7 still fits inline and allocates nothing; the single '!'
        // after it pushes the string onto the heap.
        Module1.WriteStringFormatted(ds, &o, Native.Ascii("abc"));
        Assert.True(EkaText.Inline(ds));
        Assert.Empty(alloc.Sizes);
        Module1.FormatChar(ds, &o, (sbyte)'!');
        Assert.False(EkaText.Inline(ds));
        // The first heap buffer is recorded so the check below can see it freed when the 12-wide
        // number forces a bigger buffer.
        var first = (IntPtr)ds->_Myptr;
        o.width = 12;
        Module1.WriteNumber(ds, &o, 12345);
        Assert.Equal("----abc!-------12345", EkaText.Of(ds));
        // All but the newest allocation are freed, only the current buffer stays live, and its
        // size is capacity plus a terminator, times two bytes per UTF-16 unit.
        Assert.Contains(first, alloc.Freed);
        Assert.Equal(alloc.Sizes.Count - 1, alloc.Freed.Count);
        Assert.Equal(new[] { (IntPtr)ds->_Myptr }, alloc.Live);
        Assert.Equal((Module1.Capacity(ds) + 1) * 2, alloc.Sizes[alloc.Sizes.Count - 1]);
    }
}
