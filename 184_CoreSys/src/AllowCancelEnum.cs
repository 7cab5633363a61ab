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
		Inherited
	} // AllowCancelEnum
}
