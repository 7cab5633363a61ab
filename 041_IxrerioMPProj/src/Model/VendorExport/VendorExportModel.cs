using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.MP.Proj.Model.VendorExport
{
    /// <summary>
    /// The model of the vendor exchange window (VendorExportPresenter; written for this build: the tree lacks it): the
    /// open estimate with its price list, and one VendorInfoModel per vendor the window lists (the presenter fills it).
    /// </summary>
    public class VendorExportModel : IModel
    {
        public VendorExportModel(EDPL edpl)
        {
            EDPL = edpl;
        }

        public EDPL EDPL { get; }

        public List<VendorInfoModel> VendorData { get; set; }
    }
}
