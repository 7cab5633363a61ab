/*
 * Holds what one vendor exchange works with: the EDPL, the exchange document, the smart-object XML
 * and file locations, and an import status. ResetEdplFunc supplies a replacement EDPL on demand,
 * IgnoreChangesAndGetNewEdpl swaps that replacement in, and CleanUp drops both the EDPL and the
 * factory.
 */
using Core.Sys;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Data.Contact;

namespace Ixrerio.Busi
{
    public class VendorExchangeData
    {
        public VendorExchangeData(EDPL.EDPL edpl, VendorExchangeDoc vendorExDoc, string soXmlLocation, string[] soFileLocations)
        {
            EdPl = edpl;
            VendorExDoc = vendorExDoc;
            SmartObjectXmlLocation = soXmlLocation;
            SmartObjectFileLocaions = soFileLocations;
        }

        /// <summary>
        /// With no ResetEdplFunc set, EdPl becomes null and null is returned.
        /// </summary>
        public EDPL.EDPL IgnoreChangesAndGetNewEdpl()
        {
            EdPl = ResetEdplFunc != null ? ResetEdplFunc() : null;
            return EdPl;
        }

        /// <summary>
        /// After CleanUp, IgnoreChangesAndGetNewEdpl yields null until ResetEdplFunc is assigned
        /// again.
        /// </summary>
        public void CleanUp()
        {
            EdPl = null;
            ResetEdplFunc = null;
        }

        public EDPL.EDPL EdPl { get; set; }
        public VendorExchangeDoc VendorExDoc { get; set; }
        public string SmartObjectXmlLocation { get; set; }
        public string[] SmartObjectFileLocaions { get; set; }

        public ImportVendorStatus Status { get; set; }

        public System.Func<EDPL.EDPL> ResetEdplFunc;
    }
}
