/*
 * Parses one country entry such as "BE;nl-BE.True,fr-BE.False" into a country and its cultures.
 * Any culture whose region does not match the country is dropped. The Cultures setter applies the
 * same filter, checked against Country at the time of adding.
 */
namespace Core.Data.XCMil
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Jalterel.Core.Project;
    using Jalterel.Core.Project.Busi;

    public class MilSearchCultures
    {
        private List<MilCulture> _cultures;

        public MilSearchCultures()
        {
            this.Country = CountryType.Unknown;
            // Country is set before Cultures because the setter filters against it.
            this.Cultures = new List<MilCulture>();
        }

        public MilSearchCultures(string dataStr)
            : this()
        {
            if (string.IsNullOrEmpty(dataStr))
            {
                return;
            }

            var dataParts = dataStr.Trim().Split(';');
            if (dataParts.Length > 0)
            {
                this.Country = CountryCode.GetFromCode2(dataParts[0].Trim());
            }

            if (dataParts.Length > 1)
            {
                // Select is lazy, so each MilCulture is built inside the loop. A bad culture name
                // throws ArgumentException there and stops the parse.
                var cultures = dataParts[1].Trim().Split(',').Select(dataPart => new MilCulture(dataPart));
                foreach (var culture in cultures)
                {
                    if (this.ConsistentCountryAndCulture(this.Country, culture.CultureName))
                    {
                        this.Cultures.Add(culture);
                    }
                }
            }
        }

        public CountryType Country;

        public List<MilCulture> Cultures
        {
            get
            {
                return this._cultures;
            }

            set
            {
                this._cultures = value.Where(milCulture => this.ConsistentCountryAndCulture(this.Country, milCulture.CultureName))
                                      .ToList();
            }
        }

        private bool ConsistentCountryAndCulture(CountryType country, string cultureName)
        {
            // RegionInfo maps "fr-BE" to region "BE", and that two-letter code is turned back into
            // a country for the comparison.
            return (country == CountryCode.GetFromCode2(new RegionInfo(cultureName).TwoLetterISORegionName));
        }
    }
}
