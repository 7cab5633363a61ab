/*
 * Supplies an upper-casing text box as the editor for a modify row's Calc value. Double-clicking
 * it opens a modal popup calculator, and an accepted expression replaces the text. The binding
 * updates only when told to, so the row's Calc property is written only when UpdateEditBoxSource
 * runs, either on focus loss or after the calculator is accepted. Handlers are attached when the
 * editor is built and detached after a push to the source, or when Escape is pressed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Core.MP.Presenter;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.UI.EWD
{
    public sealed class QuickEntryCalcBoxColumn : QuickEntryDataColumn
    {
        #region Method

        /// <summary>
        /// Builds a fresh editor on each call. The row becomes the DataContext, so both the "Calc"
        /// path and the double-click handler resolve against it.
        /// </summary>
        protected override FrameworkElement GetModifyRowEdit(IQuickEntryModifyRow quickEntryModifyRow)
        {
            var textBox = new TextBox();
            XactBinding.SetXactCasingTextChange(textBox, XactCasing.Upper);
            textBox.DataContext = quickEntryModifyRow;
            AddEditTextBoxHandlers(textBox);
            // With an explicit trigger, typing never writes to Calc; only UpdateEditBoxSource
            // pushes the text. After Escape removes the focus-loss handler, the row is left
            // unchanged.
            textBox.SetBinding(TextBox.TextProperty, new Binding("Calc") { UpdateSourceTrigger = UpdateSourceTrigger.Explicit, Mode = BindingMode.TwoWay});
            return textBox;
        }

        private void HandleEditTextBoxDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // This handler also runs for single clicks, so only the second click of a double-click
            // opens the calculator.
            if (e.ClickCount == 2)
            {
                var textBox = sender as TextBox;
                if (textBox != null)
                {
                    var row = textBox.DataContext as IQuickEntryModifyRow;
                    if (row != null)
                    {
                        var presenter = (PopupCalculatorPresenter)row.GetPopupCalculatorPresenter();
                        var popupCalcView = new PopupCalculatorView();
                        popupCalcView.Initialize(presenter);
                        // The text box travels on Tag so the Closed handler can find which editor
                        // to fill.
                        popupCalcView.Tag = textBox;
                        popupCalcView.Closed += HandlePopupCalculatorClosing;
                        popupCalcView.ShowDialog();
                    }
                }
            }
        }

        private void HandlePopupCalculatorClosing(object sender, System.EventArgs e)
        {
            var view = sender as PopupCalculatorView;

            if (view != null)
            {
                // Detaching here stops the closed view from holding a reference to this column.
                view.Closed -= HandlePopupCalculatorClosing;

                var textBox = view.Tag as TextBox;
                var presenter = view.DataContext as PopupCalculatorPresenter;

                // A cancelled or rejected dialog leaves the text as it was.
                if (presenter != null && textBox != null && presenter.DialogAccepted)
                {
                    textBox.Text = presenter.CalcPresenter.Expression;
                    // Setting Text alone does not reach the row because of the explicit trigger,
                    // so this push commits the calculator result at once.
                    UpdateEditBoxSource(textBox);
                }
            }
        }

        private void AddEditTextBoxHandlers(TextBox box)
        {
            box.LostFocus += HandleUpdateSourceOnLostFocus;
            box.KeyDown += HandleKeyDown;
            box.GotFocus += HandleGotFocus;
            // Registered with handledEventsToo set to true, because a TextBox handles left
            // mouse-down itself, and a plain += subscription would not be called.
            box.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(HandleEditTextBoxDoubleClick), true);
        }

        private void RemoveAllEditTextBoxHandlers(TextBox box)
        {
            box.LostFocus -= HandleUpdateSourceOnLostFocus;
            box.KeyDown -= HandleKeyDown;
            box.GotFocus -= HandleGotFocus;
            box.MouseLeftButtonDown -= HandleEditTextBoxDoubleClick;
        }

        private void HandleKeyDown(object sender, KeyEventArgs e)
        {
            var box = sender as TextBox;
            if (box != null)
            {
                // remove all handlers if we escape
                if (e.Key == Key.Escape)
                {
                    RemoveAllEditTextBoxHandlers(box);   
                }
            }
        }

        private void HandleGotFocus(object sender, RoutedEventArgs e)
        {
            var box = sender as TextBox;

            if (box != null)
            {
                // Selecting everything on focus lets the first keystroke replace the old value.
                box.SelectAll();
            }
        }

        private void HandleUpdateSourceOnLostFocus(object sender, RoutedEventArgs e)
        {
            var box = sender as TextBox;
            if (box != null)
            {
                UpdateEditBoxSource(box);
            }
        }

        private void UpdateEditBoxSource([NotNull] TextBox box)
        {
            var bindingExpression = box.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression != null)
            {
                bindingExpression.UpdateSource();
                // Handlers are removed only when there was a binding to update; after this the
                // editor no longer commits on focus loss.
                RemoveAllEditTextBoxHandlers(box);
            }
        }

        #endregion
    }
}
