using System.Windows;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;

namespace Ixrerio.UI.ProjMan
{
    /// <summary>
    /// Wrapper class to allow XAML to specialize on Xaml's lack of interface support.
    /// </summary>
    public class AddEditPhaseViewWrapper : WindowBase<AddEditPhasePresenter, AddEditPhaseModel>
    {
    }

    /// <summary>
    /// Derived from AddEditPhaseViewWrapper, displays the user's editable fields from the AddEditPhasePresenter.
    ///     Interacts and responds with the presenter's user events.
    /// </summary>
    public partial class AddEditPhaseView : AddEditPhaseViewWrapper
    {
        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AddEditPhaseView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Overrides and assumes responsibility for initializing this view properly.
        /// </summary>
        /// <param name="presenter">The presenter for this view.</param>
        protected override void OnInitialize([NotNull] AddEditPhasePresenter presenter)
        {
            base.OnInitialize(presenter);
        }

        #endregion
        #region Event Handling

        /// <summary>
        /// Cancel is left entirely to the presenter; the view itself neither closes nor resets
        /// anything here.
        /// </summary>
        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            _presenter.OnCancelClicked();
        }

        private void OnOkClicked(object sender, RoutedEventArgs e)
        {
            // The name box is bound with UpdateSourceTrigger=PropertyChanged, so Name already
            // holds the current text. An empty name keeps the dialog open and returns focus to the
            // box, and the presenter is never told OK was pressed.
            if (_presenter.Name.Length == 0)
            {
                _itemTextBox.Focus();
                return;
            }

            _presenter.OnOkClicked();
        }

        #endregion
    }
}
