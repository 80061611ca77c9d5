/*
 * Builds the native objects the interop tests pass to Module1: zeroed memory, eka strings set up
 * by the library's own routines, and allocator and tracer objects whose vtables point at static C#
 * functions. Memory from Alloc, Ascii and Wide is never freed, so these pointers stay valid for
 * the whole run. RecordingAllocator and RecordingTracer store a GCHandle to themselves in the word
 * after the vtable pointer, and their static callbacks read it to find the managed instance.
 * RecordingBuilder stands in for the managed result builder and records each call as text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Enterprise.AmPDK.Interfaces;

/// <summary>
/// Native memory and engine objects for the tests, made the way the library and the engine make
/// them.
/// </summary>
internal static unsafe class Native
{
    /// <summary>
    /// Zeroed native memory that lives until the test process ends.
    /// </summary>
    internal static byte* Alloc(int bytes)
    {
        // AllocHGlobal does not clear memory, so the loop zeroes it; callers rely on fields they
        // never set reading as zero or null.
        byte* block = (byte*)Marshal.AllocHGlobal(bytes);
        for (int i = 0; i < bytes; i++)
            block[i] = 0;
        return block;
    }

    /// <summary>
    /// An empty eka wide string with the given allocator (null: the process heap).
    /// </summary>
    internal static eka.types.wide_string_t* NewWide(RecordingAllocator allocator = null)
    {
        // 32 bytes of zeroed storage that WideStringInit prepares in place.
        var str = (eka.types.wide_string_t*)Alloc(32);
        Module1.WideStringInit((eka.types.wide_string_storage*)str);
        *(eka.IAllocator**)((byte*)str + 12) = allocator == null ? null : allocator.Allocator;
        return str;
    }

    internal static eka.types.wide_string_t* NewWide(string text, RecordingAllocator allocator = null)
    {
        eka.types.wide_string_t* str = NewWide(allocator);
        // Starts from the empty overload, then fills the string through CopyToEkaString.
        Module1.CopyToEkaString(text, str);
        return str;
    }

    /// <summary>
    /// An empty eka narrow string with the given allocator (null: the process heap).
    /// </summary>
    internal static eka.types.narrow_string_t* NewNarrow(RecordingAllocator allocator = null)
    {
        var str = (eka.types.narrow_string_t*)Alloc(32);
        Module1.InitializeInlineNarrowString(str);
        *(eka.IAllocator**)((byte*)str + 12) = allocator == null ? null : allocator.Allocator;
        return str;
    }

    internal static string Narrow(eka.types.narrow_string_t* str)
    {
        // Copies exactly _size bytes from _begin, so no terminator is needed.
        return new string(str->_begin, 0, (int)str->_size);
    }

    internal static sbyte* Ascii(string text)
    {
        // Each call allocates a new unmanaged copy ending in a terminator; it is never freed.
        return (sbyte*)Marshal.StringToHGlobalAnsi(text);
    }

    internal static char* Wide(string text)
    {
        return (char*)Marshal.StringToHGlobalUni(text);
    }
}

/// <summary>
/// An engine allocator that records its blocks: what it handed out and what came back.
/// </summary>
internal sealed unsafe class RecordingAllocator
{
    /// <summary>
    /// One function table is shared by all instances; each instance is told apart by the handle
    /// stored beside its vtable pointer.
    /// </summary>
    private static readonly eka.AllocatorTable* table = MakeTable();

    internal readonly eka.IAllocator* Allocator;
    /// <summary>
    /// Live holds blocks handed out and not yet freed, Freed holds returned blocks in order, and
    /// Sizes holds the byte count of every request in order.
    /// </summary>
    internal readonly List<IntPtr> Live = new List<IntPtr>();
    internal readonly List<IntPtr> Freed = new List<IntPtr>();
    internal readonly List<uint> Sizes = new List<uint>();

    internal RecordingAllocator()
    {
        // The vtable pointer goes in the first word and a GCHandle to this recorder in the second,
        // which Of reads back; the handle keeps the recorder reachable while native code holds the
        // pointer.
        Allocator = (eka.IAllocator*)Native.Alloc(8);
        Allocator->vtbl = table;
        ((IntPtr*)Allocator)[1] = GCHandle.ToIntPtr(GCHandle.Alloc(this));
    }

    private static eka.AllocatorTable* MakeTable()
    {
        var t = (eka.AllocatorTable*)Native.Alloc(sizeof(eka.AllocatorTable));
        t->Alloc = (void*)(delegate*<eka.IAllocator*, uint, void*>)&AllocBlock;
        t->Free = (void*)(delegate*<eka.IAllocator*, void*, void>)&FreeBlock;
        return t;
    }

    private static RecordingAllocator Of(eka.IAllocator* a)
    {
        return (RecordingAllocator)GCHandle.FromIntPtr(((IntPtr*)a)[1]).Target;
    }

    private static void* AllocBlock(eka.IAllocator* a, uint bytes)
    {
        // One extra byte is allocated, but Sizes records the requested count without it.
        IntPtr block = Marshal.AllocHGlobal((int)bytes + 1);
        Of(a).Live.Add(block);
        Of(a).Sizes.Add(bytes);
        return (void*)block;
    }

    private static void FreeBlock(eka.IAllocator* a, void* block)
    {
        RecordingAllocator self = Of(a);
        // Only a block this allocator handed out and has not freed yet is accepted; a stray or
        // double free throws, which fails the caller.
        if (!self.Live.Remove((IntPtr)block))
            throw new InvalidOperationException("freed a block this allocator does not hold");
        self.Freed.Add((IntPtr)block);
        Marshal.FreeHGlobal((IntPtr)block);
    }
}

/// <summary>
/// An engine tracer that keeps the messages it is given.
/// </summary>
internal sealed unsafe class RecordingTracer
{
    /// <summary>
    /// Shared tracer table; instances are found through the handle in their second word.
    /// </summary>
    private static readonly eka.TracerTable* table = MakeTable();

    internal readonly eka.ITracer* Tracer;
    internal readonly List<KeyValuePair<int, string>> Messages = new List<KeyValuePair<int, string>>();

    internal RecordingTracer()
    {
        Tracer = (eka.ITracer*)Native.Alloc(8);
        Tracer->vtbl = table;
        ((IntPtr*)Tracer)[1] = GCHandle.ToIntPtr(GCHandle.Alloc(this));
    }

    private static eka.TracerTable* MakeTable()
    {
        var t = (eka.TracerTable*)Native.Alloc(sizeof(eka.TracerTable));
        t->Trace = (void*)(delegate*<eka.ITracer*, eka.ITracer.TraceLevel, sbyte*, void>)&Trace;
        return t;
    }

    /// <summary>
    /// Measures the zero-terminated text, decodes it as UTF-8, and stores it with the level as an
    /// int.
    /// </summary>
    private static void Trace(eka.ITracer* tracer, eka.ITracer.TraceLevel level, sbyte* text)
    {
        var self = (RecordingTracer)GCHandle.FromIntPtr(((IntPtr*)tracer)[1]).Target;
        int length = 0;
        while (text[length] != 0)
            length++;
        var bytes = new byte[length];
        Marshal.Copy((IntPtr)text, bytes, 0, length);
        self.Messages.Add(new KeyValuePair<int, string>((int)level, System.Text.Encoding.UTF8.GetString(bytes)));
    }
}

/// <summary>
/// A result builder that records each call as "Member path [data]" and answers the content checks
/// with Answer.
/// </summary>
internal sealed class RecordingBuilder : IAntivirusEngineResultBuilder
{
    internal readonly List<string> Calls = new List<string>();
    /// <summary>
    /// Returned by all four Check methods; it starts as the value 2, and callers overwrite it.
    /// </summary>
    internal ContentFilteringDetectAction Answer = (ContentFilteringDetectAction)2;

    public void OnDeleted(string objectPath) { Calls.Add("OnDeleted " + objectPath); }
    public void OnTimeout(string objectPath) { Calls.Add("OnTimeout " + objectPath); }
    public void OnDisinfected(string objectPath) { Calls.Add("OnDisinfected " + objectPath); }
    public void OnObjectText(string objectPath, string text) { Calls.Add("OnObjectText " + objectPath + " " + text); }
    public void OnObjectRenamed(string objectPath, string newName) { Calls.Add("OnObjectRenamed " + objectPath + " " + newName); }
    /// <summary>
    /// IntPtr arguments are recorded as decimal text, which callers match with the pointer's own
    /// ToString.
    /// </summary>
    public void OnObjectData(string objectPath, IntPtr data) { Calls.Add("OnObjectData " + objectPath + " " + data); }
    public void OnDetected(string objectPath, IntPtr verdictInfo) { Calls.Add("OnDetected " + objectPath + " " + verdictInfo); }
    public void OnSuspicious(string objectPath, IntPtr verdictInfo) { Calls.Add("OnSuspicious " + objectPath + " " + verdictInfo); }
    public void OnProcessingError(string objectPath, IntPtr errorInfo) { Calls.Add("OnProcessingError " + objectPath + " " + errorInfo); }

    public ContentFilteringDetectAction CheckNamedContent(string objectPath, string name, Stream content)
    {
        // Reads the stream to its end with StreamReader's default encoding, so the content can be
        // compared as text.
        Calls.Add("CheckNamedContent " + objectPath + " " + name + " " + new StreamReader(content).ReadToEnd());
        return Answer;
    }

    public ContentFilteringDetectAction CheckFormat(string objectPath, uint format)
    {
        Calls.Add("CheckFormat " + objectPath + " " + format);
        return Answer;
    }

    public ContentFilteringDetectAction CheckContent(string objectPath, Stream content)
    {
        Calls.Add("CheckContent " + objectPath + " " + new StreamReader(content).ReadToEnd());
        return Answer;
    }

    public ContentFilteringDetectAction CheckEmbeddedContent(string objectPath, Stream content)
    {
        Calls.Add("CheckEmbeddedContent " + objectPath + " " + new StreamReader(content).ReadToEnd());
        return Answer;
    }
}
