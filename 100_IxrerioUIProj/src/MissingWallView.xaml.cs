/*
 * Dialog for adding or editing one missing wall. OnInitialize translates the window's texts and
 * attaches the presenter's LengthFocus, HeightFocus and ShowMessage events to handlers. Those
 * handlers focus the length or height spinner or show a warning box. It then passes control to the
 * base class. A change in the type combo box is reported to the presenter through
 * OpensIntoSelectionChanged.
 */
using System.Windows.Controls;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.UI.Proj
{
    /// <summary>
    /// Gives the partial class below a closed, non-generic base type.
    /// </summary>
    public class MissingWallViewWrapper : WindowBase<MissingWallPresenter, MissingWallModel>
    {
    }

    /// <summary>
    /// Interaction logic for MissingWallView.xaml
    /// </summary>
    public partial class MissingWallView : MissingWallViewWrapper
    {
        public MissingWallView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize([NotNull] MissingWallPresenter presenter)
        {

            LanguageReplacer.Replace(this);
            _presenter.LengthFocus += LengthFocus;
            _presenter.HeightFocus += HeightFocus;
            _presenter.ShowMessage += ShowMessageHandler;
            base.OnInitialize(presenter);
        }

        /// <summary>
        /// The optional closedEvent is passed unchanged to MessageBoxNew.Warning and may be null.
        /// </summary>
        private void ShowMessageHandler([NotNull] string message, [CanBeNull] MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            MessageBoxNew.Warning(this, message, closedEvent);
        }

        private void LengthFocus()
        {   _lengthSpinner.Focus(); }

        private void HeightFocus()
        {   _heightSpinner.Focus(); }

        private void _cbType_SelectionChanged([NotNull] object sender, [NotNull] SelectionChangedEventArgs e)
        {   _presenter.OpensIntoSelectionChanged();     }
    }
}
