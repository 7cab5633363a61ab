/*
 * Shows the work order item rows in a grid and passes every user action to an ItemsListPresenter.
 * Initialize subscribes the view's dialog handlers to the presenter's events, sets up the add-on
 * column, and only then sets the DataContext. Committed cell edits are routed by column to
 * presenter update calls. Grid deletions are cancelled and handed to the presenter instead. Each
 * group price input finds its group by the text of a sibling TextBlock, and
 * IsAddonEnabledValueConverter maps the add-on flag to and from localized yes/no strings for the
 * column's combo box.
 */
namespace Ixrerio.UI.WorkOrder
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using Core.Sys;
    using Core.UI;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using MP.Proj.ViewModel;
    using MP.WorkOrder.Presenter;
    using MP.WorkOrder.Model;
    using Ixrerio.Data.Res;
    using Ixrerio.UI.Global;

    /// <summary>
    /// Interaction logic for ItemsListView.xaml
    /// </summary>
    public partial class ItemsListView : IViewControl<ItemsListPresenter, ItemsListModel>
    {
        private ItemsListPresenter _presenter;

        public ItemsListView()
        {
            InitializeComponent();
        }

        public void Initialize(ItemsListPresenter presenter)
        {
            if (presenter == null)
            {
                throw new ArgumentNullException("presenter");
            }

            // The presenter is stored before subscribing so OnDetatchEvents can remove exactly
            // these handlers; each subscription here has a matching removal there.
            _presenter = presenter;
            _presenter.YesNoQuestion += AskYesNoQuestion;
            _presenter.Warning += SendWarning;
            _presenter.Info += Info;
            _presenter.ShowSelectPL += ShowSelectPL;
            presenter.Initialized();

            // The column is looked up by the unique name "IsAddonEnabled", which must match both
            // the XAML and the case label in RadGridView_CellEditEnded.
            var addonColumn = _grid.Columns["IsAddonEnabled"];
            addonColumn.Header = presenter.AddonColumnHeader;
            addonColumn.IsVisible = presenter.DisplayAddonColumn;

            // Clearing the DataContext first makes the bindings re-evaluate even when the same
            // presenter instance is set again.
            DataContext = null;
            DataContext = presenter;
        }

        protected override void OnDetatchEvents()
        {
            if (_presenter != null)
            {
                _presenter.YesNoQuestion -= AskYesNoQuestion;
                _presenter.Warning -= SendWarning;
                _presenter.Info -= Info;
                _presenter.ShowSelectPL -= ShowSelectPL;
                // Nulling the reference makes a second detach call skip the unsubscribe block.
                _presenter = null;
            }

            base.OnDetatchEvents();
        }

        private void Info(string message)
        {
            // A null message is shown as an empty box rather than passed through as null.
            System.Windows.MessageBox.Show(message ?? string.Empty, Core.Data.Res.RS.FENDANEX, MessageBoxButton.OK);
        }

        private void ShowSelectPL(SelectPLViewModel selectPLViewModel)
        {
            var view = new SelectPLView();
            view.SetOwner(this);
            view.Initialize(selectPLViewModel);
            view.ShowDialog();
        }

        private void RadGridView_CellEditEnded(object sender, [NotNull] GridViewCellEditEndedEventArgs e)
        {
            // Cancelled edits are ignored, so only committed values reach the presenter.
            if (e.EditAction != GridViewEditAction.Commit)
            {
                return;
            }

            var row = e.Cell.ParentRow.Item as ItemsListRow;
            if (row == null)
            {
                return;
            }

            // Edits are routed by the column's unique name. Each case casts the editing element to
            // the editor type that column uses, and a mismatched type skips the update silently.
            // Columns other than these three are ignored.
            switch (e.Cell.Column.UniqueName)
            {
                case "IsAddonEnabled":
                    var comboBox = e.EditingElement as RadComboBox;
                    if (comboBox != null)
                    {
                        var converter = Resources["IsAddonEnabledValueConverter"] as IsAddonEnabledValueConverter;
                        if (converter != null)
                        {
                            // The combo box's selected item is one of the localized strings, and
                            // ConvertBack gives true or false for the yes/no strings and null for
                            // anything else. A selection that matches neither leaves the row
                            // unchanged.
                            var isAddonEnabled = converter.ConvertBack(comboBox.SelectedItem, typeof(bool), null, Thread.CurrentThread.CurrentCulture) as bool?;
                            if (isAddonEnabled.HasValue)
                            {
                                _presenter.UpdateRowAddon(row, isAddonEnabled.Value);
                            }
                        }
                    }
                    break;

                case "UnitPrice":
                    var numberBox = e.EditingElement as NumberBoxWPF;
                    if (numberBox != null)
                    {
                        _presenter.UpdateRowUnitPrice(row, numberBox.DoubleVal);
                    }
                    break;

                case "Total":
                    var textBox = e.EditingElement as TextBox;
                    if (textBox != null)
                    {
                        // The "Total" column is edited as free text and stored as a price note,
                        // not parsed as a number.
                        _presenter.UpdateRowPriceNote(row, textBox.Text);
                    }
                    break;
            }
        }

        private void RadGridView_Deleting(object sender, [NotNull] GridViewDeletingEventArgs e)
        {
            // The grid never removes rows itself; the selected rows go to DeleteRows instead.
            // Every item must be an ItemsListRow, because Cast throws otherwise.
            e.Cancel = true;
            if (e.Items != null)
            {
                _presenter.DeleteRows(e.Items.Cast<ItemsListRow>().ToList());
            }
        }

        private void UpDownGroupPrice_Loaded(object sender, [NotNull] RoutedEventArgs e)
        {
            var currencyInput = sender as RadMaskedCurrencyInput;
            if (currencyInput == null)
            {
                return;
            }

            // The group is identified only by the text of a TextBlock in the same parent Grid, so
            // every input and that TextBlock must share a Grid parent.
            var parentGrid = currencyInput.Parent as Grid;
            if (parentGrid == null)
            {
                return;
            }

            var groupNameBlock = parentGrid.FindChildByType<TextBlock>();
            if (groupNameBlock == null)
            {
                return;
            }

            string groupName = groupNameBlock.Text;
            ItemsListGroup group;
            // An empty name or an unknown group leaves the input unbound.
            if (!string.IsNullOrEmpty(groupName) && _presenter.TryGetGroup(groupName, out group))
            {
                currencyInput.DataContext = group;
                // TwoWay binding writes a typed value straight back into the group's Total.
                var binding = new Binding("Total") { Mode = BindingMode.TwoWay };
                currencyInput.SetBinding(RadMaskedCurrencyInput.ValueProperty, binding);
            }
        }

        private void UpDownGroupPrice_KeyDown(object sender, [NotNull] KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Marking Enter as handled stops the key press from reaching handlers further up,
                // such as the grid.
                e.Handled = true;
            }
        }

        private void UpDownUnitPrice_Loaded(object sender, [NotNull] RoutedEventArgs e)
        {
            var numberBox = sender as NumberBoxWPF;
            if (numberBox != null)
            {
                // OneTime binding only shows the row's UnitPrice when the box loads; edits reach
                // the presenter through UpdateRowUnitPrice in RadGridView_CellEditEnded, not
                // through this binding.
                var binding = new Binding("UnitPrice") { Mode = BindingMode.OneTime };
                numberBox.SetBinding(NumberBoxWPF.DoubleValProperty, binding);
            }
        }
    }

    /// <summary>
    /// Converts between a bool? and a readable text value,
    /// used to display the IsAddonEnabled column
    /// </summary>
    public class IsAddonEnabledValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a bool becomes null here, so it displays as an empty cell.
            var isAddonEnabled = value as bool?;

            if (!isAddonEnabled.HasValue)
            {
                return null;
            }

            return isAddonEnabled.Value ? RS.WO_UI_OP_ABLE_OPTION_YES : RS.WO_UI_OP_ABLE_OPTION_NO;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The comparison uses the same resource strings Convert returns, so the round trip
            // holds in the current UI language; any other value gives null.
            var isAddonEnabled = value as string;

            if (isAddonEnabled == RS.WO_UI_OP_ABLE_OPTION_YES)
            {
                return true;
            }

            if (isAddonEnabled == RS.WO_UI_OP_ABLE_OPTION_NO)
            {
                return false;
            }

            return null;
        }
    }
}
