/*
 * Checks the string-stream buffer routines against a hand-built std::basic_stringbuf image.
 * SetAreas writes the get and put area pointers, their counts and the state word into raw memory,
 * a Module1 routine runs on it, and the test reads the raw offsets back. PutBackFail is driven
 * through its success and failure cases for 1-byte and 2-byte elements. OpenModeFlags and
 * ComputeOpenMode are compared with a mapping rebuilt from the mode bits. DestroyStringStream is
 * checked to free a buffer marked Allocated, leave any other buffer alone, and zero the areas in
 * every case.
 */
using Xunit;

public unsafe class StreamBufferTests
{
    /// <summary>
    /// Bits of the state word at offset 60. Allocated marks a buffer that destroy frees. Constant
    /// stops PutBackFail from writing a different character into the get area.
    /// </summary>
    private const int Allocated = 1;
    private const int Constant = 2;

    /// <summary>
    /// A 68-byte std::basic_stringbuf at buf over first: used elements read up to next, and with
    /// put a put area up to capacity; the area pointers are reached through pointers into buf.
    /// </summary>
    private static void SetAreas(byte* buf, byte* first, int next, int used, int capacity, int elem, bool put, int state)
    {
        // Each pass stores, at 12/16, 28/32 and 44/48, pointers to the slots 8 and 4 bytes lower.
        // Through these, the stringbuf reaches the first pointers at 4 and 8, the next pointers at
        // 20 and 24, and the counts at 36 and 40.
        for (int offset = 12; offset <= 48; offset += 16)
        {
            *(byte**)(buf + offset) = buf + offset - 8;
            *(byte**)(buf + offset + 4) = buf + offset - 4;
        }

        *(byte**)(buf + 4) = first;
        *(byte**)(buf + 20) = first == null ? null : first + next * elem;
        *(int*)(buf + 36) = used - next;
        // Worked example from the first test: first = data, next 2, used 5 and capacity 32 with
        // 1-byte elements. The get area then runs from data with next at data + 2 and a count of
        // 3. The put area starts at data with next at data + 5 and 27 places left.
        if (put)
        {
            *(byte**)(buf + 8) = first;
            *(byte**)(buf + 24) = first + used * elem;
            *(int*)(buf + 40) = capacity - used;
        }

        *(int*)(buf + 60) = state;
    }

    /// <summary>
    /// Reads the get next pointer straight from offset 20, not through its slot at 28.
    /// </summary>
    private static byte* Next(byte* buf)
    {
        return *(byte**)(buf + 20);
    }

    private static void AssertEmptied(byte* buf, int state)
    {
        foreach (int offset in new[] { 4, 8, 20, 24, 36, 40, 56 })
            Assert.Equal(0, *(int*)(buf + offset));
        Assert.Equal(state, *(int*)(buf + 60));
    }

    [Fact]
    public void StringStream_PutsBackAndFreesItsBuffer()
    {
        // The stringbuf sits 24 bytes into the 176-byte stream. Its block comes from
        // CharAllocatorAllocate, so destroy can give it back.
        byte* stream = Native.Alloc(176);
        byte* buf = stream + 24;
        byte* data = (byte*)Module1.CharAllocatorAllocate(null, 32);
        for (int i = 0; i < 5; i++)
            data[i] = (byte)"hello"[i];
        SetAreas(buf, data, 2, 5, 32, 1, true, Allocated);
        // data[1] already holds 'e', so the put back only steps next back one and raises the count
        // from 3 to 4.
        Assert.Equal('e', Module1.PutBackFail((std.basic_stringbuf_char*)buf, 'e'));
        Assert.True(Next(buf) == data + 1);
        Assert.Equal(4, *(int*)(buf + 36));
        Module1.DestroyStringStream((std.basic_stringstream_char*)stream);
        AssertEmptied(buf, 0);
    }

    [Fact]
    public void NarrowPutBackFail_FollowsTheStringbufRules()
    {
        byte* b = Native.Alloc(68);
        var buf = (std.basic_stringbuf_char*)b;
        byte* data = Native.Alloc(4);
        data[0] = (byte)'a';
        data[1] = 0xE9;
        data[2] = (byte)'c';
        // EOF; the same char, read-only; another char, read-only, then writable; at the start;
        // no get area.
        SetAreas(b, data, 2, 3, 0, 1, false, Constant);
        // Putting back EOF succeeds even under Constant when a character precedes next. next steps
        // back, the count goes from 1 to 2, and the result is 0 rather than EOF.
        Assert.Equal(0, Module1.PutBackFail(buf, -1));
        Assert.True(Next(b) == data + 1);
        Assert.Equal(2, *(int*)(b + 36));
        Assert.Equal(0xE9, data[1]);

        SetAreas(b, data, 2, 3, 0, 1, false, Constant | Allocated);
        // The byte matches, so Constant does not block it. The result is 233, the byte taken as
        // unsigned.
        Assert.Equal(0xE9, Module1.PutBackFail(buf, 0xE9));
        Assert.True(Next(b) == data + 1);

        SetAreas(b, data, 2, 3, 0, 1, false, Constant);
        // A different character under Constant fails with EOF and leaves next, the count and the
        // byte unchanged.
        Assert.Equal(-1, Module1.PutBackFail(buf, 'x'));
        Assert.True(Next(b) == data + 2);
        Assert.Equal(1, *(int*)(b + 36));
        Assert.Equal(0xE9, data[1]);

        SetAreas(b, data, 2, 3, 0, 1, false, Allocated | 4);
        Assert.Equal('x', Module1.PutBackFail(buf, 'x'));
        Assert.True(Next(b) == data + 1);
        Assert.Equal((byte)'x', data[1]);

        // At the start of the get area, or with no get area at all, there is nothing to step back
        // to, so even EOF fails.
        SetAreas(b, data, 0, 3, 0, 1, false, 0);
        Assert.Equal(-1, Module1.PutBackFail(buf, -1));
        SetAreas(b, null, 0, 0, 0, 1, false, 0);
        Assert.Equal(-1, Module1.PutBackFail(buf, -1));
    }

