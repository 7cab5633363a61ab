/*
 * Converts strings read from inspection settings into bools, doubles, dates and InspSettingsEnum
 * values, and defines the XML documents those settings live in plus a per-rule object built from
 * them. An InspectionControlDoc contains InspectionSingleSettingContainerDoc entries, one per
 * setting, and each of these contains InspectionKeyValuePairDoc entries that pair a profile with a
 * value. InspectionRuleCache walks that tree for one profile, skips containers whose inclusion and
 * exclusion lists rule the profile out, and stores each setting once through SetValue using the
 * Util parsers. A setting's name round-trips through SettingTypeFromString and
 * StringFromSettingType, so a new setting needs a case in both switches and in SetValue.
 */
using System;
using System.Globalization;
using System.Linq;
using Core.Sys;

namespace Core.Data
{
	public static class Util
	{
		/// <summary>
		/// Separator array passed to Split in RemoveCodeFromList; it is shared by every caller, so
		/// changing its contents changes how all lists are split.
		/// </summary>
		public static char[] COMMA = new char[] { ',' };

		/// <summary>
		/// The file name's extension without its dot ("pdf" for "a.pdf"); empty when it has none, null for a null name.
		/// Named by Ixrerio.MP.Print (199) for attachment options, which take the extension in that form.
		/// </summary>
		public static string GetExtensionWithoutDot(this string fileName)
		{
			if (fileName == null)
				return null;
			// Path.GetExtension returns the dot with the extension, such as ".pdf", or an empty
			// string when there is none, so Substring(1) only ever drops the dot.
			string ext = System.IO.Path.GetExtension(fileName);
			return string.IsNullOrEmpty(ext) ? string.Empty : ext.Substring(1);
		}

		/// <summary>
		/// Adds a code to a comma separated list - requires a trailing comma
		/// </summary>
		/// <param name="code"></param>
		/// <param name="list"></param>
		/// <returns></returns>
		public static string AddCodeToList(string code, string list)
		{
			// Appends the code and a trailing comma; a null list counts as empty.
			return list + code + ",";
		}

		/// <summary>
		/// Removes a code from a comma separated list
		/// </summary>
		/// <param name="code"></param>
		/// <param name="list"></param>
		/// <returns></returns>
		public static string RemoveCodeFromList(string code, string list)
		{
			// A null list comes back as null, whereas AddCodeToList treats null as empty and
			// returns "code,".
			if (string.IsNullOrEmpty(list))
			{
				return list;
			}
			else
			{
				// Removes every entry equal to code. For a list "XA,A," and code "A", only the "A,"
				// entry goes, leaving "XA,".
				return string.Join("", list.Split(COMMA, StringSplitOptions.RemoveEmptyEntries)
					.Where(c => c != code).Select(c => c + ",").ToArray());
			}
		}

		/// <summary>
		/// Gives the enum's numeric value rather than its member name, formatted with the invariant
		/// culture so the digits don't depend on the machine's locale; a member whose value is 3
		/// becomes "3".
		/// </summary>
		public static string CompanyTypeToString(CompanyTypeEnum companyType)
		{
			return ((int)companyType).ToString(CultureInfo.InvariantCulture);
		}

		public static bool ToBool(string value)
		{
			// Only the exact string "1" is true, so "true", "TRUE", "yes" and " 1" all read as
			// false, as do null and empty.
			if (string.IsNullOrEmpty(value))
			{
				return false;
			}

			return value == "1";
		}

		public static double ToDouble(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return 0;
			}
			try
			{
				return Convert.ToDouble(value);
			}
			catch (Exception)
			{
				return 0;
			}
		}

