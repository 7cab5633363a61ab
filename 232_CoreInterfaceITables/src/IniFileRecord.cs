/*
 * Describes one ini-style setting as a file, section, key and value, and offers static helpers
 * that read and write particular settings through an ICoreTables. Address, CD key and environment
 * settings use coreTables.IniFile, while the serial number and the last-connected and usage-count
 * dates use coreTables.Shared.IniFile. The address readers, in synchronous and callback forms,
 * share GetAddress to pick values out of the User section. On a workstation, a temporary or empty
 * address triggers a cache reset and a second read. The serial number and environment are stored
 * with a CRC beside the value, so a read can reject text that no longer matches.
 */
using System;
using System.Text;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
	public class IniFileRecord
	{
		public const string FILE_XCENTRAL = "xcentral.ini";
		public const string FILE_VERSIONS = "versions.ini";
		public const string FILE_COMPATIBLE = "compatible.ini";

		public const string SECTION_USER = "User";
		public const string SECTION_XACTNET = "XactNet";
		public const string SECTION_INSTALL = "Install";
		public const string SECTION_ACTUAL_VERSIONS = "Actual Versions";
		public const string SECTION_PROFILE_VERSIONS = "Profile Versions";
		public const string SECTION_MAJOR_UPGRADE = "Major Upgrade";

		public const string KEY_ADDRESS = "Address";
		/// <summary>
		/// Unlike the other keys, this one is internal. It holds the address last saved as
		/// temporary, and an address counts as temporary exactly when it equals this value.
		/// </summary>
		internal const string KEY_TEMPORARY_ADDRESS = "Temporary Address";
		public const string KEY_CD_KEY = "CD Key";
		public const string KEY_IP_ADDRESS = "IP Address";
		public const string KEY_ENVIRONMENT = "Environment";
		public const string KEY_PORT = "Port";
		public const string KEY_CONNECT = "Connect";
		public const string KEY_SERIAL_NUMBER = "Serial Number";
		public const string KEY_LAST_MODIFIED = "Last Modified";
		public const string KEY_LAST_CONNECTED = "Last Connected";
		public const string KEY_USAGE_COUNT_UPDATED = "Usage Count Updated";
		public const string KEY_LAST_ALTABEX_LICENSE_COUNT = "Last AltaBex License Count";
		public const string KEY_COMPANY_TYPE = "Company Type";

		public const string VALUE_XACTNET = "Xactnet";
		public const string VALUE_YES = "Yes";
		public const string VALUE_NO = "No";

		public string File { get; set; }
		public string Section { get; set; }
		public string Key { get; set; }
		public string Value { get; set; }

		/// <summary>
		/// Reads the address once. If it is temporary or empty and ApplicationData.IsWorkStation is
		/// true, it resets the ini cache, reads again, and returns that second result with its own
		/// flag. Without coreTables the result is an empty address with isTemporary true.
		/// </summary>
		public static string GetXactNetAddress([Core.Sys.CanBeNull] ICoreTables coreTables, out bool isTemporary)
		{
			string address = GetXNAddress(coreTables, out isTemporary);

			if (isTemporary || address.Length == 0)
				if (ApplicationData.IsWorkStation)
					return GetResetXactNetAddress(coreTables, out isTemporary);

			return address;
		}

		public static void GetXactNetAddressAsync([Core.Sys.CanBeNull] ICoreTables coreTables, [Core.Sys.NotNull] Action<string, bool> OnComplete)
		{
			// Callback form of GetXactNetAddress. The first read is asynchronous, but the fallback
			// for a temporary or empty address on a workstation runs GetResetXactNetAddress
			// synchronously inside the callback. OnComplete is called once on each path.
			GetXNAddressAsync(coreTables, (address, isTemporary) =>
				{
					bool isReset = false;

					if (isReset || ((isTemporary || string.IsNullOrEmpty(address)) && ApplicationData.IsWorkStation))
					{
						bool temp;
						address = GetResetXactNetAddress(coreTables, out temp);

						OnComplete((address), temp);
						return;
					}
					OnComplete(address, isTemporary);
				});
		}

		private static void GetXNAddressAsync([Core.Sys.CanBeNull] ICoreTables coreTables, [Core.Sys.NotNull] Action<string, bool> OnComplete)
		{
			// With no tables the callback still runs, reporting an empty, temporary address, so
			// callers need no separate null path.
			if (coreTables == null)
			{
				OnComplete.Invoke(string.Empty, true);
				return;
			}

			coreTables.IniFile.GetRecordsAsync(IniFileRecord.FILE_XCENTRAL, IniFileRecord.SECTION_USER, null, recs =>
			{
				string address;
				string tempAddress;
				GetAddress(recs, out address, out tempAddress);
				// Equal values mark the address as temporary. When neither key exists, both values
				// are empty, so an empty address is also reported as temporary.
				OnComplete(address, (address == tempAddress));
			});
		}

		public static void GetXactNetEnvironmentAsync([Core.Sys.NotNull] ICoreTables coreTables, [Core.Sys.NotNull] Action<bool, string> onComplete)
		{
			coreTables.IniFile.GetXactNetEnvironmentAsync(coreTables, onComplete);
		}

		/// <summary>
		/// Scans the User section records. The last record with each key wins, other keys are
		/// ignored, and a null array leaves both outputs empty. For example, records Address "a"
		/// and Temporary Address "a" set both outputs to "a".
		/// </summary>
		private static void GetAddress([Core.Sys.CanBeNull] IniFileRecord[] recs, out string address, out string tempAddress)
		{
			tempAddress = address = string.Empty;

			if (recs != null)
			{
				foreach (IniFileRecord rec in recs)
				{
					switch (rec.Key)
					{
						case KEY_ADDRESS:
							{
								address = rec.Value;
								break;
							}
						case KEY_TEMPORARY_ADDRESS:
							{
								tempAddress = rec.Value;
								break;
							}
					}
				}
			}
		}

		private static string GetXNAddress([Core.Sys.CanBeNull] ICoreTables coreTables, out bool isTemporary)
		{
			//Get the xactnet address from the ini file
			if (coreTables == null)
			{
				isTemporary = true;
				return string.Empty;
			}

			string address;
			string tempAddress;
			IniFileRecord[] recs = coreTables.IniFile.GetRecords(FILE_XCENTRAL, SECTION_USER, null);
			GetAddress(recs, out address, out tempAddress);
			isTemporary = (address == tempAddress);
			return address;
		}

		/// <summary>
		/// Clears the IniFile cache before reading, so the second read sees the stored value rather
		/// than a cached one. A null coreTables skips the reset, and GetXNAddress then returns
		/// empty.
		/// </summary>
		private static string GetResetXactNetAddress([Core.Sys.CanBeNull] ICoreTables coreTables, out bool isTemporary)
		{
			coreTables?.IniFile.ResetCache();
			//Get the xactnet address from the ini file
			return GetXNAddress(coreTables, out isTemporary);
		}

		public static string GetTemporaryXactNetAddress([Core.Sys.CanBeNull] ICoreTables coreTables)
		{
			string value;

			if (coreTables == null || !coreTables.IniFile.Get(FILE_XCENTRAL, SECTION_USER, KEY_TEMPORARY_ADDRESS, out value))
				return string.Empty;

			return value;
		}

		/// <summary>
		/// Writes Address first and returns false if that fails. When isTemporary is true, the same
		/// value is also written as Temporary Address, which is what makes later reads report it as
		/// temporary. When isTemporary is false, Temporary Address is left as it was.
		/// </summary>
		public static bool SetXactNetAddress([Core.Sys.CanBeNull] ICoreTables coreTables, string address, bool isTemporary)
		{
			//Set the xactnet address from the ini file
			if (coreTables == null || !coreTables.IniFile.AddOrUpdate(null, FILE_XCENTRAL, SECTION_USER, KEY_ADDRESS, address))
				return false;

			if (isTemporary)
			{
				if (!coreTables.IniFile.AddOrUpdate(null, FILE_XCENTRAL, SECTION_USER, KEY_TEMPORARY_ADDRESS, address))
					return false;
			}

			return true;
		}

		public static string GetCDKey([Core.Sys.CanBeNull] ICoreTables coreTables)
		{
			//Get the cd key from the ini file
			string value;
			if (coreTables == null || !coreTables.IniFile.Get(FILE_XCENTRAL, SECTION_USER, KEY_CD_KEY, out value))
				value = string.Empty;
			return value;
		}

		public static void GetCDKeyAsync([Core.Sys.CanBeNull] ICoreTables coreTables, [Core.Sys.NotNull] Action<string> onComplete)
		{
			if (coreTables == null)
			{
				onComplete.Invoke(string.Empty);
				return;
			}

			coreTables.IniFile.GetAsync(IniFileRecord.FILE_XCENTRAL, IniFileRecord.SECTION_USER, IniFileRecord.KEY_CD_KEY, (found, cdkey) =>
				{
					SysAction.RunAction(onComplete, cdkey);
				});
		}

		/// <summary>
		/// Splits the key into groups of four joined by dashes, so "ABCDEFGHIJKL" gives
		/// "ABCD-EFGH-IJKL". Only whole groups are kept: a 10-character key gives "ABCD-EFGH", and
		/// a key shorter than four characters gives an empty string.
		/// </summary>
		public static string FormatCDKey([Core.Sys.NotNull] string cdKey)
		{
			int parts = cdKey.Length / 4;
			StringBuilder value = new StringBuilder(cdKey.Length + parts);
			for (int i = 0; i < parts; i++)
			{
				value.Append(cdKey.Substring(i * 4, 4));
				if (i < parts - 1)
					value.Append("-");
			}

			return value.ToString();
		}

		private static int GetSerialNumberCrc([Core.Sys.NotNull] string serialNumber)
		{
			// Reducing modulo int.MaxValue keeps a non-negative CRC below int.MaxValue, so the
			// cast yields the same number that is written after the pipe.
			return (int)(CRCClass.GetCRC(serialNumber, 0) % 2147483647);
		}

		/// <summary>
		/// The stored value has the form "serial|crc". Returns false when the setting is missing or
		/// does not split into exactly two parts. Otherwise returns true, setting isValid only if
		/// the serial is not blank and the crc equals GetSerialNumberCrc of it. A non-numeric crc
		/// part makes Convert.ToInt32 throw.
		/// </summary>
		public static bool GetSerialNumber([Core.Sys.CanBeNull] ICoreTables coreTables, out string serialNumber, out int crc, out bool isValid)
		{
			serialNumber = null;
			crc = 0;
			isValid = false;
			string value;

			if (coreTables == null || !coreTables.Shared.IniFile.Get(FILE_XCENTRAL, SECTION_INSTALL, KEY_SERIAL_NUMBER, out value))
				return false;

			string[] split = value.Split(new[] { '|' });
			if (split.Length != 2)
				return false;

			serialNumber = split[0];
			crc = Convert.ToInt32(split[1]);

			isValid = (serialNumber.Trim().Length != 0 && crc == GetSerialNumberCrc(serialNumber));

			return true;
		}

		public static void GetSerialNumberAsync([Core.Sys.NotNull] ICoreTables coreTables, [Core.Sys.NotNull] Action<bool, string, int, bool> onComplete)
		{
			coreTables.Shared.IniFile.GetAsync(FILE_XCENTRAL, SECTION_INSTALL, KEY_SERIAL_NUMBER, (success, value) =>
			{
				// A null value is treated as empty, which splits into one part and so takes the
				// failure path with the same defaults as the synchronous method.
				string[] split = (value ?? string.Empty).Split(new[] { '|' });

				if (!success || split.Length != 2)
				{
					SysAction.RunAction(onComplete, false, (string)null, 0, false);
					return;
				}

				string sn = split[0];
				int crc = Convert.ToInt32(split[1]);
				SysAction.RunAction(onComplete, true, sn, crc, sn.Trim().Length != 0 && crc == GetSerialNumberCrc(sn));
			});
		}

		/// <summary>
		/// Succeeds only when the stored serial number is present and passes the CRC check.
		/// serialNumber is still filled from the stored text when the check fails.
		/// </summary>
		public static bool GetValidSerialNumber(ICoreTables coreTables, out string serialNumber)
		{
			int crc;
			bool isValid;

			if (GetSerialNumber(coreTables, out serialNumber, out crc, out isValid))
				if (isValid)
					return true;

			return false;
		}

		public static bool SetSerialNumber([Core.Sys.CanBeNull] ICoreTables coreTables, [Core.Sys.NotNull] string serialNumber, int crc)
		{
			// A crc of 0 means "compute it", so "ABC" with 0 is stored as "ABC|" followed by
			// GetSerialNumberCrc("ABC").
			int calcCrc = crc == 0 ? GetSerialNumberCrc(serialNumber) : crc;

			string value = String.Concat(serialNumber, "|", calcCrc);

			return coreTables != null && coreTables.Shared.IniFile.AddOrUpdate(null, FILE_XCENTRAL, SECTION_INSTALL, KEY_SERIAL_NUMBER, value);
		}

		public static bool GetLastConnected([Core.Sys.CanBeNull] ICoreTables coreTables, out XWDateTime lastConnected)
		{
			string value;

			if (coreTables == null || !coreTables.Shared.IniFile.Get(FILE_XCENTRAL, SECTION_XACTNET, KEY_LAST_CONNECTED, out value))
			{
				lastConnected = null;
				return false;
			}

			// Returns true whenever the key exists, whatever IDbUtils.ObjectToXDateTime makes of
			// the text.
			lastConnected = IDbUtils.ObjectToXDateTime(value);

			return true;
		}

		public static bool SetLastConnected([Core.Sys.CanBeNull] ICoreTables coreTables, XWDateTime lastConnected)
		{
			string value = XWDateTime.ToDb(lastConnected);

			return coreTables != null && coreTables.Shared.IniFile.AddOrUpdate(null, FILE_XCENTRAL, SECTION_XACTNET, KEY_LAST_CONNECTED, value);
		}

		public static bool GetLastUsageCountUpdated([Core.Sys.CanBeNull] ICoreTables coreTables, out XWDateTime lastUpdated)
		{
			string value;

			if (coreTables == null || !coreTables.Shared.IniFile.Get(FILE_XCENTRAL, SECTION_XACTNET, KEY_USAGE_COUNT_UPDATED, out value))
			{
				lastUpdated = null;
				return false;
			}

			lastUpdated = IDbUtils.ObjectToXDateTime(value);

			return true;
		}

		public static bool SetLastUsageCountUpdated([Core.Sys.CanBeNull] ICoreTables coreTables, XWDateTime lastUpdated)
		{
			string value = XWDateTime.ToDb(lastUpdated);

			return coreTables != null && coreTables.Shared.IniFile.AddOrUpdate(null, FILE_XCENTRAL, SECTION_XACTNET, KEY_USAGE_COUNT_UPDATED, value);
		}

		[Core.Sys.NotNull]
		public static int[] GetInstancesWithXactNetAddress([Core.Sys.NotNull] ICoreTables coreTables, [Core.Sys.NotNull] string address)
		{
			return coreTables.IniFile.GetDistinctInstances(FILE_XCENTRAL, SECTION_USER, KEY_ADDRESS, address);
		}

		[Core.Sys.NotNull]
		public static int[] GetInstancesWithCDKey([Core.Sys.NotNull] ICoreTables coreTables, [Core.Sys.NotNull] string cdKey)
		{
			return coreTables.IniFile.GetDistinctInstances(FILE_XCENTRAL, SECTION_USER, KEY_CD_KEY, cdKey);
		}

		[Core.Sys.NotNull]
		private static Encryption Encryptor
		{
			// Each access builds a new Encryption object from the same inputs.
			// GetXactNetEnvironment and SetXactNetEnvironment both go through this property, so
			// decrypting reverses encrypting.
			get { return new Encryption(Convert.FromBase64String("AAAAAAAAAAA="), Convert.FromBase64String("AAAAAAAAAAA=")); }
		}

		/// <summary>
		/// Reverses SetXactNetEnvironment: it decodes the base64, decrypts, splits on '|', and
		/// accepts the name only if the second part is an integer equal to the CRC of the first.
		/// Any exception, such as bad base64, yields false with environment left null. A name
		/// containing '|' never passes the two-part check.
		/// </summary>
		public static bool GetXactNetEnvironment([Core.Sys.NotNull] ICoreTables coreTables, [Core.Sys.CanBeNull] out string environment)
		{
			environment = null;

			//Get the xactnet environment type from the ini file
			try
			{
				string value;
				if (coreTables.IniFile.Get(IniFileRecord.FILE_XCENTRAL, IniFileRecord.SECTION_XACTNET, IniFileRecord.KEY_ENVIRONMENT, out value) && value != null)
				{
					value = Encryptor.Decrypt(Convert.FromBase64String(value));
					string[] split = value.Split('|');
					int test;
					if (split.Length == 2 && int.TryParse(split[1], out test))
					{
						value = split[0];
						var tmp = value;
						if (tmp != null && CRCClass.GetCRC(tmp, 0) == test)
						{
							environment = value;
							return true;
						}
					}
				}
			}
			catch
			{
				return false;
			}

			return false;
		}

		public static bool SetXactNetEnvironment([Core.Sys.NotNull] ICoreTables coreTables, [Core.Sys.NotNull] string environment)
		{
			//Set the xactnet environment in the ini file
			try
			{
				// The plain text is "environment|crc", which is encrypted and then stored as
				// base64 text. A null result from Encrypt returns false without writing.
				string value = string.Format("{0}|{1}", environment, CRCClass.GetCRC(environment, 0));
				byte[] bytes = Encryptor.Encrypt(value);
				if (bytes != null)
				{
					//Put the encrypted value into a base64 string for safe keeping.
					value = Convert.ToBase64String(bytes);
					return coreTables.IniFile.AddOrUpdate(null, IniFileRecord.FILE_XCENTRAL, IniFileRecord.SECTION_XACTNET, IniFileRecord.KEY_ENVIRONMENT, value);
				}
			}
			catch
			{
				return false;
			}

			return false;
		}

		/// <summary>
		/// Requests the CD Key from the User section of xcentral.ini for each listed instance. A
		/// null result is passed on as null. Otherwise each record becomes an instance and key code
		/// pair, in the order the records arrive.
		/// </summary>
		public static void GetKeyCodesForInstancesAsync([Core.Sys.NotNull] ICoreTables coreTables, [Core.Sys.NotNull] System.Collections.Generic.List<int> instances, Action<System.Collections.Generic.List<KeyCodeWithInstance>> onComplete)
		{
			coreTables.IniFile.GetRecordsAsync(instances, new System.Collections.Generic.List<string> { FILE_XCENTRAL }, new System.Collections.Generic.List<string> { SECTION_USER }, new System.Collections.Generic.List<string> { KEY_CD_KEY },
			recs =>
			{
				if (recs == null)
				{
					SysAction.RunAction(onComplete, null);
					return;
				}

				System.Collections.Generic.List<KeyCodeWithInstance> codes = new System.Collections.Generic.List<KeyCodeWithInstance>();
				foreach (IniFileRecordWithInstance rec in recs)
					codes.Add(new KeyCodeWithInstance() { Instance = rec.Instance, KeyCode = rec.Value });

				SysAction.RunAction(onComplete, codes);
			});
		}
	}
}
