using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using Core.Sys;
using Ixrerio.Data.Res;
using Core.UI;




namespace XCDownloadApplet {
	/// <summary>
	/// TimedDetailsBox displays a list of information that exists until the user closes it.  The box can
	/// be configured to close automatically after a set time and will fade during the last few seconds.  In
	/// this manner it will mimic a timed message box effect
	/// <para>
	/// Run to call the dialog with callback for a closure delegate
	/// </para>
	/// </summary>
	public class TimedDetailsBox : FormBase {
		/// <summary>
		/// this value defines the speed that the box fades
		/// </summary>
		private const double FADE_STEP = 0.02;

		/// <summary>
		/// number of steps that will be used to fade the dialog box out
		/// </summary>
		private const int FADE_STEPS = 50;

		/// <summary>
		/// timer interval (in milliseconds) while the box is shown normally
		/// </summary>
		private const int SHOW_TIMER_INTERVAL = 1000;

		/// <summary>
		/// internal timer to call timer events
		/// </summary>
		private System.Windows.Forms.Timer _timer;

		/// <summary>
		/// delay (in milliseconds) between displaying the box and starting to fade
		/// </summary>
		private int _showDelay;

		/// <summary>
		/// amount of time for the box to fade (in milliseconds)
		/// </summary>
		private int _fadeDelay;

		/// <summary>
		/// this amount of time is calculated based on the fade delay and number of fade steps and 
		/// indicated the amount of delay between fade steps
		/// </summary>
		private int _fadeTimerInterval;

		/// <summary>
		/// decrements the show delay counter for each timer tick and countdown
		/// the fade process
		/// </summary>
		private int _showDelayCounter;

		/// <summary>
		/// decrements the fade counter for each timer tick until the box disappears
		/// </summary>
		private int _fadeDelayCounter;

		/// <summary>
		/// flag to enable the timer events
		/// </summary>
		private bool _enableTimer;

		/// <summary>
		/// contains the list of messages to print in the dialog
		/// </summary>
		private List<DepartmentDetail> _details;

        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Button _btnOK;
		private TableLayoutPanel _departmentDetailTable;
		private Label _headerCountry;
		private Label _headerDepartmentName;
		private Label _headerDownloadSize;
		private Label _headerOnDiskSize;

		/// <summary>
		/// delegate called when the dialog box is closed
		/// </summary>
		public delegate void DialogClosed();

		/// <summary>
		/// Run running the dialog box and having a callback when complete
		/// </summary>
		/// <param name="details">collection of <see cref="DepartmentDetail"/> to print in the dialog box</param>
		/// <param name="showTimeInSecs">how long to show the box normally, in seconds</param>
		/// <param name="fadeTimeInSecs">how long the fade process requires, in seconds</param>
		/// <param name="closeCallback">delegate to call when the dialog is closed</param>
		internal static void Run(List<DepartmentDetail> details, int showTimeInSecs, int fadeTimeInSecs, DialogClosed closeCallback) {
			// start the dialog box in its own thread
			Thread thread = CoreThread.Create("Timed Details Box", DialogThread);
			// A dialog shown on a new thread needs a single-threaded apartment, and this has to be
			// set before the thread starts.
			thread.SetApartmentState(ApartmentState.STA);

			DialogThreadParams thrParm = new DialogThreadParams();
			thrParm.Details = details;
			thrParm.ShowTimeInSecs = showTimeInSecs;
			thrParm.FadeTimeInSecs = fadeTimeInSecs;
			thrParm.CloseCallback = closeCallback;
			thread.Start(thrParm);
		}

		/// <summary>
		/// inner class to hold the thread parameters and make layout a bit cleaner
		/// </summary>
		private class DialogThreadParams {
			public List<DepartmentDetail> Details;
			public int ShowTimeInSecs;
			public int FadeTimeInSecs;
			public DialogClosed CloseCallback;
		}

		/// <summary>
		/// internal method to control the install dialog in its own thread
		/// </summary>
		/// <param name="parm">dialog thread params</param>
		private static void DialogThread(Object parm) {
			// check input parms are valid
			DialogThreadParams thrParm = parm as DialogThreadParams;
			// The thread parameter arrives untyped. A null or wrong type ends the thread quietly
			// without showing anything, and the callback never runs.
			if (thrParm == null) {
				return;
			}
			List<DepartmentDetail> details = thrParm.Details;
			// A null detail list also ends the thread without showing the box or calling the
			// callback.
			if (details == null) {
				return;
			}

			// show and wait for the close
			using (TimedDetailsBox tmb = new TimedDetailsBox()) {
				tmb.Initialize(details, thrParm.ShowTimeInSecs, thrParm.FadeTimeInSecs);
				// ShowDialog runs its own message loop on this thread and blocks until the box
				// closes. So the callback below runs on the dialog thread, not on the caller's
				// thread.
				tmb.ShowDialog();
				// send any closure callback messages
				if (thrParm.CloseCallback != null) {
					thrParm.CloseCallback();
				}
			}
		}

