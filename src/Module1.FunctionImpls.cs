/*
 * Lets native-style callback objects and notification handlers run from managed code. Each
 * InitClosure fills a closure struct with the NotificationsHandler pointer and the addresses of
 * its arguments. A matching func_impl embeds that closure as _Callee: its DoCall forwards the
 * closure's address to an invoker such as InvokeClosure or InvokeCheckContent, and its DeleteImpl
 * frees the impl only when asked. The func_class helpers read, set and test the _Impl pointer that
 * function objects use to reach those impls, and the gcroot helpers keep managed strings,
 * collections and result builders reachable from native structs through GCHandles that must be
 * allocated before use and freed once. Smaller helpers move raw pointers in and out of holder
 * structs and write wide strings to trace streams.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using Enterprise.AmPDK.Interfaces;
using Enterprise.AmPDK.Interop;
using Enterprise.Common.Interop;

internal partial class Module1
{
    /// <summary>
    /// Stores only the pointers, not copies of what they point at, so the handler and objectInfo
    /// must stay valid until the disinfected closure has run. Returns the same closure pointer so
    /// the call can be used inline where the closure is built.
    /// </summary>
    internal static unsafe Enterprise.AmPDK.Interop.z.__l2.disinfected_closure* InitClosure(Enterprise.AmPDK.Interop.z.__l2.disinfected_closure* closure, NotificationsHandler* _This, antimalware.ObjectInfo* objectInfo) {
        closure->_This = _This;
        closure->objectInfo = objectInfo;
        return closure;
    }

    /// <summary>
    /// Runs a deleted notification. It reads the handler from the closure, turns its objectInfo
    /// into a path with GetObjectPath, and passes that path to OnDeleted on the managed object held
    /// in __m_detectionProvider. That field's handle must already hold a target before this runs.
    /// </summary>
    internal static unsafe void InvokeClosure(Enterprise.AmPDK.Interop.q.__l2.deleted_closure* __closure) {
        NotificationsHandler* _This = __closure->_This;
        Dereference(&_This->__m_detectionProvider).OnDeleted(GetObjectPath(_This, __closure->objectInfo));
    }

    /// <summary>
    /// Same shape as the disinfected setup: the closure keeps the two pointers as given, and DoCall
    /// on a deleted_func_impl later hands it to the InvokeClosure above.
    /// </summary>
    internal static unsafe Enterprise.AmPDK.Interop.q.__l2.deleted_closure* InitClosure(Enterprise.AmPDK.Interop.q.__l2.deleted_closure* closure, NotificationsHandler* _This, antimalware.ObjectInfo* objectInfo) {
        closure->_This = _This;
        closure->objectInfo = objectInfo;
        return closure;
    }

    internal static unsafe int EmitObjectName(NotificationsHandler* __this, antimalware.ObjectInfo* objectInfo, eka.IObject* context, char* mask) {
        return 0;
    }

    internal static unsafe int EmitObjectFormat(NotificationsHandler* __this, antimalware.ObjectInfo* objectInfo, eka.IObject* context, uint formatId) {
        return 0;
    }

    internal static unsafe int EmitObjectFormatFlags(NotificationsHandler* __this, antimalware.ObjectInfo* objectInfo, eka.IObject* context, uint objectFormatFlags) {
        return 0;
    }

    internal static unsafe int EmitError(NotificationsHandler* __this, antimalware.ObjectInfo* objectInfo, eka.IObject* context, eka.object_error_t error) {
        return 0;
    }

    /// <summary>
    /// Keeps the addresses of the caller's path and stream variables rather than their current
    /// values. The closure therefore sees whatever those variables hold when it is invoked, and all
    /// four pointees must outlive it.
    /// </summary>
    internal static unsafe Enterprise.AmPDK.Interop.ag.__l2.check_named_content_closure* InitClosure(Enterprise.AmPDK.Interop.ag.__l2.check_named_content_closure* closure, NotificationsHandler* _This, antimalware.ObjectInfo* objectInfo, char** path, eka.IIO** stream) {
        closure->_This = _This;
        closure->objectInfo = objectInfo;
        closure->path = path;
        closure->stream = stream;
        return closure;
    }

    /// <summary>
    /// Reinterprets the pointer as the func_class_filter_action layout that TidyFunction takes; the
    /// two types must share that layout for the cast to hold.
    /// </summary>
    internal static unsafe void DestroyFunction(std.function_filter_action* function) {
        TidyFunction((std.func_class_filter_action*)function);
    }

    /// <summary>
    /// result is the address of a caller-owned uint, kept as a pointer so the invoker works on the
    /// caller's variable in place; it must remain valid for the closure's lifetime.
    /// </summary>
    internal static unsafe Enterprise.AmPDK.Interop.af.__l2.check_format_closure* InitClosure(Enterprise.AmPDK.Interop.af.__l2.check_format_closure* closure, NotificationsHandler* _This, antimalware.ObjectInfo* objectInfo, uint* result) {
        closure->_This = _This;
        closure->objectInfo = objectInfo;
        closure->result = result;
        return closure;
    }

    /// <summary>
    /// As with the other content checks, stream is stored as a pointer to the caller's IIO pointer,
    /// not as the stream itself.
    /// </summary>
    internal static unsafe Enterprise.AmPDK.Interop.ae.__l2.check_content_closure* InitClosure(Enterprise.AmPDK.Interop.ae.__l2.check_content_closure* closure, NotificationsHandler* _This, antimalware.ObjectInfo* objectInfo, eka.IIO** stream) {
        closure->_This = _This;
        closure->objectInfo = objectInfo;
        closure->stream = stream;
        return closure;
    }

    internal static unsafe Enterprise.AmPDK.Interop.ah.__l2.check_embedded_content_closure* InitClosure(Enterprise.AmPDK.Interop.ah.__l2.check_embedded_content_closure* closure, NotificationsHandler* _This, antimalware.ObjectInfo* objectInfo, eka.IIO** stream) {
        closure->_This = _This;
        closure->objectInfo = objectInfo;
        closure->stream = stream;
        return closure;
    }

    /// <summary>
    /// Calls the wrapped function through its func_class_void layout and then reports Success. The
    /// returned code does not depend on the callback; if InvokeFunction throws, the exception
    /// propagates and no code is returned.
    /// </summary>
    internal static unsafe eka.result_code.RtlSuccessCode InvokeClosure(Enterprise.AmPDK.Interop.k.__l2.run_callback_closure* closure) {
        InvokeFunction((std.func_class_void*)closure->callback);
        return eka.result_code.RtlSuccessCode.Success;
    }

    /// <summary>
    /// Holds the callback by pointer, so the function object it points to must outlive every
    /// InvokeClosure or DoCall that reaches it.
    /// </summary>
    internal static unsafe Enterprise.AmPDK.Interop.k.__l2.run_callback_closure* InitClosure(Enterprise.AmPDK.Interop.k.__l2.run_callback_closure* closure, std.function_void* callback) {
        closure->callback = callback;
        return closure;
    }

    /// <summary>
    /// response is the address of the caller's slot for an IDetectByMetaActionResponse pointer,
    /// kept so the closure works on the caller's own slot rather than a copy.
    /// </summary>
    internal static unsafe Enterprise.AmPDK.Interop.j.__l2.filter_action_response_closure* InitClosure(Enterprise.AmPDK.Interop.j.__l2.filter_action_response_closure* closure, NotificationsHandler* _This, std.function_filter_action* callback, antimalware.avs.IDetectByMetaActionResponse*** response) {
        closure->_This = _This;
        closure->callback = callback;
        closure->response = response;
        return closure;
    }

    /// <summary>
    /// Builds a path relative to the antimalware directory. When the file name begins with that
    /// directory under ordinal (case-sensitive, culture-free) comparison, the prefix is cut off;
    /// otherwise the full name is returned. With directory C:\av\ and file name C:\av\db\x.bin the
    /// result is db\x.bin, while c:\av\db\x.bin differs in case and comes back whole.
    /// </summary>
    internal static unsafe string GetObjectPath(NotificationsHandler* __this, antimalware.ObjectInfo* objectInfo) {
        string text = InteropConvert(objectInfo->fileName);
        string text2 = GetTarget(&__this->__m_antimalwareDirectory);
        if (text.StartsWith(text2, StringComparison.Ordinal)) {
            // The prefix test uses GetTarget and the cut uses Dereference. Both read the same
            // handle's target, so the length removed is exactly the length just matched.
            return text.Substring(Dereference(&__this->__m_antimalwareDirectory).Length);
        }
        return text;
    }

    internal static unsafe eka.result_code.RtlSuccessCode InvokeClosure(Enterprise.AmPDK.Interop.l.__l2.noop_success_closure* closure) {
        return eka.result_code.RtlSuccessCode.Success;
    }

    /// <summary>
    /// Hands only the stored handler to NoopHandlerClosure; this closure carries no other
    /// arguments.
    /// </summary>
    internal static unsafe void InvokeClosure(Enterprise.AmPDK.Interop.m.__l2.handler_only_closure* closure) {
        NoopHandlerClosure(closure->_This);
    }

    internal static unsafe Enterprise.AmPDK.Interop.m.__l2.handler_only_closure* InitClosure(Enterprise.AmPDK.Interop.m.__l2.handler_only_closure* closure, NotificationsHandler* _This) {
        closure->_This = _This;
        return closure;
    }

    /// <summary>
    /// Transfers ownership out of the holder: the caller gets the pointer and the holder is left
    /// null, so later cleanup of the holder no longer touches this object. Release below does the
    /// same.
    /// </summary>
    internal static unsafe eka.alh* Detach(eka.ali* holder) {
        eka.alh* pointer = holder->ptr;
        holder->ptr = null;
        return pointer;
    }

    internal static unsafe eka.alh* Get(eka.ali* holder) {
        return holder->ptr;
    }

    /// <summary>
    /// Exposes the holder's slot so out parameters can write into it directly. It does not clear or
    /// release a pointer already stored there, so a write through it replaces that pointer without
    /// cleanup.
    /// </summary>
    internal static unsafe eka.alh** GetAddress(eka.ali* holder) {
        return &holder->ptr;
    }

    /// <summary>
    /// Puts the holder in its empty state, so Get returns null and Detach hands back null until
    /// something stores a pointer.
    /// </summary>
    internal static unsafe eka.ali* InitHolder(eka.ali* holder) {
        holder->ptr = null;
        return holder;
    }

    internal static unsafe void DestroyFunction(std.func_class_filter_action* function) {
        TidyFunction(function);
    }

    internal static unsafe void DestroyFunction(std.func_class_int* function) {
        TidyFunction(function);
    }

    /// <summary>
    /// A null _Impl is the empty state that IsNotNull and HasTarget test for, so this must run
    /// before a function_void is read.
    /// </summary>
    internal static unsafe std.function_void* InitFunction(std.function_void* function) {
        function->_Impl = null;
        return function;
    }

    internal static unsafe void DestroyFunction(std.func_class_void* function) {
        TidyFunction(function);
    }

    /// <summary>
    /// Rebuilds the GCHandle from the raw value kept in the native struct and returns its target
    /// cast to string. A null target comes back as null, and a target of another type throws
    /// InvalidCastException. The handle must have been created by AllocHandle and not yet freed.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string Dereference(msclr.gcroot_string* root) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(root->_handle));
        return (string)handle.Target;
    }

    /// <summary>
    /// Reads the same handle as Dereference above and returns the same string; GetObjectPath uses
    /// both on one field.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string GetTarget(msclr.gcroot_string* root) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(root->_handle));
        return (string)handle.Target;
    }

    /// <summary>
    /// Replaces the object the existing handle refers to without allocating a new handle. The
    /// native struct keeps the same _handle value, and the old target becomes collectable if
    /// nothing else holds it.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe msclr.gcroot_string* SetTarget(msclr.gcroot_string* root, string value) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(root->_handle));
        handle.Target = value;
        return root;
    }

    /// <summary>
    /// Frees the handle and clears _handle. Call it exactly once per AllocHandle: afterwards
    /// _handle is null, and rebuilding a handle from a zero value throws InvalidOperationException,
    /// so later Get, Set or Free calls on this root throw.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(msclr.gcroot_string* root) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(root->_handle));
        handle.Free();
        root->_handle = null;
    }

    /// <summary>
    /// Allocates a normal (strong) GCHandle with no target and stores its value in the native
    /// struct. The handle keeps whatever SetTarget later stores alive until FreeHandle, and any
    /// earlier _handle value is overwritten, not freed.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe msclr.gcroot_string* AllocHandle(msclr.gcroot_string* root) {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        root->_handle = handle.ToPointer();
        return root;
    }

    /// <summary>
    /// Same pattern for a collection of uint values. The target is cast to ICollection&lt;uint&gt;,
    /// so a target of another type throws InvalidCastException and an unset target returns null.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe ICollection<uint> GetTarget(msclr.gcroot_uint_collection* root) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(root->_handle));
        return (ICollection<uint>)handle.Target;
    }

    /// <summary>
    /// Swaps the referenced collection in place; the root's _handle value stays the same.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe msclr.gcroot_uint_collection* SetTarget(msclr.gcroot_uint_collection* root, ICollection<uint> value) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(root->_handle));
        handle.Target = value;
        return root;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeHandle(msclr.gcroot_uint_collection* root) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(root->_handle));
        handle.Free();
        root->_handle = null;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe msclr.gcroot_uint_collection* AllocHandle(msclr.gcroot_uint_collection* root) {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        root->_handle = handle.ToPointer();
        return root;
    }

    /// <summary>
    /// Returns the result builder held by the root; the same order of allocate, set and free
    /// applies as for the string roots.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IAntivirusEngineResultBuilder Dereference(msclr.gcroot_result_builder* root) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(root->_handle));
        return (IAntivirusEngineResultBuilder)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe msclr.gcroot_result_builder* SetTarget(msclr.gcroot_result_builder* root, IAntivirusEngineResultBuilder value) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(root->_handle));
        handle.Target = value;
        return root;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeHandle(msclr.gcroot_result_builder* root) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(root->_handle));
        handle.Free();
        root->_handle = null;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe msclr.gcroot_result_builder* AllocHandle(msclr.gcroot_result_builder* root) {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        root->_handle = handle.ToPointer();
        return root;
    }

    /// <summary>
    /// Starts the meta action response slot empty by nulling its ptr.
    /// </summary>
    internal static unsafe eka.meta_action_response_slot* InitHolder(eka.meta_action_response_slot* holder) {
        holder->ptr = null;
        return holder;
    }

    internal static unsafe eka.alh* Release(eka.ali* holder) {
        eka.alh* pointer = holder->ptr;
        holder->ptr = null;
        return pointer;
    }

    internal static unsafe eka.alh* GetPointer(eka.ali* holder) {
        return holder->ptr;
    }

    internal static unsafe std.func_base_filter_action* GetImpl(std.func_class_filter_action* function) {
        return function->_Impl;
    }

    /// <summary>
    /// True when no implementation is attached; InitFunction puts a function in this state.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEmpty(std.func_class_filter_action* function) {
        return function->_Impl == null;
    }

    /// <summary>
    /// Sets _Impl to null without freeing a previous implementation, so it is only for fresh
    /// storage.
    /// </summary>
    internal static unsafe std.func_class_filter_action* InitFunction(std.func_class_filter_action* function) {
        function->_Impl = null;
        return function;
    }

    internal static unsafe std.func_base_int* GetImpl(std.func_class_int* function) {
        return function->_Impl;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEmpty(std.func_class_int* function) {
        return function->_Impl == null;
    }

    internal static unsafe std.func_class_int* InitFunction(std.func_class_int* function) {
        function->_Impl = null;
        return function;
    }

    /// <summary>
    /// Reinterprets both function_void pointers as func_class_void, the layout SwapFunctions works
    /// on; each must refer to a function object, not null.
    /// </summary>
    internal static unsafe void Swap(std.function_void* function, std.function_void* _Right) {
        SwapFunctions((std.func_class_void*)function, (std.func_class_void*)_Right);
    }

    internal static unsafe std.func_base_void* GetImpl(std.func_class_void* function) {
        return function->_Impl;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEmpty(std.func_class_void* function) {
        return function->_Impl == null;
    }

    internal static unsafe std.func_class_void* InitFunction(std.func_class_void* function) {
        function->_Impl = null;
        return function;
    }

    /// <summary>
    /// Stores newVal and returns what was there before: a slot holding A is left holding B, and A
    /// is returned for the caller to deal with. Plain reads and writes are used, with no
    /// interlocked operation.
    /// </summary>
    internal static unsafe eka.alh* Exchange(eka.alh** val, eka.alh* newVal) {
        eka.alh* oldVal = *val;
        *val = newVal;
        return oldVal;
    }

    /// <summary>
    /// Overwrites _Impl and does not destroy the previous implementation, so callers clear or tidy
    /// first if one was attached.
    /// </summary>
    internal static unsafe void SetImpl(std.func_class_filter_action* function, std.func_base_filter_action* _Ptr) {
        function->_Impl = _Ptr;
    }

    /// <summary>
    /// True when _Impl points at the function object itself, so the implementation lives inside the
    /// function's own storage rather than in a separate allocation. For a function at address P,
    /// _Impl == P gives true, while _Impl pointing elsewhere or null gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLocal(std.func_class_filter_action* function) {
        return function->_Impl == (void*)function;
    }

    internal static unsafe void SetImpl(std.func_class_int* function, std.func_base_int* _Ptr) {
        function->_Impl = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLocal(std.func_class_int* function) {
        return function->_Impl == (void*)function;
    }

    internal static unsafe void SetImpl(std.func_class_void* function, std.func_base_void* _Ptr) {
        function->_Impl = _Ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLocal(std.func_class_void* function) {
        return function->_Impl == (void*)function;
    }

    /// <summary>
    /// Throws ArgumentException, with message read as a null-terminated byte string, when condition
    /// is null. Any non-null pointer passes without being read.
    /// </summary>
    internal static unsafe void ThrowIfNull(CriticalSection* condition, sbyte* message) {
        if (condition == null) {
            throw new ArgumentException(new string(message));
        }
    }

    /// <summary>
    /// Reports whether the function_void has an implementation; the second argument is never read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotNull(std.function_void* _Other, void* unused) {
        return _Other->_Impl != null;
    }

    /// <summary>
    /// Writes exactly _M_size wide characters starting at _Myptr and returns the same stream so
    /// writes can be chained.
    /// </summary>
    internal static unsafe eka.detail.TraceStream2* Write(eka.detail.TraceStream2* os, eka.types.wide_string_t* str) {
        TraceWritePaddedWide(os, 0, 0u, str->_Myptr, str->_M_size);
        return os;
    }

    /// <summary>
    /// Finds the characters of a wide standard-library string. When the reserved capacity _Myres is
    /// 8 or more, they sit in a separate buffer reached through _Bx._Ptr; below that they are
    /// stored inside the string object, so its own address is used. A 5-character string with
    /// _Myres 7 is read in place, and a 20-character one with _Myres 23 is read through the
    /// pointer.
    /// </summary>
    internal static unsafe eka.detail.TraceStream2* Write(eka.detail.TraceStream2* os, std.basic_string_wchar* str) {
        uint size = str->_Mysize;
        char* text = (char*)str;
        if (8u <= str->_Myres) {
            text = str->_Bx._Ptr;
        }
        TraceWritePaddedWide(os, 0, 0u, text, size);
        return os;
    }

    internal static unsafe uint AdjustReferences(DetectByMetaActionResponseProvider* obj, uint refs, void* unused) {
        return refs;
    }

    /// <summary>
    /// Returns its argument unchanged; the Forward overloads below do the same for each closure
    /// type.
    /// </summary>
    internal static unsafe std.func_class_void* Forward(std.func_class_void* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Same test as IsNotNull: a non-null _Impl means the function has something to call.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasTarget(std.function_void* function) {
        return function->_Impl != null;
    }

    internal static unsafe void Destroy(eka.detail.alt* value) {
    }

    internal static unsafe Enterprise.AmPDK.Interop.o.__l2.object_text_closure* Forward(Enterprise.AmPDK.Interop.o.__l2.object_text_closure* _Arg) {
        return _Arg;
    }

    internal static unsafe Enterprise.AmPDK.Interop.ab.__l2.object_renamed_closure* Forward(Enterprise.AmPDK.Interop.ab.__l2.object_renamed_closure* _Arg) {
        return _Arg;
    }

    internal static unsafe Enterprise.AmPDK.Interop.ac.__l2.object_data_closure* Forward(Enterprise.AmPDK.Interop.ac.__l2.object_data_closure* _Arg) {
        return _Arg;
    }

    internal static unsafe Enterprise.AmPDK.Interop.u.__l2.detected_closure* Forward(Enterprise.AmPDK.Interop.u.__l2.detected_closure* _Arg) {
        return _Arg;
    }

    internal static unsafe Enterprise.AmPDK.Interop.y.__l2.suspicious_closure* Forward(Enterprise.AmPDK.Interop.y.__l2.suspicious_closure* _Arg) {
        return _Arg;
    }

    internal static unsafe Enterprise.AmPDK.Interop.aa.__l2.processing_error_closure* Forward(Enterprise.AmPDK.Interop.aa.__l2.processing_error_closure* _Arg) {
        return _Arg;
    }

    internal static unsafe Enterprise.AmPDK.Interop.ad.__l2.timeout_closure* Forward(Enterprise.AmPDK.Interop.ad.__l2.timeout_closure* _Arg) {
        return _Arg;
    }

    internal static unsafe Enterprise.AmPDK.Interop.z.__l2.disinfected_closure* Forward(Enterprise.AmPDK.Interop.z.__l2.disinfected_closure* _Arg) {
        return _Arg;
    }

    internal static unsafe Enterprise.AmPDK.Interop.q.__l2.deleted_closure* Forward(Enterprise.AmPDK.Interop.q.__l2.deleted_closure* _Arg) {
        return _Arg;
    }

    internal static unsafe Enterprise.AmPDK.Interop.ag.__l2.check_named_content_closure* Forward(Enterprise.AmPDK.Interop.ag.__l2.check_named_content_closure* _Arg) {
        return _Arg;
    }

    internal static unsafe Enterprise.AmPDK.Interop.af.__l2.check_format_closure* Forward(Enterprise.AmPDK.Interop.af.__l2.check_format_closure* _Arg) {
        return _Arg;
    }

    internal static unsafe Enterprise.AmPDK.Interop.ae.__l2.check_content_closure* Forward(Enterprise.AmPDK.Interop.ae.__l2.check_content_closure* _Arg) {
        return _Arg;
    }

    internal static unsafe Enterprise.AmPDK.Interop.ah.__l2.check_embedded_content_closure* Forward(Enterprise.AmPDK.Interop.ah.__l2.check_embedded_content_closure* _Arg) {
        return _Arg;
    }

    internal static unsafe Enterprise.AmPDK.Interop.k.__l2.run_callback_closure* Forward(Enterprise.AmPDK.Interop.k.__l2.run_callback_closure* _Arg) {
        return _Arg;
    }

    internal static unsafe Enterprise.AmPDK.Interop.j.__l2.filter_action_response_closure* Forward(Enterprise.AmPDK.Interop.j.__l2.filter_action_response_closure* _Arg) {
        return _Arg;
    }

    internal static unsafe Enterprise.AmPDK.Interop.l.__l2.noop_success_closure* Forward(Enterprise.AmPDK.Interop.l.__l2.noop_success_closure* _Arg) {
        return _Arg;
    }

    internal static unsafe Enterprise.AmPDK.Interop.m.__l2.handler_only_closure* Forward(Enterprise.AmPDK.Interop.m.__l2.handler_only_closure* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Frees the impl only when _Dealloc is true. With false, nothing is freed and the memory stays
    /// the responsibility of whoever owns it; the other DeleteImpl overloads follow the same rule.
    /// </summary>
    internal static unsafe void DeleteImpl(std.handler_only_func_impl* impl, [MarshalAs(UnmanagedType.U1)] bool _Dealloc) {
        if (_Dealloc) {
            delete(impl, 8u);
        }
    }

    /// <summary>
    /// Returns the address of the embedded closure, not a copy, so changes made through it affect
    /// what DoCall later runs.
    /// </summary>
    internal static unsafe void* GetCallee(std.handler_only_func_impl* impl) {
        return &impl->_Callee;
    }

    /// <summary>
    /// Forwards only the handler stored in the embedded closure to NoopHandlerClosure.
    /// </summary>
    internal static unsafe void DoCall(std.handler_only_func_impl* impl) {
        NoopHandlerClosure(impl->_Callee._This);
    }

    internal static unsafe void DeleteImpl(std.noop_success_func_impl* impl, [MarshalAs(UnmanagedType.U1)] bool _Dealloc) {
        if (_Dealloc) {
            delete(impl, 8u);
        }
    }

    internal static unsafe void* GetCallee(std.noop_success_func_impl* impl) {
        return &impl->_Callee;
    }

    internal static unsafe int DoCall(std.noop_success_func_impl* impl) {
        return 0;
    }

    internal static unsafe void DeleteImpl(std.filter_action_response_func_impl* impl, [MarshalAs(UnmanagedType.U1)] bool _Dealloc) {
        if (_Dealloc) {
            delete(impl, 16u);
        }
    }

    internal static unsafe void* GetCallee(std.filter_action_response_func_impl* impl) {
        return &impl->_Callee;
    }

    /// <summary>
    /// Passes the embedded closure, with its handler, callback and response slot, to
    /// RespondDetectByMetaAction and returns that call's int result unchanged.
    /// </summary>
    internal static unsafe int DoCall(std.filter_action_response_func_impl* impl) {
        return RespondDetectByMetaAction(&impl->_Callee);
    }

    internal static unsafe void DeleteImpl(std.run_callback_func_impl* impl, [MarshalAs(UnmanagedType.U1)] bool _Dealloc) {
        if (_Dealloc) {
            delete(impl, 8u);
        }
    }

    internal static unsafe void* GetCallee(std.run_callback_func_impl* impl) {
        return &impl->_Callee;
    }

    /// <summary>
    /// Runs the stored callback through its func_class_void layout and then returns 0 whatever the
    /// callback did; an exception from it propagates instead.
    /// </summary>
    internal static unsafe int DoCall(std.run_callback_func_impl* impl) {
        InvokeFunction((std.func_class_void*)impl->_Callee.callback);
        return 0;
    }

    internal static unsafe void DeleteImpl(std.check_embedded_content_func_impl* impl, [MarshalAs(UnmanagedType.U1)] bool _Dealloc) {
        if (_Dealloc) {
            delete(impl, 16u);
        }
    }

    internal static unsafe void* GetCallee(std.check_embedded_content_func_impl* impl) {
        return &impl->_Callee;
    }

    /// <summary>
    /// Each content-check impl forwards its closure to the matching invoker and returns that
    /// invoker's ContentFilteringDetectAction unchanged, so the decision is made entirely in the
    /// invoker.
    /// </summary>
    internal static unsafe ContentFilteringDetectAction DoCall(std.check_embedded_content_func_impl* impl) {
        return InvokeCheckEmbeddedContent(&impl->_Callee);
    }

    internal static unsafe void DeleteImpl(std.check_content_func_impl* impl, [MarshalAs(UnmanagedType.U1)] bool _Dealloc) {
        if (_Dealloc) {
            delete(impl, 16u);
        }
    }

    internal static unsafe void* GetCallee(std.check_content_func_impl* impl) {
        return &impl->_Callee;
    }

    internal static unsafe ContentFilteringDetectAction DoCall(std.check_content_func_impl* impl) {
        return InvokeCheckContent(&impl->_Callee);
    }

    internal static unsafe void DeleteImpl(std.check_format_func_impl* impl, [MarshalAs(UnmanagedType.U1)] bool _Dealloc) {
        if (_Dealloc) {
            delete(impl, 16u);
        }
    }

    internal static unsafe void* GetCallee(std.check_format_func_impl* impl) {
        return &impl->_Callee;
    }

    internal static unsafe ContentFilteringDetectAction DoCall(std.check_format_func_impl* impl) {
        return InvokeCheckFormat(&impl->_Callee);
    }

    internal static unsafe void DeleteImpl(std.check_named_content_func_impl* impl, [MarshalAs(UnmanagedType.U1)] bool _Dealloc) {
        if (_Dealloc) {
            delete(impl, 20u);
        }
    }

    internal static unsafe void* GetCallee(std.check_named_content_func_impl* impl) {
        return &impl->_Callee;
    }

    /// <summary>
    /// Hands the closure holding the handler, objectInfo, path address and stream address to
    /// InvokeCheckNamedContent.
    /// </summary>
    internal static unsafe ContentFilteringDetectAction DoCall(std.check_named_content_func_impl* impl) {
        return InvokeCheckNamedContent(&impl->_Callee);
    }

    internal static unsafe void DeleteImpl(std.deleted_func_impl* impl, [MarshalAs(UnmanagedType.U1)] bool _Dealloc) {
        if (_Dealloc) {
            delete(impl, 12u);
        }
    }

    internal static unsafe void* GetCallee(std.deleted_func_impl* impl) {
        return &impl->_Callee;
    }

    /// <summary>
    /// Overload resolution picks the InvokeClosure for deleted closures above, which reports the
    /// object's relative path to OnDeleted.
    /// </summary>
    internal static unsafe void DoCall(std.deleted_func_impl* impl) {
        InvokeClosure(&impl->_Callee);
    }

    internal static unsafe void DeleteImpl(std.disinfected_func_impl* impl, [MarshalAs(UnmanagedType.U1)] bool _Dealloc) {
        if (_Dealloc) {
            delete(impl, 12u);
        }
    }

    internal static unsafe void* GetCallee(std.disinfected_func_impl* impl) {
        return &impl->_Callee;
    }

    /// <summary>
    /// Overload resolution picks the InvokeClosure taking a disinfected_closure.
    /// </summary>
    internal static unsafe void DoCall(std.disinfected_func_impl* impl) {
        InvokeClosure(&impl->_Callee);
    }

    internal static unsafe void DeleteImpl(std.timeout_func_impl* impl, [MarshalAs(UnmanagedType.U1)] bool _Dealloc) {
        if (_Dealloc) {
            delete(impl, 12u);
        }
    }

    internal static unsafe void* GetCallee(std.timeout_func_impl* impl) {
        return &impl->_Callee;
    }

    internal static unsafe void DoCall(std.timeout_func_impl* impl) {
        InvokeClosure(&impl->_Callee);
    }

    internal static unsafe void DeleteImpl(std.processing_error_func_impl* impl, [MarshalAs(UnmanagedType.U1)] bool _Dealloc) {
        if (_Dealloc) {
            delete(impl, 16u);
        }
    }

    internal static unsafe void* GetCallee(std.processing_error_func_impl* impl) {
        return &impl->_Callee;
    }

    /// <summary>
    /// Each notification impl from here down forwards the address of its embedded closure to the
    /// matching On* invoker and returns nothing.
    /// </summary>
    internal static unsafe void DoCall(std.processing_error_func_impl* impl) {
        InvokeOnProcessingError(&impl->_Callee);
    }

    internal static unsafe void DeleteImpl(std.suspicious_func_impl* impl, [MarshalAs(UnmanagedType.U1)] bool _Dealloc) {
        if (_Dealloc) {
            delete(impl, 16u);
        }
    }

    internal static unsafe void* GetCallee(std.suspicious_func_impl* impl) {
        return &impl->_Callee;
    }

    internal static unsafe void DoCall(std.suspicious_func_impl* impl) {
        InvokeOnSuspicious(&impl->_Callee);
    }

    internal static unsafe void DeleteImpl(std.detected_func_impl* impl, [MarshalAs(UnmanagedType.U1)] bool _Dealloc) {
        if (_Dealloc) {
            delete(impl, 16u);
        }
    }

    internal static unsafe void* GetCallee(std.detected_func_impl* impl) {
        return &impl->_Callee;
    }

    internal static unsafe void DoCall(std.detected_func_impl* impl) {
        InvokeOnDetected(&impl->_Callee);
    }

    internal static unsafe void DeleteImpl(std.object_data_func_impl* impl, [MarshalAs(UnmanagedType.U1)] bool _Dealloc) {
        if (_Dealloc) {
            delete(impl, 16u);
        }
    }

    internal static unsafe void* GetCallee(std.object_data_func_impl* impl) {
        return &impl->_Callee;
    }

    internal static unsafe void DoCall(std.object_data_func_impl* impl) {
        InvokeOnObjectData(&impl->_Callee);
    }

    internal static unsafe void DeleteImpl(std.object_renamed_func_impl* impl, [MarshalAs(UnmanagedType.U1)] bool _Dealloc) {
        if (_Dealloc) {
            delete(impl, 16u);
        }
    }

    internal static unsafe void* GetCallee(std.object_renamed_func_impl* impl) {
        return &impl->_Callee;
    }

    internal static unsafe void DoCall(std.object_renamed_func_impl* impl) {
        InvokeOnObjectRenamed(&impl->_Callee);
    }

    internal static unsafe void DeleteImpl(std.object_text_func_impl* impl, [MarshalAs(UnmanagedType.U1)] bool _Dealloc) {
        if (_Dealloc) {
            delete(impl, 16u);
        }
    }

    internal static unsafe void* GetCallee(std.object_text_func_impl* impl) {
        return &impl->_Callee;
    }

    internal static unsafe void DoCall(std.object_text_func_impl* impl) {
        InvokeOnObjectText(&impl->_Callee);
    }

    /// <summary>
    /// Returns true for every argument, including null, so any closure pointer of this type passes;
    /// GetCallable then hands back the same pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCallable(Enterprise.AmPDK.Interop.o.__l2.object_text_closure* _Arg) {
        return true;
    }

    internal static unsafe Enterprise.AmPDK.Interop.o.__l2.object_text_closure* GetCallable(Enterprise.AmPDK.Interop.o.__l2.object_text_closure* _Arg) {
        return _Arg;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCallable(Enterprise.AmPDK.Interop.ab.__l2.object_renamed_closure* _Arg) {
        return true;
    }

    internal static unsafe Enterprise.AmPDK.Interop.ab.__l2.object_renamed_closure* GetCallable(Enterprise.AmPDK.Interop.ab.__l2.object_renamed_closure* _Arg) {
        return _Arg;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCallable(Enterprise.AmPDK.Interop.ac.__l2.object_data_closure* _Arg) {
        return true;
    }

    internal static unsafe Enterprise.AmPDK.Interop.ac.__l2.object_data_closure* GetCallable(Enterprise.AmPDK.Interop.ac.__l2.object_data_closure* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Same check as the CriticalSection overload but for a byte pointer: only a null condition
    /// throws, and its contents are never read.
    /// </summary>
    internal static unsafe void ThrowIfNull(sbyte* condition, sbyte* message) {
        if (condition == null) {
            throw new ArgumentException(new string(message));
        }
    }

    /// <summary>
    /// Like the other closure types, a detected closure is reported callable without being
    /// inspected.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCallable(Enterprise.AmPDK.Interop.u.__l2.detected_closure* _Arg) {
        return true;
    }

    /// <summary>
    /// Returns the closure unchanged for the caller to invoke.
    /// </summary>
    internal static unsafe Enterprise.AmPDK.Interop.u.__l2.detected_closure* GetCallable(Enterprise.AmPDK.Interop.u.__l2.detected_closure* _Arg) {
        return _Arg;
    }
}
