using System;

internal partial class Module1
{
    /// <summary>
    /// Allocates count elements of elementSize bytes through the allocator held at a. A null
    /// IAllocator allocates from the process heap. A size that does not fit 32 bits, or a refused
    /// request, ends in bad_alloc.
    /// </summary>
    internal static unsafe void* AbiAllocate(eka.abi_v1_allocator* a, uint count, uint elementSize)
    {
        if (count > uint.MaxValue / elementSize)
        {
            ThrowBadArrayNewLength();
        }

        eka.IAllocator* allocator = ((eka.objptr_IAllocator*)a)->_allocator;
        void* block;
        if (allocator != null)
        {
            block = ((delegate*<eka.IAllocator*, uint, void*>)allocator->vtbl->Alloc)(allocator, count * elementSize);
        }
        else
        {
            block = ProcessHeapAllocate(count * elementSize);
        }

        if (block == null)
        {
            throw new OutOfMemoryException();
        }

        return block;
    }

    /// <summary>
    /// Frees a block from AbiAllocate through the same allocator.
    /// </summary>
    internal static unsafe void AbiFree(eka.abi_v1_allocator* a, void* block)
    {
        eka.IAllocator* allocator = ((eka.objptr_IAllocator*)a)->_allocator;
        if (allocator != null)
        {
            ((delegate*<eka.IAllocator*, void*, void>)allocator->vtbl->Free)(allocator, block);
        }
        else
        {
            ProcessHeapRelease(block);
        }
    }

    internal static unsafe char* AbiAllocateWideChars(eka.abi_v1_allocator* a, uint n)
    {
        return (char*)AbiAllocate(a, n, 2);
    }

    internal static unsafe sbyte* AbiAllocateNarrowChars(eka.abi_v1_allocator* a, uint n)
    {
        return (sbyte*)AbiAllocate(a, n, 1);
    }

    internal static unsafe uint* AbiAllocateUInts(eka.abi_v1_allocator* a, uint n)
    {
        return (uint*)AbiAllocate(a, n, 4);
    }

    internal static unsafe void AbiFreeWideChars(eka.abi_v1_allocator* a, char* p, uint n)
    {
        AbiFree(a, p);
    }

    internal static unsafe void ReleaseBlock(eka.abi_v1_allocator* a, sbyte* p, uint n)
    {
        AbiFree(a, p);
    }

    internal static unsafe void AbiFreeHints(eka.abi_v1_allocator* a, void* p, uint n)
    {
        AbiFree(a, p);
    }

    internal static unsafe void AbiFreeBytes(eka.abi_v1_allocator* a, uint p, uint bytes)
    {
        AbiFree(a, (void*)p);
    }

    internal static unsafe void AbiFreeUInts(eka.abi_v1_allocator* a, uint p, uint n)
    {
        AbiFree(a, (void*)p);
    }

    internal static unsafe void AbiFreeUInts(eka.abi_v1_allocator* a, uint* p, uint n)
    {
        AbiFree(a, p);
    }

    /// <summary>
    /// Copies the allocator pointer into a holder that is being constructed.
    /// </summary>
    internal static unsafe void CopyConstructAllocator(eka.objptr_IAllocator* a, eka.objptr_IAllocator* other)
    {
        a->_allocator = other->_allocator;
    }

    /// <summary>
    /// Copies the allocator pointer over the one a holder has.
    /// </summary>
    internal static unsafe void CopyAssignAllocator(eka.objptr_IAllocator* a, eka.objptr_IAllocator* other)
    {
        CopyConstructAllocator(a, other);
    }

    /// <summary>
    /// std::bad_array_new_length: a requested size does not fit.
    /// </summary>
    internal static void ThrowBadArrayNewLength()
    {
        throw new OutOfMemoryException("bad array new length");
    }

    /// <summary>
    /// std::length_error: a string would grow past its largest size.
    /// </summary>
    internal static void ThrowLengthError()
    {
        throw new ArgumentOutOfRangeException(null, "string too long");
    }

    /// <summary>
    /// Makes room for n characters plus the terminator. The text moves to a new block of exactly
    /// n + 1 characters, and the old heap block is freed; the inline buffer is never freed.
    /// </summary>
    internal static unsafe void ReserveWideString(eka.types.wide_string_t* a, uint n)
    {
        if (n <= Capacity(a))
        {
            return;
        }

        if (n > WideStringMaxSize(a))
        {
            ThrowLengthError();
        }

        char* block = WideStringAllocate(a, n);
        MoveChars(block, a->_Myptr, a->_M_size + 1);
        WideStringDetach((eka.types.wide_string_storage*)a, null);
        a->_Myptr = block;
        ((eka.types.wide_string_storage*)a)->_capacity = n;
    }

