using System;

namespace Ixrerio.Busi.ThirdParty
{
	/// <summary>
	/// Describes an account type that can be selected in quickbooks.
	/// </summary>
	public struct QBAccountStruct
	{
		/// <summary>
		/// A default instance leaves this null, the type zero, untaxed.
		/// </summary>
		public string _szDesc;
		public System.Int32 _acctType;
		public Boolean _isTaxable;
	}
}