		/// <summary>
		/// tracks the mouse within the box
		/// </summary>
		private Point _mousePos = new Point(0, 0);

		/// <summary>
		/// Constructor
		/// </summary>
		private TimedDetailsBox() {
			InitializeComponent();

			// forces any RES.StaticString members to load
			ReplaceLanguage();
			// The local strings are set after the base replacement so that the headers, title and
			// button text win.
			ReplaceLanguageLocal();
		}

		/// <summary>
		/// sets the list of messages to show in the dialog box
		/// </summary>
		/// <param name="details"></param>
		/// <param name="showTime"></param>
		/// <param name="fadeTime"></param>
		private void Initialize(List<DepartmentDetail> details, int showTime, int fadeTime) {
			// handle timed dialogs
			if (showTime != -1) {
				// A show time of -1 turns the countdown off, and the fade time is then ignored.
				// The box then stays open until OK is pressed.
				_enableTimer = true;

				// setup the timing intervals
				_showDelay = showTime * SHOW_TIMER_INTERVAL;
				// Seconds become milliseconds here, because SHOW_TIMER_INTERVAL is 1000.
				_fadeDelay = fadeTime * SHOW_TIMER_INTERVAL;

				// setup our fade steps
				_fadeTimerInterval = _fadeDelay / FADE_STEPS;
				// With a short fade the division rounds down. For example, a fade time of 0 gives
				// 0 / 50 = 0, which is raised to 1 ms. A fade time of 3 gives 3000 / 50 = 60 ms
				// per step, and 50 steps of 0.02 take the opacity from 1 to 0.
				if (_fadeTimerInterval <= 0) {
					_fadeTimerInterval = 1;
				}
			}

			_details = details;
		}

		/// <summary>
		/// Load indexable string for our dialog box language
		/// </summary>
		private void ReplaceLanguageLocal() {
			this.Text = RS.XCMIL_APPLET_D3_HEADER;
			_headerCountry.Text = RS.XCMIL_APPLET_D2_IN_PROCESS_COUNTRY;
			_headerDepartmentName.Text = RS.XCMIL_APPLET_D3_COL_NAME;
			_headerDownloadSize.Text = RS.XCMIL_APPLET_D3_COL_FILESIZE;
			_headerOnDiskSize.Text = RS.XCMIL_APPLET_D3_COL_UNZIPSIZE;
			_btnOK.Text = RS.GENERIC_OK_BUTTON;
		}

		/// <summary>
		/// when the dialog box loads we dynamically add a table row for each department
		/// and size the table to fit them
		/// </summary>
		private void TimedMessageBox_Load(object sender, EventArgs e) {
			// remove default second row because we are generating new ones
            var rowStyles = _departmentDetailTable.RowStyles;
			// The designer leaves an empty second row. It is removed so that rows 1..n hold
			// exactly one detail each, with row 0 for the headers.
			rowStyles.Remove(_departmentDetailTable.RowStyles[1]);
			int rowIndex = 1;
			// The country label is written only when the country differs from the previous row.
			// The details must therefore arrive grouped by country to get one label per group. A
			// first detail whose country equals 0 gets no label.
			CountryType lastCountry = 0;
			// run for each line item
			foreach (DepartmentDetail dd in _details) {
                // A row style is added for every detail, in step with rowIndex.
                rowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
				// if the country has changed, show country
				if (dd.Country != lastCountry) {
					_departmentDetailTable.Controls.Add(
						NewTableLabel(CountryCode.GetCode(dd.Country), ContentAlignment.MiddleRight),
						0,
						rowIndex);
					lastCountry = dd.Country;
				}
				// add line items for this department
				_departmentDetailTable.Controls.Add(NewTableLabel(dd.Name, ContentAlignment.MiddleLeft), 1, rowIndex);
				_departmentDetailTable.Controls.Add(NewTableLabel(SysFormat.BufferSize(dd.FileSize), ContentAlignment.MiddleRight), 2, rowIndex);
				_departmentDetailTable.Controls.Add(NewTableLabel(SysFormat.BufferSize(dd.UnzipSize), ContentAlignment.MiddleRight), 3, rowIndex);
				rowIndex++;
			}
			// The height allows 22 px per row, covering the 20 px row plus borders, for the header
			// and every detail. For example, 5 details give 6 * 22 = 132 px.
			_departmentDetailTable.Size = new Size(_departmentDetailTable.Size.Width, (_details.Count + 1) * 22);

			// set up the timer events, starting the countdown to fade
			if (_enableTimer) {
				_timer = new System.Windows.Forms.Timer();
				_timer.Tick += CountDownToFade;

				// set up our fade steps
				ResetFadeCounters();

				// start our timer
				_timer.Start();
			}
		}

