internal partial class Module1
{
    internal static unsafe bool StringEquals(eka.types.wide_string_t* str, g.fa* literal)
    {
        // Equality means CompareWideString returned zero. Any non-zero result, of either sign,
        // counts as not equal.
        return CompareWideString(str, (char*)literal) == 0;
    }

    /// <summary>
    /// Same rule as the g.fa overload, applied to a g.aao literal: the literal's address is
    /// reinterpreted as a char pointer, so it must point at wide characters that CompareWideString
    /// can read.
    /// </summary>
    internal static unsafe bool StringEquals(eka.types.wide_string_t* str, g.aao* literal)
    {
        return CompareWideString(str, (char*)literal) == 0;
    }

    internal static unsafe bool Clone(ksn_threat_stat.KsnAmsiDetectInfo* from, ksn_threat_stat.KsnAmsiDetectInfo* to, void* pool)
    {
        // The pool is not used, and the result is always true. Note the argument order: the target
        // comes first for Assign.
        Assign(to, from);
        return true;
    }

    internal static unsafe bool Clone(ksn_threat_stat.KsnRevokedDetectInfo* from, ksn_threat_stat.KsnRevokedDetectInfo* to, void* pool)
    {
        Assign(to, from);
        return true;
    }

    internal static unsafe bool Clone(ksn_threat_stat.KsnIdsEventInfo* from, ksn_threat_stat.KsnIdsEventInfo* to, void* pool)
    {
        Assign(to, from);
        return true;
    }

    /// <summary>
    /// The FA pointers are cast to the base detect-info type and copied through the base Assign.
    /// The cast is only sound when the FA type starts with the base type's layout.
    /// </summary>
    internal static unsafe bool Clone(ksn_threat_stat.KsnPdmDetectInfoFA* from, ksn_threat_stat.KsnPdmDetectInfoFA* to, void* pool)
    {
        Assign((ksn_threat_stat.KsnPdmDetectInfo*)to, (ksn_threat_stat.KsnPdmDetectInfo*)from);
        return true;
    }

    internal static unsafe bool Clone(ksn_threat_stat.KsnPdmDetectInfo* from, ksn_threat_stat.KsnPdmDetectInfo* to, void* pool)
    {
        Assign(to, from);
        return true;
    }

    internal static unsafe bool Clone(ksn_threat_stat.KsnScDetectInfo* from, ksn_threat_stat.KsnScDetectInfo* to, void* pool)
    {
        Assign(to, from);
        return true;
    }

    /// <summary>
    /// Same base-type copy as the Pdm FA clone, here through the Wav base type. The cast holds only
    /// if KsnWavDetectInfoFA begins with the KsnWavDetectInfo layout.
    /// </summary>
    internal static unsafe bool Clone(ksn_threat_stat.KsnWavDetectInfoFA* from, ksn_threat_stat.KsnWavDetectInfoFA* to, void* pool)
    {
        Assign((ksn_threat_stat.KsnWavDetectInfo*)to, (ksn_threat_stat.KsnWavDetectInfo*)from);
        return true;
    }

    internal static unsafe bool Clone(ksn_threat_stat.KsnWavDetectInfo* from, ksn_threat_stat.KsnWavDetectInfo* to, void* pool)
    {
        Assign(to, from);
        return true;
    }

    /// <summary>
    /// Same base-type copy, through the Mav base type. The result is always true.
    /// </summary>
    internal static unsafe bool Clone(ksn_threat_stat.KsnMavDetectInfoFA* from, ksn_threat_stat.KsnMavDetectInfoFA* to, void* pool)
    {
        Assign((ksn_threat_stat.KsnMavDetectInfo*)to, (ksn_threat_stat.KsnMavDetectInfo*)from);
        return true;
    }

    internal static unsafe bool Clone(ksn_threat_stat.KsnMavDetectInfo* from, ksn_threat_stat.KsnMavDetectInfo* to, void* pool)
    {
        Assign(to, from);
        return true;
    }

    /// <summary>
    /// Same base-type copy, through the Ods base type.
    /// </summary>
    internal static unsafe bool Clone(ksn_threat_stat.KsnOdsDetectInfoFA* from, ksn_threat_stat.KsnOdsDetectInfoFA* to, void* pool)
    {
        Assign((ksn_threat_stat.KsnOdsDetectInfo*)to, (ksn_threat_stat.KsnOdsDetectInfo*)from);
        return true;
    }

    internal static unsafe bool Clone(ksn_threat_stat.KsnOdsDetectInfo* from, ksn_threat_stat.KsnOdsDetectInfo* to, void* pool)
    {
        Assign(to, from);
        return true;
    }

    /// <summary>
    /// Same base-type copy, through the Oas base type.
    /// </summary>
    internal static unsafe bool Clone(ksn_threat_stat.KsnOasDetectInfoFA* from, ksn_threat_stat.KsnOasDetectInfoFA* to, void* pool)
    {
        Assign((ksn_threat_stat.KsnOasDetectInfo*)to, (ksn_threat_stat.KsnOasDetectInfo*)from);
        return true;
    }

    internal static unsafe bool Clone(ksn_threat_stat.KsnOasDetectInfo* from, ksn_threat_stat.KsnOasDetectInfo* to, void* pool)
    {
        Assign(to, from);
        return true;
    }

    /// <summary>
    /// Does the same two-part copy as Assign(CommonHeader*, CommonHeader*) further down, but
    /// reports success as true instead of returning the target.
    /// </summary>
    internal static unsafe bool Clone(ksn_threat_stat.CommonHeader* from, ksn_threat_stat.CommonHeader* to, void* pool)
    {
        AssignNarrowString((eka.types.narrow_string_t*)to, (eka.types.narrow_string_t*)from);
        // The second part of the header lives 32 bytes in. It is copied separately from the first
        // part, which AssignNarrowString handles.
        eka.types.narrow_string_t* source = (eka.types.narrow_string_t*)((byte*)from + 32);
        eka.types.narrow_string_t* target = (eka.types.narrow_string_t*)((byte*)to + 32);
        // The identity test skips AssignFrom when from and to are the same header.
        // AssignNarrowString on the first part runs either way, so a self-clone still calls it.
        if (target != source)
        {
            AssignFrom(target, source);
        }
        return true;
    }

