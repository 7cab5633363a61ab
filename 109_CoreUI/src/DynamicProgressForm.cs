using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Core.MP.Model;
using Core.MP.Model.UI;
using Core.MP.Presenter.UI;
using Core.Sys;
using System.Windows.Controls;
using Core.Data;
using Resp = Core.Data.Res;


namespace Core.UI
{
	/// <summary>
	/// The form with the progress bar
	/// </summary>
	public class DynamicProgressForm : FormBase, IDynamicProgressWithCancel
	{
		#region Private Data

		/// <summary>Maximum number of progress indicators that will be visible at one time</summary>
		private const int MaxLevels = 2;

		/// <summary>Parameter for WM_SYSCOMMAND to close form</summary>
		private const long SC_CLOSE 	= 0xF060L;

		/// <summary>Parameter for WM_SYSCOMMAND to minimize form</summary>
		private const long SC_MINIMIZE = 0xF020L;

		/// <summary>Windows message to handle system commands such as close and minimize</summary>
		private const int WM_SYSCOMMAND = 0x0112;


		/// <summary>The ElementHost control containing the progress bars</summary>
		private ElementHost _progressIndicator1;

		/// <summary>The vertical distance between each progress indicator</summary>
		private int _heightPer;

		/// <summary>The vertical distance that the cancel button is offset from the progress indicator</summary>
		private int _cancelSpace;


		/// <summary>The vertical distance that the progress bar is offset from the last progress indicator</summary>
		private int _progressSpace;

		/// <summary>The title of the form that does not include the percent completion</summary>
		private string _originalText;

		/// <summary>Set to true if the user opts to cancel the operation</summary>
		private bool _cancelled;

		/// <summary>The method to be executed on a background thread once the form has loaded</summary>
		private ParameterizedThreadStart _function;

		/// <summary>The parameter to be passed to the background thread when it starts executing</summary>
		private object _parameter;

		/// <summary>The method to be executed when the background thread returns</summary>
		private AsyncCallback _callback;

		/// <summary>True when the form can be closed or minimized to the notification icon</summary>
		private bool _useNotify;

		/// <summary>Whether or not to show the progress bar</summary>
		private bool ShowProgressBar = true;

		/// <summary>The form</summary>
		private static DynamicProgressForm _form;

		/// <summary>True when the form is hidden to the notification icon</summary>
		private bool _hidden;

		private readonly List<Indicator> _indicators = new List<Indicator>();

		/// <summary>
		/// Index of the current progress indicator
		/// </summary>
		private int _current = -1;

		/// <summary>
		/// True when the cancel button should be enabled
		/// </summary>
		private bool _activeCancel = true;

		private bool _visibleCancel = true;

		private bool _reallyClose = true;

		/// <summary>
		/// Initializes a new instance of the form
		/// </summary>
		public DynamicProgressForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Set controls that are not required
			ReplaceLanguage();
			_originalText = Text;
			_activeCancel = false;
			_buttonCancel.Enabled = false;
			_visibleCancel = false;
			_buttonCancel.Hide();

			// Initialize the first progress bar
			Core.MP.Model.UI.ProgressIndicatorModel model = new Core.MP.Model.UI.ProgressIndicatorModel();
			Core.MP.Presenter.UI.ProgressIndicatorPresenter presenter = new Core.MP.Presenter.UI.ProgressIndicatorPresenter(model);
			var progressIndicatorWpf = new ProgressIndicatorWPF();
			progressIndicatorWpf.Initialize(presenter);
			progressIndicatorWpf.Presenter.Action = null;
			progressIndicatorWpf.Presenter.Item = null;
			progressIndicatorWpf.Presenter.Maximum = 0;
			progressIndicatorWpf.Presenter.Value = 0;
			_progressIndicator1 = new ElementHost();
			_progressIndicator1.Child = progressIndicatorWpf;
			_progressIndicator1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			_progressIndicator1.Location = new System.Drawing.Point(3, 3);
			_progressIndicator1.Name = "_progressIndicator1";
			_progressIndicator1.Size = new System.Drawing.Size(340, 13);
			_progressIndicator1.TabIndex = 0;
			Controls.Add(_progressIndicator1);

