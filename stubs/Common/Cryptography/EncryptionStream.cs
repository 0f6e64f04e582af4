// Stand-in for RalmeNo.GCommon.Utility.Cryptography.Encryption.EncryptionStream: AES-CTR encryption of a file stream keyed by a string.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace RalmeNo.GCommon.Utility.Cryptography.Encryption
{
    // The stored form is a random 16-byte nonce followed by the data XORed with AES(key, nonce + block index),
    // key = SHA-256 of the key string. With no key the bytes pass through unchanged and no nonce is stored.
    public class EncryptionStream : Stream
    {
        private const int BlockSize = 16;
        private const int KeystreamChunkSize = 4096;

        private readonly Stream innerStream;
        private readonly bool writable;
        private readonly Aes aes;
        private byte[] nonce;
        private long position;
        private bool disposed;

        public EncryptionStream(Stream innerStream, string key, bool writable = true)
        {
            this.innerStream = innerStream ?? throw new ArgumentNullException(nameof(innerStream));
            this.writable = writable;
            if (!string.IsNullOrEmpty(key))
            {
                aes = Aes.Create();
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
            }
        }

        public override bool CanRead => !writable && !disposed && innerStream.CanRead;

        public override bool CanWrite => writable && !disposed && innerStream.CanWrite;

        public override bool CanSeek => false;

        // The length of the stored (encrypted) data, nonce included.
        public override long Length => innerStream.Length;

        public override long Position
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            ValidateBufferArguments(buffer, offset, count);
            if (!CanRead)
            {
                throw new NotSupportedException("The stream is not open for reading.");
            }
            if (aes != null && nonce == null)
            {
                byte[] header = new byte[BlockSize];
                int headerRead = innerStream.ReadAtLeast(header, BlockSize, false);
                if (headerRead == 0)
                {
                    return 0;
                }
                if (headerRead < BlockSize)
                {
                    throw new InvalidDataException("The encrypted data is shorter than its 16-byte nonce.");
                }
                nonce = header;
            }
            int read = innerStream.Read(buffer, offset, count);
            Transform(buffer, offset, read);
            return read;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            ValidateBufferArguments(buffer, offset, count);
            if (!CanWrite)
            {
                throw new NotSupportedException("The stream is not open for writing.");
            }
            WriteNonce();
            if (aes == null)
            {
                innerStream.Write(buffer, offset, count);
                return;
            }
            byte[] encrypted = new byte[count];
            Buffer.BlockCopy(buffer, offset, encrypted, 0, count);
            Transform(encrypted, 0, count);
            innerStream.Write(encrypted, 0, count);
        }

        public override void Flush()
        {
            if (CanWrite)
            {
                WriteNonce();
            }
            innerStream.Flush();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !disposed)
            {
                try
                {
                    // Empty data is still stored with its nonce, so it reads back as empty.
                    Flush();
                }
                finally
                {
                    disposed = true;
                    innerStream.Dispose();
                    aes?.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void WriteNonce()
        {
            if (aes != null && nonce == null)
            {
                nonce = RandomNumberGenerator.GetBytes(BlockSize);
                innerStream.Write(nonce, 0, BlockSize);
            }
        }

        // XORs the bytes with the keystream from the current position; the same call encrypts and decrypts.
        private void Transform(byte[] buffer, int offset, int count)
        {
            if (aes == null)
            {
                return;
            }
            int done = 0;
            while (done < count)
            {
                long blockIndex = position / BlockSize;
                int blockOffset = (int)(position % BlockSize);
                int chunk = Math.Min(count - done, KeystreamChunkSize - blockOffset);
                int blocks = (blockOffset + chunk + BlockSize - 1) / BlockSize;
                byte[] counters = new byte[blocks * BlockSize];
                for (int block = 0; block < blocks; block++)
                {
                    WriteCounter(counters, block * BlockSize, blockIndex + block);
                }
                byte[] keystream = aes.EncryptEcb(counters, PaddingMode.None);
                for (int index = 0; index < chunk; index++)
                {
                    buffer[offset + done + index] ^= keystream[blockOffset + index];
                }
                done += chunk;
                position += chunk;
            }
        }

        // The counter block is the nonce plus the block index, as big-endian 128-bit numbers.
        private void WriteCounter(byte[] destination, int destinationOffset, long blockIndex)
        {
            Buffer.BlockCopy(nonce, 0, destination, destinationOffset, BlockSize);
            ulong carry = (ulong)blockIndex;
            for (int index = BlockSize - 1; index >= 0 && carry != 0; index--)
            {
                ulong sum = destination[destinationOffset + index] + (carry & 0xFF);
                destination[destinationOffset + index] = (byte)sum;
                carry = (carry >> 8) + (sum >> 8);
            }
        }
    }
}
