using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Enterprise.AmPDK.Interfaces;
using Enterprise.AmPDK.Interop;

/// <summary>
/// Does the host's part: the scanner facade's lifecycle, hashing an engine object,
/// and one deleted-object notification reaching a result builder.
/// </summary>
internal static unsafe class Program
{
    private static void Main()
    {
        using (var scanner = new ScannerFacade())
        {
            scanner.Initialize();
        }
        Console.WriteLine("scanner: initialized and disposed");

        byte* md5 = stackalloc byte[16];
        byte* sha256 = stackalloc byte[32];
        using (var io = new eka.MemoryIo(Encoding.ASCII.GetBytes("abc")))
        {
            Module1.ComputeSha256AndMd5(null, io.Io, (eka.hash.md5_t*)md5, (eka.hash.sha256_t*)sha256);
        }
        Console.WriteLine("sha256(\"abc\"): " + Hex(sha256, 32));
        Console.WriteLine("md5(\"abc\"): " + Hex(md5, 16));

        // The handler's gcroot slots, filled as its constructor and InitializeNotificationsHandler do.
        var handler = (NotificationsHandler*)Marshal.AllocHGlobal(sizeof(NotificationsHandler));
        Module1.AllocHandle((msclr.gcroot_result_builder*)((byte*)handler + 24));
        Module1.AllocHandle((msclr.gcroot_uint_collection*)((byte*)handler + 28));
        Module1.AllocHandle((msclr.gcroot_string*)((byte*)handler + 32));
        Module1.InitializeTracerRoot((msclr.gcroot_tracer*)((byte*)handler + 36));
        Module1.InitializeNotificationsHandler(handler, null, new PrintingResultBuilder(), null, @"C:\AV\");

        // The engine reports a deleted object: its closure is stored in a std::function and called.
        antimalware.ObjectInfo info;
        info.fileName = (char*)Marshal.StringToHGlobalUni(@"C:\AV\quarantine\sample.bin");
        std.function_void function;
        var impl = (std.deleted_func_impl*)&function;
        impl->_vfptr = std.deleted_func_impl.vftable;
        Module1.InitClosure(&impl->_Callee, handler, &info);
        function._Impl = (std.func_base_void*)impl;
        Module1.InvokeFunction((std.func_class_void*)&function);
    }

    private static string Hex(byte* bytes, int count)
    {
        var text = new StringBuilder();
        for (int i = 0; i < count; i++)
            text.Append(bytes[i].ToString("x2"));
        return text.ToString();
    }

    private sealed class PrintingResultBuilder : IAntivirusEngineResultBuilder
    {
        public void OnDeleted(string objectPath) { Console.WriteLine("deleted: " + objectPath); }
        public void OnTimeout(string objectPath) { Console.WriteLine("timeout: " + objectPath); }
        public void OnDisinfected(string objectPath) { Console.WriteLine("disinfected: " + objectPath); }
        public void OnObjectText(string objectPath, string text) { }
        public void OnObjectRenamed(string objectPath, string newName) { }
        public void OnObjectData(string objectPath, IntPtr data) { }
        public void OnDetected(string objectPath, IntPtr verdictInfo) { }
        public void OnSuspicious(string objectPath, IntPtr verdictInfo) { }
        public void OnProcessingError(string objectPath, IntPtr errorInfo) { }
        public ContentFilteringDetectAction CheckNamedContent(string objectPath, string name, Stream content) { return default(ContentFilteringDetectAction); }
        public ContentFilteringDetectAction CheckFormat(string objectPath, uint format) { return default(ContentFilteringDetectAction); }
        public ContentFilteringDetectAction CheckContent(string objectPath, Stream content) { return default(ContentFilteringDetectAction); }
        public ContentFilteringDetectAction CheckEmbeddedContent(string objectPath, Stream content) { return default(ContentFilteringDetectAction); }
    }
}
