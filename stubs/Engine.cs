using System.Runtime.InteropServices;

// Stand-in declarations of the scanning engine's and its application framework's types that this
// assembly only passes by pointer or reads at a known offset. The engine itself is not part of this
// project; these declarations let the interop code compile and run against its own callers.
namespace antimalware
{
    /// <summary>
    /// The engine's description of a scanned object; only the file name at 0 is read here.
    /// </summary>
    internal unsafe struct ObjectInfo
    {
        internal char* fileName;
    }

    /// <summary>
    /// An int at 0, then the engine settings at 4.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    internal struct EngineFacadeSettings
    {
    }

    /// <summary>
    /// Five eka wide strings at 0, 32, 64, 96 and 128.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 160)]
    internal struct MailPrefixes
    {
    }

    public struct RawDetectData { }
    public struct NativeIio { }
    internal struct IAVBasesInfoProvider { }
    internal struct IDetectEvents { }
    internal struct IDetectEventsSubscription { }
    internal struct ProcessingErrorInfo { }

    namespace avs
    {
        internal struct IDetectByMetaActionRequest { }
        internal struct IDetectByMetaActionResponse { }

        internal struct DetectByMetaActionResponse
        {
            internal enum ActionEnum
            {
            }
        }
    }

    namespace facade.server
    {
        /// <summary>
        /// Begins with an eka wide string.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 32)]
        internal struct ScanContext
        {
        }

        internal struct AvScannerSettings { }
        internal struct IAvScannerSettings { }
        internal struct IDetectByMetaInfoNotifications { }
        internal struct IDetectByMetaInfoNotifications2 { }
        internal struct IExcludeCallback { }
        internal struct IProcessingNotifications { }
        internal struct IYieldCallback { }
        internal struct VerdictInfo { }
    }
}

namespace avengine
{
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct EngineSettings
    {
    }
}

namespace app_core
{
    namespace facade
    {
        internal struct IServiceManager { }
    }

    namespace service_manager
    {
        internal struct IDataStorageHandler { }
        internal struct IServiceManager { }
    }
}

namespace ksn
{
    internal struct IKsnChecker { }
    internal struct IKsnCheckerEx { }
    internal struct IKsnSendInfoUpdater { }
    internal struct IKsnStatSender { }
    internal struct IKsnStatSenderEx { }
}

namespace ksn_threat_stat
{
    /// <summary>
    /// Begins the statistics records: two eka narrow strings at 0 and 32.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 64)]
    internal struct CommonHeader
    {
    }

    [StructLayout(LayoutKind.Explicit, Size = 64)] internal struct KsnAmsiDetectInfo { }
    [StructLayout(LayoutKind.Explicit, Size = 64)] internal struct KsnIdsEventInfo { }
    [StructLayout(LayoutKind.Explicit, Size = 64)] internal struct KsnMavDetectInfo { }
    [StructLayout(LayoutKind.Explicit, Size = 64)] internal struct KsnMavDetectInfoFA { }
    [StructLayout(LayoutKind.Explicit, Size = 64)] internal struct KsnOasDetectInfo { }
    [StructLayout(LayoutKind.Explicit, Size = 64)] internal struct KsnOasDetectInfoFA { }
    [StructLayout(LayoutKind.Explicit, Size = 64)] internal struct KsnOdsDetectInfo { }
    [StructLayout(LayoutKind.Explicit, Size = 64)] internal struct KsnOdsDetectInfoFA { }
    [StructLayout(LayoutKind.Explicit, Size = 64)] internal struct KsnPdmDetectInfo { }
    [StructLayout(LayoutKind.Explicit, Size = 64)] internal struct KsnPdmDetectInfoFA { }
    [StructLayout(LayoutKind.Explicit, Size = 64)] internal struct KsnRevokedDetectInfo { }
    [StructLayout(LayoutKind.Explicit, Size = 64)] internal struct KsnScDetectInfo { }
    [StructLayout(LayoutKind.Explicit, Size = 64)] internal struct KsnWavDetectInfo { }
    [StructLayout(LayoutKind.Explicit, Size = 64)] internal struct KsnWavDetectInfoFA { }
    internal struct verdict_info_t { }
}

namespace storage
{
    internal struct IDataStorageEvents { }
    internal struct IDataStorageSubscription { }
}

namespace format_recognizer
{
    internal struct IFormatRecognizer { }
    internal struct IIoRecognizer { }

    [StructLayout(LayoutKind.Explicit, Size = 48)]
    internal struct RecognitionHint
    {
    }

    /// <summary>
    /// Begins with an eka vector of uints.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    internal struct RecognitionParams
    {
    }
}
