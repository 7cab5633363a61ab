using System;
using Core.Sys;

namespace Ixrerio.Data
{
	/// <summary>
	/// Object of all of the user's access to the application
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class Access
	{
		#region Nested Enumerations

		/// <summary>
		/// This is used to say if the user has Read-Only access, Completed access, or Read-Write access
		/// </summary>
		public enum AccessType
		{
			/// <summary>
			/// The User can only have Read Access
			/// </summary>
			READ_ONLY,

			/// <summary>
			/// The User has completed access
			/// </summary>
			COMPLETED,

			/// <summary>
			/// The User has Read and Write access
			/// </summary>
			READ_WRITE,
			// Named by 197 (Ixrerio.MP.EW), which no version of the enum held; added at the end, no number moved.
			NONE,
			// Named by 074 (XV.UI: the results page's depreciation dialog), which no version of the enum held; added at the end, no number moved.
			CREATE_UPDATE,
			// Named by 046 (XV.UI.ManufacturedHome: the results page's depreciation dialog), which no version of the enum held; added at the end, no number moved.
			SERVICE,
		}
		#endregion

		#region Private Members
		#endregion
	}
}
