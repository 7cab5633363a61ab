/*
 * Code-behind for the project setup control. Initialization keeps the presenter, subscribes to its
 * requests, binds it as DataContext and signals it as initialized. Requests open modal windows: a
 * phase smart list, or a company-header smart list dialog. Two handlers adjust Telerik color
 * pickers and a day-of-month combo box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Core.UI.WPF;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;
using Ixrerio.UI.Global;
using Telerik.Windows.Controls;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using UserControl = System.Windows.Controls.UserControl;

namespace Ixrerio.UI.ProjMan
{
	/// <summary>
	/// Interaction logic for SetupView.xaml
	/// </summary>
	public partial class SetupView : ControlBase, IViewControl<SetupPresenter, SetupModel>
	{
		#region Private Fields

		private SetupPresenter _presenter;

		#endregion


		#region Constructors

		public SetupView()
		{
			InitializeComponent();
		}

		#endregion


		#region Event Handlers

		public void Initialize([NotNull] SetupPresenter presenter)
		{
			_presenter = presenter;
			// Subscribed before DataContext is set and Initialized is called, so phase-list
			// requests raised during those steps are handled.
			_presenter.OpenPhaseSmartList += _presenter_OpenPhaseSmartList;
			DataContext = presenter;
			((Presenter<SetupModel>)presenter).Initialized();
			_presenter.ShowCompanyHeader += ShowCompanyHeader;
		}

		/// <summary>
		/// Unsubscribes the company-header handler attached in Initialize.
		/// </summary>
		public void CleanUp()
		{
			_presenter.ShowCompanyHeader -= ShowCompanyHeader;
		}
	
		#endregion
		void ShowCompanyHeader(CompanyHeaderSLViewModel companyHeaderViewModel)
		{
			// Builds a paged smart-list dialog of 500 by 350 titled with the localized
			// company-header text, then shows it modally.
			var dialog = this.CreateSmartListDialog<CompanyHeaderPagedSLView, CompanyHeaderSLViewModel, CompanyHeaderPagedSlRow>(
				companyHeaderViewModel, 500, 350, RS.COMPANY_HEADER);
			((Window)dialog).ShowDialog();
		}
		/// <summary>
		/// Static because it needs no instance state; each request opens a new phase window.
		/// </summary>
		static void _presenter_OpenPhaseSmartList(SchedulePhaseSLManagerPresenter presenter)
		{	
			var view = new SchedulePhaseSLView();
			view.ShowDialog(presenter);
		}
		void RadColorPicker_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			RadColorPicker radColorPicker = sender as RadColorPicker;
			if (radColorPicker != null)
			{
				// A click toggles the picker's drop-down: open becomes closed and closed becomes
				// open.
				radColorPicker.IsDropDownOpen = !radColorPicker.IsDropDownOpen;
			}
		}
		private void cbDaysOfTheMonth_Loaded(object sender, RoutedEventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;
			if (comboBox != null)
			{
				// Set on Loaded so the value replaces whatever the template or style applied
				// earlier.
				comboBox.MaxDropDownHeight = double.NaN;
			}
		}
	}
}
