using System;
using System.IO;

namespace Enterprise.AmPDK.Interfaces
{
    /// <summary>
    /// An antivirus scanner that is initialized before use and disposed after it.
    /// </summary>
    public interface IAntivirusScanner
    {
        void Initialize();
    }

    /// <summary>
    /// Decides which objects are excluded from scanning.
    /// </summary>
    public interface IAntivirusExclusionChecker
    {
    }

    /// <summary>
    /// Collects what the engine reports about the scanned objects. Each path is relative to the
    /// engine directory when the object lies inside it.
    /// </summary>
    public interface IAntivirusEngineResultBuilder
    {
        void OnDeleted(string objectPath);

        void OnTimeout(string objectPath);

        void OnDisinfected(string objectPath);

        void OnObjectText(string objectPath, string text);

        void OnObjectRenamed(string objectPath, string newName);

        /// <summary>
        /// The engine's data block for the object, valid only during the call.
        /// </summary>
        void OnObjectData(string objectPath, IntPtr data);

        /// <summary>
        /// The engine's verdict for the object, valid only during the call.
        /// </summary>
        void OnDetected(string objectPath, IntPtr verdictInfo);

        void OnSuspicious(string objectPath, IntPtr verdictInfo);

        /// <summary>
        /// The engine's error description for the object, valid only during the call.
        /// </summary>
        void OnProcessingError(string objectPath, IntPtr errorInfo);

        ContentFilteringDetectAction CheckNamedContent(string objectPath, string name, Stream content);

        ContentFilteringDetectAction CheckFormat(string objectPath, uint format);

        ContentFilteringDetectAction CheckContent(string objectPath, Stream content);

        ContentFilteringDetectAction CheckEmbeddedContent(string objectPath, Stream content);
    }

    /// <summary>
    /// The action the content filter asks the engine to take; its values are the engine's.
    /// </summary>
    public enum ContentFilteringDetectAction
    {
    }

    public class AntivirusScanningParameters
    {
        public bool ScanArchives { get; set; }

        public CleaningMode CleaningMode { get; set; }

        public bool UseMaxDepth { get; set; }

        public int MaxDepth { get; set; }

        public TimeSpan TimeOut { get; set; }
    }

    public enum CleaningMode
    {
        CleanAndRename,
        CleanAndDelete,
        RenameIncurableObjects,
        DetectionOnly
    }

    [Flags]
    public enum ScanFormat : uint
    {
        LZ = 0x1,
        HTML = 0x2,
        CAB = 0x4,
        EMAIL = 0x8,
        ALL = 0xFFFFFFFF
    }

    [Flags]
    public enum DetectAction : uint
    {
        DA_CLEAN = 0x1,
        DA_RENAME = 0x2,
        DA_LOG = 0x4
    }

    public enum EmulationLevel : uint
    {
        EL_NONE = 0
    }

    /// <summary>
    /// Describes the object a scan context belongs to.
    /// </summary>
    public class ScanObjectDescriptor
    {
    }
}
