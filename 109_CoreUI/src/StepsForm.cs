using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Core.Rpt.Data;
using Core.Data;
using Core.Sys;

namespace Core.UI
{
	/// <summary>
	/// Progress window that lists each step with a Wingdings mark, shows an X of Y counter for
	/// steps that have item counts, and mirrors step state into a shared data file.
	/// </summary>
	public class StepsForm : FormBase, IDynamicProgress
	{
		private List<StepInfo> _steps;									// A list of steps for this form.  You should call the public 'Initialize' method.
		private int _currentStep;										// After 'Initialize' is called, this is the index of the current step.
		private GroupBox _groupBox;										// All the labels and progress bars are drawn in a group box on the form.
		private Label _labelX;											// The label of the current step - below the progress bar, on the left.
		private Label _labelOf;											// The word 'of' label.
		private Label _labelY;											// The total count of items for this step.
		private Label _labelStatus;										// If there is no progress bar, use this label to show the status (item) instead of revealing it on the Steps labels - doesn't look good.
		private ProgressBar _progressBar;								// The progress bar for the current step.
		private bool _hasProgress;										// True to show the progress bar and associated labels.  False disables the progress bar, hides those labels and instead shows the status label in their place.
		private bool _hasStatus;										// True to show the status label, for showing the current item being processed.  False to display the item within the check boxes instead.
		private Core.Data.DynamicProgressData _dynamicProgressData;		// I use this to record the progress to the data file, in case the default setup is run by multiple applications at the same time.
		private Core.Data.DynamicProgressUI _dynamicProgress;			// This is used only to push and pop (without showing the progress)
		private readonly List<Label> _checkmarkLabels = new List<Label>();	// The check box labels to show you the step processing complete (checkmark) or not complete (x).
		private readonly List<Label> _stepsLabels = new List<Label>();		// The labels that represent the steps.
		private readonly int _extraWidth;								// The extra width needed for border and title bars
		private readonly int _extraHeight;								// The extra height needed for borders and menu bars
		private DateTime _lastUpdate = DateTime.Now;					// Initial update time.  Used to ensure that we update the progress bar every 2 seconds to show progress is happening

		public StepsForm()
		{
			InitializeComponent();
			this.ReplaceLanguage();

			// Save the difference between the size and the client size.
			// This is what we need to give all labels, groups, etc.
			_extraWidth = this.Size.Width - this.ClientSize.Width;
			// Taken before Initialize resizes anything, so the final form size can be set from the
			// wanted client size plus this border and title bar overhead.
			_extraHeight = this.Size.Height - this.ClientSize.Height;
		}

