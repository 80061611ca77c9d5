/*
 * Helpers for single-pointer interface holders and for serialized-object descriptor holders. Each
 * objptr holder is one pointer at offset 0: ObjPtrInit nulls it, ObjPtrAttach stores a pointer
 * over whatever was there, ObjPtrDetach hands the pointer out and nulls the slot, ObjPtrMove
 * shifts it from one holder to another, and the Get, Target and Address helpers read or expose the
 * slot; none of them calls a method on the interface itself. Descriptor holders keep an object
 * pointer at 0, a SerObjDescriptor pointer at 4 and an allocator holder at 8. The file also maps
 * open-mode bits, builds ranges over one-element uint arrays and tears down exceptions and narrow
 * strings.
 */
using System.Runtime.InteropServices;

partial class Module1
{
    /// <summary>
    /// Each input bit sets a different output bit: bit 1 clear gives 4, bit 2 clear gives 2, bit 8
    /// gives 8 and bit 4 gives 16. Example: _Mode 3 yields 0, while _Mode 8 alone yields 4, then 6,
    /// then 14.
    /// </summary>
    internal static int OpenModeFlags(int _Mode)
    {
        int flags = 0;
        // This first test assigns rather than ORs, so it fixes the starting value that the later
        // tests add to.
        if ((_Mode & 1) != 0)
            flags = 0;
        else
            flags = 4;

        if ((_Mode & 2) == 0)
            flags = (flags | 2);

        if ((_Mode & 8) != 0)
            flags = (flags | 8);
        // Input bit 4 lands on output bit 16, so the mapping cannot be replaced by a plain mask.
        if ((_Mode & 4) != 0)
            flags = (flags | 16);
        return flags;
    }

    /// <summary>
    /// The first field is copied as a plain integer; the engine settings at offset 4 are copied by
    /// CopyEngineSettings.
    /// </summary>
    internal static unsafe antimalware.EngineFacadeSettings* CopyEngineFacadeSettings(antimalware.EngineFacadeSettings* target, antimalware.EngineFacadeSettings* source)
    {
        *(int*)target = *(int*)source;
        CopyEngineSettings((avengine.EngineSettings*)((byte*)target + 4), (avengine.EngineSettings*)((byte*)source + 4));
        return target;
    }

    /// <summary>
    /// The holder is left unchanged; the caller gets a copy of the stored pointer while the holder
    /// keeps it.
    /// </summary>
    internal static unsafe eka.IStructMetaInfoRegistry* ObjPtrGet(eka.objptr_IStructMetaInfoRegistry* holder)
    {
        return *(eka.IStructMetaInfoRegistry**)holder;
    }

    internal static unsafe app_core.facade.IServiceManager* ObjPtrGet(eka.objptr_facade_IServiceManager* holder)
    {
        return *(app_core.facade.IServiceManager**)holder;
    }

    internal static unsafe eka.IServiceRegistry* ObjPtrGet(eka.objptr_IServiceRegistry* holder)
    {
        return *(eka.IServiceRegistry**)holder;
    }

    /// <summary>
    /// Performs the same read as ObjPtrGet for this holder type, returning the pointer at offset 0.
    /// </summary>
    internal static unsafe eka.IStructMetaInfoRegistry* ObjPtrTarget(eka.objptr_IStructMetaInfoRegistry* holder)
    {
        return *(eka.IStructMetaInfoRegistry**)holder;
    }

    internal static unsafe app_core.facade.IServiceManager* ObjPtrTarget(eka.objptr_facade_IServiceManager* holder)
    {
        return *(app_core.facade.IServiceManager**)holder;
    }

    internal static unsafe eka.IServiceRegistry* ObjPtrTarget(eka.objptr_IServiceRegistry* holder)
    {
        return *(eka.IServiceRegistry**)holder;
    }

    /// <summary>
    /// The holder is left null and the caller receives the pointer it held; nothing is released
    /// here, so the caller now carries that pointer alone.
    /// </summary>
    internal static unsafe app_core.service_manager.IDataStorageHandler* ObjPtrDetach(eka.objptr_IDataStorageHandler* holder)
    {
        app_core.service_manager.IDataStorageHandler* pointer = *(app_core.service_manager.IDataStorageHandler**)holder;
        *(app_core.service_manager.IDataStorageHandler**)holder = null;
        return pointer;
    }