			checked
			{
				_heightPer = _progressBar.Top - _progressIndicator1.Top;
				_cancelSpace = _buttonCancel.Bottom - _progressBar.Bottom;
				_progressSpace = _progressBar.Bottom - _progressIndicator1.Bottom;
				ChangeHeight(-_cancelSpace);
				if (ShowProgressBar)
				{
					_progressBar.Maximum = _progressBar.Width;
					_progressBar.Style = ProgressBarStyle.Marquee;
					_progressBar.MarqueeAnimationSpeed = 50;
				}
				else
				{
					_progressBar.Hide();
					_buttonCancel.Top -= _progressSpace;
					ChangeHeight(-_progressSpace);
				}
				SetLocation();
			}
		}

        public ParameterizedThreadStart Function
		{
			get
			{
				return _function;
			}
			set
			{
				_function = value;
			}
		}

        public object Parameter
		{
			get
			{
				return _parameter;
			}
			set
			{
				_parameter = value;
			}
		}

		public AsyncCallback Callback
		{
			get
			{
				return _callback;
			}
			set
			{
				_callback = value;
			}
		}

        public bool UseNotify
		{
			get
			{
				return _useNotify;
			}
			set
			{
				_useNotify = value;
				ControlBox = _useNotify;
				MaximizeBox = false;
			}
		}

		#endregion

		#region Public Interface - Progress indicators management

		/// <returns>The index of the current progress indicator</returns>
		public int CurrentIndex
		{
			get
			{
				return _current;
			}
		}

		/// <returns>Information about the current progress indicator, or null if the are no active indicators</returns>
		public Indicator Current
		{
			get
			{
				if (_current >= 0 && _current < _indicators.Count)
				{
					return _indicators[_current];
				}
				return null;
			}
		}

		/// <summary>
		/// Sets the item markquee of the current progress indicator. Also restores the opacity of the form in case it was dimmed previously.
		/// </summary>
		public string Item
		{
			set
			{
				Invoke(delegate
				{
					Indicator current = Current;
					if (current != null)
					{
						current.PIWPF.Presenter.Item = value;
						Opacity = 1.0;
					}
				});
			}
		}

		/// <summary>
		/// Sets the current value of the progress bar for the current progress indicator. Also restores the opacity of the form in case it was dimmed previously.
		/// </summary>
        public int Value
		{
			set
			{
				Invoke(delegate
				{
					Indicator current = Current;
					if (current != null)
					{
						current.PIWPF.Presenter.Value = value;
						Opacity = 1.0;
					}
				});
			}
		}

		/// <summary>
		/// Pushes a new indicator onto the stack.  New indicators are not visible until the show timer fires.
		/// </summary>
		/// <param name="action">What the dynamic progress form is trying to do</param>
		/// <param name="maximum">The maximum amount of progress</param>
		/// <param name="allowCancel">Indicates if the form can be cancelled</param>
        public void Push(string action, int maximum, AllowCancelEnum allowCancel)
		{
			Invoke(delegate
			{
				Opacity = 1.0;
				if (Current != null)
				{
					Current.PIWPF.Presenter.ValueChanged -= indicator_ValueChanged;
				}
				checked
				{
					_current++;
					if (_indicators.Count <= _current)
					{
						ElementHost newControl;
						if (_current == 0)
						{
							newControl = _progressIndicator1;
						}
						else
						{
							newControl = NewIndicator();
						}
						AddIndicator(newControl);
					}
					ActivateCurrentIndicator(action, maximum, allowCancel);
					if (Current != null)
					{
						Current.PIWPF.Presenter.ValueChanged += indicator_ValueChanged;
					}
					if (allowCancel != AllowCancelEnum.NoDecision)
					{
						UpdateCancel();
					}
				}
			});
		}

