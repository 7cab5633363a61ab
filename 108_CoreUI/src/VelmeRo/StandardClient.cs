/*
 * Shows the progress of one send/receive connection session in a dialog and lists each smart
 * object transferred. Initialize subscribes to the events of the inherited _pclMgr. Those handlers
 * add a row to the details ListView for each object, keyed by its stamp, and update the row's
 * status column. The Status* overrides drive the status label, the progress bar and the error log,
 * and each status text is also forwarded to ConnectionDelegates. StatusBegin must run before
 * ReportError or StatusEnd, because it creates the error log they read. InstallClient reuses the
 * window for a license install or uninstall run and turns the manager's results into an
 * InstallReturnState.
 */
#region using
using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Core.Busi;
using Core.Busi.SmartObjects;
using Core.Busi.VelmeRo;
using Core.Data;
using Core.Data.Res;
using Core.Data.VelmeRo;
using Core.Interface.ITables;
using Core.MP.VelmeRo.Model;
using Core.MP.VelmeRo.Presenter;
using Core.Sys;
#endregion

namespace Core.UI.VelmeRo {
	public class StandardClient : BaseClient {
		#region Private Members
		/// <summary>
		/// Cached once so that later calls to ReportError from a worker thread reuse the same
		/// MethodInvoker when they marshal SetLnkErrorLogText to the UI thread.
		/// </summary>
		MethodInvoker _callSetLnkErrorLogText;
		/// <summary>
		/// Set to true before every Close the form starts itself, so StandardClient_Closing can
		/// tell those closes from a user closing the window while the transfer is still running.
		/// </summary>
		private bool _normalClose;
		
		private System.Windows.Forms.Button _btnAbort;
		private System.Windows.Forms.CheckBox _checkBoxCloseOnSuccess;
		private System.Windows.Forms.GroupBox _grpDetail;
		private System.Windows.Forms.Label _lblProgress;
		private System.Windows.Forms.Label _lblStatus;
		private System.Windows.Forms.LinkLabel _lnkErrorLog;
		private System.Windows.Forms.ProgressBar _progressBar;
		private System.Windows.Forms.Label label1;

		#endregion
		#region Fields
		
		protected DateTime _dtStart;
		/// <summary>
		/// Stays null until StatusBegin creates it; ReportError and the Normal branch of StatusEnd
		/// read its Length.
		/// </summary>
		protected StringBuilder _errorLog = null;
		protected ListView _list = null;
		/// <summary>
		/// Set by StatusTransferBegin; it selects the "sent" or "received" wording of the progress
		/// text.
		/// </summary>
		protected bool _sending;
		public Core.MP.VelmeRo.Model.ClientStyleEnum _style;
		
		#endregion
		#region Constructors

		/// <summary>
		/// constructor
		/// </summary>
		public StandardClient () {
			InitializeComponent();
			ReplaceLanguage("Core.UI.VelmeRo.StandardClient");
		}
		
		/// <summary>
		/// Stores the style first, because the NormalAutoClose check below and StandardClient_Load
		/// both read it. For NormalAutoClose the form is placed in the bottom-right corner of the
		/// working area. For example, a 1920x1040 working area and a 422x268 form give a location
		/// of (1498, 772).
		/// </summary>
		public virtual void Initialize (ClientStyleEnum style, ConnectionParams connectionParams, ICoreState coreState, ConnectionResults connectionResults) {
			_style = style;
			Initialize(connectionParams, coreState, connectionResults);
			InitializeSmartList();

			// These handlers are removed again only in StandardClient_Closing, and only when the
			// user closes the window mid-transfer.
			_pclMgr.AfterReceive += StandardClient_AfterReceive;
			_pclMgr.AfterSend += StandardClient_AfterSend;
			_pclMgr.BeforeSend += StandardClient_BeforeSend;
			_pclMgr.RequestCreated += StandardClient_RequestCreated;
			_pclMgr.StatusUpdate += StandardClient_StatusUpdate;

			if (_style == Core.MP.VelmeRo.Model.ClientStyleEnum.NormalAutoClose) {
				MinimizeBox = true;
				StartPosition = FormStartPosition.Manual;
				var pt = new System.Drawing.Point(0,0);
				pt.X = SystemInformation.WorkingArea.Right - Size.Width;
				pt.Y = SystemInformation.WorkingArea.Bottom - Size.Height;
				this.Location = pt;
			}
			// If the connection cannot be cancelled, the Abort button is hidden, so the window can
			// only be closed by the form itself or by the title bar.
			if (!ConnectionDelegates.CanCancelConnection()) {
				_btnAbort.Hide();
			}
		}
		#endregion

