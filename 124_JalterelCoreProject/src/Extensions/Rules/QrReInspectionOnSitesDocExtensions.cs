/*
 * Picks the re-inspection on-site entry for a carrier and sender by exact match against each
 * item's '|'-separated carrierID,senderID pairs, taking the first matching item. Without a match
 * it retries once with the 0,0 default pair. The recursion stops there and returns null if no
 * default exists.
 */
using System;

using Jalterel.Core.Project.Rules;

namespace Jalterel.Core.Project.Extensions.Rules
{
    public static class QrReInspectionOnSitesDocExtensions
    {
        public static IQrReInspectionOnSiteDoc Get(this IQrReInspectionOnSitesDoc self, string carrierID, string senderID)
        {
            string matchStr = carrierID + "," + senderID;
            foreach(IQrReInspectionOnSiteDoc item in self.Items)
            {
                string[] carrierList = item.Carrier.Split('|');
                foreach(string carrierPair in carrierList)
                {
                    if(carrierPair == matchStr)
                    {
                        return item;
                    }
                }
            }
            if(carrierID == "0" && senderID == "0")
            {
                return null;
            }
            return Get(self, "0", "0");
        }
    }
}
