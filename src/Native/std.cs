using System.Runtime.InteropServices;

// The C++ standard library types the code works on, with their 32-bit layouts. Offsets that the
// code reads directly are noted; a type that is only passed by pointer has its size alone.
namespace std
{
    /// <summary>
    /// std::string: the inline buffer or heap pointer at 0, size at 16, capacity at 20. The text is
    /// on the heap once the capacity reaches 16.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal struct basic_string_char
    {
    }

    /// <summary>
    /// The string value part of std::string, laid out as dn.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal struct string_val_char
    {
        [StructLayout(LayoutKind.Explicit, Size = 16)]
        internal struct _Bxty
        {
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal struct string_alloc_pair_char
    {
    }

    /// <summary>
    /// std::allocator&lt;char&gt;, an empty type.
    /// </summary>
    internal struct allocator_char
    {
    }

    /// <summary>
    /// std::wstring: the inline buffer of 8 characters or the heap pointer at 0, size at 16,
    /// capacity at 20. The text is on the heap once the capacity reaches 8.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal unsafe struct basic_string_wchar
    {
        [FieldOffset(0)] internal string_val_wchar._Bxty _Bx;
        [FieldOffset(16)] internal uint _Mysize;
        [FieldOffset(20)] internal uint _Myres;
    }

    /// <summary>
    /// The string value part of std::wstring, laid out as du.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal unsafe struct string_val_wchar
    {
        [FieldOffset(0)] internal _Bxty _Bx;
        [FieldOffset(16)] internal uint _Mysize;
        [FieldOffset(20)] internal uint _Myres;

        [StructLayout(LayoutKind.Explicit, Size = 16)]
        internal unsafe struct _Bxty
        {
            [FieldOffset(0)] internal char* _Ptr;
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal struct string_alloc_pair_wchar
    {
    }

    /// <summary>
    /// std::allocator&lt;wchar_t&gt;, an empty type.
    /// </summary>
    internal struct allocator_wchar
    {
    }

    /// <summary>
    /// std::basic_streambuf&lt;char&gt;: the get area pointers are reached through _IGfirst (12),
    /// _IGnext (28) and _IGcount (44), which point back into the object.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 56)]
    internal struct basic_streambuf_char
    {
    }

    /// <summary>
    /// std::basic_streambuf&lt;wchar_t&gt;, laid out as ml.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 56)]
    internal struct CharBuffer
    {
    }

    /// <summary>
    /// std::basic_stringbuf&lt;char&gt;: the streambuf at 0, _Seekhigh at 56, _Mystate at 60.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 68)]
    internal struct basic_stringbuf_char
    {
    }

    /// <summary>
    /// std::basic_stringbuf&lt;wchar_t&gt;, laid out as md.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 68)]
    internal struct SafeUnicodeStream
    {
    }

    /// <summary>
    /// std::basic_stringstream&lt;char&gt;: the string buffer at 24 and the basic_ios at 104.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 176)]
    internal struct basic_stringstream_char
    {
    }

    /// <summary>
    /// std::basic_stringstream&lt;wchar_t&gt;, laid out as mc.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 176)]
    internal struct StateHolder
    {
    }

    /// <summary>
    /// std::basic_ios&lt;char&gt;: the ios_base at 0.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 72)]
    internal struct basic_ios_char
    {
    }

    /// <summary>
    /// std::basic_ios&lt;wchar_t&gt;, laid out as mm.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 72)]
    internal struct CharStream
    {
    }

    /// <summary>
    /// std::ios_base: _Stdstr at 4, the format flags at 16, _Arr at 40, _Calls at 44, _Ploc at 48.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 56)]
    internal struct ios_base
    {
    }

    /// <summary>
    /// std::fpos: two 64-bit offsets at 0 and 8, then the conversion state.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal struct streampos
    {
    }

    /// <summary>
    /// std::basic_ostream&lt;char&gt;: the virtual base table at 0 gives the offset of its basic_ios.
    /// </summary>
    internal struct basic_ostream_char
    {
        [StructLayout(LayoutKind.Explicit, Size = 8)]
        internal struct sentry
        {
            [FieldOffset(4)] [MarshalAs(UnmanagedType.U1)] internal bool _Ok;
        }
    }

    /// <summary>
    /// std::function&lt;void()&gt;: 36 bytes of storage for a small callable, then the
    /// implementation pointer at 36. The implementation is local when _Impl points at the function.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    internal unsafe struct function_void
    {
        [FieldOffset(36)] internal func_base_void* _Impl;
    }

    /// <summary>
    /// The base of std::function&lt;void()&gt;, laid out as function_void.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    internal unsafe struct func_class_void
    {
        [FieldOffset(36)] internal func_base_void* _Impl;
    }

    /// <summary>
    /// The base of std::function&lt;ContentFilteringDetectAction()&gt;.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    internal unsafe struct func_class_filter_action
    {
        [FieldOffset(36)] internal func_base_filter_action* _Impl;
    }

    /// <summary>
    /// The base of std::function&lt;int()&gt;.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    internal unsafe struct func_class_int
    {
        [FieldOffset(36)] internal func_base_int* _Impl;
    }

    [StructLayout(LayoutKind.Explicit, Size = 40)]
    internal struct function_filter_action
    {
    }

    [StructLayout(LayoutKind.Explicit, Size = 40)]
    internal struct function_int
    {
    }

    /// <summary>
    /// The callable bases behind std::function: only the table pointer at 0. The table holds the
    /// call, delete and target entries of the implementation type (FuncImplTable).
    /// </summary>
    internal unsafe struct func_base_filter_action
    {
        internal FuncImplTable* _vfptr;
    }

    internal unsafe struct func_base_int
    {
        internal FuncImplTable* _vfptr;
    }

    internal unsafe struct func_base_void
    {
        internal FuncImplTable* _vfptr;
    }

    /// <summary>
    /// The entries of a callable's table: call it, tear it down (freeing its block when asked) and
    /// give the address of the stored callable.
    /// </summary>
    internal unsafe struct FuncImplTable
    {
        internal void* _Do_call;
        internal void* _Delete_this;
        internal void* _Get;

        internal static FuncImplTable* Make(void* doCall, void* deleteThis, void* get)
        {
            FuncImplTable* table = (FuncImplTable*)Marshal.AllocHGlobal(sizeof(FuncImplTable));
            table->_Do_call = doCall;
            table->_Delete_this = deleteThis;
            table->_Get = get;
            return table;
        }
    }

    // One implementation per stored closure: the table pointer at 0 and the closure by value at 4.
    // vftable is the table its constructor stores.
    internal unsafe struct handler_only_func_impl
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<handler_only_func_impl*, void>)&Module1.DoCall, (void*)(delegate*<handler_only_func_impl*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<handler_only_func_impl*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.m.__l2.handler_only_closure _Callee;
    }

    internal unsafe struct noop_success_func_impl
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<noop_success_func_impl*, int>)&Module1.DoCall, (void*)(delegate*<noop_success_func_impl*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<noop_success_func_impl*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.l.__l2.noop_success_closure _Callee;
    }

    internal unsafe struct filter_action_response_func_impl
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<filter_action_response_func_impl*, int>)&Module1.DoCall, (void*)(delegate*<filter_action_response_func_impl*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<filter_action_response_func_impl*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.j.__l2.filter_action_response_closure _Callee;
    }

    internal unsafe struct run_callback_func_impl
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<run_callback_func_impl*, int>)&Module1.DoCall, (void*)(delegate*<run_callback_func_impl*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<run_callback_func_impl*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.k.__l2.run_callback_closure _Callee;
    }

