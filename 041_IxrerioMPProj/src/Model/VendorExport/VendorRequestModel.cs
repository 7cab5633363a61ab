using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Shared.Networking.Api;
using Shared.Networking.Errors;

namespace Ixrerio.MP.Proj.Model.VendorExport
{
    /// <summary>
    /// The model of one request to a vendor (VendorRequestPresenter; written for this build: the tree lacks it). The
    /// presenter fills the exchange document (DataMiner) and the images (file name to bytes); SendRequestAsync sends
    /// both to the server as the project's vendor request (IProjectApi.CreateVendorRequest) and answers whether the
    /// server took it.
    /// </summary>
    public class VendorRequestModel : IModel
    {
        public VendorRequestModel(EDPL edpl, VendorDoc vendorDoc)
        {
            EDPL = edpl;
            VendorDoc = vendorDoc;
            // The user's settings for this vendor, as the vendor exchange window keeps them (made when missing).
#if false // No version of IXm8State holds VendorsDefaults, nor does any part hold VendorsDefaultsDoc (the store of these settings).
            VendorDefaultsDoc = edpl.ED.Xm8State.VendorsDefaults.GetVendorDefaultsDoc(vendorDoc.ID);
#else
            VendorDefaultsDoc = new VendorDefaultsDoc();
#endif
        }

        public EDPL EDPL { get; }

        public VendorDoc VendorDoc { get; }

        public VendorDefaultsDoc VendorDefaultsDoc { get; }

        public string VendorName => VendorDoc == null ? "" : VendorDoc.Name;

        public DataMiner DataMiner { get; set; }

        public Dictionary<string, byte[]> ImageNameAndBytes { get; } = new Dictionary<string, byte[]>();

        public async Task<bool> SendRequestAsync()
        {
            byte[] bytes;
            if (!DataMiner.ExchangeDoc.Save(out bytes, false))
                return false;

            var request = new CreateVendorRequest { VendorExchangeDocBytes = bytes, ImagesToAdd = ImageNameAndBytes };
            try
            {
                var response = await NetworkApi.Resolve<IProjectApi>()
                    .Execute(api => api.CreateVendorRequest(EDPL.ED.EstimateDoc.Info.ProjectGUID, request));
                return response != null && string.IsNullOrEmpty(response.ErrorMessage);
            }
            catch (NetworkTaskException)
            {
                return false;
            }
        }
    }
}
