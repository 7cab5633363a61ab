/*
 * Keeps three double dependency properties in step with three named number boxes in the control's
 * markup. A change to a property, such as one from a binding, runs its static callback, which
 * calls the CLR setter, and the setter writes the value into its box. For policy deductible and
 * deductible credit, the box's DoubleVal change handler writes back with SetValue, so edits made
 * in the box reach bound sources. Equality checks in the setters end each round trip after one
 * pass.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Core.UI;

namespace Ixrerio.UI.EWD.Loss_Information
{
  /// <summary>
  /// Interaction logic for DeductibleCreditControl.xaml
  /// </summary>
  public partial class DeductibleCreditControl : UserControl
  {
    // Using a DependencyProperty as the backing store for Deductible.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty DeductibleProperty =
        DependencyProperty.Register("Deductible", typeof(double), typeof(DeductibleCreditControl), new FrameworkPropertyMetadata(0d, OnDeductibleChanged));

    private static void OnDeductibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs changeArgs)
    {
      var control = (DeductibleCreditControl)d;
      control.Deductible = (double)changeArgs.NewValue;
    }

    public double Deductible
    {
      get { return (double)GetValue(DeductibleProperty); }
      set
      {
        // The box is written on every set, but SetValue runs only when the value differs, so a
        // call from OnDeductibleChanged, where the property already holds the new value, stops
        // here.
        _deductible.DoubleVal = value;
        if (Deductible != value)
        {
          SetValue(DeductibleProperty, value);
        }
      }
    }

    // Using a DependencyProperty as the backing store for PolicyDeductible.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty PolicyDeductibleProperty =
        DependencyProperty.Register("PolicyDeductible", typeof(double), typeof(DeductibleCreditControl), new FrameworkPropertyMetadata(0d, OnPolicyDeductibleChanged));

    private static void OnPolicyDeductibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs changeArgs)
    {
      var control = (DeductibleCreditControl)d;
      control.PolicyDeductible = (double)changeArgs.NewValue;
    }

    public double PolicyDeductible
    {
      get { return (double)GetValue(PolicyDeductibleProperty); }
      set 
      {
        // Only the box is updated here; the dependency property changes when the box's handler
        // calls SetValue, and this check skips rewriting a box that already holds the value.
        if (_policyDeductible.DoubleVal != value)
        {
          _policyDeductible.DoubleVal = value;
        }
      }
    }

    // Using a DependencyProperty as the backing store for DeductibleCredit.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty DeductibleCreditProperty =
        DependencyProperty.Register("DeductibleCredit", typeof(double), typeof(DeductibleCreditControl), new FrameworkPropertyMetadata(0d, OnDeductibleCreditChanged));

    private static void OnDeductibleCreditChanged(DependencyObject d, DependencyPropertyChangedEventArgs changeArgs)
    {
      var control = (DeductibleCreditControl)d;
      control.DeductibleCredit = (double)changeArgs.NewValue;
    }

    public double DeductibleCredit
    {
      get { return (double)GetValue(DeductibleCreditProperty); }
      set 
      {
        if (_deductibleCredit.DoubleVal != value)
        {
          _deductibleCredit.DoubleVal = value;
        }
      }
    }

    public DeductibleCreditControl()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Pushes the box's DoubleVal into PolicyDeductible; the callback that follows sets the box to
    /// the same value, which the setter's check ignores.
    /// </summary>
    private void _policyDeductible_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "DoubleVal")
      {
        SetValue(PolicyDeductibleProperty, ((NumberBoxWPF)sender).DoubleVal);
      }
    }

    /// <summary>
    /// Works like the policy deductible handler, for the credit box.
    /// </summary>
    private void _deductibleCredit_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "DoubleVal")
      {
        SetValue(DeductibleCreditProperty, ((NumberBoxWPF)sender).DoubleVal);
      }
    }
  }
}
