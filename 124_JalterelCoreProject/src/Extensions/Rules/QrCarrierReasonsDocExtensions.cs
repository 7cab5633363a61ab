/*
 * Finds the reason set for a carrier and sender by exact match against each item's '|'-separated
 * carrierID,senderID pairs, taking the first matching item. Otherwise it falls back once to the
 * 0,0 pair. That recursion ends there and returns null if no default entry exists.
 */
using System;

using Jalterel.Core.Project.Rules;

namespace Jalterel.Core.Project.Extensions.Rules
{
    public static class QrCarrierReasonsDocExtensions
    {
        public static IQrReasonsDoc Get(this IQrCarrierReasonsDoc self, string carrierID, string senderID)
        {
            string matchStr = carrierID + "," + senderID;
            foreach(IQrReasonsDoc item in self.Items)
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
