/*
 * Keeps one shared, reference-counted handler per zip archive file. The handler holds the parsed
 * end header, an in-memory item tree under Root, and archive-wide settings such as passwords,
 * split size and a self-extractor prefix. GetZipHandler deduces the split naming scheme, registers
 * the handler in a static table and calls Refresh, which reads the end header and then the central
 * directory into the tree. Callers bracket their work with the AddRef/Release pairs; the first
 * modify reference rereads the file, and the release that drops the total count to zero flushes a
 * dirty handler. Flush moves kept item data to temporary storage, rewrites prefix, local headers,
 * central directory and end header, renames or deletes parts, then rereads the archive.
 */
using System;
using System.IO;
using System.Collections.Specialized;

using Xceed.Compression;
using Xceed.FileSystem;
using Xceed.Utils.Exceptions;
using Xceed.Utils.Streams;
using FenraTor.Sfx;

namespace FenraTor
{
    /// <summary>
    /// Instances come only from the private constructor called by GetZipHandler, so each starts as
    /// an entry in mg_zipHandlerTable; RemoveZipHandler disposes it once its table count reaches
    /// zero.
    /// </summary>
    internal sealed class ZipHandler : IDisposable
    {

#region public properties

		public string ZipComment
		{
			get
			{
				CheckIfDisposed();
				return m_endHeader.ZipComment;
			}
			// The change runs inside a modify reference: AddRefModify rereads the file first if no
			// modification is pending, and if no other reference is held, the Release inside
			// ReleaseModify drops the count to zero and flushes before the setter returns. An
			// equal value leaves Dirty as it was, so nothing is rewritten.
			set
			{
				CheckIfDisposed();
				FileSystemEvents fsEvents = new Xceed.FileSystem.FileSystemEvents();
				FileSystemEventsSession session = fsEvents.CreateSession( this, null );

				AddRefModify( session );

				try
				{
					if( m_endHeader.ZipComment != value )
					{
						m_endHeader.ZipComment = value;
						Dirty = Dirtiness.Dirty;
					}
				}
				finally
				{
					ReleaseModify( session );
				}
			}
		}

		public string DefaultDecryptionPassword
		{
			get
			{
				return m_defaultDecryptionPassword;
			}
			set
			{
				// Both passwords are capped at 80 characters; a null value is not accepted, since
				// reading its Length throws.
				if( value.Length > 80 )
					throw new ArgumentException( "The password length is greater than 80 characters." );

				m_defaultDecryptionPassword = value;
			}
		}

		public string DefaultEncryptionPassword
		{
		    get
		    {
			    return m_defaultEncryptionPassword;
		    }
		    set
		    {
			    if( value.Length > 80 )
				    throw new ArgumentException( "The password length is greater than 80 characters." );

			    m_defaultEncryptionPassword = value;
		    }
		}

		public CompressionMethod DefaultCompressionMethod
		{
			get
			{
				return m_defaultCompressionMethod;
			}
			set
			{
				// The licence check runs before the field is assigned, so if it throws the
				// previous method stays in place.
				if( value == Xceed.Compression.CompressionMethod.Deflated64)
					FenraTor.Licenser.CheckDeflate64License();

				m_defaultCompressionMethod = value;
			}
		}

		public CompressionLevel DefaultCompressionLevel
		{
			get
			{
				return m_defaultCompressionLevel;
			}
			set
			{
				m_defaultCompressionLevel = value;
			}
		}

		/// <summary>
		/// The count and size totals are set to zero at the start of WriteZipToStream; no other
		/// member of this class assigns them.
		/// </summary>
		public int FolderCount
		{
			get
			{
				CheckIfDisposed();
				return m_folderCount;
			}
		}

		public int FileCount
		{
			get
			{
				CheckIfDisposed();
				return m_fileCount;
			}
		}

		public long CompressedSizeTotal
		{
			get
			{
				CheckIfDisposed();
				return m_compressedSizeTotal;
			}
		}

		public long UncompressedSizeTotal
		{
			get
			{
				CheckIfDisposed();
				return m_uncompressedSizeTotal;
			}
		}

		public Dirtiness Dirty
		{
			get
			{
				CheckIfDisposed();
				return m_dirty;
			}
			// Setting Dirty writes nothing by itself; a Dirty handler is flushed by the Release
			// that takes the total reference count to zero.
			set
			{
				CheckIfDisposed();
				m_dirty = value;
			}
		}

		public ZipItemHandler Root
		{
			get
			{
				CheckIfDisposed();
				return m_root;
			}
			set
			{
				CheckIfDisposed();
				m_root = value;
			}
		}

		public SfxPrefix SfxPrefix
		{
			get
			{
				CheckIfDisposed();
				return m_sfxPrefix;
			}
			set
			{
				CheckIfDisposed();
				FileSystemEvents fsEvents = new Xceed.FileSystem.FileSystemEvents();
				FileSystemEventsSession session = fsEvents.CreateSession( this, null );

				AddRefModify( session );

				try
				{
					// Swapping prefixes unsubscribes from the old prefix's Changed event before
					// subscribing to the new one, so edits to the old object no longer mark this
					// archive dirty.
					if( m_sfxPrefix != value )
					{
						ClearSfxPrefix();
						SetSfxPrefix( value );
						Dirty = Dirtiness.Dirty;
					}
				}
				finally
				{
					ReleaseModify( session );
				}
			}
		}

		public long SplitSize
		{
			get
			{
				CheckIfDisposed();
				return m_splitSize;
			}
			set
			{
				// The licence check for non-zero sizes runs before the disposed and negative
				// checks. Only a positive size makes OpenWrite go through ChangeDisk and makes
				// WriteZipToStream emit its leading 4-byte value.
				if(value != 0)
					FenraTor.Licenser.CheckSpanningLicense();

				CheckIfDisposed();

				if( value < 0 )
				{
					Xceed.Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException( "SplitSize", value, "The split size cannot be less than zero." );
				}

				m_splitSize = value;
			}
		}

		public SplitNameFormat SplitNameFormat
		{
			get
			{
				CheckIfDisposed();
				return m_splitNameFormat;
			}
			set
			{
				CheckIfDisposed();

				// Integers cast to the enum that match no declared member are rejected here
				// instead of reaching the naming code in GetSplitFile.
				if( Enum.IsDefined( typeof( SplitNameFormat ), value ) == false )
					throw new ArgumentException( "Unknown split name format value.", "SplitNameFormat" );

				m_splitNameFormat = value;
			}
		}

