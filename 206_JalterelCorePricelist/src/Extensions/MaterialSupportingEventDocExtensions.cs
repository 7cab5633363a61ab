/*
 * Copies the ID, code, description and rate of one material supporting event onto another.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class MaterialSupportingEventDocExtensions
	{
		public static void CopyTo(this IMaterialSupportingEventDoc source, IMaterialSupportingEventDoc dest)
		{
			dest.ID = source.ID;
			dest.Code = source.Code;
			dest.Desc = source.Desc;
			dest.Rate = source.Rate;
		}
	}
}
