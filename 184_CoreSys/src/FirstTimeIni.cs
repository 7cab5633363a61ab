/*
 * Holds the Setup section of FirstTime.ini in memory and moves it to and from disk. Load copies a
 * fixed set of keys from the file in a given folder into the section. The string properties read
 * and write that section through GetValue and SetValue. Save writes every held value back to the
 * file. Missing keys read as empty strings, and DataPath expands a placeholder into the common
 * application data folder.
 */
using System;
using System.IO;

namespace Core.Sys
{
	public class FirstTimeIni
	{
		private const string FILENAME = "FirstTime.ini";
		
		private const string SECTION_SETUP = "Setup";

		private const string KEY_DATA_PATH = "Data Path";
		private const string KEY_PROFILES = "Profiles";
		private const string KEY_ACCEPT_WAIVER = "Accept Waiver";
		private const string KEY_APPLICATION_REGION = "Application Region";
		private const string KEY_APPLICATION_ENVIRONMENT = "Application Environment";
		private const string KEY_ENCRYPTED_XID = "Encrypted XID";
		private const string KEY_ENCRYPTED_XID_PASSWORD = "Encrypted XID Password";
		private const string KEY_INSTANCE_TO_SYNC = "Instance To Sync";
		private const string KEY_SECRET = "Secret";
		private const string KEY_CONTENTS_MOBILE_USERNAME = "Contents Mobile Username";
		private const string KEY_CONTENTS_MOBILE_ENCRYPTED_PASSWORD = "Contents Mobile Encrypted Password";

		public const string ANSWER_YES = "Yes";
		public const string ANSWER_NO = "No";

		public const string ANSWER_NOW = "Now";
		public const string ANSWER_LATER = "Later";

		public const string ANSWER_DIRECT = "Direct";
		public const string ANSWER_MODEM = "Modem";

		public const string ANSWER_SQL_SERVER = "SQL Server";
		public const string ANSWER_DB2 = "DB2";
		public const string ANSWER_ORACLE = "Oracle";

		public const string ANSWER_CUSTOM = "Custom";
		public const string ANSWER_STANDARD = "Standard";

		public const string ANSWER_RESET = "Reset";
		public const string ANSWER_USE = "Use";
		public const string ANSWER_DELETE = "Delete";

		/// <summary>
		/// In-memory copy of the Setup section. It holds only keys loaded by Load or set since
		/// then, and Save writes just these.
		/// </summary>
		private readonly IniFile.Section _section = new IniFile.Section(SECTION_SETUP);

		/// <summary>
		/// When false, DataPath returns the stored text with its placeholder left unexpanded.
		/// </summary>
		private readonly bool _replaceVariables = true;

		public FirstTimeIni() {}

		public FirstTimeIni(bool replaceVariables)
		{
			this._replaceVariables = replaceVariables;
		}

		public string DataPath
		{
			get { return GetPathValue(KEY_DATA_PATH); }
			set { SetValue(KEY_DATA_PATH, value); }
		}

		public string Profiles
		{
			get { return GetValue(KEY_PROFILES); }
			set { SetValue(KEY_PROFILES, value); }
		}

		public string AcceptWaiver
		{
			get { return GetValue(KEY_ACCEPT_WAIVER); }
			set { SetValue(KEY_ACCEPT_WAIVER, value); }
		}

		public string EncryptedXID
		{
			get { return GetValue(KEY_ENCRYPTED_XID); }
			set { SetValue(KEY_ENCRYPTED_XID, value); }
		}

		public string EncryptedXIDPassword
		{
			get { return GetValue(KEY_ENCRYPTED_XID_PASSWORD); }
			set { SetValue(KEY_ENCRYPTED_XID_PASSWORD, value); }
		}

		public string InstanceToSync
		{
			get { return GetValue(KEY_INSTANCE_TO_SYNC); }
			set { SetValue(KEY_INSTANCE_TO_SYNC, value); }
		}

		public string Secret
		{
			get { return GetValue(KEY_SECRET); }
			set { SetValue(KEY_SECRET, value); }
		}

		public string ApplicationRegion
		{
			get { return GetValue(KEY_APPLICATION_REGION); }
			set { SetValue(KEY_APPLICATION_REGION, value); }
		}

		public string ApplicationEnvironment
		{
			get { return GetValue(KEY_APPLICATION_ENVIRONMENT); }
			set { SetValue(KEY_APPLICATION_ENVIRONMENT, value); }
		}

		public string ContentsMobileUsername
		{
			get { return GetValue(KEY_CONTENTS_MOBILE_USERNAME); }
			set { SetValue(KEY_CONTENTS_MOBILE_USERNAME, value); }
		}