		/// <summary>
		/// Compute the overall percent complete of the entire stack and show it in the title.
		/// </summary>
        private void indicator_ValueChanged()
		{
			double weight = 1.0;
			double percent = 0.0;
			foreach (Indicator indicator in _indicators)
			{
				if (!indicator.Active)
				{
					break;
				}
				if (indicator.PIWPF.Presenter.Maximum == int.MaxValue)
				{
					percent = double.MaxValue;
					break;
				}
				if (indicator.PIWPF.Presenter.Value >= indicator.PIWPF.Presenter.Maximum)
				{
					percent += weight;
					break;
				}
				if (indicator.PIWPF.Presenter.Maximum != 1)
				{
					double max = indicator.PIWPF.Presenter.Maximum;
					double ratio = (double)indicator.PIWPF.Presenter.Value / max;
					percent += ratio * weight;
					weight *= 1.0 / max;
				}
			}
			if (percent == double.MaxValue)
			{
				Text = _originalText;
			}
			else
			{
				Text = string.Format("{0} ({1}%)", _originalText, (int)(percent * 100.0));
			}
			if (ShowProgressBar && percent == double.MaxValue && _progressBar.Style != ProgressBarStyle.Marquee)
			{
				_progressBar.Style = ProgressBarStyle.Marquee;
			}
			Update();
		}

		/// <summary>
		/// Pops the current indicator off the stack.  That indicator and any inactive indicators that preceed it are not hidden until the hide timer fires.
		/// </summary>
		/// <returns>Always returns true (to aid debugging)</returns>
		public bool Pop()
		{
			Invoke(delegate
			{
				if (Current != null)
				{
					Current.PIWPF.Presenter.ValueChanged -= indicator_ValueChanged;
				}
				DeactivateCurrentIndicator();
				checked
				{
					_current--;
					if (Current != null)
					{
						Current.PIWPF.Presenter.ValueChanged += indicator_ValueChanged;
					}
					UpdateCancel();
				}
			});
			return true;
		}

		#endregion

		#region Public Interface

		/// <summary>
		/// The event that occurs when the user cancels the operation
		/// </summary>
		public event Action OnCancelled;

		/// <summary>Used to determine if the user has cancelled the form</summary>
		/// <returns>True if the user has cancelled this form</returns>
        public bool Cancelled
		{
			get
			{
				return _cancelled;
			}
			set
			{
				if (_cancelled != value)
				{
					_cancelled = value;
					if (_cancelled && OnCancelled != null)
					{
						OnCancelled();
					}
				}
			}
		}
		
		#endregion

		#region Private Interface

		/// <summary>
		/// Because updating the progress bar is often called for the background thread it needs to use BeginInvoke to notify the main UI thread instead of performing the change itself
		/// </summary>
		/// <param name="function">The process which shows/hides the active indicators and cancel button</param>
        private void Invoke(VoidDelegate function)
		{
			try
			{
				BeginInvokeIfNeeded(true, function);
				BeginInvokeIfNeeded(true, Refresh);
			}
			catch
			{
			}
		}

		#endregion
		
		#region Public static Utility Routines

		/// <summary>
		/// Creates a simple Dynamic Progress Form
		/// </summary>
		/// <returns>The new form - show the form to start processing</returns>
        public static DynamicProgressForm Open()
		{
			if (ApplicationData.Silent)
			{
				return null;
			}
			object busy;
			Monitor.Enter(busy = _busy);
			try
			{
				checked
				{
					int tries = 0;
					_form = null;
					Thread thread = Core.Sys.CoreThread.Create("DynamicPrograssFormThread", ShowProgressDialog);
					thread.SetApartmentState(ApartmentState.STA);
					thread.Start();
					while (_form == null && tries <= 10)
					{
						Thread.Sleep(100);
						tries++;
					}
					return _form;
				}
			}
			catch
			{
				return null;
			}
			finally
			{
				Monitor.Exit(busy);
			}
		}

		/// <summary>
		/// Closes the DynamicProgressForm form.
		/// </summary>
		/// <param name="form">The form</param>
        public static void Close(DynamicProgressForm form)
		{
			if (form != null)
			{
				form._timerShow.Stop();
				form._timerHide.Stop();
				form.BeginInvokeIfNeeded(true, delegate
				{
					form.Close();
					form.Dispose();
				});
			}
		}