    [Fact]
    public void WidePutBackFail_FollowsTheStringbufRules()
    {
        byte* b = Native.Alloc(68);
        var buf = (std.SafeUnicodeStream*)b;
        char* data = (char*)Native.Alloc(8);
        data[0] = 'a';
        data[1] = '\u20ac';
        data[2] = 'c';
        // The cases of PutBackFail, with 0xFFFF for EOF.
        SetAreas(b, (byte*)data, 2, 3, 0, 2, false, Constant);
        Assert.Equal(0, Module1.PutBackFail(buf, 0xFFFF));
        // With 2-byte elements, stepping back one place moves next by 2 bytes.
        Assert.True(Next(b) == (byte*)(data + 1));
        Assert.Equal(2, *(int*)(b + 36));
        Assert.Equal('\u20ac', data[1]);

        SetAreas(b, (byte*)data, 2, 3, 0, 2, false, Constant | Allocated);
        Assert.Equal(0x20AC, Module1.PutBackFail(buf, 0x20AC));
        Assert.True(Next(b) == (byte*)(data + 1));

        SetAreas(b, (byte*)data, 2, 3, 0, 2, false, Constant);
        Assert.Equal(0xFFFF, Module1.PutBackFail(buf, 'x'));
        Assert.True(Next(b) == (byte*)(data + 2));
        Assert.Equal(1, *(int*)(b + 36));
        Assert.Equal('\u20ac', data[1]);

        SetAreas(b, (byte*)data, 2, 3, 0, 2, false, Allocated | 4);
        Assert.Equal('x', Module1.PutBackFail(buf, 'x'));
        Assert.True(Next(b) == (byte*)(data + 1));
        Assert.Equal('x', data[1]);

        SetAreas(b, (byte*)data, 0, 3, 0, 2, false, 0);
        Assert.Equal(0xFFFF, Module1.PutBackFail(buf, 0xFFFF));
        SetAreas(b, null, 0, 0, 0, 2, false, 0);
        Assert.Equal(0xFFFF, Module1.PutBackFail(buf, 0xFFFF));
    }

    [Fact]
    public void OpenModes_MapToStringbufState()
    {
        // in 1, out 2, ate 4, app 8, trunc 16, binary 32; the state's noread 4, constant 2,
        // append 8, atend 16.
        for (int mode = 0; mode < 64; mode++)
        {
            // Worked values: in|out (3) gives 0, mode 0 gives 6, in alone gives 2, out alone gives
            // 4, and ate|app without in or out gives 30. trunc and binary never change the result.
            int expected = ((mode & 1) == 0 ? 4 : 0) | ((mode & 2) == 0 ? 2 : 0) | ((mode & 8) != 0 ? 8 : 0) | ((mode & 4) != 0 ? 16 : 0);
            Assert.Equal(expected, Module1.OpenModeFlags(mode));
            Assert.Equal(expected, Module1.ComputeOpenMode(mode));
        }
    }

    [Fact]
    public void Destroy_FreesOwnedBuffersByTheirAllocatingPath()
    {
        // A wrong size or path here frees a block the heap does not know, which aborts the run.
        byte* stream = Native.Alloc(176);
        byte* data = (byte*)Module1.CharAllocatorAllocate(null, 5000);
        // The put area's end falls at 5000 bytes, the block's full length. After destroy the 8 bit
        // stays and Allocated is gone.
        SetAreas(stream + 24, data, 0, 100, 5000, 1, true, Allocated | 8);
        Module1.DestroyStringStream((std.basic_stringstream_char*)stream);
        AssertEmptied(stream + 24, 8);

        stream = Native.Alloc(176);
        char* wide = Module1.AllocateChars(null, 3000);
        // A get-only wide buffer whose get area ends on character 3000, the end of its block.
        // Destroy leaves only Constant.
        SetAreas(stream + 24, (byte*)wide, 10, 3000, 0, 2, false, Allocated | Constant);
        Module1.DestroyStringStream((std.StateHolder*)stream);
        AssertEmptied(stream + 24, Constant);

        stream = Native.Alloc(176);
        // This text starts 16 bytes into its block, so it is no block's start. Without Allocated,
        // destroy must not free it, and the 'k' is still readable afterwards.
        byte* text = Native.Alloc(64) + 16;
        text[0] = (byte)'k';
        SetAreas(stream + 24, text, 0, 10, 40, 1, true, Constant | 4);
        Module1.DestroyStringStream((std.basic_stringstream_char*)stream);
        AssertEmptied(stream + 24, Constant | 4);
        Assert.Equal((byte)'k', text[0]);
    }
}