		public bool AllowSpanning
		{
			get
			{
				CheckIfDisposed();
				return m_allowSpanning;
			}
			set
			{
				// Only turning spanning on needs the licence. When it is on, WriteZipToStream
				// writes the leading 4-byte value even if SplitSize is zero.
				if(value)
					FenraTor.Licenser.CheckSpanningLicense();

				CheckIfDisposed();
				m_allowSpanning = value;
			}
		}

		public AbstractFile CurrentZipFile
		{
			get
			{
				CheckIfDisposed();
				// This is the part that streams use now, set by ChangeDisk or OpenWrite;
				// LastZipFile, by contrast, is the handler's table key, which Flush updates
				// together with m_zipFile.
				return m_currentFile;
			}
		}

		public int CurrentDiskNumber
		{
			get
			{
				CheckIfDisposed();
				return m_currentDisk;
			}
		}

		public AbstractFile LastZipFile
		{
			get
			{
				CheckIfDisposed();
				return m_zipFile;
			}
		}

		public int LastDiskNumber
		{
			get
			{
				CheckIfDisposed();

				// An end header disk number of 65535 is reported as -1, the same as having no end
				// header. Refresh and GetSplitFile therefore handle both cases alike.
				if( m_endHeader == null || m_endHeader.DiskNumber == 65535 )
					return -1;

				return m_endHeader.DiskNumber;
			}
		}

        public static AbstractFolder DefaultTempFolder
        {
            get
            {
                // The constructor copies this value into each new handler's TempFolder, so a
                // change affects only handlers created afterwards.
                return mg_defaultTempFolder;
            }
            set
            {
                mg_defaultTempFolder = value;
            }
        }

        public AbstractFolder TempFolder
        {
            get
            {
                CheckIfDisposed();
                return m_tempFolder;
            }
            set
            {
                CheckIfDisposed();
                m_tempFolder = value;
            }
        }
        #endregion

        #region public methods

		public void AddRef( Xceed.FileSystem.FileSystemEventsSession session )
		{
			CheckIfDisposed();
			// Every AddRef variant passes through here, so m_totalRefCount counts all users and
			// Release can tell when the last one leaves.
			m_totalRefCount++;
		}

		public void AddRefModify( Xceed.FileSystem.FileSystemEventsSession session )
		{
			CheckIfDisposed();
			AddRef( session );

			try
			{
				// Only the first outstanding modifier rereads the file, and it does so before it
				// is counted, because Refresh returns early while m_modifyRefCount is above zero.
				// If Refresh throws, the catch gives back the total reference just taken.
				if( m_modifyRefCount == 0 )
					Refresh( session );

				m_modifyRefCount++;
			}
			catch
			{
				Release( session );
				throw;
			}
		}

		public void AddRefStream( Xceed.FileSystem.FileSystemEventsSession session )
		{
			CheckIfDisposed();

			// While ChangeDisk holds the lock set by PreventStreams, no new stream may open.
			if( m_preventStreams )
				throw new ZipIOException( "The zip file is being updated and cannot be open." );

			AddRef( session );

			try
			{
				m_openStreams++;
			}
			catch
			{
				Release( session );
				throw;
			}
		}

		public void Release( Xceed.FileSystem.FileSystemEventsSession session )
		{
			CheckIfDisposed();

			if( m_totalRefCount == 0 )
				throw new InvalidOperationException( "Release was called once more than AddRef. Both calls should always match." );

			// When the last reference goes and changes are pending, the count is raised back to
			// one during Flush. Any AddRef/Release pairs made while flushing therefore never reach
			// zero and start a nested flush. The finally returns it to zero even if Flush throws,
			// and the handler then stays Dirty.
			if( --m_totalRefCount == 0 )
			{
				if( Dirty == Dirtiness.Dirty )
				{
					m_totalRefCount++;

					try
					{
						Flush( session );
					}
					finally
					{
						m_totalRefCount--;
					}
				}
			}
		}

		public void ReleaseModify( Xceed.FileSystem.FileSystemEventsSession session )
		{
			CheckIfDisposed();

			if( m_modifyRefCount == 0 )
				throw new InvalidOperationException( "ReleaseModify was called once more than AddRefModify. Both calls should always match." );

			try
			{
				// The modify count drops before Release, so a flush triggered there sees no
				// pending modifier and its closing Refresh is not skipped.
				m_modifyRefCount--;
			}
			finally
			{
				Release( session );
			}
		}

		public void ReleaseStream( Xceed.FileSystem.FileSystemEventsSession session )
		{
			CheckIfDisposed();

			if( m_openStreams == 0 )
				throw new InvalidOperationException( "ReleaseStream was called once more than AddRefStream. Both calls should always match." );

			try
			{
				// The stream count drops before Release, so a flush started there can pass
				// PreventStreams in OpenWrite's ChangeDisk without this stream counting as open.
				m_openStreams--;
			}
			finally
			{
				Release( session );
			}
		}

		public void PreventStreams( bool allowOneStream )
		{
			if( m_preventStreams )
				throw new FileSystemInternalException( "An attempt was made to lock the ZipHandler when it is already locked." );

			// The tolerated number is one when reading, because the stream asking for the next
			// part is itself open. Example: with one open stream, a Reading change passes (1 > 1
			// is false), while an Updating change throws (1 > 0).
			if( m_openStreams > ( allowOneStream ? 1 : 0 ) )
				throw new ZipIOException( "An attempt was made to change disks while another file is open in the ZipArchive." );

			m_preventStreams = true;
		}

		public void AllowStreams()
		{
			// Lock and unlock must alternate; unlocking twice throws, as does locking twice.
			if( m_preventStreams == false )
				throw new FileSystemInternalException( "An attempt was made to unlock the ZipHandler when it is already unlocked." );

			m_preventStreams = false;
		}