		private void InitializeComponent()
		{
			this._groupBox = new GroupBox();
			this._progressBar = new ProgressBar();
			this._labelX = new Label();
			this._labelOf = new Label();
			this._labelY = new Label();
			this._labelStatus = new Label();
			this._groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _groupBox
			// 
			this._groupBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right));
			this._groupBox.Controls.Add(this._progressBar);
			this._groupBox.Controls.Add(this._labelX);
			this._groupBox.Controls.Add(this._labelOf);
			this._groupBox.Controls.Add(this._labelY);
			this._groupBox.FlatStyle = FlatStyle.System;
			this._groupBox.Location = new Point(8, 8);
			this._groupBox.Name = "_groupBox";
			this._groupBox.Size = new Size(224, 100);
			this._groupBox.TabIndex = 0;
			this._groupBox.TabStop = false;
			// 
			// _progressBar
			// 
			this._progressBar.Location = new Point(8, 71);
			this._progressBar.Name = "_progressBar";
			this._progressBar.Size = new Size(208, 10);
			this._progressBar.TabIndex = 0;
			// 
			// _labelX
			// 
			this._labelX.Location = new Point(8, 83);
			this._labelX.Name = "_labelX";
			this._labelX.Size = new Size(88, 12);
			this._labelX.TabIndex = 1;
			this._labelX.Text = "X";
			this._labelX.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _labelOf
			// 
			this._labelOf.Location = new Point(104, 83);
			this._labelOf.Name = "_labelOf";
			this._labelOf.Size = new Size(24, 13);
			this._labelOf.TabIndex = 2;
			this._labelOf.Text = "of";
			this._labelOf.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// _labelY
			// 
			this._labelY.Location = new Point(136, 83);
			this._labelY.Name = "_labelY";
			this._labelY.Size = new Size(80, 12);
			this._labelY.TabIndex = 3;
			this._labelY.Text = "Y";
			this._labelY.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _labelStatus
			// 
			this._labelStatus.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this._labelStatus.BorderStyle = BorderStyle.Fixed3D;
			this._labelStatus.Location = new Point(8, 112);
			this._labelStatus.Name = "_labelStatus";
			this._labelStatus.Size = new Size(224, 17);
			this._labelStatus.TabIndex = 1;
			this._labelStatus.Text = "<status1>";
			// 
			// StepsForm
			// 
			this.AutoScaleBaseSize = new Size(5, 13);
			this.ClientSize = new Size(240, 137);
			this.ControlBox = false;
			this.Controls.Add(this._labelStatus);
			this.Controls.Add(this._groupBox);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StepsForm";
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "Configure Application";
			this._groupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#region Initialize

		// Steps is a list of each step to be performed and the total number of things to be done for the step.
		// When a step is complete, 'StepComplete' should be called.
		public void Initialize(string title, List<StepInfo> steps, bool hasStatus, CornerEnum corner)
		{
			// Initialize must run before any step method, since they index _steps and the mark
			// labels.
			_hasStatus = hasStatus;

			// Determine if this form will use progress bars.
			_hasProgress = false;
			// One step with a positive Count is enough to show the progress bar for every step;
			// steps with Count 0 just get a zero maximum.
			foreach (StepInfo stepInfo in steps)
				if (stepInfo.Count > 0)
				{
					_hasProgress = true;
					break;
				}

			_steps = steps;

			// Blank out the status
			_labelStatus.Text = string.Empty;

			// Set the title
			this.Text = title;

			// Set up progress data used to record progress to the data file, in case the default setup is run by multiple applications at the same time.
			_dynamicProgressData = new DynamicProgressData("ConfigureUI.dat");
			// The data file must exist before AddSteps, which registers each step in it.
			_dynamicProgressData.Create();

			_dynamicProgress = new DynamicProgressUI(_dynamicProgressData);
			_dynamicProgress.RefreshItemFunction = RefreshItem;

			// Add all the steps specified
			AddSteps();

			// Locate the form in the correct corner.
			PinToCorner(corner);
		}

		// Remove steps so that there are maxNeeded or fewer.
		private void ClearSteps(int maxNeeded)
		{
			// Resetting here means a second Initialize starts again at the first step.
			_currentStep = 0;

			// Remove the check labels
			for (int index = _checkmarkLabels.Count - 1; index >= maxNeeded; index--)
				_groupBox.Controls.Remove(_checkmarkLabels[index]);

			// Labels past maxNeeded are removed from the group box first, then dropped from the
			// list, so no orphaned control stays on screen.
			if (maxNeeded < _checkmarkLabels.Count)
				_checkmarkLabels.RemoveRange(maxNeeded, _checkmarkLabels.Count - maxNeeded);

			// Remove the step labels
			for (int index = _stepsLabels.Count - 1; index >= maxNeeded; index--)
				_groupBox.Controls.Remove(_stepsLabels[index]);

			if (maxNeeded < _stepsLabels.Count)
				_stepsLabels.RemoveRange(maxNeeded, _stepsLabels.Count - maxNeeded);
		}

