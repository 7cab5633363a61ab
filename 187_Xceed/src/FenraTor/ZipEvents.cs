using System;

namespace FenraTor
{
	/// <summary>
	/// <c>ZipEvents</c> is the class that contains all events specific to the <c>ZipStore</c>.
	/// If you are interested in such events, you must create a class derived from <c>ZipEvents</c>.
	/// </summary>
	/// <remarks>
	/// ZipEvents also support a set of protected methods,
	/// override them in order to use the events as virtual methods.
	/// If you override any of those methods, don't forget to call the base method to ensure
	/// that all parameters of the event args are validated.
	/// </remarks>
	public class ZipEvents : Xceed.FileSystem.FileSystemEvents
	{
		/// <summary>
		/// Add a method to the invocation list that will be called when reading the files, folders and root folders within a zip file.
		/// </summary>
		public event ReadingZipItemProgressionEventHandler ReadingZipItemProgression;

		/// <summary>
		/// Add a method to the invocation list that will be called when building a new zip file.
		/// </summary>
		public event BuildingZipItemProgressionEventHandler BuildingZipItemProgression;

		/// <summary>
		/// Add a delegate to the invocation list that will be called when building zip files.
		/// </summary>
		public event BuildingZipByteProgressionEventHandler BuildingZipByteProgression;

		/// <summary>
		/// Add a delegate to the invocation list that will be called when writing zip files.
		/// </summary>
		/// <remarks>
		/// This event is considered to be obsolete and is no longer raised as the zip file is now created directly in its final destination. You can use the GatheringZipContentByteProgression event to retrieve progress information during the step preceding the creation of the zip file.
		/// </remarks>
		[Obsolete( "This event is no longer raised as the zip file is now created directly in its final destination. You can use the GatheringZipContentByteProgression event to retrieve progress information during the step preceding the creation of the zip file." )]
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public event CopyingZipByteProgressionEventHandler CopyingZipByteProgression;

		/// <summary>
		/// Add a delegate to the invocation list that will be called when gathering the content of a zip file.
		/// </summary>
		public event GatheringZipContentByteProgressionEventHandler GatheringZipContentByteProgression;

		/// <summary>
		/// Add a method to the invocation list that will be called when the <c>ZipStore</c> needs the next or previous disks for a spanned volume.
		/// </summary>
		public event DiskRequiredEventHandler DiskRequired;

		/// <summary>
		/// Create a <c>FileSystemEventsSession</c>.
		/// </summary>
		/// <param name="sender">The object that sent the event (the <c>ZipStore</c>).</param>
		/// <param name="userData">Data passed by the user to the <c>ZipEvents</c>.</param>
		public override Xceed.FileSystem.FileSystemEventsSession CreateSession( object sender, object userData )
		{
			// Each call returns a new session bound to this ZipEvents, so item and byte counters
			// start fresh for every operation and are never shared between sessions.
			return new ZipEventsSession( this, sender, userData );
		}

		/// <summary>
		/// The <see cref="FenraTor.ZipEvents.ReadingZipItemProgression" /> event was used within the <see cref="FenraTor.ZipEvents" />.
		/// </summary>
		protected internal virtual bool WantsReadingZipItemProgression
		{
			get
			{
				// The Wants properties let a session skip building event args and bookkeeping when
				// nobody listens; an override returning true makes the session raise the event
				// even with no subscribers.
				return this.ReadingZipItemProgression != null;
			}
		}

		/// <summary>
		/// The <see cref="FenraTor.ZipEvents.BuildingZipItemProgression" /> event was used within the <see cref="FenraTor.ZipEvents" />.
		/// </summary>
		protected internal virtual bool WantsBuildingZipItemProgression
		{
			get
			{
				return this.BuildingZipItemProgression != null;
			}
		}

		/// <summary>
		/// The <see cref="FenraTor.ZipEvents.BuildingZipByteProgression" /> event was used within the <see cref="FenraTor.ZipEvents" />.
		/// </summary>
		protected internal virtual bool WantsBuildingZipByteProgression
		{
			get
			{
				return this.BuildingZipByteProgression != null;
			}
		}

		/// <summary>
		/// The <see cref="FenraTor.ZipEvents.CopyingZipByteProgression" /> event was used within the <see cref="FenraTor.ZipEvents" />.
		/// </summary>
		protected internal virtual bool WantsCopyingZipByteProgression
		{
			get
			{
				// Sessions test this before calling the obsolete raiser, so an overriding class
				// that still returns true keeps receiving copy progress.
				return this.CopyingZipByteProgression != null;
			}
		}

		/// <summary>
		/// The <see cref="FenraTor.ZipEvents.GatheringZipContentByteProgression" /> event was used within the <see cref="FenraTor.ZipEvents" />.
		/// </summary>
		protected internal virtual bool WantsGatheringZipContentByteProgression
		{
			get
			{
				return this.GatheringZipContentByteProgression != null;
			}
		}

		/// <summary>
		/// The <see cref="FenraTor.ZipEvents.DiskRequired" /> event was used within the <see cref="FenraTor.ZipEvents" />.
		/// </summary>
		protected internal virtual bool WantsDiskRequired
		{
			get
			{
				return this.DiskRequired != null;
			}
		}

