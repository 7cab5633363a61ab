/*
 * Vendor document bytes plus images to add, held as raw bytes keyed by string.
 */
using Core.Data;
using Core.Sys;
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public class CreateVendorRequest
    {
        public byte[] VendorExchangeDocBytes { get; set; }

        public Dictionary<string, byte[]> ImagesToAdd { get; set; }
    }
}
