/*
 * A text box that rejects typed input when the result would not match Pattern. Setting Pattern
 * compiles it into _compiled, and setting it to null clears it. OnTextInput builds the text as it
 * would look after the keystroke. On a mismatch it marks the event handled, so the base class does
 * not insert the input.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Sys;

namespace Core.UI
{
  public class PatternMatchingTextBox : TextBox
  {
    [NotNull]
    public static readonly DependencyProperty PatternProperty =
      DependencyProperty.Register(
        "Pattern", 
        typeof(string),
        typeof(PatternMatchingTextBox),
        new PropertyMetadata(OnPatternChanged));

    public string Pattern
    {
      get { return (string)GetValue(PatternProperty); }
      set { SetValue(PatternProperty, value); }
    }

    static void OnPatternChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if(e.NewValue == null)
      {
        ((PatternMatchingTextBox)sender)._compiled = null;
        return;
      }
      if(e.NewValue != e.OldValue && (e.NewValue is string && sender is PatternMatchingTextBox))
      {
        ((PatternMatchingTextBox)sender)._compiled = new Regex((string)e.NewValue);
      }
    }

    Regex _compiled;
    protected override void OnTextInput(TextCompositionEventArgs e)
    {
      if(_compiled != null && Text != null)
      {
        // With Text "12" and the caret at 2, typing "3" gives "123". With "1" selected at 0,
        // typing "9" gives "92".
        string newText = this.SelectionLength == 0
          ? this.Text.Insert(this.SelectionStart, e.Text ?? "")
          : this.Text.Remove(this.SelectionStart, this.SelectionLength).Insert(this.SelectionStart, e.Text ?? "");
        // IsMatch succeeds on a match anywhere in the string unless the pattern is anchored with ^
        // and $.
        if(!this._compiled.IsMatch(newText))
        {
          e.Handled = true;
        }
      }
      base.OnTextInput(e);
    }
  }
}
