using System;
using System.IO;

using Xceed.Utils.Exceptions;

namespace Xceed.FileSystem
{
	/// <summary>
	/// Base class for all item types (folders, files, etc.).
	/// </summary>
	public abstract class FileSystemItem : MarshalByRefObject
	{
		#region Do Methods

		/// <summary>
		/// Name of the item. This is overridable to allow derived classes to avoid
		/// doing all the argument checking.
		/// </summary>
		protected abstract string DoName
		{
			get;
			set;
		}
		
		/// <summary>
		/// Full name of the item.
		/// </summary>
		protected abstract string DoFullName
		{
			get;
		}
		
		/// <summary>
		/// Attributes of the item.
		/// </summary>
		protected abstract FileAttributes DoAttributes
		{
			get;
			set;
		}
		
		/// <summary>
		/// Creation date of the item.
		/// </summary>
		protected abstract DateTime DoCreationDateTime
		{
			get;
			set;
		}
		
		/// <summary>
		/// Last write date of the item
		/// </summary>
		protected abstract DateTime DoLastWriteDateTime
		{
			get;
			set;
		}
		
		/// <summary>
		/// Last access date of the item
		/// </summary>
		protected abstract DateTime DoLastAccessDateTime
		{
			get;
			set;
		}
		
		/// <summary>
		/// Parent folder of the item
		/// </summary>
		protected abstract AbstractFolder DoParentFolder
		{
			get;
		}
		
		/// <summary>
		/// Root folder of the item
		/// </summary>
		protected abstract AbstractFolder DoRootFolder
		{
			get;
		}
		
		/// <summary>
		/// Whether the item exists
		/// </summary>
		protected abstract bool DoExists
		{
			get;
		}
		
		/// <summary>
		/// Refreshes the item
		/// </summary>
		/// <param name="session"></param>
		protected abstract void DoRefresh( FileSystemEventsSession session );
		
		/// <summary>
		/// Creates the item
		/// </summary>
		/// <param name="session"></param>
		protected internal abstract void DoCreate( FileSystemEventsSession session );
		
		/// <summary>
		/// Deletes the item
		/// </summary>
		/// <param name="session"></param>
		protected internal abstract void DoDelete(
			FileSystemEventsSession session );

		/// <summary>
		/// Copy the item and all of its content to a destination item
		/// </summary>
		/// <param name="session"></param>
		/// <param name="destination"></param>
		/// <param name="replaceExistingFiles"></param>
		protected abstract void DoCopyTo(
			FileSystemEventsSession session,
			FileSystemItem destination,
			bool replaceExistingFiles );

		/// <summary>
		/// Whether the item matches another.
		/// </summary>
		/// <param name="target"></param>
		/// <returns></returns>
		protected abstract bool IsSameAs( FileSystemItem target );

		/// <summary>
		/// Determine if a path begins with a root directory
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		protected abstract bool IsPathRooted( string path ); 
		#endregion Do Methods

		/// <summary>
		/// Builds the list of items to process.
		/// </summary>
		/// <param name="session"></param>
		/// <param name="destination"></param>
		/// <param name="forward"></param>
		/// <param name="recursive"></param>
		/// <param name="includeFolders"></param>
		/// <param name="filters"></param>
		protected internal abstract void BuildList(
			FileSystemEventsSession session,
			FileSystemItem destination,
			bool forward,
			bool recursive,
			bool includeFolders,
			Filter[] filters );		

		#region Public Members

		/// <summary>
		/// Default ctor. Checks the license.
		/// </summary>
		public FileSystemItem()
		{
			// Every item, including each one a derived class builds internally, runs the license
			// check before any other work.
			Licenser.CheckLicense();
		}

