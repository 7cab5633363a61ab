using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Core.Sys;
using System.Windows.Threading;
using Ixrerio.MP.Print.Model;
using System.Threading.Tasks;

namespace Ixrerio.MP.Print.Presenter
{
	/// <summary>
	/// Presenter for choose reports macro display
	/// </summary>
	public class RptMacrosViewPresenter : PresenterDialog<RptMacrosViewModel>
	{
		/// <summary>
		/// Action to handle displaying warning messages
		/// </summary>
		[CanBeNull]
		public Action<string> ShowWarningMessage;

		/// <summary>
		/// Action to handle setting the focus back on the name text box
		/// </summary>
		[CanBeNull]
		public Action NameFocus;

		/// <summary>
		/// Command to run when the OK button is pressed
		/// </summary>
		[NotNull]
		public RelayCommand OKCommand { get; private set; }

		/// <summary>
		/// Command to run when the Cancel button is pressed
		/// </summary>
		[NotNull]
		public ICommand CancelCommand { get; private set; }

		/// <summary>
		/// Command to run when the Add button is pressed
		/// </summary>
		[NotNull]
		public ICommand AddCommand { get; private set; }

		/// <summary>
		/// Command to run when the Add Ext. button is pressed
		/// </summary>
		[NotNull]
		public ICommand AddExtCommand { get; private set; }

		/// <summary>
		/// Command to run when the Remove button is pressed
		/// </summary>
		[NotNull]
		public ICommand RemoveCommand { get; private set; }

		/// <summary>
		/// Command to run when the Clear button is pressed
		/// </summary>
		[NotNull]
		public ICommand ClearCommand { get; private set; }

		/// <summary>
		/// Command to run when the Up button is pressed
		/// </summary>
		[NotNull]
		public ICommand UpCommand { get; private set; }

		/// <summary>
		/// Command to run when the Down button is pressed
		/// </summary>
		[NotNull]
		public ICommand DownCommand { get; private set; }

		/// <summary>
		/// Must be set by the view before OK is pressed, because validation finishes on a worker
		/// thread and marshals back through this dispatcher.
		/// </summary>
		public Dispatcher Dispatcher{ get; set; }

		#region Headers

		/// <summary>
		/// Macros Title
		/// </summary>
		[NotNull]
		public string Title
		{
			get { return _model.Title; }
			set { _model.Title = value; }
		}

		/// <summary>
		/// Macros Name
		/// </summary>
		[NotNull]
		public string Name
		{
			get { return _model.Name; }
			set { _model.Name = value; }
		}

		/// <summary>
		/// Macros Description
		/// </summary>
		[NotNull]
		public string Description
		{
			get { return _model.Description; }
			set { _model.Description = value; }
		} 

		#endregion

		#region ListBoxes

		/// <summary>
		/// The list of available reports, visible in the UI
		/// </summary>
		[NotNull]
		public ObservableCollection<RptMacrosViewModel.ListBoxEntry> DisplayAvailableReports
		{
			get { return _model.DisplayAvailableReports; }
		}

		/// <summary>
		/// The list of selected reports in the listbox
		/// </summary>
		[NotNull]
		public ObservableCollection<RptMacrosViewModel.ListBoxEntry> SelectedReports
		{
			get { return _model.SelectedReports; }
		}

		/// <summary>
		/// A list of all the possible types of reports
		/// </summary>
		[NotNull]
		public ObservableCollection<string> ReportTypes
		{
			get { return _model.ReportTypes; }
		}

		/// <summary>
		/// The index of the selected report type in the combobox
		/// </summary>
		public int ReportSelectedIndex
		{
			get { return _model.ReportSelectedIndex; }
			set { _model.ReportSelectedIndex = value; }
		}

		/// <summary>
		/// The index of the selcted report in the listbox
		/// </summary>
		public int AvailableSelectedIndex
		{
			get { return _model.AvailableSelectedIndex; }
			set { _model.AvailableSelectedIndex = value; }
		}

		/// <summary>
		/// The index of the selcted report in the listbox
		/// </summary>
		public int SelectedSelectedIndex
		{
			get { return _model.SelectedSelectedIndex; }
			set { _model.SelectedSelectedIndex = value; }
		} 

		#endregion

		#region State

		/// <summary>
		/// Whether or not the Add button is enabled
		/// </summary>
		public bool AddButtonIsEnabled
		{
			get { return _model.AddButtonIsEnabled; }
			set { _model.AddButtonIsEnabled = value; }
		}

		/// <summary>
		/// Whether or not the Add Ext. button is enabled
		/// </summary>
		public bool AddExtButtonIsEnabled
		{
			get { return _model.AddExtButtonIsEnabled; }
			set { _model.AddExtButtonIsEnabled = value; }
		}

		/// <summary>
		/// Whether or not the Add Ext. button is visible
		/// </summary>
		public bool AddExtButtonIsVisible
		{
			get { return _model.AddExtButtonIsVisible; }
			set { _model.AddExtButtonIsVisible = value; }
		}

		/// <summary>
		/// Whether or not the Remove button is enabled
		/// </summary>
		public bool RemoveButtonIsEnabled
		{
			get { return _model.RemoveButtonIsEnabled; }
			set { _model.RemoveButtonIsEnabled = value; }
		}

