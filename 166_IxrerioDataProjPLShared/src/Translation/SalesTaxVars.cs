/*
 * Returns a new list of the four RS sales-tax base names on each call, so callers may change it.
 */
using System.Collections.Generic;
using Core.Sys.NoRes;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjPLShared.Translation
{
	public static class SalesTaxVars
	{
		[NotNull]
		public static List<string> GetValidVars()
		{
			return new List<string>
			{
				RS.ST_BASE_LBR,
				RS.ST_BASE_MAT,
				RS.ST_BASE_EQU,
				RS.ST_BASE_TOTAL
			};
		}
	}
}