    /// <summary>
    /// Returns the holder's own slot, so a callee can write a pointer straight into it; a pointer
    /// already there is overwritten without any release step.
    /// </summary>
    internal static unsafe app_core.service_manager.IDataStorageHandler** ObjPtrAddress(eka.objptr_IDataStorageHandler* holder)
    {
        return (app_core.service_manager.IDataStorageHandler**)holder;
    }

    /// <summary>
    /// Writes null without reading the slot, so any pointer already stored is dropped rather than
    /// released.
    /// </summary>
    internal static unsafe eka.objptr_IDataStorageHandler* ObjPtrInit(eka.objptr_IDataStorageHandler* holder)
    {
        *(app_core.service_manager.IDataStorageHandler**)holder = null;
        return holder;
    }

    /// <summary>
    /// Same detach steps as the IDataStorageHandler overload: read the slot, null it, return the
    /// read value.
    /// </summary>
    internal static unsafe app_core.service_manager.IServiceManager* ObjPtrDetach(eka.objptr_service_manager_IServiceManager* holder)
    {
        app_core.service_manager.IServiceManager* pointer = *(app_core.service_manager.IServiceManager**)holder;
        *(app_core.service_manager.IServiceManager**)holder = null;
        return pointer;
    }

    internal static unsafe app_core.service_manager.IServiceManager** ObjPtrAddress(eka.objptr_service_manager_IServiceManager* holder)
    {
        return (app_core.service_manager.IServiceManager**)holder;
    }

    /// <summary>
    /// Used on raw holder storage; a pointer already in the slot is overwritten, not released.
    /// </summary>
    internal static unsafe eka.objptr_service_manager_IServiceManager* ObjPtrInit(eka.objptr_service_manager_IServiceManager* holder)
    {
        *(app_core.service_manager.IServiceManager**)holder = null;
        return holder;
    }

    /// <summary>
    /// After this call the holder reads as null through ObjPtrGet-style reads, and the returned
    /// pointer is the only copy the holder had.
    /// </summary>
    internal static unsafe antimalware.IDetectEventsSubscription* ObjPtrDetach(eka.objptr_IDetectEventsSubscription* holder)
    {
        antimalware.IDetectEventsSubscription* pointer = *(antimalware.IDetectEventsSubscription**)holder;
        *(antimalware.IDetectEventsSubscription**)holder = null;
        return pointer;
    }

    internal static unsafe antimalware.IDetectEventsSubscription** ObjPtrAddress(eka.objptr_IDetectEventsSubscription* holder)
    {
        return (antimalware.IDetectEventsSubscription**)holder;
    }

    internal static unsafe eka.objptr_IDetectEventsSubscription* ObjPtrInit(eka.objptr_IDetectEventsSubscription* holder)
    {
        *(antimalware.IDetectEventsSubscription**)holder = null;
        return holder;
    }

    /// <summary>
    /// Same read-then-null sequence; reversing the two steps would return null instead of the
    /// stored pointer.
    /// </summary>
    internal static unsafe ksn.IKsnCheckerEx* ObjPtrDetach(eka.objptr_IKsnCheckerEx* holder)
    {
        ksn.IKsnCheckerEx* pointer = *(ksn.IKsnCheckerEx**)holder;
        *(ksn.IKsnCheckerEx**)holder = null;
        return pointer;
    }

    internal static unsafe ksn.IKsnCheckerEx** ObjPtrAddress(eka.objptr_IKsnCheckerEx* holder)
    {
        return (ksn.IKsnCheckerEx**)holder;
    }

    internal static unsafe eka.objptr_IKsnCheckerEx* ObjPtrInit(eka.objptr_IKsnCheckerEx* holder)
    {
        *(ksn.IKsnCheckerEx**)holder = null;
        return holder;
    }

