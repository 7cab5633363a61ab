/*
 * Carries insured-party details for one project as settable properties: project and person name,
 * email, address and phone arrays, two provider flags, an extra address and an address type.
 */
using Shared;

namespace Ixdalor.Helpers
{
    public class InsuredData
    {
        public string ProjectName { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public AddressJSON[] Addresses { get; set; }
        public PhoneJSON[] Phones { get; set; }
        public bool HasRoofProviders { get; set; }
        public bool HasPropertyProviders { get; set; }
        public AddressJSON NewAddressJson { get; set; }
        public string OriginalAddressType { get; set; }
    }
}
