/*
 * Hosts a jewelry referral view model in a window that can be opened and closed safely.
 * OnInitialize wires the window's methods to the view model's actions, sets the DataContext and
 * hands Dispatch to LoadGrid. It also stores a teardown delegate that Close runs to undo that
 * wiring. ShowErrors, ShowQuoteResults and ImportItems each open an owned modal dialog on the UI
 * thread. The two text-changed handlers remember the last accepted text of each TextBox and
 * restore it when new input fails to parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.Model.Jewelry;
using Ixrerio.MP.EWD.Presenter.Jewelry;

namespace Ixrerio.UI.EWD.Jewelry
{
    public partial class JewelryReferralView
    {
        /// <summary>
        /// Holds the teardown built in OnInitialize; Close runs it, then clears it.
        /// </summary>
        Action CloseAction { get; set; }

        /// <summary>
        /// Last accepted text of each numeric box, keyed by TextBox instance; the handlers below
        /// only add or overwrite entries.
        /// </summary>
        private readonly Dictionary<TextBox, string> previousDoubleBoxValues = new Dictionary<TextBox, string>();
        private readonly Dictionary<TextBox, string> previousIntegerBoxValues = new Dictionary<TextBox, string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="JewelryReferralView"/> class.
        /// </summary>
        public JewelryReferralView()
        {
            InitializeComponent();
            ShowInTaskbar = true;
        }

        protected override void OnInitialize([NotNull] JewelryReferralViewModel viewModel)
        {
            viewModel.CloseAction += Close;
            viewModel.ShowErrorsAction += ShowErrors;
            viewModel.ImportItemsAction += ImportItems;
            viewModel.ShowQuoteResultsAction += ShowQuoteResults;
            viewModel.ScrollToItem += ScrollToJewelryItem;

            DataContext = viewModel;
            // Dispatch is passed as a delegate, so the view model can run work synchronously on
            // this window's dispatcher.
            viewModel.LoadGrid(Dispatch);
            // The lambda captures viewModel so the same handlers can be removed later and the
            // DataContext dropped; without this, the view model's delegates would keep referencing
            // the closed window.
            CloseAction += () =>
                               {
                                   viewModel.CloseAction -= Close;
                                   viewModel.ShowErrorsAction -= ShowErrors;
                                   viewModel.ImportItemsAction -= ImportItems;
                                   viewModel.ShowQuoteResultsAction -= ShowQuoteResults;
                                   viewModel.ScrollToItem -= ScrollToJewelryItem;
                                   DataContext = null;
                               };
            base.OnInitialize(viewModel);
        }

        /// <summary>
        /// Closes the window. Made public to be used by the presenter.
        /// </summary>
        public new void Close()
        {
            // Teardown runs before base.Close, and nulling it makes a second Close skip the
            // unsubscription.
            if (CloseAction != null)
            {
                CloseAction();
            }
            CloseAction = null;
            base.Close();
        }

        public void ShowErrors([NotNull] JewelryReferralInvalidInformationViewModel viewModel)
        {
            // On a non-UI thread the call re-enters itself through Dispatch. Dispatcher.Invoke
            // waits until that call returns, so the caller is blocked until the dialog is
            // dismissed.
            if (Dispatcher.CheckAccess())
            {
                var view = new JewelryReferralInvalidInformationView();
                view.Initialize(viewModel);
                view.SetOwner(this);
                view.ShowDialog();
            }
            else
            {
                Dispatch(() => ShowErrors(viewModel));
            }
        }

        public void ShowQuoteResults([NotNull] JewelryReferralResultViewModel resultsViewModel)
        {
            if (Dispatcher.CheckAccess())
            {
                var view = new JewelryReferralResultView();
                view.Initialize(resultsViewModel);
                view.SetOwner(this);
                view.ShowDialog();
            }
            else
            {
                Dispatch(() => ShowQuoteResults(resultsViewModel));
            }
        }

        public void ImportItems(JewelryImportViewModel viewModel)
        {
            if (Dispatcher.CheckAccess())
            {
                var view = new JewelryImportView();
                view.Initialize(viewModel);
                view.SetOwner(this);
                view.ShowDialog();
            }
            else
            {
                Dispatch(() => ImportItems(viewModel));
            }
        }

        private void TextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }

        private void ScrollToJewelryItem(int index)
        {
            // An index outside the item range is ignored without scrolling.
            if (index >= 0 && index < _jewelryItemsList.Items.Count)
            {
                object item = _jewelryItemsList.Items[index];

                if (item != null && _jewelryItemsListScrollViewer != null)
                {
                    // Forces layout so the item's container exists before it is looked up.
                    // ContainerFromItem yields null for an unrealized item, and in that case
                    // nothing scrolls.
                    _jewelryItemsList.UpdateLayout();

                    var itemContainer = _jewelryItemsList.ItemContainerGenerator.ContainerFromItem(item)
                                        as FrameworkElement;

                    if (itemContainer != null)
                    {
                        // The item's top is measured relative to the viewer and added to the
                        // current offset. For example, with offset 200 and the item 50 below the
                        // viewer's top, the view scrolls to 250, which puts the item at the top.
                        var transform = itemContainer.TransformToVisual(_jewelryItemsListScrollViewer);
                        Point point = transform.Transform(new Point(0, 0));
                        double top = point.Y + _jewelryItemsListScrollViewer.VerticalOffset;
                        _jewelryItemsListScrollViewer.ScrollToVerticalOffset(top);
                    }
                }
            }
        }

        private static bool IsPositiveDouble(string stringRepresentation)
        {
            // An empty string or a lone decimal separator counts as valid, so a value can be typed
            // starting with the separator.
            if (string.IsNullOrEmpty(stringRepresentation) 
                || stringRepresentation.Equals(CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator))
            {
                return true;
            }

            double result;
            // A string that fails to parse, such as "-", is rejected, and negatives are rejected
            // by the sign check, while zero passes.
            bool isParseable = Double.TryParse(stringRepresentation, out result);

            return isParseable && result >= 0;
        }

        public void ValidatePositiveDouble([NotNull] object sender, [NotNull] TextChangedEventArgs args)
        {
            var textBox = (TextBox) sender;

            // Empty text is allowed and not recorded, so the stored previous value survives.
            if (string.IsNullOrEmpty(textBox.Text))
            {
                return;
            }

            // The trimmed text is validated, but the untrimmed text is what gets stored.
            if (IsPositiveDouble(textBox.Text.Trim()))
            {
                previousDoubleBoxValues[textBox] = textBox.Text;
            }
            else
            {
                string previousText;
                // With no earlier accepted value, invalid text is left in the box.
                if (previousDoubleBoxValues.TryGetValue(textBox, out previousText))
                {
                    //if illegal double was entered, revert to old value
                    textBox.Text = previousText;

                    // Only the first change is used, and the caret is clamped to the restored
                    // length. For example, if the previous value is "12.5" and "x" is typed at
                    // offset 2, the box reverts to "12.5" with the caret at 2.
                    foreach (TextChange change in args.Changes)
                    {
                        textBox.CaretIndex = Math.Min(change.Offset, previousText.Length);                        
                        break;
                    }
                }
            }
        }

        public void ValidatePositiveInteger([NotNull] object sender, [NotNull] TextChangedEventArgs args)
        {
            var textBox = (TextBox)sender;

            if (string.IsNullOrEmpty(textBox.Text))
            {
                return;
            }

            uint integerResult;
            // UInt32 parsing rejects signs like "-3", decimals and values above 4294967295.
            bool isParseable = UInt32.TryParse(textBox.Text.Trim(), out integerResult);

            if (isParseable)
            {
                previousIntegerBoxValues[textBox] = textBox.Text;
            }
            else
            {
                //if illegal integer was entered, revert to old value
                string previousText;
                previousIntegerBoxValues.TryGetValue(textBox, out previousText);
                // Unlike the double handler, an invalid first entry clears the box.
                textBox.Text = previousText ?? string.Empty;

                if (previousText != null)
                {
                    foreach (TextChange change in args.Changes)
                    {
                        textBox.CaretIndex = Math.Min(change.Offset, previousText.Length);
                        break;
                    }
                }
            }
        }

        public void Dispatch([NotNull] Action action)
        {
            Dispatcher.Invoke(action);
        }

        /// <summary>
        /// Each read returns the REMOVE resource string.
        /// </summary>
        public string Remove
        {
            get { return Data.Res.RS.REMOVE; }
        }

        public string Clear
        {
            // Each read returns the CLEAR resource string.
            get { return Data.Res.RS.CLEAR; }
        }
    }
}
