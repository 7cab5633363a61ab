using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.MP.Proj.Presenter.VendorExport;

namespace Ixrerio.MP.Proj.Model.VendorExport
{
    /// <summary>
    /// One vendor of the vendor exchange window (VendorInfoPresenter; written for this build: the tree lacks it): the
    /// vendor's definition, the estimate requests are made for, and the requests already made (the presenter reads
    /// them from the estimate).
    /// </summary>
    public class VendorInfoModel : IModel
    {
        public VendorInfoModel(VendorDoc vendorDoc, EDPL edpl)
        {
            VendorDoc = vendorDoc;
            EDPL = edpl;
        }

        public VendorDoc VendorDoc { get; }

        public EDPL EDPL { get; }

        public string VendorName => VendorDoc == null ? "" : VendorDoc.Name;

        public List<VendorRequestItem> RequestsMade { get; set; } = new List<VendorRequestItem>();
    }
}
