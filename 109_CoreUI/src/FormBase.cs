/*
 * Base Windows Forms window that gives every derived form a per-product icon, writes a log line
 * naming the concrete form type before each ShowDialog or non-modal show, and wraps Win32 calls to
 * detect a modal child and to force the window to the front. It also copies window bounds and
 * state to and from WindowInfo so a placement can be saved and restored, and passes menus and
 * controls to LanguageReplacer. When the Silent flag is set, the Shown handler brings the form
 * forward.
 */
using System;
using System.Resources;
using Core.Sys;
using Core.Data;

namespace Core.UI
{
	public class FormBase : System.Windows.Forms.Form
	{
		/* Win32 API Help method flags */
		public const int WINHELP_CMD_HELP_CONTEXT = 0x0001; 

		/// <summary>
		/// Static, so all FormBase instances of one product share a single Icon, which the first
		/// constructor that needs it loads.
		/// </summary>
		static System.Drawing.Icon _xrIcon;
		static System.Drawing.Icon _xmIcon;

		public FormBase()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			IniFile.BaseConfig instConfig = IniFile.GetBaseInstall(IniFile.GetBaseRegFilename());
			// Runs before BuildType.Product is read below, so the icon choice sees any change this
			// call makes.
			BuildType.UtilityApplicationOverrideProduct(instConfig);

			// XtractRebate gets xr.ico and every other product gets xm.ico, both loaded as
			// resources found through FormBase's type.
			if (BuildType.Product == BuildProductEnum.XtractRebate)
			{
				if (_xrIcon == null)
				{
					_xrIcon = new System.Drawing.Icon(typeof(FormBase), "xr.ico");
				}
				this.Icon = _xrIcon;
			}
			else
			{
				if (_xmIcon == null)
				{
					_xmIcon = new System.Drawing.Icon(typeof(FormBase), "xm.ico");
				}
				this.Icon = _xmIcon;
			}
		}

		public sealed override string ToString()
		{
			return base.ToString ();
		}

		#region Show Dialog Override Methods

        /// <summary>
        /// Declared with new, so it hides Form.ShowDialog. A call made through a plain Form
        /// reference skips the log line.
        /// </summary>
        public new System.Windows.Forms.DialogResult ShowDialog()
        {
            ShowDialogInternal();
			return base.ShowDialog();
		}

		protected void ShowDialogNonModal()
		{
			ShowDialogInternal();
			Show();
		}

		public new System.Windows.Forms.DialogResult ShowDialog(
			[NotNull] System.Windows.Forms.IWin32Window owner)
		{
			ShowDialogInternal();

			System.Windows.Forms.DialogResult retVal;
			// A null owner falls back to the ownerless overload instead of passing null to the
			// base call.
			if (owner != null)
				retVal = base.ShowDialog(owner);
			else
				retVal = base.ShowDialog();

			return retVal;
		}

        protected void ShowDialogNonModal(System.Windows.Forms.IWin32Window owner)
        {
            ShowDialogInternal();
            Show(owner);
        }

        private void ShowDialogInternal()
        {
            Log.WriteLog(LogLevel.Info, "Current Form: {0}", GetType().FullName);
        }

		protected override void Dispose(bool disposing)
		{
			base.Dispose( disposing );
		}

		#endregion // Show Dialog Override Methods

		protected bool HasModalChild()
		{
			// Windows disables an owner window while a modal dialog it owns is open, so a disabled
			// handle is taken to mean a modal child is showing.
			return !Core.Win32.User32.IsWindowEnabled(Handle);
		}

		public bool WinApiBringWindowToTop()
		{
			// Short-circuits: with no handle yet it returns false, and BringWindowToTop runs only
			// if SetForegroundWindow succeeded.
			return IsHandleCreated && Core.Win32.User32.SetForegroundWindow(Handle) && Core.Win32.User32.BringWindowToTop(Handle);
		}
		