		/// <summary>
		/// Throw the <see cref="FenraTor.ZipEvents.ReadingZipItemProgression" /> event.
		/// </summary>
		/// <remarks>
		/// If you override this method, you should call the base method to ensure that all parameters of the event args are validated.
		/// </remarks>
		/// <param name="sender"> The object that sent the event.</param>
		/// <param name="e"> A <see cref="Xceed.FileSystem.ItemProgressionEventArgs" /> in which to pass the event info.</param>
		protected internal virtual void OnReadingZipItemProgression( object sender, Xceed.FileSystem.ItemProgressionEventArgs e )
		{
			// Validation runs before the null check, so bad parameters are caught even when no
			// handler is attached; an override that skips the base call skips this check.
			this.ValidateParams( sender, e );

			if( this.ReadingZipItemProgression != null )
			{
				// The field is read twice without a local copy, so a handler removed on another
				// thread between the test and the call could leave a null delegate to invoke.
				this.ReadingZipItemProgression( sender, e );
			}
		}

		/// <summary>
		/// Throw the <see cref="FenraTor.ZipEvents.BuildingZipItemProgression" /> event.
		/// </summary>
		/// <remarks>
		/// If you override this method, you should call the base method to ensure that all parameters of the event args are validated.
		/// </remarks>
		/// <param name="sender"> The object that sent the event.</param>
		/// <param name="e"> A <see cref="Xceed.FileSystem.ItemProgressionEventArgs " /> in which to pass the event info.</param>
		protected internal virtual void OnBuildingZipItemProgression( object sender, Xceed.FileSystem.ItemProgressionEventArgs e )
		{
			this.ValidateParams( sender, e );

			if( this.BuildingZipItemProgression != null )
			{
				this.BuildingZipItemProgression( sender, e );
			}
		}

		/// <summary>
		/// Throw the <see cref="FenraTor.ZipEvents.BuildingZipByteProgression" /> event.
		/// </summary>
		/// <remarks>
		/// If you override this method, you should call the base method to ensure that all parameters of the event args are validated.
		/// </remarks>
		/// <param name="sender"> The object that sent the event.</param>
		/// <param name="e"> A <see cref="Xceed.FileSystem.ByteProgressionEventArgs" /> in which to pass the event info.</param>
		protected internal virtual void OnBuildingZipByteProgression( object sender, Xceed.FileSystem.ByteProgressionEventArgs e )
		{
			this.ValidateParams( sender, e );

			if( this.BuildingZipByteProgression != null )
			{
				this.BuildingZipByteProgression( sender, e );
			}
		}

		/// <summary>
		/// Throw the <see cref="FenraTor.ZipEvents.CopyingZipByteProgression" /> event.
		/// </summary>
		/// <remarks>
		/// If you override this method, you should call the base method to ensure that all parameters of the event args are validated.
		/// </remarks>
		/// <param name="sender"> The object that sent the event.</param>
		/// <param name="e"> A <see cref="Xceed.FileSystem.ByteProgressionEventArgs" /> in which to pass the event info.</param>
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		[Obsolete( "This method should no longer be called as the zip file is now created directly in its final destination. You can override OnGatheringZipContentByteProgression to retrieve progress information during the step preceding the creation of the zip file." )]
		protected internal virtual void OnCopyingZipByteProgression( object sender, Xceed.FileSystem.ByteProgressionEventArgs e )
		{
			// Kept for derived classes that still override it; session code reaches it only
			// through the obsolete session method.
			this.ValidateParams( sender, e );

			if( this.CopyingZipByteProgression != null )
			{
				this.CopyingZipByteProgression( sender, e );
			}
		}

		/// <summary>
		/// Throw the <see cref="FenraTor.ZipEvents.GatheringZipContentByteProgression" /> event.
		/// </summary>
		/// <remarks>
		/// If you override this method, you should call the base method to ensure that all parameters of the event args are validated.
		/// </remarks>
		/// <param name="sender"> The object that sent the event.</param>
		/// <param name="e"> A <see cref="Xceed.FileSystem.ByteProgressionEventArgs" /> in which to pass the event info.</param>
		protected internal virtual void OnGatheringZipContentByteProgression( object sender, Xceed.FileSystem.ByteProgressionEventArgs e )
		{
			this.ValidateParams( sender, e );

			if( this.GatheringZipContentByteProgression != null )
			{
				this.GatheringZipContentByteProgression( sender, e );
			}
		}

		/// <summary>
		/// Throw the <see cref="FenraTor.ZipEvents.DiskRequired" /> event.
		/// </summary>
		/// <remarks>
		/// If you override this method, you should call the base method to ensure that all parameters of the event args are validated.
		/// </remarks>
		/// <param name="sender"> The object that sent the event.</param>
		/// <param name="e"> A <see cref="FenraTor.DiskRequiredEventArgs" /> in which to pass the event info.</param>
		protected internal virtual void OnDiskRequired( object sender, DiskRequiredEventArgs e )
		{
			// DiskRequired handlers receive args that the session has already filled with the
			// current item, target item and user data.
			this.ValidateParams( sender, e );

			if( this.DiskRequired != null )
			{
				// Handlers answer through the args object itself, since the session reads UserData
				// back from it after this returns.
				this.DiskRequired( sender, e );
			}
		}
	}
}
