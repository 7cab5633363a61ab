using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using System;
using System.Windows.Input;
using Core.Sys;
using System.Windows.Data;

namespace Core.UI
{
  // A combo box with an optional maximum text length, upper-case editing and
  // explicit source updates on Tab, Return, focus loss and drop-down selection.
  public class Xm8RadComboBox : RadComboBox
  {
    public static readonly DependencyProperty MaxCharactersProperty =
       DependencyProperty.Register("MaxCharacters", typeof(int), typeof(Xm8RadComboBox), new PropertyMetadata(int.MaxValue));

    public int MaxCharacters
    {
      get { return (int)GetValue(MaxCharactersProperty); }
      set { SetValue(MaxCharactersProperty, value); }
    }

    public static readonly DependencyProperty NoDropdownOnSpaceProperty =
       DependencyProperty.Register("NoDrpodownOnSpace", typeof(bool), typeof(Xm8RadComboBox), new PropertyMetadata(false));

    public bool NoDropdownOnSpace
    {
      get { return (bool)GetValue(NoDropdownOnSpaceProperty); }
      set { SetValue(NoDropdownOnSpaceProperty, value); }
    }

    public static readonly DependencyProperty UpperCaseTextFieldProperty =
      DependencyProperty.Register("Upper", typeof(bool), typeof(Xm8RadComboBox), new PropertyMetadata(false));

    public bool UpperCaseTextField
    {
      get { return (bool)GetValue(UpperCaseTextFieldProperty); }
      set { SetValue(UpperCaseTextFieldProperty, value); }
    }

    public static readonly DependencyProperty UndoEnabledProperty =
      DependencyProperty.Register("UndoEnabled", typeof(bool), typeof(Xm8RadComboBox), new PropertyMetadata(true));

    public bool IsUndoEnabled
    {
      get { return (bool)GetValue(UndoEnabledProperty); }
      set { SetValue(UndoEnabledProperty, value); }
    }

    TextBox _box;
    /// <summary>
    /// True only when the SelectedItem binding, or else the SelectedValue binding, uses
    /// UpdateSourceTrigger.Explicit. Every source update in this class depends on it.
    /// </summary>
    bool _useExplicitUpdate;

    /// <summary>
    /// The constructor sets the dynamic max char. property to it's default value
    /// effectively saying there is no max character limit.
    /// </summary>
    public Xm8RadComboBox()
    {
      this.MaxCharacters = int.MaxValue;
    }

    public event EventHandler<UpdateSourceEventArgs> UpdateSourceOccured;
    public Action ReachedEnd;
    public bool SkipOnSelectionChanged { get; set; }

    bool _lastChangedFromDropDown;

    /// <summary>
    /// Set by Tab so that the LostFocus which follows does not push the source a second
    /// time.
    /// </summary>
    bool _submitKeyPressed; // tab prior to LostFocus
    protected override void OnLostFocus(RoutedEventArgs e)
    {
      // Leaving the box any other way pushes the source as if Return had been pressed.
      if(_useExplicitUpdate && ! _submitKeyPressed)
      {
        UpdateSelectedItemSource(new UpdateSourceEventArgs(Key.Return));
      }
      _submitKeyPressed = false;
      base.OnLostFocus(e);
    }

    /// <summary>
    /// Sets up the editable text box of the template with the max chars, undo
    /// and casing settings, and determines whether the selection binding is
    /// updated explicitly.
    /// </summary>
    public override void OnApplyTemplate()
    {
      // These settings are read only when the template is applied. Later changes to MaxCharacters,
      // IsUndoEnabled or UpperCaseTextField do not reach the box.
      _box = (TextBox)this.GetTemplateChild("PART_EditableTextBox");
      if(_box != null)
      {
        _box.MaxLength = this.MaxCharacters;
        _box.SelectionChanged += this.SelectionChangedFunc;
        _box.IsUndoEnabled = this.IsUndoEnabled;

        if(this.UpperCaseTextField)
        {
          XactBinding.SetXactCasingTextChange(_box, XactCasing.Upper);
        }
      }

      // The SelectedValue binding is used only when SelectedItem has none.
      BindingExpression bindingExpression = GetBindingExpression(SelectedItemProperty) ?? GetBindingExpression(SelectedValueProperty);

      if(bindingExpression != null)
      {
        _useExplicitUpdate = bindingExpression.ParentBinding.UpdateSourceTrigger == UpdateSourceTrigger.Explicit;
      }
      
      base.OnApplyTemplate();
    }

