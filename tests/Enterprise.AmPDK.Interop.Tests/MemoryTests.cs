/*
 * Tests Module1's native allocation helpers and its synchronization wrappers. Requests of 4096
 * bytes and up come back 32-byte aligned, with the raw block's address stored four bytes below;
 * smaller requests do not have this layout. Each block is handed back to DeallocateBytes with the
 * same byte size it was requested with. Further tests cover oversized requests, the process heap
 * wrappers, and a critical section tried from a second thread. A concurrency guard is shown to run
 * its stored function before it throws.
 */
using System;
using System.Threading;
using Xunit;

public unsafe class MemoryTests
{
    /// <summary>
    /// Counts runs of Called; it is static because the function pointer handed to native code
    /// carries no instance, and it is reset before use.
    /// </summary>
    private static int calls;

    // 32-byte aligned, with its raw block's address 4 bytes below it.
    private static bool IsAlignedBlock(void* block)
    {
        byte* p = (byte*)block;
        byte* raw = *(byte**)(p - 4);
        // The raw block lies 0 to 31 bytes below the pointer slot at p - 4, so raw must fall
        // between p - 35 and p - 4.
        return ((uint)p & 31) == 0 && raw <= p - 4 && raw >= p - 35;
    }

    [Fact]
    public void AllocateAligned_KeepsTheRawPointerBelowAndIsReleasedByDeallocateBytes()
    {
        // Several blocks at once, so their raw addresses differ.
        var sizes = new uint[] { 4096, 5000, 6001, 65536 };
        var blocks = new IntPtr[sizes.Length];
        for (int i = 0; i < sizes.Length; i++)
        {
            byte* block = (byte*)Module1.AllocateAligned(sizes[i]);
            Assert.Equal(0u, (uint)block & 31);
            Assert.InRange((int)(block - *(byte**)(block - 4)), 4, 35);
            // Writing the first and last byte shows the whole requested size is usable.
            block[0] = block[sizes[i] - 1] = 0xA5;
            blocks[i] = (IntPtr)block;
        }

        // Blocks are freed only after all are allocated, each with its own requested size.
        for (int i = 0; i < sizes.Length; i++)
            Module1.DeallocateBytes((void*)blocks[i], sizes[i]);
    }

    [Fact]
    public void Allocators_SwitchToAlignedBlocksAt4096Bytes()
    {
        // A request for zero bytes returns null rather than a block.
        Assert.True(Module1.CharAllocatorAllocate(null, 0) == null);
        Assert.True(Module1.AllocateBytes(0) == null);
        Assert.True(Module1.AllocateChars(null, 0) == null);
        UseAndFree(Module1.CharAllocatorAllocate(null, 4095), 4095, false);
        UseAndFree(Module1.CharAllocatorAllocate(null, 4096), 4096, true);
        UseAndFree(Module1.AllocateBytes(4095), 4095, false);
        UseAndFree(Module1.AllocateBytes(4096), 4096, true);
        // AllocateChars counts two-byte units: 2047 is 4094 bytes, under the threshold, while 2048
        // is exactly 4096 and comes back aligned.
        UseAndFree(Module1.AllocateChars(null, 2047), 4094, false);
        UseAndFree(Module1.AllocateChars(null, 2048), 4096, true);
    }

    /// <summary>
    /// The caller passes the size in bytes, not in elements, which is what DeallocateBytes is
    /// given.
    /// </summary>
    private static void UseAndFree(void* block, uint bytes, bool aligned)
    {
        Assert.True(block != null);
        Assert.Equal(aligned, IsAlignedBlock(block));
        ((byte*)block)[0] = 1;
        ((byte*)block)[bytes - 1] = 1;
        Module1.DeallocateBytes(block, bytes);
    }

    [Fact]
    public void OversizedRequests_EndInBadArrayNewLength()
    {
        // Both sizes overflow 32 bits once the alignment overhead is added or the count is doubled
        // to bytes; the failure must arrive as OutOfMemoryException.
        Assert.Throws<OutOfMemoryException>(() => { Module1.AllocateAligned(0xFFFFFFF0); });
        Assert.Throws<OutOfMemoryException>(() => { Module1.AllocateChars(null, 0x80000000); });
    }

