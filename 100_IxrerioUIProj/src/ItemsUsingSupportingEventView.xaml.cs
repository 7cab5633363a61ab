/*
 * A window listing the items that use a supporting event. OnInitialize routes the presenter's
 * ShowInfo requests to an info message box owned by this window. It then binds the smart list view
 * to the presenter's list presenter and runs the base initialization. View_Loaded tells the
 * presenter when the window has loaded.
 */
using System.Windows;
using Core.MP.Model;
using Core.UI;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.Proj
{
    public class ItemsUsingSupportingEventViewWrapper : WindowBase<ItemsUsingSupportingEventPresenter, ItemsUsingSupportingEventModel>
    {
    }
    
    /// <summary>
    /// Interaction logic for ItemsUsingSupportingEventView.xaml
    /// </summary>
    public partial class ItemsUsingSupportingEventView : ItemsUsingSupportingEventViewWrapper
    {
        
        public ItemsUsingSupportingEventView()
        {
            this.InitializeComponent();
        }

        protected override void OnInitialize(ItemsUsingSupportingEventPresenter presenter)
        {
            // The presenter's callback is passed to the message box unchanged.
            presenter.ShowInfo += (info, callback) => Core.UI.MessageBoxNew.Info(this, info, callback);
            this._smartListView.Initialize(presenter.SLPresenter);
            base.OnInitialize(presenter);
        }

        private void View_Loaded(object sender, RoutedEventArgs e)
        {
            this._presenter.ViewLoaded();
        }
    }
}
