using System.IO;

namespace Wordle
{
    /// <summary>
    /// Reads in 4096-byte blocks. The count Read returns is ignored, so past end of stream or after
    /// a short read, stale bytes from the previous block are returned.
    /// </summary>
    public class BufferedReader
    {
        protected Stream s;
        protected byte[] buffer;
        protected int pos;

        public BufferedReader(Stream s)
        {
            buffer = new byte[4096];
            this.s = s;
            pos = 0;

            Refill();
        }

        public byte ReadByte()
        {
            if (pos >= buffer.Length)
            {
                Refill();
            }
            return buffer[pos++];
        }

        protected void Refill()
        {
            s.Read(buffer, 0, buffer.Length);
            pos = 0;
        }
    }
}
