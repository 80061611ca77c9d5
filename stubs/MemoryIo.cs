using System;
using System.Runtime.InteropServices;

// A stand-in for an engine object: an eka.IIO over a byte array, whose size and read-at calls do
// the real work. The engine hands its own IIO objects to this assembly; the tests and the example
// hash and read this one instead.
namespace eka
{
    internal sealed unsafe class MemoryIo : IDisposable
    {
        private static readonly IoTable* table = MakeTable();

        private readonly byte[] m_data;
        private GCHandle m_self;

        /// <summary>
        /// The native object: the table pointer at 0, then a handle to this instance.
        /// </summary>
        internal readonly IIO* Io;

        public MemoryIo(byte[] data)
        {
            m_data = data;
            m_self = GCHandle.Alloc(this);
            Io = (IIO*)Marshal.AllocHGlobal(2 * sizeof(void*));
            Io->vtbl = table;
            ((IntPtr*)Io)[1] = GCHandle.ToIntPtr(m_self);
        }

        public void Dispose()
        {
            Marshal.FreeHGlobal((IntPtr)Io);
            m_self.Free();
        }

        private static IoTable* MakeTable()
        {
            IoTable* io = (IoTable*)Marshal.AllocHGlobal(sizeof(IoTable));
            *io = default(IoTable);
            io->GetSize = (void*)(delegate*<IIO*, ulong*, int>)&GetSize;
            io->ReadAt = (void*)(delegate*<IIO*, ulong, void*, uint, uint*, int>)&ReadAt;
            return io;
        }

        private static byte[] Data(IIO* io)
        {
            return ((MemoryIo)GCHandle.FromIntPtr(((IntPtr*)io)[1]).Target).m_data;
        }

        private static int GetSize(IIO* io, ulong* size)
        {
            *size = (ulong)Data(io).Length;
            return 0;
        }

        /// <summary>
        /// Reads up to count bytes at offset; past the end nothing is read.
        /// </summary>
        private static int ReadAt(IIO* io, ulong offset, void* buffer, uint count, uint* read)
        {
            byte[] data = Data(io);
            ulong available = offset < (ulong)data.Length ? (ulong)data.Length - offset : 0;
            *read = (uint)Math.Min(count, available);
            Marshal.Copy(data, (int)Math.Min(offset, (ulong)data.Length), (IntPtr)buffer, (int)*read);
            return 0;
        }
    }
}
