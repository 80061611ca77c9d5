/*
 * Tests variant clearing, the fixed-array and vector helpers, and the ksn_threat_stat clone and
 * assign routines on raw memory. A variant is a 40-byte block with its tag in the first int and
 * its payload at offset 8. The clear routines decide from the tag what the payload owns and return
 * its blocks to the allocator stored in the payload. RecordingAllocator is written into those
 * slots and records every block taken and freed, so each test checks both the payload afterwards
 * and the exact blocks returned.
 */
using System;
using Xunit;
using K = ksn_threat_stat;
using T = eka.types;

public unsafe class VariantTests
{
    /// <summary>
    /// Check expects InvalidArgument for a null or out-of-range argument and WrongSize for a resize
    /// to any other length.
    /// </summary>
    private const int InvalidArgument = -2147483578;
    private const int WrongSize = -2147483584;

    /// <summary>
    /// Signatures shared by the helper forms, so Check runs one set of assertions for each length
    /// and form.
    /// </summary>
    private delegate int ItemFn(void* vec, uint idx, void** item);
    private delegate int SizeFn(void* vec, uint* size);
    private delegate int ResizeFn(void* vec, uint size);
    private delegate int DimensionFn(uint* size);
    private delegate bool CopyFn(byte* from, byte* to);

    private static T.variant_t* NewVariant(int tag)
    {
        var v = (T.variant_t*)Native.Alloc(40);
        *(int*)v = tag;
        return v;
    }

    private static void SetNarrow(T.narrow_string_t* str, string text)
    {
        // Setting the length first, filled with zeros, gives the string room and a terminator
        // before the characters are written.
        Module1.ResizeNarrowStringFill(str, (uint)text.Length, 0);
        for (int i = 0; i < text.Length; i++)
            str->_begin[i] = (sbyte)text[i];
    }

    [Fact]
    public void Clear_WideStringVariant_FreesItsBlock()
    {
        var alloc = new RecordingAllocator();
        // Tag 15 holds a wide string. Its long text takes one block from alloc, which the clear
        // visitor must return.
        T.variant_t* v = NewVariant(15);
        T.wide_string_t* str = Module1.VariantGetWideString(v);
        Module1.WideStringInit((T.wide_string_storage*)str);
        *(eka.IAllocator**)((byte*)str + 12) = alloc.Allocator;
        Module1.CopyToEkaString("a wide text too long for the inline area", str);
        IntPtr block = Assert.Single(alloc.Live);
        Module1.VariantApplyClearVisitor(v, null);
        Assert.Empty(alloc.Live);
        Assert.Equal(new[] { block }, alloc.Freed);
    }

    [Fact]
    public void Clear_OwningTags_ReleaseTheirPayload()
    {
        var alloc = new RecordingAllocator();
        // Tag 14 holds a narrow string. Tag 17 holds a descriptor holder with its allocator at
        // offset 8. Tag 4103 holds a byte buffer with three pointers and its allocator at 12. Tag
        // 13 holds an object that is zeroed without any freeing.
        T.variant_t* narrow = NewVariant(14);
        T.narrow_string_t* il = Module1.VariantGetNarrowString(narrow);
        Module1.InitializeInlineNarrowString(il);
        *(eka.IAllocator**)((byte*)il + 12) = alloc.Allocator;
        SetNarrow(il, "a narrow text too long for the inline area");

        T.variant_t* holder = NewVariant(17);
        eka.anydescrptr_holder* dm = Module1.VariantGetDescriptorHolder(holder);
        *(eka.IAllocator**)((byte*)dm + 8) = alloc.Allocator;
        dm->_object_ptr = Module1.AbiAllocate((eka.abi_v1_allocator*)((byte*)dm + 8), 1, 24);
        dm->_descriptor_ptr = (eka.SerObjDescriptor*)0x1000;

        T.variant_t* bytes = NewVariant(4103);
        byte* hb = (byte*)Module1.VariantGetByteBuffer(bytes);
        *(eka.IAllocator**)(hb + 12) = alloc.Allocator;
        byte* storage = (byte*)Module1.AbiAllocate((eka.abi_v1_allocator*)(hb + 12), 32, 1);
        *(byte**)hb = storage;
        *(byte**)(hb + 4) = storage + 10;
        *(byte**)(hb + 8) = storage + 32;

        T.variant_t* obj = NewVariant(13);
        *(int*)Module1.VariantGetObject(obj) = 0x1234;

        IntPtr[] blocks = alloc.Live.ToArray();
        // Three blocks: the narrow text, the holder's object and the byte storage.
        Assert.Equal(3, blocks.Length);
        // The variants are cleared in the order their blocks were taken, so Freed must match the
        // captured Live list in that order.
        Module1.VariantClearByTag(null, narrow);
        Module1.VariantClearByTag(null, holder);
        Module1.VariantClearByTag(null, bytes);
        Module1.VariantClearByTag(null, obj);
        Assert.Empty(alloc.Live);
        Assert.Equal(blocks, alloc.Freed);
        // Clearing the holder also nulls both of its pointers.
        Assert.True(dm->_object_ptr == null && dm->_descriptor_ptr == null);
        Assert.Equal(0, *(int*)Module1.VariantGetObject(obj));
    }

