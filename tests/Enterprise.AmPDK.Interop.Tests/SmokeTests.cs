using System;
using Xunit;

public unsafe class SmokeTests
{
    [Fact]
    public void Runs32Bit()
    {
        Assert.Equal(4, IntPtr.Size);
        var alloc = new RecordingAllocator();
        var ds = Native.NewWide("hello world, longer", alloc);
        Assert.Equal("hello world, longer", Module1.ToClrString(ds));
        Assert.Single(alloc.Live);
        Module1.epz(ds);
        Assert.Empty(alloc.Live);
        Assert.Single(alloc.Freed);

        var builder = new RecordingBuilder();
        var h = (Enterprise.AmPDK.Interop.NotificationsHandler*)Native.Alloc(40);
        Module1.AllocHandle((msclr.alo*)((byte*)h + 24));
        Module1.AllocHandle((msclr.aln*)((byte*)h + 28));
        Module1.AllocHandle((msclr.alm*)((byte*)h + 32));
        Module1.InitializeTracerRoot((msclr.kl*)((byte*)h + 36));
        Module1.gnv(h, null, builder, null, "C:\\AV\\");
        var info = (antimalware.ObjectInfo*)Native.Alloc(4);
        info->fileName = Native.Wide("C:\\AV\\q\\x.bin");
        var f = (std.ale*)Native.Alloc(40);
        var impl = (std.amd*)f;
        impl->_vfptr = std.amd.vftable;
        Module1.InitClosure(&impl->_Callee, h, info);
        f->_Impl = (std.alr*)impl;
        Module1.grb((std.all*)f);
        Assert.Equal(new[] { "OnDeleted q\\x.bin" }, builder.Calls);
    }
}