		public void Refresh( Xceed.FileSystem.FileSystemEventsSession session )
		{
            // If the file to refresh is a multi part zip file, with it's disk number
            // different than the last disk number (meaning not the last part of the
            // multi part zip file) do nothing.
            if( (this.LastDiskNumber != -1) && ( this.LastDiskNumber != this.CurrentDiskNumber ) )
                return;
            
            // if ModifyRefCount > 0, this ZipHandle has been accessed by the ZipArchive
            // object calling code (accessing it means that modifications may have been
            // done to it's internal state; so any validation that Refresh would check
            // as done deeper would always rebuild this ZipHandle)
            if(m_modifyRefCount>0)
                return ;

			// changed starts true, so any failure while probing the file's existence, time or size
			// forces a full reread. Because m_lastWriteTime starts at DateTime.MaxValue, the first
			// Refresh of an existing file also rereads.
			bool changed = true;
			try
			{
				if( m_zipFile.Exists )
				{
                    m_zipFile.Refresh();
					changed = ( m_lastWriteTime != m_zipFile.LastWriteDateTime || m_lastSize != m_zipFile.Size );
				}
			}
			catch
			{
			}

			try
			{

				if( changed )
				{
					// The old tree is invalidated and the header and prefix dropped before
					// anything is read. If the read then fails, m_endHeader stays null and
					// LastDiskNumber reports -1.
					ResetContents();

					if( m_zipFile.Exists == false || m_zipFile.Size == 0 )
					{
						// zero length files are acceptable
						// they are used in SplitNameFormat.PKZip
						m_endHeader = new EndHeader();
						m_currentDisk = -1;
						m_root = new ZipItemHandler( this, System.IO.Path.DirectorySeparatorChar.ToString(), true, false );

						try
						{
							// The empty-archive state is set before the time is read, and that
							// read sits in its own try, so a failure there does not undo the empty
							// state.
							m_lastSize = 0;
							m_lastWriteTime = m_zipFile.LastWriteDateTime;
						}
						catch
						{
						}

						return;
					}

					// One read stream and one BinaryReader serve both header readers.
					// BinaryReader.Close also closes the ZipStream it wraps.
					ZipStream stream = this.OpenRead( session );

					// Used to read compressed ints without converting it to a string.
					BinaryReader reader = new BinaryReader( (Stream)stream );

					try
					{
						ReadEndHeader( reader, stream );
						
						try
						{
							m_lastSize = m_zipFile.Size;
							m_lastWriteTime = m_zipFile.LastWriteDateTime;
						}
						catch
						{
						}

						ReadCentralDirectory( session, reader, stream );
					}
					finally
					{
						reader.Close();
					}
				}
			}
			catch( FileSystemIOException ex )
			{
                // IO failures from the file-system layer and from System.IO are both rethrown as
                // ZipIOException naming m_zipFile; other exceptions pass through unchanged.
                throw new ZipIOException( m_zipFile, ex );
            }
            catch( IOException ioEx )
            {
                throw new ZipIOException( m_zipFile, ioEx );
			}
		}

		public ZipStream OpenRead( Xceed.FileSystem.FileSystemEventsSession session )
		{
			// The stream reference is taken before the ZipStream is built and given back if
			// construction throws, so AddRefStream and ReleaseStream stay paired.
			this.AddRefStream( session );

			try
			{
				return new ZipStream( session, this );
			}
			catch
			{
				ReleaseStream( session );
				throw;
			}
		}

		public ZipStream OpenWrite( Xceed.FileSystem.FileSystemEventsSession session )
		{
			// The zip archive is being overwritten. Move to the first disk.
			bool hadPhysicalDisks = ( ( this.SplitSize > 0 ) || ( this.CurrentDiskNumber > 0 ) );

			m_endHeader = new EndHeader( m_endHeader );

			if( hadPhysicalDisks )
			{
				this.ChangeDisk( session as ZipEventsSession, 0, DiskRequiredReason.Updating );
			}
			else
			{
				m_currentFile = m_zipFile;
				m_currentDisk = 0;
			}

			ZipStream stream = new ZipStream( session, this, 0 );
			return stream;
		}

		public static ZipHandler GetZipHandler( Xceed.FileSystem.FileSystemEventsSession session, Xceed.FileSystem.AbstractFile zipFile )
		{
			if( zipFile == null )
				throw new ArgumentNullException( "zipFile" );

			SplitNameFormat deduced = ZipHandler.DeduceSplitNameFormat( ref zipFile );

			// The table key is the file the handler opens, taken after DeduceSplitNameFormat
			// may replace zipFile with another part, so lookups by LastZipFile find this handler.
			object key = zipFile;

			// Lookup, creation and the first Refresh all run under mg_lock, so two callers asking
			// for the same key get one handler. Other lookups wait until a new archive has been
			// read.
			lock( mg_lock )
			{
				if( mg_zipHandlerTable.Contains( key ) )
				{
					// zipHandlerTableStruct is a struct, so the value taken from the table is a
					// copy. The incremented copy must be stored back, or the count would not
					// change.
					zipHandlerTableStruct handlerInfo = (zipHandlerTableStruct)mg_zipHandlerTable[ key ];
					handlerInfo.m_referenceCount++;
					mg_zipHandlerTable[ key ] = handlerInfo;
					return handlerInfo.m_handler;
				}
				else
				{
					ZipHandler handler = new ZipHandler( session, zipFile, deduced );
					// The handler is added to the table before Refresh. If Refresh throws, the
					// entry is removed and the handler disposed.
					mg_zipHandlerTable.Add( key, new zipHandlerTableStruct( handler, 1 ) );
					try
					{
						handler.Refresh( session );
					}
					catch
					{
						mg_zipHandlerTable.Remove( key );
						handler.Dispose();
						throw;
					}
					return handler;
				}
			}
		}

		/// <summary>
		/// Adds one more table reference to a handler that is already registered under its
		/// LastZipFile; each call needs a matching RemoveZipHandler.
		/// </summary>
		public static ZipHandler GetZipHandler( ZipHandler handler )
		{
			if( handler == null )
				throw new ArgumentNullException( "handler" );

			object key = handler.LastZipFile;

			lock( mg_lock )
			{

				if( mg_zipHandlerTable.Contains( key ) )
				{
					zipHandlerTableStruct handlerInfo = (zipHandlerTableStruct)mg_zipHandlerTable[ key ];
					handlerInfo.m_referenceCount++;
					mg_zipHandlerTable[ key ] = handlerInfo;
					return handlerInfo.m_handler;
				}
				else
				{
					throw new FileSystemInternalException( "Missing ZipHandler in main table." );
				}
			}
		}

