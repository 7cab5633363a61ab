/*
 * Hosts a control that shows item association details supplied by a presenter. Initialize stores
 * the presenter and subscribes to its initial-state event. It then builds two smart list model and
 * presenter pairs and passes both to the presenter before binding each pair to its list view. When
 * the presenter raises the event, SetInitialStates shows or collapses the code-upgrade panel and
 * writes the RCV total as currency. SetParentWindow only stores an owner window in a field.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.Proj
{
    /// <summary>
    /// Interaction logic for ItemAssociationInfoView.xaml
    /// </summary>
    public partial class ItemAssociationInfoView : ControlBase, IViewDialog<ItemAssociationInfoPresenterBase, ItemAssociationInfoModelBase>
    {
        
        /// <summary>
        /// Assigned before the event subscription in Initialize, so SetInitialStates can read it
        /// whenever the event fires.
        /// </summary>
        private ItemAssociationInfoPresenterBase _presenter;
        private IWin32Window _iwin;
        
        public ItemAssociationInfoView()
        {
            this.InitializeComponent();
        }
        
        public void Initialize(ItemAssociationInfoPresenterBase presenter)
        {
            this._presenter = presenter;
            // Subscribed before Initialized runs, so an event raised during Initialized still
            // updates the panel and total.
            this._presenter.EventSetInitialStates += this.SetInitialStates;
            SmartListModel smartListModel = new SmartListModel();
            SmartListPresenter smartListPres = new SmartListPresenter(smartListModel, false);
            SmartListModel smartListModel2 = new SmartListModel();
            SmartListPresenter smartListPres2 = new SmartListPresenter(smartListModel2, false);
            // The presenter receives both list presenters before either list view is bound to
            // them.
            this._presenter.Initialized(smartListPres, smartListPres2);
            this._slCodeUpgradeView.Initialize(smartListPres);
            this._slLessAssocItemsView.Initialize(smartListPres2);
        }
        
        public void SetParentWindow(IWin32Window iwin)
        {
            this._iwin = iwin;
        }
        
        private void SetInitialStates()
        {
            this._pnlCodeUpgrade.Visibility = (this._presenter.ShowCodeUpgradeItems ? Visibility.Visible : Visibility.Collapsed);
            // The "C" format uses the current culture's currency, e.g. 1234.5 becomes $1,234.50
            // under en-US.
            this._lblRCVTotal.Text = string.Format("{0:C}", this._presenter.RCVTotal);
        }
    }
}
