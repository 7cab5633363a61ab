/*
 * Edits the quality review notes of an estimate. The constructor seeds the bound notes from the
 * estimate's data, and edits stay local until CheckIfChangedAndSave copies them back. An RTF
 * editor presenter can be built over the estimate's state.
 */
using System.Linq.Expressions;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.QualityReviewWizard.ViewModel
{
    public class QualityReviewCommentsViewModel : QualityReviewViewModelBase
    {
        private string _qualityReviewNotes;

        public QualityReviewCommentsViewModel(EstData estData) : base(estData)
        {
            QualityReviewNotes = estData.QrData.Notes;
        }

        // MvvM Data members
        public string QualityReviewNotes
        {
            get { return _qualityReviewNotes; }
            set
            {
                _qualityReviewNotes = value;
                OnChange(() => QualityReviewNotes);
            }
        }

        // Provides a method call for saving the notes from form
        public bool CheckIfChangedAndSave()
        {
            // Right after construction the two values match, so this returns false until the bound
            // notes are edited; true tells the caller the estimate data was changed.
            if (QualityReviewNotes != EstData.QrData.Notes)
            {
                EstData.QrData.Notes = QualityReviewNotes;
                return true;
            }
            return false;
        }
        public Core.MP.Presenter.UI.Extended.RtfEditorPresenter GetRtfEditorPresenter()
        {
            return new Core.MP.Presenter.UI.Extended.RtfEditorPresenter(new Core.MP.Model.UI.Extended.RtfEditorModel(EstData.Xm8State));
        }
    }
}
