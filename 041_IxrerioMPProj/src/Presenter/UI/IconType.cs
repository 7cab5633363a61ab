namespace Ixrerio.MP.Proj.Presenter.UI
{
	/// <summary>
	/// Type of icon.
	/// </summary>
	public enum IconType
	{
		/// <summary>
		/// Folder.
		/// </summary>
		Folder,
		/// <summary>
		/// Dim.
		/// </summary>
		Dim,
		/// <summary>
		/// Sketch.
		/// </summary>
		Sketch
	}
}
