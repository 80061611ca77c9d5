using System.Runtime.InteropServices;

// The engine framework's inline types that this assembly compiles in: strings, vectors, holders,
// streams, exceptions and tags, with their 32-bit layouts. The interfaces they point to are
// declared in stubs/.
namespace eka
{
    /// <summary>
    /// objptr&lt;IAllocator&gt;: the allocator pointer at 0.
    /// </summary>
    internal unsafe struct dr
    {
        internal IAllocator* _allocator;
    }

    /// <summary>
    /// The allocator every eka container keeps at offset 12: one objptr&lt;IAllocator&gt;. A null
    /// allocator means the process heap.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct abi_v1_allocator
    {
    }

    // objptr holders: one interface pointer at 0.
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct dg { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct jx { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct jy { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct jz { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct kk { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct lz { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct mf { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct mg { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct mh { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct qc { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct uu { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct lw { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct agk { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct ais { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct ait { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct aiu { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct ajh { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct any { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct anz { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct aes { }

    internal unsafe struct ali
    {
        internal alh* ptr;
    }

    /// <summary>
    /// Holds the response pointer, or the stored action, at 0.
    /// </summary>
    internal unsafe struct akz
    {
        internal void* ptr;
    }

    internal struct alh { }
    internal struct ry { }
    internal struct SerObjDescriptor { }
    internal struct SerVectorHelper { }
    internal struct ahr { }
    internal struct ahs { }
    internal struct aht { }

    /// <summary>
    /// anydescrptr holder: the object at 0, its descriptor at 4 and the allocator that owns the
    /// object at 8.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 12)]
    internal unsafe struct dm
    {
        [FieldOffset(0)] internal void* last;
        [FieldOffset(4)] internal SerObjDescriptor* first;
        [FieldOffset(8)] internal uint offset;
    }

    [StructLayout(LayoutKind.Explicit, Size = 12)] internal struct gy { }
    [StructLayout(LayoutKind.Explicit, Size = 12)] internal struct ma { }
    [StructLayout(LayoutKind.Explicit, Size = 12)] internal struct mb { }

    internal unsafe struct TracerHolder
    {
        internal ITracer* _tracer;
    }

    internal unsafe struct TracerProvider
    {
        internal ITracer* _tracer;
    }

    internal struct FirstValueHolder
    {
        internal uint _ref_count;
    }

    internal struct ValueHolder
    {
        internal uint _value;
    }

    /// <summary>
    /// eka::Exception: the std::exception part (12 bytes), the source file at 12, the line at 16,
    /// the reason text at 20 and the nested exception at 56.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 60)]
    internal struct Exception
    {
        [FieldOffset(20)] internal types.ds reason;
    }

    [StructLayout(LayoutKind.Explicit, Size = 64)]
    internal struct ResultCodeException
    {
        [FieldOffset(60)] internal int result_code;
    }

    [StructLayout(LayoutKind.Explicit, Size = 60)] internal struct GetInterfaceException { }
    [StructLayout(LayoutKind.Explicit, Size = 60)] internal struct ps { }
    [StructLayout(LayoutKind.Explicit, Size = 60)] internal struct SystemException { }
    [StructLayout(LayoutKind.Explicit, Size = 60)] internal struct RuntimeError { }
    [StructLayout(LayoutKind.Explicit, Size = 60)] internal struct ui { }
    [StructLayout(LayoutKind.Explicit, Size = 60)] internal struct ExceptionHolder { }
    [StructLayout(LayoutKind.Explicit, Size = 60)] internal struct GroupExceptionHolder { }

    /// <summary>
    /// An optional 32-bit engine option: the value at 0 and a set flag byte at 4.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    internal struct ScanOptionBlock
    {
    }

    [StructLayout(LayoutKind.Explicit, Size = 16)]
    internal struct MemoryCacheSettings
    {
    }

    // Service locator holders: the IServiceLocator pointer at 0.
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct ServiceLocatorProvider { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct DirectServiceStrategy { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct jm { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct jp { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct jq { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct jr { }
    internal struct kr { }
    internal struct ly { }
    internal struct qb { }
    internal struct NoServiceStrategy { }
    internal struct ir { }
    internal struct iu { }
    internal struct iv { }
    internal struct iw { }
    internal struct ix { }
    internal struct iy { }
    internal struct iz { }
    internal struct ka { }
    internal struct kb { }
    internal struct kc { }
    internal struct kd { }
    internal struct ke { }
    internal struct kf { }
    internal struct kg { }

    /// <summary>
    /// The hash mode, stored as an int at 0.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct jo
    {
    }

    [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct kp { }
    [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct afw { }

    /// <summary>
    /// A range of uints: begin at 0, end at 4.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    internal struct ahc
    {
    }

    /// <summary>
    /// A temporary uint buffer: begin at 0, end at 4 and the allocator pointer at 8.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 12)]
    internal struct ahd
    {
    }

    /// <summary>
    /// A wide string reference: the characters at 0, the length at 4.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    internal struct cz
    {
        internal struct compare_chars_3way
        {
        }
    }

    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct format_iid
    {
    }

    /// <summary>
    /// A variant payload that owns an object reference: the IObject pointer at 0.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct zz
    {
    }

    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct sv
    {
    }

    [StructLayout(LayoutKind.Explicit, Size = 1)] internal struct uv { }
    [StructLayout(LayoutKind.Explicit, Size = 1)] internal struct uw { }

    internal struct co { }
    internal struct cp { }
    internal struct CursorPointer { }
    internal struct attach_ref_t { }

    namespace result_code
    {
        internal enum RtlSuccessCode
        {
            Success = 0
        }
    }

    namespace hash
    {
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct md5_t { }
        [StructLayout(LayoutKind.Explicit, Size = 32)] internal struct sha256_t { }
    }

    namespace windows
    {
        /// <summary>
        /// A Windows error code, stored at 0.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 4)]
        internal struct system_result_t
        {
        }

        /// <summary>
        /// A module handle, stored at 0.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 4)]
        internal struct aeo
        {
        }
    }

    namespace vector_detail
    {
        [StructLayout(LayoutKind.Explicit, Size = 4)]
        internal struct afu
        {
        }
    }

    namespace mpl_v2
    {
        internal struct CharTraitsValue { }
        internal struct NarrowCharTag { }
        internal struct WideCharTag { }
        internal struct aej { }
        internal struct bk { }
        internal struct cq { }
        internal struct cr { }
        internal struct cu { }
        internal struct dl { }
        internal struct jf { }
        internal struct jg { }
        internal struct jh { }
        internal struct ji { }
        internal struct jj { }
        internal struct jk { }
        internal struct jl { }
    }

    namespace detail
    {
        /// <summary>
        /// The text stream a trace statement is written into: the buffer holder, the buffer, its
        /// capacity and the bytes used, then the ios format flags at 16, the precision, the width
        /// and the fill character.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 32)]
        internal unsafe struct TraceStream2
        {
            [FieldOffset(0)] internal TraceBufferHolder* _holder;
            [FieldOffset(4)] internal sbyte* _begin;
            [FieldOffset(8)] internal uint _capacity;
            [FieldOffset(12)] internal uint _size;
            [FieldOffset(16)] internal int _count;
            [FieldOffset(20)] internal int precision;
            [FieldOffset(24)] internal int width;
            [FieldOffset(28)] internal sbyte fill_char;
        }

        [StructLayout(LayoutKind.Explicit, Size = 32)]
        internal struct TraceStreamProxy
        {
        }

        /// <summary>
        /// The storage of one trace statement: the tracer and level it goes to, then the 512-byte
        /// text buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal unsafe struct TraceBufferHolder
        {
            internal ITracer* _tracer;
            internal ITracer.TraceLevel _level;
            internal fixed sbyte _begin[512];
        }

        /// <summary>
        /// The tracer at 0, the header text at 4 and the level at 8.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 12)]
        internal struct TraceExceptionProcessor
        {
        }

        /// <summary>
        /// A module instance handle at 0.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 4)]
        internal struct afj
        {
        }

        internal struct TraceFinalizer_Ignore { }
        internal struct TraceLevelTester { }
        internal struct TraceSubmitter { }
        internal struct VoidExceptionProcessor { }
        internal struct alt { }
    }

    namespace stream
    {
        /// <summary>
        /// Formatting options: width, radix, precision, alignment (below 0 pads after the text, 0
        /// between prefix and text, above 0 before), fill character and the uppercase flag.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 24)]
        internal struct format_options_t
        {
            [FieldOffset(0)] internal int width;
            [FieldOffset(4)] internal int radix;
            [FieldOffset(8)] internal int precision;
            [FieldOffset(12)] internal int alignf;
            [FieldOffset(16)] internal int fill_char;
            [FieldOffset(20)] internal sbyte uppercase;
        }

        /// <summary>
        /// A value with its formatting options at 4.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 28)] internal struct pt { }
        [StructLayout(LayoutKind.Explicit, Size = 28)] internal struct qj { }

        [StructLayout(LayoutKind.Explicit, Size = 28)]
        internal unsafe struct QuotedText
        {
            [FieldOffset(0)] internal sbyte* value;
            [FieldOffset(4)] internal format_options_t options;
        }

        /// <summary>
        /// A formatting stream: the string it writes to at 0, its options at 4.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 28)]
        internal struct pu
        {
        }

        [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct fill { }
        [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct width { }

        namespace detail
        {
            [StructLayout(LayoutKind.Explicit, Size = 28)] internal struct pv { }
            [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct cm { }
            [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct ck { }
        }
    }

    namespace types
    {
        /// <summary>
        /// The eka wide string: the characters at 0, the size at 4, the capacity at 8 (without the
        /// terminator), the allocator at 12 and an inline buffer of 8 characters at 16. An empty
        /// string points at the inline buffer with capacity 7; a longer text moves to a heap block
        /// of capacity + 1 characters.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 32)]
        internal unsafe struct ds
        {
            [FieldOffset(0)] internal char* _Myptr;
            [FieldOffset(4)] internal uint _M_size;
        }

        /// <summary>
        /// The other two-byte instantiation of the eka string, laid out as ds.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 32)]
        internal unsafe struct CharBuffer
        {
            [FieldOffset(0)] internal char* _begin;
            [FieldOffset(4)] internal uint _size;
            [FieldOffset(8)] internal uint _capacity;
        }

        /// <summary>
        /// The storage part of ds at the same address.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 32)]
        internal unsafe struct hj
        {
            [FieldOffset(0)] internal char* _ptr;
            [FieldOffset(4)] internal uint _size;
            [FieldOffset(8)] internal uint _capacity;
        }

        [StructLayout(LayoutKind.Explicit, Size = 32)]
        internal struct PointerWrapper
        {
        }

        /// <summary>
        /// A view of a wide buffer: the characters at 0, the size at 4, the capacity at 8.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 12)]
        internal unsafe struct hh
        {
            [FieldOffset(0)] internal char* _begin;
            [FieldOffset(4)] internal uint _offset;
            [FieldOffset(8)] internal uint _size;
        }

        /// <summary>
        /// Frees a wide block later: the block at 0, its allocator at 4 and its size at 8.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 12)]
        internal unsafe struct hk
        {
            [FieldOffset(0)] internal char* _data;
            [FieldOffset(4)] internal abi_v1_allocator* _alloc;
            [FieldOffset(8)] internal uint _size;
        }

        /// <summary>
        /// A range of wide characters: begin at 0, end at 4.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 8)]
        internal struct tu
        {
        }

        /// <summary>
        /// The eka narrow string: the bytes at 0, the size at 4, the capacity at 8, the allocator at
        /// 12 and an inline buffer of 16 bytes at 16 (capacity 15).
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 32)]
        internal unsafe struct il
        {
            [FieldOffset(0)] internal sbyte* _begin;
            [FieldOffset(4)] internal uint _size;
            [FieldOffset(8)] internal uint _capacity;
        }

        /// <summary>
        /// A view of a narrow buffer: the bytes at 0, the size at 4, the capacity at 8.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 12)]
        internal struct qe
        {
            [FieldOffset(8)] internal uint _size;
        }

        /// <summary>
        /// Frees a narrow block later: the block at 0, its allocator at 4 and its size at 8.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 12)]
        internal unsafe struct rv
        {
            [FieldOffset(0)] internal sbyte* _data;
            [FieldOffset(4)] internal abi_v1_allocator* _alloc;
            [FieldOffset(8)] internal uint _size;
        }

        /// <summary>
        /// A range of narrow characters: begin at 0, end at 4.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 8)]
        internal unsafe struct RangePointers
        {
            [FieldOffset(0)] internal sbyte* _curr_pos;
            [FieldOffset(4)] internal sbyte* _end_pos;
        }

        // Vectors: begin at 0, end at 4, end of capacity at 8 and the allocator at 12 (the
        // pointer triple alone where the size is 12).
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct rw { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct hb { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct hc { }
        [StructLayout(LayoutKind.Explicit, Size = 12)] internal struct hd { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct he { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct hg { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct rq { }
        [StructLayout(LayoutKind.Explicit, Size = 12)] internal struct rr { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct rs { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct rt { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct ut { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct ux { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct uy { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct uz { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct AllocatorHolderWrapper { }

        /// <summary>
        /// A range of uints: begin at 0, end at 4.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 8)] internal struct mp { }
        [StructLayout(LayoutKind.Explicit, Size = 8)] internal struct mr { }

        internal struct hi { }
        internal struct bh { }
        internal struct null_t { }
        internal struct empty_t { }

        /// <summary>
        /// The eka variant: the type tag at 0 and the payload at 8.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 40)]
        internal struct variant_t
        {
            internal enum valtype_t
            {
            }

            internal struct clear_visitor
            {
            }
        }
    }
}
