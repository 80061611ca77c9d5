using System;
using Xunit;

public unsafe class SmokeTests
{
    [Fact]
    public void Runs32Bit()
    {
        Assert.Equal(4, IntPtr.Size);
        var s = stackalloc byte[32];
        var ds = (eka.types.ds*)s;
        Module1.WideStringInit((eka.types.hj*)ds);
        Module1.ClearAllocator((eka.dr*)(s + 12));
        Module1.CopyToEkaString("hello world, longer", ds);
        Assert.Equal("hello world, longer", Module1.ToClrString(ds));
        Module1.epz(ds);
    }
}
