/*
 * Low-level helpers that let managed code work with native structures through raw byte offsets:
 * narrow and wide string buffers, byte vectors, allocator slots, owning interface-pointer holders
 * and GC handle roots. The string helpers choose between an inline buffer and a heap pointer by
 * reading a capacity word. The allocation helpers send requests of 4096 bytes or more through
 * AllocateAligned, which stores the raw block address just below the pointer it returns. Ownership
 * moves by read-then-null steps in the MovePtr and Construct helpers, and wide blocks are handed
 * to a three-word deleter that frees them with the allocator and size recorded beside them.
 * check_succeeded_eka and EKA_FAILED both treat any negative code as failure, and
 * ComputeSha256AndMd5 hashes one stream twice, rewinding between the passes.
 */
#region Using directives

using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using Enterprise.AmPDK.Interfaces;

using Enterprise.Common.Interop;
using Enterprise.Common.Interop.Interfaces;

using Enterprise.Eka.Interfaces;

using msclr;

#endregion

internal partial class Module1
{
    /// <summary>
    /// Turns a negative result code into an EkaException that carries the C string as its text;
    /// zero and positive codes return silently. The code is reinterpreted as uint for the
    /// exception, so -1 is reported as 0xFFFFFFFF.
    /// </summary>
    internal static unsafe void check_succeeded_eka(int ekaErrorCode, sbyte* message)
    {
        if (ekaErrorCode < 0)
            throw new Enterprise.Eka.Interfaces.EkaException(new string(message), (uint)ekaErrorCode);
    }

    /// <summary>
    /// Uses the same failure rule as the sbyte* overload, but reads the message from a native
    /// string through StringCStr, so both inline and heap-held text work.
    /// </summary>
    internal static unsafe void check_succeeded_eka(int ekaErrorCode, std.basic_string_char* message)
    {
        if (ekaErrorCode < 0)
            throw new Enterprise.Eka.Interfaces.EkaException(new string(StringCStr(message)), (uint)ekaErrorCode);
    }

    /// <summary>
    /// Reads the interface pointer stored in the holder's first word; ownership stays with the
    /// holder.
    /// </summary>
    internal static unsafe antimalware.IAVBasesInfoProvider* BasesInfoPtrGet(eka.objptr_IAVBasesInfoProvider* holder)
    {
        return *(antimalware.IAVBasesInfoProvider**)holder;
    }

    /// <summary>
    /// Performs the same read as BasesInfoPtrGet; an empty holder yields null.
    /// </summary>
    internal static unsafe antimalware.IAVBasesInfoProvider* BasesInfoPtrArrow(eka.objptr_IAVBasesInfoProvider* holder)
    {
        return *(antimalware.IAVBasesInfoProvider**)holder;
    }

    internal static unsafe void CheckArgumentNotNull(IServiceLocatorProvider condition, sbyte* message)
    {
        if (condition == null)
            throw new ArgumentException(new string(message));
    }

    /// <summary>
    /// Returns the holder's own address as the slot, so a caller can write a new pointer into it
    /// directly; this method does not release any pointer already stored there.
    /// </summary>
    internal static unsafe antimalware.IAVBasesInfoProvider** BasesInfoPtrAddress(eka.objptr_IAVBasesInfoProvider* holder)
    {
        return (antimalware.IAVBasesInfoProvider**)holder;
    }

    /// <summary>
    /// Sets the slot to null so the holder starts empty.
    /// </summary>
    internal static unsafe eka.objptr_IAVBasesInfoProvider* BasesInfoPtrInit(eka.objptr_IAVBasesInfoProvider* holder)
    {
        *(antimalware.IAVBasesInfoProvider**)holder = null;
        return holder;
    }

    /// <summary>
    /// Moves ownership by reading the source's pointer first, nulling the source, and only then
    /// writing the target. Because of this order, passing the same holder as both arguments keeps
    /// its pointer instead of losing it: the value is read, the shared slot is nulled, then the
    /// value is written back.
    /// </summary>
    internal static unsafe eka.objptr_IAVBasesInfoProvider* BasesInfoPtrConstruct(eka.objptr_IAVBasesInfoProvider* holder, eka.objptr_IAVBasesInfoProvider* source)
    {
        antimalware.IAVBasesInfoProvider* provider = *(antimalware.IAVBasesInfoProvider**)source;
        *(antimalware.IAVBasesInfoProvider**)source = null;
        *(antimalware.IAVBasesInfoProvider**)holder = provider;
        return holder;
    }

    /// <summary>
    /// Hands the pointer back to the caller and empties the holder, so the caller now owns it; an
    /// empty holder yields null.
    /// </summary>
    internal static unsafe antimalware.IAVBasesInfoProvider* BasesInfoPtrRelease(eka.objptr_IAVBasesInfoProvider* holder)
    {
        antimalware.IAVBasesInfoProvider* result = *(antimalware.IAVBasesInfoProvider**)holder;
        *(antimalware.IAVBasesInfoProvider**)holder = null;
        return result;
    }

    /// <summary>
    /// Stores newVal and returns the old value: a slot holding A, given B, returns A and keeps B.
    /// </summary>
    internal static unsafe antimalware.IAVBasesInfoProvider* ExchangeBasesInfoPtr(antimalware.IAVBasesInfoProvider** val, antimalware.IAVBasesInfoProvider* newVal)
    {
        antimalware.IAVBasesInfoProvider* previous = *val;
        *val = newVal;
        return previous;
    }

    /// <summary>
    /// Attaches an existing pointer as it is, with no reference-count call, so the holder takes
    /// over the reference the caller already held. attachTag only selects this overload.
    /// </summary>
    internal static unsafe eka.objptr_IAVBasesInfoProvider* BasesInfoPtrConstruct(eka.objptr_IAVBasesInfoProvider* holder, eka.attach_ref_t attachTag, antimalware.IAVBasesInfoProvider* provider)
    {
        *(antimalware.IAVBasesInfoProvider**)holder = provider;
        return holder;
    }

    internal static unsafe antimalware.IAVBasesInfoProvider* ForwardBasesInfoProvider(antimalware.IAVBasesInfoProvider* @object)
    {
        return @object;
    }

