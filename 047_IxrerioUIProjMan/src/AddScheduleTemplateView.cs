using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;

namespace Ixrerio.UI.ProjMan
{
    /// <summary>
    /// Wrapper class to allow XAML to specialize on Xaml's lack of interface support.
    /// </summary>
    public class AddScheduleTemplateViewWrapper : WindowBase<AddScheduleTemplatePresenter, AddScheduleTemplateModel>
    {
    }

    /// <summary>
    /// Derived from AddScheduleTemplateViewWrapper, displays the user's editable fields from the AddScheduleTemplatePresenter.
    ///     Interacts and responds with the presenter's user events.
    /// </summary>
    public partial class AddScheduleTemplateView : AddScheduleTemplateViewWrapper,
        IViewControl<AddScheduleTemplatePresenter, AddScheduleTemplateModel>
    {
        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AddScheduleTemplateView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Overrides and assumes responsibility for initializing this view properly.
        /// </summary>
        /// <param name="presenter">The presenter for this view.</param>
        protected override void OnInitialize([NotNull] AddScheduleTemplatePresenter presenter)
        {
            _presenter = presenter;
            DataContext = _presenter;
            // Every typed character is forced to upper case, so the presenter only ever receives
            // upper-case names.
            _txtTemplateName.CharacterCasing = CharacterCasing.Upper;
            // Pushes the current text to the presenter on each key release as well as on text
            // changes.
            _txtTemplateName.KeyUp += (sender, args) => _presenter.UpdateTemplateNameChanges(_txtTemplateName.Text);
        }

        private void TxtTemplateNameOnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            // The presenter may rewrite the name. Its TemplateName is written back into the box so
            // the box shows exactly what will be saved.
            _presenter.UpdateTemplateNameChanges(_txtTemplateName.Text);
            _txtTemplateName.Text = _presenter.TemplateName;
            // Writing Text resets the caret. This puts it back at the end so typing continues
            // after the last character; a start beyond the length lands at the end.
            _txtTemplateName.Select(_txtTemplateName.Text.Length + 1, 0);
        }

        #endregion
    }
}