		// Add all the steps that were specified.
		private void AddSteps()
		{
			this.SuspendLayout();

			// Wingdings is used because the mark labels hold single characters that this font
			// draws as check, cross and box glyphs.
			Font wingdings = FontCache.GetFont("wingdings", this.Font.Size * 1.5f);

			int maxStepWidth = 0;

			// Existing labels are reused; only surplus ones are removed and missing ones created
			// below.
			ClearSteps(_steps.Count);

			for (int i = _checkmarkLabels.Count; i < _steps.Count; i++)
				_checkmarkLabels.Add(new Label());

			for (int i = _stepsLabels.Count; i < _steps.Count; i++)
				_stepsLabels.Add(new Label());

			int top = 14;
			for (int i = 0; i < _steps.Count; i++)
			{
				// determine the total width we need to be.
				Label lblCheck = _checkmarkLabels[i];
				Label lblStep = _stepsLabels[i];

                // Check and step labels alternate in tab order, giving step i the indexes 2i and
                // 2i+1.
                lblCheck.Name = "checkmark" + i;
                lblCheck.Location = new Point(7, top);
                lblCheck.Size = new Size(23, 20);
                lblCheck.Font = wingdings;
                lblCheck.Text = "";
                lblCheck.TextAlign = ContentAlignment.MiddleLeft;
                lblCheck.TabIndex = i * 2;
				_groupBox.Controls.Add(lblCheck);

				// The step label size
                lblStep.Name = "step" + i;
				lblStep.TabIndex = i * 2 + 1;
                lblStep.Location = new Point(34, top + 2);
				lblStep.Size = new Size(0, 20);
				lblStep.TextAlign = ContentAlignment.MiddleLeft;
				lblStep.AutoSize = true;
                lblStep.Text = _steps[i].Name;
				// WidthFactor leaves room for text added later, such as the status appended in
				// RefreshItem; a 150 pixel name with factor 1.5 reserves 225.
				int stepWidth = (int)(lblStep.PreferredWidth * _steps[i].WidthFactor);

				// Short step lists still get a 200 pixel wide column so the progress bar and
				// counter fit.
				if ( stepWidth < 200 ) // Set the minimum width
					stepWidth = 200;
				
				_groupBox.Controls.Add(lblStep);

				if (stepWidth > maxStepWidth)
					maxStepWidth = stepWidth;

				// Each step row is 24 pixels high, starting 14 pixels below the group box top.
				top += 24;

				// Add this step to the progress data, in case this form is shared by more than one application running simultaneously.
				if (_dynamicProgressData != null)
				{
					DynamicProgressStep step = new DynamicProgressStep(i.ToString(), i);
					_dynamicProgressData.AddStep(null, step.Name, _steps[i].Name);
				}
			}

			// The progress bar + its labels
			if (_hasProgress)
			{
				_progressBar.Location = new Point(34, top);
				_progressBar.Width = maxStepWidth;
				top += _progressBar.Height + 2;

				// 8/17/09 SCR 56140 - Need to remove 'dead area' below progress bar.
				_labelX.Location = new Point(_progressBar.Left, top);
				// Centers the word "of": with a 200 pixel bar and a 24 pixel "of" label, X and Y
				// are each 88 pixels wide.
				_labelX.Width = (_progressBar.Width / 2) - (_labelOf.Width / 2);
				_labelOf.Location = new Point(_labelX.Right, top);
				_labelY.Location = new Point(_labelOf.Right, top);
				_labelY.Width = _labelX.Width;
				top += 4 + _labelX.Height;

				_progressBar.Show();
				_labelX.Show();
				_labelOf.Show();
				_labelY.Show();
			}
			else
			{
				_progressBar.Hide();
				_labelX.Hide();
				_labelOf.Hide();
				_labelY.Hide();
			}
		
			// 34 is the left offset of the step labels and 7 the right margin.
			int groupWidth = 34 + maxStepWidth + 7;
			int groupHeight = top - 4 + 4 + 7;

			// The group box to contain info
			_groupBox.Location = new Point(7, 7);
			_groupBox.Size = new Size(groupWidth, groupHeight);

			// The status label (optional)
			if (_hasStatus)
			{
				_labelStatus.Location = new Point(7, _groupBox.Bottom + 4);
				_labelStatus.Width = groupWidth;
				groupHeight += 4 + _labelStatus.Height;
				_labelStatus.Show();
			}
			else
				_labelStatus.Hide();

			// 7 pixels of margin on each side of the group box, hence 14.
			Size desiredSize = new Size(groupWidth + 14, groupHeight + 14);

			// Set the minimum size of the form. So that it isn't too small to see labels.
			MinimumSize = new Size(desiredSize.Width + _extraWidth, desiredSize.Height + _extraHeight);
			// Setting Size to the minimum makes the form open at exactly the size needed for all
			// labels.
			Size = this.MinimumSize;

			this.ResumeLayout(false);
		}