    internal unsafe struct check_embedded_content_func_impl
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<check_embedded_content_func_impl*, Enterprise.AmPDK.Interfaces.ContentFilteringDetectAction>)&Module1.DoCall, (void*)(delegate*<check_embedded_content_func_impl*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<check_embedded_content_func_impl*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.ah.__l2.check_embedded_content_closure _Callee;
    }

    internal unsafe struct check_content_func_impl
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<check_content_func_impl*, Enterprise.AmPDK.Interfaces.ContentFilteringDetectAction>)&Module1.DoCall, (void*)(delegate*<check_content_func_impl*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<check_content_func_impl*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.ae.__l2.check_content_closure _Callee;
    }

    internal unsafe struct check_format_func_impl
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<check_format_func_impl*, Enterprise.AmPDK.Interfaces.ContentFilteringDetectAction>)&Module1.DoCall, (void*)(delegate*<check_format_func_impl*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<check_format_func_impl*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.af.__l2.check_format_closure _Callee;
    }

    internal unsafe struct check_named_content_func_impl
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<check_named_content_func_impl*, Enterprise.AmPDK.Interfaces.ContentFilteringDetectAction>)&Module1.DoCall, (void*)(delegate*<check_named_content_func_impl*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<check_named_content_func_impl*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.ag.__l2.check_named_content_closure _Callee;
    }

    internal unsafe struct deleted_func_impl
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<deleted_func_impl*, void>)&Module1.DoCall, (void*)(delegate*<deleted_func_impl*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<deleted_func_impl*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.q.__l2.deleted_closure _Callee;
    }

    internal unsafe struct disinfected_func_impl
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<disinfected_func_impl*, void>)&Module1.DoCall, (void*)(delegate*<disinfected_func_impl*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<disinfected_func_impl*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.z.__l2.disinfected_closure _Callee;
    }

    internal unsafe struct timeout_func_impl
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<timeout_func_impl*, void>)&Module1.DoCall, (void*)(delegate*<timeout_func_impl*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<timeout_func_impl*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.ad.__l2.timeout_closure _Callee;
    }

    internal unsafe struct processing_error_func_impl
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<processing_error_func_impl*, void>)&Module1.DoCall, (void*)(delegate*<processing_error_func_impl*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<processing_error_func_impl*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.aa.__l2.processing_error_closure _Callee;
    }

    internal unsafe struct suspicious_func_impl
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<suspicious_func_impl*, void>)&Module1.DoCall, (void*)(delegate*<suspicious_func_impl*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<suspicious_func_impl*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.y.__l2.suspicious_closure _Callee;
    }

    internal unsafe struct detected_func_impl
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<detected_func_impl*, void>)&Module1.DoCall, (void*)(delegate*<detected_func_impl*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<detected_func_impl*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.u.__l2.detected_closure _Callee;
    }

    internal unsafe struct object_data_func_impl
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<object_data_func_impl*, void>)&Module1.DoCall, (void*)(delegate*<object_data_func_impl*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<object_data_func_impl*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.ac.__l2.object_data_closure _Callee;
    }

    internal unsafe struct object_renamed_func_impl
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<object_renamed_func_impl*, void>)&Module1.DoCall, (void*)(delegate*<object_renamed_func_impl*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<object_renamed_func_impl*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.ab.__l2.object_renamed_closure _Callee;
    }

    internal unsafe struct object_text_func_impl
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<object_text_func_impl*, void>)&Module1.DoCall, (void*)(delegate*<object_text_func_impl*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<object_text_func_impl*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.o.__l2.object_text_closure _Callee;
    }


    /// <summary>
    /// std::exception and the library exceptions derived from it: the table pointer, then the
    /// message and whether it is owned.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 12)]
    internal struct exception
    {
    }

    [StructLayout(LayoutKind.Explicit, Size = 12)]
    internal struct bad_alloc
    {
    }

    [StructLayout(LayoutKind.Explicit, Size = 12)]
    internal struct length_error
    {
    }

    internal struct _Container_base0
    {
    }

    internal struct _Fake_allocator
    {
    }

    internal struct _Fake_proxy_ptr_impl
    {
    }

    internal struct bq
    {
    }

    internal struct forward_iterator_tag
    {
    }

    internal enum memory_order
    {
        memory_order_relaxed = 0,
        memory_order_seq_cst = 5
    }

    namespace chrono
    {
        /// <summary>
        /// A time point: one 64-bit tick count.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 8)]
        internal struct time_point
        {
        }
    }
}
