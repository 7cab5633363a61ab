/*
 * Exposes a range of another stream as a stream of its own. Positions are relative to a start
 * offset in the inner stream, and a length of -1 leaves the end open. Reads are cut short at the
 * window's end, writes past it are refused, and seeks are clamped into the range. The inner
 * stream's position is the only cursor, so positioned operations first check that it still lies
 * inside the window and throw IOException if it was moved outside. Closing the window closes the
 * inner stream.
 */
using System.Runtime.CompilerServices;
using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
  internal class WindowStream : System.IO.Stream
  {
    // constructors
    public WindowStream(System.IO.Stream inner, long offset, long length)
    {
      if (inner == null)
        throw new System.ArgumentNullException("inner");

      m_innerStream = inner;
      m_beginOffset = offset;
      m_length = length;

      // Moves the inner cursor into the window if it starts outside. For example, with offset 100
      // and length 50, an inner position of 20 moves to 100 and an inner position of 180 moves to
      // 150.
      if (m_innerStream.Position < offset)
        m_innerStream.Position = offset;
      else if ((length != -1) && (m_innerStream.Position > (offset + length)))
        m_innerStream.Position = (offset + length);

      this.CheckInnerStream();
    }


    /// <summary>
    /// The window starts at the inner stream's current position; the single-argument form below
    /// also leaves its end open.
    /// </summary>
    public WindowStream(System.IO.Stream inner, long length)
      : this(inner, inner.Position, length)
    {
    }


    public WindowStream(System.IO.Stream inner)
      : this(inner, inner.Position, -1)
    {
    }


    private WindowStream()
    {
    }


    // properties
    public override bool CanRead
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream.CanRead;
      }
    }
    public override bool CanSeek
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream.CanSeek;
      }
    }


    public override bool CanWrite
    {
      get
      {
        CheckIfDisposed();
        return m_innerStream.CanWrite;
      }
    }


    public override long Length
    {
      get
      {
        CheckIfDisposed();
        // Returns -1 for an open-ended window rather than a computed size.
        return m_length;
      }
    }


    public override long Position
    {
      get
      {
        CheckIfDisposed();
        this.CheckInnerStream();

        // Translated to window coordinates, e.g. inner position 130 with start 100 reads as 30.
        return this.m_innerStream.Position - this.m_beginOffset;
      }
      set
      {
        CheckIfDisposed();

        if (value < 0)
          Xceed.Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException("Position", value, "The posision in the stream cannot be set to a negative value.");
        if ((m_length != -1) && (value > m_length))
          Xceed.Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException("Position", value, "The position in the stream cannot be set beyond the end of the stream.");

        m_innerStream.Position = value + this.m_beginOffset;
      }
    }



    // methods
    public override void Flush()
    {
      CheckIfDisposed();
      m_innerStream.Flush();
    }


    public override long Seek(long offset, System.IO.SeekOrigin origin)
    {
      CheckIfDisposed();
      this.CheckInnerStream();

      if (!System.Enum.IsDefined(typeof(System.IO.SeekOrigin), origin))
        Xceed.Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException("origin", origin, "The seek origin is not a valid SeekOrigin member.");


      long requestedPosition = 0;

      // Each case computes requestedPosition for the clamp check below and, where the origin needs
      // it, shifts offset into inner-stream coordinates. The inner Seek then uses the same origin.
      switch (origin)
      {
        case System.IO.SeekOrigin.Begin:
          requestedPosition = offset;
          offset += this.m_beginOffset;
          break;
        case System.IO.SeekOrigin.Current:
          requestedPosition = (this.m_innerStream.Position - this.m_beginOffset) + offset;
          break;
        case System.IO.SeekOrigin.End:
          if (this.m_length != -1)
          {
            requestedPosition = this.m_length + offset;
            // Moves the reference point from the inner stream's end to the window's end. For
            // example, with start 100, length 50 and inner length 200, Seek(10, End) asks for 60
            // and offset becomes 10 - 50 = -40.
            offset -= (m_innerStream.Length - this.m_beginOffset) - this.m_length;
          }
          else
          {
            requestedPosition = this.m_innerStream.Length + offset;
          }
          break;
      }

      // Out-of-range targets are clamped rather than rejected. Continuing the example, 60 exceeds
      // 50, so offset drops by 10 to -50, the inner stream lands on 150, and 50 is returned.
      if (requestedPosition < 0)
      {
        offset -= requestedPosition;
      }
      else if ((this.m_length != -1) && (requestedPosition > this.m_length))
      {
        offset -= (requestedPosition - this.m_length);
      }

      return this.m_innerStream.Seek(offset, origin) - this.m_beginOffset;
    }


    public override void SetLength(long value)
    {
      CheckIfDisposed();
      this.CheckInnerStream();

      // Only an open-ended window may change length, and doing so resizes the inner stream itself.
      if (m_length != -1)
        throw new System.NotSupportedException("Cannot set the length of a fixed-length WindowStream.");

      m_innerStream.SetLength(value);
    }


    public override int Read(byte[] buffer, int offset, int count)
    {
      CheckIfDisposed();
      this.CheckInnerStream();

      if (!CanRead)
      {
        throw new System.NotSupportedException("The WindowStream object does not support reading.");
      }

      if (buffer == null)
        throw new System.ArgumentNullException("buffer");
      if (offset < 0)
        Xceed.Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException("offset", offset, "The offset cannot be less than zero.");
      if (count < 0)
        Xceed.Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException("count", count, "The count cannot be less than zero.");
      if (count > ((buffer.Length) - (offset)))
        Xceed.Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException("count", count, "The count exceeds the buffer's remaining length after offset.");

      // Truncates rather than fails. For example, start 100, length 50, inner position 140 and
      // count 20 gives 60 > 50, so only 10 bytes are requested.
      if ((this.m_length != -1) && ((this.m_innerStream.Position - this.m_beginOffset) + count) > this.m_length)
      {
        count = (int)((this.m_length) - (this.m_innerStream.Position - m_beginOffset));
      }

      return m_innerStream.Read(buffer, offset, count);
    }


    public override void Write(byte[] buffer, int offset, int count)
    {
      CheckIfDisposed();
      this.CheckInnerStream();

      if (!CanWrite)
      {
        throw new System.NotSupportedException("The WindowStream object does not support writing.");
      }

      if (buffer == null)
        throw new System.ArgumentNullException("buffer");
      if (offset < 0)
        Xceed.Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException("offset", offset, "The offset cannot be less than zero.");
      if (count < 0)
        Xceed.Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException("count", count, "The count cannot be less than zero.");
      if (count > ((buffer.Length) - (offset)))
        Xceed.Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException("count", count, "The count exceeds the buffer's remaining length after offset.");

      // Writes are all-or-nothing: any write that would cross the window's end throws before a
      // byte is written.
      if ((this.m_length != -1) && ((this.m_innerStream.Position - this.m_beginOffset) + count) > this.m_length)
      {
        throw new System.NotSupportedException("Cannot write past the end of a fixed-length WindowStream.");
      }

      m_innerStream.Write(buffer, offset, count);
    }


    public override void Close()
    {
      this.Dispose(true);
      System.GC.SuppressFinalize(this);
    }
    ~WindowStream()
    {
      this.Dispose(false);
    }
    protected virtual void Dispose(bool disposing)
    {
      if (!m_disposed)
      {
        try
        {
          this.Flush();
        }
        catch
        {
        }

        // The inner stream is closed only on an explicit Close, since the finalizer path should
        // not touch other managed objects.
        if (disposing)
        {
          m_innerStream.Close();
        }

        m_innerStream = null;
        m_disposed = true;
      }
    }


    private void CheckIfDisposed()
    {
      if (m_disposed)
      {
        throw new System.ObjectDisposedException("WindowStream", "Cannot access a stream once it has been closed.");
      }
    }


    private void CheckInnerStream()
    {
      // The upper bound is inclusive, so a cursor exactly at the window's end is valid.
      if ((m_innerStream.Position < m_beginOffset) || ((m_length != -1) && (m_innerStream.Position > (m_beginOffset + m_length))))
      {
        throw new System.IO.IOException("The inner stream of the WindowStream has been accessed directly, preventing the WindowStream from working properly.");
      }
    }


    // fields
    private bool m_disposed = false;
    private System.IO.Stream m_innerStream = null;
    private long m_beginOffset = 0;
    private long m_length = 0;
  }
}
