using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Core.MP;
using Core.Data;
using Core.Busi;
using Binding = System.Windows.Data.Binding;
using Clipboard = System.Windows.Clipboard;
using GroupBox = Telerik.Windows.Controls.GroupBox;
using Keyboard = System.Windows.Input.Keyboard;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;

namespace Core.UI
{
    /// <summary>
    /// Calculator user control
    /// </summary>
    public partial class Calculator : ControlBase, IViewControl<CalculatorPresenter, CalculatorModel>
    {
        private const int SMALL_BUTTON_WIDTH = 46;
        private const int BIG_BUTTON_WIDTH = 86;

        [NotNull]
        private CalculatorPresenter _presenter;

        private RadContextMenu _contextMenu;
        private bool _isInitialized;

        public event EventHandler FormulaSelected;
        public event EventHandler ResizeEvent;

        #region Initialization

        /// <summary>
        /// Constructs an instance of Calculator
        /// </summary>
        public Calculator()
        {
            InitializeComponent();
            // The XAML binding lacks NotifyOnTargetUpdated, so it is rebuilt with the same path
            // and mode plus that flag; without it _expressionTB_TargetUpdated would never fire and
            // the first bound value would not be selected.
            var expressionBinding = BindingOperations.GetBinding(_expressionTB, TextBox.TextProperty);
            if (expressionBinding != null)
            {
                var binding = new Binding
                           {
                               Path = expressionBinding.Path,
                               Mode = expressionBinding.Mode,
                               NotifyOnTargetUpdated = true,
                           };
                _expressionTB.SetBinding(TextBox.TextProperty, binding);
                // The handler runs each time the presenter pushes a new Expression into the text
                // box, but it only acts until _isInitialized is set.
                Binding.AddTargetUpdatedHandler(_expressionTB, _expressionTB_TargetUpdated);
            }
        }

        /// <summary>
        /// Intializes a Calculator
        /// </summary>
        /// <param name="presenter">MVP Presenter</param>
        public void Initialize([NotNull] CalculatorPresenter presenter)
        {
            // The presenter becomes the DataContext, which lets the XAML binding on Expression
            // reach it; it must be set before the presenter raises any events.
            DataContext = _presenter = presenter;
            presenter.EventRunValidation = () => Validation.RunValidation(this, _presenter);
            
            _presenter.RepaintButtons += _presenter_RepaintButtons;
            _presenter.SetFieldsBasedOnTheEvalFlags += _presenter_SetFieldsBasedOnTheEvalFlags;
            _presenter.SetFormulaButtonVisibility += _presenter_SetFormulaButtonVisibility;
            _presenter.SetFunctions += _presenter_SetFunctions;
            _presenter.ShowFormulaList += _presenter_ShowFormulaList;
            _presenter.BspButtonClicked += _presenter_BspButtonClicked;
            _presenter.AppendExpression += _presenter_AppendExpression;
            _presenter.SetCursorPosition += _presenter_SetCursorPosition;
            _presenter.DeleteButtonClicked += _presenter_DeleteButtonClicked;
            _presenter.FormulaSelected += _presenter_FormulaSelected;
       
            // These are plain delegates, not events, so they are cleared to null in CleanUpControl
            // instead of being unsubscribed.
            _presenter.SetMaxExpressionLength = SetMaxExpressionLength;
            _presenter.GetExpression = GetExpression;
           
            // The standard function list fills the Func drop-down before the presenter may replace
            // it through SetFunctions.
            SetFunction(_presenter.StandardFunction);

           // Initialized is called last because the presenter may raise RepaintButtons or the
           // other events at once, and every handler must already be attached.
           _presenter.Initialized();
        }

