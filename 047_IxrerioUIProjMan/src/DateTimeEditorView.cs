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
    public class DateTimeEditorViewWrapper : WindowBase<DateTimeEditorPresenter, DateTimeEditorModel>
    {
    }

    /// <summary>
    /// Derived from DateTimeEditorViewWrapper, displays the user's editable fields from the DateTimeEditorPresenter.
    ///     Interacts and responds with the presenter's user events.
    /// </summary>
    public partial class DateTimeEditorView : DateTimeEditorViewWrapper
    {
        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DateTimeEditorView()
        {
            // The date picker and time control take their values from the presenter assigned as
            // DataContext in OnInitialize, not from here.
            InitializeComponent();
        }

        /// <summary>
        /// Overrides and assumes responsibility for initializing this view properly.
        /// </summary>
        /// <param name="presenter">The presenter for this view.</param>
        protected override void OnInitialize([NotNull] DateTimeEditorPresenter presenter)
        {
            // Must call this first!
            base.OnInitialize(presenter);

            // DataContext must be set to the presenter object.
            DataContext = presenter;
        }

        #endregion
    }
}
