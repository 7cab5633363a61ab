using System;
using System.Linq;
using Core.Sys;

namespace Core.Data.EnvironmentConfig
{
	/// <summary>
	/// EnvironmentDoc defines class for Environment section. A section contains services and domains information.
	/// </summary>
	public class EnvironmentDoc : XactDocContained
	{
		#region Tags and Attributes

		/// <summary>
		/// The element and attribute names below are the names matched in the configuration file,
		/// so renaming one stops existing files from being read into this property.
		/// </summary>
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ENVIRONMENT");
		private static readonly XMLTag ATTR_API_URL = XMLTagStrings.GetTag("apiUrl");
		private static readonly XMLTag ATTR_HELP_SETTINGS = XMLTagStrings.GetTag("helpSettings");
		private static readonly XMLTag ATTR_URL_GROUPS = XMLTagStrings.GetTag("urlGroups");
		private static readonly XMLTag ATTR_API_URL_XCO = XMLTagStrings.GetTag("apiUrlXco");
		private static readonly XMLTag ATTR_SINGLE_SIGN_ON_SETTINGS = XMLTagStrings.GetTag("singleSignOnSettings");
		private static readonly XMLTag ATTR_LANGUAGE_GROUP = XMLTagStrings.GetTag("languageGroup");

		/// <summary>
		/// Public, unlike the other attributes, so code outside this class can refer to the same
		/// code attribute, for example when looking up an environment by code.
		/// </summary>
		public static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");

		#endregion Tags and Attributes

		#region Implementation of XactDoc

		/// <summary>
		/// Constructor
		/// </summary>		
		public EnvironmentDoc()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer">Peer document to copy from</param>
		public EnvironmentDoc(EnvironmentDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Return the XMLTag representing this object.
		/// </summary>
		protected override XMLTag EleTag
		{
			// Must agree with the tag passed to the base constructor, since both name the element
			// this object reads and writes.
			get { return TAG_ID; }
		}

		#endregion Implementation of XactDoc

		/// <summary>
		/// Gets or sets the environment code
		/// </summary>
		public string Code
		{
			get { return ReadString(ATTR_CODE); }
			set { Write(ATTR_CODE, value); }
		}

		/// <summary>
		/// Gets or sets ApiUrl attribute
		/// </summary>
		public string ApiUrl
		{
			// Returns the stored attribute text as is; nothing here checks that it is a
			// well-formed address.
			get { return ReadString(ATTR_API_URL); }
			set { Write(ATTR_API_URL, value); }
		}

		/// <summary>
		/// The API address for XactContents, read from the apiUrlXco attribute.
		/// </summary>
		public string ApiUrlXco
		{
			get { return ReadString(ATTR_API_URL_XCO); }
		}

		/// <summary>
		/// Gets or sets each environment has it own 'Help Settings' configuration
		/// </summary>
		public string HelpSettings
		{
			// A plain attribute string, not a child HELP_SETTINGS element. Any link to a
			// HelpSettingDoc, for example by its ID, has to be made by the caller.
			get { return ReadString(ATTR_HELP_SETTINGS); }
			set { Write(ATTR_HELP_SETTINGS, value); }
		}

		/// <summary>
		/// Gets or sets each environment has it own URL Groups configuration
		/// </summary>
		public string UrlGroups
		{
			// Like HelpSettings, this is only attribute text; the URL_GROUP elements are not
			// loaded through this property.
			get { return ReadString(ATTR_URL_GROUPS); }
			set { Write(ATTR_URL_GROUPS, value); }
		}

		/// <summary>
		/// The id of this environment's SINGLE_SIGN_ON_SETTING (attribute text, as HelpSettings);
		/// written for Core.Busi's EnvironmentConfigReader.
		/// </summary>
		public string SingleSignOnSettings
		{
			get { return ReadString(ATTR_SINGLE_SIGN_ON_SETTINGS); }
			set { Write(ATTR_SINGLE_SIGN_ON_SETTINGS, value); }
		}

		/// <summary>
		/// The id of this environment's LANGUAGE_GROUP (attribute text, as HelpSettings); written
		/// for Core.Busi's EnvironmentConfigReader.
		/// </summary>
		public string LanguageGroup
		{
			get { return ReadString(ATTR_LANGUAGE_GROUP); }
			set { Write(ATTR_LANGUAGE_GROUP, value); }
		}
	}