		/// <summary>
		/// Flush calls this when the written file differs from the old key, so later lookups by
		/// LastZipFile still find the entry. The reference count moves with it unchanged.
		/// </summary>
		public static void UpdateZipHandlerKey( ZipHandler handler, AbstractFile oldZipFile, AbstractFile newZipFile )
		{
			if( handler == null )
				throw new ArgumentNullException( "handler" );

			if( oldZipFile == null )
				throw new ArgumentNullException( "oldZipFile" );

			if( newZipFile == null )
				throw new ArgumentNullException( "newZipFile" );

			object oldKey = oldZipFile;
			object newKey = newZipFile;

			lock( mg_lock )
			{
				if( mg_zipHandlerTable.Contains( oldKey ) )
				{
					zipHandlerTableStruct tableStruct = (zipHandlerTableStruct)mg_zipHandlerTable[ oldKey ];
					mg_zipHandlerTable.Remove( oldKey );

					mg_zipHandlerTable.Add( newKey, tableStruct );
				}
				else
				{
					throw new FileSystemInternalException( "Missing ZipHandler in main table." );
				}
			}
		}

		public static void RemoveZipHandler( ZipHandler handler )
		{
			if( handler == null )
				throw new ArgumentNullException( "handler" );

			// A handler that is already disposed returns without touching the table.
			if( handler.m_disposed )
				return;

			object key = handler.LastZipFile;

			lock( mg_lock )
			{
				if( mg_zipHandlerTable.Contains( key ) )
				{
					zipHandlerTableStruct handlerInfo = (zipHandlerTableStruct)mg_zipHandlerTable[ key ];

					// When the last table reference goes, the handler is disposed and its entry
					// removed; otherwise the decremented copy is written back.
					if( --handlerInfo.m_referenceCount == 0 )
					{
						handlerInfo.m_handler.Dispose();
						mg_zipHandlerTable.Remove( key );
					}
					else
					{
						mg_zipHandlerTable[ key ] = handlerInfo;
					}
				}
				else
				{
					throw new FileSystemInternalException( "Missing ZipHandler in main table." );
				}
			}
		}

		public ZipItemHandler GetItem( string fullName )
		{
			CheckIfDisposed();

			if( fullName == null )
				throw new ArgumentNullException( "fullName" );

			return m_root.GetItem( fullName );
		}

		public ZipItemHandler GetParent( string fullName )
		{
			CheckIfDisposed();

			if( fullName == null )
				throw new ArgumentNullException( "fullName" );

            // Trims the name back to just past the last separator before the final one. Example
            // with a backslash separator: "\docs\a.txt" gives "\docs\", and "\docs\sub\" first
            // loses its trailing separator and then gives "\docs\". A name with no separator
            // becomes the empty string.
            if (fullName.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    fullName = fullName.Substring(0, fullName.Length - 1);
                    int lastIndex = fullName.LastIndexOf(System.IO.Path.DirectorySeparatorChar.ToString());
                    fullName = fullName.Substring(0, lastIndex + 1);
			}
			else
			{
                int lastIndex = fullName.LastIndexOf(System.IO.Path.DirectorySeparatorChar.ToString());
                fullName = fullName.Substring(0, lastIndex + 1);
			}

			return GetItem( fullName );
		}

		public bool ItemExists( string fullName )
		{
			CheckIfDisposed();

			if( fullName == null )
				throw new ArgumentNullException( "fullName" );

			return m_root.ItemExists( fullName );
		}

		public void ChangeDisk( ZipEventsSession session, int diskNumber, DiskRequiredReason reason )
		{
			// Streams are blocked for the whole disk change; when reading, the caller's own open
			// stream is tolerated.
			PreventStreams( reason == DiskRequiredReason.Reading );

			try
			{
				DiskRequiredAction action = DiskRequiredAction.Fail;

				// Fail is preset unless a split naming format is active, or the archive is being
				// updated while on disk 0; the DiskRequired handler may change the action.
				if( m_activeSplitNameFormat != 0 || ( reason == DiskRequiredReason.Updating && this.CurrentDiskNumber == 0 ) )
					action = DiskRequiredAction.Continue;

				// The event carries the part file that GetSplitFile expects and a one-based disk
				// number, so index 2 is announced as disk 3.
				DiskRequiredEventArgs e = new DiskRequiredEventArgs( reason, GetSplitFile( this.LastZipFile, this.LastDiskNumber, diskNumber, m_activeSplitNameFormat ), diskNumber + 1, this.SplitSize, action );

				while( true )
				{
					if( session != null )
						session.OnDiskRequired( e );

					if( e.Action == DiskRequiredAction.Fail )
						throw new ZipIOException( "The required disk was not inserted or the required zip file part was not provided." );

					// A split size chosen by the handler is kept for the writes that follow.
					if( e.SplitSize != m_splitSize )
					{
						m_splitSize = e.SplitSize;
					}

					// Any part is accepted for writing or deleting, but for reading it must exist.
					// Otherwise Action is forced to Fail and the event is raised again, so the
					// handler gets another chance. If it leaves Fail in place, or there is no
					// session, the loop throws.
					if( reason != DiskRequiredReason.Reading || e.ZipFile.Exists )
					{
						m_currentFile = e.ZipFile;
						m_currentDisk = diskNumber;
						break;
					}

					e.Action = DiskRequiredAction.Fail;
				}
			}
			finally
			{
				// Streams are allowed again even if no part was provided.
				AllowStreams();
			}
		}
        #endregion

        #region System.IDisposable methods

        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        #endregion

        #region destructor

        ~ZipHandler()
        {
            Dispose( false );
        }

        #endregion

		private void Dispose( bool disposing )
		{
			// Dispose and the finalizer share this path; it only drops the header and item tree
			// and marks the handler disposed, and later calls do nothing.
			if( m_disposed == false )
			{
				m_endHeader = null;
				m_root = null;
				m_disposed = true;
			}
		}

		private void CheckIfDisposed()
		{
			// Every member that calls this throws ObjectDisposedException after disposal,
			// including the Dirty and Root setters.
			if( m_disposed )
				throw new ObjectDisposedException( "ZipHandler", "Cannot access a disposed object." );
		}

        #region private fields

		private bool m_disposed = false;
		/// <summary>
		/// Counts all users of every kind; Release flushes when it reaches zero.
		/// </summary>
		private int m_totalRefCount = 0;
		/// <summary>
		/// Counts pending modifiers. While it is above zero, Refresh does nothing, so in-memory
		/// edits are not replaced by the file's contents.
		/// </summary>
		private int m_modifyRefCount = 0;
		private AbstractFile m_zipFile = null;
		/// <summary>
		/// Together with m_lastSize, this records the file state last read, letting Refresh skip a
		/// reread when neither value changed.
		/// </summary>
		private DateTime m_lastWriteTime = DateTime.MaxValue;
		private long m_lastSize = 0;
		private Dirtiness m_dirty = Dirtiness.Clean;
		private EndHeader m_endHeader = null;
		private ZipItemHandler m_root = null;

