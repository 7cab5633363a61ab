/*
 * Names four kinds of smart list: coverage codes, origins, reasons and types.
 */
namespace Ixrerio.MP.ClaimManager.Model
{
	public enum GenericSmartListType
	{
		CoverageCodeList,
		OriginList,
		ReasonList,
		TypeList,
	}
}
