/*
 * Presenter for a dialog that collects claim numbers into a list and downloads them in bulk. The
 * constructor wraps the model in a SmartListPresenter, then builds the buttons and wires the list
 * events. Rows enter _model.ListData in three ways: from the add form through AddClaimNumber, from
 * the edit form through OnEditClaimNumberFormClosed, and from an Excel import that
 * HandleClaimNumbers processes. Download and DownloadAll set IsBusy and pass a claim dictionary to
 * AdminDownloadHandler, whose callback OnDownloadComplete writes back statuses and clears the
 * flag. IsBusy guards against starting a download or import while another is running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Data;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.MP;
using Core.MP.Presenter;
using Core.MP.ViewModel;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Model;
using System.Windows;

namespace Ixrerio.MP.Global.Presenter
{
	public class MultAdmDLPresenter : PresenterDialog<MultAdmDLModel>
	{
		#region Constructors

		public MultAdmDLPresenter([NotNull]MultAdmDLModel model) : base(model)
		{
			// The SmartListPresenter is created before SetupEvents runs, because SetupEvents
			// subscribes to its Add and Edit events.
			SmartListPresenter = new SmartListPresenter(_model, false);
			SetupButtons();
			SetupEvents();
		}

		#endregion

		#region Events

		public event Action<ClaimNumberPresenter> ShowClaimNumberForm;
		/// <summary>
		/// The handler returns the file the user chose, and the code treats null as a cancelled
		/// dialog.
		/// </summary>
		public event Func<FileInfo> ShowOpenFileDialog;
		public event Action<MultAdmDLImportLogPresenter> ShowLog;

		#endregion

		#region Properties

		[NotNull]
		public SmartListPresenter SmartListPresenter { get; private set; }

		[NotNull]
		public string BusyContent
		{
			get { return _model.BusyContent; }
			set
			{
				_model.BusyContent = value;
				OnChange("BusyContent");
			}
		}

		[NotNull]
		public ButtonListModel DownloadButtonsModel
		{
			get { return _model.DownloadButtonsModel; }
		}

		public bool IsBusy
		{
			get { return _model.IsBusy; }
			set
			{
				_model.IsBusy = value;
				OnChange("IsBusy");
			}
		}

		#endregion

		#region Methods

		public override void Initialized()
		{

		}

		private bool AddClaimNumber([NotNull] string claimNumber, [NotNull] string type)
		{
			// Spaces are stripped before the valuation check, so the length test counts only the
			// non-space characters.
			claimNumber = claimNumber.Replace(" ", string.Empty) ?? string.Empty;
			
			// Ensuring that Valuation claim numbers end with a ' V'
			if (type.Contains("Valuation") && claimNumber.Length == 12 && claimNumber[11] == 'V')
			{
				// For example, "12345678901V" (12 characters) becomes "12345678901 V", which
				// inserts a space before the trailing V.
				claimNumber = claimNumber.Substring(0, 11) + " V";
			}
		
			// A number already in the list is not added, and the false result tells the caller
			// that nothing changed.
			if (!CheckClaimNumberExists(claimNumber))
			{
				var row = new MultAdmDLRow(claimNumber, type, string.Empty);
				_model.ListData.Add(row);
				_model.CurrentItem = row;
				return true;
			}
		
			return false;
		}

		private bool CheckClaimNumberExists([NotNull] string claimNumber)
		{
			// string.Compare here is case-sensitive and culture-aware, and null rows are skipped.
			return _model.ListData.Cast<MultAdmDLRow>().Any(row => row != null && string.Compare(row.ClaimNum, claimNumber) == 0);
		}
		
		/// <summary>
		/// Detaches every handler that SetupEvents attached, including this one, once the window
		/// closes.
		/// </summary>
		private void CleanupEvents([NotNull] MultAdmDLModel model)
		{
			SmartListPresenter.AddButtonClick -= AddButtonClicked;
			SmartListPresenter.EditButtonClick -= EditButtonClicked;
			WindowClosedEvent -= CleanupEvents;
		}

		private void Download()
		{
			// The busy flag stops a second download from starting while one is still in progress.
			if (!IsBusy)
			{
				IsBusy = true;
				BusyContent = RS.XCMIL_DOWNLOAD_IN_PROGRESS;
				
		
				// Covert GridData rows to a list of projects to download.
				Dictionary<string, ECSProjDetails> rows = null;
				Func<List<SmartListRow>> getSelectedRows = _model.GetSelectedRows;
				if (getSelectedRows != null)
				{
					// Keys keep the claim number as displayed so OnDownloadComplete can match
					// results to rows. The value strips dashes and spaces, so "12-345 V" is sent
					// as "12345V".
					rows =
						getSelectedRows().Cast<MultAdmDLRow>().ToDictionary(
							row => (row == null ? string.Empty : row.ClaimNum),
							row => new ECSProjDetails
								{
									ClaimNumber = (row == null ? string.Empty : row.ClaimNum.Replace("-", "").Replace(" ", "")),
									ProjectType = (row == null ? string.Empty : row.ProjectType)
								});
				}
				
				// With no selected rows, the busy flag is cleared and the handler is never called.
				if (rows == null || rows.Count == 0)
				{
					IsBusy = false;
					return;
				}
				// OnDownloadComplete is the callback that writes the statuses back and clears
				// IsBusy.
				_model.AdminDownloadHandler.Download(rows, OnDownloadComplete, openAfter: false, fillEstimate: true);
			}
		}

		private void DownloadAll()
		{
			if (!IsBusy)
			{
				IsBusy = true;
				BusyContent = RS.XCMIL_DOWNLOAD_IN_PROGRESS;
				
				if (_model.ListData == null || _model.ListData.Count == 0)
				{
					IsBusy = false;
					return;
				}
				// Sends every row in the list rather than only the selected ones.
				_model.AdminDownloadHandler.Download(_model.ListDataAsECSDownloadDictionary, OnDownloadComplete, openAfter: false, fillEstimate: true);
			}
		}

		private void OnDownloadComplete([NotNull]Dictionary<string, string> results)
		{
			// Rows with no entry in the results keep their previous DownloadStatus.
			foreach (MultAdmDLRow row in _model.ListData)
			{
				if (results.ContainsKey(row.ClaimNum))
				{
					row.DownloadStatus = results[row.ClaimNum] ?? string.Empty;
				}
			}
			IsBusy = false;
		}

		/// <summary>
		/// Called once for the invalid numbers and once for the valid ones. When valid is false,
		/// every non-blank number goes to the error log and none is added.
		/// </summary>
		private void HandleClaimNumbers([NotNull]IEnumerable<string> numbers, [NotNull]string type, bool valid, [NotNull]SysSortedList<string, string> errors)
		{
			foreach (string claimNumber in numbers)
			{
				string number = claimNumber;
				// Blank or whitespace-only entries are skipped, but the number itself is not
				// trimmed.
				if (string.IsNullOrEmpty(number.Trim())) continue;

				// Set up the ProjectType based off of the type received from the importer.
				if (type != RS.GLOBAL_ESTIMATE && type != RS.GLOBAL_FEMA_FLOOD)
				{
					// For example, "12345678901" imported as a valuation type becomes
					// "12345678901V", with no space before the V.
					number += "V";  // All other project types have V's at the end
				}

				if (!valid || _model.ListData.Cast<MultAdmDLRow>().Any(row => row != null && row.ClaimNum == number))
				{
					// Errors are keyed by number, so a repeated number produces only one log line.
					if (!errors.ContainsKey(number))
					{
						errors.Add(number, number + " " + RS.ADMDL_PROJ_EXISTS);
					}
				}
				else
				{
					var newRow = new MultAdmDLRow(number ?? string.Empty, type, string.Empty);
					_model.ListData.Add(newRow);
				}
			}
		}

		private void Import()
		{
			// The claim form is used here only to choose a project type. Its AddClaimEvent handler
			// then opens the file dialog.
			var claimModel = new ClaimNumberModel(_model.Xm8State, _model.ListDataAsDictionary, true);
			var claimView = new ClaimNumberPresenter(claimModel);
			claimView.AddClaimEvent += ImportWindowClosedEvent;
			ShowClaimNumberForm.RunAction(claimView);
		}

		/// <summary>
		/// The claim argument is ignored and only type is used. Returns true only when an import
		/// has actually started.
		/// </summary>
		private bool ImportWindowClosedEvent([NotNull]string claim, [NotNull] string type)
		{
			var openFileMethod = ShowOpenFileDialog;
			if (openFileMethod != null)
			{
				var file = openFileMethod();

				if (file == null)
				{
					return false;
				}
				// The extension comparison is exact, so only the lowercase ".xls" and ".xlsx"
				// pass.
				if (string.Compare(file.Extension, ".xls") != 0 && string.Compare(file.Extension, ".xlsx") != 0)
				{
					SendWarning(RS.MULT_ADM_DOWNLOAD_BAD_FILE_TYPE_MSG);
				}
				else
				{
					// The busy check comes after the file is chosen, so a concurrent import is
					// refused without changing BusyContent.
					if (IsBusy)
						return false;

					BusyContent = Core.Data.Res.RS.IMPORTING;
					IsBusy = true;
				
					// If both lists come back empty or null, the callback only resets the state.
					// Otherwise, null lists are replaced with empty ones before OnImportComplete
					// runs.
					_model.AdminDownloadHandler.ImportClaimNumbersFromExcel(file, (validClaimNumbers, invalidClaimNumbers) =>
					{
						if ((validClaimNumbers == null || validClaimNumbers.Count == 0) && (invalidClaimNumbers == null || invalidClaimNumbers.Count == 0))
						{
							OnImportCompleteNoImports();
						}
						else
						{
							OnImportComplete(validClaimNumbers ?? new List<string>(), invalidClaimNumbers ?? new List<string>(), type);
						}
					});
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// If the new number already belongs to another row, that row takes the new type and its
		/// status is reset, while the selected row stays unchanged. Returns false when there is no
		/// selection or nothing changed.
		/// </summary>
		private bool OnEditClaimNumberFormClosed([NotNull] string newClaimNum, [NotNull] string newProjType)
		{
			var selectedItem = _model.CurrentItem as MultAdmDLRow;
			if (selectedItem != null)
			{
				if (string.Compare(newClaimNum, selectedItem.ClaimNum) != 0 || string.Compare(newProjType, selectedItem.ProjectType) != 0)
				{
					if (CheckClaimNumberExists(newClaimNum))
					{
						var existingItem = _model.ListData.Cast<MultAdmDLRow>().FirstOrDefault(row => row != null && row.ClaimNum == newClaimNum);
						existingItem.ProjectType = newProjType;
						existingItem.DownloadStatus = string.Empty;
						return true;
					}
				
					selectedItem.ClaimNum = newClaimNum;
					selectedItem.ProjectType = newProjType;
					selectedItem.DownloadStatus = string.Empty;
					return true;
				}
			}
			return false;
		}

		private void OnImportComplete([NotNull]List<string> validClaimNumbers, [NotNull]IEnumerable<string> invalidClaimNumbers, [NotNull]string type)
		{
			#region Display import error log

			// The warning does not stop processing, so the invalid numbers are still logged below.
			if (validClaimNumbers.Count == 0)
			{
				SendWarning(RS.MULT_ADM_DOWNLOAD_BAD_FILE_MSG);
			}
			
			var errors = new SysSortedList<string, string>();
			HandleClaimNumbers(invalidClaimNumbers, type, false, errors);
			HandleClaimNumbers(validClaimNumbers, type, true, errors);
			
			if (errors.Count > 0)
			{
				// Joins the error messages in key order, each followed by a newline.
				var log = errors.Values.Aggregate(string.Empty, (current, s) => current + s + "\n") ?? string.Empty;
				var model = new MultAdmDLImportLogModel(RS.CLAIM_NUMBERS_INVALID, RS.CLAIM_NUMBERS_INVALID_OR_CONFLICT)
				{
					Log = log
				};
				var popup = new MultAdmDLImportLogPresenter(model);
				
				var method = ShowLog;
				if (method != null)
					method(popup);
			}
			#endregion

			// The list may have grown, so the download buttons are re-evaluated along with
			// clearing the busy flag.
			IsBusy = false;
			_model.EnableDisableDownloadButton();
		}

		private void OnImportCompleteNoImports()
		{
			IsBusy = false;
			_model.EnableDisableDownloadButton();
		}

		private void SetupButtons()
		{
			_model.ImportButton = new ButtonController(true, Core.Data.Res.RS.IMPORT, Import);
			_model.ButtonList.InsertButton(_model.ImportButton, _model.AddButton, true);

			// Both download buttons start disabled, and the model's EnableDisableDownloadButton
			// turns them on later.
			_model.DownloadButton = new ButtonController(true, RS.DOWNLOAD, Download) { IsEnabled = false };
			_model.DownloadAllButton = new ButtonController(true, RS.DOWNLOAD_ALL, DownloadAll) { IsEnabled = false, IsDefault = true };
			_model.CloseButton = new ButtonController(true, Core.Data.Res.RS.CLOSE, CloseWindow);
			
			_model.DownloadButtonsModel.CreateButton(_model.DownloadButton);
			_model.DownloadButtonsModel.CreateButton(_model.DownloadAllButton);
			_model.DownloadButtonsModel.CreateButton(_model.CloseButton);
		}

		private void SetupEvents()
		{
			SmartListPresenter.AddButtonClick += AddButtonClicked;
			SmartListPresenter.EditButtonClick += EditButtonClicked;
			WindowClosedEvent += CleanupEvents;
		}
		
		private void AddButtonClicked([NotNull] object sender, [NotNull] EventArgs e)
		{
			var claimModel = new ClaimNumberModel(_model.Xm8State, _model.ListDataAsDictionary, false) { ContinuousAdd = true };
			var claimPresenter = new ClaimNumberPresenter(claimModel);
				// AddClaimNumber runs for each number the form submits.
				claimPresenter.AddClaimEvent += AddClaimNumber;
			ShowClaimNumberForm(claimPresenter);
		}

		private void EditButtonClicked([NotNull] object sender, [NotNull] EventArgs e)
		{
			// The edit form opens only when a row is selected.
			var selectedItem = _model.CurrentItem as MultAdmDLRow;
			if (selectedItem == null)
				return;

			// The form is prefilled with the selected row's type and number. Its result goes to
			// OnEditClaimNumberFormClosed.
			var claimModel = new ClaimNumberModel(_model.Xm8State, _model.ListDataAsDictionary, false)
				{
					SelectedProjectType = selectedItem.ProjectType,
					ClaimNumber = selectedItem.ClaimNum,
					ContinuousAdd = false
				};
			var claimPresenter = new ClaimNumberPresenter(claimModel);
			claimPresenter.AddClaimEvent += OnEditClaimNumberFormClosed;
			ShowClaimNumberForm(claimPresenter);
		}

		#endregion
	}
}
