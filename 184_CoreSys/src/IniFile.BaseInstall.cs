using System.IO;

namespace Core.Sys
{
	public partial class IniFile
	{
		/// <summary>
		/// The base install's settings that the programs read at start-up: the product name
		/// (base_reg.ini's BASE_INSTALL_KEY), which converts to the string that
		/// BuildType.UtilityApplicationOverrideProduct takes.
		/// </summary>
		public class BaseConfig
		{
			public BaseConfig(string product)
			{
				Product = product;
			}

			public string Product { get; private set; }

			public static implicit operator string(BaseConfig config)
			{
				return config == null ? null : config.Product;
			}
		}

		/// <summary>
		/// base_reg.ini beside the running Core.Sys assembly.
		/// </summary>
		public static string GetBaseRegFilename()
		{
			string path;
			return BaseRegIni.GetCurrentPath(out path) ? BaseRegIni.GetFilename(path) : BaseRegIni.BASE_REG_FILENAME;
		}

		/// <summary>
		/// Reads the base install entry of the given base_reg.ini (or of the one beside the assembly);
		/// an empty product when there is none.
		/// </summary>
		public static BaseConfig GetBaseInstall(string baseRegFilename)
		{
			string product, reason;
			if (!BaseRegIni.GetBaseInstall(Path.GetDirectoryName(baseRegFilename), out product, out reason))
				product = string.Empty;
			return new BaseConfig(product);
		}
	}
}
