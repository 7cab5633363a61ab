/*
 * Finds the question set for a carrier and sender. Each item's Carrier field is a '|'-separated
 * list of carrierID,senderID pairs matched exactly, so 12,7|0,0 matches 12 and 7. With no match it
 * retries once with 0 and 0, and that retry returns null when it also fails.
 */
using System;

using Jalterel.Core.Project.Rules;

namespace Jalterel.Core.Project.Extensions.Rules
{
    public static class QrCarrierQuestionsDocExtensions
    {
        public static IQrQuestionsDoc Get(this IQrCarrierQuestionsDoc self, string carrierID, string senderID)
        {
            string matchStr = carrierID + "," + senderID;
            foreach(IQrQuestionsDoc item in self.Items)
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
