using System;
using Core.Sys;
using Core.Data;
using Core.Interface.ITables;
using Shared.Networking.Api;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.Windows.PriceLists
{
    public static class PriceListServices
    {
#if false // Stores the price list by key (PriceList.AddOrUpdate, of 063's IPriceList2, which no table implements; the built table is IPriceList) and loads it with a one-argument PLDoc.Load no version holds; nothing calls it.
        /// <summary>
        /// Returns true only when the service reports success and the returned bytes load and are
        /// stored; any exception from the call is swallowed and counts as failure.
        /// </summary>
        public static async System.Threading.Tasks.Task<bool> DownloadAndStorePriceListAsync(
            EstData estData,
            PriceListKey plKey)
        {
            // Starts as a failed response so a thrown call leaves Success false instead of a null
            // response.
            var response = new Data.NetworkingModels.PLResponse() { Success = false };
            try
            {
                response = await NetworkApi
                    .Resolve<IPriceListApi>()
                    .Execute(api => api.GetPriceList(plKey?.Name, plKey?.Culture, estData.EstimateDoc.Info.ProfileCode, Cultures.Current));
            }
            catch (System.Exception) { }

            bool AddPricelistToDatabase(PLDoc plDoc)
            {
                var newPricelistData = plDoc.ToRec(estData.Xm8State.Instance).ToData();
                var newPricelistKey = new PriceListKey()
                {
                    Culture = newPricelistData.Culture,
                    Name = newPricelistData.Name,
                    Instance = estData.Xm8State.Instance
                };
                // The stored key takes culture and name from the loaded document rather than from
                // plKey, so the row is filed under what the service actually returned.
                var res = estData.Xm8State.Xm8Tables.PriceList.AddOrUpdate(null, newPricelistKey, newPricelistData);
                return res; 
            }

            
            return response.Success && new PLDoc().Tee(pldoc => pldoc.Load(response.PLBytes)).Map(AddPricelistToDatabase);


        }
#endif
        /// <summary>
        /// Returns the name of the price list the service picks for a postal code and date, or an
        /// empty string on any failure or missing name; it never returns null.
        /// </summary>
        public static async System.Threading.Tasks.Task<string> GetPriceListNameByZipAndDateAsync(
           string zip,
           string country,
           string date,
           string profileCode)
        {
            var response = new Data.NetworkingModels.PLResponse() { Success = false };

            try
            {
                response = await NetworkApi
                        .Resolve<IPriceListApi>()
                        .Execute(api => api.GetPriceListByZip(zip, country, date, profileCode, Cultures.Current));
            }
            catch (System.Exception)
            {
                return "";
            }

            if (response.Success)
                return new PLDoc().Tee(doc => doc.Load(response.PLBytes, null))?.PLInfo?.Name ?? "";

            return "";

        }
#if false // Names a CompanyTypeEnum.EsRestoration that no version of the enum holds; nothing calls it.
        public static bool IsCheckpointPLMissing(EstData estData)
        {
            bool retVal = false;
            // An assignment code without a transaction ID counts as a claim that needs a
            // checkpoint price list.
            bool eyeToeyeClaimIsMissingPl = estData.EstimateDoc.Info.AsgnCode.Length > 0 && String.IsNullOrEmpty(estData.EstimateDoc.XNetInfo.TransactionID);
            bool claimNumberPresent = estData.EstimateDoc.Info.Stamp.Length > 0;
            if (DebugMode.IgnoreCheckpointPLRequired | eyeToeyeClaimIsMissingPl | claimNumberPresent)
            {
                retVal = true;
            }

            // When a checkpoint code is set, this overrides every earlier result: missing only if
            // the key finds no item or the item lacks FendanexPricing.
            if (!String.IsNullOrEmpty(estData.ChkPntPLCode))
            {
                var res = estData.ChkPntPLKeyObj.GetItem();
                retVal = ((res == null) || (!res.FendanexPricing));
            }
            else
                if ((estData.Xm8State.CompanyType == Jalterel.Core.Project.CompanyTypeEnum.EsRestoration) && (estData.EstimateDoc.Info.SystemID.Length > 0))
                retVal = true;

            return retVal;
        }
#endif
    }
}
