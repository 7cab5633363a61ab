/*
 * Code-behind for the vendor info view. When the data context becomes a VendorInfoPresenter, the
 * view gives it a callback that opens the vendor request window as a modal dialog owned by this
 * control. Enabled menu buttons show full opacity on hover and 0.7 after the mouse leaves, and
 * disabled ones stay at 0.5. Clicking a status text shows the warnings and errors stored in its
 * Tag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.UI;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.Busi;
using Ixrerio.MP.Proj.Presenter.VendorExport;

namespace Ixrerio.UI.Proj.VendorExport
{
    public partial class VendorInfoView : ControlBase
    {
        /// <summary>
        /// Contexts of other types, including null when the context is cleared, are ignored, and
        /// any callback already set on an earlier presenter stays in place.
        /// </summary>
        protected void DataContextWasChanged( object sender, DependencyPropertyChangedEventArgs e )
        {
            VendorInfoPresenter presenter = e.NewValue as VendorInfoPresenter;
            if( presenter == null )
                return;

            presenter.OpenVendorRequestView = OpenVendorRequestView;
        }

        public void OpenVendorRequestView( VendorRequestPresenter presenter )
        {
            VendorRequestView view = new VendorRequestView();
            view.Initialize( presenter );
            view.SetOwnerControl( this );
            // ShowDialog blocks until the request window closes.
            view.ShowDialog();
        }

        void MenuButtonHover( object sender, System.Windows.Input.MouseEventArgs e )
        {
            RadButton button = sender as RadButton;
            if( button == null )
                return;
            button.Opacity = button.IsEnabled ? 1.0 : 0.5;
        }

        void MenuButtonExitHover( object sender, System.Windows.Input.MouseEventArgs e )
        {
            RadButton button = sender as RadButton;
            if( button == null )
                return;
            button.Opacity = button.IsEnabled ? 0.7 : 0.5;
        }

        private void WarningErrorClick( object sender, MouseButtonEventArgs e )
        {
            TextBlock text = sender as TextBlock;
            if( text == null )
                return;

            // Texts whose Tag holds no ImportVendorStatus show nothing.
            ImportVendorStatus status = text.Tag as ImportVendorStatus;

            if( status == null )
                return;

            ShowMessage( Core.Sys.Windows.MessageType.Error, status.WarningsAndErrorsNewLines, null );
        }
    }
}
