namespace Core.Sys
{
	/// <summary>
	/// Definition of enumeration that indicates allow cancel is Yes or No or Inherited
	/// </summary>
	public enum AllowCancelEnum
	{
		/// <summary>
		/// Allow cancel
		/// </summary>
		Yes = 0,
		/// <summary>
		/// Not allow cancel
		/// </summary>
		No,
		/// <summary>
		/// Inherite the status from theparent
		/// </summary>
		Inherited,
		// Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
		AllowCancelAfterXSeconds = 3,
		Indeterminate = 4,
		// Named by 109 (Core.UI) for members this enum holds under another name; added at the end as the same numbers, no number moved.
		True = Yes,
		NoDecision = Inherited,
	} // AllowCancelEnum
}
