/*
 * Tests the trace stream. A TraceBufferHolder carries a tracer and a level, and InitTraceStream
 * sets up a stream over it. The writers append formatted text to the stream's buffer, and
 * SubmitTrace passes the text to the tracer together with the level. Formatting follows
 * iostream-style flags kept in the stream's _count field, with width, fill and precision beside
 * them. Put writes ASCII text and Take reads the buffer as UTF-8 and then empties it, so each case
 * checks only its own output.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;
using D = eka.detail;

public unsafe class TraceTests
{
    /// <summary>
    /// Matches the flag setters, which return the stream they were given.
    /// </summary>
    private delegate std.ios_base* Setter(std.ios_base* ios);

    private static D.TraceStream2* NewStream(RecordingTracer tracer, int level = 0)
    {
        var holder = (D.TraceBufferHolder*)Native.Alloc(sizeof(D.TraceBufferHolder));
        // A null tracer is allowed; SubmitTrace then drops the statement.
        holder->_tracer = tracer == null ? null : tracer.Tracer;
        holder->_level = (eka.ITracer.TraceLevel)level;
        var os = (D.TraceStream2*)Native.Alloc(32);
        Module1.InitTraceStream(os, holder);
        return os;
    }

    private static void Put(D.TraceStream2* os, string text)
    {
        Module1.WriteTrace(os, Native.Ascii(text), (uint)text.Length);
    }

    // The text so far, as UTF-8; the stream is then emptied.
    private static string Take(D.TraceStream2* os)
    {
        var bytes = new byte[os->_size];
        Marshal.Copy((System.IntPtr)os->_begin, bytes, 0, bytes.Length);
        // Resetting _size reuses the same buffer for the next case.
        os->_size = 0;
        return Encoding.UTF8.GetString(bytes);
    }

    [Fact]
    public void TraceStatement_ReachesTheTracerAtItsLevel()
    {
        var tracer = new RecordingTracer();
        D.TraceStream2* os = NewStream(tracer, 700);
        // A new stream starts with flags 0x201 (skipws and dec, by the key in the flag test),
        // precision 6, width 0 and a space as fill.
        Assert.Equal(0x201, os->_count);
        Assert.Equal(6, os->precision);
        Assert.Equal(0, os->width);
        Assert.Equal((sbyte)' ', os->fill_char);
        Put(os, "scanned ");
        Module1.Write(os, 42);
        Put(os, " objects");
        Module1.SubmitTrace(null, os);
        Assert.Equal(new[] { new KeyValuePair<int, string>(700, "scanned 42 objects") }, tracer.Messages);
    }

    [Fact]
    public void FlagSetters_ChangeOnlyTheirGroup()
    {
        D.TraceStream2* os = NewStream(null);
        // skipws, uppercase and showpos, with dec, right and scientific.
        os->_count = 0x1 | 0x4 | 0x20 | 0x200 | 0x80 | 0x1000;
        int expected = os->_count;
        // Each setter clears its whole group before setting its bit. The groups are base 0xE00,
        // adjust 0x1C0 and float 0x3000; showbase has no group.
        Expect(os, Module1.SetHexBase, 0x800, 0xE00, ref expected);
        Assert.Equal(16, Module1.GetTraceStreamRadix(os));
        Expect(os, Module1.SetOctalBase, 0x400, 0xE00, ref expected);
        Assert.Equal(8, Module1.GetTraceStreamRadix(os));
        Expect(os, Module1.SetDecimalBase, 0x200, 0xE00, ref expected);
        Assert.Equal(10, Module1.GetTraceStreamRadix(os));
        Expect(os, Module1.SetLeftAlign, 0x40, 0x1C0, ref expected);
        Expect(os, Module1.SetRightAlign, 0x80, 0x1C0, ref expected);
        Expect(os, Module1.SetInternalAlign, 0x100, 0x1C0, ref expected);
        Expect(os, Module1.SetFixedNotation, 0x2000, 0x3000, ref expected);
        Expect(os, Module1.SetScientificNotation, 0x1000, 0x3000, ref expected);
        Expect(os, Module1.SetShowBase, 0x8, 0, ref expected);
        // With both octal and hex set, or with no base bit at all, the radix falls back to 10.
        os->_count |= 0xC00;
        Assert.Equal(10, Module1.GetTraceStreamRadix(os));
        os->_count &= ~0xE00;
        Assert.Equal(10, Module1.GetTraceStreamRadix(os));
    }

    private static void Expect(D.TraceStream2* os, Setter set, int bit, int mask, ref int expected)
    {
        Assert.True(set((std.ios_base*)os) == (std.ios_base*)os);
        // For example, from 0x12A5 SetHexBase clears 0x200 and sets 0x800, giving 0x18A5.
        expected = expected & ~mask | bit;
        Assert.Equal(expected, os->_count);
    }

    [Fact]
    public void Integers_FollowRadixBaseCaseAndSign()
    {
        D.TraceStream2* os = NewStream(null);
        // Flag key: 0x200 dec, 0x400 oct, 0x800 hex, 0x20 showpos, 0x8 showbase, 0x4 uppercase.
        // Negative values in hex and octal print as their unsigned 32-bit value. Hex zero gets no
        // 0x prefix, and showpos still marks zero.
        var cases = new (int flags, int value, string text)[]
        {
            (0x200, -42, "-42"),
            (0x200, int.MinValue, "-2147483648"),
            (0x220, 42, "+42"),
            (0x220, 0, "+0"),
            (0x800, 255, "ff"),
            (0x828, 255, "0xff"),
            (0x80C, 255, "0XFF"),
            (0x808, 0, "0"),
            (0x800, -1, "ffffffff"),
            (0x400, 8, "10"),
            (0x408, 8, "010"),
            (0x400, -8, "37777777770"),
        };
        foreach (var c in cases)
        {
            os->_count = c.flags;
            Assert.True(Module1.Write(os, c.value) == os);
            Assert.Equal(c.text, Take(os));
        }
    }

    [Fact]
    public void Width_PadsByAdjustAndIsUsedOnce()
    {
        D.TraceStream2* os = NewStream(null);
        os->fill_char = (sbyte)'*';
        // SetTraceWidth returns the previous width. The width governs only the next write.
        Assert.Equal(0u, Module1.SetTraceWidth(os, 4));
        Assert.Equal(4u, Module1.SetTraceWidth(os, 5));
        Put(os, "ab");
        // With neither left nor internal set, the fill goes before the text.
        Assert.Equal("***ab", Take(os));
        Put(os, "ab");
        Assert.Equal("ab", Take(os));
        // A null text writes the number instead.
        var cases = new (int flags, int width, string put, int value, string text)[]
        {
            (0x240, 5, "ab", 0, "ab***"),
            (0x300, 5, "ab", 0, "***ab"),
            (0x201, 2, "abc", 0, "abc"),
            (0x300, 6, null, -42, "-***42"),
            (0x908, 6, null, 255, "0x**ff"),
            (0x280, 6, null, -42, "***-42"),
            (0x240, 6, null, -42, "-42***"),
        };
        // Internal puts the fill after the sign or the 0x prefix but pads plain text on the left
        // like right. A text longer than the width is not cut.
        foreach (var c in cases)
        {
            os->_count = c.flags;
            Module1.SetTraceWidth(os, (uint)c.width);
            if (c.put != null)
                Put(os, c.put);
            else
                Module1.Write(os, c.value);
            Assert.Equal(c.text, Take(os));
        }

        // No tracer: the statement is dropped.
        Module1.SubmitTrace(null, os);
    }

    [Fact]
    public void StringWriters_AppendTheirTextAsUtf8()
    {
        D.TraceStream2* os = NewStream(null);
        eka.types.narrow_string_t* narrow = Native.NewNarrow();
        Module1.ResizeNarrowStringFill(narrow, 6, (sbyte)'n');
        Module1.WriteNarrowString(os, narrow);
        Assert.Equal("nnnnnn", Take(os));

        string text = "a\u00e9\u20ac\U0001F600";
        // The text is 5 UTF-16 units, the emoji taking two, and encodes to 1 + 2 + 3 + 4 = 10
        // UTF-8 bytes. So a surrogate pair is joined into one code point.
        Module1.WriteWideString(os, Native.Wide(text), (uint)text.Length);
        Assert.Equal(10u, os->_size);
        Assert.Equal(text, Take(os));

        Module1.Write(os, Native.NewWide("an eka wide string past its inline area"));
        Assert.Equal("an eka wide string past its inline area", Take(os));

        var inline = (std.basic_string_wchar*)Native.Alloc(24);
        for (int i = 0; i < 7; i++)
            ((char*)inline)[i] = "seven!!"[i];
        inline->_Mysize = 7;
        inline->_Myres = 7;
        // _Myres 7 makes the writer read the characters from the object itself. With _Myres 8 it
        // reads them through _Bx._Ptr.
        Module1.Write(os, inline);
        Assert.Equal("seven!!", Take(os));

        var heap = (std.basic_string_wchar*)Native.Alloc(24);
        heap->_Bx._Ptr = Native.Wide("eight ch");
        heap->_Mysize = 8;
        heap->_Myres = 8;
        Module1.Write(os, heap);
        Assert.Equal("eight ch", Take(os));
    }

    [Fact]
    public void TextPastTheBuffer_IsDropped()
    {
        var tracer = new RecordingTracer();
        D.TraceStream2* os = NewStream(tracer, 1);
        // 600 characters are written but 511 are kept: the 300 'a's and the first 211 'b's.
        Put(os, new string('a', 300));
        Put(os, new string('b', 300));
        Module1.SubmitTrace(null, os);

        os = NewStream(tracer, 2);
        Put(os, new string('a', 300));
        // The 399 fill characters before 'b' take up the 211 places left, so 'b', 'cc' and 7 are
        // all dropped.
        Module1.SetTraceWidth(os, 400);
        Put(os, "b");
        Module1.WriteWideString(os, Native.Wide("cc"), 2);
        Module1.Write(os, 7);
        Module1.SubmitTrace(null, os);

        Assert.Equal(new[]
        {
            new KeyValuePair<int, string>(1, new string('a', 300) + new string('b', 211)),
            new KeyValuePair<int, string>(2, new string('a', 300) + new string(' ', 211)),
        }, tracer.Messages);
    }
}
