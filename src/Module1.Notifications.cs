using System;
using System.Runtime.InteropServices;
using Enterprise.AmPDK.Interfaces;
using Enterprise.AmPDK.Interop;

internal partial class Module1
{
    // The notification closures: each reports its event for the captured object to the result
    // builder, with the object's path first, then the captured data in managed form.
    internal static unsafe void InvokeOnObjectText(Enterprise.AmPDK.Interop.o.__l2.object_text_closure* __closure) {
        NotificationsHandler* _This = __closure->_This;
        Dereference(&_This->__m_detectionProvider).OnObjectText(GetObjectPath(_This, __closure->objectInfo), ToClrString(__closure->text));
    }

    internal static unsafe void InvokeOnObjectRenamed(Enterprise.AmPDK.Interop.ab.__l2.object_renamed_closure* __closure) {
        NotificationsHandler* _This = __closure->_This;
        Dereference(&_This->__m_detectionProvider).OnObjectRenamed(GetObjectPath(_This, __closure->objectInfo), ToClrString(__closure->text));
    }

    internal static unsafe void InvokeOnObjectData(Enterprise.AmPDK.Interop.ac.__l2.object_data_closure* __closure) {
        NotificationsHandler* _This = __closure->_This;
        Dereference(&_This->__m_detectionProvider).OnObjectData(GetObjectPath(_This, __closure->objectInfo), (IntPtr)__closure->data);
    }

    internal static unsafe void InvokeOnDetected(Enterprise.AmPDK.Interop.u.__l2.detected_closure* __closure) {
        NotificationsHandler* _This = __closure->_This;
        Dereference(&_This->__m_detectionProvider).OnDetected(GetObjectPath(_This, __closure->objectInfo), (IntPtr)__closure->verdictInfo);
    }

    internal static unsafe void InvokeOnSuspicious(Enterprise.AmPDK.Interop.y.__l2.suspicious_closure* __closure) {
        NotificationsHandler* _This = __closure->_This;
        Dereference(&_This->__m_detectionProvider).OnSuspicious(GetObjectPath(_This, __closure->objectInfo), (IntPtr)__closure->verdictInfo);
    }

    internal static unsafe void InvokeOnProcessingError(Enterprise.AmPDK.Interop.aa.__l2.processing_error_closure* __closure) {
        NotificationsHandler* _This = __closure->_This;
        Dereference(&_This->__m_detectionProvider).OnProcessingError(GetObjectPath(_This, __closure->objectInfo), (IntPtr)__closure->errorInfo);
    }

    /// <summary>
    /// The content-filtering closures return the builder's answer. A captured IIO is read through
    /// an adapter that lives for the call.
    /// </summary>
    internal static unsafe ContentFilteringDetectAction InvokeCheckNamedContent(Enterprise.AmPDK.Interop.ag.__l2.check_named_content_closure* __closure) {
        NotificationsHandler* _This = __closure->_This;
        using (ReadOnlyIioToManagedStreamAdapter stream = new ReadOnlyIioToManagedStreamAdapter(*__closure->stream)) {
            return Dereference(&_This->__m_detectionProvider).CheckNamedContent(GetObjectPath(_This, __closure->objectInfo), InteropConvert(*__closure->path), stream);
        }
    }

    internal static unsafe ContentFilteringDetectAction InvokeCheckFormat(Enterprise.AmPDK.Interop.af.__l2.check_format_closure* __closure) {
        NotificationsHandler* _This = __closure->_This;
        return Dereference(&_This->__m_detectionProvider).CheckFormat(GetObjectPath(_This, __closure->objectInfo), *__closure->result);
    }

    internal static unsafe ContentFilteringDetectAction InvokeCheckContent(Enterprise.AmPDK.Interop.ae.__l2.check_content_closure* __closure) {
        NotificationsHandler* _This = __closure->_This;
        using (ReadOnlyIioToManagedStreamAdapter stream = new ReadOnlyIioToManagedStreamAdapter(*__closure->stream)) {
            return Dereference(&_This->__m_detectionProvider).CheckContent(GetObjectPath(_This, __closure->objectInfo), stream);
        }
    }

    internal static unsafe ContentFilteringDetectAction InvokeCheckEmbeddedContent(Enterprise.AmPDK.Interop.ah.__l2.check_embedded_content_closure* __closure) {
        NotificationsHandler* _This = __closure->_This;
        using (ReadOnlyIioToManagedStreamAdapter stream = new ReadOnlyIioToManagedStreamAdapter(*__closure->stream)) {
            return Dereference(&_This->__m_detectionProvider).CheckEmbeddedContent(GetObjectPath(_This, __closure->objectInfo), stream);
        }
    }

