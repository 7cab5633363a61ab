/*
 * Entry point: it reads command-line switches, checks the source folder, initializes the installer
 * business object and shows the install form. In the finally block it starts a silent uninstall of
 * the passed product code. Once Initialize has succeeded, _product is set, and it then drives
 * folder names, base minor numbers, display names and the Spanish culture used for code 1034.
 * Language codes and culture names are kept in two lazily built dictionaries, one for each
 * direction. Logging appends timestamped lines to Installer.log in a TEMP subfolder and ignores
 * any failure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Core.Data;
using XiWrapper.Res;

namespace xiwrapper
{
	internal static class Program
	{
		/// <summary>
		/// Stays None until Main copies busi.Product; the Product property maps None to Jalterel,
		/// so anything that runs earlier sees Jalterel.
		/// </summary>
		private static BuildProductEnum _product = BuildProductEnum.None;
		public static string LANGUAGE_ENGLISH_US = "1033";

		[STAThread]
		static void Main()
		{
			// Declared outside the try so the finally block can use it after a usage error or an
			// exception; it stays null unless /product_code came with a value.
			string productCode = null;
			try {
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				string path;
				string reason;
				if (!GatherParameters(out path, out productCode, out reason)) {
					// The usage resource is a format string whose two arguments are a newline plus
					// tab and two newlines plus tab.
					MessageBox.Show(reason + "\n\n" + string.Format(RC.GetStr("USAGE"), "\n\t", "\n\n\t"));
					Environment.ExitCode = -1;
					return;
				}
				string msg;
				if (!ValidateParameters(path, out msg)) {
					MessageBox.Show(msg);
					Environment.ExitCode = -1;
					return;
				}
				var busi = new InstallWrapperBusi(path);
				if (!busi.Initialize(out msg)) {
					MessageBox.Show(msg);
					Environment.ExitCode = -1;
					return;
				}
				// Set before the form is built, so VersionControl widths, the log folder and the
				// other Product-based properties follow the initialized product.
				_product = busi.Product;
				using (var form = new InstallWrapper()) {
					// Starts a fresh Installer.log each run; when TEMP is unusable LogFilename is
					// null, File.Exists returns false and nothing is deleted.
					if (File.Exists(LogFilename))
						File.Delete(LogFilename);
					// Sends XactNetConnect's protocol traffic to this same log file.
					XactNetConnect.LogFunction = Log;
					form.Initialize(busi);
					form.ShowDialog();
				}
			}
			catch (Exception e) {
				LogException(e);
				MessageBox.Show(e.Message);
				Environment.ExitCode = -1;
			}
			finally {
				// Runs after success, after validation failures and after exceptions alike.
				UninstallWrapper(productCode);
			}
		}

		static void UninstallWrapper(string productCode)
		{
			try {
				if (!string.IsNullOrEmpty(productCode)) {
					// For product code X this gives "/xX /qn", which removes that product with no
					// user interface.
					string parameters = string.Format("/x{0} /qn", productCode);
					// The process is started without waiting for it; a failure to start is
					// swallowed so that the exit code set above is kept.
					Process.Start("msiexec.exe", parameters);
				}
			}
			catch {}
		}

		private static bool GatherParameters(out string path, out string productCode, out string reason)
		{
			bool pathPassed = false;
			path = null;
			productCode = null;
			// Index 0 holds the executable path, which matches no switch and is skipped.
			string[] args = Environment.GetCommandLineArgs();
			for (int i = 0; i < args.Length; i++) {
				// Switch names are matched case-insensitively, while values keep their original
				// case.
				var arg = args[i].ToLower();
				switch (arg) {
					case "/source_path":
						// Counts as passed even when no value follows, so a trailing /source_path
						// gets through here and is rejected later as an empty path.
						pathPassed = true;
						// Each switch consumes the next argument as its value; unknown arguments
						// are ignored.
						i++;
						if (i >= args.Length)
							break;
						path = args[i];
						break;
					case "/language":
						i++;
						if (i >= args.Length)
							break;
						// This runs before Initialize sets _product, so Product still falls back
						// to Jalterel and 1034 maps to es-MX here.
						RC.SetCulture(LanguageToCulture(args[i]));
						break;
					case "/product_code":
						i++;
						if (i >= args.Length)
							break;
						productCode = args[i];
						break;
				}
			}
			if (!pathPassed) {
				reason = RC.GetStr("SOURCE_PATH_MUST_BE_PASSED_IN");
				return false;
			}
			reason = null;
			return true;
		}

		/// <summary>
		/// Both are filled together on first use of either property and never rebuilt, so whatever
		/// Product is at that first call fixes the 1034 mapping.
		/// </summary>
		private static Dictionary<string, string> _languageCultureDictionary;
		private static Dictionary<string, string> _cultureLanguageDictionary;

		private static Dictionary<string, string> LangageCultureDictionary
		{
			get
			{
				if (_languageCultureDictionary == null)
					InitializeLanguageDictionaries();
				return _languageCultureDictionary;
			}
		}

		private static Dictionary<string, string> CultureLanguageDictionary
		{
			get
			{
				if (_cultureLanguageDictionary == null)
					InitializeLanguageDictionaries();
				return _cultureLanguageDictionary;
			}
		}

		private static void InitializeLanguageDictionaries()
		{
			_languageCultureDictionary = new Dictionary<string, string>();
			_cultureLanguageDictionary = new Dictionary<string, string>();

			AddToLanguageDictionaries(LANGUAGE_ENGLISH_US, "en-US");
			AddToLanguageDictionaries("1031", "de-DE");
			if (Product == BuildProductEnum.Global)
				AddToLanguageDictionaries("1034", "es-ES");
			else
				AddToLanguageDictionaries("1034", "es-MX");
			AddToLanguageDictionaries("1036", "fr-FR");
			AddToLanguageDictionaries("1043", "nl-NL");
			AddToLanguageDictionaries("1046", "pt-BR");
			AddToLanguageDictionaries("2057", "en-GB");
			AddToLanguageDictionaries("3084", "fr-CA");
		}

		/// <summary>
		/// Uses the indexer, so a repeated key overwrites the earlier entry instead of throwing.
		/// </summary>
		private static void AddToLanguageDictionaries(string language, string culture)
		{
			_languageCultureDictionary[language] = culture;
			_cultureLanguageDictionary[culture] = language;
		}

		/// <summary>
		/// Unknown codes fall back to en-US; for example "1031" gives "de-DE" and "9999" gives
		/// "en-US".
		/// </summary>
		public static string LanguageToCulture(string language)
		{
			string culture;
			if (LangageCultureDictionary.TryGetValue(language, out culture))
				return culture;
			return "en-US";
		}

		/// <summary>
		/// The lookup is case-sensitive, so "fr-CA" gives "3084" while "fr-ca" falls back to 1033.
		/// </summary>
		public static string CultureToLanguage(string culture)
		{
			string language;
			if (CultureLanguageDictionary.TryGetValue(culture, out language))
				return language;
			return LANGUAGE_ENGLISH_US;
		}

		private static bool ValidateParameters(string path, out string reason)
		{
			if (!ValidateSourcePath(path, out reason))
				return false;
			reason = null;
			return true;
		}

		private static bool ValidateSourcePath(string path, out string reason)
		{
			if (string.IsNullOrEmpty(path)) {
				reason = RC.GetStr("SOURCE_PATH_IS_EMPTY");
				return false;
			}
			if (!Directory.Exists(path)) {
				reason = string.Format(RC.GetStr("COULD_NOT_NAVIGATE_TO_PATH"), path);
				return false;
			}
			// The source folder needs at least one subfolder; files alone don't count.
			if (Directory.GetDirectories(path).Length == 0) {
				reason = string.Format(RC.GetStr("SOURCE_PATH_DOES_NOT_CONTAIN_INSTALLS"), path);
				return false;
			}
			reason = null;
			return true;
		}

		/// <summary>
		/// Falls back to Jalterel while _product is None, whether Main has not assigned it yet or
		/// Initialize reported None.
		/// </summary>
		internal static BuildProductEnum Product
		{ get { return _product == BuildProductEnum.None ? BuildProductEnum.Jalterel : _product; } }

		/// <summary>
		/// The reverse of GetBaseMinor. 0 maps to Jalterel and any other unlisted value maps to
		/// None.
		/// </summary>
		internal static BuildProductEnum GetProductFromBaseMinor(int baseMinor)
		{
			switch (baseMinor) {
				case 300:
					return BuildProductEnum.EasyJalterel;
				case 100:
					return BuildProductEnum.Remodelers;
				case 600:
					return BuildProductEnum.Standalone;
				case 800:
					return BuildProductEnum.Global;
				default:
					return baseMinor == 0 ? BuildProductEnum.Jalterel : BuildProductEnum.None;
			}
		}

		/// <summary>
		/// Unlisted products, Jalterel and None among them, give 0, and both come back as Jalterel
		/// through GetProductFromBaseMinor.
		/// </summary>
		internal static int GetBaseMinor(BuildProductEnum product)
		{
			switch (product) {
				case BuildProductEnum.EasyJalterel:
					return 300;
				case BuildProductEnum.Remodelers:
					return 100;
				case BuildProductEnum.Standalone:
					return 600;
				case BuildProductEnum.Global:
					return 800;
				default:
					return 0;
			}
		}
		
		/// <summary>
		/// Follows Product, so it is 0 until Main assigns a product with its own number.
		/// </summary>
		internal static int BaseMinor
		{ get { return GetBaseMinor(Product); } }

		/// <summary>
		/// Only Remodelers uses the Remodeler folder; every other product, Global included, uses
		/// Jalterel.
		/// </summary>
		internal static string ProductFolder
		{ get { return Product == BuildProductEnum.Remodelers ? "Remodeler" : "Jalterel"; } }

		//We need two folders for Jalterel Global because they are 
		//versioned differently than all other versions of Jalterel.
		internal static string TempProductFolder
		{ get { return Product == BuildProductEnum.Global ? "JalterelGlobal" : ProductFolder; } }

		internal static string ProductDisplayName
		{ get { return Product == BuildProductEnum.Remodelers ? "XactRemodel" : "Jalterel"; } }

		/// <summary>
		/// Only plain Jalterel may offer historical versions.
		/// </summary>
		internal static bool AllowHistorical
		{ get { return Product == BuildProductEnum.Jalterel; } }

		/// <summary>
		/// Returns null when TEMP is unset, missing or the folder cannot be created, e.g.
		/// "%TEMP%\Jalterel Installer".
		/// </summary>
		internal static string LogDirectory
		{
			get {
				try {
					string dir = Environment.GetEnvironmentVariable("TEMP");
					if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
						return null;
					// For example TEMP set to C:\Temp with product Remodelers gives
					// C:\Temp\Remodeler Installer.
					dir = Path.Combine(dir, string.Format("{0} Installer", ProductFolder));
					if (!Directory.Exists(dir))
						Directory.CreateDirectory(dir);
					return dir;
				}
				catch {}
				return null;
			}
		}

		internal static string LogFilename
		{
			get {
				try {
					string dir = LogDirectory;
					if (string.IsNullOrEmpty(dir))
						return null;
					return Path.Combine(dir, "Installer.log");
				}
				catch {}
				return null;
			}
		}

		internal static void Log(string text)
		{
			try {
				// Each entry is local time in the current culture's format, a colon, the text and
				// CRLF.
				string contents = string.Format("{0}: {1}\r\n", DateTime.Now, text);
				// When LogFilename is null AppendAllText throws and the empty catch drops the
				// entry, so logging never stops the install.
				File.AppendAllText(LogFilename, contents);
			}
			catch {}
		}

		internal static void LogException(Exception exception)
		{
			// Two blank lines set exceptions apart; Exception.ToString includes the type, message
			// and stack trace.
			Log("\r\n\r\n" + exception);
		}
	}
}
