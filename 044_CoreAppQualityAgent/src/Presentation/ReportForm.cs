// Written for the build: the tree lacks the "Report View" that MainTask binds to ReportViewController and that
// MainForm's link navigates to. Worked out from its callers: IReportView.SetModel(ErrorReport), ErrorReport's
// PrettyPrint, and QAResource's ERROR_REPORT_VIEWER and INFORMATION_THAT_WILL_BE_SENT strings.
using System.Drawing;
using System.Windows.Forms;
using MVCSharp.Winforms;
using MVCSharp.Winforms.Configuration;
using Core.App.QualityAgent.Models;
using Core.App.QualityAgent.ApplicationLogic;

namespace Core.App.QualityAgent.Presentation
{
	/// <summary>
	/// The Report View: shows, read-only, the report that will be sent.
	/// </summary>
	[WinformsView(typeof(MainTask), MainTask.ReportView)]
	public class ReportForm : WinFormView, IReportView
	{
		private readonly Label _infoLabel = new Label();
		private readonly TextBox _reportField = new TextBox();

		public ReportForm()
		{
			this.Text = QAResource.GetStr("ERROR_REPORT_VIEWER");
			this.ClientSize = new Size(541, 473);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.TopMost = true;
			_infoLabel.Text = QAResource.GetStr("INFORMATION_THAT_WILL_BE_SENT");
			_infoLabel.Dock = DockStyle.Top;
			_reportField.Multiline = true;
			_reportField.ReadOnly = true;
			_reportField.ScrollBars = ScrollBars.Both;
			_reportField.WordWrap = false;
			_reportField.Dock = DockStyle.Fill;
			this.Controls.Add(_reportField);
			this.Controls.Add(_infoLabel);
		}

		public void SetModel(ErrorReport model)
		{
			_reportField.Text = model.PrettyPrint();
		}
	}
}
