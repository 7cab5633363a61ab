/*
 * Holds two XML-backed option documents built on XactDoc, where each property reads or writes one
 * attribute through the base Read and Write calls keyed by the static tags. List-valued settings
 * are flattened into one attribute string: countries are joined by "; ", and downloadables or
 * search cultures by ':'. The latter two are parsed once into a cached list that
 * DestroySubElements drops. CheckConvert upgrades version-0 option documents by carrying the old
 * database country into the download country list, blanking obsolete attributes and applying
 * defaults.
 */
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Core.Data.XCMil
{
	public class XCOptionsDoc : XactDoc
	{
		/// <summary>
		/// CheckConvert succeeds only for documents at this version; raising it without adding a
		/// conversion step makes every stored version-1 document fail the check.
		/// </summary>
		private const int CURRENT_VERSION = 1;
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XCOptions");
		private static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");
		private static readonly XMLTag ATTR_DOWNLOAD_LOCAL_XCMIL = XMLTagStrings.GetTag("DownloadLocalXCMil");
		private static readonly XMLTag ATTR_DOWNLOAD_DOWNLOAD_BY = XMLTagStrings.GetTag("DownloadBy");
		private static readonly XMLTag ATTR_DOWNLOAD_COUNTRIES = XMLTagStrings.GetTag("DownloadCountries");
		private static readonly XMLTag ATTR_DOWNLOAD_THROTTLE = XMLTagStrings.GetTag("DownloadThrottle");
		private static readonly XMLTag ATTR_WORK_HOURS_DOWNLOADS = XMLTagStrings.GetTag("WorkHoursDownloads");
		private static readonly XMLTag OLD_ATTR_DATABASE_COUNTRY = XMLTagStrings.GetTag("databaseCountry");
		private static readonly XMLTag OLD_ATTR_INTERNET_SEARCH_COUNTRY = XMLTagStrings.GetTag("internetSearchCountry");
		private static readonly XMLTag OLD_ATTR_CHECK_XC_UPDATE = XMLTagStrings.GetTag("checkForUpdate");
		private static readonly XMLTag OLD_ATTR_USE_LOCAL_MIL = XMLTagStrings.GetTag("useLocalMil");
		private static readonly XMLTag ATTR_MIL_DOWNLOADABLES = XMLTagStrings.GetTag("downloadableCountries");
		private static readonly XMLTag ATTR_DOWNLOADABLE_COUNTRIES_UPDATE_TIME = XMLTagStrings.GetTag("dwnldCntryUpdateTime");
		/// <summary>
		/// The SelectedDownloadCountries getter splits on this character and trims each piece,
		/// because the setter writes "; " between codes.
		/// </summary>
		public const char VALUE_DIVIDER = ';';

		#region VersionCheck
		/// <summary>
		/// Only version 0 is upgraded: the old database country moves into
		/// SelectedDownloadCountries, obsolete attributes are blanked, defaults are applied, and
		/// the version is stamped last.
		/// </summary>
		protected override bool CheckConvert()
		{
			if (Version == 0)
			{
				//convert from device internet search to new xCMIL
				string downloadCountry = ReadString(OLD_ATTR_DATABASE_COUNTRY);
				if (!string.IsNullOrEmpty(downloadCountry))
				{
					// The old attribute is parsed with GetFromCode, while the new list is written
					// with GetCode2 and read back with GetFromCode2.
					SelectedDownloadCountries = new CountryType[] { CountryCode.GetFromCode(downloadCountry) };
					Write(OLD_ATTR_DATABASE_COUNTRY, string.Empty);
				}

				Write(OLD_ATTR_INTERNET_SEARCH_COUNTRY, string.Empty);
				Write(OLD_ATTR_USE_LOCAL_MIL, false);
				Write(OLD_ATTR_CHECK_XC_UPDATE, false);
				// Overwrites any throttle, work-hours and local-download values already stored in
				// the version-0 document.
				Set28Defaults();
				Version = CURRENT_VERSION;
			}

			// Any other stored version, such as one above CURRENT_VERSION, returns false.
			return Version == CURRENT_VERSION;
		}
		#endregion

		/// <summary>
		/// A new document starts at the current version with defaults; the copy and parent
		/// constructors set neither here.
		/// </summary>
		public XCOptionsDoc()
			: base(TAG_ID)
		{
			this.Version = CURRENT_VERSION;
			Set28Defaults();
		}

		public XCOptionsDoc([NotNull] XCOptionsDoc peer)
			: base(peer)
		{

		}

		public XCOptionsDoc([NotNull] XactDoc parent)
			: base(parent, TAG_ID)
		{

		}

		#region Defaults
		/// <summary>
		/// Shared by the constructor for new documents and by the version-0 upgrade in
		/// CheckConvert.
		/// </summary>
		private void Set28Defaults()
		{
			DownloadThrottle = 70;
			AllowWorkHoursDownload = true;
			DownloadLocalXCMIL = false;
		}
		#endregion

		#region OALite Interface
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		public int Version
		{
			get { return base.ReadInt(ATTR_VERSION); }
			private set
			{
				base.Write(ATTR_VERSION, value);
			}
		}
		#endregion

		#region Document Persistence
		[NotNull]
		public CountryType[] SelectedDownloadCountries
		{
			get
			{
				// A missing or empty attribute yields an empty array rather than null.
				string items = base.ReadString(ATTR_DOWNLOAD_COUNTRIES);
				if  (string.IsNullOrEmpty(items))
				{
					return new CountryType[0];
				}
				else
				{
					string[] countries = items.Split(VALUE_DIVIDER);
					CountryType[] retVal = new CountryType[countries.Length];
					for (int ix = 0; ix < countries.Length; ++ix)
					{
						// Trim strips the space the setter writes after each divider, so "AA; BB"
						// reads back as "AA" and "BB".
						retVal[ix] = CountryCode.GetFromCode2(countries[ix].Trim());
					}
					return retVal;
				}
			}
			set
			{
				StringBuilder sb = new StringBuilder();
				foreach (CountryType countryType in value)
				{
					string countryCode = CountryCode.GetCode2(countryType);
					// Countries with no code are skipped, so no empty slot appears between
					// dividers.
					if(!string.IsNullOrEmpty(countryCode))
					{
						sb.Append(countryCode);
						sb.Append("; ");
					}
				}
				if (sb.Length > 0)
				{
					// Drops the trailing "; " left by the loop; with nothing appended, an empty
					// string is written.
					sb.Length -= 2;
				}
				base.Write(ATTR_DOWNLOAD_COUNTRIES, sb.ToString());
			}
		}

		[NotNull]
		public List<MilDownloadable> MILDownloadables
		{
			get
			{
				// The attribute is parsed only on first access, and later reads return the same
				// list. Changes made to it in place are not written to the document until a list
				// is passed to the setter.
				if (this._milDownloadables == null)
				{
					this._milDownloadables = new List<MilDownloadable>();

					string downloadables = base.ReadString(ATTR_MIL_DOWNLOADABLES);
					if (!string.IsNullOrEmpty(downloadables))
					{
						// Each ':'-separated piece becomes one MilDownloadable, so a stored "x:y"
						// gives two entries.
						string[] downloadArray = downloadables.Trim().Split(':');
						_milDownloadables.AddRange(from countryValue in downloadArray select new MilDownloadable(countryValue));
					}
				}
				return this._milDownloadables;
			}
			set
			{
				this._milDownloadables = value;
				
				StringBuilder sb = new StringBuilder();
				foreach (MilDownloadable usage in value)
				{
					sb.Append(usage.ToDocString());
					sb.Append(':');
				}
				if (sb.Length > 0)
				{
					// Removes the final ':' so two items serialize as "first:second".
					sb.Length--;
				}
				base.Write(ATTR_MIL_DOWNLOADABLES, sb.ToString());
			}

		}

		[NotNull]
		public XWDateTime DownloadableCountriesLastUpdate
		{
			get { return base.ReadDate(ATTR_DOWNLOADABLE_COUNTRIES_UPDATE_TIME); }
			set { base.Write(ATTR_DOWNLOADABLE_COUNTRIES_UPDATE_TIME, value); }
		}

		public bool DownloadLocalXCMIL
		{
			get { return base.ReadBool(ATTR_DOWNLOAD_LOCAL_XCMIL); }
			set { base.Write(ATTR_DOWNLOAD_LOCAL_XCMIL, value); }
		}

		public string DownloadBy
		{
			get { return base.ReadString(ATTR_DOWNLOAD_DOWNLOAD_BY); }
			set { base.Write(ATTR_DOWNLOAD_DOWNLOAD_BY, value); }
		}

		public bool AllowWorkHoursDownload
		{
			get { return base.ReadBool(ATTR_WORK_HOURS_DOWNLOADS); }
			set { base.Write(ATTR_WORK_HOURS_DOWNLOADS, value); }
		}

		public int DownloadThrottle
		{
			get { return base.ReadInt(ATTR_DOWNLOAD_THROTTLE); }
			set { base.Write(ATTR_DOWNLOAD_THROTTLE, value); }
		}

		[NotNull]
		public XCMILUIDepartmentsDoc LocalSearchDepartments
		{
			get
			{
				// The child department document is created on first use with this document as its
				// parent.
				if (this._localSearchDepartments == null)
				{
					this._localSearchDepartments = new XCMILUIDepartmentsDoc(this);
				}
				return this._localSearchDepartments;
			}
			set
			{
				// Copies into the existing child through Assign instead of replacing the
				// reference, so the child created with this document as parent stays in place.
				this.LocalSearchDepartments.Assign(value);
			}
		}

		public void Assign([NotNull] XCOptionsDoc peer)
		{
			base.Assign(peer);
		}
		#endregion

		#region Destructor
		private XCMILUIDepartmentsDoc _localSearchDepartments;
		private List<MilDownloadable> _milDownloadables;


		/// <summary>
		/// Dropping the caches makes the next MILDownloadables read re-parse the attribute and the
		/// next LocalSearchDepartments read build a new child.
		/// </summary>
		protected override void DestroySubElements()
		{
			this._localSearchDepartments = null;
			this._milDownloadables = null;
		}
		#endregion
	}


	public class XCSearchOptionsDoc : XactDoc
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XCSearchOptions");
		private static readonly XMLTag ATTR_MIL_SEARCH_COUNTRY = XMLTagStrings.GetTag("MILSearchCountry");
		private static readonly XMLTag ATTR_ALWAYS_USE_LOCAL_XCMIL = XMLTagStrings.GetTag("AlwaysUseLocalMil");
		private static readonly XMLTag ATTR_MIL_SEARCH_CULTURES = XMLTagStrings.GetTag("downloadableCountries");
		private static readonly XMLTag ATTR_SEARCH_CULTURES_UPDATE_TIME = XMLTagStrings.GetTag("srchCultrUpdateTime");

		public XCSearchOptionsDoc()
			: base(TAG_ID)
		{
			// New documents default the search country to the United Kingdom for Global builds and
			// to the United States for all others.
			if (BuildType.Product == BuildProductEnum.Global)
			{
				this.XCMILSearchCountry = CountryType.UK;
			}
			else
			{
				this.XCMILSearchCountry = CountryType.USA;
			}
		}

		public XCSearchOptionsDoc([NotNull] XCSearchOptionsDoc peer)
			: base(peer)
		{

		}

		public XCSearchOptionsDoc([NotNull] XactDoc parent)
			: base(parent, TAG_ID)
		{

		}

		#region OALite Interface
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		[NotNull]
		public CountryType XCMILSearchCountry
		{
			get { return base.ReadCountry(ATTR_MIL_SEARCH_COUNTRY); }
			set { base.Write(ATTR_MIL_SEARCH_COUNTRY, value); }
		}

		public bool UseLocalXCMIL
		{
			get { return base.ReadBool(ATTR_ALWAYS_USE_LOCAL_XCMIL); }
			set { base.Write(ATTR_ALWAYS_USE_LOCAL_XCMIL, value); }
		}

		[NotNull]
		public List<MilSearchCultures> MILSearchCultures
		{
			get
			{
				// Uses the same ':'-separated format and caching as MILDownloadables: the
				// attribute is parsed once, and the list is kept until the setter or
				// DestroySubElements replaces it.
				if (this._milSearchCultures == null)
				{
					this._milSearchCultures = new List<MilSearchCultures>();

					string saves = base.ReadString(ATTR_MIL_SEARCH_CULTURES);
					if (!string.IsNullOrEmpty(saves))
					{
						string[] saveArray = saves.Trim().Split(':');
						_milSearchCultures.AddRange(from countryValue in saveArray select new MilSearchCultures(countryValue));
					}
				}
				return this._milSearchCultures;
			}
			set
			{
				this._milSearchCultures = value;

				StringBuilder sb = new StringBuilder();
				foreach (MilSearchCultures usage in value)
				{
					sb.Append(usage.ToDocString());
					sb.Append(':');
				}
				if (sb.Length > 0)
				{
					sb.Length--;
				}
				base.Write(ATTR_MIL_SEARCH_CULTURES, sb.ToString());
			}

		}

		[NotNull]
		public XWDateTime SearchCulturesLastUpdate
		{
			get { return base.ReadDate(ATTR_SEARCH_CULTURES_UPDATE_TIME); }
			set { base.Write(ATTR_SEARCH_CULTURES_UPDATE_TIME, value); }
		}

		[NotNull]
		public XCMILUIDepartmentsDoc OnlineSearchDepartments
		{
			get
			{
				if (this._countrySearchDepartments == null)
				{
					// Created lazily with this document as parent; the setter copies into it with
					// Assign.
					this._countrySearchDepartments = new XCMILUIDepartmentsDoc(this);
				}
				return this._countrySearchDepartments;
			}
			set
			{
				this.OnlineSearchDepartments.Assign(value);
			}
		}

		public void Assign([NotNull] XCSearchOptionsDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Returns the first online department document whose Country equals XCMILSearchCountry.
		/// The search is skipped when the country is UNKNOWN or there are no departments.
		/// </summary>
		[NotNull]
		public XCMILDepartmentsDoc CurrentCountryDepartments
		{
			get
			{
				XCMILDepartmentsDoc retVal = null;

				if (this.XCMILSearchCountry != CountryType.UNKNOWN && this.OnlineSearchDepartments.Count > 0)
				{
					foreach(XCMILDepartmentsDoc doc in this.OnlineSearchDepartments)
					{
						if (doc.Country == this.XCMILSearchCountry)
						{
							retVal = doc;
							break;
						}
					}
				}

				if (retVal == null)
				{
					// With no match, a fresh document for the search country is built with the
					// departments' InstanceID and returned without being added to
					// OnlineSearchDepartments, so the result is never null.
					retVal = new XCMILDepartmentsDoc(this.XCMILSearchCountry, this.OnlineSearchDepartments.InstanceID);
				}

				return retVal;
			}
		}
		#endregion

		#region Destructor
		private XCMILUIDepartmentsDoc _countrySearchDepartments;
		private List<MilSearchCultures> _milSearchCultures;

		/// <summary>
		/// Clears both caches so the next access rebuilds them from the document.
		/// </summary>
		protected override void DestroySubElements()
		{
			this._countrySearchDepartments = null;
			this._milSearchCultures = null;
		}
		#endregion
	}
}
