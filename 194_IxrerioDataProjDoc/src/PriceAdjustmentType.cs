/*
 * Adjustment targets numbered implicitly, MaterialCategory = 0 through MiscItems = 3.
 */
namespace Ixrerio.Data.ProjDoc
{
	public enum PriceAdjustmentType
	{
		MaterialCategory = 0,
		LaborComponent,
		SubcontractorCategory,
		MiscItems
    }
}