    /// <summary>
    /// A plain read then write with no atomic operation: with slot A and newVal B the slot ends as
    /// B and A is returned.
    /// </summary>
    internal static unsafe app_core.service_manager.IDataStorageHandler* ExchangePointer(app_core.service_manager.IDataStorageHandler** val, app_core.service_manager.IDataStorageHandler* newVal)
    {
        app_core.service_manager.IDataStorageHandler* old = *val;
        *val = newVal;
        return old;
    }

    internal static unsafe app_core.service_manager.IServiceManager* ExchangePointer(app_core.service_manager.IServiceManager** val, app_core.service_manager.IServiceManager* newVal)
    {
        app_core.service_manager.IServiceManager* old = *val;
        *val = newVal;
        return old;
    }

    internal static unsafe antimalware.IDetectEventsSubscription* ExchangePointer(antimalware.IDetectEventsSubscription** val, antimalware.IDetectEventsSubscription* newVal)
    {
        antimalware.IDetectEventsSubscription* old = *val;
        *val = newVal;
        return old;
    }

    internal static unsafe ksn.IKsnCheckerEx* ExchangePointer(ksn.IKsnCheckerEx** val, ksn.IKsnCheckerEx* newVal)
    {
        ksn.IKsnCheckerEx* old = *val;
        *val = newVal;
        return old;
    }

    /// <summary>
    /// attachTag only selects this overload and is never read; p is stored as given, replacing any
    /// earlier pointer without releasing it.
    /// </summary>
    internal static unsafe eka.objptr_IKsnCheckerEx* ObjPtrAttach(eka.objptr_IKsnCheckerEx* holder, eka.attach_ref_t attachTag, ksn.IKsnCheckerEx* p)
    {
        *(ksn.IKsnCheckerEx**)holder = p;
        return holder;
    }

    /// <summary>
    /// The source is read and nulled before the target is written, so afterwards only holder has
    /// the pointer; if holder and p are the same address, the final store puts the pointer back.
    /// Any pointer holder had before is overwritten, not released.
    /// </summary>
    internal static unsafe eka.objptr_IServiceRegistry* ObjPtrMove(eka.objptr_IServiceRegistry* holder, eka.objptr_IServiceRegistry* p)
    {
        eka.IServiceRegistry* pointer = *(eka.IServiceRegistry**)p;
        *(eka.IServiceRegistry**)p = null;
        *(eka.IServiceRegistry**)holder = pointer;
        return holder;
    }

    /// <summary>
    /// The range begins at the array address and ends 4 bytes later, one uint past the single
    /// element, so it always spans exactly one value; begin sits at offset 0 and end at offset 4 of
    /// the range.
    /// </summary>
    internal static unsafe eka.types.uint_array_range* MakeRange(eka.types.uint_array_range* range, g.uint_array_1* r)
    {
        *(g.uint_array_1**)range = r;
        *(byte**)((byte*)range + 4) = (byte*)r + 4;
        return range;
    }

    /// <summary>
    /// Both 4-byte fields, the begin and end addresses, are copied as ints, so the copy spans the
    /// same single element as the source range.
    /// </summary>
    internal static unsafe eka.types.uint_range_copy* CopyRange(eka.types.uint_range_copy* range, eka.types.uint_array_range* r)
    {
        *(int*)range = *(int*)r;
        *(int*)((byte*)range + 4) = *(int*)((byte*)r + 4);
        return range;
    }

    internal static unsafe eka.objptr_IDetectEventsSubscription* ObjPtrAttach(eka.objptr_IDetectEventsSubscription* holder, eka.attach_ref_t attachTag, antimalware.IDetectEventsSubscription* p)
    {
        *(antimalware.IDetectEventsSubscription**)holder = p;
        return holder;
    }

    internal static unsafe eka.objptr_facade_IServiceManager* ObjPtrMove(eka.objptr_facade_IServiceManager* holder, eka.objptr_facade_IServiceManager* p)
    {
        app_core.facade.IServiceManager* pointer = *(app_core.facade.IServiceManager**)p;
        *(app_core.facade.IServiceManager**)p = null;
        *(app_core.facade.IServiceManager**)holder = pointer;
        return holder;
    }

