/*
 * Returns an array of the first four ItemTypeEnum values, 0 through 3, in numeric order.
 */
namespace Jalterel.Core.Pricelist.Extensions {
	public static class PaletteItemDocExtensions {
		public static ItemTypeEnum[] GetPLSearchTypes()
		{
			int max = 3;
			ItemTypeEnum[] result = new ItemTypeEnum[max + 1];
			for (int loop = 0; loop <= max; loop++)
			{
				result[loop] = (ItemTypeEnum)loop;
			}
			return result;
		}
	}
}