		public static XWDateTime ToDateTime(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return null;
			}
			try
			{
				DateTime dt = Convert.ToDateTime(value);
				return new XWDateTime(dt, SaveFormat.Date);
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// The match is exact and case-sensitive and must mirror StringFromSettingType; any other
		/// string, including "Unknown" and names in another case, yields InspSettingsEnum.Unknown,
		/// which SetValue then ignores.
		/// </summary>
		public static InspSettingsEnum SettingTypeFromString(string setting)
		{
			switch (setting)
			{
				case "RunOnMenuClick":
					return InspSettingsEnum.RunOnMenuClick;
				case "RunOnFemaFinal":
					return InspSettingsEnum.RunOnFemaFinal;
				case "RunOnFemaPreliminary":
					return InspSettingsEnum.RunOnFemaPreliminary;
				case "RunOnFemaProofOfLoss":
					return InspSettingsEnum.RunOnFemaProofOfLoss;
				case "RunOnFemaAdvancePayment":
					return InspSettingsEnum.RunOnFemaAdvancePayment;
				case "RunOnComplete":
					return InspSettingsEnum.RunOnComplete;
				case "RunOnPrint":
					return InspSettingsEnum.RunOnPrint;
				case "RunRealTime":
					return InspSettingsEnum.RunRealTime;
				case "RunSilent":
					return InspSettingsEnum.RunSilent;
				case "Maximum":
					return InspSettingsEnum.Maximum;
				case "RuleRelatedString":
					return InspSettingsEnum.RuleRelatedString;
				case "RunAuto":
					return InspSettingsEnum.RunAuto;
				case "ShowMsgOnRunAuto":
					return InspSettingsEnum.ShowMsgOnRunAuto;
				case "HelpStringOverride":
					return InspSettingsEnum.HelpStringOverride;
				case "DescStringOverride":
					return InspSettingsEnum.DescStringOverride;
				case "HideBypassField":
					return InspSettingsEnum.HideBypassField;
				case "DateTime":
					return InspSettingsEnum.DateTime;
				case "TreatAsWarning":
					return InspSettingsEnum.TreatAsWarning;
				case "DoNotSaveViolationInXml":
					return InspSettingsEnum.DoNotSaveViolationInXml;
				case "RunOnAdvancePayment":
					return InspSettingsEnum.RunOnAdvancePayment;
				default:
					return InspSettingsEnum.Unknown;
			}
		}

		/// <summary>
		/// Inverse of SettingTypeFromString, used when writing a container's name attribute and as
		/// its key; values with no case here are written as "Unknown".
		/// </summary>
		public static string StringFromSettingType(InspSettingsEnum settingType)
		{
			switch (settingType)
			{
				case InspSettingsEnum.RunOnMenuClick:
					return "RunOnMenuClick";
				case InspSettingsEnum.RunOnFemaFinal:
					return "RunOnFemaFinal";
				case InspSettingsEnum.RunOnFemaPreliminary:
					return "RunOnFemaPreliminary";
				case InspSettingsEnum.RunOnFemaProofOfLoss:
					return "RunOnFemaProofOfLoss";
				case InspSettingsEnum.RunOnFemaAdvancePayment:
					return "RunOnFemaAdvancePayment";
				case InspSettingsEnum.RunOnComplete:
					return "RunOnComplete";
				case InspSettingsEnum.RunOnPrint:
					return "RunOnPrint";
				case InspSettingsEnum.RunRealTime:
					return "RunRealTime";
				case InspSettingsEnum.RunSilent:
					return "RunSilent";
				case InspSettingsEnum.Maximum:
					return "Maximum";
				case InspSettingsEnum.RuleRelatedString:
					return "RuleRelatedString";
				case InspSettingsEnum.RunAuto:
					return "RunAuto";
				case InspSettingsEnum.ShowMsgOnRunAuto:
					return "ShowMsgOnRunAuto";
				case InspSettingsEnum.HelpStringOverride:
					return "HelpStringOverride";
				case InspSettingsEnum.DescStringOverride:
					return "DescStringOverride";
				case InspSettingsEnum.HideBypassField:
					return "HideBypassField";
				case InspSettingsEnum.DateTime:
					return "DateTime";
				case InspSettingsEnum.TreatAsWarning:
					return "TreatAsWarning";
				case InspSettingsEnum.DoNotSaveViolationInXml:
					return "DoNotSaveViolationInXml";
				case InspSettingsEnum.RunOnAdvancePayment:
					return "RunOnAdvancePayment";
				default:
					return "Unknown";
			}
		}
	}

	/// <summary>
	/// Flattened settings for one inspection rule under one profile; each property keeps its type
	/// default unless a setting container supplies a value.
	/// </summary>
	public class InspectionRuleCache
	{
		public int RuleId { get; set; }

