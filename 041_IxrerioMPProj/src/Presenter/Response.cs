namespace Ixrerio.MP.Proj.Presenter
{
	/// <summary>
	/// Enum for Yes, No, and None
	/// </summary>
	public enum Response
	{
		/// <summary>
		/// The Yes option is selected.
		/// </summary>
		YES,
		/// <summary>
		/// The No option is selected
		/// </summary>
		NO,
		/// <summary>
		/// Neither the Yes nor the No options are selected.
		/// </summary>
		NONE
	}
}