    /// <summary>
    /// The tag parameters only pick the overload; the pointer passes through unchanged.
    /// </summary>
    internal static unsafe antimalware.IAVBasesInfoProvider* ForwardBasesInfoProvider(std.bq firstTag, antimalware.IAVBasesInfoProvider* @object, eka.mpl_v2.tag_IAVBasesInfoProvider lastTag)
    {
        return @object;
    }

    internal static unsafe void DestroyCharPtr(sbyte** _Obj)
    {
    }

    internal static unsafe std.allocator_char* CharAllocatorSelf(std.allocator_char* allocator)
    {
        return allocator;
    }

    internal static unsafe std.string_val_char._Bxty* StringBufferSelf(std.string_val_char._Bxty* buffer)
    {
        return buffer;
    }

    internal static unsafe void DestroyStringBuffer(std.string_val_char._Bxty* buffer)
    {
    }

    internal static unsafe void DestroyStringValue(std.string_val_char* value)
    {
    }

    internal static unsafe void DestroyStringAlloc(std.string_alloc_pair_char* stringAlloc)
    {
    }

    /// <summary>
    /// Builds nothing; the proxy address is returned as given.
    /// </summary>
    internal static unsafe std._Fake_proxy_ptr_impl* ConstructFakeProxy(std._Fake_proxy_ptr_impl* proxy, std._Fake_allocator* allocator, std._Container_base0* container)
    {
        return proxy;
    }

    /// <summary>
    /// Resets a native string to the empty inline state: the size word at offset 16 becomes 0, the
    /// capacity word at offset 20 becomes 15, and the first buffer byte becomes the terminator. A
    /// capacity of 15 keeps StringCStr and StringValuePtr reading the inline buffer, because they
    /// switch to the heap pointer only at 16 or more.
    /// </summary>
    internal static unsafe void StringTidyInit(std.basic_string_char* str)
    {
        *(uint*)((byte*)str + 16) = 0;
        *(uint*)((byte*)str + 20) = 15;
        *(sbyte*)str = 0;
    }

    /// <summary>
    /// Measures the C string by scanning to its zero terminator, then passes the pointer and length
    /// to StringAssignChars. The loop runs only when the first byte is nonzero, so an empty string
    /// gives length 0. The input must be zero-terminated.
    /// </summary>
    internal static unsafe std.basic_string_char* StringAssignCString(std.basic_string_char* str, sbyte* _Ptr)
    {
        sbyte* end;

        end = _Ptr;
        if (*_Ptr != 0)
        {
            do
                ++end;
            while (*end != 0);
        }
        return StringAssignChars(str, _Ptr, (uint)(end - _Ptr));
    }

    internal static unsafe void ReleaseFakeProxy(std._Fake_proxy_ptr_impl* proxy)
    {
    }

    /// <summary>
    /// Returns the character data. While the capacity word at offset 20 is under 16, offset 0 holds
    /// the text itself; at 16 or more it holds a pointer to heap text. For example, capacity 15
    /// returns the struct's own address and capacity 31 returns the stored pointer.
    /// </summary>
    internal static unsafe sbyte* StringValuePtr(std.string_val_char* value)
    {
        sbyte* result;

        result = (sbyte*)value;
        if (*(uint*)((byte*)value + 20) >= 16)
            result = *(sbyte**)value;
        return result;
    }

    /// <summary>
    /// Uses memmove, so overlapping ranges are copied correctly; _Count is in bytes because each
    /// element is one byte.
    /// </summary>
    internal static unsafe sbyte* CharTraitsMove(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        return (sbyte*)memmove((void*)_First1, (void*)_First2, _Count);
    }

    internal static unsafe uint CharAllocatorMaxSize(std.allocator_char* allocator)
    {
        return uint.MaxValue;
    }

    /// <summary>
    /// The allocator sits at offset 0 of the pair, so the pair pointer itself is returned as the
    /// allocator.
    /// </summary>
    internal static unsafe std.allocator_char* StringAllocGetAllocator(std.string_alloc_pair_char* stringAlloc)
    {
        return (std.allocator_char*)stringAlloc;
    }

    internal static unsafe std.allocator_char* StringGetAllocator(std.basic_string_char* str)
    {
        return (std.allocator_char*)str;
    }

    /// <summary>
    /// Reports int.MaxValue as the string size limit, while CharAllocatorMaxSize reports
    /// uint.MaxValue.
    /// </summary>
    internal static unsafe uint StringMaxSize(std.basic_string_char* str)
    {
        return int.MaxValue;
    }

    internal static unsafe std.allocator_char* StringAllocGetAllocatorConst(std.string_alloc_pair_char* stringAlloc)
    {
        return (std.allocator_char*)stringAlloc;
    }

    internal static unsafe std.allocator_char* StringGetAllocatorConst(std.basic_string_char* str)
    {
        return (std.allocator_char*)str;
    }

    internal static uint PassCount(uint _Count)
    {
        return _Count;
    }

    internal static unsafe sbyte* CharAllocatorAllocate(std.allocator_char* allocator, uint _Count)
    {
        void* memory;

        if (_Count >= 0x1000)
            memory = AllocateAligned(_Count);
        else if (_Count != 0)
            memory = @new(_Count);
        else
            memory = null;
        return (sbyte*)memory;
    }

