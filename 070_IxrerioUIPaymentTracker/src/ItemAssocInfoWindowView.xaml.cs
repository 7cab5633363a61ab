/*
 * Hosts an item-association info view inside a presenter-driven window. On initialization it
 * subscribes to the presenter's title and close events and builds a PT association model and
 * presenter from the window presenter's state. It gives the child view a Win32 owner wrapper for
 * this WPF window, then reports to the presenter that it is initialized. The close button goes
 * through the presenter, whose close event calls CloseForm to set the dialog result.
 */
using System;
using Core.UI;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Core.UI.WPF;
using System.Windows.Interop;
using Ixrerio.MP.Proj;
using Core.Sys;
using Ixrerio.UI.Proj;
using Core.Data.Res;

namespace Ixrerio.UI.PaymentTracker
{
	/// <summary>
	/// Interaction logic for ItemAssocInfoWindowView.xaml
	/// </summary>
	public class ItemAssocInfoWindowViewWrapper : WindowBase<ItemAssocInfoWindowPresenter, ItemAssocInfoWindowModel>
	{
	}

	public partial class ItemAssocInfoWindowView : ItemAssocInfoWindowViewWrapper
	{
        private System.Windows.Forms.IWin32Window _iwin;

		public ItemAssocInfoWindowView()
		{
			this.InitializeComponent();
			SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
		}

		protected override void OnInitialize(ItemAssocInfoWindowPresenter presenter)
		{
			_presenter.EventSetInitialStates += SetInitialStates;
			_presenter.EventCloseForm += CloseForm;

            var itemAssocInfoModel = new ItemAssociationInfoModelPT(_presenter.CoreState, _presenter.ED,_presenter.PTItem);
            ItemAssociationInfoPresenterPT itemAssocInfoPresenter = new ItemAssociationInfoPresenterPT(itemAssocInfoModel);

            _itemAssociationInfoView.SetParentWindow(this.Iwin);
            _itemAssociationInfoView.Initialize(itemAssocInfoPresenter);      
            // Called after the subscriptions and child setup above, so events the presenter raises
            // from here reach this window's handlers.
            _presenter.Initialized();
		}

        private System.Windows.Forms.IWin32Window Iwin
        {
            get
            {
                // The wrapper is built once and cached, so later reads reuse the handle taken on
                // first access.
                if (_iwin == null)
                {
                    IntPtr handle = new WindowInteropHelper(this).Handle;
                    _iwin = new WrapperIWin32Window(handle);
                }
                return _iwin;
            }
        }

		private void SetInitialStates()
		{
			this.Title = (_presenter.WindowTitle != null) ? _presenter.WindowTitle : String.Empty;
		}

		private void CloseForm(bool accept)
		{
			this.DialogResult = accept;
			this.Close();
		}

		private void _btnClose_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			_presenter.CloseButtonPressed();
		}
	}
}
