/*
 * Tracks progress for one zip operation on behalf of a ZipEvents instance and decides when to
 * raise each of its events. Three ProgressionInfo counters are created once and handed to reusable
 * event-args objects, so every raise of a given event passes the same args instance with updated
 * counts. Callers set totals with the Initialize methods, report work through the On...Progression
 * methods, then call the matching Completion method to send a final event. Each raise first checks
 * the matching Wants property, copies the session's user data into the args and back afterwards so
 * a handler can change it, and wraps handler exceptions in TargetInvocationException. Byte events
 * are throttled to one per 64 KiB block crossed plus one when Percent reports 100.
 */
using System;
using System.Reflection;
using Xceed.FileSystem;

namespace FenraTor
{
	/// <summary>
	/// A FileSystemEventsSession for the <see cref="FenraTor.ZipEvents" /> class.
	/// </summary>
	public class ZipEventsSession : Xceed.FileSystem.FileSystemEventsSession
	{
		/// <summary>
		/// Created in the constructor and reused for every raise, so a handler that keeps this
		/// object will see its values change on later events.
		/// </summary>
		protected Xceed.FileSystem.ItemProgressionEventArgs m_readingZipItemProgressionArgs = null;

		protected Xceed.FileSystem.ByteProgressionEventArgs m_buildingZipByteProgressionArgs = null;

		protected Xceed.FileSystem.ItemProgressionEventArgs m_buildingZipItemProgressionArgs = null;

		protected Xceed.FileSystem.ByteProgressionEventArgs m_copyingZipByteProgressionArgs = null;

		protected Xceed.FileSystem.ByteProgressionEventArgs m_gatheringZipContentByteProgressionArgs = null;

		protected ZipEvents m_zipEvents = null;

		/// <summary>
		/// The same three counter instances are given to every args object built in the
		/// constructor, so reading, building and gathering progress all draw on these counters.
		/// </summary>
		protected Xceed.FileSystem.ProgressionInfo m_zipCurrentFileBytes = null;

		protected Xceed.FileSystem.ProgressionInfo m_zipAllFilesBytes = null;

		protected Xceed.FileSystem.ProgressionInfo m_zipAllItems = null;

		protected internal ZipEventsSession( ZipEvents events, object sender, object userData )
			: base( events, sender, userData )
		{
			m_zipEvents = events;
			m_zipCurrentFileBytes = new ProgressionInfo();
			m_zipAllFilesBytes = new ProgressionInfo();
			m_zipAllItems = new ProgressionInfo();

			m_readingZipItemProgressionArgs = new Xceed.FileSystem.ItemProgressionEventArgs( m_zipAllItems );
			m_buildingZipByteProgressionArgs = new Xceed.FileSystem.ByteProgressionEventArgs( m_zipCurrentFileBytes, m_zipAllFilesBytes );
			m_buildingZipItemProgressionArgs = new Xceed.FileSystem.ItemProgressionEventArgs( m_zipAllItems );
			m_copyingZipByteProgressionArgs = new Xceed.FileSystem.ByteProgressionEventArgs( m_zipCurrentFileBytes, m_zipAllFilesBytes );
			m_gatheringZipContentByteProgressionArgs = new Xceed.FileSystem.ByteProgressionEventArgs( m_zipCurrentFileBytes, m_zipAllFilesBytes );
		}

		public ZipEvents Events
		{
			get
			{
				return m_zipEvents;
			}
		}


		/// <summary>
		/// Resets the processed count so the item counter starts from zero for a new pass; call it
		/// before the first item event.
		/// </summary>
		public void InitializeTotalItems( long totalItems )
		{
			m_zipAllItems.Processed = 0;
			m_zipAllItems.Total = totalItems;
		}


		public void InitializeTotalBytes( long totalBytes )
		{
			m_zipAllFilesBytes.Processed = 0;
			m_zipAllFilesBytes.Total = totalBytes;
		}

		public void InitializeCurrentTotalBytes( long totalBytes )
		{
			m_zipCurrentFileBytes.Processed = 0;
			m_zipCurrentFileBytes.Total = totalBytes;
		}

		/// <summary>
		/// Processed is advanced only when a handler wants this event, and only after the handler
		/// returns, so for the first item the handler sees Processed as 0.
		/// </summary>
		public void OnReadingZipItemProgression( Xceed.FileSystem.FileSystemItem currentItem )
		{
			if( m_zipEvents.WantsReadingZipItemProgression )
			{
				m_readingZipItemProgressionArgs.CurrentItem = currentItem;
				m_readingZipItemProgressionArgs.UserData = m_userData;

				try
				{
					m_zipEvents.OnReadingZipItemProgression( m_sender, m_readingZipItemProgressionArgs );
				}
				catch( Exception e )
				{
					// Any handler exception is rethrown with the original as its InnerException.
					throw new TargetInvocationException( e );
				}

				// Copy the possibly changed user data back so the next event of any kind carries
				// it.
				m_userData = m_readingZipItemProgressionArgs.UserData;

				// Increment the total processed items.
				m_zipAllItems.Processed += 1;
			}
		}