		public bool IsCustomRule { get; set; }

		public bool IsRequiredField { get; set; }

		public String RuleName { get; set; }

		public bool RunOnMenuClick { get; set; }

		public bool RunOnFemaFinal { get; set; }

		public bool RunOnFemaPreliminary { get; set; }

		public bool RunOnFemaProofOfLoss { get; set; }

		public bool RunOnFemaAdvancePayment { get; set; }

		public bool RunOnAdvancePayment { get; set; }

		public bool RunOnComplete { get; set; }

		public bool RunOnPrint { get; set; }

		public bool RunRealTime { get; set; }

		public bool RunSilent { get; set; }

		public double Maximum { get; set; }

		public string RuleRelatedString { get; set; }

		public bool RunAuto { get; set; }

		public bool ShowMsgOnRunAuto { get; set; }

		public string HelpStringOverride { get; set; }

		public string DescStringOverride { get; set; }

		public bool TreatAsWarning { get; set; }

		public bool DoNotSaveViolationInXml { get; set; }

		public bool HideBypassField { get; set; }

		public XWDateTime DateTime { get; set; }

		public InspectionRuleCache()
		{
		}

		/// <summary>
		/// ruleDoc must not be null because its fields are read straight away; a null
		/// inspectionControl only skips the settings, so every setting keeps its default.
		/// </summary>
		public InspectionRuleCache(InspectionRuleDoc ruleDoc, InspectionControlDoc inspectionControl, string profile)
		{
			RuleName = ruleDoc.RuleName;
			RuleId = ruleDoc.RuleId;
			IsCustomRule = ruleDoc.IsCustomRule;
			IsRequiredField = ruleDoc.IsRequiredField;

			SetSettings(inspectionControl, profile);
		}

		/// <summary>
		/// Populates the inspectionSettings based on the default InspectionControl document, 
		/// the rule specific xactdoc, and the profile for this user.
		/// </summary>
		/// <param name="controlDoc"> The InspectionControl document. </param>
		/// <param name="profile"> The inspection profile for the current user.</param>
		private void SetSettings(InspectionControlDoc controlDoc, string profile)
		{
			if (controlDoc == null) return;

			// Build an array of settings indicators.
			var isSettingStored = new bool[Enum.GetValues(typeof(InspSettingsEnum)).Length];

			// isSettingStored has one slot per InspSettingsEnum member and marks the settings
			// already assigned, so only the first value SetValue sees for a setting is kept.
			foreach (InspectionSingleSettingContainerDoc settingContainerDoc in controlDoc)
			{
				// If this setting is excluded from our profile then skip it.
				if (InspectionSettingsDoc.IsInList(settingContainerDoc.Exclusions, profile))
				{
					// Exclusions are checked before inclusions, so a profile named in both lists
					// is skipped.
					continue;
				}

				// If it's included in our profile, or there's no limitation on included profiles
				// then process the data.
				if ((string.IsNullOrEmpty(settingContainerDoc.Inclusions) == false)
				    && InspectionSettingsDoc.IsInList(settingContainerDoc.Inclusions, profile) == false)
				{
					// An empty inclusion list places no limit on profiles; a non-empty one must
					// contain the profile.
					continue;
				}

				// Profile-specific pairs are applied before the container's default, so a matching
				// profile value beats the default. If two pairs name the same profile, or two
				// containers share a name, the earliest one wins.
				foreach (InspectionKeyValuePairDoc keyValuePairDoc in settingContainerDoc)
				{
					// Get the value in this setting for this profile.
					if (keyValuePairDoc.Key == profile)
					{
						SetValue(isSettingStored, settingContainerDoc.Name, keyValuePairDoc.Value);
					}
				}

				//Regardless of whether we found a profile match, set the default.
				SetValue(isSettingStored, settingContainerDoc.Name, settingContainerDoc.DefaultValue);
			}
		}

