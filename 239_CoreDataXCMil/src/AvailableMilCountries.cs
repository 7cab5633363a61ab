namespace Core.Data.XCMil
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;

    using Jalterel.Core.Project;

    /// <summary>
    /// Root list of countries, each entry written as a repeated MilCountry element with no wrapping
    /// element.
    /// </summary>
    public class AvailableMilCountries
    {
        public AvailableMilCountries()
        {
            this.Countries = new List<MilCountry>();
        }

        [XmlElementAttribute("MilCountry")]
        public List<MilCountry> Countries { get; set; }

        /// <summary>
        /// Reads the list from the XML of the XactContents "getmilcountries" reply (Core.Busi.XCMil's
        /// XCRequestWebClient). A reply that is not such a list gives an empty list, never null.
        /// </summary>
        public static AvailableMilCountries GetFromXml(string xml)
        {
            try
            {
                using (var reader = new StringReader(xml))
                {
                    return (AvailableMilCountries)new XmlSerializer(typeof(AvailableMilCountries)).Deserialize(reader)
                           ?? new AvailableMilCountries();
                }
            }
            catch (InvalidOperationException)
            {
                return new AvailableMilCountries();
            }
        }
    }
}
