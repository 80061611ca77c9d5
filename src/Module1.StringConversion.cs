/*
 * Helpers for passing strings, ranges, vectors and managed objects between managed code and native
 * structures. Most members read or write fields at fixed byte offsets that assume 4-byte pointers,
 * or are identity and no-op helpers. For text, DecodeUtf16 turns one or two UTF-16 units into a
 * code point, GetUtf8Length or GetUtf8LengthOrReplacement sizes its UTF-8 form, and EncodeUtf8 or
 * EncodeUtf8OrReplacement writes it; the replacement variants emit a one-byte '?' for values above
 * 0x10FFFF. Managed objects are held in 32-bit GCHandle slots inside native structs, used in the
 * order Initialize, then Set or Get, then Free. Require, RequirePointer and RequireString turn
 * failed checks into ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Dereferences the iterator slot to get the raw character pointer; the move, forward and
    /// unfancy helpers below return their argument unchanged.
    /// </summary>
    internal static unsafe char* UnwrapCharIterator(char** _It)
    {
      return *_It;
    }

    internal static unsafe std.basic_string_wchar* MoveWideString(std.basic_string_wchar* _Val)
    {
      return _Val;
    }

    /// <summary>
    /// The body is empty, so swapping two wide-string allocators leaves both untouched.
    /// </summary>
    internal static unsafe void SwapAllocators(std.allocator_wchar* _Left, std.allocator_wchar* _Right)
    {
    }

    /// <summary>
    /// Reads the data pointer of a std-style wide string: offset 20 is the capacity, and a capacity
    /// of 8 or more means the characters live on the heap behind a pointer at offset 0, while a
    /// smaller capacity means they sit inline starting at offset 0.
    /// </summary>
    internal static unsafe char* GetWideStringPointer(std.string_val_wchar* self)
    {
      char* lhs = (char*) self;
      // Capacity 7, as set by InitializeEmptyWideString, keeps the inline buffer; capacity 8 or
      // more switches to the heap pointer. IsLargeString makes the same test.
      bool flag = 8U <= *(uint*) ((byte*) self + 20);
      if (flag)
        lhs = *(char**) self;
      return lhs;
    }

    internal static unsafe char* wmemmove(char* _S1, char* _S2, uint _N)
    {
      // The shift turns a character count into a byte count for memmove, so 5 characters move 10
      // bytes; memmove tolerates overlapping source and destination.
      return (char*) Module1.memmove((void*) _S1, (void*) _S2, _N << 1);
    }

    internal static unsafe char* MoveChars(char* _First1, char* _First2, uint _Count)
    {
      return (char*) Module1.memmove((void*) _First1, (void*) _First2, _Count << 1);
    }

    /// <summary>
    /// 0x7FFFFFFF characters doubled is 0xFFFFFFFE bytes, the largest count that still fits in 32
    /// bits, matching the guard in GetCharByteCount and AllocateChars.
    /// </summary>
    internal static unsafe uint GetAllocatorMaxSize(std.allocator_wchar* allocator)
    {
      return 2147483647U;
    }

    internal static unsafe std.allocator_wchar* GetStringAllocator(std.string_alloc_pair_wchar* self)
    {
      return (std.allocator_wchar*) self;
    }

    internal static unsafe std.allocator_wchar* GetWideStringAllocator(std.basic_string_wchar* self)
    {
      return (std.allocator_wchar*) self;
    }

    internal static unsafe uint GetWideStringMaxSize(std.basic_string_wchar* self)
    {
      return 2147483646U;
    }

    /// <summary>
    /// Converts a character count to bytes. Counts above 0x7FFFFFFF go to ThrowBadArrayNewLength
    /// before the shift, since doubling them would overflow 32 bits.
    /// </summary>
    internal static uint GetCharByteCount(uint _Count)
    {
      if (_Count > 2147483647U)
        Module1.ThrowBadArrayNewLength();
      // For example, 10 characters become 20 bytes; the guard above keeps the shift from losing
      // the top bit.
      return _Count << 1;
    }

    /// <summary>
    /// Requests above 0x7FFFFFFF characters go to ThrowBadArrayNewLength first. Requests of 4096
    /// bytes or more go through AllocateAligned, smaller ones through new, and zero characters
    /// yield null with no allocation.
    /// </summary>
    internal static unsafe char* AllocateChars(std.allocator_wchar* allocator, uint _Count)
    {
      if (_Count > 2147483647U)
        Module1.ThrowBadArrayNewLength();
      // The byte size decides the allocation path below: 2048 characters give 4096 bytes and use
      // AllocateAligned, while 100 characters give 200 bytes and use new.
      uint num = _Count * 2U;
      void* argument;
      if (4096U <= num)
        argument = Module1.AllocateAligned(num);
      else
        argument = num == 0U ? null : Module1.@new(num);
      return (char*) argument;
    }

    internal static unsafe char* UnfancyCharPointer(char* _Ptr)
    {
      return _Ptr;
    }

    internal static unsafe char** MoveCharPointer(char** _Val)
    {
      return _Val;
    }

    internal static unsafe char** ForwardCharPointer(char** _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Copies the pointer value, not the characters it points to; DestroyCharPointer below does
    /// nothing, so no cleanup is paired with this.
    /// </summary>
    internal static unsafe void ConstructCharPointer(char** _Obj, char** _Right)
    {
      *_Obj = *_Right;
    }

    /// <summary>
    /// Counts wide characters up to the first zero character, not counting the zero itself; an
    /// empty string returns 0 without entering the loop, and "ab" followed by a terminator returns
    /// 2.
    /// </summary>
    internal static unsafe uint GetWideLength(char* _First)
    {
      char* pointer = _First;
      if ((int) *(short*) _First != 0)
      {
        do
        {
          // Advances by 2 bytes, one UTF-16 unit.
          pointer = (char*) ((byte*) pointer + 2);
        }
        while ((int) *(short*) pointer != 0);
      }
      // The difference of two char pointers is measured in characters, not bytes.
      return (uint) (pointer - _First);
    }

    internal static unsafe std.allocator_wchar* ForwardAllocator(std.allocator_wchar* _Arg)
    {
      return _Arg;
    }

    internal static unsafe std.allocator_wchar* SelectAllocatorForCopy(std.allocator_wchar* _Arg)
    {
      return _Arg;
    }

    internal static unsafe std.string_val_wchar* MoveStringValue(std.string_val_wchar* _Val)
    {
      return _Val;
    }

    internal static unsafe std.string_val_wchar* ForwardStringValue(std.string_val_wchar* _Val)
    {
      return _Val;
    }

    /// <summary>
    /// Marshalled as a one-byte bool for native callers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLargeString(std.string_val_wchar* self)
    {
      return 8U <= *(uint*) ((byte*) self + 20);
    }

    internal static unsafe std.allocator_wchar* GetStringAllocatorConst(std.string_alloc_pair_wchar* self)
    {
      return (std.allocator_wchar*) self;
    }

    internal static unsafe std.allocator_wchar* GetWideStringAllocatorConst(std.basic_string_wchar* self)
    {
      return (std.allocator_wchar*) self;
    }

    internal static unsafe void DestroyCharPointer(char** _Obj)
    {
    }

    internal static unsafe std.allocator_wchar* AddressOfAllocator(std.allocator_wchar* self)
    {
      return self;
    }

    internal static unsafe std.string_val_wchar._Bxty* AddressOfBuffer(std.string_val_wchar._Bxty* self)
    {
      return self;
    }

    /// <summary>
    /// The destroy helpers here have empty bodies, so destroying these parts frees nothing; storage
    /// held by the string is not released through them.
    /// </summary>
    internal static unsafe void DestroyBuffer(std.string_val_wchar._Bxty* self)
    {
    }

    internal static unsafe void DestroyStringValue(std.string_val_wchar* self)
    {
    }

    internal static unsafe void DestroyStringAlloc(std.string_alloc_pair_wchar* self)
    {
    }

    internal static unsafe void AssignChar(char* _Left, char* _Right)
    {
      *(short*) _Left = *(short*) _Right;
    }

    /// <summary>
    /// Makes an empty string in inline mode: size 0 at offset 16, capacity 7 at offset 20 so
    /// GetWideStringPointer reads inline storage, and a zero terminator in the first character.
    /// </summary>
    internal static unsafe void InitializeEmptyWideString(std.basic_string_wchar* self)
    {
      *(int*) ((byte*) self + 16) = 0;
      *(int*) ((byte*) self + 20) = 7;
      *(short*) self = (short) 0;
    }

    internal static unsafe antimalware.IDetectEvents* AsDetectEvents(antimalware.IDetectEvents* self)
    {
      return self;
    }

    internal static unsafe eka.IEvents* AsEvents(eka.IEvents* self)
    {
      return self;
    }

    /// <summary>
    /// Both slots, at offsets 8 and 12, must already hold a GCHandle from
    /// InitializeKsnStatisticsSenderRoot and InitializeTracerRoot, because the Set methods only
    /// retarget an existing handle.
    /// </summary>
    internal static unsafe void InitializeDetectEventsDispatcher(Enterprise.AmPDK.Interop.DetectEventsDispatcher* self, Enterprise.AmPDK.Interop.IKsnStatisticsSender @ksnStatisticsSender, Enterprise.Eka.Interfaces.IEkaTracer tracer)
    {
      Module1.SetKsnStatisticsSenderRoot((msclr.gcroot_ksn_statistics_sender*) ((byte*) self + 8), ksnStatisticsSender);
      Module1.SetTracerRoot((msclr.gcroot_tracer*) ((byte*) self + 12), tracer);
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe msclr.gcroot_tracer* SetTracerRoot(msclr.gcroot_tracer* self, Enterprise.Eka.Interfaces.IEkaTracer t)
    {
      // The slot holds the handle as a 32-bit integer; casting it back to a GCHandle and assigning
      // Target changes which managed object the native struct keeps reachable, without allocating
      // a new handle.
      IntPtr handle = new IntPtr(*(int*) self);
      GCHandle instance = (GCHandle) handle;
      instance.Target = (object) t;
      return self;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe msclr.gcroot_tracer* InitializeTracerRoot(msclr.gcroot_tracer* self)
    {
      // Allocates a handle with no target yet, so later Set calls only retarget it; the handle
      // value is stored truncated to 32 bits in the slot.
      IntPtr num = (IntPtr) GCHandle.Alloc((object) null);
      *(int*) self = num.ToInt32();
      return self;
    }

    [SecuritySafeCritical]
    internal static unsafe Enterprise.AmPDK.Interop.IKsnStatisticsSender GetKsnStatisticsSender(msclr.gcroot_ksn_statistics_sender* self)
    {
      // Returns whatever object the handle currently targets, or null if Set was never called
      // after initialization.
      GCHandle target = (GCHandle) new IntPtr(*(int*) self);
      return (Enterprise.AmPDK.Interop.IKsnStatisticsSender) target.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe msclr.gcroot_ksn_statistics_sender* SetKsnStatisticsSenderRoot(msclr.gcroot_ksn_statistics_sender* self, Enterprise.AmPDK.Interop.IKsnStatisticsSender t)
    {
      IntPtr handle = new IntPtr(*(int*) self);
      GCHandle instance = (GCHandle) handle;
      instance.Target = (object) t;
      return self;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe msclr.gcroot_ksn_statistics_sender* InitializeKsnStatisticsSenderRoot(msclr.gcroot_ksn_statistics_sender* self)
    {
      IntPtr num = (IntPtr) GCHandle.Alloc((object) null);
      *(int*) self = num.ToInt32();
      return self;
    }

    internal static unsafe eka.service_locator_strategy* InitializeLocatorStrategy(eka.service_locator_strategy* self, eka.IServiceLocator* @sl)
    {
      // The strategy's first field is treated as an object pointer slot and the locator is
      // attached into it.
      Module1.ObjPtrAttach((eka.objptr_IServiceLocator*) self, default(eka.attach_ref_t), sl);
      return self;
    }

    /// <summary>
    /// A null string is copied as empty. The temporary unmanaged copy is freed after
    /// AssignWideChars returns, so AssignWideChars must copy the characters rather than keep the
    /// pointer.
    /// </summary>
    internal static unsafe void CopyToEkaString(string @string, eka.types.wide_string_t* outputString)
    {
      string s = @string == null ? string.Empty : @string;
      char* source = (char*) (void*) Marshal.StringToHGlobalUni(s);
      // The length comes from the managed string rather than a terminator scan, so embedded zero
      // characters are copied as well.
      uint length = (uint) s.Length;
      Module1.AssignWideChars(outputString, source, length);
      // Freed only after AssignWideChars returns; an exception thrown by AssignWideChars would
      // skip this line, since there is no finally block.
      Marshal.FreeHGlobal((IntPtr) (void*) source);
    }

    internal static unsafe eka.types.wide_string_t* ConstructEkaString(eka.types.wide_string_t* self, char* s, uint n)
    {
      // Copies n characters from s through AssignWideChars and returns self so the call can be
      // chained like a constructor.
      Module1.AssignWideChars(self, s, n);
      return self;
    }

    /// <summary>
    /// The caller owns the returned block and must release it with Marshal.FreeHGlobal; a null
    /// string yields a null pointer.
    /// </summary>
    internal static unsafe char* AllocateUnicodeString(string @string)
    {
      return (char*) (void*) Marshal.StringToHGlobalUni(@string);
    }

    internal static unsafe char* ToCharPointer(IntPtr intPtr)
    {
      return (char*) (void*) intPtr;
    }

    /// <summary>
    /// Growing appends new_size - size elements through InsertWideStringZeros, while shrinking
    /// lowers the size field at offset 4 and ends the text there, keeping the buffer and its
    /// capacity.
    /// </summary>
    internal static unsafe void SetEkaStringSize(eka.types.wide_string_t* self, uint @new_size)
    {
      // Offset 4 holds the current length in characters.
      uint num = *(uint*) ((byte*) self + 4);
      // Equal sizes take the else branch, which rewrites the same length and the terminator at
      // that index; for a length of 5 and new_size 3, the length becomes 3 and data[3] is set to
      // zero.
      if (@new_size > num)
        Module1.InsertWideStringZeros(self, 0, @new_size - num, 0U, num);
      else
      {
        *(int*) ((byte*) self + 4) = (int) @new_size;
        (*(char**) self)[@new_size] = '\0';
      }
    }

    internal static unsafe eka.DirectServiceStrategy* InitializeDirectServiceStrategy(eka.DirectServiceStrategy* self, eka.IServiceLocator* pLocator)
    {
      Module1.ObjPtrAttach((eka.objptr_IServiceLocator*) self, default(eka.attach_ref_t), pLocator);
      return self;
    }

    /// <summary>
    /// Stores the trace header pointer, not a copy of its text, so the header must stay valid for
    /// as long as the processor is used; layout is tracer at 0, header at 4, level at 8.
    /// </summary>
    internal static unsafe eka.detail.TraceExceptionProcessor* InitializeTraceExceptionProcessor(eka.detail.TraceExceptionProcessor* self, eka.ITracer* tracer, eka.ITracer.TraceLevel traceLevel, sbyte* traceHeader)
    {
      *(eka.ITracer**) self = tracer;
      *(sbyte**) ((byte*) self + 4) = traceHeader;
      *(int*) ((byte*) self + 8) = (int) traceLevel;
      return self;
    }

    /// <summary>
    /// A wide_char_range is two pointers: begin at offset 0 and end at offset 4; the begin and end
    /// accessors below read those fields.
    /// </summary>
    internal static unsafe char* GetRangeBegin(eka.types.wide_char_range* self)
    {
      return *(char**) self;
    }

    internal static unsafe char* BeginOfConstRange(eka.types.wide_char_range* range)
    {
      return *(char**) range;
    }

    internal static unsafe char* BeginOfRange(eka.types.wide_char_range* range)
    {
      return *(char**) range;
    }

    internal static unsafe char* GetRangeEnd(eka.types.wide_char_range* self)
    {
      return *(char**) ((byte*) self + 4);
    }

    internal static unsafe char* EndOfConstRange(eka.types.wide_char_range* range)
    {
      return *(char**) ((byte*) range + 4);
    }

    internal static unsafe char* EndOfRange(eka.types.wide_char_range* range)
    {
      return *(char**) ((byte*) range + 4);
    }

    internal static unsafe uint GetNarrowStringCapacity(eka.types.narrow_string_t* self)
    {
      return *(uint*) ((byte*) self + 8);
    }

    /// <summary>
    /// 0xFFFFFFFE keeps capacity + 1, as requested by AllocateNarrowStringBuffer, within 32 bits.
    /// </summary>
    internal static unsafe uint GetNarrowStringMaxSize(eka.types.narrow_string_t* self)
    {
      return 4294967294U;
    }

    /// <summary>
    /// The null check keeps a null string from turning into the bogus address 12; otherwise the
    /// allocator sits at offset 12.
    /// </summary>
    internal static unsafe eka.abi_v1_allocator* GetNarrowStringAllocator(eka.types.narrow_string_t* self)
    {
      byte* num;
      if (self != null)
        num = (byte*) self + 12;
      else
        num = null;
      return (eka.abi_v1_allocator*) num;
    }

    internal static unsafe sbyte* AllocateNarrowStringBuffer(eka.types.narrow_string_t* self, uint capacity)
    {
      byte* num;
      if (self != null)
        num = (byte*) self + 12;
      else
        num = null;
      // Requests one more character than capacity, so a capacity of 15 allocates 16 bytes.
      return Module1.AbiAllocateNarrowChars((eka.abi_v1_allocator*) num, capacity + 1U);
    }

    internal static unsafe void ResizeNarrowString(eka.types.narrow_string_t* self, uint n)
    {
      // Resizes by filling any new characters with zero bytes.
      Module1.ResizeNarrowStringFill(self, n, (sbyte) 0);
    }

    internal static unsafe sbyte* GetNarrowStringData(eka.types.narrow_string_t* self)
    {
      return *(sbyte**) self;
    }

    internal static unsafe char* GetEkaStringData(eka.types.wide_string_t* self)
    {
      return *(char**) self;
    }

    internal static unsafe char* BeginOfConstEkaString(eka.types.wide_string_t* str)
    {
      return *(char**) str;
    }

    internal static unsafe char* BeginOfEkaString(eka.types.wide_string_t* str)
    {
      return *(char**) str;
    }

    internal static unsafe char* ConstBeginOfEkaString(eka.types.wide_string_t* str)
    {
      return *(char**) str;
    }

    internal static unsafe char* UnwrapWideIterator(eka.iterator_unwrap_tag tag, char** it)
    {
      return *it;
    }

    internal static unsafe char* GetEkaStringEnd(eka.types.wide_string_t* self)
    {
      // The end is the data pointer plus the length at offset 4, counted in characters; a length
      // of 3 puts the end three characters past the start.
      return *(char**) self + *(uint*) ((byte*) self + 4);
    }

    internal static unsafe char* EndOfConstEkaString(eka.types.wide_string_t* str)
    {
      return *(char**) str + *(uint*) ((byte*) str + 4);
    }

    internal static unsafe char* EndOfEkaString(eka.types.wide_string_t* str)
    {
      return *(char**) str + *(uint*) ((byte*) str + 4);
    }

    internal static unsafe char* ConstEndOfEkaString(eka.types.wide_string_t* str)
    {
      return *(char**) str + *(uint*) ((byte*) str + 4);
    }

    internal static unsafe eka.types.wide_char_range* ConstructRangeFromEkaString(eka.types.wide_char_range* self, eka.types.wide_string_t* str)
    {
      // Builds a range over the whole string: begin is the data pointer, end is begin plus the
      // length at offset 4.
      char* num = *(char**) str;
      *(char**) self = num;
      *(char**) ((byte*) self + 4) = num + *(uint*) ((byte*) str + 4);
      return self;
    }

    internal static unsafe eka.types.wide_char_range* ConstructConstRangeFromEkaString(eka.types.wide_char_range* self, eka.types.wide_string_t* str)
    {
      char* num = *(char**) str;
      *(char**) self = num;
      *(char**) ((byte*) self + 4) = num + *(uint*) ((byte*) str + 4);
      return self;
    }

    internal static unsafe eka.types.wide_char_range* ConstructMutableRangeFromEkaString(eka.types.wide_char_range* self, eka.types.wide_string_t* str)
    {
      char* num = *(char**) str;
      *(char**) self = num;
      *(char**) ((byte*) self + 4) = num + *(uint*) ((byte*) str + 4);
      return self;
    }

    /// <summary>
    /// Reads the stored file-name pointer at offset 12; GetExceptionLine reads the line number at
    /// offset 16.
    /// </summary>
    internal static unsafe sbyte* GetExceptionFileName(eka.Exception* self)
    {
      return *(sbyte**) ((byte*) self + 12);
    }

    internal static unsafe int GetExceptionLine(eka.Exception* self)
    {
      return *(int*) ((byte*) self + 16);
    }

    internal static unsafe void ResizeEkaString(eka.types.wide_string_t* self, uint n)
    {
      Module1.SetLengthFill(self, n, '\0');
    }

    internal static unsafe char* GetEkaStringBuffer(eka.types.wide_string_t* self)
    {
      return *(char**) self;
    }

    internal static unsafe sbyte* PassNarrowPointer(sbyte* self)
    {
      return self;
    }

    internal static unsafe sbyte* GetNarrowPointerBegin(sbyte** p)
    {
      return *p;
    }

    internal static unsafe sbyte* BeginOfConstNarrowPointer(sbyte** p)
    {
      return *p;
    }

    internal static unsafe sbyte* BeginOfNarrowPointer(sbyte** p)
    {
      return *p;
    }

    internal static unsafe sbyte* EndOfNarrowString(sbyte* str)
    {
      // A null string yields a null end without calling CStringLength, so a null start gives an
      // empty range.
      return str + (str != null ? Module1.CStringLength(str) : 0U);
    }

    internal static unsafe sbyte* GetNarrowPointerEnd(sbyte** p)
    {
      sbyte* @in = *p;
      return @in + (@in != null ? Module1.CStringLength(@in) : 0U);
    }

    internal static unsafe sbyte* EndOfConstNarrowPointer(sbyte** p)
    {
      sbyte* @in = *p;
      return @in + (@in != null ? Module1.CStringLength(@in) : 0U);
    }

    internal static unsafe sbyte* EndOfNarrowPointer(sbyte** p)
    {
      sbyte* @in = *p;
      return @in + (@in != null ? Module1.CStringLength(@in) : 0U);
    }

    internal static unsafe eka.types.RangePointers* ConstructNarrowRange(eka.types.RangePointers* self, sbyte** p)
    {
      // Begin is the stored pointer and end is begin plus CStringLength, so the range stops before
      // the terminator; a null pointer produces a range with both ends null.
      sbyte* nullable = *p;
      *(sbyte**) self = nullable;
      *(sbyte**) ((byte*) self + 4) = nullable + (nullable != null ? Module1.CStringLength(nullable) : 0U);
      return self;
    }

    internal static unsafe eka.types.RangePointers* ConstructConstNarrowRange(eka.types.RangePointers* self, sbyte** p)
    {
      sbyte* nullable = *p;
      *(sbyte**) self = nullable;
      *(sbyte**) ((byte*) self + 4) = nullable + (nullable != null ? Module1.CStringLength(nullable) : 0U);
      return self;
    }

    internal static unsafe eka.types.RangePointers* ConstructMutableNarrowRange(eka.types.RangePointers* self, sbyte** p)
    {
      sbyte* nullable = *p;
      *(sbyte**) self = nullable;
      *(sbyte**) ((byte*) self + 4) = nullable + (nullable != null ? Module1.CStringLength(nullable) : 0U);
      return self;
    }

    internal static unsafe int ConvertNarrowToEkaString(sbyte** @in, eka.types.wide_string_t* @out, uint outOffset)
    {
      return Module1.DecodeUtf8IntoEkaString(@in, @out, outOffset);
    }

    internal static unsafe uint GetNarrowStringSize(eka.types.narrow_string_t* self)
    {
      return *(uint*) ((byte*) self + 4);
    }

    internal static unsafe sbyte* GetNarrowStringChars(eka.types.narrow_string_t* self)
    {
      return *(sbyte**) self;
    }

    internal static unsafe eka.detail.TraceStream2* WriteNarrowString(eka.detail.TraceStream2* os, eka.types.narrow_string_t* str)
    {
      // Passes the explicit size at offset 4 together with the data pointer, so the write uses the
      // stored length rather than a terminator.
      Module1.TraceWritePadded(os, 0, 0U, *(sbyte**) str, *(uint*) ((byte*) str + 4));
      return os;
    }

    internal static unsafe eka.Exception* GetNestedException(eka.Exception* self)
    {
      // The nested exception pointer is read from offset 56 and may be whatever the native object
      // stored there.
      return *(eka.Exception**) ((byte*) self + 56);
    }

    internal static unsafe int TraceWithDefaultLevel(eka.ITracer* tracer, sbyte* traceHeader)
    {
      // Forwards with a fixed trace level of 300.
      return Module1.TraceCaughtFailure(tracer, (eka.ITracer.TraceLevel) 300, traceHeader);
    }

    /// <summary>
    /// Reads one code point starting at s and returns how many UTF-16 units it used; e bounds the
    /// look-ahead so a high surrogate in the last unit is not paired with memory past the end.
    /// </summary>
    internal static unsafe uint DecodeUtf16(char* s, char* e, uint* wc)
    {
      ushort num = (ushort) *(short*) s;
      // 0xD800 to 0xDBFF is the high-surrogate range; only such a unit may start a pair.
      if ((int) num >= 55296 && (int) num <= 56319)
      {
        ushort lastSurrogate;
        char* c = (char*) ((byte*) s + 2);
        if (c < e)
        {
          lastSurrogate = (ushort) *(short*) c;
          // The second unit must be a low surrogate, 0xDC00 to 0xDFFF, otherwise the first unit is
          // returned alone.
          if ((int) lastSurrogate >= 56320 && (int) lastSurrogate <= 57343)
          {
            *(int*) wc = ((int) num - 55287) * 1024 + (int) lastSurrogate;
            return 2U;
          }
        }
      }
      *(int*) wc = (int) num;
      return 1U;
    }

    /// <summary>
    /// Byte count of the UTF-8 form of a code point: 1 up to 0x7F, 2 up to 0x7FF, 3 up to 0xFFFF, 4
    /// up to 0x10FFFF, and 0 beyond, matching what EncodeUtf8 writes.
    /// </summary>
    internal static uint GetUtf8Length(uint wc)
    {
      if (wc <= 127U)
        return 1;
      if (wc <= 2047U)
        return 2;
      if (wc <= 65535U)
        return 3;
      return wc <= 1114111U ? 4U : 0U;
    }

    internal static uint GetUtf8LengthOrReplacement(uint src)
    {
      if (src <= 127U)
        return 1;
      if (src <= 2047U)
        return 2;
      if (src <= 65535U)
        return 3;
      // Values above 0x10FFFF count as 1 byte here because EncodeUtf8OrReplacement writes a single
      // '?' for them.
      return src <= 1114111U ? 4U : 1U;
    }

    /// <summary>
    /// Writes up to 4 bytes to s and returns how many were written, or 0 without writing for values
    /// above 0x10FFFF; the caller must provide room for 4 bytes. Example: U+00E9 (233) becomes 0xC3
    /// 0xA9.
    /// </summary>
    internal static unsafe uint EncodeUtf8(uint wc, sbyte* s)
    {
      if (wc <= 127U)
      {
        *s = (sbyte) (int) wc;
        return 1;
      }
      if (wc <= 2047U)
      {
        *s = (sbyte) ((int) wc >> 6 & 31 | -64);
        s[1] = (sbyte) ((int) wc & 63 | -128);
        return 2;
      }
      if (wc <= 65535U)
      {
        *s = (sbyte) ((int) wc >> 12 & 15 | -32);
        s[1] = (sbyte) ((int) wc >> 6 & 63 | -128);
        s[2] = (sbyte) ((int) wc & 63 | -128);
        return 3;
      }
      if (wc > 1114111U)
        return 0;
      *s = (sbyte) ((int) wc >> 18 & 7 | -16);
      s[1] = (sbyte) ((int) wc >> 12 & 63 | -128);
      s[2] = (sbyte) ((int) wc >> 6 & 63 | -128);
      s[3] = (sbyte) ((int) wc & 63 | -128);
      return 4;
    }

    internal static unsafe uint EncodeUtf8OrReplacement(uint src, sbyte* dst)
    {
      uint num = Module1.EncodeUtf8(src, dst);
      // A zero count means the value was out of range, so 63, the ASCII '?', is written in its
      // place as one byte.
      if (num == 0U)
        num = Module1.EncodeUtf8(63U, dst);
      return num;
    }

    internal static unsafe void WriteWideString(eka.detail.TraceStream2* os, char* str, uint n)
    {
      Module1.TraceWritePaddedWide(os, 0, 0U, str, n);
    }

    internal static unsafe eka.IServiceLocator* GetServiceLocator(eka.objptr_IServiceLocator* self)
    {
      return *(eka.IServiceLocator**) self;
    }

    internal static unsafe void DestroyException(eka.ui* self)
    {
      Module1.DestroyExceptionBase((eka.Exception*) self);
    }

    internal static unsafe void DestroyRuntimeError(eka.RuntimeError* self)
    {
      Module1.DestroyExceptionBase((eka.Exception*) self);
    }

    internal static unsafe eka.types.rw* InitializeAllocatorHolder(eka.types.rw* self, eka.abi_v1_allocator* allocator)
    {
      // The allocator holder is at offset 12 and is copy-constructed from the given allocator.
      eka.abi_v1_allocator* a1 = (eka.abi_v1_allocator*) ((byte*) self + 12);
      Module1.CopyConstructAllocator((eka.objptr_IAllocator*) a1, (eka.objptr_IAllocator*) allocator);
      return self;
    }

    /// <summary>
    /// Makes an empty buffer view over caller storage: begin at offset 0, size 0 at offset 4,
    /// capacity n at offset 8.
    /// </summary>
    internal static unsafe void InitializeNarrowBuffer(eka.types.narrow_buffer_view* self, sbyte* first, uint n)
    {
      *(sbyte**) self = first;
      *(int*) ((byte*) self + 4) = 0;
      *(int*) ((byte*) self + 8) = (int) n;
    }

    internal static unsafe sbyte* GetInlineStorage(eka.types.narrow_string_t* self)
    {
      return (sbyte*) ((byte*) self + 16);
    }

    /// <summary>
    /// Points the data pointer at the inline storage at offset 16 with size 0 and capacity 15; the
    /// 16th byte leaves room for a terminator, as in AllocateNarrowStringBuffer.
    /// </summary>
    internal static unsafe void InitializeInlineNarrowString(eka.types.narrow_string_t* self)
    {
      *(byte**) self = (byte*) self + 16;
      *(int*) ((byte*) self + 4) = 0;
      *(int*) ((byte*) self + 8) = 15;
    }

    internal static void DoNothing()
    {
    }

    internal static unsafe void DestroyNarrowString(eka.types.narrow_string_t* self)
    {
    }

    /// <summary>
    /// The string's first three fields (data, size, capacity) use the same offsets as
    /// narrow_buffer_view, so the cast reads them in place.
    /// </summary>
    internal static unsafe eka.types.narrow_buffer_view* AsNarrowBuffer(eka.types.narrow_string_t* self)
    {
      return (eka.types.narrow_buffer_view*) self;
    }

    internal static unsafe void AssignNarrowChar(sbyte* c, sbyte d)
    {
      *c = d;
    }

    internal static unsafe antimalware.facade.server.IExcludeCallback* AsExcludeCallback(antimalware.facade.server.IExcludeCallback* self)
    {
      return self;
    }

    internal static unsafe void InitializeExcludeCallback(Enterprise.AmPDK.Interop.ExcludeCallback* self, Enterprise.Eka.Interfaces.IEkaTracer tracer, Enterprise.AmPDK.Interfaces.IAntivirusExclusionChecker antivirusExclusionChecker, ICollection<string> excludeMasks)
    {
      // The three slots at offsets 28, 20 and 16 must already hold handles from their Initialize
      // methods, since the Set methods only retarget them.
      Module1.SetTracerRoot((msclr.gcroot_tracer*) ((byte*) self + 28), tracer);
      Module1.SetExcludeMasksRoot((msclr.gcroot_string_collection*) ((byte*) self + 20), excludeMasks);
      Module1.SetExclusionCheckerRoot((msclr.gcroot_exclusion_checker*) ((byte*) self + 16), antivirusExclusionChecker);
      *(sbyte*) ((byte*) self + 32) = (sbyte) 1;
    }

    /// <summary>
    /// Returns 0 for every input; none of the arguments are read.
    /// </summary>
    internal static unsafe int CheckObjectExcluded(Enterprise.AmPDK.Interop.ExcludeCallback* self, antimalware.ObjectInfo* info, eka.IObject* context)
    {
      return 0;
    }

    [SecuritySafeCritical]
    internal static unsafe ICollection<string> GetExcludeMasks(msclr.gcroot_string_collection* self)
    {
      GCHandle target = (GCHandle) new IntPtr(*(int*) self);
      return (ICollection<string>) target.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe msclr.gcroot_string_collection* SetExcludeMasksRoot(msclr.gcroot_string_collection* self, ICollection<string> t)
    {
      IntPtr handle = new IntPtr(*(int*) self);
      GCHandle instance = (GCHandle) handle;
      instance.Target = (object) t;
      return self;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeExcludeMasksRoot(msclr.gcroot_string_collection* self)
    {
      // Frees the handle and zeroes the slot; after this Get or Set on the slot needs a fresh
      // InitializeExcludeMasksRoot, because a zero slot holds no handle.
      GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) self);
      gcHandle.Free();
      *(int*) self = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe msclr.gcroot_string_collection* InitializeExcludeMasksRoot(msclr.gcroot_string_collection* self)
    {
      IntPtr num = (IntPtr) GCHandle.Alloc((object) null);
      *(int*) self = num.ToInt32();
      return self;
    }

    [SecuritySafeCritical]
    internal static unsafe Enterprise.AmPDK.Interfaces.IAntivirusExclusionChecker GetExclusionChecker(msclr.gcroot_exclusion_checker* self)
    {
      GCHandle target = (GCHandle) new IntPtr(*(int*) self);
      return (Enterprise.AmPDK.Interfaces.IAntivirusExclusionChecker) target.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe msclr.gcroot_exclusion_checker* SetExclusionCheckerRoot(msclr.gcroot_exclusion_checker* self, Enterprise.AmPDK.Interfaces.IAntivirusExclusionChecker t)
    {
      IntPtr handle = new IntPtr(*(int*) self);
      GCHandle instance = (GCHandle) handle;
      instance.Target = (object) t;
      return self;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeExclusionCheckerRoot(msclr.gcroot_exclusion_checker* self)
    {
      GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) self);
      // Same release order as FreeExcludeMasksRoot: free the handle, then clear the slot.
      gcHandle.Free();
      *(int*) self = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe msclr.gcroot_exclusion_checker* InitializeExclusionCheckerRoot(msclr.gcroot_exclusion_checker* self)
    {
      IntPtr num = (IntPtr) GCHandle.Alloc((object) null);
      *(int*) self = num.ToInt32();
      return self;
    }

    /// <summary>
    /// The message is read as a null-terminated byte string and becomes the text of the
    /// ArgumentException.
    /// </summary>
    internal static unsafe void RequirePointer(char* condition, sbyte* message)
    {
      if (condition == null)
        throw new ArgumentException(new string(message));
    }

    internal static unsafe char* PassWidePointer(char* ptr)
    {
      return ptr;
    }

    internal static unsafe void Require([MarshalAs(UnmanagedType.U1)] bool condition, sbyte* message)
    {
      if (!condition)
        throw new ArgumentException(new string(message));
    }

    internal static unsafe string ToClrString(eka.types.wide_string_t* str)
    {
      // Passes only the data pointer at offset 0; the stored length at offset 4 is not given to
      // InteropConvert.
      return Module1.InteropConvert(*(char**) str);
    }

    internal static unsafe void RequireString(char* condition, sbyte* message)
    {
      if (condition == null)
        throw new ArgumentException(new string(message));
    }

    internal static unsafe format_recognizer.RecognitionParams* InitializeRecognitionParams(format_recognizer.RecognitionParams* self)
    {
      // The parameter list starts empty; DestroyRecognitionParams releases its storage through
      // DeallocateParams.
      Module1.InitEmptyUIntVector((eka.types.vector_uint32*) self);
      return self;
    }

    internal static unsafe void DestroyRecognitionParams(format_recognizer.RecognitionParams* self)
    {
      Module1.DeallocateParams((eka.types.vector_uint32_storage*) self);
    }

    internal static unsafe format_recognizer.IIoRecognizer* GetIoRecognizer(eka.objptr_IIoRecognizer* self)
    {
      return *(format_recognizer.IIoRecognizer**) self;
    }

    internal static unsafe format_recognizer.IIoRecognizer** GetIoRecognizerAddress(eka.objptr_IIoRecognizer* self)
    {
      return (format_recognizer.IIoRecognizer**) self;
    }

    /// <summary>
    /// A zero pointer marks the holder as empty.
    /// </summary>
    internal static unsafe eka.objptr_IIoRecognizer* InitializeIoRecognizerPointer(eka.objptr_IIoRecognizer* self)
    {
      *(int*) self = 0;
      return self;
    }

    internal static unsafe format_recognizer.IFormatRecognizer* GetFormatRecognizer(eka.objptr_IFormatRecognizer* self)
    {
      return *(format_recognizer.IFormatRecognizer**) self;
    }

    internal static unsafe format_recognizer.IFormatRecognizer** GetFormatRecognizerAddress(eka.objptr_IFormatRecognizer* self)
    {
      return (format_recognizer.IFormatRecognizer**) self;
    }

    internal static unsafe eka.objptr_IFormatRecognizer* InitializeFormatRecognizerPointer(eka.objptr_IFormatRecognizer* self)
    {
      *(int*) self = 0;
      return self;
    }

    internal static unsafe eka.io_recognizer_flag* InitializeIoRecognizerTag(eka.io_recognizer_flag* self)
    {
      *(sbyte*) self = (sbyte) 0;
      return self;
    }

    internal static unsafe eka.format_recognizer_flag* InitializeFormatRecognizerTag(eka.format_recognizer_flag* self)
    {
      *(sbyte*) self = (sbyte) 0;
      return self;
    }

    /// <summary>
    /// Offset 0 is the first element and offset 8 the end of capacity, so the difference divided by
    /// the 48-byte hint size gives the element count passed to AbiFreeHints. Storage that was never
    /// allocated (a zero pointer) is skipped.
    /// </summary>
    internal static unsafe void DeallocateHints(eka.types.vector_RecognitionHint_storage* self)
    {
      uint num1 = *(uint*) self;
      if (num1 > 0U)
      {
        // Example: first element at 0x1000 and capacity end at 0x1060 give 96 bytes, which is 2
        // hints of 48 bytes.
        uint num2 = (uint) ((*(int*) ((byte*) self + 8) - (int) num1) / 48);
        Module1.AbiFreeHints((eka.abi_v1_allocator*) ((byte*) self + 12), (void*) num1, num2);
      }
    }

    internal static unsafe void ClearHints(eka.types.vector_RecognitionHint* self)
    {
      // Destroys the hints between begin (offset 0) and end (offset 4) before moving end back to
      // begin; the storage and capacity end stay as they were, so the vector can be refilled
      // without allocating.
      Module1.DestroyRecognitionHintRange(*(format_recognizer.RecognitionHint**) self, *(format_recognizer.RecognitionHint**) ((byte*) self + 4));
      *(int*) ((byte*) self + 4) = *(int*) self;
    }

    internal static unsafe void DestroyHintStorage(eka.types.vector_RecognitionHint* self)
    {
    }

    internal static unsafe format_recognizer.IIoRecognizer* DereferenceIoRecognizer(eka.objptr_IIoRecognizer* self)
    {
      return *(format_recognizer.IIoRecognizer**) self;
    }

    internal static unsafe format_recognizer.IFormatRecognizer* DereferenceFormatRecognizer(eka.objptr_IFormatRecognizer* self)
    {
      return *(format_recognizer.IFormatRecognizer**) self;
    }

    internal static unsafe void SwapParamsBuffers(eka.types.vector_uint32* self, eka.types.vector_uint32* other)
    {
      eka.types.vector_uint32* rq;
      if (other != null)
        rq = (eka.types.vector_uint32*) ((byte*) other + 12);
      else
        rq = (eka.types.vector_uint32*) null;
      byte* num;
      if (self != null)
        num = (byte*) self + 12;
      else
        num = null;
      // Swaps the allocator holders at offset 12 first, then the begin, end and capacity-end
      // pointers at offsets 0, 4 and 8, so each vector keeps its buffer together with the
      // allocator that goes with it.
      Module1.SwapAllocators((eka.objptr_IAllocator*) num, (eka.objptr_IAllocator*) rq);
      uint* numPtr = *(uint**) self;
      *(uint**) self = *(uint**) other;
      *(uint**) other = numPtr;
      uint* savedEnd = *(uint**) ((byte*) self + 4);
      *(uint**) ((byte*) self + 4) = *(uint**) ((byte*) other + 4);
      *(uint**) ((byte*) other + 4) = savedEnd;
      uint* savedCapacity = *(uint**) ((byte*) self + 8);
      *(uint**) ((byte*) self + 8) = *(uint**) ((byte*) other + 8);
      *(uint**) ((byte*) other + 8) = savedCapacity;
    }

    /// <summary>
    /// All three pointers start at zero, which HasHintStorage and DeallocateHints read as no
    /// storage.
    /// </summary>
    internal static unsafe void InitializeEmptyHints(eka.types.vector_RecognitionHint_storage* self)
    {
      *(int*) self = 0;
      *(int*) ((byte*) self + 4) = 0;
      *(int*) ((byte*) self + 8) = 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasHintStorage(eka.types.vector_RecognitionHint_storage* self)
    {
      return *(int*) self != 0;
    }

    internal static unsafe eka.types.vector_RecognitionHint_allocator_base* InitializeHintsAllocatorHolder(eka.types.vector_RecognitionHint_allocator_base* self, eka.abi_v1_allocator* allocator)
    {
      eka.abi_v1_allocator* a1 = (eka.abi_v1_allocator*) ((byte*) self + 12);
      Module1.CopyConstructAllocator((eka.objptr_IAllocator*) a1, (eka.objptr_IAllocator*) allocator);
      return self;
    }

    internal static unsafe uint GetHintCapacity(eka.types.vector_RecognitionHint_pointers* self)
    {
      // Capacity in elements is the byte span from begin to capacity end divided by the 48-byte
      // hint size.
      return (uint) ((*(int*) ((byte*) self + 8) - *(int*) self) / 48);
    }

    internal static unsafe eka.types.vector_RecognitionHint_pointers* AsHintStorage(eka.types.vector_RecognitionHint* self)
    {
      return (eka.types.vector_RecognitionHint_pointers*) self;
    }

    internal static unsafe uint GetParamsCount(eka.types.vector_uint32* self)
    {
      // The shift divides the byte span by 4, the size of a uint; begin 0x100 and end 0x10C give 3
      // elements.
      return (uint) (*(int*) ((byte*) self + 4) - *(int*) self >> 2);
    }

    internal static unsafe eka.abi_v1_allocator* GetParamsAllocator(eka.types.vector_uint32* self)
    {
      byte* num;
      if (self != null)
        num = (byte*) self + 12;
      else
        num = null;
      return (eka.abi_v1_allocator*) num;
    }

    internal static unsafe eka.types.vector_uint32_pointers* AsParamsBase(eka.types.vector_uint32* self)
    {
      return (eka.types.vector_uint32_pointers*) self;
    }

    /// <summary>
    /// Begin and end both start at the storage, so the vector is empty with room for n hints; 4
    /// hints at 0x2000 put the capacity end at 0x20C0.
    /// </summary>
    internal static unsafe void InitializeHintStorage(eka.types.vector_RecognitionHint_pointers* self, format_recognizer.RecognitionHint* _Storage, uint n)
    {
      *(format_recognizer.RecognitionHint**) self = _Storage;
      *(format_recognizer.RecognitionHint**) ((byte*) self + 4) = _Storage;
      *(byte**) ((byte*) self + 8) = (byte*) _Storage + n * 48;
    }

    internal static unsafe uint GetParamsMaxSize(eka.types.vector_uint32_storage* self)
    {
      // 0x3FFFFFFF elements times 4 bytes is 0xFFFFFFFC, the largest byte count that fits in 32
      // bits.
      return 1073741823U;
    }

    /// <summary>
    /// Size and capacity are in elements and scaled by 48 bytes; storage 0x2000 with size 2 and
    /// capacity 4 gives end 0x2060 and capacity end 0x20C0.
    /// </summary>
    internal static unsafe void AssignHintStorage(eka.types.vector_RecognitionHint_pointers* self, format_recognizer.RecognitionHint* _Storage, uint _Size, uint _Capacity)
    {
      *(format_recognizer.RecognitionHint**) self = _Storage;
      *(byte**) ((byte*) self + 4) = (byte*) _Storage + _Size * 48;
      *(byte**) ((byte*) self + 8) = (byte*) _Storage + _Capacity * 48;
    }

    internal static unsafe void DestroyHintRange(format_recognizer.RecognitionHint* _First, format_recognizer.RecognitionHint* _Last)
    {
      Module1.DestroyRecognitionHintRange(_First, _Last);
    }

    internal static unsafe void SwapUIntPointers(uint** _Left, uint** _Right)
    {
      uint* saved = *_Left;
      *_Left = *_Right;
      *_Right = saved;
    }

    /// <summary>
    /// Copies the bytes between begin and end to out with memmove, so overlapping ranges are
    /// tolerated, skips the call for an empty range, and returns the position just past the last
    /// copied element; 3 uints move 12 bytes and the result is out + 3.
    /// </summary>
    internal static unsafe uint* CopyUInts(uint* begin, uint* end, uint* @out)
    {
      uint num = (uint) ((byte*) end - (byte*) begin);
      if (num != 0U)
        Module1.memmove((void*) @out, (void*) begin, num);
      return (uint*) ((byte*) @out + num);
    }

    internal static unsafe void DestroyHints(format_recognizer.RecognitionHint* _First, format_recognizer.RecognitionHint* _Last)
    {
      Module1.DestroyRecognitionHintRange(_First, _Last);
    }

    /// <summary>
    /// Same behaviour as CopyUInts; MoveUInts and UninitializedCopyUInts below also copy the same
    /// way.
    /// </summary>
    internal static unsafe uint* CopyUIntsUnchecked(uint* begin, uint* end, uint* @out)
    {
      uint num = (uint) ((byte*) end - (byte*) begin);
      if (num != 0U)
        Module1.memmove((void*) @out, (void*) begin, num);
      return (uint*) ((byte*) @out + num);
    }

    internal static unsafe uint* MoveUInts(uint* begin, uint* end, uint* @out)
    {
      uint num = (uint) ((byte*) end - (byte*) begin);
      if (num != 0U)
        Module1.memmove((void*) @out, (void*) begin, num);
      return (uint*) ((byte*) @out + num);
    }

    internal static unsafe uint* UninitializedCopyUInts(uint* begin, uint* end, uint* @out)
    {
      uint num = (uint) ((byte*) end - (byte*) begin);
      if (num != 0U)
        Module1.memmove((void*) @out, (void*) begin, num);
      return (uint*) ((byte*) @out + num);
    }

    internal static unsafe uint GetByteDistance(uint* begin, uint* end)
    {
      // The distance is in bytes, not elements.
      return (uint) ((byte*) end - (byte*) begin);
    }

    internal static unsafe eka.types.variant_t.valtype_t GetVariantType(eka.types.variant_t* self)
    {
      // The value type tag is the first 32-bit field of the variant.
      return (eka.types.variant_t.valtype_t) (*(int*) self);
    }
}
