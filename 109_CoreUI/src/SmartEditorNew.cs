/*
 * Extends a Telerik-based combo box so that focus changes, text edits, the Space key and typing
 * drive bindable commands and drop-down behaviour. The focus handlers look up the first
 * PickerTextBox and RadToggleButton among the control's children and treat moves among them and
 * the control itself as staying inside, so LostFocusCommand runs only when focus leaves the whole
 * unit. Each command runs only when it is a RelayCommand with the matching argument type. A shared
 * resource dictionary is merged on construction and on reload, and cleared on unload, through a
 * Loaded/Unloaded handler pair that re-subscribe each other.
 */
using Core.MP.Presenter;
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media.Effects;
using Telerik.Windows.Controls;
namespace Core.UI
{
    /// <summary>
    /// Combo box editor that forwards focus, text and drop-down actions to commands.
    /// </summary>
    public class SmartEditorNew : Xm8RadComboBox
    {
        #region Constructor
        /// <summary>
        /// Lazily loaded cache of the base style dictionary, shared by the whole process; every
        /// instance merges this same object, filled by GetResourceDictionary.
        /// </summary>
        private static ResourceDictionary _rd;

        /// <summary>
        /// Bindable command run when focus leaves the control. It is executed from both OnLostFocus
        /// and OnLostKeyboardFocus, and only when it is a RelayCommand&lt;RoutedEventArgs&gt;.
        /// </summary>
        public static readonly DependencyProperty LostFocusCommandProperty =
            DependencyProperty.Register("LostFocusCommand", typeof(ICommand), typeof(SmartEditorNew), new PropertyMetadata(null));
        public ICommand LostFocusCommand
        {
            get { return (ICommand)GetValue(LostFocusCommandProperty); }
            set { SetValue(LostFocusCommandProperty, value); }
        }

        /// <summary>
        /// Bindable command run from OnPreviewGotKeyboardFocus with the keyboard focus event args;
        /// an ICommand of any other type is ignored.
        /// </summary>
        public static readonly DependencyProperty GotFocusCommandProperty =
            DependencyProperty.Register("GotFocusCommand", typeof(ICommand), typeof(SmartEditorNew), new PropertyMetadata(null));
        public ICommand GotFocusCommand
        {
            get { return (ICommand)GetValue(GotFocusCommandProperty); }
            set { SetValue(GotFocusCommandProperty, value); }
        }

        /// <summary>
        /// Suppresses the logical lost-focus while the control or its first inner PickerTextBox
        /// still holds focus. Otherwise it runs the base handler, then LostFocusCommand, and marks
        /// the event handled after the command runs.
        /// </summary>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            // When no PickerTextBox is found, only the control's own IsFocused decides whether the
            // event is swallowed.
            var TextBoxes = this.ChildrenOfType<PickerTextBox>();
            IList<PickerTextBox> TextBox = null;
            if (TextBoxes != null)
            {
                TextBox = TextBoxes.ToList();
            }

            //If the combobox or the pickerTextBox has focus, then return so the combobox stays in focus.
            if (IsFocused || (TextBox != null && TextBox.Count > 0 && (TextBox[0].IsFocused || TextBox[0].IsKeyboardFocused)))
            {
                // Returning here skips both base handling and LostFocusCommand, so focus moving
                // into the inner text box does not count as leaving.
                e.Handled = true;
                return;
            }

            base.OnLostFocus(e);

