/*
 * Holds the options of the inventory export dialog. OK is enabled only when XNAddress is not blank
 * and cleaning or replacement items, or both, are selected. OK exports the estimate through
 * PackOutUtils. On success it creates an outbox inventory transfer to XNAddress, reports success
 * and closes the dialog. Cancel and a successful export both close the dialog by setting
 * IsViewOpen to false. Each pair of opposite options, such as summary versus individual cleaning,
 * is stored in one field.
 */
using System.Windows.Input;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;

namespace Ixrerio.MP.EW.ViewModel
{
	/// <summary>
	/// View model of the inventory export dialog.
	/// </summary>
	public class InventoryExportViewModel : ViewModelBase<ViewModelBaseEventArgs>
	{
		private bool _cleaningSelected;
		private bool _replacementItemsOptions;
		/// <summary>
		/// Starting true makes CleaningAsIndividualItems start false.
		/// </summary>
		private bool _cleaningAsSummaryItem = true;
		private bool _exportViaFile;
		private string _xnAddress;
		private string _fileName;
		/// <summary>
		/// The view stays open while this is true, and both Cancel and a successful export set it
		/// to false.
		/// </summary>
		private bool _isViewOpen = true;
		private Ixrerio.Busi.EDPL.EDPL _edpl;
		private RelayCommand _okCommand;
		private RelayCommand _cancelCommand;

		public InventoryExportViewModel(Ixrerio.Busi.EDPL.EDPL edpl)
		{
			_edpl = edpl;
		}

		public ICommand OKCommand
		{
			get
			{
				// The command is created lazily and starts disabled. CleaningSelected,
				// ReplacementSelected and XNAddress all dereference _okCommand, so OKCommand must
				// be read before any of those setters run.
				if (_okCommand == null)
				{
					_okCommand = new RelayCommand(OnOk);
					_okCommand.IsEnabled = false;
				}

				return _okCommand;
			}
		}

		public ICommand CancelCommand
		{
			get
			{
				return _cancelCommand ?? (_cancelCommand = new RelayCommand(OnCancel));
			}
		}

		private void OnCancel()
		{
			IsViewOpen = false;
		}

		private void OnOk()
		{
			// The callback's bool tells whether the export succeeded. On failure only a message is
			// shown, and the dialog stays open so the user can retry.
			PackOutUtils.ExportEstimateToPackOut(
					_edpl,
					_cleaningSelected,
					_replacementItemsOptions,
					_cleaningAsSummaryItem,
					(PackOutDoc doc, bool res) =>
					{
						if (res)
						{
							XfrUtils.CreateOutboxInventoryTransfer(_edpl.ED.Xm8State, doc, _xnAddress);
							OnComplete(null);
							return;
						}

						ShowInfoWithNoParent("The inventory export failed.");
					});
		}

		private void OnComplete(SaveAsArgs saveAsArgs)
		{
			ShowInfoWithNoParent("The inventory items were successfully exported");
			IsViewOpen = false;
		}

		public Ixrerio.Busi.EDPL.EDPL EDPL
		{
			get
			{
				return _edpl;
			}
		}

		public bool CleaningSelected
		{
			get
			{
				return _cleaningSelected;
			}
			set
			{
				_cleaningSelected = value;
				// This is the same enable rule as in the other two setters. For example, an
				// address of "  " with cleaning selected still leaves OK disabled.
				_okCommand.IsEnabled = !string.IsNullOrWhiteSpace(_xnAddress) && (_cleaningSelected || _replacementItemsOptions);
				OnChange("CleaningSelected");
			}
		}

		public bool ReplacementSelected
		{
			get
			{
				return _replacementItemsOptions;
			}
			set
			{
				_replacementItemsOptions = value;
				_okCommand.IsEnabled = !string.IsNullOrWhiteSpace(_xnAddress) && (_cleaningSelected || _replacementItemsOptions);
				OnChange("ReplacementSelected");
			}
		}

		public bool CleaningAsSummaryItem
		{
			get
			{
				return _cleaningAsSummaryItem;
			}
			set
			{
				_cleaningAsSummaryItem = value;
				OnChange("CleaningAsSummaryItem");
			}
		}

		/// <summary>
		/// This is the inverse view of _cleaningAsSummaryItem. Setting it also flips
		/// CleaningAsSummaryItem, but it raises a change notification only for its own name.
		/// </summary>
		public bool CleaningAsIndividualItems
		{
			get
			{
				return !_cleaningAsSummaryItem;
			}
			set
			{
				_cleaningAsSummaryItem = !value;
				OnChange("CleaningAsIndividualItems");
			}
		}

		/// <summary>
		/// This is the inverse of ExportViaFile and shares the _exportViaFile field with it.
		/// </summary>
		public bool ExportViaXactNet
		{
			get
			{
				return !_exportViaFile;
			}
			set
			{
				_exportViaFile = !value;
				OnChange("ExportViaXactNet");
			}
		}

		public bool ExportViaFile
		{
			get
			{
				return _exportViaFile;
			}
			set
			{
				_exportViaFile = value;
				OnChange("ExportViaFile");
			}
		}

		public string FileName
		{
			get
			{
				return _fileName;
			}
			set
			{
				_fileName = value;
				OnChange("FileName");
			}
		}

		public string XNAddress
		{
			get
			{
				return _xnAddress;
			}
			set
			{
				_xnAddress = value;
				// Changing the address re-evaluates the OK rule, so clearing it disables OK even
				// when options are selected.
				_okCommand.IsEnabled = !string.IsNullOrWhiteSpace(_xnAddress) && (_cleaningSelected || _replacementItemsOptions);
				OnChange("XNAddress");
			}
		}

		public bool IsViewOpen
		{
			get
			{
				return _isViewOpen;
			}
			set
			{
				_isViewOpen = value;
				OnChange("IsViewOpen");
			}
		}
	}
}