    [Fact]
    public void Clear_EmptyPayloads_FreeNothing()
    {
        // The recording allocator throws on a block it does not hold.
        var alloc = new RecordingAllocator();
        // Six-character inline strings, plus a holder and byte buffer left as allocated, own no
        // block. Clearing them must free nothing.
        T.variant_t* narrow = NewVariant(14);
        Module1.InitializeInlineNarrowString(Module1.VariantGetNarrowString(narrow));
        SetNarrow(Module1.VariantGetNarrowString(narrow), "inline");
        T.variant_t* wide = NewVariant(15);
        Module1.WideStringInit((T.wide_string_storage*)Module1.VariantGetWideString(wide));
        Module1.CopyToEkaString("inline", Module1.VariantGetWideString(wide));
        T.variant_t* holder = NewVariant(17);
        T.variant_t* bytes = NewVariant(4103);
        foreach (IntPtr v in new[] { (IntPtr)narrow, (IntPtr)wide, (IntPtr)holder, (IntPtr)bytes })
        {
            // The allocator slot is 8 bytes into the payload for tag 17 and 12 bytes in for the
            // others.
            byte* payload = (byte*)v + 8;
            *(eka.IAllocator**)(payload + (*(int*)v == 17 ? 8 : 12)) = alloc.Allocator;
            Module1.VariantClearByTag(null, (T.variant_t*)v);
        }

        Assert.Empty(alloc.Freed);
    }

    [Fact]
    public void Clear_OtherTags_LeaveThePayloadAlone()
    {
        // Read as a string, holder or vector, this payload has a block to free or a slot to clear.
        var alloc = new RecordingAllocator();
        // The neighbours of the owning tags (12, 16, 18, 4102 and 4104) are among those that must
        // be ignored.
        foreach (int tag in new[] { 0, 7, 12, 16, 18, 4102, 4104, 4111, 65549, -1 })
        {
            T.variant_t* v = NewVariant(tag);
            int* payload = (int*)((byte*)v + 8);
            payload[3] = (int)alloc.Allocator;
            payload[0] = (int)Module1.AbiAllocate((eka.abi_v1_allocator*)(payload + 3), 8, 1);
            payload[1] = 5;
            payload[2] = (int)alloc.Allocator;
            // All four payload ints are compared, so even zeroing one slot counts as touching the
            // payload.
            int[] before = { payload[0], payload[1], payload[2], payload[3] };
            Module1.VariantClearByTag(null, v);
            Assert.Equal(before, new[] { payload[0], payload[1], payload[2], payload[3] });
        }

        Assert.Empty(alloc.Freed);
    }

    [Fact]
    public void FixedArrayHelpers_AnswerForTheirLength()
    {
        // Each length is checked through the static helper methods, called with a null helper
        // pointer, and through the standalone For8, For16 and For32 functions.
        Check(16, (v, i, p) => Module1.GetItem((eka.fixed_byte_array16_helper*)null, v, i, p), (v, s) => Module1.GetSize((eka.fixed_byte_array16_helper*)null, v, s),
            (v, n) => Module1.Resize((eka.fixed_byte_array16_helper*)null, v, n), s => Module1.GetDimensionCount((eka.fixed_byte_array16_helper*)null, s));
        Check(32, (v, i, p) => Module1.GetItem((eka.fixed_byte_array32_helper*)null, v, i, p), (v, s) => Module1.GetSize((eka.fixed_byte_array32_helper*)null, v, s),
            (v, n) => Module1.Resize((eka.fixed_byte_array32_helper*)null, v, n), s => Module1.GetDimensionCount((eka.fixed_byte_array32_helper*)null, s));
        Check(8, (v, i, p) => Module1.GetItem((eka.fixed_byte_array8_helper*)null, v, i, p), (v, s) => Module1.GetSize((eka.fixed_byte_array8_helper*)null, v, s),
            (v, n) => Module1.Resize((eka.fixed_byte_array8_helper*)null, v, n), s => Module1.GetDimensionCount((eka.fixed_byte_array8_helper*)null, s));
        Check(8, Module1.GetItemFor8, Module1.GetSizeFor8, Module1.ResizeFor8, Module1.GetDimensionCountFor8);
        Check(16, Module1.GetItemFor16, Module1.GetSizeFor16, Module1.ResizeFor16, Module1.GetDimensionCountFor16);
        Check(32, Module1.GetItemFor32, Module1.GetSizeFor32, Module1.ResizeFor32, Module1.GetDimensionCountFor32);
    }