		/// <summary>
		/// Returns early for Unknown without marking a slot. Otherwise it marks the slot first and
		/// then converts the value with the matching Util parser, so a value that fails to parse
		/// still blocks later values for that setting.
		/// </summary>
		private void SetValue(bool[] statusList, InspSettingsEnum settingType, string value)
		{
			// No settings of this type.
			if (settingType == InspSettingsEnum.Unknown) return;

			// convert settingType to bool array.
			int arrayIndex = GetIndexFromInspSetting(settingType);

			// This should not happen, but we want to check because it would mean there
			// are more than 32 inspection settings.
			if (arrayIndex < 0 || (arrayIndex >= statusList.Length)) return;

			// value already set.
			if (statusList[arrayIndex]) return;

			statusList[arrayIndex] = true;

			// Each case must match a property; a setting that isn't listed here still takes its
			// slot but sets nothing.
			switch (settingType)
			{
				case InspSettingsEnum.RunOnMenuClick:
					RunOnMenuClick = Util.ToBool(value);
					break;

				case InspSettingsEnum.RunOnFemaFinal:
					RunOnFemaFinal = Util.ToBool(value);
					break;

				case InspSettingsEnum.RunOnFemaPreliminary:
					RunOnFemaPreliminary = Util.ToBool(value);
					break;

				case InspSettingsEnum.RunOnFemaProofOfLoss:
					RunOnFemaProofOfLoss = Util.ToBool(value);
					break;

				case InspSettingsEnum.RunOnFemaAdvancePayment:
					RunOnFemaAdvancePayment = Util.ToBool(value);
					break;

				case InspSettingsEnum.RunOnComplete:
					RunOnComplete = Util.ToBool(value);
					break;

				case InspSettingsEnum.RunOnPrint:
					RunOnPrint = Util.ToBool(value);
					break;

				case InspSettingsEnum.RunRealTime:
					RunRealTime = Util.ToBool(value);
					break;

				case InspSettingsEnum.RunSilent:
					RunSilent = Util.ToBool(value);
					break;

				case InspSettingsEnum.Maximum:
					Maximum = Util.ToDouble(value);
					break;

				case InspSettingsEnum.RuleRelatedString:
					RuleRelatedString = value;
					break;

				case InspSettingsEnum.RunAuto:
					RunAuto = Util.ToBool(value);
					break;

				case InspSettingsEnum.ShowMsgOnRunAuto:
					ShowMsgOnRunAuto = Util.ToBool(value);
					break;

				case InspSettingsEnum.HelpStringOverride:
					HelpStringOverride = value;
					break;

				case InspSettingsEnum.DescStringOverride:
					DescStringOverride = value;
					break;

				case InspSettingsEnum.HideBypassField:
					HideBypassField = Util.ToBool(value);
					break;

				case InspSettingsEnum.DateTime:
					DateTime = Util.ToDateTime(value);
					break;

				case InspSettingsEnum.TreatAsWarning:
					TreatAsWarning = Util.ToBool(value);
					break;

				case InspSettingsEnum.DoNotSaveViolationInXml:
					DoNotSaveViolationInXml = Util.ToBool(value);
					break;

				case InspSettingsEnum.RunOnAdvancePayment:
					RunOnAdvancePayment = Util.ToBool(value);
					break;
				default:
					break;
			}
		}

		private static int GetIndexFromInspSetting(InspSettingsEnum settingType)
		{
			// Floor of log base 2 gives the position of the highest set bit of a positive value: 1
			// gives 0, 2 gives 1, 8 gives 3 and 12 also gives 3. Settings get separate slots only
			// if their numeric values have different highest bits, as powers of two do.
			return (int) System.Math.Floor(System.Math.Log((int) settingType, 2));
		}

	}

	/// <summary>
	/// One profile-to-value pair inside a setting container, kept in the key and value attributes;
	/// GetKey reports the profile.
	/// </summary>
	public class InspectionKeyValuePairDoc : XactDocContained
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INSPECTION_KEY_VALUE_PAIR");
		internal static readonly XMLTag ATTR_KEY = XMLTagStrings.GetTag("key");
		internal static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");

		public InspectionKeyValuePairDoc()
			: base(TAG_NAME)
		{
		}

		public InspectionKeyValuePairDoc(String key, String value)
			: base(TAG_NAME)
		{
			Key = key;
			Value = value;
		}

		public String Key
		{
			get { return ReadString(ATTR_KEY); }
			set { Write(ATTR_KEY, value); } 
		}