        /// <summary>
        /// unsets delegates set by the presenter
        /// </summary>
        public override void CleanUpControl()
        {
            //unsubscribe the events from the presenter
            _presenter.RepaintButtons -= _presenter_RepaintButtons;
            _presenter.SetFieldsBasedOnTheEvalFlags -= _presenter_SetFieldsBasedOnTheEvalFlags;
            _presenter.SetFormulaButtonVisibility -= _presenter_SetFormulaButtonVisibility;
            _presenter.SetFunctions -= _presenter_SetFunctions;
            _presenter.ShowFormulaList -= _presenter_ShowFormulaList;
            _presenter.BspButtonClicked -= _presenter_BspButtonClicked;
            _presenter.AppendExpression -= _presenter_AppendExpression;
            _presenter.SetCursorPosition -= _presenter_SetCursorPosition;
            _presenter.DeleteButtonClicked -= _presenter_DeleteButtonClicked;
            _presenter.FormulaSelected -= _presenter_FormulaSelected;

            // Nulling the delegates keeps the presenter from calling back into a control that has
            // been cleaned up.
            _presenter.SetMaxExpressionLength = null;
            _presenter.GetExpression = null;

            base.CleanUpControl();
        }

        #endregion Initialization


        #region VIEW METHODS

        /// <summary>
        /// Appends the text to expression
        /// </summary>
        /// <param name="text">string to append to the expression</param>
        private void AppendExpression([NotNull] string text)
        {
            // Replacing the selection inserts at the caret when nothing is selected, or overwrites
            // the selected text; the caret is then moved past the inserted text.
            _expressionTB.SelectedText = text;
            // For example, with the caret at 4 and "12'" inserted, the caret ends at 7.
            _expressionTB.SelectionStart += text.Length;

            _expressionTB.Focus();
            // The selection is collapsed after Focus so that focusing does not leave text
            // highlighted, which the next insert would overwrite.
            _expressionTB.SelectionLength = 0;
        }

        /// <summary>
        /// Repaints the buttons for the calculator
        /// </summary>
        /// <param name="varButtons">left most buttons for calcualtor </param>
        private void RepaintButtons(CalculatorData.VarButtons varButtons)
        {
            // All groups are hidden first; AddButtonToPanel shows a group again only when it
            // receives an enabled button, so a group with no positive variable stays collapsed.
            HidePanels();

            if (varButtons == null)
            {
                return;
            }

            int buttonsCount = varButtons.Count;
            
            //reset the buttons if any to clear and rebuild the buttons
            _roomPnl.Children.Clear();
            _levelPnl.Children.Clear();
            _roofingPnl.Children.Clear();
            _flooringPnl.Children.Clear();
            _stairPnl.Children.Clear();
            var buttonsEnabled = new bool[buttonsCount];
            // Each variable name is evaluated on its own to decide whether its button is enabled.
            for (int i = 0; i < buttonsCount; i++)
            {
                try
                {
                   var text = varButtons[i].Name;
                   // A result that is not a double counts as 1, so that button stays enabled; only
                   // a double of zero or less, or an evaluation that throws, disables it.
                   var result = Evaluator.Calculate(text, _presenter.Handler);
                    double value = 0;
                    if (result is double)
                    {
                        value = (double) result;
                    }
                    else
                    {
                        value = 1;
                    }
                    buttonsEnabled[i] = value > 0;
                }
                catch
                {
                    // Any failure while evaluating disables the button, so one bad variable never
                    // stops the rest from being built.
                    buttonsEnabled[i] = false;
                }
            }

            for (int i = 0; i < buttonsCount; i++)
            {
                var button = new RadButton();
                var varButton = varButtons[i];
                // Tab indexes start at 3 after the fixed controls; IsTabStop is false anyway, so
                // the index only sets the order.
                SetButtonProperties(button, varButton, i + 3);
                button.IsEnabled = buttonsEnabled[i];
                // Button types outside the five groups are dropped without being shown.
                AddButtonToPanel(button, varButton.Type);
            }
        }

        /// <summary>
        /// Sets the max length of the data that can be typed in the edit field
        /// </summary>
        /// <param name="newMaxLength">Max length</param>
        private void SetMaxExpressionLength(int newMaxLength)
        {
            _expressionTB.MaxLength = newMaxLength;
        }

        /// <summary>
        /// Calculator expression
        /// </summary>
        /// <returns></returns>
        private string GetExpression()
        {
            return _expressionTB.Text;
        }

        /// <summary>
        /// Shows the calculated result in the result text box
        /// </summary>
        /// <param name="result">Result to show </param>
        private void SetResult(string result)
        {
            _resultTB.Text = result;
        }