    private static void Check(uint length, ItemFn getItem, SizeFn getSize, ResizeFn resize, DimensionFn dimensions)
    {
        byte* vec = Native.Alloc((int)length);
        void* item = null;
        // The last index yields that element's address. An index equal to the length, a null
        // vector or a null output is rejected.
        Assert.Equal(0, getItem(vec, length - 1, &item));
        Assert.True(item == vec + length - 1);
        Assert.Equal(InvalidArgument, getItem(vec, length, &item));
        Assert.Equal(InvalidArgument, getItem(null, 0, &item));
        Assert.Equal(InvalidArgument, getItem(vec, 0, null));
        uint size = 0;
        Assert.Equal(0, getSize(vec, &size));
        Assert.Equal(length, size);
        Assert.Equal(InvalidArgument, getSize(null, &size));
        Assert.Equal(InvalidArgument, getSize(vec, null));
        // Resize succeeds only for the array's own length; one less or one more gives WrongSize.
        Assert.Equal(0, resize(vec, length));
        Assert.Equal(WrongSize, resize(vec, length - 1));
        Assert.Equal(WrongSize, resize(vec, length + 1));
        Assert.Equal(InvalidArgument, resize(null, length));
        uint count = 0;
        // A fixed array reports exactly one dimension.
        Assert.Equal(0, dimensions(&count));
        Assert.Equal(1u, count);
        Assert.Equal(InvalidArgument, dimensions(null));
    }

    [Fact]
    public void VectorHelpers_CheckRoomAndPairTheirBlocks()
    {
        var vec = (T.vector_uint32*)Native.Alloc(16);
        ((int*)vec)[1] = 1000;
        ((int*)vec)[2] = 1040;
        // The ints at offsets 4 and 8 lie 40 bytes apart, room for 10 four-byte elements but not
        // 11.
        Assert.True(Module1.HasCapacity(vec, 10));
        Assert.False(Module1.HasCapacity(vec, 11));
        ((int*)vec)[2] = 1000;
        // With no room, 0x40000000 elements must still fail, although their 2^32 bytes would come
        // to 0 in 32-bit arithmetic.
        Assert.False(Module1.HasCapacity(vec, 0x40000000));

        var alloc = new RecordingAllocator();
        var slot = (eka.IAllocator**)Native.Alloc(4);
        *slot = alloc.Allocator;
        var buffer = (eka.uint_temp_buffer*)Native.Alloc(12);
        // 10 elements take a 40-byte block, and the end pointer at offset 4 is begin + 10.
        Assert.True(Module1.AllocateBuffer(buffer, (eka.abi_v1_allocator*)slot, 10) == buffer);
        uint* begin = *(uint**)buffer;
        Assert.Equal(new[] { 40u }, alloc.Sizes);
        Assert.True(*(uint**)((byte*)buffer + 4) == begin + 10);
        Module1.FreeBuffer(buffer);
        Assert.Equal(new[] { (IntPtr)begin }, alloc.Freed);
        *(uint**)buffer = null;
        // With a null begin, FreeBuffer frees nothing, so Freed keeps its single entry.
        Module1.FreeBuffer(buffer);
        Assert.Single(alloc.Freed);
    }

