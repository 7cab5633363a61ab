// Written from its callers (QBAccountsForm, QBCompanyForm and QBExportForm, which run a QuickBooks connection or
// list fetch inside it): no part holds it. It shows the message, runs the start handler on a worker thread, and
// closes with OK when the handler returns true and with Cancel when it returns false or the user cancels (the
// caller then reads its own error text).
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.ThirdParty
{
	public class ThirdPartyCancelForm : Form
	{
		public delegate bool StartEventHandler();

		private StartEventHandler _start;
		private readonly Label _messageLbl;
		private readonly Button _cancelBtn;

		public ThirdPartyCancelForm()
		{
			_messageLbl = new Label { Location = new Point(12, 12), Size = new Size(300, 40) };
			_cancelBtn = new Button { Text = RS.CANCEL, Location = new Point(237, 60), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
			Controls.Add(_messageLbl);
			Controls.Add(_cancelBtn);
			CancelButton = _cancelBtn;
			ClientSize = new Size(324, 95);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public void Initialize(StartEventHandler start, string message)
		{
			_start = start;
			_messageLbl.Text = message;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			StartEventHandler start = _start;
			if (start == null)
			{
				DialogResult = DialogResult.Cancel;
				return;
			}
			var worker = new Thread(() =>
			{
				bool ok;
				try
				{
					ok = start();
				}
				catch (Exception)
				{
					ok = false;
				}
				// A cancelled dialog is already closed; the handler's result then counts for nothing.
				if (!IsDisposed && IsHandleCreated)
				{
					try
					{
						BeginInvoke(new MethodInvoker(() => { if (Visible) DialogResult = ok ? DialogResult.OK : DialogResult.Cancel; }));
					}
					catch (InvalidOperationException)
					{
					}
				}
			});
			worker.IsBackground = true;
			worker.SetApartmentState(ApartmentState.STA);
			worker.Start();
		}
	}
}