		#region Properties
		public bool SideWin { get; set; }
		#endregion
		#region Methods
		/// <summary>
		/// Only a VelmeRoException that carries a non-empty Stamp goes to ReportError, since the
		/// stamp is what links the error to a row in the list; every other exception goes to the
		/// base handler.
		/// </summary>
		public override void ReportException (Exception e) {
			VelmeRoException xactEx = e as VelmeRoException;
			if (xactEx != null)
			{
				if (xactEx.Stamp.Length > 0)
				{
					ReportError(xactEx);
				}
				else
				{
					base.ReportException(e);
				}
			}
			else
			{
				base.ReportException(e);
			}
		}

		/// <summary>
		/// Must run on the UI thread. It swaps the close-on-success checkbox for the error log
		/// link, which sits in nearly the same bottom-left spot.
		/// </summary>
		private void SetLnkErrorLogText()
		{
			_lnkErrorLog.Text = RS.XACTNET_VIEW_LOG;
			_checkBoxCloseOnSuccess.Hide();
			_lnkErrorLog.Show();
		}

		/// <summary>
		/// Starts a fresh error log for each session; StatusEnd later tests its length to decide
		/// whether to close.
		/// </summary>
		public override void StatusBegin () {
			_errorLog = new StringBuilder();
		}

		/// <summary>
		/// A status missing from this switch leaves the previous label text in place, but that text
		/// is still forwarded by SetDynamicProgressStatus.
		/// </summary>
		public override void StatusConnect (ConnectionStatus status) {
			switch (status) {
				case ConnectionStatus.Connected:
					_lblStatus.Text = RS.XACTNET_CONNECTED;
					break;
				case ConnectionStatus.Disconnected:
					_lblStatus.Text = RS.XACTNET_DISCONNECTED;
					break;
				case ConnectionStatus.Handshaking:
					_lblStatus.Text = RS.XACTNET_HANDSHAKING;
					break;
				case ConnectionStatus.VerifyingLicenses:
					_lblStatus.Text = RS.XACTNET_VERIFYING_LICENSES;
					break;
				case ConnectionStatus.VerifyingRegistration:
					_lblStatus.Text = RS.XACTNET_VERIFYING_REGISTRATION;
					break;
				case ConnectionStatus.CheckingInventory:
				    _lblStatus.Text = RS.XACTNET_CHECKING_INVENTORY;
				    break;
				case ConnectionStatus.NotConnected:
					_lblStatus.Text = RS.XACTNET_NOT_CONNECTED;
					break;
				case ConnectionStatus.Connecting:
					_lblStatus.Text = RS.XACTNET_CONNECTING;
					break;
			}
			SetDynamicProgressStatus(_lblStatus.Text);
		}

		/// <summary>
		/// In Normal style the checkbox setting is saved only when it differs from the stored
		/// value. The window then closes by itself only when running silent, or when the box is
		/// checked and no error was logged. Otherwise it stays open with a Done button. Because the
		/// button text is no longer Abort, both the click handler and Closing stop treating a close
		/// as a cancel.
		/// </summary>
		public override void StatusEnd () {
			CleanupProgress();
			switch (_style) {
				case ClientStyleEnum.Normal: {
						_btnAbort.Text = RS.XACTNET_DONE;
						_btnAbort.Show();
						_lblStatus.Text = RS.XACTNET_NOT_CONNECTED_SEND_RECEIVE_COMPLETE;

						if (CoreState.InstanceSettings.CloseXactNetCommunicate != _checkBoxCloseOnSuccess.Checked) {
							CoreState.InstanceSettings.CloseXactNetCommunicate = _checkBoxCloseOnSuccess.Checked;
							var errMsg = "";
							((IBaseState)CoreState).Save(out errMsg);
						}

						if (ApplicationData.Silent || (_checkBoxCloseOnSuccess.Checked && _errorLog.Length == 0)) {
							_normalClose = true;
							Close();
						} else {
							_checkBoxCloseOnSuccess.Enabled = false;
							Activate();
						}
					}
					break;
				case ClientStyleEnum.NormalAutoClose: {
						_btnAbort.Text = RS.XACTNET_DONE;
						_btnAbort.Show();
						_lblStatus.Text = RS.XACTNET_NOT_CONNECTED_SEND_RECEIVE_COMPLETE;
						_normalClose = true;
						Close();
					}
					break;
				case ClientStyleEnum.StatusOnly: {
						_normalClose = true;
						Close();
					}
					break;
			}
		}

