/*
 * Copies bytes from one stream to another in 8 KB chunks, either a fixed count or everything up to
 * the end of the source, and returns the number of bytes copied.
 */
using System.IO;
using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
  internal class StreamCopy
  {
    internal static long Copy(Stream source, Stream dest, long size)
    {
      if ((source == null))
        throw new System.ArgumentNullException("source");
      if ((dest == null))
        throw new System.ArgumentNullException("dest");
      if (((size < -1) || (size == 0)))
        Xceed.Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException("size", size, "The size can be -1 for up to end-of-stream copy, or a value greater than 0.");

      int bufferLength = 8192;

      byte[] buffer = new byte[bufferLength];

      long totalRead = 0;
      while ((size == -1) || (totalRead < size))
      {
        int toRead = buffer.Length;

        // The last chunk is shortened to what remains, e.g. a size of 10000 reads 8192 bytes and
        // then 1808 bytes.
        if (( size != -1 ) && ( toRead > ( size - totalRead ) ))
        {
          toRead = (int)(size - totalRead);
        }

        int read = source.Read( buffer, 0, toRead );

        if (read == 0)
        {
          // Setting size to the total ends the loop and makes the return value the number of bytes
          // copied. With a fixed size, running dry early throws instead.
          if (size == -1)
          {
            // All data have bean read.
            size = totalRead;
          }
          else
          {
            throw new System.IO.EndOfStreamException("Premature end of stream reached.");
          }
        }
        else
        {
          dest.Write(buffer, 0, read);
          totalRead += read;
        }
      }

      // Return the number of bytes copied.
      return size;
    }
  }
}