		/// <summary>
		/// Dynamically creates a label for the specified cell in the table panel
		/// </summary>
		/// <param name="text">text to be placed in the table cell</param>
		/// <param name="align">alignment within the table cell</param>
		/// <returns>new label object</returns>
		private Label NewTableLabel(string text, ContentAlignment align) {
			// The 7 px left margin keeps the text off the cell border.
			return new Label() {
				Text = text,
				TextAlign = align,
				Dock = DockStyle.Fill,
				Margin = new Padding(7, 0, 0, 0)
			};
		}

		/// <summary>
		/// when the timer event has hit we need to restart and determine what state we are in (show, fade, exit)
		/// </summary>
		private void CountDownToFade(Object o, EventArgs e) {
			// give us a chance to EXIT if this is the last interval
			_timer.Stop();

			// remain visible for the alloted time
			if (_showDelayCounter > 0) {
				// Each tick during the show phase takes 1000 ms off the counter. Once the counter
				// reaches 0 or below, the next tick starts fading.
				_showDelayCounter -= _timer.Interval;
			} else if (_fadeDelayCounter > 0) {
				// From here on the ticks come every _fadeTimerInterval ms. Each tick removes one
				// fade step from both the counter and the opacity.
				_timer.Interval = _fadeTimerInterval;

				_fadeDelayCounter -= _timer.Interval;

				// fade off
				Opacity -= FADE_STEP;
			// if we are finished exit and call the cancel criteria
			// for this dialog
			} else {
				// This is reached only when both counters have run out.
				ExitDialog();
			}
			_timer.Start();
		}

		/// <summary>
		/// reset our counters so that the entire dialog will remain visible
		/// </summary>
		private void ResetFadeCounters() {
			if (_enableTimer) {
				// if we are in fade we need to reset our counters, this process needs to reset the timer
				// so that it can start processing the pop up again
				if (_showDelayCounter <= 0) {
					// reset new popup timings
					_showDelayCounter = _showDelay;
					
					// stop and restart the popup
					_timer.Stop();
					// The fade phase shortens the timer interval, so it has to go back to
					// one-second ticks here.
					_timer.Interval = SHOW_TIMER_INTERVAL;
					_timer.Start();
				}

				// we can reset our fade counters at any time
				_fadeDelayCounter = _fadeDelay;

				// we also reset the opacity to full on 
				Opacity = 1;
			}
		}

		/// <summary>
		/// simple OK response
		/// </summary>
		private void _btnOK_Click(object sender, EventArgs e) {
			ExitDialog();
		}

		/// <summary>
		/// When the mouse enters and leaves the box reset the fade counters
		/// </summary>
		private void TimedDetailsBox_MouseEnterLeave(object sender, EventArgs e) {
			ResetFadeCounters();
		}

		/// <summary>
		/// when the mouse moves over the box reset the fade counters, as long as the mouse has
		/// actually moved
		/// </summary>
		private void TimedDetailsBox_MouseMove(object sender, MouseEventArgs e) {
			// MouseMove can fire again at the same position, so only a real change of position
			// resets the countdown.
			if ((e.X != _mousePos.X) || (e.Y != _mousePos.Y)) {
				ResetFadeCounters();
				_mousePos.X = e.X;
				_mousePos.Y = e.Y;
			}
		}

