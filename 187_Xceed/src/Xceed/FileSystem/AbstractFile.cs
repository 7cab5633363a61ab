using System;
using System.IO;

namespace Xceed.FileSystem
{
	/// <summary>
	/// Base class for all file item types.
	/// </summary>
	public abstract class AbstractFile : FileSystemItem
	{
		/// <summary>
		/// Logical size of the file.
		/// </summary>
		protected abstract long DoSize
		{
			get;
		}

		/// <summary>
		/// Opens a read stream on the file.
		/// </summary>
		/// <param name="session"></param>
		/// <param name="share"></param>
		/// <returns></returns>
		protected abstract System.IO.Stream DoOpenRead(
			FileSystemEventsSession session,
			FileShare share );

		/// <summary>
		/// Opens a write stream on the file.
		/// </summary>
		/// <param name="session"></param>
		/// <param name="overwrite"></param>
		/// <param name="share"></param>
		/// <returns></returns>
		protected abstract System.IO.Stream DoOpenWrite(
			FileSystemEventsSession session,
			bool overwrite,
			FileShare share );

		/// <summary>
		/// Default, protected ctor.
		/// </summary>
		protected AbstractFile()
		{
		}

		/// <summary>
		/// Size of the file
		/// </summary>
		public long Size
		{
			get
			{
				try
				{
					return this.DoSize;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}

		/// <summary>
		/// Opens a stream on the file for reading.
		/// </summary>
		/// <returns></returns>
		public System.IO.Stream OpenRead()
		{
			// events is a temp object
			FileSystemEvents events = new FileSystemEvents();
			return this.OpenRead( events, null, FileShare.Read );
		}

		/// <summary>
		/// Opens a stream on the file for reading with a share mode.
		/// </summary>
		/// <param name="share"></param>
		/// <returns></returns>
		public System.IO.Stream OpenRead( FileShare share )
		{
			// events is a temp object
			FileSystemEvents events = new FileSystemEvents();
			return this.OpenRead( events, null, share );
		}

		/// <summary>
		/// Opens a stream on the file for reading using custom events.
		/// </summary>
		/// <param name="events"></param>
		/// <param name="userData"></param>
		/// <returns></returns>
		public System.IO.Stream OpenRead( FileSystemEvents events, object userData )
		{
			return this.OpenRead( events, userData, FileShare.Read );
		}

		/// <summary>
		/// Opens a stream on the file for reading using custom events with a share mode.
		/// </summary>
		/// <param name="events"></param>
		/// <param name="userData"></param>
		/// <param name="share"></param>
		/// <returns></returns>
		public System.IO.Stream OpenRead( FileSystemEvents events, object userData, FileShare share )
		{
			if( events == null )
				throw new ArgumentNullException( "events" );
			
			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );
				// The session's current item is set by hand because no item list is built for a
				// plain open.
				session.CurrentItem = this;

				return this.DoOpenRead( session, share );
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}
		
		/// <summary>
		/// Opens a stream on the file for writing. Sharing is not allowed.
		/// </summary>
		/// <param name="overwrite"></param>
		/// <returns></returns>
		public System.IO.Stream OpenWrite( bool overwrite )
		{
			// events is a temp object
			FileSystemEvents events = new FileSystemEvents();
			// Writing defaults to no sharing, while reading defaults to FileShare.Read.
			return this.OpenWrite( events, null, overwrite, FileShare.None );
		}

		/// <summary>
		/// Opens a stream on the file for writing with a share mode.
		/// </summary>
		/// <param name="overwrite"></param>
		/// <param name="share"></param>
		/// <returns></returns>
		public System.IO.Stream OpenWrite( bool overwrite, FileShare share )
		{
			// events is a temp object
			FileSystemEvents events = new FileSystemEvents();
			return this.OpenWrite( events, null, overwrite, share );
		}

		/// <summary>
		/// Opens a stream on the file for writing using custom events.
		/// </summary>
		/// <param name="events"></param>
		/// <param name="userData"></param>
		/// <param name="overwrite"></param>
		/// <returns></returns>
		public System.IO.Stream OpenWrite( FileSystemEvents events, object userData, bool overwrite )
		{
			return this.OpenWrite( events, userData, overwrite, FileShare.None );
		}

		/// <summary>
		/// Opens a stream on the file for writing using custom events with a share mode.
		/// </summary>
		/// <param name="events"></param>
		/// <param name="userData"></param>
		/// <param name="overwrite"></param>
		/// <param name="share"></param>
		/// <returns></returns>
		public System.IO.Stream OpenWrite( FileSystemEvents events, object userData, 
			bool overwrite, FileShare share )
		{
			if( events == null )
				throw new ArgumentNullException( "events" );

			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );
				session.CurrentItem = this;

				return this.DoOpenWrite( session, overwrite, share );
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}

