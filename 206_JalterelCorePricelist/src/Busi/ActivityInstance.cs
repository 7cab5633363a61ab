/*
 * Bundles one activity code with its table entry, prices, item activity and assemblies as plain
 * settable properties.
 */
namespace Jalterel.Core.Pricelist.Busi
{
	public class ActivityInstance
	{
		public string Act															{ get; set; }
		public bool Empty															{ get; set; }
		public bool Unused															{ get; set; }
		public ActivityInfo Info													{ get; set; }
		public ItemActivityPrices Prices											{ get; set; }
		public IItemActivityDoc ItemActivity										{ get; set; }
		public AssemblyList AsmList													{ get; set; }
	}
}
