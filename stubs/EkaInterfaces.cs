// Stand-in declarations of the engine framework's eka interfaces. Each object starts with a pointer
// to its table of functions; only the calls this assembly makes are declared. The engine hands the
// objects in; MemoryIo.cs holds the one working object this project supplies.
namespace eka
{
    public struct IObject
    {
    }

    internal unsafe struct IAllocator
    {
        internal AllocatorTable* vtbl;
    }

    /// <summary>
    /// Alloc(allocator, uint bytes) returns the block or null; Free(allocator, block) releases it.
    /// </summary>
    internal unsafe struct AllocatorTable
    {
        internal void* Alloc;
        internal void* Free;
    }

    internal unsafe struct IIO
    {
        internal IoTable* vtbl;
    }

    /// <summary>
    /// GetSize(io, ulong* size) and ReadAt(io, ulong offset, void* buffer, uint count, uint* read)
    /// return an eka result code; ReadAt reads fewer bytes only at the end of the object.
    /// </summary>
    internal unsafe struct IoTable
    {
        internal void* GetSize;
        internal void* ReadAt;
    }

    internal unsafe struct ITracer
    {
        internal TracerTable* vtbl;

        internal enum TraceLevel
        {
        }
    }

    /// <summary>
    /// Trace(tracer, level, text) takes one finished, NUL-terminated UTF-8 message.
    /// </summary>
    internal unsafe struct TracerTable
    {
        internal void* Trace;
    }

    internal struct IAccessModeController { }
    internal struct IEvents { }
    internal struct IFileDescriptor { }
    internal struct IMemoryCacheManagerSettings { }
    internal struct IMetaInfoProvider { }
    internal struct IServiceLocator { }
    internal struct IServiceRegistry { }
    internal struct IStructMetaInfoRegistry { }
}
