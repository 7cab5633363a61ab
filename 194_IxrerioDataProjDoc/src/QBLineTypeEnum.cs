/*
 * Line types numbered from FULL_CATEGORY = 0; BSC is 9 and XACT_CONTENTS_ITEMS 10.
 */
namespace Ixrerio.Data.ProjDoc
{
	public enum QBLineTypeEnum
	{ 
		FULL_CATEGORY = 0,
		MATERIAL,
		EQUIPMENT,
		MARKET_CONDITIONS,
		DIRECT_COSTS,
		LABOR,
		LABOR_BURDEN,
        LABOR_BASE_WAGES,
        LABOR_OVERHEAD,
		BSC,
		XACT_CONTENTS_ITEMS
    }
}