    /// <summary>
    /// The FA Assign overloads forward to the base-type Assign and return the target, so a caller
    /// can chain another call on the result.
    /// </summary>
    internal static unsafe ksn_threat_stat.KsnPdmDetectInfoFA* Assign(ksn_threat_stat.KsnPdmDetectInfoFA* target, ksn_threat_stat.KsnPdmDetectInfoFA* source)
    {
        Assign((ksn_threat_stat.KsnPdmDetectInfo*)target, (ksn_threat_stat.KsnPdmDetectInfo*)source);
        return target;
    }

    /// <summary>
    /// Same forwarding as the Pdm FA overload, through the Wav base type; the target pointer comes
    /// back unchanged.
    /// </summary>
    internal static unsafe ksn_threat_stat.KsnWavDetectInfoFA* Assign(ksn_threat_stat.KsnWavDetectInfoFA* target, ksn_threat_stat.KsnWavDetectInfoFA* source)
    {
        Assign((ksn_threat_stat.KsnWavDetectInfo*)target, (ksn_threat_stat.KsnWavDetectInfo*)source);
        return target;
    }

    internal static unsafe ksn_threat_stat.KsnMavDetectInfoFA* Assign(ksn_threat_stat.KsnMavDetectInfoFA* target, ksn_threat_stat.KsnMavDetectInfoFA* source)
    {
        Assign((ksn_threat_stat.KsnMavDetectInfo*)target, (ksn_threat_stat.KsnMavDetectInfo*)source);
        return target;
    }

    internal static unsafe ksn_threat_stat.KsnOdsDetectInfoFA* Assign(ksn_threat_stat.KsnOdsDetectInfoFA* target, ksn_threat_stat.KsnOdsDetectInfoFA* source)
    {
        Assign((ksn_threat_stat.KsnOdsDetectInfo*)target, (ksn_threat_stat.KsnOdsDetectInfo*)source);
        return target;
    }

    internal static unsafe ksn_threat_stat.KsnOasDetectInfoFA* Assign(ksn_threat_stat.KsnOasDetectInfoFA* target, ksn_threat_stat.KsnOasDetectInfoFA* source)
    {
        Assign((ksn_threat_stat.KsnOasDetectInfo*)target, (ksn_threat_stat.KsnOasDetectInfo*)source);
        return target;
    }

    /// <summary>
    /// Copies a header in two parts. The narrow string at offset 0 goes through AssignNarrowString
    /// with no self check. The block at byte 32 goes through AssignFrom, but only when target and
    /// source differ. If target equals source, only the first call runs, and target is returned.
    /// </summary>
    internal static unsafe ksn_threat_stat.CommonHeader* Assign(ksn_threat_stat.CommonHeader* target, ksn_threat_stat.CommonHeader* source)
    {
        AssignNarrowString((eka.types.narrow_string_t*)target, (eka.types.narrow_string_t*)source);
        eka.types.narrow_string_t* sourceList = (eka.types.narrow_string_t*)((byte*)source + 32);
        eka.types.narrow_string_t* targetList = (eka.types.narrow_string_t*)((byte*)target + 32);
        if (targetList != sourceList)
        {
            AssignFrom(targetList, sourceList);
        }
        return target;
    }

    /// <summary>
    /// Stores the element's address, not its value, in the holder's first pointer slot. The element
    /// must therefore outlive the holder.
    /// </summary>
    internal static unsafe eka.vector_detail.uint_element_ref* InitElementHolder(eka.vector_detail.uint_element_ref* holder, uint* element)
    {
        *(uint**)holder = element;
        return holder;
    }

    /// <summary>
    /// Writes the handle into the holder's first pointer slot. GetInstanceHandle reads that same
    /// slot back, so a set followed by a get returns the same handle.
    /// </summary>
    internal static unsafe void SetInstanceHandle(eka.detail.instance_handle* holder, HINSTANCE__* handle)
    {
        *(HINSTANCE__**)holder = handle;
    }

    internal static unsafe HINSTANCE__* GetInstanceHandle(eka.detail.instance_handle* holder)
    {
        return *(HINSTANCE__**)holder;
    }

    /// <summary>
    /// Reinterprets the holder's storage as an md5_t with no copy, so writes through the result
    /// change the holder itself.
    /// </summary>
    internal static unsafe eka.hash.md5_t* AsMd5(eka.md5_holder* value)
    {
        return (eka.hash.md5_t*)value;
    }

    /// <summary>
    /// Same reinterpretation for an md5_buffer; the returned pointer aliases the buffer's storage.
    /// </summary>
    internal static unsafe eka.hash.md5_t* AsMd5(eka.md5_buffer* value)
    {
        return (eka.hash.md5_t*)value;
    }

    internal static unsafe void* AsVoidPointer(eka.md5_buffer* value)
    {
        return (void*)value;
    }

    /// <summary>
    /// The width is the 32-bit int at byte 4 of the options. It is passed with the value to
    /// WriteUnsignedInRadix, and the last two arguments are fixed at zero. Because of the cast, a
    /// negative width such as -1 arrives as 4294967295.
    /// </summary>
    internal static unsafe uint FormatUnsignedInt(eka.types.wide_string_t* os, eka.stream.format_options_t* options, uint value)
    {
        int width = *(int*)((byte*)options + 4);
        return WriteUnsignedInRadix(os, options, value, (uint)width, 0, 0u);
    }

    /// <summary>
    /// The body matches FormatUnsignedInt: it takes the same uint value and the same width at byte
    /// 4 of the options.
    /// </summary>
    internal static unsafe uint FormatUnsignedLong(eka.types.wide_string_t* os, eka.stream.format_options_t* options, uint value)
    {
        int width = *(int*)((byte*)options + 4);
        return WriteUnsignedInRadix(os, options, value, (uint)width, 0, 0u);
    }

    internal static unsafe uint FormatChar(eka.types.wide_string_t* os, eka.stream.format_options_t* options, sbyte value)
    {
        return AppendFill(os, 1u, (char)value);
    }

