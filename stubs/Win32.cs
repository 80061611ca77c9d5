using System;
using System.Runtime.InteropServices;
using System.Threading;

// Replacements for the Win32 and C runtime calls the interop code makes, doing the same work on
// Mono: memmove, operator new and sized delete, the process heap, and critical sections. All
// blocks come from the one native heap behind Marshal.AllocHGlobal.
internal partial class Module1
{
    /// <summary>
    /// Copies n bytes and returns dst. Overlapping ranges are copied backward when dst lies above
    /// src, so the source is read before it is overwritten.
    /// </summary>
    internal static unsafe void* memmove(void* dst, void* src, uint n)
    {
        byte* d = (byte*)dst;
        byte* s = (byte*)src;
        if (d > s && d < s + n)
        {
            while (n != 0)
            {
                n--;
                d[n] = s[n];
            }
        }
        else
        {
            for (uint i = 0; i < n; i++)
                d[i] = s[i];
        }
        return dst;
    }

    /// <summary>
    /// operator new: never returns null; a zero size still gives a distinct block.
    /// </summary>
    internal static unsafe void* @new(uint size)
    {
        return (void*)Marshal.AllocHGlobal((IntPtr)(size == 0 ? 1 : size));
    }

    /// <summary>
    /// Sized operator delete: frees a block from @new; null is ignored.
    /// </summary>
    internal static unsafe void delete(void* block, uint size)
    {
        if (block != null)
            Marshal.FreeHGlobal((IntPtr)block);
    }

    private static readonly IntPtr processHeap = Marshal.AllocHGlobal(1);

    internal static unsafe void* GetProcessHeap()
    {
        return (void*)processHeap;
    }

    /// <summary>
    /// Allocates from the process heap; flag 8 (HEAP_ZERO_MEMORY) zero-fills the block.
    /// </summary>
    internal static unsafe void* HeapAlloc(void* hHeap, uint dwFlags, uint dwBytes)
    {
        byte* block = (byte*)@new(dwBytes);
        if ((dwFlags & 8) != 0)
        {
            for (uint i = 0; i < dwBytes; i++)
                block[i] = 0;
        }
        return block;
    }

    internal static unsafe int HeapFree(void* hHeap, uint dwFlags, void* lpMem)
    {
        delete(lpMem, 0);
        return 1;
    }

    /// <summary>
    /// The 24-byte section keeps a GCHandle to a lock object in its first field; Monitor gives it
    /// the same rules: owned by one thread, entered again by its owner.
    /// </summary>
    internal static unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION* cs)
    {
        *cs = default(_RTL_CRITICAL_SECTION);
        cs->DebugInfo = GCHandle.ToIntPtr(GCHandle.Alloc(new object()));
    }

    internal static unsafe int TryEnterCriticalSection(_RTL_CRITICAL_SECTION* cs)
    {
        return Monitor.TryEnter(GCHandle.FromIntPtr(cs->DebugInfo).Target) ? 1 : 0;
    }

    internal static unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* cs)
    {
        Monitor.Exit(GCHandle.FromIntPtr(cs->DebugInfo).Target);
    }

    internal static unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* cs)
    {
        GCHandle.FromIntPtr(cs->DebugInfo).Free();
        cs->DebugInfo = IntPtr.Zero;
    }

    /// <summary>
    /// The runtime's invalid-parameter handler: ends the process at once.
    /// </summary>
    internal static void _invalid_parameter_noinfo_noreturn()
    {
        Environment.FailFast("An invalid parameter was passed to a C runtime function.");
    }
}

[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct _RTL_CRITICAL_SECTION
{
    [FieldOffset(0)] internal IntPtr DebugInfo;
}

/// <summary>
/// The Windows version data: the suite mask at 280.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 284)]
internal struct _OSVERSIONINFOEXW
{
}

/// <summary>
/// A module handle.
/// </summary>
internal struct HINSTANCE__
{
}
