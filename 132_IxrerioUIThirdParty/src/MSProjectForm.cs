/*
 * Collects a crew size and start date and exports the estimate to Microsoft Project through
 * MSProjectExport, then shows one message for the outcome. Initialize must run before the form is
 * shown, because the Load handler and the export read the estimate, project directory and default
 * crew size it stores. Clicking OK opens a modal ProgressForm that is handed DoExport as a
 * ThreadStart. DoExport runs the export, forwards its progress events to the progress form through
 * Invoke, stores the result in _exportResult and closes the progress form. The result is shown
 * only after ShowDialog returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Core.Sys;
using Core.Data;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ThirdParty;
using Ixrerio.UI.Low;
using Ixrerio.Interface;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.UI;

namespace Ixrerio.UI.ThirdParty
{
	public class MSProjectForm : Xm8Form
	{
		#region Member fields

		private System.Windows.Forms.Label _crewSizeLbl;
		private Core.UI.AsymSpinner2 _crewSizeEdt;
		private System.Windows.Forms.Button _okBtn;
		private System.Windows.Forms.Button _cancelBtn;
		private System.Windows.Forms.Label _startDateLbl;
		private Core.UI.Extended.DropDownDateEditor _startDateEdt;

		private Ixrerio.Busi.EstimateData.EstData _estData;

		/// <summary>
		/// Non-null only between creating the progress dialog in the OK handler and disposing it,
		/// so the progress handler ignores events outside that span.
		/// </summary>
		private ProgressForm _progForm = null;
		/// <summary>
		/// Written by DoExport and read by the OK handler once the progress dialog has closed.
		/// </summary>
		private MSProjectExport.ExportResultEnum _exportResult;
		private string _projDirStr;
		private int _defaultCrewSize;

		#endregion Member fields

		#region Public methods

		public MSProjectForm()
		{

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			base.ReplaceLanguage();
		}

		/// <summary>
		/// Takes the project directory and default crew size from the estimate's third-party
		/// settings.
		/// </summary>
		public void Initialize(EstData estData)
		{
			ThirdPartyDoc thirdPartyDoc = estData.Xm8State.ThirdParty;
			Initialize(estData, thirdPartyDoc.MSPPath, thirdPartyDoc.MSCrewSize);
		}

		/// <summary>
		/// Stores the values that MSProjectForm_Load and DoExport read later, so it has to be
		/// called before the form is shown.
		/// </summary>
		public void Initialize(EstData estData, string projDir, int defaultCrewSize)
		{
			base.Initialize(estData.Xm8State);
			_estData = estData;
			_projDirStr = projDir;
			_defaultCrewSize = defaultCrewSize;
		}

		#endregion Public methods

		#region Windows form designer code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MSProjectForm));
			this._crewSizeLbl = new System.Windows.Forms.Label();
			this._startDateLbl = new System.Windows.Forms.Label();
			this._crewSizeEdt = new Core.UI.AsymSpinner2();
			this._startDateEdt = new Core.UI.Extended.DropDownDateEditor();
			this._okBtn = new System.Windows.Forms.Button();
			this._cancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _crewSizeLbl
			// 
			this._crewSizeLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._crewSizeLbl.Location = new System.Drawing.Point(8, 10);
			this._crewSizeLbl.Name = "_crewSizeLbl";
			this._crewSizeLbl.Size = new System.Drawing.Size(56, 16);
			this._crewSizeLbl.TabIndex = 0;
			this._crewSizeLbl.Text = "&Crew Size:";
			this._crewSizeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _startDateLbl
			// 
			this._startDateLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._startDateLbl.Location = new System.Drawing.Point(118, 10);
			this._startDateLbl.Name = "_startDateLbl";
			this._startDateLbl.Size = new System.Drawing.Size(54, 16);
			this._startDateLbl.TabIndex = 2;
			this._startDateLbl.Text = "&Start Date:";
			this._startDateLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _crewSizeEdt
			// 
			this._crewSizeEdt.Increment = 1;
			this._crewSizeEdt.Location = new System.Drawing.Point(64, 7);
			this._crewSizeEdt.MaxLength = 0;
			this._crewSizeEdt.MaxValue = 999;
			this._crewSizeEdt.MinValue = 1;
			this._crewSizeEdt.Name = "_crewSizeEdt";
			this._crewSizeEdt.Size = new System.Drawing.Size(48, 23);
			this._crewSizeEdt.TabIndex = 1;
			this._crewSizeEdt.Value = System.Convert.ToByte(1);
			// 
			// _startDateEdt
			// 
			this._startDateEdt.BackGroundImageBegin = null;
			this._startDateEdt.BackGroundImageEnd = null;
			this._startDateEdt.BorderAdjustX = 1;
			this._startDateEdt.BorderAdjustY = 1;
			this._startDateEdt.Location = new System.Drawing.Point(172, 8);
			this._startDateEdt.Name = "_startDateEdt";
			this._startDateEdt.SearchRight = true;
			this._startDateEdt.Size = new System.Drawing.Size(100, 20);
			this._startDateEdt.TabIndex = 3;
			this._startDateEdt.TreatSpacesAsSpecial = true;
			// 
			// _okBtn
			// 
			this._okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._okBtn.Location = new System.Drawing.Point(117, 40);
			this._okBtn.Name = "_okBtn";
			this._okBtn.Size = new System.Drawing.Size(72, 24);
			this._okBtn.TabIndex = 4;
			this._okBtn.Text = "OK";
			this._okBtn.Click += new System.EventHandler(this._okBtn_Click);
			// 
			// _cancelBtn
			// 
			this._cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancelBtn.Location = new System.Drawing.Point(198, 40);
			this._cancelBtn.Name = "_cancelBtn";
			this._cancelBtn.Size = new System.Drawing.Size(72, 24);
			this._cancelBtn.TabIndex = 5;
			this._cancelBtn.Text = "Cancel";
			// 
			// MSProjectForm
			// 
			this.AcceptButton = this._okBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._cancelBtn;
			this.ClientSize = new System.Drawing.Size(280, 70);
			this.Controls.Add(this._crewSizeEdt);
			this.Controls.Add(this._startDateEdt);
			this.Controls.Add(this._cancelBtn);
			this.Controls.Add(this._okBtn);
			this.Controls.Add(this._startDateLbl);
			this.Controls.Add(this._crewSizeLbl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MSProjectForm";
			this.Text = "Microsoft Project Communication";
			this.Load += new System.EventHandler(this.MSProjectForm_Load);
			this.ResumeLayout(false);
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// ShowDialog returns once the progress form closes, which DoExport requests as its last
		/// step, so _exportResult holds this export's result by the time it is displayed.
		/// </summary>
		private void _okBtn_Click(object sender, System.EventArgs e)
		{
			_progForm = new ProgressForm();
			_progForm.Reset(RS.XM_UI_MS_PROJ_EXPORT, new
				System.Threading.ThreadStart(DoExport));
			_progForm.ShowDialog(this);
			_progForm.Dispose();
			_progForm = null;
			DisplayExportResultMsg(_exportResult);
		}

		/// <summary>
		/// A non-empty status starts a new stage with that label and maximum. Otherwise the bar
		/// advances once per step: steps = 3 gives three PerformStep calls, and zero or negative
		/// steps change nothing.
		/// </summary>
		private void msExport_ExportProgressEvent(int steps, string status, int max)
		{
			if (_progForm != null)
			{
				if (status != null && status.Length > 0)
					_progForm.Invoke(new ChangeStepCallBack(_progForm.ChangeStep), new object[] {status, max});
				else
				{
					for (int i = 0; i < steps; i++)
						_progForm.Invoke(new System.Windows.Forms.MethodInvoker(_progForm.PerformStep));
				}
			}
		}

		#endregion Event handlers

		#region Private methods

		/// <summary>
		/// Entry point for export
		/// </summary>
		private void DoExport()
		{
			MSProjectExport msExport = new MSProjectExport(_estData);
			msExport.ExportProgressEvent += new ExportProgressEventHandler(msExport_ExportProgressEvent);
			_exportResult = msExport.DoExport(_projDirStr, _crewSizeEdt.Value, _startDateEdt.Date.Date);
			// Any result other than Success flags the task as failed on the progress form before
			// that form is closed.
			if (_exportResult != MSProjectExport.ExportResultEnum.Success)
				_progForm.Invoke(new System.Windows.Forms.MethodInvoker(_progForm.SetTaskFailed));
			// The handler is detached before the close request, so later export events no longer
			// reach the progress form.
			msExport.ExportProgressEvent -= new ExportProgressEventHandler(msExport_ExportProgressEvent);
			_progForm.Invoke(new System.Windows.Forms.MethodInvoker(_progForm.Close));
		}

		/// <summary>
		/// NothingToExport is shown as a warning, and ProjPathEmpty gets the same completed message
		/// as Success. The four communication failures share one error text, and any result not
		/// listed falls to a generic error.
		/// </summary>
		private void DisplayExportResultMsg(MSProjectExport.ExportResultEnum result)
		{
			string msg;
			switch(result)
			{
				case MSProjectExport.ExportResultEnum.NothingToExport:
					msg = RS.XM_UI_MS_PROJ_NOTHINGTOEXPORT;
					MessageBoxOld.Warning(this, msg);
					break;
				case MSProjectExport.ExportResultEnum.InitAPIFailed:
					msg = RS.XM_UI_MS_PROJ_INITAPIFAILED;
					MessageBoxOld.SeriousError(this, msg);
					break;
				case MSProjectExport.ExportResultEnum.AddProjectFailed:
				case MSProjectExport.ExportResultEnum.GetPredecessorIDFailed:
				case MSProjectExport.ExportResultEnum.AddTaskFailed:
				case MSProjectExport.ExportResultEnum.MakeVisibleFailed:
					msg = RS.XM_UI_MS_PROJ_COMMERR;
					MessageBoxOld.SeriousError(this, msg);
					break;
				case MSProjectExport.ExportResultEnum.CloseProjectFailed:
					msg = RS.XM_UI_MS_PROJ_CLOSEPROJFAILED;
					MessageBoxOld.SeriousError(this, msg);
					break;
				case MSProjectExport.ExportResultEnum.SaveProjectFailed:
					msg = RS.XM_UI_MS_PROJ_SAVEPROJFAILED;
					MessageBoxOld.SeriousError(this, msg);
					break;
				case MSProjectExport.ExportResultEnum.ProjPathEmpty:
				case MSProjectExport.ExportResultEnum.Success:
					msg = RS.XM_UI_MS_PROJ_XFRPROJCOMPLETED;
					MessageBoxOld.Info(this, msg);
					break;
				default:
					msg = RS.XM_UI_MS_PROJ_UNKNOWNERR;
					MessageBoxOld.SeriousError(this, msg);
					break;
			}
		}

		#endregion Private methods

		private void MSProjectForm_Load(object sender, System.EventArgs e)
		{
			// A null, empty or whitespace-only directory only produces an informational message;
			// the form still loads.
			if (_projDirStr == null || _projDirStr.Trim().Length == 0)
			{
				MessageBoxOld.Info(this, RS.XM_UI_MS_PROJ_DEF_DIR_NOT_SETUP);
			}
			// A zero or negative default becomes 1, which is the spinner's MinValue.
			_crewSizeEdt.Value = (_defaultCrewSize > 0 ?  _defaultCrewSize : 1);
			_startDateEdt.Date = new XWDateTime(true);
		}
	}

}
