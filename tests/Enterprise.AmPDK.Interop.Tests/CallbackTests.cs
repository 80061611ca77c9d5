/*
 * Checks that the interop layer's native structures keep managed collaborators in handle slots at
 * fixed byte offsets, and that each free function releases its handle and zeroes its slot. Each
 * test allocates a raw block and initializes the slots before the call that fills them. It then
 * reads each slot back as a GCHandle target. The slots sit four bytes apart, the width of a handle
 * in a 32-bit process, and the offsets used here match that width.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Enterprise.AmPDK.Interfaces;
using Enterprise.AmPDK.Interop;
using Enterprise.Eka.Common.Storage;
using Enterprise.Eka.Interfaces;
using Xunit;

public unsafe class CallbackTests
{
    [Fact]
    public void KeepsTheCollaboratorsInTheirSlots()
    {
        var tracer = new Tracer();
        var checker = new Checker();
        var masks = new List<string> { "*.tmp" };
        // The 36-byte exclude callback holds the checker root at 16, the masks root at 20, the
        // tracer root at 28 and a byte at 32 that initialization is expected to set to 1. The
        // three roots are set up before InitializeExcludeCallback, which the test expects to fill
        // them.
        var exclude = (ExcludeCallback*)Native.Alloc(36);
        Module1.InitializeTracerRoot((msclr.gcroot_tracer*)((byte*)exclude + 28));
        Module1.InitializeExcludeMasksRoot((msclr.gcroot_string_collection*)((byte*)exclude + 20));
        Module1.InitializeExclusionCheckerRoot((msclr.gcroot_exclusion_checker*)((byte*)exclude + 16));
        Module1.InitializeExcludeCallback(exclude, tracer, checker, masks);
        Assert.Same(tracer, Target((byte*)exclude + 28));
        Assert.Same(masks, Module1.GetExcludeMasks((msclr.gcroot_string_collection*)((byte*)exclude + 20)));
        Assert.Same(checker, Module1.GetExclusionChecker((msclr.gcroot_exclusion_checker*)((byte*)exclude + 16)));
        Assert.Equal(1, ((byte*)exclude)[32]);
        Assert.Equal(0, Module1.CheckObjectExcluded(exclude, (antimalware.ObjectInfo*)Native.Alloc(4), null));

        var sender = new RecordingSender();
        // The 16-byte dispatcher keeps the statistics sender root at 8 and the tracer root at 12.
        var dispatcher = (DetectEventsDispatcher*)Native.Alloc(16);
        Module1.InitializeKsnStatisticsSenderRoot((msclr.gcroot_ksn_statistics_sender*)((byte*)dispatcher + 8));
        Module1.InitializeTracerRoot((msclr.gcroot_tracer*)((byte*)dispatcher + 12));
        Module1.InitializeDetectEventsDispatcher(dispatcher, sender, tracer);
        // Pointer 8 is only a marker: RecordingSender stores it without reading through it, so the
        // recorded value shows that the call reached the very sender passed in.
        Module1.GetKsnStatisticsSender((msclr.gcroot_ksn_statistics_sender*)((byte*)dispatcher + 8)).SendStatistics((antimalware.RawDetectData*)8, null, null);
        Assert.Equal(new[] { (IntPtr)8 }, sender.Sent);
        Assert.Same(tracer, Target((byte*)dispatcher + 12));

        // The 20-byte scan context keeps its descriptor handle at 16. A freshly allocated handle
        // has no target, so the first read gives null.
        var context = (ScanContextImpl*)Native.Alloc(20);
        Module1.AllocDescriptorHandle((msclr.gcroot_scan_object_descriptor*)((byte*)context + 16));
        Assert.Null(Module1.GetScanObjectDescriptor(context));
        var descriptor = new ScanObjectDescriptor();
        Module1.SetScanObjectDescriptor(context, descriptor);
        Assert.Same(descriptor, Module1.GetScanObjectDescriptor(context));
        var streamSlot = (msclr.gcroot_stream*)Native.Alloc(4);
        *(IntPtr*)streamSlot = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        var stream = new MemoryStream();
        Module1.SetStreamHandleTarget(streamSlot, stream);
        Assert.Same(stream, Module1.GetStreamHandleTarget(streamSlot));

        // found starts at 1, so reading null afterwards shows that the failed query wrote it
        // rather than leaving it alone.
        void* found = (void*)1;
        Assert.True(Module1.EKA_FAILED(Module1.QueryScanContextInterface(context, 1, &found)));
        Assert.True(found == null);
    }

    [Fact]
    public void FreeFunctionsReleaseTheirHandleAndZeroTheSlot()
    {
        // These are eleven four-byte slots: handles at 0 to 32 and at 40, and at 36 the categories
        // provider, whose own root sits at its offset 4.
        byte* slots = Native.Alloc(44);
        Module1.InitializeTracerRoot((msclr.gcroot_tracer*)slots);
        Module1.InitializeKsnStatisticsSenderRoot((msclr.gcroot_ksn_statistics_sender*)(slots + 4));
        Module1.InitializeExcludeMasksRoot((msclr.gcroot_string_collection*)(slots + 8));
        Module1.InitializeExclusionCheckerRoot((msclr.gcroot_exclusion_checker*)(slots + 12));
        Module1.AllocDescriptorHandle((msclr.gcroot_scan_object_descriptor*)(slots + 16));
        Module1.AllocHandle((msclr.gcroot_string*)(slots + 20));
        Module1.AllocHandle((msclr.gcroot_uint_collection*)(slots + 24));
        Module1.AllocHandle((msclr.gcroot_result_builder*)(slots + 28));
        // The msclr.lv slot and the categories provider's root at 4 (here at 40) have no
        // allocating function of their own.
        *(IntPtr*)(slots + 32) = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(IntPtr*)(slots + 40) = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        var held = new List<WeakReference>();
        // Each handle gets a fresh target tracked by a weak reference. If any free function left
        // its handle allocated, that target would stay reachable and its reference would stay
        // alive.
        foreach (int at in new[] { 0, 4, 8, 12, 16, 20, 24, 28, 32, 40 })
            held.Add(Hold(slots + at));

        Module1.FreeGcRoot((msclr.gcroot_tracer*)slots);
        Module1.FreeGcRoot((msclr.gcroot_ksn_statistics_sender*)(slots + 4));
        Module1.FreeExcludeMasksRoot((msclr.gcroot_string_collection*)(slots + 8));
        Module1.FreeExclusionCheckerRoot((msclr.gcroot_exclusion_checker*)(slots + 12));
        Module1.FreeDescriptorHandle((msclr.gcroot_scan_object_descriptor*)(slots + 16));
        Module1.FreeHandle((msclr.gcroot_string*)(slots + 20));
        Module1.FreeHandle((msclr.gcroot_uint_collection*)(slots + 24));
        Module1.FreeHandle((msclr.gcroot_result_builder*)(slots + 28));
        Module1.FreeGcRoot((msclr.lv*)(slots + 32));
        // The provider starts at 36, so the root it is expected to free is the handle at 40.
        Module1.DestroyCategoriesInfoProvider((AntivirusUpdateableCategoriesInfoProvider*)(slots + 36));

        // All 11 ints must read zero, including the provider's field at 36.
        for (int i = 0; i < 11; i++)
            Assert.Equal(0, ((int*)slots)[i]);
        // The test collects, runs finalizers and collects again, so objects kept only by a
        // finalizer are also gone before the weak references are checked.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();
        Assert.All(held, reference => Assert.False(reference.IsAlive));
    }

    /// <summary>
    /// Reads the handle stored in a slot and returns the object it refers to.
    /// </summary>
    private static object Target(byte* slot)
    {
        return GCHandle.FromIntPtr(*(IntPtr*)slot).Target;
    }

    /// <summary>
    /// Gives the slot's handle a fresh object that nothing else keeps alive.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static WeakReference Hold(byte* slot)
    {
        // NoInlining keeps this local out of the caller's frame, so after Hold returns only the
        // handle can keep the object alive.
        var target = new object();
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)slot);
        handle.Target = target;
        return new WeakReference(target);
    }

    /// <summary>
    /// These only give the tests distinct objects to compare by identity.
    /// </summary>
    private sealed class Tracer : IEkaTracer
    {
    }

    private sealed class Checker : IAntivirusExclusionChecker
    {
    }

    /// <summary>
    /// Records each data pointer it is handed, so a test can see which sender was called and with
    /// what.
    /// </summary>
    private sealed class RecordingSender : IKsnStatisticsSender
    {
        internal readonly List<IntPtr> Sent = new List<IntPtr>();

        public void SendStatistics(antimalware.RawDetectData* data, antimalware.NativeIio* io, eka.IObject* userContext)
        {
            Sent.Add((IntPtr)data);
        }
    }
}
