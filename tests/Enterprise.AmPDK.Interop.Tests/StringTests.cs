/*
 * Tests the eka wide and narrow string routines and the std::basic_string helpers in Module1 on
 * raw memory. EkaText reads a string back after checking its terminator, and tells whether its
 * text sits in the inline buffer at offset 16 or in a heap block. RecordingAllocator goes into a
 * string's allocator slot at offset 12 and records sizes, live blocks and frees. That lets the
 * tests check which blocks were taken, reused and given back, and to which allocator. The
 * std::basic_string tests build 24-byte objects by hand in the MSVC layout.
 */
using System;
using Xunit;

/// <summary>
/// Reads eka strings for the string, formatting and encoding tests.
/// </summary>
internal static unsafe class EkaText
{
    /// <summary>
    /// The size characters of a wide string, which must be followed by its terminator.
    /// </summary>
    internal static string Of(eka.types.wide_string_t* s)
    {
        // The terminator must sit right after the last character. new string then copies exactly
        // _M_size characters, so zeros added by a resize are kept.
        Assert.Equal('\0', s->_Myptr[s->_M_size]);
        return new string(s->_Myptr, 0, (int)s->_M_size);
    }

    internal static string Of(eka.types.narrow_string_t* s)
    {
        Assert.Equal(0, s->_begin[s->_size]);
        return Native.Narrow(s);
    }

    internal static bool Inline(eka.types.wide_string_t* s)
    {
        // The inline buffer starts at offset 16. In these tests it holds up to 7 wide or 15 narrow
        // characters plus the terminator.
        return s->_Myptr == (char*)((byte*)s + 16);
    }

    internal static bool Inline(eka.types.narrow_string_t* s)
    {
        return s->_begin == (sbyte*)((byte*)s + 16);
    }

    /// <summary>
    /// A narrow string assigned from an ASCII text.
    /// </summary>
    internal static eka.types.narrow_string_t* NewNarrow(string text, RecordingAllocator allocator = null)
    {
        // The stack view borrows the ASCII bytes with capacity 0. Assigning it copies the text
        // into s, which takes any block from allocator when one is given.
        eka.types.narrow_string_t* s = Native.NewNarrow(allocator);
        eka.types.narrow_string_t view;
        view._begin = Native.Ascii(text);
        view._size = (uint)text.Length;
        view._capacity = 0;
        Module1.AssignNarrowString(s, &view);
        return s;
    }
}

public unsafe class StringTests
{
    private const string Long1 = "0123456789abcdefgh";
    private const string Long2 = "ABCDEFGHIJKLMNOPQRSTUV";

    private static g.fa* Literal(string text)
    {
        return (g.fa*)Native.Wide(text);
    }

    [Fact]
    public void BuildsComparesSwapsAndDestroysAPath()
    {
        var alloc = new RecordingAllocator();
        eka.types.wide_string_t* path = Native.NewWide(alloc);
        eka.types.wide_string_t* name = Native.NewWide("x.bin", alloc);
        // 'C:\AV\' has 6 characters and stays inline. Appending the 5 of 'x.bin' makes 11, past
        // the 7 inline places, so path takes the one heap block from alloc.
        Module1.AssignEkaString(path, Native.NewWide("C:\\AV\\"));
        Module1.AppendChars(path, name->_Myptr, name->_M_size);
        Assert.True(Module1.StringEquals(path, Literal("C:\\AV\\x.bin")));
        // 'x' is below 'y' at the first character, so the result is -1.
        Assert.Equal(-1, Module1.CompareString(name, Literal("y")));
        // After the swap, name holds the heap text and path the inline one, so freeing both
        // returns exactly one block.
        Module1.SwapEkaStrings(path, name);
        Assert.Equal("x.bin", EkaText.Of(path));
        Assert.Equal("C:\\AV\\x.bin", EkaText.Of(name));
        Module1.FreeWideStringBlock(path);
        Module1.FreeWideStringBlock(name);
        Assert.Empty(alloc.Live);
        Assert.Single(alloc.Freed);
    }

