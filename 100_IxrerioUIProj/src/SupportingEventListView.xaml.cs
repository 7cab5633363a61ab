/*
 * Shows a list of supporting events in a smart list driven by the presenter's list presenter, with
 * the presenter's title. When the presenter raises DisplaySupportingEvent, a SupportingEventView
 * for that event opens modally over this window.
 */
using System.Windows;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.UI.Proj
{
    public class SupportingEventListViewWrapper : Core.UI.WindowBase<SupportingEventSelectPresenter, SupportingEventSelectModel>
    {
    }

    /// <summary>
    /// Interaction logic for SupportingEventListView.xaml
    /// </summary>
    public partial class SupportingEventListView
    {
        #region ctor

        public SupportingEventListView()
        {
            InitializeComponent();
            this.SizeToContent = SizeToContent.Width;
        }

        #endregion ctor

        #region Overriden Methodss

        protected override void OnInitialize(SupportingEventSelectPresenter presenter)
        {
            // Unlike the other views here, base initialization runs first; the handler and the
            // list are connected afterwards.
            base.OnInitialize(presenter);
            presenter.DisplaySupportingEvent += ShowSupportingEvent;
            this.Title = presenter.Title;
            _smartList.Initialize(presenter.SLPresenter);
        }

        #endregion Overriden Methodss

        #region Event Listeners

        void ShowSupportingEvent(SupportingEventPresenter suppEvPresenter)
        {
            SupportingEventView suppEvView = new SupportingEventView();
            suppEvView.Initialize(suppEvPresenter);
            // Setting Owner ties the modal detail window to this list window.
            suppEvView.Owner = this;
            suppEvView.ShowDialog(suppEvPresenter);
        }

        #endregion Event Listeners
    }
}
