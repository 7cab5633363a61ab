/*
 * Backs an editable combo box whose integer value must fall within Minimum to Maximum, inclusive.
 * Typed input is filtered twice: the KeyDown handler marks every key handled except unshifted
 * digits and a few action keys, and TextChanged strips whatever non-digit characters remain.
 * Validation runs when IDataErrorInfo is asked about ComboboxText: the indexer reads the editable
 * text box, parses it and writes the outcome into SelectedComboboxInt. A change to
 * SelectedComboboxInt then flows back into the text box, SelectedItem and ComboboxText, while
 * SuggestedResults can only widen the range.
 */
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Data.Res;

namespace Core.UI.Extended.MaterialControls
{
    /// <summary>
    /// This control is used when the Combobox contains a closed interval,
    /// it can be used to edit but also to Validate that the data is within a certain range
    /// https://docs.microsoft.com/en-us/dotnet/desktop-wpf/fundamentals/dependency-property-value-validation?view=netframeworkdesktop-4.8
    /// </summary>
    public partial class MinMaxComboBox : INotifyPropertyChanged, IDataErrorInfo, System.IDisposable
    {
        private static readonly System.Type ControlType = typeof(MinMaxComboBox);
        private static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(int), ControlType, new PropertyMetadata(100));
        private static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(int), ControlType, new PropertyMetadata(0));
        /// <summary>
        /// The callback runs when a different set is assigned, not when the contents of the current
        /// set change.
        /// </summary>
        private static readonly DependencyProperty SuggestedResultsProperty = DependencyProperty.Register("SuggestedResults", typeof(HashSet<int>), ControlType, new FrameworkPropertyMetadata(null, OnSuggestedResultsChanged));
        /// <summary>
        /// Binds two-way by default, so a binding writes the parsed value back to its source
        /// without stating a Mode.
        /// </summary>
        private static readonly DependencyProperty SelectedComboboxIntProperty = DependencyProperty.Register("SelectedComboboxInt", typeof(int?), ControlType, new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedComboboxIntChanged));
        private string _comboboxText;
        private TextBox _editableTextBox;

        /// <summary>
        /// The template part exists only once the template has been applied, so the lookup is
        /// retried on each access until it succeeds. After that the cached field is returned, which
        /// keeps TextChanged subscribed exactly once.
        /// </summary>
        private TextBox EditableTextBox
        {
            get
            {
                if (_editableTextBox == null)
                {
                    _editableTextBox = GetTemplateChild("PART_EditableTextBox") as TextBox;
                    if (_editableTextBox != null)
                    {
                        _editableTextBox.TextChanged += TextBox_TextChanged; ;
                    }
                }
                return _editableTextBox;
            }
        }

        #region Properties
        public string ComboboxText
        {
            get => _comboboxText;
            set
            {
                _comboboxText = value;
                OnChange();
            }
        }

        public HashSet<int> SuggestedResults
        {
            get => (HashSet<int>)GetValue(SuggestedResultsProperty);
            set => SetValue(SuggestedResultsProperty, value);
        }

        [DefaultValue(100)]
        public int Maximum
        {
            get => (int)GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        [DefaultValue(0)]
        public int Minimum
        {
            get => (int)GetValue(MinimumProperty);
            set => SetValue(MinimumProperty, value);
        }

        public int? SelectedComboboxInt
        {
            get => (int?)GetValue(SelectedComboboxIntProperty);
            set => SetValue(SelectedComboboxIntProperty, value);
        }
        #endregion Properties

        #region Setup
        public MinMaxComboBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only widens the range. For example, with Minimum 0 and Maximum 100, the set {-5, 50,
        /// 150} gives Minimum -5 and Maximum 150, while {10, 20} leaves both unchanged. Null or
        /// empty sets are ignored.
        /// </summary>
        private static void OnSuggestedResultsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is MinMaxComboBox self && self.SuggestedResults != null && self.SuggestedResults.Count > 0)
            {
                int min = self.SuggestedResults.Min();
                int max = self.SuggestedResults.Max();
                self.Minimum = System.Math.Min(self.Minimum, min);
                self.Maximum = System.Math.Max(self.Maximum, max);
            }
        }

        private static void OnSelectedComboboxIntChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is MinMaxComboBox self)
            {
                int? value = self.SelectedComboboxInt;
                if (value != null && self.EditableTextBox != null)
                {
                    self.EditableTextBox.Text = value.ToString();
                }

                // A null value clears SelectedItem, and ComboboxText becomes an empty string; its
                // setter raises PropertyChanged for ComboboxText.
                self.SelectedItem = value;
                self.ComboboxText = value != null ? value.Value.ToString() : "";
            }
        }

        public void Dispose()
        {
            Dispose(true);

            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The handler is removed only if the text box was ever fetched, because the subscription
        /// is made only inside the EditableTextBox getter.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_editableTextBox != null)
                {
                    _editableTextBox.TextChanged -= TextBox_TextChanged;
                }
            }
        }
        #endregion Setup

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnChange([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion INotifyPropertyChanged

        #region IDataErrorInfo
        public string this[string propertyName] => GetValidationError(propertyName);

        private string GetValidationError(string propertyName)
        {
            if (propertyName == nameof(ComboboxText))
            {
                // Writes the backing field directly so that validation does not raise
                // PropertyChanged. When no template is applied, the text is null and counts as
                // empty.
                _comboboxText = EditableTextBox?.Text;

                if (string.IsNullOrEmpty(ComboboxText))
                {
                    return string.Empty;
                }

                // Text that cannot be parsed, such as an overlong digit string that overflows int,
                // falls through to the invalid-value message.
                if (int.TryParse(ComboboxText, out var selectedComboboxInt))
                {
                    // With Minimum 0 and Maximum 100, the text "150" clears the value and returns
                    // the error "0-100", while "42" is accepted and stored.
                    if (selectedComboboxInt < Minimum || selectedComboboxInt > Maximum)
                    {
                        // When this actually changes the value, the change callback runs and
                        // resets SelectedItem and ComboboxText to match.
                        SelectedComboboxInt = null;
                        return $"{Minimum}-{Maximum}"; // Validation error
                    }

                    SelectedComboboxInt = selectedComboboxInt;
                }
                else
                {
                    SelectedComboboxInt = null;
                    return RS.INVALID_VALUE; // Validation error
                }
            }

            // An empty string means there is no error. Property names other than ComboboxText are
            // never checked.
            return "";
        }

        public string Error { get; }
        #endregion IDataErrorInfo

        /// <summary>
        /// A null SelectedItem is ignored, so clearing the selection leaves SelectedComboboxInt as
        /// it was. An item that is not an int is stored as null.
        /// </summary>
        private void MinMaxComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedItem != null)
            {
                SelectedComboboxInt = SelectedItem as int?;
            }
        }

        private void MinMaxComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (!IsNumberKey(e.Key) && !IsActionKey(e.Key))
            {
                e.Handled = true;
            }
        }

        private bool IsNumberKey(Key k)
        {
            // With Shift held, the main-row digit keys produce symbols, so any Shift press rejects
            // digits, including those from the keypad.
            if (System.Windows.Input.Keyboard.Modifiers.HasFlag(System.Windows.Input.ModifierKeys.Shift))
            {
                return false;
            }

            // Number keys along the main keyboard and on the numeric keypad
            if ((Key.D0 <= k && k <= Key.D9) || (Key.NumPad0 <= k && k <= Key.NumPad9))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// While Alt is held, every key passes.
        /// </summary>
        private bool IsActionKey(Key k) => k == Key.Delete || k == Key.Back || k == Key.Tab || k == Key.Return
               || System.Windows.Input.Keyboard.Modifiers.HasFlag(ModifierKeys.Alt);

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Operates on the ComboBox's own Text, not on the sender. For example, "1a2" becomes
            // "12".
            Text = LeaveOnlyNumbers(Text);
        }

        private string LeaveOnlyNumbers(string s)
        {
            string response = s;
            foreach (var character in s.ToCharArray())
            {
                if (!IsNumericChar(character))
                {
                    // Replace removes every occurrence at once, so a character that repeats is
                    // already gone on its later visits. For example, "1,2,3" becomes "123".
                    response = response.Replace(character.ToString(), "");
                }
            }

            return response;
        }

        private bool IsNumericChar(char c)
        {
            return (c >= '0' && c <= '9');
        }
    }
}
