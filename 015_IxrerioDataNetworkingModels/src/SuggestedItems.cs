/*
 * Suggested-items result: the category rankings and the item suggestions share the SuggestedItem
 * shape of score, category code and selector code.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public class SuggestedItem
    {
        public double Score { get; set; }
        public string CategoryCode { get; set; }
        public string SelectorCode { get; set; }
    }
    
    public class SuggestedItems
    {
        public List<SuggestedItem> CategoryRanks { get; set; }
        public List<SuggestedItem> Items { get; set; }
    }
}