		/// <summary>
		/// Copies the current file to a destination file.
		/// </summary>
		/// <param name="destinationFile"></param>
		/// <param name="replaceIfExists"></param>
		/// <returns></returns>
		public FileSystemItem CopyTo( AbstractFile destinationFile, bool replaceIfExists )
		{
			FileSystemEvents events = new FileSystemEvents();
			return this.CopyTo( events, null, destinationFile, replaceIfExists );
		}
		
		/// <summary>
		/// Copies the current file to a destination file.
		/// </summary>
		/// <param name="events"></param>
		/// <param name="userData"></param>
		/// <param name="destinationFile"></param>
		/// <param name="replaceIfExists"></param>
		/// <returns></returns>
		public FileSystemItem CopyTo( FileSystemEvents events, object userData, AbstractFile destinationFile, bool replaceIfExists )
		{
			if( destinationFile == null )
				throw new ArgumentNullException( "destinationFile" );

			if( events == null )
				throw new ArgumentNullException( "events" );

			// The session is created outside the try, so an exception from CreateSession here is
			// not wrapped by PrepareException.
			FileSystemEventsSession session = events.CreateSession( this, userData );
			
			try
			{
				using( new AutoBatchUpdate( destinationFile.RootFolder, events, userData ) )
				{
					// The given file is the exact target, with no name taken from the source, so
					// the copy can rename as it goes.
					session.OnNewItemToProcess( this, destinationFile );
					
					// A single pair is queued, so the returned item is destinationFile itself.
					return this.ListCopyTo( session, replaceIfExists );
				}
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}

		/// <summary>
		/// Moves the current file to a destination file.
		/// </summary>
		/// <param name="destinationFile"></param>
		/// <param name="replaceIfExists"></param>
		/// <returns></returns>
		public FileSystemItem MoveTo( AbstractFile destinationFile, bool replaceIfExists )
		{
			FileSystemEvents events = new FileSystemEvents();
			return this.MoveTo( events, null, destinationFile, replaceIfExists );
		}

		/// <summary>
		/// Moves the current file to a destination file using custom events.
		/// </summary>
		/// <param name="events"></param>
		/// <param name="userData"></param>
		/// <param name="destinationFile"></param>
		/// <param name="replaceIfExists"></param>
		/// <returns></returns>
		public FileSystemItem MoveTo( FileSystemEvents events, object userData, AbstractFile destinationFile, bool replaceIfExists )
		{
			if( destinationFile == null )
				throw new ArgumentNullException( "destinationFile" );

			if( events == null )
				throw new ArgumentNullException( "events" );
			
			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );
				
				using( new AutoBatchUpdate( this.RootFolder, events, userData ) )
				{
					using( new AutoBatchUpdate( destinationFile.RootFolder, events, userData ) )
					{
						// Source and destination are paired directly; ListMoveTo copies the file,
						// then deletes the source and returns destinationFile.
						session.OnNewItemToProcess( this, destinationFile );
					
						return this.ListMoveTo( session, replaceIfExists );
					}
				}
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}

