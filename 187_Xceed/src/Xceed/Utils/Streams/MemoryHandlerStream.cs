/*
 * Wraps another stream, forwarding every call to it while read and write access can be switched
 * off separately. CanRead and CanWrite combine each flag with the inner stream's own ability;
 * Read, ReadByte, Write and WriteByte throw NotSupportedException when their flag is off, while
 * seeking, Position and SetLength pass straight through. Close raises ClosingStream, then disposes
 * the wrapper, after which every member but Close throws ObjectDisposedException.
 */
using System;
using System.IO;

namespace Xceed.Utils.Streams
{
	internal class MemoryHandlerStream : Stream
	{
		public MemoryHandlerStream( Stream innerStream, bool allowRead, bool allowWrite )
		{
			if( innerStream == null )
				throw new ArgumentNullException( "innerStream" );

			m_innerStream = innerStream;
			m_allowRead = allowRead;
			m_allowWrite = allowWrite;
		}

		#region Stream Implementation

		public override bool CanRead
		{
			get
			{
				CheckIfDisposed();
				return ( m_allowRead && m_innerStream.CanRead );
			}
		}
  
		public override bool CanSeek
		{
			get
			{
				CheckIfDisposed();
				return m_innerStream.CanSeek;
			}
		}

		public override bool CanWrite
		{
			get
			{
				CheckIfDisposed();
				return ( m_allowWrite && m_innerStream.CanWrite );
			}
		}

		public override long Length
		{
			get
			{
				CheckIfDisposed();
				return m_innerStream.Length;
			}
		}

		public override long Position
		{
			get
			{
				CheckIfDisposed();
				return m_innerStream.Position;
			}
			set
			{
				CheckIfDisposed();
				m_innerStream.Position = value;
			}
		}

		public override void Flush()
		{
			CheckIfDisposed();
			m_innerStream.Flush();
		}

		public override long Seek( long offset, SeekOrigin origin )
		{
			CheckIfDisposed();
			return m_innerStream.Seek( offset, origin );
		}

		public override void SetLength( long value )
		{
			CheckIfDisposed();
			m_innerStream.SetLength( value );
		}
  
		public override int Read( byte[] buffer, int offset, int count )
		{
			CheckIfDisposed();

			if( !this.m_allowRead )
				throw new NotSupportedException( "This transient stream does not permit reading." );

			return m_innerStream.Read( buffer, offset, count );
		}

		public override void Write( byte[] buffer, int offset, int count )
		{
			CheckIfDisposed();
			if( !this.m_allowWrite )
				throw new NotSupportedException( "This transient stream does not permit writing." );
    
			m_innerStream.Write( buffer, offset, count );
		}

		public override int ReadByte()
		{
			CheckIfDisposed();
			if( !this.m_allowRead )
				throw new NotSupportedException( "This transient stream does not permit reading." );

			return m_innerStream.ReadByte();
		}

		public override void WriteByte( byte value )
		{
			CheckIfDisposed();
			if( !this.m_allowWrite )
				throw new NotSupportedException( "This transient stream does not permit writing." );

			m_innerStream.WriteByte( value );
		}
		#endregion

		/// <summary>
		/// Raised from Close before disposal, so handlers still see a usable stream.
		/// </summary>
		public event ClosingStreamEventHandler ClosingStream;

		public override void Close()
		{
			if( ClosingStream != null )
				ClosingStream( this, new EventArgs() );

			Dispose( true );
			GC.SuppressFinalize( this );
		}

		/// <summary>
		/// Flushes the inner stream once, swallowing any error so closing cannot fail on it, then
		/// drops the reference; the inner stream is not closed here, so whoever supplied it must
		/// close it.
		/// </summary>
		protected virtual void Dispose( bool disposing )
		{
			if( !m_disposed )
			{
				try { this.Flush(); }
				catch { }
      
				m_innerStream = null;
				m_disposed = true;
			}
		}

		private void CheckIfDisposed()
		{
			if( m_disposed )
				throw new ObjectDisposedException( "TransientStream", "Cannot access a stream once it has been closed." );
		}

		/// <summary>
		/// Kept private so no instance can exist without an inner stream.
		/// </summary>
		private MemoryHandlerStream()
		{
		}

		/// <summary>
		/// Runs Dispose(false) when Close was never called; Close suppresses this.
		/// </summary>
		~MemoryHandlerStream()
		{
			Dispose( false );
		}

		private bool				m_disposed = false;

		private Stream				m_innerStream = null;
		private bool				m_allowRead = true;
		private bool				m_allowWrite = true;
	}
}
