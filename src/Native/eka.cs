using System.Runtime.InteropServices;

// The engine framework's inline types that this assembly compiles in: strings, vectors, holders,
// streams, exceptions and tags, with their 32-bit layouts. The interfaces they point to are
// declared in stubs/.
namespace eka
{
    /// <summary>
    /// objptr&lt;IAllocator&gt;: the allocator pointer at 0.
    /// </summary>
    internal unsafe struct objptr_IAllocator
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
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_IAVBasesInfoProvider { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_IDataStorageHandler { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_service_manager_IServiceManager { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_IDetectEventsSubscription { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_IKsnCheckerEx { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_ITracer { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_IStructMetaInfoRegistry { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_facade_IServiceManager { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_IServiceRegistry { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_IServiceLocator { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_IIoRecognizer { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_IFormatRecognizer { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_IMetaInfoProvider { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_IKsnStatSenderEx { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_IKsnSendInfoUpdater { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_IKsnStatSender { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_IKsnChecker { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_IAvScannerSettings { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_IMemoryCacheManagerSettings { }
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct objptr_ScanContextImpl { }

    internal unsafe struct ali
    {
        internal alh* ptr;
    }

    /// <summary>
    /// Holds the response pointer, or the stored action, at 0.
    /// </summary>
    internal unsafe struct meta_action_response_slot
    {
        internal void* ptr;
    }

    internal struct alh { }
    internal struct ry { }
    internal struct SerObjDescriptor { }
    internal struct SerVectorHelper { }
    internal struct fixed_byte_array16_helper { }
    internal struct fixed_byte_array32_helper { }
    internal struct fixed_byte_array8_helper { }

    /// <summary>
    /// anydescrptr holder: the object at 0, its descriptor at 4 and the allocator that owns the
    /// object at 8.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 12)]
    internal unsafe struct anydescrptr_holder
    {
        [FieldOffset(0)] internal void* _object_ptr;
        [FieldOffset(4)] internal SerObjDescriptor* _descriptor_ptr;
        [FieldOffset(8)] internal uint _allocator_slot;
    }

    [StructLayout(LayoutKind.Explicit, Size = 12)] internal struct descrptr_KsnDetectInfo { }
    [StructLayout(LayoutKind.Explicit, Size = 12)] internal struct descrptr_AvScannerSettings { }
    [StructLayout(LayoutKind.Explicit, Size = 12)] internal struct descrptr_EngineFacadeSettings { }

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
        [FieldOffset(20)] internal types.wide_string_t reason;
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
    [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct service_locator_strategy { }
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
    internal struct hash_mode_holder
    {
    }

    [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct md5_holder { }
    [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct md5_buffer { }

    /// <summary>
    /// A range of uints: begin at 0, end at 4.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    internal struct uint_range
    {
    }

    /// <summary>
    /// A temporary uint buffer: begin at 0, end at 4 and the allocator pointer at 8.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 12)]
    internal struct uint_temp_buffer
    {
    }

    /// <summary>
    /// A wide string reference: the characters at 0, the length at 4.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    internal struct wide_string_ref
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
    internal struct variant_object_ref
    {
    }

    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct object_error_t
    {
    }

    [StructLayout(LayoutKind.Explicit, Size = 1)] internal struct io_recognizer_flag { }
    [StructLayout(LayoutKind.Explicit, Size = 1)] internal struct format_recognizer_flag { }

    internal struct string_compare_tag { }
    internal struct iterator_unwrap_tag { }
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
        internal struct module_handle
        {
        }
    }

    namespace vector_detail
    {
        [StructLayout(LayoutKind.Explicit, Size = 4)]
        internal struct uint_element_ref
        {
        }
    }

    namespace mpl_v2
    {
        internal struct CharTraitsValue { }
        internal struct NarrowCharTag { }
        internal struct WideCharTag { }
        internal struct tag_ScanContextImpl { }
        internal struct wide_traits_tag { }
        internal struct tag_IServiceLocator { }
        internal struct tag_IAllocator { }
        internal struct tag_ITracer { }
        internal struct tag_IAVBasesInfoProvider { }
        internal struct tag_IKsnCheckerEx { }
        internal struct tag_IDetectEventsSubscription { }
        internal struct tag_service_manager_IServiceManager { }
        internal struct tag_IDataStorageHandler { }
        internal struct tag_IServiceRegistry { }
        internal struct tag_facade_IServiceManager { }
        internal struct tag_IStructMetaInfoRegistry { }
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
        internal struct instance_handle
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
        [StructLayout(LayoutKind.Explicit, Size = 28)] internal struct formatted_uint { }
        [StructLayout(LayoutKind.Explicit, Size = 28)] internal struct formatted_int { }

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
        internal struct wide_format_stream
        {
        }

        [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct fill { }
        [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct width { }

        namespace detail
        {
            [StructLayout(LayoutKind.Explicit, Size = 28)] internal struct format_stream_proxy { }
            [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct formatted_uint_value { }
            [StructLayout(LayoutKind.Explicit, Size = 4)] internal struct formatted_int_value { }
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
        internal unsafe struct wide_string_t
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
        internal unsafe struct wide_string_storage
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
        internal unsafe struct wide_buffer_view
        {
            [FieldOffset(0)] internal char* _begin;
            [FieldOffset(4)] internal uint _view_size;
            [FieldOffset(8)] internal uint _view_capacity;
        }

        /// <summary>
        /// Frees a wide block later: the block at 0, its allocator at 4 and its size at 8.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 12)]
        internal unsafe struct wide_block_deleter
        {
            [FieldOffset(0)] internal char* _data;
            [FieldOffset(4)] internal abi_v1_allocator* _alloc;
            [FieldOffset(8)] internal uint _size;
        }

        /// <summary>
        /// A range of wide characters: begin at 0, end at 4.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 8)]
        internal struct wide_char_range
        {
        }

        /// <summary>
        /// The eka narrow string: the bytes at 0, the size at 4, the capacity at 8, the allocator at
        /// 12 and an inline buffer of 16 bytes at 16 (capacity 15).
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 32)]
        internal unsafe struct narrow_string_t
        {
            [FieldOffset(0)] internal sbyte* _begin;
            [FieldOffset(4)] internal uint _size;
            [FieldOffset(8)] internal uint _capacity;
        }

        /// <summary>
        /// A view of a narrow buffer: the bytes at 0, the size at 4, the capacity at 8.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 12)]
        internal struct narrow_buffer_view
        {
            [FieldOffset(8)] internal uint _narrow_view_capacity;
        }

        /// <summary>
        /// Frees a narrow block later: the block at 0, its allocator at 4 and its size at 8.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 12)]
        internal unsafe struct narrow_block_deleter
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
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct vector_uint8 { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct vector_uint8_storage { }
        [StructLayout(LayoutKind.Explicit, Size = 12)] internal struct vector_uint8_pointers { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct he { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct hg { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct vector_uint32 { }
        [StructLayout(LayoutKind.Explicit, Size = 12)] internal struct vector_uint32_pointers { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct vector_uint32_storage { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct vector_uint32_allocator_base { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct vector_RecognitionHint { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct vector_RecognitionHint_storage { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct vector_RecognitionHint_allocator_base { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct vector_RecognitionHint_pointers { }
        [StructLayout(LayoutKind.Explicit, Size = 16)] internal struct AllocatorHolderWrapper { }

        /// <summary>
        /// A range of uints: begin at 0, end at 4.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 8)] internal struct uint_array_range { }
        [StructLayout(LayoutKind.Explicit, Size = 8)] internal struct uint_range_copy { }

        internal struct raw_storage { }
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
