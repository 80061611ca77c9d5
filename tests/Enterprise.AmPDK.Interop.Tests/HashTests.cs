/*
 * Checks ComputeSha256AndMd5 and ReadOnlyIioToManagedStreamAdapter against engine IIO objects.
 * Digests are compared with the .NET SHA256 and MD5 results over the same bytes. A hand-built IIO
 * whose table reports ten bytes and fails every read shows the read's HRESULT coming back inside
 * an EkaException. The adapter test walks reads, positions and seeks over a five-byte object,
 * including reads past its end and refused writes.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Enterprise.AmPDK.Interop;
using Enterprise.Eka.Interfaces;
using Xunit;

public unsafe class HashTests
{
    /// <summary>
    /// Returned by FailRead; the thrown exception must carry exactly this HRESULT.
    /// </summary>
    private const int ReadFailed = unchecked((int)0x80000046);

    [Fact]
    public void ComputeSha256AndMd5GivesTheDigestsOfTheWholeObject()
    {
        var large = new byte[100000];
        for (int i = 0; i < large.Length; i++)
            large[i] = (byte)(i * 31 + i / 251);
        // Inputs cover an empty object, three bytes, and 100000 bytes of a varying pattern; each
        // pair of digests must equal the managed results over the same bytes.
        foreach (byte[] data in new[] { new byte[0], Encoding.ASCII.GetBytes("abc"), large })
        {
            using (var io = new eka.MemoryIo(data))
            {
                byte* md5 = Native.Alloc(16);
                byte* sha256 = Native.Alloc(32);
                // The first argument is passed as null, and a return of 0 means success.
                Assert.Equal(0, Module1.ComputeSha256AndMd5(null, io.Io, (eka.hash.md5_t*)md5, (eka.hash.sha256_t*)sha256));
                Assert.Equal(SHA256.Create().ComputeHash(data), Bytes(sha256, 32));
                Assert.Equal(MD5.Create().ComputeHash(data), Bytes(md5, 16));
            }
        }
    }

    [Fact]
    public void ComputeSha256AndMd5PassesOnAFailedRead()
    {
        // Only GetSize and ReadAt are filled in; every other entry of the zeroed table stays null.
        var table = (eka.IoTable*)Native.Alloc(sizeof(eka.IoTable));
        table->GetSize = (void*)(delegate*<eka.IIO*, ulong*, int>)&TenBytes;
        table->ReadAt = (void*)(delegate*<eka.IIO*, ulong, void*, uint, uint*, int>)&FailRead;
        var io = (eka.IIO*)Native.Alloc(8);
        // The IIO is its table pointer followed by zeroed memory.
        io->vtbl = table;
        var error = Assert.Throws<EkaException>(() => Module1.ComputeSha256AndMd5(null, io, (eka.hash.md5_t*)Native.Alloc(16), (eka.hash.sha256_t*)Native.Alloc(32)));
        Assert.Equal(ReadFailed, error.HResult);
    }

    [Fact]
    public void AdapterReadsOnlyWithinTheObjectAndRefusesWrites()
    {
        using (var io = new eka.MemoryIo(new byte[] { 1, 2, 3, 4, 5 }))
        using (var stream = new ReadOnlyIioToManagedStreamAdapter(io.Io))
        {
            var buffer = new byte[8];
            Assert.Equal(5, stream.Length);
            // Reading 3 bytes at buffer offset 2 fills buffer[2..4] with the object's first three
            // bytes and leaves the rest of the buffer untouched.
            Assert.Equal(3, stream.Read(buffer, 2, 3));
            Assert.Equal(new byte[] { 0, 0, 1, 2, 3, 0, 0, 0 }, buffer);
            Assert.Equal(3, stream.Position);
            // Only 2 of the 8 requested bytes remain; the next read at the end returns 0.
            Assert.Equal(2, stream.Read(buffer, 0, 8));
            Assert.Equal(new byte[] { 4, 5 }, new[] { buffer[0], buffer[1] });
            Assert.Equal(0, stream.Read(buffer, 0, 8));

            // From End, 5 - 1 = 4; after reading the last byte, Current + 2 = 7, past the end,
            // which seeking accepts but reading then yields nothing.
            Assert.Equal(4, stream.Seek(-1, SeekOrigin.End));
            Assert.Equal(1, stream.Read(buffer, 0, 8));
            Assert.Equal(5, buffer[0]);
            Assert.Equal(7, stream.Seek(2, SeekOrigin.Current));
            Assert.Equal(0, stream.Read(buffer, 0, 8));
            stream.Position = 1;
            Assert.Equal(1, stream.Read(buffer, 0, 1));
            Assert.Equal(2, buffer[0]);
            // From position 2, -3 would reach -1, so Seek throws IOException and the position
            // stays 2.
            Assert.Throws<IOException>(() => stream.Seek(-3, SeekOrigin.Current));
            Assert.Equal(2, stream.Position);

            // Buffer offset 6 plus count 3 runs past the 8-byte buffer.
            Assert.Throws<ArgumentOutOfRangeException>(() => stream.Read(buffer, 6, 3));
            Assert.Throws<NotSupportedException>(() => stream.Write(buffer, 0, 1));
            Assert.Throws<NotSupportedException>(() => stream.SetLength(1));
            Assert.Equal(5, stream.Length);
        }
    }

    private static byte[] Bytes(byte* block, int count)
    {
        var bytes = new byte[count];
        Marshal.Copy((IntPtr)block, bytes, 0, count);
        return bytes;
    }

    /// <summary>
    /// GetSize entry: reports a ten-byte object and success.
    /// </summary>
    private static int TenBytes(eka.IIO* io, ulong* size)
    {
        *size = 10;
        return 0;
    }

    /// <summary>
    /// ReadAt entry: reads nothing and fails with ReadFailed on every call.
    /// </summary>
    private static int FailRead(eka.IIO* io, ulong offset, void* buffer, uint count, uint* read)
    {
        *read = 0;
        return ReadFailed;
    }
}