    /// <summary>
    /// Returns CompareWideString's result untouched, so callers can use its sign for ordering.
    /// StringEquals only tests this value against zero.
    /// </summary>
    internal static unsafe int CompareString(eka.types.wide_string_t* str, g.fa* literal)
    {
        return CompareWideString(str, (char*)literal);
    }

    internal static unsafe int CompareString(eka.types.wide_string_t* str, g.aao* literal)
    {
        return CompareWideString(str, (char*)literal);
    }

    /// <summary>
    /// The path object's own address is handed out as its character data. The status is always 0.
    /// outPath is written without a check, so it must not be null.
    /// </summary>
    internal static unsafe int GetPathPointer(g.fr* inPath, char** outPath)
    {
        *outPath = (char*)inPath;
        return 0;
    }

    /// <summary>
    /// Identity pass-through; the returned pointer is the argument.
    /// </summary>
    internal static unsafe char* PassPath(char* path)
    {
        return path;
    }

    /// <summary>
    /// Same as the g.fr overload: *outPath receives the path's own address, and the result is 0.
    /// outPath must not be null.
    /// </summary>
    internal static unsafe int GetPathPointer(g.fp* inPath, char** outPath)
    {
        *outPath = (char*)inPath;
        return 0;
    }

    /// <summary>
    /// The stream's first slot holds the wide string being written to, and its format options start
    /// at byte 4. Both are handed to WriteWideStringRefFormatted, and os is returned so further
    /// Print calls can chain.
    /// </summary>
    internal static unsafe eka.stream.wide_format_stream* Print(eka.stream.wide_format_stream* os, eka.wide_string_ref* arg)
    {
        WriteWideStringRefFormatted(*(eka.types.wide_string_t**)os, (eka.stream.format_options_t*)((byte*)os + 4), arg);
        return os;
    }

