using System.Runtime.InteropServices;

// The native classes of this assembly and the small native types beside them, with their 32-bit
// layouts: each gcroot slot holds a GCHandle as a 4-byte value.
namespace msclr
{
    internal unsafe struct gcroot_string { internal void* _handle; }
    internal unsafe struct gcroot_uint_collection { internal void* _handle; }
    internal unsafe struct gcroot_result_builder { internal void* _handle; }
    internal unsafe struct gcroot_scan_object_descriptor { internal void* _handle; }
    internal unsafe struct gcroot_stream { internal void* _handle; }
    internal unsafe struct gcroot_tracer { internal void* _handle; }
    internal unsafe struct gcroot_ksn_statistics_sender { internal void* _handle; }
    internal unsafe struct lu { internal void* _handle; }
    internal unsafe struct lv { internal void* _handle; }
    internal unsafe struct gcroot_string_collection { internal void* _handle; }
    internal unsafe struct gcroot_exclusion_checker { internal void* _handle; }
}

namespace g
{
    /// <summary>
    /// The 21-character buffer an integer is written into from its end.
    /// </summary>
    internal unsafe struct TsBuffer { internal fixed char _Buf[21]; }

    // Fixed byte arrays of 8, 32 and 16 elements (each with its const twin) and one uint.
    internal unsafe struct byte_array_8_const { internal fixed byte _Elems[8]; }
    internal unsafe struct byte_array_8 { internal fixed byte _Elems[8]; }
    internal unsafe struct byte_array_32_const { internal fixed byte _Elems[32]; }
    internal unsafe struct byte_array_32 { internal fixed byte _Elems[32]; }
    internal unsafe struct byte_array_16_const { internal fixed byte _Elems[16]; }
    internal unsafe struct byte_array_16 { internal fixed byte _Elems[16]; }
    internal unsafe struct uint_array_1 { internal fixed uint _Elems[1]; }

    // String literals, reached only through their address.
    internal struct fa { }
    internal struct aao { }
    internal struct fp { }
    internal struct fr { }
    internal struct narrow_literal { }
}

namespace Enterprise.AmPDK.Interop
{
    /// <summary>
    /// Receives the engine's notifications for one scan: the result builder at 24, the formats to
    /// detect at 28, the engine directory at 32 and the tracer at 36.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    internal struct NotificationsHandler
    {
        [FieldOffset(24)] internal msclr.gcroot_result_builder __m_detectionProvider;
        [FieldOffset(32)] internal msclr.gcroot_string __m_antimalwareDirectory;
    }

    /// <summary>
    /// Sends detect statistics: the IKsnStatisticsSender slot at 8, the tracer at 12.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    internal struct DetectEventsDispatcher
    {
    }

    /// <summary>
    /// Asks the managed exclusion checker about objects: the checker at 16, the exclude masks at
    /// 20, the tracer at 28 and the initialized flag at 32.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 36)]
    internal struct ExcludeCallback
    {
    }

    /// <summary>
    /// The scan context handed to the engine: the ScanObjectDescriptor slot at 16.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 20)]
    internal struct ScanContextImpl
    {
    }

    internal struct DataStorageSubscription { }
    internal struct HashModeProvider { }
    internal struct IHashModeProvider { }
    internal struct IIoSha256Md5HashProvider { }
    internal struct IoSha256Md5HashProvider { }
    internal struct DetectByMetaActionResponseProvider { }

    internal struct hash_mode
    {
        internal enum Enum
        {
        }
    }

    // The closures the notification handler stores in std::function, each capturing by pointer.
    namespace o.__l2 { internal unsafe struct object_text_closure { internal NotificationsHandler* _This; internal antimalware.ObjectInfo* objectInfo; internal eka.types.wide_string_t* text; } }
    namespace ab.__l2 { internal unsafe struct object_renamed_closure { internal NotificationsHandler* _This; internal antimalware.ObjectInfo* objectInfo; internal eka.types.wide_string_t* text; } }
    namespace ac.__l2 { internal unsafe struct object_data_closure { internal NotificationsHandler* _This; internal antimalware.ObjectInfo* objectInfo; internal eka.ry* data; } }
    namespace u.__l2 { internal unsafe struct detected_closure { internal NotificationsHandler* _This; internal antimalware.ObjectInfo* objectInfo; internal antimalware.facade.server.VerdictInfo* verdictInfo; } }
    namespace y.__l2 { internal unsafe struct suspicious_closure { internal NotificationsHandler* _This; internal antimalware.ObjectInfo* objectInfo; internal antimalware.facade.server.VerdictInfo* verdictInfo; } }
    namespace aa.__l2 { internal unsafe struct processing_error_closure { internal NotificationsHandler* _This; internal antimalware.ObjectInfo* objectInfo; internal antimalware.ProcessingErrorInfo* errorInfo; } }
    namespace ad.__l2 { internal unsafe struct timeout_closure { internal NotificationsHandler* _This; internal antimalware.ObjectInfo* objectInfo; } }
    namespace z.__l2 { internal unsafe struct disinfected_closure { internal NotificationsHandler* _This; internal antimalware.ObjectInfo* objectInfo; } }
    namespace q.__l2 { internal unsafe struct deleted_closure { internal NotificationsHandler* _This; internal antimalware.ObjectInfo* objectInfo; } }
    namespace ag.__l2 { internal unsafe struct check_named_content_closure { internal NotificationsHandler* _This; internal antimalware.ObjectInfo* objectInfo; internal char** path; internal eka.IIO** stream; } }
    namespace af.__l2 { internal unsafe struct check_format_closure { internal NotificationsHandler* _This; internal antimalware.ObjectInfo* objectInfo; internal uint* result; } }
    namespace ae.__l2 { internal unsafe struct check_content_closure { internal NotificationsHandler* _This; internal antimalware.ObjectInfo* objectInfo; internal eka.IIO** stream; } }
    namespace ah.__l2 { internal unsafe struct check_embedded_content_closure { internal NotificationsHandler* _This; internal antimalware.ObjectInfo* objectInfo; internal eka.IIO** stream; } }
    namespace k.__l2 { internal unsafe struct run_callback_closure { internal std.function_void* callback; } }
    namespace j.__l2 { internal unsafe struct filter_action_response_closure { internal NotificationsHandler* _This; internal std.function_filter_action* callback; internal antimalware.avs.IDetectByMetaActionResponse*** response; } }
    namespace l.__l2 { internal struct noop_success_closure { } }
    namespace m.__l2 { internal unsafe struct handler_only_closure { internal NotificationsHandler* _This; } }
}

namespace Enterprise.Eka.Common
{
    internal struct EkaObjectsCache { }
    internal struct HashMD5Provider { }

    namespace Storage
    {
        /// <summary>
        /// The categories info provider: its gcroot slot at 4.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 8)]
        internal struct AntivirusUpdateableCategoriesInfoProvider
        {
        }
    }
}

/// <summary>
/// A lock owned by one thread at a time and reentrant for its owner: the Win32 critical section at
/// 0.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct CriticalSection
{
}

internal struct NonCopyable
{
}

/// <summary>
/// Detects concurrent entry: the std::function&lt;void()&gt; to run on a violation at 0 and the
/// flag byte at 44.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
internal struct ConcurrencyGuard
{
}

/// <summary>
/// A date and time value held in the variant.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct datetime_t
{
}
