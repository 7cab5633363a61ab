/*
 * Code-behind for a refine-search pane that forwards key presses, clicks and focus changes to a
 * RefineSearchViewModel and carries out the view requests that view model raises. Initialize must
 * be called before any handler runs, since every handler uses _viewModel. The view model's
 * property notifications store the text that was last applied for the model number and price
 * boxes. When a box loses focus, its text is compared with that stored value, and the search or
 * price filter reruns only if the text changed. Focus requests are delayed by a worker thread and
 * then carried out on the UI thread.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.UI.EWD.XactContents.ItemComparison;

namespace Ixrerio.UI.EWD.XactContents.Search
{
    public partial class RefineSearchPane : ControlBase
    {
        private RefineSearchViewModel _viewModel;
        /// <summary>
        /// Holds the latest focus request; a second request within the one-second delay replaces
        /// it, so both pending ticks focus the newer element.
        /// </summary>
        private UIElement _elementToFocusOnNextTimerTick;
        /// <summary>
        /// Text last applied as a search or range, recorded on view model notification; a null
        /// value differs from any text, so the first lost focus reruns.
        /// </summary>
        private string _lastModel;
        private string _lastLowPrice;
        private string _lastHighPrice;

        public RefineSearchPane()
            : base()
        {
            InitializeComponent();

        }

        public void Initialize(RefineSearchViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel");
            }

            // Detaching the previous view model's handlers first keeps a replaced view model from
            // driving this pane.
            CleanUpViewModel();
            SetUpViewModel(viewModel);
        }

        private void SetUpViewModel(RefineSearchViewModel viewModel)
        {
            DataContext = viewModel;
            _viewModel = viewModel;
            _viewModel.CloseFeatureFilterDropdown += OnCloseFeatureFilterDropdown;
            _viewModel.FocusUIElement += OnFocusUIElement;
            // Gives the view model this pane's UI-thread dispatcher.
            _viewModel.Dispatcher = Dispatcher;
            _viewModel.PropertyChanged += ViewModelOnPropertyChanged;
        }

        private void ViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsModelNumberSet":
                    // The text present when the flag changes becomes the baseline that
                    // WatermarkedModelNumberLostFocus compares against.
                    _lastModel = _txtWatermarkedModelNumber.Text;
                    break;
                case "IsPriceRangeSet":
                    _lastLowPrice = _txtPriceLow.Text;
                    _lastHighPrice = _txtPriceHigh.Text;
                    break;
            }
        }

        private void OnFocusUIElement(UIElement uiElement)
        {
            _elementToFocusOnNextTimerTick = uiElement;

            // The wait runs on a pool thread so the UI stays responsive, and the focus change
            // itself is marshalled back through Dispatcher.
            System.Threading.ThreadPool.QueueUserWorkItem(obj =>
                                                              {
                                                                  System.Threading.Thread.Sleep(1000);
                                                                  Dispatcher.
                                                                      BeginInvoke(new Action(SetFocusTimerTick));
                                                              });
        }

        private void SetFocusTimerTick()
        {
            if (_elementToFocusOnNextTimerTick == null)
            {
                return;
            }

            if (_elementToFocusOnNextTimerTick is WatermarkedTextBox)
            {
                WatermarkedTextBox watermarkedTextBox = _elementToFocusOnNextTimerTick as WatermarkedTextBox;
                watermarkedTextBox.Focus();
            }
            else if (_elementToFocusOnNextTimerTick is TextBox)
            {
                var textBox = _elementToFocusOnNextTimerTick as TextBox;
                textBox.Focus();
                // Puts the caret after the last character; for text "250" this selects zero
                // characters from index 3.
                textBox.Select(textBox.Text.Length, 0);
            }
        }

        private static void OnCloseFeatureFilterDropdown(RadButton sender)
        {
            if (sender != null)
            {
                // Walks up from the clicked button to its enclosing feature combo box; if there is
                // none, nothing closes.
                RefineByFeatureComboBox comboBox = sender.ParentOfType<RefineByFeatureComboBox>();
                if (comboBox != null)
                {
                    comboBox.IsDropDownOpen = false;
                }
            }
        }

        private void CleanUpViewModel()
        {
            if (_viewModel != null)
            {
                _viewModel.CloseFeatureFilterDropdown -= OnCloseFeatureFilterDropdown;
                _viewModel.FocusUIElement -= OnFocusUIElement;
                _viewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            }
        }

        private void DoSearchOnClick(object sender, RoutedEventArgs e)
        {
            // Static caches are cleared before the search so it does not reuse earlier results.
            RefineSearchViewModel.ClearCaches();
            _viewModel.StartSearchFromSearchProcessor();
        }

        private void WatermarkedModelNumberKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Marking Enter handled stops it from reaching other handlers once the search has
                // started.
                e.Handled = true;
                _viewModel.SearchCommandExecute(sender as UIElement);
            }
        }

        /// <summary>
        /// Enter applies the range; Tab and the digit keys on both the top row and the keypad pass
        /// through; every other key is swallowed.
        /// </summary>
        private void PriceTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Return:
                    _viewModel.ApplyPriceRangeCommandExecute(sender as UIElement);
                    e.Handled = true;
                    break;
                case Key.Tab:
                case Key.D0:
                case Key.NumPad0:
                case Key.D1:
                case Key.NumPad1:
                case Key.D2:
                case Key.NumPad2:
                case Key.D3:
                case Key.NumPad3:
                case Key.D4:
                case Key.NumPad4:
                case Key.D5:
                case Key.NumPad5:
                case Key.D6:
                case Key.NumPad6:
                case Key.D7:
                case Key.NumPad7:
                case Key.D8:
                case Key.NumPad8:
                case Key.D9:
                case Key.NumPad9:
                    break;
                default:
                    e.Handled = true;
                    break;
            }
        }

        private void PriceTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            var priceTextBox = (TextBox)sender;
            string price = priceTextBox.Text;

            if (string.IsNullOrEmpty(price))
            {
                return;
            }

            // Text with any non-digit, such as pasted "12a", is reset to "0"; that reset raises
            // this handler again, but "0" matches, so it stops there.
            if (!System.Text.RegularExpressions.Regex.IsMatch(price, "^[0-9]+$"))
            {
                priceTextBox.Text = "0";
            }
        }

        private void WatermarkedModelNumberLostFocus(object sender, RoutedEventArgs e)
        {
            if (_lastModel != _txtWatermarkedModelNumber.Text)
            {
                _viewModel.SearchCommandExecute(null);
            }
        }

        /// <summary>
        /// One handler serves both price boxes, and sender picks which stored baseline is compared,
        /// so editing only the low box still triggers a reapply.
        /// </summary>
        private void PriceRangeLostFocus(object sender, RoutedEventArgs e)
        {
            if ((ReferenceEquals(sender, _txtPriceLow) && _lastLowPrice != _txtPriceLow.Text) ||
                (ReferenceEquals(sender, _txtPriceHigh) && _lastHighPrice != _txtPriceHigh.Text))
            {
                _viewModel.ApplyPriceRangeCommandExecute(null);
            }
        }
    }
}
