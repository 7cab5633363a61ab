/*
 * Connects the comments page's rich-text editor to its view model. Whenever the DataContext
 * becomes a QualityReviewCommentsViewModel, the editor is initialized with that view model's
 * presenter. The owner must call CleanUpControl to remove the DataContext handler.
 */
using System.Windows;

namespace Ixrerio.UI.QualityReviewWizard
{
    public partial class CommentsView
    {
        private Ixrerio.MP.QualityReviewWizard.ViewModel.QualityReviewCommentsViewModel _qualityReviewComments;

        #region Construction
        
        public CommentsView()
        {
            InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        public override void CleanUpControl()
        {
            this.DataContextChanged -= OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A DataContext of another type, or null, sets the field to null and leaves the editor
            // with the presenter it was last given.
            _qualityReviewComments = e.NewValue as Ixrerio.MP.QualityReviewWizard.ViewModel.QualityReviewCommentsViewModel;
            if (_qualityReviewComments != null)
            {
                _commentsRtfEditor.Initialize(_qualityReviewComments.GetRtfEditorPresenter());
            }
        }

        #endregion
    }
}