    bool _keyPressedLast;
    /// <summary>
    /// ReachedEnd fires only when the caret reaches MaxCharacters right after typed input. The flag
    /// is cleared on every caret change, so moves by mouse or arrow keys do not count.
    /// </summary>
    void SelectionChangedFunc(object sender, RoutedEventArgs e)
    {
      if(_box.SelectionStart == this.MaxCharacters && _keyPressedLast)
      {
        if(ReachedEnd != null) // reached end by typing... so auto-choose... same as leaving if autocompletion is complete
        {
          SysAction.RunAction(ReachedEnd);
        }
      }
      _keyPressedLast = false;
    }

    public bool IsCursorAtEndOfField()
    { 
      return this._box != null && _box.SelectionStart == this.MaxCharacters; 
    }

    public void SetCasingOnEditField(XactCasing casing)
    {
      XactBinding.SetXactCasingTextChange(_box, casing);
    }    

    public void Select(int start, int length)
    {
      this._box.Select(start, length);
    }

    protected override void OnPreviewTextInput(TextCompositionEventArgs e)
    {
      HandleTextInputForExplicitUpdates();
      base.OnPreviewTextInput(e);
      // Set after the base call so that the caret change caused by this input counts as typing.
      _keyPressedLast = true;
    }

    void HandleTextInputForExplicitUpdates()
    {
      // Typing at the length limit pushes the current value before the base handles the new
      // character.
      if(_useExplicitUpdate && IsCursorAtEndOfField() && ! this._lastChangedFromDropDown)
      {
        UpdateSourceEventArgs args = new UpdateSourceEventArgs(UpdateSourceFrom.TextMaxReached);
        this.UpdateSelectedItemSource(args);
        this._lastChangedFromDropDown = false;
      }
    }

    protected override void OnSelectionChanged(SelectionChangedEventArgs e)
    {
      // Only choices made while the list is open push the source. Changes made in code while it is
      // closed, or while SkipOnSelectionChanged is set, do not.
      if (_useExplicitUpdate && this.IsDropDownOpen && !this.SkipOnSelectionChanged)
      {
        UpdateSelectedItemSource(new UpdateSourceEventArgs(UpdateSourceFrom.SelectionChanged));
      }

      base.OnSelectionChanged(e);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      if(_useExplicitUpdate)
      {
        if(e.Key == Key.Tab || e.Key == Key.Return)
        {
          _submitKeyPressed = e.Key == Key.Tab;
          UpdateSelectedItemSource(new UpdateSourceEventArgs(e.Key));
        }
      }

      // Escape clears the edit text and is consumed, whether or not explicit updates are used.
      if (e.Key == Key.Escape  && _box != null)
      {
        _box.Text = "";
        e.Handled = true;
      }

      base.OnKeyDown(e);
    }

    /// <summary>
    /// When NoDropdownOnSpace is set, Space goes to the base handler unchanged.
    /// </summary>
    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
      // Handle space key for combo box dropdown when IsEditable == false
      // Doesn't mess up regular Space key behavior for editable textbox
      // Prevents dropdown from erroneously toggling if disabled
      if(!this.NoDropdownOnSpace && !this.IsEditable && !this.IsReadOnly && e.Key == Key.Space && Keyboard.Modifiers == ModifierKeys.None && e.IsDown)
      {
        e.Handled = true;
        if(!IsDropDownOpen)
        {
          IsDropDownOpen = true;
        }
      }
      else
      {
        base.OnPreviewKeyDown(e);
      }
    }

    void UpdateSelectedItemSource(UpdateSourceEventArgs e)
    {
      // Dispatcher delays source update from selection changed event so combo boxes update in order and with the right value
      this.Dispatcher.BeginInvoke(
        new Action(() => {
          BindingExpression bindingExpression = GetBindingExpression(SelectedItemProperty) ?? GetBindingExpression(SelectedValueProperty);

          if (bindingExpression != null)
          {
            bindingExpression.UpdateSource();
            var handler = this.UpdateSourceOccured;
            if (handler != null)
            {
              handler(this, e);
            }
          }
        })
      );
    }
  }
}