		#region Status Transfer
		public override void StatusTransferBegin (bool send, int size) {
			_sending = send;
			InitProgress(size);
		}

		/// <summary>
		/// Zero or negative byte counts are ignored, so the bar never moves backward.
		/// </summary>
		public override void StatusTransferStep (int bytes) {
			if (bytes > 0) {
				StepProgress(bytes);
			}
		}

		public override void StatusTransferEnd () {
		}
		#endregion

		#region Progress methods
		/// <summary>
		/// Pushes the bar to its maximum, so it reads as complete even when the steps did not add
		/// up to the announced size. It then clears the progress text and the forwarded status.
		/// </summary>
		protected void CleanupProgress () {
			_progressBar.Value = _progressBar.Maximum;
			_lblProgress.Text = string.Empty;
			SetDynamicProgressStatus(string.Empty);
		}

		/// <summary>
		/// GetSizeString returns the formatted size and, through its out parameter, the scale
		/// suffix on its own.
		/// </summary>
		private static void GetXofYSizes (int x, int y, out string xString, out string yString) {
			string xStr;
			xString = GetSizeString(x, out xStr);
			string yStr;
			yString = GetSizeString(y, out yStr);	
			// If the scales ("KB"/"MB"/"GB") are the same, then remove the
            // scale from the x value
			if (xStr == yStr) {
				// Cuts xStr.Length characters from the end, so this relies on xString ending with
				// exactly that suffix.
				xString = xString.Substring(0, xString.Length - xStr.Length);
			}
		}
		
		/// <summary>
		/// The value must stay between 0 and the bar's Maximum, because ProgressBar rejects values
		/// outside that range. The label is then rebuilt from the bar's value and maximum.
		/// </summary>
		private void SetProgressValue (int value) {
			_progressBar.Value = value;
			string s1;
			string s2;
		    GetXofYSizes(_progressBar.Value, _progressBar.Maximum, out s1, out s2);
			_lblProgress.Text = _sending ?
				RS.XACTNET_SENT_0_OF_1(s1, s2) :
				RS.XACTNET_RECEIVED_0_OF_1(s1, s2);
			SetDynamicProgressStatus(_lblStatus.Text + ": " + _lblProgress.Text);
		}
		
		/// <summary>
		/// Maximum is set before SetProgressValue(0), so that the zero value and the first label
		/// are computed against the new size.
		/// </summary>
		protected void InitProgress (int size) {
			_progressBar.Maximum = size;
			SetProgressValue(0);
		}

		/// <summary>
		/// Messages are separated by a blank line, so two errors read "A", an empty line, then "B".
		/// ErrorCode 231 marks the row with the requested status, and every other code marks it as
		/// failed.
		/// </summary>
		protected void ReportError (VelmeRoException e) {
			if (_errorLog.Length > 0) {
				_errorLog.Append("\r\n\r\n");
			}
			_errorLog.Append(e.Message);
			if (e.ErrorCode == 231) {
				UpdateStatus(e.Stamp, RS.XACTNET_REQUESTED);
			} else {
				UpdateStatus(e.Stamp, RS.XACTNET_UP_FAILED);
			}

			// Only Normal style shows the error log link. Because this can be reached from a
			// worker thread, the UI change is posted with BeginInvoke.
			if (_style == ClientStyleEnum.Normal) {
				if(InvokeRequired)
				{
					if(_callSetLnkErrorLogText == null)
					{
						_callSetLnkErrorLogText = SetLnkErrorLogText;
					}
					BeginInvoke(_callSetLnkErrorLogText);
				}
				else
				{
					SetLnkErrorLogText();
				}
			}
		}
		
