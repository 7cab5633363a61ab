/*
 * A window that gives its presenter two callbacks: one builds print-library options for a template
 * and format, and one checks the date field. Both are attached during initialization and detached
 * in close cleanup, each time before the base class does its own steps.
 */
using System;
using System.Windows.Controls;
using Core.Sys.Windows;
using Core.UI;
using Core.UI.WPF;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Report;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;
using Ixrerio.UI.PrintLib;

namespace Ixrerio.UI.Print
{
	/// <summary>
	/// Interaction logic for Print48HrInspectionView.xaml
	/// </summary>
	public partial class Print48HrInspectionView : Ixrerio.UI.Print.Print48HrInspectionWindowWrapper
	{
		public Print48HrInspectionView()
		{
			InitializeComponent();
		}

		protected override void OnInitialize(Print48HrInspectionPresenter presenter)
		{
			// GetPrintLibOptions reads _presenter, so the presenter is stored before the handlers
			// are attached.
			_presenter = presenter;
			_presenter.GetPrintLibOptions += GetPrintLibOptions;
			_presenter.ValidateDate += Validate;
			base.OnInitialize(presenter);
		}

		private PrintLibOptions GetPrintLibOptions(ParseTemplate template, PrintFormat format)
		{
			// The options wrap only the given template and take state from the presenter's data.
			// Preview, printing and messages go to PrintLibUI handlers, and this window is set as
			// owner.
			var options = new PrintLibOptions(new[] { template }, _presenter.EstData.Xm8State, Core.Sys.Cultures.Current)
			{
				Format = format,
				WindowOwner = this,
				PreviewHandler = PrintLibUI.PrintPreview,
				PrinterHandler = PrintLibUI.PrintToPrinter,
				ErrorHandler = PrintLibUI.ErrorMessage,
				InfoHandler = PrintLibUI.InfoMessage
			};
			return options;
		}

		/// <summary>
		/// Returns true when the date is valid. Otherwise it passes the warning to sendWarning, if
		/// one is given, and returns false.
		/// </summary>
		private bool Validate(Action<string> sendWarning)
		{
			string warningMessage;
			if (_date.ValidateDate(_dateCrewDispLabel.Label, out warningMessage))
				return true;
			sendWarning?.Invoke(warningMessage);
			return false;
		}

		protected override void OnClosedCleanUp()
		{
			_presenter.GetPrintLibOptions -= GetPrintLibOptions;
			_presenter.ValidateDate -= Validate;
			base.OnClosedCleanUp();
		}
	}

	public class Print48HrInspectionWindowWrapper : WindowBase<Print48HrInspectionPresenter, Print48HrInspectionModel> { }
}
