namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// Defines the action to take with duplicate items while pasting.
	/// </summary>
	public enum PasteDuplicates
	{
		/// <summary>
		/// Duplicates are to be handled determined by Default.
		/// </summary>
		Prompt,
		/// <summary>
		/// Duplicates are to be cloned in the target catalog.
		/// </summary>
		Clone,
		/// <summary>
		/// Duplicates are to replace those already existing in the target catalog.
		/// </summary>
		Replace,
		/// <summary>
		/// Duplicates are to be skipped.
		/// </summary>
		Skip
	}
}