    internal static unsafe eka.objptr_IStructMetaInfoRegistry* ObjPtrMove(eka.objptr_IStructMetaInfoRegistry* holder, eka.objptr_IStructMetaInfoRegistry* p)
    {
        eka.IStructMetaInfoRegistry* pointer = *(eka.IStructMetaInfoRegistry**)p;
        *(eka.IStructMetaInfoRegistry**)p = null;
        *(eka.IStructMetaInfoRegistry**)holder = pointer;
        return holder;
    }

    /// <summary>
    /// Layout: object at 0, descriptor at 4, allocator holder at 8.
    /// </summary>
    internal static unsafe eka.descrptr_AvScannerSettings* SerObjInit(eka.descrptr_AvScannerSettings* holder, antimalware.facade.server.AvScannerSettings* objectPtr, eka.SerObjDescriptor* descr, eka.IAllocator* allocator)
    {
        *(antimalware.facade.server.AvScannerSettings**)holder = objectPtr;
        *(eka.SerObjDescriptor**)((byte*)holder + 4) = descr;
        // Object and descriptor are stored as raw pointers; only the allocator slot at 8 is filled
        // through AttachAllocator.
        AttachAllocator((eka.objptr_IAllocator*)((byte*)holder + 8), default(eka.attach_ref_t), allocator);
        return holder;
    }

    /// <summary>
    /// Same three-slot layout as the AvScannerSettings overload, differing only in the object type
    /// at offset 0.
    /// </summary>
    internal static unsafe eka.descrptr_EngineFacadeSettings* SerObjInit(eka.descrptr_EngineFacadeSettings* holder, antimalware.EngineFacadeSettings* objectPtr, eka.SerObjDescriptor* descr, eka.IAllocator* allocator)
    {
        *(antimalware.EngineFacadeSettings**)holder = objectPtr;
        *(eka.SerObjDescriptor**)((byte*)holder + 4) = descr;
        AttachAllocator((eka.objptr_IAllocator*)((byte*)holder + 8), default(eka.attach_ref_t), allocator);
        return holder;
    }

    /// <summary>
    /// Stores p as given over the current slot; the attach_ref_t tag is not read.
    /// </summary>
    internal static unsafe eka.objptr_service_manager_IServiceManager* ObjPtrAttach(eka.objptr_service_manager_IServiceManager* holder, eka.attach_ref_t attachTag, app_core.service_manager.IServiceManager* p)
    {
        *(app_core.service_manager.IServiceManager**)holder = p;
        return holder;
    }

    internal static unsafe eka.objptr_IDataStorageHandler* ObjPtrAttach(eka.objptr_IDataStorageHandler* holder, eka.attach_ref_t attachTag, app_core.service_manager.IDataStorageHandler* p)
    {
        *(app_core.service_manager.IDataStorageHandler**)holder = p;
        return holder;
    }