	/// <summary>
	/// EnvironmentsDoc defines environment docs container
	/// </summary>
	public class EnvironmentsDoc : XactDocContainer<EnvironmentDoc>
	{
		#region Tags and Attributes

		/// <summary>
		/// Container elements take their children's type from the generic argument, so this tag is
		/// the only thing separating ENVIRONMENTS from the other containers.
		/// </summary>
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ENVIRONMENTS");

		#endregion Tags and Attributes

		#region Implementation of XactDoc

		/// <summary>
		/// Constructor
		/// </summary>		
		public EnvironmentsDoc()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer">Peer document to copy from</param>
		public EnvironmentsDoc(EnvironmentsDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent document containing this one</param>
		public EnvironmentsDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		/// <summary>
		/// Return the XMLTag representing this object.
		/// </summary>
		protected override XMLTag EleTag
		{
			// Each container returns its own tag here so serialization writes the right wrapper
			// element around its children.
			get { return TAG_ID; }
		}

		#endregion Implementation of XactDoc
	}

	/// <summary>
	/// HelpSettingCompanyTypeDoc defines the help setting doc of specific company type
	/// </summary>
	public class HelpSettingCompanyTypeDoc : HelpSettingLanguageDoc
	{
		#region Tags and Attributes

		/// <summary>
		/// A company type entry reuses every language attribute (phones, flags, code) but is
		/// written as COMPANY_TYPE through the tag-taking base constructor.
		/// </summary>
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("COMPANY_TYPE");

		#endregion Tags and Attributes

		#region Implementation of XactDoc

		/// <summary>
		/// Constructor
		/// </summary>		
		public HelpSettingCompanyTypeDoc()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer">Peer document to copy from</param>
		public HelpSettingCompanyTypeDoc(HelpSettingCompanyTypeDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Return the XMLTag representing this object.
		/// </summary>
		protected override XMLTag EleTag
		{
			// Overrides the LANGUAGE tag from the base class; without it a company type would be
			// written out as a LANGUAGE element.
			get { return TAG_ID; }
		}

		#endregion Implementation of XactDoc
	}

	/// <summary>
	/// HelpSettingCompanyTypesDoc defines the COMPANY_TYPES container
	/// </summary>
	public class HelpSettingCompanyTypesDoc : XactDocContainer<HelpSettingCompanyTypeDoc>
	{
		#region Tags and Attributes

		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("COMPANY_TYPES");

		#endregion Tags and Attributes

		#region Implementation of XactDoc

		/// <summary>
		/// Constructor
		/// </summary>		
		public HelpSettingCompanyTypesDoc()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer">Peer document to copy from</param>
		public HelpSettingCompanyTypesDoc(HelpSettingCompanyTypesDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent document containing this one</param>
		public HelpSettingCompanyTypesDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		/// <summary>
		/// Return the XMLTag representing this object.
		/// </summary>
		protected override XMLTag EleTag
		{
			// Because HelpSettingCompanyTypeDoc is itself a HelpSettingLanguageDoc, each company
			// type also has a CompanyTypes property, so these containers can nest again.
			get { return TAG_ID; }
		}

		#endregion Implementation of XactDoc
	}

	/// <summary>
	/// HelpSettingDoc defines the help setting document
	/// </summary>
	public class HelpSettingDoc : XactDocContained
	{
		#region Tags and Attributes

		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("HELP_SETTING");
		/// <summary>
		/// The same "id" name is declared separately in RegionDoc and UrlGroupDoc; each class keeps
		/// its own static tag.
		/// </summary>
		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");

		#endregion Tags and Attributes

		#region Implementation of XactDoc