		/// <summary>
		/// Name of the item. Cannot be set on a root folder.
		/// </summary>
		public string Name
		{
			get
			{
				try
				{
					return this.DoName;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
					
			}
			set
			{
				if( value == null )
					throw new ArgumentNullException();

				// Surrounding whitespace is stripped before the checks, so " a.txt " is stored as
				// "a.txt" and a name of only spaces is rejected as empty.
				value = value.Trim();
				if( value.Length == 0 )
					throw new System.ArgumentException(
						"The new name is empty or contains only whitespace." );

				// A name holds one path segment only; both separator characters are refused so
				// that renaming can never move the item into another folder.
				if( value.IndexOfAny( new char[] { 
						Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar } ) != -1 )
					throw new System.ArgumentException(
						"The new name contains a path." );

				if( value.IndexOfAny( this.InvalidChars ) != -1 )
					throw new System.ArgumentException(
						"The new name contains invalid characters." );

				// The root check runs after argument validation, so a bad name on a root folder
				// reports the argument error, not the root error.
				if( this is AbstractFolder
					&& ( ( AbstractFolder )this ).IsRoot )
					throw new ItemIsRootFolderException( this );

				try
				{
					// The rename is wrapped in a batch on the root folder, so any pending changes
					// are grouped with it.
					using( new AutoBatchUpdate( this.RootFolder ) )
					{
						this.DoName = value;
					}
				}
				catch( Exception except )
				{
					// Any failure, including one from closing the batch, leaves through
					// PrepareException so callers get an exception tied to this item.
					throw PrepareException( except );
				}
			}
		}

		/// <summary>
		/// Full name of the item.
		/// </summary>
		public string FullName
		{
			get
			{
				try
				{
					return this.DoFullName;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}
		
		/// <summary>
		/// Whether the item has an attribute. Cannot be called on a root folder.
		/// </summary>
		public bool HasAttributes
		{
			get
			{
				// Root folders throw here rather than returning false, so callers must test IsRoot
				// first. Attributes, CreationDateTime and the other date properties read this, so
				// they throw on a root as well.
				if( this is AbstractFolder
					&& ( ( AbstractFolder )this ).IsRoot )
					throw new ItemIsRootFolderException( this );

				try
				{
					return this.DoHasAttributes;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}

			}
		}

		/// <summary>
		/// Attributes of the item. Cannot be set on a root folder.
		/// </summary>
		public FileAttributes Attributes
		{
			get
			{
				if( this.HasAttributes == false )
				{
					// Items without attribute support still report a plausible value: Directory
					// for folders and Normal for anything else. The setter throws instead.
					return ( this is AbstractFolder ) 
						? FileAttributes.Directory : FileAttributes.Normal;
				}
				try
				{
					return this.DoAttributes;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
			set
			{
				// Unlike the getter, the setter never falls back to a default; an unsupported item
				// always throws.
				if( this.HasAttributes == false )
					throw new FileSystemNotSupportedException( 
						"This item does not support attributes.", this );

				try
				{
					using( new AutoBatchUpdate( this.RootFolder ) )
					{
						this.DoAttributes = value;
					}
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}
		
		/// <summary>
		/// Whether the item has a creation date and time. Cannot be called
		/// on a root folder.
		/// </summary>
		public bool HasCreationDateTime
		{
			get
			{
				if( this is AbstractFolder
					&& ( ( AbstractFolder )this ).IsRoot )
					throw new ItemIsRootFolderException( this );

				try
				{
					return this.DoHasCreationDateTime;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}

		/// <summary>
		/// Creation date and time of the item. Cannot be set on a root folder.
		/// </summary>
		public DateTime CreationDateTime
		{
			get
			{
				// An item without a creation date reads as DateTime.MinValue. The setter throws
				// instead of ignoring the value.
				if( this.HasCreationDateTime == false )
					return DateTime.MinValue;
				
				try
				{
					return this.DoCreationDateTime;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
			set
			{
				if( this.HasCreationDateTime == false )
					throw new FileSystemNotSupportedException( 
						"This item does not support a creation date and time.", 
						this );

				// Reading Attributes here returns Normal or Directory when attributes are
				// unsupported, so only items that really report ReadOnly are blocked.
				if( ( this.Attributes & FileAttributes.ReadOnly ) ==
					FileAttributes.ReadOnly )
					throw new ItemIsReadOnlyException( this );

				// Validation runs after the support and read-only checks, so those errors take
				// priority over a bad date.
				EnsureDateIsValid( value );

				try
				{
					using( new AutoBatchUpdate( this.RootFolder ) )
					{
						this.DoCreationDateTime = value;
					}
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}

		/// <summary>
		/// Whether the item has a last write date and time. Cannot be called
		/// on a root folder.
		/// </summary>
		public bool HasLastWriteDateTime
		{
			get
			{
				if( this is AbstractFolder
					&& ( ( AbstractFolder )this ).IsRoot )
					throw new ItemIsRootFolderException( this );

				try
				{
					return this.DoHasLastWriteDateTime;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}

		/// <summary>
		/// Last write date and time of the item. Cannot be set on a root folder.
		/// </summary>
		public DateTime LastWriteDateTime
		{
			get
			{
				// An item without a last write date reads as DateTime.MinValue.
				if( this.HasLastWriteDateTime == false )
					return DateTime.MinValue;
				
				try
				{
					return this.DoLastWriteDateTime;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
			set
			{
				if( this.HasLastWriteDateTime == false )
					throw new FileSystemNotSupportedException( 
						"This item does not support a last write date and time.", 
						this );

				// A read-only item refuses date changes even though its date is supported.
				if( ( this.Attributes & FileAttributes.ReadOnly ) ==
					FileAttributes.ReadOnly )
					throw new ItemIsReadOnlyException( this );

				this.EnsureDateIsValid( value );

				try
				{
					using( new AutoBatchUpdate( this.RootFolder ) )
					{
						this.DoLastWriteDateTime = value;
					}
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}

		/// <summary>
		/// Whether the item has a last access date and time. Cannot be called
		/// on a root folder.
		/// </summary>
		public bool HasLastAccessDateTime
		{
			get
			{
				if( this is AbstractFolder
					&& ( ( AbstractFolder )this ).IsRoot )
					throw new ItemIsRootFolderException( this );
				
				try
				{
					return this.DoHasLastAccessDateTime;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}
		
		/// <summary>
		/// Last access date and time of the item. Cannot be set on a root folder.
		/// </summary>
		public DateTime LastAccessDateTime
		{
			get
			{
				// An item without a last access date reads as DateTime.MinValue.
				if( this.HasLastAccessDateTime == false )
					return DateTime.MinValue;
				
				try
				{
					return this.DoLastAccessDateTime;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
			set
			{
				if( this.HasLastAccessDateTime == false )
					throw new FileSystemNotSupportedException( 
						"This item does not support a last access date and time.", 
						this );

				if( ( this.Attributes & FileAttributes.ReadOnly ) ==
					FileAttributes.ReadOnly )
					throw new ItemIsReadOnlyException( this );

				this.EnsureDateIsValid( value );

				try
				{
					using( new AutoBatchUpdate( this.RootFolder ) )
					{
						this.DoLastAccessDateTime = value;
					}
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}
		
		/// <summary>
		/// Parent folder of the item
		/// </summary>
		public AbstractFolder ParentFolder
		{
			get
			{
				// A root folder has no parent, so this returns null instead of asking the derived
				// class. Callers that walk upward must stop at a root.
				if( this is AbstractFolder
					&& ( ( AbstractFolder )this ).IsRoot )
					return null;

				try
				{
					return this.DoParentFolder;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}
		
		/// <summary>
		/// Root folder of the item.
		/// </summary>
		public AbstractFolder RootFolder
		{
			get
			{
				// A root folder is its own root, so RootFolder never reaches DoRootFolder for a
				// root.
				if( this is AbstractFolder
					&& ( ( AbstractFolder )this ).IsRoot )
					return ( AbstractFolder )this;

				try
				{
					return this.DoRootFolder;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}
		
		
		/// <summary>
		/// Whether the item exists.
		/// </summary>
		public bool Exists
		{
			get
			{
				try
				{
					return this.DoExists;
				}
				catch( Exception except )
				{
					throw PrepareException( except );
				}
			}
		}

		/// <summary>
		/// Refreshes the item.
		/// </summary>
		public void Refresh()
		{
			FileSystemEvents events = new FileSystemEvents();
			this.Refresh( events, null );
		}
		
		/// <summary>
		/// Refreshes the item with custom events.
		/// </summary>
		/// <param name="events"></param>
		/// <param name="userData"></param>
		public void Refresh( FileSystemEvents events, object userData )
		{
			if( events == null )
				throw new ArgumentNullException( "events" );

			try
			{
				// The session queues items; refresh seeds it with this item alone and no target,
				// then drains the queue. Any items DoRefresh adds to the session are refreshed as
				// well.
				FileSystemEventsSession session = events.CreateSession( this, userData );
				
				session.OnNewItemToProcess( this, null );
				
				ItemPair pair;
				// The loop ends when GetNextItemPair returns null, meaning the queue is empty.
				do
				{
					pair = session.GetNextItemPair( false );

					if( pair != null )
					{
						pair.current.DoRefresh( session );
					}
				}
				while( pair != null );
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}
		
		/// <summary>
		/// Physically creates this item.
		/// </summary>
		public void Create()
		{
			FileSystemEvents events = new FileSystemEvents();
			this.Create( events, null );
		}

		/// <summary>
		/// Physically creates this item using custom events.
		/// </summary>
		/// <param name="events"></param>
		/// <param name="userData"></param>
		public void Create( FileSystemEvents events, object userData)
		{
			if( events == null )
				throw new ArgumentNullException( "events" );

			// A root folder can never be created, so this is rejected before a session is made.
			if( this is AbstractFolder
				&& ( ( AbstractFolder )this ).IsRoot )
				throw new ItemIsRootFolderException( this );

			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );
				
				// The batch is on this item's root, so creating every missing ancestor is grouped
				// into a single update.
				using( new AutoBatchUpdate( this.RootFolder, events, userData ) )
				{
					/* For the Create methods, since in 99% of cases the destination ancestry
					 * won't exist, we need to work the opposite way. The goal is to find
					 * all ancestors that don't exist, in reverse order, so we can
					 * create the folders in that order.
					 */
					this.BuildListForCreate( session );
					// Items are created in the order BuildListForCreate queued them, outermost
					// missing ancestor first, so each parent exists before its child.
					this.ListCreate( session );
				}
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}

		/// <summary>
		/// Creates the list of items previously prepared for creation.
		/// </summary>
		/// <param name="session"></param>
		protected virtual void ListCreate( FileSystemEventsSession session )
		{
			ItemPair pair;
			do 
			{
				pair = session.GetNextItemPair( false );
				if( pair != null )
				{
					// Create has no retry loop; the first failure ends the whole operation.
					pair.current.DoCreate( session );
				}
			}
			while( pair != null );
		}


		/// <summary>
		/// Physically deletes this item.
		/// </summary>
		public void Delete()
		{
			FileSystemEvents events = new FileSystemEvents();
			this.Delete( events, null );
		}

		/// <summary>
		/// Physically deletes this item using custom events.
		/// </summary>
		/// <param name="events"></param>
		/// <param name="userData"></param>
		public void Delete( FileSystemEvents events, object userData )
		{
			if( events == null )
				throw new ArgumentNullException( "events" );

			if( this is AbstractFolder 
				&& ( ( AbstractFolder )this ).IsRoot )
				throw new ItemIsRootFolderException( this );
			
			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );
				
				using( new AutoBatchUpdate( this.RootFolder, events, userData ) )
				{
					// Gets a delete list
					this.BuildList( session, null, false, true, true, new Filter[]{} );

					this.ListDelete( session );
				}
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}
		
		/// <summary>
		/// Deletes the list of items previously built.
		/// </summary>
		/// <param name="session"></param>
		protected virtual void ListDelete( FileSystemEventsSession session )
		{
			// Set again on every attempt; it stays true only while the session asks for a retry of
			// the current item.
			bool retryFirstWrong = false;
			
			ItemPair pair;
			do
			{
				pair = session.GetNextItemPair( false );
				
				if( pair != null )
				{
					do
					{
						try
						{
							/* If the current item is a folder, we have to verify that it is
							 * actually empty before deleting it. If it isn't empty, we pass.
							 * */
							bool isDeletable = true;
							
							if( pair.current is AbstractFolder )
							{
								// A folder that still holds items is skipped silently rather than
								// failing. This happens when one of its children could not be
								// deleted and the error was not retried.
								if( ( ( AbstractFolder )pair.current ).GetItems( false ).Length != 0 )
									isDeletable = false;

							}
							
							if( isDeletable )
							{
								pair.current.DoDelete( session );
							}
							
							// Reached after a successful delete or a skipped folder; ends the
							// retry loop for this item.
							retryFirstWrong = false;
						}
						catch( ItemDoesNotExistException )
						{
							// We do not consider this an error if the item does not exist
							// Anyway, we want to delete it.
							retryFirstWrong = false;
						}
						catch( Exception except )
						{
							// OnException decides the outcome: true repeats this same item, false
							// moves on, and a throw aborts the whole delete.
							retryFirstWrong = session.OnException( except ); 
						}
					}
					while( retryFirstWrong );
				}
			}
			while( pair != null );
		}

		/// <summary>
		/// Copies the current item to the destination folder  of the same type
		/// </summary>
		/// <param name="destinationFolder"></param>
		/// <param name="replaceExistingFiles"></param>
		/// <returns></returns>
		public FileSystemItem CopyTo( AbstractFolder destinationFolder, bool replaceExistingFiles )
		{
			FileSystemEvents events = new FileSystemEvents();
			return this.CopyTo( events, null, destinationFolder, replaceExistingFiles );
		}

		/// <summary>
		/// Copies the current item to the destination folder  of the same type using custom events
		/// </summary>
		/// <param name="events"></param>
		/// <param name="userData"></param>
		/// <param name="destinationFolder"></param>
		/// <param name="replaceExistingFiles"></param>
		/// <returns></returns>
		public FileSystemItem CopyTo( FileSystemEvents events, object userData, AbstractFolder destinationFolder, bool replaceExistingFiles )
		{
			if( destinationFolder == null )
				throw new ArgumentNullException( "destinationFolder" );

			if( events == null )
				throw new ArgumentNullException( "events" );
			
			if( this is AbstractFolder 
				&& ( ( AbstractFolder )this ).IsRoot )
				throw new ItemIsRootFolderException( this );
			
			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );

				// Always pass a destination for copies, even if it may not exist (may be in active folder)
				FileSystemItem destination = ( this is AbstractFolder )
					? destinationFolder.GetFolder( this.Name )
					: destinationFolder;

				// Copies are forwards, since we cannot determine the destination before hand
				this.BuildList( session, destination, true, true, true, new Filter[]{} );

				// Only the destination root is batched; the source is only read.
				using( new AutoBatchUpdate( destinationFolder.RootFolder, events, userData ) )
				{
					return this.ListCopyTo( session, replaceExistingFiles );
				}
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}
		

		/// <summary>
		/// Copies the list previously built.
		/// </summary>
		/// <param name="session"></param>
		/// <param name="replaceExistingFiles"></param>
		/// <returns></returns>
		protected virtual FileSystemItem ListCopyTo( FileSystemEventsSession session, bool replaceExistingFiles )
		{
			bool retryFirstWrong = false;

			// The first pair is kept because its target is what the copy returns: the copied file
			// or the new top-level folder.
			ItemPair firstPair = session.GetNextItemPair( true );
			ItemPair pair = firstPair;
			do
			{
				if( pair != null )
				{
					do
					{
						try
						{
							pair.current.DoCopyTo( session, pair.target, replaceExistingFiles );

							retryFirstWrong = false;
						}
						catch( Exception except )
						{
							// Progress already reported for the failed attempt is rolled back
							// before a retry, so a retried file is not counted twice.
							session.OnUndoBytesProcessed();

							// OnException returns true to repeat this same item and false to go on
							// to the next one.
							retryFirstWrong = session.OnException( except ); 
						}
					}
					while( retryFirstWrong );
					
					// File progress is closed after the retry loop whether the copy succeeded or
					// was skipped, so the overall count still moves on past the file.
					if( pair.current is AbstractFile )
						session.OnBytesCompleted();
				}

				pair = session.GetNextItemPair( true );
			}
			while( pair != null );

			return firstPair.target;
		}

		/// <summary>
		/// Moves the current item to the destination folder  of the same type
		/// </summary>
		/// <param name="destinationFolder"></param>
		/// <param name="replaceExistingFiles"></param>
		/// <returns></returns>
		public FileSystemItem MoveTo( AbstractFolder destinationFolder, bool replaceExistingFiles )
		{
			FileSystemEvents events = new FileSystemEvents();
			return this.MoveTo( events, null, destinationFolder, replaceExistingFiles );
		}

		/// <summary>
		/// Moves the current item to the destination folder  of the same type using custom events
		/// </summary>
		/// <param name="events"></param>
		/// <param name="userData"></param>
		/// <param name="destinationFolder"></param>
		/// <param name="replaceExistingFiles"></param>
		/// <returns></returns>
		public FileSystemItem MoveTo( FileSystemEvents events, object userData, AbstractFolder destinationFolder, bool replaceExistingFiles )
		{
			if( destinationFolder == null )
				throw new ArgumentNullException( "destinationFolder" );

			if( events == null )
				throw new ArgumentNullException( "events" );
			
			if( this is AbstractFolder 
				&& ( ( AbstractFolder )this ).IsRoot )
				throw new ItemIsRootFolderException( this );
			
			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );
				
				// Always pass a destination for copies, even if it may not exist (may be in active folder)
				FileSystemItem destination = 
					( this is AbstractFolder )
						? destinationFolder.GetFolder( this.Name )
						: destinationFolder;

				// Moves are built backwards, so that sources can be deleted once copied
				this.BuildList( session, destination, false, true, true, new Filter[]{} );

				// Both roots are batched because a move changes the source as well as the
				// destination. They may be the same root, in which case the batches nest.
				using( new AutoBatchUpdate( this.RootFolder, events, userData ) )
				{
					using( new AutoBatchUpdate( destinationFolder.RootFolder, events, userData ) )
					{
						return this.ListMoveTo( session, replaceExistingFiles );
					}
				}
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}
		
		/// <summary>
		/// Moves the list previously built using custom events.
		/// </summary>
		/// <param name="session"></param>
		/// <param name="replaceExistingFiles"></param>
		/// <returns></returns>
		protected virtual FileSystemItem ListMoveTo( FileSystemEventsSession session, bool replaceExistingFiles )
		{
			// retryFirstWrong marks a successful copy, meaning the source may now be deleted.
			// retrySecondWrong drives the retry loop for both the copy step and the delete step.
			bool retryFirstWrong = false;
			bool retrySecondWrong = false;
			
			ItemPair lastPair = null;
			ItemPair pair;
			do
			{
				pair = session.GetNextItemPair( true );
				// Cleared for each item, so a copy that failed and was not retried never deletes
				// its source.
				retryFirstWrong = false;
				
				if( pair != null )
				{
					// The last pair processed is the one returned. Because the list is built
					// backwards, this is the top-level item that was moved.
					lastPair = pair;
					
					do
					{
						try
						{
							pair.current.DoCopyTo( session, pair.target, replaceExistingFiles );

							retrySecondWrong = false;

							// Set only after DoCopyTo returns, so the source is deleted only once
							// its data is in place.
							retryFirstWrong = true;
						}
						catch( Exception except )
						{
							// Bytes reported by the failed attempt are taken back before a retry,
							// so progress is not counted twice.
							session.OnUndoBytesProcessed();

							retrySecondWrong = session.OnException( except ); 
						}
					}
					while( retrySecondWrong );

					/* Delete the "from" part of a move */
					if( retryFirstWrong )
					{
						do
						{
							try
							{
								/* If the current item is a folder, we have to verify that it is
								 * actually empty before deleting it. If it isn't empty, we pass.
								 * */
								bool isDeletable = true;
								
								if( pair.current is AbstractFolder )
								{
									// A source folder that still has children is left in place.
									// This happens when one of its children failed to move.
									if( ( ( AbstractFolder )pair.current ).GetItems( false ).Length != 0 )
										isDeletable = false;
								}
							
								if( isDeletable )
								{
									pair.current.DoDelete( session );
								}
							
								retrySecondWrong = false;
							}
							catch( ItemDoesNotExistException )
							{
								// We do not consider this an error if the item does not exist
								retrySecondWrong = false;
							}
							catch( Exception except )
							{
								retrySecondWrong = session.OnException( except ); 
							}
						}
						while( retrySecondWrong );
					}
					
					// As in ListCopyTo, file progress is closed whether or not the copy and delete
					// succeeded.
					if( pair.current is AbstractFile)
						session.OnBytesCompleted();
				}
			}
			while( pair != null );


			return lastPair.target;
		}

		/// <summary>
		/// Full name of this item.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return this.FullName;
		}

		/// <summary>
		/// Copies all properties (date, times and attributes) to a destination item. Non filtered.
		/// </summary>
		/// <param name="targetItem"></param>
		public void ApplyPropertiesTo( FileSystemItem targetItem )
		{
			FileSystemEvents events = new FileSystemEvents();
			this.ApplyPropertiesTo( events, null, targetItem );
		}

		/// <summary>
		/// Copies all properties (date, times and attributes) to a destination item using
		/// custom events. Non filtered.
		/// </summary>
		/// <param name="events"></param>
		/// <param name="userData"></param>
		/// <param name="targetItem"></param>
		public void ApplyPropertiesTo( FileSystemEvents events, object userData, FileSystemItem targetItem )
		{
			if( events == null )
				throw new ArgumentNullException( "events" );

			if( targetItem == null )
				throw new ArgumentNullException( "targetItem" );
			
			if( this is AbstractFolder 
				&& ( ( AbstractFolder )this ).IsRoot )
				throw new ItemIsRootFolderException( this );

			if( targetItem is AbstractFolder 
				&& ( ( AbstractFolder )targetItem ).IsRoot )
				throw new ItemIsRootFolderException( targetItem );

			// The read-only check on the target runs before anything is queued, so nothing on a
			// read-only target is touched.
			if( ( targetItem.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
				throw new ItemIsReadOnlyException( targetItem );
			
			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );
				
				using( new AutoBatchUpdate( targetItem.RootFolder, events, userData ) )
				{
					// Only this item and its target are queued; properties are not applied
					// recursively to folder contents.
					session.OnNewItemToProcess( this, targetItem );
					
					ItemPair pair;
					do
					{
						pair = session.GetNextItemPair( false );
						if( pair != null )
						{
							pair.current.DoApplyPropertiesTo( session, pair.target );
						}
					}
					while( pair != null );
				}
			}
			catch( Exception except )
			{
				throw PrepareException( except );
			}
		}
		
		#endregion

		#region Protected Do methods

		protected virtual char[] InvalidChars
		{
			get
			{
				// This is the platform's invalid path character list. Derived item types can
				// narrow or widen what the Name setter rejects.
				return Path.InvalidPathChars;
			}
		}
		
		/// <summary>
		/// Whether the item supports attributes. Some item types may not
		/// and root folders do not.
		/// </summary>
		protected virtual bool DoHasAttributes
		{
			get
			{
				// The default allows attributes on every item except a root folder. The public
				// HasAttributes throws on a root before it ever reaches this.
				if( this is AbstractFolder
					&& ( ( AbstractFolder )this ).IsRoot )
					return false;
				return true;
			}
		}

		/// <summary>
		/// Whether the item supports a creation date/time. Some item types may 
		/// not and root folders do not.
		/// </summary>
		protected virtual bool DoHasCreationDateTime
		{
			get
			{
				if( this is AbstractFolder
					&& ( ( AbstractFolder )this ).IsRoot )
					return false;
				return true;
			}
		}

		/// <summary>
		/// Whether the item supports a last write date/time. Some item types may 
		/// not and root folders do not.
		/// </summary>
		protected virtual bool DoHasLastWriteDateTime
		{
			get
			{
				if( this is AbstractFolder
					&& ( ( AbstractFolder )this ).IsRoot )
					return false;
				return true;
			}
		}
		
		/// <summary>
		/// Whether the item supports a last access date/time. Some item types may 
		/// not and root folders do not.
		/// </summary>
		protected virtual bool DoHasLastAccessDateTime
		{
			get
			{
				if( this is AbstractFolder
					&& ( ( AbstractFolder )this ).IsRoot )
					return false;
				return true;
			}
		}

		/// <summary>
		/// The default accepts any date. Overrides can throw to reject dates the underlying store
		/// cannot hold, and they run before anything is written.
		/// </summary>
		protected virtual void EnsureDateIsValid( DateTime value )
		{

		}
		
		/// <summary>
		/// Copies all properties (date and times) to a destination item. Will not work if
		/// the item does not have date or times mounted or those are read only.
		/// </summary>
		/// <param name="session"></param>
		/// <param name="targetItem"></param>
		protected virtual void DoApplyPropertiesTo( FileSystemEventsSession session, FileSystemItem targetItem )
		{
			// Copies times and attributes 
			if( targetItem.HasCreationDateTime 
				&& this.HasCreationDateTime )
				targetItem.CreationDateTime = this.CreationDateTime;
			
			// Each property is copied only when both sides support it, so unlike setting it
			// directly, an unsupported property is skipped rather than raising an exception.
			if( targetItem.HasLastAccessDateTime
				&& this.HasLastAccessDateTime )
				targetItem.LastAccessDateTime = this.LastAccessDateTime;
				
			if( targetItem.HasLastWriteDateTime
				&& this.HasLastWriteDateTime )
				targetItem.LastWriteDateTime = this.LastWriteDateTime;
	
			// Attributes are set last, after the dates, because the date setters refuse a
			// read-only target. Copying a ReadOnly attribute any earlier would block the date
			// updates.
			if( targetItem.HasAttributes 
				&& this.HasAttributes )
				targetItem.Attributes = this.Attributes;
		}

		protected virtual void BuildListForCreate( FileSystemEventsSession session )
		{
			/* For the Create methods, since in 99% of cases the destination ancestry
				* won't exist, we need to work the opposite way. The goal is to find
				* all ancestors that don't exist, in reverse order, so we can
				* create the folders in that order.
				*/
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			
			// The walk starts with this item and moves up through parents, stopping at the first
			// ancestor that already exists. That ancestor is not queued.
			FileSystemItem item = this;
			do
			{
				// If every ancestor up to the root is missing, the walk reaches the root and
				// throws, because a root can never be created.
				if( item is AbstractFolder
					&& ( ( AbstractFolder )item ).IsRoot )
					throw new ItemIsRootFolderException( 
						"An attempt was made to create a root folder. If the root folder is a removable drive, make sure a disk is inserted.",
						item );

				// Inserting at the front reverses the walk. For a/b/c where only a exists, the
				// list becomes b then c, so parents are created first.
				list.Insert( 0, item );
				// Each item queued here, starting with this one, is assumed not to exist. The loop
				// body runs before Exists is tested, so this item is queued even if it already
				// exists.
				item = item.ParentFolder;
				
			} while( item.Exists == false );
			
			foreach( FileSystemItem item2 in list )
				session.OnNewItemToProcess( item2, null );
		}
	
		#endregion Protected Do methods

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
				// An item already attached deeper in the call chain is kept, so the innermost item
				// stays the one reported.
				if( fsException.Item == null )
					fsException.Item = this;

				return fsException;
			}
			else
			{
				// Exceptions that the helpers class as public pass through unchanged; any other
				// exception is wrapped so the caller still learns which item failed.
				if( ExceptionFilter.IsPublicException( except ) )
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
