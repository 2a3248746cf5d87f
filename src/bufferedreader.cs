using System.IO;

namespace Wordle
{
    /// <summary>
    /// Reads in 4096-byte blocks, as many bytes as each Read returned; past end of stream ReadByte
    /// throws EndOfStreamException.
    /// </summary>
    public class BufferedReader
    {
        protected Stream s;
        protected byte[] buffer;
        protected int pos;
        protected int count;

        public BufferedReader(Stream s)
        {
            buffer = new byte[4096];
            this.s = s;
            pos = 0;

            Refill();
        }

        public byte ReadByte()
        {
            if (pos >= count)
            {
                Refill();
                if (count == 0) throw new EndOfStreamException();
            }
            return buffer[pos++];
        }

        protected void Refill()
        {
            count = s.Read(buffer, 0, buffer.Length);
            pos = 0;
        }
    }
}
