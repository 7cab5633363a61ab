/*
 * One MilCountry element of an AvailableMilCountries list: country and download flag as
 * attributes, cultures as repeated DefaultCulture elements.
 */
namespace Core.Data.XCMil
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    using Jalterel.Core.Project;

    public class MilCountry
    {
        [XmlAttribute("CountryType")]
        public CountryType Country;

        [XmlAttribute]
        public bool DownloadAvailable;

        [XmlElement]
        public List<DefaultCulture> Cultures;
    }
}
