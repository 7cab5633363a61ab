/*
 * Holds the tag-collection names for similar, related and reference price-list searches.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	public static class ItemDocBaseConstants
	{
		public const string TAGCOL_NAME_PL_SIMILAR_SEARCH = "PLSIM";
		public const string TAGCOL_NAME_PL_RELATED_SEARCH = "PLREL";
		public const string TAGCOL_NAME_PL_REFERENCE_SEARCH = "PLREF";
	}
}