		private string m_defaultDecryptionPassword = string.Empty;
		public string m_defaultEncryptionPassword = string.Empty;

		private CompressionMethod m_defaultCompressionMethod = CompressionMethod.Deflated;
		private CompressionLevel m_defaultCompressionLevel = CompressionLevel.Normal;

		private int m_folderCount = 0;
		private int m_fileCount = 0;
		private long m_compressedSizeTotal = 0;
		private long m_uncompressedSizeTotal = 0;

		private SfxPrefix m_sfxPrefix = null;

		private long m_splitSize = 0;
		private SplitNameFormat m_splitNameFormat = SplitNameFormat.None;
		/// <summary>
		/// This is the naming format of the parts now on disk, while m_splitNameFormat is the one
		/// the next Flush writes with. ChangeDisk and GetSplitFile always use the active one.
		/// </summary>
		private SplitNameFormat m_activeSplitNameFormat = SplitNameFormat.None;
		private bool m_allowSpanning = false;

		private AbstractFolder m_tempFolder = null;

		/// <summary>
		/// Counts streams opened through AddRefStream; PreventStreams refuses a disk change while
		/// more are open than it allows.
		/// </summary>
		private int m_openStreams = 0;
		private bool m_preventStreams = false;
		private AbstractFile m_currentFile = null;
		/// <summary>
		/// -1 means no part is selected, as after ResetContents or for an empty archive.
		/// </summary>
		private int m_currentDisk = -1;

		private static object mg_lock = new object();

		private struct zipHandlerTableStruct
		{
			public ZipHandler m_handler;
			public int m_referenceCount;

			public zipHandlerTableStruct( ZipHandler handler, int referenceCount )
			{
				m_handler = handler;
				m_referenceCount = referenceCount;
			}
		}

		/// <summary>
		/// Maps each archive file key to its shared handler and the number of GetZipHandler
		/// references; access is guarded by mg_lock.
		/// </summary>
		private static HybridDictionary mg_zipHandlerTable = new HybridDictionary();

		private static AbstractFolder mg_defaultTempFolder = new DiskFolder( System.IO.Path.GetTempPath() );
        #endregion

        #region private constructors

		/// <summary>
		/// The constructor does not read the archive; GetZipHandler registers the handler and then
		/// calls Refresh. Both the configured and the active naming format start as the deduced
		/// one.
		/// </summary>
		private ZipHandler( Xceed.FileSystem.FileSystemEventsSession session, Xceed.FileSystem.AbstractFile zipFile, FenraTor.SplitNameFormat splitNameFormat )
		{
			if( zipFile == null )
				throw new ArgumentNullException( "zipFile" );

			m_zipFile = zipFile;
			m_currentFile = zipFile;
			m_tempFolder = mg_defaultTempFolder;
			m_splitNameFormat = splitNameFormat;
			m_activeSplitNameFormat = splitNameFormat;
		}

		#endregion

		private void Flush( Xceed.FileSystem.FileSystemEventsSession session )
		{
			CheckIfDisposed();

			if( Dirty != Dirtiness.Dirty )
				throw new InvalidOperationException( "Cannot call Flush when not dirty." );

			ZipEventsSession zipEv = session as ZipEventsSession;

			try
			{
				// Item data kept from the old archive is moved to temporary storage first, because
				// OpenWrite starts writing at the first part of this same archive.
				MoveFilesToKeep( session );

				// The old last disk and old active format are saved so that leftover parts of the
				// previous layout can still be found by their old names, while the write uses the
				// configured format.
				int oldLastDiskNumber = this.LastDiskNumber;
				SplitNameFormat oldActiveSplitNameFormat = m_activeSplitNameFormat;
				m_activeSplitNameFormat = m_splitNameFormat;

				ZipStream outputStream = this.OpenWrite( session );
				BinaryWriter writer = new BinaryWriter( (Stream)outputStream );

				try
				{
					// Write the Sfx prefix
					WriteSfxPrefix( outputStream );

					// Write the zip file contents to the stream
					WriteZipToStream( session, writer );
				}
				finally
				{
					writer.Close();
				}

				// Handled based on the split format.
				if( this.SplitNameFormat == SplitNameFormat.PkZip || this.SplitNameFormat == SplitNameFormat.WinZip )
				{
					// could do better, merely moving file a to file b -- but if not on the same hard drive a move then a copy will be made.
					// therefore by only allowing the existing zip file and not requesting a file name you allow for the possiblity of a move.

					m_currentFile.MoveTo( m_zipFile, true );
					m_currentFile = m_zipFile;
				}
				else
				{
					// For other formats the last written part becomes the archive file, and the
					// table key moves to it so RemoveZipHandler still finds the entry.
					UpdateZipHandlerKey( this, m_zipFile, m_currentFile );
					m_zipFile = m_currentFile;
				}

				// Example: the old archive ended on disk 4 and the new one on disk 2, so parts 3
				// and 4 are requested with the Deleting reason, named by the old format, and
				// deleted. Failures are ignored, so a missing leftover does not fail the flush,
				// and the active format is then reset to the configured one.
				if( this.LastDiskNumber < oldLastDiskNumber )
				{
					m_activeSplitNameFormat = oldActiveSplitNameFormat;

					try
					{
						for( int index = this.LastDiskNumber + 1; index <= oldLastDiskNumber; index++ )
						{
							ChangeDisk( zipEv, index, DiskRequiredReason.Deleting );

							try
							{
								m_currentFile.Delete();
							}
							catch
							{
								// Ignore the exception
							}
						}
					}
					catch
					{
					}
					finally
					{
						m_activeSplitNameFormat = m_splitNameFormat;
					}
				}
			}
            catch( FileSystemIOException ex )
            {
                throw new ZipIOException( m_zipFile, ex );
            }
            catch( IOException ioEx )
            {
                throw new ZipIOException( m_zipFile, ioEx );
			}

			// The handler is marked Clean only after a complete write. Refresh then rebuilds the
			// tree from what was written.
			m_dirty = Dirtiness.Clean;

			this.Refresh( session );
		}

		private void ResetContents()
		{
			CheckIfDisposed();

			// The old tree is invalidated, but m_root keeps pointing at it until Refresh builds a
			// new root.
			if( this.Root != null )
				this.Root.Invalidate();

			m_endHeader = null;
			m_currentDisk = -1;
			ClearSfxPrefix();
		}

