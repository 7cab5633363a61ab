/*
 * Defines two XML document types for inspection settings. The first is a root INSPECTION_SETTINGS
 * container of rule documents. The second is a container of key/value pair documents for one
 * setting. It exposes the setting's name, its inclusion and exclusion lists and its default value
 * as read-only attributes.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
	public class InspectionSettingsDoc : XactDocContainer<InspectionRuleDoc>
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INSPECTION_SETTINGS");
		internal static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");
		internal static readonly XMLTag ATTR_LAST_MODIFIED = XMLTagStrings.GetTag("lastModified");

		public InspectionSettingsDoc() : base(TAG_NAME)
		{ }
	}

	public class InspectionSingleSettingContainerDoc : XactDocContainer<InspectionKeyValuePairDoc>
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INSPECTION_SINGLE_SETTING_CONTAINER");
		internal static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
		internal static readonly XMLTag ATTR_INCLUSIONS = XMLTagStrings.GetTag("inclusions");
		internal static readonly XMLTag ATTR_EXCLUSIONS = XMLTagStrings.GetTag("exclusions");
		internal static readonly XMLTag ATTR_DEFAULT_VALUE = XMLTagStrings.GetTag("defaultValue");
		internal static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
		internal static readonly XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag("description");

		public InspectionSingleSettingContainerDoc() : base(TAG_NAME)
		{ }

		/// <summary>
		/// Parses the name attribute into the settings enum through Util, so the text must be
		/// something Util.SettingTypeFromString understands.
		/// </summary>
		public InspSettingsEnum Name
		{
			get { return Util.SettingTypeFromString(ReadString(ATTR_NAME)); }
		}

		public string Inclusions
		{
			get { return ReadString(ATTR_INCLUSIONS); }
		}

		public string Exclusions
		{
			get { return ReadString(ATTR_EXCLUSIONS); }
		}

		public string DefaultValue
		{
			get { return ReadString(ATTR_DEFAULT_VALUE); }
		}

		/// <summary>
		/// The key is rebuilt from the parsed enum rather than taken from the raw name attribute
		/// text.
		/// </summary>
		public override string GetKey()
		{
			return Util.StringFromSettingType(Name);
		}
	}
}
