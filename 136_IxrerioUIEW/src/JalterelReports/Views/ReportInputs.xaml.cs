/*
 * Code-behind for the report inputs control; it forwards the Open and Save button clicks as
 * parameterless events, and a click with no subscriber does nothing.
 */
using Ixrerio.UI.EW.JalterelReports.ViewModels;

namespace Ixrerio.UI.EW.JalterelReports.Views
{
	/// <summary>
	/// Interaction logic for ReportInputs.xaml
	/// </summary>
	public partial class ReportInputs
	{
		public ReportInputs()
		{
			InitializeComponent();
		}

		public event System.Action SaveClicked;
		public event System.Action OpenClicked;
		
		private void OnOpenClicked(object sender, System.Windows.RoutedEventArgs e)
		{
			OpenClicked?.Invoke();
		}

		private void OnSaveClicked(object sender, System.Windows.RoutedEventArgs e)
		{
			SaveClicked?.Invoke();
		}
	}
}
