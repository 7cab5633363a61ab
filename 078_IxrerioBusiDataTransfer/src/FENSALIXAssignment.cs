/*
 * Recognizes a fixed-width third-party assignment file by two marker bytes, cuts its fields out at
 * fixed offsets into instance fields, and rewrites them in a different fixed-width layout to a
 * file in the inbox. A companion note file may be appended to that output. The output is then
 * wrapped in a SmartObject and the written file is deleted. ImportFiles later imports the
 * collected SmartObjects. Calls depend on shared state: IsFENSALIXFile sets the read length that
 * GetConvertData uses, and CreateSmartHeader records the profile code that ImportOneSmartObject
 * requires.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using Core.Busi.SmartObjects;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.DataTransfer
{
	/// <summary>
	/// Handles conversion and importing of FENSALIX assignment files.
	/// </summary>
	public class FENSALIXAssignment
	{
		#region Private Variables

		// Constants
		private const string NINETEENTH = "19";
		/// <summary>
		/// Century prefixes chosen by ToFullYear: two-digit years above 80 get "19", all others get
		/// "20".
		/// </summary>
		private const string TWENTYTH = "20";
		private const string ASSIGNMENT_FORMAT = "ASG";
		/// <summary>
		/// Upper bound on bytes read from a source file; IsFENSALIXFile caps _asnSize at this
		/// value.
		/// </summary>
		private const int FENSALIX_ASGN_FILE_SIZE = 1395;
		/// <summary>
		/// The note file is copied in at most 13 chunks of SZ_NOTE_PER_LINE + 2 = 81 bytes, so at
		/// most 1053 bytes.
		/// </summary>
		private const int MAX_NOTE_LINE = 13;
		private const int SZ_NOTE_PER_LINE = 79;


		// Smart Object Variables
		private int _asnSize = 0;

		// Assignment Variables
		private string _dateReported;
		/// <summary>
		/// Assignment fields are filled by GetConvertData and written by PutConvertData;
		/// _claimNumber is also read by CreateSmartHeader, which would throw on its Length if it
		/// were still null.
		/// </summary>
		private string _claimNumber;
		private string _claimRep;
		private string _policyNum;
		private string _dateOfLoss;
		private string _typeOfLoss;
		private string _insuredName;
		private string _address;
		private string _city;
		private string _state;
		private string _zip;
		private string _homePhone;
		private string _dayPhone;
		private string _propertyAddr;
		private string _propertyCity;
		private string _propertyState;
		private string _propertyZip;
		private string _instruction1;
		private string _instruction2;
		private string _instruction3;
		private string _instruction4;
		private string _estimator;
		private string _contractor;
		private string _deductible;

		// misc variables
		private string _noteFileName;
		/// <summary>
		/// Set by CreateSmartHeader and compared in ImportOneSmartObject. While null,
		/// string.CompareTo(null) returns a positive value, so every object is rejected.
		/// </summary>
		private string _curProfile;
		/// <summary>
		/// Supplies the core tables, the instance's inbox path and the current user's address.
		/// </summary>
		private readonly IXm8State _xm8State;

		#endregion

		public FENSALIXAssignment(IXm8State xm8State)
		{
			_xm8State = xm8State;
		}

		/// <summary>
		/// Reads the import folder from the third-party ini file in the central data folder.
		/// Returns an empty string when no central data path is set.
		/// </summary>
		public string GetFENSALIXPath()
		{
			string importPath = String.Empty;
			string dataPath = Paths.DataXCentralPath;
			if (dataPath.Length > 0)
			{
				string iniFile = Path.Combine(dataPath, RS.THIRDPARTY_INI);
				string defaultValue;
				IniFile.GetValue(iniFile, RS.FENSALIX_SECTION, RS.IMPORT_PATH, ref importPath, out defaultValue);
			}
			return importPath;
		}

		/// <summary>
		/// Besides the check, this sets _asnSize as a side effect, even when it returns false, so
		/// it must run before GetConvertData.
		/// </summary>
		private bool IsFENSALIXFile(string fileName)
		{
			FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
			if (fs.Length >= FENSALIX_ASGN_FILE_SIZE)
				_asnSize = FENSALIX_ASGN_FILE_SIZE;
			else
				_asnSize = (int) fs.Length;

			// Seeking past the end of a short file still succeeds, so the read-count checks below
			// are what reject files that are too short.
			if (fs.Seek(764, SeekOrigin.Begin) != 764)
			{
				fs.Close();
				return false;
			}

			byte[] data = new byte[3];
			if (fs.Read(data, 0, 2) != 2)
			{
				fs.Close();
				return false;
			}

			string str = Encoding.UTF8.GetString(data);
			if (str.CompareTo("AD") != 0)
			{
				fs.Close();
				return false;
			}
			
			if (fs.Seek(978, SeekOrigin.Begin) != 978)
			{
				fs.Close();
				return false;
			}

			if (fs.Read(data, 0, 2) != 2)
			{
				fs.Close();
				return false;
			}

			str = Encoding.UTF8.GetString(data);
			if (str.CompareTo("ST") != 0)
			{
				fs.Close();
				return false;
			}

			fs.Close();
			return true;
		}

		/// <summary>
		/// Expands a two-digit year in place, e.g. "95" becomes "1995", "05" becomes "2005" and
		/// "80" becomes "2080". Convert.ToInt32 throws FormatException on non-digits.
		/// </summary>
		private static void ToFullYear(ref string year)
		{
			string fullYear = (Convert.ToInt32(year) > 80 ? NINETEENTH : TWENTYTH);
			year = fullYear + year;
		}

		/// <summary>
		/// Walks the decoded text by repeatedly cutting a field from the front and then dropping a
		/// fixed count. Where the drop is larger than the field, the gap is skipped. Missing fields
		/// are not checked: if the text is too short, Substring throws ArgumentOutOfRangeException.
		/// The method always returns 0.
		/// </summary>
		private int GetConvertData(string fileName)
		{
			FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
			byte[] data = new byte[_asnSize];
			fs.Read(data, 0, _asnSize);

			string str = Encoding.UTF8.GetString(data);

			// Keeps four characters and appends the expanded year, e.g. "0315" + "97" gives
			// "03151997". The Substring(21) below counts from the year's first character.
			_dateReported = str.Substring(0, 4);
			str = str.Substring(4);
			string year = str.Substring(0, 2);
			ToFullYear(ref year);
			_dateReported += year;
			str = str.Substring(21);

			_claimRep = str.Substring(0, 7);
			str = str.Substring(7);

			_claimNumber = str.Substring(0, 20);
			str = str.Substring(25);

			_policyNum = str.Substring(0, 12);
			str = str.Substring(25);

			_dateOfLoss = str.Substring(0, 4);
			str = str.Substring(4);
			year = str.Substring(0, 2);
			ToFullYear(ref year);
			_dateOfLoss += year;
			str = str.Substring(2);

			_typeOfLoss = str.Substring(0, 7);
			str = str.Substring(27);

			_deductible = str.Substring(0, 4);
			str = str.Substring(6);

			string name = str.Substring(0, 30);
			str = str.Substring(30);
			// Without a comma, the name is split into a 10-character head and a 20-character tail,
			// and each part is trimmed. "SMITH     JOHN" becomes "SMITH JOHN". If both parts are
			// full, the head is cut to 9 characters so the joined result stays 30 long. Comma
			// names keep their padding.
			if (name.IndexOf(',') == -1)
			{
				string headPart = name.Substring(0, 10);
				string tailPart = name.Substring(10);

				headPart = headPart.TrimEnd();
				tailPart = tailPart.TrimEnd();

				if (headPart.Length + tailPart.Length == 30)
					headPart = headPart.Substring(0,9);

				_insuredName = headPart + " " + tailPart;
			}
			else
				_insuredName = name;
			_insuredName = _insuredName.ToUpper();

			_address = str.Substring(0, 30);
			str = str.Substring(40);

			_city = str.Substring(0, 15);
			str = str.Substring(20);

			_state = str.Substring(0, 2);
			str = str.Substring(2);

			_zip = str.Substring(0, 9);
			str = str.Substring(9);

			_homePhone = str.Substring(0, 10);
			str = str.Substring(14);

			// str is not advanced past the day phone, so the 163 dropped below are counted from
			// the start of the day phone.
			_dayPhone = str.Substring(0, 14);
			
			// skip the insurance phone number
			str = str.Substring(163);

			_propertyAddr = str.Substring(0, 30);
			str = str.Substring(40);

			_propertyCity = str.Substring(0, 15);
			str = str.Substring(20);

			_propertyState = str.Substring(0, 2);
			str = str.Substring(2);

			_propertyZip = str.Substring(0, 9);
			str = str.Substring(23);

			_instruction1 = str.Substring(0, 66);
			str = str.Substring(66);

			_instruction2 = str.Substring(0, 66);
			str = str.Substring(66);

			_instruction3 = str.Substring(0, 66);
			str = str.Substring(66);

			_instruction4 = str.Substring(0, 66);
			str = str.Substring(66);

			// skip the adjuster phone
			str = str.Substring(34);

			_estimator = str.Substring(0, 7);
			str = str.Substring(14);

			// str is not advanced past the contractor, so the 192-length check and the
			// 184-character drop count from the contractor's first character. Shorter files leave
			// _noteFileName unset and no note is added.
			_contractor = str.Substring(0, 10);
			if(str.Length >= 192)
			{
				str = str.Substring(184);

				_noteFileName = str.Substring(0, 8);
				_noteFileName = _noteFileName.Trim();
			}

			fs.Close();
			return 0;
		}

		/// <summary>
		/// Appends the note file "&lt;name&gt;.END" from the import folder to the open output
		/// stream and then deletes the note, so each note is used only once. Paths that resolve
		/// outside the folder (e.g. a name containing "..") and missing files are skipped quietly.
		/// </summary>
		private void ProcessNoteFile(FileStream fs)
		{
			string path = GetFENSALIXPath();
			string noteFilePath = Path.Combine(path, _noteFileName + ".END");
			byte[] data = new byte[SZ_NOTE_PER_LINE + 2];

			if (IsInsideFolder(path, noteFilePath) == false)
				return;

			if(File.Exists(noteFilePath).Equals(false))
				return;

			FileStream r = new FileStream(noteFilePath, FileMode.Open, FileAccess.Read);
			for (int cnt = 0; cnt < MAX_NOTE_LINE; ++cnt)
			{
				// Each read copies whatever bytes come back, so a short final chunk is written at
				// its real length.
				int read = r.Read(data, 0, SZ_NOTE_PER_LINE + 2);
				if (read == 0)
					break;
				fs.Write(data, 0, read);
			}

			r.Close();

			File.Delete(noteFilePath);
		}

		/// <summary>
		/// Resolves both paths to full form before the prefix test, so relative segments cannot
		/// slip past it. An empty folder means the current directory.
		/// </summary>
		private static bool IsInsideFolder(string folder, string filePath)
		{
			string baseDir = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
			// The trailing separator stops a sibling such as "imp2" from matching the base folder
			// "imp".
			if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
				baseDir += Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(filePath);
			return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Writes one record in which each value is left-aligned and padded to a set width by
		/// "{0,-n}". Padding never truncates, so a longer value pushes later fields right. Several
		/// widths differ from the source, e.g. city 15 becomes 22 and zip 9 becomes 10.
		/// </summary>
		private bool PutConvertData(string tmpFile)
		{
			FileStream fs = new FileStream(tmpFile, FileMode.Create, FileAccess.Write);
			string serialNumber;

			if (!IniFileRecord.GetValidSerialNumber(_xm8State.CoreTables, out serialNumber))
				serialNumber = string.Empty;

			StringBuilder sb = new StringBuilder();
			// "1ASN" plus the serial padded to four is at least 8 characters long, so setting
			// Length to 8 truncates a long serial. With no serial, four spaces are written.
			sb.AppendFormat("1ASN{0,-4}", serialNumber);
			sb.Length = 8;

			Encoding enc = Encoding.UTF8;
			byte[] data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-4}", " ");
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-2}", "01");
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-16}", " ");
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			// this is the "export user" field
			sb.Length = 0;
			sb.AppendFormat("{0,-12}", " ");
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			// the export date
			XWDateTime date = new XWDateTime(true);
			sb.Length = 0;
			// Written as two-digit month, two-digit day and four-digit year, 8 characters in all.
			sb.AppendFormat("{0:D2}{1:D2}{2:D4}", date.Month, date.Day, date.Year);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			// The claim number is padded to 20, then "{1,10}" right-aligns a space to add 10 more,
			// so 30 characters in all.
			sb.AppendFormat("{0,-20}{1,10}", _claimNumber, " ");
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-8}", _claimRep);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-12}", _policyNum);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-8}", _dateOfLoss);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-10}", _typeOfLoss);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-8}", _deductible);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-30}", _insuredName);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-30}", _address);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-22}", _city);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-2}", _state);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-10}", _zip);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-10}", _homePhone);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-14}", _dayPhone);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-30}", _propertyAddr);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-22}", _propertyCity);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-2}", _propertyState);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-10}", _propertyZip);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-66}", _instruction1);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-66}", _instruction2);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-66}", _instruction3);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-66}", _instruction4);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-8}", _estimator);
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			sb.Length = 0;
			sb.AppendFormat("{0,-10}", " ");
			data = enc.GetBytes(sb.ToString());
			fs.Write(data, 0, data.Length);

			// The newline ends the fixed record; any note bytes follow it directly.
			data = enc.GetBytes("\n");
			fs.Write(data, 0, data.Length);

			// now process and put the note data
			if (string.IsNullOrEmpty(_noteFileName) == false)
				ProcessNoteFile(fs);

			fs.Close();
			return true;
		}

		/// <summary>
		/// Builds and saves a SmartObject that carries the written file. For Assignment, the sender
		/// is the constant address, the recipient is the current user, and it is saved to the
		/// Inbox. Otherwise the direction is reversed and it is saved to the Outbox. It also
		/// records profileCode in _curProfile for the later import check.
		/// </summary>
		private bool CreateSmartHeader(string tmpFile, SmartObjectTypeEnum type, 
			List<SmartObject> smartObjects, string profileCode)
		{
			string currentUsersAddress = SmartObject.GetCurrentUsersAddress(_xm8State, false);
			string claimNumber = _claimNumber;
			string profileName = ProfileUtils.GetProfileName(profileCode, _xm8State.CoreTables);
			StringBuilder sb = new StringBuilder();
			// Stored as "code-name". ImportOneSmartObject reads the code back as the first two
			// characters.
			sb.AppendFormat("{0}-{1}", profileCode, profileName);
			_curProfile = profileCode;

			SmartObject smartObj = new SmartObject(SmartObjectTypeEnum.Assignment, _xm8State);
			PropertyList attributes = smartObj.Properties;

			if (type == SmartObjectTypeEnum.Assignment)
			{
				smartObj.Sender = RS.FENDANEX_ADDR;
				smartObj.Recipients.Add(currentUsersAddress);
				attributes.Add(new Property(PropertyID.AttachmentsIncluded, "Yes"));
				attributes.Add(new Property(PropertyID.Download, "Yes"));
			}
			else
			{
				smartObj.Sender = currentUsersAddress;
				smartObj.Recipients.Add(RS.FENDANEX_ADDR);
			}

			smartObj.DestinationApplication 
				= (type == SmartObjectTypeEnum.Assignment ? "Jalterel" : "XactCentral");

			smartObj.Files.Add(new AttachedFile(tmpFile, ASSIGNMENT_FORMAT));
			attributes.Add(new Property(PropertyID.ProfileName, sb.ToString()));

			if (type == SmartObjectTypeEnum.Assignment)
			{
				attributes.Add(new Property(PropertyID.LocalFileName, Path.GetFileName(tmpFile)));
				attributes.Add(new Property(PropertyID.CompanySubjectProfile, "(PRC)"));
			}
			else
				attributes.Add(new Property(PropertyID.Originator, "FLD"));

			// The claim number property is added only when the value is non-empty.
			if(claimNumber.Length > 0)
				attributes.Add(new Property(PropertyID.ClaimNum, claimNumber));

			// save
			smartObj.Create(type == SmartObjectTypeEnum.Assignment 
				? DirectoryType.Inbox : DirectoryType.Outbox, _xm8State.CoreTables);
			smartObjects.Add(smartObj);

			return true;
		}

		/// <summary>
		/// Runs recognition, parsing, writing and header creation in that order, stopping at the
		/// first failure. The output takes the source's file name in the inbox; FileMode.Create
		/// overwrites any file of that name. The output is deleted once the SmartObject has been
		/// created.
		/// </summary>
		public bool ConvertFile(string fileName, 
			List<SmartObject> smartObjects,
			string profileCode)
		{
			if (IsFENSALIXFile(fileName))
			{
				if (GetConvertData(fileName) == 0)
				{
					// assume the FENSALIX file is located in the import path and 
					// put the assignment info in the inbox path
					string inboxPath = Paths.GetInboxPath(_xm8State.Instance);
					string localFileName = Path.GetFileName(fileName);
					string importedFile = Path.Combine(inboxPath, localFileName);
					if (PutConvertData(importedFile) &&	// put the assignment info in a text file
						CreateSmartHeader(
							importedFile, SmartObjectTypeEnum.Assignment /*, using the correct profile */, 
							smartObjects, profileCode))
					{
						File.Delete(importedFile);
						return true;
					}
				}
			}

			return false;
		}

		
		
		
		/// <summary>
		/// For each attached file, the target name is its original name, or
		/// "&lt;Filename&gt;.&lt;Extension&gt;" when that is empty; it is deleted from destDir.
		/// File.Delete does not throw when the file is absent.
		/// </summary>
		public static void RemoveExistingFiles(SmartObject smartObj, string destDir)
		{
			// Remove existing files in the destination directory by the same name
			string filePath;
			int fileCount = smartObj.Files.Count;
			for (int i = 0; i < fileCount; ++i)
			{
				AttachedFile file = smartObj.Files[i];
				filePath = file.OriginalName;
				if (filePath.Length == 0)
					filePath = smartObj.Filename + "." + file.Extension;
				filePath = Path.Combine(destDir, filePath);
				File.Delete(filePath);
			}
		}

		/// <summary>
		/// Accepts only Assignment objects whose two-character profile code equals _curProfile and
		/// whose destination is "Jalterel". Any other object gets a reason and is skipped. The
		/// import call is bracketed by BeginImport and EndImport.
		/// </summary>
		private bool ImportOneSmartObject([NotNull] SmartObjectManagerBusi smartObjMgr, 
			[NotNull] SmartObject smartObj, 
			IDynamicProgress prog,
			out string reason)
		{
			reason = string.Empty;
			Property prop = smartObj.Properties[PropertyID.ProfileName];
			string profileCode = prop.Value.Substring(0,2);
			if (smartObj.Type != SmartObjectTypeEnum.Assignment ||
				profileCode.CompareTo(_curProfile) != 0 ||
				smartObj.DestinationApplication.CompareTo("Jalterel") != 0)
			{
				reason = string.Format("Smart Object {0} is not an assignment\n", smartObj.Filename);
				return false;
			}

			smartObjMgr.BeginImport(smartObj);

			bool ret = smartObjMgr.ImportSmartObject(smartObj, null,
				null, null, prog, ref reason);

			smartObjMgr.EndImport();
			return ret;
		}

		/// <summary>
		/// Imports each object in turn and deletes each successful one from its table. importCnt
		/// counts those successes, and the reasons for failures are discarded. The method returns
		/// true even when nothing was imported.
		/// </summary>
		public bool ImportFiles([NotNull] SmartObjectManagerBusi smartObjMgr,
			[NotNull] List<SmartObject> smartObjects,
			IDynamicProgress prog,
			out int importCnt)
		{
			importCnt = 0;
			ProgressHelpers.Begin(prog, RS.IMPORTING, smartObjects.Count);
			try
			{
				int i = 0;
				foreach (SmartObject smartObj in smartObjects)
				{
					string objName = smartObj.Filename;

					ProgressHelpers.CurrentItem(prog, objName);

					string reason;
					if (ImportOneSmartObject(smartObjMgr, smartObj, prog, out reason))
					{
						smartObj.DeleteFromTable();
						++importCnt;
					}

					ProgressHelpers.SetValue(prog, ++i);
				}
			}
			finally
			{
				// Placed in finally so the progress display is ended even when an import throws.
				ProgressHelpers.End(prog);
			}
			return true;
		}

	}
}
