/*
 * Builds a pick list of coverages, each followed by its indented sublimits, and maps every display
 * string to a "coverageID-sublimitID" key in which sublimit ID 0 means the coverage itself. The
 * constructor fills the list and the map and takes the text of the coverage whose ID is covID as
 * the default choice. It omits one sublimit of that coverage. NewSubCoverage looks up the chosen
 * text and parses the key back into the two IDs.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.CovLoss.Model
{
    public class UpdateSublimitCoverageModel: IModel
    {
        /// <summary>
        /// Example: coverage 12 with sublimit 3 gives "12-3", and coverage 12 on its own gives
        /// "12-0".
        /// </summary>
        private const string COV_SUBCOV_ID_FORMAT = "{0}-{1}";

        private readonly int _covID;
        /// <summary>
        /// Keyed by display text, so each shown string must be distinct; Dictionary.Add throws on a
        /// repeated key.
        /// </summary>
        private readonly Dictionary<string, string> _coverageOptionIDs = new Dictionary<string, string>();
        /// <summary>
        /// Gets the coverages.
        /// </summary>
        [NotNull]
        public List<string> Coverages { get; private set; }

        /// <summary>
        /// Gets the default selected coverage.
        /// </summary>
        [NotNull]
        public string DefaultSelectedCoverage { get; private set; }

        public UpdateSublimitCoverageModel([NotNull] EstData estData, int covID, int subCovIDToRemove)
        {
            if(estData != null)
            {
                _covID = covID;
                Coverages = new List<string>();

                var covDict = estData.GetCoverageIDsAndTypes();
                _coverageOptionIDs.Clear();
                // Stays empty when no coverage has ID covID.
                var selectedText = "";
                var translator = estData.Translator;
                foreach (var covKVP in covDict)
                {
                    CoverageDoc cov;
                    estData.Get(covKVP.Key, out cov);
                    var covText = translator.CoverageDescToDisplay(cov.Name);
                    if (cov.ID == covID)
                    {
                        selectedText = covText;
                    }

                    Coverages.Add(covText);
                    _coverageOptionIDs.Add(covText, string.Format(COV_SUBCOV_ID_FORMAT, covKVP.Key, 0));
                    //loop through sublimits of the coverage if there is any
                    var subs = cov.SubLimits;
                    SubLimitDoc sub;
                    if (subs.GetFirst(out sub))
                    {
                        do
                        {
                            // Inside a do-while, continue jumps to the while condition, so GetNext
                            // still moves past the omitted sublimit.
                            if (covID == covKVP.Key && sub.ID == subCovIDToRemove)
                            {
                                continue;
                            }
                            if (sub != null && sub.Feature != null)
                            {
                                // The five leading spaces indent sublimits under their coverage
                                // and also keep a sublimit key apart from an identically named
                                // coverage key.
                                var subFeature = "     " +translator.CoverageDescToDisplay(sub.Feature);
                                // A sublimit whose text is already taken gets its coverage name added.
                                if (_coverageOptionIDs.ContainsKey(subFeature))
                                {
                                    subFeature += " (" + covText + ")";
                                }
                                Coverages.Add(subFeature);
                                _coverageOptionIDs.Add(subFeature, string.Format(COV_SUBCOV_ID_FORMAT, covKVP.Key, sub.ID));
                            }

                        } while (subs.GetNext(ref sub));
                    }
                }

                DefaultSelectedCoverage = selectedText;
            }
        }

        public void NewSubCoverage([CanBeNull]string selectedCoverage, out int newCovID, out int newSubCovID)
        {
            // These defaults are returned for empty or unknown text.
            newCovID = _covID;
            newSubCovID = 0;

            if(string.IsNullOrEmpty(selectedCoverage))
            {
                return;
            }

            string covSubIDs;
            if(_coverageOptionIDs.TryGetValue(selectedCoverage, out covSubIDs))
            {
                // Split them to ["covID", "subCovID"]
                var ids = covSubIDs.Split('-');
                if (ids.Length == 2)
                {
                    // int.TryParse sets the out value to 0 when parsing fails.
                    int.TryParse(ids[0], out newCovID);
                    int.TryParse(ids[1], out newSubCovID);
                }
            }
        }
    }
}
