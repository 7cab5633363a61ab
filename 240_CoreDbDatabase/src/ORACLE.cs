/*
 * Reports Oracle as installed when any LocalMachine Software\Oracle subkey name starts with KEY_.
 */
using Core.Sys;

namespace Core.Db.Database
{
	public class ORACLE
	{
		public static bool IsInstalled()
		{
			foreach (string keyName in Registry.GetSubKeyNames(RegistryRootEnum.LocalMachine, @"Software\Oracle"))
			{
				if (keyName.StartsWith("KEY_"))
					return true;
			}

			return false;
		}
	}
}
