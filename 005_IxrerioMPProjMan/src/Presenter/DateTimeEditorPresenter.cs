/*
 * Runs a dialog that edits one date and time, either a start or a finish, with every value held in
 * the model. Initialized creates the two commands, picks the window title from the mode and loads
 * the editors from CurrentDateTime. On OK, the date picker and the time editor are combined into
 * one value and checked against StartDateTime and, in End mode, against OtherDateTime. A valid
 * value is written back as CurrentDateTime along with the span to OtherDateTime, and the dialog
 * returns true. A read-only dialog always returns false.
 */
using System;
using System.Windows.Input;

using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjMan.Model;

using Core.Sys;

namespace Ixrerio.MP.ProjMan.Presenter
{
	public class DateTimeEditorPresenter : PresenterDialog<DateTimeEditorModel>
	{
		#region "Variables"
		private string _windowTitle;
		#endregion

		#region "Properties"
		[NotNull]
		public ICommand OkClickCommand { get; set; }
		[NotNull]
		public ICommand CancelClickCommand { get; set; }
		public bool IsReadOnly
		{
			get { return _model.ReadOnly; }
			set { _model.ReadOnly = value; }
		}
		[NotNull]
		public DateTime DateEditorDate
		{
			get { return _model.DateEditorDate; }
			set
			{
				_model.DateEditorDate = value;
				OnChange("DateEditorDate");
			}
		}
		[NotNull]
		public XWDateTime DateEditorTime
		{
			get { return _model.DateEditorTime; }
			set
			{
				_model.DateEditorTime = value;
				OnChange("DateEditorTime");
			}
		}
		[NotNull]
		public XWDateTime StartDateTime
		{
			get { return _model.StartDateTime; }
			set { _model.StartDateTime = value; }
		}
		[NotNull]
		public XWDateTime OtherDateTime
		{
			get { return _model.OtherDateTime; }
			set { _model.OtherDateTime = value; }
		}
		[NotNull]
		public XWDateTime CurrentDateTime
		{
			get { return _model.CurrentDateTime; }
			set { _model.CurrentDateTime = value; }
		}
		[NotNull]
		public TimeSpan EditorTimeSpan
		{
			get { return _model.EditorTimeSpan; }
			set { _model.EditorTimeSpan = value; }
		}
		public DateTimeMode EditorDateTimeMode
		{
			get { return _model.EditorDateTimeMode; }
			set { _model.EditorDateTimeMode = value; }
		}
		[NotNull]
		public string WindowTitle
		{
			get { return _windowTitle; }
			set
			{
				_windowTitle = value;
				OnChange("WindowTitle");
			}
		}
		#endregion

		#region "Constructors"
		public DateTimeEditorPresenter([NotNull]DateTimeEditorModel model): base(model)
		{
		}
		#endregion

		#region "Methods"
		public override void Initialized()
		{
			OkClickCommand = new RelayCommand(OnOkClick);
			CancelClickCommand = new RelayCommand(OnCancelClick);

			// Any mode other than Start gets the finish title.
			WindowTitle = EditorDateTimeMode == DateTimeMode.Start ? RS.START_DATE : RS.FINISH_DATE;

			// An empty current value leaves the editors at whatever the model already holds.
			if (!CurrentDateTime.IsEmpty)
			{
				DateEditorDate = CurrentDateTime.DateTime;
				DateEditorTime = CurrentDateTime;
			}
		}

		private void OnOkClick()
		{
			// Starts as false, so a read-only close or a failed validation reports "not accepted".
			// The window closes after a failed check too, once the warning has been sent.
			DialogResult = false;

			if (IsReadOnly == true)
			{
				CloseWindow();
				return;
			}

			if(ValidateFields())
				DialogResult = true;

			CloseWindow();
		}

		private void OnCancelClick()
		{
			DialogResult = false;
			CloseWindow();
		}

		private Boolean ValidateFields()
		{
			if(IsReadOnly)
				return true;

			Boolean valid = true;

			// The date comes from the date picker and the hour and minute from the time editor,
			// with seconds set to zero; for example, a time of 14:30 gives hour 14, minute 30.
			XWDateTime date = new XWDateTime(DateEditorDate, SaveFormat.Date);
			XWDateTime time = DateEditorTime;
			XWDateTime editorDateTime = new XWDateTime(date.Year, date.Month, date.Day,
													time.Hour, time.Minute, 0, SaveFormat.Date);

			if (!editorDateTime.IsEmpty && editorDateTime < StartDateTime)
				valid = false;

			// In End mode the value may also not fall before OtherDateTime. Both checks send the
			// same warning text.
			if (EditorDateTimeMode == DateTimeMode.End && !editorDateTime.IsEmpty && editorDateTime < OtherDateTime)
				valid = false;

			if (!valid)
				SendWarning(RS.TASK_START_DATE_NOT_BEFORE_SCHEDULE_START_DATE);
			else
			{ 
				// The span is always measured from the earlier value to the later one: other minus
				// edited in Start mode, edited minus other in End mode. Example: a start of 09:00
				// and a finish of 17:00 on the same day give 8 hours.
				if (!editorDateTime.IsEmpty && !OtherDateTime.IsEmpty)
					EditorTimeSpan = EditorDateTimeMode == DateTimeMode.Start ? OtherDateTime.Subtract(editorDateTime) : editorDateTime.Subtract(OtherDateTime);

				CurrentDateTime = editorDateTime;
			}

			return valid;
		}
		#endregion
	}
}