            if (LostFocusCommand != null)
            {
                // Because of the as-cast, a bound command of any other type is skipped without
                // error.
                RelayCommand<RoutedEventArgs> relayCmd = LostFocusCommand as RelayCommand<RoutedEventArgs>;
                if (relayCmd != null)
                {
                    relayCmd.Execute(e);
                    e.Handled = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// The preview event tunnels through this control when any descendant receives keyboard
        /// focus too, so GotFocusCommand can run again as focus moves between inner parts.
        /// </summary>
        protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnPreviewGotKeyboardFocus(e);

            if (GotFocusCommand != null)
            {
                RelayCommand<RoutedEventArgs> relayCmd = GotFocusCommand as RelayCommand<RoutedEventArgs>;
                if (relayCmd != null)
                {
                    relayCmd.Execute(e);
                }
            }
        }

        /// <summary>
        /// Treats the control, its first PickerTextBox and its first RadToggleButton as one unit,
        /// so a focus move between any two of them is swallowed before base handling and the
        /// command.
        /// </summary>
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            var _textBoxes = this.ChildrenOfType<PickerTextBox>();
            IList<PickerTextBox> _textBox = null;
            if (_textBoxes != null)
            {
                _textBox = _textBoxes.ToList();
            }

            var _buttons = this.ChildrenOfType<RadToggleButton>();
            IList<RadToggleButton> _button = null;
            if (_textBoxes != null)
            {
                _button = _buttons.ToList();
            }

            // Only the first match of each type is compared, so any further text boxes or toggle
            // buttons inside count as outside the unit.
            PickerTextBox txtBox = (_textBox != null && _textBox.Count > 0) ? _textBox[0] : null;
            RadToggleButton toggleBtn = (_button != null && _button.Count > 0) ? _button[0] : null;

            if (e.NewFocus == this || e.NewFocus == txtBox || e.NewFocus == toggleBtn)
            {
                if (e.OldFocus == this || e.OldFocus == txtBox || e.OldFocus == toggleBtn)
                {
                    e.Handled = true;
                    return;
                }
            }
            // When keyboard focus goes to no element, the event is also swallowed: base handling
            // and LostFocusCommand are both skipped.
            if (e.NewFocus == null)
            {
                e.Handled = true;
                return;
            }

            // Unlike OnLostFocus, this path does not mark the event handled after running the
            // command.
            base.OnLostKeyboardFocus(e);

            if (LostFocusCommand != null)
            {
                RelayCommand<RoutedEventArgs> relayCmd = LostFocusCommand as RelayCommand<RoutedEventArgs>;
                if (relayCmd != null)
                {
                    relayCmd.Execute(e);
                }
            }
        }

        #region Text Changed Command
        /// <summary>
        /// Bindable command that gets the old and new text on each change, after base handling. It
        /// must be a RelayCommand&lt;TextChangedArgs&gt; to run.
        /// </summary>
        public static readonly DependencyProperty TextChangedCommandProperty =
            DependencyProperty.Register("TextChangedCommand", typeof(ICommand), typeof(SmartEditorNew), new PropertyMetadata(null));
        public ICommand TextChangedCommand
        {
            get { return (ICommand)GetValue(TextChangedCommandProperty); }
            set { SetValue(TextChangedCommandProperty, value); }
        }

        protected override void OnTextChanged(string oldValue, string newValue)
        {
            base.OnTextChanged(oldValue, newValue);

            if (TextChangedCommand != null)
            {
                RelayCommand<TextChangedArgs> relayCmd = TextChangedCommand as RelayCommand<TextChangedArgs>;
                if (relayCmd != null)
                {
                    relayCmd.Execute(new TextChangedArgs(oldValue, newValue));
                }
            }
        }
        #endregion

        #region Drop-Down Button (Visibility and Command)
        /// <summary>
        /// Defaults to Visible and is only stored in this class.
        /// </summary>
        public static readonly DependencyProperty DropDownButtonVisibilityProperty =
            DependencyProperty.Register("DropDownButtonVisibility", typeof(Visibility), typeof(SmartEditorNew), new PropertyMetadata(Visibility.Visible));
        public Visibility DropDownButtonVisibility
        {
            get { return (Visibility)GetValue(DropDownButtonVisibilityProperty); }
            set { SetValue(DropDownButtonVisibilityProperty, value); }
        }

        /// <summary>
        /// Read by OnPreviewKeyDown: when it is set and CanExecute(null) is true, a Space press
        /// executes it with this control as the parameter instead of opening the drop-down.
        /// </summary>
        public static readonly DependencyProperty DropDownButtonCommandProperty =
            DependencyProperty.Register("DropDownButtonCommand", typeof(ICommand), typeof(SmartEditorNew), new PropertyMetadata(null));
        public ICommand DropDownButtonCommand
        {
            get { return (ICommand)GetValue(DropDownButtonCommandProperty); }
            set { SetValue(DropDownButtonCommandProperty, value); }
        }
        #endregion