		protected void StepProgress (int step) {
			SetProgressValue(_progressBar.Value + step);
		}
		#endregion

		/// <summary>
		/// The Tag holds the stamp that UpdateStatus matches against. The subitems follow the
		/// column order (type, size, status), so status lands at index 3.
		/// </summary>
		private void AddItem (SmartObjectRecord smartObjRec, string status) {
			var lvi = new ListViewItem
			{
				Tag = smartObjRec.Stamp,
				Text = smartObjRec.GetDisplayName()
			};
			if (!_list.Items.Contains(lvi)) {				
				lvi.SubItems.Add(SmartObject.GetTypeString(smartObjRec.Type));
				lvi.SubItems.Add(SysFormat.BufferSize(smartObjRec.Size));
				lvi.SubItems.Add(status);
				_list.Items.Add(lvi);
				_list.EnsureVisible(_list.Items.IndexOf(lvi));
			}
		}

		/// <summary>
		/// The column order here must match the subitems added in AddItem and the SubItems[3] index
		/// written by UpdateStatus.
		/// </summary>
		private void InitializeSmartList () {
			_list = new ListView {
				Scrollable = true,
				View = View.Details,
				Dock = DockStyle.Fill
			};
			_grpDetail.Controls.Add(_list);
			_list.Columns.Add(RS.STANDARD_CLIENT_NAME, 110, HorizontalAlignment.Left);
			_list.Columns.Add(RS.STANDARD_CLIENT_TYPE, 110, HorizontalAlignment.Left);
			_list.Columns.Add(RS.STANDARD_CLIENT_SIZE, 60, HorizontalAlignment.Left);
			_list.Columns.Add(RS.STANDARD_CLIENT_STATUS, 80, HorizontalAlignment.Left);
		}

		/// <summary>
		/// Searches linearly and updates only the first row whose Tag equals the stamp. A stamp
		/// with no row, such as the empty string StatusUpdate passes for a null record, changes
		/// nothing.
		/// </summary>
		private void UpdateStatus (string stamp, string status) {
			foreach (ListViewItem lvi in _list.Items) {
				if (lvi.Tag.Equals(stamp)) {
					_list.EnsureVisible(_list.Items.IndexOf(lvi));
					lvi.SubItems[3].Text = status;
					break;
				}
			}
		}
		
		/// <summary>
		/// The status text is forwarded only when ConnectionResults is present; otherwise it is
		/// dropped.
		/// </summary>
		private void SetDynamicProgressStatus(string status)
		{
			if (_pclMgr.ConnectionResults != null) {
				_pclMgr.ConnectionResults.ConnectionDelegates.OnConnectionStatusChanged(status);
			}
		}

		#endregion

		#region Events
		/// <summary>
		/// Raised after each send. A handler that sets Cancel empties the NeedToSend list, so no
		/// further objects are sent.
		/// </summary>
		public event CancelEventHandler QueryStopEvent;
		#endregion