    [Fact]
    public void ProcessHeapWrappers_AllocateAndFree()
    {
        byte* plain = (byte*)Module1.ProcessHeapAllocate(64);
        byte* zeroed = (byte*)Module1.HeapAllocate(Module1.GetProcessHeap(), 64, 8);
        byte* aligned = (byte*)Module1.ProcessHeapAllocateAligned(64, 8);
        for (int i = 0; i < 64; i++)
        {
            // The block from HeapAllocate with flag 8 must read as all zeros before anything is
            // written to it.
            Assert.Equal(0, zeroed[i]);
            plain[i] = aligned[i] = 0x5A;
        }

        Assert.True(Module1.ProcessHeapRelease(plain));
        Assert.True(Module1.HeapRelease(Module1.GetProcessHeap(), zeroed, 0));
        // The aligned block is released with the same size and alignment it was allocated with.
        Module1.ProcessHeapReleaseAligned(aligned, 64, 8);
    }

    [Fact]
    public void CriticalSection_IsReentrantForItsOwnerOnly()
    {
        var cs = (CriticalSection*)Native.Alloc(24);
        Module1.ConstructCriticalSection(cs);
        // The owner enters twice; after a single unlock it still holds the section, so another
        // thread cannot enter until the second unlock.
        Assert.True(Module1.TryLockCriticalSection(cs));
        Assert.True(Module1.TryLockCriticalSection(cs));
        Module1.UnlockCriticalSection(cs);
        Assert.False(EnterOnOtherThread((IntPtr)cs));
        Module1.UnlockCriticalSection(cs);
        Assert.True(EnterOnOtherThread((IntPtr)cs));
        Module1.DestroyCriticalSection(cs);
    }

    /// <summary>
    /// Tries the section on a new thread (leaving it when entered); its exception comes back here.
    /// </summary>
    private static bool EnterOnOtherThread(IntPtr cs)
    {
        bool entered = false;
        Exception error = null;
        // The lambda captures entered and error, which are read after Join, so the thread's result
        // and any exception come back to the calling thread.
        var thread = new Thread(() =>
        {
            try
            {
                entered = Module1.TryLockCriticalSection((CriticalSection*)cs);
                if (entered)
                    Module1.UnlockCriticalSection((CriticalSection*)cs);
            }
            catch (Exception e)
            {
                error = e;
            }
        });
        thread.Start();
        thread.Join();
        Assert.Null(error);
        return entered;
    }

    /// <summary>
    /// Body of the guard's stored function; it only counts calls.
    /// </summary>
    private static void Called(std.func_base_void* impl)
    {
        calls++;
    }

    [Fact]
    public void ConcurrencyGuard_RunsItsFunctionAndThrowsUnlessFlagged()
    {
        // In 48 zeroed bytes the function slot starts empty, so the first report throws with a
        // message containing "Concurrent".
        var guard = (IntPtr)Native.Alloc(48);
        var empty = Assert.Throws<InvalidOperationException>(() => Module1.ReportConcurrentExecution((ConcurrencyGuard*)guard));
        Assert.Contains("Concurrent", empty.Message);

        var impl = (std.func_base_void*)Native.Alloc(8);
        // The FuncImplTable's call entry is Called; its other two entries are null.
        impl->_vfptr = std.FuncImplTable.Make((void*)(delegate*<std.func_base_void*, void>)&Called, null, null);
        ((std.function_void*)guard)->_Impl = impl;
        calls = 0;
        // With a function set, the report runs it once and still throws.
        Assert.Throws<InvalidOperationException>(() => Module1.ReportConcurrentExecution((ConcurrencyGuard*)guard));
        Assert.Equal(1, calls);

        ((byte*)guard)[44] = 1;
        Module1.ReportConcurrentExecution((ConcurrencyGuard*)guard);
        Assert.Equal(1, calls);
    }
}
