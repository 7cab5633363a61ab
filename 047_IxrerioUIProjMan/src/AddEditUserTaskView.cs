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
    public class AddEditUserTaskViewWrapper : WindowBase<AddEditUserTaskPresenter, AddEditUserTaskModel>
    {
    }

    /// <summary>
    /// Derived from AddEditUserTaskViewWrapper, displays the user's editable fields from the AddEditUserTaskPresenter.
    ///     Interacts and responds with the presenter's user events.
    /// </summary>
    public partial class AddEditUserTaskView : AddEditUserTaskViewWrapper, IViewDialog<AddEditUserTaskPresenter, AddEditUserTaskModel>
    {
        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AddEditUserTaskView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Overrides and assumes responsibility for initializing this view properly.
        /// </summary>
        /// <param name="presenter">The presenter for this view.</param>
        protected override void OnInitialize([NotNull] AddEditUserTaskPresenter presenter)
        {
            // Must call this first!
            base.OnInitialize(presenter);

            // DataContext must be set to the presenter object.
            _presenter = presenter;
            DataContext = _presenter;

            // Lets the presenter ask for validation of this window's bound fields without holding
            // a reference to the view.
            _presenter.EventRunValidation = () => Validation.RunValidation(this, this._presenter);

            // Clears the busy indicator once the presenter is wired up, so the form is not usable
            // before its bindings exist.
            ViewUtilities.EndBusy(ViewUtilities.WaitComplete, _busyIndicator);
        }

        #endregion
    }
}