		#region Event Handlers
		private void InitializeComponent () {
			this.label1 = new System.Windows.Forms.Label();
			this._lblStatus = new System.Windows.Forms.Label();
			this._btnAbort = new System.Windows.Forms.Button();
			this._lblProgress = new System.Windows.Forms.Label();
			this._progressBar = new System.Windows.Forms.ProgressBar();
			this._grpDetail = new System.Windows.Forms.GroupBox();
			this._lnkErrorLog = new System.Windows.Forms.LinkLabel();
			this._checkBoxCloseOnSuccess = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Status:";
			// 
			// _lblStatus
			// 
			this._lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._lblStatus.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblStatus.Location = new System.Drawing.Point(58, 9);
			this._lblStatus.Name = "_lblStatus";
			this._lblStatus.Size = new System.Drawing.Size(346, 16);
			this._lblStatus.TabIndex = 1;
			// 
			// _btnAbort
			// 
			this._btnAbort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnAbort.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnAbort.Location = new System.Drawing.Point(329, 204);
			this._btnAbort.Name = "_btnAbort";
			this._btnAbort.Size = new System.Drawing.Size(75, 23);
			this._btnAbort.TabIndex = 7;
			this._btnAbort.Text = "Abort";
			this._btnAbort.Click += new System.EventHandler(this._btnAbort_Click);
			// 
			// _lblProgress
			// 
			this._lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._lblProgress.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblProgress.Location = new System.Drawing.Point(12, 34);
			this._lblProgress.Name = "_lblProgress";
			this._lblProgress.Size = new System.Drawing.Size(392, 16);
			this._lblProgress.TabIndex = 2;
			// 
			// _progressBar
			// 
			this._progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._progressBar.Location = new System.Drawing.Point(12, 53);
			this._progressBar.Name = "_progressBar";
			this._progressBar.Size = new System.Drawing.Size(392, 16);
			this._progressBar.TabIndex = 3;
			// 
			// _grpDetail
			// 
			this._grpDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this._grpDetail.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._grpDetail.Location = new System.Drawing.Point(12, 75);
			this._grpDetail.Name = "_grpDetail";
			this._grpDetail.Size = new System.Drawing.Size(392, 123);
			this._grpDetail.TabIndex = 4;
			this._grpDetail.TabStop = false;
			this._grpDetail.Text = "Send/Receive Detail";
			// 
			// _lnkErrorLog
			// 
			this._lnkErrorLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._lnkErrorLog.AutoSize = true;
			this._lnkErrorLog.Location = new System.Drawing.Point(12, 209);
			this._lnkErrorLog.Name = "_lnkErrorLog";
			this._lnkErrorLog.Size = new System.Drawing.Size(71, 13);
			this._lnkErrorLog.TabIndex = 5;
			this._lnkErrorLog.TabStop = true;
			this._lnkErrorLog.Text = "View error log";
			this._lnkErrorLog.Visible = false;
			this._lnkErrorLog.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lnkErrorLog_LinkClicked);
			// 
			// _checkBoxCloseOnSuccess
			// 
			this._checkBoxCloseOnSuccess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._checkBoxCloseOnSuccess.AutoSize = true;
			this._checkBoxCloseOnSuccess.Location = new System.Drawing.Point(12, 208);
			this._checkBoxCloseOnSuccess.Name = "_checkBoxCloseOnSuccess";
			this._checkBoxCloseOnSuccess.Size = new System.Drawing.Size(244, 17);
			this._checkBoxCloseOnSuccess.TabIndex = 6;
			this._checkBoxCloseOnSuccess.Text = "&Close this window upon successful completion";
			this._checkBoxCloseOnSuccess.UseVisualStyleBackColor = true;
			this._checkBoxCloseOnSuccess.Visible = false;
			// 
			// StandardClient
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(416, 239);
			this.Controls.Add(this._checkBoxCloseOnSuccess);
			this.Controls.Add(this._lnkErrorLog);
			this.Controls.Add(this._grpDetail);
			this.Controls.Add(this._progressBar);
			this.Controls.Add(this._lblProgress);
			this.Controls.Add(this._btnAbort);
			this.Controls.Add(this._lblStatus);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StandardClient";
			this.ShowInTaskbar = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "LordeVex Connection";
			this.Load += new System.EventHandler(this.StandardClient_Load);
			this.Closed += new System.EventHandler(this.StandardClient_Closed);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.StandardClient_Closing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Cancels the manager only while the button still reads Abort; after StatusEnd it reads
		/// Done and the click just closes the window. _normalClose is set so Closing does not
		/// disconnect a second time.
		/// </summary>
		private void _btnAbort_Click (object sender, EventArgs e) {
			if (_btnAbort.Text == RS.XACTNET_ABORT) {
				if (_pclMgr != null) {
					_pclMgr.Cancel();
				}
			}
			_normalClose = true;
			Close();
		}
		
