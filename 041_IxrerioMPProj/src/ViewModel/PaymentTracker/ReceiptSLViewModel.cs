/*
 * Backs the receipt list dialog for one payment tracker row. It lists that row's receipts as
 * RecRow rows and keeps the totals beside the list current. Initialize must run first: it stores
 * the row, estimate data and callbacks, builds the label context, and calls ResetSLData to rebuild
 * the rows and the used quantity. Add and Edit hand a ReceiptFormViewModel to the ShowForm
 * subscriber, and that form's OKCallback either updates an existing receipt or appends a new one
 * and then rebuilds the list. OK passes the working receipts to the submission callback; Cancel,
 * or FinalCleanUp when neither button ran, invokes the cancel callback. Print, preview and Excel
 * export are only raised as events for the view.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.ViewModel.PaymentTracker
{
	#region Language Context
	/// <summary>
	/// Holds the flags chosen in Initialize and turns them into label text. When ARCIncludesAllACV
	/// is true, the three total labels use fixed English text instead of the resource strings.
	/// </summary>
	public class ReceiptSLLanguageContext
	{
		public bool ARCIncludesAllACV { get; set; }
		public bool ShowAmericanFamilyExtraInfo { get; set; }

		public bool ReadOnly { get; set; }

		[NotNull]
		public string ACVAllItemsText { get { return ARCIncludesAllACV ? "ACV of All Items:" : RS.EWD2_ACV + ":"; } }

		[NotNull]
		public string RCBAvailableText { get { return ARCIncludesAllACV ? "RC Benefits for Replaced Items:" : RS.PMT_TRACKER_RC_BENEFITS + ":"; } }

		[NotNull]
		public string ARCText { get { return ARCIncludesAllACV ? "Actual Replacement Cost:" : RS.PT_DEF_APPROVED_REP_COST + ":"; } }

		/// <summary>
		/// The per-item labels get the per-estimate suffix only when the extra-info flag is set.
		/// Otherwise they stay plain English.
		/// </summary>
		[NotNull]
		public string RCPerItemText { get { return !ShowAmericanFamilyExtraInfo ? "Replacement Cost:" : AddPerEst("Replacement Cost:"); } }
		[NotNull]
		public string ACVPerItemText { get { return !ShowAmericanFamilyExtraInfo ? "Actual Cash Value:" : AddPerEst("Actual Cash Value:"); } }
		[NotNull]
		public string EstRCPerItemText
		{
		 get { return !ShowAmericanFamilyExtraInfo ? "Estimated RC Benefits:" : AddPerEst("Estimated RC Benefits:"); }
		}

		/// <summary>
		/// Inserts a space and the per-estimate text just before the last colon. For example,
		/// "Actual Cash Value:" becomes "Actual Cash Value &lt;suffix&gt;:". A string with no colon
		/// gets the suffix at its end, and null gives an empty string.
		/// </summary>
		[NotNull]
		private static string AddPerEst([CanBeNull] string str)
		{
			if(str != null)
			{
				var indexOf = str.LastIndexOf(':');
				if(indexOf < 0)
				{
					indexOf = str.Length;
				}
				return str.Insert(indexOf, " " + RS.PMT_TRACKER_PER_ESTIMATE);
			}
			return "";
		}
	}
	#endregion

	/// <summary>
	/// View Model for the Receipt SL dialog.
	/// </summary>
	public class ReceiptSLViewModel : PTViewModelBase
	{
		/// <summary>
		/// Raised by Add and Edit with a ready form model. With no subscriber, both commands do
		/// nothing.
		/// </summary>
		public event Action<ReceiptFormViewModel> ShowForm;

		public ReceiptSLViewModel()
		{
			Rows = new ReceiptListDataHandler();

			OKCommand = new RelayCommand(OnOK);
			CancelCommand = new RelayCommand(OnCancel);
			AddCommand = new RelayCommand(OnAdd);
			EditCommand = new RelayCommand(OnEdit);
			DeleteCommand = new RelayCommand(OnDelete);
			DuplicateCommand = new RelayCommand(() => System.Windows.MessageBox.Show("Duplicate Menu Item"));
			SelectAllCommand = new RelayCommand(OnSelectAll);
			DeselectAllCommand = new RelayCommand(OnDeselectAll);
			PrintSLCommand = new RelayCommand(OnPrintClick);
			PrintPreviewCommand = new RelayCommand(OnPrintPreviewClick);
			SendToExcelCommand = new RelayCommand(OnExcelClick);
		}

		private void OnPrintClick()
		{
			// The delegate is copied to a local first, so a subscriber removed between the null
			// check and the call cannot cause a null invocation.
			var handler = PrintEvent;
			if (handler != null)
				handler();
		}

		private void OnPrintPreviewClick()
		{
			var handler = PrintPreviewEvent;
			if (handler != null)
				handler();
		}

		private void OnExcelClick()
		{
			var handler = SendToExcel;
			if (handler != null)
				handler();
		}

		public event Action SendToExcel;
		public event Action PrintPreviewEvent;
		public event Action PrintEvent;

		public RelayCommand OKCommand { get; set; }
		public RelayCommand CancelCommand { get; set; }
		public RelayCommand AddCommand { get; set; }
		public RelayCommand EditCommand { get; set; }
		public RelayCommand DeleteCommand { get; set; }
		public RelayCommand DuplicateCommand { get; set; }
		public RelayCommand SelectAllCommand { get; set; }
		public RelayCommand DeselectAllCommand { get; set; }
		public RelayCommand PrintSLCommand { get; set; }
		public RelayCommand PrintPreviewCommand { get; set; }
		public RelayCommand SendToExcelCommand { get; set; }

		private PTInfo _ptInfo;
		private PTItemActDoc _act;
		private PTReceiptsDoc _receipts;
		/// <summary>
		/// _receipts is the working set that every total and row reads. _oldReceiptsCount is the
		/// count at Initialize and is reported to the submission callback on OK.
		/// </summary>
		private PTReceiptsDoc _oldReceipts;
		private int _oldReceiptsCount;
		private bool _readOnly;
		/// <summary>
		/// _qtyUsed is rebuilt by each ResetSLData as the sum of receipt quantities. _maxQty is the
		/// row's quantity, and their difference is the quantity still available to a new or edited
		/// receipt.
		/// </summary>
		private double _qtyUsed;
		private double _maxQty;
		private bool _wholeQuan;
		private bool _arcIncludesAllACV;
		private bool _newQtyCalc;
		private EstData _estData;	// Used for dec rounding.
		private PTRow _row;
		private bool _ptBenefitsWithinCoverage;
		private bool _showReceiptImagesColumn;
		private Action<PTReceiptsDoc, PTRow, int> _submissionCallback;
		private Action _cancelCallback;
		private bool _okClicked;	// Used to know whether to count cancel button as not clicked.
		private bool _cancelClicked;	// Used to know whether to count cancel button as now clicked.
		/// <summary>
		/// Drops the submission callback, then calls the cancel callback only if neither OnOK nor
		/// OnCancel set its flag. A dialog closed some other way still notifies the caller, and a
		/// dialog closed by OK or Cancel does not get a second call.
		/// </summary>
		public override void FinalCleanUp()
		{
			_submissionCallback = null;	// Prevent circular references.
			if(!_okClicked && !_cancelClicked && _cancelCallback != null)
			{
				_cancelCallback();	// This is just to ensure that the cancel callback gets called in ALL cases. Some cases don't call the Cancel button.
			}
			_cancelCallback = null;
		}

		#region Initialization and Shutdown
		/// <summary>
		/// row must be non-null because its quantity, ActDoc and receipts are read at once. The
		/// label context's extra-info flag requires both the estimate's profile code check and a US
		/// English culture.
		/// </summary>
		public void Initialize([NotNull] PTInfo ptInfo, [NotNull] PTRow row, bool readOnly, bool arcIncludesAllACV, bool newQtyCalc,
			[NotNull] EstData estData, bool ptBenefitsWithinCoverage, [CanBeNull] Action<PTReceiptsDoc, PTRow, int> submissionCallback, Action cancelCallback)
		{
			_row = row;
			_submissionCallback = submissionCallback;
			_cancelCallback = cancelCallback;
			_estData = estData;
			_ptInfo = ptInfo;
			_arcIncludesAllACV = arcIncludesAllACV;
			_newQtyCalc = newQtyCalc;
			PTBenefitsWithinCoverage = ptBenefitsWithinCoverage;
			
			// User Messages and Locale dependent UI Objects
			var lang = new ReceiptSLLanguageContext
			{
				ARCIncludesAllACV = _arcIncludesAllACV,
				ShowAmericanFamilyExtraInfo = _ptInfo != null && ((ProjectDoc) _ptInfo.EstData).Info.ProfileCode == "72" && SysLang.IsEnglishUS(((ICoreState) _ptInfo.EstData.Xm8State).CultureCode),
				ReadOnly = readOnly
			};
			_readOnly = readOnly;
			Lang = lang;

			_maxQty = row.Quantity;
			_act = row.ActDoc;
			// The dialog edits this new PTReceiptsDoc built from row.Receipts, and hands it back
			// through the submission callback on OK.
			_receipts = new PTReceiptsDoc(row.Receipts);
			_oldReceiptsCount = _receipts.Count;
			_oldReceipts = new PTReceiptsDoc(_receipts);
			// The whole-quantity flag decides how quantities are formatted by
			// RecRow.GetQuantityStr.
			_wholeQuan = _act.IsWholeQuantity();
			
			ResetSLData();
		}

		/// <summary>
		/// After this, Rows is null, so RowsExist and CanExportToExcel report false, and
		/// ResetSLData must not be called again.
		/// </summary>
		public void CleanUp()
		{
			Rows = null;

			OKCommand = null;
			CancelCommand = null;
			AddCommand = null;
			EditCommand = null;
			DeleteCommand = null;
			DuplicateCommand = null;
			SelectAllCommand = null;
			DeselectAllCommand = null;
			PrintSLCommand = null;
			PrintPreviewCommand = null;
			SendToExcelCommand = null;
		}
		#endregion

		#region Receipts List

		/// <summary>
		/// Rows map to receipts through Num-1, because ResetSLData numbers rows from 1 in receipt
		/// order. Removals are collected first and applied afterwards, so indexes stay valid while
		/// the selection is read. For example, selecting rows 2 and 3 where receipt 3 is not
		/// editable removes receipt index 1 and reports one receipt not deleted.
		/// </summary>
		private void OnDelete()
		{
			if (Selection == null || Selection.Count == 0)
			{
				return;
			}
			var numNotRemoved = 0;
			var toRemove = new global::System.Collections.Generic.List<PTReceiptDoc>();
			for (int i = 0, iEnd = Selection.Count; i < iEnd; ++i)
			{
				if(Selection[i] is RecRow row){
					var doc = _receipts[row.Num-1];
					if(doc.IsEditable)
					{
						toRemove.Add(doc);
					}
					else
					{
						++numNotRemoved;
					}
				}
			}
			foreach (var doc in toRemove)
			{
				_receipts.Remove(doc);
			}
			ResetSLData();
			RefreshFields();
			Selection = null;
			OnChange("CanDelete");
			OnChange("OneItemSelected");
			if (numNotRemoved > 0)
			{
				MessageBox.Show(string.Format(RC.GetStr("PMT_TRACKER_NOT_DELETE"), numNotRemoved));
			}
		}

		/// <summary>
		/// The flag is set before the callback so that FinalCleanUp will not also fire the cancel
		/// callback.
		/// </summary>
		private void OnOK()
		{
			_okClicked = true;
			if (_submissionCallback != null)
				_submissionCallback(_receipts, _row, _oldReceiptsCount);

			OnClose();
		}

		private void OnCancel()
		{
			_cancelClicked = true;
			if (_cancelCallback != null)
				_cancelCallback();

			OnClose();
		}

		private void OnAdd()
		{
			if (ShowForm != null && _receipts != null)
			{
				var formViewModel = new ReceiptFormViewModel();
				// A new receipt gets number Count+1. The available quantity is the maximum minus
				// the used quantity, rounded to 3 places, so 10 minus 3.3333 gives 6.667. The
				// empty check text and the null old receipt make the form act as an add.
				formViewModel.Initialize(_ptInfo.EstData.Xm8State, _ptInfo.EstData, _receipts.Count+1, _act, (_maxQty - _qtyUsed).Round(3), false, "", _ptInfo.PaymentTracker.ReceiptImages, PTBenefitsWithinCoverage, OKCallback, null);
				ShowForm(formViewModel);
			}
		}

		private void OnEdit()
		{
			if (ShowForm != null && _receipts != null)
			{
				var formViewModel = new ReceiptFormViewModel();
				// Uses the first selected row, which must be a RecRow. A receipt that is not
				// editable opens read-only. The existing receipt is passed as the old one, so
				// OKCallback updates it in place.
				formViewModel.Initialize(_ptInfo.EstData.Xm8State, _ptInfo.EstData, ((RecRow)Selection[0]).Num, _act, (_maxQty - _qtyUsed).Round(3), !_receipts[((RecRow)Selection[0]).Num - 1].IsEditable, _ptInfo.GetCheckInfoForReceipt(_receipts[((RecRow)Selection[0]).Num - 1]), _ptInfo.PaymentTracker.ReceiptImages, PTBenefitsWithinCoverage, OKCallback, _receipts[((RecRow)Selection[0]).Num - 1]);
				ShowForm(formViewModel);
			}
		}

		/// <summary>
		/// With an old receipt, its contents are overwritten by Assign and the list keeps its
		/// order. Without one, the receipt is appended. Both paths rebuild rows and totals.
		/// </summary>
		private void OKCallback([NotNull] PTReceiptDoc ptReceiptDoc, [CanBeNull] PTReceiptDoc oldOne)
		{
			if (oldOne != null)
			{
				oldOne.Assign(ptReceiptDoc);
			}
			else
			{
				_receipts.Add(ptReceiptDoc);
			}
			ResetSLData();
			RefreshFields();
		}

		private void OnSelectAll()
		{
			Selection = Rows.GetAll();
			OnChange("Selection");
		}

		private void OnDeselectAll()
		{
			Selection = new ObservableCollection<IPagedSmartListRow>();
			OnChange("Selection");
		}

		/// <summary>
		/// Walks the receipts with GetFirst/GetNext, numbering rows from 1, which is the numbering
		/// OnDelete and OnEdit rely on. An editable receipt is flagged not covered when its total
		/// exceeds the allowed amount or a user-entered overage is positive. For example, a total
		/// of 120 against 100 allowed is flagged.
		/// </summary>
		private void ResetSLData()
		{
			_qtyUsed = 0;
			var i = 0;
			Rows.Clear();
			PTReceiptDoc receipt;
			if (_receipts.GetFirst(out receipt))
			{
				do
				{
					var recRCBenefitsTotal = receipt.ReceiptTotal;
					var recACV = _act.GetTotalAllowed(receipt);
					var notCovered = receipt.IsEditable && (recRCBenefitsTotal > recACV || receipt.TotalAllowedOverageUserEntered > 0);
					Rows.Add(new RecRow(++i, receipt.Desc, receipt.Qty, recRCBenefitsTotal, recACV, _act.GetACV(receipt), _act.GetRCBenefits(receipt), receipt.Date, receipt.Note, notCovered, receipt.HasImage ? 1 : 0));
					_qtyUsed += receipt.Qty;
				} while (_receipts.GetNext(ref receipt));
			}
			Rows.OnRefreshPagedData();
			// RefreshFields also recomputes whether the image column is shown.
			RefreshFields();
			OnChange("RowsExist");
			OnChange("CanExportToExcel");
		}

		/// <summary>
		/// Shows the column as soon as any RecRow has a positive image count. ResetSLData gives
		/// each row 1 or 0 depending on whether the receipt has an image.
		/// </summary>
		public void SetShowReceiptImagesColumn()
		{
			if(Rows != null)
			{
				var allRow = Rows.GetAll();
				foreach(var obj in allRow)
				{
					if(obj is RecRow)
					{
						var row = obj as RecRow;
						if(row.ReceiptImagesCount > 0)
						{
							ShowReceiptImagesColumn = true;
							return;
						}
					}
				}
			}
			// Reach here only if all receipt rows had receipt image count of 0
			ShowReceiptImagesColumn = false;
		}

		public bool ShowReceiptImagesColumn
		{
			get { return _showReceiptImagesColumn; }
			set
			{
				if (_showReceiptImagesColumn != value)
				{
					_showReceiptImagesColumn = value;
					OnChange("ShowReceiptImagesColumn");
				}
			}
		}
		#endregion

		#region Accessors

		/// <summary>
		/// Initialize writes _readOnly directly, so this setter's change notifications are not
		/// raised there.
		/// </summary>
		public bool ReadOnly
		{
			get { return _readOnly; }
			private set
			{
				_readOnly = value;
				OnChange("ReadOnly");
				OnChange("NotReadOnly");
			}
		}

		public bool NotReadOnly
		{
			get { return !_readOnly; }
			private set
			{
				_readOnly = !value;
				OnChange("ReadOnly");
				OnChange("NotReadOnly");
			}
		}

		[NotNull]
		public string Description
		{
			get
			{
				PTItemDoc item;
				_act.GetItem(out item);
				return _ptInfo.GetTranslatedItemDesc(item.ID, _act.Act, _act.IsPWI, false);
			}
		}

		[NotNull]
		public string Quantity
		{
			get { return RecRow.GetQuantityStr(_maxQty, _wholeQuan); }
		}

		[NotNull]
		public string QuantityRemaining
		{
			get { return RecRow.GetQuantityStr(_act.GetQuantityNotReplaced(_receipts), _wholeQuan); }
		}

		[NotNull]
		public string EstimatedRemaining
		{
			get
			{
				// Once no quantity remains unreplaced, zero is shown instead of the computed
				// remaining benefit.
				if (_act.GetQuantityNotReplaced(_receipts).CompareDoubles(0) == 0) //prevent displaying negatives
					return RecRow.GetCurrencyStr(0);
				return RecRow.GetCurrencyStr(_act.GetRemainingRCBenefits(_receipts));
			}
		}

		[NotNull]
		public string ARCDisplay
		{
			// Shows the actual replacement cost when ARC includes all ACV, and otherwise the
			// receipts' total allowed amount.
			get { return RecRow.GetCurrencyStr(_arcIncludesAllACV ? _act.GetActualReplacementCost(_receipts) : _act.GetTotalAllowedTotal(_receipts)); }
		}

		[NotNull]
		public string RCDisplay
		{
			get { return RecRow.GetCurrencyStr(_act.GetRCBenefitsTotal(_receipts)); }
		}

		[NotNull]
		public string ACVDisplay
		{
			// With the new quantity calculation, the value is the receipts' ACV total plus, when
			// ARC includes all ACV, the ACV of unpurchased items. Otherwise it is the item ACV
			// minus the unpurchased ACV unless that flag is set. With ACV 500, unpurchased 200 and
			// the flag off, the old path gives 300. The result is rounded to 2 places.
			get { return RecRow.GetCurrencyStr((_newQtyCalc ? _act.GetACVTotal(_receipts) + (_arcIncludesAllACV ? _act.GetACVOfUnpurchasedItems(_receipts) : 0) : _act.ACV - (_arcIncludesAllACV ? 0 : _act.GetACVOfUnpurchasedItems(_receipts))).Round(2)); }
		}

		[NotNull]
		public string EstRCBenefitsTotal
		{
			get { return RecRow.GetCurrencyStr(_act.RCBEstimatedTotal); }
		}

		[NotNull]
		public string ACVDisplayTotal
		{
			get { return RecRow.GetCurrencyStr(_act.ACV); }
		}

		[NotNull]
		public string RCDisplayTotal
		{
			get { return RecRow.GetCurrencyStr(_act.ReplacementCost); }
		}

		[NotNull]
		public string EstRCBenefitsEA
		{
			// Per-item amounts use the estimate's unit price decimal places, not the currency
			// default used by the totals.
			get { return SysString.FormatCurrency(_act.GetRCBEstimatedPerItem(), _estData.QuickLookup.UnitPriceDecPlaces); }
		}

		[NotNull]
		public string ACVDisplayEA
		{
			get { return SysString.FormatCurrency(_act.GetACVPerItem(), _estData.QuickLookup.UnitPriceDecPlaces); }
		}

		[NotNull]
		public string RCDisplayEA
		{
			get { return SysString.FormatCurrency(_act.GetReplacementCostPerItem(), _estData.QuickLookup.UnitPriceDecPlaces); }
		}



		/// <summary>
		/// These are the properties notified when RefreshFields gets no list. A new
		/// receipt-dependent display must be added here, or it will not update after edits.
		/// </summary>
		[NotNull]
		static readonly string[] DetailFields = { "QuantityRemaining", "EstimatedRemaining", "ARCDisplay", "RCDisplay", "ACVDisplay", "EstRCBenefitsTotal", "ACVDisplayTotal", "RCDisplayTotal" };

		private void RefreshFields([CanBeNull] string[] properties = null)
		{
			SetShowReceiptImagesColumn();
			if (properties == null)
				properties = DetailFields;
			foreach (var prop in properties)
				OnChange(prop);
		}
		#endregion

		#region Properties
		private ReceiptSLLanguageContext _lang;
		[NotNull]
		public ReceiptSLLanguageContext Lang
		{
			get { return _lang; }
			set
			{
				_lang = value;
				OnChange("Lang");
			}
		}

		private ObservableCollection<IPagedSmartListRow> _selection = new ObservableCollection<IPagedSmartListRow>();
		[NotNull]
		public ObservableCollection<IPagedSmartListRow> Selection
		{
			get { return _selection; }
			// Replacing the selection renotifies every property derived from it, so the commands
			// and the edit button text follow.
			set
			{
				_selection = value;
				OnChange("ItemsSelected");
				OnChange("OneItemSelected");
				OnChange("Selection");
				OnChange("CanDelete");
				OnChange("EditButtonText");
			}
		}

		public bool RowsExist { get { return Rows != null && Rows.Count > 0; } }

		private ReceiptListDataHandler _receiptListDataHandler;
		public ReceiptListDataHandler Rows
		{
			get { return _receiptListDataHandler; }
			private set { _receiptListDataHandler = value; }
		}

		public bool ItemsSelected { get { return Selection != null && Selection.Count > 0; } }
		public bool OneItemSelected { get { return Selection != null && Selection.Count == 1; } }
		public bool CanDelete { get { return !_readOnly && ItemsSelected; } }

		public bool CanDuplicate { get { return _receipts != null && OneItemSelected && Selection[0] is RecRow && _receipts[((RecRow)Selection[0]).Num - 1].Qty + (_receipts.Cast<PTReceiptDoc>().Sum(receipt => receipt.Qty)) < _maxQty; } }

		public bool CanExportToExcel { get { return Rows != null && Rows.Count > 0; } }
		[NotNull]
		public string EditButtonText { get { return _receipts == null || !ReadOnly && (!OneItemSelected || !(Selection[0] is RecRow) || _receipts[((RecRow) Selection[0]).Num - 1].IsEditable) ? "Edit" : "View"; } }

		[NotNull]
		public string CloseButtonText { get { return ReadOnly ? "Close" : "Cancel"; } }
		#endregion

		/// <summary>
		/// Passed to each receipt form opened by Add or Edit. The setter notifies only on a real
		/// change.
		/// </summary>
		public bool PTBenefitsWithinCoverage
		{
			get { return _ptBenefitsWithinCoverage; }
			set
			{
				if (_ptBenefitsWithinCoverage != value)
				{
					_ptBenefitsWithinCoverage = value;
					OnChange("PTBenefitsWithinCoverage");
				}
			}
		}
	}
}
