/*
 * Request holding a vendor exchange document's bytes plus images to add, keyed by string.
 */
using Shared.Networking.Api;
using System.Collections.Generic;

namespace Shared.Networking.Request
{
    public class CreateVendorRequest
    {
        public byte[] VendorExchangeDocBytes { get; set; }
        public Dictionary<string, byte[]> ImagesToAdd { get; set; }
    }
}
