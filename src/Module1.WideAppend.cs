/*
 * Appends UTF-16 text to a wide string whose character pointer is at offset 0, length at 4 and
 * capacity at 8. AppendRange reserves room, copies after the current length, writes a terminating
 * null and then raises the length; Append, AppendChars and the char overload of WriteChars all go
 * through it. Utf16Length and TryEncodeBmp size and encode single code points.
 */
using System.Runtime.InteropServices;

partial class Module1
{
    internal static unsafe sbyte* Forward(sbyte* _Val)
    {
        return _Val;
    }

    internal static unsafe sbyte* Move(sbyte* _Val)
    {
        return _Val;
    }

    internal static unsafe eka.types.wide_string_t* Forward(eka.types.wide_string_t* stream)
    {
        return stream;
    }

    /// <summary>
    /// Compares the pointed-to addresses and returns the location holding the larger one,
    /// preferring _Left on a tie.
    /// </summary>
    internal static unsafe sbyte** MaxPointer(sbyte** _Left, sbyte** _Right)
    {
        if (*_Left >= *_Right)
        {
            return _Left;
        }
        return _Right;
    }

    /// <summary>
    /// Checks at most n bytes and returns the first match or null; with n 0 nothing is read.
    /// </summary>
    internal static unsafe sbyte* FindChar(sbyte* p, uint n, sbyte c)
    {
        while (n != 0u)
        {
            if (*p == c)
            {
                return p;
            }
            n = n - 1u;
            p = p + 1;
        }
        return null;
    }

    internal static unsafe int ElementDistance(char* _First, char* _Last)
    {
        return (int)(_Last - _First);
    }

    internal static unsafe void AppendRange(eka.types.wide_string_t* buffer, char* first, char* last, std.forward_iterator_tag tag)
    {
        // When last precedes first the count is negative and, like an empty range, nothing is
        // reserved or written.
        int count = (int)(last - first);
        if (count > 0)
        {
            // Space for count more characters is requested from ReserveWideStringExtra before
            // anything is written, because the copy goes straight past the current length.
            ReserveWideStringExtra(buffer, 0, (uint)count);
            // The data pointer is read only after the reserve call, so the copy goes into whatever
            // storage that call left in place.
            char* dest = *(char**)buffer + *(int*)((byte*)buffer + 4);
            while (first != last)
            {
                *dest = *first;
                first = first + 1;
                dest = dest + 1;
            }
            *dest = '\0';
            *(int*)((byte*)buffer + 4) = *(int*)((byte*)buffer + 4) + count;
        }
    }

    internal static unsafe eka.types.wide_string_t* Append(eka.types.wide_string_t* buffer, char* first, char* last)
    {
        AppendRange(buffer, first, last, default(std.forward_iterator_tag));
        return buffer;
    }

    internal static unsafe void AppendChars(eka.types.wide_string_t* cont, char* str, uint n)
    {
        AppendRange(cont, str, str + n, default(std.forward_iterator_tag));
    }

    /// <summary>
    /// The count returned is n itself, since AppendRange reports nothing back.
    /// </summary>
    internal static unsafe uint WriteChars(eka.types.wide_string_t* stream, char* str, uint n)
    {
        AppendRange(stream, str, str + n, default(std.forward_iterator_tag));
        return n;
    }

    internal static unsafe uint WriteChars(eka.types.wide_string_t* stream, sbyte* str, uint n)
    {
        return AppendWidenedChars(stream, str, n, default(eka.mpl_v2.CharTraitsValue));
    }

    internal static unsafe uint CopyCodePoint(uint* src_begin, uint* src_end, uint* dst)
    {
        *dst = *src_begin;
        return 1u;
    }

    /// <summary>
    /// Returns how many UTF-16 units a code point needs: 1 up to 0xFFFF, 2 up to 0x10FFFF and 0
    /// beyond. Example: 0x1F600 is above 0xFFFF and within range, so 2.
    /// </summary>
    internal static uint Utf16Length(uint wc)
    {
        if (wc <= 65535u)
        {
            return 1u;
        }
        if (wc > 1114111u)
        {
            return 0u;
        }
        return 2u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryEncodeBmp(uint* @in, char* @out)
    {
        uint codePoint = *@in;
        if (codePoint > 65535u)
        {
            return false;
        }
        EncodeUtf16(codePoint, @out);
        return true;
    }

    internal static unsafe uint Capacity(eka.types.wide_string_t* buffer)
    {
        return (uint)(*(int*)((byte*)buffer + 8));
    }

    /// <summary>
    /// The tag only selects this overload; the fill itself matches the pointer-returning version.
    /// </summary>
    internal static unsafe void FillChars(eka.mpl_v2.wide_traits_tag tag, char* s, uint n, char c)
    {
        while (n != 0u)
        {
            *s = c;
            n = n - 1u;
            s = s + 1;
        }
    }

    /// <summary>
    /// The loop advances a copy of the pointer, so the original start is what gets returned.
    /// </summary>
    internal static unsafe char* FillChars(char* s, uint n, char c)
    {
        char* dest = s;
        uint remaining = n;
        while (remaining != 0u)
        {
            *dest = c;
            remaining = remaining - 1u;
            dest = dest + 1;
        }
        return s;
    }
}
