/*
 * Answers leaf questions about a single worksheet line item by reading fields of the wrapped item
 * document. Worksheet-level answer bases create it once an item index is resolved, and
 * ContentsWksItemAB extends it with contents-only fields.
 */
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB
{
    public class BuildingWksItemAB : IAnswerBase
    {
        /// <summary>
        /// May be null; GetValue then returns NotFound before any property is read.
        /// </summary>
        private IWksItemDoc _buildingWksItemDoc;

        public BuildingWksItemAB(IWksItemDoc buildingWksItemDoc)
        {
            _buildingWksItemDoc = buildingWksItemDoc;
        }

        /// <summary>
        /// Virtual so ContentsWksItemAB can answer its own questions first and fall back here.
        /// Wildcard filters give NotHandled and are checked before the null document; unknown
        /// question IDs also give NotHandled.
        /// </summary>
        public virtual ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            answer = null;
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.NotHandled;
            }

            if (_buildingWksItemDoc == null)
            {
                return ABStatus.NotFound;
            }

            switch ((ABID)question.QuestionID)
            {
                case ABID.COST:
                    answer = Cost;
                    return ABStatus.OK;
                case ABID.DEPREC:
                    answer = Depreciation;
                    return ABStatus.OK;
                case ABID.DESC:
                    answer = Description;
                    return ABStatus.OK;
                case ABID.FLOOD:
                    answer = Flood;
                    return ABStatus.OK;
                case ABID.QTY:
                    answer = Quantity;
                    return ABStatus.OK;
                case ABID.WIND:
                    answer = Wind;
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// COST is answered with the item's repair cost.
        /// </summary>
        public double Cost
        {
            get
            {
                return _buildingWksItemDoc.RepairCost;
            }
        }

        public double Depreciation
        {
            get
            {
                return _buildingWksItemDoc.Depreciation;
            }
        }

        public string Description
        {
            get
            {
                return _buildingWksItemDoc.Description;
            }
        }

        public double Flood
        {
            get
            {
                return _buildingWksItemDoc.FloodLoss;
            }
        }

        public int Quantity
        {
            get
            {
                return _buildingWksItemDoc.Quantity;
            }
        }

        public double Wind
        {
            get
            {
                return _buildingWksItemDoc.WindLoss;
            }
        }
    }
}
