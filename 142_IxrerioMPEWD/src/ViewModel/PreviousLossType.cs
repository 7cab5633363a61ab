namespace Ixrerio.MP.EWD.ViewModel
{
	/// <summary>
	/// Source of a previous loss, used to tell Iso data from IXRERIO data.
	/// </summary>
	public enum PreviousLossType
	{
		/// <summary>
		/// Represents the previous loss as coming from Iso.
		/// </summary>
		Iso,

		/// <summary>
		/// Represents the previous loss as coming from IXRERIO.
		/// </summary>
		Ixrerio
	}
}
