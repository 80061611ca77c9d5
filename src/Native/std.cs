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
    internal struct dn
    {
    }

    /// <summary>
    /// The string value part of std::string, laid out as dn.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal struct gk
    {
        [StructLayout(LayoutKind.Explicit, Size = 16)]
        internal struct _Bxty
        {
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal struct gl
    {
    }

    /// <summary>
    /// std::allocator&lt;char&gt;, an empty type.
    /// </summary>
    internal struct gj
    {
    }

    /// <summary>
    /// std::wstring: the inline buffer of 8 characters or the heap pointer at 0, size at 16,
    /// capacity at 20. The text is on the heap once the capacity reaches 8.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal unsafe struct du
    {
        [FieldOffset(0)] internal go._Bxty _Bx;
        [FieldOffset(16)] internal uint _Mysize;
        [FieldOffset(20)] internal uint _Myres;
    }

    /// <summary>
    /// The string value part of std::wstring, laid out as du.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal unsafe struct go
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
    internal struct gs
    {
    }

    /// <summary>
    /// std::allocator&lt;wchar_t&gt;, an empty type.
    /// </summary>
    internal struct gq
    {
    }

    /// <summary>
    /// std::basic_streambuf&lt;char&gt;: the get area pointers are reached through _IGfirst (12),
    /// _IGnext (28) and _IGcount (44), which point back into the object.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 56)]
    internal struct ml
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
    internal struct md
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
    internal struct mc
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
    internal struct mm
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
    internal struct me
    {
    }

    /// <summary>
    /// std::basic_ostream&lt;char&gt;: the virtual base table at 0 gives the offset of its basic_ios.
    /// </summary>
    internal struct mo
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
    internal unsafe struct ale
    {
        [FieldOffset(36)] internal alr* _Impl;
    }

    /// <summary>
    /// The base of std::function&lt;void()&gt;, laid out as ale.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    internal unsafe struct all
    {
        [FieldOffset(36)] internal alr* _Impl;
    }

    /// <summary>
    /// The base of std::function&lt;ContentFilteringDetectAction()&gt;.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    internal unsafe struct alj
    {
        [FieldOffset(36)] internal alp* _Impl;
    }

    /// <summary>
    /// The base of std::function&lt;int()&gt;.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    internal unsafe struct alk
    {
        [FieldOffset(36)] internal alq* _Impl;
    }

    [StructLayout(LayoutKind.Explicit, Size = 40)]
    internal struct alg
    {
    }

    [StructLayout(LayoutKind.Explicit, Size = 40)]
    internal struct alf
    {
    }

    /// <summary>
    /// The callable bases behind std::function: only the table pointer at 0. The table holds the
    /// call, delete and target entries of the implementation type (FuncImplTable).
    /// </summary>
    internal unsafe struct alp
    {
        internal FuncImplTable* _vfptr;
    }

    internal unsafe struct alq
    {
        internal FuncImplTable* _vfptr;
    }

    internal unsafe struct alr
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
    internal unsafe struct alv
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<alv*, void>)&Module1.DoCall, (void*)(delegate*<alv*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<alv*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.m.__l2.ald _Callee;
    }

    internal unsafe struct alw
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<alw*, int>)&Module1.DoCall, (void*)(delegate*<alw*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<alw*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.l.__l2.alc _Callee;
    }

    internal unsafe struct alx
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<alx*, int>)&Module1.DoCall, (void*)(delegate*<alx*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<alx*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.j.__l2.ala _Callee;
    }

    internal unsafe struct aly
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<aly*, int>)&Module1.DoCall, (void*)(delegate*<aly*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<aly*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.k.__l2.akx _Callee;
    }

    internal unsafe struct alz
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<alz*, Enterprise.AmPDK.Interfaces.ContentFilteringDetectAction>)&Module1.DoCall, (void*)(delegate*<alz*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<alz*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.ah.__l2.akw _Callee;
    }

    internal unsafe struct ama
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<ama*, Enterprise.AmPDK.Interfaces.ContentFilteringDetectAction>)&Module1.DoCall, (void*)(delegate*<ama*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<ama*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.ae.__l2.akv _Callee;
    }

    internal unsafe struct amb
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<amb*, Enterprise.AmPDK.Interfaces.ContentFilteringDetectAction>)&Module1.DoCall, (void*)(delegate*<amb*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<amb*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.af.__l2.aku _Callee;
    }

    internal unsafe struct amc
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<amc*, Enterprise.AmPDK.Interfaces.ContentFilteringDetectAction>)&Module1.DoCall, (void*)(delegate*<amc*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<amc*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.ag.__l2.akt _Callee;
    }

    internal unsafe struct amd
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<amd*, void>)&Module1.DoCall, (void*)(delegate*<amd*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<amd*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.q.__l2.aks _Callee;
    }

    internal unsafe struct ame
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<ame*, void>)&Module1.DoCall, (void*)(delegate*<ame*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<ame*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.z.__l2.akr _Callee;
    }

    internal unsafe struct amf
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<amf*, void>)&Module1.DoCall, (void*)(delegate*<amf*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<amf*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.ad.__l2.akq _Callee;
    }

    internal unsafe struct amg
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<amg*, void>)&Module1.DoCall, (void*)(delegate*<amg*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<amg*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.aa.__l2.akp _Callee;
    }

    internal unsafe struct amh
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<amh*, void>)&Module1.DoCall, (void*)(delegate*<amh*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<amh*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.y.__l2.ako _Callee;
    }

    internal unsafe struct ami
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<ami*, void>)&Module1.DoCall, (void*)(delegate*<ami*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<ami*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.u.__l2.akm _Callee;
    }

    internal unsafe struct amj
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<amj*, void>)&Module1.DoCall, (void*)(delegate*<amj*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<amj*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.ac.__l2.akk _Callee;
    }

    internal unsafe struct amk
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<amk*, void>)&Module1.DoCall, (void*)(delegate*<amk*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<amk*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.ab.__l2.aki _Callee;
    }

    internal unsafe struct aml
    {
        internal static readonly FuncImplTable* vftable = FuncImplTable.Make((void*)(delegate*<aml*, void>)&Module1.DoCall, (void*)(delegate*<aml*, bool, void>)&Module1.DeleteImpl, (void*)(delegate*<aml*, void*>)&Module1.GetCallee);
        internal FuncImplTable* _vfptr;
        internal Enterprise.AmPDK.Interop.o.__l2.akg _Callee;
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
        internal struct anx
        {
        }
    }
}
