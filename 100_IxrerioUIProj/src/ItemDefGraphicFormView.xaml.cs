/*
 * Shows an item definition graphic form in a window that embeds the item association control.
 * OnInitialize subscribes ShowPrint to the presenter's print event and makes this window the
 * control's parent. It then initializes the control from the presenter and finishes with the base
 * initialization. The Print and Close buttons only notify the presenter. When the presenter raises
 * the print event, ShowPrint builds an owner handle and a transfer object from the presenter's
 * current state and generates the price list item report.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Core.UI;
using Core.UI.Extended;
using Telerik.Windows.Controls;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.Rpt.PLAB;

namespace Ixrerio.UI.Proj
{
    
    /// <summary>
    /// Gives the partial view class a non-generic base that closes WindowBase over this presenter
    /// and model.
    /// </summary>
    public class ItemDefGraphicFormViewWrapper : WindowBase<ItemDefGraphicFormPresenter, ItemDefGraphicFormModel>
    {
    }
    
    /// <summary>
    /// Interaction logic for ItemDefGraphicFormView.xaml
    /// </summary>    
    public partial class ItemDefGraphicFormView : ItemDefGraphicFormViewWrapper
    {
        
        public ItemDefGraphicFormView()
        {
            this.InitializeComponent();
            // The window sizes itself to its content in both width and height.
            base.SizeToContent = SizeToContent.WidthAndHeight;
        }
        
        protected override void OnInitialize(ItemDefGraphicFormPresenter presenter)
        {
            presenter.EventShowPrint += this.ShowPrint;
            // The control stores this window as its owner before it is initialized.
            this._itemAssociationInfoView.SetParentWindow(this);
            this._itemAssociationInfoView.Initialize(presenter.GetItemAssociationInfoModel());
            base.OnInitialize(presenter);
        }
        
        private void ShowPrint(string url)
        {
            // The native handle of this WPF window is wrapped so the report call gets an owner
            // window; WindowInteropHelper returns IntPtr.Zero if the window has no handle yet.
            IntPtr ownerHandle = new WindowInteropHelper(this).Handle;
            WrapperIWin32Window iw32 = new WrapperIWin32Window(ownerHandle);
            // Built from the presenter's current editor state, item and action at the moment
            // printing is requested.
            TransferAnswerBase tran = new TransferAnswerBase(this._presenter.EdPL.ED, this._presenter.TrItem, this._presenter.CurrentAct, this._presenter.EdPL.ED.Xm8State);
            Ixrerio.UI.PrintLib.PrintLibUI.GenerateReport(this._presenter.EdPL.ED.Xm8State, "PRICE_LIST_ITEM", tran, Core.Rpt.Data.PrintFormat.None, iw32, "", false, false, null);
        }
        
        private void _btnPrint_Click(object sender, RoutedEventArgs e)
        {
            // The report is produced only if the presenter raises EventShowPrint, which runs
            // ShowPrint.
            this._presenter.PrintButtonPressed();
        }
        
        private void _btnClose_Click(object sender, RoutedEventArgs e)
        {
            this._presenter.CloseButtonPressed();
        }
    }
}