		/// <summary>
		/// Whether or not the Clear button is enabled
		/// </summary>
		public bool ClearButtonIsEnabled
		{
			get { return _model.ClearButtonIsEnabled; }
			set { _model.ClearButtonIsEnabled = value; }
		}

		/// <summary>
		/// Whether or not the Up button is enabled
		/// </summary>
		public bool UpButtonIsEnabled
		{
			get { return _model.UpButtonIsEnabled; }
			set { _model.UpButtonIsEnabled = value; }
		}

		/// <summary>
		/// Whether or not the Down button is enabled
		/// </summary>
		public bool DownButtonIsEnabled
		{
			get { return _model.DownButtonIsEnabled; }
			set { _model.DownButtonIsEnabled = value; }
		}

		/// <summary>
		/// Whether or not the OK button is enabled
		/// </summary>
		public bool OKButtonIsEnabled
		{
			get { return _model.OKButtonIsEnabled; }
			set { _model.OKButtonIsEnabled = value; }
		} 

		/// <summary>
		/// Flag that indicates the model is in the process of saving/validating a macro
		/// </summary>
		public bool Saving
		{
			get { return _model.Saving; }
			set { _model.Saving = value; }
		} 

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="model">The model associated with this dialog</param>
		public RptMacrosViewPresenter([NotNull] RptMacrosViewModel model) : base(model)
		{
			// Setup our commands
			OKCommand = new RelayCommand(OkClicked);
			CancelCommand = new RelayCommand(CancelClicked);
			AddCommand = new RelayCommand(AddClicked);
			AddExtCommand = new RelayCommand(AddExtClicked);
			RemoveCommand = new RelayCommand(RemoveClicked);
			ClearCommand = new RelayCommand(ClearClicked);
			UpCommand = new RelayCommand(UpClicked);
			DownCommand = new RelayCommand(DownClicked);

			// We bubble up our warning message request, so we can auto-close
			model.ShowWarningMessage += OnShowWarningMessage;
		}

		/// <summary>
		/// Initilizes the Presenter
		/// </summary>
		public override void Initialized()
		{
			// Hook up the model's property changed event
			_model.RptMacrosPropertyChanged += OnPropertyChange;

			// Setup initial states
			_model.UpdateOKButtonState();
		}

		/// <summary>
		/// Handler when the OK button is pressed
		/// </summary>
		public void OkClicked()
		{
			// Saving is set on the UI thread before the task starts, so the view can lock input
			// while validation runs.
			Saving = true;

			// Fire and forget
			var t = new Task(() => _model.Validate((success, message) => FinishValidation(success, message)));

			t.Start();	// Start the validation async
		}

		/// <summary>
		/// Handler when the Cancel button is pressed
		/// </summary>
		public void CancelClicked()
		{
			// DialogAccepted is set before closing so the caller reads the result after the window
			// goes away.
			_model.DialogAccepted = false;  // Dialog cancelled
			CloseWindow();
		}
		/// <summary>
		/// Handler when the Add button is pressed
		/// </summary>
		public void AddClicked()
		{
			_model.AddClicked();
		}

		/// <summary>
		/// Handler when the Add Ext. button is pressed
		/// </summary>
		public void AddExtClicked()
		{
			_model.AddExtClicked();
		}

		/// <summary>
		/// Handler when the Remove button is pressed
		/// </summary>
		public void RemoveClicked()
		{
			_model.RemoveClicked();
		}

		/// <summary>
		/// Handler when the Clear button is pressed
		/// </summary>
		public void ClearClicked()
		{
			_model.ClearClicked();
		}

		/// <summary>
		/// Handler when the up button is pressed
		/// </summary>
		public void UpClicked()
		{
			_model.UpClicked();
		}

		/// <summary>
		/// Handler when the down button is pressed
		/// </summary>
		public void DownClicked()
		{
			_model.DownClicked();
		}

		/// <summary>
		/// Handler for when the model's properties change
		/// </summary>
		/// <param name="property"></param>
		private void OnPropertyChange([CanBeNull] string property)
		{
			OnChange(property);
		}

		/// <summary>
		/// Handler to relay the ShowError message
		/// </summary>
		/// <param name="message"></param>
		private void OnShowWarningMessage(string message)
		{
			// Copied to a local so a handler removed at the same time cannot cause a null call.
			var handler = ShowWarningMessage;

			if (handler != null)
				handler(message);
		}

		/// <summary>
		/// Handler to finish the validation process
		/// </summary>
		/// <param name="success"></param>
		/// <param name="message"></param>
		private void FinishValidation(bool success, string message)
		{
			// Every UI change below is posted through the dispatcher at Send priority because this
			// method runs on the validation task's thread.
			Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() => Saving = false));

			// If remaining open, put the focus back on the Name box
			if (!success)
			{
				// The handlers are copied before posting so the posted action calls the handler
				// present at this moment.
				var warning = ShowWarningMessage;
				if (warning != null)
					Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() => warning(message)));

				var focus = NameFocus;
				if (focus != null)
					Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(focus));
			}
			// Close up shop and let the front end know our dialog is accepted
			else
			{
				// DialogAccepted is set directly, ahead of the posted close, so it is already true
				// when the window closes.
				_model.DialogAccepted = true;   // Dialog "Complete"
				Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(CloseWindow));
			}
		}
	}
}