    /// <summary>
    /// The Forward overloads all return their argument unchanged, with no copy or cast.
    /// </summary>
    internal static unsafe ksn_threat_stat.KsnAmsiDetectInfo* Forward(ksn_threat_stat.KsnAmsiDetectInfo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ksn_threat_stat.KsnRevokedDetectInfo* Forward(ksn_threat_stat.KsnRevokedDetectInfo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ksn_threat_stat.KsnIdsEventInfo* Forward(ksn_threat_stat.KsnIdsEventInfo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ksn_threat_stat.KsnPdmDetectInfoFA* Forward(ksn_threat_stat.KsnPdmDetectInfoFA* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ksn_threat_stat.KsnPdmDetectInfo* Forward(ksn_threat_stat.KsnPdmDetectInfo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ksn_threat_stat.KsnScDetectInfo* Forward(ksn_threat_stat.KsnScDetectInfo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ksn_threat_stat.KsnWavDetectInfoFA* Forward(ksn_threat_stat.KsnWavDetectInfoFA* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ksn_threat_stat.KsnWavDetectInfo* Forward(ksn_threat_stat.KsnWavDetectInfo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ksn_threat_stat.KsnMavDetectInfoFA* Forward(ksn_threat_stat.KsnMavDetectInfoFA* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ksn_threat_stat.KsnMavDetectInfo* Forward(ksn_threat_stat.KsnMavDetectInfo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ksn_threat_stat.KsnOdsDetectInfoFA* Forward(ksn_threat_stat.KsnOdsDetectInfoFA* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ksn_threat_stat.KsnOdsDetectInfo* Forward(ksn_threat_stat.KsnOdsDetectInfo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ksn_threat_stat.KsnOasDetectInfoFA* Forward(ksn_threat_stat.KsnOasDetectInfoFA* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ksn_threat_stat.KsnOasDetectInfo* Forward(ksn_threat_stat.KsnOasDetectInfo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ksn_threat_stat.CommonHeader* Forward(ksn_threat_stat.CommonHeader* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ksn_threat_stat.verdict_info_t* Forward(ksn_threat_stat.verdict_info_t* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// GetStructTypeId1 through GetStructTypeId5 all return the same constant.
    /// </summary>
    internal static uint GetStructTypeId1()
    {
        return 537133184u;
    }

    internal static uint GetStructTypeId2()
    {
        return 537133184u;
    }

    internal static uint GetStructTypeId3()
    {
        return 537133184u;
    }

    internal static uint GetStructTypeId4()
    {
        return 537133184u;
    }

    internal static uint GetStructTypeId5()
    {
        return 537133184u;
    }

    /// <summary>
    /// Same behaviour as GetPathPointer: the path's address becomes the char pointer, the result is
    /// always 0, and outPath must be non-null.
    /// </summary>
    internal static unsafe int ConvertPath(g.fp* inPath, char** outPath)
    {
        *outPath = (char*)inPath;
        return 0;
    }

    internal static unsafe int ConvertPath(g.fr* inPath, char** outPath)
    {
        *outPath = (char*)inPath;
        return 0;
    }

    /// <summary>
    /// Reads the interface pointer stored in the holder's first slot. AccessMetaInfoProvider below
    /// reads the same slot and returns the same value.
    /// </summary>
    internal static unsafe eka.IMetaInfoProvider* GetMetaInfoProvider(eka.objptr_IMetaInfoProvider* holder)
    {
        return *(eka.IMetaInfoProvider**)holder;
    }

    /// <summary>
    /// Checks whether count uints fit in the spare space. The int at byte 4 is taken as the used
    /// end and the int at byte 8 as the capacity end. Their byte difference is compared with count
    /// * 4.
    /// </summary>
    internal static unsafe bool HasCapacity(eka.types.vector_uint32* buffer, uint count)
    {
        // The bound from GetMaxElementCount (1073741823) keeps count << 2 from wrapping:
        // 1073741823 << 2 = 4294967292, which still fits in a uint.
        if (count > GetMaxElementCount(buffer))
        {
            return false;
        }
        else
        {
            // Example: fields of 100 and 140 give 40 spare bytes. A count of 10 needs 40 bytes, so
            // the result is true; a count of 11 needs 44, so the result is false.
            return (uint)(*(int*)((byte*)buffer + 8) - *(int*)((byte*)buffer + 4)) >= count << 2;
        }
    }

    internal static unsafe eka.IMetaInfoProvider* AccessMetaInfoProvider(eka.objptr_IMetaInfoProvider* holder)
    {
        return *(eka.IMetaInfoProvider**)holder;
    }

    /// <summary>
    /// A constant, independent of the buffer. It equals 2^30 - 1, the largest count whose byte size
    /// (count * 4) fits in 32 bits.
    /// </summary>
    internal static unsafe uint GetMaxElementCount(eka.types.vector_uint32* buffer)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Returns the same value as the tagless CompareString for the same string and literal.
    /// </summary>
    internal static unsafe int CompareString(eka.string_compare_tag tag, eka.types.wide_string_t* str, g.fa* literal)
    {
        return CompareWideString(str, (char*)literal);
    }

    internal static unsafe int CompareString(eka.string_compare_tag tag, eka.types.wide_string_t* str, g.aao* literal)
    {
        return CompareWideString(str, (char*)literal);
    }

    /// <summary>
    /// Same width handling as FormatUnsignedInt: the int at byte 4 of the options becomes the
    /// width, and the last two arguments are zero.
    /// </summary>
    internal static unsafe uint FormatUnsignedValue(eka.types.wide_string_t* os, eka.stream.format_options_t* options, uint value)
    {
        int width = *(int*)((byte*)options + 4);
        return WriteUnsignedInRadix(os, options, value, (uint)width, 0, 0u);
    }

    /// <summary>
    /// Same single-character append as FormatChar, with the same sign extension of negative sbyte
    /// values.
    /// </summary>
    internal static unsafe uint FormatCharValue(eka.types.wide_string_t* os, eka.stream.format_options_t* options, sbyte value)
    {
        return AppendFill(os, 1u, (char)value);
    }

    /// <summary>
    /// Dereferences once; path must be non-null.
    /// </summary>
    internal static unsafe char* ReadPathPointer(char** path)
    {
        return *path;
    }

    internal static unsafe Enterprise.AmPDK.Interop.ScanContextImpl* AddressOf(Enterprise.AmPDK.Interop.ScanContextImpl* @object)
    {
        return @object;
    }

    /// <summary>
    /// Lays out the holder as three fields: the object pointer at offset 0, the descriptor at byte
    /// 4, and an allocator holder at byte 8 filled by AttachAllocator with a default attach_ref_t.
    /// The 4-byte spacing assumes 4-byte pointers.
    /// </summary>
    internal static unsafe eka.descrptr_KsnDetectInfo* InitSerObject(eka.descrptr_KsnDetectInfo* holder, ksn_threat_stat.KsnRevokedDetectInfo* objectPtr, eka.SerObjDescriptor* descr, eka.IAllocator* allocator)
    {
        *(void**)holder = objectPtr;
        *(eka.SerObjDescriptor**)((byte*)holder + 4) = descr;
        AttachAllocator((eka.objptr_IAllocator*)((byte*)holder + 8), default(eka.attach_ref_t), allocator);
        return holder;
    }

    /// <summary>
    /// Same three-field layout as the revoked-detect overload; only the object type differs.
    /// </summary>
    internal static unsafe eka.descrptr_KsnDetectInfo* InitSerObject(eka.descrptr_KsnDetectInfo* holder, ksn_threat_stat.KsnOasDetectInfo* objectPtr, eka.SerObjDescriptor* descr, eka.IAllocator* allocator)
    {
        *(void**)holder = objectPtr;
        *(eka.SerObjDescriptor**)((byte*)holder + 4) = descr;
        AttachAllocator((eka.objptr_IAllocator*)((byte*)holder + 8), default(eka.attach_ref_t), allocator);
        return holder;
    }

    /// <summary>
    /// Same layout: the object at 0, the descriptor at 4, and the allocator attached at 8.
    /// </summary>
    internal static unsafe eka.descrptr_KsnDetectInfo* InitSerObject(eka.descrptr_KsnDetectInfo* holder, ksn_threat_stat.KsnOdsDetectInfo* objectPtr, eka.SerObjDescriptor* descr, eka.IAllocator* allocator)
    {
        *(void**)holder = objectPtr;
        *(eka.SerObjDescriptor**)((byte*)holder + 4) = descr;
        AttachAllocator((eka.objptr_IAllocator*)((byte*)holder + 8), default(eka.attach_ref_t), allocator);
        return holder;
    }

    /// <summary>
    /// Same layout for Mav detect info; the holder is returned for chaining.
    /// </summary>
    internal static unsafe eka.descrptr_KsnDetectInfo* InitSerObject(eka.descrptr_KsnDetectInfo* holder, ksn_threat_stat.KsnMavDetectInfo* objectPtr, eka.SerObjDescriptor* descr, eka.IAllocator* allocator)
    {
        *(void**)holder = objectPtr;
        *(eka.SerObjDescriptor**)((byte*)holder + 4) = descr;
        AttachAllocator((eka.objptr_IAllocator*)((byte*)holder + 8), default(eka.attach_ref_t), allocator);
        return holder;
    }

    /// <summary>
    /// Returns the path object's address as its character data, as GetPathPointer does, but without
    /// a status code.
    /// </summary>
    internal static unsafe char* GetPathChars(g.fp* path)
    {
        return (char*)path;
    }

    internal static unsafe char* GetPathChars(g.fr* path)
    {
        return (char*)path;
    }

    /// <summary>
    /// Zeroes only the first 32-bit field, which is where InitRange keeps the begin pointer.
    /// </summary>
    internal static unsafe void InitEmptyRange(eka.uint_range* range)
    {
        *(int*)range = 0;
    }

    /// <summary>
    /// Does nothing. The range holds only raw pointers set by InitRange, and owns nothing to
    /// release.
    /// </summary>
    internal static unsafe void DestroyRangeHolder(eka.uint_range* range)
    {
    }

    /// <summary>
    /// Stores begin at offset 0 and end at byte 4. The range refers to the caller's memory and does
    /// not own it.
    /// </summary>
    internal static unsafe eka.uint_range* InitRange(eka.uint_range* range, uint* begin, uint* end)
    {
        *(uint**)range = begin;
        *(uint**)((byte*)range + 4) = end;
        return range;
    }

    /// <summary>
    /// Checks the first field, the begin pointer that AllocateBuffer stores. A buffer whose
    /// allocation returned null reports false.
    /// </summary>
    internal static unsafe bool HasBuffer(eka.uint_temp_buffer* buffer)
    {
        return *(int*)buffer != 0;
    }

    /// <summary>
    /// Frees only when begin is non-null. The count is rebuilt from the byte distance between end
    /// and begin shifted right by 2. For example, 40 bytes become 10 uints, which are passed with
    /// the allocator at byte 8 to AbiFreeUInts.
    /// </summary>
    internal static unsafe void FreeBuffer(eka.uint_temp_buffer* buffer)
    {
        uint* begin = *(uint**)buffer;
        if (begin != null)
        {
            uint* end = *(uint**)((byte*)buffer + 4);
            AbiFreeUInts(*(eka.abi_v1_allocator**)((byte*)buffer + 8), begin, (uint)((int)((byte*)end - (byte*)begin) >> 2));
        }
    }

    /// <summary>
    /// Fills the buffer's three fields in the order FreeBuffer reads them: begin at 0, end at byte
    /// 4, allocator at byte 8. Pointer arithmetic on uint* puts end 4 * count bytes past begin, so
    /// count 10 puts end 40 bytes on.
    /// </summary>
    internal static unsafe eka.uint_temp_buffer* AllocateBuffer(eka.uint_temp_buffer* buffer, eka.abi_v1_allocator* allocator, uint count)
    {
        uint* begin = AbiAllocateUInts(allocator, count);
        *(uint**)buffer = begin;
        *(uint**)((byte*)buffer + 4) = begin + count;
        *(eka.abi_v1_allocator**)((byte*)buffer + 8) = allocator;
        return buffer;
    }

    /// <summary>
    /// The numbered GetVectorHelper methods all return null, and the matching GetVectorFlags
    /// methods all return 0.
    /// </summary>
    internal static unsafe eka.SerVectorHelper* GetVectorHelper1()
    {
        return null;
    }

    internal static uint GetVectorFlags1()
    {
        return 0u;
    }

    /// <summary>
    /// GetValueTypeId1 to GetValueTypeId3 all return one shared constant.
    /// </summary>
    internal static uint GetValueTypeId1()
    {
        return 16384u;
    }

    internal static uint GetValueTypeId2()
    {
        return 16384u;
    }

    internal static unsafe eka.SerVectorHelper* GetVectorHelper2()
    {
        return null;
    }

    internal static uint GetVectorFlags2()
    {
        return 0u;
    }

    internal static unsafe eka.SerVectorHelper* GetVectorHelper3()
    {
        return null;
    }

    internal static uint GetVectorFlags3()
    {
        return 0u;
    }

    internal static uint GetValueTypeId3()
    {
        return 16384u;
    }

    /// <summary>
    /// GetArrayTypeId1 and GetArrayTypeId2 return one constant that differs from the value type
    /// ids.
    /// </summary>
    internal static uint GetArrayTypeId1()
    {
        return 536936448u;
    }

    internal static unsafe eka.SerVectorHelper* GetVectorHelper4()
    {
        return null;
    }

    internal static uint GetVectorFlags4()
    {
        return 0u;
    }

    internal static uint GetArrayTypeId2()
    {
        return 536936448u;
    }

    internal static unsafe eka.SerVectorHelper* GetVectorHelper5()
    {
        return null;
    }

    internal static uint GetVectorFlags5()
    {
        return 0u;
    }

    internal static unsafe eka.SerVectorHelper* GetVectorHelper6()
    {
        return null;
    }

    internal static uint GetVectorFlags6()
    {
        return 0u;
    }

    internal static unsafe eka.SerVectorHelper* GetVectorHelper7()
    {
        return null;
    }

    internal static uint GetVectorFlags7()
    {
        return 0u;
    }

    internal static unsafe eka.SerVectorHelper* GetVectorHelper8()
    {
        return null;
    }

    internal static uint GetVectorFlags8()
    {
        return 0u;
    }

    /// <summary>
    /// Passes a plain char pointer straight through, so the result carries CompareWideString's sign
    /// as well as equality.
    /// </summary>
    internal static unsafe int CompareString(eka.types.wide_string_t* str, char* other)
    {
        return CompareWideString(str, other);
    }

    /// <summary>
    /// Reads the length stored at byte 4. InitFromString writes this field, and GetData reads the
    /// pointer beside it at offset 0.
    /// </summary>
    internal static unsafe uint GetLength(eka.wide_string_ref* array)
    {
        return *(uint*)((byte*)array + 4);
    }

    internal static unsafe char* GetData(eka.wide_string_ref* array)
    {
        return *(char**)array;
    }

    /// <summary>
    /// A fixed 16-byte array always reports one dimension. A null size pointer returns the same
    /// error code that the item and size checks use.
    /// </summary>
    internal static unsafe int GetDimensionCount(eka.fixed_byte_array16_helper* helper, uint* size)
    {
        if (size == null)
        {
            return -2147483578;
        }
        else
        {
            *size = 1;
            return 0;
        }
    }

    internal static unsafe int GetElementDescriptor(eka.fixed_byte_array16_helper* helper, eka.SerObjDescriptor** descr)
    {
        // The result of GetElementDescriptorFor16 is passed through unchanged, and the helper
        // itself is not read.
        return GetElementDescriptorFor16(descr);
    }

    /// <summary>
    /// Checks run in order: a null vecPtr, a null item and an out-of-range idx all return one error
    /// code. A valid index yields vecPtr + idx, one byte per element, so idx 15 is the last byte
    /// and idx 16 is rejected.
    /// </summary>
    internal static unsafe int GetItem(eka.fixed_byte_array16_helper* helper, void* vecPtr, uint idx, void** item)
    {
        if (vecPtr == null)
        {
            return -2147483578;
        }
        else if (item == null)
        {
            return -2147483578;
        }
        else if (idx >= 16u)
        {
            return -2147483578;
        }
        else
        {
            *item = (byte*)vecPtr + idx;
            return 0;
        }
    }

    /// <summary>
    /// The size is always 16, whatever the bytes hold. Only null pointers are rejected.
    /// </summary>
    internal static unsafe int GetSize(eka.fixed_byte_array16_helper* helper, void* vecPtr, uint* size)
    {
        if (vecPtr == null)
        {
            return -2147483578;
        }
        else if (size == null)
        {
            return -2147483578;
        }
        else
        {
            *size = 16;
            return 0;
        }
    }

    /// <summary>
    /// A null vecPtr is rejected before the size is checked, so Resize(null, 16) still fails. Any
    /// size other than 16 gets a second error code, distinct from the null-argument code.
    /// </summary>
    internal static unsafe int Resize(eka.fixed_byte_array16_helper* helper, void* vecPtr, uint size)
    {
        if (vecPtr == null)
        {
            return -2147483578;
        }
        else if (size == 16u)
        {
            return 0;
        }
        else
        {
            return -2147483584;
        }
    }

    /// <summary>
    /// Same single-dimension report as the 16-byte helper, here for 32-byte arrays.
    /// </summary>
    internal static unsafe int GetDimensionCount(eka.fixed_byte_array32_helper* helper, uint* size)
    {
        if (size == null)
        {
            return -2147483578;
        }
        else
        {
            *size = 1;
            return 0;
        }
    }

    /// <summary>
    /// Hands back GetElementDescriptorFor32's result unchanged.
    /// </summary>
    internal static unsafe int GetElementDescriptor(eka.fixed_byte_array32_helper* helper, eka.SerObjDescriptor** descr)
    {
        return GetElementDescriptorFor32(descr);
    }

    /// <summary>
    /// Same three checks as the 16-byte GetItem, with a bound of 32: idx 31 yields byte 31, and idx
    /// 32 is rejected.
    /// </summary>
    internal static unsafe int GetItem(eka.fixed_byte_array32_helper* helper, void* vecPtr, uint idx, void** item)
    {
        if (vecPtr == null)
        {
            return -2147483578;
        }
        else if (item == null)
        {
            return -2147483578;
        }
        else if (idx >= 32u)
        {
            return -2147483578;
        }
        else
        {
            *item = (byte*)vecPtr + idx;
            return 0;
        }
    }

    /// <summary>
    /// Always reports 32 once both pointers are non-null.
    /// </summary>
    internal static unsafe int GetSize(eka.fixed_byte_array32_helper* helper, void* vecPtr, uint* size)
    {
        if (vecPtr == null)
        {
            return -2147483578;
        }
        else if (size == null)
        {
            return -2147483578;
        }
        else
        {
            *size = 32;
            return 0;
        }
    }

    /// <summary>
    /// Only 32 succeeds; any other size gets the resize error code, and a null vecPtr gets the
    /// argument error code first.
    /// </summary>
    internal static unsafe int Resize(eka.fixed_byte_array32_helper* helper, void* vecPtr, uint size)
    {
        if (vecPtr == null)
        {
            return -2147483578;
        }
        else if (size == 32u)
        {
            return 0;
        }
        else
        {
            return -2147483584;
        }
    }

    /// <summary>
    /// Same single-dimension report for 8-byte arrays.
    /// </summary>
    internal static unsafe int GetDimensionCount(eka.fixed_byte_array8_helper* helper, uint* size)
    {
        if (size == null)
        {
            return -2147483578;
        }
        else
        {
            *size = 1;
            return 0;
        }
    }

    /// <summary>
    /// Passes GetElementDescriptorFor8's result through unchanged.
    /// </summary>
    internal static unsafe int GetElementDescriptor(eka.fixed_byte_array8_helper* helper, eka.SerObjDescriptor** descr)
    {
        return GetElementDescriptorFor8(descr);
    }

    /// <summary>
    /// Same ordered checks, with a bound of 8: valid indices 0 to 7 map to byte offsets 0 to 7.
    /// </summary>
    internal static unsafe int GetItem(eka.fixed_byte_array8_helper* helper, void* vecPtr, uint idx, void** item)
    {
        if (vecPtr == null)
        {
            return -2147483578;
        }
        else if (item == null)
        {
            return -2147483578;
        }
        else if (idx >= 8u)
        {
            return -2147483578;
        }
        else
        {
            *item = (byte*)vecPtr + idx;
            return 0;
        }
    }

    /// <summary>
    /// Always reports 8 once both pointers are non-null.
    /// </summary>
    internal static unsafe int GetSize(eka.fixed_byte_array8_helper* helper, void* vecPtr, uint* size)
    {
        if (vecPtr == null)
        {
            return -2147483578;
        }
        else if (size == null)
        {
            return -2147483578;
        }
        else
        {
            *size = 8;
            return 0;
        }
    }

    /// <summary>
    /// A fixed length of 8: only a resize to 8 returns 0.
    /// </summary>
    internal static unsafe int Resize(eka.fixed_byte_array8_helper* helper, void* vecPtr, uint size)
    {
        if (vecPtr == null)
        {
            return -2147483578;
        }
        else if (size == 8u)
        {
            return 0;
        }
        else
        {
            return -2147483584;
        }
    }

    /// <summary>
    /// Free-standing form of the 8-byte dimension query with no helper argument. It has the same
    /// null check and result.
    /// </summary>
    internal static unsafe int GetDimensionCountFor8(uint* size)
    {
        if (size == null)
        {
            return -2147483578;
        }
        *size = 1;
        return 0;
    }

    /// <summary>
    /// Same ordered checks as the helper-based GetItem for 8 bytes: a null vec, a null item, then
    /// idx of 8 or more, each returning the argument error code.
    /// </summary>
    internal static unsafe int GetItemFor8(void* vec, uint idx, void** item)
    {
        if (vec == null)
        {
            return -2147483578;
        }
        if (item == null)
        {
            return -2147483578;
        }
        if (idx >= 8u)
        {
            return -2147483578;
        }
        *item = (byte*)vec + idx;
        return 0;
    }

    /// <summary>
    /// Reports 8 after the same two null checks as the helper-based GetSize.
    /// </summary>
    internal static unsafe int GetSizeFor8(void* vec, uint* size)
    {
        if (vec == null)
        {
            return -2147483578;
        }
        if (size == null)
        {
            return -2147483578;
        }
        *size = 8;
        return 0;
    }

    /// <summary>
    /// A null vec is checked first, then only size 8 succeeds; other sizes get the resize error
    /// code.
    /// </summary>
    internal static unsafe int ResizeFor8(void* vec, uint size)
    {
        if (vec == null)
        {
            return -2147483578;
        }
        if (size == 8u)
        {
            return 0;
        }
        else
        {
            return -2147483584;
        }
    }

    /// <summary>
    /// Free-standing 32-byte dimension query, matching the helper-based version.
    /// </summary>
    internal static unsafe int GetDimensionCountFor32(uint* size)
    {
        if (size == null)
        {
            return -2147483578;
        }
        *size = 1;
        return 0;
    }

    /// <summary>
    /// Bound of 32, with each element one byte from vec.
    /// </summary>
    internal static unsafe int GetItemFor32(void* vec, uint idx, void** item)
    {
        if (vec == null)
        {
            return -2147483578;
        }
        if (item == null)
        {
            return -2147483578;
        }
        if (idx >= 32u)
        {
            return -2147483578;
        }
        *item = (byte*)vec + idx;
        return 0;
    }

    /// <summary>
    /// Reports 32 after the two null checks.
    /// </summary>
    internal static unsafe int GetSizeFor32(void* vec, uint* size)
    {
        if (vec == null)
        {
            return -2147483578;
        }
        if (size == null)
        {
            return -2147483578;
        }
        *size = 32;
        return 0;
    }

    /// <summary>
    /// Only 32 is an accepted size.
    /// </summary>
    internal static unsafe int ResizeFor32(void* vec, uint size)
    {
        if (vec == null)
        {
            return -2147483578;
        }
        if (size == 32u)
        {
            return 0;
        }
        else
        {
            return -2147483584;
        }
    }

    /// <summary>
    /// Free-standing 16-byte dimension query.
    /// </summary>
    internal static unsafe int GetDimensionCountFor16(uint* size)
    {
        if (size == null)
        {
            return -2147483578;
        }
        *size = 1;
        return 0;
    }

    /// <summary>
    /// Bound of 16, with each element one byte from vec.
    /// </summary>
    internal static unsafe int GetItemFor16(void* vec, uint idx, void** item)
    {
        if (vec == null)
        {
            return -2147483578;
        }
        if (item == null)
        {
            return -2147483578;
        }
        if (idx >= 16u)
        {
            return -2147483578;
        }
        *item = (byte*)vec + idx;
        return 0;
    }

    /// <summary>
    /// Reports 16 after the two null checks.
    /// </summary>
    internal static unsafe int GetSizeFor16(void* vec, uint* size)
    {
        if (vec == null)
        {
            return -2147483578;
        }
        if (size == null)
        {
            return -2147483578;
        }
        *size = 16;
        return 0;
    }

    /// <summary>
    /// Only 16 is an accepted size.
    /// </summary>
    internal static unsafe int ResizeFor16(void* vec, uint size)
    {
        if (vec == null)
        {
            return -2147483578;
        }
        if (size == 16u)
        {
            return 0;
        }
        else
        {
            return -2147483584;
        }
    }

    /// <summary>
    /// The array refers to the caller's characters without copying them, so data must outlive it.
    /// The length from WideStringLength is stored as an int at byte 4, where GetLength reads it
    /// back as a uint.
    /// </summary>
    internal static unsafe eka.wide_string_ref* InitFromString(eka.wide_string_ref* array, char* data)
    {
        uint length = WideStringLength(data);
        *(char**)array = data;
        *(int*)((byte*)array + 4) = (int)length;
        return array;
    }

    /// <summary>
    /// Every call returns the same shared descriptor pointer.
    /// </summary>
    internal static unsafe eka.SerObjDescriptor* GetDescriptor()
    {
        return SharedSerObjDescriptor;
    }

    internal static unsafe char* ReadPathValue(char** path)
    {
        return *path;
    }

    /// <summary>
    /// Returns the object pointer as given.
    /// </summary>
    internal static unsafe Enterprise.AmPDK.Interop.ScanContextImpl* PassObject(std.bq tag, Enterprise.AmPDK.Interop.ScanContextImpl* @object, eka.mpl_v2.tag_ScanContextImpl traits)
    {
        return @object;
    }

    /// <summary>
    /// Reinterprets the path's address as its characters, like GetPathChars.
    /// </summary>
    internal static unsafe char* GetPathText(g.fp* path)
    {
        return (char*)path;
    }

    internal static unsafe char* GetPathText(g.fr* path)
    {
        return (char*)path;
    }

    /// <summary>
    /// Does nothing. uint elements need no destruction.
    /// </summary>
    internal static unsafe void DestroyRange(uint* begin, uint* end)
    {
    }

    /// <summary>
    /// Returns the pointer to the smaller value. On a tie the right pointer wins: 5 and 5 give
    /// right, 3 and 7 give left, 9 and 2 give right.
    /// </summary>
    internal static unsafe uint* MinOfPreferSecond(uint* left, uint* right)
    {
        if (*left >= *right)
        {
            return right;
        }
        else
        {
            return left;
        }
    }

    /// <summary>
    /// Always reports 8. Unlike GetSizeFor8 there is no null check, so sizeOut must be non-null.
    /// </summary>
    internal static unsafe int GetContainerSize(g.byte_array_8_const* container, uint* sizeOut)
    {
        *sizeOut = 8;
        return 0;
    }

    /// <summary>
    /// No bounds check: index must already be below 8, since the result is just the container's
    /// address plus index bytes.
    /// </summary>
    internal static unsafe int GetContainerItem(g.byte_array_8* container, uint index, void** item)
    {
        *item = (byte*)container + index;
        return 0;
    }

    /// <summary>
    /// A size of 8 is the only one accepted. Others get the resize error code, as in ResizeFor8.
    /// </summary>
    internal static unsafe int ResizeContainer(g.byte_array_8* container, uint newSize)
    {
        if (newSize == 8u)
        {
            return 0;
        }
        else
        {
            return -2147483584;
        }
    }

    /// <summary>
    /// Always reports 32; sizeOut must be non-null.
    /// </summary>
    internal static unsafe int GetContainerSize(g.byte_array_32_const* container, uint* sizeOut)
    {
        *sizeOut = 32;
        return 0;
    }

    /// <summary>
    /// No bounds check here: the caller must keep index below 32.
    /// </summary>
    internal static unsafe int GetContainerItem(g.byte_array_32* container, uint index, void** item)
    {
        *item = (byte*)container + index;
        return 0;
    }

    /// <summary>
    /// Accepts only 32.
    /// </summary>
    internal static unsafe int ResizeContainer(g.byte_array_32* container, uint newSize)
    {
        if (newSize == 32u)
        {
            return 0;
        }
        else
        {
            return -2147483584;
        }
    }

    /// <summary>
    /// Always reports 16; sizeOut must be non-null.
    /// </summary>
    internal static unsafe int GetContainerSize(g.byte_array_16_const* container, uint* sizeOut)
    {
        *sizeOut = 16;
        return 0;
    }

    /// <summary>
    /// No bounds check: index must stay below 16.
    /// </summary>
    internal static unsafe int GetContainerItem(g.byte_array_16* container, uint index, void** item)
    {
        *item = (byte*)container + index;
        return 0;
    }

    /// <summary>
    /// Accepts only 16.
    /// </summary>
    internal static unsafe int ResizeContainer(g.byte_array_16* container, uint newSize)
    {
        if (newSize == 16u)
        {
            return 0;
        }
        else
        {
            return -2147483584;
        }
    }

    /// <summary>
    /// Single dereference; range must be non-null.
    /// </summary>
    internal static unsafe char* ReadRangePointer(char** range)
    {
        return *range;
    }

    /// <summary>
    /// The range object's address is its first character.
    /// </summary>
    internal static unsafe char* GetRangeBegin(g.fp* range)
    {
        return (char*)range;
    }

    internal static unsafe char* GetRangeBegin(g.fr* range)
    {
        return (char*)range;
    }

    /// <summary>
    /// Does nothing; there is nothing to destroy for uint elements.
    /// </summary>
    internal static unsafe void DestroyElements(uint* begin, uint* end)
    {
    }

    internal static unsafe char* ReadPointer(char** pointer)
    {
        return *pointer;
    }

    /// <summary>
    /// Returns the range object's own address as char data.
    /// </summary>
    internal static unsafe char* GetRangeData(g.fp* range)
    {
        return (char*)range;
    }

    internal static unsafe char* GetRangeData(g.fr* range)
    {
        return (char*)range;
    }

    /// <summary>
    /// Does nothing, like DestroyElements and DestroyRange.
    /// </summary>
    internal static unsafe void DestroyValues(uint* begin, uint* end)
    {
    }

    internal static unsafe char* PassChars(char* text)
    {
        return text;
    }

    /// <summary>
    /// Same reinterpretation of the object's address as characters.
    /// </summary>
    internal static unsafe char* ToCharPointer(g.fp* text)
    {
        return (char*)text;
    }

    internal static unsafe char* ToCharPointer(g.fr* text)
    {
        return (char*)text;
    }

    /// <summary>
    /// Zeroes the holder's first 32-bit slot so it starts out empty. GetStatSenderAddress then
    /// exposes that slot for an out-parameter call to fill, and GetStatSender reads it.
    /// </summary>
    internal static unsafe eka.objptr_IKsnStatSenderEx* InitStatSenderPtr(eka.objptr_IKsnStatSenderEx* holder)
    {
        *(int*)holder = 0;
        return holder;
    }

    /// <summary>
    /// Returns the slot's address, not its contents, so a callee can write a sender pointer into
    /// the holder.
    /// </summary>
    internal static unsafe ksn.IKsnStatSenderEx** GetStatSenderAddress(eka.objptr_IKsnStatSenderEx* holder)
    {
        return (ksn.IKsnStatSenderEx**)holder;
    }

    /// <summary>
    /// Zeroes the first slot so the holder starts empty before GetInfoUpdaterAddress hands out its
    /// address.
    /// </summary>
    internal static unsafe eka.objptr_IKsnSendInfoUpdater* InitInfoUpdaterPtr(eka.objptr_IKsnSendInfoUpdater* holder)
    {
        *(int*)holder = 0;
        return holder;
    }

    /// <summary>
    /// Exposes the holder's slot for a callee to fill with the updater pointer.
    /// </summary>
    internal static unsafe ksn.IKsnSendInfoUpdater** GetInfoUpdaterAddress(eka.objptr_IKsnSendInfoUpdater* holder)
    {
        return (ksn.IKsnSendInfoUpdater**)holder;
    }

    /// <summary>
    /// Reads the sender pointer from the first slot. It is zero if nothing has filled the holder
    /// since InitStatSenderPtr.
    /// </summary>
    internal static unsafe ksn.IKsnStatSenderEx* GetStatSender(eka.objptr_IKsnStatSenderEx* holder)
    {
        return *(ksn.IKsnStatSenderEx**)holder;
    }

    /// <summary>
    /// Reads the same slot as GetStatSender and returns the same value.
    /// </summary>
    internal static unsafe ksn.IKsnStatSenderEx* AccessStatSender(eka.objptr_IKsnStatSenderEx* holder)
    {
        return *(ksn.IKsnStatSenderEx**)holder;
    }

    /// <summary>
    /// A third reader of the same slot, identical in result to GetStatSender and AccessStatSender.
    /// </summary>
    internal static unsafe ksn.IKsnStatSenderEx* DereferenceStatSender(eka.objptr_IKsnStatSenderEx* holder)
    {
        return *(ksn.IKsnStatSenderEx**)holder;
    }
}
