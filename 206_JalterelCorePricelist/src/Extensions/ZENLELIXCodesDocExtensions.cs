/*
 * Finds a code document by its string ID. The integer overload pads values below 10 with a leading
 * zero before matching exactly, so 7 looks up "07" and 12 looks up "12".
 */
using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class ZENLELIXCodesDocExtensions
	{
		public static bool Get( this ICSICodesDoc self, int id, out ICSICodeDoc doc )
		{
			string sID = "";
			if( id < 10 )
				sID += "0";
			sID += id;

			doc = self.Items.FirstOrDefault( t => t.ID == sID );
			return doc != null;
		}

		public static bool Get( this ICSICodesDoc self, string id, out ICSICodeDoc doc )
		{
			doc = self.Items.FirstOrDefault( t => t.ID == id );
			return doc != null;
		}
	}
}
