/*
 * Shows a header hyperlink with a currency amount next to it and raises the hyperlink's click
 * again as HyperlinkButtonClick. Both values are dependency properties whose change callbacks copy
 * them into the inner text elements, so bound values reach the display as well as direct sets.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ixrerio.UI.PaymentTracker
{
  public partial class SummaryHyperlinkAndAmount : UserControl
  {
    public static readonly DependencyProperty HeaderTextProperty = DependencyProperty.Register("HeaderText",
      typeof (string), typeof (SummaryHyperlinkAndAmount), new PropertyMetadata(OnHeaderTextChanged));

    public static readonly DependencyProperty AmountProperty = DependencyProperty.Register("Amount",
      typeof (double), typeof (SummaryHyperlinkAndAmount), new PropertyMetadata(OnAmountChanged));

    /// <summary>
    /// Shows 0 as currency at the start, because the default Amount of 0 never fires the change
    /// callback.
    /// </summary>
    public SummaryHyperlinkAndAmount()
    {
      InitializeComponent();
      Core.UI.LanguageReplacer.Replace(this);
      double val = 0;
      amountTextBlock.Text = val.ToString("C2");
    }

    public string HeaderText
    {
      get { return (string)GetValue(HeaderTextProperty); }
      set { SetValue(HeaderTextProperty, value); }
    }

    private static void OnHeaderTextChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
    {
      var myUserControl1 = (SummaryHyperlinkAndAmount)o;
      myUserControl1.UpdateHeaderText();
    }

    public void UpdateHeaderText()
    {
      headerHyperlink.Text = HeaderText;
    }
    
    public double Amount
    {
      get { return (double)GetValue(AmountProperty); }
      // Bindings and styles call SetValue directly and skip this setter, so OnAmountChanged also
      // writes the text.
      set
      {
        amountTextBlock.Text = value.ToString("C2");
        SetValue(AmountProperty, value);
      }
    }

    private static void OnAmountChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
    {
      var myUserControl1 = (SummaryHyperlinkAndAmount)o;
      myUserControl1.UpdateAmount();
    }
    public void UpdateAmount()
    {
      amountTextBlock.Text = Amount.ToString("C2");
    }
    
    public event RoutedEventHandler HyperlinkButtonClick;

    /// <summary>
    /// Passes the inner button on as sender; without subscribers nothing happens.
    /// </summary>
    private void myHyperlinkButton_Click(object sender, RoutedEventArgs e)
    {
      if (HyperlinkButtonClick != null)
      {
        HyperlinkButtonClick(sender, e);
      }
    }
  }
}
