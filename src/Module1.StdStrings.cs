internal partial class Module1
{
    /// <summary>
    /// Frees a block from CharAllocatorAllocate, AllocateBytes or AllocateChars, given the same
    /// byte count. A block of 4096 bytes or more came from AllocateAligned, so the raw block whose
    /// address sits 4 bytes below it is freed instead.
    /// </summary>
    internal static unsafe void DeallocateBytes(void* block, uint bytes)
    {
        if (bytes >= 0x1000)
        {
            block = *(void**)((byte*)block - 4);
            bytes = bytes + 35;
        }

        delete(block, bytes);
    }

    /// <summary>
    /// The capacity a std string grows to: the request with its low bits set, or half as much
    /// again as the old capacity when that is larger, never past max.
    /// </summary>
    internal static uint CalculateGrowth(uint requested, uint old, uint max, uint mask)
    {
        uint capacity = requested | mask;
        if (capacity > max || old > max - old / 2)
        {
            return max;
        }

        return capacity > old + old / 2 ? capacity : old + old / 2;
    }

    /// <summary>
    /// std::string::assign(ptr, n): appends to an emptied string, which keeps its block when the
    /// text fits.
    /// </summary>
    internal static unsafe std.basic_string_char* StringAssignChars(std.basic_string_char* str, sbyte* ptr, uint n)
    {
        *(uint*)((byte*)str + 16) = 0;
        return StringAppendChars(str, ptr, n);
    }

    /// <summary>
    /// std::string::append(ptr, n). ptr may lie inside the string, so a new block is filled before
    /// the old one is freed.
    /// </summary>
    internal static unsafe std.basic_string_char* StringAppendChars(std.basic_string_char* str, sbyte* ptr, uint n)
    {
        uint size = *(uint*)((byte*)str + 16);
        uint capacity = *(uint*)((byte*)str + 20);
        sbyte* data = StringCStr(str);
        if (n <= capacity - size)
        {
            CharTraitsMove(data + size, ptr, n);
        }
        else
        {
            uint max = StringMaxSize(str);
            if (n > max - size)
            {
                ThrowLengthError();
            }

            uint newCapacity = CalculateGrowth(size + n, capacity, max, 15);
            sbyte* block = CharAllocatorAllocate(StringGetAllocator(str), newCapacity + 1);
            CharTraitsMove(block, data, size);
            CharTraitsMove(block + size, ptr, n);
            if (capacity >= 16)
            {
                DeallocateBytes(data, capacity + 1);
            }

            *(sbyte**)str = block;
            *(uint*)((byte*)str + 20) = newCapacity;
            data = block;
        }

        data[size + n] = 0;
        *(uint*)((byte*)str + 16) = size + n;
        return str;
    }

    /// <summary>
    /// std::wstring::assign(ptr, n): the text stays inline up to 7 characters and moves to a
    /// heap block past that. ptr may lie inside the string, so a new block is filled before the
    /// old one is freed.
    /// </summary>
    internal static unsafe std.basic_string_wchar* AssignWideStdStringChars(std.basic_string_wchar* a, char* ptr, uint n)
    {
        uint capacity = a->_Myres;
        if (n <= capacity)
        {
            char* data = GetWideStringPointer((std.string_val_wchar*)a);
            wmemmove(data, ptr, n);
            data[n] = '\0';
            a->_Mysize = n;
            return a;
        }

        uint max = GetWideStringMaxSize(a);
        if (n > max)
        {
            ThrowLengthError();
        }

        uint newCapacity = CalculateGrowth(n, capacity, max, 7);
        char* block = AllocateChars(GetWideStringAllocator(a), newCapacity + 1);
        wmemmove(block, ptr, n);
        block[n] = '\0';
        if (capacity >= 8)
        {
            DeallocateBytes(a->_Bx._Ptr, (capacity + 1) * 2);
        }

        a->_Bx._Ptr = block;
        a->_Mysize = n;
        a->_Myres = newCapacity;
        return a;
    }

    // A std stream buffer reaches its get area through pointers that point back into it: the
    // first element at 12, the next element at 28 and the count left at 44. gptr, eback and gbump:
    internal static unsafe sbyte* NarrowStreamBufferGetNext(std.basic_streambuf_char* a)
    {
        return **(sbyte***)((byte*)a + 28);
    }

    internal static unsafe sbyte* NarrowStreamBufferGetFirst(std.basic_streambuf_char* a)
    {
        return **(sbyte***)((byte*)a + 12);
    }

    internal static unsafe void NarrowStreamBufferBumpGet(std.basic_streambuf_char* a, int off)
    {
        **(int**)((byte*)a + 44) -= off;
        **(sbyte***)((byte*)a + 28) += off;
    }

    internal static unsafe char* WideStreamBufferGetNext(std.CharBuffer* a)
    {
        return **(char***)((byte*)a + 28);
    }

    internal static unsafe char* WideStreamBufferGetFirst(std.CharBuffer* a)
    {
        return **(char***)((byte*)a + 12);
    }

    internal static unsafe void WideStreamBufferBumpGet(std.CharBuffer* a, int off)
    {
        **(int**)((byte*)a + 44) -= off;
        **(char***)((byte*)a + 28) += off;
    }

    /// <summary>
    /// std::basic_stringstream destructor, given its basic_ios, which lies 80 bytes past the
    /// string buffer. When the buffer owns its block (bit 0 of the state at 60), the block is
    /// freed by the path that allocated it; its size runs from the first element to the end of
    /// the put area, or of the get area when there is no put area. Both areas are then emptied.
    /// </summary>
    internal static unsafe void TidyStringBuffer(byte* stream, uint elementSize)
    {
        byte* buffer = stream - 80;
        if ((*(int*)(buffer + 60) & 1) != 0)
        {
            byte* first = **(byte***)(buffer + 12);
            byte* putNext = **(byte***)(buffer + 32);
            byte* end = putNext != null
                ? putNext + **(int**)(buffer + 48) * elementSize
                : **(byte***)(buffer + 28) + **(int**)(buffer + 44) * elementSize;
            DeallocateBytes(first, (uint)(end - first));
        }

        // The get and put pointers and counts, through the pointers at 12, 16, 28, 32, 44 and 48.
        for (int offset = 12; offset <= 48; offset += 16)
        {
            **(int**)(buffer + offset) = 0;
            **(int**)(buffer + offset + 4) = 0;
        }

        *(int*)(buffer + 56) = 0;
        *(int*)(buffer + 60) &= ~1;
    }

    internal static unsafe void TidyNarrowStringBuffer(std.basic_stringstream_char* a)
    {
        TidyStringBuffer((byte*)a, 1);
    }

    internal static unsafe void TidyWideStringBuffer(std.StateHolder* a)
    {
        TidyStringBuffer((byte*)a, 2);
    }

    /// <summary>
    /// std::basic_ios destructor. The iword and callback lists and the locale belong to the C++
    /// runtime's stream state, which no code in this assembly creates, so nothing is left to free.
    /// </summary>
    internal static unsafe void DestroyNarrowIos(std.basic_ios_char* a)
    {
    }

    internal static unsafe void DestroyWideIos(std.CharStream* a)
    {
    }

    /// <summary>
    /// Writes an eka narrow string to a std::ostream: padded to the stream's width with its fill
    /// character (after the text when left-adjusted, before it otherwise), straight into the
    /// stream buffer's put area. Nothing is written when the stream is not good; a write that
    /// does not fit sets badbit. The width then goes back to 0.
    /// </summary>
    internal static unsafe void WriteNarrowStringToStdStream(std.basic_ostream_char* os, eka.types.narrow_string_t* str)
    {
        // The basic_ios is the virtual base found through the table at 0; its stream buffer is at
        // 56 and its fill character at 64.
        byte* ios = (byte*)os + (*(int**)os)[1];
        if (*(int*)(ios + 8) != 0)
        {
            return;
        }

        byte* buffer = *(byte**)(ios + 56);
        long width = *(long*)(ios + 32);
        uint pad = width > str->_size ? (uint)width - str->_size : 0;
        bool left = (*(int*)(ios + 16) & 0x1C0) == 0x40;
        uint total = pad + str->_size;
        int* room = *(int**)(buffer + 48);
        sbyte** next = *(sbyte***)(buffer + 32);
        uint written = 0;
        for (uint i = 0; i < total && *next != null && *room > 0; i++)
        {
            bool text = left ? i < str->_size : i >= pad;
            **next = text ? str->_begin[left ? i : i - pad] : *(sbyte*)(ios + 64);
            *next = *next + 1;
            *room = *room - 1;
            written++;
        }

        if (written < total)
        {
            *(int*)(ios + 8) |= 4;
        }

        *(long*)(ios + 32) = 0;
    }
}
