// Written from its caller (QBExportForm's warning before the accounts setup): no part holds it. It shows the
// message with a "don't show again" box; DontShowAgain holds the box's state before and after the dialog.
using System.Drawing;
using System.Windows.Forms;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.ThirdParty
{
	public class DontShowAgainForm : Form
	{
		private readonly Label _messageLbl;
		private readonly CheckBox _dontShowAgainChk;

		public DontShowAgainForm()
		{
			_messageLbl = new Label { Location = new Point(12, 12), Size = new Size(360, 60) };
			_dontShowAgainChk = new CheckBox { Text = RS.DONT_SHOW_AGAIN, Location = new Point(12, 80), Size = new Size(270, 20) };
			var okBtn = new Button { Text = RS.OK, Location = new Point(297, 78), Size = new Size(75, 23), DialogResult = DialogResult.OK };
			Controls.Add(_messageLbl);
			Controls.Add(_dontShowAgainChk);
			Controls.Add(okBtn);
			AcceptButton = okBtn;
			CancelButton = okBtn;
			ClientSize = new Size(384, 113);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public string Message
		{
			get { return _messageLbl.Text; }
			set { _messageLbl.Text = value; }
		}

		public bool DontShowAgain
		{
			get { return _dontShowAgainChk.Checked; }
			set { _dontShowAgainChk.Checked = value; }
		}
	}
}
