/*
 * Keeps the proxy choice as an integer string in the registry value ProxyServerOpt; a missing or
 * non-numeric value reads as ProxyServerOption.No.
 */
using Microsoft.Win32;

namespace Core.Sys
{
	public static class ProxyServer
	{
		public static ProxyServerOption Option
		{
			get
			{
				string optStr = Registry.GetRegistryValue("", "ProxyServerOpt");
				int opt;
				if (optStr != null && int.TryParse(optStr, out opt))
				{
					return (ProxyServerOption)opt;
				}
				
				// The default is to not use the proxy server.
				return ProxyServerOption.No;
			}
			set
			{
				Registry.SetRegistryValue("", "ProxyServerOpt", ((int)value).ToString());
			}
		}
	}
}