    /// <summary>
    /// Runs the stored content-filtering function and stores its answer as the action of the
    /// response the engine passed in.
    /// </summary>
    internal static unsafe int RespondDetectByMetaAction(Enterprise.AmPDK.Interop.j.__l2.filter_action_response_closure* __closure) {
        std.func_base_filter_action* impl = (std.func_base_filter_action*)CheckedImpl(((std.func_class_filter_action*)__closure->callback)->_Impl);
        ContentFilteringDetectAction action = ((delegate*<std.func_base_filter_action*, ContentFilteringDetectAction>)impl->_vfptr->_Do_call)(impl);
        StoreAction((eka.meta_action_response_slot*)**__closure->response, (antimalware.avs.DetectByMetaActionResponse.ActionEnum)action);
        return 0;
    }

    /// <summary>
    /// The closure captures only the handler and carries no event data, so it has nothing to
    /// report.
    /// </summary>
    internal static unsafe void NoopHandlerClosure(NotificationsHandler* _This) {
    }

    /// <summary>
    /// An empty std::function throws bad_function_call when called.
    /// </summary>
    internal static unsafe void* CheckedImpl(void* impl) {
        if (impl == null) {
            throw new InvalidOperationException("bad function call");
        }
        return impl;
    }

    /// <summary>
    /// std::function&lt;void()&gt;::operator(): calls the stored callable through its table.
    /// </summary>
    internal static unsafe void InvokeFunction(std.func_class_void* function) {
        std.func_base_void* impl = (std.func_base_void*)CheckedImpl(function->_Impl);
        ((delegate*<std.func_base_void*, void>)impl->_vfptr->_Do_call)(impl);
    }

    /// <summary>
    /// The std::function destructors: the callable is torn down through its table, which frees
    /// its block only when it is not stored inside the function. The three function types share
    /// this layout.
    /// </summary>
    internal static unsafe void TidyFunction(std.func_class_void* function) {
        std.func_base_void* impl = function->_Impl;
        if (impl != null) {
            ((delegate*<std.func_base_void*, bool, void>)impl->_vfptr->_Delete_this)(impl, !IsLocal(function));
            function->_Impl = null;
        }
    }

    internal static unsafe void TidyFunction(std.func_class_filter_action* function) {
        TidyFunction((std.func_class_void*)function);
    }

    internal static unsafe void TidyFunction(std.func_class_int* function) {
        TidyFunction((std.func_class_void*)function);
    }

    /// <summary>
    /// Swaps two functions. A callable stored inside its function moves with the bytes, and its
    /// pointer is set to its new place.
    /// </summary>
    internal static unsafe void SwapFunctions(std.func_class_void* function, std.func_class_void* _Right) {
        bool local = IsLocal(function);
        bool rightLocal = IsLocal(_Right);
        std.func_class_void saved = *function;
        *function = *_Right;
        *_Right = saved;
        if (rightLocal) {
            function->_Impl = (std.func_base_void*)function;
        }
        if (local) {
            _Right->_Impl = (std.func_base_void*)_Right;
        }
    }

    // Stand-ins for engine and framework code that the host owns.

    /// <summary>
    /// The locator base keeps nothing here: the services are reached through the locator holders.
    /// </summary>
    internal static unsafe void InitServiceLocatorBase(eka.jr* a, eka.IServiceLocator* sl) {
    }

    /// <summary>
    /// Empties a descriptor holder: the object is freed through the allocator at 8, then the
    /// object and descriptor are cleared. The object's own destructor is the engine's.
    /// </summary>
    internal static unsafe void ReleaseDescriptorHolder(eka.anydescrptr_holder* a) {
        AbiFree((eka.abi_v1_allocator*)((byte*)a + 8), a->_object_ptr);
        a->_object_ptr = null;
        a->_descriptor_ptr = null;
    }

    /// <summary>
    /// Releases the object reference a variant holds by clearing its slot.
    /// </summary>
    internal static unsafe void ReleaseVariantObject(eka.variant_object_ref* a) {
        *(int*)a = 0;
    }

    /// <summary>
    /// Constructs an empty vector of uints with no allocator.
    /// </summary>
    internal static unsafe void InitEmptyUIntVector(eka.types.vector_uint32* a) {
        InitializeEmptyParams((eka.types.vector_uint32_storage*)a);
        ClearAllocator((eka.objptr_IAllocator*)((byte*)a + 12));
    }

    /// <summary>
    /// Recognition hints hold nothing this assembly owns, so destroying a range frees nothing.
    /// </summary>
    internal static unsafe void DestroyRecognitionHintRange(format_recognizer.RecognitionHint* _First, format_recognizer.RecognitionHint* _Last) {
    }

    /// <summary>
    /// The element descriptor of a fixed byte array: bytes have none, so null is given.
    /// </summary>
    internal static unsafe int GetElementDescriptorFor8(eka.SerObjDescriptor** descr) {
        if (descr == null) {
            return -2147483578;
        }
        *descr = null;
        return 0;
    }

    internal static unsafe int GetElementDescriptorFor32(eka.SerObjDescriptor** descr) {
        return GetElementDescriptorFor8(descr);
    }

    internal static unsafe int GetElementDescriptorFor16(eka.SerObjDescriptor** descr) {
        return GetElementDescriptorFor8(descr);
    }

    /// <summary>
    /// The shared descriptor GetDescriptor gives out; the engine registers none here.
    /// </summary>
    internal static unsafe eka.SerObjDescriptor* SharedSerObjDescriptor;

