using System;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi
{
	/// <summary>
	/// This class is the ideal data structure to provide to the Contact Listing UI component
	/// to fully specify which client-side "summary view" contacts should be displayed.
	/// The data is initialized by "ContactLayout".
	/// </summary>
	public class ContactIdent
	{
		/// <summary>
		/// None marks an unused slot in the fixed-size array from ContactLayout.GetContacts.
		/// </summary>
		public AdminContactType Type;
		public string Label;
		public string InspectionName;
	}
}
