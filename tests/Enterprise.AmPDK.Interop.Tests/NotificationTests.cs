/*
 * Drives NotificationsHandler's std::function closures against a RecordingBuilder and checks what
 * reaches the managed builder. Handler fills the handler's gcroot slots and initializes it with
 * the engine directory. Info wraps a file name in an ObjectInfo, and Function lays out a
 * std::function with its closure inline for InitClosure to fill. Running each function must call
 * the matching builder member with the object path made relative to that directory. Content checks
 * go through Answer, which wraps them in a response closure and reads back the action the builder
 * returned.
 */
using System;
using System.Text;
using Enterprise.AmPDK.Interfaces;
using Enterprise.AmPDK.Interop;
using Xunit;
using Ala = Enterprise.AmPDK.Interop.j.__l2.filter_action_response_closure;

public unsafe class NotificationTests
{
    /// <summary>
    /// Object paths under this directory are reported without the prefix.
    /// </summary>
    private const string Directory = "C:\\AV\\";

    [Fact]
    public void ReportsDeletedTimeoutAndDisinfectedRelativeToTheEngineDirectory()
    {
        var builder = new RecordingBuilder();
        NotificationsHandler* handler = Handler(builder);
        antimalware.ObjectInfo* info = Info("C:\\AV\\q\\x.bin");
        // Each closure kind is built the same way: a function with that kind's table, then
        // InitClosure with the handler and the object info.
        byte* deleted = Function(std.deleted_func_impl.vftable);
        Module1.InitClosure(&((std.deleted_func_impl*)deleted)->_Callee, handler, info);
        byte* timeout = Function(std.timeout_func_impl.vftable);
        Module1.InitClosure(&((std.timeout_func_impl*)timeout)->_Callee, handler, info);
        byte* disinfected = Function(std.disinfected_func_impl.vftable);
        Module1.InitClosure(&((std.disinfected_func_impl*)disinfected)->_Callee, handler, info);

        Module1.InvokeFunction((std.func_class_void*)deleted);
        Module1.InvokeFunction((std.func_class_void*)timeout);
        Module1.InvokeFunction((std.func_class_void*)disinfected);

        // Calls arrive in invocation order, and each path has lost the C:\AV\ prefix.
        Assert.Equal(new[] { "OnDeleted q\\x.bin", "OnTimeout q\\x.bin", "OnDisinfected q\\x.bin" }, builder.Calls);
    }