		/// <summary>
		/// Constructor
		/// </summary>		
		public HelpSettingDoc()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer">Peer document to copy from</param>
		public HelpSettingDoc(HelpSettingDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Return the XMLTag representing this object.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		#endregion Implementation of XactDoc

		/// <summary>
		/// Created only on first access and cleared in DestroySubElements; read it through
		/// Languages, never through this field.
		/// </summary>
		private HelpSettingLanguagesDoc _languages;

		/// <summary>
		/// Gets or sets the help setting ID
		/// </summary>
		public string ID
		{
			// Kept as a string here, while UrlGroupDoc reads its id as an int.
			get { return ReadString(ATTR_ID); }
			set { Write(ATTR_ID, value); }
		}

		/// <summary>
		/// Gets or sets the languages available for this help setting document
		/// </summary>
		public HelpSettingLanguagesDoc Languages
		{
			get
			{
				// Lazy creation means reading Languages always returns a container, never null,
				// even when the element is absent.
				if (_languages == null)
				{
					// Passing this makes the new container a child of this document, so changes to
					// it belong to this help setting.
					_languages = new HelpSettingLanguagesDoc(this);
				}

				return _languages;
			}
			// The setter copies the given content into the existing container through Assign
			// rather than replacing the reference, so the parent link made in the getter is kept.
			set { Languages.Assign(value); }
		}

		/// <summary>
		/// Destroy sub elements
		/// </summary>
		protected override void DestroySubElements()
		{
			// The base clears its own children first; then the cached wrapper is dropped so the
			// next Languages access builds a fresh one instead of pointing at destroyed content.
			base.DestroySubElements();

			// Leaving the old reference here would return a container detached from the rebuilt
			// element tree.
			_languages = null;
		}
	}

	/// <summary>
	/// HelpSettingLanguageDoc defines the help setting document of a specific language
	/// </summary>
	public class HelpSettingLanguageDoc : XactDocContained
	{
		#region Tags and Attributes

		/// <summary>
		/// LANGUAGE is also the tag of UrlGroupLanguageDoc; which class is used depends only on the
		/// container holding the element.
		/// </summary>
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LANGUAGE");
		private static readonly XMLTag ATTR_SUPPORT_PHONE = XMLTagStrings.GetTag("supportPhone");
		private static readonly XMLTag ATTR_SALES_PHONE = XMLTagStrings.GetTag("salesPhone");
		/// <summary>
		/// The flags are read with ReadBool; how a missing attribute maps to a value is decided by
		/// the base reader.
		/// </summary>
		private static readonly XMLTag ATTR_E_SERVICE = XMLTagStrings.GetTag("eServiceCenter");
		private static readonly XMLTag ATTR_OTC = XMLTagStrings.GetTag("onlineTrainingCenter");
		public static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");

		#endregion Tags and Attributes

		#region Implementation of XactDoc

		/// <summary>
		/// Constructor
		/// </summary>		
		public HelpSettingLanguageDoc()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Customize constructor for inherit
		/// </summary>
		/// <param name="tagID">Element tag of the derived document</param>
		public HelpSettingLanguageDoc(XMLTag tagID)
			: base(tagID)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer">Peer document to copy from</param>
		public HelpSettingLanguageDoc(HelpSettingLanguageDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Return the XMLTag representing this object.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		#endregion Implementation of XactDoc

		/// <summary>
		/// Same lazy-cache rule as the other children: reach it only through CompanyTypes, and it
		/// is reset in DestroySubElements.
		/// </summary>
		private HelpSettingCompanyTypesDoc _companyTypes;

		/// <summary>
		/// Gets or sets the document language code
		/// </summary>
		public string Code
		{
			get { return ReadString(ATTR_CODE); }
			set { Write(ATTR_CODE, value); }
		}

		/// <summary>
		/// Gets or sets the document language's Support Phone
		/// </summary>
		public string SupportPhone
		{
			get { return ReadString(ATTR_SUPPORT_PHONE); }
			set { Write(ATTR_SUPPORT_PHONE, value); }
		}

		/// <summary>
		/// Gets or sets the document language's Sales Phone
		/// </summary>
		public string SalesPhone
		{
			get { return ReadString(ATTR_SALES_PHONE); }
			set { Write(ATTR_SALES_PHONE, value); }
		}

		/// <summary>
		/// Gets or sets E-Service Center flag
		/// </summary>
		public bool EServiceCenter
		{
			get { return ReadBool(ATTR_E_SERVICE); }
			set { Write(ATTR_E_SERVICE, value); }
		}

		/// <summary>
		/// Gets or sets Online Training Center flag
		/// </summary>
		public bool OnlineTrainingCenter
		{
			get { return ReadBool(ATTR_OTC); }
			set { Write(ATTR_OTC, value); }
		}

		/// <summary>
		/// Gets or sets the language's company types containter
		/// </summary>
		public HelpSettingCompanyTypesDoc CompanyTypes
		{
			get
			{
				// On a company type this also creates a nested COMPANY_TYPES container, since the
				// property is inherited.
				if (_companyTypes == null)
				{
					_companyTypes = new HelpSettingCompanyTypesDoc(this);
				}

				return _companyTypes;
			}
			// Assign copies into the lazily created container, so assigning null depends on how
			// Assign handles it.
			set { CompanyTypes.Assign(value); }
		}

		/// <summary>
		/// Destroy sub elements
		/// </summary>
		protected override void DestroySubElements()
		{
			base.DestroySubElements();

			// Dropped after the base destroys sub-elements so a later access is re-parented on the
			// current tree.
			_companyTypes = null;
		}
	}