		/// <summary>
		/// Copies the data of this file to a destination file.
		/// </summary>
		/// <param name="session"></param>
		/// <param name="destination"></param>
		/// <param name="replaceExistingFiles"></param>
		protected override void DoCopyTo( FileSystemEventsSession session, FileSystemItem destination, 
			bool replaceExistingFiles )
		{
			if( this.Exists == false )
				throw new ItemDoesNotExistException( this );
				
			// Copying a file onto itself is refused before the destination is checked, because
			// opening it for writing would destroy the source it is reading.
			if( this.IsSameAs( destination ) )
				throw new FileSystemNotSupportedException( 
					"Cannot copy a file onto itself.", this ); 
				
			if( destination.Exists )
			{
				if( replaceExistingFiles == false )
					throw new ItemAlreadyExistsException( destination );
				else
				{
					// When replacing, a read-only destination stops the copy before any data is
					// written.
					if( ( destination.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
						throw new ItemIsReadOnlyException( destination );
				}
			}
			
			// The destination is assumed to be a file; BuildList has already mapped folder targets
			// to a file of the same name.
			AbstractFile destinationFile = ( AbstractFile )destination;
			bool fileJustCreated = false;
			if( destinationFile.Exists == false )
			{
				// We encapsulate the create in a sub-operation so 
				// that the progress will look good
				FileSystemEvents events = session.Events;
				// The create runs as a sub-operation so that its own progress events do not count
				// toward the copy's overall progress.
				events.BeginSubOperation();
				try
				{
					destinationFile.Create( events, session.UserData );
					// Recorded only after a successful create, so cleanup deletes only a file this
					// call made and never one that already existed.
					fileJustCreated = true;
				}
				finally
				{
					events.EndSubOperation();
				}
			}
			
			using( System.IO.Stream s = this.OpenRead( session.Events, session.UserData ) )
			{
				try
				{
					// Always copies in overwrite mode, since we have already 
					// verified if we could overwrite or not before 
					// in this routine.
					using( System.IO.Stream d = destinationFile.OpenWrite( 
							   session.Events, session.UserData, true ) )
					{
						
						try
						{
							// Data is copied in 8 KB chunks; a 20,000 byte file takes three reads
							// of 8192, 8192 and 3616 bytes.
							const int bufferSize = 8192;
							byte[] buffer = new byte[ bufferSize ];
							
							int previousOpBytesRead = 0;
							int opBytesRead;
							while( ( opBytesRead = s.Read( buffer, 0, buffer.Length ) ) > 0 )
							{
								// Progress runs one chunk behind: each read reports the one before
								// it. The final chunk is never reported here; ListCopyTo and
								// ListMoveTo call OnBytesCompleted after each file.
								if( previousOpBytesRead > 0 )
									session.OnBytesProcessed( previousOpBytesRead );
								
								previousOpBytesRead = opBytesRead;
								
								d.Write( buffer, 0, opBytesRead );
							}
						}
						catch( IOException except )
						{
							// Stream I/O errors are wrapped with this file as the item; other
							// exceptions pass through unchanged to the cleanup below.
							throw new FileSystemIOException( 
								"An IO exception occurred while copying the data from the item to its destination.", 
								this, except );
						}
					}
				}
				catch
				{
					// A partial destination is removed only if this copy created it. A file that
					// already existed is left half-written rather than deleted.
					if( fileJustCreated )
					{
						// Cleaning up
						try
						{
							// Cleanup errors are swallowed so the original copy failure is the one
							// rethrown.
							destinationFile.Delete();
						}
						catch
						{
						}
					}
					
					throw;
				}
			}

			// Dates and attributes are copied only onto a newly created file. When an existing
			// file is overwritten, it keeps its own properties.
			if( fileJustCreated )
			{
				// We encapsulate the date time set in a sub-operation so 
				// that the progress will look good
				FileSystemEvents events = session.Events;
				events.BeginSubOperation();
				try
				{
					this.ApplyPropertiesTo( 
						events, session.UserData, destinationFile );
				}
				finally
				{
					events.EndSubOperation();
				}
			}
		}
		
		protected internal override void BuildList(
			FileSystemEventsSession session, 
			FileSystemItem destination, 
			bool forward, 
			bool recursive,
			bool includeFolders,
			Filter[] filters )
		{
			// A folder destination is replaced with the same-named file inside it; any other
			// destination is used as the exact target.
			if( destination is AbstractFolder )
				destination = ( ( AbstractFolder )destination ).GetFile( this.Name );

			// A file that fails any filter is left out of the list entirely, so it is neither
			// copied, moved nor deleted.
			if( Filter.IsItemMatchingAll( this, filters ) )
				session.OnNewItemToProcess( this, destination );
		}

		/// <summary>
		/// Wraps the given exception so that the FileSystemItem becomes part of the error.
		/// </summary>
		/// <param name="except">The original exception</param>
		/// <returns>The new exception</returns>
		private Exception PrepareException( Exception except )
		{
			FileSystemException fsException = except as FileSystemException;

			if( fsException != null )
			{
				// The first item attached wins, so an error raised on a destination file keeps
				// that file rather than this one.
				if( fsException.Item == null )
					fsException.Item = this;

				return fsException;
			}
			else
			{
				if( Xceed.Utils.Exceptions.ExceptionFilter.IsPublicException( except ) )
				{
					return except;
				}
				else
				{
					return new FileSystemInternalException( this, except );
				}
			}
		}
	}
}
