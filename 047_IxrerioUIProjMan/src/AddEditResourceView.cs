/*
 * Edits a resource in a dialog window bound to its presenter, with tabs and embedded containers
 * for capabilities, vacations, schedules and tags. Choosing a tab asks the presenter to show the
 * matching container, and each Show or Initialized handler receives a container presenter and
 * hands it to the matching embedded control's Initialize.
 */
using System.Windows;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;

namespace Ixrerio.UI.ProjMan
{
    /// <summary>
    /// Wrapper class to allow XAML to specialize on Xaml's lack of interface support.
    /// </summary>
    public class AddEditResourceViewWrapper : WindowBase<AddEditResourcePresenter, AddEditResourceModel>
    {
    }

    /// <summary>
    /// Derived from AddEditResourceViewWrapper, displays the user's editable fields from the AddEditResourcePresenter.
    ///     Interacts and responds with the presenter's user events.
    /// </summary>
    public partial class AddEditResourceView : AddEditResourceViewWrapper
    {
        private AddEditResourcePresenter _addEditResourcePresenter;

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AddEditResourceView()
        {
            InitializeComponent();
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Marks the presenter's data as changed whenever an attached routed event fires, without
        /// checking whether any value actually differs.
        /// </summary>
        private void PossibleChange(object sender, RoutedEventArgs e)
        {
            _presenter.DataChanged = true;
        }

        #endregion

        #region Event Handling

        private void ShowCapabilitiesContainer(
            [NotNull] CapabilitiesContainerPresenter presenter)
        {
            ContainerCapabilities.Initialize(presenter);
        }

        private void ShowVacationsContainer(
            [NotNull] VacationsContainerPresenter presenter)
        {
            ContainerVacations.Initialize(presenter);
        }

        private void ShowResourceSchedule(
            [NotNull] ResourceSchedManagerPresenter presenter)
        {
            ContainerResourceSchedules.Initialize(presenter);
        }

        private void TagEditorPresenterInitialized(
            [NotNull] TagEditorPresenter presenter)
        {
            ContainerTagEditor.Initialize(presenter);
        }

        /// <summary>
        /// The tab index decides which container the presenter is asked to show.
        /// </summary>
        private void RadTabControlSelectionChanged(
            [NotNull] object sender,
            [NotNull] RadSelectionChangedEventArgs e)
        {
            // Index 0 maps to capabilities, 1 to vacations and 2 to resource schedules; any other
            // index, such as -1 when no tab is selected, falls through without a presenter call.
            switch (TabControl.SelectedIndex)
            {
                case 0:
                    _presenter.OnShowCapabilitiesContainer();
                    break;

                case 1:
                    _presenter.OnShowVacationsContainer();
                    break;

                case 2:
                    _presenter.OnShowResourceSchedule();
                    break;
            }
        }

        #endregion
    }
}