        private static void ShowProgressDialog()
		{
			DynamicProgressForm form = new DynamicProgressForm();
			form.Function = ProgressDialogShowing;
			form.Parameter = form;
			form.Name = "Fendanex Dynamic Progress Form";
			form.ShowDialog();
		}

        private static void ProgressDialogShowing(object param)
		{
			DynamicProgressForm form = param as DynamicProgressForm;
			if (form != null)
			{
				_form = form;
			}
		}

		
		#endregion

		#region Progress Indicator Utility Routines

		/// <summary>
		/// Generate a new ElementHost which will display the contents of a ProgressIndicatorWPF instance
		/// </summary>
		/// <returns>The new ElementHost, placed below the last progress indicator</returns>
		private ElementHost NewIndicator()
		{
			ElementHost lastHost = _indicators[_indicators.Count - 1].Control;
			ElementHost newHost = new ElementHost();
			Core.MP.Model.UI.ProgressIndicatorModel model = new Core.MP.Model.UI.ProgressIndicatorModel();
			Core.MP.Presenter.UI.ProgressIndicatorPresenter presenter = new Core.MP.Presenter.UI.ProgressIndicatorPresenter(model);
			presenter.Action = null;
			presenter.Item = null;
			ProgressIndicatorWPF control = new ProgressIndicatorWPF();
			control.Initialize(presenter);
			newHost.Child = control;
			newHost.Size = lastHost.Size;
			checked
			{
				newHost.Location = new System.Drawing.Point(lastHost.Left, lastHost.Top + _heightPer);
				newHost.Anchor = lastHost.Anchor;
				Controls.Add(newHost);
				return newHost;
			}
		}

		/// <summary>
		/// Add an ElementHost to the list of progress indicators (inactive and hidden)
		/// </summary>
		/// <param name="indicator">The ElementHost representing the new progress bar</param>
        private void AddIndicator(ElementHost indicator)
		{
			_indicators.Add(new Indicator(indicator, active: false, visible: false));
			indicator.Hide();
		}

		/// <summary>Dispose of the given ElementHost and remove it from the list</summary>
		/// <param name="index">The index of the progress bar to dispose and remove</param>
        private void RemoveIndicator(int index)
		{
			using (ElementHost control = _indicators[index].Control)
			{
				Controls.Remove(control);
				((ProgressIndicatorWPF)control.Child).Presenter.Cleanup();
				control.Dispose();
			}
			_indicators.RemoveAt(index);
		}

		/// <summary>
		/// Starts the animation of the progress indicator and sets it's label
		/// </summary>
		/// <param name="action">The new label to be applied</param>
		/// <param name="maximum">The new maximum of the progress indicator</param>
		/// <param name="allowCancel">Whether the action allows cancel</param>
        private void ActivateCurrentIndicator(string action, int maximum, AllowCancelEnum allowCancel)
		{
			Opacity = 1.0;
			Indicator current = Current;
			if (current != null)
			{
				current.Active = true;
				current.Control.Enabled = true;
				if (_current == 0)
				{
					SetTitle(action);
					current.PIWPF.Presenter.Action = new Core.MP.Model.UI.ProgressAction(action, allowCancel);
				}
				else
				{
					current.PIWPF.Presenter.Action = new Core.MP.Model.UI.ProgressAction(action, allowCancel);
				}
				current.PIWPF.Presenter.Maximum = maximum;
			}
		}

		/// <summary>
		/// Resets the current progress indicator and marks it inactive
		/// </summary>
        private void DeactivateCurrentIndicator()
		{
			Indicator current = Current;
			if (current == null)
			{
				return;
			}
			current.Active = false;
			ElementHost control = current.Control;
			ProgressIndicatorPresenter presenter = ((ProgressIndicatorWPF)control.Child).Presenter;
			presenter.Maximum = 0;
			presenter.Value = 0;
			presenter.Action = null;
			presenter.Item = string.Empty;
			control.Enabled = false;
		}

