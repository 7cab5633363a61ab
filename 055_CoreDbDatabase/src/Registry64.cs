/*
 * Reads a value under HKEY_LOCAL_MACHINE through the 64-bit registry view and converts it to text.
 * It returns false with a null value when either the subkey passed as hive or the named value is
 * missing.
 */
using System;
using Microsoft.Win32;

namespace Core.Db.Database
{
	public class Registry64
	{
		internal static bool GetValue(String hive, String key, out String value)
		{
			value = null;
			var rk64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
			rk64 = rk64.OpenSubKey(hive, false);
			var result = rk64 != null;

			if (result)
			{
				var keyValue = rk64.GetValue(key);
				rk64.Close();

				result = keyValue != null;
				if (result)
					value = keyValue.ToString();
			}
			return result;
		}

	}
}
