internal partial class Module1
{
    /// <summary>
    /// Writes value in the given radix, 2 to 36, with upper-case letters when the options' flag
    /// at 20 is set, then pads it as WritePadded does. The last two arguments are the prefix and
    /// its length, always 0 here.
    /// </summary>
    internal static unsafe uint WriteUnsignedInRadix(eka.types.wide_string_t* os, eka.stream.format_options_t* options, uint value, uint radix, int prefix, uint prefix_len)
    {
        char* digits = stackalloc char[32];
        char* end = digits + 32;
        char* p = end;
        char letter = IsUppercase(options) ? 'A' : 'a';
        do
        {
            uint digit = value % radix;
            p--;
            *p = (char)(digit < 10 ? '0' + digit : letter + digit - 10);
            value = value / radix;
        } while (value != 0);

        return WritePadded(os, options, p, (uint)(end - p), (char*)prefix, prefix_len);
    }

    /// <summary>
    /// Writes an interface id as 8 hexadecimal digits.
    /// </summary>
    internal static unsafe eka.stream.wide_format_stream* WriteIidHex(eka.stream.wide_format_stream* os, eka.format_iid* value)
    {
        eka.stream.format_options_t options;
        InitFormatOptions(&options);
        options.radix = 16;
        options.width = 8;
        options.fill_char = '0';
        WriteNumber(StreamBuffer(os), &options, *(uint*)value);
        return os;
    }

    /// <summary>
    /// Writes a wide string reference, padded as WritePadded does.
    /// </summary>
    internal static unsafe uint WriteWideStringRefFormatted(eka.types.wide_string_t* os, eka.stream.format_options_t* options, eka.wide_string_ref* arg)
    {
        return WritePadded(os, options, GetData(arg), GetLength(arg), null, 0);
    }

    /// <summary>
    /// Appends n bytes to the trace text. One byte of the buffer is kept for the terminator that
    /// FinishTraceStatement writes; what does not fit is dropped.
    /// </summary>
    internal static unsafe void TracePut(eka.detail.TraceStream2* os, sbyte* str, uint n)
    {
        uint room = os->_capacity - 1 - os->_size;
        if (n > room)
        {
            n = room;
        }

        memmove(os->_begin + os->_size, str, n);
        os->_size = os->_size + n;
    }

    internal static unsafe void TraceFill(eka.detail.TraceStream2* os, uint n)
    {
        while (n != 0 && os->_size + 1 < os->_capacity)
        {
            os->_begin[os->_size] = os->fill_char;
            os->_size = os->_size + 1;
            n--;
        }
    }

    /// <summary>
    /// Writes a prefix and a text padded to the stream's width with its fill character. The
    /// adjustfield flags decide where the padding goes: after the text for left (0x40), between
    /// prefix and text for internal (0x100), before both otherwise. The width then goes back to 0.
    /// The prefix is passed as a 32-bit address, 0 for none.
    /// </summary>
    internal static unsafe void TraceWritePadded(eka.detail.TraceStream2* os, int prefix, uint prefix_len, sbyte* str, uint n)
    {
        uint width = (uint)os->width;
        uint pad = width > prefix_len + n ? width - prefix_len - n : 0;
        int adjust = os->_count & 0x1C0;
        if (adjust != 0x40 && adjust != 0x100)
        {
            TraceFill(os, pad);
        }

        TracePut(os, (sbyte*)prefix, prefix_len);
        if (adjust == 0x100)
        {
            TraceFill(os, pad);
        }

        TracePut(os, str, n);
        if (adjust == 0x40)
        {
            TraceFill(os, pad);
        }

        os->width = 0;
    }

    /// <summary>
    /// Writes UTF-16 text to the trace stream as UTF-8, as TraceWritePadded writes narrow text.
    /// </summary>
    internal static unsafe void TraceWritePaddedWide(eka.detail.TraceStream2* os, int prefix, uint prefix_len, char* str, uint n)
    {
        sbyte* utf8 = stackalloc sbyte[(int)os->_capacity + 4];
        uint length = 0;
        char* end = str + n;
        while (str < end && length < os->_capacity)
        {
            uint wc;
            str += DecodeUtf16(str, end, &wc);
            length += EncodeUtf8OrReplacement(wc, utf8 + length);
        }

        TraceWritePadded(os, prefix, prefix_len, utf8, length);
    }

    /// <summary>
    /// Writes an int in the stream's radix. Decimal gets a '-' sign, or '+' with showpos (0x20).
    /// Octal and hexadecimal show the 32-bit pattern, with a "0" or "0x" prefix for showbase (0x8)
    /// and a non-zero value; uppercase (0x4) gives "0X" and upper-case digits.
    /// </summary>
    internal static unsafe void TraceWriteInt(eka.detail.TraceStream2* os, int value)
    {
        int flags = os->_count;
        uint radix = GetTraceStreamRadix(os);
        sbyte* prefix = stackalloc sbyte[2];
        uint prefix_len = 0;
        uint magnitude = (uint)value;
        if (radix == 10)
        {
            if (value < 0)
            {
                prefix[prefix_len++] = (sbyte)'-';
                magnitude = 0U - magnitude;
            }
            else if ((flags & 0x20) != 0)
            {
                prefix[prefix_len++] = (sbyte)'+';
            }
        }
        else if ((flags & 0x8) != 0 && value != 0)
        {
            prefix[prefix_len++] = (sbyte)'0';
            if (radix == 16)
            {
                prefix[prefix_len++] = (sbyte)((flags & 0x4) != 0 ? 'X' : 'x');
            }
        }

        sbyte* digits = stackalloc sbyte[12];
        sbyte* end = digits + 12;
        sbyte* p = end;
        int letter = (flags & 0x4) != 0 ? 'A' : 'a';
        do
        {
            uint digit = magnitude % radix;
            p--;
            *p = (sbyte)(digit < 10 ? '0' + digit : letter + digit - 10);
            magnitude = magnitude / radix;
        } while (magnitude != 0);

        TraceWritePadded(os, (int)prefix, prefix_len, p, (uint)(end - p));
    }

    /// <summary>
    /// Ends a trace statement: terminates the text and hands it to the tracer of the statement's
    /// buffer holder at its level, when there is a tracer.
    /// </summary>
    internal static unsafe void FinishTraceStatement(eka.detail.TraceStream2* os)
    {
        os->_begin[os->_size] = 0;
        TraceText(os->_holder->_tracer, os->_holder->_level, os->_begin);
    }

    internal static unsafe void TraceText(eka.ITracer* tracer, eka.ITracer.TraceLevel level, sbyte* text)
    {
        if (tracer != null)
        {
            ((delegate*<eka.ITracer*, eka.ITracer.TraceLevel, sbyte*, void>)tracer->vtbl->Trace)(tracer, level, text);
        }
    }

    /// <summary>
    /// Reports a failure caught around a traced call: traces the header at the level and returns
    /// the generic failure code. No native exception object reaches this assembly, so the header is
    /// the whole message.
    /// </summary>
    internal static unsafe int TraceCaughtFailure(eka.ITracer* tracer, eka.ITracer.TraceLevel level, sbyte* header)
    {
        TraceText(tracer, level, header);
        return -2147483647;
    }
}