		public void ReplaceLanguage()
		{
			LanguageReplacer.Replace(this);
		}

		public void ReplaceLanguage(string name)
		{
			LanguageReplacer.Replace(name, this);
		}

		public void ReplaceLanguage(System.Windows.Forms.Menu menu)
		{
			// The menu's name is the form's runtime type name, so each derived form has its own
			// name.
			LanguageReplacer.Replace(GetType().ToString(), menu);
		}

		public static void ReplaceLanguage(string name, System.Windows.Forms.Menu menu)
		{
			LanguageReplacer.Replace(name, menu);
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			this.SuspendLayout();
			// 
			// FormBase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "FormBase";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Shown += new System.EventHandler(FormBase_Shown);
			this.ResumeLayout(false);

		}
		#endregion

		public void MakeFormModifiable(bool enable)
		{
			// Only direct children are switched; nested controls follow their container's Enabled.
			// Labels keep their state.
			foreach (System.Windows.Forms.Control child in Controls)
			{
				if (child is System.Windows.Forms.Label)
					continue;
				child.Enabled = enable;
			}
		}
		
		public void SetWindowInfo(WindowInfo wi, bool setPos)
		{
			// With setPos false the current bounds stay and only the window state is applied. A
			// WindowInfoState outside the three cases leaves WindowState unchanged.
			if (setPos)
			{
				System.Drawing.Rectangle r = Sys.Drawing.ConvertRectangle.ToSystemDrawingRectangle(wi.Rectangle);
				Left = r.Left;
				Top = r.Top;
				Width = r.Width;
				Height = r.Height;
			}

			switch (wi.WindowState)
			{
				case WindowInfo.WindowInfoState.Maximized:
					WindowState = System.Windows.Forms.FormWindowState.Maximized;
					break;
				case WindowInfo.WindowInfoState.Minimized:
					WindowState = System.Windows.Forms.FormWindowState.Minimized;
					break;
				case WindowInfo.WindowInfoState.Normal:
					WindowState = System.Windows.Forms.FormWindowState.Normal;
					break;
			}
		}

		public WindowInfo GetWindowInfo()
		{
			WindowInfo wi = new WindowInfo();

			switch (WindowState)
			{
				// For a maximized or minimized window, RestoreBounds is saved so a restore later
				// returns to the normal size and position rather than the full-screen or minimized
				// one.
				case System.Windows.Forms.FormWindowState.Maximized:
					wi.WindowState = WindowInfo.WindowInfoState.Maximized;
					wi.Rectangle = new WindowInfo.WindowInfoRectangle(RestoreBounds.Left, RestoreBounds.Top, RestoreBounds.Width, RestoreBounds.Height);
					break;
				case System.Windows.Forms.FormWindowState.Minimized:
					wi.WindowState = WindowInfo.WindowInfoState.Minimized;
					wi.Rectangle = new WindowInfo.WindowInfoRectangle(RestoreBounds.Left, RestoreBounds.Top, RestoreBounds.Width, RestoreBounds.Height);
					break;
				case System.Windows.Forms.FormWindowState.Normal:
					wi.WindowState = WindowInfo.WindowInfoState.Normal;
					wi.Rectangle = new WindowInfo.WindowInfoRectangle(Left, Top, Width, Height);
					break;
			}

			return wi;
		}

		protected void InvokeIfNeeded(VoidDelegate function)
		{
			XactUserControl.InvokeIfNeeded(this, function);
		}

		protected void BeginInvokeIfNeeded(bool endInvoke, VoidDelegate function)
		{
			XactUserControl.BeginInvokeIfNeeded(endInvoke, this, function);
		}

		private void FormBase_Shown(object sender, EventArgs e)
		{
			// The flag is cleared on the first form shown, so only that form is forced to the
			// front.
			if (ApplicationData.Silent)
			{
				ApplicationData.Silent = false;
				WinApiBringWindowToTop();
			}
		}
	}
}