		public void OnBuildingZipItemProgression( Xceed.FileSystem.FileSystemItem currentItem )
		{
			if( m_zipEvents.WantsBuildingZipItemProgression )
			{
				m_buildingZipItemProgressionArgs.CurrentItem = currentItem;
				m_buildingZipItemProgressionArgs.UserData = m_userData;

				try
				{
					m_zipEvents.OnBuildingZipItemProgression( m_sender, m_buildingZipItemProgressionArgs );
				}
				catch( Exception e )
				{
					throw new TargetInvocationException( e );
				}

				m_userData = m_buildingZipItemProgressionArgs.UserData;

				// Increment the total processed items.
				m_zipAllItems.Processed += 1;
			}
		}

		public void OnBuildingZipByteProgression( long increment )
		{
			if( m_zipEvents.WantsBuildingZipByteProgression )
			{
				// In the beginning, we will raise one event with zero data.
				m_buildingZipByteProgressionArgs.UserData = m_userData;
				// A call with increment 0 while nothing has been processed raises one event with
				// zero progress, letting handlers show a starting state.
				if( ( increment == 0 ) && ( m_zipCurrentFileBytes.Processed == 0 ) )
				{
					try
					{
						m_zipEvents.OnBuildingZipByteProgression( m_sender, m_buildingZipByteProgressionArgs );
					}
					catch( Exception e )
					{
						throw new TargetInvocationException( e );
					}
				}

				// rangeSize is the 64 KiB block index before adding the increment; for example
				// Processed 60000 gives 0, and adding 10000 gives 70000 / 65536 = 1, so the event
				// is raised, while a further 1000 bytes stays in block 1 and raises nothing.
				int rangeSize = (int)( m_zipCurrentFileBytes.Processed / 65536 );

				m_zipCurrentFileBytes.Processed += increment;
				m_zipAllFilesBytes.Processed += increment;

				// The Percent test sends a final event when the file ends inside a block without
				// crossing a boundary.
				if( ( ( m_zipCurrentFileBytes.Processed / 65536 ) > rangeSize ) ||
					( m_zipCurrentFileBytes.Percent == 100 ) )
				{
					try
					{
						m_zipEvents.OnBuildingZipByteProgression( m_sender, m_buildingZipByteProgressionArgs );
					}
					catch( Exception e )
					{
						throw new TargetInvocationException( e );
					}
				}
				m_userData = m_buildingZipByteProgressionArgs.UserData;
			}
		}

		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		[Obsolete( "This should no longer be called as the zip file is now created directly in its final destination. You can override OnGatheringZipContentByteProgression to retrieve progress information during the step preceding the creation of the zip file." )]
		public void OnCopyingZipByteProgression( long increment )
		{
			// Same throttling as the building variant, but handler exceptions here reach the
			// caller without being wrapped.
			if( m_zipEvents.WantsCopyingZipByteProgression )
			{
				// In the beginning, we will raise one event with zero data.
				if( ( increment == 0 ) && ( m_zipCurrentFileBytes.Processed == 0 ) )
				{
					m_zipEvents.OnCopyingZipByteProgression( m_sender, m_copyingZipByteProgressionArgs );
				}

				int rangeSize = (int)( m_zipCurrentFileBytes.Processed / 65536 );

				m_zipCurrentFileBytes.Processed += increment;
				m_zipAllFilesBytes.Processed += increment;

				m_copyingZipByteProgressionArgs.UserData = m_userData;

				if( ( ( m_zipCurrentFileBytes.Processed / 65536 ) > rangeSize ) ||
					( m_zipCurrentFileBytes.Percent == 100 ) )
				{
					m_zipEvents.OnCopyingZipByteProgression( m_sender, m_copyingZipByteProgressionArgs );
				}

				m_userData = m_copyingZipByteProgressionArgs.UserData;
			}
		}

