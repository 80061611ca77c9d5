/*
 * Reads and writes the option block used for formatted output: width at offset 0, radix at 4,
 * precision at 8, alignment at 12, fill character at 16 and an uppercase flag byte at 20. The
 * formatted int and uint wrappers and the wide format stream each place this block 4 bytes in,
 * after the value or the target string pointer, which is why every GetOptions and OptionsOf
 * overload adds 4. WriteText, WriteNumber and WritePadded hand the stream's string and options on
 * to writers that append to that string.
 */
using System.Runtime.InteropServices;

partial class Module1
{
    [return: MarshalAs(UnmanagedType.U1)]
    private static unsafe bool CharsEqual(sbyte* _Left, sbyte* _Right)
    {
        return *_Left == *_Right;
    }

    /// <summary>
    /// The radix is read from offset 4 of the options, which InitWithDefaults sets to 10; the count
    /// returned is whatever WriteUnsignedInRadix reports.
    /// </summary>
    internal static unsafe uint WriteNumber(eka.types.wide_string_t* os, eka.stream.format_options_t* options, uint value)
    {
        int radix = *(int*)((byte*)options + 4);
        return WriteUnsignedInRadix(os, options, value, (uint)radix, 0, 0u);
    }

    internal static unsafe eka.stream.format_options_t* GetOptions(eka.stream.formatted_uint* formatted)
    {
        return (eka.stream.format_options_t*)((byte*)formatted + 4);
    }

    internal static unsafe eka.stream.format_options_t* OptionsOf(eka.stream.formatted_uint* formatted)
    {
        return (eka.stream.format_options_t*)((byte*)formatted + 4);
    }

    internal static unsafe eka.stream.detail.formatted_uint_value* InitValue(eka.stream.detail.formatted_uint_value* holder, uint value_)
    {
        *(uint*)holder = value_;
        return holder;
    }

    /// <summary>
    /// Defaults are width 0 (no padding), radix 10, precision -1, alignment 1 (fill before the text
    /// in WritePadded), fill 32 (the space character) and uppercase off. The other two
    /// InitWithDefaults overloads make the same six stores, so a changed default has to be changed
    /// in all three.
    /// </summary>
    internal static unsafe eka.stream.formatted_uint* InitWithDefaults(eka.stream.formatted_uint* formatted, uint value)
    {
        *(uint*)formatted = value;
        byte* options = (byte*)formatted + 4;
        *(int*)options = 0;
        *(int*)(options + 4) = 10;
        *(int*)(options + 8) = -1;
        *(int*)(options + 12) = 1;
        *(int*)(options + 16) = 32;
        *(sbyte*)(options + 20) = 0;
        return formatted;
    }

    internal static unsafe eka.stream.format_options_t* GetOptions(eka.stream.wide_format_stream* os)
    {
        return (eka.stream.format_options_t*)((byte*)os + 4);
    }

    internal static unsafe eka.types.wide_string_t* StreamBuffer(eka.stream.wide_format_stream* os)
    {
        return *(eka.types.wide_string_t**)os;
    }

    /// <summary>
    /// The string pointer at offset 0 and the options at offset 4 go to WriteStringFormatted, with
    /// the literal read as narrow chars; returning the stream lets calls be chained.
    /// </summary>
    internal static unsafe eka.stream.wide_format_stream* WriteText(eka.stream.wide_format_stream* os, g.narrow_literal* arg)
    {
        WriteStringFormatted(*(eka.types.wide_string_t**)os, (eka.stream.format_options_t*)((byte*)os + 4), (sbyte*)arg);
        return os;
    }

    /// <summary>
    /// The proxy pointer is used as the stream with no offset applied.
    /// </summary>
    internal static unsafe eka.stream.wide_format_stream* AsStream(eka.stream.detail.format_stream_proxy* os)
    {
        return (eka.stream.wide_format_stream*)os;
    }

    internal static unsafe eka.stream.wide_format_stream* WriteIid(eka.stream.detail.format_stream_proxy* os, eka.format_iid* value)
    {
        return WriteIidHex((eka.stream.wide_format_stream*)os, value);
    }

    internal static unsafe eka.format_iid* InitIid(eka.format_iid* iid, uint id)
    {
        *(uint*)iid = id;
        return iid;
    }

    /// <summary>
    /// Only the pointer to the target string is stored, not a copy, so everything written through
    /// this stream lands in that string and it must stay valid while the stream is used.
    /// </summary>
    internal static unsafe eka.stream.wide_format_stream* InitWithDefaults(eka.stream.wide_format_stream* os, eka.types.wide_string_t* buffer)
    {
        *(eka.types.wide_string_t**)os = buffer;
        byte* options = (byte*)os + 4;
        *(int*)options = 0;
        *(int*)(options + 4) = 10;
        *(int*)(options + 8) = -1;
        *(int*)(options + 12) = 1;
        *(int*)(options + 16) = 32;
        *(sbyte*)(options + 20) = 0;
        return os;
    }

