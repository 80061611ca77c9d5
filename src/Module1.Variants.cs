/*
 * Gives per-type access to a tagged variant whose type tag is the int at offset 0 and whose
 * payload starts at offset 8. For each payload type there are accessors that return the payload
 * address, plus a clear routine that does nothing for plain values and raw pointers but frees
 * storage for strings, byte buffers, object references and descriptor holders. VariantClearByTag
 * switches on the tag to the same release calls, and VariantApplyClearVisitor forwards to it.
 * Alongside sit helpers for vectors stored as begin, end and capacity-end addresses with an
 * allocator at offset 12, setters for a trace stream's format word at offset 16, wrappers around a
 * stored system result code, and a few Windows helpers. No accessor checks the tag, so callers
 * must know the payload type before reading through a returned pointer.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Enterprise.AmPDK.Interop;

internal partial class Module1
{
    /// <summary>
    /// A null_t payload holds nothing to release, so this routine and the two after it have empty
    /// bodies.
    /// </summary>
    internal static unsafe void fdm(eka.types.null_t* A_0)
    {
    }

    internal static unsafe void fdn(eka.types.null_t* p)
    {
    }

    internal static unsafe void fdo(eka.types.null_t* p)
    {
    }

    /// <summary>
    /// Clearing a null_t payload frees nothing, so both the visitor and the payload pointer are
    /// ignored. VariantClearByTag also does nothing for any tag outside its five cases.
    /// </summary>
    internal static unsafe void VariantClearNull(eka.types.variant_t.clear_visitor* a, eka.types.null_t* t)
    {
    }

    /// <summary>
    /// Returns the address eight bytes past the start of the variant, which is where every accessor
    /// in this group places the payload. The four bytes at offset 0 are the tag read by
    /// VariantClearByTag. No tag check is made, so a caller that reads through this pointer must
    /// already know the variant holds a null_t.
    /// </summary>
    internal static unsafe eka.types.null_t* VariantGetNull(eka.types.variant_t* v)
    {
        return (eka.types.null_t*)((nint)v + 8);
    }

    /// <summary>
    /// Computes the same address as VariantGetNull, so either accessor can be used. For example, a
    /// variant at 0x1000 yields 0x1008 from both.
    /// </summary>
    internal static unsafe eka.types.null_t* VariantPayloadNull(eka.types.variant_t* a)
    {
        return (eka.types.null_t*)((nint)a + 8);
    }

    internal static unsafe void fds(eka.types.null_t** A_0)
    {
    }

    internal static unsafe void fdt(eka.types.null_t** p)
    {
    }

    internal static unsafe void fdu(eka.types.null_t** p)
    {
    }

    /// <summary>
    /// When the payload is a pointer to a null_t, clearing does not follow or free the pointee. The
    /// variant is not treated as owning it.
    /// </summary>
    internal static unsafe void VariantClearNullPtr(eka.types.variant_t.clear_visitor* a, eka.types.null_t** t)
    {
    }

    internal static unsafe eka.types.null_t** VariantGetNullPtr(eka.types.variant_t* v)
    {
        // The pointer itself is stored in the payload slot at offset 8, so this returns the
        // address of that slot and not the pointee.
        return (eka.types.null_t**)((nint)v + 8);
    }

    internal static unsafe eka.types.null_t** VariantPayloadNullPtr(eka.types.variant_t* a)
    {
        return (eka.types.null_t**)((nint)a + 8);
    }

    internal static unsafe void fdy(eka.types.empty_t* A_0)
    {
    }

    internal static unsafe void fdz(eka.types.empty_t* p)
    {
    }

    internal static unsafe void fea(eka.types.empty_t* p)
    {
    }

    /// <summary>
    /// An empty_t payload has nothing to release, so this clear routine does nothing.
    /// </summary>
    internal static unsafe void VariantClearEmpty(eka.types.variant_t.clear_visitor* a, eka.types.empty_t* t)
    {
    }

    /// <summary>
    /// The payload is at offset 8, the same as for every other type here. Only the cast differs, so
    /// reading through it is meaningful only when the tag says the variant holds an empty_t.
    /// </summary>
    internal static unsafe eka.types.empty_t* VariantGetEmpty(eka.types.variant_t* v)
    {
        return (eka.types.empty_t*)((nint)v + 8);
    }

    internal static unsafe eka.types.empty_t* VariantPayloadEmpty(eka.types.variant_t* a)
    {
        return (eka.types.empty_t*)((nint)a + 8);
    }

    internal static unsafe void fee(eka.types.empty_t** A_0)
    {
    }

    internal static unsafe void fef(eka.types.empty_t** p)
    {
    }

    internal static unsafe void feg(eka.types.empty_t** p)
    {
    }

    /// <summary>
    /// Clearing a stored empty_t pointer leaves the pointee alone.
    /// </summary>
    internal static unsafe void VariantClearEmptyPtr(eka.types.variant_t.clear_visitor* a, eka.types.empty_t** t)
    {
    }

    internal static unsafe eka.types.empty_t** VariantGetEmptyPtr(eka.types.variant_t* v)
    {
        return (eka.types.empty_t**)((nint)v + 8);
    }

    internal static unsafe eka.types.empty_t** VariantPayloadEmptyPtr(eka.types.variant_t* a)
    {
        return (eka.types.empty_t**)((nint)a + 8);
    }

    internal static unsafe void fek(bool* A_0)
    {
    }

    internal static unsafe void fel(bool* p)
    {
    }

    internal static unsafe void fem(bool* p)
    {
    }

    /// <summary>
    /// A bool payload owns no storage, so clearing it writes nothing. The byte stays as it was
    /// until the variant is reassigned.
    /// </summary>
    internal static unsafe void VariantClearBool(eka.types.variant_t.clear_visitor* a, bool* t)
    {
    }

    /// <summary>
    /// Returns the bool's address inside the variant, at offset 8. Writing through it changes the
    /// stored value in place, and it does not update the tag at offset 0.
    /// </summary>
    internal static unsafe bool* VariantGetBool(eka.types.variant_t* v)
    {
        return (bool*)((nint)v + 8);
    }

    internal static unsafe bool* VariantPayloadBool(eka.types.variant_t* a)
    {
        return (bool*)((nint)a + 8);
    }

    internal static unsafe void feq(bool** A_0)
    {
    }

    internal static unsafe void fer(bool** p)
    {
    }

    internal static unsafe void fes(bool** p)
    {
    }

    /// <summary>
    /// A stored bool pointer is not owned by the variant, so clearing does not touch the pointee.
    /// </summary>
    internal static unsafe void VariantClearBoolPtr(eka.types.variant_t.clear_visitor* a, bool** t)
    {
    }

    internal static unsafe bool** VariantGetBoolPtr(eka.types.variant_t* v)
    {
        return (bool**)((nint)v + 8);
    }

    internal static unsafe bool** VariantPayloadBoolPtr(eka.types.variant_t* a)
    {
        return (bool**)((nint)a + 8);
    }

    internal static unsafe void few(sbyte* A_0)
    {
    }

    internal static unsafe void fex(sbyte* p)
    {
    }

    internal static unsafe void fey(sbyte* p)
    {
    }

    /// <summary>
    /// Plain integer payloads such as this sbyte need no cleanup, and the same holds for the short,
    /// int, long and unsigned variants that follow.
    /// </summary>
    internal static unsafe void VariantClearSByte(eka.types.variant_t.clear_visitor* a, sbyte* t)
    {
    }

    /// <summary>
    /// Because all payloads start at offset 8, an sbyte written here overlaps only the first byte
    /// of the slot. The rest of the slot keeps whatever an earlier payload left there.
    /// </summary>
    internal static unsafe sbyte* VariantGetSByte(eka.types.variant_t* v)
    {
        return (sbyte*)((nint)v + 8);
    }

    internal static unsafe sbyte* VariantPayloadSByte(eka.types.variant_t* a)
    {
        return (sbyte*)((nint)a + 8);
    }

    internal static unsafe void ffc(sbyte** A_0)
    {
    }

    internal static unsafe void ffd(sbyte** p)
    {
    }

    internal static unsafe void ffe(sbyte** p)
    {
    }

    internal static unsafe void VariantClearSBytePtr(eka.types.variant_t.clear_visitor* a, sbyte** t)
    {
    }

    internal static unsafe sbyte** VariantGetSBytePtr(eka.types.variant_t* v)
    {
        return (sbyte**)((nint)v + 8);
    }

    internal static unsafe sbyte** VariantPayloadSBytePtr(eka.types.variant_t* a)
    {
        return (sbyte**)((nint)a + 8);
    }

    internal static unsafe void ffi(short* A_0)
    {
    }

    internal static unsafe void ffj(short* p)
    {
    }

    internal static unsafe void ffk(short* p)
    {
    }

    /// <summary>
    /// Nothing to release for a short.
    /// </summary>
    internal static unsafe void VariantClearShort(eka.types.variant_t.clear_visitor* a, short* t)
    {
    }

    internal static unsafe short* VariantGetShort(eka.types.variant_t* v)
    {
        return (short*)((nint)v + 8);
    }

    internal static unsafe short* VariantPayloadShort(eka.types.variant_t* a)
    {
        return (short*)((nint)a + 8);
    }

    internal static unsafe void ffo(short** A_0)
    {
    }

    internal static unsafe void ffp(short** p)
    {
    }

    internal static unsafe void ffq(short** p)
    {
    }

    internal static unsafe void VariantClearShortPtr(eka.types.variant_t.clear_visitor* a, short** t)
    {
    }

    internal static unsafe short** VariantGetShortPtr(eka.types.variant_t* v)
    {
        return (short**)((nint)v + 8);
    }

    internal static unsafe short** VariantPayloadShortPtr(eka.types.variant_t* a)
    {
        return (short**)((nint)a + 8);
    }

    internal static unsafe void ffu(int* A_0)
    {
    }

    internal static unsafe void ffv(int* p)
    {
    }

    internal static unsafe void ffw(int* p)
    {
    }

    /// <summary>
    /// Nothing to release for an int payload.
    /// </summary>
    internal static unsafe void VariantClearInt(eka.types.variant_t.clear_visitor* a, int* t)
    {
    }

    /// <summary>
    /// Returns a pointer into the variant itself, so it stays valid only while that variant exists
    /// and keeps an int tag.
    /// </summary>
    internal static unsafe int* VariantGetInt(eka.types.variant_t* v)
    {
        return (int*)((nint)v + 8);
    }

    internal static unsafe int* VariantPayloadInt(eka.types.variant_t* a)
    {
        return (int*)((nint)a + 8);
    }

    internal static unsafe void fga(int** A_0)
    {
    }

    internal static unsafe void fgb(int** p)
    {
    }

    internal static unsafe void fgc(int** p)
    {
    }

    internal static unsafe void VariantClearIntPtr(eka.types.variant_t.clear_visitor* a, int** t)
    {
    }

    internal static unsafe int** VariantGetIntPtr(eka.types.variant_t* v)
    {
        return (int**)((nint)v + 8);
    }

    internal static unsafe int** VariantPayloadIntPtr(eka.types.variant_t* a)
    {
        return (int**)((nint)a + 8);
    }

    internal static unsafe void fgg(long* A_0)
    {
    }

    internal static unsafe void fgh(long* p)
    {
    }

    internal static unsafe void fgi(long* p)
    {
    }

    /// <summary>
    /// Nothing to release for a long payload.
    /// </summary>
    internal static unsafe void VariantClearLong(eka.types.variant_t.clear_visitor* a, long* t)
    {
    }

    /// <summary>
    /// The long occupies eight bytes starting at offset 8. Because the payload begins at offset 8
    /// rather than right after the four-byte tag, the slot keeps eight-byte alignment relative to
    /// the variant.
    /// </summary>
    internal static unsafe long* VariantGetLong(eka.types.variant_t* v)
    {
        return (long*)((nint)v + 8);
    }

    internal static unsafe long* VariantPayloadLong(eka.types.variant_t* a)
    {
        return (long*)((nint)a + 8);
    }

    internal static unsafe void fgm(long** A_0)
    {
    }

    internal static unsafe void fgn(long** p)
    {
    }

    internal static unsafe void fgo(long** p)
    {
    }

    internal static unsafe void VariantClearLongPtr(eka.types.variant_t.clear_visitor* a, long** t)
    {
    }

    internal static unsafe long** VariantGetLongPtr(eka.types.variant_t* v)
    {
        return (long**)((nint)v + 8);
    }

    internal static unsafe long** VariantPayloadLongPtr(eka.types.variant_t* a)
    {
        return (long**)((nint)a + 8);
    }

    internal static unsafe void fgs(byte* A_0)
    {
    }

    internal static unsafe void fgt(byte* p)
    {
    }

    internal static unsafe void fgu(byte* p)
    {
    }

    /// <summary>
    /// A byte payload owns nothing.
    /// </summary>
    internal static unsafe void VariantClearByte(eka.types.variant_t.clear_visitor* a, byte* t)
    {
    }

    internal static unsafe byte* VariantGetByte(eka.types.variant_t* v)
    {
        return (byte*)((nint)v + 8);
    }

    internal static unsafe byte* VariantPayloadByte(eka.types.variant_t* a)
    {
        return (byte*)((nint)a + 8);
    }

    internal static unsafe void fgy(byte** A_0)
    {
    }

    internal static unsafe void fgz(byte** p)
    {
    }

    internal static unsafe void fha(byte** p)
    {
    }

    /// <summary>
    /// A stored byte pointer is left unfreed. The by-value byte buffer case, which frees storage,
    /// is handled separately by VariantClearByteBuffer.
    /// </summary>
    internal static unsafe void VariantClearBytePtr(eka.types.variant_t.clear_visitor* a, byte** t)
    {
    }

    internal static unsafe byte** VariantGetBytePtr(eka.types.variant_t* v)
    {
        return (byte**)((nint)v + 8);
    }

    internal static unsafe byte** VariantPayloadBytePtr(eka.types.variant_t* a)
    {
        return (byte**)((nint)a + 8);
    }

    internal static unsafe void fhe(ushort* A_0)
    {
    }

    internal static unsafe void fhf(ushort* p)
    {
    }

    internal static unsafe void fhg(ushort* p)
    {
    }

    /// <summary>
    /// Nothing to release for an unsigned short.
    /// </summary>
    internal static unsafe void VariantClearUShort(eka.types.variant_t.clear_visitor* a, ushort* t)
    {
    }

    internal static unsafe ushort* VariantGetUShort(eka.types.variant_t* v)
    {
        return (ushort*)((nint)v + 8);
    }

    internal static unsafe ushort* VariantPayloadUShort(eka.types.variant_t* a)
    {
        return (ushort*)((nint)a + 8);
    }

    internal static unsafe void fhk(ushort** A_0)
    {
    }

    internal static unsafe void fhl(ushort** p)
    {
    }

    internal static unsafe void fhm(ushort** p)
    {
    }

    internal static unsafe void VariantClearUShortPtr(eka.types.variant_t.clear_visitor* a, ushort** t)
    {
    }

    internal static unsafe ushort** VariantGetUShortPtr(eka.types.variant_t* v)
    {
        return (ushort**)((nint)v + 8);
    }

    internal static unsafe ushort** VariantPayloadUShortPtr(eka.types.variant_t* a)
    {
        return (ushort**)((nint)a + 8);
    }

    internal static unsafe void fhq(uint* A_0)
    {
    }

    internal static unsafe void fhr(uint* p)
    {
    }

    internal static unsafe void fhs(uint* p)
    {
    }

    /// <summary>
    /// Nothing to release for an unsigned int.
    /// </summary>
    internal static unsafe void VariantClearUInt(eka.types.variant_t.clear_visitor* a, uint* t)
    {
    }

    internal static unsafe uint* VariantGetUInt(eka.types.variant_t* v)
    {
        return (uint*)((nint)v + 8);
    }

    internal static unsafe uint* VariantPayloadUInt(eka.types.variant_t* a)
    {
        return (uint*)((nint)a + 8);
    }

    internal static unsafe void fhw(uint** A_0)
    {
    }

    internal static unsafe void fhx(uint** p)
    {
    }

    internal static unsafe void fhy(uint** p)
    {
    }

    internal static unsafe void VariantClearUIntPtr(eka.types.variant_t.clear_visitor* a, uint** t)
    {
    }

    internal static unsafe uint** VariantGetUIntPtr(eka.types.variant_t* v)
    {
        return (uint**)((nint)v + 8);
    }

    internal static unsafe uint** VariantPayloadUIntPtr(eka.types.variant_t* a)
    {
        return (uint**)((nint)a + 8);
    }

    internal static unsafe void fic(ulong* A_0)
    {
    }

    internal static unsafe void fid(ulong* p)
    {
    }

    internal static unsafe void fie(ulong* p)
    {
    }

    /// <summary>
    /// Nothing to release for an unsigned long.
    /// </summary>
    internal static unsafe void VariantClearULong(eka.types.variant_t.clear_visitor* a, ulong* t)
    {
    }

    internal static unsafe ulong* VariantGetULong(eka.types.variant_t* v)
    {
        return (ulong*)((nint)v + 8);
    }

    internal static unsafe ulong* VariantPayloadULong(eka.types.variant_t* a)
    {
        return (ulong*)((nint)a + 8);
    }

    internal static unsafe void fii(ulong** A_0)
    {
    }

    internal static unsafe void fij(ulong** p)
    {
    }

    internal static unsafe void fik(ulong** p)
    {
    }

    internal static unsafe void VariantClearULongPtr(eka.types.variant_t.clear_visitor* a, ulong** t)
    {
    }

    internal static unsafe ulong** VariantGetULongPtr(eka.types.variant_t* v)
    {
        return (ulong**)((nint)v + 8);
    }

    internal static unsafe ulong** VariantPayloadULongPtr(eka.types.variant_t* a)
    {
        return (ulong**)((nint)a + 8);
    }

    internal static unsafe void fio(double* A_0)
    {
    }

    internal static unsafe void fip(double* p)
    {
    }

    internal static unsafe void fiq(double* p)
    {
    }

    /// <summary>
    /// A double payload owns nothing.
    /// </summary>
    internal static unsafe void VariantClearDouble(eka.types.variant_t.clear_visitor* a, double* t)
    {
    }

    /// <summary>
    /// Like the long case, the double occupies eight bytes starting at offset 8.
    /// </summary>
    internal static unsafe double* VariantGetDouble(eka.types.variant_t* v)
    {
        return (double*)((nint)v + 8);
    }

    internal static unsafe double* VariantPayloadDouble(eka.types.variant_t* a)
    {
        return (double*)((nint)a + 8);
    }

    internal static unsafe void fiu(double** A_0)
    {
    }

    internal static unsafe void fiv(double** p)
    {
    }

    internal static unsafe void fiw(double** p)
    {
    }

    internal static unsafe void VariantClearDoublePtr(eka.types.variant_t.clear_visitor* a, double** t)
    {
    }

    internal static unsafe double** VariantGetDoublePtr(eka.types.variant_t* v)
    {
        return (double**)((nint)v + 8);
    }

    internal static unsafe double** VariantPayloadDoublePtr(eka.types.variant_t* a)
    {
        return (double**)((nint)a + 8);
    }

    internal static unsafe void fja(datetime_t* A_0)
    {
    }

    internal static unsafe void fjb(datetime_t* p)
    {
    }

    internal static unsafe void fjc(datetime_t* p)
    {
    }

    /// <summary>
    /// A datetime_t payload is cleared without any release call, so it is handled like the numeric
    /// types.
    /// </summary>
    internal static unsafe void VariantClearDateTime(eka.types.variant_t.clear_visitor* a, datetime_t* t)
    {
    }

    internal static unsafe datetime_t* VariantGetDateTime(eka.types.variant_t* v)
    {
        return (datetime_t*)((nint)v + 8);
    }

    internal static unsafe datetime_t* VariantPayloadDateTime(eka.types.variant_t* a)
    {
        return (datetime_t*)((nint)a + 8);
    }

    internal static unsafe void fjg(datetime_t** A_0)
    {
    }

    internal static unsafe void fjh(datetime_t** p)
    {
    }

    internal static unsafe void fji(datetime_t** p)
    {
    }

    /// <summary>
    /// A stored datetime_t pointer is not followed on clear.
    /// </summary>
    internal static unsafe void VariantClearDateTimePtr(eka.types.variant_t.clear_visitor* a, datetime_t** t)
    {
    }

    internal static unsafe datetime_t** VariantGetDateTimePtr(eka.types.variant_t* v)
    {
        return (datetime_t**)((nint)v + 8);
    }

    internal static unsafe datetime_t** VariantPayloadDateTimePtr(eka.types.variant_t* a)
    {
        return (datetime_t**)((nint)a + 8);
    }

    /// <summary>
    /// For a narrow string held by value, each of these three routines frees the string's block
    /// through FreeNarrowStringBlock.
    /// </summary>
    internal static unsafe void fjm(eka.types.narrow_string_t* p)
    {
        FreeNarrowStringBlock(p);
    }

    internal static unsafe void fjn(eka.types.narrow_string_t* p)
    {
        FreeNarrowStringBlock(p);
    }

    internal static unsafe void fjo(eka.types.narrow_string_t* p)
    {
        FreeNarrowStringBlock(p);
    }

    /// <summary>
    /// Frees the narrow string's block through FreeNarrowStringBlock. This is the same call that
    /// VariantClearByTag makes for tag 14, so both clear paths release the same storage.
    /// </summary>
    internal static unsafe void VariantClearNarrowString(eka.types.variant_t.clear_visitor* a, eka.types.narrow_string_t* t)
    {
        FreeNarrowStringBlock(t);
    }

    /// <summary>
    /// Returns the narrow_string_t that is stored inline at offset 8. Copying the returned struct
    /// elsewhere and then clearing the variant would leave the copy referring to freed storage.
    /// </summary>
    internal static unsafe eka.types.narrow_string_t* VariantGetNarrowString(eka.types.variant_t* v)
    {
        return (eka.types.narrow_string_t*)((nint)v + 8);
    }

    internal static unsafe eka.types.narrow_string_t* VariantPayloadNarrowString(eka.types.variant_t* a)
    {
        return (eka.types.narrow_string_t*)((nint)a + 8);
    }

    internal static unsafe void fjs(eka.types.narrow_string_t** A_0)
    {
    }

    internal static unsafe void fjt(eka.types.narrow_string_t** p)
    {
    }

    internal static unsafe void fju(eka.types.narrow_string_t** p)
    {
    }

    /// <summary>
    /// A pointer to a narrow string is not owned, so clearing does not call FreeNarrowStringBlock
    /// on the pointee.
    /// </summary>
    internal static unsafe void VariantClearNarrowStringPtr(eka.types.variant_t.clear_visitor* a, eka.types.narrow_string_t** t)
    {
    }

    internal static unsafe eka.types.narrow_string_t** VariantGetNarrowStringPtr(eka.types.variant_t* v)
    {
        return (eka.types.narrow_string_t**)((nint)v + 8);
    }

    internal static unsafe eka.types.narrow_string_t** VariantPayloadNarrowStringPtr(eka.types.variant_t* a)
    {
        return (eka.types.narrow_string_t**)((nint)a + 8);
    }

    /// <summary>
    /// Releases the wide string's block, then frees the object itself only when bit 0 of A_0 is
    /// set. Callers pass a flag with that bit set for heap objects and clear for objects whose
    /// storage belongs to someone else. The pointer is returned either way, even after it has been
    /// freed.
    /// </summary>
    internal static unsafe void* DeletingDestructor(eka.types.wide_string_t* a, uint A_0)
    {
        FreeWideStringBlock(a);
        // Only bit 0 is tested, so A_0 values 1 and 3 both delete, while 0 and 2 only release the
        // contents.
        if ((A_0 & 1u) != 0u)
        {
            // Passes 32 as the size being freed, which is the byte size this code assumes for
            // wide_string_t.
            delete((void*)a, 32u);
        }
        return (void*)a;
    }

    internal static unsafe void fjz(eka.types.wide_string_t* p)
    {
        FreeWideStringBlock(p);
    }

    internal static unsafe void fka(eka.types.wide_string_t* p)
    {
        FreeWideStringBlock(p);
    }

    internal static unsafe void fkb(eka.types.wide_string_t* p)
    {
        FreeWideStringBlock(p);
    }

    /// <summary>
    /// Frees the wide string's block. This matches the tag 15 branch of VariantClearByTag.
    /// </summary>
    internal static unsafe void VariantClearWideString(eka.types.variant_t.clear_visitor* a, eka.types.wide_string_t* t)
    {
        FreeWideStringBlock(t);
    }

    /// <summary>
    /// Returns the inline wide_string_t at offset 8. Its block is freed when the variant is
    /// cleared.
    /// </summary>
    internal static unsafe eka.types.wide_string_t* VariantGetWideString(eka.types.variant_t* v)
    {
        return (eka.types.wide_string_t*)((nint)v + 8);
    }

    internal static unsafe eka.types.wide_string_t* VariantPayloadWideString(eka.types.variant_t* a)
    {
        return (eka.types.wide_string_t*)((nint)a + 8);
    }

    internal static unsafe void fkf(eka.types.wide_string_t** A_0)
    {
    }

    internal static unsafe void fkg(eka.types.wide_string_t** p)
    {
    }

    internal static unsafe void fkh(eka.types.wide_string_t** p)
    {
    }

    /// <summary>
    /// A stored wide string pointer is left alone on clear.
    /// </summary>
    internal static unsafe void VariantClearWideStringPtr(eka.types.variant_t.clear_visitor* a, eka.types.wide_string_t** t)
    {
    }

    internal static unsafe eka.types.wide_string_t** VariantGetWideStringPtr(eka.types.variant_t* v)
    {
        return (eka.types.wide_string_t**)((nint)v + 8);
    }

    internal static unsafe eka.types.wide_string_t** VariantPayloadWideStringPtr(eka.types.variant_t* a)
    {
        return (eka.types.wide_string_t**)((nint)a + 8);
    }

    /// <summary>
    /// Drops the object reference through ReleaseVariantObject, and fkq does the same.
    /// </summary>
    internal static unsafe void fkp(eka.variant_object_ref* p)
    {
        ReleaseVariantObject(p);
    }

    internal static unsafe void fkq(eka.variant_object_ref* p)
    {
        ReleaseVariantObject(p);
    }

    /// <summary>
    /// Releases the object reference held at offset 8. The same release is used for tag 13 in
    /// VariantClearByTag.
    /// </summary>
    internal static unsafe void VariantClearObject(eka.types.variant_t.clear_visitor* a, eka.variant_object_ref* t)
    {
        ReleaseVariantObject(t);
    }

    /// <summary>
    /// The object reference sits inline in the payload. Reading it does not change its reference
    /// count, because only ReleaseVariantObject is called on clear.
    /// </summary>
    internal static unsafe eka.variant_object_ref* VariantGetObject(eka.types.variant_t* v)
    {
        return (eka.variant_object_ref*)((nint)v + 8);
    }

    internal static unsafe eka.variant_object_ref* VariantPayloadObject(eka.types.variant_t* a)
    {
        return (eka.variant_object_ref*)((nint)a + 8);
    }

    internal static unsafe void fku(eka.variant_object_ref** A_0)
    {
    }

    internal static unsafe void fkv(eka.variant_object_ref** p)
    {
    }

    internal static unsafe void fkw(eka.variant_object_ref** p)
    {
    }

    /// <summary>
    /// A pointer to an object reference is not released on clear. Only a reference stored by value
    /// is.
    /// </summary>
    internal static unsafe void VariantClearObjectPtr(eka.types.variant_t.clear_visitor* a, eka.variant_object_ref** t)
    {
    }

    internal static unsafe eka.variant_object_ref** VariantGetObjectPtr(eka.types.variant_t* v)
    {
        return (eka.variant_object_ref**)((nint)v + 8);
    }

    internal static unsafe eka.variant_object_ref** VariantPayloadObjectPtr(eka.types.variant_t* a)
    {
        return (eka.variant_object_ref**)((nint)a + 8);
    }

    /// <summary>
    /// Destroying a range of bytes needs no work, so these three begin/end routines have empty
    /// bodies.
    /// </summary>
    internal static unsafe void fla(byte* A_0, byte* A_1)
    {
    }

    internal static unsafe void flb(byte* begin, byte* end)
    {
    }

    internal static unsafe void flc(byte* begin, byte* end)
    {
    }

    /// <summary>
    /// Empties the buffer by setting the end address at offset 4 equal to the begin address at
    /// offset 0. The capacity-end at offset 8 and the allocated block stay as they were. For
    /// example, begin 0x5000 and end 0x5010 become begin 0x5000 and end 0x5000, with the bytes
    /// themselves still in memory.
    /// </summary>
    internal static unsafe void BufferClear(eka.types.vector_uint8* a)
    {
        *(int*)((nint)a + 4) = *(int*)a;
    }

    /// <summary>
    /// The buffer counts as allocated when its begin address at offset 0 is non-zero. An empty
    /// buffer made by BufferClear still reports true, because begin is kept.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool RangeIsAllocated(eka.types.vector_uint8_storage* a)
    {
        return (byte)((0 != *(int*)a) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Capacity in bytes is the capacity-end address at offset 8 minus begin at offset 0. For
    /// example, begin 0x5000 and capacity-end 0x5040 give 64. Both are read as 32-bit values.
    /// </summary>
    internal static unsafe uint BufferCapacity(eka.types.vector_uint8_pointers* a)
    {
        return (uint)(*(int*)((nint)a + 8) - *(int*)a);
    }

    /// <summary>
    /// Returns the block to the allocator stored at offset 12, passing begin and the byte capacity.
    /// When begin is zero nothing is freed, so calling this on a never-allocated buffer is
    /// harmless. The three address fields are not reset afterwards.
    /// </summary>
    internal static unsafe void RangeDeallocate(eka.types.vector_uint8_storage* a)
    {
        uint num = (uint)(*(int*)a);
        if ((byte)((num != 0) ? 1 : 0) != 0)
        {
            // The size argument is capacity-end minus begin in bytes. For example, begin 0x5000
            // and capacity-end 0x5040 pass 64, whatever the current end is.
            AbiFreeBytes((eka.abi_v1_allocator*)((nint)a + 12), num, (uint)(*(int*)((nint)a + 8)) - num);
        }
    }

    /// <summary>
    /// This follows the same deleting pattern as DeletingDestructor, but the object size here is 16
    /// bytes.
    /// </summary>
    internal static unsafe void* DeletingDestructor(eka.types.vector_uint8* a, uint A_0)
    {
        // The buffer's storage must be released before the object itself may be deleted, because
        // RangeDeallocate reads the allocator at offset 12 from inside that object.
        RangeDeallocate((eka.types.vector_uint8_storage*)a);
        if ((A_0 & 1u) != 0u)
        {
            delete((void*)a, 16u);
        }
        return (void*)a;
    }

    internal static unsafe void flj(eka.types.vector_uint8* p)
    {
        RangeDeallocate((eka.types.vector_uint8_storage*)p);
    }

    internal static unsafe void flk(eka.types.vector_uint8* p)
    {
        RangeDeallocate((eka.types.vector_uint8_storage*)p);
    }

    internal static unsafe void fll(eka.types.vector_uint8* p)
    {
        RangeDeallocate((eka.types.vector_uint8_storage*)p);
    }

    /// <summary>
    /// Frees the byte buffer stored inline at offset 8 with its own allocator. This is the same
    /// action VariantClearByTag takes for tag 4103.
    /// </summary>
    internal static unsafe void VariantClearByteBuffer(eka.types.variant_t.clear_visitor* a, eka.types.vector_uint8* t)
    {
        RangeDeallocate((eka.types.vector_uint8_storage*)t);
    }

    /// <summary>
    /// Returns the vector_uint8 embedded at offset 8. Its begin, end and capacity-end fields are
    /// therefore at offsets 8, 12 and 16 of the variant, and its allocator is at offset 20.
    /// </summary>
    internal static unsafe eka.types.vector_uint8* VariantGetByteBuffer(eka.types.variant_t* v)
    {
        return (eka.types.vector_uint8*)((nint)v + 8);
    }

    internal static unsafe eka.types.vector_uint8* VariantPayloadByteBuffer(eka.types.variant_t* a)
    {
        return (eka.types.vector_uint8*)((nint)a + 8);
    }

    internal static unsafe void flp(eka.types.vector_uint8** A_0)
    {
    }

    internal static unsafe void flq(eka.types.vector_uint8** p)
    {
    }

    internal static unsafe void flr(eka.types.vector_uint8** p)
    {
    }

    /// <summary>
    /// A pointer to a byte buffer is not owned, so its storage is not freed on clear.
    /// </summary>
    internal static unsafe void VariantClearByteBufferPtr(eka.types.variant_t.clear_visitor* a, eka.types.vector_uint8** t)
    {
    }

    internal static unsafe eka.types.vector_uint8** VariantGetByteBufferPtr(eka.types.variant_t* v)
    {
        return (eka.types.vector_uint8**)((nint)v + 8);
    }

    internal static unsafe eka.types.vector_uint8** VariantPayloadByteBufferPtr(eka.types.variant_t* a)
    {
        return (eka.types.vector_uint8**)((nint)a + 8);
    }

    internal static unsafe void flv(eka.types.bh* A_0)
    {
    }

    internal static unsafe void flw(eka.types.bh* p)
    {
    }

    internal static unsafe void flx(eka.types.bh* p)
    {
    }

    internal static unsafe void fly(eka.types.variant_t.clear_visitor* a, eka.types.bh* t)
    {
    }

    internal static unsafe eka.types.bh* flz(eka.types.variant_t* v)
    {
        return (eka.types.bh*)((nint)v + 8);
    }

    internal static unsafe eka.types.bh* fma(eka.types.variant_t* a)
    {
        return (eka.types.bh*)((nint)a + 8);
    }

    internal static unsafe void fmb(eka.types.bh** A_0)
    {
    }

    internal static unsafe void fmc(eka.types.bh** p)
    {
    }

    internal static unsafe void fmd(eka.types.bh** p)
    {
    }

    internal static unsafe void fme(eka.types.variant_t.clear_visitor* a, eka.types.bh** t)
    {
    }

    internal static unsafe eka.types.bh** fmf(eka.types.variant_t* v)
    {
        return (eka.types.bh**)((nint)v + 8);
    }

    internal static unsafe eka.types.bh** fmg(eka.types.variant_t* a)
    {
        return (eka.types.bh**)((nint)a + 8);
    }

    /// <summary>
    /// This follows the same deleting pattern as DeletingDestructor, but the object size here is 12
    /// bytes.
    /// </summary>
    internal static unsafe void* DeletingDestructor(eka.anydescrptr_holder* a, uint A_0)
    {
        // Releases whatever the holder keeps before deciding whether to free the holder's own 12
        // bytes.
        ReleaseIfSet(a);
        if ((A_0 & 1u) != 0u)
        {
            // Only bit 0 of A_0 triggers the free, as in the other two deleting routines.
            delete((void*)a, 12u);
        }
        return (void*)a;
    }

    internal static unsafe void fmi(eka.anydescrptr_holder* p)
    {
        ReleaseIfSet(p);
    }

    internal static unsafe void fmj(eka.anydescrptr_holder* p)
    {
        ReleaseIfSet(p);
    }

    internal static unsafe void fmk(eka.anydescrptr_holder* p)
    {
        ReleaseIfSet(p);
    }

    /// <summary>
    /// Releases the descriptor held in the payload through ReleaseIfSet. This matches the tag 17
    /// branch of VariantClearByTag.
    /// </summary>
    internal static unsafe void VariantClearDescriptorHolder(eka.types.variant_t.clear_visitor* a, eka.anydescrptr_holder* t)
    {
        ReleaseIfSet(t);
    }

    /// <summary>
    /// Returns the descriptor holder embedded at offset 8 without touching what it holds.
    /// </summary>
    internal static unsafe eka.anydescrptr_holder* VariantGetDescriptorHolder(eka.types.variant_t* v)
    {
        return (eka.anydescrptr_holder*)((nint)v + 8);
    }

    internal static unsafe eka.anydescrptr_holder* VariantPayloadDescriptorHolder(eka.types.variant_t* a)
    {
        return (eka.anydescrptr_holder*)((nint)a + 8);
    }

    internal static unsafe void fmo(eka.anydescrptr_holder** A_0)
    {
    }

    internal static unsafe void fmp(eka.anydescrptr_holder** p)
    {
    }

    internal static unsafe void fmq(eka.anydescrptr_holder** p)
    {
    }

    /// <summary>
    /// A pointer to a descriptor holder is not released on clear.
    /// </summary>
    internal static unsafe void VariantClearDescriptorHolderPtr(eka.types.variant_t.clear_visitor* a, eka.anydescrptr_holder** t)
    {
    }

    internal static unsafe eka.anydescrptr_holder** VariantGetDescriptorHolderPtr(eka.types.variant_t* v)
    {
        return (eka.anydescrptr_holder**)((nint)v + 8);
    }

    internal static unsafe eka.anydescrptr_holder** VariantPayloadDescriptorHolderPtr(eka.types.variant_t* a)
    {
        return (eka.anydescrptr_holder**)((nint)a + 8);
    }

    /// <summary>
    /// Reads the tag at offset 0 and releases only the five owning payload kinds: object reference,
    /// narrow string, wide string, descriptor holder and byte buffer. Every other tag, including
    /// the plain numeric ones, falls through with no action. The visitor argument is never used.
    /// The tag and payload bytes are not rewritten here, so the caller sets what the variant holds
    /// afterwards.
    /// </summary>
    internal static unsafe void VariantClearByTag(eka.types.variant_t.clear_visitor* visitor, eka.types.variant_t* value)
    {
        // The tag is compared as an unsigned value. A negative int tag therefore matches none of
        // the cases and releases nothing.
        switch ((uint)(*(int*)value))
        {
        case 13u:
        {
            ReleaseVariantObject((eka.variant_object_ref*)((nint)value + 8));
            break;
        }
        case 14u:
        {
            FreeNarrowStringBlock((eka.types.narrow_string_t*)((nint)value + 8));
            break;
        }
        case 15u:
        {
            FreeWideStringBlock((eka.types.wide_string_t*)((nint)value + 8));
            break;
        }
        case 17u:
        {
            ReleaseIfSet((eka.anydescrptr_holder*)((nint)value + 8));
            break;
        }
        // This tag frees the byte buffer with its own allocator. Calling RangeDeallocate on a
        // buffer that was never allocated is harmless, because it checks begin first.
        case 4103u:
        {
            RangeDeallocate((eka.types.vector_uint8_storage*)((nint)value + 8));
            break;
        }
        }
    }

    /// <summary>
    /// The argument order is swapped relative to VariantClearByTag, with the variant first and the
    /// visitor second. Callers must not pass them in VariantClearByTag's order.
    /// </summary>
    internal static unsafe void VariantApplyClearVisitor(eka.types.variant_t* a, eka.types.variant_t.clear_visitor* visitor)
    {
        // Swaps the argument order so that VariantClearByTag receives the visitor first. The
        // visitor is passed along but has no effect on the result.
        VariantClearByTag(visitor, a);
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe uint** Forward(uint** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Moves the allocator pointer from A_0 into a: it reads the source's 32-bit value, zeroes the
    /// source, then stores the value in the destination. Any pointer already in a is overwritten
    /// without being released. Returns a so the call can be chained.
    /// </summary>
    internal static unsafe eka.abi_v1_allocator* MoveAllocator(eka.abi_v1_allocator* a, eka.abi_v1_allocator* A_0)
    {
        // The source is read before it is zeroed. Reversing these steps would move a null pointer
        // instead of the allocator.
        eka.IAllocator* result = (eka.IAllocator*)(*(int*)A_0);
        *(int*)A_0 = 0;
        *(int*)a = (int)result;
        return a;
    }

    /// <summary>
    /// Copy-assigns the allocator through CopyAssignAllocator and leaves the source intact, unlike
    /// MoveAllocator.
    /// </summary>
    internal static unsafe eka.abi_v1_allocator* AssignAbiAllocator(eka.abi_v1_allocator* a, eka.abi_v1_allocator* A_0)
    {
        CopyAssignAllocator((eka.objptr_IAllocator*)a, (eka.objptr_IAllocator*)A_0);
        return a;
    }

    internal static unsafe eka.abi_v1_allocator* ForwardAllocator(eka.abi_v1_allocator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reinterprets the vector as its begin, end and capacity-end view at the same address. No
    /// fields move.
    /// </summary>
    internal static unsafe eka.types.vector_uint32_pointers* iuc(eka.types.vector_uint32* a)
    {
        return (eka.types.vector_uint32_pointers*)a;
    }

    /// <summary>
    /// Destroying a range of uint elements needs no work, so these have empty bodies.
    /// </summary>
    internal static unsafe void fne(uint* A_0, uint* A_1)
    {
    }

    internal static unsafe void fnf(uint* begin, uint* end)
    {
    }

    internal static unsafe void fng(uint* begin, uint* end)
    {
    }

    /// <summary>
    /// Clears the element range in the same way as BufferClear. The uint contents are left in place.
    /// </summary>
    internal static unsafe void ClearParams(eka.types.vector_uint32* a)
    {
        *(int*)((nint)a + 4) = *(int*)a;
    }

    /// <summary>
    /// Storage counts as present when begin at offset 0 is non-zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasParamsStorage(eka.types.vector_uint32_storage* a)
    {
        return (byte)((0 != *(int*)a) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Capacity is counted in four-byte elements, as (capacity-end minus begin) shifted right by 2.
    /// For example, begin 0x7000 and capacity-end 0x7020 give 32 bytes, so 8 elements.
    /// </summary>
    internal static unsafe uint GetParamsCapacity(eka.types.vector_uint32_pointers* a)
    {
        return (uint)(*(int*)((nint)a + 8) - *(int*)a >> 2);
    }

    /// <summary>
    /// Frees the element storage through the allocator at offset 12 only when begin is non-zero.
    /// The address fields are not reset, so InitializeEmptyParams is needed before the vector is
    /// used again.
    /// </summary>
    internal static unsafe void DeallocateParams(eka.types.vector_uint32_storage* a)
    {
        // Begin is taken as an unsigned 32-bit value, and the same value serves as both the null
        // test and the pointer that is freed.
        uint num = (uint)(*(int*)a);
        if ((byte)((num != 0) ? 1 : 0) != 0)
        {
            // The size passed to the allocator is an element count, derived as (capacity-end minus
            // begin) / 4. This differs from RangeDeallocate, which passes bytes.
            AbiFreeUInts((eka.abi_v1_allocator*)((nint)a + 12), num, (uint)((int)((uint)(*(int*)((nint)a + 8)) - num) >> 2));
        }
    }

    /// <summary>
    /// Copies or moves the allocator into the field at offset 12, which is the same field that
    /// DeallocateParams later uses to free the storage.
    /// </summary>
    internal static unsafe eka.types.vector_uint32_allocator_base* InitializeParamsAllocatorHolder(eka.types.vector_uint32_allocator_base* b, eka.abi_v1_allocator* a)
    {
        // The allocator field sits twelve bytes in, after the three four-byte address fields.
        eka.abi_v1_allocator* a2 = (eka.abi_v1_allocator*)((nint)b + 12);
        // Copy-constructs rather than copy-assigns, so the target field is treated as
        // uninitialized. Any value already there is not released.
        CopyConstructAllocator((eka.objptr_IAllocator*)a2, (eka.objptr_IAllocator*)a);
        return b;
    }

    /// <summary>
    /// Stores begin, end and capacity-end from a base address and two element counts scaled by 4.
    /// For example, storage 0x2000, size 3 and capacity 8 store 0x2000, 0x200C and 0x2020. Size
    /// should not exceed capacity, or end would lie past capacity-end.
    /// </summary>
    internal static unsafe void AssignParamsStorage(eka.types.vector_uint32_pointers* a, uint* storage, uint size, uint capacity)
    {
        *(int*)a = (int)storage;
        *(int*)((nint)a + 4) = (int)((int)size * 4 + (nint)storage);
        *(int*)((nint)a + 8) = (int)((int)capacity * 4 + (nint)storage);
    }

    /// <summary>
    /// Sets up an empty vector over n elements: end equals begin, and capacity-end is storage +
    /// n*4. For example, storage 0x3000 with n = 5 stores 0x3000, 0x3000 and 0x3014.
    /// </summary>
    internal static unsafe void InitializeParamsStorage(eka.types.vector_uint32_pointers* a, uint* storage, uint n)
    {
        *(int*)a = (int)storage;
        *(int*)((nint)a + 4) = (int)storage;
        *(int*)((nint)a + 8) = (int)((int)n * 4 + (nint)storage);
    }

    /// <summary>
    /// Zeroes all three pointers without freeing anything. Call DeallocateParams first if storage
    /// is held, or it leaks.
    /// </summary>
    internal static unsafe void InitializeEmptyParams(eka.types.vector_uint32_storage* a)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
    }

    /// <summary>
    /// Has an empty body and leaves the vector untouched.
    /// </summary>
    internal static unsafe void fns(eka.types.vector_uint32* a)
    {
    }

    /// <summary>
    /// Sets the hex base bit (2048) after clearing every bit in mask 3584, which covers 512, 1024
    /// and 2048. Any previous base bit is removed, so GetTraceStreamRadix then returns 16.
    /// </summary>
    internal static unsafe std.ios_base* SetHexBase(std.ios_base* _Iosbase)
    {
        SetTraceStreamFlags((eka.detail.TraceStream2*)_Iosbase, 2048u, 3584u);
        return _Iosbase;
    }

    /// <summary>
    /// Selects the octal base bit (1024) within the same three-bit base mask, so
    /// GetTraceStreamRadix returns 8.
    /// </summary>
    internal static unsafe std.ios_base* SetOctalBase(std.ios_base* _Iosbase)
    {
        SetTraceStreamFlags((eka.detail.TraceStream2*)_Iosbase, 1024u, 3584u);
        return _Iosbase;
    }

    /// <summary>
    /// Selects the decimal base bit (512). GetTraceStreamRadix also returns 10 when no base bit is
    /// set.
    /// </summary>
    internal static unsafe std.ios_base* SetDecimalBase(std.ios_base* _Iosbase)
    {
        SetTraceStreamFlags((eka.detail.TraceStream2*)_Iosbase, 512u, 3584u);
        return _Iosbase;
    }

    /// <summary>
    /// Uses the OR-only overload, so bit 8 is added and every other flag is kept.
    /// </summary>
    internal static unsafe std.ios_base* SetShowBase(std.ios_base* _Iosbase)
    {
        SetTraceStreamFlags((eka.detail.TraceStream2*)_Iosbase, 8u);
        return _Iosbase;
    }

    /// <summary>
    /// ORs flag into the 32-bit format word at offset 16 and returns the word as it was before the
    /// change. For example, old flags 0x0200 with flag 8 become 0x0208, and 0x0200 is returned.
    /// </summary>
    internal static unsafe uint SetTraceStreamFlags(eka.detail.TraceStream2* a, uint flag)
    {
        uint num = (uint)(*(int*)((nint)a + 16));
        *(int*)((nint)a + 16) = (int)(num | flag);
        return num;
    }

    /// <summary>
    /// Mask 448 covers bits 64, 128 and 256, so exactly one alignment bit is left set. This one
    /// selects 64.
    /// </summary>
    internal static unsafe std.ios_base* SetLeftAlign(std.ios_base* _Iosbase)
    {
        SetTraceStreamFlags((eka.detail.TraceStream2*)_Iosbase, 64u, 448u);
        return _Iosbase;
    }

    /// <summary>
    /// Replaces any alignment bit with 128.
    /// </summary>
    internal static unsafe std.ios_base* SetRightAlign(std.ios_base* _Iosbase)
    {
        SetTraceStreamFlags((eka.detail.TraceStream2*)_Iosbase, 128u, 448u);
        return _Iosbase;
    }

    /// <summary>
    /// Replaces any alignment bit with 256.
    /// </summary>
    internal static unsafe std.ios_base* SetInternalAlign(std.ios_base* _Iosbase)
    {
        SetTraceStreamFlags((eka.detail.TraceStream2*)_Iosbase, 256u, 448u);
        return _Iosbase;
    }

    /// <summary>
    /// Mask 12288 covers bits 4096 and 8192. This sets 8192 and clears 4096.
    /// </summary>
    internal static unsafe std.ios_base* SetFixedNotation(std.ios_base* _Iosbase)
    {
        SetTraceStreamFlags((eka.detail.TraceStream2*)_Iosbase, 8192u, 12288u);
        return _Iosbase;
    }

    /// <summary>
    /// Sets 4096 and clears 8192 within the notation mask.
    /// </summary>
    internal static unsafe std.ios_base* SetScientificNotation(std.ios_base* _Iosbase)
    {
        SetTraceStreamFlags((eka.detail.TraceStream2*)_Iosbase, 4096u, 12288u);
        return _Iosbase;
    }

    /// <summary>
    /// Clears the bits in mask, then sets flag ANDed with mask, so bits in flag that lie outside
    /// mask are ignored. Returns the old word. For example, old 0x0A01 with flag 1024 and mask 3584
    /// gives (0x0A01 &amp; ~0x0E00) | 0x0400 = 0x0401.
    /// </summary>
    internal static unsafe uint SetTraceStreamFlags(eka.detail.TraceStream2* a, uint flag, uint mask)
    {
        // Bits outside mask pass through unchanged, which is why the base setters leave alignment
        // and notation flags alone.
        uint num = (uint)(*(int*)((nint)a + 16));
        *(int*)((nint)a + 16) = ~(int)mask & (int)num | (int)(flag & mask);
        return num;
    }

    /// <summary>
    /// Maps the base bits (word &amp; 0xE00) to a numeric radix: exactly 1024 gives 8 and exactly
    /// 2048 gives 16. Any other combination, including none or several bits set, gives 10.
    /// </summary>
    internal static unsafe byte GetTraceStreamRadix(eka.detail.TraceStream2* a)
    {
        // For example, flags 0x0C00 have two base bits set, so num is 0x0C00 and matches neither
        // case.
        uint num = (uint)((*(int*)((nint)a + 16)) & 0xE00u);
        byte result;
        if (num == 1024u)
        {
            result = 8;
        }
        else
        {
            if (num == 2048u)
            {
                result = 16;
            }
            else
            {
                result = 10;
            }
        }
        return result;
    }

    /// <summary>
    /// Writes n through TraceWriteInt and returns the same stream, so calls can be chained.
    /// </summary>
    internal static unsafe eka.detail.TraceStream2* Write(eka.detail.TraceStream2* os, int n)
    {
        TraceWriteInt(os, n);
        return os;
    }

    /// <summary>
    /// Stores the raw result code in the first four bytes. Zero is what IsSystemResultSuccess
    /// treats as success.
    /// </summary>
    internal static unsafe eka.windows.system_result_t* InitSystemResult(eka.windows.system_result_t* a, uint resultCode)
    {
        *(int*)a = (int)resultCode;
        return a;
    }

    /// <summary>
    /// Only a stored code of exactly zero counts as success, and fok performs the same check.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSystemResultSuccess(eka.windows.system_result_t* a)
    {
        return (byte)((0 == *(int*)a) ? 1 : 0) != 0;
    }

    internal static unsafe int ConvertSystemResult(eka.windows.system_result_t* a)
    {
        // Converts the raw stored code through ConvertWin32ErrorToEkaResult. ConvertSystemResult
        // and foj give the same result.
        return ConvertWin32ErrorToEkaResult((uint)(*(int*)a));
    }

    /// <summary>
    /// Converts the raw stored code to a result value through ConvertWin32ErrorToEkaResult.
    /// </summary>
    internal static unsafe int foj(eka.windows.system_result_t* a)
    {
        return ConvertWin32ErrorToEkaResult((uint)(*(int*)a));
    }

    /// <summary>
    /// True only when the stored code is zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool fok(eka.windows.system_result_t* a)
    {
        return (byte)((0 == *(int*)a) ? 1 : 0) != 0;
    }

    /// <summary>
    /// With no code given, the result starts as zero, which the checks above treat as success.
    /// </summary>
    internal static unsafe eka.windows.system_result_t* InitSystemResult(eka.windows.system_result_t* a)
    {
        *(int*)a = 0;
        return a;
    }

    /// <summary>
    /// Copies the other result's code into this one, leaving the source as it was.
    /// </summary>
    [SpecialName]
    internal static unsafe eka.windows.system_result_t* InitSystemResult(eka.windows.system_result_t* a,
        eka.windows.system_result_t* A_0)
    {
        *(int*)a = *(int*)A_0;
        return a;
    }

    /// <summary>
    /// The handle starts as zero, so DestroyModuleHandle's release call receives a zeroed value if
    /// nothing was ever assigned.
    /// </summary>
    internal static unsafe eka.windows.module_handle* InitModuleHandle(eka.windows.module_handle* a)
    {
        *(int*)a = 0;
        return a;
    }

    /// <summary>
    /// Passes the handle field to ReleaseInstanceHandle. A handle left at zero by InitModuleHandle
    /// is passed along as zero.
    /// </summary>
    internal static unsafe void DestroyModuleHandle(eka.windows.module_handle* a)
    {
        ReleaseInstanceHandle((eka.detail.instance_handle*)a);
    }

    /// <summary>
    /// Reads the 16-bit field at offset 280 of OSVERSIONINFOEXW, which is wSuiteMask in that
    /// structure's layout. Returns true only when both bits of 33 (1 and 32) are set. For example,
    /// a mask of 0x0001 gives false and 0x0021 gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasSmallBusinessRestrictedSuite(_OSVERSIONINFOEXW* oi)
    {
        return (byte)((33 == (*(ushort*)((nint)oi + 280) & 33u)) ? 1 : 0) != 0;
    }

    /// <summary>
    /// This is a thin forwarder to DescribeOperatingSystem. Its result code is passed through
    /// unchanged.
    /// </summary>
    internal static unsafe int QueryOperatingSystemInfo(eka.types.wide_string_t* vendor, eka.types.wide_string_t* name, eka.types.wide_string_t* version,
        eka.types.wide_string_t* edition, eka.types.wide_string_t* platform, eka.types.wide_string_t* servicePack)
    {
        return DescribeOperatingSystem(vendor, name, version, edition, platform, servicePack);
    }

    /// <summary>
    /// Returns the raw pointer stored in the first four bytes of the holder. Ownership and
    /// reference counts stay the same.
    /// </summary>
    internal static unsafe ScanContextImpl* ScanContextPtrGet(eka.objptr_ScanContextImpl* a)
    {
        return (ScanContextImpl*)(*(int*)a);
    }
}
