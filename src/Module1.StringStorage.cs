/*
 * Low-level helpers that work on raw pointers to string, buffer, format-option, trace-stream and
 * allocator-holder structs. Formatted output runs from WriteString or WriteQuotedText to
 * WriteStringFormatted, which caps the text length by precision. It then goes to WriteFormatted,
 * which places fill padding by the alignment sign and appends it through AppendFill and
 * SetLengthFill. Narrow and wide string buffers follow one release pattern. Data whose pointer is
 * not the struct's inline address is passed to a deleter when one is given, and is otherwise freed
 * at capacity + 1 elements. The file also holds UTF-16 encoding of a code point, backward decimal
 * digit writing, open-mode bit translation and a wide stream put-back step, with 0xffff as the
 * wide end-of-file value.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Resizes to n, filling new positions with c; a smaller n truncates. Size and data are read
    /// only after ReserveWideString, so they reflect any change it made. The buffer must hold n + 1
    /// chars, because a terminator is always written at data[n].
    /// </summary>
    internal static unsafe void SetLengthFill(eka.types.wide_string_t* a, uint n, char c)
    {
        ReserveWideString(a, n);
        uint size = a->_M_size;
        char* data = a->_Myptr;
        // Only growth writes fill. With size 3 and n 5, c goes to data[3] and data[4]. With n 2
        // the loop is skipped and only the size and terminator move, to data[2].
        if (n > size)
        {
            uint count = n - size;
            char* p = data + size;
            while (count != 0)
            {
                *p = c;
                p++;
                count--;
            }
        }

        a->_M_size = n;
        data[n] = '\0';
    }

    /// <summary>
    /// Grows the string by n copies of ch. When n is zero the string is left unchanged and the
    /// reserve call is skipped. Returns n as the count of chars written, which WriteFormatted adds
    /// into its total.
    /// </summary>
    internal static unsafe uint AppendFill(eka.types.wide_string_t* stream, uint n, char ch)
    {
        if (n > 0)
        {
            SetLengthFill(stream, stream->_M_size + n, ch);
        }

        return n;
    }

    /// <summary>
    /// The cast keeps only the low 16 bits of ch, so a value above 0xFFFF is not written whole.
    /// </summary>
    internal static unsafe uint WriteFiller(eka.types.wide_string_t* stream, uint n, uint ch)
    {
        return AppendFill(stream, n, (char)ch);
    }

    /// <summary>
    /// Widens the options' fill char to uint, the form WriteFiller takes.
    /// </summary>
    internal static unsafe uint GetFillChar(eka.stream.format_options_t* a)
    {
        return (uint)a->fill_char;
    }

    /// <summary>
    /// Appends the first n narrow chars of str, widened, after an optional prefix, padded to
    /// options-&gt;width. A negative alignf pads after the text, zero pads between prefix and text,
    /// and positive pads before the prefix. Example: width 8, n 3 and prefix_len 2 give pad 3. With
    /// alignf 0 the output is prefix, three fill chars, then text, and the return is 8.
    /// </summary>
    internal static unsafe uint WriteFormatted(eka.types.wide_string_t* os, eka.stream.format_options_t* options, sbyte* str, uint n, char* prefix,
        uint prefix_len)
    {
        int alignment = options->alignf;
        bool padAfter = alignment < 0;
        bool padInternal = alignment == 0;
        bool padBefore = !padAfter && !padInternal;

        uint ret = 0;
        uint width = (uint)options->width;
        // pad stays zero when prefix plus text already reach the width. So width 5 with n 7 adds
        // no fill, and the default width of 0 never pads.
        uint pad = width > n + prefix_len ? width - n - prefix_len : 0;

        if (padBefore && pad != 0)
        {
            ret = AppendFill(os, pad, (char)options->fill_char);
        }

        if (prefix_len != 0)
        {
            // The prefix is read only when prefix_len is nonzero, so WriteStringFormatted can pass
            // null with length 0.
            AppendRange(os, prefix, prefix + prefix_len, default(std.forward_iterator_tag));
            ret = prefix_len + ret;
        }

        if (padInternal && pad != 0)
        {
            ret = AppendFill(os, pad, (char)options->fill_char) + ret;
        }

        // The text is appended even when n is 0. Whatever count AppendWidenedChars returns is
        // added to ret.
        ret = AppendWidenedChars(os, str, n, default(eka.mpl_v2.CharTraitsValue)) + ret;

        if (padAfter && pad != 0)
        {
            ret = AppendFill(os, pad, (char)options->fill_char) + ret;
        }

        return ret;
    }

    /// <summary>
    /// A negative precision, which InitFormatOptions sets as -1, means the full terminated length
    /// is used. Otherwise the length is at most precision, and the scan stops early at a zero byte.
    /// Example: precision 4 on "ab" stops at index 2, giving len 2. On "abcdef" the bound runs out
    /// and len stays 4. No prefix is passed on.
    /// </summary>
    internal static unsafe uint WriteStringFormatted(eka.types.wide_string_t* os, eka.stream.format_options_t* options, sbyte* str)
    {
        int precision = options->precision;
        uint len = (uint)precision;
        if (precision < 0)
        {
            len = NarrowLength(str);
        }
        else
        {
            uint remaining = (uint)precision;
            // At most precision bytes are read, so a terminator beyond that bound is never
            // reached.
            for (sbyte* i = str; remaining > 0; i = (sbyte*)((nint)i + 1))
            {
                if (*i == 0)
                {
                    len = (uint)(int)((nint)i - (nint)str);
                    break;
                }

                remaining = remaining - 1;
            }
        }

        return WriteFormatted(os, options, str, len, null, 0);
    }

    internal static unsafe uint WriteString(eka.types.wide_string_t* os, eka.stream.format_options_t* options, sbyte* str)
    {
        return WriteStringFormatted(os, options, str);
    }

    internal static unsafe sbyte* GetStringPointer(eka.stream.QuotedText* a)
    {
        return a->value;
    }

    internal static unsafe eka.stream.format_options_t* GetOptions(eka.stream.QuotedText* a)
    {
        return &a->options;
    }

    /// <summary>
    /// Writes the held text with the held options and returns the output string so calls can be
    /// chained.
    /// </summary>
    internal static unsafe eka.types.wide_string_t* WriteQuotedText(eka.types.wide_string_t* output, eka.stream.QuotedText* fmt)
    {
        WriteStringFormatted(output, &fmt->options, fmt->value);
        return output;
    }

    /// <summary>
    /// Defaults are no width and radix 10. Precision -1 removes the length cap in
    /// WriteStringFormatted. A positive alignf makes WriteFormatted pad before the text. Fill is a
    /// space and the uppercase flag is off.
    /// </summary>
    internal static unsafe eka.stream.format_options_t* InitFormatOptions(eka.stream.format_options_t* a)
    {
        a->width = 0;
        a->radix = 10;
        a->precision = -1;
        a->alignf = 1;
        a->fill_char = ' ';
        a->uppercase = 0;
        return a;
    }

    /// <summary>
    /// Stores the pointer, not a copy of the text, so the string has to stay valid while the
    /// QuotedText is used. The options are reset to their defaults.
    /// </summary>
    internal static unsafe eka.stream.QuotedText* InitFromValue(eka.stream.QuotedText* a, sbyte* value)
    {
        a->value = value;
        InitFormatOptions(&a->options);
        return a;
    }

    /// <summary>
    /// Same steps as InitFromValue.
    /// </summary>
    internal static unsafe eka.stream.QuotedText* InitFromString(eka.stream.QuotedText* a, sbyte* str)
    {
        a->value = str;
        InitFormatOptions(&a->options);
        return a;
    }

    /// <summary>
    /// The count comes from str's _M_size field, not from a terminator scan, and the chars are
    /// copied through AssignWideChars.
    /// </summary>
    internal static unsafe eka.types.wide_string_t* AssignFrom(eka.types.wide_string_t* a, eka.types.wide_string_t* str)
    {
        AssignWideChars(a, str->_Myptr, str->_M_size);
        return a;
    }

    /// <summary>
    /// Takes bits 16 to 30, with the sign bit masked away. Example: 0x80051234 shifts
    /// arithmetically to 0xFFFF8005, and the mask leaves 5.
    /// </summary>
    internal static int EKA_GET_RESULT_FACILITY(int res)
    {
        return (res >> 16) & 0x7fff;
    }

    internal static unsafe int GetErrorCode(eka.ResultCodeException* a)
    {
        return a->result_code;
    }

    /// <summary>
    /// The length comes from WideStringLength, so a null s gives a length of 0.
    /// </summary>
    internal static unsafe eka.types.wide_string_t* AssignString(eka.types.wide_string_t* a, char* s)
    {
        AssignWideChars(a, s, WideStringLength(s));
        return a;
    }

    /// <summary>
    /// The result is in bytes, not chars: two chars apart gives 4. The CopyChars family passes it
    /// straight to memmove as a byte count.
    /// </summary>
    internal static unsafe uint ByteDistance(char* begin, char* end)
    {
        return (uint)(int)((nint)end - (nint)begin);
    }

    /// <summary>
    /// Copies [begin, end) to out with memmove, so the ranges may overlap. Returns the position
    /// just past the last copied char. An empty range copies nothing and returns out.
    /// </summary>
    internal static unsafe char* CopyChars(char* begin, char* end, char* @out)
    {
        uint byteCount = ByteDistance(begin, end);
        if (byteCount != 0)
        {
            memmove(@out, begin, byteCount);
        }

        // The byte count is added to the raw address, matching the unit of ByteDistance.
        return (char*)((nint)@out + (nint)byteCount);
    }

    /// <summary>
    /// Same steps as CopyChars.
    /// </summary>
    internal static unsafe char* CopyCharsTo(char* begin, char* end, char* @out)
    {
        uint byteCount = ByteDistance(begin, end);
        if (byteCount != 0)
        {
            memmove(@out, begin, byteCount);
        }

        return (char*)((nint)@out + (nint)byteCount);
    }

    /// <summary>
    /// Same steps as CopyChars.
    /// </summary>
    internal static unsafe char* CopyCharsInto(char* begin, char* end, char* @out)
    {
        uint byteCount = ByteDistance(begin, end);
        if (byteCount != 0)
        {
            memmove(@out, begin, byteCount);
        }

        return (char*)((nint)@out + (nint)byteCount);
    }

    /// <summary>
    /// Same steps as CopyChars.
    /// </summary>
    internal static unsafe char* CopyCharsOut(char* begin, char* end, char* @out)
    {
        uint byteCount = ByteDistance(begin, end);
        if (byteCount != 0)
        {
            memmove(@out, begin, byteCount);
        }

        return (char*)((nint)@out + (nint)byteCount);
    }

    internal static unsafe eka.types.PointerWrapper* ForwardPointer(eka.types.PointerWrapper* _Arg)
    {
        return _Arg;
    }

    internal static unsafe eka.types.wide_string_t* CopyConstructEkaString(eka.types.wide_string_t* a, eka.types.wide_string_t* other)
    {
        // Both strings are reinterpreted as PointerWrapper for CopyConstructWideString, and the
        // destination is returned.
        CopyConstructWideString((eka.types.PointerWrapper*)a, (eka.types.PointerWrapper*)other);
        return a;
    }

    internal static unsafe eka.types.wide_string_t* GetExceptionReason(eka.Exception* a)
    {
        return &a->reason;
    }

    /// <summary>
    /// Each DestroyException overload casts its argument to the shared Exception layout and
    /// destroys it through DestroyExceptionBase.
    /// </summary>
    internal static unsafe void DestroyException(eka.ExceptionHolder* a)
    {
        DestroyExceptionBase((eka.Exception*)a);
    }

    internal static unsafe void DestroyException(eka.ResultCodeException* a)
    {
        DestroyExceptionBase((eka.Exception*)a);
    }

    internal static unsafe void DestroyException(eka.GroupExceptionHolder* a)
    {
        DestroyExceptionBase((eka.Exception*)a);
    }

    /// <summary>
    /// Counts 16-bit units before the first zero. Unlike WideStringLength there is no null check,
    /// so p must point at readable memory. The tag argument is not read.
    /// </summary>
    internal static unsafe uint StringLength(eka.mpl_v2.WideCharTag __unnamed000, char* p)
    {
        uint n;
        char* i;

        n = 0;
        if (*(ushort*)p != 0)
            for (i = p; *(ushort*)i != 0; ++n)
                i = (char*)((nint)i + 2);
        return n;
    }

    /// <summary>
    /// A null pointer gives 0. Otherwise chars are counted up to the terminator, stepping 2 bytes
    /// each time.
    /// </summary>
    internal static unsafe uint WideStringLength(char* p)
    {
        if (p == null)
        {
            return 0;
        }

        uint n;
        char* i;

        n = 0;
        for (i = p; *(ushort*)i != 0; ++n)
            i = (char*)((nint)i + 2);
        return n;
    }

    /// <summary>
    /// Returns 512 for any holder. InitTraceStream stores this as the stream's capacity.
    /// </summary>
    internal static unsafe uint GetBufferSize(eka.detail.TraceBufferHolder* a)
    {
        return 256U * 2;
    }

    /// <summary>
    /// Binds the stream to the holder's buffer start with size 0 and the capacity from
    /// GetBufferSize. _count is set to 513, one more than that capacity. Precision 6, width 0 and a
    /// space fill are the starting format.
    /// </summary>
    internal static unsafe eka.detail.TraceStream2* InitTraceStream(eka.detail.TraceStream2* a,
        eka.detail.TraceBufferHolder* bufferHolder)
    {
        a->_holder = bufferHolder;
        a->_begin = bufferHolder->_begin;
        a->_capacity = GetBufferSize(bufferHolder);
        a->_size = 0;
        a->_count = 256 * 2 + 1;
        a->precision = 6;
        a->width = 0;
        a->fill_char = (sbyte)' ';
        return a;
    }

    internal static unsafe eka.detail.TraceStreamProxy* InitTraceProxy(eka.detail.TraceStreamProxy* a,
        eka.detail.TraceBufferHolder* holder)
    {
        // The proxy is initialised in place by casting it to TraceStream2.
        InitTraceStream((eka.detail.TraceStream2*)a, holder);
        return a;
    }

    internal static unsafe eka.detail.TraceStream2* AsTraceStream(eka.detail.TraceStreamProxy* a)
    {
        return (eka.detail.TraceStream2*)a;
    }

    /// <summary>
    /// Returns _count, which is 513 right after InitTraceStream.
    /// </summary>
    internal static unsafe uint GetTraceFlags(eka.detail.TraceStream2* a)
    {
        return (uint)a->_count;
    }

    internal static unsafe uint GetTraceWidth(eka.detail.TraceStream2* a)
    {
        return (uint)a->width;
    }

    /// <summary>
    /// Zero and positive codes count as success. Any code with the sign bit set counts as failure.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EKA_SUCCEEDED(int res)
    {
        return 0 <= res;
    }

    internal static unsafe sbyte GetTraceFill(eka.detail.TraceStream2* a)
    {
        return a->fill_char;
    }

    /// <summary>
    /// Stores the new width and returns the previous one. The cast to int turns a newWidth above
    /// int.MaxValue negative.
    /// </summary>
    internal static unsafe uint SetTraceWidth(eka.detail.TraceStream2* a, uint newWidth)
    {
        uint ret;

        ret = (uint)a->width;
        a->width = (int)newWidth;
        return ret;
    }

    internal static unsafe void WriteTrace(eka.detail.TraceStream2* os, sbyte* str, uint n)
    {
        // Sends n bytes of str through TraceWritePadded with zero for both leading arguments.
        TraceWritePadded(os, 0, 0, str, n);
    }

    /// <summary>
    /// Counts bytes before the first zero. There is no null check, and the tag is not read.
    /// </summary>
    internal static unsafe uint NarrowStringLength(eka.mpl_v2.NarrowCharTag __unnamed000, sbyte* p)
    {
        uint n;
        sbyte* i;

        n = 0;
        if (*p != 0)
            for (i = p; *i != 0; ++n)
                i = (sbyte*)((nint)i + 1);
        return n;
    }

    /// <summary>
    /// A null pointer gives 0. Otherwise bytes are counted before the terminator, for example 3 for
    /// "abc".
    /// </summary>
    internal static unsafe uint NarrowLength(sbyte* p)
    {
        if (p == null)
        {
            return 0;
        }

        uint n;

        n = 0;
        while (*(sbyte*)((nint)p + (nint)n) != 0)
        {
            n = n + 1;
        }

        return n;
    }

    /// <summary>
    /// Finishes the statement on traceStream and returns that stream. The submitter argument is not
    /// read.
    /// </summary>
    internal static unsafe eka.detail.TraceStream2* SubmitTrace(eka.detail.TraceSubmitter* a, eka.detail.TraceStream2* traceStream)
    {
        FinishTraceStatement(traceStream);
        return traceStream;
    }

    /// <summary>
    /// Returns a unchanged. The tester, string and int arguments are not read.
    /// </summary>
    internal static unsafe eka.detail.TraceFinalizer_Ignore* IgnoreTrace(eka.detail.TraceFinalizer_Ignore* a,
        eka.detail.TraceLevelTester* A_0, sbyte* A_1, int A_2)
    {
        return a;
    }

    internal static unsafe eka.ITracer* GetTracer(eka.TracerHolder* a)
    {
        return a->_tracer;
    }

    internal static unsafe eka.ITracer* GetProviderTracer(eka.TracerProvider* a)
    {
        return a->_tracer;
    }

    /// <summary>
    /// Stores p as it is, with no call made on it. The tag argument is not read.
    /// </summary>
    internal static unsafe eka.objptr_IAllocator* AttachAllocator(eka.objptr_IAllocator* a, eka.attach_ref_t __unnamed000, eka.IAllocator* p)
    {
        a->_allocator = p;
        return a;
    }

    /// <summary>
    /// Writes newVal into *val and returns the value it replaced.
    /// </summary>
    internal static unsafe eka.IAllocator* ExchangeAllocator(eka.IAllocator** val, eka.IAllocator* newVal)
    {
        eka.IAllocator* ret;

        ret = *val;
        *val = newVal;
        return ret;
    }

    /// <summary>
    /// Returns the held allocator and leaves the holder null, so the holder no longer refers to it.
    /// </summary>
    internal static unsafe eka.IAllocator* ReleaseAllocator(eka.objptr_IAllocator* a)
    {
        return ExchangeAllocator(&a->_allocator, null);
    }

    /// <summary>
    /// Moves p's pointer into a and leaves p null. a's previous pointer is simply replaced.
    /// </summary>
    internal static unsafe eka.objptr_IAllocator* MoveAllocator(eka.objptr_IAllocator* a, eka.objptr_IAllocator* p)
    {
        a->_allocator = ReleaseAllocator(p);
        return a;
    }

    internal static unsafe eka.objptr_IAllocator* Forward(eka.objptr_IAllocator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Sets the allocator to null. A_0 is not read.
    /// </summary>
    internal static unsafe eka.objptr_IAllocator* ResetAllocatorNull(eka.objptr_IAllocator* a, void* A_0)
    {
        a->_allocator = null;
        return a;
    }

    /// <summary>
    /// Starts empty, with null object and descriptor pointers and slot 0, so HasObject reports
    /// false.
    /// </summary>
    internal static unsafe eka.anydescrptr_holder* InitTriple(eka.anydescrptr_holder* a)
    {
        a->_object_ptr = null;
        a->_descriptor_ptr = null;
        a->_allocator_slot = 0;
        return a;
    }

    internal static unsafe eka.IAllocator** ForwardAllocatorPtr(eka.IAllocator** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Swaps the two pointer values. Neither allocator is called.
    /// </summary>
    internal static unsafe void SwapAllocatorPointers(eka.IAllocator** _Left, eka.IAllocator** _Right)
    {
        eka.IAllocator* _Tmp;

        _Tmp = *_Left;
        *_Left = *_Right;
        *_Right = _Tmp;
    }

    internal static unsafe void SwapAllocators(eka.objptr_IAllocator* a, eka.objptr_IAllocator* other)
    {
        SwapAllocatorPointers(ForwardAllocatorPtr(&a->_allocator), ForwardAllocatorPtr(&other->_allocator));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasObject(eka.anydescrptr_holder* a)
    {
        // Only _object_ptr decides the result. The descriptor pointer and slot are not checked.
        return a->_object_ptr != null;
    }

    /// <summary>
    /// ReleaseDescriptorHolder runs only when the holder's last pointer is set, so an initialised
    /// but empty holder is left alone.
    /// </summary>
    internal static unsafe void ReleaseIfSet(eka.anydescrptr_holder* a)
    {
        if (HasObject(a))
        {
            ReleaseDescriptorHolder(a);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEmpty(eka.types.wide_string_t* a)
    {
        return a->_M_size == 0;
    }

    internal static unsafe eka.IObject* ForwardObject(eka.IObject* a)
    {
        return a;
    }

    internal static unsafe void NoOpContainerInit(std._Container_base0* a, std._Fake_allocator* A_0)
    {
    }

    /// <summary>
    /// Counts as heap-owned only when capacity is positive and _begin is not the address 16 bytes
    /// past the struct's start. A capacity of 0 gives false, whatever _begin holds.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeapAllocated(eka.types.narrow_string_t* a)
    {
        return a->_capacity > 0 && (nint)a->_begin != (nint)a + 16;
    }

    /// <summary>
    /// Calls ReleaseBlock only when both the data and the allocator are set. The fields are not
    /// cleared afterwards.
    /// </summary>
    internal static unsafe void ReleaseBuffer(eka.types.narrow_block_deleter* a)
    {
        if (a->_data != null)
        {
            if (a->_alloc != null)
            {
                ReleaseBlock(a->_alloc, a->_data, a->_size);
            }
        }
    }

    /// <summary>
    /// Releases any block already held, using the same both-set test, before taking data, its
    /// allocator and its element count.
    /// </summary>
    internal static unsafe void AssignBuffer(eka.types.narrow_block_deleter* a, sbyte* data, eka.abi_v1_allocator* alloc, uint size)
    {
        if (a->_data != null)
        {
            if (a->_alloc != null)
            {
                ReleaseBlock(a->_alloc, a->_data, a->_size);
            }
        }

        a->_data = data;
        a->_alloc = alloc;
        a->_size = size;
    }

    internal static unsafe uint GetSize(eka.types.narrow_buffer_view* a)
    {
        return a->_narrow_view_capacity;
    }

    /// <summary>
    /// Only heap-owned data is handled; inline data is left as it is. With a deleter, the block,
    /// the allocator at byte 12 of the string and capacity + 1 move into the deleter. Without one,
    /// the block is freed now. The string's own fields are not changed.
    /// </summary>
    internal static unsafe void NarrowStringDetach(eka.types.narrow_string_t* a, eka.types.narrow_block_deleter* deleter)
    {
        uint capacity = a->_capacity;
        if (IsHeapAllocated(a))
        {
            if (deleter != null)
            {
                AssignBuffer(deleter, a->_begin, (eka.abi_v1_allocator*)((nint)a + 12), capacity + 1);
            }
            else
            {
                ReleaseBlock((eka.abi_v1_allocator*)((nint)a + 12), a->_begin, capacity + 1);
            }
        }
    }

    internal static unsafe eka.objptr_IAllocator* ClearAllocator(eka.objptr_IAllocator* a)
    {
        a->_allocator = null;
        return a;
    }

    /// <summary>
    /// Works on the object 104 bytes past a. Its wide string buffer is tidied first, then the
    /// object is destroyed as a wide ios, in that order.
    /// </summary>
    internal static unsafe void DestroyStringStream(std.StateHolder* a)
    {
        std.StateHolder* p;

        p = (std.StateHolder*)((nint)a + 104);
        TidyWideStringBuffer(p);
        DestroyWideIos((std.CharStream*)p);
    }

    internal static unsafe uint GetFirstValue(eka.FirstValueHolder* a)
    {
        return a->_ref_count;
    }

    /// <summary>
    /// Steps the get position back one char and returns the put-back value, or WideEof when it
    /// cannot. This needs a current position past the buffer start plus one of three conditions.
    /// _Meta is WideEof, or _Meta equals the char just before, or bit value 2 of the int 60 bytes
    /// into a is clear. Example: with the previous char 'x' and _Meta 'x', the position moves back,
    /// 'x' is rewritten and 'x' is returned.
    /// </summary>
    internal static unsafe ushort PutBackFail(std.SafeUnicodeStream* a, ushort _Meta)
    {
        char* next = WideStreamBufferGetNext((std.CharBuffer*)a);
        if (next != null && (nuint)next > (nuint)WideStreamBufferGetFirst((std.CharBuffer*)a))
        {
            if (WideEof() == _Meta || _Meta == *(ushort*)((nint)next - 2) || (*(int*)((nint)a + 60) & 2) == 0)
            {
                WideStreamBufferBumpGet((std.CharBuffer*)a, -1);
                // No write happens for WideEof, so the char already there is kept.
                if (_Meta != WideEof())
                {
                    *(ushort*)WideStreamBufferGetNext((std.CharBuffer*)a) = _Meta;
                }

                // WideEof maps to 0, so a successful step is never reported as WideEof.
                return (ushort)(_Meta == WideEof() ? 0 : _Meta);
            }
        }

        return WideEof();
    }

    internal static unsafe uint GetValue(eka.ValueHolder* a)
    {
        return a->_value;
    }

    internal static unsafe char* ForwardChar(char* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Maps WideEof to 0 and returns any other value as it is, the same mapping PutBackFail uses.
    /// </summary>
    internal static unsafe ushort NormalizeChar(ushort* _Meta)
    {
        ushort _Theval;

        _Theval = *_Meta;
        return (ushort)(_Theval == WideEof() ? 0 : _Theval);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CharEquals(char* _Left, char* _Right)
    {
        return *(ushort*)_Left == *(ushort*)_Right;
    }

    /// <summary>
    /// Translates the mode bits. Bit 1 set gives a base of 0 instead of 4, bit 2 clear adds 2, bit
    /// 8 stays 8, and bit 4 becomes 0x10. Example: input 3 gives 0; input 9 gives 2 | 8 = 10; input
    /// 0 gives 4 | 2 = 6.
    /// </summary>
    internal static int ComputeOpenMode(int _Mode)
    {
        int mode;

        mode = (_Mode & 1) != 0
            ? 0
            : 4;
        if ((_Mode & 2) == 0)
        {
            mode = mode | 2;
        }

        if ((_Mode & 8) != 0)
        {
            mode = mode | 8;
        }

        if ((_Mode & 4) != 0)
        {
            mode = mode | 0x10;
        }

        return mode;
    }

    internal static unsafe std.basic_ostream_char* WriteNarrowString(std.basic_ostream_char* os, eka.types.narrow_string_t* str)
    {
        // Writes through WriteNarrowStringToStdStream and returns os so calls can be chained.
        WriteNarrowStringToStdStream(os, str);
        return os;
    }

    internal static unsafe char** MaxPointer(char** _Left, char** _Right)
    {
        // Compares the two stored pointers as unsigned addresses. A tie returns _Left.
        return (nuint)(*_Left) >= (nuint)(*_Right)
            ? _Left
            : _Right;
    }

    internal static unsafe std.SafeUnicodeStream* Forward(std.SafeUnicodeStream* _Val)
    {
        return _Val;
    }

    internal static unsafe char* ForwardCharPtr(char* _Val)
    {
        return _Val;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSentryOk(std.basic_ostream_char.sentry* a)
    {
        return a->_Ok;
    }

    /// <summary>
    /// GetCharData and GetCharPointer both return _begin unchanged.
    /// </summary>
    internal static unsafe char* GetCharData(eka.types.CharBuffer* a)
    {
        return a->_begin;
    }

    internal static unsafe uint GetCharLength(eka.types.CharBuffer* a)
    {
        return a->_size;
    }

    internal static unsafe void NoOpBuffer(eka.types.CharBuffer* a)
    {
    }

    /// <summary>
    /// Reinterprets the buffer as a wide_buffer_view by pointer cast. AsViewAlt does the same.
    /// </summary>
    internal static unsafe eka.types.wide_buffer_view* AsView(eka.types.CharBuffer* a)
    {
        return (eka.types.wide_buffer_view*)a;
    }

    internal static unsafe eka.types.wide_buffer_view* AsViewAlt(eka.types.CharBuffer* a)
    {
        return (eka.types.wide_buffer_view*)a;
    }

    /// <summary>
    /// The range covers [_begin, _begin + _size), which is _size bytes of the narrow string.
    /// </summary>
    internal static unsafe eka.types.RangePointers* SetRangeFrom(eka.types.RangePointers* a, eka.types.narrow_string_t* r)
    {
        a->_curr_pos = r->_begin;
        a->_end_pos = r->_begin + r->_size;
        return a;
    }

    internal static unsafe void ResizeBuffer(eka.types.CharBuffer* a, uint n)
    {
        // Fills new positions with zero through ResizeBufferFill.
        ResizeBufferFill(a, n, '\0');
    }

    internal static unsafe char* GetCharPointer(eka.types.CharBuffer* a)
    {
        return a->_begin;
    }

    /// <summary>
    /// Same steps as SetLengthFill for this buffer type: ReserveWideString runs first, new positions
    /// get c, and data[n] always gets a terminator.
    /// </summary>
    internal static unsafe void ResizeBufferFill(eka.types.CharBuffer* a, uint n, [MarshalAs(UnmanagedType.U2)] char c)
    {
        ReserveWideString((eka.types.wide_string_t*)a, n);
        uint size = a->_size;
        char* data = a->_begin;
        // With size 2 and n 4, c is written at data[2] and data[3], then data[4] is set to 0.
        if (n > size)
        {
            uint count = n - size;
            char* p = data + size;
            while (count > 0)
            {
                *p = c;
                p++;
                count--;
            }
        }

        a->_size = n;
        data[n] = '\0';
    }

    internal static unsafe uint GetCapacity(eka.types.CharBuffer* a)
    {
        return a->_capacity;
    }

    internal static unsafe uint GetMaxSize(eka.types.CharBuffer* a)
    {
        // A fixed limit that does not depend on a.
        return 0x7fffffffU;
    }

    /// <summary>
    /// Requests capacity + 1 chars, which leaves room for a char at index capacity. The allocator
    /// is the address 12 bytes into a, or null when a is null.
    /// </summary>
    internal static unsafe char* AllocateBuffer(eka.types.CharBuffer* a, uint capacity)
    {
        eka.abi_v1_allocator* allocator;

        allocator = null;
        if (a != null)
        {
            allocator = (eka.abi_v1_allocator*)((nint)a + 12);
        }

        return AbiAllocateWideChars(allocator, capacity + 1);
    }

    /// <summary>
    /// Same address rule as AllocateBuffer, without allocating.
    /// </summary>
    internal static unsafe eka.abi_v1_allocator* GetAllocator(eka.types.CharBuffer* a)
    {
        eka.abi_v1_allocator* allocator;

        allocator = null;
        if (a != null)
        {
            allocator = (eka.abi_v1_allocator*)((nint)a + 12);
        }

        return allocator;
    }

    /// <summary>
    /// Same steps as SetRangeFrom.
    /// </summary>
    internal static unsafe eka.types.RangePointers* SetRangeCopy(eka.types.RangePointers* a, eka.types.narrow_string_t* r)
    {
        a->_curr_pos = r->_begin;
        a->_end_pos = r->_begin + r->_size;
        return a;
    }

    /// <summary>
    /// Writes wc as UTF-16 into s and returns the number of units. It writes 1 unit up to 0xFFFF
    /// and a surrogate pair up to 0x10FFFF. Above that it writes nothing and returns 0. Example:
    /// 0x1F600 minus 0x10000 is 0xF600. The high unit is 0xD800 + 0x3D = 0xD83D and the low unit is
    /// 0xDC00 + 0x200 = 0xDE00.
    /// </summary>
    internal static unsafe uint EncodeUtf16(uint wc, char* s)
    {
        if (wc > 65535)
        {
            if (wc <= 1114111)
            {
                wc = wc - 65536;
                s[0] = (char)(0xd800 + (wc >> 10));
                s[1] = (char)(0xdc00 + (wc & 0x3ff));
                return 2;
            }

            return 0;
        }

        *s = (char)wc;
        return 1;
    }

    internal static uint GetUtf16Length(uint wc)
    {
        // Returns the same count EncodeUtf16 would for this wc, without writing anything.
        return wc <= 65535
            ? 1U
            : wc > 1114111
                ? 0U
                : 2U;
    }

    /// <summary>
    /// Same steps as SetRangeFrom.
    /// </summary>
    internal static unsafe eka.types.RangePointers* SetRangeBounds(eka.types.RangePointers* a, eka.types.narrow_string_t* r)
    {
        a->_curr_pos = r->_begin;
        a->_end_pos = r->_begin + r->_size;
        return a;
    }

    /// <summary>
    /// The begin-style getters below return _begin, and the end-style ones return _begin + _size,
    /// one past the last byte.
    /// </summary>
    internal static unsafe sbyte* GetRangeBegin(eka.types.narrow_string_t* r)
    {
        return r->_begin;
    }

    internal static unsafe sbyte* GetRangeEnd(eka.types.narrow_string_t* r)
    {
        return r->_begin + r->_size;
    }

    internal static unsafe sbyte* GetRangeStart(eka.types.narrow_string_t* r)
    {
        return r->_begin;
    }

    internal static unsafe sbyte* GetRangeLimit(eka.types.narrow_string_t* r)
    {
        return r->_begin + r->_size;
    }

    internal static unsafe sbyte* GetHeadPointer(eka.types.narrow_string_t* c)
    {
        return c->_begin;
    }

    internal static unsafe sbyte* GetTailPointer(eka.types.narrow_string_t* c)
    {
        return c->_begin + c->_size;
    }

    internal static unsafe sbyte* GetEndPointer(eka.types.narrow_string_t* a)
    {
        return a->_begin + a->_size;
    }

    internal static unsafe sbyte* GetBasePointer(eka.types.narrow_string_t* a)
    {
        return a->_begin;
    }

    /// <summary>
    /// Reinterprets the string as a narrow_buffer_view by pointer cast; nothing is copied.
    /// </summary>
    internal static unsafe eka.types.narrow_buffer_view* NarrowStringView(eka.types.narrow_string_t* a)
    {
        return (eka.types.narrow_buffer_view*)a;
    }

    internal static unsafe sbyte* GetIteratorValue(eka.CursorPointer __unnamed000, sbyte** it)
    {
        // Dereferences it. The cursor tag is not read.
        return *it;
    }

    /// <summary>
    /// Writes _C into _N chars starting at _S and returns _S. An _N of 0 writes nothing.
    /// </summary>
    internal static unsafe char* wmemset(char* _S, [MarshalAs(UnmanagedType.U2)] char _C, uint _N)
    {
        char* p = _S;
        while (_N > 0)
        {
            *p = _C;
            p++;
            _N--;
        }

        return _S;
    }

    /// <summary>
    /// Same loop as wmemset, with the count and the char in the other order.
    /// </summary>
    internal static unsafe char* FillCharRange(char* _First, uint _Count, [MarshalAs(UnmanagedType.U2)] char _Ch)
    {
        char* p = _First;
        uint remaining = _Count;
        while (remaining > 0)
        {
            *p = _Ch;
            p++;
            remaining--;
        }

        return _First;
    }

    internal static unsafe int PointerDistance(sbyte* _First, sbyte* _Last)
    {
        // Byte distance as an int. For sbyte pointers this equals the element count.
        return (int)((nint)_Last - (nint)_First);
    }

    /// <summary>
    /// The GetDataEnd and GetDataStart variants each return one field of the range unchanged.
    /// </summary>
    internal static unsafe sbyte* GetDataEnd(eka.types.RangePointers* a)
    {
        return a->_end_pos;
    }

    internal static unsafe sbyte* GetDataEndAlt(eka.types.RangePointers* c)
    {
        return c->_end_pos;
    }

    internal static unsafe sbyte* GetDataEndRef(eka.types.RangePointers* r)
    {
        return r->_end_pos;
    }

    internal static unsafe sbyte* GetDataStart(eka.types.RangePointers* a)
    {
        return a->_curr_pos;
    }

    internal static unsafe sbyte* GetDataStartAlt(eka.types.RangePointers* c)
    {
        return c->_curr_pos;
    }

    internal static unsafe sbyte* GetDataStartRef(eka.types.RangePointers* r)
    {
        return r->_curr_pos;
    }

    /// <summary>
    /// The view starts empty over first with room for n chars. _view_size is set to 0, not to n.
    /// </summary>
    internal static unsafe void InitView(eka.types.wide_buffer_view* a, char* first, uint n)
    {
        a->_begin = first;
        a->_view_size = 0;
        a->_view_capacity = n;
    }

    internal static unsafe char* GetInlineBuffer(eka.types.wide_string_storage* a)
    {
        // Returns the address 16 bytes into the storage, the same place InitInlineBuffer points
        // _ptr at.
        return (char*)((nint)a + 16);
    }

    /// <summary>
    /// Points _ptr at the inline area with size 0 and capacity 7. IsHeapBuffer reports false in
    /// this state because _ptr equals that address.
    /// </summary>
    internal static unsafe void InitInlineBuffer(eka.types.wide_string_storage* a)
    {
        a->_ptr = (char*)((nint)a + 16);
        a->_size = 0;
        a->_capacity = 7;
    }

    /// <summary>
    /// Sets the allocator slot 12 bytes into b to null. a is passed on, but ResetAllocatorNull does
    /// not read it.
    /// </summary>
    internal static unsafe eka.types.AllocatorHolderWrapper* InitAllocatorHolder(eka.types.AllocatorHolderWrapper* b, eka.abi_v1_allocator* a)
    {
        eka.abi_v1_allocator* holder;

        holder = (eka.abi_v1_allocator*)((nint)b + 12);
        ResetAllocatorNull((eka.objptr_IAllocator*)holder, (eka.objptr_IAllocator*)a);
        return b;
    }

    internal static void NoOp()
    {
    }

    /// <summary>
    /// Same test as IsHeapAllocated, on the wide storage layout.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHeapBuffer(eka.types.wide_string_storage* a)
    {
        return a->_capacity > 0 && (nint)a->_ptr != (nint)a + 16;
    }

    /// <summary>
    /// Calls AbiFreeWideChars only when both the data and the allocator are set. The fields are not
    /// cleared afterwards.
    /// </summary>
    internal static unsafe void ReleaseDeleter(eka.types.wide_block_deleter* a)
    {
        if (a->_data != null)
        {
            if (a->_alloc != null)
            {
                AbiFreeWideChars(a->_alloc, a->_data, a->_size);
            }
        }
    }

    /// <summary>
    /// Same release-then-take steps as AssignBuffer, for wide blocks.
    /// </summary>
    internal static unsafe void AssignDeleter(eka.types.wide_block_deleter* a, char* data, eka.abi_v1_allocator* alloc, uint size)
    {
        if (a->_data != null)
        {
            if (a->_alloc != null)
            {
                AbiFreeWideChars(a->_alloc, a->_data, a->_size);
            }
        }

        a->_data = data;
        a->_alloc = alloc;
        a->_size = size;
    }

    internal static unsafe uint GetViewCapacity(eka.types.wide_buffer_view* a)
    {
        return a->_view_capacity;
    }

    /// <summary>
    /// Same ownership rule as NarrowStringDetach: the block is passed to the deleter when one is given,
    /// otherwise released now with size capacity + 1.
    /// </summary>
    internal static unsafe void WideStorageDetach(eka.types.wide_string_storage* a, eka.types.wide_block_deleter* deleter)
    {
        uint capacity = a->_capacity;
        if (IsHeapBuffer(a))
        {
            if (deleter != null)
            {
                AssignDeleter(deleter, a->_ptr, (eka.abi_v1_allocator*)((nint)a + 12), capacity + 1);
            }
            else
            {
                AbiFreeWideChars((eka.abi_v1_allocator*)((nint)a + 12), a->_ptr, capacity + 1);
            }
        }
    }

    /// <summary>
    /// A reserve below 8 returns the object's own address as the char data. A reserve of 8 or more
    /// returns _Bx._Ptr. Example: _Myres 7 gives a cast to char*, and _Myres 15 gives the stored
    /// pointer.
    /// </summary>
    internal static unsafe char* GetStringData(std.string_val_wchar* a)
    {
        char* data;

        data = (char*)a;
        if (8 <= a->_Myres)
        {
            data = a->_Bx._Ptr;
        }

        return data;
    }

    /// <summary>
    /// Picks inline or pointed-to data by the same _Myres rule as GetStringData, then copies
    /// _Mysize chars through AssignWideStdStringChars.
    /// </summary>
    internal static unsafe std.basic_string_wchar* CopyStringFrom(std.basic_string_wchar* a, std.basic_string_wchar* _Right)
    {
        char* data;

        data = (char*)_Right;
        if (8 <= _Right->_Myres)
        {
            data = _Right->_Bx._Ptr;
        }

        return AssignWideStdStringChars(a, data, _Right->_Mysize);
    }

    /// <summary>
    /// Same steps as CopyStringFrom.
    /// </summary>
    internal static unsafe std.basic_string_wchar* AssignStringFrom(std.basic_string_wchar* a, std.basic_string_wchar* _Right)
    {
        char* data;

        data = (char*)_Right;
        if (8 <= _Right->_Myres)
        {
            data = _Right->_Bx._Ptr;
        }

        return AssignWideStdStringChars(a, data, _Right->_Mysize);
    }

    internal static unsafe uint GetStringLength(std.basic_string_wchar* a)
    {
        return a->_Mysize;
    }

    [return: MarshalAs(UnmanagedType.U2)]
    internal static unsafe char ReadChar(ushort* _Meta)
    {
        return (char)*_Meta;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CharsEqual(ushort* _Left, ushort* _Right)
    {
        return *_Left == *_Right;
    }

    internal static unsafe ushort ReadUShort(char* _Ch)
    {
        return *(ushort*)_Ch;
    }

    /// <summary>
    /// The value PutBackFail and NormalizeChar compare against as the wide end-of-file marker.
    /// </summary>
    internal static ushort WideEof()
    {
        return 0xffff;
    }

    internal static unsafe char* GetDigitBufferEnd(g.TsBuffer* _Array)
    {
        // Returns the address 42 bytes past the start of _Array.
        return (char*)((nint)_Array + 42);
    }

    /// <summary>
    /// Writes decimal digits right to left, each one just before _RNext, and returns the position
    /// of the first digit. The do loop writes a single '0' for a value of 0. Example: 307 writes
    /// '7', '0', '3' while stepping back three chars, then returns that third position.
    /// </summary>
    internal static unsafe char* WriteUIntBackwards(char* _RNext, uint _UVal)
    {
        uint value = _UVal;
        do
        {
            _RNext--;
            // The digit comes from value minus quotient times 10, which is the remainder without a
            // second division.
            uint quotient = value / 10;
            *_RNext = (char)(value - quotient * 10 + '0');
            value = quotient;
        } while (value != 0);

        return _RNext;
    }

    internal static unsafe std.allocator_wchar* Forward(std.allocator_wchar* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void NoOpPointers(char** _First, char** _Last)
    {
    }
}
