/*
 * Shows a header string above an amount formatted as currency. Each dependency property has a
 * change callback that copies its value into a named text block from the XAML, so both binding and
 * direct assignment update the display.
 */
using System.Windows;
using System.Windows.Controls;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.UI.PaymentTracker
{
  public partial class SummaryLabelAndAmount : UserControl
  {


    public static readonly DependencyProperty HeaderTextProperty =
        DependencyProperty.Register("HeaderText", typeof(string),
        typeof(SummaryLabelAndAmount), new PropertyMetadata(OnHeaderTextChanged));

    public string HeaderText
    {
      get
      {
        return (string)GetValue(HeaderTextProperty);
      }
      set
      {
        SetValue(HeaderTextProperty, value);
      }
    }

    private static void OnHeaderTextChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
    {
      var usercontrol = (SummaryLabelAndAmount)o;
      usercontrol.UpdateHeaderText();
    }

    public void UpdateHeaderText()
    {
      _headerTextBlock.Text = HeaderText;
    }


    public static readonly DependencyProperty AmountProperty =
        DependencyProperty.Register("Amount", typeof(double),
        typeof(SummaryLabelAndAmount), new PropertyMetadata(OnAmountChanged));

    public double Amount
    {
      get
      {
        return (double)GetValue(AmountProperty);
      }
      set
      {
        // A direct assignment writes the text here as well; bindings and styles skip this setter
        // and reach the display only through OnAmountChanged.
        _amountTextBlock.Text = value.ToString("C2");
        SetValue(AmountProperty, value);
      }
    }

    private static void OnAmountChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
    {
      var usercontrol = (SummaryLabelAndAmount)o;
      usercontrol.UpdateAmount();
    }

    public void UpdateAmount()
    {
      // C2 formats the number as currency with two decimals in the current culture; for example,
      // 1234.5 becomes $1,234.50 under en-US.
      _amountTextBlock.Text = Amount.ToString("C2");
    }
    public SummaryLabelAndAmount()
    {
      // Required to initialize variables
      InitializeComponent();
      LanguageReplacer.Replace(this);
      // The change callback never fires while Amount keeps its default of 0.0, so the zero amount
      // is written here.
      _amountTextBlock.Text = 0.0d.ToString("C2");
    }
  }
}
