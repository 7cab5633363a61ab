using Android.OS;
using Newtonsoft.Json;
using Shared.Models;
using Shared.Xm8Operations;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace EldeRex.Startup.OutsideVendor
{
    /// <summary>
    /// Turns one stored estimate into the bundle that is returned to a vendor app.
    /// </summary>
    public class VendorDataHelper
    {
        /// <summary>
        /// Vendor apps read the JSON under this key, so it must stay the same.
        /// </summary>
        private const string DataForVendorKey = "fendanex_estimate_data";
        private readonly Xm8EstimateOperations _xm8Ops;

        public VendorDataHelper(Xm8EstimateOperations xm8Ops)
        {
            _xm8Ops = xm8Ops;
        }

        /// <summary>
        /// Load data from an estimate and format it for a vendor using JSON formatting.
        /// </summary>
        /// <param name="item">An item which represents an estimate</param>
        /// <returns>A bundle that contains data for a vendor</returns>
        public Bundle GetAssignmentDataForVendor(EstimateProjectListDisplayItem item)
        {
            var extras = new Bundle();
            var key = item.ToKey();
            var est = _xm8Ops.LoadEstDataFromTable(key, out var message);

            // If the estimate fails to load the key still holds an empty string, so a result is
            // always returned; the load message is ignored.
            var data = string.Empty;

            if (est != null)
                data = JsonConvert.SerializeObject(new VendorData(new OutsideVendorModel(est.EstimateDoc)),
                    new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.Auto,
                });

            extras.PutString(DataForVendorKey, data);
            return extras;
        }
    }
}
