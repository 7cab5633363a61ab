/*
 * Shows a small topmost dialog with a title and two lines of status text while work runs.
 * ShowModeless displays it without blocking and hands the form back to the caller.
 * ProcessBackgound instead shows it modally while a BackgroundWorker runs the caller's delegate on
 * another thread. The delegate receives the form and updates its text through the public Set
 * methods, which marshal to the UI thread. Those methods report false once the form has begun
 * closing. An exception thrown by the delegate is kept, then logged and shown only after the
 * progress form is gone.
 */
using System;
using System.Windows.Forms;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using System.ComponentModel;
using System.Globalization;

namespace XV.UI {
	public class XVProgressForm : FormBase {
		private delegate bool SetTextHandler(string text);
		public delegate void XVProgressDelegate(XVProgressForm progForm);

		/// <summary>
		/// Set in FormClosing and read by the OnSet methods, so a caller updating text learns the
		/// dialog is closing.
		/// </summary>
		private bool _closing;
		private IContainer components;
		private Label _label1;
		private Label _label2;

		private XVProgressForm() {
			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		public static XVProgressForm ShowModeless(string titleText, string line1Text, string line2Text) {
			XVProgressForm prog = new XVProgressForm();
			prog.Text = titleText;
			prog.OnSetLine1Text(line1Text);
			prog.OnSetLine2Text(line2Text);
			prog.Show();
			prog.Refresh();
			return prog;
		}

		public static bool ProcessBackgound(IWin32Window parent, string titleText, string line1Text, string line2Text, 
				XVProgressDelegate del) {
			Exception exception = null;
			using (var prog = new XVProgressForm())
			using (var backgroundWorker = new BackgroundWorker()) {
				prog.Text = titleText;
				prog.OnSetLine1Text(line1Text);
				prog.OnSetLine2Text(line2Text);
				// The culture is read on the calling thread and applied inside the worker before
				// the delegate runs, so the work uses the same culture name.
				string culture = CultureInfo.CurrentCulture.ToString();
				backgroundWorker.DoWork += (_, __) => {
					try {
						Cultures.Current = culture;
						del(prog);
					} catch (Exception ex) {
						exception = ex;
					}
				};
				backgroundWorker.RunWorkerCompleted += (_, __) => {
					prog.Close();
				};
				// Starting the worker only once the form is shown means the Close raised on
				// completion cannot come before the dialog is up.
				prog.Shown += (_, __) => backgroundWorker.RunWorkerAsync();
				using (new WaitIndicator())
					prog.ShowDialog(parent);
			}
			// Checked after both using blocks have disposed the form and worker, so the error
			// dialog appears on its own.
			if (exception != null) {
				Log.LogException(exception);
				using (var td = new ThreadExceptionDialog(exception)) {
					td.ShowDialog(parent);
				}
			}
			// True means the delegate threw, and false means it finished normally.
			return exception != null;
		}

		public bool SetTitleText(string text) {
			try {
				// Invoke runs the handler on the UI thread and waits for its result. Any
				// exception, such as one raised once the form's handle is gone, is swallowed and
				// gives false.
				return (bool)Invoke(new SetTextHandler(OnSetTitleText), new object[] { text });
			} catch (Exception) {
			}
			return false;
		}

		public bool SetLine1Text(string text) {
			try {
				return (bool)Invoke(new SetTextHandler(OnSetLine1Text), new object[] { text });
			} catch (Exception) {
			}
			return false;
		}

		public bool SetLine2Text(string text) {
			try {
				return (bool)Invoke(new SetTextHandler(OnSetLine2Text), new object[] { text });
			} catch (Exception) {
			}
			return false;
		}

		private bool OnSetTitleText(string text) {
			Text = text;
			Refresh();
			// Returns false once closing has begun.
			return !_closing;
		}

		private bool OnSetLine1Text(string text) {
			_label1.Text = text;
			this.Refresh();
			_label1.Refresh();
			return !_closing;
		}

		private bool OnSetLine2Text(string text) {
			_label2.Text = text;
			Refresh();
			_label2.Refresh();
			return !_closing;
		}


		private void TextOnlyProgressForm_FormClosing(object sender, FormClosingEventArgs e) {
			// Zero opacity hides the form at once while it is closing.
			Opacity = 0;
			_closing = true;
		}

		private void TextOnlyProgressForm_Load(object sender, EventArgs e) {
			// AutoSize with GrowAndShrink lets long text widen the form, so its size is capped at
			// the working area of the screen it is on.
			MaximumSize = Screen.FromControl(this).WorkingArea.Size;
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this._label1 = new System.Windows.Forms.Label();
			this._label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _label1
			// 
			this._label1.AutoSize = true;
			this._label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._label1.Location = new System.Drawing.Point(12, 9);
			this._label1.Name = "_label1";
			this._label1.Size = new System.Drawing.Size(41, 13);
			this._label1.TabIndex = 0;
			this._label1.Text = "label1";
			// 
			// _label2
			// 
			this._label2.AutoSize = true;
			this._label2.Location = new System.Drawing.Point(12, 31);
			this._label2.Name = "_label2";
			this._label2.Size = new System.Drawing.Size(35, 13);
			this._label2.TabIndex = 1;
			this._label2.Text = "label2";
			// 
			// XVprogressForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(394, 68);
			this.ControlBox = false;
			this.Controls.Add(this._label2);
			this.Controls.Add(this._label1);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 100);
			this.Name = "XVProgressForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "XVProgressForm";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TextOnlyProgressForm_FormClosing);
			this.Load += new System.EventHandler(this.TextOnlyProgressForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