    /// <summary>
    /// Makes room for count more characters. The second argument, a deleter for the old block,
    /// is always null, so the old block is freed at once.
    /// </summary>
    internal static unsafe void ReserveWideStringExtra(eka.types.wide_string_t* a, int deleter, uint count)
    {
        uint size = a->_M_size;
        if (size + count < size)
        {
            ThrowLengthError();
        }

        ReserveWideString(a, size + count);
    }

    /// <summary>
    /// Replaces the text with n characters from s. s may lie inside the string's own block, so a
    /// new block is filled before the old one is freed.
    /// </summary>
    internal static unsafe void AssignWideChars(eka.types.wide_string_t* a, char* s, uint n)
    {
        if (n > Capacity(a))
        {
            if (n > WideStringMaxSize(a))
            {
                ThrowLengthError();
            }

            char* block = WideStringAllocate(a, n);
            MoveChars(block, s, n);
            WideStringDetach((eka.types.wide_string_storage*)a, null);
            a->_Myptr = block;
            ((eka.types.wide_string_storage*)a)->_capacity = n;
        }
        else
        {
            MoveChars(a->_Myptr, s, n);
        }

        a->_Myptr[n] = '\0';
        a->_M_size = n;
    }

    /// <summary>
    /// Inserts count zero characters at pos, moving the rest of the text up. The deleter and the
    /// count of characters replaced are always 0 here.
    /// </summary>
    internal static unsafe void InsertWideStringZeros(eka.types.wide_string_t* a, int deleter, uint count, uint replaced, uint pos)
    {
        ReserveWideStringExtra(a, 0, count);
        char* data = a->_Myptr;
        MoveChars(data + pos + count, data + pos, a->_M_size - pos);
        FillChars(data + pos, count, '\0');
        a->_M_size = a->_M_size + count;
        data[a->_M_size] = '\0';
    }

    /// <summary>
    /// Appends n narrow characters, each widened on its own as a C++ char converts to wchar_t, and
    /// returns n.
    /// </summary>
    internal static unsafe uint AppendWidenedChars(eka.types.wide_string_t* os, sbyte* str, uint n, eka.mpl_v2.CharTraitsValue tag)
    {
        ReserveWideStringExtra(os, 0, n);
        char* dest = os->_Myptr + os->_M_size;
        for (uint i = 0; i < n; i++)
        {
            dest[i] = (char)str[i];
        }

        dest[n] = '\0';
        os->_M_size = os->_M_size + n;
        return n;
    }

    /// <summary>
    /// Constructs a copy of other in a: the same allocator, then the text.
    /// </summary>
    internal static unsafe void CopyConstructWideString(eka.types.PointerWrapper* a, eka.types.PointerWrapper* other)
    {
        CopyConstructAllocator((eka.objptr_IAllocator*)((byte*)a + 12), (eka.objptr_IAllocator*)((byte*)other + 12));
        WideStringInit((eka.types.wide_string_storage*)a);
        AssignWideChars((eka.types.wide_string_t*)a, ((eka.types.wide_string_t*)other)->_Myptr, ((eka.types.wide_string_t*)other)->_M_size);
    }

    /// <summary>
    /// Destroys a wide string: its heap block is freed through its allocator.
    /// </summary>
    internal static unsafe void FreeWideStringBlock(eka.types.wide_string_t* a)
    {
        WideStringDetach((eka.types.wide_string_storage*)a, null);
    }

    /// <summary>
    /// Destroys a narrow string: its heap block is freed through its allocator.
    /// </summary>
    internal static unsafe void FreeNarrowStringBlock(eka.types.narrow_string_t* a)
    {
        NarrowStringDetach(a, null);
    }

    /// <summary>
    /// Compares the string with a NUL-terminated text: the first differing character decides,
    /// then the shorter text comes first. Returns -1, 0 or 1.
    /// </summary>
    internal static unsafe int CompareWideString(eka.types.wide_string_t* a, char* other)
    {
        uint otherLength = WideStringLength(other);
        uint length = a->_M_size;
        uint common = length < otherLength ? length : otherLength;
        for (uint i = 0; i < common; i++)
        {
            int result = CompareCharsThreeWay(null, a->_Myptr[i], other[i]);
            if (result != 0)
            {
                return result;
            }
        }

        if (length == otherLength)
        {
            return 0;
        }

        return length < otherLength ? -1 : 1;
    }

