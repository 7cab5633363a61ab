/*
 * Maps a boolean to the general yes or no display string; the helper is static, and the
 * constructor does nothing.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.ResourceStrings.General;

namespace Jalterel.Core.Pricelist.Busi
{
	public class Strings
	{
		public Strings ()
		{
		}

        public static string GetYesNoDisplay(bool condition)
        {
            return condition ? GeneralStrings.YES : GeneralStrings.NO;
        }
	}
}