		/// <summary>
		/// Opens a modal error log window built from all the text collected in _errorLog.
		/// </summary>
		private void _lnkErrorLog_LinkClicked (object sender, LinkLabelLinkClickedEventArgs e) {
			var model = new ErrorLogFormModel(_errorLog.ToString());
			var presenter = new ErrorLogFormPresenter(model);
			var view = new ErrorLogFormView();
			view.Initialize(presenter);
			view.ShowDialog();
		}
		
		/// <summary>
		/// Records marked as skipping get no row in the list.
		/// </summary>
		private void StandardClient_AfterReceive (object sender, SmartObjectEventArgs e) {
			InvokeIfNeeded(() => {
				if (!e.Skipping) {
					AddItem(e.Record, RS.XACTNET_RECEIVED);
				}
			});
		}

		/// <summary>
		/// The row update is marshalled to the UI thread, but the QueryStopEvent check runs on the
		/// thread that raised AfterSend.
		/// </summary>
		private void StandardClient_AfterSend (object sender, SmartObjectEventArgs e) {
			InvokeIfNeeded(() => UpdateStatus(e.Record.Stamp, RS.XACTNET_SENT));
			var stopEvent = QueryStopEvent;
			if (stopEvent != null) {						
				var ce = new CancelEventArgs();			
				stopEvent(this, ce);						
				if (ce.Cancel) {							
					_pclMgr.SmartObjectLists.NeedToSend.Clear();
				}								
			}
		}
		
		/// <summary>
		/// Posts two separate UI calls: first a row with an empty status is added, then that row's
		/// status is set to sending.
		/// </summary>
		private void StandardClient_BeforeSend (object sender, SmartObjectEventArgs e) {
			InvokeIfNeeded(() => AddItem(e.Record, string.Empty));
			InvokeIfNeeded(() => UpdateStatus(e.Record.Stamp, RS.XACTNET_SENDING));
		}
		
		/// <summary>
		/// Disposes the ListView built at runtime in InitializeSmartList.
		/// </summary>
		private void StandardClient_Closed (object sender, EventArgs e) {
			if (_list != null) {
				_list.Dispose();
			}
		}
		
		/// <summary>
		/// Runs after Initialize has set _style. StatusOnly hides the detail group and removes the
		/// height between the group's top and the Abort button's top. For example, 268 - (204 - 75)
		/// gives 139. The bottom-anchored button moves up by the same amount. With SideWin set, the
		/// window is pinned to the bottom-left of the working area.
		/// </summary>
		private void StandardClient_Load (object sender, EventArgs e) {
			switch (_style) {
				case ClientStyleEnum.Normal:
					_checkBoxCloseOnSuccess.Checked = CoreState.InstanceSettings.CloseXactNetCommunicate;
					_checkBoxCloseOnSuccess.Show();
					break;
				case ClientStyleEnum.StatusOnly:
					_grpDetail.Hide();
					int height = Height - (_btnAbort.Top - _grpDetail.Top);
					Size = new System.Drawing.Size(256, height);
					if (SideWin) {
						System.Drawing.Rectangle r = SystemInformation.WorkingArea;
						Left = r.Left;
						Top = r.Bottom - height;
					} else {
						CenterToScreen();
					}
					break;
				case ClientStyleEnum.NormalAutoClose:
					break;
			}
		}

		private void StandardClient_RequestCreated (object sender, SmartObjectEventArgs e) {
		}

		/// <summary>
		/// Acts only when the user closes the window while the button still reads Abort. It drops
		/// both connections, cancels the manager and unhooks the handlers, so no more events reach
		/// the closing form.
		/// </summary>
		private void StandardClient_Closing(object sender, CancelEventArgs e)
		{
			if (!_normalClose && _btnAbort.Text == RS.XACTNET_ABORT) {
				((Connection)_pclMgr.DataConn).Disconnect();
				((Connection)_pclMgr.CtrlConn).Disconnect();
				_pclMgr.Cancel();
				_pclMgr.AfterReceive -= StandardClient_AfterReceive;
				_pclMgr.AfterSend -= StandardClient_AfterSend;
				_pclMgr.BeforeSend -= StandardClient_BeforeSend;
				_pclMgr.RequestCreated -= StandardClient_RequestCreated;
				_pclMgr.StatusUpdate -= StandardClient_StatusUpdate;
				StatusConnect(ConnectionStatus.Disconnected);
			}
		}

