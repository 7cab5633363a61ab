using System;
using System.Collections.Generic;
using Core.Sys;

namespace Core.Data
{
    public class ChangesEstimateTotalCollectionDoc : XactDocContainer<ChangesEstimateTotalDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("FEATURE_HISTORIES");

        public string CultureAsUpperCaseString { get; set; }

        public ChangesEstimateTotalCollectionDoc() : base(TAG_ID)
        {
            // Nothing
        }
        public ChangesEstimateTotalCollectionDoc(XactDoc parent) : base(parent, TAG_ID)
        {
            // Nothing
        }

        /// <summary>
        /// Taking a string input and returning a dictionary of the equivalent objects in IDX.
        ///  Input Ex: "XA_QUES_DECISIONS:ADJ_AMT_TOTAL|CY_TOT_PRICE_LST_METHOD:ADJ_AMT_TOTAL|"
        /// </summary>
        /// <param name="currentSUVersion"></param>
        /// <param name="latestSUVERSION"></param>
        /// <param name="dataForChangesThatAffectEstimateTotal">Check XactCommon.EstimateProvider which gets called via CompareEstimate function,
        /// there is where we pass in this value which this function takes in.</param>
        /// <returns></returns>
        public Dictionary<string, string> GetDescriptionsAndAmountsForEstimateTotalChangers(int currentSUVersion, int latestSUVERSION, object dataForChangesThatAffectEstimateTotal)
        {
            // Anything that is not a string, including null, yields an empty result.
            string changesRequiringUserAttention = dataForChangesThatAffectEstimateTotal as String;

            if (string.IsNullOrEmpty(changesRequiringUserAttention))
                return new Dictionary<string, string>(); //empty

            var results = new Dictionary<string, string>();
            var changeList = new List<string>(changesRequiringUserAttention.Split('|'));
            foreach (var changeKey in changeList)
            {
                var amountKeyPair = changeKey.Split(':');
                ChangesEstimateTotalDoc doc;
                if (amountKeyPair.Length == 2 &&
                    Get(amountKeyPair[0], out doc)
                    && currentSUVersion < doc.SUIntroduced
                    && latestSUVERSION >= doc.SUIntroduced)
                {
                    // Keys are descriptions, so two codes sharing one description would make Add
                    // throw.
                    results.Add(doc.Description, amountKeyPair[1]);
                }
            }

            return results;
        }

    
    }

}
