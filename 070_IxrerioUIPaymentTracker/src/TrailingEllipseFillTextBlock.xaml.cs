/*
 * Wraps a single text block and copies its Text dependency property into it through a change
 * callback, so bound or assigned values both reach the display.
 */
using System.Windows;
using System.Windows.Controls;
using Core.UI;

namespace Ixrerio.UI.PaymentTracker
{
  public partial class TrailingEllipseFillTextBlock : UserControl
  {
    public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register("Text", typeof(string),
        typeof(TrailingEllipseFillTextBlock), new PropertyMetadata(OnTextChanged));

    public string Text
    {
      get
      {
        return (string)GetValue(TextProperty);
      }
      set
      {
        SetValue(TextProperty, value);
      }
    }

    private static void OnTextChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
    {
      var usercontrol = (TrailingEllipseFillTextBlock)o;
      usercontrol.UpdateText();
    }

    public void UpdateText()
    {
      // This runs only when Text actually changes, so a value equal to the default null is never
      // copied here.
      myTextBlock.Text = Text;
    }

    public TrailingEllipseFillTextBlock()
    {
      InitializeComponent();
      Core.UI.LanguageReplacer.Replace(this);
    }
  }
}