		private static SplitNameFormat DeduceSplitNameFormat( ref Xceed.FileSystem.AbstractFile zipFile )
		{
            string name = System.IO.Path.GetFileNameWithoutExtension( zipFile.Name );
            string ext = System.IO.Path.GetExtension(zipFile.Name);

			// Example for "archive.zip": with "archive.z01" present the format is WinZip, with
			// "archive.zip.z01" it is PkZip, and with only "archive.z02" it is FenraTorActiveX. A
			// name without an extension is treated as not split.
			if( ext.Length > 1 )
			{
				AbstractFolder parentFolder = zipFile.ParentFolder;

				// Check WinZip disk numbering scheme
				if( parentFolder.GetFile( name + ext.Substring( 0, 2 ) + "01" ).Exists )
				{
					return SplitNameFormat.WinZip;
				}
				// Check PKZip disk numbering scheme
				else if( parentFolder.GetFile( zipFile.Name + ext.Substring( 0, 2 ) + "01" ).Exists )
				{
					return SplitNameFormat.PkZip;
				}
				else
				{
					AbstractFile file02 = parentFolder.GetFile( name + ext.Substring( 0, 2 ) + "02" );

					// Check FenraTorActiveX
					if( file02.Exists )
					{
						bool needFind = true;

						try
						{
							// When the text after the extension's dot parses as an integer, the
							// given file is kept as it is; otherwise the highest-numbered part is
							// searched for.
							int.Parse( ext.Substring( 1 ) );
							needFind = false;
						}
						catch
						{
							// Do nothing
						}

						if( needFind )
						{
							// Starts with the ".z02" part and replaces it with any matching part
							// whose name, after the base name and the two extension letters, parses as a
							// higher number.
							AbstractFile[] files = parentFolder.GetFiles( false, name + ext.Substring( 0, 2 ) + "*" );
							int maxFileNumber = 2;
							AbstractFile maxFile = file02;

							foreach( AbstractFile f in files )
							{
								try
								{
									// Example: for base name "archive", the file "archive.z05"
									// yields "05", which parses as 5 and beats the starting value
									// of 2.
									int fileNumber = int.Parse( f.Name.Substring( name.Length + 2 ) );

									if( fileNumber > maxFileNumber )
									{
										maxFileNumber = fileNumber;
										maxFile = f;
									}
								}
								catch
								{
									// Do nothing
								}
							}

							// zipFile is a ref parameter, so the caller now opens this part
							// instead. The table key in GetZipHandler is this part as well.
							zipFile = maxFile;
						}

						return SplitNameFormat.FenraTorActiveX;
					}
				}
			}

			return SplitNameFormat.None;
		}

		private void ReadCentralDirectory( Xceed.FileSystem.FileSystemEventsSession session, BinaryReader reader, ZipStream stream )
		{
			CheckIfDisposed();

			ZipEventsSession zipEv = session as ZipEventsSession;

			if( reader == null )
				throw new ArgumentNullException( "reader" );

			if( stream == null )
				throw new ArgumentNullException( "stream" );

			if( stream.CanRead == false )
				throw new ArgumentException( "The stream must be readable.", "stream" );

			if( stream.CanSeek == false )
				throw new ArgumentException( "The stream must be seekable.", "stream" );

			// The central directory may start on a different part from the end header, so the
			// stream is moved there before seeking.
			if( m_endHeader.CentralDiskNumber != stream.DiskNumber )
			{
				stream.ChangeDisk( m_endHeader.CentralDiskNumber, DiskRequiredReason.Reading );
			}

			try
			{
				// sfxDisk and sfxOffset track the earliest archive data seen. They start at the
				// end header's position, move to the central directory start when entries exist,
				// and then drop to each earlier local header.
				int sfxDisk = m_endHeader.DiskNumber;
				long sfxOffset = m_endHeader.Offset;

				m_root = new ZipItemHandler( this, System.IO.Path.DirectorySeparatorChar.ToString(), true, false );

				if( zipEv != null )
					zipEv.InitializeTotalItems( m_endHeader.CentralHeadersTotal );

				if( m_endHeader.CentralHeadersTotal > 0 )
				{
					sfxDisk = m_endHeader.CentralDiskNumber;
					sfxOffset = m_endHeader.CentralDirectoryOffset;

					// CentralDirectoryOffset points to the first central header.
					stream.Seek( m_endHeader.CentralDirectoryOffset, SeekOrigin.Begin );

					new StreamSearcher( stream );
					byte[] centralHeaderSignature = new byte[ 4 ];

					for( int index = 0; index < m_endHeader.CentralHeadersTotal; index++ )
					{
						// Each entry must begin with 4 readable bytes equal to the fixed value
						// compared below. A short read or a different value throws before
						// CentralHeader reads the rest.
						if( reader.Read( centralHeaderSignature, 0, centralHeaderSignature.Length ) != centralHeaderSignature.Length )
						{
							throw new InvalidZipStructureException( "Could not find a central header where one was expected in the zip file.", m_zipFile );
						}

						if( BitConverter.ToInt32( centralHeaderSignature, 0 ) != 33639248 )
						{
							throw new InvalidZipStructureException( "Could not find a central header where one was expected in the zip file.", m_zipFile );
						}

						//Create a centralHEader using the reader pointer onto the archive
						//file.
						CentralHeader header = new CentralHeader( reader );

						// Positions are ordered by disk first, then by offset. Example: local
						// headers at disk 0 offsets 5000 and 1024 leave sfxDisk 0 and sfxOffset
						// 1024.
						if( ( sfxDisk > header.LocalHeaderDisk ) || ( ( sfxDisk == header.LocalHeaderDisk ) && ( sfxOffset > header.LocalHeaderOffset ) ) )
						{
							sfxDisk = header.LocalHeaderDisk;
							sfxOffset = header.LocalHeaderOffset;
						}

						// Create a ZipItemHandler to know what goes into the Items collection.
						ZipItemHandler item = new ZipItemHandler( this, header, true );

						// The central header has been read. Build the structures!
						m_root.AddItem( item.FullName, item );

						if( zipEv != null )
							zipEv.OnReadingZipItemProgression( m_zipFile );
					}
				}

				if( zipEv != null )
					zipEv.OnReadingZipItemCompletion();

				// Data starting at (0,0) means there is no prefix. A start of (0,4) is also
				// skipped, since it matches the 4-byte value WriteZipToStream writes first when
				// spanning. Any other start is read as a prefix of sfxOffset bytes from the
				// beginning, and only when the end header lies on disk 0 or below.
				if( sfxDisk > 0 || sfxOffset > 0 )
				{
					if( sfxDisk != 0 || sfxOffset != 4 )
					{
						if( m_endHeader.DiskNumber <= 0 )
						{
							stream.Seek( 0, SeekOrigin.Begin );
							SfxPrefix prefix = SfxPrefix.CreateSfxPrefix( stream, sfxOffset );

							if( prefix == null )
								throw new FileSystemInternalException( "Default prefix could not be created." );

							this.SetSfxPrefix( prefix );
						}
					}
				}
			}
            catch( FileSystemIOException ex )
            {
                throw new ZipIOException( m_zipFile, ex );
            }
            catch( IOException ioEx )
            {
                throw new ZipIOException( m_zipFile, ioEx );
			}
		}