    /// <summary>
    /// The shared word atomic_thread_fence exchanges to make a full fence.
    /// </summary>
    internal static int FenceWord;

    // The assignments of the statistics records: each record begins with the common header, the
    // only part this assembly knows.
    internal static unsafe ksn_threat_stat.KsnAmsiDetectInfo* Assign(ksn_threat_stat.KsnAmsiDetectInfo* to, ksn_threat_stat.KsnAmsiDetectInfo* from) {
        Assign((ksn_threat_stat.CommonHeader*)to, (ksn_threat_stat.CommonHeader*)from);
        return to;
    }

    internal static unsafe ksn_threat_stat.KsnRevokedDetectInfo* Assign(ksn_threat_stat.KsnRevokedDetectInfo* to, ksn_threat_stat.KsnRevokedDetectInfo* from) {
        Assign((ksn_threat_stat.CommonHeader*)to, (ksn_threat_stat.CommonHeader*)from);
        return to;
    }

    internal static unsafe ksn_threat_stat.KsnIdsEventInfo* Assign(ksn_threat_stat.KsnIdsEventInfo* to, ksn_threat_stat.KsnIdsEventInfo* from) {
        Assign((ksn_threat_stat.CommonHeader*)to, (ksn_threat_stat.CommonHeader*)from);
        return to;
    }

    internal static unsafe ksn_threat_stat.KsnPdmDetectInfo* Assign(ksn_threat_stat.KsnPdmDetectInfo* to, ksn_threat_stat.KsnPdmDetectInfo* from) {
        Assign((ksn_threat_stat.CommonHeader*)to, (ksn_threat_stat.CommonHeader*)from);
        return to;
    }

    internal static unsafe ksn_threat_stat.KsnScDetectInfo* Assign(ksn_threat_stat.KsnScDetectInfo* to, ksn_threat_stat.KsnScDetectInfo* from) {
        Assign((ksn_threat_stat.CommonHeader*)to, (ksn_threat_stat.CommonHeader*)from);
        return to;
    }

    internal static unsafe ksn_threat_stat.KsnWavDetectInfo* Assign(ksn_threat_stat.KsnWavDetectInfo* to, ksn_threat_stat.KsnWavDetectInfo* from) {
        Assign((ksn_threat_stat.CommonHeader*)to, (ksn_threat_stat.CommonHeader*)from);
        return to;
    }

    internal static unsafe ksn_threat_stat.KsnMavDetectInfo* Assign(ksn_threat_stat.KsnMavDetectInfo* to, ksn_threat_stat.KsnMavDetectInfo* from) {
        Assign((ksn_threat_stat.CommonHeader*)to, (ksn_threat_stat.CommonHeader*)from);
        return to;
    }

    internal static unsafe ksn_threat_stat.KsnOdsDetectInfo* Assign(ksn_threat_stat.KsnOdsDetectInfo* to, ksn_threat_stat.KsnOdsDetectInfo* from) {
        Assign((ksn_threat_stat.CommonHeader*)to, (ksn_threat_stat.CommonHeader*)from);
        return to;
    }

    internal static unsafe ksn_threat_stat.KsnOasDetectInfo* Assign(ksn_threat_stat.KsnOasDetectInfo* to, ksn_threat_stat.KsnOasDetectInfo* from) {
        Assign((ksn_threat_stat.CommonHeader*)to, (ksn_threat_stat.CommonHeader*)from);
        return to;
    }

    /// <summary>
    /// The engine settings own nothing in this assembly, so destroying them frees nothing and copying
    /// them copies their bytes.
    /// </summary>
    internal static unsafe void DestroyEngineSettings(avengine.EngineSettings* a) {
    }

    internal static unsafe avengine.EngineSettings* CopyEngineSettings(avengine.EngineSettings* to, avengine.EngineSettings* from) {
        *to = *from;
        return to;
    }

    /// <summary>
    /// Describes the operating system from its own version data. Returns 0.
    /// </summary>
    internal static unsafe int DescribeOperatingSystem(eka.types.wide_string_t* vendor, eka.types.wide_string_t* name, eka.types.wide_string_t* version, eka.types.wide_string_t* edition, eka.types.wide_string_t* platform, eka.types.wide_string_t* servicePack) {
        OperatingSystem os = Environment.OSVersion;
        CopyToEkaString(string.Empty, vendor);
        CopyToEkaString(os.Platform.ToString(), name);
        CopyToEkaString(os.Version.ToString(), version);
        CopyToEkaString(string.Empty, edition);
        CopyToEkaString(Environment.Is64BitOperatingSystem ? "x64" : "x86", platform);
        CopyToEkaString(os.ServicePack, servicePack);
        return 0;
    }

    /// <summary>
    /// Lets go of a module handle. The host loads and unloads modules, so the handle is only
    /// cleared.
    /// </summary>
    internal static unsafe void ReleaseInstanceHandle(eka.detail.instance_handle* a) {
        SetInstanceHandle(a, null);
    }
}
