using Core.MP.Presenter;
using System;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.MP.Print;
using Ixrerio.MP.Print.Model;
using Core.MP.ViewModel;
using Res = Core.Data.Res.RS;

namespace Ixrerio.MP.Print.Presenter
{
	/// <summary>
	/// Presenter for the tag label print settings; it refuses to save a date later than now.
	/// </summary>
	public class TagReportPresenter : PresenterDialog<TagReportModel>
	{
		#region Initialization

		public TagReportPresenter(TagReportModel model) : base(model)
		{
			// Setup the presenter
			SetupButtons();
		}

		public event Action SetDateFocus;

		/// <summary>
		/// Handler for when the ok button is clicked
		/// </summary>
		private void OkButtonClicked()
		{
			// Save our settings
			if (Save())
				// Then close the the dialog
				CloseWindow();
		}

		/// <summary>
		/// Save the data to the model.
		/// </summary>
		private bool Save()
		{
			// A future date is rejected: a warning is shown, focus goes back to the date field,
			// and nothing is saved.
			if (_model.Date > new XWDateTime(true)) // if it is in Utc time compare it to now in Utc time
			{
				SendWarning(Ixrerio.Data.Res.RS.PT_RECEIPT_FUTURE_DATE);
				SysAction.RunAction(SetDateFocus);
				return false;
			}

			_model.Save();
			return true;
		}

		/// <summary>
		/// Setup the available buttons on the form
		/// </summary>
		private void SetupButtons()
		{
			// Create our ok and cancel buttons
			_model.CancelButton = new ButtonController(true, Res.CANCEL, CloseWindow);
			// The OK button goes through Save, so the window closes only after validation passes;
			// Cancel closes without saving.
			_model.OkButton = new ButtonController(true, Res.OK, OkButtonClicked);

			// Create and configure up the button list.
			ButtonList.CreateButton(_model.OkButton);
			ButtonList.CreateButton(_model.CancelButton);
			ButtonList.ListOrientation = System.Windows.Controls.Orientation.Horizontal;
		}

		public override void Initialized()
		{

		}

		#endregion // Initialization

		#region Properties

		/// <summary>
		/// Button list for this dialog's Ok and Cancel
		/// </summary>
		public ButtonListModel ButtonList
		{
			get { return _model.ButtonList; }
		}

		public string ClientName
		{
			get { return _model.ClientName; }
			set
			{
				_model.ClientName = value;
				OnChange("ClientName");
			}
		}


		public XWDateTime Date
		{
			get { return _model.Date; }
			set
			{
				_model.Date = value;
				OnChange("Date");
			}
		}

		public double EndNumber
		{
			get
			{
				return _model.EndNumber;
			}
			set
			{
				_model.EndNumber = value;
				OnChange("EndNumber");
			}
		}

		public string FileNumber
		{
			get
			{
				return _model.FileNumber;
			}
			set
			{
				_model.FileNumber = value;
				OnChange("FileNumber");
			}
		}

		public double StartColumn
		{
			get
			{
				return _model.StartColumn;
			}
			set
			{
				_model.StartColumn = value;
				OnChange("StartColumn");
			}
		}

		public double StartNumber
		{
			get
			{
				return _model.StartNumber;
			}
			set
			{
				_model.StartNumber = value;
				OnChange("StartNumber");
			}
		}

		public double StartRow
		{
			get
			{
				return _model.StartRow;
			}
			set
			{
				_model.StartRow = value;
				OnChange("StartRow");
			}
		}

		public double TopMargin
		{
			get
			{
				return _model.TopMargin;
			}
			set
			{
				_model.TopMargin = value;
				OnChange("TopMargin");
			}
		}

		#endregion // Properties
	}
}