		/// <summary>Ensures that the entire form is visible</summary>
        private void SetLocation()
		{
			checked
			{
				int left = SystemInformation.WorkingArea.Right / 2 - Width / 2;
				int top = SystemInformation.WorkingArea.Bottom - Height;
				if (left < 0)
				{
					left = 0;
				}
				else if (left + Width > SystemInformation.WorkingArea.Right)
				{
					left = SystemInformation.WorkingArea.Right - Width;
				}
				if (top < 0)
				{
					top = 0;
				}
				else if (top + Height > SystemInformation.WorkingArea.Bottom)
				{
					top = SystemInformation.WorkingArea.Bottom - Height;
				}
				Location = new Point(left, top);
			}
		}

		/// <summary>
		/// Increase the client height of this form by a given amount - probably negative
		/// </summary>
		/// <param name="add">The amount to add</param>
        private void ChangeHeight(int add)
		{
			Height += add;
			SetLocation();
		}

		/// <summary>
		/// Checks to see if the cancel button should be enabled every time a new progress indicator is activated
		/// </summary>
		/// <param name="enable">True if the current progress indicator has enabled cancel</param>
        private void EnableCancel(bool enable)
		{
			if (_activeCancel != enable)
			{
				_activeCancel = enable;
				_buttonCancel.Enabled = enable;
			}
		}

		/// <summary>
		/// Updates the cancel button to reflect the current progress indicator
		/// </summary>
        private void UpdateCancel()
		{
			ProgressAction progressAction = null;
			for (int index = _current; index >= 0; index = checked(index - 1))
			{
				ProgressAction action = ((ProgressIndicatorWPF)_indicators[index].Control.Child).Presenter.Action;
				if (action != null && action.AllowCancel != AllowCancelEnum.NoDecision)
				{
					progressAction = action;
					break;
				}
			}
			bool enable = false;
			if (progressAction != null)
			{
				enable = progressAction.AllowCancel == AllowCancelEnum.True;
			}
			EnableCancel(enable);
		}

		/// <summary>
		/// Change the text of the progress form as well as the notification icon
		/// </summary>
		/// <param name="title">The new title</param>
        private void SetTitle(string title)
		{
			string trimmed = title.TrimEnd('.').TrimEnd(' ') + " ...";
			string iconText = trimmed;
			string applicationForDisplay = ApplicationData.GetApplicationForDisplay();
			if (applicationForDisplay.Length > 0)
			{
				Text = Resp.RS.APP_PROGRESS(applicationForDisplay);
				_originalText = Text;
				iconText = applicationForDisplay + " - " + iconText;
			}
			_notifyIcon.Text = iconText;
		}

		#endregion

		#region Private Event - Delayed Show and Hide

		/// <summary>
		/// Show all active progress indicators.  Move the progress bar accordingly.
		/// </summary>
        private void ShowActive()
		{
			int offset = 0;
			int index = 0;
			checked
			{
				for (int remaining = Math.Min(_indicators.Count, MaxLevels); remaining > 0; remaining--)
				{
					Indicator indicator = _indicators[index];
					if (!indicator.Active)
					{
						break;
					}
					if (!indicator.Visible)
					{
						indicator.Visible = true;
						if (index != 0)
						{
							offset += _heightPer;
						}
						indicator.Control.Show();
					}
					index++;
				}
				if (offset != 0)
				{
					_progressBar.Top += offset;
					_buttonCancel.Top += offset;
				}
				if (_activeCancel && !_visibleCancel)
				{
					_buttonCancel.Enabled = true;
					_visibleCancel = true;
					_buttonCancel.Show();
					offset += _cancelSpace;
				}
				if (offset != 0)
				{
					ChangeHeight(offset);
				}
			}
		}

