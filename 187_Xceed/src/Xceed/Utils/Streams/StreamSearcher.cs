using System.IO;
using System;
using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
  /// <summary>
  /// Searches from the current position for a byte sequence. On success the stream is left just
  /// past the last byte of the match.
  /// </summary>
  internal class StreamSearcher
  {
    //*********************************************************************/
    //*********************************************************************/

    #region constructors
    public StreamSearcher(Stream stream)
      : this(stream, 0)
    {
    }


    public StreamSearcher(Stream stream, int bufferSize)
    {
      if (stream == null)
        throw new ArgumentNullException("stream");

      m_stream = stream;
      // m_stream must be assigned before this line because the BufferSize setter reads its
      // CanSeek.
      this.BufferSize = bufferSize;
    }
    #endregion




    #region properties
    /// <summary>
    /// For a seekable stream, any value of zero or less selects 32768. A non-seekable stream
    /// accepts only 0 or 1 and always stores 1. With one byte per read a match ends at the end of
    /// the buffer, so FindImpl never has to seek back.
    /// </summary>
    public int BufferSize
    {
      get
      {
        return m_bufferSize;
      }
      set
      {
        // Since only a seekable stream can go back in the stream, it is the only
        // case where a buffer size greater than 2 is allowed.

        if (this.m_stream.CanSeek)
        {
          m_bufferSize = ((value > 0) ? value : DefaultBufferSize);
        }
        else
        {
          // Buffer size of 0 and 1 are allowed.
          if (!((value == 0) || (value == 1)))
            throw new ArgumentOutOfRangeException("The buffer size cannot be greater than one for a non-seekable stream.");

          m_bufferSize = 1;
        }
      }
    }
    #endregion




    #region methods
    /// <summary>
    /// Values are converted with BitConverter, so multi-byte values are searched in the machine's
    /// byte order. A bool is searched as one byte.
    /// </summary>
    public bool Find(bool value)
    {
      return this.InternalFind(BitConverter.GetBytes(value));
    }


    public bool Find(char value)
    {
      return this.InternalFind(BitConverter.GetBytes(value));
    }


    public bool Find(double value)
    {
      return this.InternalFind(BitConverter.GetBytes(value));
    }


    public bool Find(short value)
    {
      return this.InternalFind(BitConverter.GetBytes(value));
    }


    public bool Find(int value)
    {
      return this.InternalFind(BitConverter.GetBytes(value));
    }


    public bool Find(long value)
    {
      return this.InternalFind(BitConverter.GetBytes(value));
    }


    public bool Find(float value)
    {
      return this.InternalFind(BitConverter.GetBytes(value));
    }


    public bool Find(ushort value)
    {
      return this.InternalFind(BitConverter.GetBytes(value));
    }


    public bool Find(uint value)
    {
      return this.InternalFind(BitConverter.GetBytes(value));
    }


    public bool Find(ulong value)
    {
      return this.InternalFind(BitConverter.GetBytes(value));
    }


    public bool Find(byte[] value)
    {
      if (value == null)
        throw new ArgumentNullException("value");

      return this.InternalFind(value);
    }




    public bool ReverseFind(bool value)
    {
      return this.InternalReverseFind(BitConverter.GetBytes(value));
    }


    public bool ReverseFind(char value)
    {
      return this.InternalReverseFind(BitConverter.GetBytes(value));
    }


    public bool ReverseFind(double value)
    {
      return this.InternalReverseFind(BitConverter.GetBytes(value));
    }


    public bool ReverseFind(short value)
    {
      return this.InternalReverseFind(BitConverter.GetBytes(value));
    }


    public bool ReverseFind(int value)
    {
      return this.InternalReverseFind(BitConverter.GetBytes(value));
    }


    public bool ReverseFind(long value)
    {
      return this.InternalReverseFind(BitConverter.GetBytes(value));
    }


    public bool ReverseFind(float value)
    {
      return this.InternalReverseFind(BitConverter.GetBytes(value));
    }


    public bool ReverseFind(ushort value)
    {
      return this.InternalReverseFind(BitConverter.GetBytes(value));
    }


    public bool ReverseFind(uint value)
    {
      return this.InternalReverseFind(BitConverter.GetBytes(value));
    }


    public bool ReverseFind(ulong value)
    {
      return this.InternalReverseFind(BitConverter.GetBytes(value));
    }


    public bool ReverseFind(byte[] value)
    {
      if (value == null)
        throw new ArgumentNullException("value");

      return this.InternalReverseFind(value);
    }
    #endregion


    //*********************************************************************/
    //*********************************************************************/

    #region protected section
    #region constructors
    protected StreamSearcher()
    {
    }
    #endregion


    #region fields
    protected const int DefaultBufferSize = 32768;

    /// <summary>
    /// MUST be instanciated in any constructor of any derived class.
    /// </summary>
    protected System.IO.Stream m_stream = null;
    #endregion


    #region virtual methods and properties
    /// <summary>
    /// Plain byte-by-byte match. After a partial match fails, scanning restarts one byte past where
    /// it began, so overlapping candidates are not skipped. Example: searching "aab" in "aaab"
    /// fails at index 2, then restarts at index 1 and matches.
    /// </summary>
    protected virtual bool FindImpl(byte[] value)
    {
      int read = 0;
      byte[] localBuffer = new byte[this.BufferSize];

      int index = 0;
      int matchIndex = 0;

      while ((read = m_stream.Read(localBuffer, 0, localBuffer.Length)) > 0)
      {
        for (index = 0; index < read; )
        {
          if (localBuffer[index] == value[matchIndex])
          {
            ++matchIndex;
          }
          else
          {
            if (matchIndex > 0)
            {
              if (index >= matchIndex)
              {
                index -= matchIndex;
                matchIndex = 0;
              }
              else
              {
                // The matched bytes are no longer in the buffer, but they equal the start of the
                // pattern, so the restart one byte further is done on the pattern itself.
                matchIndex = StreamSearcher.ShiftMatch(value, matchIndex);
                continue;
              }
            }
          }//if (localBuffer[index] == value[matchIndex])

          index++;

          if (matchIndex >= value.Length)
          {
            // A read can go past the match, so the unused bytes are stepped back over. Example:
            // 100 bytes read, match ends at index 40, seek back 60.
            if ((read - index) != 0)
            {
              this.m_stream.Seek(0 - (read - index), System.IO.SeekOrigin.Current);
            }
            return true;
          }
        }// for()
      }//while() reading file

      return false;
    }


    protected virtual bool ReverseFindImpl(byte[] value)
    {
      // IMPORTANT!   IMPORTANT!   IMPORTANT!

      // This method could be tweaked a lot, since 99% of the searched data will most probably
      // be found using faster approaches, like a Zip file "local header" or a seekable stream "EOCD".
      //
      // Except for non-seekable stream of class derived from StreamSearcher that redefines the method.



      int read = 0;

      // The remaining count starts at the full length, so the backward scan relies on the stream
      // being positioned at its end.
      long fileLength = this.m_stream.Length;


      //Preparing the buffer to a reasonnably large size.
      //First pass is using 1K buffer then we switch to 32K buffer.
      //The size reflecting the average number of bytes following a file
      //comment in an archive.
      byte[] localBuffer = new byte[1024];


      // Initial index.
      int bufferIndex = 0;

      int matchCount = value.Length;

      bool bigBufferAllocated = false;

      while (fileLength > 0)
      {
        if (fileLength < localBuffer.Length)
        {
          this.m_stream.Seek(0, System.IO.SeekOrigin.Begin);
        }
        else
        {
          this.m_stream.Seek(0 - (localBuffer.Length), System.IO.SeekOrigin.Current);
        }

        while ((read = this.m_stream.Read(localBuffer, 0, ((fileLength < localBuffer.Length) ? (int)fileLength : localBuffer.Length))) > 0)
        {
          bufferIndex = read;

          while (bufferIndex > 0)
          {
            byte currentByte = localBuffer[--bufferIndex];

            // matchCount counts down, so the pattern is compared from its last byte to its first.
            if (currentByte == value[--matchCount])
            {
              if (matchCount == 0)
              {
                // Lands just past the last byte of the match, the same place Find leaves the
                // stream.
                this.m_stream.Seek((0 - ((this.m_stream.Length - fileLength) + read - bufferIndex - value.Length)), System.IO.SeekOrigin.End);

                return true;
              }
            }
            else
            {
              // Moves the index forward past the bytes that had matched, less one. Example: with a
              // 4-byte pattern, two bytes matched at i+2 and i+1 and a mismatch at i, the next
              // compare is at i+1.
              bufferIndex = bufferIndex + ((value.Length - matchCount) - 1);
              matchCount = value.Length;
            }
          }

          // fileLength is the number of bytes in front of the block just scanned that are still
          // unscanned.
          fileLength = fileLength - read;
        }// while() reading file

        if (fileLength > localBuffer.Length)
        {
          // Rewind to re-read the MatchCount-1 we did not verify in the current block
          this.m_stream.Seek(0 - (localBuffer.Length), System.IO.SeekOrigin.Current);
        }

        if (!(bigBufferAllocated))
        {
          // Using larger buffer once
          localBuffer = new byte[DefaultBufferSize];
          bigBufferAllocated = true;
        }
      }//while() fileLength > 0.


      return false;
    }
    #endregion


    #region private methods
    /// <summary>
    /// An empty pattern counts as found and does not move the stream.
    /// </summary>
    private bool InternalFind(byte[] value)
    {
      if (value.Length == 0)
        return true;

      return this.FindImpl(value);
    }


    private static int ShiftMatch(byte[] value, int matched)
    {
      for (int shift = 1; shift < matched; shift++)
      {
        int length = matched - shift;
        int i = 0;

        while ((i < length) && (value[shift + i] == value[i]))
          i++;

        if (i == length)
          return length;
      }

      return 0;
    }


    private bool InternalReverseFind(byte[] value)
    {
      if (value.Length == 0)
        return true;

      return this.ReverseFindImpl(value);
    }
    #endregion
    #endregion


    #region private fields
    private int m_bufferSize = DefaultBufferSize;
    #endregion
  }
}