        /// <summary>
        /// Adds the button to the approperiate panel
        /// </summary>
        /// <param name="button">Button to be added</param>
        /// <param name="buttonType">Button Type</param>
        private void AddButtonToPanel([NotNull] RadButton button, CalculatorData.ButtonType buttonType)
        {
            // add buttons to appropriate GroupBox within the form
            RadWrapPanel panel = null;
            GroupBox groupBox = null;

            switch (buttonType)
            {
                case CalculatorData.ButtonType.ROOM:
                    panel = _roomPnl;
                    groupBox = _roomGB;
                    break;

                case CalculatorData.ButtonType.LEVEL:
                    panel = _levelPnl;
                    groupBox = _levelGB;
                    break;

                case CalculatorData.ButtonType.ROOFING:
                    panel = _roofingPnl;
                    groupBox = _roofingGB;
                    break;

                case CalculatorData.ButtonType.FLOORING:
                    panel = _flooringPnl;
                    groupBox = _flooringGB;
                    break;

                case CalculatorData.ButtonType.STAIR:
                    panel = _stairPnl;
                    groupBox = _stairGB;
                    break;
            }

            if (panel != null)
            {
                panel.Children.Add(button);

                // A disabled button is still added, but only an enabled one makes its group
                // visible.
                if (button.IsEnabled)
                {
                    groupBox.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Sets the button properties
        /// </summary>
        /// <param name="button">Button to be created</param>
        /// <param name="varButton">Button Properties</param>
        /// <param name="tabIndex">TabIndex of button</param>
        private void SetButtonProperties([NotNull] RadButton button, [NotNull] CalculatorData.VarButton varButton, int tabIndex)
        {
            button.FontFamily = new System.Windows.Media.FontFamily("Arial");
            button.FontSize = 9.75;
            button.FontWeight = System.Windows.FontWeights.Bold;
            button.Content = varButton.Name;
            // Names of three characters or fewer get the small width (46), longer names the big
            // width (86), which matches the keypad's MinWidth of 46.
            button.Width = varButton.Name.Length <= 3 ? SMALL_BUTTON_WIDTH : BIG_BUTTON_WIDTH;
            button.TabIndex = tabIndex;
            button.IsTabStop = false;
            // Variable buttons share Button_Click, so the presenter receives the button's Content,
            // which is the variable name.
            button.Click += Button_Click;
            button.ToolTip = varButton.ToolTip;
        }

        /// <summary>
        /// Sets the visibility of the inches and feet buttons
        /// </summary>
        /// <param name="visibility">visibility</param>
        private void SetVisiblity(bool visibility)
        {
            // Hidden rather than Collapsed keeps the grid columns in place so the other keypad
            // buttons do not shift.
            _inchesBtn.Visibility = _feetBtn.Visibility = visibility ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Sets the visibility of the formula list button
        /// </summary>
        /// <param name="visibility">visibility</param>
        private void SetFormulaButtonVisibility(bool visibility)
        {
            _formulaBtn.Visibility = visibility ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Sets the function for standard(default) calculator
        /// </summary>
        /// <param name="functions">
        /// List of functions
        /// </param>
        private void SetFunction([NotNull] List<string> functions)
        {
            // The menu and its ItemClick handler are created once; later calls only replace the
            // items, so the handler is never attached twice.
            if (_contextMenu == null)
            {
                _contextMenu = new RadContextMenu();
                _contextMenu.ItemClick += _contextMenu_ItemClick;
            }

            _contextMenu.Items.Clear();
            // StaysOpen false lets the menu close when the user clicks elsewhere.
            _contextMenu.StaysOpen = false;
            _funcBtn.DropDownContent = _contextMenu;

            foreach (string function in functions)
            {
                var menuItem = new RadMenuItem { Header = function };
                menuItem.Click += menuItem_Click;
                _contextMenu.Items.Add(menuItem);
            }
        }

        /// <summary>
        /// Hides the unused groupbox in calculator
        /// </summary>
        private void HidePanels()
        {
            _roomGB.Visibility = _levelGB.Visibility = _roofingGB.Visibility = _flooringGB.Visibility = _stairGB.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Performs the opposite of append expression, that is, removing string from expression
        /// and other specual cases like no text selected on the textbox etc.
        /// </summary>
        private void PerformBackSpace()
        {
            int caretIndex = _expressionTB.SelectionStart;
            // With the caret at the start there is nothing to remove; the text box only gets focus
            // back.
            if (caretIndex == 0)
            {
                _expressionTB.Focus();
                return;
            }

            // A selection is removed as a whole, the same as the Backspace key.
            if (_expressionTB.SelectedText.Length > 0)
            {
                _expressionTB.SelectedText = string.Empty;
                _expressionTB.Focus();
                return;
            }

            string expression = _expressionTB.Text;

            // This removes the single character before the caret; for "12+3" with the caret at 3
            // the result is "123" and the caret ends at 2.
            expression = expression.Substring(0, caretIndex - 1) + expression.Substring(caretIndex);

            _expressionTB.Text = expression;

            // Setting Text moves the caret, so it is placed again one position left of where it
            // was.
            _expressionTB.SelectionStart = caretIndex - 1;

            _expressionTB.Focus();
        }

        /// <summary>
        /// Removes the character after the caret, or the selection if there is one; at the end of
        /// the text nothing changes.
        /// </summary>
        private void PerformDelete()
        {
            if (_expressionTB.SelectedText.Length > 0)
            {
                _expressionTB.SelectedText = string.Empty;
                _expressionTB.Focus();
                return;
            }

            string expression = _expressionTB.Text;
            int caretIndex = _expressionTB.SelectionStart;
            if (caretIndex >= expression.Length)
            {
                _expressionTB.Focus();
                return;
            }

            // For "12+3" with the caret at 2 the result is "123" and the caret stays at 2.
            expression = expression.Substring(0, caretIndex) + expression.Substring(caretIndex + 1);

            _expressionTB.Text = expression;

            _expressionTB.SelectionStart = caretIndex;

            _expressionTB.Focus();
        }

        /// <summary>
        /// sets the focus on textbox
        /// </summary>
        /// <param name="selectAll">
        /// true to select all the text
        /// false to set cursorpostion to the end of the text
        /// </param>
        private void FocusExpression(bool selectAll)
        {
            if (selectAll)
            {
                _expressionTB.SelectAll();
            }
            else if (_presenter != null)
            {
                // The caret goes to the end of the presenter's Expression, which the binding is
                // expected to keep equal to the text box length.
                _expressionTB.Select(_presenter.Expression.Length, 0);
            }

            _expressionTB.Focus();
        }

        /// <summary>
        /// Lets code outside the control run the same evaluation as the = button.
        /// </summary>
        public void OnClickEquals()
        {
            _equalsBtn_Click(_equalsBtn, new RoutedEventArgs());
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            // OnGotFocus and _expressionTB_TargetUpdated share _isInitialized, so whichever runs
            // first selects all text, and only once.
            if (!_isInitialized)
            {
                _isInitialized = true;
                FocusExpression(true);
            }
        }

        #endregion VIEW METHODS


        #region PRESENTER METHODS


        /// <summary>
        /// Formula is selected on calcualtor from Formula List
        /// </summary>
        private void _presenter_FormulaSelected(object sender, EventArgs e)
        {
            EventHandler handler = FormulaSelected;
            if (handler != null)
            {
                // The event is raised again with a null sender, so listeners cannot rely on the
                // sender.
                handler(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets the delete button event for the calculator
        /// </summary>
        private void _presenter_DeleteButtonClicked(object sender, EventArgs e)
        {
            PerformDelete();
        }

        /// <summary>
        /// Sets the back space button event for the calculator
        /// </summary>
        private void _presenter_BspButtonClicked(object sender, EventArgs e)
        {
            PerformBackSpace();
        }

        /// <summary>
        /// Shows the formula list dialog box
        /// </summary>
        /// <param name="calcFormulaListPresnter">Formula List Presenter</param>
        private void _presenter_ShowFormulaList(CalculatorFormulaListPresnter calcFormulaListPresnter)
        {
            var obj = new CalculatorFormulaList();
            // The owner window is set so that the modal formula dialog stays above the calculator.
            obj.SetOwner(Win32Window);
            obj.Initialize(calcFormulaListPresnter);
            obj.ShowDialog();
        }

        /// <summary>
        /// sets the cursor position in the expression
        /// </summary>
        /// <param name="offset">number of positions to move</param>
        private void _presenter_SetCursorPosition(int offset)
        {
            // The offset is relative to the caret, and a negative value moves it left; the
            // presenter must keep it within the text.
            _expressionTB.SelectionStart += offset;
            _expressionTB.Focus();
        }

        /// <summary>
        /// Appends the text in the expression
        /// </summary>
        private void _presenter_AppendExpression([NotNull] string str)
        {
            AppendExpression(str);
        }

        /// <summary>
        /// Sets the functions for calculator.It adds the function to the main
        /// calculator dropdown
        /// </summary>
        /// <param name="functions">List of string</param>
        private void _presenter_SetFunctions([NotNull] List<string> functions)
        {
            SetFunction(functions);
        }

        /// <summary>
        /// Shows/Hides the inch and feet button
        /// </summary>
        /// <param name="visibility">visibility</param>
        private void _presenter_SetFieldsBasedOnTheEvalFlags(bool visibility)
        {
            SetVisiblity(visibility);
        }

        /// <summary>
        /// Shows/Hides the formula list button
        /// </summary>
        /// <param name="visibility">visibility</param>
        private void _presenter_SetFormulaButtonVisibility(bool visibility)
        {
            SetFormulaButtonVisibility(visibility);
        }

        /// <summary>
        /// Repaints the button in the calculator
        /// </summary>
        /// <param name="varButtons">List of buttons</param>
        private void _presenter_RepaintButtons(CalculatorData.VarButtons varButtons)
        {
            RepaintButtons(varButtons);
        }

         #endregion PRESENTER METHODS

        #region EVENTS
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            EventHandler handler = ResizeEvent;
            if (handler != null) handler(sender, e);   
        }

        /// <summary>
        /// Clear button event handler
        /// </summary>
        private void _clrBtn_Click(object sender, RoutedEventArgs e)
        {
            _presenter.ClearButtonClicked();
            _expressionTB.Focus();
        }

        /// <summary>
        /// Gets list of formula from the database and display's it in the
        /// dialog box
        /// </summary>
        private void _formulaBtn_Click(object sender, RoutedEventArgs e)
        {
            _presenter.FormulaButtonPressed();
        }

        /// <summary>
        /// This method is called for all the buttons click
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Content is what gets sent, so changing a keypad button label changes the input the
            // presenter receives.
            _presenter.ButtonClicked(((RadButton)sender).Content.ToString());
        }

        /// <summary>
        /// Multiple button event handler
        /// </summary>
        private void MultiplyButton_Clicked(object sender, RoutedEventArgs e)
        {
          // The button shows "x" but the presenter is sent "*", so this button has its own handler
          // and does not use Button_Click.
          _presenter.ButtonClicked("*");
        }

       

        /// <summary>
        /// Click Event of the equal button which calculates and disaplay the result
        /// in the result
        /// </summary>
        private void _equalsBtn_Click(object sender, RoutedEventArgs e)
        {
            _presenter.EqualButtonPressed();
            _expressionTB.Focus();
        }

        /// <summary>
        /// handles the click of functions the context menu
        /// </summary>
        private void menuItem_Click(object sender, RadRoutedEventArgs e)
        {
            var menuItem = sender as RadMenuItem;
            if (menuItem != null)
            {
                _presenter.FunctionButtonClicked(menuItem.Header.ToString());
            }
        }

        /// <summary>
        /// event handler for context menu strip item click
        /// </summary>
        private void _contextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            // The drop-down is closed by hand once an item is picked, because it hosts the menu as
            // DropDownContent.
            _funcBtn.IsOpen = false;
        }

        /// <summary>
        ///  set the focus on textbox after binded value has changed
        /// </summary>
        private void _expressionTB_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            if (!_isInitialized)
            {
                _isInitialized = true;
                FocusExpression(true);
            }
        }

        #endregion EVENTS

    }
}
