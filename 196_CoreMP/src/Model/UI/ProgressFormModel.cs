using System;
using Core.Busi;
using Core.Data.Res;
using Core.Sys;

namespace Core.MP.Model.UI
{
	/// <summary>
	/// Data model for progress in form
	/// </summary>
	public class ProgressFormModel:IProgressFormModel
	{
		/// <summary>
		/// Holds the subscribers of PropertyChanged; stays null until the first handler is added,
		/// so OnChange checks it before calling.
		/// </summary>
		private Action<string> _propertyChanged=null;

		/// <summary>
		/// Property changed event
		/// </summary>
		internal event Action<string> PropertyChanged
		{
			add { _propertyChanged += value; }
			remove { _propertyChanged -= value; }
		}

		public delegate void ProgressFormCloseDelegate();
		private ProgressFormCloseDelegate _progressFormCloseHandler;
		/// <summary>
		/// Raised by ProgressFormClose after ShouldBeClosed is set, so handlers already see the
		/// flag as true.
		/// </summary>
		internal event ProgressFormCloseDelegate progressFormCloseHandler
		{
			add { _progressFormCloseHandler += value; }
			remove { _progressFormCloseHandler -= value; }
		}

		/// <summary>
		/// Step text that StepTo repeats in Content; set from the title, then replaced by
		/// ChangeStep.
		/// </summary>
		private string _currentStep;

		[CanBeNull] private string _title;
		/// <summary>
		/// Progress title
		/// </summary>
		[CanBeNull] public string Title { get { return _title; } set { _title = value; OnChange("Title"); } }

		[CanBeNull] private string _content;
		/// <summary>
		/// Progress content
		/// </summary>
		[CanBeNull] public string Content { get { return _content; } set { _content = value; OnChange("Content"); } }

		private int _maximum;
		/// <summary>
		/// Progress maximum value
		/// </summary>
		public int Maximum { get { return _maximum; } set { _maximum = value; OnChange("Maximum"); } }

		private int _minimum;
		/// <summary>
		/// Progress minimum value
		/// </summary>
		public int Minimum { get { return _minimum; } set { _minimum = value; OnChange("Minimum"); } }

		private int _value;
		/// <summary>
		/// Current step
		/// </summary>
		public int Value { get { return _value; } set { _value = value; OnChange("Value"); } }

		/// <summary>
		/// Decides whether show processed count or not
		/// </summary>
		public bool ShowProcessedCount { get; private set; }

		private bool _manualCancel;
		/// <summary>
		/// Decides weather to show progress immidiatly or to wait a little-e.g. show progress only if task takes more time than should
		/// </summary>
		public bool ManualCancel 
		{ 
			get { return _manualCancel; } 
			internal set { _manualCancel = value; OnChange("ManualCancel"); } 
		}

		/// <summary>
		/// Decides weather progress should be closed while running or not
		/// </summary>
		public bool ShouldBeClosed { get; internal set; }		

		/// <summary>
		/// Initializes without total count
		/// </summary>
		/// <param name="jobTitle">Job title</param>
		protected ProgressFormModel([NotNull] string jobTitle)
		{
			Title = jobTitle;
			// The title also serves as the first step text until ChangeStep replaces it.
			_currentStep = jobTitle;
		}

		/// <summary>
		/// Initializes all fields
		/// </summary>
		/// <param name="jobTitle">Progess title</param>
		/// <param name="totCount">Progress total count</param>
		public ProgressFormModel([NotNull]string jobTitle, int totCount): this(jobTitle)
		{
			// Maximum is set before Value, so the first count rendered already has the real total.
			Maximum = totCount;
			Value = 0;
			Minimum = 0;
			ShowProcessedCount = true;
			ManualCancel = false;
		}

		/// <summary>
		/// Initializes all fields
		/// </summary>
		/// <param name="jobTitle">Progress title</param>
		/// <param name="totCount">Progress total count</param>
		/// <param name="showProcessedCount">Weather or not to show processed count</param>
		public ProgressFormModel([NotNull]string jobTitle, int totCount, bool showProcessedCount)
			: this(jobTitle,totCount)
		{
			ShowProcessedCount = showProcessedCount;
		}

		/// <summary>
		/// Sets ShouldBeClosed even when no close handler is attached, so the caller can still poll
		/// the flag.
		/// </summary>
		public void ProgressFormClose()
		{
			ShouldBeClosed = true;
			if(_progressFormCloseHandler != null)
				_progressFormCloseHandler();
		}
		
		/// <summary>
		/// Resets Value to 0 for the new step; with ShowProcessedCount the text becomes the step
		/// plus a count such as 0 of totalCount.
		/// </summary>
		public void ChangeStep(string step, int totalCount)
		{
			Maximum = totalCount;
			_currentStep = step;
			Value = 0;
			SetActivityDescription(step);
		}

		/// <summary>
		/// Property changed handler
		/// </summary>
		/// <param name="propName">Name of property to change</param>
		private void OnChange(string propName)
		{
			if (_propertyChanged != null) _propertyChanged(propName);
		}

		private string GetProcessedCountString()
		{
			return RS.CUI_PROGRESS(Value, Maximum);
		}

		/// <summary>
		/// Adds tot he current progress value
		/// </summary>
		/// <param name="amount">Ammount to add</param>
		public void StepTo(int amount)
		{
			// Value is capped at Maximum, but the text uses the raw amount; for example StepTo(12)
			// with Maximum 10 stores 10 yet shows 12 of 10.
			Value = amount <= Maximum ? amount : Maximum;
            string value = amount.ToString();
            string maximum = Maximum.ToString();
			SetActivityDescription(_currentStep, value, maximum);
		}

		private void SetActivityDescription([NotNull] string step)
		{
			if (ShowProcessedCount)
				Content = step + GetProcessedCountString();
			else
				Content = step;
		}

		/// <summary>
		/// Used by StepTo; stepNum and totalSteps arrive already formatted as strings.
		/// </summary>
		private void SetActivityDescription([NotNull] string step, [NotNull] string stepNum, [NotNull] string totalSteps)
		{
			if (ShowProcessedCount)
				Content = RS.CUI_STEPS(step, stepNum, totalSteps);
			else
				Content = step;
		}

        #region Method in Progress Provider
		public bool EnableParent(bool enable)
		{
			return true;
		}

		public void Show()
		{	
		}

		public void Close()
		{
			ProgressFormClose();
		}

		public void Initialize([NotNull] string init)
		{
			SetActivityDescription(init);
		}

		public void DisableCancel()
		{	
		}

		/// <summary>
		/// Goes through StepTo, so SetN both caps the value and rewrites Content.
		/// </summary>
		public void SetN(int n)
		{
			StepTo(n);
		}

		/// <summary>
		/// Changes only the maximum; Content keeps the old total until the next SetN or step
		/// change.
		/// </summary>
		public void SetM(int m)
		{
			Maximum = m;
		}

		public void SetAction([NotNull] string action)
		{
			SetActivityDescription(action);
		}
		#endregion
	}
}
