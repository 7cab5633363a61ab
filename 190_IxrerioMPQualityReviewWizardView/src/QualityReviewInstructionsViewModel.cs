/*
 * Instructions page of the wizard; it only passes the estimate data to its base class.
 */
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.QualityReviewWizard.ViewModel
{
    public class QualityReviewInstructionsViewModel : QualityReviewViewModelBase
    {
        public QualityReviewInstructionsViewModel(EstData estData)
            :base(estData)
        {
        }
    }
}
