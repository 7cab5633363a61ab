/*
 * Holds a custom form's targeting sets (profiles, company types, regions, instance types and
 * platforms), each paired with an Excludes flag, plus the form document as raw bytes with a lazily
 * loaded LastModifiedDoc. The Get/Set…Text pairs turn each set into delimiter-wrapped text and
 * back, writing enums as their integer values. Setting DocBytes drops the cached doc, and GetDoc
 * rebuilds it from the bytes on next use. SetXml saves the edited doc back into the bytes. GetXml,
 * SetXml and GetLastModified all go through GetDoc and return false when the bytes fail to load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Core.Data;
using Core.Sys;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;
using Core.Interface.IDatabase;
// The lists hold the filter values ICustomForms selects by (Jalterel.Core.Project's, Core.Sys's InstanceType).
using CompanyTypeEnum = Jalterel.Core.Project.CompanyTypeEnum;
using ApplicationRegionEnum = Jalterel.Core.Project.ApplicationRegionEnum;
using InstanceType = Core.Sys.InstanceType;

namespace Ixrerio.Interface.ITables
{
	//////////////////////////////////////////////////////////////////
	[DataContract]
	public class CustomFormRecord : CustomFormSelectionItem
	{
		#region Fields
		/// <summary>
		/// Separates items in the text form and also wraps the whole list, so ",3,5," holds 3 and
		/// 5.
		/// </summary>
		internal const char LIST_DELIMITER = ',';

		/// <summary>
		/// Every set starts empty with its Excludes flag set to this value.
		/// </summary>
		private const bool DEFAULT_EXCLUDES = true;

		/// <summary>
		/// A cache built from _docBytes. Null means it has not been loaded since the bytes last
		/// changed.
		/// </summary>
		private LastModifiedDoc		_doc;
		private byte[]				_docBytes;
		#endregion Fields

		//////////////////////////////
		// Constructors
		//////////////////////////////
		#region Constructors
		//////////////////////////////
		public CustomFormRecord()
		{
			// Initial Flags...
			ProfilesExcludes	= DEFAULT_EXCLUDES;
			// All five sets start non-null, so the Get…Text methods produce ",," for a new record.
			Profiles			= new SysDictionary<string>();

			CompanyTypesExcludes	= DEFAULT_EXCLUDES;
			CompanyTypes			= new SysDictionary<CompanyTypeEnum>();

			RegionsExcludes			= DEFAULT_EXCLUDES;
			Regions					= new SysDictionary<ApplicationRegionEnum>();

			InstanceTypesExcludes	= DEFAULT_EXCLUDES;
			InstanceTypes			= new SysDictionary<InstanceType>();

			PlatformsExcludes		= DEFAULT_EXCLUDES;
			Platforms				= new SysDictionary<Platform>();
		} // CustomFormRecord()
		#endregion Constructors

		//////////////////////////////
		// Properties
		//////////////////////////////
		#region Properties
		//////////////////////////////
		[DataMember]
		public bool ProfilesExcludes { get; set; }

		//////////////////////////////
		[DataMember]
		public SysDictionary<string> Profiles { get; set; }

		//////////////////////////////
		[DataMember]
		public bool CompanyTypesExcludes { get; set; }

		//////////////////////////////
		[DataMember]
		public SysDictionary<CompanyTypeEnum> CompanyTypes { get; set; }

		//////////////////////////////
		[DataMember]
		public bool RegionsExcludes { get; set; }

		//////////////////////////////
		[DataMember]
		public SysDictionary<ApplicationRegionEnum> Regions { get; set; }

		//////////////////////////////
		[DataMember]
		public bool InstanceTypesExcludes { get; set; }

		//////////////////////////////
		[DataMember]
		public SysDictionary<InstanceType> InstanceTypes { get; set; }

		//////////////////////////////
		[DataMember]
		public bool PlatformsExcludes { get; set; }

		//////////////////////////////
		[DataMember]
		public SysDictionary<Platform> Platforms { get; set; }

		//////////////////////////////
		[DataMember]
		public byte[] DocBytes
		{
			get
			{
				return _docBytes;
			}
			set
			{
				_docBytes = value;
				_doc = null; // Reset the doc since the bytes changed.
			}
		} // DocBytes
		#endregion Properties

		//////////////////////////////
		// Doc Methods
		//////////////////////////////
		#region Doc Methods
		//////////////////////////////
		private bool GetDoc(out LastModifiedDoc doc)
		{
			// With _docBytes null, a new empty doc is created and cached without loading anything.
			if (_doc == null)
			{
				_doc = new LastModifiedDoc();
				if (_docBytes != null && !_doc.Load(_docBytes, true))
				{
					doc = null;
					return false;
				}
			}

			// Callers receive the cached instance itself, so their edits change this record's doc.
			doc = _doc;
			return true;
		} // GetDoc()
		#endregion Doc Methods

		//////////////////////////////
		// List <-> Text Conversion Methods
		//////////////////////////////
		#region List <-> Text Conversion Methods
		private delegate string TToString<T>( T item );
		private delegate T StringToT<T>( string text );

		//////////////////////////////
		private static int StringToInt(string text)
		{
			int result;
			// Text that fails to parse, such as "" or "x", becomes 0, so the Set…Text methods for
			// enums store the enum value 0.
			if (int.TryParse(text, out result))
				return result;

			return 0;
		} // StringToInt()

		//////////////////////////////
		private static SysDictionary<T> TextToItems<T>(string text, StringToT<T> converter) where T : IComparable
		{
			SysDictionary<T> items = new SysDictionary<T>();
			if (text != null)
			{
				// One leading delimiter is stripped, then one trailing delimiter. For example,
				// ",3,5," becomes "3,5", and ",," becomes an empty string. A null string gives an
				// empty set.
				if ((text.Length > 0) && (text[0] == LIST_DELIMITER))
					text = text.Substring(1);

				if (text.Length > 0)
				{
					var size = text.Length;
					if (text[size-1] == LIST_DELIMITER)
						text = text.Substring(0, size-1);
				}

				if (text.Length > 0)
				{
					// Delimiters inside the list are not collapsed: "3,,5" also yields an empty
					// entry, which becomes "" for profiles and 0 for enums.
					string[] textArray = text.Split(LIST_DELIMITER);

					foreach( string textItem in textArray )
					{
						items.AddIfNotExists( converter(textItem) );
					}
				}

			}

			return items;
		} // TextToItems()

		//////////////////////////////
		private static String ItemsToText<T>(SysDictionary<T> items, TToString<T> converter) where T : IComparable
		{
			// {3,5} is written as ",3,5,". A null or empty set is written as ",,", which
			// TextToItems reads back as an empty set.
			var list = new StringBuilder();
			list.Append(LIST_DELIMITER);

			if ((items != null) && (items.Count > 0))
			{
				foreach( var item in items )
				{
					list.AppendFormat( "{0}{1}", converter(item), LIST_DELIMITER );
				}
			}
			else
			{
				// There has to be an empty entry
				list.Append(LIST_DELIMITER);
			}

			return list.ToString();
		} // ItemsToText()

		//////////////////////////////
		public string GetProfilesText()
		{
			return ItemsToText<string>(Profiles, value => value);
		} // GetProfilesText()

		//////////////////////////////
		public void SetProfilesText(string text)
		{
			Profiles = TextToItems<string>(text, value => value);
		} // SetProfilesText()

		//////////////////////////////
		public string GetCompanyTypesText()
		{
			// Each enum is written as its integer value and read back through StringToInt.
			return ItemsToText<CompanyTypeEnum>(CompanyTypes, value => ((int)value).ToString());
		} // GetCompanyTypesText()

		//////////////////////////////
		public void SetCompanyTypesText(string text)
		{
			CompanyTypes = TextToItems<CompanyTypeEnum>(text, value => (CompanyTypeEnum)StringToInt(value));
		} // SetCompanyTypesText()

		//////////////////////////////
		public string GetRegionsText()
		{
			return ItemsToText<ApplicationRegionEnum>(Regions, value => ((int)value).ToString());
		} // GetRegionsText()

		//////////////////////////////
		public void SetRegionsText(string text)
		{
			Regions = TextToItems<ApplicationRegionEnum>(text, value => (ApplicationRegionEnum)StringToInt(value));
		} // SetRegionsText()

		//////////////////////////////
		public string GetInstanceTypesText()
		{
			return ItemsToText<InstanceType>(InstanceTypes, value => ((int)value).ToString());
		} // GetInstanceTypesText()

		//////////////////////////////
		public void SetInstanceTypesText(string text)
		{
			InstanceTypes = TextToItems<InstanceType>(text, value => (InstanceType)StringToInt(value));
		} // SetInstanceTypesText()

		//////////////////////////////
		public string GetPlatformsText()
		{
			return ItemsToText<Platform>(Platforms, value => ((int)value).ToString());
		} // GetPlatformsText()

		//////////////////////////////
		public void SetPlatformsText(string text)
		{
			Platforms = TextToItems<Platform>(text, value => (Platform)StringToInt(value));
		} // SetPlatformsText()
		#endregion List <-> Text Conversion Methods

		//////////////////////////////
		// Xml Methods
		//////////////////////////////
		#region Xml Methods
		//////////////////////////////
		public bool GetXml( out string xml )
		{
			LastModifiedDoc doc;
			if (!GetDoc(out doc))
			{
				xml = null;
				return false;
			}

			xml = doc.GetDOM().ToString(true);
			return true;
		} // GetXml()

		//////////////////////////////
		public bool SetXml( string xml, bool updateLastModified = true )
		{
			// The XML is parsed before the doc is touched, so invalid XML leaves the doc and the
			// bytes unchanged.
			ScaledXML.Document dom = new ScaledXML.Document();
			if (!dom.ReadFromString(xml))
				return false;

			LastModifiedDoc doc;
			if (!GetDoc(out doc))
				return false;

			doc.Assign(new XactDoc(dom));

			if (updateLastModified)
			{
				// The record's LastModified and the doc's LastModified are set to the same new
				// value.
				LastModified = new XWDateTime( true, SaveFormat.DateTime );
				doc.LastModified = LastModified;
			}

			// Saves straight into the field rather than through DocBytes, so the cached doc is
			// kept and stays in step with the bytes. If saving fails, the doc and LastModified
			// have already been changed.
			if (!doc.Save(out _docBytes, true))
				return false;

			return true;
		} // SetXml()
		#endregion Xml Methods

		//////////////////////////////
		// GetLastModified()
		//////////////////////////////
		public bool GetLastModified(out XWDateTime lastModified)
		{
			LastModifiedDoc doc;
			if (!GetDoc(out doc))
			{
				lastModified = null;
				return false;
			}

			// Reads the value stored in the doc, not the record's own LastModified property.
			lastModified = doc.LastModified;
			return true;
		} // GetLastModified()
	} // CustomFormRecord
}
