/*
 * Control for the tag pane, bound to a TagPanePresenter. Initialize makes the presenter the
 * DataContext, listens for added tags and then tells the presenter it is ready. When a tag is
 * added, the add button is scrolled into view. When the mouse leaves the control, the presenter is
 * told.
 */
using System.Windows.Input;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Proj.Presenter.Preferences;
using Core.UI;
using Core.Sys;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Interaction logic for TagPaneView.xaml
    /// </summary>
    public partial class TagPaneView : IViewControl<TagPanePresenter, TagPaneModel>
    {
        public TagPaneView()
        {
            InitializeComponent();
        }

        #region IViewControl Methods

        public void Initialize(TagPanePresenter presenter)
        {
            this.DataContext = presenter;
            presenter.TagAdded += OnTagAdded;
            // The DataContext is set before Initialized is called, so bindings already point at
            // the presenter when it starts.
            presenter.Initialized();
        }

        private void ControlBase_MouseLeave(object sender, MouseEventArgs e)
        {
            // This relies on Initialize having already set the DataContext to a TagPanePresenter.
            TagPanePresenter presenter = (TagPanePresenter) DataContext;
            presenter.MouseLeft();
        }

        #endregion

        #region MVP Reponse Actions

        private void OnTagAdded()
        {
            addBtn.BringIntoView();
        }

        #endregion

    }
}