    [Fact]
    public void AssignMovesPastTheInlineBufferAndKeepsItsBlock()
    {
        var alloc = new RecordingAllocator();
        eka.types.wide_string_t* wide = Native.NewWide(alloc);
        // 7 characters plus the terminator fill the 16 inline bytes. 8 characters need a block of
        // 9 characters, which is 18 bytes.
        Module1.AssignEkaString(wide, Native.NewWide("1234567"));
        Assert.True(EkaText.Inline(wide));
        Module1.AssignEkaString(wide, Native.NewWide("12345678"));
        Assert.False(EkaText.Inline(wide));
        Assert.Equal("12345678", EkaText.Of(wide));
        char* block = wide->_Myptr;
        // Shorter text reuses the block, without going back inline or freeing it.
        Module1.AssignEkaString(wide, Native.NewWide("ab"));
        Assert.Equal("ab", EkaText.Of(wide));
        Assert.True(block == wide->_Myptr);

        eka.types.narrow_string_t* narrow = Native.NewNarrow(alloc);
        // Narrow strings hold 15 bytes inline. 16 bytes need a 17-byte block.
        Module1.AssignNarrowString(narrow, EkaText.NewNarrow("123456789012345"));
        Assert.True(EkaText.Inline(narrow));
        Module1.AssignNarrowString(narrow, EkaText.NewNarrow("1234567890123456"));
        Assert.False(EkaText.Inline(narrow));
        Assert.Equal("1234567890123456", EkaText.Of(narrow));
        sbyte* bytes = narrow->_begin;
        Module1.AssignNarrowString(narrow, EkaText.NewNarrow("ab"));
        Assert.Equal("ab", EkaText.Of(narrow));
        Assert.True(bytes == narrow->_begin);

        // One block each, with room for the terminator.
        Assert.Equal(new uint[] { 9 * 2, 17 }, alloc.Sizes);
        Assert.Empty(alloc.Freed);
    }

    [Fact]
    public void AppendGrowsAndKeepsTheTerminator()
    {
        eka.types.wide_string_t* ds = Native.NewWide("abc");
        char* more = Native.Wide("defgh");
        // The range [more, more + 4) is 'defg', making 'abcdefg', which still fits inline at
        // exactly 7. The one character from AppendChars forces the block, and the empty range
        // after it adds nothing.
        Module1.Append(ds, more, more + 4);
        Assert.True(EkaText.Inline(ds));
        Module1.AppendChars(ds, more + 4, 1);
        Module1.AppendRange(ds, more, more, default(std.forward_iterator_tag));
        Assert.False(EkaText.Inline(ds));
        Assert.Equal("abcdefgh", EkaText.Of(ds));
    }

    [Fact]
    public void ReversedRangeAppendsNothing()
    {
        eka.types.wide_string_t* ds = Native.NewWide("keep");
        // A range whose start lies past its end appends nothing.
        Module1.AppendRange(ds, ds->_Myptr + 3, ds->_Myptr + 1, default(std.forward_iterator_tag));
        Assert.Equal("keep", EkaText.Of(ds));
        char* more = Native.Wide("er");
        Module1.AppendRange(ds, more, more + 2, default(std.forward_iterator_tag));
        Assert.Equal("keeper", EkaText.Of(ds));
    }

    [Fact]
    public void ResizeFillsWithZerosAndShrinksInPlace()
    {
        eka.types.wide_string_t* wide = Native.NewWide("ab");
        // Growing from 2 to 9 pads with 7 zero characters and moves the text to a block.
        Module1.SetEkaStringSize(wide, 9);
        Assert.Equal("ab\0\0\0\0\0\0\0", EkaText.Of(wide));
        char* block = wide->_Myptr;
        // Shrinking keeps the block. Reading up to the first zero gives 'a', so a terminator now
        // stands where 'b' was.
        Module1.SetEkaStringSize(wide, 1);
        Assert.Equal(1u, wide->_M_size);
        Assert.Equal("a", new string(wide->_Myptr));
        Assert.True(block == wide->_Myptr);
        Module1.ResizeEkaString(wide, 12);
        Assert.Equal("a" + new string('\0', 11), EkaText.Of(wide));
        Module1.ResizeEkaString(wide, 1);
        Assert.Equal("a", EkaText.Of(wide));

        eka.types.narrow_string_t* narrow = EkaText.NewNarrow("ab");
        // 17 bytes is past the 15 narrow inline places, so the narrow string moves to a block the
        // same way.
        Module1.SetNarrowStringSize(narrow, 17);
        Assert.Equal("ab" + new string('\0', 15), EkaText.Of(narrow));
        sbyte* bytes = narrow->_begin;
        Module1.SetNarrowStringSize(narrow, 1);
        Assert.Equal(1u, narrow->_size);
        Assert.Equal("a", new string(narrow->_begin));
        Assert.True(bytes == narrow->_begin);
        Module1.ResizeNarrowString(narrow, 20);
        Assert.Equal("a" + new string('\0', 19), EkaText.Of(narrow));
        Module1.ResizeNarrowString(narrow, 1);
        Assert.Equal("a", EkaText.Of(narrow));
    }

