using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Core.Sys;
using Core.Sys.Windows;
using Core.UI;
using Sketch.Interface;
using Telerik.Windows.Controls;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Base for the sketch action view that builds each question row in code when its grid loads,
    /// and sends answers, undo, redo, reset and filter collapse back through the presenter.
    /// </summary>
    public abstract class SketchValbenixItemsActionViewBase : ControlBase
    {
        /// <summary>
        /// Never set in the shown code; it keeps its default of zero.
        /// </summary>
        protected int CurrIndentLevel {get;private set;}

        /// <summary>
        /// Taken from the first single-answer RadComboBox built, so its default border brush can be
        /// reused once DropDownOpened has replaced it.
        /// </summary>
        protected System.Windows.Media.Brush DropdownBorderBrush { get; private set; }

        private const int SPACER_10 = 10;       // in WPF, 1.0 = 96ppi, we'll assume 10ppi as the spacer (like XAML was used to building)
        private const int EXTRA_BUFFER = 5;     // to account for margins possibly on the grid also will play nice with multi-indentation
        /// <summary>
        /// Question names can hold dots, which a WPF element Name does not accept; they are swapped
        /// for this token when a Name is set and swapped back before the sketch is told of a
        /// change.
        /// </summary>
        private const string DOT_REPLACEMENT = "_dot_";

        // Marks the row built in Question_OnLoaded so it can be found on a later load.
        private static readonly object BuiltQuestionRowTag = new object();

        protected ISketchValbenixItemsActionPresenter Presenter { get; set; }
        private bool IsReadOnly { get { return Presenter.IsReadOnly; } }

        public void Question_OnLoaded(object sender, RoutedEventArgs e)
        {
        
            // Building question and indentation here, so that way we know when the grid is actually rendered.
            Grid grid = sender as Grid;

            // Fires for every templated question grid, so anything not bound to a question is
            // skipped without building controls.
            ValbenixItemActionItemQuestion question = grid?.DataContext as ValbenixItemActionItemQuestion;

            if (question == null)
                return;

            // Setting up indentation
            int indentAmount = (question.IndentLevel + 1);

            double verticalMargin = SPACER_10;
            // Only top-level questions (IndentLevel 0, so indentAmount 1) get double spacing: 20
            // instead of 10.
            if(indentAmount == 1) // I need to scale the vertical spacing with those in the Question filter for some reason, but only for question that are already wrapped in a filter.
            {
                verticalMargin = verticalMargin * 2.0;
            }
            // Left margin grows by one SpacerWidth per level; for example SpacerWidth 20 at
            // IndentLevel 1 gives 20 * 2 + 5 = 45.
            grid.Margin = new Thickness(Presenter.SpacerWidth * indentAmount + EXTRA_BUFFER, verticalMargin, 0, 0);

            // A row built by an earlier Loaded event is replaced, so a grid that loads twice
            // still shows the question once.
            foreach (var oldRow in grid.Children.OfType<Grid>().Where(g => g.Tag == BuiltQuestionRowTag).ToList())
                grid.Children.Remove(oldRow);
            Grid questionRow = CreateQuestionGrid(question);
            questionRow.Tag = BuiltQuestionRowTag;
            grid.Children.Add(questionRow);
        }

        private Grid CreateQuestionGrid(ValbenixItemActionItemQuestion question)
        {
            // Creating here on the fly instead of in XAML, this gives the appearance that widths and whatnot are more variable and in complete control of
            // the program.

            Grid qRootCtrl = new Grid();
            // Keeps the right edge at least SpacerMinWidth away from the panel border, alongside
            // the star column's MinWidth.
            qRootCtrl.Margin = new Thickness(0, 0, Presenter.SpacerMinWidth, 0);

            // Creating Label
            var labelCtrl = CreateQuestionLabel(question.Display, question.Bold, question.Attention); // Explicitly using Grid.Column here so that way it doesnt interfere later
            // Fixed at the label's Width, which is Presenter.LabelWidth, so every label column
            // lines up across questions.
            ColumnDefinition labelColumnDef = new ColumnDefinition()
            {
                Width = new GridLength(labelCtrl.Width)
            };
            qRootCtrl.ColumnDefinitions.Add(labelColumnDef);
            qRootCtrl.Children.Add(labelCtrl);

            // Creating Question inputting field, this is automatically set to Grid Column 2.
            FrameworkElement qInputCtrl = null;

            switch (question.QuestionType)
            {
                case ScripterQuestionType.Dropdown:
                    // Questions that span several selected objects get a mass-change button and a
                    // reduce-selection dropdown instead of a plain combo box.
                    if (question.IsAnswerMult)
                    {
                        qInputCtrl = CreateQuestionMultControl(question);
                    }
                    else
                    {
                        qInputCtrl = CreateQuestionComboBox(question.Name, question.Choices, question.SelectedIndex, question.IsDisabled);
                    }
                    break;
                case ScripterQuestionType.Numeric:
                    qInputCtrl = CreateQuestionNumericTextBox(question.Name, question.Answer, question.Min, question.Max, question.NumDec, question.IsDisabled);
                    break;
                case ScripterQuestionType.Age:
                    qInputCtrl = CreateQuestionAgeButton(question.Name, question.Answer, question.IsDisabled, Presenter.DropdownWidth);
                    break;
                case ScripterQuestionType.MultAge:
                case ScripterQuestionType.Text:
                // Unsupported types get no input; the row shows only its label and the filler
                // column.
                default:
                    // Currently MultAge and StringInput are not supported.
                    break;
            }

            if (qInputCtrl != null)
            {
                // Every input gets the same width, overriding any width the create methods set.
                qInputCtrl.Width = Presenter.DropdownWidth;
                // We are hard coding this to column 2, so that it's independent of the order these columns end up being added to.

                qInputCtrl.SetValue(Grid.ColumnProperty,1);
                // The input column is added only when an input exists, so a row without one has
                // two columns and the input always sits in column 1.
                qRootCtrl.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                qRootCtrl.Children.Add(qInputCtrl);
            }

            // Star column takes the leftover width so the label and input stay packed to the left.
            qRootCtrl.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star), MinWidth = Presenter.SpacerMinWidth });

            // Setting Border brush of first control
            if (DropdownBorderBrush == null)
            {
                // Only a single-answer RadComboBox qualifies; multi, numeric and age inputs never
                // set the brush.
                if (qInputCtrl is RadComboBox baseRComboCtrl)
                    DropdownBorderBrush = baseRComboCtrl.BorderBrush;
            }

            return qRootCtrl;
        }

        private TextBlock CreateQuestionLabel(string display, bool bold, bool attention)
        {
            // Creating Label
            TextBlock qLabelCtrl = new TextBlock
            {
                Text = display,
                FontWeight = bold ? FontWeights.Bold : FontWeights.Normal
            };
            if (attention)
                qLabelCtrl.Foreground = new SolidColorBrush(Colors.Red);
            qLabelCtrl.SetValue(Grid.ColumnProperty, 0);

            // Not binding width anymore to purposefully let fill
            qLabelCtrl.HorizontalAlignment = HorizontalAlignment.Stretch;
            qLabelCtrl.Width = Presenter.LabelWidth;

            // Solid background so the label covers whatever lies behind it in the row.
            qLabelCtrl.Background = new SolidColorBrush(System.Windows.Media.Colors.White);

            return qLabelCtrl;
        }

        /// <summary>
        /// Builds a three-column split control: mass-change button, a fixed 10-unit gap, then the
        /// reduce-selection dropdown.
        /// </summary>
        private Grid CreateQuestionMultControl(ValbenixItemActionItemQuestion question)
        {
            // Holds the logic for filtering by question, override this function to do mass changing and/or reduce selection logic (and/or selecting).
            // Currently Mass changing needs to connect to MultBtnClicked, and Reduce Selection requires connecting dropdown selection.
            // both connecting pieces are currently contained within the base class.

            List<ValbenixItemActionItemQuestionChoice> colouredMassChangeOptions = new List<ValbenixItemActionItemQuestionChoice>();
            foreach (ValbenixItemActionItemQuestionChoice choice in question.Choices)
            {
                // The multiple-answers placeholder is left out, because it is the display state
                // and not a value that can be mass-applied.
                if (choice.Name != RS.MULTIPLE_ALL_CAPS)
                    colouredMassChangeOptions.Add(choice);
            }

            // Creating Controls
            Grid qRootCtrl = new Grid();
            qRootCtrl.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star)}); 
            qRootCtrl.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(10)} ); 
            qRootCtrl.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto } );

            // This allows us to create a border only on the left hand side of the mass change button, effectively gluing them together to look like one fluid button
           

            Border qBorderForSplitButton = new Border()
            {
                Margin = new Thickness(1,0,1,0),                       // Using margins to counteract the 'pseudo' selector styling applied to the radbutton inside, without a custom template, this is a procedural way to do it
                Background = new SolidColorBrush(Colors.Transparent), // If not set, either the ToolTip, or the Default button Styles will not appear when you hover over the 'border'
                
            };
            qBorderForSplitButton.SetValue(Grid.ColumnProperty,0);

            // Mass change button
            MultAnsButton massChangeBtn = new MultAnsButton(question.Name, question.NumberOfAssociatedObjects, colouredMassChangeOptions, question.Variants)
            {
                Content = RS.MULTIPLE_BETWEEN_LESSTHAN_GREATERTHAN
            };

            // Attaching Mass change button functionality
            if (colouredMassChangeOptions.Count == 0)
            {
                // With no real choices left the button stays disabled and MultBtnClicked is never
                // attached.
                ToolTipService.SetToolTip(qBorderForSplitButton, RS.VALBENIX_ITEMS_MULT_DISABLED_TOOLTIP);
                massChangeBtn.IsEnabled = false;
            }
            else
            {
                ToolTipService.SetToolTip(qBorderForSplitButton, RS.VALBENIX_ITEMS_MULT_TOOLTIP);
                // The button also obeys read-only, while the reduce dropdown beside it only checks
                // IsDisabled, since reducing a selection changes no answers.
                massChangeBtn.IsEnabled = !question.IsDisabled && !IsReadOnly;
                massChangeBtn.Click += MultBtnClicked;
            }

            // Attaching style
            massChangeBtn.FontWeight = FontWeights.Normal;
            qBorderForSplitButton.Child = massChangeBtn;
            qRootCtrl.Children.Add(qBorderForSplitButton);

            // Reduce selection button creation and Styling logic
            List<ValbenixItemActionResReduceSelOption> variantsList = GetVariantsDisplay(question.Variants);
            RadComboBox reduceSelDropdown = new RadComboBox()
            {
                ItemsSource = variantsList,
                DisplayMemberPath = "Display",
                FontWeight = FontWeights.Normal
            };

            ToolTipService.SetToolTip(reduceSelDropdown, RS.VALBENIX_ITEMS_MULT_REDUCE_TOOLTIP);
            reduceSelDropdown.SelectionChanged += VariantSelectionChanged;
            reduceSelDropdown.SetValue(Grid.ColumnProperty, 2);

            // Sometimes there aren't any items to select who match the given variants
            // to provide consistency, we need to set this to the isDisabled
            reduceSelDropdown.IsEnabled = !question.IsDisabled;

            qRootCtrl.Children.Add(reduceSelDropdown);

            // Return fully made Control.
            return qRootCtrl;
        }

        /// <summary>
        /// Does nothing here; derived views override it to apply a mass change.
        /// </summary>
        protected virtual void MultBtnClicked(object sender, RoutedEventArgs e)
        {
            // placeholder code for the mass changing part of the function
        }

        /// <summary>
        /// Flattens the scripter's variant tuples into bindable options; a null variants list
        /// throws here.
        /// </summary>
        private List<ValbenixItemActionResReduceSelOption> GetVariantsDisplay(List<Tuple<IScripterDisplayObject, List<int>>> variants)
        {
            // This function is to take the complex data structure from scripter and get it down to a C#-sharp object could be bound within the datagrid directly
            List<ValbenixItemActionResReduceSelOption> outObject = new List<ValbenixItemActionResReduceSelOption>();
            foreach (var i in variants)
            {
                // The display shows the variant and how many objects have it, such as "Vinyl [3]"
                // for three ids.
                var display = $"{i.Item1.Display} [{i.Item2.Count}]";

                var currItem = new ValbenixItemActionResReduceSelOption()
                {
                    Display = display,
                    Name = i.Item1.Name,
                    Ids = i.Item2
                };

                outObject.Add(currItem);
            }
            return outObject;
        }

        private void VariantSelectionChanged(object sender, RoutedEventArgs e)
        {
            RadComboBox radComboBox = sender as RadComboBox;
            ValbenixItemActionResReduceSelOption selVariant = radComboBox?.SelectedItem as ValbenixItemActionResReduceSelOption;

            // A null selection comes from the sketch clearing its selection in reply, and is
            // ignored.
            if (selVariant != null) // to prevent performance problems when updating the datagrid selection (sketch clears the selection, which trickles negative events back to this)
            {
                // The handler is removed after the first real choice, so this dropdown reduces the
                // selection only once.
                radComboBox.SelectionChanged -= VariantSelectionChanged;
                this.Presenter.DoReduceSelection(selVariant.Ids);
            }
        }

        private RadComboBox CreateQuestionComboBox(string questionName, ObservableCollection<ValbenixItemActionItemQuestionChoice> choices, int selectedIndex, bool isDisabled)
        {
            // Makes a combo box for any dropdown question - doesn't do mass changing or reducing selection, that needs to be done from the child control.
            RadComboBox combBoxCtrl = new RadComboBox
            {
                Name = questionName.Replace(".", DOT_REPLACEMENT),
                ItemsSource = choices,
                DisplayMemberPath = "Display",
                SelectedIndex = selectedIndex
            };

            // Handlers are attached after SelectedIndex is set in the initializer, so the initial
            // selection does not notify the sketch.
            combBoxCtrl.SelectionChanged += DropdownAnswerChanged;
            combBoxCtrl.DropDownOpened += DropDownOpened;
            combBoxCtrl.DropDownClosed += DropDownClosed;

            combBoxCtrl.IsEnabled = !isDisabled && !IsReadOnly;

            // Setting font weight
            combBoxCtrl.FontWeight = FontWeights.Normal;

            return combBoxCtrl;
        }

        private void DropdownAnswerChanged(object sender, SelectionChangedEventArgs e)
        {
            RadComboBox cCtrl = sender as RadComboBox;
            if (cCtrl != null)
            {
                try
                {
                    // Restores the dots removed when the Name was set, so the sketch gets the real
                    // question name.
                    Presenter.NotifySketchOfOptionChange(cCtrl.Name.Replace(DOT_REPLACEMENT, "."), cCtrl.SelectedValue);
                }
                #pragma warning disable CA1031 // Do not catch general exception types
                catch (Exception exp)
                {
                    // Any failure from the sketch is shown to the user instead of escaping the WPF
                    // event handler.
                    MessageBoxNew.Show(MessageType.Error, exp.Message, new MessageBoxInfo { Owner = this });
                }
                #pragma warning restore CA1031 // Do not catch general exception types
            }
        }

        // Highlighting the combobox when opened
        private void DropDownOpened(object dd, EventArgs e)
        {
            RadComboBox comboBoxHost = dd as RadComboBox;
            if (comboBoxHost != null)
                comboBoxHost.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 94, 94, 94));
        }

        /// <summary>
        /// Does nothing here; derived views override it to enable or disable dependent dropdowns.
        /// </summary>
        protected virtual void DropDownClosed(object dd, EventArgs e)
        {
            // Use this to enable/disable any parent dropdowns, to prevent lots coding the controlled information, we can overload this function instead.
        }

        private FrameworkElement CreateQuestionNumericTextBox(string questionName, string questionAnswer, double min, double max, int numDec, bool isDisabled)
        {
            // Create grid object that's a 2 columns, single row
            Grid numberInputCtrl = new Grid();
            ColumnDefinition col0Def = new ColumnDefinition();
            col0Def.Width = new GridLength(1, GridUnitType.Star);
            numberInputCtrl.ColumnDefinitions.Add(col0Def);

            ColumnDefinition col1Def = new ColumnDefinition();
            col1Def.Width = GridLength.Auto;
            numberInputCtrl.ColumnDefinitions.Add(col1Def);

            var textCtrl = new SketchValbenixItemsNumericInput(questionName, min, max, numDec);

            // Accepts partial input such as "-", "3." or "-3.5" so the user can type a number
            // character by character.
            textCtrl.Pattern = @"^-?\d*([\.]?\d*)?$"; // Just an integer, that can possibly be negative, with a decimal place that may or may not be there, so we can 'type' sequentially
            // An empty answer shows as 0 so the box never starts blank.
            textCtrl.Text = !String.IsNullOrEmpty(questionAnswer) ? questionAnswer : "0";

            // Mouse handling and select-all work together so the first click focuses the box and
            // selects all of its text.
            textCtrl.PreviewMouseLeftButtonDown += SelectivelyHandleMouseButton;
            textCtrl.GotKeyboardFocus += SelectAllText;
            // The value is sent on Enter and again on lost focus, so the same value can reach the
            // sketch twice.
            textCtrl.PreviewKeyUp += SelectivelyHandleKeyUp;
            textCtrl.LostFocus += NumericInputLostFocus;
            textCtrl.TextAlignment = TextAlignment.Right;

            textCtrl.IsEnabled = !isDisabled && !IsReadOnly;

            textCtrl.SetValue(Grid.ColumnProperty, 0);
            textCtrl.FontWeight = FontWeights.Normal;

            numberInputCtrl.Children.Add(textCtrl);

            System.Windows.Controls.Label tooltipCtrl = new System.Windows.Controls.Label();
            tooltipCtrl.Content = RS.VALBENIX_ITEMS_RANGE(min, max);
            tooltipCtrl.SetValue(Grid.ColumnProperty, 1);
            tooltipCtrl.Margin = new Thickness(10, 0, 0, 0);
            // The range hint is hidden for disabled questions, though the input box itself stays
            // visible.
            tooltipCtrl.Visibility = !isDisabled ? Visibility.Visible : Visibility.Collapsed;
            tooltipCtrl.FontWeight = FontWeights.Normal;

            numberInputCtrl.Children.Add(tooltipCtrl);

            return numberInputCtrl;
        }
        
        /// <summary>
        /// Clamps to the range: unparseable or at-or-below min returns min, above max returns max,
        /// and values in between are rounded to numDec places. With min 0, max 10 and numDec 1,
        /// "12" gives "10", "-3" gives "0" and "4.56" gives "4.6".
        /// </summary>
        private string GetValidNumericString(string text, double min, double max, int numDec)
        {
            // Parsing reads the dotted form first, then the current culture; formatting uses the current culture.
            string toReturn = min.ToString();
            double parsedDouble;
            if(Double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out parsedDouble) || Double.TryParse(text, out parsedDouble))
            {
                if(parsedDouble > max)
                {
                    toReturn = max.ToString();
                }
                else if(parsedDouble > min)
                {
                    parsedDouble = Math.Round(parsedDouble, numDec);
                    toReturn = parsedDouble.ToString();
                }
            }
            return toReturn;
        }

        private void NumericInputChanged(string questionName, string text, double min, double max, int numDec)
        {
            string toUse = GetValidNumericString(text, min, max, numDec);
            NumericOrAgeInputChanged(questionName, toUse);
        }

        private void NumericOrAgeInputChanged(string questionName, string text)
        {
            try
            {
                Presenter.NotifySketchOfNumericOrAgeInputChange(questionName, text);
            }
            catch (Exception exp)
            {
                MessageBoxNew.Show(MessageType.Error, exp.Message, new MessageBoxInfo { Owner = this });
            }
        }
        


        private void SelectivelyHandleKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                SketchValbenixItemsNumericInput textBox = sender as SketchValbenixItemsNumericInput;

                if (textBox != null)
                {
                    NumericInputChanged(textBox.QuestionName, textBox.Text, textBox.Min, textBox.Max, textBox.NumOfDec);
                }
            }
        }

        private void NumericInputLostFocus(object sender, RoutedEventArgs e)
        {
            SketchValbenixItemsNumericInput textBox = sender as SketchValbenixItemsNumericInput;

            if (textBox != null)
            {
                NumericInputChanged(textBox.QuestionName, textBox.Text, textBox.Min, textBox.Max, textBox.NumOfDec);
            }
        }

        private RadDropDownButton CreateQuestionAgeButton(string questionName, string questionAnswer, bool isDisabled, double dropdownWidth)
        {
            AgeDropdown ageDropdown = new AgeDropdown();

            PatternMatchingTextBox editTextBox = new PatternMatchingTextBox();

            // Accepts a dot or a comma as the decimal separator, and no sign, so an age can never
            // be typed negative.
            editTextBox.Pattern = @"^[0-9]*([.,]?[0-9]*)?$";
            editTextBox.Text = !String.IsNullOrEmpty(questionAnswer) ? questionAnswer : "0.00";
            editTextBox.TextAlignment = TextAlignment.Right;
            // Leaves 25 units of the dropdown width for the dropdown arrow.
            editTextBox.Width = dropdownWidth - 25;
            editTextBox.FontWeight = FontWeights.Normal;

            editTextBox.PreviewMouseLeftButtonDown += SelectivelyHandleMouseButton;
            editTextBox.GotKeyboardFocus += SelectAllText;

            editTextBox.LostFocus += (s, e) =>
            {
                TextBox tb = s as TextBox;
                if (tb != null)
                {
                    // Relies on the text box being the AgeDropdown's direct content; if it is
                    // wrapped in anything else, lost focus sends nothing.
                    AgeDropdown cCtrl = tb.Parent as AgeDropdown;
                    if (cCtrl != null)
                    {
                        this.NumericOrAgeInputChanged(cCtrl.QuestionName, tb.Text);
                    }
                }
            };

            // The picker starts from today's date each time it is built; it does not start from
            // the current answer.
            AgeEditModel ageEditModel = new AgeEditModel(DateTime.Today,0);
            AgeEditPresenter agePresenter = new AgeEditPresenter(ageEditModel);
            // Negative ages from the picker are clamped to 0 before they are written into the text
            // box.
            agePresenter.AgeChanged += (newAge) => editTextBox.Text = (newAge > 0 ? newAge : 0).ToString(System.Globalization.CultureInfo.CurrentCulture);

            AgeEditView ageEditView = new AgeEditView();
            ageEditView.Initialize(agePresenter);

            ageDropdown.QuestionName = questionName;
            ageDropdown.Content = editTextBox;
            ageDropdown.DropDownContent = ageEditView;

            // Closing the picker sends whatever the text box holds, whether it was typed or
            // picked.
            ageDropdown.DropDownClosed += (s, e) =>
            {
                AgeDropdown cCtrl = s as AgeDropdown;
                TextBox tb = cCtrl?.Content as TextBox;
                if (tb != null)
                {
                    this.NumericOrAgeInputChanged(cCtrl.QuestionName, tb.Text);
                }
            };

            ageDropdown.IsEnabled = !isDisabled && !IsReadOnly;
            ageDropdown.FontWeight = FontWeights.Normal;

            return ageDropdown;
        }

        /// <summary>
        /// Carries the question name, because the age dropdown's Name is not set from it.
        /// </summary>
        private class AgeDropdown : RadDropDownButton
        {
            public string QuestionName { get; set; }
        }

        

        /// <summary>
        /// Selectively handles mouse down when the textbox is clicked (and not in focus). Should force a *single* pass-through of mouse down, before the control is in focus.
        /// This prevents the initial click from changing the selected text if the text has been selected (i.e. animated)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectivelyHandleMouseButton(object sender, MouseButtonEventArgs e)
        {
            var _tb = sender as TextBox;
            if (_tb != null && !_tb.IsKeyboardFocusWithin)
            {
                e.Handled = true;
                _tb.Focus();
            }
        }
        /// <summary>
        /// Selects all text in the TextBox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAllText(object sender, RoutedEventArgs e)
        {
            var _tb = sender as TextBox;
            if (_tb != null)
            {
                _tb.SelectAll();
            }
        }


        protected void ContextMenuUndo_OnClick(object sender, RoutedEventArgs e)
        {
            Presenter.SendSketchMessage(MESSAGE_ID.SKE_UNDO, null);
        }

        protected void ContextMenuRedo_OnClick(object sender, RoutedEventArgs e)
        {
            Presenter.SendSketchMessage(MESSAGE_ID.SKE_REDO, null);
        }

        protected void ResetAnswers_OnClick(object sender, RoutedEventArgs e)
        {
            Presenter.SendSketchMessage(MESSAGE_ID.SKE_VALBENIX_ITEMS_RESET_ALL_ANSWERS, null);
        }

        /// <summary>
        /// Blocks collapsing of filters that do not allow it by marking the event handled. A
        /// DataContext that is not a filter throws here.
        /// </summary>
        protected void Expander_TestCollapse(object sender, RoutedEventArgs e)
        {
            RadExpander childExpander = sender as RadExpander;
            if (childExpander != null)
            {
                var context = childExpander.DataContext as ValbenixItemActionItemFilter;
                if (!context.CanCollapse)
                {
                    e.Handled = true;
                }
            }
        }

        protected void Expander_Collapsed(object sender, RoutedEventArgs e)
        {
            RadExpander childExpander = sender as RadExpander;
            if (childExpander != null)
            {
                var context = childExpander.DataContext as ValbenixItemActionItemFilter;
                // The filter name is sent to the sketch as it stands; no dots are replaced here.
                var wallName = context.Name;
                Presenter.NotifySketchOfFilterCollapse(wallName,true);
            }
        }

        protected void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            RadExpander childExpander = sender as RadExpander;
            if (childExpander != null)
            {
                var context = childExpander.DataContext as ValbenixItemActionItemFilter;
                var wallName = context.Name;
                Presenter.NotifySketchOfFilterCollapse(wallName, false);
            }
        }

    }
}
