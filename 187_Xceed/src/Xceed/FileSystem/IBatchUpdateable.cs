namespace Xceed.FileSystem
{
	#region interface IBatchUpdateable
	/// <summary>
	/// An interface that is implemented by classes that can instantiate an <see cref="Xceed.FileSystem.FolderUpdateBatch"/> object.
	/// </summary>
	public interface IBatchUpdateable
	{
		///<overloads>
		/// <summary>
		/// Begins a batch update operation.
		/// </summary>
		///</overloads>
		///<summary>
		/// Begins a batch update operation.
		///</summary>
		///<exception cref="FileSystemException"/>
		void BeginUpdate();

		///<summary>
		/// Begins a batch update operation.
		///</summary>
		///<param name="events"><see cref="Xceed.FileSystem.FileSystemEvents"/> used to create a new <see cref="Xceed.FileSystem.FileSystemEventsSession"/> for the operation.</param>
		///<param name="userData">An object containing user defined data that should be passed with the new <see cref="Xceed.FileSystem.FileSystemEventsSession"/>.</param>
		///<exception cref="FileSystemException"/>
		void BeginUpdate( FileSystemEvents events, object userData );

		///<summary>
		/// Ends a batch update operation.
		///</summary>
		///<exception cref="FileSystemException"/>
		void EndUpdate();

		///<summary>
		/// Ends a batch update operation.
		///</summary>
		///<param name="events"><see cref="Xceed.FileSystem.FileSystemEvents"/> used to create a new <see cref="Xceed.FileSystem.FileSystemEventsSession"/> for the operation.</param>
		///<param name="userData">An object containing user defined data that should be passed with the new <see cref="Xceed.FileSystem.FileSystemEventsSession"/>.</param>
		///<exception cref="FileSystemException"/>
		void EndUpdate( FileSystemEvents events, object userData );
	}
	#endregion
}
