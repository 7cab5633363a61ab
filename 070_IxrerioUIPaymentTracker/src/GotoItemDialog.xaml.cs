/*
 * Shows a modal dialog that reads a whole item number and passes it to a callback supplied by the
 * caller. The dialog closes with a true result only when the callback accepts the number. Enter or
 * OK submits the number, and Escape or Cancel drops the callback and closes. OnClosedCleanUp
 * detaches the key and load handlers and releases the callback.
 */
using System;
using Core.Sys;
using Core.UI;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace Ixrerio.UI.PaymentTracker
{
    public partial class GotoItemDialog
    {
        private Func<int, bool> _okCallback;

        private GotoItemDialog()
            : base(false)
        {
            InitializeComponent();
            Loaded += RadWindowLoaded;
        }

        /// <summary>
        /// The constructor is private, so callers open the dialog here. The callback returns true
        /// to accept the number or false to keep the dialog open.
        /// </summary>
        public static void ShowDialog([NotNull] UIWindowBase owner, Func<int, bool> okCallback)
        {
            var dialog = new GotoItemDialog
            {
                _okCallback = okCallback
            };
            dialog.ShowDialog(owner);
        }

        protected override void OnClosedCleanUp()
        {
            if (ItemNumber != null)
            {
                ItemNumber.KeyDown -= ItemNumberKeyDown;
            }

            Loaded -= RadWindowLoaded;

            _okCallback = null;

            base.OnClosedCleanUp();
        }

        private void DoOKCallback()
        {
            if (ItemNumber != null)
            {
                int itemNumber;
                // Empty text, a missing callback or text that is not an integer, such as "12a",
                // does nothing and leaves the dialog open without feedback.
                if ((ItemNumber.Text ?? "").Length > 0 &&
                    (_okCallback != null) &&
                    int.TryParse(ItemNumber.Text, out itemNumber))
                {
                    if (_okCallback(itemNumber))
                    {
                        DialogResult = true;
                        // The callback is dropped once it has accepted a number, so later input in
                        // this dialog cannot call it again.
                        _okCallback = null;
                        Close();
                    }
                    else
                    {
                        // A rejected number stays in the box, selected so the next keystroke
                        // replaces it.
                        ItemNumber.SelectAll();
                    }
                }
            }
        }

        private void BtnOKClick(object sender, RoutedEventArgs e)
        {
            DoOKCallback();
        }

        private void BtnCancelClick(object sender, RoutedEventArgs e)
        {
            _okCallback = null;
            Close();
        }

        private void RadWindowLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (ItemNumber != null)
            {
                ItemNumber.Focus();
            }
        }

        private void ItemNumberKeyDown(object sender, [NotNull] KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                DoOKCallback();
            }
            else if (e.Key == Key.Escape)
            {
                // Escape works the same way as the Cancel button.
                _okCallback = null;
                Close();
            }
        }
    }
}