	/// <summary>
	/// HelpSettingLanguagesDoc defines the help setting LANGUAGES container
	/// </summary>
	public class HelpSettingLanguagesDoc : XactDocContainer<HelpSettingLanguageDoc>
	{
		#region Tags and Attributes

		/// <summary>
		/// Same tag text as UrlGroupLanguagesDoc; the two containers are told apart only by their
		/// C# type and parent.
		/// </summary>
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LANGUAGES");

		#endregion Tags and Attributes

		#region Implementation of XactDoc

		/// <summary>
		/// Constructor
		/// </summary>		
		public HelpSettingLanguagesDoc()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer">Peer document to copy from</param>
		public HelpSettingLanguagesDoc(HelpSettingLanguagesDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent document containing this one</param>
		public HelpSettingLanguagesDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		/// <summary>
		/// Return the XMLTag representing this object.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		#endregion Implementation of XactDoc
	}

	/// <summary>
	/// HelpSettingsDoc defines the container of help settings
	/// </summary>
	public class HelpSettingsDoc : XactDocContainer<HelpSettingDoc>
	{
		#region Tags and Attributes

		/// <summary>
		/// Root container for HELP_SETTING entries.
		/// </summary>
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("HELP_SETTINGS");

		#endregion Tags and Attributes

		#region Implementation of XactDoc

		/// <summary>
		/// Constructor
		/// </summary>		
		public HelpSettingsDoc()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer">Peer document to copy from</param>
		public HelpSettingsDoc(HelpSettingsDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent document containing this one</param>
		public HelpSettingsDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		/// <summary>
		/// Return the XMLTag representing this object.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		#endregion Implementation of XactDoc
	}

	/// <summary>
	/// RegionDoc defines the region document
	/// </summary>
	public class RegionDoc : XactDocContained
	{
		#region Tags and Attributes

		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("REGION");
		/// <summary>
		/// Region ids are strings; nothing here requires them to be unique among regions.
		/// </summary>
		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");

		#endregion Tags and Attributes

		#region Implementation of XactDoc

		/// <summary>
		/// Constructor
		/// </summary>
		public RegionDoc()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer">Peer document to copy from</param>
		public RegionDoc(RegionDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Return the XMLTag representing this object.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		#endregion Implementation of XactDoc

		/// <summary>
		/// Lazily built in Environments and cleared in DestroySubElements; don't read the field
		/// directly.
		/// </summary>
		private EnvironmentsDoc _environments;

		/// <summary>
		/// Gets or sets the region ID
		/// </summary>
		public string ID
		{
			get { return ReadString(ATTR_ID); }
			set { Write(ATTR_ID, value); }
		}

		/// <summary>
		/// Gets or sets environments doc
		/// </summary>
		public EnvironmentsDoc Environments
		{
			get
			{
				if (_environments == null)
				{
					// Created with this region as its parent so environments are written inside
					// the REGION element.
					_environments = new EnvironmentsDoc(this);
				}

				return _environments;
			}
			// Copies the given environments into the existing child container instead of replacing
			// it.
			set { Environments.Assign(value); }
		}

		/// <summary>
		/// Destroy the sub elements
		/// </summary>
		protected override void DestroySubElements()
		{
			// Base cleanup runs first, then the cache is cleared so the next access rebuilds it.
			base.DestroySubElements();
			_environments = null;
		}
	}

