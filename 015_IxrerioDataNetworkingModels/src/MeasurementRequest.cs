/*
 * Measurement request: property flag, provider and claim, address and contact as XML text, notes,
 * and zipped project bytes.
 */
using Core.Data;

namespace Ixrerio.Data.NetworkingModels
{
    public class MeasurementRequest
    {
        public bool IsProperty { get; set; }

        public string ProviderCode { get; set; }

        public string ClaimNumber { get; set; }

        public bool AllowNonAsgn { get; set; }

        public string AddressDocXml { get; set; }

        public string ContactDocXml { get; set; }

        public string Notes { get; set; }

        public byte[] ProjectZipBytes { get; set; }
    }
}