    [Theory]
    [InlineData("abc", "x")]
    [InlineData("x", "abc")]
    [InlineData("ab", "cd")]
    [InlineData("ab", Long1)]
    [InlineData(Long1, "ab")]
    [InlineData(Long1, Long2)]
    public void SwapKeepsEachTextWithItsAllocator(string a, string b)
    {
        var left = new RecordingAllocator();
        var right = new RecordingAllocator();
        eka.types.wide_string_t* wa = Native.NewWide(a, left);
        eka.types.wide_string_t* wb = Native.NewWide(b, right);
        // Both allocators end empty after the frees. So a heap block must follow its text to the
        // other object and still go back to the allocator that gave it.
        Module1.SwapEkaStrings(wa, wb);
        Assert.Equal(b, EkaText.Of(wa));
        Assert.Equal(a, EkaText.Of(wb));
        // A short text is inline in its new object, in its own buffer, whichever side it came
        // from.
        Assert.Equal(b.Length <= 7, EkaText.Inline(wa));
        Assert.Equal(a.Length <= 7, EkaText.Inline(wb));

        eka.types.narrow_string_t* na = EkaText.NewNarrow(a, left);
        eka.types.narrow_string_t* nb = EkaText.NewNarrow(b, right);
        Module1.SwapNarrowStrings(na, nb);
        Assert.Equal(b, EkaText.Of(na));
        Assert.Equal(a, EkaText.Of(nb));
        Assert.Equal(b.Length <= 15, EkaText.Inline(na));
        Assert.Equal(a.Length <= 15, EkaText.Inline(nb));

        // Each block goes back to the allocator it came from, which throws on a stranger's block.
        Module1.FreeWideStringBlock(wa);
        Module1.FreeWideStringBlock(wb);
        Module1.FreeNarrowStringBlock(na);
        Module1.FreeNarrowStringBlock(nb);
        Assert.Empty(left.Live);
        Assert.Empty(right.Live);
    }

    [Theory]
    [InlineData("abc", "abc", 0)]
    [InlineData("abc", "abd", -1)]
    [InlineData("abd", "abc", 1)]
    [InlineData("ab", "abc", -1)]
    [InlineData("abc", "ab", 1)]
    [InlineData("b", "abc", 1)]
    [InlineData("\uE000", "z", 1)]
    public void ComparesByFirstDifferenceThenLength(string text, string literal, int expected)
    {
        eka.types.wide_string_t* ds = Native.NewWide(text);
        Assert.Equal(expected, Module1.CompareString(ds, Literal(literal)));
        // StringEquals must agree with CompareString giving 0.
        Assert.Equal(expected == 0, Module1.StringEquals(ds, Literal(literal)));
    }

    [Fact]
    public void CopyMailPrefixesConstructsFiveOwnCopies()
    {
        var alloc = new RecordingAllocator();
        // Three texts fit inline; the two of 17 and 15 characters need blocks.
        string[] texts = { "", "Re:", "Fwd: long subject", "AW:", "Antwort: weiter" };
        byte* source = Native.Alloc(160);
        byte* target = Native.Alloc(160);
        // With 0xCD everywhere there is no valid string in the target, so each of the five must be
        // built fresh rather than assigned into.
        for (int i = 0; i < 160; i++)
            target[i] = 0xCD;
        for (int i = 0; i < 5; i++)
        {
            // Five 32-byte strings at stride 32 fill the 160 bytes.
            var s = (eka.types.wide_string_t*)(source + 32 * i);
            Module1.WideStringInit((eka.types.wide_string_storage*)s);
            *(eka.IAllocator**)((byte*)s + 12) = alloc.Allocator;
            Module1.CopyToEkaString(texts[i], s);
        }

        Module1.CopyMailPrefixes((antimalware.MailPrefixes*)target, (antimalware.MailPrefixes*)source);
        for (int i = 0; i < 5; i++)
        {
            var t = (eka.types.wide_string_t*)(target + 32 * i);
            Assert.Equal(texts[i], EkaText.Of(t));
            Assert.Equal(texts[i].Length <= 7, EkaText.Inline(t));
            Module1.FreeWideStringBlock(t);
            Module1.FreeWideStringBlock((eka.types.wide_string_t*)(source + 32 * i));
        }

        // Two source blocks and two copies all went back to alloc. The target's slots held only
        // 0xCD, so each copy took its allocator from its source.
        Assert.Equal(4, alloc.Freed.Count);
        Assert.Empty(alloc.Live);
    }