    [Fact]
    public void KsnCloneAndAssign_CopyTheHeaderIntoTheTarget()
    {
        // Fifteen Clone forms and six Assign forms. An Assign counts as success when it returns
        // its target.
        var copies = new CopyFn[]
        {
            (f, t) => Module1.Clone((K.KsnAmsiDetectInfo*)f, (K.KsnAmsiDetectInfo*)t, null),
            (f, t) => Module1.Clone((K.KsnRevokedDetectInfo*)f, (K.KsnRevokedDetectInfo*)t, null),
            (f, t) => Module1.Clone((K.KsnIdsEventInfo*)f, (K.KsnIdsEventInfo*)t, null),
            (f, t) => Module1.Clone((K.KsnPdmDetectInfoFA*)f, (K.KsnPdmDetectInfoFA*)t, null),
            (f, t) => Module1.Clone((K.KsnPdmDetectInfo*)f, (K.KsnPdmDetectInfo*)t, null),
            (f, t) => Module1.Clone((K.KsnScDetectInfo*)f, (K.KsnScDetectInfo*)t, null),
            (f, t) => Module1.Clone((K.KsnWavDetectInfoFA*)f, (K.KsnWavDetectInfoFA*)t, null),
            (f, t) => Module1.Clone((K.KsnWavDetectInfo*)f, (K.KsnWavDetectInfo*)t, null),
            (f, t) => Module1.Clone((K.KsnMavDetectInfoFA*)f, (K.KsnMavDetectInfoFA*)t, null),
            (f, t) => Module1.Clone((K.KsnMavDetectInfo*)f, (K.KsnMavDetectInfo*)t, null),
            (f, t) => Module1.Clone((K.KsnOdsDetectInfoFA*)f, (K.KsnOdsDetectInfoFA*)t, null),
            (f, t) => Module1.Clone((K.KsnOdsDetectInfo*)f, (K.KsnOdsDetectInfo*)t, null),
            (f, t) => Module1.Clone((K.KsnOasDetectInfoFA*)f, (K.KsnOasDetectInfoFA*)t, null),
            (f, t) => Module1.Clone((K.KsnOasDetectInfo*)f, (K.KsnOasDetectInfo*)t, null),
            (f, t) => Module1.Clone((K.CommonHeader*)f, (K.CommonHeader*)t, null),
            (f, t) => Module1.Assign((K.KsnPdmDetectInfoFA*)t, (K.KsnPdmDetectInfoFA*)f) == (K.KsnPdmDetectInfoFA*)t,
            (f, t) => Module1.Assign((K.KsnWavDetectInfoFA*)t, (K.KsnWavDetectInfoFA*)f) == (K.KsnWavDetectInfoFA*)t,
            (f, t) => Module1.Assign((K.KsnMavDetectInfoFA*)t, (K.KsnMavDetectInfoFA*)f) == (K.KsnMavDetectInfoFA*)t,
            (f, t) => Module1.Assign((K.KsnOdsDetectInfoFA*)t, (K.KsnOdsDetectInfoFA*)f) == (K.KsnOdsDetectInfoFA*)t,
            (f, t) => Module1.Assign((K.KsnOasDetectInfoFA*)t, (K.KsnOasDetectInfoFA*)f) == (K.KsnOasDetectInfoFA*)t,
            (f, t) => Module1.Assign((K.CommonHeader*)t, (K.CommonHeader*)f) == (K.CommonHeader*)t,
        };
        const string first = "the first text of the source header";
        // The source's first text has 35 characters, past the 15 narrow inline places, so it lives
        // in a block.
        byte* from = NewHeader(first, "second", new RecordingAllocator());
        foreach (CopyFn copy in copies)
        {
            var alloc = new RecordingAllocator();
            // The target starts with an inline first text and a second text in one block from
            // alloc.
            byte* to = NewHeader("old", "an old second text, long enough for the heap", alloc);
            Assert.True(copy(from, to));
            Assert.Equal(first, Native.Narrow((T.narrow_string_t*)to));
            Assert.Equal("second", Native.Narrow((T.narrow_string_t*)(to + 32)));
            Assert.Equal(first, Native.Narrow((T.narrow_string_t*)from));
            // Two live blocks remain in the target's allocator: one for the copied 35-character
            // first text, and one still held by the second text. So the copy allocates through the
            // target's own allocator, and the source keeps its text.
            Assert.Equal(2, alloc.Live.Count);
        }
    }

    private static byte* NewHeader(string first, string second, RecordingAllocator alloc)
    {
        byte* header = Native.Alloc(64);
        // Two narrow strings 32 bytes apart, each given alloc at offset 12 before its text is set.
        for (int offset = 0; offset < 64; offset += 32)
        {
            var str = (T.narrow_string_t*)(header + offset);
            Module1.InitializeInlineNarrowString(str);
            *(eka.IAllocator**)((byte*)str + 12) = alloc.Allocator;
            SetNarrow(str, offset == 0 ? first : second);
        }

        return header;
    }
}