    /// <summary>
    /// Makes room for n bytes plus the terminator in a narrow string, as ReserveWideString does for
    /// a wide one.
    /// </summary>
    internal static unsafe void ReserveNarrowString(eka.types.narrow_string_t* a, uint n)
    {
        if (n <= a->_capacity)
        {
            return;
        }

        if (n > GetNarrowStringMaxSize(a))
        {
            ThrowLengthError();
        }

        sbyte* block = AllocateNarrowStringBuffer(a, n);
        memmove(block, a->_begin, a->_size + 1);
        NarrowStringDetach(a, null);
        a->_begin = block;
        a->_capacity = n;
    }

    /// <summary>
    /// Resizes a narrow string to n, filling new positions with c.
    /// </summary>
    internal static unsafe void ResizeNarrowStringFill(eka.types.narrow_string_t* a, uint n, sbyte c)
    {
        ReserveNarrowString(a, n);
        for (uint i = a->_size; i < n; i++)
        {
            a->_begin[i] = c;
        }

        a->_size = n;
        a->_begin[n] = 0;
    }

    /// <summary>
    /// Inserts count zero bytes at pos of a narrow string, as InsertWideStringZeros does for a wide
    /// one.
    /// </summary>
    internal static unsafe void InsertNarrowStringZeros(eka.types.narrow_string_t* a, int deleter, uint count, uint replaced, uint pos)
    {
        if (a->_size + count < a->_size)
        {
            ThrowLengthError();
        }

        ReserveNarrowString(a, a->_size + count);
        sbyte* data = a->_begin;
        memmove(data + pos + count, data + pos, a->_size - pos);
        for (uint i = 0; i < count; i++)
        {
            data[pos + i] = 0;
        }

        a->_size = a->_size + count;
        data[a->_size] = 0;
    }

    /// <summary>
    /// Replaces the text of a narrow string with that of another one.
    /// </summary>
    internal static unsafe void AssignFrom(eka.types.narrow_string_t* a, eka.types.narrow_string_t* other)
    {
        uint n = other->_size;
        ReserveNarrowString(a, n);
        memmove(a->_begin, other->_begin, n);
        a->_begin[n] = 0;
        a->_size = n;
    }

    /// <summary>
    /// A wchar_t text as a CLR string; null gives an empty string.
    /// </summary>
    internal static unsafe string InteropConvert(char* p)
    {
        return new string(p);
    }

    /// <summary>
    /// Decodes one UTF-8 sequence at s, before e, and returns the bytes it takes. A byte that starts
    /// no valid sequence gives '?' and takes one byte.
    /// </summary>
    internal static unsafe uint DecodeUtf8(sbyte* s, sbyte* e, uint* wc)
    {
        uint lead = (byte)*s;
        uint length = lead < 0x80 ? 1U : lead >= 0xC2 && lead <= 0xDF ? 2U : lead >= 0xE0 && lead <= 0xEF ? 3U : lead >= 0xF0 && lead <= 0xF4 ? 4U : 0U;
        *wc = '?';
        if (length == 0 || (uint)(e - s) < length)
        {
            return 1;
        }

        uint value = length == 1 ? lead : lead & (0x7FU >> (int)length);
        for (uint i = 1; i < length; i++)
        {
            uint next = (byte)s[i];
            if ((next & 0xC0) != 0x80)
            {
                return 1;
            }

            value = (value << 6) | (next & 0x3F);
        }

        if ((length == 3 && value < 0x800) || (length == 4 && (value < 0x10000 || value > 0x10FFFF)))
        {
            return 1;
        }

        *wc = value;
        return length;
    }

    /// <summary>
    /// Writes the UTF-8 text at *in, up to its terminator, as UTF-16 at outOffset of out, which is
    /// resized to end with it. Returns 0.
    /// </summary>
    internal static unsafe int DecodeUtf8IntoEkaString(sbyte** @in, eka.types.wide_string_t* @out, uint outOffset)
    {
        sbyte* begin = *@in;
        sbyte* end = EndOfNarrowString(begin);
        uint wc;
        uint units = 0;
        for (sbyte* p = begin; p < end;)
        {
            p += DecodeUtf8(p, end, &wc);
            units += GetUtf16Length(wc);
        }

        SetEkaStringSize(@out, outOffset + units);
        char* dest = @out->_Myptr + outOffset;
        for (sbyte* p = begin; p < end;)
        {
            p += DecodeUtf8(p, end, &wc);
            dest += EncodeUtf16(wc, dest);
        }

        *dest = '\0';
        return 0;
    }

    /// <summary>
    /// eka::Exception's destructor: frees the reason text, then the std::exception message when it
    /// owns it (the flag at 8).
    /// </summary>
    internal static unsafe void DestroyExceptionBase(eka.Exception* e)
    {
        FreeWideStringBlock(&e->reason);
        if (*((byte*)e + 8) != 0)
        {
            delete(*(void**)((byte*)e + 4), 0);
        }
    }
}