    [Fact]
    public void DestroyFreesTheHeapBlockOnceAndNeverTheInlineBuffer()
    {
        var alloc = new RecordingAllocator();
        eka.types.wide_string_t* inlineWide = Native.NewWide("1234567", alloc);
        eka.types.wide_string_t* heapWide = Native.NewWide("12345678", alloc);
        eka.types.narrow_string_t* inlineNarrow = EkaText.NewNarrow("123456789012345", alloc);
        eka.types.narrow_string_t* heapNarrow = EkaText.NewNarrow("1234567890123456", alloc);
        // The addresses are kept before freeing because Freed is compared in order: the wide block
        // first, then the narrow one.
        var blocks = new[] { (IntPtr)heapWide->_Myptr, (IntPtr)heapNarrow->_begin };
        // Strings with inline text free nothing.
        Module1.FreeWideStringBlock(inlineWide);
        Module1.FreeNarrowStringBlock(inlineNarrow);
        Assert.Empty(alloc.Freed);
        Module1.FreeWideStringBlock(heapWide);
        Module1.FreeNarrowStringBlock(heapNarrow);
        Assert.Equal(blocks, alloc.Freed);
        Assert.Empty(alloc.Live);
    }

    /// <summary>
    /// A std::wstring as MSVC lays it out: inline below 8 characters, else on the heap.
    /// </summary>
    private static std.basic_string_wchar* WString(string text)
    {
        var w = (std.basic_string_wchar*)Native.Alloc(24);
        char* data = (char*)w;
        // _Myres 7 marks the inline form, whose characters start at the object itself. From 8
        // characters on, the text goes into a block of length + 1 characters and _Myres holds the
        // length.
        w->_Myres = 7;
        if (text.Length >= 8)
        {
            data = (char*)Native.Alloc(2 * text.Length + 2);
            w->_Bx._Ptr = data;
            w->_Myres = (uint)text.Length;
        }

        for (int i = 0; i < text.Length; i++)
            data[i] = text[i];
        w->_Mysize = (uint)text.Length;
        return w;
    }

    private static string Read(std.basic_string_wchar* w)
    {
        // GetWideStringPointer picks the inline buffer or _Bx._Ptr from the object, so Read works
        // for both forms.
        char* data = Module1.GetWideStringPointer((std.string_val_wchar*)w);
        Assert.Equal('\0', data[w->_Mysize]);
        return new string(data, 0, (int)w->_Mysize);
    }

    [Fact]
    public void StdStringsLeaveTheSmallBufferPastTheirLimit()
    {
        var s = (std.basic_string_char*)Native.Alloc(24);
        Module1.StringTidyInit(s);
        Module1.StringAssignCString(s, Native.Ascii("123456789012345"));
        // A 24-byte std::string holds 15 characters inline, so c_str is the object itself. The
        // 16th character moves the text to a block.
        Assert.True(Module1.StringCStr(s) == (sbyte*)s);
        Module1.StringAppendCString(s, Native.Ascii("6"));
        sbyte* block = Module1.StringCStr(s);
        Assert.False(block == (sbyte*)s);
        Assert.Equal("1234567890123456", new string(block));
        Module1.StringAssignCString(s, Native.Ascii("ab"));
        // Assigning and appending shorter text keeps the same block.
        Module1.StringAppendCString(s, Native.Ascii("c"));
        Assert.True(block == Module1.StringCStr(s));
        Assert.Equal("abc", new string(block));
        // Past 4095 bytes the blocks come aligned, and go back as such.
        string big = new string('x', 5000);
        // Two appends of 5000 take the text to 10003 characters, well past 4095 bytes.
        Module1.StringAppendCString(s, Native.Ascii(big));
        Module1.StringAppendCString(s, Native.Ascii(big));
        Assert.Equal("abc" + big + big, new string(Module1.StringCStr(s)));

        var w = (std.basic_string_wchar*)Native.Alloc(24);
        Module1.InitializeEmptyWideString(w);
        // The wide form keeps 7 characters inline and moves to a block at 8.
        Module1.CopyStringFrom(w, WString("1234567"));
        Assert.Equal("1234567", Read(w));
        Assert.True(Module1.GetWideStringPointer((std.string_val_wchar*)w) == (char*)w);
        Module1.CopyStringFrom(w, WString("12345678"));
        char* heap = Module1.GetWideStringPointer((std.string_val_wchar*)w);
        Assert.False(heap == (char*)w);
        Assert.Equal("12345678", Read(w));
        // Copying shorter text keeps the block.
        Module1.CopyStringFrom(w, WString("ab"));
        Assert.Equal("ab", Read(w));
        Assert.True(heap == Module1.GetWideStringPointer((std.string_val_wchar*)w));
        // 3000 and 4000 wide characters are 6000 and 8000 bytes, both past 4095. The result must
        // still read back as exactly 4000 'z's.
        Module1.CopyStringFrom(w, WString(new string('y', 3000)));
        Module1.CopyStringFrom(w, WString(new string('z', 4000)));
        Assert.Equal(new string('z', 4000), Read(w));
    }
}
