/*
 * Code-behind for the deductible calculator window, whose close button ends it with a true dialog
 * result; the wrapper class types a WindowBase to the calculator presenter and model.
 */
using System.Windows;
using Core.UI;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD.Loss_Information
{
  /// <summary>
  /// Interaction logic for DeductibleCalculatorView.xaml
  /// </summary>
	public partial class DeductibleCalculatorView 
  {
    public DeductibleCalculatorView()
    {
      this.InitializeComponent();
    }

    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
      this.DialogResult = true;
      this.Close();
    }

	}

  public class DeductibleCalculatorViewWrapper : WindowBase<DeductibleCalculatorPresenter, IDeductibleCalculatorModel>{}
}
