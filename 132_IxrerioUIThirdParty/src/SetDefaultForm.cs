// Written from its caller (QBAccountsForm's AskToSetDefaultAccount, which offers the chosen QuickBooks account or
// item as the default for the other lines of the same type): no part holds it. OK accepts; ResetAll says whether
// every line of the type takes the value, or only the lines still without one.
using System.Drawing;
using System.Windows.Forms;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.ThirdParty
{
	public class SetDefaultForm : Form
	{
		private readonly Label _valueLbl;
		private readonly CheckBox _resetAllChk;

		public SetDefaultForm()
		{
			_valueLbl = new Label { Location = new Point(12, 12), Size = new Size(300, 32) };
			_resetAllChk = new CheckBox { Text = RS.APPLY_TO_ALL, Location = new Point(12, 50), Size = new Size(300, 20) };
			var okBtn = new Button { Text = RS.OK, Location = new Point(156, 82), Size = new Size(75, 23), DialogResult = DialogResult.OK };
			var cancelBtn = new Button { Text = RS.CANCEL, Location = new Point(237, 82), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
			Controls.Add(_valueLbl);
			Controls.Add(_resetAllChk);
			Controls.Add(okBtn);
			Controls.Add(cancelBtn);
			AcceptButton = okBtn;
			CancelButton = cancelBtn;
			ClientSize = new Size(324, 117);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public void Initialize(string value)
		{
			_valueLbl.Text = value;
		}

		public bool ResetAll
		{
			get { return _resetAllChk.Checked; }
		}
	}
}
