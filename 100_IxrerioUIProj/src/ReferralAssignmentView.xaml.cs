using System.Windows;
using System.Windows.Controls;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.Sys;
using Core.UI;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.Global.Model.Low;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.UI.Low;
using Ixrerio.UI.PrintLib;

namespace Ixrerio.UI.Proj
{
	public class ReferralAssignmentViewWrapper : WindowBase<ReferralAssignmentPresenter, ReferralAssignmentModel>
	{
	}

	/// <summary>
	/// Interaction logic for ReferralAssignmentView.xaml
	/// </summary>
	public partial class ReferralAssignmentView : ReferralAssignmentViewWrapper
	{
		public ReferralAssignmentView()
		{
			InitializeComponent();
		}

		protected override void OnInitialize([NotNull] ReferralAssignmentPresenter presenter)
		{
			// The base call runs first because it sets _presenter, which the null check below
			// depends on.
			base.OnInitialize(presenter);

			// Handle cases where nothing is wired up to the presenter.
			if (_presenter == null)
				return;

			// The presenter opens these dialogs through the delegates; each one is cleared in
			// CleanUp so that a closed view cannot be called again.
			_presenter.ShowContactList = OpenDialog<ContactSmartListModel, Contact.ContactSmartListView, ContactSmartListPresenter>;
			_presenter.ShowCategoriesSL = OpenDialog<CatSLModel, CatSLView, CatSLPresenter>;
			_presenter.ShowCoverageSL = OpenDialog<CoverageSLModel, CovLoss.CoverageSmartList, CoverageSLPresenter>;
			_presenter.AddToNotes = AddToNotes;
			_presenter.ViewReport = ViewReport;
			_presenter.ShowInfo = ShowInfo;
			_presenter.ShowWarning = ShowWarning;
			_presenter.ShowSeriousError = ShowSeriousError;

			_tagFilterPane.Initialize(presenter.TagFilterPanePresenter);
			_rtfEditor.Initialize(presenter.GetRtfEditorPresenter());

			// CleanUp unhooks itself, so it runs only once per window.
			Closed += CleanUp;
		}

		/// <summary>
		/// Clearing the delegates releases the presenter's references back to this window before
		/// its memory is cleaned up.
		/// </summary>
		public void CleanUp(object sender, System.EventArgs e)
		{
			Closed -= CleanUp;

			if (_presenter != null)
			{
				_presenter.ShowContactList = null;
				_presenter.ShowCategoriesSL = null;
				_presenter.ShowCoverageSL = null;
				_presenter.AddToNotes = null;
				_presenter.ViewReport = null;
				_presenter.ShowInfo = null;
				_presenter.ShowWarning = null;
				_presenter.ShowSeriousError = null;

				_presenter.CleanUpMemory();
			}
		}

		#region Events

		/// <summary>
		/// The typed coverage and category text is only committed to the presenter when the editor
		/// loses focus.
		/// </summary>
		protected void OnCovSLLostFocus(object sender, System.EventArgs e)
		{
			if (_presenter != null)
				_presenter.UpdateCovText();
		}

		protected void OnCatSLLostFocus(object sender, System.EventArgs e)
		{
			if (_presenter != null)
				_presenter.UpdateCatText();
		}

		#endregion Events

		#region Presenter Event Actions

		/// <summary>
		/// Adds text to the end of the notes RTB.
		/// </summary>
		/// <param name="text">Text to add.</param>
		private void AddToNotes([NotNull] string text)
		{
			// Moves to cursor to the end of the text.
			_rtfEditor.MoveCaretToEnd();

			// Inserts text at the cursor's position.
			// The "\n" ends the previous line before adding the text.
			_rtfEditor.InsertText("\n" + text);
		}

		/// <summary>
		/// Generates the report identified by reportName.
		/// </summary>
		/// <param name="estData">The estimate data to generate the report with.</param>
		/// <param name="reportName">The report name.</param>
		private void ViewReport([NotNull] EstData estData, [NotNull] string reportName)
		{
			// The report is rendered with the current UI culture and this window as its owner.
			PrintLibUI.GenerateReport(estData, reportName, null,
				true, true, PrintFormat.None, this, null, false,
				System.Threading.Thread.CurrentThread.CurrentUICulture.ToString(), null);
		}

		private void ShowInfo([NotNull] string message)
		{
			MessageBoxNew.Info(this, message);
		}

		private void ShowWarning([NotNull] string message)
		{
			MessageBoxNew.Warning(this, message);
		}

		private void ShowSeriousError([NotNull] string message)
		{
			MessageBoxNew.SeriousError(this, message);
		}

		#endregion Presenter Event Actions
	}
}