	/// <summary>
	/// RegionsDoc defines the Regions container
	/// </summary>
	public class RegionsDoc : XactDocContainer<RegionDoc>
	{
		#region Tags and Attributes

		/// <summary>
		/// Root container holding the REGION entries.
		/// </summary>
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("REGIONS");

		#endregion Tags and Attributes

		#region Implementation of XactDoc

		/// <summary>
		/// Constructor
		/// </summary>		
		public RegionsDoc()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer">Peer document to copy from</param>
		public RegionsDoc(RegionsDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent document containing this one</param>
		public RegionsDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		/// <summary>
		/// Return the XMLTag representing this object.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		#endregion Implementation of XactDoc
	}

	/// <summary>
	/// UrlGroupDoc defines the url group document
	/// </summary>
	public class UrlGroupDoc : XactDocContained
	{
		#region Tags and Attributes

		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("URL_GROUP");
		/// <summary>
		/// Read-only here; url group data is only loaded from the file, never set through these
		/// classes.
		/// </summary>
		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");

		#endregion Tags and Attributes

		#region Implementation of XactDoc

		/// <summary>
		/// Constructor
		/// </summary>
		public UrlGroupDoc()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer">Peer document to copy from</param>
		public UrlGroupDoc(UrlGroupDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Return the XMLTag representing this object.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		#endregion Implementation of XactDoc

		private UrlGroupLanguagesDoc _languages;

		/// <summary>
		/// Gets the url group ID
		/// </summary>
		public int ID
		{
			// Read as an int; how text that is missing or not a number is handled is up to
			// ReadInt.
			get { return ReadInt(ATTR_ID); }
		}

		/// <summary>
		/// Gets url group languages doc
		/// </summary>
		public UrlGroupLanguagesDoc Languages
		{
			get
			{
				if (_languages == null)
				{
					// Parented to this group so its LANGUAGE children are read from inside
					// URL_GROUP.
					_languages = new UrlGroupLanguagesDoc(this);
				}

				return _languages;
			}
			set { Languages.Assign(value); }
		}

		/// <summary>
		/// Destroy the sub elements
		/// </summary>
		protected override void DestroySubElements()
		{
			base.DestroySubElements();
			// Cleared after the base cleanup so a stale container is never returned.
			_languages = null;
		}
	}

	/// <summary>
	/// UrlGroupLanguageDoc defines the LANGUAGE Tags
	/// </summary>
	public class UrlGroupLanguageDoc : XactDocContained
	{
		#region Tags and Attributes

		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LANGUAGE");
		/// <summary>
		/// Public so callers can match languages by the code attribute without going through an
		/// instance.
		/// </summary>
		public static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");

		#endregion Tags and Attributes

		#region Implementation of XactDoc

		/// <summary>
		/// Constructor
		/// </summary>		
		public UrlGroupLanguageDoc()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer">Peer document to copy from</param>
		public UrlGroupLanguageDoc(UrlGroupLanguageDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Return the XMLTag representing this object.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		#endregion Implementation of XactDoc

		private UrlGroupUrlsDoc _urls;

		/// <summary>
		/// Gets language code
		/// </summary>
		public string Code
		{
			// Read-only, like the other url group attributes.
			get { return ReadString(ATTR_CODE); }
		}

		/// <summary>
		/// Gets or sets language urls
		/// </summary>
		public UrlGroupUrlsDoc Urls
		{
			get
			{
				if (_urls == null)
				{
					// Lazily created with this language as its parent, like the other child
					// containers.
					_urls = new UrlGroupUrlsDoc(this);
				}

				return _urls;
			}
			set { Urls.Assign(value); }
		}

		/// <summary>
		/// Destroy sub elements
		/// </summary>
		protected override void DestroySubElements()
		{
			base.DestroySubElements();
			// Reset so the next Urls access rebinds to the current element tree.
			_urls = null;
		}
	}

