/*
 * Checks the scanner facade's lifetime, the conversion of scanning parameters into engine options,
 * the eka result-code helpers, and the load-failure exception's text and serialization. Option
 * getters write an int value and a one-byte flag into an eight-byte block and return that block.
 * The Read helper pre-fills the block with 0xFF, so an unwritten field would show as -1 or 255.
 * Result-code tests trace Windows error codes and HRESULTs through to eka results, where a
 * negative value means failure.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Enterprise.AmPDK.Interfaces;
using Enterprise.AmPDK.Interop;
using Enterprise.Eka.Interfaces;
using Xunit;

public unsafe class FacadeAndResultCodeTests
{
    [Fact]
    public void ScannerFacade_InitializesAndDisposes()
    {
        // This only checks that Initialize and then Dispose run without throwing.
        var facade = new ScannerFacade();
        facade.Initialize();
        facade.Dispose();
    }

    [Fact]
    public void Converter_FillsEngineOptions()
    {
        // ScanArchives selects all formats. The depth, timeout and emulation getters report their
        // value with flag 1 when their option is set, while the archive size is written as 0 with
        // flag 0.
        var p = new AntivirusScanningParameters
        {
            ScanArchives = true,
            CleaningMode = CleaningMode.CleanAndRename,
            UseMaxDepth = true,
            MaxDepth = 7,
            TimeOut = TimeSpan.FromSeconds(2.5)
        };
        Assert.Equal((uint)ScanFormat.ALL, ScanningParametersConverter.GetScanFormats(p));
        Assert.Equal((uint)(DetectAction.DA_CLEAN | DetectAction.DA_RENAME), ScanningParametersConverter.GetDetectActions(p));
        Assert.Equal("7 1", Read(b => ScanningParametersConverter.GetMaxArchiveDepth(b, p)));
        Assert.Equal("0 0", Read(b => ScanningParametersConverter.GetMaxArchiveSize(b)));
        // 2.5 seconds becomes 2500 milliseconds.
        Assert.Equal("2500 1", Read(b => ScanningParametersConverter.GetTimeoutMs(b, p)));
        Assert.Equal("3 1", Read(b => ScanningParametersConverter.GetEmulationSettings(b, 3)));
    }

    /// <summary>
    /// CleanAndDelete is expected to give the same actions as CleanAndRename, and DetectionOnly
    /// gives only logging.
    /// </summary>
    [Theory]
    [InlineData(CleaningMode.CleanAndRename, DetectAction.DA_CLEAN | DetectAction.DA_RENAME)]
    [InlineData(CleaningMode.CleanAndDelete, DetectAction.DA_CLEAN | DetectAction.DA_RENAME)]
    [InlineData(CleaningMode.RenameIncurableObjects, DetectAction.DA_RENAME)]
    [InlineData(CleaningMode.DetectionOnly, DetectAction.DA_LOG)]
    public void Converter_MapsEachCleaningMode(CleaningMode mode, DetectAction actions)
    {
        var p = new AntivirusScanningParameters { CleaningMode = mode };
        Assert.Equal((uint)actions, ScanningParametersConverter.GetDetectActions(p));
    }

    [Fact]
    public void Converter_UnsetOptionsAndUndefinedMode()
    {
        // Without ScanArchives only LZ, HTML, CAB and EMAIL remain. MaxDepth is ignored while
        // UseMaxDepth is false, which gives 0 0.
        var p = new AntivirusScanningParameters
        {
            CleaningMode = (CleaningMode)4,
            MaxDepth = 7,
            TimeOut = TimeSpan.FromTicks(29999)
        };
        Assert.Equal((uint)(ScanFormat.LZ | ScanFormat.HTML | ScanFormat.CAB | ScanFormat.EMAIL), ScanningParametersConverter.GetScanFormats(p));
        // Mode 4 is outside the defined cleaning modes, so the conversion throws instead of
        // choosing an action.
        Assert.Throws<ArgumentOutOfRangeException>(() => ScanningParametersConverter.GetDetectActions(p));
        Assert.Equal("0 0", Read(b => ScanningParametersConverter.GetMaxArchiveDepth(b, p)));
        // 29999 ticks are 2.9999 ms, which is cut to 2 rather than rounded to 3, and the flag is
        // still 1.
        Assert.Equal("2 1", Read(b => ScanningParametersConverter.GetTimeoutMs(b, p)));
        // EL_NONE writes value 0 with flag 0.
        Assert.Equal("0 0", Read(b => ScanningParametersConverter.GetEmulationSettings(b, (uint)EmulationLevel.EL_NONE)));
    }

    [Fact]
    public void CheckSucceededEka_ThrowsTheFailure()
    {
        // The failure code becomes the exception's HResult and the text becomes its message.
        var e = Assert.Throws<EkaException>(() => Module1.check_succeeded_eka(-1, Native.Ascii("open failed")));
        Assert.Equal("open failed", e.Message);
        Assert.Equal(-1, e.HResult);
    }

    [Theory]
    [InlineData(int.MinValue, "a message longer than fifteen")]
    [InlineData(-1, "short")]
    [InlineData(0, "zero")]
    [InlineData(1, "positive")]
    public void CheckSucceededEka_FailsOnlyNegativeCodes(int code, string text)
    {
        // The 24-byte std::string is prepared with StringTidyInit before assignment. The first
        // case is longer than fifteen characters, so both the short and the long storage of the
        // string get read.
        var str = (std.basic_string_char*)Native.Alloc(24);
        Module1.StringTidyInit(str);
        Module1.StringAssignCString(str, Native.Ascii(text));
        Action[] calls =
        {
            () => Module1.check_succeeded_eka(code, Native.Ascii(text)),
            () => Module1.check_succeeded_eka(code, str)
        };
        foreach (Action call in calls)
        {
            // Zero and positive codes count as success and return quietly, while int.MinValue
            // still fails.
            if (code < 0)
            {
                var e = Assert.Throws<EkaException>(call);
                Assert.Equal(text, e.Message);
                Assert.Equal(code, e.HResult);
            }
            else
            {
                call();
            }
        }
        Assert.Equal(code < 0, Module1.EKA_FAILED(code));
        Assert.Equal(code >= 0, Module1.EKA_SUCCEEDED(code));
    }

    [Fact]
    public void EkaResultFacility_TakesBits16To30()
    {
        // The facility is bits 16 to 30: 0x80070005 gives 7, and 0xFFFF0000 gives 0x7FFF because
        // the sign bit is dropped.
        Assert.Equal(7, Module1.EKA_GET_RESULT_FACILITY(unchecked((int)0x80070005)));
        Assert.Equal(0x7fff, Module1.EKA_GET_RESULT_FACILITY(unchecked((int)0xFFFF0000)));
        Assert.Equal(4, Module1.EKA_GET_RESULT_FACILITY(0x00040000));
    }

    /// <summary>
    /// A plain Win32 code is wrapped as 0x80070000 | code, so 1234 (0x4D2) gives 0x800704D2. Code 5
    /// maps to its own result 0x80000045, and its HRESULT form 0x80070005 gives the same. An
    /// existing 0x8007 result passes through, 0x80004005 gives 0x80010100, and 0x00010000,
    /// non-negative but above 16 bits, gives 0.
    /// </summary>
    [Theory]
    [InlineData(0u, 0u)]
    [InlineData(5u, 0x80000045u)]
    [InlineData(1234u, 0x800704D2u)]
    [InlineData(0xFFFFu, 0x8007FFFFu)]
    [InlineData(0x800704D2u, 0x800704D2u)]
    [InlineData(0x80070005u, 0x80000045u)]
    [InlineData(0x80004005u, 0x80010100u)]
    [InlineData(0x00010000u, 0u)]
    public void WindowsCode_MapsToEkaResult(uint code, uint result)
    {
        Assert.Equal(unchecked((int)result), Module1.ConvertWin32ErrorToEkaResult(code));
    }

    [Fact]
    public void Win32Result_UnwrapsOnlyFacilityWin32()
    {
        // Only facility 7 HRESULTs are unwrapped to their Win32 code. Facility 0x17 gives
        // 0x80010100, and a success code gives 0.
        Assert.Equal(unchecked((int)0x80000045), Module1.ConvertHResultToEkaResult(unchecked((int)0x80070005)));
        Assert.Equal(unchecked((int)0x800704D2), Module1.ConvertHResultToEkaResult(unchecked((int)0x800704D2)));
        Assert.Equal(unchecked((int)0x80010100), Module1.ConvertHResultToEkaResult(unchecked((int)0x80170005)));
        Assert.Equal(0, Module1.ConvertHResultToEkaResult(0x00070005));
    }

    [Fact]
    public void SystemResult_SucceedsOnlyOnZero()
    {
        // b holds Win32 error 1234 and a is initialized from it, so a fails and converts to
        // 0x800704D2. Initializing a with no code then gives success and 0.
        var a = (eka.windows.system_result_t*)Native.Alloc(4);
        var b = (eka.windows.system_result_t*)Native.Alloc(4);
        Module1.InitSystemResult(b, 1234);
        Assert.False(Module1.IsSystemResultSuccess(Module1.InitSystemResult(a, b)));
        Assert.Equal(unchecked((int)0x800704D2), Module1.ConvertSystemResult(a));
        Module1.InitSystemResult(a);
        Assert.True(Module1.IsSystemResultSuccess(a));
        Assert.Equal(0, Module1.ConvertSystemResult(a));
    }

    [Fact]
    public void HandlerException_PrintsBothSections()
    {
        var inner = new InvalidOperationException("primary");
        var nested = new FormatException("nested");
        var e = new i.ModuleLoadExceptionHandlerException("load failed", inner, nested);
        // The primary and nested exceptions each appear in their own marked section after the type
        // and message.
        Assert.Equal(Sections(e, "load failed", inner.ToString(), nested.ToString()), e.ToString());
    }

    [Fact]
    public void HandlerException_MissingExceptionsLeaveSectionsEmpty()
    {
        // Null exceptions leave their sections in place but empty.
        var e = new i.ModuleLoadExceptionHandlerException("load failed", null, null);
        Assert.Equal(Sections(e, "load failed", "", ""), e.ToString());
    }

    [Fact]
    public void HandlerException_KeepsNestedExceptionThroughSerialization()
    {
        var e = new i.ModuleLoadExceptionHandlerException("load failed", new InvalidOperationException("primary"), new FormatException("nested"));
        // A BinaryFormatter round trip must restore the nested exception along with the inner one,
        // so the copy prints the same text.
        var formatter = new BinaryFormatter();
        var stream = new MemoryStream();
        formatter.Serialize(stream, e);
        stream.Position = 0;
        var copy = (i.ModuleLoadExceptionHandlerException)formatter.Deserialize(stream);
        Assert.Equal("load failed", copy.Message);
        Assert.IsType<InvalidOperationException>(copy.InnerException);
        Assert.IsType<FormatException>(copy.NestedException);
        Assert.Equal("nested", copy.NestedException.Message);
        Assert.Equal(e.ToString(), copy.ToString());
    }

    private delegate eka.ScanOptionBlock* Fill(eka.ScanOptionBlock* block);

    /// <summary>
    /// Fills a block of 0xFF bytes and gives "value flag"; the block must come back.
    /// </summary>
    private static string Read(Fill fill)
    {
        // The int value is at offset 0 and the flag byte at offset 4. Left untouched, they read -1
        // and 255.
        var block = (eka.ScanOptionBlock*)Native.Alloc(8);
        for (int k = 0; k < 8; k++)
            ((byte*)block)[k] = 0xFF;
        Assert.True(fill(block) == block);
        return *(int*)block + " " + ((byte*)block)[4];
    }

    /// <summary>
    /// Builds the text expected from ToString: a leading newline, the type and message, then the
    /// primary and nested sections with a blank line between them.
    /// </summary>
    private static string Sections(Exception e, string message, string primary, string nested)
    {
        return "\n" + e.GetType() + ": " + message
            + "\n--- Start of primary exception ---\n" + primary + "\n--- End of primary exception ---\n"
            + "\n--- Start of nested exception ---\n" + nested + "\n--- End of nested exception ---\n";
    }
}
