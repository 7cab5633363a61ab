/*
 * Holds one assembly entry; IsEqual compares all three fields by value, with ordinal string
 * equality and exact double comparison.
 */
using Jalterel.Core.Pricelist.Busi;

namespace Jalterel.Core.Pricelist.Busi
{
	public struct AssemblyContents
	{
		public string component;
		public double directYield;
		public string supportingEvent;
		
		public bool IsEqual(AssemblyContents peer)
		{
			if (component == peer.component			&& 
					directYield == peer.directYield		&& 
					supportingEvent == peer.supportingEvent	)
				return true;
			return false;
		}
	}

}