    internal static unsafe int Radix(eka.stream.format_options_t* options)
    {
        return *(int*)((byte*)options + 4);
    }

    /// <summary>
    /// Only the single byte at offset 20 is read; any nonzero value means uppercase.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsUppercase(eka.stream.format_options_t* options)
    {
        return *((byte*)options + 20) != 0;
    }

    /// <summary>
    /// The sign of alignment decides where fill goes: negative pads after the text, zero pads
    /// between prefix and text, positive pads before the prefix. Padding is width minus text and
    /// prefix length. Example: width 8, text "ff" (n 2), prefix "0x" (2) gives 4 fill characters,
    /// and with alignment 0 and fill '0' the output is 0x0000ff.
    /// </summary>
    internal static unsafe uint WritePadded(eka.types.wide_string_t* os, eka.stream.format_options_t* options, char* str, uint n, char* prefix, uint prefix_len)
    {
        int alignment = *(int*)((byte*)options + 12);
        bool padAfter = alignment < 0;
        bool padInside = alignment == 0;
        bool padBefore = !padAfter && !padInside;
        uint written = 0u;
        uint width = (uint)(*(int*)options);
        uint padding;
        // Comparing first keeps the unsigned subtraction from wrapping: width 3 with 4 characters
        // of text and prefix yields padding 0, not a huge count.
        if (width > n + prefix_len)
        {
            padding = width - n - prefix_len;
        }
        else
        {
            padding = 0u;
        }
        if (padBefore && padding != 0u)
        {
            // The fill is stored as an int and narrowed here to one UTF-16 char.
            uint fill = (uint)(*(int*)((byte*)options + 16));
            written = AppendFill(os, padding, (char)fill);
        }
        if (prefix_len != 0u)
        {
            // The prefix is appended as is and its length added to written directly, since
            // AppendRange returns no count.
            AppendRange(os, prefix, prefix + prefix_len, default(std.forward_iterator_tag));
            written = prefix_len + written;
        }
        if (padInside && padding != 0u)
        {
            uint fill = (uint)(*(int*)((byte*)options + 16));
            written = AppendFill(os, padding, (char)fill) + written;
        }
        AppendRange(os, str, str + n, default(std.forward_iterator_tag));
        written = n + written;
        if (padAfter && padding != 0u)
        {
            uint fill = (uint)(*(int*)((byte*)options + 16));
            written = AppendFill(os, padding, (char)fill) + written;
        }
        // The count includes prefix, text and any fill written by AppendFill.
        return written;
    }

    internal static unsafe eka.stream.format_options_t* GetOptions(eka.stream.formatted_int* formatted)
    {
        return (eka.stream.format_options_t*)((byte*)formatted + 4);
    }

    internal static unsafe eka.stream.format_options_t* OptionsOf(eka.stream.formatted_int* formatted)
    {
        return (eka.stream.format_options_t*)((byte*)formatted + 4);
    }

    internal static unsafe eka.stream.detail.formatted_int_value* InitValue(eka.stream.detail.formatted_int_value* holder, int value_)
    {
        *(int*)holder = value_;
        return holder;
    }

    internal static unsafe eka.stream.formatted_int* InitWithDefaults(eka.stream.formatted_int* formatted, int value)
    {
        *(int*)formatted = value;
        byte* options = (byte*)formatted + 4;
        *(int*)options = 0;
        *(int*)(options + 4) = 10;
        *(int*)(options + 8) = -1;
        *(int*)(options + 12) = 1;
        *(int*)(options + 16) = 32;
        *(sbyte*)(options + 20) = 0;
        return formatted;
    }

    internal static unsafe void SetRadix(eka.stream.format_options_t* options, int r)
    {
        *(int*)((byte*)options + 4) = r;
    }

    internal static unsafe void SetWidth(eka.stream.format_options_t* options, int w)
    {
        *(int*)options = w;
    }

    /// <summary>
    /// The uint fill is stored in the signed int slot at 16, where WritePadded later narrows it to
    /// char.
    /// </summary>
    internal static unsafe void SetFill(eka.stream.format_options_t* options, uint f)
    {
        *(int*)((byte*)options + 16) = (int)f;
    }

    internal static unsafe eka.stream.fill* InitFill(eka.stream.fill* fill, uint ch)
    {
        *(uint*)fill = ch;
        return fill;
    }

    internal static unsafe eka.stream.width* InitWidth(eka.stream.width* width, int n)
    {
        *(int*)width = n;
        return width;
    }

    /// <summary>
    /// Reads -1 on an option block set up by InitWithDefaults.
    /// </summary>
    internal static unsafe int Precision(eka.stream.format_options_t* options)
    {
        return *(int*)((byte*)options + 8);
    }

    internal static unsafe int Alignment(eka.stream.format_options_t* options)
    {
        return *(int*)((byte*)options + 12);
    }

    internal static unsafe int Width(eka.stream.format_options_t* options)
    {
        return *(int*)options;
    }
}