    [Fact]
    public void RunsEveryOtherClosureKindThroughItsFunction()
    {
        var builder = new RecordingBuilder();
        NotificationsHandler* handler = Handler(builder);
        antimalware.ObjectInfo* info = Info("C:\\AV\\q\\x.bin");
        byte* data = Native.Alloc(4);
        // The builder records IntPtr arguments as decimal text, so the pointer's ToString is the
        // expected value.
        string at = ((IntPtr)data).ToString();

        byte* text = Function(std.object_text_func_impl.vftable);
        Module1.InitClosure(&((std.object_text_func_impl*)text)->_Callee, handler, info, Native.NewWide("a text"));
        byte* renamed = Function(std.object_renamed_func_impl.vftable);
        Module1.InitClosure(&((std.object_renamed_func_impl*)renamed)->_Callee, handler, info, Native.NewWide("y.bin"));
        byte* objectData = Function(std.object_data_func_impl.vftable);
        Module1.InitClosure(&((std.object_data_func_impl*)objectData)->_Callee, handler, info, (eka.ry*)data);
        byte* detected = Function(std.detected_func_impl.vftable);
        Module1.InitClosure(&((std.detected_func_impl*)detected)->_Callee, handler, info, (antimalware.facade.server.VerdictInfo*)data);
        byte* suspicious = Function(std.suspicious_func_impl.vftable);
        Module1.InitClosure(&((std.suspicious_func_impl*)suspicious)->_Callee, handler, info, (antimalware.facade.server.VerdictInfo*)data);
        byte* error = Function(std.processing_error_func_impl.vftable);
        Module1.InitClosure(&((std.processing_error_func_impl*)error)->_Callee, handler, info, (antimalware.ProcessingErrorInfo*)data);
        byte* nothing = Function(std.handler_only_func_impl.vftable);
        // This closure holds only the handler; running it adds no call to the builder, as the
        // expected list shows.
        Module1.InitClosure(&((std.handler_only_func_impl*)nothing)->_Callee, handler);
        foreach (byte* function in new[] { text, renamed, objectData, detected, suspicious, error, nothing })
            Module1.InvokeFunction((std.func_class_void*)function);

        // k.__l2.run_callback_closure runs the void function it wraps and gives 0;
        // l.__l2.noop_success_closure only gives 0.
        byte* wrapper = Function(std.run_callback_func_impl.vftable);
        // The wrapper runs the text function a second time, which produces the second OnObjectText
        // in the expected calls.
        Module1.InitClosure(&((std.run_callback_func_impl*)wrapper)->_Callee, (std.function_void*)text);
        Assert.Equal(0, CallInt(wrapper));
        // The no-op function is called without any InitClosure setup.
        Assert.Equal(0, CallInt(Function(std.noop_success_func_impl.vftable)));

        using (var io = new eka.MemoryIo(Encoding.ASCII.GetBytes("abc")))
        {
            // The closures take pointers to stream, name and format, so these locals must stay in
            // scope until the functions run inside this block.
            eka.IIO* stream = io.Io;
            char* name = Native.Wide("part.txt");
            uint format = 7;
            byte* named = Function(std.check_named_content_func_impl.vftable);
            Module1.InitClosure(&((std.check_named_content_func_impl*)named)->_Callee, handler, info, &name, &stream);
            byte* checkFormat = Function(std.check_format_func_impl.vftable);
            Module1.InitClosure(&((std.check_format_func_impl*)checkFormat)->_Callee, handler, info, &format);
            byte* content = Function(std.check_content_func_impl.vftable);
            Module1.InitClosure(&((std.check_content_func_impl*)content)->_Callee, handler, info, &stream);
            byte* embedded = Function(std.check_embedded_content_func_impl.vftable);
            Module1.InitClosure(&((std.check_embedded_content_func_impl*)embedded)->_Callee, handler, info, &stream);
            // Each check gets a distinct answer, 10 through 13, so each function's own builder
            // result must be the one that reaches the response.
            int answer = 10;
            foreach (byte* function in new[] { named, checkFormat, content, embedded })
            {
                builder.Answer = (ContentFilteringDetectAction)answer;
                Assert.Equal(answer++, Answer(handler, function));
            }
        }

        // The stream checks record "abc", read through the IIO the closures were given.
        Assert.Equal(new[]
        {
            "OnObjectText q\\x.bin a text",
            "OnObjectRenamed q\\x.bin y.bin",
            "OnObjectData q\\x.bin " + at,
            "OnDetected q\\x.bin " + at,
            "OnSuspicious q\\x.bin " + at,
            "OnProcessingError q\\x.bin " + at,
            "OnObjectText q\\x.bin a text",
            "CheckNamedContent q\\x.bin part.txt abc",
            "CheckFormat q\\x.bin 7",
            "CheckContent q\\x.bin abc",
            "CheckEmbeddedContent q\\x.bin abc",
        }, builder.Calls);
    }

    [Fact]
    public void ShortensOnlyPathsInsideTheEngineDirectory()
    {
        // Inside, the directory itself, another drive, and a sibling whose name begins with the
        // directory's name without its separator.
        NotificationsHandler* handler = Handler(new RecordingBuilder());
        // The expected values show the prefix is cut only when the full directory, separator
        // included, matches; other paths come back unchanged.
        Assert.Equal("q\\x.bin", Module1.GetObjectPath(handler, Info("C:\\AV\\q\\x.bin")));
        // The directory itself becomes the empty path.
        Assert.Equal("", Module1.GetObjectPath(handler, Info("C:\\AV\\")));
        Assert.Equal("D:\\AV\\q\\x.bin", Module1.GetObjectPath(handler, Info("D:\\AV\\q\\x.bin")));
        Assert.Equal("C:\\AVX\\x.bin", Module1.GetObjectPath(handler, Info("C:\\AVX\\x.bin")));
    }

