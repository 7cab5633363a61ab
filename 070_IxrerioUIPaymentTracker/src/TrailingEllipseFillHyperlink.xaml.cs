/*
 * Displays a string both as a hyperlink button's content and in a label, copying it to both
 * whenever the Text property changes. It also forwards the button's click to subscribers of
 * HyperlinkButtonClick.
 */
using System.Windows;
using System.Windows.Controls;
using Core.UI;

namespace Ixrerio.UI.PaymentTracker
{
  public partial class TrailingEllipseFillHyperlink : UserControl
  {
    public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register("Text", typeof(string),
        typeof(TrailingEllipseFillHyperlink), new PropertyMetadata(OnTextChanged));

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
      var usercontrol = (TrailingEllipseFillHyperlink)o;
      usercontrol.UpdateText();
    }

    public void UpdateText()
    {
      myHyperlinkButton.Content = Text;
      linkLabel.Text = Text;
    }

    public event RoutedEventHandler HyperlinkButtonClick;


    public TrailingEllipseFillHyperlink()
    {
      InitializeComponent();
      Core.UI.LanguageReplacer.Replace(this);
    }

    /// <summary>
    /// The sender passed on is the inner button, not this control; with no subscribers the click is
    /// ignored.
    /// </summary>
    private void myHyperlinkButton_Click(object sender, RoutedEventArgs e)
    {
      if (HyperlinkButtonClick != null)
        HyperlinkButtonClick(sender, e);
    }
  }
}
