/*
 * Holds the same fields as MeasurementRequest, except the notes field is named Note here, so JSON
 * written with one name does not fill the other.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class MeasurementRequestData
    {
        public byte[] ProjectZipBytes { get; set; }

        public bool IsProperty { get; set; }

        public string ProviderCode { get; set; }

        public string ClaimNumber { get; set; }

        public bool AllowNonAsgn { get; set; }

        public string AddressDocXml { get; set; }

        public string ContactDocXml { get; set; }

        public string Note { get; set; }
    }
}
