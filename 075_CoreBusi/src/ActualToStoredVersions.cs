using System;
using System.Collections.Generic;
using System.Text;
using Core.Sys;
using Core.Data;

namespace Core.Busi
{
	public class InstalledStoredVersions : Dictionary<string, Core.Interface.ITables.InstalledProfileRecord>
	{
		const char LINE_SEPARATOR = '\r';
		const char KEY_VALUE_SEPARATOR = '=';  // between version and record

		[NotNull]
		public string Serialize()
		{
			StringBuilder sb = new StringBuilder();

			foreach(KeyValuePair<string, Core.Interface.ITables.InstalledProfileRecord> kvp in this)
			{
				sb.AppendFormat("{0}{1}{2}{3}", kvp.Key, KEY_VALUE_SEPARATOR, kvp.Value.Serialize(), LINE_SEPARATOR);
			}

			return sb.ToString();
		}

		public void Deserialize([NotNull] string text)
		{
			this.Clear();

			if (text == null)
			{
				// this is basically an error condition (caller shouldn't pass a null)
				// I'm going to soft-fail and return an empty list. 
				return;
			}

			string[] lines = text.Split(LINE_SEPARATOR);
			foreach (string line in lines)
			{
				if (!string.IsNullOrEmpty(line))
				{
					// split on KEY_VALUE_SEPARATOR..it should be version=serialized profile record
					string[] keyValue = line.Split(KEY_VALUE_SEPARATOR);
					if (keyValue.Length == 2)
					{
						var pRec = new Core.Interface.ITables.InstalledProfileRecord();
						pRec.Deserialize(keyValue[1]);
						this.Add(keyValue[0], pRec);
					}
				}
			}
		}
	}

	public class InstalledProfileRecs : Dictionary<int, InstalledStoredVersions>
	{
		// profile record serialization & deserialization
		const char LINE_SEPARATOR = '\x0C';
		const char KEY_VALUE_SEPARATOR = '\x0A';  // between profile id and versions

		[NotNull]
		public byte[] Serialize()
		{
			StringBuilder sb = new StringBuilder();

			foreach(KeyValuePair<int, InstalledStoredVersions> kvp in this)
			{
				sb.AppendFormat("{0}{1}{2}{3}", kvp.Key, KEY_VALUE_SEPARATOR, kvp.Value.Serialize(), LINE_SEPARATOR);
			}

			return SysConvert.StringToByteArray(sb.ToString());
		}

		public void Deserialize([NotNull] byte[] bytes)
		{
			this.Clear();

			string text = SysConvert.ByteArrayToString(bytes);
			
			if (text == null)
			{
				// this is basically an error condition (caller shouldn't pass a null)
				// I'm going to soft-fail and return an empty list. 
				return;
			}

			string[] lines = text.Split(LINE_SEPARATOR);
			foreach (string line in lines)
			{
				if (!string.IsNullOrEmpty(line))
				{
					// split on KEY_VALUE_SEPARATOR..it should be profile id, then the serialized versions
					string[] keyValue = line.Split(KEY_VALUE_SEPARATOR);
					if (keyValue.Length == 2)
					{
						int iValue;
						if (int.TryParse(keyValue[0], out iValue))
						{
							InstalledStoredVersions value = new InstalledStoredVersions();
							value.Deserialize(keyValue[1]);
							this.Add(iValue, value);
						}
					}
				}
			}
		}
	}

	public class StoredList : KeyList
	{
		const char SEPARATOR = ',';

		[NotNull]
		public string Serialize()
		{
			StringBuilder sb = new StringBuilder();

			foreach(string value in this)
			{
				sb.AppendFormat("{0}{1}", value, SEPARATOR);
			}

			return sb.ToString();
		}

		public void Deserialize([NotNull] string text)
		{
			this.Clear();

			if (text == null)
			{
				// this is basically an error condition (caller shouldn't pass a null)
				// I'm going to soft-fail and return an empty list. 
				return;
			}

			string[] items = text.Split(SEPARATOR);
			foreach (string item in items)
			{
				if (!string.IsNullOrEmpty(item))
				{
					this.Add(item);
				}
			}
		}
	}

	public class ActualToStoredVersions : Dictionary<string, StoredList>
	{
		const char LINE_SEPARATOR = '\x0A';
		const char KEY_VALUE_SEPARATOR = '=';  // between version and list


		public string GetGreatestVersion()
		{
			string mostVer = "";

			foreach (string ver in this.Keys)
			{
				if (VersionData.CompareVersions(ver, mostVer) > 0)
				{
					mostVer = ver;
				}
			}

			return mostVer;
		}


		[NotNull]
		public byte[] Serialize()
		{
			StringBuilder sb = new StringBuilder();

			foreach(KeyValuePair<string, StoredList> kvp in this)
			{
				sb.AppendFormat("{0}{1}{2}{3}", kvp.Key, KEY_VALUE_SEPARATOR, kvp.Value.Serialize(), LINE_SEPARATOR);
			}

			return SysConvert.StringToByteArray(sb.ToString());
		}

		public void Deserialize([NotNull] byte[] bytes)
		{
			this.Clear();

			string text = SysConvert.ByteArrayToString(bytes);
			
			if (text == null)
			{
				// this is basically an error condition (caller shouldn't pass a null)
				// I'm going to soft-fail and return an empty list. 
				return;
			}

			string[] lines = text.Split(LINE_SEPARATOR);
			foreach (string line in lines)
			{
				if (!string.IsNullOrEmpty(line))
				{
					// split on KEY_VALUE_SEPARATOR..it should be version=comma-separated list of sites
					string[] keyValue = line.Split(KEY_VALUE_SEPARATOR);
					if (keyValue.Length == 2)
					{
						StoredList value = new StoredList();
						value.Deserialize(keyValue[1]);
						this.Add(keyValue[0], value);
					}
				}
			}
		}
	}


	public class SerializableDictionary : Dictionary<string, string>
	{
		const char LINE_SEPARATOR = '\x0A';
		const char KEY_VALUE_SEPARATOR = '\t';  // between key and value

		public SerializableDictionary()
			: base()
		{
		}

		public SerializableDictionary(Dictionary<string, string> peer)
			: base(peer)
		{
		}

		[NotNull]
		public byte[] Serialize()
		{
			StringBuilder sb = new StringBuilder();

			foreach(KeyValuePair<string, string> kvp in this)
			{
				sb.AppendFormat("{0}{1}{2}{3}", kvp.Key, KEY_VALUE_SEPARATOR, kvp.Value, LINE_SEPARATOR);
			}

			return SysConvert.StringToByteArray(sb.ToString());
		}

		public void Deserialize([NotNull] byte[] bytes)
		{
			this.Clear();

			string text = SysConvert.ByteArrayToString(bytes);
			
			if (text == null)
			{
				// this is basically an error condition (caller shouldn't pass a null)
				// I'm going to soft-fail and return an empty list. 
				return;
			}

			string[] lines = text.Split(LINE_SEPARATOR);
			foreach (string line in lines)
			{
				if (!string.IsNullOrEmpty(line))
				{
					// split on KEY_VALUE_SEPARATOR..it should be key, then value
					string[] keyValue = line.Split(KEY_VALUE_SEPARATOR);
					if (keyValue.Length == 2)
					{
						this.Add(keyValue[0], keyValue[1]);
					}
				}
			}
		}
	}
	public class StoredToActualVersions : SerializableDictionary
	{
	}

	public class ProfileList : Dictionary<int, string>
	{
	}

	public class ActualVersionProfiles : Dictionary<string, //version
												ProfileList>
	{
	}
}
