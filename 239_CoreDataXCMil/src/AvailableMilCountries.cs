namespace Core.Data.XCMil
{
    using System.Collections.Generic;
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
    }
}