    internal static unsafe eka.objptr_ITracer* Forward(eka.objptr_ITracer* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The pointer is read before the slot is nulled, so the caller gets the stored value and the
    /// holder ends empty.
    /// </summary>
    internal static unsafe eka.IStructMetaInfoRegistry* ObjPtrDetach(eka.objptr_IStructMetaInfoRegistry* holder)
    {
        eka.IStructMetaInfoRegistry* pointer = *(eka.IStructMetaInfoRegistry**)holder;
        *(eka.IStructMetaInfoRegistry**)holder = null;
        return pointer;
    }

    internal static unsafe eka.IStructMetaInfoRegistry** ObjPtrAddress(eka.objptr_IStructMetaInfoRegistry* holder)
    {
        return (eka.IStructMetaInfoRegistry**)holder;
    }

    internal static unsafe eka.objptr_IStructMetaInfoRegistry* ObjPtrInit(eka.objptr_IStructMetaInfoRegistry* holder)
    {
        *(eka.IStructMetaInfoRegistry**)holder = null;
        return holder;
    }

    /// <summary>
    /// Detach for the facade service manager holder; the holder is null afterward and nothing is
    /// released.
    /// </summary>
    internal static unsafe app_core.facade.IServiceManager* ObjPtrDetach(eka.objptr_facade_IServiceManager* holder)
    {
        app_core.facade.IServiceManager* pointer = *(app_core.facade.IServiceManager**)holder;
        *(app_core.facade.IServiceManager**)holder = null;
        return pointer;
    }

    internal static unsafe app_core.facade.IServiceManager** ObjPtrAddress(eka.objptr_facade_IServiceManager* holder)
    {
        return (app_core.facade.IServiceManager**)holder;
    }

    internal static unsafe eka.objptr_facade_IServiceManager* ObjPtrInit(eka.objptr_facade_IServiceManager* holder)
    {
        *(app_core.facade.IServiceManager**)holder = null;
        return holder;
    }

    /// <summary>
    /// Returns the end address stored at offset 4 by MakeRange or InitRange, one uint past the
    /// element.
    /// </summary>
    internal static unsafe uint* RangeEnd(eka.types.uint_array_range* range)
    {
        return *(uint**)((byte*)range + 4);
    }

    /// <summary>
    /// Returns the begin address stored at offset 0, which is the array itself.
    /// </summary>
    internal static unsafe uint* RangeBegin(eka.types.uint_array_range* range)
    {
        return *(uint**)range;
    }

    internal static unsafe eka.IServiceRegistry* ObjPtrDetach(eka.objptr_IServiceRegistry* holder)
    {
        eka.IServiceRegistry* pointer = *(eka.IServiceRegistry**)holder;
        *(eka.IServiceRegistry**)holder = null;
        return pointer;
    }

    internal static unsafe eka.IServiceRegistry** ObjPtrAddress(eka.objptr_IServiceRegistry* holder)
    {
        return (eka.IServiceRegistry**)holder;
    }

    internal static unsafe eka.objptr_IServiceRegistry* ObjPtrInit(eka.objptr_IServiceRegistry* holder)
    {
        *(eka.IServiceRegistry**)holder = null;
        return holder;
    }

    /// <summary>
    /// Swaps in newVal and returns the previous pointer; the returned pointer is not released here.
    /// </summary>
    internal static unsafe eka.IStructMetaInfoRegistry* ExchangePointer(eka.IStructMetaInfoRegistry** val, eka.IStructMetaInfoRegistry* newVal)
    {
        eka.IStructMetaInfoRegistry* old = *val;
        *val = newVal;
        return old;
    }

    internal static unsafe app_core.facade.IServiceManager* ExchangePointer(app_core.facade.IServiceManager** val, app_core.facade.IServiceManager* newVal)
    {
        app_core.facade.IServiceManager* old = *val;
        *val = newVal;
        return old;
    }

    internal static unsafe eka.IServiceRegistry* ExchangePointer(eka.IServiceRegistry** val, eka.IServiceRegistry* newVal)
    {
        eka.IServiceRegistry* old = *val;
        *val = newVal;
        return old;
    }

    internal static unsafe ksn.IKsnCheckerEx* PassThrough(ksn.IKsnCheckerEx* @object)
    {
        return @object;
    }

    /// <summary>
    /// Overwrites the slot with p; any earlier registry pointer is dropped without release.
    /// </summary>
    internal static unsafe eka.objptr_IServiceRegistry* ObjPtrAttach(eka.objptr_IServiceRegistry* holder, eka.attach_ref_t attachTag, eka.IServiceRegistry* p)
    {
        *(eka.IServiceRegistry**)holder = p;
        return holder;
    }

    /// <summary>
    /// Makes exactly the same two stores as MakeRange, so both produce identical one-element
    /// ranges.
    /// </summary>
    internal static unsafe eka.types.uint_array_range* InitRange(eka.types.uint_array_range* range, g.uint_array_1* r)
    {
        *(g.uint_array_1**)range = r;
        *(byte**)((byte*)range + 4) = (byte*)r + 4;
        return range;
    }

    internal static unsafe antimalware.IDetectEventsSubscription* PassThrough(antimalware.IDetectEventsSubscription* @object)
    {
        return @object;
    }

    internal static unsafe eka.objptr_facade_IServiceManager* ObjPtrAttach(eka.objptr_facade_IServiceManager* holder, eka.attach_ref_t attachTag, app_core.facade.IServiceManager* p)
    {
        *(app_core.facade.IServiceManager**)holder = p;
        return holder;
    }

    internal static unsafe eka.objptr_IStructMetaInfoRegistry* ObjPtrAttach(eka.objptr_IStructMetaInfoRegistry* holder, eka.attach_ref_t attachTag, eka.IStructMetaInfoRegistry* p)
    {
        *(eka.IStructMetaInfoRegistry**)holder = p;
        return holder;
    }

    internal static unsafe app_core.service_manager.IServiceManager* PassThrough(app_core.service_manager.IServiceManager* @object)
    {
        return @object;
    }

    internal static unsafe app_core.service_manager.IDataStorageHandler* PassThrough(app_core.service_manager.IDataStorageHandler* @object)
    {
        return @object;
    }

    /// <summary>
    /// Valid only means the object pointer at offset 0 is nonzero; the descriptor and allocator
    /// slots are not checked.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SerObjIsValid(eka.descrptr_EngineFacadeSettings* holder)
    {
        return *(int*)holder != 0;
    }

    /// <summary>
    /// Returns the address of the allocator holder at offset 8, not the pointer inside it, so
    /// callers can read or replace that slot.
    /// </summary>
    internal static unsafe eka.objptr_IAllocator* SerObjAllocator(eka.descrptr_EngineFacadeSettings* holder)
    {
        return (eka.objptr_IAllocator*)((byte*)holder + 8);
    }

    /// <summary>
    /// Reads the descriptor pointer stored at offset 4 by SerObjInit.
    /// </summary>
    internal static unsafe eka.SerObjDescriptor* GetDescriptor(eka.descrptr_EngineFacadeSettings* holder)
    {
        return *(eka.SerObjDescriptor**)((byte*)holder + 4);
    }

    internal static unsafe antimalware.EngineFacadeSettings* GetSettings(eka.descrptr_EngineFacadeSettings* holder)
    {
        return *(antimalware.EngineFacadeSettings**)holder;
    }

    /// <summary>
    /// Same check as the EngineFacadeSettings overload: nonzero object pointer at offset 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SerObjIsValid(eka.descrptr_AvScannerSettings* holder)
    {
        return *(int*)holder != 0;
    }

    /// <summary>
    /// Exposes the allocator slot at offset 8 of the AvScannerSettings holder.
    /// </summary>
    internal static unsafe eka.objptr_IAllocator* SerObjAllocator(eka.descrptr_AvScannerSettings* holder)
    {
        return (eka.objptr_IAllocator*)((byte*)holder + 8);
    }

    internal static unsafe eka.SerObjDescriptor* GetDescriptor(eka.descrptr_AvScannerSettings* holder)
    {
        return *(eka.SerObjDescriptor**)((byte*)holder + 4);
    }

    internal static unsafe antimalware.facade.server.AvScannerSettings* GetSettings(eka.descrptr_AvScannerSettings* holder)
    {
        return *(antimalware.facade.server.AvScannerSettings**)holder;
    }

    /// <summary>
    /// tag and kind only choose this overload; neither is read and the pointer comes back
    /// unchanged.
    /// </summary>
    internal static unsafe ksn.IKsnCheckerEx* PassThrough(std.bq tag, ksn.IKsnCheckerEx* @object, eka.mpl_v2.tag_IKsnCheckerEx kind)
    {
        return @object;
    }

    internal static unsafe eka.IServiceRegistry* PassThrough(eka.IServiceRegistry* @object)
    {
        return @object;
    }

    /// <summary>
    /// The array holds one uint, so begin is its address and end is 4 bytes further;
    /// ItemsBegin/ItemsEnd and DataBegin/DataEnd compute the same two addresses.
    /// </summary>
    internal static unsafe uint* ArrayBegin(g.uint_array_1* r)
    {
        return (uint*)r;
    }

    internal static unsafe uint* ArrayEnd(g.uint_array_1* r)
    {
        return (uint*)((byte*)r + 4);
    }

    internal static unsafe antimalware.IDetectEventsSubscription* PassThrough(std.bq tag, antimalware.IDetectEventsSubscription* @object, eka.mpl_v2.tag_IDetectEventsSubscription kind)
    {
        return @object;
    }

    internal static unsafe app_core.facade.IServiceManager* PassThrough(app_core.facade.IServiceManager* @object)
    {
        return @object;
    }

    internal static unsafe eka.IStructMetaInfoRegistry* PassThrough(eka.IStructMetaInfoRegistry* @object)
    {
        return @object;
    }

    internal static unsafe app_core.service_manager.IServiceManager* PassThrough(std.bq tag, app_core.service_manager.IServiceManager* @object, eka.mpl_v2.tag_service_manager_IServiceManager kind)
    {
        return @object;
    }

    internal static unsafe app_core.service_manager.IDataStorageHandler* PassThrough(std.bq tag, app_core.service_manager.IDataStorageHandler* @object, eka.mpl_v2.tag_IDataStorageHandler kind)
    {
        return @object;
    }

    /// <summary>
    /// The iterator here is a plain pointer, so unwrapping it is a single read.
    /// </summary>
    internal static unsafe uint* Dereference(eka.iterator_unwrap_tag tag, uint** it)
    {
        return *it;
    }

    internal static unsafe eka.IServiceRegistry* PassThrough(std.bq tag, eka.IServiceRegistry* @object, eka.mpl_v2.tag_IServiceRegistry kind)
    {
        return @object;
    }

    internal static unsafe uint* ItemsBegin(g.uint_array_1* r)
    {
        return (uint*)r;
    }

    internal static unsafe uint* ItemsEnd(g.uint_array_1* r)
    {
        return (uint*)((byte*)r + 4);
    }

    internal static unsafe app_core.facade.IServiceManager* PassThrough(std.bq tag, app_core.facade.IServiceManager* @object, eka.mpl_v2.tag_facade_IServiceManager kind)
    {
        return @object;
    }

    internal static unsafe eka.IStructMetaInfoRegistry* PassThrough(std.bq tag, eka.IStructMetaInfoRegistry* @object, eka.mpl_v2.tag_IStructMetaInfoRegistry kind)
    {
        return @object;
    }

    internal static unsafe uint* DataBegin(g.uint_array_1* array)
    {
        return (uint*)array;
    }

    internal static unsafe uint* DataEnd(g.uint_array_1* array)
    {
        return (uint*)((byte*)array + 4);
    }

    /// <summary>
    /// Returns the holder's slot as the address of an allocator pointer, for writing into it
    /// directly.
    /// </summary>
    internal static unsafe eka.IAllocator** AllocatorAddress(eka.objptr_IAllocator* holder)
    {
        return (eka.IAllocator**)holder;
    }

    internal static unsafe eka.ITracer* PassThrough(std.bq tag, eka.ITracer* @object, eka.mpl_v2.tag_ITracer kind)
    {
        return @object;
    }

    internal static unsafe eka.ITracer* PassThrough(eka.ITracer* @object)
    {
        return @object;
    }

    internal static unsafe eka.objptr_ITracer* ObjPtrAttach(eka.objptr_ITracer* holder, eka.attach_ref_t attachTag, eka.ITracer* p)
    {
        *(eka.ITracer**)holder = p;
        return holder;
    }

    internal static unsafe eka.ITracer* ExchangePointer(eka.ITracer** val, eka.ITracer* newVal)
    {
        eka.ITracer* old = *val;
        *val = newVal;
        return old;
    }

    internal static unsafe eka.ITracer* ObjPtrDetach(eka.objptr_ITracer* holder)
    {
        eka.ITracer* pointer = *(eka.ITracer**)holder;
        *(eka.ITracer**)holder = null;
        return pointer;
    }

    /// <summary>
    /// Moves the tracer pointer as the other ObjPtrMove overloads do: read source, null source,
    /// store into holder.
    /// </summary>
    internal static unsafe eka.objptr_ITracer* ObjPtrMove(eka.objptr_ITracer* holder, eka.objptr_ITracer* p)
    {
        eka.ITracer* pointer = *(eka.ITracer**)p;
        *(eka.ITracer**)p = null;
        *(eka.ITracer**)holder = pointer;
        return holder;
    }

    /// <summary>
    /// Only the Exception base part is torn down, reached by reinterpreting the pointer with no
    /// offset, so the base must sit at the start of the derived layout.
    /// </summary>
    internal static unsafe void DestroyException(eka.GetInterfaceException* exception)
    {
        DestroyExceptionBase((eka.Exception*)exception);
    }

    internal static unsafe void DestroyException(eka.ps* exception)
    {
        DestroyExceptionBase((eka.Exception*)exception);
    }

    internal static unsafe eka.ITracer** ObjPtrAddress(eka.objptr_ITracer* holder)
    {
        return (eka.ITracer**)holder;
    }

    /// <summary>
    /// Nulls the tracer slot without reading it; a pointer already there is not released.
    /// </summary>
    internal static unsafe eka.objptr_ITracer* ObjPtrInit(eka.objptr_ITracer* holder)
    {
        *(eka.ITracer**)holder = null;
        return holder;
    }

    /// <summary>
    /// Returns whatever pointer is stored at offset 0 of the holder, with its type erased to void*.
    /// </summary>
    internal static unsafe void* GetRaw(eka.anydescrptr_holder* holder)
    {
        return *(void**)holder;
    }

    internal static unsafe eka.qb* InitLocatorRef(eka.qb* holder, eka.IServiceLocator* locator)
    {
        return holder;
    }

    internal static unsafe eka.objptr_IServiceLocator* ObjPtrAttach(eka.objptr_IServiceLocator* holder, eka.attach_ref_t attachTag, eka.IServiceLocator* p)
    {
        *(eka.IServiceLocator**)holder = p;
        return holder;
    }

    internal static unsafe eka.IServiceLocator* ExchangePointer(eka.IServiceLocator** val, eka.IServiceLocator* newVal)
    {
        eka.IServiceLocator* old = *val;
        *val = newVal;
        return old;
    }

    internal static unsafe eka.IServiceLocator* ObjPtrDetach(eka.objptr_IServiceLocator* holder)
    {
        eka.IServiceLocator* pointer = *(eka.IServiceLocator**)holder;
        *(eka.IServiceLocator**)holder = null;
        return pointer;
    }

    /// <summary>
    /// Moves the locator pointer; the source holder is null afterward and holder's earlier pointer
    /// is overwritten.
    /// </summary>
    internal static unsafe eka.objptr_IServiceLocator* ObjPtrMove(eka.objptr_IServiceLocator* holder, eka.objptr_IServiceLocator* p)
    {
        eka.IServiceLocator* pointer = *(eka.IServiceLocator**)p;
        *(eka.IServiceLocator**)p = null;
        *(eka.IServiceLocator**)holder = pointer;
        return holder;
    }

    internal static unsafe eka.objptr_IServiceLocator* Forward(eka.objptr_IServiceLocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe eka.IServiceLocator* PassThrough(std.bq tag, eka.IServiceLocator* @object, eka.mpl_v2.tag_IServiceLocator kind)
    {
        return @object;
    }

    internal static unsafe eka.IServiceLocator* PassThrough(eka.IServiceLocator* @object)
    {
        return @object;
    }

    /// <summary>
    /// Runs FreeNarrowStringBlock first; the 32-byte block is freed only when bit 0 of flags is
    /// set. The returned pointer must not be used after a freeing call.
    /// </summary>
    internal static unsafe void* DeletingDestructor(eka.types.narrow_string_t* instance, uint flags)
    {
        FreeNarrowStringBlock(instance);
        // Only bit 0 of flags is tested; any other bits have no effect.
        if ((flags & 1u) != 0u)
        {
            delete((void*)instance, 32u);
        }
        return (void*)instance;
    }

    /// <summary>
    /// The slot at offset 0 is read as a 32-bit int; zero means no allocator is attached.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsAllocatorEmpty(eka.objptr_IAllocator* holder)
    {
        return *(int*)holder == 0;
    }

    /// <summary>
    /// Returns the object pointer at offset 0 of the descriptor holder, typed as void*.
    /// </summary>
    internal static unsafe void* GetRaw(eka.descrptr_KsnDetectInfo* holder)
    {
        return *(void**)holder;
    }

    /// <summary>
    /// Shares DestroyExceptionBase with the other DestroyException overloads, each passing its
    /// pointer with no offset.
    /// </summary>
    internal static unsafe void DestroyException(eka.SystemException* exception)
    {
        DestroyExceptionBase((eka.Exception*)exception);
    }
}
