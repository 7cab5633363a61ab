/*
 * XML document element holding search options. It stores the search country as an attribute, and a
 * list of downloadable countries with their cultures as another attribute, parsed into
 * MilSearchCultures objects. The country goes straight through the XactDoc read and write helpers
 * on each access. The culture list is parsed on first read and kept in _milSearchCultures until
 * DestroySubElements clears it.
 */
namespace Core.Data.XCMil
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Core.Sys.NoRes;
    using Core.Sys.ScaledXML;
    using XMLTag = Core.Sys.XMLTag;
    using XMLTagStrings = Core.Sys.XMLTagStrings;
    using CountryType = Core.Sys.CountryType;
    using Core.Sys.XactDocs;
    using Jalterel.Core.Pricelist;
    using Jalterel.Core.Pricelist.Busi;
    using Jalterel.Core.Project;
    using Jalterel.Core.ResourceStrings;

    public class XCSearchOptionsDoc : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XCSearchOptions");

        private static readonly XMLTag ATTR_MIL_SEARCH_COUNTRY = XMLTagStrings.GetTag("MILSearchCountry");

        /// <summary>
        /// The attribute value is a ':'-separated list of entries in the form that
        /// MilSearchCultures parses, e.g. "BE;nl-BE.True".
        /// </summary>
        private static readonly XMLTag ATTR_MIL_SEARCH_CULTURES = XMLTagStrings.GetTag("downloadableCountries");

        private static readonly XMLTag ATTR_SEARCH_CULTURES_UPDATE_TIME = XMLTagStrings.GetTag("srchCultrUpdateTime");

        private List<MilSearchCultures> _milSearchCultures;

        public XCSearchOptionsDoc()
            : base(TAG_ID)
        {
            // The default country depends on the build product: Belgium for Global builds, the US
            // otherwise.
            if (BuildType.Product == Core.Data.BuildProductEnum.Global)
            {
                this.XCMILSearchCountry = CountryType.BELGIUM;
            }
            else
            {
                this.XCMILSearchCountry = CountryType.USA;
            }
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_ID;
            }
        }

        [NotNull]
        public CountryType XCMILSearchCountry
        {
            get
            {
                // ReadCountry and Write go through the document's attribute storage, so the
                // constructor's default is stored in the document itself.
                return this.ReadCountry(ATTR_MIL_SEARCH_COUNTRY);
            }

            set
            {
                this.Write(ATTR_MIL_SEARCH_COUNTRY, value);
            }
        }

        [NotNull]
        public List<MilSearchCultures> MILSearchCultures
        {
            // Parsed once from the stored attribute and cached until the document is reloaded or
            // assigned.
            get
            {
                if (this._milSearchCultures == null)
                {
                    this._milSearchCultures = new List<MilSearchCultures>();
                    var downloadableCountries = this.ReadString(ATTR_MIL_SEARCH_CULTURES);
                    if (!string.IsNullOrEmpty(downloadableCountries))
                    {
                        // For example, "BE;nl-BE.True:US;en-US.True" gives two entries, one per
                        // country code. An empty part gives an entry with Country Unknown and no
                        // cultures.
                        var countryParts = downloadableCountries.Trim().Split(':');
                        this._milSearchCultures.AddRange(countryParts.Select(countryValue => new MilSearchCultures(countryValue)));
                    }
                }

                return this._milSearchCultures;
            }
        }

        protected override void DestroySubElements()
        {
            this._milSearchCultures = null;
        }
    }
}