		/// <summary>
		/// exits this dialog and cleans up any event handlers required
		/// </summary>
		private void ExitDialog() {
			// Setting DialogResult makes ShowDialog return, which lets the dialog thread go on to
			// the close callback.
			this.DialogResult = DialogResult.OK;
			this.Close();
			if (_enableTimer) {
				// The tick handler is removed so that a tick already queued cannot act on a closed
				// form.
				_timer.Stop();
				_timer.Tick -= CountDownToFade;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimedDetailsBox));
			this.panel1 = new System.Windows.Forms.Panel();
			this._departmentDetailTable = new System.Windows.Forms.TableLayoutPanel();
			this._headerCountry = new System.Windows.Forms.Label();
			this._headerDepartmentName = new System.Windows.Forms.Label();
			this._headerDownloadSize = new System.Windows.Forms.Label();
			this._headerOnDiskSize = new System.Windows.Forms.Label();
			this._btnOK = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this._departmentDetailTable.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
						| AnchorStyles.Left)
						| AnchorStyles.Right)));
			this.panel1.AutoScroll = true;
			this.panel1.BackColor = System.Drawing.SystemColors.Menu;
			this.panel1.Controls.Add(this._departmentDetailTable);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(434, 257);
			this.panel1.TabIndex = 3;
			this.panel1.MouseEnter += new System.EventHandler(this.TimedDetailsBox_MouseEnterLeave);
			this.panel1.MouseLeave += new System.EventHandler(this.TimedDetailsBox_MouseEnterLeave);
			this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TimedDetailsBox_MouseMove);
			// 
			// _departmentDetailTable
			// 
			this._departmentDetailTable.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
			this._departmentDetailTable.ColumnCount = 4;
			this._departmentDetailTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 14F));
			this._departmentDetailTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 52F));
			this._departmentDetailTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 17F));
			this._departmentDetailTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 17F));
			this._departmentDetailTable.Controls.Add(this._headerCountry, 0, 0);
			this._departmentDetailTable.Controls.Add(this._headerDepartmentName, 1, 0);
			this._departmentDetailTable.Controls.Add(this._headerDownloadSize, 2, 0);
			this._departmentDetailTable.Controls.Add(this._headerOnDiskSize, 3, 0);
			this._departmentDetailTable.Dock = DockStyle.Top;
			this._departmentDetailTable.Location = new System.Drawing.Point(0, 0);
			this._departmentDetailTable.Name = "_departmentDetailTable";
			this._departmentDetailTable.RowCount = 2;
			this._departmentDetailTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this._departmentDetailTable.RowStyles.Add(new RowStyle());
			this._departmentDetailTable.Size = new System.Drawing.Size(434, 100);
			this._departmentDetailTable.TabIndex = 2;
			// 
			// _headerCountry
			// 
			this._headerCountry.AutoSize = true;
			this._headerCountry.Dock = DockStyle.Fill;
			this._headerCountry.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
			this._headerCountry.Location = new System.Drawing.Point(4, 1);
			this._headerCountry.Name = "_headerCountry";
			this._headerCountry.Size = new System.Drawing.Size(54, 20);
			this._headerCountry.TabIndex = 0;
			this._headerCountry.Text = "Country";
			this._headerCountry.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// _headerDepartmentName
			// 
			this._headerDepartmentName.AutoSize = true;
			this._headerDepartmentName.Dock = DockStyle.Fill;
			this._headerDepartmentName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
			this._headerDepartmentName.Location = new System.Drawing.Point(65, 1);
			this._headerDepartmentName.Name = "_headerDepartmentName";
			this._headerDepartmentName.Size = new System.Drawing.Size(217, 20);
			this._headerDepartmentName.TabIndex = 1;
			this._headerDepartmentName.Text = "Department Name";
			this._headerDepartmentName.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// _headerDownloadSize
			// 
			this._headerDownloadSize.AutoSize = true;
			this._headerDownloadSize.Dock = DockStyle.Fill;
			this._headerDownloadSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
			this._headerDownloadSize.Location = new System.Drawing.Point(289, 1);
			this._headerDownloadSize.Name = "_headerDownloadSize";
			this._headerDownloadSize.Size = new System.Drawing.Size(66, 20);
			this._headerDownloadSize.TabIndex = 2;
			this._headerDownloadSize.Text = "Download";
			this._headerDownloadSize.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// _headerOnDiskSize
			// 
			this._headerOnDiskSize.AutoSize = true;
			this._headerOnDiskSize.Dock = DockStyle.Fill;
			this._headerOnDiskSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
			this._headerOnDiskSize.Location = new System.Drawing.Point(362, 1);
			this._headerOnDiskSize.Name = "_headerOnDiskSize";
			this._headerOnDiskSize.Size = new System.Drawing.Size(68, 20);
			this._headerOnDiskSize.TabIndex = 3;
			this._headerOnDiskSize.Text = "Disk Size";
			this._headerOnDiskSize.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = AnchorStyles.Bottom;
			this._btnOK.Location = new System.Drawing.Point(179, 263);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 23);
			this._btnOK.TabIndex = 1;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// TimedDetailsBox
			// 
            this.AcceptButton = this._btnOK;
			this.BackColor = SystemColors.GradientInactiveCaption;
			this.ClientSize = new System.Drawing.Size(434, 294);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this._btnOK);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "TimedDetailsBox";
			this.ShowInTaskbar = true;
			this.Text = "Dynamic Header";
			this.Load += new System.EventHandler(this.TimedMessageBox_Load);
			this.MouseEnter += new System.EventHandler(this.TimedDetailsBox_MouseEnterLeave);
			this.MouseLeave += new System.EventHandler(this.TimedDetailsBox_MouseEnterLeave);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TimedDetailsBox_MouseMove);
			this.panel1.ResumeLayout(false);
			this._departmentDetailTable.ResumeLayout(false);
			this._departmentDetailTable.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