		// Put the window into one of the corners.
		private void PinToCorner(CornerEnum corner)
		{
			Point pos = new Point(0, 0);

			switch (corner)
			{
				case CornerEnum.BottomLeft:
					// Uses the working area so the window sits above the taskbar; the form must
					// already be sized by AddSteps.
					pos.Y = SystemInformation.WorkingArea.Bottom - this.Size.Height;
					break;
				case CornerEnum.BottomRight:
					pos.X = SystemInformation.WorkingArea.Right - this.Size.Width;
					pos.Y = SystemInformation.WorkingArea.Bottom - this.Size.Height;
					break;
				case CornerEnum.TopRight:
					pos.X = SystemInformation.WorkingArea.Right - this.Size.Width;
					break;
				case CornerEnum.TopLeft:
				default:
					break;
			}			
			
			this.Location = pos;
		}
		public enum CornerEnum
		{
			TopLeft,
			TopRight,
			BottomLeft,
			BottomRight,
		}

		#endregion // Initialize

		#region IProgress Methods

		/// <summary>
		/// In silent mode the form is never shown, and CloseIfShowing likewise skips Close.
		/// </summary>
		public void ShowIfNeeded()
		{
            if (ApplicationData.Silent == false)
                Show();
		}

		public void CloseIfShowing()
		{
			// The shared data file is deleted on close, so other applications stop seeing this
			// run's steps.
			_dynamicProgress = null;
			if (_dynamicProgressData != null)
				_dynamicProgressData.Delete();
			_dynamicProgressData = null;

            if (ApplicationData.Silent == false)
                Close();
		}

		public void StepBegin()
		{
			if (_hasProgress)
			{
				// Precondition: StepBegin must not be called more times than there are steps, or
				// this index is out of range.
				_progressBar.Maximum = _steps[_currentStep].Count;
				_progressBar.Value = 0;

				_labelX.Text = _progressBar.Value.ToString();
				_labelY.Text = _progressBar.Maximum.ToString();
			}

			this.Update();

			if (_currentStep < _checkmarkLabels.Count)
			{
				Label lblCheck = _checkmarkLabels[_currentStep];
				// Wingdings glyph for the step in progress; StepComplete replaces it with a check
				// or a cross.
				lblCheck.Text = "ð";
				lblCheck.Update();
			}

			// Update the dynamic progress
			if (_dynamicProgressData != null)
			{
				DynamicProgressPath path = new DynamicProgressPath();
				// The step path uses the same index-based name as AddSteps registered, so the
				// state lands on that step.
				path.Add(new DynamicProgressStep(_currentStep.ToString(), _currentStep));
				_dynamicProgressData.SetState(path, DynamicProgressStateEnum.Running);
			}
		}

