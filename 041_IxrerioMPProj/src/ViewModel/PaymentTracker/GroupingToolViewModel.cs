/*
 * Drives a dialog that gathers chosen item activities from the payment tracker worksheet into one
 * group receipt and lets the user set its total, allowed amount, name, date and notes. The
 * constructor wires two calc-box presenters and the OK and cancel callbacks. One Initialize
 * overload then starts a group receipt on the shared PTInfo, may load an existing receipt, and
 * calls BuildWS to create a PTGroupRow per activity while summing totals overall and per coverage
 * in _covInfo. Later edits go to PTInfo, after which RefreshValues recomputes allowed and due and
 * raises DataRefreshed. OK posts the receipt; Cancel, or closing without OK or Cancel, clears
 * overrides and calls the cancel callback.
 */
using Core.Sys;
using Core.MP.Model;
using Core.MP.Presenter;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Linq;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.ViewModel.PaymentTracker
{
	public class GroupingToolViewModel : PTViewModelBase
	{
		#region Constants

		/// <summary>
		/// Slots in each per-coverage double array held in _covInfo; IDX_COUNT is the array length.
		/// </summary>
		private const int IDX_ALLOWED = 0;
		private const int IDX_ACV = 1;
		private const int IDX_PREVPAID = 2;
		private const int IDX_DUE = 3;
		private const int IDX_COUNT = 4;

		#endregion

		#region Fields

		private bool _readOnly;
		private NumberFormatInfo _amtFmt;
		/// <summary>
		/// Every receipt edit goes through this object: the group receipt is started in Initialize,
		/// posted in OnOk and cancelled in FinalCleanUp unless it was posted.
		/// </summary>
		[NotNull] private readonly PTInfo _ptInfo;
		private XWDateTime _date;
		private PTStateDoc _ptState;
		/// <summary>
		/// Assigned by Initialize; BuildWS only creates rows for activities whose ID is in this
		/// list.
		/// </summary>
		[NotNull] private ItemActIDList _actIDs;
		[NotNull] private CalcBoxPresenter _allowedAmountPresenter;
		[NotNull] private CalcBoxPresenter _receiptTotalAmountPresenter;
		private double _acvAmount;
		private double _dueAmount;
		private double _prevPaidAmount;
		private string _receiptName;
		private string _notes;
		private bool _applyToOriginalItems;
		/// <summary>
		/// Set while this class writes the allowed presenter itself, so the ValueChanged handler
		/// does not push that value back to PTInfo.
		/// </summary>
		private bool _updating;
		/// <summary>
		/// Set once the receipt is posted, which stops FinalCleanUp from cancelling the group
		/// receipt.
		/// </summary>
		private bool _submitted;
		/// <summary>
		/// Sum of ARCAtLastPayment over the added rows, rounded to two places; the receipt total
		/// used for the allowed maximum is never taken below this.
		/// </summary>
		private double _minReceiptTotal;
		/// <summary>
		/// Grows by each added row's NonRecDep; it is subtracted from the receipt total when the
		/// allowed maximum is set, and any positive value turns on the special note.
		/// </summary>
		private double _nonRecDep;
		/// <summary>
		/// Keyed by coverage ID; each value is an IDX_COUNT array of allowed, ACV, previously paid
		/// and due totals for that coverage's rows.
		/// </summary>
		private SysSortedList<int, double[]> _covInfo;
		private bool _showSpecialNote;
		/// <summary>
		/// Cache for IsAdditionalUpgradeCoverage; null until that method first runs.
		/// </summary>
		private bool? _isAdditionalUpGradeCoverage;
		private bool _allLocked;
		private bool _ptBenefitsWithinCoverage;

		/// <summary>
		/// Called on a valid OK with the receipt name, date, allowed amount, notes and activity
		/// IDs.
		/// </summary>
		private readonly Action<string, XWDateTime, double, string, ItemActIDList> _okCallback;
		private readonly Action<ItemActIDList> _cancelCallback;

		#endregion

		#region Events

		public event Action DataRefreshed;

		#endregion

		#region Properties

		[NotNull]
		public ObservableCollection<PTGroupRow> Rows
		{
			get;
			private set;
		}

		public PTGroupRow Selection
		{
			get;
			set;
		}

		public RelayCommand RedistributeTotalCommand
		{
			get;
			private set;
		}

		public RelayCommand OkCommand
		{
			get;
			private set;
		}

		public RelayCommand CancelCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// True for Editability.LimitedEdit, which keeps the amounts editable but makes the name
		/// read-only.
		/// </summary>
		private readonly bool _editing;
		/// <summary>
		/// Receipt-total changes are ignored until an Initialize overload finishes, so loading a
		/// saved total does not trigger a redistribution.
		/// </summary>
		private bool _initialized;
		/// <summary>
		/// Set only after OK validation passes; together with _cancelClicked it decides whether
		/// FinalCleanUp runs the cancel path.
		/// </summary>
		private bool _okClicked;
		private bool _cancelClicked;
		private bool _redistributeTotalIsEnabled;
		/// <summary>
		/// Set to true by every redistribution of the receipt total.
		/// </summary>
		public bool Changed { get; set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Only Editability.ReadOnly makes the view read-only and disables redistribution; both
		/// presenters copy that read-only state at construction.
		/// </summary>
		public GroupingToolViewModel(
			[NotNull] PTInfo ptInfo,
			Editability readOnly,
			[NotNull] NumberFormatInfo amtFmt,
			bool ptBenefitsWithinCoverage,
			Action<string, XWDateTime, double, string, ItemActIDList> okCallback,
			Action<ItemActIDList> cancelCallback)
		{
			_okCallback = okCallback;
			_cancelCallback = cancelCallback;
			_ptBenefitsWithinCoverage = ptBenefitsWithinCoverage;

			RedistributeTotalCommand = new RelayCommand(OnRedistributeTotal);
			OkCommand = new RelayCommand(OnOk);
			CancelCommand = new RelayCommand(OnCancel);

			ReadOnly = readOnly == Editability.ReadOnly;
			RedistributeTotalIsEnabled = !ReadOnly;

			_editing = readOnly == Editability.LimitedEdit;

			_amtFmt = amtFmt;
			_ptInfo = ptInfo;
			_date = new XWDateTime(true);

			Rows = new ObservableCollection<PTGroupRow>();

			AllowedAmountPresenter = new CalcBoxPresenter(
				new CalcBoxModel
				{
					Format = CalcBoxFormat.Currency,
					NumDecimalPlaces = 2,
					NumDigits = 20,
					ReadOnly = ReadOnly,
					ShowCalcButton = false
				});

			ReceiptTotalAmountPresenter = new CalcBoxPresenter(
				new CalcBoxModel
				{
					Format = CalcBoxFormat.Currency,
					NumDecimalPlaces = 2,
					NumDigits = 20,
					ReadOnly = ReadOnly
				});

			// Both handlers are removed again in FinalCleanUp.
			AllowedAmountPresenter.ValueChanged += AllowedAmountPresenterOnValueChanged;
			ReceiptTotalAmountPresenter.ValueChanged += ReceiptTotalAmountPresenterOnValueChanged;

			// PTState is taken only when the estimate has UI data; otherwise the field stays null.
			if (_ptInfo.EstData.UI != null)
			{
				_ptState = _ptInfo.EstData.UI.PTState;
			}
		}

		private void ReceiptTotalAmountPresenterOnValueChanged(object sender, ValueChangedEventArgs valueChangedEventArgs)
		{
			DoReceiptTotalAmountValueChanged();
		}

		/// <summary>
		/// Redistributes the receipt total across the rows, but only once Initialize has completed.
		/// </summary>
		public void DoReceiptTotalAmountValueChanged()
		{
			if (_initialized)
			{
				OnRedistributeTotal();
			}
		}

		/// <summary>
		/// Runs on user edits and on the code's own writes. When not _updating, the new allowed
		/// total goes to PTInfo for the group's activities with the user-locked IDs passed
		/// alongside, and the per-coverage allowed sums are rebuilt. Due is recomputed and
		/// DataRefreshed raised in both cases.
		/// </summary>
		private void AllowedAmountPresenterOnValueChanged(object sender, ValueChangedEventArgs valueChangedEventArgs)
		{
			if (!_updating)
			{
				_ptInfo.SetReceiptAllowedRC(GetUserLockedIDs(), _actIDs, _allowedAmountPresenter.DoubleVal);
				RecalcCovAllowed();
			}

			RecalcDue();
			OnDataRefresh();
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// ResolveReceipt first swaps the ID for the last receipt in its group. If PTInfo starts
		/// the group, the activity IDs come from PTInfo (an empty list when it has none) and the
		/// fields are loaded. BuildWS runs whether or not the start succeeded.
		/// </summary>
		public void Initialize(int receiptID)
		{
			receiptID = ResolveReceipt(receiptID);
			if (_ptInfo.StartGroupReceipt(receiptID))
			{
				_actIDs = _ptInfo.GroupActIDs ?? new ItemActIDList();
				PopulateFromReceipt(receiptID);
			}

			BuildWS();

			_initialized = true;
		}

		/// <summary>
		/// Starts a new group receipt for the given activities; a null or empty list returns false
		/// without starting anything or building rows.
		/// </summary>
		public bool Initialize(ItemActIDList actIDs)
		{
			if (actIDs == null || actIDs.Count == 0)
			{
				return false;
			}

			_actIDs = actIDs;
			_ptInfo.StartGroupReceipt(_actIDs);
			BuildWS();

			_initialized = true;

			return true;
		}

		/// <summary>
		/// Same as the receipt-ID overload, but PTInfo is also given the activity IDs when it
		/// starts the group.
		/// </summary>
		public void Initialize(int receiptID, ItemActIDList actIDs)
		{
			receiptID = ResolveReceipt(receiptID);
			if (_ptInfo.StartGroupReceipt(receiptID, actIDs))
			{
				_actIDs = _ptInfo.GroupActIDs ?? new ItemActIDList();
				PopulateFromReceipt(receiptID);
			}

			BuildWS();

			_initialized = true;
		}

		#endregion

		#region Presentation

		/// <summary>
		/// The name is locked both in read-only mode and in limited-edit mode.
		/// </summary>
		public bool NameIsReadOnly
		{
			get
			{
				return ReadOnly || _editing;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return _readOnly;
			}
			// Raises change for both ReadOnly and NotReadOnly, because the two share the same
			// field.
			set
			{
				_readOnly = value;
				OnChange("ReadOnly");
				OnChange("NotReadOnly");
			}
		}

		public bool NotReadOnly
		{
			get
			{
				return !_readOnly;
			}
			set
			{
				_readOnly = !value;
				OnChange("ReadOnly");
				OnChange("NotReadOnly");
			}
		}

		public bool RedistributeTotalIsEnabled
		{
			get
			{
				return _redistributeTotalIsEnabled;
			}
			set
			{
				if (_redistributeTotalIsEnabled != value)
				{
					_redistributeTotalIsEnabled = value;
					OnChange("RedistributeTotalIsEnabled");
				}
			}
		}

		public bool ShowSpecialNote
		{
			get
			{
				return _showSpecialNote;
			}
			set
			{
				_showSpecialNote = value;
				OnChange("ShowSpecialNote");
			}
		}

		/// <summary>
		/// Returns default(DateTime) when no date object is held; the setter wraps the value in a
		/// new XWDateTime.
		/// </summary>
		public DateTime Date
		{
			get
			{
				if (_date == null)
				{
					return new DateTime();
				}

				return _date.Date;
			}
			set
			{
				_date = new XWDateTime(value);
				OnChange("Date");
			}
		}

		public string ReceiptName
		{
			get
			{
				return _receiptName;
			}
			set
			{
				_receiptName = value;
				OnChange("ReceiptName");
			}
		}

		public string Notes
		{
			get
			{
				return _notes;
			}
			set
			{
				_notes = value;
				OnChange("Notes");
			}
		}

		public bool ApplyPaymentToOriginal
		{
			get
			{
				return _applyToOriginalItems;
			}
			set
			{
				_applyToOriginalItems = value;
				OnChange("ApplyPaymentToOriginal");
			}
		}

		/// <summary>
		/// Visible only when some shown activity of the group lies in an additional upgrade
		/// coverage; the answer is cached, and no change notification is raised for this property.
		/// </summary>
		public Visibility ApplyPaymentToOriginalVisibility
		{
			get
			{
				if (IsAdditionalUpgradeCoverage())
				{
					return Visibility.Visible;
				}

				return Visibility.Collapsed;
			}
		}

		public double ACVAmount
		{
			get
			{
				return _acvAmount;
			}
			private set
			{
				_acvAmount = value;
				OnChange("ACVAmount");
			}
		}

		public double DueAmount
		{
			get
			{
				return _dueAmount;
			}
			private set
			{
				_dueAmount = value;
				OnChange("DueAmount");
			}
		}

		public double PreviousPaidAmount
		{
			get
			{
				return _prevPaidAmount;
			}
			set
			{
				_prevPaidAmount = value;
				OnChange("PreviousPaidAmount");
			}
		}

		public bool AllLocked
		{
			get
			{
				return _allLocked;
			}
			private set
			{
				_allLocked = value;
				OnChange("AllLocked");
			}
		}

		/// <summary>
		/// Computed from the same field as AllLocked, but no separate change notification is raised
		/// for it.
		/// </summary>
		public bool NotAllLocked
		{
			get
			{
				return !_allLocked;
			}
		}

		public bool PTBenefitsWithinCoverage
		{
			get
			{
				return _ptBenefitsWithinCoverage;
			}
			set
			{
				if (_ptBenefitsWithinCoverage != value)
				{
					_ptBenefitsWithinCoverage = value;
					OnChange("PTBenefitsWithinCoverage");
				}
			}
		}

		[NotNull]
		public CalcBoxPresenter AllowedAmountPresenter
		{
			get
			{
				return _allowedAmountPresenter;
			}
			set
			{
				_allowedAmountPresenter = value;
				OnChange("AllowedAmountPresenter");
			}
		}

		[NotNull]
		public CalcBoxPresenter ReceiptTotalAmountPresenter
		{
			get
			{
				return _receiptTotalAmountPresenter;
			}
			set
			{
				_receiptTotalAmountPresenter = value;
				OnChange("ReceiptTotalAmountPresenter");
			}
		}

		private string _groupBy = "Group";
		[NotNull]
		public string GroupBy
		{
			get
			{
				return _groupBy;
			}
			set
			{
				if (_groupBy != value)
				{
					_groupBy = value;
					OnChange("GroupBy");
				}
			}
		}

		private string _groupByDisplayContent = RS.EW2_ROOM;
		[NotNull]
		public string GroupByDisplayContent
		{
			get
			{
				return _groupByDisplayContent;
			}
			set
			{
				if (_groupByDisplayContent != value)
				{
					_groupByDisplayContent = value;
					OnChange("GroupByDisplayContent");
				}
			}
		}

		/// <summary>
		/// Raises DataRefreshed only when a handler is attached.
		/// </summary>
		private void OnDataRefresh()
		{
			if (DataRefreshed != null)
			{
				DataRefreshed();
			}
		}

		/// <summary>
		/// Unless OK succeeded or Cancel ran, closing the dialog follows the same path as Cancel:
		/// overrides are cleared and the cancel callback gets the activity IDs. The group receipt
		/// in PTInfo is cancelled whenever it was not posted, including after Cancel.
		/// </summary>
		public override void FinalCleanUp()
		{
			if (!_submitted)
			{
				_ptInfo.CancelGroupReceipt();
			}
			AllowedAmountPresenter.ValueChanged -= AllowedAmountPresenterOnValueChanged;
			ReceiptTotalAmountPresenter.ValueChanged -= ReceiptTotalAmountPresenterOnValueChanged;

			if (!_okClicked && !_cancelClicked)
			{
				CleanupOverrideAmounts();
				if (_cancelCallback != null)
				{
					_cancelCallback(_actIDs);
				}
			}
		}

		private void OnCancel()
		{
			// Set before the callback so FinalCleanUp does not clear overrides and call the cancel
			// callback a second time.
			_cancelClicked = true;
			CleanupOverrideAmounts();
			if (_cancelCallback != null)
			{
				_cancelCallback(_actIDs);
			}
			OnClose();
		}

		/// <summary>
		/// Rows whose RCBDeferredPaymentOverwritten flag is set keep their values; all others are
		/// cleared with ClearOverDef.
		/// </summary>
		private void CleanupOverrideAmounts()
		{
			foreach (PTGroupRow row in Rows)
			{
				if (!row.RCBDeferredPaymentOverwritten)
				{
					row.ClearOverDef();
				}
			}
		}

		private void OnOk()
		{
			// _okClicked is set only once validation passes, so if the window is closed after a
			// failed OK, FinalCleanUp still runs the cancel callback and the override cleanup.
			if (ValidData())
			{
				_okClicked = true;
				if (_okCallback != null)
				{
					// Posting happens only when an OK callback exists; the receipt is posted with
					// the receipt total, while the callback receives the allowed amount.
					// _submitted is set afterward so FinalCleanUp will not cancel the posted
					// receipt.
					_ptInfo.PostGroupReceipt(ReceiptName, new XWDateTime(Date), _receiptTotalAmountPresenter.DoubleVal, Notes);
					_okCallback(ReceiptName, _date, _allowedAmountPresenter.DoubleVal, Notes, _actIDs);
					_submitted = true;
					OnClose();
				}
			}
		}

		/// <summary>
		/// The reason returned by the distribution is discarded; after PTInfo redistributes,
		/// allowed and due are recomputed from the rows.
		/// </summary>
		private void OnRedistributeTotal()
		{
			Changed = true;
			string reason;
			HandleDistributeReceiptTotal(_receiptTotalAmountPresenter.DoubleVal, out reason);
			RefreshValues();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Rebuilds all rows and per-coverage totals from scratch by walking headers, then shown
		/// items, then their activities. A header's activity IDs for a coverage are fetched once
		/// per header and reused for its items.
		/// </summary>
		private void BuildWS()
		{
			Rows.Clear();
			_covInfo = new SysSortedList<int, double[]>();

			double acv = 0.0;
			double prevPaid = 0.0;
			double priorARC = 0.0;
			double allowed = 0.0;
			int num = 0;
			PTHeaderDoc PTHeader;

			if (_ptInfo.PaymentTracker.Worksheet.GetFirst(out PTHeader))
			{
				CoverageIDList allCoverageIDs = new CoverageIDList();
				allCoverageIDs.SetAllCoverages(_ptInfo.EstData);
				do
				{
					var headerIDCache = new Dictionary<int, ItemActIDList>();
					PTItemDoc PTItem;
					if (PTHeader.GetFirst(out PTItem))
					{
						do
						{
							if (PTItem.Show())
							{
								PTItemActDoc PTitemAct;
								if (PTItem.GetFirst(out PTitemAct))
								{
									int coverageID = PTItem.CoverageID;
									if (!headerIDCache.Keys.Contains(coverageID))
									{
										headerIDCache.Add(coverageID, PTInfo.GetItemActIDs(PTHeader, coverageID));
									}
									ItemActIDList hdrIDs = headerIDCache[coverageID];
									do
									{
										// we already added since there's more than one act
										if (!AlreadyAddedToGroupList(PTitemAct.ID))
										{
											var lessAssociatedActIDs = new ItemActIDList();
											var upgradeAssociatedActIDs = new ItemActIDList();
											GetAssociatedItemActs(PTitemAct.ID, lessAssociatedActIDs, upgradeAssociatedActIDs);
											AddAssociatedRowsToGroupList(lessAssociatedActIDs, upgradeAssociatedActIDs, ref acv, ref prevPaid, ref priorARC, ref allowed, ref num, PTHeader);

											// check for availability here
											if (!AlreadyAddedToGroupList(PTitemAct.ID) && PTitemAct.Show() && _actIDs.Contains(PTitemAct.ID))
											{
												AddRowToGroupList(ref acv, ref prevPaid, ref priorARC, ref allowed, ref num, PTHeader, PTitemAct, PTItem, hdrIDs);
											}
										}
									} while (PTItem.GetNext(ref PTitemAct));
								}
							}
						} while (PTHeader.GetNext(ref PTItem));
					}
				} while (_ptInfo.PaymentTracker.Worksheet.GetNext(ref PTHeader));
			}

			// These fields are written directly, so no property change is raised for ACV or
			// previous paid here.
			_acvAmount = acv;
			_prevPaidAmount = prevPaid;
			_minReceiptTotal = SysMath.Round(priorARC, 2);
			double receiptTotal = Math.Max(_receiptTotalAmountPresenter.DoubleVal, _minReceiptTotal);
			bool isReadOnly = _allowedAmountPresenter.ReadOnly;
			_allowedAmountPresenter.ReadOnly = false;
			// Maximum allowed is max(allowed, receiptTotal - nonRecDep, 0), rounded. Example:
			// allowed 800, receipt total 1000 and nonRecDep 150 give max(800, 850, 0) = 850.
			_allowedAmountPresenter.SetMaxValue(SysMath.Round(Math.Max(Math.Max(allowed, receiptTotal - _nonRecDep), 0), 2));
			// The read-only flag is lifted around this write and restored afterward. _updating
			// keeps the handler from pushing the computed value to PTInfo, but the handler still
			// recomputes due and raises DataRefreshed.
			bool origUpdateValue = _updating;
			_updating = true;
			_allowedAmountPresenter.DoubleVal = SysMath.Round(allowed, 2);
			_updating = origUpdateValue;
			_allowedAmountPresenter.ReadOnly = isReadOnly;

			ShowSpecialNote = SysMath.CompareDoubles(_nonRecDep, 0.0) > 0;
			// With no rows, All returns true, so AllLocked is also true.
			AllLocked = Rows.All(row => row == null || row.UserLocked) || _readOnly;

			ShowColumns();
		}

		/// <summary>
		/// Base, BSC, add-on and sales-tax columns appear only when some activity's RCV differs
		/// from its base, and each then only if nonzero. The depreciation and ACV columns follow
		/// the same rule for ACV against RCV.
		/// </summary>
		private void ShowColumns()
		{
			if (_actIDs == null)
			{
				return;
			}

			ShowAdditionalCoverageColumn = IsAdditionalUpgradeCoverage();

			if (PaymentTrackerDoc.ContainsDifferentRCVFromBase(_ptInfo.EstData, _actIDs))
			{
				ShowBaseAmountColumn = true;
				ShowBSCColumn = PaymentTrackerDoc.ContainsNonZeroBSC(_ptInfo.EstData, _actIDs);
				ShowAddOnColumn = PaymentTrackerDoc.ContainsNonZeroAddons(_ptInfo.EstData, _actIDs);
				ShowSalesTaxColumn = PaymentTrackerDoc.ContainsNonZeroSalesTax(_ptInfo.EstData, _actIDs);
			}
			else
			{
				ShowBaseAmountColumn = false;
				ShowBSCColumn = false;
				ShowAddOnColumn = false;
				ShowSalesTaxColumn = false;
			}

			if (PaymentTrackerDoc.ContainsDifferentACVFromRCV(_ptInfo.EstData, _actIDs))
			{
				ShowRecoverableDepreciationColumn = PaymentTrackerDoc.ContainsNonZeroRecoverableDeprec(_ptInfo.EstData, _actIDs);
				ShowNonRecoverableDepreciationColumn = PaymentTrackerDoc.ContainsNonZeroNonRecoverableDeprec(_ptInfo.EstData, _actIDs);
				ShowACVColumn = true;
			}
			else
			{
				ShowRecoverableDepreciationColumn = false;
				ShowNonRecoverableDepreciationColumn = false;
				ShowACVColumn = false;
			}

			// Salvage retained and adjusted total are shown or hidden together by a single test.
			ShowSalvageRetainedByInsuredColumn = ShowAdjustedTotal = PaymentTrackerDoc.ContainsNonZeroSalvageInsured(_ptInfo.EstData, _actIDs);
		}

		private bool _showAdditionalCoverageColumn;
		/// <summary>
		/// Like the other column flags, this raises a change only when the value actually changes.
		/// </summary>
		public bool ShowAdditionalCoverageColumn
		{
			get { return _showAdditionalCoverageColumn; }
			set
			{
				if (_showAdditionalCoverageColumn != value)
				{
					_showAdditionalCoverageColumn = value;
					OnChange("ShowAdditionalCoverageColumn");
				}
			}
		}

		private bool _showBSCColumn;
		public bool ShowBSCColumn
		{
			get { return _showBSCColumn; }
			set
			{
				if (_showBSCColumn != value)
				{
					_showBSCColumn = value;
					OnChange("ShowBSCColumn");
				}
			}
		}

		private bool _showAddOnColumn;
		public bool ShowAddOnColumn
		{
			get { return _showAddOnColumn; }
			set
			{
				if (_showAddOnColumn != value)
				{
					_showAddOnColumn = value;
					OnChange("ShowAddOnColumn");
				}
			}
		}

		private bool _showSalesTaxColumn;
		public bool ShowSalesTaxColumn
		{
			get { return _showSalesTaxColumn; }
			set
			{
				if (_showSalesTaxColumn != value)
				{
					_showSalesTaxColumn = value;
					OnChange("ShowSalesTaxColumn");
				}
			}
		}

		private bool _showBaseAmountColumn;
		public bool ShowBaseAmountColumn
		{
			get { return _showBaseAmountColumn; }
			set
			{
				if (_showBaseAmountColumn != value)
				{
					_showBaseAmountColumn = value;
					OnChange("ShowBaseAmountColumn");
				}
			}
		}

		private bool _showRecoverableDepreciationColumn;
		public bool ShowRecoverableDepreciationColumn
		{
			get { return _showRecoverableDepreciationColumn; }
			set
			{
				if (_showRecoverableDepreciationColumn != value)
				{
					_showRecoverableDepreciationColumn = value;
					OnChange("ShowRecoverableDepreciationColumn");
				}
			}
		}

		private bool _showNonRecoverableDepreciationColumn;
		public bool ShowNonRecoverableDepreciationColumn
		{
			get { return _showNonRecoverableDepreciationColumn; }
			set
			{
				if (_showNonRecoverableDepreciationColumn != value)
				{
					_showNonRecoverableDepreciationColumn = value;
					OnChange("ShowNonRecoverableDepreciationColumn");
				}
			}
		}

		private bool _showACVColumn;
		public bool ShowACVColumn
		{
			get { return _showACVColumn; }
			set
			{
				if (_showACVColumn != value)
				{
					_showACVColumn = value;
					OnChange("ShowACVColumn");
				}
			}
		}

		private bool _showSalvageRetainedByInsuredColumn;
		public bool ShowSalvageRetainedByInsuredColumn
		{
			get { return _showSalvageRetainedByInsuredColumn; }
			set
			{
				if (_showSalvageRetainedByInsuredColumn != value)
				{
					_showSalvageRetainedByInsuredColumn = value;
					OnChange("ShowSalvageRetainedByInsuredColumn");
				}
			}
		}

		private bool _showAdjustedTotal;
		public bool ShowAdjustedTotal
		{
			get { return _showAdjustedTotal; }
			set
			{
				if (_showAdjustedTotal != value)
				{
					_showAdjustedTotal = value;
					OnChange("ShowAdjustedTotal");
				}
			}
		}

		/// <summary>
		/// Linear scan over the rows by activity ID, so BuildWS does repeated passes as the row
		/// count grows.
		/// </summary>
		private bool AlreadyAddedToGroupList(int actID)
		{
			foreach (PTGroupRow row in Rows)
			{
				if (row.ID == actID)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Adds the replaced ("less") activities first, then the upgrade ones. Each must exist in
		/// the estimate, have an item, be shown, be in _actIDs and not already be a row. Header IDs
		/// are looked up per activity instead of through BuildWS's cache.
		/// </summary>
		private void AddAssociatedRowsToGroupList(
			[NotNull] ItemActIDList lessAssociatedActIDs,
			[NotNull] ItemActIDList upgradeAssociatedActIDs,
			ref double acv,
			ref double prevPaid,
			ref double priorARC,
			ref double allowed,
			ref int num,
			[NotNull] PTHeaderDoc PTHeader)
		{
			foreach (int actID in lessAssociatedActIDs)
			{
				PTItemActDoc PTitemAct;
				PTItemDoc PTItem;
                if (!AlreadyAddedToGroupList(actID) && _ptInfo.EstData.Get(actID, out PTitemAct) && PTitemAct.GetItem(out PTItem) && PTitemAct.Show() && _actIDs.Contains(PTitemAct.ID))
				{
					AddRowToGroupList(
						ref acv,
						ref prevPaid,
						ref priorARC,
						ref allowed,
						ref num,
						PTHeader,
						PTitemAct,
						PTItem,
						PTInfo.GetItemActIDs(PTHeader, PTItem.CoverageID));
				}
			}

			foreach (int actID in upgradeAssociatedActIDs)
			{
				PTItemActDoc PTitemAct;
				PTItemDoc PTItem;
                if (!AlreadyAddedToGroupList(actID) && _ptInfo.EstData.Get(actID, out PTitemAct) && PTitemAct.GetItem(out PTItem) && PTitemAct.Show() && _actIDs.Contains(PTitemAct.ID))
				{
					AddRowToGroupList(
						ref acv,
						ref prevPaid,
						ref priorARC,
						ref allowed,
						ref num,
						PTHeader,
						PTitemAct,
						PTItem,
						PTInfo.GetItemActIDs(PTHeader, PTItem.CoverageID));
				}
			}
		}

		/// <summary>
		/// Sorts activities related through upgrades into two lists, and only for items that are
		/// upgrade items or are replaced by one. Activities of items this one replaces go to the
		/// less list, with this activity added to the upgrade list. Activities of items that
		/// replace it go to the upgrade list, with this activity added to the less list. Example:
		/// activity 10 on an upgrade item replacing an item with activities 3 and 4 gives less =
		/// {3, 4} and upgrade = {10}.
		/// </summary>
		private void GetAssociatedItemActs(int actID, [NotNull] ItemActIDList lessAssociatedActIDs, [NotNull] ItemActIDList upgradeAssociatedActIDs)
		{
			// Don't do anything if we've already looked at this one.
			if (lessAssociatedActIDs.Contains(actID) || upgradeAssociatedActIDs.Contains(actID))
			{
				return;
			}

			PTItemActDoc PTitemAct;
			PTItemDoc PTItem;
			if (_ptInfo.EstData.Get(actID, out PTitemAct) && PTitemAct.GetItem(out PTItem))
			{
				if (ItemDoc.IsUpgradeItem(PTItem.Availability) || ItemDoc.IsUpgradedItem(PTItem.ReplacedByType))
				{
					// Look through Replaces
					foreach (int itemID in PTItem.Replaces)
					{
						PTItemDoc replaceItem;
						if (_ptInfo.EstData.Get(itemID, out replaceItem))
						{
							foreach (PTItemActDoc replaceAct in replaceItem)
							{
								AddActIDIfNotContains(lessAssociatedActIDs, replaceAct.ID);
								GetAssociatedItemActs(replaceAct.ID, lessAssociatedActIDs, upgradeAssociatedActIDs);
							}
						}
						AddActIDIfNotContains(upgradeAssociatedActIDs, actID);
					}

					// ReplacedBy - lists items that replace this one.
					foreach (int itemID in PTItem.ReplacedBy)
					{
						PTItemDoc replaceItem;
						if (_ptInfo.EstData.Get(itemID, out replaceItem))
						{
							foreach (PTItemActDoc replaceAct in replaceItem)
							{
								AddActIDIfNotContains(upgradeAssociatedActIDs, replaceAct.ID);
								GetAssociatedItemActs(replaceAct.ID, lessAssociatedActIDs, upgradeAssociatedActIDs);
							}
						}
						AddActIDIfNotContains(lessAssociatedActIDs, actID);
					}
				}
			}
		}

		private static void AddActIDIfNotContains([NotNull] ItemActIDList acts, int actID)
		{
			if (!acts.Contains(actID))
			{
				acts.Add(actID);
			}
		}

		/// <summary>
		/// Gathers every error before showing one message box, so an empty name and a zero total
		/// are reported together. The duplicate-name check runs only for a non-empty name.
		/// </summary>
		private bool ValidData()
		{
			string errorCase = string.Empty;
			string warningCase = string.Empty;

			if (string.IsNullOrEmpty(ReceiptName))
			{
				errorCase += RS.PT_EMPTY_NAME;
			}
			else if (_ptInfo.IsGroupReceiptNameUsed(ReceiptName))
			{
				errorCase += RS.PT_DUPLICATE_NAME;
			}

			// Zero or negative receipt totals are rejected.
			if (SysMath.CompareDoubles(_receiptTotalAmountPresenter.DoubleVal, 0.0) <= 0)
			{
				errorCase += RS.PT_REC_TOTAL_ZERO;
			}

			if (errorCase.Length > 0)
			{
				MessageBox.Show(RS.PT_GT_ERRORS(errorCase), "Insufficient Information", MessageBoxButton.OK);
				return false;
			}
			if (warningCase.Length > 0)
			{
				if (MessageBox.Show(RS.PT_GT_WARNINGS(warningCase), "", MessageBoxButton.OKCancel) == MessageBoxResult.No)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Computed once per instance and then served from the cache, even if _actIDs changes
		/// later. True as soon as any shown activity of the group belongs to a coverage flagged as
		/// additional upgrade coverage.
		/// </summary>
		private bool IsAdditionalUpgradeCoverage()
		{
			if (_isAdditionalUpGradeCoverage.HasValue)
			{
				return _isAdditionalUpGradeCoverage.Value;
			}

			foreach (PTHeaderDoc PTHeader in _ptInfo.PaymentTracker.Worksheet)
			{
				foreach (PTItemDoc PTItem in PTHeader)
				{
					if (PTItem.Show())
					{
						foreach (PTItemActDoc PTItemAct in PTItem)
						{
							if (PTItemAct.Show() && _actIDs.Contains(PTItemAct.ID))
							{

								int coverageID = PTItem.CoverageID;
								CoverageDoc coverageDoc;
								if (_ptInfo.EstData.Get(coverageID, out coverageDoc) && coverageDoc.IsAdditionalUpgradeCoverage)
								{
									_isAdditionalUpGradeCoverage = true;
									return _isAdditionalUpGradeCoverage.Value;
								}
							}
						}
					}
				}
			}

			_isAdditionalUpGradeCoverage = false;
			return _isAdditionalUpGradeCoverage.Value;
		}


		/// <summary>
		/// Chooses the distribution variant by coverage type; only the upgrade variant receives
		/// ApplyPaymentToOriginal. Every row's ARC is then invalidated so rows recompute it after
		/// PTInfo changes the amounts.
		/// </summary>
		private bool HandleDistributeReceiptTotal(double receiptTotal, out string reason)
		{
			bool retVal;
			if (!IsAdditionalUpgradeCoverage())
			{
				retVal = _ptInfo.DistributeReceiptTotal(GetUserLockedIDs(), receiptTotal, out reason);
			}
			else
			{
				retVal = _ptInfo.DistributeReceiptTotalWithUpgradeItems(GetUserLockedIDs(), receiptTotal, ApplyPaymentToOriginal, out reason);
			}

			foreach (PTGroupRow ptGroupRow in Rows)
			{
				ptGroupRow.InvalidateARC();
			}

			return retVal;
		}

		/// <summary>
		/// Builds a fresh list on each call; rows count as locked whether the user locked them or
		/// AddRowToGroupList did because of a prior payment.
		/// </summary>
		[NotNull]
		private ItemActIDList GetUserLockedIDs()
		{
			ItemActIDList actIDs = new ItemActIDList();
			foreach (PTGroupRow row in Rows)
			{
				if (row.UserLocked)
				{
					actIDs.Add(row.ID);
				}
			}
			return actIDs;
		}

		private void RefreshValues()
		{
			RecalcAllowed();
			RecalcDue();
			OnDataRefresh();
		}

		/// <summary>
		/// Negative IDs pass through unchanged. Any other ID becomes the ID of the last receipt in
		/// its group, falling back to the given ID when the receipt or group cannot be found.
		/// </summary>
		private int ResolveReceipt(int recID)
		{
			if (recID < 0)
			{
				return recID;
			}

			PTGroupReceiptDoc PTGroupReceipt;
			if (_ptInfo.EstData.Get(recID, out PTGroupReceipt))
			{
				PTGroupReceiptDoc PTGroupReceiptLast;
				PTGroupReceiptGroupDoc PTGroup = PTGroupReceipt.GetGroup();
				if (PTGroup != null && PTGroup.GetLast(out PTGroupReceiptLast) && PTGroupReceiptLast != null)
				{
					return PTGroupReceiptLast.ID;
				}
			}

			return recID;
		}

		/// <summary>
		/// Skips negative IDs. Values are loaded with _updating set, and the receipt-total write
		/// happens before _initialized is set, so it triggers no redistribution.
		/// </summary>
		private void PopulateFromReceipt(int receiptID)
		{
			if (receiptID < 0)
			{
				return;
			}

			PTGroupReceiptDoc PTGroupReceipt;
			if (_ptInfo.EstData.Get(receiptID, out PTGroupReceipt))
			{
				_updating = true;

				PTGroupReceiptGroupDoc PTGroup = PTGroupReceipt.GetGroup();
				if (PTGroup != null)
				{
					ReceiptName = PTGroup.Name;
				}

				bool readOnly = _receiptTotalAmountPresenter.ReadOnly;
				_receiptTotalAmountPresenter.ReadOnly = false;
				_receiptTotalAmountPresenter.DoubleVal = PTGroupReceipt.Total;
				_receiptTotalAmountPresenter.ReadOnly = readOnly;
				
				// A receipt with no date keeps the date set in the constructor.
				if (PTGroupReceipt.Date != null)
				{
					Date = PTGroupReceipt.Date.Date;
				}
				Notes = PTGroupReceipt.Note;

				_updating = false;
			}
		}

		private void RecalcAllowed()
		{
			// Sums the current AdjustedAllowed of the rows, skipping null entries.
			double allowed = Rows.Where(row => row != null).Sum(row => row.AdjustedAllowed);


			bool origUpdateValue = _updating; 
			_updating = true;

			// Uses the same maximum formula as BuildWS, but the allowed value is written
			// unrounded. _updating keeps the handler from pushing it back to PTInfo.
			double receiptTotal = Math.Max(_receiptTotalAmountPresenter.DoubleVal, _minReceiptTotal);
			_allowedAmountPresenter.SetMaxValue(SysMath.Round(Math.Max(Math.Max(allowed, receiptTotal - _nonRecDep), 0), 2));
			_allowedAmountPresenter.DoubleVal = allowed;

			_updating = origUpdateValue;
			RecalcCovAllowed();
		}

		/// <summary>
		/// Due is clamped to zero per coverage before the coverages are summed, so an overpaid
		/// coverage does not lower another's due. Example: allowed 1000, ACV 600 and previously
		/// paid 300 give 100; previously paid 500 gives 0.
		/// </summary>
		private void RecalcDue()
		{
			RecalcCovDue();

			if (_covInfo != null)
			{
				var due = _covInfo.Keys.Select(id => _covInfo[id]).Where(doubles => doubles != null).Sum(doubles => doubles[IDX_DUE]);
				bool origUpdateValue = _updating;
				_updating = true;
				DueAmount = due;
				_updating = origUpdateValue;
			}
		}

		private void RecalcCovDue()
		{
			if (_covInfo == null)
			{
				return;
			}
			double[] doubles;
			foreach (int key in _covInfo.Keys)
			{
				doubles = _covInfo[key];
				if (doubles != null)
				{
					doubles[IDX_DUE] = Math.Max(doubles[IDX_ALLOWED] - doubles[IDX_ACV] - doubles[IDX_PREVPAID], 0);
				}
			}
		}

		/// <summary>
		/// Resets each coverage's allowed total and re-sums it from the rows. Each row's coverage
		/// got a key when the row was added, so the lookup finds an entry.
		/// </summary>
		private void RecalcCovAllowed()
		{
			if (_covInfo == null)
			{
				return;
			}

			double[] doubles;
			foreach (int key in _covInfo.Keys)
			{
				doubles = _covInfo[key];
				if (doubles != null)
				{
					doubles[IDX_ALLOWED] = 0;
				}
			}

			foreach (PTGroupRow row in Rows)
			{
				if (row != null && row.Item != null)
				{
					doubles = _covInfo[row.Item.CoverageID];
					if (doubles != null)
					{
						doubles[IDX_ALLOWED] += row.AdjustedAllowed;
					}
				}
			}
		}

		/// <summary>
		/// num is the running 1-based row number shown in the grid. ACV and previously paid are
		/// added both to the grand totals and to the row's coverage slot.
		/// </summary>
		private void AddRowToGroupList(
			ref double acv,
			ref double prevPaid,
			ref double priorARC,
			ref double allowed,
			ref int num,
			[NotNull] PTHeaderDoc ptHeader,
			[NotNull] PTItemActDoc ptAct,
			[NotNull] PTItemDoc ptItem,
			ItemActIDList hdrIDs)
		{
			num += 1;
			PTGroupRow addRow = new PTGroupRow(num, ptHeader.Name, ptAct, ptItem, ptHeader, _ptInfo, hdrIDs, _actIDs, ptAct.RCBDeferredPaymentOverwritten);
			acv += ptAct.ACV;
			prevPaid += ptAct.RCBPaid;

			// A nonzero ARC at last payment locks the row and raises the minimum receipt total, so
			// redistribution does not move money already tied to a payment.
			if (SysMath.CompareDoubles(ptAct.ARCAtLastPayment, 0.0) != 0)
			{
				priorARC += ptAct.ARCAtLastPayment;
				addRow.UserLocked = true;
			}

			allowed += addRow.AdjustedAllowed;
			_nonRecDep += addRow.NonRecDep;

			Rows.Add(addRow);

			int coverageID = ptItem.CoverageID;
			if (_covInfo != null)
			{
				// A coverage's array is created on first use with all slots at zero.
				if (!_covInfo.ContainsKey(coverageID))
				{
					_covInfo.Add(coverageID, new double[IDX_COUNT]);
				}

				double[] doubles = _covInfo[coverageID];
				if (doubles != null)
				{
					doubles[IDX_ACV] += ptAct.ACV;
					doubles[IDX_PREVPAID] += ptAct.RCBPaid;
					doubles[IDX_ALLOWED] += addRow.AdjustedAllowed;
				}
			}
		}

		/// <summary>
		/// Applies the override to this one row's activity, passing the locked IDs, then refreshes
		/// allowed, due and listeners.
		/// </summary>
		public void UpdateForApprovedOverrideAmount(PTGroupRow ptGroupRow, double amount)
		{
			var actIDList = new ItemActIDList();
			actIDList.Add(ptGroupRow.ID);
			_ptInfo.SetReceiptRCOverride(GetUserLockedIDs(), actIDList, amount);
			RefreshValues();
		}

		public void UpdateForAllowedReplacementCost(PTGroupRow ptGroupRow, double amount)
		{
			var actIDList = new ItemActIDList();
			actIDList.Add(ptGroupRow.ID);
			_ptInfo.SetReceiptAllowedRC(GetUserLockedIDs(), actIDList, amount);
			RefreshValues();
		}

		/// <summary>
		/// Takes the grid's selected items, skipping any that are not PTGroupRow, and collects each
		/// row's ItmIDs rather than its own ID. Unlike the Update methods, it does not call
		/// RefreshValues.
		/// </summary>
		public void SetReceiptRCOverride([NotNull] ReadOnlyObservableCollection<object> items, double amount)
		{
			var ptItmActIDs = new ItemActIDList();
			foreach (object item in items)
			{
				if (item is PTGroupRow)
				{
					PTGroupRow ptGroupRow = item as PTGroupRow;
					foreach (int actID in ptGroupRow.ItmIDs)
					{
						ptItmActIDs.Add(actID);
					}
				}
			}
			_ptInfo.SetReceiptRCOverride(GetUserLockedIDs(), ptItmActIDs, amount);
		}

		/// <summary>
		/// Same selection handling as SetReceiptRCOverride, but sets the allowed replacement cost;
		/// no refresh is done here.
		/// </summary>
		public void SetReceiptAllowedRC([NotNull] ReadOnlyObservableCollection<object> items, double amount)
		{
			var ptItmActIDs = new ItemActIDList();
			foreach (object item in items)
			{
				if (item is PTGroupRow)
				{
					PTGroupRow ptGroupRow = item as PTGroupRow;
					foreach (int actID in ptGroupRow.ItmIDs)
					{
						ptItmActIDs.Add(actID);
					}
				}
			}
			_ptInfo.SetReceiptAllowedRC(GetUserLockedIDs(), ptItmActIDs, amount);
		}

		/// <summary>
		/// Distributes the amount over the selected rows' activities using the current receipt
		/// total, discards the returned reason, and invalidates ARC only on the selected rows; no
		/// refresh is done here.
		/// </summary>
		public void DistributeReceiptARCGroup([NotNull] ReadOnlyObservableCollection<object> items, double amount, bool applyToOriginal)
		{
			var ptItmActIDs = new ItemActIDList();
			foreach (object item in items)
			{
				if (item is PTGroupRow)
				{
					PTGroupRow ptGroupRow = item as PTGroupRow;
					foreach (int actID in ptGroupRow.ItmIDs)
					{
						ptItmActIDs.Add(actID);
					}
				}
			}
			double rt = _receiptTotalAmountPresenter.DoubleVal;
			string reason;
			_ptInfo.DistributeReceiptARCGroup(GetUserLockedIDs(), rt, ptItmActIDs, amount, applyToOriginal, out reason);
			foreach (object item in items)
			{
				if (item is PTGroupRow)
				{
					PTGroupRow ptGroupRow = item as PTGroupRow;
					ptGroupRow.InvalidateARC();
				}
			}
		}

		#endregion
	}
}
