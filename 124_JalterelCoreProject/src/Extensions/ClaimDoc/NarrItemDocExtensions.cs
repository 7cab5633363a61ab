/*
 * Copies one narrative line item's description, estimated loss, insurance and amount paid from
 * source to dest; NarrItemsDocExtensions calls it for each item of a list.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class NarrItemDocExtensions {
        public static void CopyTo(this INarrItemDoc source, INarrItemDoc dest) {
            dest.AmountPaid = source.AmountPaid;
            dest.Description = source.Description;
            dest.EstimatedLoss = source.EstimatedLoss;
            dest.Insurance = source.Insurance;
        }
    }
}
