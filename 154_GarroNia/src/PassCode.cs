/*
 * Produces a key's CRC, computed with the level, as eight uppercase hex digits, zero-padded on the
 * left.
 */
using System;

namespace GarroNia
{
	internal class PassCode
	{
		public static string GetFromKey(string key, int level)
		{
			var returnVal = Convert.ToString(CRCClass.GetCRC(key, (uint) level), 16);
			while (returnVal.Length < 8) returnVal = "0" + returnVal;
			return returnVal.ToUpper();
		}

	}
}
