/*
 * Groups small pointer helpers for closure types and interop data. For each closure type,
 * IsCallable always answers true and GetCallable, AddressOf, Construct and AllocatorAddress hand
 * back the pointer they were given. Dispose, Destroy and DestroyObject each call that type's
 * invoke routine, so whichever entry a caller uses runs the same closure work. The rest reads and
 * writes native layouts at fixed byte offsets: UTF-16 length counting, the character buffer of a
 * wide string, and GC handles kept as 32-bit ints in slots that AllocDescriptorHandle must fill
 * before Get or Set is used. It also holds null guards that throw ArgumentException with a message
 * built from a null-terminated byte string, and copies five wide strings of MailPrefixes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using Enterprise.AmPDK.Interfaces;
using Enterprise.AmPDK.Interop;

internal unsafe partial class Module1
{
    /// <summary>
    /// Each IsCallable overload returns true without reading key, so a null or dangling pointer is
    /// reported as callable too; callers that need a real check must do it themselves.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCallable(Enterprise.AmPDK.Interop.y.__l2.suspicious_closure* key)
    {
        return true;
    }
    /// <summary>
    /// Returns the argument unchanged, with no dereference, so null goes in and comes back out.
    /// </summary>
    internal static unsafe Enterprise.AmPDK.Interop.y.__l2.suspicious_closure* GetCallable(Enterprise.AmPDK.Interop.y.__l2.suspicious_closure* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCallable(Enterprise.AmPDK.Interop.aa.__l2.processing_error_closure* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.aa.__l2.processing_error_closure* GetCallable(Enterprise.AmPDK.Interop.aa.__l2.processing_error_closure* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCallable(Enterprise.AmPDK.Interop.ad.__l2.timeout_closure* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ad.__l2.timeout_closure* GetCallable(Enterprise.AmPDK.Interop.ad.__l2.timeout_closure* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCallable(Enterprise.AmPDK.Interop.z.__l2.disinfected_closure* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.z.__l2.disinfected_closure* GetCallable(Enterprise.AmPDK.Interop.z.__l2.disinfected_closure* value)
    {
        return value;
    }
    /// <summary>
    /// Same shape as the other IsCallable overloads; the parameter type alone decides which
    /// overload the compiler binds, so changing a closure's pointer type silently moves callers to
    /// another pair.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCallable(Enterprise.AmPDK.Interop.q.__l2.deleted_closure* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.q.__l2.deleted_closure* GetCallable(Enterprise.AmPDK.Interop.q.__l2.deleted_closure* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCallable(Enterprise.AmPDK.Interop.ag.__l2.check_named_content_closure* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ag.__l2.check_named_content_closure* GetCallable(Enterprise.AmPDK.Interop.ag.__l2.check_named_content_closure* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCallable(Enterprise.AmPDK.Interop.af.__l2.check_format_closure* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.af.__l2.check_format_closure* GetCallable(Enterprise.AmPDK.Interop.af.__l2.check_format_closure* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCallable(Enterprise.AmPDK.Interop.ae.__l2.check_content_closure* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ae.__l2.check_content_closure* GetCallable(Enterprise.AmPDK.Interop.ae.__l2.check_content_closure* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCallable(Enterprise.AmPDK.Interop.ah.__l2.check_embedded_content_closure* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ah.__l2.check_embedded_content_closure* GetCallable(Enterprise.AmPDK.Interop.ah.__l2.check_embedded_content_closure* value)
    {
        return value;
    }
    /// <summary>
    /// The run_callback pair follows the same always-true and identity pattern; the callback stored
    /// in this closure is only touched by its Dispose, Destroy and DestroyObject entries.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCallable(Enterprise.AmPDK.Interop.k.__l2.run_callback_closure* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.k.__l2.run_callback_closure* GetCallable(Enterprise.AmPDK.Interop.k.__l2.run_callback_closure* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCallable(Enterprise.AmPDK.Interop.j.__l2.filter_action_response_closure* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.j.__l2.filter_action_response_closure* GetCallable(Enterprise.AmPDK.Interop.j.__l2.filter_action_response_closure* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCallable(Enterprise.AmPDK.Interop.l.__l2.noop_success_closure* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.l.__l2.noop_success_closure* GetCallable(Enterprise.AmPDK.Interop.l.__l2.noop_success_closure* value)
    {
        return value;
    }
    /// <summary>
    /// As with every other overload, IsCallable returns true without inspecting the handler_only
    /// closure.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCallable(Enterprise.AmPDK.Interop.m.__l2.handler_only_closure* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.m.__l2.handler_only_closure* GetCallable(Enterprise.AmPDK.Interop.m.__l2.handler_only_closure* value)
    {
        return value;
    }
    /// <summary>
    /// Returns the double pointer unchanged and reads neither level, so a null outer or inner
    /// pointer passes through untouched.
    /// </summary>
    internal static unsafe eka.IServiceLocator** ForwardServiceLocator(eka.IServiceLocator** value)
    {
        return value;
    }
    /// <summary>
    /// Identity; for this closure type the call entries pass value-&gt;_This rather than the
    /// closure itself.
    /// </summary>
    internal static unsafe Enterprise.AmPDK.Interop.m.__l2.handler_only_closure* AddressOf(Enterprise.AmPDK.Interop.m.__l2.handler_only_closure* value)
    {
        return value;
    }
    internal static unsafe void Dispose(Enterprise.AmPDK.Interop.m.__l2.handler_only_closure* value)
    {
        // Dereferences value to read _This, so value must point at a live closure; only that field
        // reaches NoopHandlerClosure.
        NoopHandlerClosure(value->_This);
    }
    internal static unsafe Enterprise.AmPDK.Interop.l.__l2.noop_success_closure* AddressOf(Enterprise.AmPDK.Interop.l.__l2.noop_success_closure* value)
    {
        return value;
    }
    /// <summary>
    /// Reads nothing from value and always returns 0, so null is accepted; its Destroy and
    /// DestroyObject counterparts return default(RtlSuccessCode) instead of an int.
    /// </summary>
    internal static unsafe int Dispose(Enterprise.AmPDK.Interop.l.__l2.noop_success_closure* value)
    {
        return 0;
    }
    internal static unsafe Enterprise.AmPDK.Interop.j.__l2.filter_action_response_closure* AddressOf(Enterprise.AmPDK.Interop.j.__l2.filter_action_response_closure* value)
    {
        return value;
    }
    /// <summary>
    /// Passes the closure to RespondDetectByMetaAction and returns that int unchanged, so the
    /// caller sees exactly what the response routine reported.
    /// </summary>
    internal static unsafe int Dispose(Enterprise.AmPDK.Interop.j.__l2.filter_action_response_closure* value)
    {
        return RespondDetectByMetaAction(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.k.__l2.run_callback_closure* AddressOf(Enterprise.AmPDK.Interop.k.__l2.run_callback_closure* value)
    {
        return value;
    }
    internal static unsafe int Dispose(Enterprise.AmPDK.Interop.k.__l2.run_callback_closure* value)
    {
        // Runs the stored callback through InvokeFunction and always returns 0, whatever the
        // callback does.
        InvokeFunction((std.func_class_void*)value->callback);
        return 0;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ah.__l2.check_embedded_content_closure* AddressOf(Enterprise.AmPDK.Interop.ah.__l2.check_embedded_content_closure* value)
    {
        return value;
    }
    /// <summary>
    /// The four content-check closures (embedded, plain, format, named) each return the
    /// ContentFilteringDetectAction produced by their invoke routine unchanged, so any of the three
    /// entry names can be used where a verdict is required.
    /// </summary>
    internal static unsafe ContentFilteringDetectAction Dispose(Enterprise.AmPDK.Interop.ah.__l2.check_embedded_content_closure* value)
    {
        return InvokeCheckEmbeddedContent(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ae.__l2.check_content_closure* AddressOf(Enterprise.AmPDK.Interop.ae.__l2.check_content_closure* value)
    {
        return value;
    }
    internal static unsafe ContentFilteringDetectAction Dispose(Enterprise.AmPDK.Interop.ae.__l2.check_content_closure* value)
    {
        return InvokeCheckContent(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.af.__l2.check_format_closure* AddressOf(Enterprise.AmPDK.Interop.af.__l2.check_format_closure* value)
    {
        return value;
    }
    internal static unsafe ContentFilteringDetectAction Dispose(Enterprise.AmPDK.Interop.af.__l2.check_format_closure* value)
    {
        return InvokeCheckFormat(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ag.__l2.check_named_content_closure* AddressOf(Enterprise.AmPDK.Interop.ag.__l2.check_named_content_closure* value)
    {
        return value;
    }
    internal static unsafe ContentFilteringDetectAction Dispose(Enterprise.AmPDK.Interop.ag.__l2.check_named_content_closure* value)
    {
        return InvokeCheckNamedContent(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.q.__l2.deleted_closure* AddressOf(Enterprise.AmPDK.Interop.q.__l2.deleted_closure* value)
    {
        return value;
    }
    /// <summary>
    /// The deleted, disinfected and timeout closures all call the overloaded InvokeClosure;
    /// overload resolution on the pointer type chooses the routine, so the three share a name but
    /// not necessarily a body.
    /// </summary>
    internal static unsafe void Dispose(Enterprise.AmPDK.Interop.q.__l2.deleted_closure* value)
    {
        InvokeClosure(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.z.__l2.disinfected_closure* AddressOf(Enterprise.AmPDK.Interop.z.__l2.disinfected_closure* value)
    {
        return value;
    }
    internal static unsafe void Dispose(Enterprise.AmPDK.Interop.z.__l2.disinfected_closure* value)
    {
        InvokeClosure(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ad.__l2.timeout_closure* AddressOf(Enterprise.AmPDK.Interop.ad.__l2.timeout_closure* value)
    {
        return value;
    }
    internal static unsafe void Dispose(Enterprise.AmPDK.Interop.ad.__l2.timeout_closure* value)
    {
        InvokeClosure(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.aa.__l2.processing_error_closure* AddressOf(Enterprise.AmPDK.Interop.aa.__l2.processing_error_closure* value)
    {
        return value;
    }
    /// <summary>
    /// The processing-error, suspicious, detected, object-data, object-renamed and object-text
    /// closures each have their own invoke routine, and their entries return nothing.
    /// </summary>
    internal static unsafe void Dispose(Enterprise.AmPDK.Interop.aa.__l2.processing_error_closure* value)
    {
        InvokeOnProcessingError(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.y.__l2.suspicious_closure* AddressOf(Enterprise.AmPDK.Interop.y.__l2.suspicious_closure* value)
    {
        return value;
    }
    internal static unsafe void Dispose(Enterprise.AmPDK.Interop.y.__l2.suspicious_closure* value)
    {
        InvokeOnSuspicious(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.u.__l2.detected_closure* AddressOf(Enterprise.AmPDK.Interop.u.__l2.detected_closure* value)
    {
        return value;
    }
    internal static unsafe void Dispose(Enterprise.AmPDK.Interop.u.__l2.detected_closure* value)
    {
        InvokeOnDetected(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ac.__l2.object_data_closure* AddressOf(Enterprise.AmPDK.Interop.ac.__l2.object_data_closure* value)
    {
        return value;
    }
    internal static unsafe void Dispose(Enterprise.AmPDK.Interop.ac.__l2.object_data_closure* value)
    {
        InvokeOnObjectData(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ab.__l2.object_renamed_closure* AddressOf(Enterprise.AmPDK.Interop.ab.__l2.object_renamed_closure* value)
    {
        return value;
    }
    internal static unsafe void Dispose(Enterprise.AmPDK.Interop.ab.__l2.object_renamed_closure* value)
    {
        InvokeOnObjectRenamed(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.o.__l2.object_text_closure* AddressOf(Enterprise.AmPDK.Interop.o.__l2.object_text_closure* value)
    {
        return value;
    }
    internal static unsafe void Dispose(Enterprise.AmPDK.Interop.o.__l2.object_text_closure* value)
    {
        InvokeOnObjectText(value);
    }
    /// <summary>
    /// The three Forward overloads return their func_base pointer unchanged; they exist per result
    /// type (void, filter action, int) so the pointer type is kept without a cast.
    /// </summary>
    internal static unsafe std.func_base_void* Forward(std.func_base_void* value)
    {
        return value;
    }
    internal static unsafe std.func_base_filter_action* Forward(std.func_base_filter_action* value)
    {
        return value;
    }
    internal static unsafe std.func_base_int* Forward(std.func_base_int* value)
    {
        return value;
    }
    internal static unsafe void DestructAlt(eka.detail.alt* value)
    {
    }
    /// <summary>
    /// Construct returns its argument unchanged; the matching Destroy below calls the same routine
    /// as Dispose for this closure type.
    /// </summary>
    internal static unsafe Enterprise.AmPDK.Interop.o.__l2.object_text_closure* Construct(Enterprise.AmPDK.Interop.o.__l2.object_text_closure* value)
    {
        return value;
    }
    internal static unsafe void Destroy(Enterprise.AmPDK.Interop.o.__l2.object_text_closure* value)
    {
        InvokeOnObjectText(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ab.__l2.object_renamed_closure* Construct(Enterprise.AmPDK.Interop.ab.__l2.object_renamed_closure* value)
    {
        return value;
    }
    internal static unsafe void Destroy(Enterprise.AmPDK.Interop.ab.__l2.object_renamed_closure* value)
    {
        InvokeOnObjectRenamed(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ac.__l2.object_data_closure* Construct(Enterprise.AmPDK.Interop.ac.__l2.object_data_closure* value)
    {
        return value;
    }
    internal static unsafe void Destroy(Enterprise.AmPDK.Interop.ac.__l2.object_data_closure* value)
    {
        InvokeOnObjectData(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.u.__l2.detected_closure* Construct(Enterprise.AmPDK.Interop.u.__l2.detected_closure* value)
    {
        return value;
    }
    internal static unsafe void Destroy(Enterprise.AmPDK.Interop.u.__l2.detected_closure* value)
    {
        InvokeOnDetected(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.y.__l2.suspicious_closure* Construct(Enterprise.AmPDK.Interop.y.__l2.suspicious_closure* value)
    {
        return value;
    }
    internal static unsafe void Destroy(Enterprise.AmPDK.Interop.y.__l2.suspicious_closure* value)
    {
        InvokeOnSuspicious(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.aa.__l2.processing_error_closure* Construct(Enterprise.AmPDK.Interop.aa.__l2.processing_error_closure* value)
    {
        return value;
    }
    internal static unsafe void Destroy(Enterprise.AmPDK.Interop.aa.__l2.processing_error_closure* value)
    {
        InvokeOnProcessingError(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ad.__l2.timeout_closure* Construct(Enterprise.AmPDK.Interop.ad.__l2.timeout_closure* value)
    {
        return value;
    }
    internal static unsafe void Destroy(Enterprise.AmPDK.Interop.ad.__l2.timeout_closure* value)
    {
        InvokeClosure(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.z.__l2.disinfected_closure* Construct(Enterprise.AmPDK.Interop.z.__l2.disinfected_closure* value)
    {
        return value;
    }
    internal static unsafe void Destroy(Enterprise.AmPDK.Interop.z.__l2.disinfected_closure* value)
    {
        InvokeClosure(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.q.__l2.deleted_closure* Construct(Enterprise.AmPDK.Interop.q.__l2.deleted_closure* value)
    {
        return value;
    }
    internal static unsafe void Destroy(Enterprise.AmPDK.Interop.q.__l2.deleted_closure* value)
    {
        InvokeClosure(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ag.__l2.check_named_content_closure* Construct(Enterprise.AmPDK.Interop.ag.__l2.check_named_content_closure* value)
    {
        return value;
    }
    /// <summary>
    /// Returns the verdict from InvokeCheckNamedContent unchanged, the same value Dispose and
    /// DestroyObject would give for the same closure.
    /// </summary>
    internal static unsafe ContentFilteringDetectAction Destroy(Enterprise.AmPDK.Interop.ag.__l2.check_named_content_closure* value)
    {
        return InvokeCheckNamedContent(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.af.__l2.check_format_closure* Construct(Enterprise.AmPDK.Interop.af.__l2.check_format_closure* value)
    {
        return value;
    }
    internal static unsafe ContentFilteringDetectAction Destroy(Enterprise.AmPDK.Interop.af.__l2.check_format_closure* value)
    {
        return InvokeCheckFormat(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ae.__l2.check_content_closure* Construct(Enterprise.AmPDK.Interop.ae.__l2.check_content_closure* value)
    {
        return value;
    }
    internal static unsafe ContentFilteringDetectAction Destroy(Enterprise.AmPDK.Interop.ae.__l2.check_content_closure* value)
    {
        return InvokeCheckContent(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ah.__l2.check_embedded_content_closure* Construct(Enterprise.AmPDK.Interop.ah.__l2.check_embedded_content_closure* value)
    {
        return value;
    }
    internal static unsafe ContentFilteringDetectAction Destroy(Enterprise.AmPDK.Interop.ah.__l2.check_embedded_content_closure* value)
    {
        return InvokeCheckEmbeddedContent(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.k.__l2.run_callback_closure* Construct(Enterprise.AmPDK.Interop.k.__l2.run_callback_closure* value)
    {
        return value;
    }
    /// <summary>
    /// Same work as Dispose, but it reports the default success code instead of 0.
    /// </summary>
    internal static unsafe eka.result_code.RtlSuccessCode Destroy(Enterprise.AmPDK.Interop.k.__l2.run_callback_closure* value)
    {
        // The callback field is reinterpreted as std.func_class_void* before the call, so
        // InvokeFunction treats it as a function taking and returning nothing.
        InvokeFunction((std.func_class_void*)value->callback);
        return default(eka.result_code.RtlSuccessCode);
    }
    internal static unsafe Enterprise.AmPDK.Interop.j.__l2.filter_action_response_closure* Construct(Enterprise.AmPDK.Interop.j.__l2.filter_action_response_closure* value)
    {
        return value;
    }
    internal static unsafe int Destroy(Enterprise.AmPDK.Interop.j.__l2.filter_action_response_closure* value)
    {
        return RespondDetectByMetaAction(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.l.__l2.noop_success_closure* Construct(Enterprise.AmPDK.Interop.l.__l2.noop_success_closure* value)
    {
        return value;
    }
    /// <summary>
    /// Never dereferences value, so null is accepted; the result is always default(RtlSuccessCode).
    /// </summary>
    internal static unsafe eka.result_code.RtlSuccessCode Destroy(Enterprise.AmPDK.Interop.l.__l2.noop_success_closure* value)
    {
        return default(eka.result_code.RtlSuccessCode);
    }
    internal static unsafe Enterprise.AmPDK.Interop.m.__l2.handler_only_closure* Construct(Enterprise.AmPDK.Interop.m.__l2.handler_only_closure* value)
    {
        return value;
    }
    /// <summary>
    /// Like Dispose for this type, reads value-&gt;_This, so value must be valid.
    /// </summary>
    internal static unsafe void Destroy(Enterprise.AmPDK.Interop.m.__l2.handler_only_closure* value)
    {
        NoopHandlerClosure(value->_This);
    }
    /// <summary>
    /// AllocatorAddress overloads, one per closure type, all return their argument unchanged.
    /// </summary>
    internal static unsafe Enterprise.AmPDK.Interop.m.__l2.handler_only_closure* AllocatorAddress(Enterprise.AmPDK.Interop.m.__l2.handler_only_closure* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.l.__l2.noop_success_closure* AllocatorAddress(Enterprise.AmPDK.Interop.l.__l2.noop_success_closure* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.j.__l2.filter_action_response_closure* AllocatorAddress(Enterprise.AmPDK.Interop.j.__l2.filter_action_response_closure* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.k.__l2.run_callback_closure* AllocatorAddress(Enterprise.AmPDK.Interop.k.__l2.run_callback_closure* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ah.__l2.check_embedded_content_closure* AllocatorAddress(Enterprise.AmPDK.Interop.ah.__l2.check_embedded_content_closure* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ae.__l2.check_content_closure* AllocatorAddress(Enterprise.AmPDK.Interop.ae.__l2.check_content_closure* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.af.__l2.check_format_closure* AllocatorAddress(Enterprise.AmPDK.Interop.af.__l2.check_format_closure* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ag.__l2.check_named_content_closure* AllocatorAddress(Enterprise.AmPDK.Interop.ag.__l2.check_named_content_closure* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.q.__l2.deleted_closure* AllocatorAddress(Enterprise.AmPDK.Interop.q.__l2.deleted_closure* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.z.__l2.disinfected_closure* AllocatorAddress(Enterprise.AmPDK.Interop.z.__l2.disinfected_closure* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ad.__l2.timeout_closure* AllocatorAddress(Enterprise.AmPDK.Interop.ad.__l2.timeout_closure* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.aa.__l2.processing_error_closure* AllocatorAddress(Enterprise.AmPDK.Interop.aa.__l2.processing_error_closure* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.y.__l2.suspicious_closure* AllocatorAddress(Enterprise.AmPDK.Interop.y.__l2.suspicious_closure* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.u.__l2.detected_closure* AllocatorAddress(Enterprise.AmPDK.Interop.u.__l2.detected_closure* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ac.__l2.object_data_closure* AllocatorAddress(Enterprise.AmPDK.Interop.ac.__l2.object_data_closure* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ab.__l2.object_renamed_closure* AllocatorAddress(Enterprise.AmPDK.Interop.ab.__l2.object_renamed_closure* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.o.__l2.object_text_closure* AllocatorAddress(Enterprise.AmPDK.Interop.o.__l2.object_text_closure* value)
    {
        return value;
    }
    /// <summary>
    /// DestroyObject overloads call the same routine as Dispose and Destroy for the matching
    /// closure type; void closures return nothing, content checks return their verdict.
    /// </summary>
    internal static unsafe void DestroyObject(Enterprise.AmPDK.Interop.o.__l2.object_text_closure* value)
    {
        InvokeOnObjectText(value);
    }
    internal static unsafe void DestroyObject(Enterprise.AmPDK.Interop.ab.__l2.object_renamed_closure* value)
    {
        InvokeOnObjectRenamed(value);
    }
    internal static unsafe void DestroyObject(Enterprise.AmPDK.Interop.ac.__l2.object_data_closure* value)
    {
        InvokeOnObjectData(value);
    }
    internal static unsafe void DestroyObject(Enterprise.AmPDK.Interop.u.__l2.detected_closure* value)
    {
        InvokeOnDetected(value);
    }
    internal static unsafe void DestroyObject(Enterprise.AmPDK.Interop.y.__l2.suspicious_closure* value)
    {
        InvokeOnSuspicious(value);
    }
    internal static unsafe void DestroyObject(Enterprise.AmPDK.Interop.aa.__l2.processing_error_closure* value)
    {
        InvokeOnProcessingError(value);
    }
    internal static unsafe void DestroyObject(Enterprise.AmPDK.Interop.ad.__l2.timeout_closure* value)
    {
        InvokeClosure(value);
    }
    internal static unsafe void DestroyObject(Enterprise.AmPDK.Interop.z.__l2.disinfected_closure* value)
    {
        InvokeClosure(value);
    }
    internal static unsafe void DestroyObject(Enterprise.AmPDK.Interop.q.__l2.deleted_closure* value)
    {
        InvokeClosure(value);
    }
    internal static unsafe ContentFilteringDetectAction DestroyObject(Enterprise.AmPDK.Interop.ag.__l2.check_named_content_closure* value)
    {
        return InvokeCheckNamedContent(value);
    }
    internal static unsafe ContentFilteringDetectAction DestroyObject(Enterprise.AmPDK.Interop.af.__l2.check_format_closure* value)
    {
        return InvokeCheckFormat(value);
    }
    internal static unsafe ContentFilteringDetectAction DestroyObject(Enterprise.AmPDK.Interop.ae.__l2.check_content_closure* value)
    {
        return InvokeCheckContent(value);
    }
    internal static unsafe ContentFilteringDetectAction DestroyObject(Enterprise.AmPDK.Interop.ah.__l2.check_embedded_content_closure* value)
    {
        return InvokeCheckEmbeddedContent(value);
    }
    /// <summary>
    /// Same body as Destroy for run_callback_closure: the callback runs first, then the default
    /// success code is returned regardless of what the callback did.
    /// </summary>
    internal static unsafe eka.result_code.RtlSuccessCode DestroyObject(Enterprise.AmPDK.Interop.k.__l2.run_callback_closure* value)
    {
        InvokeFunction((std.func_class_void*)value->callback);
        return default(eka.result_code.RtlSuccessCode);
    }
    internal static unsafe int DestroyObject(Enterprise.AmPDK.Interop.j.__l2.filter_action_response_closure* value)
    {
        return RespondDetectByMetaAction(value);
    }
    /// <summary>
    /// Reads nothing from value and returns default(RtlSuccessCode), so any pointer, null included,
    /// is accepted.
    /// </summary>
    internal static unsafe eka.result_code.RtlSuccessCode DestroyObject(Enterprise.AmPDK.Interop.l.__l2.noop_success_closure* value)
    {
        return default(eka.result_code.RtlSuccessCode);
    }
    /// <summary>
    /// Dereferences value to pass only _This on, as the other two entries for this closure type do.
    /// </summary>
    internal static unsafe void DestroyObject(Enterprise.AmPDK.Interop.m.__l2.handler_only_closure* value)
    {
        NoopHandlerClosure(value->_This);
    }
    /// <summary>
    /// Finds where a wide string's characters live: either inline at the start of the object or
    /// behind a pointer stored there.
    /// </summary>
    internal static unsafe char* GetStringBuffer(std.basic_string_wchar* it)
    {
        char* p = (char*)it;
        // When the 32-bit value at byte offset 20 is 8 or more, the first field holds the address
        // of the characters; for example 7 keeps p equal to it, and 8 makes p the stored pointer.
        if (*(uint*)((byte*)it + 20) >= 8U)
        {
            p = *(char**)it;
        }
        return p;
    }
    /// <summary>
    /// Writes the action into the first bytes of the slot, overwriting whatever was there, and
    /// returns the slot so calls can be chained.
    /// </summary>
    internal static unsafe eka.meta_action_response_slot* StoreAction(eka.meta_action_response_slot* basedir, antimalware.avs.DetectByMetaActionResponse.ActionEnum value)
    {
        *((antimalware.avs.DetectByMetaActionResponse.ActionEnum*)basedir) = value;
        return basedir;
    }
    /// <summary>
    /// Reads the interface pointer held in the provider's first pointer-sized field; no reference
    /// counting or null check happens here.
    /// </summary>
    internal static unsafe eka.IServiceLocator* GetServiceLocator(eka.ServiceLocatorProvider* basedir)
    {
        return *(eka.IServiceLocator**)basedir;
    }
    /// <summary>
    /// Pointer subtraction counts chars, not bytes: _First at 0x1000 and _Last at 0x1006 give 3,
    /// and reversed arguments give -3; the long difference is cast to int.
    /// </summary>
    internal static unsafe int CharDistance(char* _First, char* _Last)
    {
        return (int)(_Last - _First);
    }
    /// <summary>
    /// Passes the pointer and count through unchanged, with both middle arguments fixed at zero.
    /// </summary>
    internal static unsafe void WriteTraceString(eka.detail.TraceStream2* os, char* str, uint n)
    {
        TraceWritePaddedWide(os, 0, 0U, str, n);
    }
    /// <summary>
    /// The tag argument is never read; p must be non-null because its first char is read
    /// immediately.
    /// </summary>
    internal static unsafe uint TagStringLength(eka.mpl_v2.wide_traits_tag tag, char* p)
    {
        uint count = 0U;
        // An empty string, whose first unit is zero, skips the loop and returns 0; "ab" followed
        // by a terminator counts 2.
        if (0U != *((ushort*)p))
        {
            for (;;)
            {
                count = (count + 1);
                p = p + 1;
                if (0U == *((ushort*)p))
                {
                    break;
                }
            }
        }
        return count;
    }
    /// <summary>
    /// Unlike TagStringLength, a null pointer returns 0 here instead of being dereferenced.
    /// </summary>
    internal static unsafe uint StringLength(char* p)
    {
        if (p == null)
        {
            return 0;
        }
        uint count;
        char* _Pa = p;
        count = 0U;
        // Counts UTF-16 units up to the first zero, walking the copy _Pa; a surrogate pair counts
        // as 2 and "abc" gives 3.
        if (0U != *((ushort*)p))
        {
            for (;;)
            {
                count = (count + 1);
                _Pa = _Pa + 1;
                if (0U == *((ushort*)_Pa))
                {
                    break;
                }
            }
        }
        return count;
    }
    /// <summary>
    /// The descriptor's GC handle slot sits at byte offset 16 of ScanContextImpl; both Set and Get
    /// use that offset, so it must match the struct layout.
    /// </summary>
    internal static unsafe void SetScanObjectDescriptor(ScanContextImpl* value, ScanObjectDescriptor scanObjectDescriptor)
    {
        SetDescriptorHandleTarget((msclr.gcroot_scan_object_descriptor*)((byte*)value + 16), scanObjectDescriptor);
    }
    internal static unsafe ScanObjectDescriptor GetScanObjectDescriptor(ScanContextImpl* value)
    {
        return GetDescriptorHandleTarget((msclr.gcroot_scan_object_descriptor*)((byte*)value + 16));
    }
    [SecuritySafeCritical]
    internal static unsafe ScanObjectDescriptor GetDescriptorHandleTarget(msclr.gcroot_scan_object_descriptor* basedir)
    {
        // The slot stores the handle as a 32-bit int, which is widened to IntPtr and turned back
        // into a GCHandle; converting a zero value throws InvalidOperationException, so the slot
        // must have been filled by AllocDescriptorHandle and not yet freed.
        IntPtr p = new IntPtr(*(int*)basedir);
        GCHandle handle = (GCHandle)p;
        // A null target yields null; a target of another type throws InvalidCastException.
        return (ScanObjectDescriptor)handle.Target;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe msclr.gcroot_scan_object_descriptor* SetDescriptorHandleTarget(msclr.gcroot_scan_object_descriptor* basedir, ScanObjectDescriptor t)
    {
        // Replaces the handle's target in place; the int stored in the slot does not change, so
        // other readers of the same slot see the new descriptor.
        IntPtr p = new IntPtr(*(int*)basedir);
        GCHandle handle = (GCHandle)p;
        handle.Target = ((object)t);
        return basedir;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeDescriptorHandle(msclr.gcroot_scan_object_descriptor* basedir)
    {
        // Frees the handle and then zeroes the slot, so a later Get, Set or second Free throws on
        // the zero value instead of reusing a released handle.
        IntPtr p = new IntPtr(*(int*)basedir);
        GCHandle handle = (GCHandle)p;
        handle.Free();
        *(int*)basedir = 0;
    }
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe msclr.gcroot_scan_object_descriptor* AllocDescriptorHandle(msclr.gcroot_scan_object_descriptor* basedir)
    {
        // Allocates a normal handle with a null target and stores it with ToInt32; in a 64-bit
        // process ToInt32 throws OverflowException if the value does not fit in 32 bits.
        IntPtr hGlobal = (IntPtr)GCHandle.Alloc(null);
        *(int*)basedir = hGlobal.ToInt32();
        return basedir;
    }
    [SecuritySafeCritical]
    internal static unsafe Stream GetStreamHandleTarget(msclr.gcroot_stream* a)
    {
        // Same scheme as the descriptor slot, but the int sits at offset 0 of the gcroot_stream
        // and the target is cast to Stream.
        IntPtr p = new IntPtr(*(int*)a);
        GCHandle handle = (GCHandle)p;
        return ((Stream)handle.Target);
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe msclr.gcroot_stream* SetStreamHandleTarget(msclr.gcroot_stream* basedir, Stream t)
    {
        // Sets the target on the existing handle; the slot must already hold a valid handle, as a
        // zero value throws on conversion.
        IntPtr p = new IntPtr(*(int*)basedir);
        GCHandle handle = (GCHandle)p;
        handle.Target = ((object)t);
        return basedir;
    }
    /// <summary>
    /// Each Check guard throws ArgumentException only when its argument is null, with a message
    /// read from the null-terminated byte string; message must be valid whenever the check can
    /// fail.
    /// </summary>
    internal static unsafe void CheckStreamNotNull(Stream condition, sbyte* message)
    {
        if (condition == null)
        {
            throw new ArgumentException(new string(message));
        }
    }
    internal static unsafe void CheckStringNotNull(string condition, sbyte* message)
    {
        if (condition == null)
        {
            throw new ArgumentException(new string(message));
        }
    }
    internal static unsafe void CheckTracerNotNull(Enterprise.Eka.Interfaces.IEkaTracer condition, sbyte* message)
    {
        // Comparing through object makes this a plain reference test on the tracer.
        if (null == ((object)condition))
        {
            throw new ArgumentException(new string(message));
        }
    }
    internal static unsafe void CheckPointerNotNull(void* condition, sbyte* message)
    {
        if (condition == null)
        {
            throw new ArgumentException(new string(message));
        }
    }
    /// <summary>
    /// Behaves exactly like CheckPointerNotNull, throwing ArgumentException when the pointer is
    /// null.
    /// </summary>
    internal static unsafe void ThrowExceptionIfNull(void* condition, sbyte* message)
    {
        if (condition == null)
        {
            throw new ArgumentException(new string(message));
        }
    }
    internal static unsafe antimalware.facade.server.IYieldCallback* ForwardYieldCallback(antimalware.facade.server.IYieldCallback* value)
    {
        return value;
    }
    /// <summary>
    /// Zeroes the 64-bit count at the start of the time point and returns the same pointer.
    /// </summary>
    internal static unsafe std.chrono.time_point* ResetTimePoint(std.chrono.time_point* a)
    {
        *(long*)a = 0L;
        return a;
    }
    internal static unsafe eka.IIO* ForwardIO(eka.IIO* value)
    {
        return value;
    }
    internal static unsafe eka.IAccessModeController* ForwardAccessModeController(eka.IAccessModeController* value)
    {
        return value;
    }
    internal static unsafe eka.IFileDescriptor* ForwardFileDescriptor(eka.IFileDescriptor* value)
    {
        return value;
    }
    internal static unsafe int QueryScanContextInterface(ScanContextImpl* a, uint iid, void** @object)
    {
        *(int*)@object = 0;
        return -2147483647;
    }
    internal static unsafe void DestroyScanContext(antimalware.facade.server.ScanContext* a)
    {
        // Treats the start of the scan context as a wide_string_t and hands it to
        // FreeWideStringBlock.
        FreeWideStringBlock((eka.types.wide_string_t*)a);
    }
    internal static unsafe eka.MemoryCacheSettings* ResetMemoryCacheSettings(eka.MemoryCacheSettings* a)
    {
        *(long*)((byte*)a + 8) = 0L;
        return a;
    }
    /// <summary>
    /// Copies five wide strings that sit 32 bytes apart (offsets 0, 32, 64, 96 and 128) in order,
    /// each through CopyConstructEkaString, and returns the destination; changing the struct's
    /// fields means changing these offsets.
    /// </summary>
    internal static unsafe antimalware.MailPrefixes* CopyMailPrefixes(antimalware.MailPrefixes* basedir, antimalware.MailPrefixes* value)
    {
        CopyConstructEkaString((eka.types.wide_string_t*)basedir, (eka.types.wide_string_t*)value);
        CopyConstructEkaString((eka.types.wide_string_t*)((byte*)basedir + 32), (eka.types.wide_string_t*)((byte*)value + 32));
        CopyConstructEkaString((eka.types.wide_string_t*)((byte*)basedir + 64), (eka.types.wide_string_t*)((byte*)value + 64));
        CopyConstructEkaString((eka.types.wide_string_t*)((byte*)basedir + 96), (eka.types.wide_string_t*)((byte*)value + 96));
        CopyConstructEkaString((eka.types.wide_string_t*)((byte*)basedir + 128), (eka.types.wide_string_t*)((byte*)value + 128));
        return basedir;
    }
    /// <summary>
    /// Reads the interface pointer held first in the objptr and returns it as is, with no other
    /// call made.
    /// </summary>
    internal static unsafe antimalware.facade.server.IAvScannerSettings* GetAvScannerSettings(eka.objptr_IAvScannerSettings* it)
    {
        return *(antimalware.facade.server.IAvScannerSettings**)it;
    }
    /// <summary>
    /// Same as GetAvScannerSettings: returns the first pointer-sized field of the objptr.
    /// </summary>
    internal static unsafe eka.IMemoryCacheManagerSettings* GetMemoryCacheManagerSettings(eka.objptr_IMemoryCacheManagerSettings* it)
    {
        return *(eka.IMemoryCacheManagerSettings**)it;
    }
}
