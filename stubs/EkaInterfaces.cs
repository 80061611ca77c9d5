// Stand-in declarations of the engine framework's eka interfaces. Each object starts with a pointer
// to its table of functions, and each table begins with AddRef and Release; only the calls this
// assembly makes are declared. The engine hands the objects in; memory_io.cs holds the one working
// object this project supplies.
namespace eka
{
    public unsafe struct IObject
    {
        internal ObjectTable* vtbl;
    }

    /// <summary>
    /// AddRef and Release take the object and return the new count.
    /// </summary>
    internal unsafe struct ObjectTable
    {
        internal void* AddRef;
        internal void* Release;
    }

    internal unsafe struct IAllocator
    {
        internal AllocatorTable* vtbl;
    }

    /// <summary>
    /// Alloc(allocator, bytes) returns the block or null; Free(allocator, block) releases it.
    /// </summary>
    internal unsafe struct AllocatorTable
    {
        internal ObjectTable @object;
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
        internal ObjectTable @object;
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
        internal ObjectTable @object;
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