    [Fact]
    public void EmptyFunctionThrowsWhenCalled()
    {
        NotificationsHandler* handler = Handler(new RecordingBuilder());
        // In 40 zeroed bytes there is no stored callable, so calling the function throws.
        byte* empty = Native.Alloc(40);
        Assert.Throws<InvalidOperationException>(() => Module1.InvokeFunction((std.func_class_void*)empty));

        // The response is preset to -1 and must still be -1 afterwards, so a check that throws
        // writes no answer.
        int* response = (int*)Native.Alloc(4);
        *response = -1;
        Assert.Throws<InvalidOperationException>(() => Answer(handler, empty, response));
        Assert.Equal(-1, *response);
    }

    private static NotificationsHandler* Handler(RecordingBuilder builder)
    {
        // The gcroot slots at offsets 24, 28 and 32 get fresh handles, and the tracer root at 36
        // is set up before the handler is initialized with the builder and directory.
        var handler = (NotificationsHandler*)Native.Alloc(40);
        Module1.AllocHandle((msclr.gcroot_result_builder*)((byte*)handler + 24));
        Module1.AllocHandle((msclr.gcroot_uint_collection*)((byte*)handler + 28));
        Module1.AllocHandle((msclr.gcroot_string*)((byte*)handler + 32));
        Module1.InitializeTracerRoot((msclr.gcroot_tracer*)((byte*)handler + 36));
        Module1.InitializeNotificationsHandler(handler, null, builder, null, Directory);
        return handler;
    }

    private static antimalware.ObjectInfo* Info(string fileName)
    {
        var info = (antimalware.ObjectInfo*)Native.Alloc(4);
        // Only fileName is set; it is the path the handler shortens.
        info->fileName = Native.Wide(fileName);
        return info;
    }

    /// <summary>
    /// A std::function holding its callable inline: the implementation's table pointer at 0, its
    /// closure at 4 (built by the caller) and _Impl pointing back at the function.
    /// </summary>
    private static byte* Function(std.FuncImplTable* vftable)
    {
        var function = (std.function_void*)Native.Alloc(40);
        *(std.FuncImplTable**)function = vftable;
        // Without this self-pointer _Impl stays null, and calling the function throws, as
        // EmptyFunctionThrowsWhenCalled shows.
        function->_Impl = (std.func_base_void*)function;
        return (byte*)function;
    }

    /// <summary>
    /// std::function&lt;int()&gt;::operator(), as InvokeFunction is for the void functions.
    /// </summary>
    private static int CallInt(byte* function)
    {
        std.func_base_int* impl = ((std.func_class_int*)function)->_Impl;
        // Reads the call entry from the implementation's table and calls it with the
        // implementation as its only argument.
        return ((delegate*<std.func_base_int*, int>)impl->_vfptr->_Do_call)(impl);
    }

    /// <summary>
    /// Runs a content-filtering function the way the handler does: a
    /// j.__l2.filter_action_response_closure closure in its std::function, whose
    /// RespondDetectByMetaAction stores the builder's answer into the response object.
    /// </summary>
    private static int Answer(NotificationsHandler* handler, byte* callback, int* response = null)
    {
        // Without a response from the caller, a fresh one preset to -1 is used, so any other value
        // shows the builder's answer was stored.
        if (response == null)
        {
            response = (int*)Native.Alloc(4);
            *response = -1;
        }
        // The closure takes a pointer to a pointer to the response pointer; inner and outer supply
        // those two levels.
        var inner = (int**)Native.Alloc(4);
        *inner = response;
        var outer = (int***)Native.Alloc(4);
        *outer = inner;
        byte* function = Function(std.filter_action_response_func_impl.vftable);
        Ala* closure = &((std.filter_action_response_func_impl*)function)->_Callee;
        Module1.InitClosure(closure, handler, (std.function_filter_action*)callback, (antimalware.avs.IDetectByMetaActionResponse***)outer);
        // The wrapping function returns 0 on its own; the answer is read from the response
        // afterwards.
        Assert.Equal(0, CallInt(function));
        return *response;
    }
}