		private void ReadEndHeader( BinaryReader reader, ZipStream stream )
		{
			CheckIfDisposed();

			if( reader == null )
				throw new ArgumentNullException( "reader" );

			if( stream == null )
				throw new ArgumentNullException( "stream" );

			if( stream.CanRead == false )
				throw new ArgumentException( "The stream must be readable.", "stream" );

			if( stream.CanSeek == false )
				throw new ArgumentException( "The stream must be seekable.", "stream" );

			// The search runs backward from the end of the stream, and EndHeader reads from the
			// position where the signature was found.
			stream.Seek( 0, SeekOrigin.End );

			StreamSearcher searcher = new StreamSearcher( stream );

			if( searcher.ReverseFind( 0x06054b50 ) == false )
			{
				throw new InvalidZipStructureException( "The zip end header signature could not be found in the zip file.", m_zipFile );
			}

			// Reader is pointing on Signature
			m_endHeader = new EndHeader( reader );

			// Reading leaves the current part set to the one that holds the end header.
			m_currentDisk = m_endHeader.DiskNumber;
		}

		private void MoveFilesToKeep( Xceed.FileSystem.FileSystemEventsSession session )
		{
			ZipEventsSession zipEv = session as ZipEventsSession;

			// Byte totals are computed only when the events want byte progress. session.Events is
			// used directly below, so a null session fails here.
			if( zipEv != null && zipEv.Events.WantsGatheringZipContentByteProgression )
				zipEv.InitializeTotalBytes( CountBytesToKeep( Root ) );

			session.Events.BeginSubOperation();

			try
			{
				MoveFilesToKeep( session, Root );
			}
			finally
			{
				session.Events.EndSubOperation();
			}
		}

		private long CountBytesToKeep( ZipItemHandler current )
		{
			// Sums the compressed sizes of the files whose data is not already in a temp file,
			// recursing into folders. Example: files of 100 and 250 bytes in a subfolder, where
			// the 250-byte one uses a temp file, give 100.
			long countBytes = 0;

			foreach( ZipItemHandler item in current.ChildItems )
			{
				if( item.IsFolder )
				{
					countBytes += CountBytesToKeep( item );
				}
				else
				{
					if( item.UsesTempFile == false )
						countBytes += item.CompressedSize;
				}
			}

			return countBytes;
		}

		private void MoveFilesToKeep( Xceed.FileSystem.FileSystemEventsSession session, ZipItemHandler current )
		{
			foreach( ZipItemHandler item in current.ChildItems )
			{
				if( item.IsFolder )
				{
					MoveFilesToKeep( session, item );
				}
				else
				{
					// Every file item is passed on, including those that already use a temp file;
					// what happens to them is decided by ZipItemHandler.
					item.MoveFromZipToTemp( session );
				}
			}
		}

		private void WriteZipToStream( Xceed.FileSystem.FileSystemEventsSession session, BinaryWriter writer )
		{
			CheckIfDisposed();

			if( writer == null )
				throw new ArgumentNullException( "writer" );

			m_folderCount = 0;
			m_fileCount = 0;
			m_compressedSizeTotal = 0;
			m_uncompressedSizeTotal = 0;

			ZipEventsSession zipEv = session as ZipEventsSession;

			try
			{
				if( zipEv != null )
				{
					long totalItems = 0;
					long totalBytes = 0;

					// Progress totals are counted with the same persistence rule that
					// WriteLocalHeaders uses, so the items reported match the items written.
					CalculateTotals( ref totalItems, ref totalBytes, m_root );

					zipEv.InitializeTotalItems( totalItems );
					zipEv.InitializeTotalBytes( totalBytes );
				}

				// With spanning or a positive split size, a fixed 4-byte value precedes the first
				// local header; ReadCentralDirectory skips a prefix that starts right after it.
				if( m_allowSpanning || m_splitSize > 0 )
					writer.Write( 134695760u );

				WriteLocalHeaders( session, writer, Root );

				if( zipEv != null )
					zipEv.OnBuildingZipItemCompletion();

				// The central directory fields are zeroed before the end header is passed to every
				// WriteCentralHeader call, so values from the previous write are not carried over.
				m_endHeader.CentralDirectoryOffset = 0;
				m_endHeader.CentralDirectorySize = 0;
				m_endHeader.CentralDiskNumber = 0;
				m_endHeader.CentralHeadersCurrentDisk = 0;
				m_endHeader.CentralHeadersTotal = 0;

				WriteCentralDirectory( writer, Root );

				// The end header records the part it starts on and its offset there.
				m_endHeader.DiskNumber = (ushort)this.CurrentDiskNumber;
				m_endHeader.Offset = writer.BaseStream.Position;

				m_endHeader.WriteToStream( writer.BaseStream as ZipStream );

				if( m_endHeader.DiskNumber != this.CurrentDiskNumber )
				{
					// The end header was fragmented on disk and could not be fitted entirely
					// on the last physical disk. Must fix and rewrite that header to the first disk.

					m_endHeader.CentralHeadersCurrentDisk = 0;
					m_endHeader.DiskNumber = (ushort)this.CurrentDiskNumber;
					m_endHeader.Offset = 0;

					// Retain current position for security check
					long position = writer.BaseStream.Position;

					// The header is rewritten at offset 0 of the current part; unless it then ends
					// at the same position on the same disk, the write is abandoned with an
					// exception.
					writer.Seek( 0, SeekOrigin.Begin );
					m_endHeader.WriteToStream( writer.BaseStream as ZipStream );

					if( m_endHeader.DiskNumber != this.CurrentDiskNumber || writer.BaseStream.Position != position )
					{
						throw new FileSystemInternalException( "The ending header spanned on the last disk and could not be rewritten to the same position." );
					}
				}
			}
            catch( FileSystemIOException ex )
            {
                throw new ZipIOException( m_zipFile, ex );
            }
            catch( IOException ioEx )
            {
                throw new ZipIOException( m_zipFile, ioEx );
			}
		}