		/// <summary>
		/// A status update without a record uses an empty stamp, which UpdateStatus matches to no
		/// row.
		/// </summary>
		private void StandardClient_StatusUpdate (object sender, SmartObjectEventArgs e) {
			InvokeIfNeeded(() => UpdateStatus((e.Record == null ? "" : e.Record.Stamp), e.Status));	
		}
		#endregion
	}
	/// <summary>
	/// A connection window limited to license install or uninstall. It relays the manager's
	/// InstallProducts request to its own subscribers and reports the outcome through ReturnState.
	/// </summary>
	class InstallClient : StandardClient
	{
		/// <summary>
		/// Stays Cancel until an InstallProducts subscriber returns a result.
		/// </summary>
		private InstallReturnState _returnState = InstallReturnState.Cancel;
		private InstallDataPlus _installDataPlus;
		#region Constructors
		public InstallClient(InstallDataPlus installDataPlus)
		{
		    _installDataPlus = installDataPlus;
		}
		#endregion
		#region Properties
		public string KeyCode {get; set;}
		/// <summary>
		/// A cancelled run, or any exception, gives Cancel. Otherwise the result is Finish when the
		/// success flag matching the license style is set. For any other style, or no success, the
		/// last subscriber result is returned.
		/// </summary>
		public InstallReturnState ReturnState {
			get {
				if (_pclMgr.Cancelled || _pclMgr.Exceptions > 0) {
					return InstallReturnState.Cancel;
				}
				bool installComplete = false;
				switch (_pclMgr.ProtocolParams.LicenseStyle) {
					case LicenseStyleEnum.Uninstall:
						installComplete = _pclMgr.UninstallSucceeded;
						break;
					case LicenseStyleEnum.Install:
						installComplete = _pclMgr.InstallSucceeded;
						break;
				}
				if (installComplete) {
					return InstallReturnState.Finish;
				} else {
					return _returnState;
				}
			}
		}
		#endregion
		#region Events
		public event InstallEventHandler InstallProducts;
		#endregion
		#region Event Handlers
        private static void InstallClient_Closing(object sender, CancelEventArgs e)
		{
		}
		/// <summary>
		/// With no subscriber this returns Cancel and leaves _returnState unchanged; otherwise it
		/// stores and returns the subscriber's answer.
		/// </summary>
		public InstallReturnState InstallClient_InstallProducts(object sender, InstallEventArgs e) {
			var installProducts = InstallProducts;
			if (installProducts != null) {
				_returnState = 
					installProducts(this, e);
			} else {
				return InstallReturnState.Cancel;
			}
			return _returnState;
		}
		#endregion
		#region Methods
        /// <summary>
        /// Builds parameters that skip registration, inventory and upload/download, and that cover
        /// all outbox flags and users. The install data and the handler are attached after
        /// Initialize, as the base overload also uses _pclMgr only after its own Initialize call.
        /// </summary>
        public void Initialize(ClientStyleEnum style, bool uninstall, ICoreState coreState, 
            ConnectionResults connectionResults)
        {
            var protocolParams = new ProtocolParams(uninstall ? 
                LicenseStyleEnum.Uninstall : 
                LicenseStyleEnum.Install, 
                RegisterStyleEnum.Skip, 
                InventoryStyleEnum.Skip, 
                UploadDownloadStyleEnum.Skip);
            var connectionParams = new ConnectionParams(protocolParams,
                OutboxFlagEnum.All,
                RequestForUsersEnum.All,
                SmartObjectTypeEnum.Unknown,
                "");

            Initialize(style, connectionParams, coreState, connectionResults);
            _pclMgr.InstallDataPlus = _installDataPlus;
			_pclMgr.InstallProducts += InstallClient_InstallProducts;
			Closing += InstallClient_Closing;
		}
		#endregion
	}

	/// <summary>
	/// Binds WindowBase to the licenses dialog presenter and model and adds no members of its own.
	/// </summary>
	public class LicensesDialogViewWrapper : WindowBase<LicensesDialogPresenter, LicensesDialogModel>  {
		public LicensesDialogViewWrapper() {
		}
	}

}
