/*
 * Connects the shared cause-of-loss editor to the estimate's coverage-loss record. The constructor
 * loads the stored cause and other-cause text into the base model. The two overrides then write
 * every later change straight back to that record.
 */
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.CovLoss.Model;
using Core.Sys;
using Core.Data;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.EWD.Model
{
    public class EstimateCauseOfLossModel : CauseOfLossBaseModel
    {
        private readonly CovLossInfoDoc _covLossInfoDoc;

        public EstimateCauseOfLossModel([NotNull]EstData estData)
            : base(estData.Xm8State)
        {
            _covLossInfoDoc = estData.Adm.CoverageLossInfo;
            var descasd = _covLossInfoDoc.CauseOfLoss;
            // A null or empty stored cause shows as unspecified rather than as a blank entry.
            if (string.IsNullOrEmpty(descasd))
            {
                SetUnspecified();
            }
            else
            {
                CauseOfLoss = new CauseOfLoss { Desc = descasd, DescToDisplay = estData.Xm8State.Translator.TOLCodeToDisplay(descasd, descasd) };
            }
            OtherCauseText = _covLossInfoDoc.OtherCause;
        }

        protected override void CauseOfLossChanged(CauseOfLoss newCauseOfLoss)
        {
            // Clearing the selection stores an empty string, so the next load takes the
            // unspecified path above.
            _covLossInfoDoc.CauseOfLoss = newCauseOfLoss == null ? string.Empty : newCauseOfLoss.Desc;
        }

        protected override void OtherCaseTextChanged(string newOtherCause)
        {
            _covLossInfoDoc.OtherCause = newOtherCause;
        }
    }
}
