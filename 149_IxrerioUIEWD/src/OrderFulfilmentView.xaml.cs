/*
 * Runs a WPF order-fulfilment dialog and forwards its UI events to an OrderFulfilmentPresenter,
 * which holds the logic. OnInitialize links the presenter to the window: the presenter's close
 * event closes the window, and its message-box event opens a modal MessageBoxDialog. It also fills
 * the select-all drop-down with two menu items. The selection, submit, close and check-box
 * handlers pass values straight to the matching presenter methods. ItemCheckBoxColumn is a grid
 * column whose edit-mode check box binds two-way to each row item's "Selected" property.
 */
using Core.Sys;
using Ixrerio.MP.EWD.Presenter;
using System.Windows;
using Core.UI;
using System.Windows.Controls;
using System.Windows.Documents;
using Ixrerio.MP.EWD;
using Ixrerio.Busi;
using Ixrerio.Data.Res;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.GridView;
using System.Windows.Data;
using System.Windows.Controls.Primitives;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for OrderFulfilmentView.xaml
    /// </summary>
    public partial class OrderFulfilmentView : OrderFulfilmentWindow
    {
        public OrderFulfilmentView()
        {
            InitializeComponent();
            // Set after InitializeComponent, so it overrides any SizeToContent value from the XAML
            // and the window sizes itself to its content.
            this.SizeToContent = SizeToContent.WidthAndHeight;
        }

        /// <summary>
        /// This reads the _presenter field before base.OnInitialize receives presenter, so the
        /// field must already hold a PresenterDialog here, or the "as" cast yields null and the
        /// subscription throws.
        /// </summary>
        protected override void OnInitialize(OrderFulfilmentPresenter presenter)
        {
            (this._presenter as PresenterDialog<Ixrerio.MP.EWD.Model.OrderFulfilmentModel>).EventCloseWindow += new PresenterDialog<Ixrerio.MP.EWD.Model.OrderFulfilmentModel>.CloseWindowAction(this.Close);
            this._presenter.ShowMessageBox += ShowMessageBox;

            //Add the menu item to the Select All selection button
            RadMenuItem selAll = new RadMenuItem() { Header = RS.XC_UI_CV_SEL_ALL };
            // Both menu items go into _selectAllList and call the same presenter method with true
            // or false.
            RadMenuItem deselAll = new RadMenuItem() {Header = RS.XC_UI_CV_DESEL_ALL};
            selAll.Click += selectAllMenu_Click;
            deselAll.Click += deselectAllMenu_Click;

            this._selectAllList.Items.Add(selAll);
            this._selectAllList.Items.Add(deselAll);

            base.OnInitialize(presenter);
        }
        private void deselectAllMenu_Click(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            //deselect all the items
            this._presenter._selectAll_Click(false);
            // Closes the drop-down after the action so it does not stay open over the grid.
            this._selectAllButton.IsOpen = false;
        }

        private void selectAllMenu_Click(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            //select all the items
            this._presenter._selectAll_Click(true);
            this._selectAllButton.IsOpen = false;
        }

        private void _submitButton_Click(object sender, RoutedEventArgs e)
        {
            //Call submit giving the orderNotes text
            this._presenter.OrderNotes = new TextRange(this._orderNotes.Document.ContentStart, this._orderNotes.Document.ContentEnd).Text;
            this._presenter._submitButton_Click(sender, e);
        }

        private void _closeButton_Click(object sender, RoutedEventArgs e)
        {
            this._presenter._closeButton_Click();
        }
        private void _retailer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first newly added item is forwarded; events with no added items, such as a
            // cleared selection, are ignored. The account and country handlers below work the same
            // way.
            if (e.AddedItems.Count > 0)
            {
                this._presenter._retailer_SelectionChanged(e.AddedItems[0]);
            }
        }

        private void _account_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                this._presenter._account_SelectionChanged(e.AddedItems[0]);
            }
        }

        private void _country_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                this._presenter._country_SelectionChanged(e.AddedItems[0]);
            }
        }

        private void _selectAll_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate state reaches the presenter as
            // null; the cast assumes the sender is a CheckBox.
            this._presenter._selectAll_Click((sender as CheckBox).IsChecked);
        }
        private void ShowMessageBox(Core.MP.Presenter.MessageBoxPresenter mbPresenter)
        {
            Core.UI.MessageBoxDialog mb = new Core.UI.MessageBoxDialog();
            mb.Initialize(mbPresenter);
            // Setting Owner ties the message box to this window, and ShowDialog blocks until it is
            // closed.
            mb.Owner = this;
            mb.ShowDialog();
        }
    }

    /// <summary>
    /// Column that allows the "Selected" property to be bindable while being edited
    /// </summary>
    public class ItemCheckBoxColumn : GridViewCheckBoxColumn
    {
        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            var element = base.CreateCellEditElement(cell, dataItem);
            // The edit element's IsChecked is bound two-way to the row item's "Selected" property,
            // so a toggle in edit mode writes straight to the item. The cast assumes the base
            // column returns a CheckBox.
            Binding itemBinding = new Binding("Selected") {
                                                            Source = dataItem, 
                                                            Mode = BindingMode.TwoWay};
            (element as CheckBox).SetBinding(CheckBox.IsCheckedProperty, itemBinding);
            return element;
        }
    }
}