		public void OnGatheringZipContentByteProgression( long increment )
		{
			if( m_zipEvents.WantsGatheringZipContentByteProgression )
			{
				m_gatheringZipContentByteProgressionArgs.UserData = m_userData;
				// In the beginning, we will raise one event with zero data.
				if( ( increment == 0 ) && ( m_zipCurrentFileBytes.Processed == 0 ) )
				{
					try
					{
						m_zipEvents.OnGatheringZipContentByteProgression( m_sender, m_gatheringZipContentByteProgressionArgs );
					}
					catch( Exception e )
					{
						throw new TargetInvocationException( e );
					}
				}

				int rangeSize = (int)( m_zipCurrentFileBytes.Processed / 65536 );

				m_zipCurrentFileBytes.Processed += increment;
				m_zipAllFilesBytes.Processed += increment;

				if( ( ( m_zipCurrentFileBytes.Processed / 65536 ) > rangeSize ) ||
					( m_zipCurrentFileBytes.Percent == 100 ) )
				{
					try
					{
						m_zipEvents.OnGatheringZipContentByteProgression( m_sender, m_gatheringZipContentByteProgressionArgs );
					}
					catch( Exception e )
					{
						throw new TargetInvocationException( e );
					}
				}
				m_userData = m_gatheringZipContentByteProgressionArgs.UserData;
			}
		}


		/// <summary>
		/// Raises one closing event carrying the last item, but only if at least one item was
		/// counted, then clears the current and target items so the reused args start empty.
		/// </summary>
		public void OnBuildingZipItemCompletion()
		{
			if( m_zipEvents.WantsBuildingZipItemProgression )
			{
				if( m_buildingZipItemProgressionArgs.AllItems.Processed > 0 )
				{
					m_buildingZipItemProgressionArgs.UserData = m_userData;

					try
					{
						m_zipEvents.OnBuildingZipItemProgression( m_sender, m_buildingZipItemProgressionArgs );
					}
					catch( Exception e )
					{
						throw new TargetInvocationException( e );
					}

					m_buildingZipItemProgressionArgs.CurrentItem = null;
					m_buildingZipItemProgressionArgs.TargetItem = null;
					m_userData = m_buildingZipItemProgressionArgs.UserData;
				}
			}
		}

		public void OnReadingZipItemCompletion()
		{
			if( m_zipEvents.WantsReadingZipItemProgression )
			{
				if( m_readingZipItemProgressionArgs.AllItems.Processed > 0 )
				{
					m_readingZipItemProgressionArgs.UserData = m_userData;

					try
					{
						m_zipEvents.OnReadingZipItemProgression( m_sender, m_readingZipItemProgressionArgs );
					}
					catch( Exception e )
					{
						throw new TargetInvocationException( e );
					}

					m_readingZipItemProgressionArgs.CurrentItem = null;
					m_readingZipItemProgressionArgs.TargetItem = null;
					m_userData = m_readingZipItemProgressionArgs.UserData;
				}
			}
		}

		public void OnCopyingZipByteCompletion()
		{
			// Always throws; nothing can report this stage any more.
			throw new Xceed.FileSystem.FileSystemInternalException("The CopyingZipByteCompletion event is now obsolete and should not be raised.");
		}

		/// <summary>
		/// Reports the remaining bytes as one increment so the counter reaches its total; with
		/// Total 100000 and Processed 70000 it sends 30000, and the event fires only because
		/// Percent then reports 100, since 100000 / 65536 stays in block 1. Nothing is sent when
		/// Processed already equals or exceeds Total.
		/// </summary>
		public void OnGatheringZipContentByteCompletion()
		{
			if( ( m_zipCurrentFileBytes.Total - m_zipCurrentFileBytes.Processed ) > 0 )
			{
				OnGatheringZipContentByteProgression( m_zipCurrentFileBytes.Total - m_zipCurrentFileBytes.Processed );
			}
		}


		/// <summary>
		/// Same top-up as the gathering completion, routed through the building byte event.
		/// </summary>
		public void OnBuildingZipByteCompletion()
		{
			if( ( m_zipCurrentFileBytes.Total - m_zipCurrentFileBytes.Processed ) > 0 )
			{
				OnBuildingZipByteProgression( m_zipCurrentFileBytes.Total - m_zipCurrentFileBytes.Processed );
			}
		}

		/// <summary>
		/// The caller supplies the args; the session fills in its current item, target item and
		/// user data before raising, and keeps any user data the handler sets.
		/// </summary>
		public void OnDiskRequired( DiskRequiredEventArgs e )
		{
			if( m_zipEvents.WantsDiskRequired )
			{
				e.CurrentItem = m_currentItem;
				e.TargetItem = m_targetItem;
				e.UserData = m_userData;

				try
				{
					m_zipEvents.OnDiskRequired( m_sender, e );
				}
				catch( Exception ex )
				{
					throw new TargetInvocationException( ex );
				}

				m_userData = e.UserData;
			}
		}
	}
}