    internal static unsafe void CharAssign(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    internal static unsafe sbyte** ForwardCharPtr(sbyte** _Val)
    {
        return _Val;
    }

    internal static unsafe sbyte** MoveCharPtr(sbyte** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies only the pointer value; the characters it points to are not copied.
    /// </summary>
    internal static unsafe void ConstructCharPtr(sbyte** _Obj, sbyte** source)
    {
        *_Obj = *source;
    }

    internal static uint PassLength(uint _Len)
    {
        return _Len;
    }

    /// <summary>
    /// Counts bytes up to the zero terminator, not including it: "abc" gives 3 and an empty string
    /// gives 0.
    /// </summary>
    internal static unsafe uint CStringLength(sbyte* _First)
    {
        sbyte* end;

        end = _First;
        if (*_First != 0)
        {
            do
                ++end;
            while (*end != 0);
        }
        return (uint)(end - _First);
    }

    /// <summary>
    /// Finds the length the same way as CStringLength and passes it to StringAppendChars together
    /// with the pointer.
    /// </summary>
    internal static unsafe std.basic_string_char* StringAppendCString(std.basic_string_char* str, sbyte* _Ptr)
    {
        sbyte* end;

        end = _Ptr;
        if (*_Ptr != 0)
        {
            do
                ++end;
            while (*end != 0);
        }
        return StringAppendChars(str, _Ptr, (uint)(end - _Ptr));
    }

    /// <summary>
    /// On equal values the left pointer is returned, so with both values at 5 the caller gets
    /// _Left.
    /// </summary>
    internal static unsafe uint* MaxOf(uint* _Left, uint* _Right)
    {
        if (*_Left >= *_Right)
            return _Left;
        else
            return _Right;
    }

    /// <summary>
    /// Also favours _Left on a tie; the right pointer is returned only when its value is strictly
    /// smaller.
    /// </summary>
    internal static unsafe uint* MinOf(uint* _Left, uint* _Right)
    {
        if (*_Right >= *_Left)
            return _Left;
        else
            return _Right;
    }

    internal static int IntMaxValue()
    {
        return int.MaxValue;
    }

    internal static unsafe void* AllocateAligned(uint _Bytes)
    {
        uint size;
        void* raw;
        void* aligned;

        // Pads the request by 35 bytes: 31 of slack to reach a 32-byte boundary, plus 4 to hold the
        // original pointer just below the aligned block. If adding the padding wraps around uint,
        // size is no larger than _Bytes, and ThrowBadArrayNewLength() is called before any
        // allocation is made.
        size = _Bytes + 35;
        if (size <= _Bytes)
        {
            ThrowBadArrayNewLength();
        }
        raw = @new(size);
        if (raw != null)
        {
            // Rounds raw + 35 down to a multiple of 32. With raw at 0x1004 the sum is 0x1027, the
            // mask gives 0x1020, and raw is written at 0x101C. The aligned address is always at
            // least raw + 4, so the stored word never falls before the block, and aligned + _Bytes
            // stays within raw + size.
            aligned = (void*)(((uint)raw + 35) & 0xFFFFFFE0);
            *(int*)((byte*)aligned - 4) = (int)raw;
            return aligned;
        }
        // A null block from @new goes to _invalid_parameter_noinfo_noreturn instead of being
        // aligned; aligning address 0 would produce the nonzero value 0x20.
        _invalid_parameter_noinfo_noreturn();
        return null;
    }

    internal static unsafe void* AllocateRaw(uint _Bytes)
    {
        return @new(_Bytes);
    }

    /// <summary>
    /// Uses the same 4096-byte threshold as CharAllocatorAllocate, so a block returned for a large
    /// request carries the hidden raw address from AllocateAligned.
    /// </summary>
    internal static unsafe void* AllocateBytes(uint _Bytes)
    {
        if (_Bytes >= 0x1000)
            return AllocateAligned(_Bytes);
        if (_Bytes != 0)
            return @new(_Bytes);
        return null;
    }

    /// <summary>
    /// This placement form allocates nothing; it returns the given address so an object can be
    /// built in storage the caller already owns.
    /// </summary>
    internal static unsafe void* @new(uint _Size, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// True when the capacity at offset 20 is 16 or more, the same test StringValuePtr and
    /// StringCStr use to choose the heap pointer.
    /// </summary>
    internal static unsafe bool StringValueIsLarge(std.string_val_char* value)
    {
        return *(uint*)((byte*)value + 20) >= 16;
    }

    internal static unsafe sbyte* UnfancyCharPtr(sbyte* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe sbyte* StringValuePtrConst(std.string_val_char* value)
    {
        sbyte* result;

        result = (sbyte*)value;
        if (*(uint*)((byte*)value + 20) >= 16)
            result = *(sbyte**)value;
        return result;
    }

    /// <summary>
    /// Makes the same inline-or-heap choice as StringValuePtr; check_succeeded_eka relies on it to
    /// turn a native string into managed text.
    /// </summary>
    internal static unsafe sbyte* StringCStr(std.basic_string_char* str)
    {
        sbyte* result;

        result = (sbyte*)str;
        if (*(uint*)((byte*)str + 20) >= 16)
            result = *(sbyte**)str;
        return result;
    }

    /// <summary>
    /// Any negative code is a failure, and 0 and positive codes count as success, matching
    /// check_succeeded_eka.
    /// </summary>
    internal static bool EKA_FAILED(int res)
    {
        return res < 0;
    }

    internal static unsafe void OrphanAll(std._Container_base0* container)
    {
    }

    /// <summary>
    /// The allocator is copied into offset 12 of the holder with CopyConstructAllocator.
    /// InitViewAllocator uses the same offset.
    /// </summary>
    internal static unsafe eka.types.he* InitHolderAllocator(eka.types.he* holder, eka.abi_v1_allocator* allocator)
    {
        eka.abi_v1_allocator* target = (eka.abi_v1_allocator*)((byte*)holder + 12);
        CopyConstructAllocator((eka.objptr_IAllocator*)target, (eka.objptr_IAllocator*)allocator);
        return holder;
    }

    internal static unsafe uint RangeMaxSize(eka.types.vector_uint8_storage* range)
    {
        return uint.MaxValue;
    }

    /// <summary>
    /// Zeroes the first three 4-byte words of the range.
    /// </summary>
    internal static unsafe void RangeInit(eka.types.vector_uint8_storage* range)
    {
        *(uint*)range = 0;
        *(uint*)((byte*)range + 4) = 0;
        *(uint*)((byte*)range + 8) = 0;
    }

    /// <summary>
    /// Stores begin, end = begin + size, and limit = begin + capacity. With storage at 0x2000, size
    /// 3 and capacity 8, the words become 0x2000, 0x2003 and 0x2008. size is expected not to exceed
    /// capacity.
    /// </summary>
    internal static unsafe void BufferInit(eka.types.vector_uint8_pointers* buffer, byte* storage, uint size, uint capacity)
    {
        *(byte**)buffer = storage;
        *(byte**)((byte*)buffer + 4) = storage + size;
        *(byte**)((byte*)buffer + 8) = storage + capacity;
    }

    /// <summary>
    /// Works like BufferInit with size 0: end equals begin, and the limit is storage + n.
    /// </summary>
    internal static unsafe void BufferInitEmpty(eka.types.vector_uint8_pointers* buffer, byte* storage, uint n)
    {
        *(byte**)buffer = storage;
        *(byte**)((byte*)buffer + 4) = storage;
        *(byte**)((byte*)buffer + 8) = storage + n;
    }

    /// <summary>
    /// The element count is the end word at offset 4 minus the begin word at offset 0; for the
    /// BufferInit example that is 0x2003 - 0x2000 = 3.
    /// </summary>
    internal static unsafe uint BufferSize(eka.types.vector_uint8* buffer)
    {
        return (uint)(*(int*)((byte*)buffer + 4) - *(int*)buffer);
    }

    /// <summary>
    /// A null buffer gives null rather than address 12. Otherwise the allocator is the field at
    /// offset 12, the same offset InitViewAllocator and InitHolderAllocator write.
    /// </summary>
    internal static unsafe eka.abi_v1_allocator* BufferAllocator(eka.types.vector_uint8* buffer)
    {
        byte* allocator;

        if (buffer != null)
            allocator = (byte*)buffer + 12;
        else
            allocator = null;
        return (eka.abi_v1_allocator*)allocator;
    }

    internal static unsafe void DestroyBuffer(eka.types.vector_uint8* buffer)
    {
    }

    internal static unsafe eka.types.vector_uint8_pointers* BufferBase(eka.types.vector_uint8* buffer)
    {
        return (eka.types.vector_uint8_pointers*)buffer;
    }

    internal static unsafe eka.types.vector_uint8_pointers* BufferBaseConst(eka.types.vector_uint8* buffer)
    {
        return (eka.types.vector_uint8_pointers*)buffer;
    }

    /// <summary>
    /// The result is unsigned, so end must not come before begin; a reversed pair would wrap to a
    /// very large count.
    /// </summary>
    internal static unsafe uint ByteDistance(byte* begin, byte* end)
    {
        return (uint)(end - begin);
    }

    internal static void AssertExpression(bool expressionResult)
    {
    }

    /// <summary>
    /// Skips memmove for an empty range and returns the position just past the copied bytes, so
    /// calls can be chained: copying 6 bytes to out returns out + 6. memmove also allows the source
    /// and destination to overlap.
    /// </summary>
    internal static unsafe byte* CopyBytes(byte* begin, byte* end, byte* @out)
    {
        uint length;

        length = (uint)(end - begin);
        if (length != 0)
            memmove((void*)@out, (void*)begin, length);
        return @out + length;
    }

    /// <summary>
    /// Behaves the same as CopyBytes: an empty range copies nothing, and the result is the end of
    /// the written bytes.
    /// </summary>
    internal static unsafe byte* CopyBytesToBuffer(byte* begin, byte* end, byte* @out)
    {
        uint length;

        length = (uint)(end - begin);
        if (length != 0)
            memmove((void*)@out, (void*)begin, length);
        return @out + length;
    }

    internal static unsafe byte* CopyBytesToStorage(byte* begin, byte* end, byte* @out)
    {
        uint length;

        length = (uint)(end - begin);
        if (length != 0)
            memmove((void*)@out, (void*)begin, length);
        return @out + length;
    }

    internal static unsafe byte* CopyBytesToOutput(byte* begin, byte* end, byte* @out)
    {
        uint length;

        length = (uint)(end - begin);
        if (length != 0)
            memmove((void*)@out, (void*)begin, length);
        return @out + length;
    }

    internal static unsafe eka.IAllocator* ForwardAllocator(std.bq firstTag, eka.IAllocator* @object, eka.mpl_v2.tag_IAllocator lastTag)
    {
        return @object;
    }

    internal static unsafe eka.IAllocator* ForwardAllocator(eka.IAllocator* @object)
    {
        return @object;
    }

    /// <summary>
    /// Copy-constructs the allocator holder at target from source through CopyConstructAllocator
    /// and returns target.
    /// </summary>
    internal static unsafe eka.abi_v1_allocator* CopyAbiAllocator(eka.abi_v1_allocator* target, eka.abi_v1_allocator* source)
    {
        CopyConstructAllocator((eka.objptr_IAllocator*)target, (eka.objptr_IAllocator*)source);
        return target;
    }

    internal static unsafe eka.types.hg* InitViewAllocator(eka.types.hg* holder, eka.abi_v1_allocator* allocator)
    {
        // Writes the copied allocator at offset 12, the offset BufferAllocator reads back.
        eka.abi_v1_allocator* target = (eka.abi_v1_allocator*)((byte*)holder + 12);
        CopyConstructAllocator((eka.objptr_IAllocator*)target, (eka.objptr_IAllocator*)allocator);
        return holder;
    }

    /// <summary>
    /// Starts the view empty: the data pointer goes at offset 0, size 0 at offset 4, and capacity n
    /// at offset 8.
    /// </summary>
    internal static unsafe void WideBufferInit(eka.types.wide_buffer_view* buffer, char* first, uint n)
    {
        *(char**)buffer = first;
        *(uint*)((byte*)buffer + 4) = 0;
        *(uint*)((byte*)buffer + 8) = n;
    }

    internal static unsafe void* StorageAddress(eka.types.raw_storage* storage)
    {
        return (void*)storage;
    }

    /// <summary>
    /// The inline character area starts at offset 16, after the data pointer, size, capacity and
    /// allocator words.
    /// </summary>
    internal static unsafe char* InlineStorage(eka.types.wide_string_storage* str)
    {
        return (char*)((byte*)str + 16);
    }

    /// <summary>
    /// Points the data pointer at the inline area and records size 0 and capacity 7.
    /// WideStringIsHeap and WideStringDetach compare the data pointer with the inline address, so a
    /// string in this state is never treated as heap-owned and is never freed.
    /// </summary>
    internal static unsafe void WideStringInit(eka.types.wide_string_storage* str)
    {
        *(char**)str = (char*)((byte*)str + 16);
        *(uint*)((byte*)str + 4) = 0;
        *(uint*)((byte*)str + 8) = 7;
    }

    /// <summary>
    /// Null-safe like BufferAllocator: a null string gives null, and otherwise the result is offset
    /// 12.
    /// </summary>
    internal static unsafe eka.abi_v1_allocator* WideStringAllocator(eka.types.wide_string_t* str)
    {
        byte* allocator;

        if (str != null)
            allocator = (byte*)str + 12;
        else
            allocator = null;
        return (eka.abi_v1_allocator*)allocator;
    }

    internal static void NoOperation()
    {
    }

    internal static unsafe void DestroyWideString(eka.types.wide_string_t* str)
    {
    }

    /// <summary>
    /// Zeroes the data, allocator and size words; DeleterRun does nothing on this state because the
    /// data pointer is null.
    /// </summary>
    internal static unsafe eka.types.wide_block_deleter* DeleterInit(eka.types.wide_block_deleter* deleter)
    {
        *(uint*)deleter = 0;
        *(uint*)((byte*)deleter + 4) = 0;
        *(uint*)((byte*)deleter + 8) = 0;
        return deleter;
    }

    /// <summary>
    /// Frees the block only when both the data pointer and the allocator are non-null, passing the
    /// size stored at offset 8, which WideStringDetach sets to capacity + 1. The fields keep their
    /// values after the free; WideStringDetach and DeleterReset overwrite them right after calling
    /// this.
    /// </summary>
    internal static unsafe void DeleterRun(eka.types.wide_block_deleter* deleter)
    {
        char* data;
        eka.abi_v1_allocator* allocator;

        data = *(char**)deleter;
        if (data != null)
        {
            allocator = *(eka.abi_v1_allocator**)((byte*)deleter + 4);
            if (allocator != null)
                AbiFreeWideChars(allocator, data, *(uint*)((byte*)deleter + 8));
        }
    }

    internal static unsafe uint WideStringMaxSize(eka.types.wide_string_t* str)
    {
        return int.MaxValue;
    }

    /// <summary>
    /// Unlike MaxOf, a tie returns the second pointer.
    /// </summary>
    internal static unsafe uint* MaxOfPreferSecond(uint* first, uint* second)
    {
        if (*second >= *first)
            return second;
        else
            return first;
    }

    /// <summary>
    /// Passes flags before size, matching the parameter order of HeapAlloc.
    /// </summary>
    internal static unsafe void* HeapAllocate(void* heap, uint size, uint flags)
    {
        return HeapAlloc(heap, flags, size);
    }

    internal static unsafe void* ProcessHeapAllocate(uint size)
    {
        return HeapAlloc(GetProcessHeap(), 0, size);
    }

    internal static unsafe void* ProcessHeapAllocateAligned(uint bytes, uint alignment)
    {
        return HeapAlloc(GetProcessHeap(), 0, bytes);
    }

    internal static unsafe eka.abi_v1_allocator* WideStringAllocatorConst(eka.types.wide_string_t* str)
    {
        byte* allocator;

        if (str != null)
            allocator = (byte*)str + 12;
        else
            allocator = null;
        return (eka.abi_v1_allocator*)allocator;
    }

    internal static unsafe char* WideStringAllocate(eka.types.wide_string_t* str, uint capacity)
    {
        byte* allocator;

        if (str != null)
            allocator = (byte*)str + 12;
        else
            allocator = null;
        // One extra character is reserved for the terminator, and release sizes must use the same
        // capacity + 1. A null str passes a null allocator on to AbiAllocateWideChars.
        return AbiAllocateWideChars((eka.abi_v1_allocator*)allocator, capacity + 1);
    }

    internal static unsafe void* StorageAddressConst(eka.types.raw_storage* storage)
    {
        return (void*)storage;
    }

    /// <summary>
    /// The string is heap-owned only when its capacity is above zero and its data pointer differs
    /// from the inline area at offset 16; a fresh WideStringInit string fails the second test.
    /// </summary>
    internal static unsafe bool WideStringIsHeap(eka.types.wide_string_storage* str)
    {
        return *(uint*)((byte*)str + 8) > 0 && *(char**)str != (char*)((byte*)str + 16);
    }

    internal static unsafe void DestroyDeleter(eka.types.wide_block_deleter* deleter)
    {
        DeleterRun(deleter);
    }

    /// <summary>
    /// Frees any block it already holds, with that block's own allocator and size, before storing
    /// the new data, allocator and size, so the deleter never holds two blocks at once. Passing
    /// null data leaves it empty.
    /// </summary>
    internal static unsafe void DeleterReset(eka.types.wide_block_deleter* deleter, char* data, eka.abi_v1_allocator* alloc, uint size)
    {
        char* oldData;
        eka.abi_v1_allocator* oldAllocator;

        oldData = *(char**)deleter;
        if (oldData != null)
        {
            oldAllocator = *(eka.abi_v1_allocator**)((byte*)deleter + 4);
            if (oldAllocator != null)
                AbiFreeWideChars(oldAllocator, oldData, *(uint*)((byte*)deleter + 8));
        }
        *(char**)deleter = data;
        *(eka.abi_v1_allocator**)((byte*)deleter + 4) = alloc;
        *(uint*)((byte*)deleter + 8) = size;
    }

    /// <summary>
    /// All three allocator accessors read the same first word of the holder and leave ownership
    /// unchanged.
    /// </summary>
    internal static unsafe eka.IAllocator* AllocatorPtrGet(eka.objptr_IAllocator* holder)
    {
        return *(eka.IAllocator**)holder;
    }

    internal static unsafe eka.IAllocator* AllocatorPtrArrow(eka.objptr_IAllocator* holder)
    {
        return *(eka.IAllocator**)holder;
    }

    internal static unsafe eka.IAllocator* AllocatorPtrDeref(eka.objptr_IAllocator* holder)
    {
        return *(eka.IAllocator**)holder;
    }

    /// <summary>
    /// Converts the nonzero success result of HeapFree to true.
    /// </summary>
    internal static unsafe bool HeapRelease(void* heap, void* ptr, uint flags)
    {
        return HeapFree(heap, flags, ptr) != 0;
    }

    internal static unsafe bool ProcessHeapRelease(void* ptr)
    {
        return HeapFree(GetProcessHeap(), 0, ptr) != 0;
    }

    internal static unsafe void ProcessHeapReleaseAligned(void* ptr, uint bytes, uint alignment)
    {
        HeapFree(GetProcessHeap(), 0, ptr);
    }

    /// <summary>
    /// Reads the capacity from offset 8, the word WideBufferInit sets to n.
    /// </summary>
    internal static unsafe uint WideBufferCapacity(eka.types.wide_buffer_view* buffer)
    {
        return *(uint*)((byte*)buffer + 8);
    }

    /// <summary>
    /// Acts only on heap-owned storage, using the same test as WideStringIsHeap. With a deleter, it
    /// first runs the deleter to free whatever it held, then gives it the string's block, the
    /// allocator address inside the string and capacity + 1, so the block is freed later. Without
    /// one, the block is freed at once with the same size. The deleter keeps a pointer into the
    /// string at offset 12, so the string must stay alive until the deleter runs.
    /// </summary>
    internal static unsafe void WideStringDetach(eka.types.wide_string_storage* str, eka.types.wide_block_deleter* deleter)
    {
        uint capacity;
        char* data;
        eka.abi_v1_allocator* allocator;

        capacity = *(uint*)((byte*)str + 8);
        if (capacity > 0 && *(char**)str != (char*)((byte*)str + 16))
        {
            if (deleter != null)
            {
                allocator = (eka.abi_v1_allocator*)((byte*)str + 12);
                data = *(char**)str;
                DeleterRun(deleter);
                *(char**)deleter = data;
                *(eka.abi_v1_allocator**)((byte*)deleter + 4) = allocator;
                *(uint*)((byte*)deleter + 8) = capacity + 1;
            }
            else
                AbiFreeWideChars((eka.abi_v1_allocator*)((byte*)str + 12), *(char**)str, capacity + 1);
        }
    }

    internal static unsafe eka.types.wide_buffer_view* WideStringView(eka.types.wide_string_t* str)
    {
        return (eka.types.wide_buffer_view*)str;
    }

    /// <summary>
    /// Converts the character count to bytes by doubling, since each char is 2 bytes: moving 5
    /// characters moves 10 bytes. Returns the destination.
    /// </summary>
    internal static unsafe char* WideCharMove(char* s, char* p, uint n)
    {
        memmove((void*)s, (void*)p, n << 1);
        return s;
    }

    internal static unsafe void WideCharAssign(char* c, char d)
    {
        *c = d;
    }

    /// <summary>
    /// The size lives at offset 4, next to the data pointer at offset 0, the same layout
    /// WideBufferInit writes.
    /// </summary>
    internal static unsafe uint WideStringSize(eka.types.wide_string_t* str)
    {
        return *(uint*)((byte*)str + 4);
    }

    internal static unsafe eka.types.wide_buffer_view* WideStringViewConst(eka.types.wide_string_t* str)
    {
        return (eka.types.wide_buffer_view*)str;
    }

    internal static unsafe char* WideStringData(eka.types.wide_string_t* str)
    {
        return *(char**)str;
    }

    /// <summary>
    /// Both subscription hooks accept any path and subscriber and return 0, which EKA_FAILED counts
    /// as success.
    /// </summary>
    internal static unsafe int SubscribeNoop(Enterprise.AmPDK.Interop.DataStorageSubscription* subscription, eka.types.wide_string_t* storagePath, storage.IDataStorageEvents* subscriber)
    {
        return 0;
    }

    internal static unsafe int UnsubscribeNoop(Enterprise.AmPDK.Interop.DataStorageSubscription* subscription, eka.types.wide_string_t* storagePath, storage.IDataStorageEvents* subscriber)
    {
        return 0;
    }

    internal static unsafe storage.IDataStorageSubscription* SubscriptionSelf(storage.IDataStorageSubscription* subscription)
    {
        return subscription;
    }

    /// <summary>
    /// Zeroes the first three 4-byte words, the same pattern as RangeInit and DeleterInit.
    /// </summary>
    internal static unsafe eka.anydescrptr_holder* TripleInit(eka.anydescrptr_holder* value)
    {
        *(uint*)value = 0;
        *(uint*)((byte*)value + 4) = 0;
        *(uint*)((byte*)value + 8) = 0;
        return value;
    }

    internal static unsafe Enterprise.AmPDK.Interop.IHashModeProvider* HashModeProviderSelf(Enterprise.AmPDK.Interop.IHashModeProvider* provider)
    {
        return provider;
    }

    /// <summary>
    /// Reads the native stream twice through one adapter: SHA-256 first, then MD5 after the
    /// position is reset to 0. The 32-byte and 16-byte digests are copied into the caller's native
    /// buffers, which must be at least that large. Failures come out as managed exceptions; on the
    /// normal path the result is always 0.
    /// </summary>
    internal static unsafe int ComputeSha256AndMd5(Enterprise.AmPDK.Interop.IoSha256Md5HashProvider* provider, eka.IIO* io, eka.hash.md5_t* md5, eka.hash.sha256_t* sha256)
    {
        using (Enterprise.AmPDK.Interop.ReadOnlyIioToManagedStreamAdapter stream = new Enterprise.AmPDK.Interop.ReadOnlyIioToManagedStreamAdapter(io))
        {
            using (SHA256Managed sha256Algorithm = new SHA256Managed())
            {
                byte[] sha256Hash = sha256Algorithm.ComputeHash((Stream)stream);
                Marshal.Copy(sha256Hash, 0, new IntPtr((void*)sha256), 32);
                // Without this rewind, the second hash would start at the end of the stream and
                // describe empty input.
                stream.Position = 0;
                using (MD5 md5Algorithm = MD5.Create())
                {
                    byte[] md5Hash = md5Algorithm.ComputeHash((Stream)stream);
                    Marshal.Copy(md5Hash, 0, new IntPtr((void*)md5), 16);
                }
            }
        }
        return 0;
    }

    internal static unsafe Enterprise.AmPDK.Interop.IIoSha256Md5HashProvider* HashProviderSelf(Enterprise.AmPDK.Interop.IIoSha256Md5HashProvider* provider)
    {
        return provider;
    }

    /// <summary>
    /// The engine settings sit at offset 4 inside the facade settings, and only that part is
    /// destroyed here.
    /// </summary>
    internal static unsafe void DestroyEngineFacadeSettings(antimalware.EngineFacadeSettings* settings)
    {
        DestroyEngineSettings((avengine.EngineSettings*)((byte*)settings + 4));
    }

    internal static unsafe app_core.service_manager.IDataStorageHandler* DataStorageHandlerPtrGet(eka.objptr_IDataStorageHandler* holder)
    {
        return *(app_core.service_manager.IDataStorageHandler**)holder;
    }

    internal static unsafe antimalware.IDetectEventsSubscription* DetectSubscriptionPtrGet(eka.objptr_IDetectEventsSubscription* holder)
    {
        return *(antimalware.IDetectEventsSubscription**)holder;
    }

    /// <summary>
    /// Every AddRef and Release overload for these holder types returns 0 and changes no count.
    /// </summary>
    internal static unsafe uint NoopAddRef(eka.ka* obj)
    {
        return 0;
    }

    internal static unsafe uint NoopRelease(eka.ka* obj)
    {
        return 0;
    }

    internal static unsafe uint NoopAddRef(eka.kb* obj)
    {
        return 0;
    }

    internal static unsafe uint NoopRelease(eka.kb* obj)
    {
        return 0;
    }

    internal static unsafe uint NoopAddRef(eka.kc* obj)
    {
        return 0;
    }

    internal static unsafe uint NoopRelease(eka.kc* obj)
    {
        return 0;
    }

    internal static unsafe uint NoopAddRef(eka.kd* obj)
    {
        return 0;
    }

    internal static unsafe uint NoopRelease(eka.kd* obj)
    {
        return 0;
    }

    internal static unsafe uint NoopAddRef(eka.ke* obj)
    {
        return 0;
    }

    internal static unsafe uint NoopRelease(eka.ke* obj)
    {
        return 0;
    }

    internal static unsafe uint NoopAddRef(eka.kf* obj)
    {
        return 0;
    }

    internal static unsafe uint NoopRelease(eka.kf* obj)
    {
        return 0;
    }

    internal static unsafe uint NoopAddRef(eka.kg* obj)
    {
        return 0;
    }

    internal static unsafe uint NoopRelease(eka.kg* obj)
    {
        return 0;
    }

    /// <summary>
    /// Reads the checker pointer from the holder's first word without changing ownership.
    /// </summary>
    internal static unsafe ksn.IKsnCheckerEx* KsnCheckerPtrGet(eka.objptr_IKsnCheckerEx* holder)
    {
        return *(ksn.IKsnCheckerEx**)holder;
    }

    /// <summary>
    /// Stores the enum's integer value in the holder's first word; HashModeAssign does the same for
    /// an existing holder.
    /// </summary>
    internal static unsafe eka.hash_mode_holder* HashModeConstruct(eka.hash_mode_holder* mode, Enterprise.AmPDK.Interop.hash_mode.Enum value)
    {
        *(int*)mode = (int)value;
        return mode;
    }

    internal static unsafe eka.hash_mode_holder* HashModeAssign(eka.hash_mode_holder* mode, Enterprise.AmPDK.Interop.hash_mode.Enum value)
    {
        *(int*)mode = (int)value;
        return mode;
    }

    /// <summary>
    /// Shares InitServiceLocatorBase with ConstructServiceConsumer; the provider pointer is cast
    /// for that call and returned.
    /// </summary>
    internal static unsafe eka.jp* ConstructServiceProvider(eka.jp* provider, eka.IServiceLocator* sl)
    {
        InitServiceLocatorBase((eka.jr*)provider, sl);
        return provider;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeGcRoot(msclr.gcroot_tracer* root)
    {
        // The root slot holds the GCHandle as a 32-bit value. After the free, the slot reads 0,
        // and calling again would pass zero, which GCHandle.FromIntPtr rejects with an exception.
        IntPtr handle = new IntPtr(*(int*)root);
        GCHandle.FromIntPtr(handle).Free();
        *(int*)root = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeGcRoot(msclr.gcroot_ksn_statistics_sender* root)
    {
        // Follows the same steps as the other FreeGcRoot overloads; only the root type differs.
        IntPtr handle = new IntPtr(*(int*)root);
        GCHandle.FromIntPtr(handle).Free();
        *(int*)root = 0;
    }

    internal static unsafe eka.kr* ConstructLocatorHolder(eka.kr* holder, eka.IServiceLocator* sl)
    {
        return holder;
    }

    /// <summary>
    /// A null pointer is ignored. Otherwise the string's character block is released first and then
    /// the 32-byte object, because the block cannot be reached once the object is gone.
    /// </summary>
    internal static unsafe void DeleteObject(eka.types.narrow_string_t* ptr)
    {
        if (ptr != null)
        {
            FreeNarrowStringBlock(ptr);
            @delete((void*)ptr, 32);
        }
    }

    internal static unsafe app_core.service_manager.IDataStorageHandler* DataStorageHandlerPtrArrow(eka.objptr_IDataStorageHandler* holder)
    {
        return *(app_core.service_manager.IDataStorageHandler**)holder;
    }

    internal static unsafe antimalware.IDetectEventsSubscription* DetectSubscriptionPtrArrow(eka.objptr_IDetectEventsSubscription* holder)
    {
        return *(antimalware.IDetectEventsSubscription**)holder;
    }

    internal static unsafe void NoopDestroy(eka.iz* obj)
    {
    }

    internal static unsafe void NoopDestroy(eka.iy* obj)
    {
    }

    internal static unsafe void NoopDestroy(eka.iv* obj)
    {
    }

    internal static unsafe void NoopDestroy(eka.iu* obj)
    {
    }

    internal static unsafe void NoopDestroy(eka.ir* obj)
    {
    }

    internal static unsafe void NoopDestroy(eka.iw* obj)
    {
    }

    internal static unsafe void NoopDestroy(eka.ix* obj)
    {
    }

    internal static unsafe ksn.IKsnCheckerEx* KsnCheckerPtrArrow(eka.objptr_IKsnCheckerEx* holder)
    {
        return *(ksn.IKsnCheckerEx**)holder;
    }

    internal static unsafe eka.jq* ConstructServiceConsumer(eka.jq* consumer, eka.IServiceLocator* locator)
    {
        InitServiceLocatorBase((eka.jr*)consumer, locator);
        return consumer;
    }

    internal static unsafe void NoopDestroy(eka.service_locator_strategy* obj)
    {
    }

    /// <summary>
    /// The managed reference sits in a GC root at offset 4, and destroying the provider frees that
    /// handle.
    /// </summary>
    internal static unsafe void DestroyCategoriesInfoProvider(Enterprise.Eka.Common.Storage.AntivirusUpdateableCategoriesInfoProvider* provider)
    {
        FreeGcRoot((msclr.lu*)((byte*)provider + 4));
    }

    internal static unsafe int NoopResult(eka.jp* obj)
    {
        return 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeGcRoot(msclr.lu* root)
    {
        IntPtr handle = new IntPtr(*(int*)root);
        GCHandle.FromIntPtr(handle).Free();
        *(int*)root = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeGcRoot(msclr.lv* root)
    {
        IntPtr handle = new IntPtr(*(int*)root);
        GCHandle.FromIntPtr(handle).Free();
        *(int*)root = 0;
    }

    internal static unsafe int NoopResult(eka.service_locator_strategy* obj)
    {
        return 0;
    }

    internal static unsafe int NoopResult(eka.kr* obj)
    {
        return 0;
    }

    internal static unsafe void NoopDestroy(eka.jp* obj)
    {
    }

    internal static unsafe void NoopDestroy(eka.kr* obj)
    {
    }

    internal static unsafe eka.ly* ConstructNoopLocator(eka.ly* holder, eka.IServiceLocator* locator)
    {
        return holder;
    }

    internal static bool PassBool(bool value)
    {
        return value;
    }

    /// <summary>
    /// Moves ownership with the same read, null, write order as BasesInfoPtrConstruct, so the
    /// target and source may be the same holder. Any pointer already in the target is overwritten.
    /// </summary>
    internal static unsafe eka.objptr_IKsnCheckerEx* MovePtr(eka.objptr_IKsnCheckerEx* target, eka.objptr_IKsnCheckerEx* source)
    {
        ksn.IKsnCheckerEx* checker = *(ksn.IKsnCheckerEx**)source;
        *(ksn.IKsnCheckerEx**)source = null;
        *(ksn.IKsnCheckerEx**)target = checker;
        return target;
    }

    /// <summary>
    /// Uses the same move order as the other MovePtr overloads, leaving the source subscription
    /// holder null.
    /// </summary>
    internal static unsafe eka.objptr_IDetectEventsSubscription* MovePtr(eka.objptr_IDetectEventsSubscription* target, eka.objptr_IDetectEventsSubscription* source)
    {
        antimalware.IDetectEventsSubscription* subscription = *(antimalware.IDetectEventsSubscription**)source;
        *(antimalware.IDetectEventsSubscription**)source = null;
        *(antimalware.IDetectEventsSubscription**)target = subscription;
        return target;
    }

    internal static unsafe eka.objptr_service_manager_IServiceManager* MovePtr(eka.objptr_service_manager_IServiceManager* target, eka.objptr_service_manager_IServiceManager* source)
    {
        app_core.service_manager.IServiceManager* manager = *(app_core.service_manager.IServiceManager**)source;
        *(app_core.service_manager.IServiceManager**)source = null;
        *(app_core.service_manager.IServiceManager**)target = manager;
        return target;
    }

    internal static unsafe eka.objptr_IDataStorageHandler* MovePtr(eka.objptr_IDataStorageHandler* target, eka.objptr_IDataStorageHandler* source)
    {
        app_core.service_manager.IDataStorageHandler* handler = *(app_core.service_manager.IDataStorageHandler**)source;
        *(app_core.service_manager.IDataStorageHandler**)source = null;
        *(app_core.service_manager.IDataStorageHandler**)target = handler;
        return target;
    }

    /// <summary>
    /// Hands the given count back unchanged.
    /// </summary>
    internal static unsafe uint PassRefCount(Enterprise.AmPDK.Interop.DetectEventsDispatcher* obj, uint refs, void* context)
    {
        return refs;
    }

    internal static unsafe eka.NoServiceStrategy* ConstructNoServiceStrategy(eka.NoServiceStrategy* strategy, eka.IServiceLocator** locator)
    {
        return strategy;
    }

    internal static unsafe uint PassRefCount(Enterprise.AmPDK.Interop.IoSha256Md5HashProvider* obj, uint refs, void* context)
    {
        return refs;
    }

    internal static unsafe uint PassRefCount(Enterprise.AmPDK.Interop.HashModeProvider* obj, uint refs, void* context)
    {
        return refs;
    }

    internal static unsafe uint PassRefCount(Enterprise.Eka.Common.EkaObjectsCache* obj, uint refs, void* context)
    {
        return refs;
    }

    internal static unsafe uint PassRefCount(Enterprise.Eka.Common.HashMD5Provider* obj, uint refs, void* context)
    {
        return refs;
    }

    internal static unsafe uint PassRefCount(Enterprise.Eka.Common.Storage.AntivirusUpdateableCategoriesInfoProvider* obj, uint refs, void* context)
    {
        return refs;
    }

    internal static unsafe uint PassRefCount(Enterprise.AmPDK.Interop.DataStorageSubscription* obj, uint refs, void* context)
    {
        return refs;
    }

    /// <summary>
    /// Moves the tracer out of its holder into the provider's first word and leaves the holder
    /// null, so only the provider owns it.
    /// </summary>
    internal static unsafe eka.TracerProvider* ConstructTracerProvider(eka.TracerProvider* provider, eka.objptr_ITracer* tracer)
    {
        eka.ITracer* value = *(eka.ITracer**)tracer;
        *(eka.ITracer**)tracer = null;
        *(eka.ITracer**)provider = value;
        return provider;
    }
}
