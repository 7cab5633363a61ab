/*
 * Finds the online support address for a company type in SUPPORT.INI, under the CORE folder of the
 * local data path, using the type number as the key.
 */
using System.IO;
using Core.Sys;

namespace Core.Data
{
	public class OnlineSupport
	{
		#region Constants
		private const string CORE_DATA = "CORE";
		private const string ONLINE_SUPPORT_FILENAME = "SUPPORT";
		private const string ONLINE_SUPPORT_FILENAME_EXT = "INI";
		private const string ONLINE_SUPPORT_KEY = "ONLINE SUPPORT";
		private const string ONLINE_SUPPORT_KEY_DEFAULT = "DEFAULT";
		#endregion

		public static string GetURL(int companyType)
		{
			// ChangeExtension adds .INI to the name that has no extension, which gives
			// LocalDataPath/CORE/SUPPORT.INI.
			var path = Path.ChangeExtension(Path.Combine(Path.Combine(Paths.LocalDataPath, CORE_DATA), ONLINE_SUPPORT_FILENAME), ONLINE_SUPPORT_FILENAME_EXT);
			string value = string.Empty;
			string comment;
			IniFile.GetValue(path, ONLINE_SUPPORT_KEY, companyType.ToString(), ref value, out comment);
			// If the entry for this company type is empty, the DEFAULT entry is read instead.
			if (value.Length == 0)
				IniFile.GetValue(path, ONLINE_SUPPORT_KEY, ONLINE_SUPPORT_KEY_DEFAULT, ref value, out comment);
			return value;
		}
	}
}