		public void SubStep()
		{
			if (_hasProgress)
			{
				_progressBar.Increment(1);
				_labelX.Text = _progressBar.Value.ToString();

				// SCR 56143 - Update to show progress is being made.  Update every two seconds
				DateTime now = DateTime.Now;
				TimeSpan difference = now - _lastUpdate;

				// Repaints the whole form and pumps messages at most every 2 seconds, keeping many
				// fast substeps cheap while still showing the bar moving.
				if (difference.TotalMilliseconds >= 2000)
				{
					this.Update();
					_lastUpdate = now;

					// Process events so that progress bar gets updated.
					Application.DoEvents();
				}
				else
					_labelX.Update();
			}
		}

		public void StepComplete(bool succeeded)
		{
			this.Update();

			if (_currentStep < _checkmarkLabels.Count)
			{
				// Mark the current step as complete (checkbox with checkmark)
				string text = succeeded ? "ü" : "û";
				Label lblCheck = _checkmarkLabels[_currentStep];
				lblCheck.Text = text;
				lblCheck.Update();
			}

			// Update the dynamic progress
			if (_dynamicProgressData != null)
			{
				DynamicProgressPath path = new DynamicProgressPath();
				path.Add(new DynamicProgressStep(_currentStep.ToString(), _currentStep));
				_dynamicProgressData.SetState(path, succeeded ? DynamicProgressStateEnum.Succeeded : DynamicProgressStateEnum.Failed);
			}

			// Advancing here ties each StepBegin/StepComplete pair to the next step in list order.
			_currentStep++;
		}

		public bool Cancelled
		{
			get { return false; }
		}

		#endregion  // IProgress Members

		#region IRawDataProgress methods

		// Delegated to _dynamicProgress.
		public int CurrentIndex
		{
			get
			{
				if (_dynamicProgress != null)
					return _dynamicProgress.CurrentIndex;

				// -1 means no dynamic progress, either before Initialize or after CloseIfShowing.
				return -1;
			}
		}

		public string Item
		{
			set
			{
				if (_dynamicProgress != null)
					_dynamicProgress.Item = value;
			}
		}

		public int Value
		{
			set
			{
				if (_dynamicProgress != null)
					_dynamicProgress.Value = value;
			}
		}

		#endregion

		#region IDynamicProgressForm Methods

		// Refresh the status label given the refresh command from _dynamicProgress.
		public void RefreshItem(DynamicProgressLevel level)
		{
			// The level can be null at the time the status is initialized
			if (level == null || level.Path.Count == 0)
				return;

			string status = _dynamicProgress == null ? string.Empty : _dynamicProgress.GetText();

			if (_hasStatus)
			{
				_labelStatus.Text = status;
				_labelStatus.Update();
				return;
			}
			else
			{
				// Get the index of the step that we're showing.  Given that path, get the name of the step.
				int index = (int)(dynamic)level.Path[level.Path.Count - 1].Other;
				string title = _steps[index].Name;

				// We have an added status to display?
				if (!string.IsNullOrEmpty(status))
				{
					title = title + " - " + status;
				}

				_stepsLabels[index].Text = title;
				_stepsLabels[index].Update();
			}

			_groupBox.Update();
		}

		// Pop an action.
		public bool Pop()
		{
			// Without dynamic progress a pop reports true.
			return _dynamicProgress != null ? _dynamicProgress.Pop() : true;
		}

		// Push an action
		public void Push(string action, int maximum, AllowCancelEnum allowCancel)
		{
			if (_dynamicProgress != null)
				_dynamicProgress.Push(action, maximum, allowCancel);
		}

		#endregion // IDynamicProgressForm Methods
	}

	public class StepInfo
	{
		public readonly string	Name;		// The name of the step to be displayed
		public readonly int	Count;			// The number of items to be processed for this step
		public readonly double WidthFactor;	// Factor we multiple the unconstrained size of the label by to display.

		// Steps to be processed.
		public StepInfo(string name, int count, double widthFactor)
		{
			Name = name;
			Count = count;
			WidthFactor = widthFactor;
		}
		public StepInfo(string name, int count)
			: this(name, count, 1.0)
		{
		}
		public StepInfo(string name)
			: this(name, 0)
		{
		}
	}
}