		/// <summary>
		/// Hide all inactive progress indicators.  Move the progress bar accordingly.
		/// </summary>
        private void RemoveInactive()
		{
			int offset = 0;
			checked
			{
				for (int index = _indicators.Count - 1; index > 0; index--)
				{
					Indicator indicator = _indicators[index];
					if (indicator.Active)
					{
						break;
					}
					if (indicator.Visible)
					{
						offset -= _heightPer;
					}
					RemoveIndicator(index);
				}
				if (offset != 0)
				{
					_progressBar.Top += offset;
					_buttonCancel.Top += offset;
				}
				if (!_activeCancel && _visibleCancel)
				{
					_buttonCancel.Enabled = false;
					_visibleCancel = false;
					_buttonCancel.Hide();
					offset -= _cancelSpace;
				}
				if (offset != 0)
				{
					ChangeHeight(offset);
				}
			}
		}

		#endregion

		#region Private Data - Event Handlers

		/// <summary>
		/// Start the worker thread function
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void Application_Idle(object sender, EventArgs e)
		{
			Application.Idle -= Application_Idle;
			if (_function != null)
			{
				_function.BeginInvoke(_parameter, FunctionCallback, this);
			}
			_timerShow.Start();
			_timerHide.Start();
		}

		/// <summary>
		/// Waits for the application to become idle before starting the work
		/// </summary>
		/// <param name="sender">Standard event params (sender)</param>
		/// <param name="e">Standard event params (e)</param>
        private void DynamicProgressForm_Load(object sender, EventArgs e)
		{
			Application.Idle += Application_Idle;
		}

