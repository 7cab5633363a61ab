/*
 * Pairs a DeprecType value with the text shown for it; both stay settable after construction.
 */
using Jalterel.Core.Pricelist;
namespace Core.Data
{
	public class DepreciationViewAndType
	{
		public DepreciationViewAndType(DeprecType deprType, string display)
		{
			DepreciationType = deprType;
			DisplayString = display;
		}

		public DeprecType DepreciationType { get; set; }
		public string DisplayString { get; set; }
	}
}
