/*
 * These helpers work on native objects laid out as raw memory words. Most of them are
 * object-pointer slots, narrow and wide string records, and small closure records used by a
 * notifications handler. String records keep a data pointer at offset 0, the length at 4, the
 * capacity at 8, an allocator slot at 12 and an inline buffer from 16, and the assign, resize and
 * swap routines depend on that layout. Error helpers turn Windows and HRESULT codes into result
 * codes, and the two conversion functions call each other. The remaining helpers wrap Windows
 * critical sections, a fence over the shared FenceWord, and closures that send object events to a
 * result builder kept in the handler.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Enterprise.AmPDK.Interfaces;
using Enterprise.Eka.Interfaces;
using Enterprise.Common.Interop;

internal unsafe partial class Module1 {
/// <summary>
/// Zeroes the single pointer word of the slot, so readers such as gke return null until a pointer
/// is stored. The slot is read and written as a 32-bit int, so this layout assumes 4-byte pointers.
/// </summary>
internal static eka.objptr_IKsnStatSender*  ObjPtrInit ( eka.objptr_IKsnStatSender* self ) { *((int*)(self)) = 0;
return(self); }
internal static ksn.IKsnStatSender**  ObjPtrAddress ( eka.objptr_IKsnStatSender* self ) { return (ksn.IKsnStatSender**)(self); }
/// <summary>
/// Reads the slot's stored word back as an interface pointer without changing the slot, and gkf
/// does the same.
/// </summary>
internal static ksn.IKsnStatSender*  gke ( eka.objptr_IKsnStatSender* self ) { return (ksn.IKsnStatSender*)(*((int*)(self))); }
internal static ksn.IKsnStatSender*  gkf ( eka.objptr_IKsnStatSender* self ) { return (ksn.IKsnStatSender*)(*((int*)(self))); }
	/// <summary>
	/// Copies a descriptor's first two words directly. The allocator slot at offset 8 goes through
	/// CopyConstructAllocator instead of a raw copy.
	/// </summary>
	[global::System.Runtime.CompilerServices.SpecialName]
	internal static eka.descrptr_KsnDetectInfo*  CopySerObject (
	eka.descrptr_KsnDetectInfo* self, eka.descrptr_KsnDetectInfo* other)
	{ *((int*)(self)) = *((int*)(other));
	*(((int*)(self)) + 1) = *(((int*)(other)) + 1);
	// The allocator is copy-constructed rather than assigned because self is treated as fresh
	// storage whose slot holds nothing yet.
	CopyConstructAllocator((eka.objptr_IAllocator*)((byte*)(self) + 8), (eka.objptr_IAllocator*)((byte*)(other) + 8));
	return(self); }
internal static ksn.IKsnSendInfoUpdater*  gkg ( eka.objptr_IKsnSendInfoUpdater* self ) { return (ksn.IKsnSendInfoUpdater*)(*((int*)(self))); }
internal static ksn.IKsnSendInfoUpdater*  gkh ( eka.objptr_IKsnSendInfoUpdater* self ) { return (ksn.IKsnSendInfoUpdater*)(*((int*)(self))); }
internal static eka.IMetaInfoProvider**  ObjPtrAddress ( eka.objptr_IMetaInfoProvider* self ) { return (eka.IMetaInfoProvider**)(self); }
internal static eka.objptr_IMetaInfoProvider*  ObjPtrInit ( eka.objptr_IMetaInfoProvider* self ) { *((int*)(self)) = 0;
return(self); }
/// <summary>
/// Fills a formatting record for value across six ints and one byte at offset 24. The third int is
/// first set to 10 and then overwritten, so the record ends up with 16 there.
/// </summary>
internal static eka.stream.formatted_uint*  InitWithHexRadix ( eka.stream.formatted_uint* self, uint value ) { *((int*)(self)) = (int)(value);
*(((int*)(self)) + 1) = 0;
*(((int*)(self)) + 2) = 0x0A;
*(((int*)(self)) + 3) = -1;
*(((int*)(self)) + 4) = 0x01;
*(((int*)(self)) + 5) = 0x20;
*(((sbyte*)(self)) + 24) = (sbyte)0;
*(((int*)(self)) + 2) = 0x10;
return(self); }
/// <summary>
/// Returns the number of bytes from begin to end, for example 4 when end is begin + 4; end must not
/// come before begin.
/// </summary>
internal static uint  GetByteDistance ( sbyte* begin, sbyte* end ) { return (uint)(end - begin); }
/// <summary>
/// Copies the bytes in [begin, end) to out and returns the position just past the last byte
/// written, so calls can be chained. For a 4-byte range the result is out + 4. gks, gkt and gku do
/// the same.
/// </summary>
internal static sbyte*  gkr (
	sbyte* begin, sbyte* end, sbyte* @out)
	 { uint n = (uint)(end - begin);
// An empty range skips memmove and returns out unchanged.
if (n != 0) { memmove(@out, begin, n); }
return(((int)n) + @out); }
internal static sbyte*  gks (
	sbyte* begin, sbyte* end, sbyte* @out)
	 { uint n = (uint)(end - begin);
if (n != 0) { memmove(@out, begin, n); }
return(((int)n) + @out); }
internal static sbyte*  gkt (
	sbyte* begin, sbyte* end, sbyte* @out)
	 { uint n = (uint)(end - begin);
if (n != 0) { memmove(@out, begin, n); }
return(((int)n) + @out); }
internal static sbyte*  gku (
	sbyte* begin, sbyte* end, sbyte* @out)
	 { uint n = (uint)(end - begin);
if (n != 0) { memmove(@out, begin, n); }
return(((int)n) + @out); }
/// <summary>
/// Identity pass-through that returns its argument pointer unchanged.
/// </summary>
internal static eka.types.narrow_string_t*  Forward ( eka.types.narrow_string_t* _Arg ) { return (_Arg); }
/// <summary>
/// The self-assignment guard keeps AssignFrom from copying a string onto itself.
/// </summary>
internal static eka.types.narrow_string_t*  AssignNarrowString ( eka.types.narrow_string_t* self, eka.types.narrow_string_t* other )
	{ if ((self) != (other)) { AssignFrom(self, other); }
return(self); }
/// <summary>
/// Same self-check-then-AssignFrom path as AssignNarrowString, returning self for chaining.
/// </summary>
internal static eka.types.narrow_string_t*  gkz ( eka.types.narrow_string_t* self, eka.types.narrow_string_t* other )
	{ if ((self) != (other)) { AssignFrom(self, other); }
return(self); }
internal static eka.objptr_IKsnChecker*  ObjPtrInit ( eka.objptr_IKsnChecker* self ) { *((int*)(self)) = 0;
return(self); }
internal static ksn.IKsnChecker**  ObjPtrAddress ( eka.objptr_IKsnChecker* self ) { return (ksn.IKsnChecker**)(self); }
internal static ksn.IKsnChecker*  glf ( eka.objptr_IKsnChecker* self ) { return (ksn.IKsnChecker*)(*((int*)(self))); }
internal static ksn.IKsnChecker*  glg ( eka.objptr_IKsnChecker* self ) { return (ksn.IKsnChecker*)(*((int*)(self))); }
/// <summary>
/// Reads the allocator slot's stored word as an IAllocator pointer.
/// </summary>
internal static eka.IAllocator*  glk (
	eka.objptr_IAllocator* self)
	 { return (eka.IAllocator*)(*((int*)(self))); }
/// <summary>
/// Growing calls InsertNarrowStringZeros to extend the string by the difference in length.
/// Shrinking or an equal size rewrites the stored size and the terminator at the new end, leaving
/// the buffer in place.
/// </summary>
internal static void SetNarrowStringSize ( eka.types.narrow_string_t* self, uint new_size ) { uint n = (uint)(*(((int*)(self)) + 1));
// Example: resizing from length 5 to 3 takes the else branch, which stores 3 and writes 0 at
// data[3], so the capacity stays as it was.
if ((new_size) > (n)) { InsertNarrowStringZeros(self, 0, (new_size) - (n), 0U, n); }
else { *(((int*)(self)) + 1) = (int)(new_size);
*(*((sbyte**)(self)) + new_size) = 0; } }
/// <summary>
/// Gives the address of the allocator slot at offset 12 of the string, and returns null for a null
/// string instead of offset 12 from null.
/// </summary>
internal static eka.abi_v1_allocator*  glo ( eka.types.narrow_string_t* self ) { return (eka.abi_v1_allocator*)(self != null ? ((byte*)(self) + 12) : null); }
/// <summary>
/// Clears all three words (block, allocator, size) so that a later DeleterRun on this deleter
/// releases nothing.
/// </summary>
internal static eka.types.narrow_block_deleter*  DeleterInit ( eka.types.narrow_block_deleter* self ) { *((eka.ry**)(self)) = null;
*(((eka.ry**)(self)) + 1) = null;
*(((eka.ry**)(self)) + 2) = null;
return(self); }
/// <summary>
/// Releases the block only when both the block word and the allocator word are nonzero, passing the
/// size word as the length. A deleter that was only initialized is therefore a no-op.
/// </summary>
internal static void DeleterRun ( eka.types.narrow_block_deleter* self ) { uint n = (uint)(*((eka.ry**)(self)));
if (n != 0) { uint n_1 = (uint)(*(((eka.ry**)(self)) + 1));
if (n_1 != 0) { ReleaseBlock((eka.abi_v1_allocator*)n_1, (sbyte*)n, (uint)(*(((eka.ry**)(self)) + 2))); } } }
/// <summary>
/// Uses memmove, so the source and destination ranges may overlap; returns the destination.
/// </summary>
internal static sbyte*  NarrowCharMove (
	sbyte* s, sbyte* p, uint n)
	 { memmove(s, p, n);
return(s); }
internal static sbyte*  glt ( sbyte* _Arg ) { return (_Arg); }
/// <summary>
/// Exchanges the two bytes through a temporary.
/// </summary>
internal static void SwapNarrowChars ( sbyte* _Left, sbyte* _Right ) { sbyte tmp;
tmp = *_Left;
*_Left = *_Right;
*_Right = tmp; }
/// <summary>
/// Exchanges two narrow strings. The allocator, capacity and length are swapped outright. A heap
/// data pointer is handed to the other object, while text stored inline at offset 16 is copied byte
/// by byte into the other object's inline buffer. The loops copy only the characters and then write
/// the terminators.
/// </summary>
internal static void SwapNarrowStrings ( eka.types.narrow_string_t* self, eka.types.narrow_string_t* other ) {
sbyte* begin_target = *((sbyte**)(self));
uint n = (uint)(*(((int*)(self)) + 1));
sbyte* buffer_target = (sbyte*)((byte*)(self) + 16);
sbyte* begin_source = *((sbyte**)(other));
uint n_1 = (uint)(*(((int*)(other)) + 1));
sbyte* buffer_source = (sbyte*)((byte*)(other) + 16);
// Allocators move with their buffers, so each heap block is later released through the allocator
// that owns it.
SwapAllocators((eka.objptr_IAllocator*)((byte*)(self) + 12), (eka.objptr_IAllocator*)((byte*)(other) + 12));
uint capacity = (uint)(*(((int*)(self)) + 2));
*(((int*)(self)) + 2) = *(((int*)(other)) + 2);
*(((int*)(other)) + 2) = (int)(capacity);
uint* p_size_target = (uint*)((byte*)(other) + 4);
uint* p_size_source = (uint*)((byte*)(self) + 4);
uint size = *p_size_source;
*p_size_source = *p_size_target;
*p_size_target = size;
// If self's text was inline, other must point at its own inline buffer and receive the bytes by
// copy. Otherwise other takes over the heap pointer and n becomes 0, because no inline bytes need
// to move from self.
if ((begin_target) == (buffer_target)) { *((sbyte**)(other)) = buffer_source; }
else { *((sbyte**)(other)) = begin_target;
begin_target = buffer_target;
n = 0U; }
if ((begin_source) == (buffer_source)) { *((sbyte**)(self)) = buffer_target; }
else { *((sbyte**)(self)) = begin_source;
begin_source = buffer_source;
n_1 = 0U; }
// Swaps inline bytes pairwise while both sides still have some, then moves the rest of the longer
// one. Example: self "abc" (n=3) and other "x" (n_1=1): index 0 swaps, giving self "x" and other
// "a". Then the branch below copies "bc" to other and writes the terminators, leaving self "x" and
// other "abc".
bool finished = false;
while (n > 0U) { if (n_1 == 0U) { *begin_source = *begin_target;
begin_source = begin_source + 1;
*begin_target = 0;
begin_target = begin_target + 1;
n = n - 1;
while (n > 0U) { *begin_source = *begin_target;
begin_target = begin_target + 1;
begin_source = begin_source + 1;
n = n - 1; }
*begin_source = 0;
finished = true;
break; }
sbyte tmp = *begin_target;
*begin_target = *begin_source;
*begin_source = tmp;
begin_target = begin_target + 1;
begin_source = begin_source + 1;
n = n - 1; n_1 = n_1 - 1; }
// Reached when self's old text ran out first or when no inline bytes had to move from self.
if (!finished) {
// Other's old text is longer, so the mirror case applies: the first extra byte moves to self and a
// 0 in its place ends other's new text.
if (n_1 > 0U) { *begin_target = *begin_source;
begin_target = begin_target + 1;
*begin_source = 0;
begin_source = begin_source + 1;
n_1 = n_1 - 1;
while (n_1 > 0U) { *begin_target = *begin_source;
begin_target = begin_target + 1;
begin_source = begin_source + 1;
n_1 = n_1 - 1; }
*begin_target = 0; }
else { *begin_target = 0;
*begin_source = 0; } } }
/// <summary>
/// Each IgnoreException overload has an empty body, so passing an exception to it discards it with
/// no side effect.
/// </summary>
internal static void IgnoreException (
	eka.detail.VoidExceptionProcessor* self,
	eka.ResultCodeException* exception)
	 { }
internal static void IgnoreException (
	eka.detail.VoidExceptionProcessor* self,
	eka.Exception* exception)
	 { }
internal static void IgnoreException (
	eka.detail.VoidExceptionProcessor* self,
	std.bad_alloc* exception)
	 { }
internal static void IgnoreException (
	eka.detail.VoidExceptionProcessor* self,
	std.length_error* exception)
	 { }
internal static void IgnoreException (
	eka.detail.VoidExceptionProcessor* self,
	std.exception* exception)
	 { }
internal static eka.types.wide_string_t*  gmc ( eka.types.wide_string_t* _Arg ) { return (_Arg); }
/// <summary>
/// Wide-string counterpart of AssignNarrowString: copies only when the two pointers differ, and ixt
/// repeats it.
/// </summary>
internal static eka.types.wide_string_t*  AssignEkaString ( eka.types.wide_string_t* self, eka.types.wide_string_t* other )
	{ if ((self) != (other)) { AssignFrom(self, other); }
return(self); }
internal static eka.types.wide_string_t*  ixt ( eka.types.wide_string_t* self, eka.types.wide_string_t* other )
	{ if ((self) != (other)) { AssignFrom(self, other); }
return(self); }
/// <summary>
/// Returns a pointer to the smaller value. On a tie it returns _Left; for example, values 7 and 3
/// return _Right.
/// </summary>
internal static uint*  gmf ( uint* _Left, uint* _Right ) { uint* result;
if ((*_Right) < (*_Left)) { result = _Right; }
else { result = _Left; }
return(result); }
/// <summary>
/// Only seq_cst issues a barrier, through an Interlocked compare-exchange on FenceWord that always
/// compares with 0 and writes 0, so the value never changes. Relaxed and every other order return
/// without any barrier.
/// </summary>
internal static void atomic_thread_fence ( std.memory_order _Order ) { if ((_Order) != (std.memory_order.memory_order_relaxed)) { if ((_Order) == (std.memory_order.memory_order_seq_cst)) { Interlocked.CompareExchange(ref FenceWord, 0, 0); } } }
/// <summary>
/// Makes the reference point at str with len characters; no characters are copied.
/// </summary>
internal static eka.wide_string_ref*  gmh ( eka.wide_string_ref* self, char* str, uint len ) { *((char**)(self)) = str;
*(((uint*)(self)) + 1) = len;
return(self); }
/// <summary>
/// Takes bits 16 to 27 of the value, for example 7 from 0x80070005. GetHResultCode takes the low 16
/// bits, giving 5 for the same value.
/// </summary>
internal static int  GetHResultFacility ( int x ) { return ((((x) >> 16) & 4095)); }
internal static uint  GetHResultCode ( int x ) { return ((uint)((x) & 65535)); }
/// <summary>
/// A value that is not negative, including a positive one, maps to 0. A negative value whose
/// facility bits equal 7 goes back to the Windows table with its low 16 bits. Any other negative
/// value maps to one fixed code.
/// </summary>
internal static int  ConvertHResultToEkaResult ( int hr )
	{ int result = 0;
// Example: 0x80070005 has facility 7, so 5 is looked up and gives -2147483579. The recursion stops
// here, because a 16-bit code never reaches the wide-value branch.
if ((hr) < 0) { if (((((uint)(hr)) & 268369920U) == 458752U)) { result = (ConvertWin32ErrorToEkaResult(((uint)(hr)) & 65535U)); }
else { result = -2147417856; } }
return(result); }
/// <summary>
/// Maps a Windows error code to a COM result code. A code with no table entry and only 16 bits is
/// wrapped as HRESULT_FROM_WIN32, so 5 would become 0x80070005 if it were not listed. Wider values
/// are treated as existing HRESULTs and go through ConvertHResultToEkaResult.
/// </summary>
internal static int  ConvertWin32ErrorToEkaResult ( uint value )
	{ int result;
// Several Windows codes share one result, for example 3, 53 and 267; 32 and 33; 1 and 50; 111, 122
// and 234; 87 and 160; 80 and 183.
switch (value) {
case 0U: result = 0; break;
case 1U: result = -2147483582; break;
case 2U: result = -2147417854; break;
case 3U:
case 53U:
case 267U: result = -2147417853; break;
case 5U: result = -2147483579; break;
case 6U: result = -2147417855; break;
case 8U: result = -2147483583; break;
case 21U: result = -2147483549; break;
case 24U: result = -2147483556; break;
case 31U: result = -2147483573; break;
case 32U:
case 33U: result = -2147417852; break;
case 50U: result = -2147483582; break;
case 80U: result = -2147417851; break;
case 87U: result = -2147483578; break;
case 111U: result = -2147483580; break;
case 112U: result = -2147483550; break;
case 122U: result = -2147483580; break;
case 123U: result = -2147417847; break;
case 126U: result = -2147417838; break;
case 127U: result = -2147417849; break;
case 160U: result = -2147483578; break;
case 183U: result = -2147417851; break;
case 234U: result = -2147483580; break;
case 393U: result = -2147417836; break;
case 637U: result = -2147417837; break;
case 995U: result = -2147483567; break;
case 1168U: result = -2147483572; break;
case 1347U: result = -2147417840; break;
case 1413U: result = -2147483554; break;
case 1450U: result = -2147483540; break;
case 1460U: result = -2147483103; break;
case 1630U: result = -2147483555; break;
case 14001U: result = -2147417848; break;
default:
// Bits above the low 16 mean the value is handled as an HRESULT. A wide value whose sign bit is
// clear, such as 0x00070005, therefore comes back as 0.
if (((value) & 4294901760U) != 0U) { result = ConvertHResultToEkaResult((int)(value)); }
else { result = ((int)(value) | (-2147024896)); }
break; }
return(result); }
/// <summary>
/// Returns the stored data pointer, and BeginOfWideStringRef is the same read.
/// </summary>
internal static char*  GetWideStringRefBegin ( eka.wide_string_ref* self ) { return *((char**)(self)); }
internal static char*  BeginOfWideStringRef ( eka.wide_string_ref* _Cont ) { return *((char**)(_Cont)); }
/// <summary>
/// End is the begin pointer plus the length in chars, so a reference of length 4 ends four chars
/// past begin.
/// </summary>
internal static char*  GetWideStringRefEnd ( eka.wide_string_ref* self ) { return *((char**)(self)) + *(((uint*)(self)) + 1); }
internal static char*  EndOfWideStringRef ( eka.wide_string_ref* _Cont ) { return *((char**)(_Cont)) + *(((uint*)(_Cont)) + 1); }
[return: MarshalAs(UnmanagedType.U1)]
internal static bool  CharEquals ( char c, char d ) { return ((c) == (d)); }
[return: MarshalAs(UnmanagedType.U1)]
internal static bool  CharLess ( char c, char d ) { return ((c) < (d)); }
/// <summary>
/// Returns 0 for equal chars, -1 when left sorts first and 1 otherwise, comparing by UTF-16 code
/// unit.
/// </summary>
internal static int  CompareCharsThreeWay ( eka.wide_string_ref.compare_chars_3way* comparer, char left, char right ) { int result;
if ((left) == (right)) { result = 0; }
else { int isLess = (left) < (right) ? 1 : 0;
int sign = -1;
if (isLess == 0) { sign = -sign; }
result = sign; }
return(result); }
internal static eka.wide_string_ref*  gia ( eka.wide_string_ref* self, char* data, uint size )
	{ *((char**)(self)) = data;
*(((uint*)(self)) + 1) = size;
return(self); }
internal static char*  gmv ( eka.types.wide_string_t* self ) { return *((char**)(self)); }
/// <summary>
/// Builds a view over the string's current data pointer and length. It is valid only while the
/// string keeps that buffer, because swapping or growing may move the text.
/// </summary>
internal static eka.wide_string_ref*  ToWideStringRef ( eka.types.wide_string_t* self, eka.wide_string_ref* result )
	{ *((char**)(result)) = *((char**)(self));
*(((uint*)(result)) + 1) = *(((uint*)(self)) + 1);
return(result); }
internal static char*  gmx ( char* _Arg ) { return (_Arg); }
/// <summary>
/// Exchanges two UTF-16 code units through a temporary.
/// </summary>
internal static void SwapWideChars ( char* _Left, char* _Right ) { char tmp;
tmp = (char)(*((ushort*)(_Left)));
*((ushort*)(_Left)) = *((ushort*)(_Right));
*_Right = tmp; }
/// <summary>
/// Wide-char version of SwapNarrowStrings with the same record layout and the same rules for heap
/// and inline data. Lengths are counted in chars, and terminators are written as '\0'.
/// </summary>
internal static void SwapEkaStrings ( eka.types.wide_string_t* self, eka.types.wide_string_t* other ) {
char* begin_target = *((char**)(self));
uint n = (uint)(*(((int*)(self)) + 1));
char* buffer_target = (char*)((byte*)(self) + 16);
char* begin_source = *((char**)(other));
uint n_1 = (uint)(*(((int*)(other)) + 1));
char* buffer_source = (char*)((byte*)(other) + 16);
SwapAllocators((eka.objptr_IAllocator*)((byte*)(self) + 12), (eka.objptr_IAllocator*)((byte*)(other) + 12));
uint capacity = (uint)(*(((int*)(self)) + 2));
*(((int*)(self)) + 2) = *(((int*)(other)) + 2);
*(((int*)(other)) + 2) = (int)(capacity);
uint* p_size_target = (uint*)((byte*)(other) + 4);
uint* p_size_source = (uint*)((byte*)(self) + 4);
uint size = *p_size_source;
*p_size_source = *p_size_target;
*p_size_target = size;
// Same ownership choice as the narrow swap: a heap pointer moves to the other object, while inline
// text must be copied between the two inline buffers.
if ((begin_target) == (buffer_target)) { *((char**)(other)) = buffer_source; }
else { *((char**)(other)) = begin_target;
begin_target = buffer_target;
n = 0U; }
if ((begin_source) == (buffer_source)) { *((char**)(self)) = buffer_target; }
else { *((char**)(self)) = begin_source;
begin_source = buffer_source;
n_1 = 0U; }
bool finished = false;
while (n > 0U) { if (n_1 == 0U) { *begin_source = *begin_target;
begin_source = begin_source + 1;
*begin_target = '\0';
begin_target = begin_target + 1;
n = n - 1;
while (n > 0U) { *begin_source = *begin_target;
begin_target = begin_target + 1;
begin_source = begin_source + 1;
n = n - 1; }
*begin_source = '\0';
finished = true;
break; }
char tmp = *begin_target;
*begin_target = *begin_source;
*begin_source = tmp;
begin_target = begin_target + 1;
begin_source = begin_source + 1;
n = n - 1; n_1 = n_1 - 1; }
if (!finished) {
if (n_1 > 0U) { *begin_target = *begin_source;
begin_target = begin_target + 1;
*begin_source = '\0';
begin_source = begin_source + 1;
n_1 = n_1 - 1;
while (n_1 > 0U) { *begin_target = *begin_source;
begin_target = begin_target + 1;
begin_source = begin_source + 1;
n_1 = n_1 - 1; }
*begin_target = '\0'; }
else { *begin_target = '\0';
*begin_source = '\0'; } } }
internal static uint*  Forward ( uint* _Arg ) { return (_Arg); }
/// <summary>
/// Exchanges the two 32-bit values through a temporary.
/// </summary>
internal static void SwapUInts ( uint* _Left, uint* _Right ) { uint tmp;
tmp = (uint)(*((int*)(_Left)));
*((int*)(_Left)) = *((int*)(_Right));
*((int*)(_Right)) = (int)(tmp);  }
internal static NonCopyable*  AsNonCopyable ( NonCopyable* self ) { return (self); }
/// <summary>
/// Must run before any lock call on this section, and DestroyCriticalSection must run only after
/// the last one.
/// </summary>
internal static CriticalSection*  ConstructCriticalSection ( CriticalSection* self ) { InitializeCriticalSection((_RTL_CRITICAL_SECTION*)(self));
return(self); }
internal static void DestroyCriticalSection ( CriticalSection* self ) { DeleteCriticalSection((_RTL_CRITICAL_SECTION*)(self)); }
/// <summary>
/// Does not block. TryEnterCriticalSection returning 0 means another thread holds the section, and
/// true means the caller now owns it and must unlock.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static bool  TryLockCriticalSection ( CriticalSection* self )
	{ bool result;
if ((TryEnterCriticalSection((_RTL_CRITICAL_SECTION*)(self))) == (0)) { result = false; }
else { result = true; }
return(result); }
/// <summary>
/// Releases one entry by the owning thread; every successful lock or try-lock needs one matching
/// call.
/// </summary>
internal static void UnlockCriticalSection ( CriticalSection* self ) { LeaveCriticalSection((_RTL_CRITICAL_SECTION*)(self)); }
internal static antimalware.avs.IDetectByMetaActionResponse*  AsDetectByMetaActionResponse ( antimalware.avs.IDetectByMetaActionResponse* self ) { return (self); }
/// <summary>
/// Fails fast on re-entry. The check runs only when the flag byte at offset 44 is clear. If a
/// function is stored at offset 0, it runs before the throw, and the exception is raised on every
/// path through the check.
/// </summary>
internal static void ReportConcurrentExecution ( ConcurrencyGuard* self ) { if ((*((byte*)(self) + 44)) == (0)) { if (IsNotNull((std.function_void*)(self), null)) { InvokeFunction((std.func_class_void*)(self)); }
throw new InvalidOperationException("Concurrent execution of the code is not expected."); } }
/// <summary>
/// Releases the stored function object through TidyFunction.
/// </summary>
internal static void DestroyFunction ( std.function_void* self ) { TidyFunction((std.func_class_void*)(self)); }
internal static antimalware.facade.server.IProcessingNotifications*  AsProcessingNotifications ( antimalware.facade.server.IProcessingNotifications* self ) { return (self); }
internal static antimalware.facade.server.IDetectByMetaInfoNotifications2*  AsDetectByMetaInfoNotifications2 ( antimalware.facade.server.IDetectByMetaInfoNotifications2* self ) { return (self); }
internal static antimalware.facade.server.IDetectByMetaInfoNotifications*  AsDetectByMetaInfoNotifications ( antimalware.facade.server.IDetectByMetaInfoNotifications* self ) { return (self); }
internal static antimalware.avs.IDetectByMetaActionRequest*  AsDetectByMetaActionRequest ( antimalware.avs.IDetectByMetaActionRequest* self ) { return (self); }
/// <summary>
/// Stores four managed references in the handler's gcroot slots: the tracer at 36, the result
/// builder at 24, the formats at 28 and the object id at 32. The closure invokers below read the
/// result builder from offset 24.
/// </summary>
internal static void InitializeNotificationsHandler ( Enterprise.AmPDK.Interop.NotificationsHandler* self, IEkaTracer tracer, IAntivirusEngineResultBuilder engineResultBuilder, ICollection<uint> formatsToDetect, string objectId ) { SetTracerRoot((msclr.gcroot_tracer*)((byte*)(self) + 36), tracer);
SetTarget((msclr.gcroot_result_builder*)((byte*)(self) + 24), engineResultBuilder);
SetTarget((msclr.gcroot_uint_collection*)((byte*)(self) + 28), formatsToDetect);
SetTarget((msclr.gcroot_string*)((byte*)(self) + 32), objectId); }
internal static void DestroyFunction ( std.function_int* self ) { TidyFunction((std.func_class_int*)(self)); }
/// <summary>
/// Each three-word closure stores the handler, the object info and one extra pointer. Only
/// addresses are kept, so all three objects must stay alive until the closure runs.
/// </summary>
internal static Enterprise.AmPDK.Interop.o.__l2.object_text_closure*  InitClosure (
	Enterprise.AmPDK.Interop.o.__l2.object_text_closure* self, Enterprise.AmPDK.Interop.NotificationsHandler* _This,
	antimalware.ObjectInfo* objectInfo, 
	eka.types.wide_string_t* text)
	{ *((Enterprise.AmPDK.Interop.NotificationsHandler**)(self)) = _This;
*(((IntPtr*)(self)) + 1) = (IntPtr)(objectInfo);
*(((IntPtr*)(self)) + 2) = (IntPtr)(text);
return(self); }
internal static Enterprise.AmPDK.Interop.ab.__l2.object_renamed_closure*  InitClosure (
	Enterprise.AmPDK.Interop.ab.__l2.object_renamed_closure* self, Enterprise.AmPDK.Interop.NotificationsHandler* _This,
	antimalware.ObjectInfo* objectInfo, 
	eka.types.wide_string_t* text)
	{ *((Enterprise.AmPDK.Interop.NotificationsHandler**)(self)) = _This;
*(((IntPtr*)(self)) + 1) = (IntPtr)(objectInfo);
*(((IntPtr*)(self)) + 2) = (IntPtr)(text);
return(self); }
internal static Enterprise.AmPDK.Interop.ac.__l2.object_data_closure*  InitClosure (
	Enterprise.AmPDK.Interop.ac.__l2.object_data_closure* self, Enterprise.AmPDK.Interop.NotificationsHandler* _This,
	antimalware.ObjectInfo* objectInfo, 
	eka.ry* data)
	{ *((Enterprise.AmPDK.Interop.NotificationsHandler**)(self)) = _This;
*(((IntPtr*)(self)) + 1) = (IntPtr)(objectInfo);
*(((IntPtr*)(self)) + 2) = (IntPtr)(data);
return(self); }
internal static Enterprise.AmPDK.Interop.u.__l2.detected_closure*  InitClosure (
	Enterprise.AmPDK.Interop.u.__l2.detected_closure* self, Enterprise.AmPDK.Interop.NotificationsHandler* _This,
	antimalware.ObjectInfo* objectInfo, 
	antimalware.facade.server.VerdictInfo* verdictInfo)
	{ *((Enterprise.AmPDK.Interop.NotificationsHandler**)(self)) = _This;
*(((IntPtr*)(self)) + 1) = (IntPtr)(objectInfo);
*(((IntPtr*)(self)) + 2) = (IntPtr)(verdictInfo);
return(self); }
internal static Enterprise.AmPDK.Interop.y.__l2.suspicious_closure*  InitClosure (
	Enterprise.AmPDK.Interop.y.__l2.suspicious_closure* self, Enterprise.AmPDK.Interop.NotificationsHandler* _This,
	antimalware.ObjectInfo* objectInfo, 
	antimalware.facade.server.VerdictInfo* verdictInfo)
	{ *((Enterprise.AmPDK.Interop.NotificationsHandler**)(self)) = _This;
*(((IntPtr*)(self)) + 1) = (IntPtr)(objectInfo);
*(((IntPtr*)(self)) + 2) = (IntPtr)(verdictInfo);
return(self); }
internal static Enterprise.AmPDK.Interop.aa.__l2.processing_error_closure*  InitClosure (
	Enterprise.AmPDK.Interop.aa.__l2.processing_error_closure* self, Enterprise.AmPDK.Interop.NotificationsHandler* _This,
	antimalware.ObjectInfo* objectInfo, 
	antimalware.ProcessingErrorInfo* errorInfo)
	{ *((Enterprise.AmPDK.Interop.NotificationsHandler**)(self)) = _This;
*(((IntPtr*)(self)) + 1) = (IntPtr)(objectInfo);
*(((IntPtr*)(self)) + 2) = (IntPtr)(errorInfo);
return(self); }
/// <summary>
/// Reads the handler from word 0 and the object info from word 1, builds the object path from them,
/// and reports it to the result builder's OnTimeout.
/// </summary>
internal static void InvokeClosure ( Enterprise.AmPDK.Interop.ad.__l2.timeout_closure* self ) { Dereference((msclr.gcroot_result_builder*)((byte*)(*((Enterprise.AmPDK.Interop.NotificationsHandler**)(self))) + 24)).OnTimeout(GetObjectPath(*((Enterprise.AmPDK.Interop.NotificationsHandler**)(self)), *(((antimalware.ObjectInfo**)(self)) + 1))); }
/// <summary>
/// The timeout closure holds only the handler and the object info, which is all its invoker reads.
/// </summary>
internal static Enterprise.AmPDK.Interop.ad.__l2.timeout_closure*  InitClosure (
	Enterprise.AmPDK.Interop.ad.__l2.timeout_closure* self, Enterprise.AmPDK.Interop.NotificationsHandler* _This,
	antimalware.ObjectInfo* objectInfo)
	{ *((Enterprise.AmPDK.Interop.NotificationsHandler**)(self)) = _This;
*(((IntPtr*)(self)) + 1) = (IntPtr)(objectInfo);
return(self); }
/// <summary>
/// Same path as the timeout closure, reporting to OnDisinfected instead.
/// </summary>
internal static void InvokeClosure ( Enterprise.AmPDK.Interop.z.__l2.disinfected_closure* self ) { Dereference((msclr.gcroot_result_builder*)((byte*)(*((Enterprise.AmPDK.Interop.NotificationsHandler**)(self))) + 24)).OnDisinfected(GetObjectPath(*((Enterprise.AmPDK.Interop.NotificationsHandler**)(self)), *(((antimalware.ObjectInfo**)(self)) + 1))); }
}
