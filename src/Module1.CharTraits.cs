/*
 * Narrow-character stream helpers built around Eof, which returns -1; NotEof, PutBackFail and the
 * char conversions either compare against that value or keep clear of it. The rest read fixed byte
 * offsets of stream structures or return their argument as is.
 */
using System.Runtime.InteropServices;

partial class Module1
{
    /// <summary>
    /// The buffer sits 104 bytes into the stream; TidyNarrowStringBuffer runs on it first and then
    /// DestroyNarrowIos runs on the same address.
    /// </summary>
    internal static unsafe void DestroyStringStream(std.basic_stringstream_char* stream)
    {
        std.basic_stringstream_char* buffer = (std.basic_stringstream_char*)((byte*)stream + 104);
        TidyNarrowStringBuffer(buffer);
        DestroyNarrowIos((std.basic_ios_char*)buffer);
    }

    internal static unsafe int PutBackFail(std.basic_stringbuf_char* buffer, int _Meta)
    {
        sbyte* next = NarrowStreamBufferGetNext((std.basic_streambuf_char*)buffer);
        // Nothing can be put back when the get pointer is null or already at the first character
        // of the get area; both cases fall through to Eof.
        if (next != null && next > NarrowStreamBufferGetFirst((std.basic_streambuf_char*)buffer))
        {
            // Put back proceeds when _Meta is Eof, when it equals the character just before the
            // get pointer, or when the 2 bit of the int at offset 60 is clear. With 'a' before the
            // pointer, _Meta 'b' and that bit set, Eof is returned and the pointer does not move.
            if (_Meta == Eof() || (sbyte)_Meta == *(next - 1) || (*(int*)((byte*)buffer + 60) & 2) == 0)
            {
                NarrowStreamBufferBumpGet((std.basic_streambuf_char*)buffer, -1);
                if (_Meta != Eof())
                {
                    *NarrowStreamBufferGetNext((std.basic_streambuf_char*)buffer) = (sbyte)_Meta;
                }
                // A successful Eof request returns 0 rather than -1, the same mapping NotEof
                // makes, so success cannot be read as failure.
                if (_Meta == Eof())
                {
                    return 0;
                }
                return _Meta;
            }
        }
        return Eof();
    }

    /// <summary>
    /// Sums the 64-bit fields at offsets 8 and 0; values 100 and 5 give 105.
    /// </summary>
    internal static unsafe long PositionOffset(std.streampos* pThis)
    {
        return *(long*)((byte*)pThis + 8) + *(long*)pThis;
    }

    internal static unsafe int NotEof(int* _Meta)
    {
        int value = *_Meta;
        if (value == Eof())
        {
            return 0;
        }
        return value;
    }

    /// <summary>
    /// Any nonzero byte at offset 4 of the sentry counts as success.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SentryOk(std.basic_ostream_char.sentry* sentry)
    {
        return *((byte*)sentry + 4) != 0;
    }

    internal static unsafe std.basic_stringbuf_char* Forward(std.basic_stringbuf_char* _Val)
    {
        return _Val;
    }

    internal static unsafe std.allocator_char* CopyAllocator(std.allocator_char* allocator, std.allocator_char* _Al)
    {
        return allocator;
    }

    internal static unsafe std.allocator_char* Forward(std.allocator_char* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.allocator_char* Move(std.allocator_char* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.allocator_char* AddressOf(std.allocator_char* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.string_val_char* Forward(std.string_val_char* _Val)
    {
        return _Val;
    }

    internal static unsafe std.string_val_char* Move(std.string_val_char* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Keeps the low 8 bits as a signed char, so 200 becomes -56.
    /// </summary>
    internal static unsafe sbyte ToChar(int* _Meta)
    {
        return (sbyte)(*_Meta);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IntTypesEqual(int* _Left, int* _Right)
    {
        return *_Left == *_Right;
    }

    /// <summary>
    /// Widening through byte maps -56 to 200, so no character can come out as Eof's -1.
    /// </summary>
    internal static unsafe int ToIntType(sbyte* _Ch)
    {
        return (byte)(*_Ch);
    }

    internal static int Eof()
    {
        return -1;
    }
}
