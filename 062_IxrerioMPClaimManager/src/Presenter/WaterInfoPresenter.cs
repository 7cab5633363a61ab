using Core.Sys;

using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.Data.Res;
using RN = Core.Sys;

namespace Ixrerio.MP.ClaimManager.Presenter
{
	public class WaterInfoPresenter : PresenterDialog<WaterInfoModel>
	{
		public const string PROPERTY_SELECTED_XW_DATE_WATER_ENTERED = "SelectedXWDateWaterEntered";
		public const string PROPERTY_TIME_SELECTION_WATER_ENTERED = "TimeSelectionWaterEntered";
		public const string PROPERTY_SELECTED_XW_DATE_WATER_RECEDED = "SelectedXWDateWaterReceded";
		public const string PROPERTY_TIME_SELECTION_WATER_RECEDED = "TimeSelectionWaterReceded";

		public WaterInfoPresenter([RN.NotNull]WaterInfoModel model)
			: base(model)
		{
			OkButtonCommand = new RelayCommand(OnOkButtonExecuted);
			CancelButtonCommand = new RelayCommand(OnCancelButtonExecuted);
			ClearButtonCommand = new RelayCommand(OnClearButtonExecuted);
			// An unset or minimum date is replaced with a fresh XWDateTime(true) so the pickers
			// have a value to show.
			if(_model.WaterEnteredDate == null || _model.WaterEnteredDate == XWDateTime.MinValue)
			{
				_model.WaterEnteredDate = new XWDateTime(true);
			}

			if(_model.WaterRecededDate == null || _model.WaterRecededDate == XWDateTime.MinValue)
			{
				_model.WaterRecededDate = new XWDateTime(true);
			}
		}

		public override void Initialized()
		{
		}

		/// <summary>
		/// Gets or sets the Ok Button Command.
		/// </summary>
		[RN.NotNull]
		public RelayCommandBase OkButtonCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets or sets the Cancel Button Command.
		/// </summary>
		[RN.NotNull]
		public RelayCommandBase CancelButtonCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets or sets the Clear Button command
		/// </summary>
		[RN.NotNull]
		public RelayCommandBase ClearButtonCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// This will Set Ok Button command and Do necessary operation that is need to do.
		/// </summary>
		private void OnOkButtonExecuted()
		{
			if(ValidateDate())
			{
				_model.DialogResult = true;
				this.CloseWindow();
				return;
			}

			SendWarning(RS.PR_WATER_FUTURE_DATE);
		}

		private bool ValidateDate()
		{
			// Entered must be strictly before receded; equal times fail and show the future-date
			// warning.
			return _model.WaterEnteredDate.CompareTo(_model.WaterRecededDate) <= -1;
		}


		/// <summary>
		/// This will set the cancel button command and do necessary operation that is need to do.
		/// </summary>
		private void OnCancelButtonExecuted()
		{
			_model.DialogResult = false;
			this.CloseWindow();
		}

		/// <summary>
		/// Clears Water fields if Clear Button is clicked.
		/// </summary>
		private void OnClearButtonExecuted()
		{
			// Clear closes with a true result and null dates, so callers must treat null as no
			// water dates.
			_model.WaterEnteredDate = null;
			_model.WaterRecededDate = null;
			_model.DialogResult = true;
			this.CloseWindow();
		}

		/// <summary>
		/// Selected Water Entered Date.
		/// </summary>
		public XWDateTime SelectedXWDateWaterEntered
		{
			get
			{
				return _model.WaterEnteredDate;
			}

			set
			{
				// Date and time pickers share one value; the date setter keeps the current time of
				// day, for example picking 5 March at 14:30 gives 5 March 14:30.
				_model.WaterEnteredDate = new XWDateTime(value.Year,
					value.Month,
					value.Day,
					this.TimeSelectionWaterEntered.Hour,
					this.TimeSelectionWaterEntered.Minute,
					this.TimeSelectionWaterEntered.Second);
				this.OnChange(PROPERTY_SELECTED_XW_DATE_WATER_ENTERED);
			}
		}

		/// <summary>
		/// Selected Water Entered Time.
		/// </summary>
		public XWDateTime TimeSelectionWaterEntered
		{
			get
			{
				return _model.WaterEnteredDate;
			}

			set
			{
				// The time setter keeps the current calendar date and replaces only hours, minutes
				// and seconds.
				_model.WaterEnteredDate = new XWDateTime(this.SelectedXWDateWaterEntered.Year,
														this.SelectedXWDateWaterEntered.Month,
														this.SelectedXWDateWaterEntered.Day,
														value.Hour,
														value.Minute,
														value.Second);
				this.OnChange(PROPERTY_TIME_SELECTION_WATER_ENTERED);
			}
		}

		/// <summary>
		/// Selected Water Receded Date.
		/// </summary>
		public XWDateTime SelectedXWDateWaterReceded
		{
			get
			{
				return _model.WaterRecededDate;
			}

			set
			{
				_model.WaterRecededDate = new XWDateTime(value.Year,
														value.Month,
														value.Day,
														this.TimeSelectionWaterReceded.Hour,
														this.TimeSelectionWaterReceded.Minute,
														this.TimeSelectionWaterReceded.Second);
				this.OnChange(PROPERTY_SELECTED_XW_DATE_WATER_RECEDED);
			}
		}

		/// <summary>
		/// Selected Water Receded Time.
		/// </summary>
		public XWDateTime TimeSelectionWaterReceded
		{
			get
			{
				return _model.WaterRecededDate;
			}

			set
			{
				_model.WaterRecededDate = new XWDateTime(this.SelectedXWDateWaterReceded.Year,
														this.SelectedXWDateWaterReceded.Month,
														this.SelectedXWDateWaterReceded.Day,
														value.Hour,
														value.Minute,
														value.Second);
				this.OnChange(PROPERTY_TIME_SELECTION_WATER_RECEDED);
			}
		}
	}
}