        #region SmartList Link (Visibility, Command and Text)
        /// <summary>
        /// The link command, visibility (default Visible) and text (default empty) are stored for
        /// binding; no code in this class reads them.
        /// </summary>
        public static readonly DependencyProperty SmartListLinkClickedCommandProperty =
            DependencyProperty.Register("SmartListLinkClickedCommand", typeof(ICommand), typeof(SmartEditorNew), new PropertyMetadata(null));
        public ICommand SmartListLinkClickedCommand
        {
            get { return (ICommand)GetValue(SmartListLinkClickedCommandProperty); }
            set { SetValue(SmartListLinkClickedCommandProperty, value); }
        }

        public static readonly DependencyProperty SmartListLinkVisibilityProperty =
          DependencyProperty.Register("SmartListLinkVisibility", typeof(Visibility), typeof(SmartEditorNew), new PropertyMetadata(Visibility.Visible));
        public Visibility SmartListLinkVisibility
        {
            get { return (Visibility)GetValue(SmartListLinkVisibilityProperty); }
            set { SetValue(SmartListLinkVisibilityProperty, value); }
        }

        public static readonly DependencyProperty SmartListLinkTextProperty =
           DependencyProperty.Register("SmartListLinkText", typeof(string), typeof(SmartEditorNew), new PropertyMetadata(string.Empty));
        public string SmartListLinkText
        {
            get { return (string)GetValue(SmartListLinkTextProperty); }
            set { SetValue(SmartListLinkTextProperty, value); }
        }
        #endregion

        /// <summary>
        /// Defaults to true; no code in this class reads it.
        /// </summary>
        public static readonly DependencyProperty AllowDropDownProperty =
            DependencyProperty.Register("AllowDropDown", typeof(bool), typeof(SmartEditorNew), new PropertyMetadata(true));
        public bool AllowDropDown
        {
            get { return (bool)GetValue(AllowDropDownProperty); }
            set { SetValue(AllowDropDownProperty, value); }
        }

        /// <summary>
        /// Registered with only a change callback, so its default is 0 and the callback runs only
        /// when a different value is set.
        /// </summary>
        public static readonly DependencyProperty TextBoxMaxLengthProperty =
            DependencyProperty.Register("TextBoxMaxLength", typeof(int), typeof(SmartEditorNew), new PropertyMetadata(UpdateOnPropertyChangedPropertyCallback));
        public int TextBoxMaxLength
        {
            get { return (int)GetValue(TextBoxMaxLengthProperty); }
            set { SetValue(TextBoxMaxLengthProperty, value); }
        }
        /// <summary>
        /// Copies the new value to the base MaxCharacters; for example, TextBoxMaxLength = 20 sets
        /// MaxCharacters to 20.
        /// </summary>
        private static void UpdateOnPropertyChangedPropertyCallback(DependencyObject sender,
     DependencyPropertyChangedEventArgs e)
        {
            if (sender is SmartEditorNew)
                (sender as SmartEditorNew).MaxCharacters = (sender as SmartEditorNew).TextBoxMaxLength;
        }