		public string ContentsMobileEncryptedPassword
		{
			get { return GetValue(KEY_CONTENTS_MOBILE_ENCRYPTED_PASSWORD); }
			set { SetValue(KEY_CONTENTS_MOBILE_ENCRYPTED_PASSWORD, value); }
		}

		private static Encryption Encryptor => new Encryption(Convert.FromBase64String("AAAAAAAAAAA="), Convert.FromBase64String("AAAAAAAAAAA="));

		/// <summary>
		/// Returns the encrypted bytes as Base64 text, and Decrypt expects that same Base64 form.
		/// </summary>
		public static string Encrypt(string inputString)
		{
			return Convert.ToBase64String(Encryptor.Encrypt(inputString));
		}

		public static string Decrypt(string inputString)
		{
			return Encryptor.Decrypt(Convert.FromBase64String(inputString));
		}

		/// <summary>
		/// Matches Yes or No regardless of case. Anything else, including null or empty, gives
		/// null.
		/// </summary>
		public bool? GetBoolEnum(string boolString)
		{
			if (string.Compare(boolString, ANSWER_YES, true) == 0)
			{
				return true;
			}
			if (string.Compare(boolString, ANSWER_NO, true) == 0)
			{
				return false;
			}
			return null;
		}

		/// <summary>
		/// Searches a lower-cased copy of the value, so find must be lowercase, and the match
		/// ignores the stored case. Only the first occurrence is replaced, and the rest of the text
		/// keeps its original case. With replacement off, or with no match, the value comes back as
		/// stored.
		/// </summary>
		private string GetValueWithReplace(string key, string find, string replace)
		{
			var result = GetValue(key);
			if (_replaceVariables)
			{
				var i = result.ToLower().IndexOf(find);
				if (i >= 0)
				{
					result =
						result.Substring(0, i) + replace +
						result.Substring(i + find.Length);
				}
			}
			return result;
		}

		private string GetPathValue(string key)
		{
			// For example, a stored "<COMMON_APPLICATION_DATA>\Data" becomes the machine-wide
			// application data folder followed by \Data.
			return GetValueWithReplace(key, "<common_application_data>", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
		}

		/// <summary>
		/// Returns false, with result null, when the section has no value for key.
		/// </summary>
		public bool GetValue(string key, out string result)
		{
			result = null;
			var value = _section.GetValue(key);
			if (value != null)
			{
				result = value;
				return true;
			}

			return false;
		}

		public string GetValue(string key)
		{
			if (GetValue(key, out var result))
			{
				return result;
			}

			// Missing keys read as empty, so the property getters never return null.
			return string.Empty;
		}

		public void SetValue(string key, string text)
		{
			_section.SetValue(key, text);
		}

		/// <summary>
		/// Copies the key only when the file has it, so a key absent from the file keeps whatever
		/// value the section already held.
		/// </summary>
		private void LoadOne(IniFile iniFile, string key)
		{
			string text = null;
			if (iniFile.GetValue(SECTION_SETUP, key, ref text, out _))
			{
				SetValue(key, text);
			}
		}

		/// <summary>
		/// Reads FirstTime.ini from the given folder. If the file fails to load, reason explains
		/// why and no keys are copied. Only the listed keys are read, so a new property also needs
		/// a LoadOne line here.
		/// </summary>
		public bool Load(string path, out string reason)
		{
			var ini = new IniFile(Path.Combine(path, FILENAME));
			if (!ini.Load(out reason))
			{
				return false;
			}
			LoadOne(ini, KEY_DATA_PATH);
			LoadOne(ini, KEY_PROFILES);
			LoadOne(ini, KEY_ACCEPT_WAIVER);
			LoadOne(ini, KEY_ENCRYPTED_XID);
			LoadOne(ini, KEY_ENCRYPTED_XID_PASSWORD);
			LoadOne(ini, KEY_INSTANCE_TO_SYNC);
			LoadOne(ini, KEY_APPLICATION_REGION);
			LoadOne(ini, KEY_APPLICATION_ENVIRONMENT);
			LoadOne(ini, KEY_CONTENTS_MOBILE_USERNAME);
			LoadOne(ini, KEY_CONTENTS_MOBILE_ENCRYPTED_PASSWORD);
			LoadOne(ini, KEY_SECRET);

			return true;
		}

		public bool Save(string path, out string reason)
		{
			var ini = new IniFile(Path.Combine(path, FILENAME));
			if (!ini.Load(out reason, true, false))
			{
				return false;
			}
			// Each value is staged with flush off and written once by Save below. The first failed
			// SetValue returns at once and leaves the file unsaved.
			foreach (var sectionValue in _section.SectionValues.Values)
			{
				if (!ini.SetValue(SECTION_SETUP, sectionValue.Key, sectionValue.Text, flush: false, out reason))
				{
					return false;
				}
			}
			if (!ini.Save(out reason))
			{
				return false;
			}
			return true;
		}
	}
}