		/// <summary>
		/// Change the DialogStatus to None and set Cancelled to true which calls the OnCancelled event
		/// </summary>
		/// <param name="sender">Standard event params (sender)</param>
		/// <param name="e">Standard event params (e)</param>
        private void _buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.None;
			Cancelled = true;
		}

		private void _timerShow_Tick(object sender, EventArgs e)
		{
			_timerShow.Stop();
			Invoke(ShowActive);
			_timerShow.Start();
		}

		private void _timerHide_Tick(object sender, EventArgs e)
		{
			_timerHide.Stop();
			Invoke(RemoveInactive);
			_timerHide.Start();
		}

		/// <summary>Call the callback routine to finish work</summary>
		/// <param name="result">IAsyncResult</param>
        private void FunctionCallback(IAsyncResult result)
		{
			if (_callback != null)
			{
				_callback(result);
			}
		}

		#endregion
		#region Methods and Events relevant when UseNotify == true

		/// <summary>True when the notification icon for the form is visible.</summary>
        public bool NotifyIconVisible
		{
			get
			{
				return _notifyIcon.Visible;
			}
		}

        private void HideMe()
		{
			if (!_hidden)
			{
				Visible = false;
				Hide();
				_hidden = true;
			}
			if (_notifyIcon.Visible != _hidden)
			{
				_notifyIcon.Visible = _hidden;
			}
		}

        private void RestoreMe()
		{
			if (base.WindowState == FormWindowState.Minimized)
			{
				base.WindowState = FormWindowState.Normal;
			}
			if (_hidden)
			{
				Visible = true;
				Show();
				_hidden = false;
			}
			else
			{
				TopMost = true;
				TopMost = false;
				Activate();
			}
			if (_notifyIcon.Visible != _hidden)
			{
				_notifyIcon.Visible = _hidden;
			}
		}

		/// <summary>set the text of the ballon that appears when icon is clicked.</summary>
		/// <param name="text">The text to display</param>
        public void SetBalloonText(string text)
		{
			_notifyIcon.BalloonTipText = text;
		}

		/// <summary>Shows the balloon tip of the notification icon.</summary>
		/// <param name="timeout">Not used; the balloon is shown for three seconds.</param>
        public void ShowBalloonTip(int timeout)
		{
			_notifyIcon.ShowBalloonTip(3000);
		}

		/// <summary>Override the standard wndproc to process messages to hide the form</summary>
		/// <param name="m">Windows Message object</param>
        protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// Closing or minimizing through the system menu hides the form instead
			switch ((long)m.Msg)
			{
			case WM_SYSCOMMAND:
			{
				IntPtr intPtr = m.WParam;
				long cmdparam = intPtr.ToInt64();
				switch (cmdparam)
				{
				case SC_CLOSE:
					_reallyClose = false;
					break;
				case SC_MINIMIZE:
					HideMe();
					return;
				}
				break;
			}
			}
			base.WndProc(ref m);
		}

        private void DynamicProgressForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!_reallyClose)
			{
				HideMe();
				e.Cancel = true;
				_reallyClose = true;
			}
			else
			{
				_timerShow.Stop();
				_timerHide.Stop();
			}
		}

        private void _notifyIcon_DoubleClick(object sender, EventArgs e)
		{
			RestoreMe();
		}
		#endregion

        protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>Required designer variable.</summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>The cancel button on the form</summary>
		private System.Windows.Forms.Button _buttonCancel;

		/// <summary>The timer for how long to wait before showing the progress bars</summary>
		private System.Windows.Forms.Timer _timerShow;

		/// <summary>The timer for rolling up the progress bars that are no longer being used</summary>
		private System.Windows.Forms.Timer _timerHide;

		/// <summary>The icon shown in the notification area while the form is hidden.</summary>
		private System.Windows.Forms.NotifyIcon _notifyIcon;

		/// <summary>The progress bar on the form - Only shows if ShowProgressbar is true</summary>
		private System.Windows.Forms.ProgressBar _progressBar;

		private static object _busy = new object();

        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynamicProgressForm));
            this._buttonCancel = new System.Windows.Forms.Button();
            this._timerShow = new System.Windows.Forms.Timer(this.components);
            this._timerHide = new System.Windows.Forms.Timer(this.components);
            this._notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this._progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonCancel.Location = new System.Drawing.Point(268, 33);
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.Size = new System.Drawing.Size(75, 23);
            this._buttonCancel.TabIndex = 1;
            this._buttonCancel.Text = "Cancel";
            this._buttonCancel.UseVisualStyleBackColor = true;
            this._buttonCancel.Click += new System.EventHandler(this._buttonCancel_Click);
            // 
            // _timerShow
            // 
            this._timerShow.Interval = 500;
            this._timerShow.Tick += new System.EventHandler(this._timerShow_Tick);
            // 
            // _timerHide
            // 
            this._timerHide.Interval = 2000;
            this._timerHide.Tick += new System.EventHandler(this._timerHide_Tick);
            // 
            // _notifyIcon
            // 
            this._notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("_notifyIcon.Icon")));
            this._notifyIcon.Text = "Please Wait . . .";
            this._notifyIcon.DoubleClick += new System.EventHandler(this._notifyIcon_DoubleClick);
            // 
            // _progressBar
            // 
            this._progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._progressBar.Location = new System.Drawing.Point(3, 19);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(340, 10);
            this._progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this._progressBar.TabIndex = 2;
            // 
            // DynamicProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(348, 61);
            this.ControlBox = false;
            this.Controls.Add(this._progressBar);
            this.Controls.Add(this._buttonCancel);
            this.MaximizeBox = false;
            this.Name = "DynamicProgressForm";
            this.Opacity = 0D;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Please Wait . . .";
            this.Load += new System.EventHandler(this.DynamicProgressForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DynamicProgressForm_FormClosing);
            this.ResumeLayout(false);

		}

        #endregion

        #region Nested type: Indicator

        /// <summary>
        /// Indicator used to keep track of current progress indicators
        /// </summary>
        public class Indicator
        {
            /// <summary>The ElementHost</summary>
            public readonly ElementHost Control;

            /// <summary>
            /// True while the indicator is in use
            /// </summary>
            public bool Active;


            /// <summary>
            /// True while the indicator is shown on the form
            /// </summary>
            public bool Visible;

            /// <summary>
            /// The progress indicator hosted by the ElementHost.
            /// </summary>
            /// <returns>The hosted ProgressIndicatorWPF</returns>
            public ProgressIndicatorWPF PIWPF
            {
                get
                {
                    return (ProgressIndicatorWPF)Control.Child;
                }
            }

            /// <summary>Initializes a new instance of the Indicator class.</summary>
            /// <param name="control">The ElementHost</param>
            /// <param name="active">Intiialization</param>
            /// <param name="visible">Initialization</param>
            public Indicator(ElementHost control, bool active, bool visible)
            {
                Control = control;
                Active = active;
                Visible = visible;
            }

            /// <summary>Disposes of the ElementHost</summary>
            public void Dispose()
            {
                if (Control != null)
                {
                    Control.Dispose();
                }
            }
        }

        #endregion
    }

	#region EmphasisLabel

	/// <summary>
	/// A read-only label that shows the text between &lt;b&gt; tags in bold.
	/// </summary>
	public class EmphasisLabel : System.Windows.Forms.RichTextBox
	{
		#region Private Data

		private string _labelText = "";

		#endregion

		#region Constructors

		public EmphasisLabel()
		{
			this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
			this.SetStyle(System.Windows.Forms.ControlStyles.UserMouse, true );
			this.Cursor      = System.Windows.Forms.Cursors.Arrow;
			this.TabStop     = false;
			this.ReadOnly    = true;
			this.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ScrollBars  = System.Windows.Forms.RichTextBoxScrollBars.None;

			ParentChanged += new EventHandler( EmphasisLabel_ParentChanged );

		}

		#endregion

		#region Public Interface

		/// <summary>The text for the label</summary>
		[System.ComponentModel.Browsable(true      )]
		[System.ComponentModel.DefaultValue("")]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("The text for the label" )]
		public string LabelText
		{
			get
			{
				return _labelText;
			}
			set
			{
				_labelText = value;
				InitializeRichTextBox();
			}
		}

		/// <summary>
		/// Initialize the RichTextBox to display bold text
		/// </summary>
		public void InitializeRichTextBox()
		{
			ChangeBackColor();

			List<string> ValuesList = new List<string>();
			int start = 0;
			start = LabelText.IndexOf("<b>", start);
			if (start > -1)
			{
				int end;
				do
				{
					end = LabelText.IndexOf("</b>", start + "<b>".Length);
					if (end > -1)
					{
						int length = end - (start + "<b>".Length);
						if (length > 0)
						{
							string value = LabelText.Substring((start + "<b>".Length), length);
							ValuesList.Add(value);
						}
					}
					start = LabelText.IndexOf("<b>", end + "</b>".Length);
				}
				while (start > -1 && end > -1);
			}

			this.Text = LabelText.Replace("<b>", "").Replace("</b>", "");

			if (ValuesList.Count > 0)
			{
				for (int i = 0; i < ValuesList.Count; i++)
				{
					string valueToBold = ValuesList[i];

					int foundIndex = this.Find(valueToBold);
					int stringLength = valueToBold.Length;

					if (foundIndex != -1)
					{
						this.Select(foundIndex, stringLength);
                        if (SelectionFont != null)
                        {
                            Font oldFont = SelectionFont;
                            FontStyle newFontStyle = FontStyle.Bold;
                            SelectionFont = new Font(oldFont.FontFamily, oldFont.Size, newFontStyle);
                        }
					}
				}
			}
		}

		#endregion

		#region PrivateEvents

		private void Parent_BackColorChanged( object sender, EventArgs e )
		{
			if ( this.Parent != null )
			{
				this.BackColor = this.Parent.BackColor;
			}
		}

		private void EmphasisLabel_ParentChanged( object sender, EventArgs e )
		{
			ChangeBackColor();
		}

		#endregion

		#region Private Interface

		private void ChangeBackColor()
		{
			if ( this.Parent != null )
			{
				this.BackColor = this.Parent.BackColor;
				this.Parent.BackColorChanged += new EventHandler( Parent_BackColorChanged );
			}
		}

		#endregion

		#region Win32 Interface
		/// <summary>
		/// Handles right mouse button releases as left mouse button releases
		/// </summary>
		/// <param name="m"></param>
		protected override void WndProc( ref System.Windows.Forms.Message m )
		{
			if ( m.Msg == 0x0205 )
			{
				// Treat a right button release as a left button release
				m.Msg = 0x0202;
			}

			base.WndProc( ref m );
			return;
		}
		#endregion
	}

	#endregion

}