        /// <summary>
        /// Defaults to false. Changing it subscribes or unsubscribes the static ShowDropDown
        /// handler on KeyUp.
        /// </summary>
        public static readonly DependencyProperty ShowDropDownOnEditProperty =
         DependencyProperty.Register("ShowDropDownOnEdit", typeof(bool), typeof(SmartEditorNew), new PropertyMetadata(false, OnShowDropDownOnEditChanged));
        public bool ShowDropDownOnEdit
        {
            get { return (bool)GetValue(ShowDropDownOnEditProperty); }
            set { SetValue(ShowDropDownOnEditProperty, value); }
        }
        /// <summary>
        /// The callback runs only on an actual change, so setting true twice does not add the
        /// handler twice. Because the handler is static, -= removes the same delegate that +=
        /// added.
        /// </summary>
        private static void OnShowDropDownOnEditChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is SmartEditorNew)
            {
                if ((d as SmartEditorNew).ShowDropDownOnEdit)
                    (d as SmartEditorNew).KeyUp += ShowDropDown;
                else (d as SmartEditorNew).KeyUp -= ShowDropDown;
            }
        }
        /// <summary>
        /// Opens the drop-down on every key release while ShowDropDownOnEdit is on, whatever the
        /// key.
        /// </summary>
        private static void ShowDropDown(object sender, EventArgs e)
        {
            if (sender is SmartEditorNew)
            {
                (sender as SmartEditorNew).IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Gets the Generic resource dictionary
        /// </summary>
        /// <returns>Generic resource dictionary</returns>
        private static ResourceDictionary GetResourceDictionary()
        {
            // Loaded on first use and shared by all instances; later calls return the cached
            // object.
            if (_rd == null)
            {
                var uri = new Uri("/Core.UI;component/BaseStyleResource.xaml", UriKind.Relative);
                _rd = new ResourceDictionary();
                // The result of LoadComponent replaces the empty dictionary created on the line
                // before.
                _rd = (ResourceDictionary)Application.LoadComponent(uri);
            }

            return _rd;
        }
        /// <summary>
        /// Merges the shared dictionary and attaches the Unloaded handler. DefaultStyleKey makes
        /// WPF's default-style lookup use this type instead of the base combo box.
        /// </summary>
        public SmartEditorNew()
        {
            // load the resoruce dictionary
            Resources.MergedDictionaries.Add(GetResourceDictionary());

            // attach unload event to clear the resources
            AttachUnloadEvent();

            DefaultStyleKey = typeof(SmartEditorNew);
        }
        #region Support For Loaded Event
        /// <summary>
        /// Loaded event for the framework element
        /// </summary>
        /// <param name="sender">User Control</param>
        /// <param name="e">Event arguments</param>
        private void SmartEditorNew_Loaded(object sender, RoutedEventArgs e)
        {
            // attach unload event to clear the resources
            AttachUnloadEvent();

            // unattach the loaded event
            Loaded -= SmartEditorNew_Loaded;

            // load the resource dictionary again if this controls is reloaded
            Resources.MergedDictionaries.Add(GetResourceDictionary());
        }
        #endregion

        #region Support For Unloaded Event
        /// <summary>
        /// Unloaded event for the user control, it clears all the resources
        /// to save memory
        /// </summary>
        /// <param name="sender">User Control</param>
        /// <param name="e">Event arguments</param>
        private void SmartEditorNew_Unloaded(object sender, RoutedEventArgs e)
        {
            // attach loaded event again to load back resources
            Loaded += SmartEditorNew_Loaded;

            // unattach the unload event
            Unloaded -= SmartEditorNew_Unloaded;

            // clear the resources on the control when its unloaded
            Resources.MergedDictionaries.Clear();
        }

        /// <summary>
        /// Attach the unloaded event for the user control
        /// </summary>
        private void AttachUnloadEvent()
        {
            // Unloaded clears the merged dictionaries and subscribes Loaded. Loaded merges the
            // dictionary again and re-attaches Unloaded, so only one of the two handlers is
            // attached at a time and a reloaded control gets its resources back.
            Unloaded += SmartEditorNew_Unloaded;
        }
        #endregion
        /// <summary>
        /// When the control is editable and NoDropdownOnSpace is off, a plain Space press with no
        /// modifiers is swallowed and either runs DropDownButtonCommand or opens the drop-down.
        /// Every other key, and Space in read-only mode, goes to the base handler.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // don't handle readonly scenario
            if (!IsReadOnly)
            {
                // do not handle space key if the flag is on
                if (!NoDropdownOnSpace)
                {
                    // ignore space key
                    if ((e.Key == Key.Space) && (Keyboard.Modifiers == ModifierKeys.None) && e.IsDown)
                    {
                        // ignore space key
                        e.Handled = true;

                        // dont open dropdown if dropbox is not attached to the control
                        var toggleCommand = DropDownButtonCommand;
                        if (toggleCommand != null && toggleCommand.CanExecute(null))
                        {
                            toggleCommand.Execute(this);
                        }
                        else IsDropDownOpen = true;
                        // Returning here skips base handling for the swallowed Space press.
                        return;
                    }
                }
            }

            base.OnPreviewKeyDown(e);
        }
    }//end:class        
}//end:namespace