		private void CalculateTotals( ref long totalItems, ref long totalBytes, ZipItemHandler currentItem )
		{
			foreach( ZipItemHandler item in currentItem.ChildItems )
			{
				// Folders are only counted when they are persisted, so that the totals
				// match the items actually written.
				if( ( item.IsFolder == false ) || ( item.IsFolder && item.FolderPersistent ) )
				{
					// Example: a root holding a persistent folder with two files and a
					// non-persistent folder with one file gives 4 items, because the
					// non-persistent folder is skipped but its file is not.
					totalItems += 1;
					totalBytes += item.CompressedSize;
				}

				if( item.IsFolder )
				{
					CalculateTotals( ref totalItems, ref totalBytes, item );
				}
			}
		}

		private void WriteLocalHeaders( Xceed.FileSystem.FileSystemEventsSession session, BinaryWriter writer, ZipItemHandler currentItem )
		{
			if( writer == null )
				throw new ArgumentNullException( "writer" );

			ZipEventsSession zipEv = session as ZipEventsSession;

			// The traversal order matches that of WriteCentralDirectory, so central headers follow
			// the same order as the local headers.
			foreach( ZipItemHandler item in currentItem.ChildItems )
			{
				if( ( item.IsFolder == false ) || ( item.IsFolder && item.FolderPersistent ) )
				{
					if( zipEv != null )
						zipEv.OnBuildingZipItemProgression( m_zipFile );

					item.WriteLocalHeader( session, writer.BaseStream as ZipStream );
				}

				if( item.IsFolder )
				{
					WriteLocalHeaders( session, writer, item );
				}
			}
		}

		private void WriteCentralDirectory( BinaryWriter writer, ZipItemHandler currentItem )
		{
			if( writer == null )
				throw new ArgumentNullException( "writer" );

			foreach( ZipItemHandler item in currentItem.ChildItems )
			{
				if( ( item.IsFolder == false ) || ( item.IsFolder && item.FolderPersistent ) )
				{
					// The count is checked before each entry is written, so at most 65535 entries
					// reach the central directory.
					if( m_endHeader.CentralHeadersTotal == 0xffff )
						throw new InvalidZipStructureException( "The total number of files contained in the zip file exceed the limit of 65535.", m_zipFile );

					item.WriteCentralHeader( writer.BaseStream as ZipStream, m_endHeader );
				}

				if( item.IsFolder )
				{
					WriteCentralDirectory( writer, item );
				}
			}
		}

		private void WriteSfxPrefix( ZipStream stream )
		{
			if( stream == null )
				throw new ArgumentNullException( "stream" );

			if( stream.CanWrite == false )
				throw new ArgumentException( "The stream must be writable.", "stream" );

			if( m_sfxPrefix == null )
				return;

			// AllowBreak is off only while the prefix is written and is restored in finally even
			// if writing fails.
			stream.AllowBreak = false;

			try
			{
				m_sfxPrefix.WriteSfxPrefix( stream );
			}
			finally
			{
				stream.AllowBreak = true;
			}
		}

		private void ClearSfxPrefix()
		{
			// Unsubscribing lets a replaced prefix change without marking this archive dirty.
			INotifyChanges notifier = m_sfxPrefix;

			if( notifier != null )
				notifier.Changed -= new ChangedEventHandler( SfxPrefixChanged );

			m_sfxPrefix = null;
		}

		private void SetSfxPrefix( SfxPrefix prefix )
		{
			INotifyChanges notifier = prefix;

			if( notifier != null )
				notifier.Changed += new ChangedEventHandler( SfxPrefixChanged );

			m_sfxPrefix = prefix;
		}

		private void SfxPrefixChanged( object sender, EventArgs e )
		{
            FileSystemEvents fsEvents = new Xceed.FileSystem.FileSystemEvents();
            FileSystemEventsSession session = fsEvents.CreateSession( this, null );

            // As with the ZipComment setter, if no other reference is held, ReleaseModify flushes
            // the archive at once with the changed prefix.
            this.AddRefModify( session );

			try
			{
				this.Dirty = Dirtiness.Dirty;
			}
			finally
			{
				this.ReleaseModify( session );
			}
		}

		private AbstractFile GetSplitFile( AbstractFile zipFile, int lastDiskNumber, int currentDiskNumber, SplitNameFormat splitNameFormat )
		{
			// Disk indexes arrive zero-based and become one-based below. Unsplit archives always
			// use the archive file itself.
			if( splitNameFormat == FenraTor.SplitNameFormat.None )
				return zipFile;

			string name = System.IO.Path.GetFileNameWithoutExtension( zipFile.Name );
            string ext = System.IO.Path.GetExtension(zipFile.Name);

			if( ext == null || ext.Length < 2 )
				ext = ".zip";

			// An unknown last disk of -1 becomes 0, which turns off the last-part shortcut below.
			currentDiskNumber++;
			lastDiskNumber++;

			// Update filename with correct number
			if( currentDiskNumber == 1 && splitNameFormat == FenraTor.SplitNameFormat.FenraTorActiveX )
			{
				name = name + ".zip";
			}
			else
			{
				// In the PkZip and WinZip formats, the known last part is the archive file itself.
				// Example: with the end header on disk 2, index 2 returns zipFile.
				if( lastDiskNumber != 0 && currentDiskNumber == lastDiskNumber )
				{
					// For PKZip and WinZip split formats, the last file is
					// the zip archive itself.
					if( splitNameFormat == FenraTor.SplitNameFormat.PkZip || splitNameFormat == FenraTor.SplitNameFormat.WinZip )
						return zipFile;
				}

				// Example for "archive.zip": PkZip disk index 0 becomes "archive.zip.z01", and
				// index 99 becomes "archive.zip.100" once the number passes 99. WinZip index 0
				// becomes "archive.z01".
				if( splitNameFormat == FenraTor.SplitNameFormat.PkZip )
				{
					if( currentDiskNumber > 99 )
					{
						name = name + ext + "." + currentDiskNumber.ToString( "D2" );
					}
					else
					{
						name = name + ext + ext.Substring( 0, 2 ) + currentDiskNumber.ToString( "D2" );
					}
				}
				else
				{
					name = name + ext.Substring( 0, 2 ) + currentDiskNumber.ToString( "D2" );
				}
			}

			return zipFile.ParentFolder.GetFile( name );
		}
	}
}
