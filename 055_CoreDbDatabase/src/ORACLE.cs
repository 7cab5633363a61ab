/*
 * Reports Oracle as installed when any subkey under the Oracle software registry key begins with
 * "KEY_".
 */
using System;
using Core.Sys;

namespace Core.Db.Database
{
	public class ORACLE
	{
		public static bool IsInstalled()
		{
			foreach (string name in Registry.GetSubKeyNames(RegistryRootEnum.Machine, @"Software\Oracle"))
				if (name.StartsWith("KEY_"))
					return (true);

			return (false);
		}
	}
}