	/// <summary>
	/// UrlGroupLanguagesDoc defines the url group LANGUAGES container
	/// </summary>
	public class UrlGroupLanguagesDoc : XactDocContainer<UrlGroupLanguageDoc>
	{
		#region Tags and Attributes

		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LANGUAGES");

		#endregion Tags and Attributes

		#region Implementation of XactDoc

		/// <summary>
		/// Constructor
		/// </summary>		
		public UrlGroupLanguagesDoc()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer">Peer document to copy from</param>
		public UrlGroupLanguagesDoc(UrlGroupLanguagesDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent document containing this one</param>
		public UrlGroupLanguagesDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		/// <summary>
		/// Return the XMLTag representing this object.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		#endregion Implementation of XactDoc
	}

	/// <summary>
	/// UrlGroupsDoc defines the UrlGroups container
	/// </summary>
	public class UrlGroupsDoc : XactDocContainer<UrlGroupDoc>
	{
		#region Tags and Attributes

		/// <summary>
		/// Root container holding the URL_GROUP entries.
		/// </summary>
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("URL_GROUPS");

		#endregion Tags and Attributes

		#region Implementation of XactDoc

		/// <summary>
		/// Constructor
		/// </summary>		
		public UrlGroupsDoc()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer">Peer document to copy from</param>
		public UrlGroupsDoc(UrlGroupsDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent document containing this one</param>
		public UrlGroupsDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		/// <summary>
		/// Return the XMLTag representing this object.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		#endregion Implementation of XactDoc
	}

	/// <summary>
	/// UrlGroupUrlDoc defines the Url Tag
	/// </summary>
	public class UrlGroupUrlDoc : XactDocContained
	{
		#region Tags and Attributes

		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("URL");
		/// <summary>
		/// Type, url and data are all read-only strings taken straight from the attributes.
		/// </summary>
		private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
		private static readonly XMLTag ATTR_URL = XMLTagStrings.GetTag("url");
		private static readonly XMLTag ATTR_DATA = XMLTagStrings.GetTag("data");

		#endregion Tags and Attributes

		#region Implementation of XactDoc

		/// <summary>
		/// Constructor
		/// </summary>		
		public UrlGroupUrlDoc()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer">Peer document to copy from</param>
		public UrlGroupUrlDoc(UrlGroupUrlDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Return the XMLTag representing this object.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		#endregion Implementation of XactDoc

		/// <summary>
		/// Gets url type
		/// </summary>
		public string Type
		{
			get { return ReadString(ATTR_TYPE); }
		}

		/// <summary>
		/// Gets url
		/// </summary>
		public string URL
		{
			get { return ReadString(ATTR_URL); }
		}

		/// <summary>
		/// Gets data query string
		/// </summary>
		public string Data
		{
			// Returned raw; any joining with URL is left to the caller.
			get { return ReadString(ATTR_DATA); }
		}

	}

	/// <summary>
	/// UrlGroupUrlsDoc defines the Urls container
	/// </summary>
	public class UrlGroupUrlsDoc : XactDocContainer<UrlGroupUrlDoc>
	{
		#region Tags and Attributes

		/// <summary>
		/// Container holding the URL entries of one url group language.
		/// </summary>
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("URLS");

		#endregion Tags and Attributes

		#region Implementation of XactDoc

		/// <summary>
		/// Constructor
		/// </summary>		
		public UrlGroupUrlsDoc()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer">Peer document to copy from</param>
		public UrlGroupUrlsDoc(UrlGroupUrlsDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent document containing this one</param>
		public UrlGroupUrlsDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		/// <summary>
		/// Return the XMLTag representing this object.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		#endregion Implementation of XactDoc
	}
}