		public String Value
		{
			get { return ReadString(ATTR_VALUE); } 
			set { Write(ATTR_VALUE, value); } 
		}

		public override String GetKey()
		{
			return Key;
		}
	}

	/// <summary>
	/// One setting's configuration: its name, profile inclusion and exclusion lists, default value,
	/// and child pairs holding profile-specific values.
	/// </summary>
	public class InspectionSingleSettingContainerDoc : XactDocContainer<InspectionKeyValuePairDoc>
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INSPECTION_SINGLE_SETTING_CONTAINER");
		internal static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
		internal static readonly XMLTag ATTR_INCLUSIONS = XMLTagStrings.GetTag("inclusions");
		internal static readonly XMLTag ATTR_EXCLUSIONS = XMLTagStrings.GetTag("exclusions");
		internal static readonly XMLTag ATTR_DEFAULT_VALUE = XMLTagStrings.GetTag("defaultValue");
		internal static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
		internal static readonly XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag("description");

		public InspectionSingleSettingContainerDoc()
			: base(TAG_NAME)
		{
		}

		public InspectionSingleSettingContainerDoc(InspSettingsEnum setting, String exclusions, String defaultValue)
			: base(TAG_NAME)
		{
			Name = setting;
			Exclusions = exclusions;
			DefaultValue = defaultValue;
		}

		public InspSettingsEnum Name
		{
			// The stored string goes through SettingTypeFromString, so a name this code doesn't
			// recognise reads as Unknown rather than failing.
			get { return Util.SettingTypeFromString(ReadString(ATTR_NAME)); }
			set { Write(ATTR_NAME, Util.StringFromSettingType(value)); }
		}

		public String Inclusions
		{
			get { return ReadString(ATTR_INCLUSIONS); } 
			set { Write(ATTR_INCLUSIONS, value); } 
		}

		public String Exclusions
		{
			get { return ReadString(ATTR_EXCLUSIONS); }
			set { Write(ATTR_EXCLUSIONS, value); }
		}

		public String DefaultValue
		{
			get { return ReadString(ATTR_DEFAULT_VALUE); }
			set { Write(ATTR_DEFAULT_VALUE, value); }
		}

		/// <summary>
		/// Returns null when the id attribute is missing or isn't an integer; ID and Description
		/// can be read here but not set.
		/// </summary>
		public Int32? ID
		{
			get
			{
				string val = ReadString(ATTR_ID);
				int out2;
				if (Int32.TryParse(val, out out2))
				{
					return out2;
				}
				return null;
			}
		}

		public String Description
		{
			get { return ReadString(ATTR_DESCRIPTION); }
		}

		public override String GetKey()
		{
			// The key is the canonical string of the parsed Name, so any unrecognised name gives
			// the key "Unknown".
			return Util.StringFromSettingType(Name);
		}
	}

	/// <summary>
	/// Root of the inspection settings, containing one InspectionSingleSettingContainerDoc per
	/// setting. SetSettings reads only the inclusion and exclusion lists on each container, not the
	/// ones on this document.
	/// </summary>
	public class InspectionControlDoc : XactDocContainer<InspectionSingleSettingContainerDoc>
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INSPECTION_CONTROL");
		internal static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
		internal static readonly XMLTag ATTR_EXCLUSIONS = XMLTagStrings.GetTag("exclusions");
		internal static readonly XMLTag ATTR_INCLUSIONS = XMLTagStrings.GetTag("inclusions");

		public InspectionControlDoc()
			: base(TAG_NAME)
		{
		}

		public InspectionControlDoc([NotNull] string name, string exclusions)
			: base(TAG_NAME)
		{
			Name = name;
			Exclusions = exclusions;
		}

		public String Name
		{
			get { return ReadString(ATTR_NAME); }
			set { Write(ATTR_NAME, value); }
		}

		public String Exclusions
		{
			get { return ReadString(ATTR_EXCLUSIONS); }
			set { Write(ATTR_EXCLUSIONS, value); }
		}

		public String Inclusions
		{
			get { return ReadString(ATTR_INCLUSIONS); }
			set { Write(ATTR_INCLUSIONS, value); }
		}

		public override String GetKey()
		{
			return Name;
		}
	}
}
