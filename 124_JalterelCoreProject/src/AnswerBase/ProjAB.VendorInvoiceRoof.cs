/*
 * Answers item and slope questions for one vendor-invoice roof, picked by an integer index in the
 * filter, by passing that roof's entry count to GetNextValueBasedOnEnumItemNum.
 */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB
    {
        private ABStatus GetNextValueFromVIRoof(ABPair filter)
        {
            if (!(filter.Answer.Answer is int)) return ABStatus.InvalidAnswerType;
            int index = filter.Answer.GetInt();
    
            IVIRoofDoc roof;
            if (!_cachedVInvDoc.Roofs.GetNth(index, out roof))
                return ABStatus.InvalidAnswer;
    
            // Only a filter that ends at the roof is answered here; a deeper filter, or any other
            // question, falls through to NotHandled.
            if(filter.Next == null)
            {
              if (QuestionID == ABID.ITEM)
                return GetNextValueBasedOnEnumItemNum(roof.DeprItems.Items.Count);
              if (QuestionID == ABID.SLOPE)
                return GetNextValueBasedOnEnumItemNum(roof.RoofSlopes.Items.Count);
            }
    
            return ABStatus.NotHandled;
        }
    }
}
