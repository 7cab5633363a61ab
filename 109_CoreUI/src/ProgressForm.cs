using System;
using System.Windows.Forms;

namespace Core.UI
{
	/// <summary>Called when the user clicks a progress form's Cancel button.</summary>
	public delegate void CancelClick();

	/// <summary>
	/// The Windows Forms progress dialog the report printing shows (Ixrerio.UI.PrintLib's PrintUIProgressHandler): a
	/// status line over a progress bar, and a Cancel button when a CancelEventHandler is set. Steps follow
	/// Core.MP's ProgressFormModel: ChangeStep starts a new step from 0, the maximum can grow while printing, and with
	/// ShowProcessedCount the status line also shows "n of max".
	/// </summary>
	public class ProgressForm : FormBase
	{
		private readonly Label _statusLbl;
		private readonly ProgressBar _progressBar;
		private readonly Button _cancelBtn;
		private string _currentStep = "";

		public ProgressForm()
		{
			Width = 420;
			Height = 140;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			_statusLbl = new Label { Left = 12, Top = 12, Width = 380, Height = 20 };
			_progressBar = new ProgressBar { Left = 12, Top = 36, Width = 380, Height = 20, Minimum = 0, Maximum = 1, Step = 1 };
			_cancelBtn = new Button { Left = 317, Top = 64, Width = 75, Text = Core.Data.Res.RS._CANCEL, Visible = false };
			_cancelBtn.Click += (sender, e) => CancelEventHandler?.Invoke();
			Controls.Add(_statusLbl);
			Controls.Add(_progressBar);
			Controls.Add(_cancelBtn);
		}

		/// <summary>Runs when Cancel is clicked; with none set, the form shows no Cancel button.</summary>
		public CancelClick CancelEventHandler
		{
			get { return _cancelEventHandler; }
			set { _cancelEventHandler = value; _cancelBtn.Visible = value != null; }
		}
		private CancelClick _cancelEventHandler;

		/// <summary>When true, the status line also shows the count processed so far.</summary>
		public bool ShowProcessedCount { get; set; }

		/// <summary>Starts a new step: the status line shows it, the bar restarts at 0 of totalCount.</summary>
		public void ChangeStep(string step, int totalCount)
		{
			_currentStep = step ?? "";
			_progressBar.Maximum = Math.Max(1, totalCount);
			_progressBar.Value = 0;
			ShowStatus();
		}

		/// <summary>
		/// Lets the bar grow by count more steps while printing. With keepRelative the part already done keeps its
		/// share of the bar (the value is scaled to the new maximum). A non-empty action becomes the status line.
		/// </summary>
		public void AddToProgressBarMax(int count, bool keepRelative, string action)
		{
			int oldMax = _progressBar.Maximum;
			int newMax = Math.Max(1, oldMax + count);
			int value = keepRelative ? (int)((long)_progressBar.Value * newMax / oldMax) : _progressBar.Value;
			_progressBar.Maximum = newMax;
			_progressBar.Value = Math.Min(value, newMax);
			if (!string.IsNullOrEmpty(action))
				_currentStep = action;
			ShowStatus();
		}

		/// <summary>Moves the bar one step (never past its maximum).</summary>
		public void PerformStep()
		{
			if (_progressBar.Value < _progressBar.Maximum)
				_progressBar.PerformStep();
			ShowStatus();
		}

		/// <summary>Moves the bar one step and shows action as the status line.</summary>
		public void PerformStep(string action)
		{
			_currentStep = action ?? "";
			PerformStep();
		}

		/// <summary>
		/// Sets the bar to amount out of totalSteps (for 165's merge wizard, 093's claim printing and 102's merge, as
		/// StepToCallBack reports it); stepNum is the step the caller is on, which the bar does not show apart.
		/// </summary>
		public void StepTo(int amount, int stepNum, int totalSteps)
		{
			_progressBar.Maximum = Math.Max(1, totalSteps);
			_progressBar.Value = Math.Max(0, Math.Min(amount, _progressBar.Maximum));
			ShowStatus();
		}

		/// <summary>
		/// Set when the user cancels (093's report-macro expansion sets it from its Cancel handler and stops at the
		/// next step it reports).
		/// </summary>
		public bool ManualCancel { get; set; }

		/// <summary>Shows step as the status line and sets the bar to stepNum out of totalSteps.</summary>
		public void SetStepAndProgress(string step, int stepNum, int totalSteps)
		{
			_currentStep = step ?? "";
			StepTo(stepNum, stepNum, totalSteps);
		}

		/// <summary>
		/// Readies the form for a task (102's price-list loading and merge-list filling): step becomes the status line,
		/// the bar restarts, and once the form is shown task runs on a worker thread, which reports through Invoke and
		/// closes the form when done.
		/// </summary>
		public void Reset(string step, System.Threading.ThreadStart task)
		{
			ChangeStep(step, 1);
			TaskFailed = false;
			_task = task;
		}
		private System.Threading.ThreadStart _task;

		/// <summary>True once the task has called SetTaskFailed; read after the form closes.</summary>
		public bool TaskFailed { get; private set; }

		/// <summary>Marks the task as failed (called through Invoke from the task before it closes the form).</summary>
		public void SetTaskFailed()
		{
			TaskFailed = true;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			System.Threading.ThreadStart task = _task;
			_task = null;
			if (task != null)
				new System.Threading.Thread(task) { IsBackground = true }.Start();
		}

		private void ShowStatus()
		{
			_statusLbl.Text = ShowProcessedCount
				? _currentStep + Core.Data.Res.RS.CUI_PROGRESS(_progressBar.Value, _progressBar.Maximum)
				: _currentStep;
		}
	}
}
