namespace Sketch.CoreInterface
{
	/// <summary>
	/// A level is both a document object and a named group in the grouping tree.
	/// </summary>
	public interface ILevel : IDocumentObject,
		INamed,
		IGroup
	{
		/// <summary>
		/// Height of the level above the base.
		/// </summary>
		double LevelElevation { get; }

		/// <summary>
		/// returns the original size of the level's contents, if not explicitly
		/// resized by the user.
		/// </summary>
		void GetSize(out double x, out double y);

		bool IsEmpty();

		/// <summary>
		/// Rooms are walked by GetFirstRoom then GetNextRoom, which returns false after the last
		/// room.
		/// </summary>
		IRoom GetFirstRoom();
		bool GetNextRoom(IRoom room);

		int GetWallCount();

		/// <summary>
		/// wallIndex runs from zero up to GetWallCount.
		/// </summary>
		byte[] GetWallPrintImage(SketchRect rect, int wallIndex, uint displayFlags);
		void GetWallPrintPDF(SketchRect rect, int wallIndex, uint displayFlags, object directContent, object directContentUnder);

		LevelRoofAnnotationInfo GetRoofAnnotationInfo();
	}
}
