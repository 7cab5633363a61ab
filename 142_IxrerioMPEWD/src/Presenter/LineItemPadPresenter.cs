/*
 * Runs the line item editing pad. It keeps the state the view binds to (enabled and visible flags,
 * display strings, selector, unit, activity and coverage lists) and translates between display
 * codes and the real codes stored in the model's TransferItem. Edits arrive through bound setters
 * and relay commands and go into async change methods for category, selector, activity,
 * calculation, unit and coverage. Each of these updates the TransferItem and then calls SetPadData
 * or SetFieldStatesPerField to refresh every dependent field. Saving goes through SubmitItem,
 * which validates, hands the item to LineItemData.AcceptItem and raises LineItemSaved. Boolean
 * guards (_settingPadData, _catChanging, _updatingPriceFields and the LinStates suppress flags)
 * stop these methods from re-entering each other.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Core.Data;
using static Core.Data.CalculatorData;
using Core.Data.Estimation;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.MP;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.MP.XactNet;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.LinHelpers;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.CategorySL;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.CategorySL;
using Ixrerio.MP.ProjCalcFormula.Model;
using Ixrerio.MP.ProjCalcFormula.Presenter;

namespace Ixrerio.MP.EWD.Presenter
{
	/// <summary>
	/// Owns two child presenters (LineItemPadExtraPresenter, DepreciationEditPresenter) and a
	/// CalcBoxPresenter, and subscribes to their events and to LineItemData events; Cleanup
	/// detaches those subscriptions. Smart lists and dialogs are built here and handed to the view
	/// through the Open... events, so a view with no handler attached never shows them.
	/// </summary>
	public class LineItemPadPresenter : Presenter<LineItemPadModel>
	{
		#region Constructors
		/// <summary>
		/// The order of steps matters. Both child presenters must exist before commands and calc
		/// boxes are set up, because later steps and the property setters call into
		/// LineItemPadExtraPresenter. IsInitializingData is true for the whole constructor, so
		/// CheckForAmpersandUpgradeItem returns at once if anything reaches it during setup.
		/// </summary>
		public LineItemPadPresenter(LineItemPadModel model, Dispatcher dispatcher, bool isSketch = false)
			: base(model)
		{
			_dispatcher = dispatcher;
			LineItemBusyContent = "Updating...";
			_isSketch = isSketch;
			IsInitializingData = true;

			LineItemPadExtraPresenter = new LineItemPadExtraPresenter(_model.LineItemPadExtraModel);
			LineItemPadExtraPresenter.LineItemPadExtraDataUpdated += SetTags;
			LineItemPadExtraPresenter.UnitPriceChanged += UnitPriceChanged;
			
			// Subscribe to the model events to update the presenter
			_model.LineItemData.EditModeChanged += LineItemPadExtraPresenter.OnEditModeChanged;
			_model.LineItemData.IsSummaryChanged += LineItemPadExtraPresenter.OnIsSummaryChanged;

			DepreciationEditPresenter = new DepreciationEditPresenter(_model.DepreciationEditModel);

			// Must run before anything reads IsSelectorEnabled: its getter reads
			// SelectorCommand.IsEnabled with no null check, and its setter does nothing while
			// SelectorCommand is null.
			InitializeCommands();
			// Creates CalcBoxPresenter and fetches _estimateDialogs. Cleanup unsubscribes the
			// handlers attached here and relies on _estimateDialogs still being set when it does
			// so.
			InitializeCalcBoxes();
			InitializeCoverages();
			// Starts the async unit load. Until OnGetUnitsComplete runs, RealUnitCollection is
			// empty and ChangeUnit only records the requested unit for a later replay.
			PreloadLists();

			EstDataPriceList.GetAvailableDisplayCatsAsync(((EstimateDoc)EstDataPriceList.ED).UI.LINLabelFilter, delegate(List<string> cats)
			{
			});

			_editIsPastSel = false;
			IsInitializingData = false;
		}
		#endregion

		#region Fields
		public const string PROPERTY_DISPLAY_SELECTOR = "DisplaySelector";
		/// <summary>
		/// Coverage ID of the extra "use grouping defaults" row that SetCoverageList adds for
		/// summaries. UseCoverageDefaults tests the selected row against it, so no real coverage
		/// may use this ID.
		/// </summary>
		private const int GRP_DEFAULT_COV_ID = -1;
		private const string PROPERTY_CALC_DISPLAY_UNIT = "CalcDisplayUnit";

		private bool _isEnabled = true;
		private bool _isLineItemPadVisible = true;

		private readonly Dispatcher _dispatcher;
		/// <summary>
		/// Set by ChangeUnit when the units list has not loaded yet. OnGetUnitsComplete then
		/// applies _delayRealUnit and clears the flag. While it is set, the CalcDisplayUnit setter
		/// writes the unit even when the value has not changed.
		/// </summary>
		private bool _delayUnitLoad;
		private string _delayRealUnit;

		private EstimateSelectorSmartListPresenter esslPresenter;
		private bool _isCancelVisible = true;
		private bool _isActivitiesVisible = true;
		private CategorySLPresenter categorySlPresenter;

		private bool _isSketch;

		/// <summary>
		/// The field the pad last sent focus to, or Description or CalcBox as set by the
		/// description focus handlers. When it is Description, the DisplayDescription getter
		/// returns the raw model text, and CheckForSavePreviousItemAsync commits the typed
		/// description before it compares items.
		/// </summary>
		private FocusItem _lastFocusedItem;
		private bool _isCalcCalcBoxVisible = true;

		public Action<LinDupPresenter> ShowLinDupView;
		public Action<LineItemPadDialogPresenter> ShowLineItemPadDialogView;
		public Action ClearCategoryField;
		public GetDescriptionFieldDelegate GetDescriptionField;

		private EstimateDialogs _estimateDialogs;
		/// <summary>
		/// Re-entrancy guard for SetPadData. It stays set until the innermost calculation callback
		/// finishes. A SetPadData call made meanwhile is dropped, not queued, and the
		/// DisplaySelector setter ignores writes in that window.
		/// </summary>
		private bool _settingPadData;
		/// <summary>
		/// Set by SetEditIsPastSel once a selector has been entered. In Insert mode it makes the
		/// fill methods carry values over from OldTransferItem the way Modify mode does. Cleared
		/// after a successful save and when the pad is cleared.
		/// </summary>
		private bool _editIsPastSel;
		/// <summary>
		/// Written only through the out parameter of EvaluateCalculationAndFormula in
		/// ReCalcQuantity. Validation reads it to choose between the zero-quantity and
		/// undefined-variable prompts.
		/// </summary>
		private bool _missingSupplied;
		/// <summary>
		/// Armed by SetPadData. When true, moving to another item first runs an automatic
		/// background save of the current one. OK, Cancel and the automatic save itself clear it.
		/// </summary>
		private bool _checkForSavePrevious;
		/// <summary>
		/// Copy of the group marks taken when the item was loaded. The automatic save restores it
		/// for the duration of the submit, so the previous item is written back to the group it
		/// came from.
		/// </summary>
		private GroupMarks _prevGroupMarks;
		private bool _isAttachmentsVisible;
		private bool _isAttachmentsEnabled;
		private bool _isOkEnabled;
		private bool _userClickedCancelButton;
		private bool _isCategoryEnabled;
		/// <summary>
		/// Re-entrancy guard for ChangeCategoryAsync. A call made while it is set returns without
		/// ever invoking its callback.
		/// </summary>
		private bool _catChanging;
		private BatchObservableCollection<string> _selectorCollection;
		private bool _isActivitiesEnabled;
		private LegalActivity _selectedActivity;
		/// <summary>
		/// Re-entrancy guard for UpdatePriceFields. ChangeActivity also returns early while it is
		/// set, so loading variation data cannot trigger a nested activity change.
		/// </summary>
		private bool _updatingPriceFields;
		private bool _isVariationsVisible;
		private bool _isVariationsEnabled;
		private bool _isSelectVendorVisible;
		private bool _isSelectVendorEnabled;
		private bool _isDescriptionEnabled;
		private bool _isCalcMultiButtonVisible;
		private bool _isCalcMultiButtonEnabled;
		private bool _isCalcCalcBoxEnabled;
		private bool _isSketchOptionsVisible;
		private bool _isSketchOptionsEnabled;
		private string _calcQuantity;
		private bool _isCalcUnitEnabled;
		private bool _isUnitPriceEnabled;
		private string _unitPriceValue;
		private string _calcTotal;
		#endregion

		#region Nested Types
		/// <summary>
		/// Fields the view is asked to focus through the FocusField event. The same values are
		/// recorded in _lastFocusedItem.
		/// </summary>
		public enum FocusItem
		{
			Category = 0,
			Selector = 1,
			Description = 2,
			Activity = 3,
			CalcBox = 4,
			Unit = 5,
			Age = 6,
			CalcDepreciation = 7,
			CalcDepreciationAmount = 8
		}

		/// <summary>
		/// Supplied by the view; returns the text currently in the description box. It is invoked
		/// without a null check when focus leaves the description and when an item switch commits a
		/// pending description.
		/// </summary>
		public delegate string GetDescriptionFieldDelegate();
		#endregion

		#region Public Events

		public event Action<SalvageRetentionPresenter> OpenSalvageRetention;

		public event Action<CategorySLPresenter> OpenCategorySmartList;

		public event Action<EstimateSelectorSmartListPresenter> OpenSelectorSmartList;

		/// <summary>
		///     Used to open the ItemProperties dialog in the UI
		/// </summary>
		public event Action<ItemPropertiesPresenter> OpenItemProperties;

		public event Action<NotesEditorPresenter> OpenNotesEditor;

		/// <summary>
		///     Used to open the CalcUnitOfMeasureSL dialog in the UI
		/// </summary>
		public event Action<UnitOfMeasureSLPresenter> OpenCalcUnitOfMeasureSL;

		public event Action<FormulaPresenter> OpenFormulaView;

		public event Action<VariationSLPresenter> OpenVariationSLView;

		public event Action<ChooseItemFromRoomSLPresenter> OpenChooseItemFromRoomSLView;

		/// <summary>
		/// Arguments are the message, the extra "show again" text and a callback that receives the
		/// result and the message box model.
		/// </summary>
		public event Action<string, string, MessageBoxModel.MessageBoxDialogClosed> ShowShowWarningMessageWithShowAgainText;

		public event Action<string, string, MessageBoxModel.MessageBoxDialogClosed> ShowWarningMessageWithYesNo;

		public event Action<FocusItem> FocusField;

		public event Action CurrentItemCleared;

		public event Action OKClicked;

		public event Action CancelClicked;
		
		/// <summary>
		/// Raised after AcceptItem reports the updated IDs, and when a nested LineItemPadDialog
		/// closes.
		/// </summary>
		public event EventHandler<LineItemSavedEventArgs> LineItemSaved;
		#endregion

		#region Event Callers

		private void OnCurrentItemCleared()
		{
			if (CurrentItemCleared != null)
			{
				CurrentItemCleared();
			}
		}

		/// <summary>
		/// _lastFocusedItem is updated only when a FocusField handler is attached, so without a
		/// view the recorded focus does not move.
		/// </summary>
		private void OnFocusField(FocusItem focusItem)
		{
			if (FocusField != null)
			{	
				_lastFocusedItem = focusItem;

				FocusField(focusItem);
			}
		}

		/// <summary>
		/// Switching the logical focus to Description makes the DisplayDescription getter return
		/// the unexpanded model text, so the user edits the stored value and not the expanded one.
		/// </summary>
		public void FocusChangedToDescription()
		{	
			_lastFocusedItem = FocusItem.Description;

			OnChange("DisplayDescription");
		}

		/// <summary>
		/// Reads the typed text from the view, converts it to a real description for the current
		/// category and selector, and stores both forms. The logical focus is moved to CalcBox
		/// before OnChange, so the getter then returns the expanded description again. Nothing
		/// happens when no category is selected.
		/// </summary>
		public void FocusChangedFromDescription()
		{
			if(DisplayCategory != null)
			{
				string realDescription = GetDescriptionField();
				
				_lastFocusedItem = FocusItem.CalcBox;

				string realAct = Translator.ItemDescFromDisplay(DisplayCategory.Code, _model.RealSelector,
				                                                realDescription ?? string.Empty);

				ChangeDescription(realAct, realDescription);

				OnChange("DisplayDescription");
			}
		}

		/// <summary>
		/// Shared helper for the Open... events: passes the freshly built presenter to the handler,
		/// or drops it when no handler is attached.
		/// </summary>
		private static void OnOpenView<P>(P presenter, Action<P> open)
		{
			if (open != null) open(presenter);
		}


		#endregion

		#region Public Properties
		public int GetItemID()
		{
			return _model.ItemID;
		}

		/// <summary>
		/// Set by SubmitItem for the duration of a save. A second submit that sees it set returns
		/// at once.
		/// </summary>
		public bool IsLineItemBusy
		{
			get
			{
				return _isLineItemBusy;
			}
			set
			{
				_isLineItemBusy = value;	
				OnChange("IsLineItemBusy");
			}
		}
		private bool _isLineItemBusy = false;

		public string LineItemBusyContent
		{
			get
			{
				return _lineItemBusyContent;
			}
			set
			{
				_lineItemBusyContent = value;
				OnChange("LineItemBusyContent");
			}
		}
		private string _lineItemBusyContent;
		
		public bool IsEnabled
		{
			get
			{
				return _isEnabled;
			}
			set
			{
				_isEnabled = value;
				OnChange("IsEnabled");
			}
		}

		/// <summary>
		/// Setter order: raise the dependent property changes, recompute every field state through
		/// SetFieldStatesPerField, then push the flag into both child presenters.
		/// </summary>
		public bool IsReadOnly {
			get{ return _model.IsReadOnly; }
			internal set {
				_model.IsReadOnly = value;
				OnChange("IsReadOnly");
				OnChange("IsOkVisible");
				OnChange("IsCancelVisible");
				OnChange("IsMiscEnabled");
				OnChange("IsCovComboEnabled");

				SetFieldStatesPerField();

				 LineItemPadExtraPresenter.SetReadOnly(IsReadOnly);
				DepreciationEditPresenter.IsReadOnly = IsReadOnly;				
			}
		}

		public bool IsLineItemPadVisible
		{
			get 
			{
				return _isLineItemPadVisible;
			}
			set 
			{
				this._isLineItemPadVisible = value;
				OnChange("IsLineItemPadVisible");
			}
		}

		private EDPL EstDataPriceList
		{
			get
			{
				return _model.EstDataPriceList;
			}
		}

		private EstData EstData
		{
			get
			{
				return _model.EstData;
			}
		}

		private IXm8State State
		{
			get
			{
				return _model.EstData.Xm8State;
			}
		}

		/// <summary>
		/// Converts codes and descriptions between their real (stored) and display forms. Every
		/// Display... property goes through it.
		/// </summary>
		private Translator Translator
		{
			get
			{
				return _model.EstData.Xm8State.Translator;
			}
		}

		public DuplicateItemDialog Dialog { get; set; }

		private bool IsInitializingData { get; set; }

		public LineItemPadExtraPresenter LineItemPadExtraPresenter { get; private set; }

		#endregion

		#region Cleanup
		/// <summary>
		/// Reverses the subscriptions made in the constructor and in InitializeCalcBoxes.
		/// _estimateDialogs must still be set when the YesNoQuestion handler is removed, so it is
		/// nulled only afterwards.
		/// </summary>
		public void Cleanup()
		{
			MiscCommand = null;
			SalvageRestoredCommand = null;
			AttachmentsCommand = null;
			RerunAssemblyCommand = null;
			OkCommand = null;
			CancelCommand = null;
			CategoryCommand = null;
			SelectorCommand = null;
			SelectVendorCommand = null;
			SketchOptionsCommand = null;
			VariationsCommand = null;
			CalcUnitCommand = null;
			CalcButtonCommand = null;
			UnitPriceCommand = null;
			CovAssociationsCommand = null;

			CalcBoxPresenter.ValueChanged -= HandleCalcBoxPresenterValueChanged;
			CalcBoxPresenter.CheckClick -= HandleCheckClicked;
			CalcBoxPresenter.YesNoQuestion -= _estimateDialogs.AskYesNoQuestion;
			_estimateDialogs = null;

			LineItemPadExtraPresenter.LineItemPadExtraDataUpdated -= SetTags;
			LineItemPadExtraPresenter.UnitPriceChanged -= UnitPriceChanged;

			_model.LineItemData.EditModeChanged -= LineItemPadExtraPresenter.OnEditModeChanged;
			_model.LineItemData.IsSummaryChanged -= LineItemPadExtraPresenter.OnIsSummaryChanged;

		}
		#endregion

		#region Initialization
		/// <summary>
		/// Both collections are created empty here. Units arrive asynchronously in
		/// OnGetUnitsComplete, which replaces RealUnitCollection with a new instance.
		/// </summary>
		private void PreloadLists()
		{
			SelectorCollection = new BatchObservableCollection<string>();
			RealUnitCollection = new ObservableCollection<string>();
			State.CoreTables.Lists.GetFilteredItemsAsync(ListsType.Units, OnGetUnitsComplete);
		}

		/// <summary>
		/// Formulas are offered only when CalcFormulas is available. The variable buttons depend on
		/// whether the project is metric and on extended-button availability. Both are translated
		/// to display form before the calc box model gets them.
		/// </summary>
		private void InitializeCalcBoxes()
		{
			Formulas formulas = null;
			if (State.IsAvailable(AvailableEnum.CalcFormulas))
			{
				formulas = Translator.CalcFormulaListToDisplay(Ixrerio.Data.ProjPLShared.Calculator.Formulas);
			}

			VarButtons varButtons = Ixrerio.Data.ProjPLShared.Calculator.GetVarButtons(((ProjectDoc) EstData).Info.IsMetric,
			                                                                       State.IsAvailable(AvailableEnum.CalcExtendedVarButtons));

			// The model bounds the calc box value to the range 0 to 1000.
			var calcBoxModel = new CalcBoxModel
				{
					Format = CalcBoxFormat.Default,
					MaxValue = 1000,
					MinValue = 0,
					VarButtons = Translator.VarButtonsToDisplay(varButtons),
					Formulas = formulas
				};

			CalcBoxPresenter = new CalcBoxPresenter(calcBoxModel) {Text = "0.0", ShowFormulaView = ShowFormulaView};

			ProjInfoDoc projInfoDoc = ((ProjectDoc) _model.EstDataPriceList.ED).Info;
			// Dialog helper keyed by profile and project code. Cleanup later detaches its
			// AskYesNoQuestion from the calc box.
			_estimateDialogs = EstimateDialogs.GetInstance(projInfoDoc.ProfileCode, projInfoDoc.ProjCode);

			CalcBoxPresenter.YesNoQuestion += _estimateDialogs.AskYesNoQuestion;
			CalcBoxPresenter.ValueChanged += HandleCalcBoxPresenterValueChanged;
			CalcBoxPresenter.CheckClick += HandleCheckClicked;
		}

		/// <summary>
		/// Supplies the calc box with the subroom list of the first marked group, or of group 0
		/// when no group is marked. The cancel argument is left untouched.
		/// </summary>
		private void HandleCheckClicked(object sender, CancelEventArgs e)
		{
			CalcBoxPresenter.ListData = _model.EstData.GetSubroomList(_model.GroupMarks.Count == 0 ? 0 : _model.GroupMarks[0]);
		}

		private void InitializeCommands()
		{
			MiscCommand = new RelayCommand(OnMiscCommand);
			SalvageRestoredCommand = new RelayCommand(OnSalvageRestoredCommand);
			AttachmentsCommand = new RelayCommand(OnAttachmentsCommand);
			RerunAssemblyCommand = new RelayCommand(OnRerunAssemblyCommand);
			OkCommand = new RelayCommand(OnOkCommand);
			CancelCommand = new RelayCommand(OnCancelCommand);
			CategoryCommand = new RelayCommand(OnCategoryCommand);
			SelectorCommand = new RelayCommand(OnSelectorCommand);
			SelectVendorCommand = new RelayCommand(OnSelectVendorCommand);
			SketchOptionsCommand = new RelayCommand(OnSketchOptionsCommand);
			VariationsCommand = new RelayCommand(OnVariationsCommand);
			CalcUnitCommand = new RelayCommand(OnCalcUnitCommand);
			CalcButtonCommand = new RelayCommand(OnCalcButtonCommand);
			UnitPriceCommand = new RelayCommand(OnUnitPriceCommand);
			CovAssociationsCommand = new RelayCommand(OnCovAssociationsCommand);
		}

		public override void Initialized()
		{
		}
		#endregion

		#region Pad Data
		/// <summary>
		/// The current item is checked for unsaved changes first. Only after that finishes is the
		/// new item inserted after prevID in the current group marks, its category selected, its
		/// activities rebuilt and the pad loaded.
		/// </summary>
		public void SetItemForInsert(TransferItemDoc itemToInsert, int prevID)
		{
			CheckForSavePreviousItemAsync(delegate
			{
				_model.LineItemData.InsertItem(_model.GroupMarks, prevID, itemToInsert);
				_model.SetSelectedCategory();
				SetActivities();
				SetPadData();
			});
		}

		/// <summary>
		/// Same sequence as SetItemForInsert, but it loads the existing item with the given ID.
		/// </summary>
		public void SetItemForModify(int itemID)
		{
			CheckForSavePreviousItemAsync(delegate
			{
				_model.LineItemData.ModifyItem(itemID);
				_model.SetSelectedCategory();
				SetActivities();
				SetPadData();
			});
		}

		/// <summary>
		/// Decides whether the item now on the pad must be saved before another item replaces it.
		/// It skips the save when checking is off, when there is no item, when category, selector
		/// or activity is empty, or when nothing changed since OldTransferItem. Otherwise it runs a
		/// background SubmitItem and calls OnFinished from its callback whatever the result. If a
		/// save is already running, SubmitItem never calls back, so OnFinished does not run either.
		/// </summary>
		public void CheckForSavePreviousItemAsync(Action OnFinished)
		{
			if (!_checkForSavePrevious)
			{
				OnFinished();
				return;
			}

			if (_model == null || _model.TransferItem == null)
			{
				OnFinished();
				return;
			}

			TransferItemDoc transferItemDoc = _model.TransferItem;
			if (transferItemDoc.Cat.Length == 0 || transferItemDoc.Sel.Length == 0 || transferItemDoc.Act.Length == 0)
			{
				OnFinished();
				return;
			}

			// The description box commits only when focus leaves it, so a description still being
			// typed is committed here; otherwise the comparison below would miss it.
			if (_lastFocusedItem == FocusItem.Description)
			{
				string dispDescription = GetDescriptionField();
				string realDescription = Translator.ItemDescFromDisplay(DisplayCategory.Code, _model.RealSelector, dispDescription);
				ChangeDescription(realDescription, dispDescription);
			}

			// Unchanged when Match with CompareAll reports no differing flags and the tags are
			// equal. In that case nothing is saved.
			if (_model.OldTransferItem != null &&
			    transferItemDoc.Match(_model.OldTransferItem, ItemFlags.CompareAll) == ItemFlags.None &&
			    transferItemDoc.Tags.Equals(_model.OldTransferItem.Tags))
			{
				OnFinished();
				return;
			}

			// The marks are copied because _model.GroupMarks is about to be swapped for the marks
			// captured at load time. The callback restores the current marks.
			var newGroupMarks = new GroupMarks(_model.GroupMarks);
			_model.GroupMarks = _prevGroupMarks;
			// Cleared before submitting, so a nested save check during this save returns at once
			// instead of saving again.
			_checkForSavePrevious = false;
			SubmitItem(true, delegate(bool success)
			{
				_model.GroupMarks = newGroupMarks;
				OnFinished();
			});
		}

		/// <summary>
		/// Pushes the model's TransferItem into every pad field. It validates the category, sets
		/// selector, activity, description and unit, evaluates the stored calculation, then
		/// rebuilds depreciation, field states, the coverage list, vendor, replacement, PWI and
		/// item-property state and the extra pad. It also arms the automatic save and snapshots the
		/// group marks used by that save.
		/// </summary>
		public void SetPadData()
		{
			if (_settingPadData) return;

			_model.SummaryReplacesIDs = null;
			_settingPadData = true;
			_checkForSavePrevious = true;
			_prevGroupMarks = new GroupMarks(_model.GroupMarks);
			SetCalculationOptionsVisibility(_model.AllCalcSame);
			_missingSupplied = false;

			ValidateCategoryFieldAsync(delegate
			{
				_model.RealSelector = _model.TransferItem.Sel;
				// The selector comes from the stored item, so it is treated as valid without a
				// lookup.
				_model.LinStates.SelIsValid = true;

				string realCatCode = DisplayCategory == null ? string.Empty : DisplayCategory.Code;
				string displayDescription = Translator.ItemDescToDisplay(realCatCode, _model.RealSelector, _model.TransferItem.Desc);
				// When the translated item description equals the category description, the
				// category's own display translation is used instead.
				if (_model.TransferItem.CatDoc.Desc == displayDescription)
				{
					displayDescription = Translator.CatDescToDisplay(realCatCode, _model.TransferItem.CatDoc.Desc);
				}

				SetActivity();
				ChangeActivity(_model.TransferItem.Act);
				ChangeDescription(_model.TransferItem.Desc, displayDescription);
				ChangeUnit(_model.TransferItem.Unit);

				// calcOnly is true and userEntered is false: the calc box text is rewritten from
				// the stored calculation with change events suppressed, so
				// HandleCalcBoxPresenterValueChanged does not start a second load.
				ChangeCalculationAsync(_model.TransferItem.Calc, true, false, delegate(bool success)
				{
					// A stored calculation that fails to evaluate is dropped: quantity 0, empty
					// Calc, and focus sent to the calc box so the user can enter a new one.
					if (!success)
					{
						string error;
						ChangeQuantity(0, out error);
						_model.TransferItem.Calc = string.Empty;
						OnFocusField(FocusItem.CalcBox);
					}

					// Binds the calc box's variable evaluation to the first marked group (0 when
					// none is marked) and to the current item ID.
					var evalData = new EvalEstDataTranslated(EstData, _model.GroupMarks.Count == 0 ? 0 : _model.GroupMarks[0], _model.ItemID);
					CalcBoxPresenter.SetEvalHandler(evalData.Handler);

					ChangeDepreciation();
					SetInitialFieldStates();

					int knownCoverageID;
					int knownSubLimitCoverageID;
					// Coverage IDs are resolved from the item before the list is rebuilt, so
					// SetCoverageList can select the matching row.
					_model.EstData.ResolveCoverageIDs(_model.TransferItem, false, out knownCoverageID, out knownSubLimitCoverageID);
					SetCoverageList(knownCoverageID, knownSubLimitCoverageID);

					SetVendorItemLinkVisibility();
					IsCovReplacementChecked = _model.TransferItem.MarkedForReplacement;
					IsCovIfIncurredChecked = _model.TransferItem.PaidIfIncurred;
					SetItemPropVisibility();

					LineItemPadExtraPresenter.SetLineItemExtraPadData(_model.UseTags, _model.TransferItem, EstData);

					OnChange(PROPERTY_DISPLAY_SELECTOR);
					OnChange("DisplayCategory");
					// Only here, at the end of the innermost callback, does SetPadData accept new
					// calls again.
					_settingPadData = false;
				});
			});
		}

		/// <summary>
		/// CheckForVariations runs before SetFieldStatesPerField, so a read-only or
		/// sketch-algorithm item ends with Variations hidden even when variations exist.
		/// </summary>
		public void SetInitialFieldStates()
		{
			IsSelectVendorVisible = false;
			CheckForVariations();
			SetFieldStatesPerField();
		}

		/// <summary>
		/// Raises each dependent section's change notifications. OK is enabled only when the
		/// selector is not empty and the pad is not read-only.
		/// </summary>
		private void SetAllFields()
		{
			OnChange(PROPERTY_CALC_DISPLAY_UNIT);
			OnChange("MiscEnabled");
			SetActivity();
			SetCoverage();
			SetDepreciation();
			SetAssociations();
			SetPayedWhenIncurred();
			SetReplacement();
			SetSalvageRestored();
			SetAttachment();
			IsOkEnabled = !_model.LinStates.SelIsEmpty && !IsReadOnly;
		}

		/// <summary>
		/// Recomputes the enable state of each field from two facts: whether a selector is set and
		/// whether the pad is editable. Unit price is enabled whenever a selector is set, even in
		/// read-only mode. The method ends with SetAllFields, so every section is notified.
		/// </summary>
		private void SetFieldStatesPerField()
		{
			if (_model.IsReadOnly || _model.SketchAlgorithmCreated)
			{
				IsVariationsVisible = false;
			}

			bool selIsEmpty = _model.RealSelector.Length == 0;
			bool isEditable = !IsReadOnly;

			IsSelectVendorEnabled = isEditable;
			IsDescriptionEnabled = !selIsEmpty && isEditable;
			IsCalcCalcBoxEnabled = !selIsEmpty && isEditable;
			IsCalcMultiButtonEnabled = !selIsEmpty && isEditable;
			IsCalcUnitEnabled = !selIsEmpty && isEditable;
			IsUnitPriceEnabled = !selIsEmpty;

			LineItemPadExtraPresenter.Visible = !selIsEmpty;
			LineItemPadExtraPresenter.DepreciationVisible = _model.DepreciationAvailable && !_model.IsSummary;

			TransferItemDoc transferItemDoc = _model.TransferItem;
			if (_model.UseTags && !_model.IsSummary)
			{
				LineItemPadExtraPresenter.TagsVisible = !selIsEmpty;
			}
			else
			{
				LineItemPadExtraPresenter.TagsVisible = false;
			}

			// Modifying a row whose type is not TransferItemType.Item locks category and selector;
			// only line items can be re-coded in Modify mode.
			bool modifyingNonLine = transferItemDoc.Type != Jalterel.Core.Project.TransferItemType.Item && _model.Mode == EditMode.Modify;
			IsCategoryEnabled = !modifyingNonLine;
			OnChange("IsMiscEnabled");

			// The selector is also locked for the MIL category code unless it was last set from
			// autocomplete.
			if (!isEditable || modifyingNonLine ||
			    (!SelectorLastChangedFromAutoComplete && transferItemDoc.Cat == MiscStrings.MILCategoryCode))
			{
				IsSelectorEnabled = false;
			}
			else
			{
				IsSelectorEnabled = true;
			}

			SetAllFields();
		}

		/// <summary>
		/// The previous item is cloned into OldTransferItem so change detection and the fill
		/// methods can compare against it. TransferItem and StartingTransferItem get the same
		/// instance. Validation and the duplicate check compare against StartingTransferItem.
		/// </summary>
		public void ChangeLineItem(TransferItemDoc transferItemDoc)
		{
			if (_model.TransferItem != null)
			{
				_model.OldTransferItem = _model.TransferItem.Clone();
			}
			_model.TransferItem = transferItemDoc;
			_model.StartingTransferItem = transferItemDoc;
			_model.Mode = EditMode.Modify;
			_model.SetSelectedCategory();
			SetPadData();
		}
		#endregion

		#region Attachments

		public bool IsAttachmentsVisible
		{
			get
			{
				return _isAttachmentsVisible;
			}
			set
			{
				_isAttachmentsVisible = value;
				OnChange("IsAttachmentsVisible");
			}
		}

		public bool IsAttachmentsEnabled
		{
			get
			{
				return _isAttachmentsEnabled;
			}
			set
			{ 
				_isAttachmentsEnabled = value;
				OnChange("IsAttachmentsEnabled");
			}
		}

		public RelayCommandBase AttachmentsCommand { get; private set; }

		public int CurrentIDBeforeInsertion { get; set; }

		public void OnAttachmentsCommand()
		{
			SubmitItem(true, OpenNotesEditorAfterSubmit);
		}

		/// <summary>
		/// Attachments need: not a summary, not created from a sketch, attachments turned on in the
		/// project settings, and an estimate that is not in read-only status. In sketch mode there
		/// must also be no category code. The button stays visible for every non-summary item, even
		/// when disabled.
		/// </summary>
		private void SetAttachment()
		{
			IsAttachmentsEnabled = !_model.IsSummary && !_model.CreatedFromSketch &&
			                       ((ProjectDoc) EstData).Setting.ShowAttachments && !EstData.IsReadOnlyStatus() && (!_isSketch || DisplayCategory == null || string.IsNullOrWhiteSpace(DisplayCategory.Code));

			IsAttachmentsVisible = !_model.IsSummary;
		}
		#endregion

		#region Salvage/Restored
		/// <summary>
		/// Shown only when salvage credit is available, the item is not a summary, the project's
		/// salvage option is RefundUpg and the item is not a credit item.
		/// </summary>
		public bool IsSalvageRestoredVisible
		{
			get
			{
				if(!State.IsAvailable(AvailableEnum.SalvageCredit)) return false;
				if(_model.IsSummary) return false;
				if (((ProjectDoc) EstData).Prm.SalvageOption != SalvageOptionEnum.RefundUpg) return false;
				if(_model.TransferItem.CreditItem) return false;
				return true;
			}
		}

		/// <summary>
		/// Also needs a complete item (category, selector, activity), an activity that Act.IsPartOf
		/// finds "M" in, an item that is not an upgrade, and PWI unchecked. Checking PWI therefore
		/// disables it; the PWI setter raises its change for that reason.
		/// </summary>
		public bool IsSalvageRestoredEnabled
		{
			get
			{
				if(!IsSalvageRestoredVisible) return false;
				var transfer = _model.TransferItem;
				if(transfer.Cat.Length==0 || transfer.Sel.Length==0 || transfer.Act.Length==0) return false;
				if(!Act.IsPartOf(transfer.Act,"M")) return false;
				if(ItemDoc.IsUpgradeItem(transfer.Availability)) return false;
				if(IsCovIfIncurredChecked) return false;
				return true;
			}
		}
		public RelayCommandBase SalvageRestoredCommand { get; private set; }

		/// <summary>
		/// The dialog edits the TransferItem it is given. The PWI enabled state is re-raised on
		/// close, and only when the pad is editable.
		/// </summary>
		public void OnSalvageRestoredCommand()
		{
			TransferItemDoc transferItemDoc = _model.TransferItem;
			var salvageRetentionModel = new SalvageRetentionModel(_model.EstData, transferItemDoc, _model.IsReadOnly);
			var salvageRestoredPresenter = new SalvageRetentionPresenter(salvageRetentionModel);
			if(!IsReadOnly)
            	salvageRestoredPresenter.WindowClosedEvent += delegate(SalvageRetentionModel m) {
				OnChange("IsCovIfIncurredEnabled");
			};
            OnOpenView(salvageRestoredPresenter, OpenSalvageRetention);
		}

		private void SetSalvageRestored()
		{
			OnChange("IsSalvageRestoredVisible");
			OnChange("IsSalvageRestoredEnabled");
		}
		#endregion

		#region Rerun Assembly
		public bool IsRerunAssemblyVisible { get; set; }

		public bool IsRerunAssemblyEnabled { get; set; }

		public RelayCommandBase RerunAssemblyCommand { get; set; }

		public void OnRerunAssemblyCommand()
		{
		}
		#endregion

		#region Misc.
		public bool IsMiscVisible
		{
			get
			{
				return true;
			}
		}

		public bool IsMiscEnabled
		{
			get
			{
				// Disabled when the selector already shows the misc code, for sketch-algorithm or
				// read-only items, and when the category is locked.
				if (DisplaySelector == Translator.MiscSelCodeToDisplay || _model.SketchAlgorithmCreated || _model.IsReadOnly || !IsCategoryEnabled)
				{
					return false;
				}
				return true;
			}
		}

		public RelayCommandBase MiscCommand { get; private set; }

		/// <summary>
		/// With no category set, the price list first supplies a default category code and coverage
		/// ID for the first marked group and the previous item. The misc flow continues only if
		/// that lookup succeeds; a failed lookup leaves the pad as it was.
		/// </summary>
		public void OnMiscCommand()
		{
			if (_model.LinStates.CatIsEmpty)
			{
				var edpl = EstDataPriceList;
				int grpID = _model.GroupMarks.Count == 0 ? 0 : _model.GroupMarks[0];
				int prevItemID = _model.PreviousItemID;
				LabelFilters filter = ((EstimateDoc) EstData).UI.LINLabelFilter;
                edpl.GetDefaultCatCodeAsync(grpID, prevItemID, filter, delegate(bool success, string realCatCode, int covID)
                {
                    if (success)
                    {
                        CategoryInfo catInfo = CategoryCollection.FirstOrDefault(ci => ci.Code == realCatCode);
                        _model.TransferItem.KnownCoverageID = covID;
                        ChangeCategoryAsync(catInfo, FinishMiscellaneousItemProcess);
                        OnChange("DisplayCategory");
                    }
    
                });
			}
			else
			{
				FinishMiscellaneousItemProcess();
			}
            
		}

		/// <summary>
		/// If a selector other than misc is already set, the user must confirm the replacement
		/// before MISC is applied. With no selector, or misc already shown, the selector is marked
		/// valid and MISC is applied directly.
		/// </summary>
		private void FinishMiscellaneousItemProcess(bool success = true)
		{
			if(!success) return;
			OnChange("DisplayCategory");
			if (!String.IsNullOrEmpty(DisplaySelector) && DisplaySelector != Translator.MiscSelCodeToDisplay)
			{
				ProjInfoDoc projInfoDoc = ((ProjectDoc) _model.EstDataPriceList.ED).Info;
				string profileCode = projInfoDoc.ProfileCode;
				string projCode = projInfoDoc.ProjCode;
				EstimateDialogs estimateDialogs = EstimateDialogs.GetInstance(profileCode, projCode);
				string message = RS.EWD2_REPLACE_WITH_MISC;
				
				estimateDialogs.AskYesNoQuestion(message, delegate(bool allowChange)
				                                          {
				                                          	if (allowChange)
				                                          	{
				                                          		ChangeSelectorAsync("MISC",
				                                          		                    SetMiscAfterChangingSelector);
				                                          	}
				                                          });
			}
			else
			{
				
				_model.LinStates.SelIsValid = true;
				ChangeSelectorAsync("MISC", SetMiscAfterChangingSelector);
			}
		}

		private void SetMiscAfterChangingSelector(bool success)
		{
			if (success)
			{
				SetMiscAsync(FinishedSettingMisc);
			}
		}

		/// <summary>
		/// Runs after the misc fill. It refreshes the selector and Misc button and moves focus to
		/// the selector field, so it overrides the Activity focus that SetMiscAsync just set.
		/// </summary>
		private void FinishedSettingMisc()
		{	
			OnChange(PROPERTY_DISPLAY_SELECTOR);
			OnChange("IsMiscEnabled");
			OnFocusField(FocusItem.Selector);
		}

		private void SetMiscAsync([NotNull] Action onComplete)
		{
			SetMiscAsync(false, onComplete);
		}

		/// <summary>
		/// Sets the real selector to the misc code, rebuilds the item as a misc item, then
		/// refreshes variations and field states. partMILMisc suppresses the move to the Activity
		/// field so the caller can choose the focus.
		/// </summary>
		private void SetMiscAsync(bool partMILMisc, [NotNull] Action onComplete)
		{
			_model.RealSelector = Translator.MiscStrFromDisplay(Translator.MiscSelCodeToDisplay);
			OnChange(PROPERTY_DISPLAY_SELECTOR);
			FillFromMiscSelectorAsync(delegate
			                          {
			                          	CheckForVariations();
			                          	SetFieldStatesPerField();

			                          	if (!partMILMisc)
			                          	{
			                          		OnFocusField(FocusItem.Activity);
			                          	}

			                          	SysAction.RunAction(onComplete);
			                          });
		}

		/// <summary>
		/// Replaces the model's TransferItem with a newly built misc item for the current category.
		/// It keeps the category document and uses the category description as the item
		/// description. It then applies the default activity, calculation "1", the default unit and
		/// the default coverage for the group.
		/// </summary>
		private void FillFromMiscSelectorAsync([NotNull] Action onComplete)
		{
			TransferCategoryDoc transferCatDoc = _model.TransferItem.CatDoc;

			var transferItemDoc = TransferItemDoc.Create();

			TransferItemDoc.MiscItem(((ProjectDoc) EstData).Info.LastModifiedUser, ((ProjectDoc) EstData).Info.User, transferItemDoc,
			                         doc => EstData.FillMiscTransferItem(doc, EstData.EstItemsGroupMarks[0], false),
			                         EstDataPriceList.PL,
			                         transferCatDoc.Code, "MISC");

            if (((ProjectDoc) EstData).Info.IsFemaFlood)
                EstData.UpdateTransferItemForFemaFloodCatDefaults(transferItemDoc);

			transferItemDoc.Desc = _model.TransferItem.CatDoc.Desc;
			transferItemDoc.CatDoc = transferCatDoc;

			_model.TransferItem = transferItemDoc;

			SetActivityToDefault();

			// Calculation "1" is applied as a stored value (calcOnly, not user entered), so the
			// calc box shows it without triggering validation.
			ChangeCalculationAsync("1", true, false, delegate(bool success)
			{
				ChangeUnit(MiscStrings.DefaultUnitString);

				MaintainUpgradeCoverage(false);

				_model.TransferItem.SetDefaultCoverage(State, (ProjectDoc) _model.EstData, _model.GetGroupIDForCoverageDefault());

				// due to the misc logic, we need to combine previous defaults for certain misc selectors
				if (_model.OldTransferItem != null)
				{
					// In Modify mode, or in Insert mode once a selector has been entered, values
					// from the previous item are merged in. Modify mode also keeps its reference
					// IDs, so the save updates the same row and summary instead of creating new
					// ones.
					if (_model.Mode != EditMode.Insert || _editIsPastSel)
					{
						_model.TransferItem.CombineItemsFromSel(_model.OldTransferItem);
						if (_model.Mode == EditMode.Modify)
						{
							_model.TransferItem.RefItemID = _model.OldTransferItem.RefItemID;
							_model.TransferItem.RefSumItemID = _model.OldTransferItem.RefSumItemID;
						}
					}
				}
				int knownCoverageID;
                int knownSubLimitCoverageID;
                _model.EstData.ResolveCoverageIDs(_model.TransferItem, false, out knownCoverageID, out knownSubLimitCoverageID);
				ChangeCoverage(knownCoverageID, knownSubLimitCoverageID);

				SysAction.RunAction(onComplete);
			});
	    }

		#endregion

		#region OK

		/// <summary>
		/// Continuous add mode labels the button Add instead of OK.
		/// </summary>
		public string OkContent
		{
			get
			{
				return (_model.IsContinousAddMode ? RS.GENERIC_ADD_BUTTON : RS.GENERIC_OK_BUTTON);
			}
		}

		public bool IsOkEnabled
		{
			get
			{
				return _isOkEnabled;
			}
			set
			{
				_isOkEnabled = value;
				OnChange("IsOkEnabled");
			}
		}

		public bool IsOkVisible
		{
			get
			{
				return !(_model.IsReadOnly);
			}
		}

		public RelayCommandBase OkCommand { get; set; }

		/// <summary>
		/// The automatic save is turned off first, because the OK path either saves directly or
		/// does not save at all. OKClicked is raised whenever SubmitItem calls back, whatever the
		/// success value. SubmitItem calls back with false for an invalid category or unit even on
		/// this path.
		/// </summary>
		public void OnOkCommand()
		{
			_checkForSavePrevious = false;
			Action<bool> onSubmitComplete = (bool success) => { 
					SysAction.RunAction(OKClicked);
			};

			// In SketchNoSave mode nothing is written to the estimate. With tags in use, a
			// duplicate check runs first and the tag cache is saved before OKClicked. If the user
			// answers No to the duplicate warning, OKClicked is not raised and the pad stays open.
			if(!_model.SketchNoSave)
			{
				SubmitItem(false, onSubmitComplete);
				return;
			}

			if (_model.UseTags)
			{
				TransferItemDoc transferDoc = _model.TransferItem;
				TransferItemDoc startDoc = _model.StartingTransferItem;


				_model.EstDataPriceList.TestNotDuplicateItem(transferDoc.Cat, transferDoc.Sel, 
				                                             transferDoc.Act, _model.LinFlags, 
				                                             startDoc.Cat, startDoc.Sel, 
				                                             _model.GroupMarks, transferDoc, 

				 noDuplicates =>
				 {
				 	if (noDuplicates)
				 	{
				 		LineItemPadExtraPresenter.SaveTagCacheAsync(_model.TransferItem, () => SysAction.RunAction(onSubmitComplete, true));
				 	}
				 }, 
				 (edpl, duplicateObj, duplicateCheck) =>
				 {
				 	if (ShowWarningMessageWithYesNo != null)
				 	{
				 		ShowWarningMessageWithYesNo(duplicateObj.WarningMessage, "", delegate(Result result, MessageBoxModel messageBoxModel)
				 		{
				 			if (result == Result.Yes)
				 			{
				 				LineItemPadExtraPresenter.SaveTagCacheAsync(_model.TransferItem, () => SysAction.RunAction(onSubmitComplete, true));
				 			}
				 		});
				 	}
				 }, false);
				return;
			}

			SysAction.RunAction(onSubmitComplete, true);
		}

		/// <summary>
		/// Validates and saves the pad item. noUIEvents suppresses dialogs, focus moves and
		/// clearing, for saves that run in the background. onComplete gets false on an invalid
		/// category or unit, and for a background save on failed validation. A save already in
		/// progress returns without calling onComplete at all.
		/// </summary>
		private void SubmitItem(bool noUIEvents, Action<bool> onComplete)
		{
			if (!_model.LinStates.CatIsValid)
			{
				if (!noUIEvents) OnCategoryCommand();
				SysAction.RunAction(onComplete, false);
				return;
			}

            if (!ValidateUnitField(_model.RealUnit))
            {
				if (!noUIEvents) OnCalcUnitCommand();
				SysAction.RunAction(onComplete, false);
				return;
			}
			// A save is already running. For a user-driven submit the pad is cleared and focus
			// returns to Category; onComplete is not called in either case.
			if (IsLineItemBusy)
			{
				if (!noUIEvents)
				{
					ClearPadData(true);
					SetFocusToCategory();
				}

				return;
			}
			IsLineItemBusy = true;

			Action savePadDataAction = delegate()
                {
                    // A quantity of 0 with a calculation ending in ':' is flagged as NaN, so
                    // validation re-evaluates the calculation instead of accepting the zero.
                    if (SysMath.CompareDoubles(_model.TransferItem.Qty, 0) == 0 && RealCalculation.EndsWith(":"))
                        _model.LinStates.QtyIsNaN = true;

                    ValidateLineItemPadAsync(delegate(bool validated, CancelEventArgs e)
                    {
                        if (validated == false)
                        {
                            // Cancel is set only by the age, depreciation and NaN-quantity checks.
                            // Such a failure cancels the pad and discards the edits instead of
                            // leaving them for correction.
                            if (e.Cancel)
                            {
                                OnCancelCommand();
                            }
                            // A background save (leaving the item, attachments) goes on with false;
                            // the OK button's save keeps the pad open so the user can fix the item.
                            if (noUIEvents) SysAction.RunAction(onComplete, false);
                        }
                        else
                        {
                            // Captured before AcceptItem, so the LineItemSaved arguments carry the
                            // item ID the pad held when the save started.
                            var oldSummaryIds = new List<int>(){_model.LineItemData.ItemID};
                            _model.LineItemData.AcceptItem(false, updatedIds =>
                                {
                                    //Send Event
                                    EventHandler<LineItemSavedEventArgs> handler = LineItemSaved;
                                    if (handler != null)
                                    {
                                        var args = new LineItemSavedEventArgs(updatedIds, _model.Mode, oldSummaryIds);
                                        handler(this, args);
                                    }
                                    if (!noUIEvents)
                                    {
                                        ClearPadData(true);
                                        SetFocusToCategory();
                                    }
                                }, false, false, true, false);
                            // onComplete(true) runs right after the AcceptItem call returns; it
                            // does not wait for the AcceptItem callback that raises LineItemSaved.
                            _editIsPastSel = false;
                            SysAction.RunAction(onComplete, true);
                        }

                        // The busy flag is released on both the valid and the invalid branch,
                        // after the validation callback has run.
                        IsLineItemBusy = false;
                        LineItemPadExtraPresenter.RefreshContentIfChanged(_model.TransferItem);
                    });
                };

			// With tags in use, the tag cache is saved first and validation and the save run from
			// its callback.
			if (_model.UseTags)
			{
                LineItemPadExtraPresenter.SaveTagCacheAsync(_model.TransferItem, savePadDataAction );
			}
			else
			{
				savePadDataAction();
			}
		}

		private void ValidateLineItemPadAsync(Action<bool, CancelEventArgs> onValidatedLineItemPad)
		{
			var cancelEventArgs = new CancelEventArgs {Cancel = false};

			// A missing category, selector or unit fails validation with Cancel false, so the pad
			// stays open.
			if (DisplayCategory == null || String.IsNullOrEmpty(DisplaySelector)
				|| String.IsNullOrEmpty(CalcDisplayUnit))
			{
				onValidatedLineItemPad(false, cancelEventArgs);
				return;
			}
            FinishValidateLineItemAsync(cancelEventArgs, onValidatedLineItemPad);
		}

		private void FinishValidateLineItemAsync([NotNull] CancelEventArgs e, [NotNull] Action<bool, CancelEventArgs> onValidatedLineItemPad)
		{
			// Calc-box change events are suppressed during validation, because re-evaluating may
			// rewrite the calc box text. Each path clears the flag again, the valid path inside
			// FinishValidateLineItemAsyncCalcIsValid.
			_model.LinStates.CalcSuppressChangedEvent = true;
			if (!_model.LinStates.CalcIsValid)
			{
                ValidateCalculationFieldAsync(success =>
                {
                    if (!success)
                    {
                        _model.LinStates.CalcSuppressChangedEvent = false;
                        
                        DoCalcErrorMsg();

                        SysAction.RunAction(onValidatedLineItemPad, false, e);
					    return;
                    }
                    FinishValidateLineItemAsyncCalcIsValid(e, onValidatedLineItemPad);
                });
			}
            else
            {
                FinishValidateLineItemAsyncCalcIsValid(e, onValidatedLineItemPad);
            }
		}

		/// <summary>
		/// Runs the checks in a fixed order: age, depreciation, a re-evaluation when the quantity
		/// is NaN, acceptance of the sketch default calculation, the zero-quantity or
		/// undefined-variable prompt, and finally a pending depreciation warning. The first failing
		/// check reports false and stops the chain.
		/// </summary>
		private void FinishValidateLineItemAsyncCalcIsValid([NotNull] CancelEventArgs e, [NotNull] Action<bool, CancelEventArgs> onValidatedLineItemPad)
		{
			ProjInfoDoc projInfoDoc = ((ProjectDoc) _model.EstDataPriceList.ED).Info;
			string profileCode = projInfoDoc.ProfileCode;
			string projCode = projInfoDoc.ProjCode;
			EstimateDialogs estimateDialogs = EstimateDialogs.GetInstance(profileCode, projCode);

			_model.LinStates.CalcSuppressChangedEvent = false;

			DepreciationEditPresenter.ValidateAgeAndDepreciation();
			if (!_model.LinStates.AgeIsValid)
			{
				estimateDialogs.SendWarning(_model.LinStates.AgeErrorString);
				OnFocusField(FocusItem.Age);
				e.Cancel = true;
				SysAction.RunAction(onValidatedLineItemPad, false, e);
				return;
			}
			if (!_model.LinStates.DeprecIsValid)
			{
				estimateDialogs.SendWarning(_model.LinStates.DeprecErrorString);
				e.Cancel = true;
				SysAction.RunAction(onValidatedLineItemPad, false, e);
				return;
			}
			// The quantity is re-checked first; the rest of the method runs only once the re-check
			// succeeds, otherwise a single failing result is reported.
			if (_model.LinStates.QtyIsNaN)
			{
				ValidateCalculationFieldAsync(success =>
				    {
				        if (success && !_model.LinStates.QtyIsNaN)
				        {
				            FinishValidateLineItemAsyncCalcIsValid(e, onValidatedLineItemPad);
				            return;
				        }

				        e.Cancel = true;
				        SysAction.RunAction(onValidatedLineItemPad, false, e);
				    });
				return;
			}

			double qty = _model.TransferItem.Qty;

			// The flag named noCovOverride is bit 64 of LinFlags. In Modify mode it forces the
			// zero-quantity prompt even when the calculation is unchanged.
			bool noCovOverride = ((int) _model.LinFlags & 64) != 0;

			// RS.DEFAULT is the calculation FillFromDefaultVariation sets in sketch pads outside
			// add mode. It is accepted without the zero-quantity prompt.
			if (_model.TransferItem.Calc == RS.DEFAULT)
			{
                SysAction.RunAction(onValidatedLineItemPad, true, e);
				return;
			}

			// The prompt applies to inserts, and to modifications where the calculation changed or
			// the noCovOverride bit is set.
			if (_model.Mode == EditMode.Insert ||
				(_model.Mode != EditMode.Insert &&
				(noCovOverride || _model.TransferItem.Calc != _model.StartingTransferItem.Calc)))
			{
				// Quantity 0 triggers the prompt unless the calculation is FLR_RPL or FLR_RMV;
				// undefined variables always trigger it. Outside any group (no group marks) the
				// item is accepted without asking.
				if ((SysMath.CompareDoubles(qty, 0.0) == 0 && _model.TransferItem.Calc != "FLR_RPL" &&
				     SysMath.CompareDoubles(qty, 0.0) == 0 && _model.TransferItem.Calc != "FLR_RMV") || _missingSupplied)
				{
					if (_model.GroupMarks.Count > 0)
					{
						// Message choice, for example: quantity 0 with missing variables gives
						// EWD2_CALC_QUANT_0; quantity 5 with missing variables gives
						// EWD2_UNDEFINED_VARS; quantity 0 from calculation "0" gives
						// EWD2_CALC_QUANT_0_SAVE.
						string message;
						if (_missingSupplied && SysMath.CompareDoubles(qty, 0.0) == 0)
						{
							message = RS.EWD2_CALC_QUANT_0;
						}
						else if (_missingSupplied)
						{
							message = RS.EWD2_UNDEFINED_VARS;
						}
						else
						{
							message = RS.EWD2_CALC_QUANT_0_SAVE;
						}

                        // The second button is the default. Answering No fails validation without
                        // Cancel, so the pad stays open for correction.
                        estimateDialogs.AskYesNoQuestion(message, DefaultButton.Button2, delegate(bool isYes)
                        {   
                            if (!isYes)
                            {
                                SysAction.RunAction(onValidatedLineItemPad, false, e);
                                return;
                            }
                            if (_model.LinStates.DeprecIsWarning)
                            {
                                estimateDialogs.SendWarning(_model.LinStates.DeprecWarningString);
                                _model.LinStates.DeprecIsWarning = false;
                                _model.LinStates.DeprecWarningString = string.Empty;
                            }
                            SysAction.RunAction(onValidatedLineItemPad, true, e);
                        });
						return;
					}
				}
			}

			// A pending depreciation warning is shown once and then cleared, so it does not repeat
			// on the next save.
			if (_model.LinStates.DeprecIsWarning)
			{
				estimateDialogs.SendWarning(_model.LinStates.DeprecWarningString);
				_model.LinStates.DeprecIsWarning = false;
				_model.LinStates.DeprecWarningString = string.Empty;
			}
            SysAction.RunAction(onValidatedLineItemPad, true, e);
		}
		#endregion

		#region Cancel

		public string CancelContent
		{
			get
			{
				// Continuous add mode labels the button Close instead of Cancel.
				return (_model.IsContinousAddMode ? RS.GENERIC_CLOSE_BUTTON : RS.GENERIC_CANCEL_BUTTON);
			}
		}

		public bool IsCancelVisible
		{
			get
			{
				// While bit 16 of LinFlags is clear, visibility follows read-only mode. While it
				// is set, the last cached value is kept, which starts as true.
				if (((int) _model.LinFlags & 16) == 0)
				{
					_isCancelVisible = !_model.IsReadOnly;
				}
				return _isCancelVisible;
			}
		}

		public RelayCommandBase CancelCommand { get; set; }

		public void OnCancelCommand()
		{
			// Clearing the flag first makes the following ClearPadData discard the edits instead
			// of saving them.
			_checkForSavePrevious = false;
			ClearPadData(true);
			if (CancelClicked != null)
			{
				CancelClicked();
			}
		}

        /// <summary>
        /// Runs the save check first. It then resets the pad to a blank insert after the previous
        /// item in the estimate's group marks and reloads it. OldTransferItem is replaced with an
        /// empty item, so the next change check compares against a blank item.
        /// </summary>
        public void ClearPadData(bool fireEvent)
		{
			CheckForSavePreviousItemAsync(delegate()
                                          {
                                              _model.OldTransferItem = TransferItemDoc.Create();
                                              _model.ResetGenItem();
                                              // Goes through the DisplayCategory setter; if a
                                              // category was set it changes to null through
                                              // ChangeCategoryAsync.
                                              DisplayCategory = null;
                                              _selectorCollection.Clear();
                                              _editIsPastSel = false;

                                              _model.LineItemData.InsertItem(EstData.EstItemsGroupMarks, _model.LineItemData.PreviousItemID, null);
                                              SetPadData();

                                              if (fireEvent)
                                                  OnCurrentItemCleared();

                                              OnChange(PROPERTY_DISPLAY_SELECTOR);
                                              OnChange("IsOkEnabled");
                                              OnFocusField(FocusItem.Category);
                                          });
		}

		public void SetFocusToCategory()
		{
			OnFocusField(FocusItem.Category);
		}
		#endregion

		#region Category
		public bool IsCategoryEnabled
		{
			get
			{
				// Read-only mode overrides the stored flag, so the getter can return false while
				// _isCategoryEnabled is true.
				return _isCategoryEnabled && !IsReadOnly;
			}
			set
			{
				_isCategoryEnabled = value;
				OnChange("IsCategoryEnabled");
			}
		}

		public void SetFocusToSelector()
		{
			OnFocusField(FocusItem.Selector);
		}

		public bool CategoryLastChangedFromAutoComplete { get; set; }

		public ObservableCollection<CategoryInfo> CategoryCollection
		{
			get
			{
				return _model.CategoryCollection;
			}
		}

		public RelayCommandBase CategoryCommand { get; private set; }

		public int CategoryMaxLength
		{
			get
			{
				return 3;
			}
		}

		public CategoryInfo DisplayCategory
		{
			get
			{
				return _model.SelectedCategory;
			}
			set
			{
				// The setter only starts an async change; the getter keeps returning the old
				// category until ChangeCategoryAsync assigns the new one.
				SetDisplayCategorAsync(value, true);
			}
		}

		/// <summary>
		/// For a different category it changes the category, then recomputes field states and
		/// reloads the pad whatever the result; focus moves to Selector only on success. Setting
		/// the same category again does nothing, except that null calls ClearCategoryField so the
		/// view's text box is emptied.
		/// </summary>
		public void SetDisplayCategorAsync(CategoryInfo newCat, bool moveToSelectorIfSuccess)
		{
			if (!Equals(_model.SelectedCategory, newCat))
			{
                CategoryInfo catInfo = newCat;

                ChangeCategoryAsync(catInfo, delegate(bool success)
                {
					SetFieldStatesPerField();
                 	SetPadData();
                 	OnChange("DisplayCategory");

					if (success)
					{
						if (moveToSelectorIfSuccess)
						{
							OnFocusField(FocusItem.Selector);
						}
					}
                 });
            }
            else if (ClearCategoryField != null && newCat == null)
            {
                ClearCategoryField();
                OnChange("DisplayCategory");
            }
		}

		/// <summary>
		/// With no price list the user is asked whether to choose one. On Yes a price list is
		/// selected and the category list then opens. On No the list opens at once with no default
		/// position.
		/// </summary>
		private void OnCategoryCommand()
		{
			if (_model.PLCodeLength == 0)
			{
				string prompt = RS.EW2_NOPL_CHOOSE(_model.ProjCode);
				ProjInfoDoc projInfoDoc = ((ProjectDoc) _model.EstDataPriceList.ED).Info;
				string profileCode = projInfoDoc.ProfileCode;
				string projCode = projInfoDoc.ProjCode;

				EstimateDialogs estimateDialogs = EstimateDialogs.GetInstance(profileCode, projCode);
				estimateDialogs.AskYesNoQuestion(prompt, delegate(bool answeredYes)
				{
                    // PLCodeLength is checked again because a price list may have been chosen
                    // while the prompt was open.
                    if (answeredYes && _model.PLCodeLength == 0)
				    {
				        estimateDialogs.SelectPriceListAsync(_model.EstDataPriceList, changerArgs => CreateAndOpenCategorySL(false, string.Empty) ,false);
				    }
                    else
                    {
                        CreateAndOpenCategorySL(false, string.Empty);
                    }
				});
			}
			else
			{
				CreateAndOpenCategorySL(false, _model.TransferItem.Cat);
			}
		}

		/// <summary>
		/// Multiple items may be picked only in Insert mode. The MIL worksheet is excluded unless
		/// it is available and the label filter is BothPLs. altList resets the remembered filter to
		/// the list of all price lists.
		/// </summary>
		private void CreateAndOpenCategorySL(bool altList, string realCatCode)
        {
			EDPL edpl = _model.EstDataPriceList;

			var catSLParams =
				new CategorySLParams
					{
						_pl = edpl.PL,
						_EDPL = edpl,
						_usePl = edpl.ED.PriceListAvailable,
						_defPos = realCatCode,
						_tr = null,
						_isReadOnly = _model.IsReadOnly || _model.SketchAlgorithmCreated,
						_hasNoneItem = false,
						_allowMultipleCatSelection = false,
						_allowMultipleItemSelection = _model.Mode == EditMode.Insert,
						_fromReadOnlyEst = _model.IsReadOnly || _model.SketchAlgorithmCreated,
						_selIsMIL = _model.TransferItem.CatDoc.FromMIL,
						_grpID = _model.GetGroupIDForCoverageDefault(),
						_noMIL = !EstData.Xm8State.IsAvailable(AvailableEnum.MILWorkSheet) || !(((EstimateDoc) edpl.ED).UI.LINLabelFilter == LabelFilters.BothPLs),
						_filter = ((EstimateDoc) edpl.ED).UI.LINLabelFilter
					};

            if (altList)
                _model.CatSLSelectedFilter = CategorySLModel.ALL_PL_SL_INDEX;

			var catSLModel = new CategorySLModel(_model.Xm8State, catSLParams, false, _model.CatSLSelectedFilter);
			categorySlPresenter = new CategorySLPresenter(catSLModel);
			categorySlPresenter.WindowClosedEvent += CategorySLClosed;
			OnOpenView(categorySlPresenter, OpenCategorySmartList);
		}

		/// <summary>
		/// The handler is detached first so the presenter can be released. A cancelled dialog or a
		/// read-only pad ignores the result.
		/// </summary>
		private void CategorySLClosed(CategorySLModel catSLModel)
		{
			if (categorySlPresenter != null)
			{
				categorySlPresenter.WindowClosedEvent -= CategorySLClosed;
				categorySlPresenter = null;
			}

            if (catSLModel.DialogResult != Result.OK || _model.IsReadOnly) return;

            // In SketchNoSave mode a bulk insert of several items ends by cancelling the pad; the
            // inserted items are already in the estimate.
            bool multItems = false;
            if(catSLModel.SLParams._tr != null && catSLModel.SLParams._tr.Items.ItemCount > 1)
                multItems = true;

            Action<bool> onComplete = delegate(bool success)
                                          {
                                              if (!success)
                                                  OnFocusField(FocusItem.Category);

                                              if (_model.SketchNoSave && multItems == true)
                                                  OnCancelCommand();
                                              else
                                              {
	                                              OnChange("DisplayCategory");
                                              }
                                          };

			CategorySLParams categorySLParams = catSLModel.SLParams;
			// A MIL category picked in the list is applied first, then the picked variation is
			// filled from the list result.
			if(categorySLParams._milCat != null)
			{
				var catInfo = CategoryCollection.FirstOrDefault(i => i.Code == categorySLParams._milCat.Code);
				ChangeCategoryAsync(catInfo, success =>
				                             	{
				                             		if (!success)
				                             		{
				                             			onComplete(false);
				                             			return;
				                             		}
				                             		FinalizeCategorySmartlist(categorySLParams, onComplete);
				                             	});
			}
			else
			{
				CategorySmartlistHelper(categorySLParams, onComplete);
			}
		}

		/// <summary>
		/// When the list returns a container (_tr), its items are bulk inserted after the previous
		/// item with duplicate checking, and the pad moves to the last one. Otherwise the category
		/// changes to the first result when it differs from the current one, and the picked
		/// selector or component is filled in.
		/// </summary>
		private void CategorySmartlistHelper(CategorySLParams categorySLParams, Action<bool> onComplete)
		{
			if(categorySLParams._tr != null)
			{
				var linDupChk =
					new LinDuplicateCheck(IntPtr.Zero, EstDataPriceList, Options.LIN_DC_LIN_OPTIONS) {ShowLinDupView = ShowLinDupView};

				LinUtilInsertData insertData = new LinUtilInsertData {
					Container = categorySLParams._tr,
					Edpl = EstDataPriceList,
					InsertSource = LinInsertSource.PriceList,
					ParentWin = IntPtr.Zero,
					PLinDupChk = linDupChk,
					SetEditPadToLast = true,
					PreceedingItemID = _model.PreviousItemID
				};

				LinUtil.ShowLinPadDialog = ShowLineItemDialogView;
				LinUtil.InsertTransferableItemsAsync(EstData.EstItemsGroupMarks, insertData,
				                                     delegate(TransferContainerDoc count, IDRefList newItemIDs)
				                                     	{
				                                     		categorySLParams._tr = null;
				                                     		onComplete(true);
				                                     	});
				return;
			}
            if (DisplayCategory == null || (categorySLParams.CatResults.Count > 0 && DisplayCategory.Code != categorySLParams.CatResults[0].CatResult))
			{
				CategoryInfo categoryInfo =
					CategoryCollection.FirstOrDefault(i => i.Code == categorySLParams.CatResults[0].CatResult);
				ChangeCategoryAsync(categoryInfo, success =>
				                                  {
				                                  	// Choosing the MIL category disables the selector
				                                  	// field.
				                                  	if(categorySLParams.CatResults[0].CatResult == MiscStrings.MILCategoryCode)
				                                  		IsSelectorEnabled = false;

				                                  	ChangeUnit(_model.TransferItem.Unit);

				                                  	FinalizeCategorySmartlist(categorySLParams, onComplete);
				                                  });
			}
			else
			{
				FinalizeCategorySmartlist(categorySLParams, onComplete);
			}
		}

		public void ShowLineItemDialogView(TransferItemDoc tdoc, EditMode mode, Action<TransferItemDoc> onComplete)
		{
			// To prevent St/End conflicts when assembly can insert a large amount of items, we need to pass a copy of the LineItemData object into LineItemPadDialog.
			var lineItemData = new LineItemData(_model.LineItemData) {PreviousItemID = _model.LineItemData.PreviousItemID};
			GroupMarks groupMarks = null;

			// An item that records its own group is edited in that group alone. Otherwise the
			// copied data's group marks are used.
			if (tdoc.RefGrpID != 0)
			{
				groupMarks = new GroupMarks();
				groupMarks.Mark(tdoc.RefGrpID);
			}

			if (mode == EditMode.Insert)
				lineItemData.InsertItem(groupMarks ?? lineItemData.GroupMarks, tdoc.RefItemID, tdoc);
			else
			    lineItemData.ModifyItem(tdoc.RefItemID, groupMarks ?? lineItemData.GroupMarks, true);
			var model = new LineItemPadModel(lineItemData, CategoryCollection) {TransferItem = tdoc};

			model.SetSelectedCategory();

			var linePad = new LineItemPadDialogPresenter(model, LineItemPadDialogPresenter.LineItemPadMode.Edit, _dispatcher);
			// On close, listeners are told to refresh from the dialog's previous item ID, and the
			// edited TransferItem is passed back to the bulk insert.
			linePad.WindowClosedEvent += delegate(LineItemPadModel m)
			{
				EventHandler<LineItemSavedEventArgs> handler = LineItemSaved;
				if (handler != null)
				{
					var args = new LineItemSavedEventArgs(new List<int> {m.PreviousItemID}, _model.Mode, null);
					handler(this, args);
				}
                SysAction.RunAction(onComplete, m.TransferItem);
			};

			if (ShowLineItemPadDialogView != null) ShowLineItemPadDialogView.Invoke(linePad);
		}

		/// <summary>
		/// The coverage IDs are resolved before any reset, so they describe the item as it was.
		/// When reset is true the generated item is reset. The resolved coverage is then applied
		/// again, only for upgraded items in Modify mode, without touching availability,
		/// associations, replacements or salvage flags.
		/// </summary>
		private void MaintainUpgradeCoverage(bool reset)
		{
			// Pass paremeters by reference to get the out parameters as well
			int knownCoverageID;
            int knownSubLimitCoverageID;
            EstDataPriceList.ED.ResolveCoverageIDs(_model.TransferItem, false, out knownCoverageID, out knownSubLimitCoverageID);

			if(reset)
                _model.ResetGenItem();

			if (_model.Mode == EditMode.Modify && _model.IsUpgraded())
			{
                _model.TransferItem.SetCoverageInfo((ProjectDoc) EstData, knownCoverageID, knownSubLimitCoverageID,
                                                   ItemFlags.NotAvailability |
                                                   ItemFlags.NotAssociations |
                                                   ItemFlags.NotReplacements |
                                                   ItemFlags.NotSalvageRestoends);
			}
		}

		/// <summary>
		/// Changes the pad's category. Null clears category and selector; the current category
		/// returns true without work. Otherwise it selects the new category, invalidates the
		/// selector and resets the item with MaintainUpgradeCoverage. If a selector was set and the
		/// category is found, values are carried over from the old item and the selector is
		/// re-applied later. Finally the category must appear in the list available for the current
		/// label filter, or it is marked invalid.
		/// </summary>
		private void ChangeCategoryAsync(CategoryInfo category, Action<bool> passedInOnComplete)
		{
			if (_catChanging) return;
			// Every completion path goes through this wrapper, so _catChanging is cleared before
			// the caller's callback runs.
			Action<bool> onComplete = delegate(bool result)
			                          	{
			                          		_catChanging = false;
			                          		passedInOnComplete(result);
			                          	};
			_catChanging = true;
		    if (category == null)
			{
				_model.SelectedCategory = null;
				_model.RealSelector = string.Empty;
				_selectorCollection.Clear();
				OnChange(PROPERTY_DISPLAY_SELECTOR);
				onComplete(true);
				return;
			}

			if (DisplayCategory != null && category.Equals(DisplayCategory))
			{
				onComplete(true);
				return; //we pass back true because invalid catz are blocked at the UI level
			}

			_model.SelectedCategory = category;
			OnChange("DisplayCategory");
			_model.LinStates.SelIsValid = false;
			MaintainUpgradeCoverage(true);
			
			bool resetSelector = false;
			
			var catDoc = new TransferCategoryDoc();
			bool foundCat = EstDataPriceList.GetTransferCatDoc(category.Code, catDoc);
			if (!String.IsNullOrEmpty(DisplaySelector))
			{

				if (foundCat)
				{
					_model.TransferItem.CatDoc = catDoc;
					_model.TransferItem.CombineItemsFromCat(_model.OldTransferItem,_model.EstData.QuickLookup.UnitPriceDecPlaces);
					if (_model.TransferItem.Sel != "MISC")
					{
						// A real selector is re-applied to the new category after the change; MISC
						// is left alone.
						resetSelector = true;
					}
				}
			}
			// Autocompleting a category that comes from MIL selects misc without moving focus.
			bool partMILMisc = CategoryLastChangedFromAutoComplete && foundCat && catDoc.FromMIL;
			EstDataPriceList.GetAvailableDisplayCatsAsync(((EstimateDoc) EstDataPriceList.ED).UI.LINLabelFilter, delegate(List<string> cats)
				                                                                                                    {
				                                                                                                    	// Tests DisplayCategory, which was set above to the
				                                                                                                    	// requested category, against display codes allowed
				                                                                                                    	// by the current label filter.
				                                                                                                    	if (!cats.Contains(DisplayCategory.DisplayCode))
				                                                                                                    	{
				                                                                                                    		_model.LinStates.CatIsValid =
				                                                                                                    			false;
				                                                                                                    		onComplete(false);
				                                                                                                    	}
				                                                                                                    	else
				                                                                                                    	{
				                                                                                                    		FinishChangeCategoryAsync(
				                                                                                                    			category.Code,
				                                                                                                    			foundCat,
				                                                                                                    			catDoc,
				                                                                                                    			partMILMisc,
				                                                                                                    			resetSelector,
				                                                                                                    			onComplete);
						                                                                                                    			
				                                                                                                    	}
				                                                                                                    });
		}

		/// <summary>
		/// Fills the item from the category. The MIL category code takes a MIL contents search item
		/// for the configured country with vendor and item IDs of -1 and always ends in misc. A
		/// found category fills attributes and description, switches MIL-sourced categories with no
		/// selector to misc, then re-applies the selector. A category that is not found is invalid
		/// and reports false.
		/// </summary>
		private void FinishChangeCategoryAsync(string realCatCode, bool foundCat, TransferCategoryDoc catDoc, bool partMILMisc, bool resetSelector, Action<bool> onComplete)
		{
			if (realCatCode == MiscStrings.MILCategoryCode)
			{
				CountryType country = _model.EstData.Xm8State.XCSearchOptions.XCMILSearchCountry;
	        	var searchItem = new SearchResultItem()
	        	                 	{
	        	                 		GroupID = SearchResultItem.GetContentsGroupId(country),
	        	                 		VendorID = new decimal(-1),
	        	                 		ItemID = new decimal(-1)
	        	                 	}; 
				_model.TransferItem.GetFromMIL(State, (ProjectDoc) _model.EstData, _model.GetGroupIDForCoverageDefault(), searchItem);
				EstDataPriceList.SetVariationDefaults(_model.TransferItem);
				_model.LinStates.CatIsValid = true;
				_model.LinStates.SelIsValid = true;
				SetMiscAsync(delegate
				             	{
				             		OnFocusField(FocusItem.Description);
				             		SysAction.RunAction(onComplete, true);
				             	});
				return;
			}

			if (foundCat)
			{
				if (catDoc.FromMIL)
				{
					_model.TransferItem.GetFromMiscMIL(EstDataPriceList.ED.Xm8State, (ProjectDoc) _model.EstData, _model.GetGroupIDForCoverageDefault());
				}

				_model.TransferItem.CatDoc = catDoc;
				_model.ChangeDescriptionToCategory(catDoc);
				_model.TransferItem.FillAttributesFromCat(catDoc);

                if (((ProjectDoc) EstData).Info.IsFemaFlood)
                    EstData.UpdateTransferItemForFemaFloodCatDefaults(_model.TransferItem);

				_model.LinStates.CatIsValid = true;

				if (MILCatCache.CatIsMIL(_model.EstData.Xm8State, _model.TransferItem.Cat))
				{
					// The life expectancy update for MIL categories is started with an empty
					// callback; nothing waits for it.
					_model.EstData.SetLifeExpectancyAsync(State, _model.TransferItem, delegate{});
				}

				if (catDoc.FromMIL)
				{
					if (String.IsNullOrEmpty(DisplaySelector) || _model.TransferItem.Sel.Length == 0)
					{
						_model.LinStates.SelIsValid = true;
						SetMiscAsync(partMILMisc, delegate
						                          	{
						                          		if (!partMILMisc)
						                          		{
						                          			OnFocusField(FocusItem.Description);
						                          		}
						                          		ResetSelectorAsync(resetSelector, onComplete);
						                          	});
						return;
					}
				}

				ResetSelectorAsync(resetSelector, onComplete);
				return;
			}

			_model.LinStates.CatIsValid = false;
			SysAction.RunAction(onComplete, false);
		}

		/// <summary>
		/// The result of re-applying the selector is ignored; the category change reports success
		/// either way.
		/// </summary>
		private void ResetSelectorAsync(bool resetSelector, [NotNull] Action<bool> onComplete)
		{
			if (resetSelector)
			{
				string realSelCode = _model.TransferItem.Sel;
				ChangeSelectorAsync(realSelCode, delegate(bool success)
				                                 	{
				                                 		OnChange(PROPERTY_DISPLAY_SELECTOR);
				                                 		SysAction.RunAction(onComplete, true);
				                                 	});
			}
			else
			{
				SysAction.RunAction(onComplete, true);
			}
		}

		/// <summary>
		/// A component result takes precedence over a selector result. The pad is then reloaded and
		/// focused on Selector, overriding any Activity focus set by the fill methods.
		/// </summary>
		private void FinalizeCategorySmartlist(CategorySLParams cParams, Action<bool> onComplete)
		{
			if (cParams.CatResults.Count > 0)
			{
				CategoryResult result = cParams.CatResults[0];

				if (!String.IsNullOrEmpty(result.CmpResult))
				{
					FillFromDefaultCmpVariation(result.DivResult, result.CmpResult, true);
				}
				else if (!String.IsNullOrEmpty(result.SelResult))
				{
					FillFromDefaultVariation(result.CatResult, result.SelResult, true);
				}
			}

			SetFieldStatesPerField();
			SetPadData();
			OnFocusField(FocusItem.Selector);
			onComplete(true); // bool success param currently not used (do not remove)
		}

		/// <summary>
		/// Builds the default variation for a category and selector and, on success, replaces the
		/// model's TransferItem with it and rebuilds activities. The previous activity is requested
		/// in Modify mode or once a selector has been entered in Insert mode. Returns false and
		/// leaves the item unchanged when the price list has no such variation.
		/// </summary>
		private bool FillFromDefaultVariation(string realCatCode, string realSelCode, bool changeFocus)
		{
			string realAct = null;
			if (_model.Mode != EditMode.Insert || _editIsPastSel)
			{
				realAct = _model.OldTransferItem.Act;
			}

			var transferItemDoc = TransferItemDoc.Create();
			int grpID = _model.GetGroupIDForCoverageDefault();
			if (EstDataPriceList.GetDefaultVariation(transferItemDoc, grpID, realCatCode, realSelCode, realAct, 0))
			{
				// due to the misc logic, we need to combine previous defaults for certain misc selectors
				if (_model.Mode != EditMode.Insert || _editIsPastSel)
				{
					// The new unit is copied onto the old item before merging, so the merge keeps
					// the variation's unit instead of the old one.
					_model.OldTransferItem.Unit = transferItemDoc.Unit;
					transferItemDoc.CombineItemsFromSel(_model.OldTransferItem);
					if (_model.Mode == EditMode.Modify)
					{
						transferItemDoc.RefItemID = _model.OldTransferItem.RefItemID;
						transferItemDoc.RefSumItemID = _model.OldTransferItem.RefSumItemID;
					}
				}
				// Sketch pads that do not save: in add mode the sketch's default calculation is
				// used when one exists; otherwise the calculation becomes RS.DEFAULT, which
				// validation accepts without the zero-quantity prompt.
				if (_model.SketchNoSave)
				{
					if (_model.SketchAddMode)
					{
						var calcVal = EstDataPriceList.ED.SketchDocument.GetItemDefaultSketchCalc(transferItemDoc, _model.GetGroupIDForCoverageDefault());
						if(calcVal == "EA") // Sketch uses EA to mean single "1" item
							calcVal = "1";
						if (!String.IsNullOrWhiteSpace(calcVal))
							transferItemDoc.Calc = calcVal;
					}
					else
					{
						transferItemDoc.Calc = RS.DEFAULT;
					}
				}
				
				_model.TransferItem = transferItemDoc;

				SetActivities();
				
				MaintainUpgradeCoverage(false);
				_model.LinStates.SelIsValid = true;
				if (changeFocus)
					OnFocusField(FocusItem.Activity);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Component version of FillFromDefaultVariation. It also merges from the old item and
		/// keeps reference IDs, but it reloads the pad itself and does not rebuild the activities
		/// list.
		/// </summary>
		private bool FillFromDefaultCmpVariation(string div, string cmpCode, bool changeFocus)
		{
			TransferItemDoc transferItemDoc = TransferItemDoc.Create();

			if (EstDataPriceList.GetDefaultCmpVariation(transferItemDoc, _model.GetGroupIDForCoverageDefault(), div, cmpCode))
			{
				if (_model.Mode != EditMode.Insert || _editIsPastSel)
				{
					transferItemDoc.CombineItemsFromSel(_model.OldTransferItem);
					if (_model.Mode == EditMode.Modify)
					{
						transferItemDoc.RefItemID = _model.OldTransferItem.RefItemID;
						transferItemDoc.RefSumItemID = _model.OldTransferItem.RefSumItemID;
					}
				}
				
				_model.TransferItem = transferItemDoc;
				
				MaintainUpgradeCoverage(false);								
				_model.LinStates.SelIsValid = true;
				SetPadData();
				if (changeFocus)
					OnFocusField(FocusItem.Activity);
				
				return true;
			}
			return false;
		}

		
		/// <summary>
		/// Fallback for a selector with no default variation. It tries, in order, the MIL category
		/// code, the EDPL category document, and the category as defined in the price list
		/// document. If none is found the category is marked invalid, and onComplete still runs.
		/// </summary>
		private void ChangeCategoryForNonStandardMiscSelectorAsync([NotNull] string catCode, [NotNull] Action onComplete)
		{
			_model.LinStates.CatIsEmpty = (catCode.Length == 0);

			var catDoc = new TransferCategoryDoc();
			if (catCode == MiscStrings.MILCategoryCode)
			{
				CountryType country = _model.EstData.Xm8State.XCSearchOptions.XCMILSearchCountry;
				var searchItem = new SearchResultItem
				        {
				                GroupID = SearchResultItem.GetContentsGroupId(country),
				                VendorID = new decimal(-1),
				                ItemID = new decimal(-1)
				        };
				_model.TransferItem.GetFromSearchResultItem(State, (ProjectDoc)_model.EstData, _model.GetGroupIDForCoverageDefault(), searchItem);
				EstDataPriceList.SetVariationDefaults(_model.TransferItem);
				_model.LinStates.CatIsValid = true;
				_model.LinStates.SelIsValid = true;

				SetMiscAsync(delegate
				             	{
				             		OnFocusField(FocusItem.Description);
				             		SysAction.RunAction(onComplete);
				             	});
				return;
			}

			if (EstDataPriceList.GetTransferCatDoc(catCode, catDoc))
			{
				if (catDoc.FromMIL)
					_model.TransferItem.GetFromMiscMIL(State, (ProjectDoc) _model.EstData, _model.GetGroupIDForCoverageDefault());

				_model.TransferItem.CatDoc = catDoc;
				_model.ChangeDescriptionToCategory(catDoc);
				_model.TransferItem.FillAttributesFromCat(catDoc);

                if (((ProjectDoc) EstData).Info.IsFemaFlood)
                    EstData.UpdateTransferItemForFemaFloodCatDefaults(_model.TransferItem);

				_model.LinStates.CatIsValid = true;

                if (MILCatCache.CatIsMIL(_model.EstData.Xm8State, _model.TransferItem.Cat))
                {
                    _model.EstData.SetLifeExpectancyAsync(State, _model.TransferItem, () => { });
                }

				if (catDoc.FromMIL)
				{
					if (String.IsNullOrEmpty(DisplaySelector) || _model.TransferItem.Sel.Length == 0)
					{
						_model.LinStates.SelIsValid = true;
						SetMiscAsync(delegate
						             	{
						             		OnFocusField(FocusItem.Description);
						             		SysAction.RunAction(onComplete);
						             	});
						return;
					}

					OnFocusField(FocusItem.Description);
				}
				SysAction.RunAction(onComplete);
				return;
			}

			if(EstDataPriceList.PL != null)
			{
				Ixrerio.Data.PLDoc.CategoriesDoc categories = EstDataPriceList.PL.PLDoc.Categories;
				Ixrerio.Data.PLDoc.CategoryDoc categoryDoc;
				if (categories.Get(catCode, out categoryDoc))
				{
					catDoc.FillFromPLCat(categoryDoc);
					_model.TransferItem.CatDoc = catDoc;
					_model.ChangeDescriptionToCategory(catDoc);
					_model.TransferItem.FillAttributesFromCat(catDoc);

					_model.LinStates.CatIsValid = true;
					SysAction.RunAction(onComplete);
					return;
				}
			}

			_model.LinStates.CatIsValid = false;
			SysAction.RunAction(onComplete);
		}

		/// <summary>
		/// Returns true for any label filter other than BothPLs and CmpOnly. A true result sends
		/// ChangeSelectorAsync down the component lookup.
		/// </summary>
		private bool CmpOnlyFilter()
		{
			LabelFilters filter = ((EstimateDoc) _model.EstData).UI.LINLabelFilter;
			return filter != LabelFilters.BothPLs && filter != LabelFilters.CmpOnly;
		}

		/// <summary>
		/// Rebuilds the selector list for the shown category. If the shown category differs from
		/// the item's stored one, the category is changed first. The callback runs in every case,
		/// and CatIsValid holds the outcome.
		/// </summary>
		private void ValidateCategoryFieldAsync(Action OnCategoryValidated)
		{
			if (DisplayCategory == null)
			{
				_model.LinStates.CatIsValid = false;
				OnCategoryValidated();
				return;
			}
			string realCategory = DisplayCategory.Code;
			SetSelectorCollection();
			
			if (realCategory != _model.TransferItem.Cat)
			{
                CategoryInfo catInfo = DisplayCategory;
                ChangeCategoryAsync(catInfo, delegate(bool success)
                {
					if (!success)
						_model.LinStates.CatIsValid = false;
					else
						FinalizeValidateCategoryField(realCategory);
					OnCategoryValidated();
				});
				return;
			}
			FinalizeValidateCategoryField(realCategory);
			OnCategoryValidated();
		}

		private void FinalizeValidateCategoryField(string realCatCode)
		{
			// MIL categories and categories sourced from MIL keep the selector locked.
			if (realCatCode == MiscStrings.MILCategoryCode ||  _model.TransferItem.CatDoc.FromMIL)
			{
				IsSelectorEnabled = false;
			}

			_model.LinStates.CatIsValid = true;
		}
		#endregion

		#region Selector
		public bool IsSelectorEnabled
		{
			get
			{
				// Combines the command's own flag with read-only mode and the category lock, so
				// the selector is never enabled while the category is locked.
				return SelectorCommand.IsEnabled && !IsReadOnly && IsCategoryEnabled;
			}	
			set
			{
				if (SelectorCommand != null)
				{
                    SelectorCommand.IsEnabled = value;
					OnChange("IsSelectorEnabled");
				}
			}
		}

		public bool SelectorLastChangedFromAutoComplete { get; set; }

		public BatchObservableCollection<string> SelectorCollection
		{
			get
			{
				return _selectorCollection;
			}
			private set
			{
				_selectorCollection = value;
				OnChange("SelectorCollection");
			}
		}

		public int SelectMaxLength
		{
			get
			{
				return 10;
			}
		}

		public RelayCommandBase SelectorCommand { get; private set; }

		/// <summary>
		/// Getter: the selector translated for the current category and trimmed, or null when there
		/// is no category or the translation is empty. Setter: ignored during a pad load, when
		/// unchanged, and with no category; otherwise it starts an async selector change.
		/// </summary>
		public string DisplaySelector
		{
			get
			{
				if (DisplayCategory != null)
				{
					string selector = Translator.SelCodeToDisplay(DisplayCategory.Code, _model.RealSelector);
					if (!string.IsNullOrEmpty(selector))
					{
						return selector.Trim();
					}
				}
				return null;
			}
			set
			{
				if (_settingPadData || DisplaySelector == value || _model.SelectedCategory == null) return;
					
				if (DisplaySelector != value && DisplayCategory != null)
				{
					ChangeSelectorAsync(Translator.SelCodeFromDisplay(DisplayCategory.Code, value), OnSelectorChanged);
				}
			}
		}

		/// <summary>
		/// With no category, the default category is looked up first.
		/// </summary>
		private void OnSelectorCommand()
		{
			if(DisplayCategory == null)
				FocusChangedToSelector(true);
			// The default category may still be loading; the list opens only once a category is set.
			if(DisplayCategory == null)
				return;

			// The category's label filter is used only when direct external estimation categories
			// are available; otherwise both price lists are listed.
			LabelFilters filter = LabelFilters.BothPLs;
			if (EstData.Xm8State.IsAvailable(AvailableEnum.CatsForDirectExternalEstimation))
				filter = ((EstimateDoc)EstData).UI.LINLabelFilter;

			var esslModel = new EstimateSelectorSmartListModel(EstDataPriceList,DisplayCategory.Code,_model.RealSelector,filter,Core.MP.Model.SmartListModel.SLFlags.AllowBlank);
			esslPresenter = new EstimateSelectorSmartListPresenter(esslModel);
			esslPresenter.WindowClosedEvent += OnSelectorSmartListClosed;
			OnOpenView(esslPresenter, this.OpenSelectorSmartList);
		}

		/// <summary>
		/// Called by the view. Marking the edit as past the selector makes the fill methods merge
		/// from the old item even in Insert mode.
		/// </summary>
		public void SetEditIsPastSel()
		{
			if (_model.RealSelector.Length > 0)
				_editIsPastSel = true;
		}

		/// <summary>
		/// Snapshot taken when the selector gets focus. Later selector changes merge from this item
		/// and compare against it.
		/// </summary>
		public void SelGotFocus()
		{
			_model.OldTransferItem = _model.TransferItem.Clone();
		}

		/// <summary>
		/// One selected row changes the selector when it differs from the current one. Several rows
		/// are bulk inserted as new items after the previous one, with a restore point and an audit
		/// entry, and the pad is then cleared.
		/// </summary>
		private void OnSelectorSmartListClosed(EstimateSelectorSmartListModel model)
		{
			if (esslPresenter != null)
			{
				esslPresenter.WindowClosedEvent -= OnSelectorSmartListClosed;
				esslPresenter = null;
			}

			if (model.DialogResult != Result.OK) return;
			
			List<SmartListRow> idRows = SysFunc.RunFunc<List<SmartListRow>>(model.GetSelectedRows, null);
			if(idRows == null || idRows.Count==0)
				return;
			
			if(idRows.Count == 1)
			{
				var row = (EstimateSelectorSLRow) idRows[0];
				string prevRealSel = Translator.SelCodeFromDisplay(DisplayCategory.Code, row.Selector);
				if (prevRealSel == _model.TransferItem.Sel) return;

				_model.TransferItem.Sel = prevRealSel;
				ChangeSelectorAsync(_model.TransferItem.Sel, OnSelectorChanged);
			}		
			else
			{				
				TransferContainerDoc transferContainerDoc = new TransferContainerDoc();
				// Each row overwrites the model item with that selector's default variation before
				// it is copied into the container. After the loop the pad holds the last row's
				// item until ClearPadData resets it.
				foreach(EstimateSelectorSLRow row in idRows)
				{
                    TransferItemDoc tranDoc = TransferItemDoc.Create();
					_model.TransferItem.Sel = Translator.SelCodeFromDisplay(DisplayCategory.Code, row.Selector); 
					FillFromDefaultVariation(_model.TransferItem.Cat, _model.TransferItem.Sel, false);
					tranDoc.CloneReferenceFrom(_model.TransferItem);
					transferContainerDoc.AddItem(tranDoc);
				}
				
				var dupCheck =
					new LinDuplicateCheck(IntPtr.Zero, _model.EstDataPriceList,
					                      Options.LIN_DC_LIN_OPTIONS) {ShowLinDupView = ShowLinDupView};
				_model.EstDataPriceList.SaveRestorePoint(RS.LIN_LIST_UNDO_PASTE);
				_model.EstDataPriceList.ED.ProjectAuditTrail(AuditType.ExtendItems, string.Empty);

				GroupMarks groupMarks = _model.EstDataPriceList.ED.EstItemsGroupMarks;

				LinUtilInsertData paramInsertData = new LinUtilInsertData()
				                             {
				                                     Container = transferContainerDoc,
				                                     Edpl = _model.EstDataPriceList,
				                                     InsertSource = LinInsertSource.PriceList,
				                                     ParentWin = IntPtr.Zero,
				                                     PLinDupChk = dupCheck,
				                                     PreceedingItemID = _model.PreviousItemID,
				                                     SetEditPadToLast = true
				                             };

				LinUtil.InsertTransferableItemsAsync(groupMarks, paramInsertData, delegate(TransferContainerDoc count, IDRefList newItemIDs)
				                                                                  	{
				                                                                  		ClearPadData(true);
				                                                                  		// Ensure gridview is refreshed so last upgrade add does not cause problems...
				                                                                  		if (EstData.UIExchange != null)
				                                                                  		{
				                                                                  			// Refreshes the grid rows for the newly inserted
				                                                                  			// IDs.
				                                                                  			EstData.UIExchange.Refresh(CommunicateMessage.RefreshLineItems, newItemIDs.Select(id => (object)id).ToArray());
				                                                                  		}
				                                                                        if (_model.SketchNoSave)
                                                                                            OnCancelCommand();
				                                                                  	});
			}
		}
		/// <summary>
		/// Notifications are suppressed while the list is refilled, and one change is raised at the
		/// end. Entries from GetItemListForCategory lose their first three characters before
		/// translation. The misc entry is appended after sorting, so it is always last.
		/// </summary>
		private void SetSelectorCollection()
		{
			_selectorCollection.SuppressNotifications();
			_selectorCollection.Clear();
			if (EstDataPriceList.PL != null)
			{
					//We no longer get the cached item list, but instead we get it from the db from startup
				List<string> selectors = EstDataPriceList.PL.GetItemListForCategory(null, DisplayCategory.Code);
				var sortedSelectors = new List<string>(selectors.Select((s, i) => Translator.SelCodeToDisplay(DisplayCategory.Code, s.Substring(3))));
				sortedSelectors.Sort();
				_selectorCollection.AddRange(sortedSelectors);
			}

			_selectorCollection.Add(Translator.MiscSelCodeToDisplay);
			_selectorCollection.StopSuppressingNotifications();
			OnChange("SelectorCollection");
		}

		/// <summary>
		/// Runs after any selector change, whatever its result.
		/// </summary>
		private void OnSelectorChanged(bool success)
		{
			SetFieldStatesPerField();
			SetPadData();
			OnChange(PROPERTY_DISPLAY_SELECTOR);
			OnChange("IsMiscEnabled");
		}

		#region ChangeActiity/Sel/Cat
		private void ChangeSelectorAsync(string realSelCode, Action<bool> OnComplete)
		{
			ChangeSelectorAsync(realSelCode, false, OnComplete);
		}

		/// <summary>
		/// Three routes. MISC typed by hand (not autocompleted) under a filter that is not
		/// component-only runs the category change and the misc fill. A component-only filter
		/// searches the component list. Otherwise the default variation is used, and if none exists
		/// the selector is treated as a non-standard misc selector for the category.
		/// </summary>
		private void ChangeSelectorAsync(string realSelCode, bool changeFocus, Action<bool> OnComplete)
		{
			CategoryInfo catInfo = DisplayCategory;
			bool cmpOnlyFilter = CmpOnlyFilter();
			if (realSelCode == "MISC" && !SelectorLastChangedFromAutoComplete && !cmpOnlyFilter)
			{
				// The category is the current one, so ChangeCategoryAsync returns true at once;
				// the misc fill does the work.
				ChangeCategoryAsync(DisplayCategory, delegate(bool obj)
				{
					SetMiscAsync(delegate
					{
						_model.LinStates.CatIsValid = true;
						SysAction.RunAction(OnComplete, true);
					});
				});
				return;
			}
			if (cmpOnlyFilter)
			{
				LabelFilters filter = ((EstimateDoc)_model.EstData).UI.LINLabelFilter;
				List<CompItemData> compItemDatas = EstDataPriceList.GetComponentItemData(filter);

				_model.LinStates.SelIsValid = false;

				foreach (CompItemData compItemData in compItemDatas)
				{
					// A component matches when it belongs to this category and its code equals the
					// selector or the category code plus the selector. For example, category "XYZ"
					// with selector "12" matches code "12" or "XYZ12". The first match that fills
					// successfully wins.
					if (compItemData.Cat == catInfo.Code)
					{
						if (compItemData.Code == realSelCode || compItemData.Code == catInfo.Code + realSelCode)
						{
							string dispCode = null;
							string dispSel = null;
							string itemDesc = null;
							compItemData.GetDispCodes(Translator, out dispCode, out dispSel, out itemDesc);
							string div = DivType.GetDivTypeCode(filter);
							if (FillFromDefaultCmpVariation(div, compItemData.Code, changeFocus))
							{
                                _model.TransferItem.Sel = Translator.SelCodeFromDisplay(DisplayCategory.Code, dispSel);
								ChangeDescription(compItemData.Description, itemDesc);
								break;
							}
						}
					}
				}
				// SelIsValid was reset to false above, so the result reports whether any component
				// filled.
				if (_model.LinStates.SelIsValid)
					_model.LinStates.CatIsValid = true;

				SysAction.RunAction(OnComplete, _model.LinStates.SelIsValid);
				return;
			}

			if (FillFromDefaultVariation(catInfo.Code, realSelCode, changeFocus))
			{
				_model.LinStates.CatIsValid = true;
				SysAction.RunAction(OnComplete, true);
			}
			else
			{
				// The item is reset and the category applied again before the category fallbacks
				// run.
				MaintainUpgradeCoverage(true);
				DisplayCategory = catInfo;
                ChangeCategoryForNonStandardMiscSelectorAsync(catInfo.Code, delegate
                {
					SetMiscAsync(delegate
					             	{
					             		_model.LinStates.CatIsValid = true;
					             		SysAction.RunAction(OnComplete, true);
					             	});
				});
			}
		}

		/// <summary>
		/// Entering the selector with an empty category fills in a default category for the first
		/// marked group and the previous item, without moving focus. With a non-empty category
		/// field that has not resolved to a category, focus returns to Category and the category
		/// list opens.
		/// </summary>
		public void FocusChangedToSelector(bool catIsEmpty)
		{
            if (catIsEmpty)
            {
            	EDPL edpl = EstDataPriceList;
            	int grpID = _model.GroupMarks.Count == 0 ? 0 : _model.GroupMarks[0];
            	int prevItemID = _model.PreviousItemID;
            	LabelFilters filter = ((EstimateDoc) EstData).UI.LINLabelFilter;
                edpl.GetDefaultCatCodeAsync(grpID, prevItemID, filter, delegate(bool success, string realCatCode, int covID)
                {
                    if (success)
                    {
                        CategoryInfo catInfo = CategoryCollection.FirstOrDefault(ci => ci.Code == realCatCode);
                        _model.TransferItem.KnownCoverageID = covID;
                        SetDisplayCategorAsync(catInfo, false);
                    }
                });
            }
            else
            {
                if (DisplayCategory == null)
                {
                	SetFocusToCategory();
                	OnCategoryCommand();
                }
            }
		}

		#endregion
		#endregion

		#region Tags
		/// <summary>
		/// Guarded by TagsSuppressChangedEvent, so the update it sends to the extra presenter
		/// cannot call back into it. Tag names are translated on a copy of the item's tags, so the
		/// item itself keeps the real names.
		/// </summary>
		private void SetTags()
		{
			if (!_model.LinStates.TagsSuppressChangedEvent)
			{
				_model.LinStates.TagsSuppressChangedEvent = true;

				TagCollection tagsCollection = new TagCollection(_model.TransferItem.Tags);

				Translator translator = _model.Xm8State.Translator;
				tagsCollection.ForEach(tag => tag.Name = translator.TagTypeDescToDisplay(tag.Name));

				LineItemPadExtraPresenter.SetTags(tagsCollection);
				
				_model.LinStates.TagsSuppressChangedEvent = false;
			}
		}
		#endregion

		#region Activity
		private void UnitPriceChanged()
		{
			UpdatePriceFields(true);
		}

		/// <summary>
		/// Empty when no activity is selected; the empty string is then translated.
		/// </summary>
		private string RealSelectedActivity
		{
			get
			{
				string dispAct = SelectedActivity == null ? string.Empty : SelectedActivity.Activity;
				return Translator.ActCodeFromDisplay(dispAct);
			}
		}

		public BatchObservableCollection<LegalActivity> Activities { get; private set; }

		public LegalActivity SelectedActivity
		{
			get
			{
				return _selectedActivity;
			}
			set
			{
				// Null and the current value are ignored; otherwise the activity is applied to the
				// item.
				if (value != null && value != _selectedActivity)
				{
					_selectedActivity = value;
					ChangeActivity(RealSelectedActivity);
				}
			}
		}

		public bool IsActivitiesVisible
		{
			get
			{
				return _isActivitiesVisible;
			}
			set
			{
				if (value == _isActivitiesVisible) return;
				_isActivitiesVisible = value;
				OnChange("IsActivitiesVisible");
			}
		}

		public bool IsActivitiesEnabled
		{
			get
			{
				return _isActivitiesEnabled && !IsReadOnly;
			}
			set
			{
				if (value == _isActivitiesEnabled) return;
				_isActivitiesEnabled = value;
				OnChange("IsActivitiesEnabled");
			}
		}

		/// <summary>
		/// LegalActivities holds one character per activity code. For example, "+-" produces two
		/// list entries, each with its translated code and description. Notifications are held back
		/// until the list is rebuilt.
		/// </summary>
		private void SetActivities()
		{
			if(Activities == null)
			{
				Activities = new BatchObservableCollection<LegalActivity>();
                OnChange("Activities");
			}

			string legalActivities = EstDataPriceList.GetLegalActivities(_model.TransferItem.Cat, _model.TransferItem.Sel,_model.TransferItem.FromComponent);

			Activities.SuppressNotifications();
			Activities.Clear();
			_model.LegalActivities = legalActivities;
			for (int i = 0, len = _model.LegalActivities.Length; i < len; i++)
			{
				string realAct = _model.LegalActivities.Substring(i, 1);
				string actDesc = Act.GetActivityDescription(realAct);
				string dispAct = _model.Xm8State.Translator.ActCodeToDisplay(realAct);
				string dispActDesc = _model.Xm8State.Translator.ActDescToDisplay(realAct, actDesc);
				Activities.Add(new LegalActivity(dispAct, dispActDesc));
			}
			Activities.StopSuppressingNotifications();
		}

		/// <summary>
		/// Rebuilds activities only when none are loaded. The list is disabled when there is no
		/// category, when the selector is not valid, when exactly one activity is legal, and for
		/// sketch-algorithm items.
		/// </summary>
		private void SetActivity()
		{
			if(string.IsNullOrEmpty(_model.LegalActivities))
			{
				SetActivities();
			}
			CheckForAmpersandUpgradeItem();
			IsActivitiesVisible = true;

			if (_model.TransferItem.Cat.Length == 0 || !_model.LinStates.SelIsValid || _model.LegalActivities.Length == 1 || _model.SketchAlgorithmCreated)
			{
				IsActivitiesEnabled = false;
				return;
			}

			IsActivitiesEnabled = true;
		}

		/// <summary>
		/// When the estimate says the upgrade activity should be reduced for this item and its
		/// replaced IDs, the activity is forced to "+". A warning follows unless the user chose not
		/// to see it again this session.
		/// </summary>
		private void CheckForAmpersandUpgradeItem()
		{
			if (IsInitializingData) return;
			var transferDoc = _model.TransferItem;
			if (EstData.LIN_ShouldReduceUpgradeActivity(transferDoc, _model.GetReplacesIDs()))
			{
				ChangeActivity("+");
				if (!EstData.DontShowChangeActDueToUpgradeMsg)
				{
					SysAction.RunAction(ShowShowWarningMessageWithShowAgainText,
						RS.EWD_LIN_ITEM_PAD_ACT_CHANGE_ON_UPGRADE(Translator.ActCodeToDisplay("+"), Translator.CatCodeToDisplay("DMO")),
						RS.DONT_SHOW_AGAIN_SESSION,
						delegate(Result result, MessageBoxModel messageBoxModel)
						{
						if (messageBoxModel.IsShowAgainChecked)
						{
							EstData.DontShowChangeActDueToUpgradeMsg = true;
						}
					});
				}
			}
		}

		private void SetActivityToDefault()
		{
			SetActivities();
			string realAct = EstDataPriceList.GetDefaultActivity(_model.TransferItem.Cat, _model.TransferItem.Sel);
			ChangeActivity(realAct);
		}

		/// <summary>
		/// Ignored when the code is not among the legal activities, during a price update, or
		/// before the activities list exists. An empty code passes the test, because IndexOf("")
		/// returns 0.
		/// </summary>
		private void ChangeActivity([NotNull] string realAct)
		{
			if (_model.LegalActivities.IndexOf(realAct) == -1 || _updatingPriceFields || Activities == null)
				return;

            TransferItemDoc td = _model.TransferItem;

			// Loading default variation data can overwrite these two values, so they are saved and
			// restored around it.
			bool saveRecoverable = td.Recoverable;
			DeprecType saveDeprecType = td.DeprecType;

			// "&" needs the variation data for both "+" and "-".
			if (realAct == "&")
			{
                _model.EstData.DataExchange.GetDefVariationActIfNotLoaded(td, "+");
                _model.EstData.DataExchange.GetDefVariationActIfNotLoaded(td, "-");
			}
			else
			{
                _model.EstData.DataExchange.GetDefVariationActIfNotLoaded(td, realAct);
			}
			
			td.Act = realAct;
			
			td.Recoverable = saveRecoverable;
			td.DeprecType = saveDeprecType;
			
			string dispAct = Translator.ActCodeToDisplay(realAct);
			// Set through the field, not the property, so the SelectedActivity setter does not run
			// ChangeActivity again.
			_selectedActivity = Activities.FirstOrDefault( a => a.Activity == dispAct);
			OnChange("SelectedActivity");
			td.SetActList();
			UpdatePriceFields(true);
			CheckForVariations();
			ReCalcQuantity();
			LineItemPadExtraPresenter.RefreshContent(td);
		}

		
		public void FocusChangedToActivity(bool selIsEmpty)
		{
			if (selIsEmpty)
			{
				SetFocusToSelector();
				OnSelectorCommand();
			}
		}

		/// <summary>
		/// Recomputes the unit price and the total for the selected activity. Recoverable,
		/// depreciation type and depreciation use are saved around the variation load, which can
		/// overwrite them. A cost override string is shown as the total as it is; otherwise the
		/// extended price is formatted as currency, with NaN shown as 0. resetFields also refreshes
		/// every section.
		/// </summary>
		private void UpdatePriceFields(bool resetFields)
		{
			if (_updatingPriceFields) return;
			_updatingPriceFields = true;
			
			string costOverride;
			string realAct = RealSelectedActivity;
			TransferItemDoc td = _model.TransferItem;
			var decPlaces = EstData.QuickLookup.UnitPriceDecPlaces;
			bool saveRecoverable = td.Recoverable;
			DeprecType saveDeprecType = td.DeprecType;
			DeprecUse saveDeprecUse = td.DeprecUse;
			//If the costs aren't in quicklookup, then get defvariation data from db
			EstDataPriceList.GetDefVariationActIfNotLoaded(td, realAct);
			
			td.Recoverable = saveRecoverable;
			td.DeprecType = saveDeprecType;
			td.DeprecUse = saveDeprecUse;

			double unitPrice = td.GetUnitPrice(realAct, out costOverride, decPlaces);

			UnitPriceValue = SysString.FormatNumber(unitPrice, decPlaces);

			if (costOverride.Length > 0)
			{
				CalcTotal = costOverride;
			}
			else
			{
				double extendedPrice = td.GetExtendedPrice(realAct, td.Qty, decPlaces);
				if (double.IsNaN(extendedPrice)) extendedPrice = 0;
				CalcTotal = extendedPrice.ToString("c2");

                // only refresh the depreciation if the line item is a credit item and it's not read only
                if (!IsReadOnly && td.CreditItem)
				ChangeDepreciation();
			}

            if (resetFields)
                SetAllFields();
            
			_updatingPriceFields = false; 
		}

		#endregion

		#region Variations
		public bool IsVariationsVisible
		{
			get
			{
				return _isVariationsVisible;
			}
			set
			{
				if (value == _isVariationsVisible) return;
				_isVariationsVisible = value;
				OnChange("IsVariationsVisible");
			}
		}

		public bool IsVariationsEnabled
		{
			get
			{
				return _isVariationsEnabled;
			}
			set
			{
				if(value == _isVariationsEnabled) return;
				_isVariationsEnabled = value;
				OnChange("IsVariationsVisible");
			}
		}

		public RelayCommandBase VariationsCommand { get; private set; }

		public void OnVariationsCommand()
		{			
			TransferItemDoc trItem = _model.TransferItem;
			Translator translator = _model.Xm8State.Translator;
			var variationModelParams = new VariationSLParams
			{
				Act = SelectedActivity.Activity,
				Sel = translator.SelCodeFromDisplay(trItem.Cat, trItem.Sel),
				Cat = trItem.Cat,
				CmpCode = trItem.CmpCode,
				Div = trItem.Div,
				EdPL = EstDataPriceList,
				PlName = ((ProjectDoc) EstDataPriceList.ED).PLCode,
				FromComponent = trItem.FromComponent,
				TrItem = trItem,
				MilItemID = trItem.SearchResultItem.ItemID
			};
	
			var variationModel = new VariationSLModel(variationModelParams, Core.MP.Model.SmartListModel.SLFlags.DistinctList | Core.MP.Model.SmartListModel.SLFlags.ItemPick);
			if (variationModel.Proceed)
			{
				var variationPresenter = new VariationSLPresenter(variationModel);
				SysAction.RunAction(OpenVariationSLView, variationPresenter);
			}
		}

		/// <summary>
		/// Shown only for a selector that is not a component and that has more than one variation.
		/// The counting call gets a limit of 2, which is enough to tell. A MIL item ID of 0 is
		/// passed as -1.
		/// </summary>
		private void CheckForVariations()
		{
			if (string.IsNullOrEmpty(DisplaySelector))
			{
				IsVariationsVisible = false;
				return;
			}

			string realAct = RealSelectedActivity;
			decimal milItemID = _model.TransferItem.SearchResultItem.ItemID != 0 ? _model.TransferItem.SearchResultItem.ItemID : new decimal(-1);
			bool isComponent = _model.TransferItem.FromComponent;
			if(!isComponent && EstDataPriceList.CountVariations(_model.TransferItem.Cat, _model.TransferItem.Sel, realAct, milItemID, 2) > 1)
			{
				IsVariationsVisible = true;
				return;
			}
			
			IsVariationsVisible = false;
		}

		#endregion

		#region Select Vendor
		public bool IsSelectVendorVisible
		{
			get
			{
				return _isSelectVendorVisible;
			}
			set
			{
				if (value == _isSelectVendorVisible) return;
				_isSelectVendorVisible = value;
				OnChange("IsSelectVendorVisible");
			}
		}

		public bool IsSelectVendorEnabled
		{
			get
			{
				return _isSelectVendorEnabled && !IsReadOnly;
			}
			set
			{
				if (value == _isSelectVendorEnabled) return;
				_isSelectVendorEnabled = value;
				OnChange("IsSelectVendorEnabled");
			}
		}

		public RelayCommandBase SelectVendorCommand { get; private set; }

		public void OnSelectVendorCommand()
		{
			
		}

		/// <summary>
		/// Only ever hides the vendor link: with an empty or invalid category, or no item.
		/// </summary>
		private void SetVendorItemLinkVisibility()
		{
			if(_model.LinStates.CatIsEmpty || !_model.LinStates.CatIsValid || _model.TransferItem == null)
			{
				IsSelectVendorVisible = false;
			}
		}
		#endregion
		
		#region Description

		public bool IsDescriptionEnabled
		{
			get
			{
				return _isDescriptionEnabled;
			}
			set
			{
				if (value == _isDescriptionEnabled) return;
				_isDescriptionEnabled = value;
				OnChange("IsDescriptionEnabled");
			}
		}

		/// <summary>
		/// Getter: summaries and a focused description box get the raw stored text. Otherwise
		/// RefGrpID is set to the first marked group as a side effect and the description is
		/// expanded and translated. Setter: stores the text in the model unchanged.
		/// </summary>
		public string DisplayDescription
		{
			get
			{

				if (_model.IsSummary || _lastFocusedItem == FocusItem.Description)
				{
					return _model.DisplayDescription;
				}
				_model.TransferItem.RefGrpID = _model.GroupMarks.Count == 0 ? 0 : _model.GroupMarks[0];
				string actualDescription;
				EstData.ExpandDescAndTranslate(_model.TransferItem, out actualDescription); 
				return actualDescription;
			}
			set
			{
				_model.DisplayDescription = value;
			}
		}
		
		/// <summary>
		/// While the description box has focus, its shown text is replaced with the translated item
		/// description, or the category description for misc selectors. DescSuppressChangedEvent
		/// prevents re-entry.
		/// </summary>
		private void UpdateDescriptionField()
		{
			if (_model.LinStates.DescSuppressChangedEvent) return;

			_model.LinStates.DescSuppressChangedEvent = true;
			TransferItemDoc transferItemDoc = _model.TransferItem;

			if (_lastFocusedItem == FocusItem.Description)
			{
				string displayDescription = Translator.ItemDescToDisplay(transferItemDoc.Cat, transferItemDoc.Sel, transferItemDoc.Desc);
				if (transferItemDoc.CatDoc.Desc == displayDescription) //Used for detecting misc selectors
				{
					displayDescription = Translator.CatDescToDisplay(transferItemDoc.Cat, transferItemDoc.CatDoc.Desc);
				}
				DisplayDescription = displayDescription;

			}
			_model.LinStates.DescSuppressChangedEvent = false;
		}

		private void ChangeDescription(string realDesc, string dispDesc)
		{
			_model.ChangeDescription(realDesc, dispDesc);
			OnChange("DisplayDescription");
		}

		#endregion

		#region Quantity

		/// <summary>
		/// Returns null in Insert mode, and for a summary whose lookup entry is missing. A modified
		/// summary returns its lines in the marked groups; any other modified item returns its own
		/// ID.
		/// </summary>
		private List<int> GetLinIds()
		{
			if (_model.Mode != EditMode.Modify)
			{
				return null;
			}

			if (_model.IsSummary)
			{
				// get item IDs from a LinLinkList
				int linID = _model.ItemID;
				var qlSum = EstData.QuickLookup.GetQLSum(linID);
				if (qlSum != null)
				{
					return qlSum.GetLinIDsInGroups(_model.GroupMarks);
				}
			}
			else
			{
				// For non-summaries the quantity textbox is read only
                var ids = new List<int>(){_model.ItemID};
				return ids;
			}
			
			return null;
		}

		private void UpdateQuantity()
		{
		}

		/// <summary>
		/// Evaluates the calculation once per line, or once per marked group for an advanced
		/// calculation, and sums the results. For example, two lines giving 3 and 4.5 set the
		/// quantity to 7.5. When AllCalcSame is false, each line uses the calculation from its own
		/// summary reference. An empty calculation gives quantity 0. The sum is then stored through
		/// ChangeQuantity, which sets CalcIsValid.
		/// </summary>
		private bool ReCalcQuantity()
		{
			bool calcAllSame = _model.AllCalcSame;
			string origCalc = _model.TransferItem.Calc;

			_model.LinStates.CalcErrorString = null;

			string formulaError;
			double totalQuan = 0;

			if (origCalc.Length > 0)
			{
				var linIDs = GetLinIds();
				if (linIDs != null)
				{
					foreach (int linID in linIDs)
					{
						int calcGroupingID = EstData.GetGroupingIDForItem(linID);

						string realCalc = origCalc;
						if (!calcAllSame)
						{
							realCalc = string.Empty;

							ItemDoc itemDoc;
							if (((ProjectDoc) EstData).Get(linID, out itemDoc))
							{
								ItemSummaryRefDoc summaryRefDoc;
								itemDoc.GetSummaryRef(out summaryRefDoc);
								realCalc = summaryRefDoc.Calc;
							}

						}
						double quantity;
						bool success = EstData.EvaluateCalculationAndFormula(null, _model.TransferItem,
															                 realCalc, calcGroupingID, linID,
															                 out quantity,
															                 out _missingSupplied, 	//updates global variable
                                                                             true,
                                                                             true,
															                 out formulaError, false);

						// A failed evaluation returns false at once, before ChangeQuantity runs,
						// so CalcIsValid is not changed on this path.
						if (!success)
						{
							return false;
						}

						// In the per-line path each line's quantity is range-checked on its own
						// before being added.
						if (!ValidateQuantity(quantity, out formulaError))
						{
							_model.LinStates.CalcErrorString = formulaError;
							return false;
						}

						totalQuan += quantity;
					}
				}
				else	// must be AdvCalc, and thus this calc is shared by all lines
				{
			    	var marks = _model.GroupMarks.GetMarkedGrpIDs();
				    foreach (int grpID in marks)
				    {
					    double quantity;
					    bool success = EstData.EvaluateCalculationAndFormula(null, _model.TransferItem,
                                                                             _model.TransferItem.Calc, grpID, 0, 
						                                                     out quantity,
						                                                     out _missingSupplied, 	//updates global variable
                                                                             true,
                                                                             true,
						                                                     out formulaError, false);
    
					    if (!success)
					    {
						    return false;
					    }

					    totalQuan += quantity;
				    }
				}
			}

            if (ChangeQuantity(totalQuan, out formulaError))
            {
	            UpdateDescriptionField();
	            _model.LinStates.CalcIsValid = true;
                return true;
            }
			_model.LinStates.CalcErrorString = formulaError;
			_model.LinStates.CalcIsValid = false;
			return false;
		}

		public void SetCalculationOptionsVisibility(bool showCalcBox)
		{
			IsCalcMultiButtonVisible = !showCalcBox;
			IsCalcCalcBoxVisible = showCalcBox;
		}

		/// <summary>
		/// No warning in SketchNoSave mode. The cancel flag is reset every time.
		/// </summary>
		private void DoCalcErrorMsg()
		{
			if (!_userClickedCancelButton && !_model.SketchNoSave)
			{
				ProjInfoDoc projInfoDoc = ((ProjectDoc) _model.EstData).Info;
				string profileCode = projInfoDoc.ProfileCode;
				string projCode = projInfoDoc.ProjCode;
				EstimateDialogs estimateDialogs = EstimateDialogs.GetInstance(profileCode, projCode);
				estimateDialogs.SendWarning(RS.EWD2_ERROR_CALCULATION(_model.LinStates.CalcErrorString));
				OnFocusField(FocusItem.CalcBox);
			}
			_userClickedCancelButton = false;
		}

		public bool IsCalcMultiButtonVisible
		{
			get
			{
				return _isCalcMultiButtonVisible;
			}
			set
			{
				if (value == _isCalcMultiButtonVisible) return;
				_isCalcMultiButtonVisible = value;
				OnChange("IsCalcMultiButtonVisible");
			}
		}

		public bool IsCalcMultiButtonEnabled
		{
			get
			{
				return _isCalcMultiButtonEnabled;
			}
			set
			{
				if (value == _isCalcMultiButtonEnabled) return;
				_isCalcMultiButtonEnabled = value;
				OnChange("IsCalcMultiButtonEnabled");
			}
		}

		public RelayCommandBase CalcButtonCommand { get; set; }

		/// <summary>
		/// After the user confirms, SummarySaveAnyway is set and the single calc box replaces the
		/// multi button.
		/// </summary>
		public void OnCalcButtonCommand()
		{

			ProjInfoDoc projInfoDoc = ((ProjectDoc) _model.EstDataPriceList.ED).Info;
			string profileCode = projInfoDoc.ProfileCode;
			string projCode = projInfoDoc.ProjCode;
			EstimateDialogs estimateDialogs = EstimateDialogs.GetInstance(profileCode, projCode);

			estimateDialogs.AskYesNoQuestion(RS.EWD2_LIN_ITEM_PAD_SUMMARY_CALC_CHANGE, delegate(bool answeredYes)
			{
				if (!answeredYes) return;
				_model.SummarySaveAnyway = true;
				{

					SetCalculationOptionsVisibility(true);
					UpdateQuantity();
				}
			});

		}

		public bool IsCalcCalcBoxVisible
		{
			get
			{
				return _isCalcCalcBoxVisible;
			}
			set
			{
				if (value == _isCalcCalcBoxVisible) return;
				_isCalcCalcBoxVisible = value;
				OnChange("IsCalcCalcBoxVisible");
			}
		}

	    public bool IsCalcCalcBoxEnabled
	    {
		    get
		    {
		        return _isCalcCalcBoxEnabled;
		    }
		    set
		    {
				if (value == _isCalcCalcBoxEnabled) return;
				_isCalcCalcBoxEnabled = value;
				OnChange("IsCalcCalcBoxEnabled");
		    }
	    }

		public string RealCalculation
		{
			get
			{
				return Translator.CalcFromDisplay(CalcBoxPresenter.Text);
			}
		}

		public CalcBoxPresenter CalcBoxPresenter { get; private set; }

		/// <summary>
		/// Programmatic rewrites of the calc box set CalcSuppressChangedEvent and are ignored. A
		/// user edit that validates reloads the pad.
		/// </summary>
		private void HandleCalcBoxPresenterValueChanged(object sender, ValueChangedEventArgs e)
		{
			if (!_model.LinStates.CalcSuppressChangedEvent)
			{
				ValidateCalculationFieldAsync(success =>
                    {
                    	if (success)
                    	{
    		                SetPadData();
                    	}
                    });
			}
		}

		/// <summary>
		/// A changed calculation is evaluated as user input. An unchanged CalcXpert calculation is
		/// evaluated again and, on success, moves focus to Unit. Any other unchanged calculation is
		/// simply marked valid.
		/// </summary>
		private void ValidateCalculationFieldAsync([NotNull] Action<bool> onComplete)
		{
			string calcText = CalcBoxPresenter.Text;
			_model.LinStates.CalcIsEmpty = calcText.Length == 0;
			string realCalc = Translator.CalcFromDisplay(calcText);

			if (realCalc != _model.TransferItem.Calc)
			{
				ChangeCalculationAsync(realCalc, false, true, onComplete);
				return;
			}

			if (Item.IsCalcXpert(realCalc))
			{
				ChangeCalculationAsync(realCalc, false, true, delegate(bool success)
				{
					if(success)
					{
						OnFocusField(FocusItem.Unit);
					}
					_model.LinStates.CalcIsValid = success;
					SysAction.RunAction(onComplete, success);
				});
			}
			else
			{
				_model.LinStates.CalcIsValid = true;
				SysAction.RunAction(onComplete, true);
			}
		}
		
		#endregion

		#region SketchOptions
		public bool IsSketchOptionsVisible
		{
			get
			{
				return _isSketchOptionsVisible;
			}
			set
			{
				if (value == _isSketchOptionsVisible) return;
				_isSketchOptionsVisible = value;
				OnChange("IsSketchOptionsVisible");
			}
		}

		public bool IsSketchOptionsEnabled
		{
			get
			{
				return _isSketchOptionsEnabled;
			}
			set
			{
				if (value == _isSketchOptionsEnabled) return;
				_isSketchOptionsEnabled = value;
				OnChange("IsSketchOptionsEnabled");
			}
		}

		public RelayCommandBase SketchOptionsCommand { get; private set; }

		/// <summary>
		/// For "&amp;" in Insert mode, on an item with editable options that exclude the remove
		/// activity, the options dialog is opened for "+". On OK, the first option and the SKU are
		/// written to the item and the quantity is recalculated.
		/// </summary>
		public void OnSketchOptionsCommand()
		{
			TransferItemDoc trItem;
            
			trItem = _model.TransferItem;

			var options = new List<string>(){trItem.SketchOptions};

			var activity = trItem.Act;
			
			var sku = trItem.SKU;

			if ((activity == "&") && (trItem.ItemDef.HasItemEditableOptions) && (trItem.ItemDef.ExcludeRemoveActOptions) && (_model.Mode == EditMode.Insert))
			{
				activity = "+";
			}

            var model = new ItemPropertiesModel(options, trItem.ItemDef.ItemOptionsData, activity, sku, _model.IsReadOnly, _model.Xm8State.IsGlobalVersion, _model.Xm8State.Translator);
			var presenter = new ItemPropertiesPresenter(model);
			presenter.EventCloseWindow += delegate()
			                              	{
			                              		if (presenter.DialogResult == true)
			                              		{
			                              			trItem.SketchOptions = presenter.ItemOptions[0];
													trItem.SKU = presenter.SKU;
			                              			_model.ChangedSketchOptions = true;

                                                    // Recalc the quantity based on the new option
			                              			ReCalcQuantity();
			                              		}
			                              	};
			OnOpenView(presenter, OpenItemProperties);
		}

		/// <summary>
		/// The options list always holds one element, so only its content matters. The button shows
		/// when the item has sketch options, or has editable options that still apply to its
		/// activity ("-" is excluded when remove options are excluded).
		/// </summary>
		private void SetItemPropVisibility()
		{
			var options = new List<string>(){_model.TransferItem.SketchOptions};

			if ((options.Count > 0 && !string.IsNullOrEmpty(options[0])) || ((_model.TransferItem.ItemDef.HasItemEditableOptions) && (!_model.TransferItem.ItemDef.ExcludeRemoveActOptions || _model.TransferItem.Act != "-")))
			{
				IsSketchOptionsVisible = true;
				IsSketchOptionsEnabled = EstData.LineItemsContainSambrimeRelOptionsAndSku(_model.GroupMarks, _model.ItemID);

			}
			else
			{
				IsSketchOptionsVisible = false;
			}
		}
		#endregion

		#region Calculation
		public string CalcQuantity
		{
			get
			{
				return _calcQuantity;
			}
			set
			{
				if (value == _calcQuantity) return;
				_calcQuantity = value;
				OnChange("CalcQuantity");
			}
		}

		/// <summary>
		/// The quantity is range-checked first and stored only if it passes. NaN is stored in Qty
		/// and flagged in QtyIsNaN, but shown as "0.00"; 2.5 is shown as "2.50".
		/// </summary>
		private bool ChangeQuantity(double quantity, out string error)
		{
			if(!ValidateQuantity(quantity, out error))
				return false;

			_model.TransferItem.Qty = quantity;
			
			_model.LinStates.QtyIsNaN = double.IsNaN(quantity);
			if (_model.LinStates.QtyIsNaN)
			{
				quantity = 0;
			}

			CalcQuantity = quantity.ToString("n2");
			UpdatePriceFields(true);

			return true;
		}

		/// <summary>
		/// Rejects negative quantities, quantities above 9,999,999.99, and extended prices outside
		/// ±999,999,999.99. CalcSuppressUIOnChangedEvent suppresses these error messages but not
		/// the rejection.
		/// </summary>
		private bool ValidateQuantity(double quantity, out string error)
		{
			error = null;
			if (SysMath.IsNegative(quantity))
			{
				if (!_model.LinStates.CalcSuppressUIOnChangedEvent)
					error = RS.EWD2_CANT_BE_NEGATIVE;
				return false;
			}

			if (quantity > 9999999.99)
			{
				if (!_model.LinStates.CalcSuppressUIOnChangedEvent)
					error = RS.EWD2_CANT_REACH_TEN_MILLION;
				return false;
			}

			string realAct = RealSelectedActivity;
			QuickLookup quickLookup = EstData.QuickLookup;
			double extendedPrice = _model.TransferItem.GetExtendedPrice(realAct, quantity, quickLookup.UnitPriceDecPlaces);
			if (SysMath.CompareDoubles(extendedPrice, 999999999.99) > 0 || SysMath.CompareDoubles(extendedPrice, -999999999.99) < 0)
			{
				if (!_model.LinStates.CalcSuppressUIOnChangedEvent)
					error = RS.EWD2_RESULT_TOO_BIG; // $999,999,999.99
				return false;
			}

			// The new estimate total is the lookup total plus this extended price. For example, a
			// total of 999,999,000.00 plus 2,000.00 exceeds the limit. It is allowed only when Qty
			// already equals this quantity, so an existing total is not rejected when
			// re-validated.
			double newTotal = quickLookup.Total + extendedPrice;
			if (SysMath.CompareDoubles(newTotal, 999999999.99) > 0 || SysMath.CompareDoubles(newTotal, -999999999.99) < 0)
			{
				if (SysMath.CompareDoubles(_model.TransferItem.Qty, quantity) != 0)  // if already set, it's ok
				{
					error = RS.EWD2_RESULT_WILL_EXCEED_MAX; // $999,999,999.99
					return false;
				}
			}
			return true;
		}
		#endregion

		#region Unit
		public ObservableCollection<string> RealUnitCollection { get; private set; }

		/// <summary>
		/// Getter: the display form of the real unit, or null. Setter: null clears the unit; any
		/// other value is converted to a real code and stored when it differs, or always while a
		/// deferred load is pending.
		/// </summary>
		public string CalcDisplayUnit
		{
			get
			{
				if (_model.RealUnit != null)
				{
					return State.Translator.UnitCodeToDisplay(_model.RealUnit);
				}
				return _model.RealUnit;
			}
			set
			{
				if (value == null && value != _model.RealUnit)
				{
					_model.RealUnit = null;
					OnChange(PROPERTY_CALC_DISPLAY_UNIT);
				}
                else
				{
					var newRealUnit = State.Translator.UnitCodeFromDisplay(value);
                    if (_model.RealUnit != newRealUnit || _delayUnitLoad)
					{
						_model.RealUnit = newRealUnit;
						OnChange(PROPERTY_CALC_DISPLAY_UNIT);
					}
				}
			}
		}

		public bool UnitLastChangedFromAutoComplete { get; set; }

		public bool IsCalcUnitEnabled
		{
			get
			{
				return _isCalcUnitEnabled;
			}
			set
			{
				_isCalcUnitEnabled = value;
				OnChange("IsCalcUnitEnabled");
			}
		}

		public RelayCommandBase CalcUnitCommand { get; private set; }

		/// <summary>
		/// Read-only and sketch-algorithm pads open the list in pick-only mode with a blue
		/// background. A different accepted unit is applied; cancelling returns focus to the unit
		/// field.
		/// </summary>
		public void OnCalcUnitCommand()
		{
			Core.MP.Model.SmartListModel.SLFlags flags = 0;
			if (_model.IsReadOnly || _model.SketchAlgorithmCreated)
			{
				flags |= Core.MP.Model.SmartListModel.SLFlags.BlueBackground | Core.MP.Model.SmartListModel.SLFlags.ItemPick;
			}

			var uomModel = new UnitOfMeasureSLModel(_model.EstData.Xm8Tables.Core.Lists, CalcDisplayUnit, flags, _model.Xm8State); 
			var uomPresenter = new UnitOfMeasureSLPresenter(uomModel);

	        uomPresenter.WindowClosedEvent += delegate(UnitOfMeasureSLModel returnedModel)
		        {
			        if (returnedModel.DialogAccepted)
			        {
						if (_model.RealUnit != returnedModel.SelectedCode)
						    ChangeUnit(returnedModel.SelectedCode);
			        }
			        else
			        {
			            OnFocusField(FocusItem.Unit); 
			        }
		        };

            OpenCalcUnitOfMeasureSL(uomPresenter);
		}

		/// <summary>
		/// Replays a unit requested before the list loaded, then clears the pending flag.
		/// </summary>
		private void OnGetUnitsComplete(ObservableCollection<string> units)
		{	
			RealUnitCollection = new ObservableCollection<string>(units);
			OnChange("RealUnitCollection");

			OnChange("IsCalcUnitEnabled");
			if (_delayUnitLoad)
			{
				ChangeUnit(_delayRealUnit);
				_delayUnitLoad = false;
			}
		}

		/// <summary>
		/// Evaluates a calculation and stores it with the resulting quantity. A calculation not
		/// entered by the user is first shown in the calc box with change events suppressed. When
		/// CalcSuppressUIOnChangedEvent is set, nothing is evaluated and the calculation is
		/// reported invalid.
		/// </summary>
		private void ChangeCalculationAsync([NotNull] string realCalc, bool calcOnly, bool userEntered, Action<bool> onComplete)
		{
			if(!userEntered)
			{
				_model.LinStates.CalcSuppressChangedEvent = true;
				CalcBoxPresenter.Text = Translator.CalcToDisplay(realCalc);
				_model.LinStates.CalcSuppressChangedEvent = false;
			}

			_model.LinStates.CalcErrorString = null;
			
			bool hasColon = realCalc.IndexOf(':') > -1;
			string oldCalc = _model.TransferItem.Calc;

			if (!_model.LinStates.CalcSuppressUIOnChangedEvent)
			{
				int linID = _model.ItemID;
				int grpID = 0;
				// For a summary, the first line in the marked groups supplies the item and
				// grouping ID for evaluation. A grouping ID of 0 falls back to the first marked
				// group.
				if (_model.IsSummary)
				{
					var qlSum = EstData.QuickLookup.GetQLSum(linID);
					if (qlSum != null && qlSum.LinLinkCount > 0)
					{
						linID = qlSum.GetFirstLinIDInGroups(_model.GroupMarks);
					}
					grpID = EstData.GetGroupingIDForItem(linID);
				}
				if (grpID == 0)
				{
					grpID = _model.GroupMarks.Count == 0 ? 0 : _model.GroupMarks[0];
				}

                
                EstData.EvaluateCalculationAndFormulaAsync(_model.TransferItem, realCalc, grpID, linID, calcOnly,
                userEntered, false, PopupFormulaWindow, delegate(bool success, double val, bool missingSupplied, string errorStr)
                {
                    // On failure, a stored calculation is dropped; in sketch no-save mode a
                    // user-entered one is kept. A calculation with ':' that produced no error
                    // while the field was valid still counts as success and moves focus to Unit.
                    // Otherwise the field is marked invalid when the box text differs from the
                    // stored calculation.
                    if (!success)
                    {
                        if (!userEntered)
                        {
                            _model.TransferItem.Calc = string.Empty;
                        }
                        else if (_model.SketchNoSave)
                        {
                            _model.TransferItem.Calc = realCalc;
                        }
                        
                        if (!calcOnly)
                        {
                            _model.LinStates.CalcErrorString = errorStr;
                        }

                        if (hasColon && string.IsNullOrEmpty(_model.LinStates.CalcErrorString) && _model.LinStates.CalcIsValid)
                        {
                            OnFocusField(FocusItem.Unit);
                            SysAction.RunAction(onComplete, true);
                        }
                        else
                        {
                            if (RealCalculation != _model.TransferItem.Calc)
                            {
                                if (hasColon)
                                {
                                    OnFocusField(FocusItem.CalcBox);
                                }

                                _model.LinStates.CalcIsValid = false;
                            }

                            SysAction.RunAction(onComplete, false);
                        }
                        return;
                    }

                    // A successful calculation is stored and the quantity recalculated. If the
                    // recalculated quantity is rejected, the old calculation is restored and the
                    // callback gets false.
                    _model.TransferItem.Calc = userEntered ? realCalc : Translator.CalcFormulaCodeToDisplay(realCalc);
			
                    if (!ReCalcQuantity())
					{
						_model.TransferItem.Calc = oldCalc;
                        SysAction.RunAction(onComplete, false);
					}
                    else
                    {
                        SysAction.RunAction(onComplete, true);
                    }
                });
				return;
			}

			_model.LinStates.CalcIsValid = false;
			SysAction.RunAction(onComplete, false);
		}

		/// <summary>
		/// Shows the formula dialog tagged with the category and selector. The answer and whether
		/// OK was clicked go back to the evaluator only when the dialog returns a model. If the
		/// presenter has no formula, nothing is shown and onComplete is never called.
		/// </summary>
		private void PopupFormulaWindow([NotNull] BaseFormula formula, [NotNull] string category, [NotNull] string selector, [NotNull] Action<bool, double> onComplete)
		{
            var fPresenter = new FormulaPresenter(new FormulaModel(formula));
            
			if (fPresenter.Formula != null)
            {
                fPresenter.Formula.Category = category;
                fPresenter.Formula.Selector = selector;
				fPresenter.WindowClosedEvent += delegate(FormulaModel model)
				{
					if (model != null)
					{
                        SysAction.RunAction(onComplete, model.OkClicked, model.Formula.Answer);
					}
				};	
                SysAction.RunAction(OpenFormulaView, fPresenter);
            }
        }

		/// <summary>
		/// Re-evaluates the calc box text as user input, with no completion callback.
		/// </summary>
		private void ShowFormulaView()
		{
			ChangeCalculationAsync(CalcBoxPresenter.Text, false, true, null);
		}

		/// <summary>
		/// An empty unit, or one missing from the loaded list, sets both UnitIsValid false and
		/// UnitIsEmpty true, even when the unit is only unknown.
		/// </summary>
		private bool ValidateUnitField(string realUnit)
		{
			if(realUnit.Length == 0 || RealUnitCollection.FirstOrDefault(i => i == realUnit) == null)
			{                
                _model.LinStates.UnitIsValid = false;
                _model.LinStates.UnitIsEmpty = true;
				return false;
			}
			_model.LinStates.UnitIsValid = true;
            _model.LinStates.UnitIsEmpty = false;
			return true;
		}

		/// <summary>
		/// Before the units list loads, the unit is stored for a deferred replay and false is
		/// returned. An empty unit skips validation and is written through to the item.
		/// </summary>
		private bool ChangeUnit([NotNull] string realUnit)
		{
			if (RealUnitCollection.Count == 0)
			{
				_delayUnitLoad = true;
				_delayRealUnit = realUnit;
				return false;
			}

			if (realUnit.Length == 0 || ValidateUnitField(realUnit))
			{
				CalcDisplayUnit = realUnit;
				_model.TransferItem.Unit = _model.RealUnit;
				return true;
			}
			return false;
		}

		#endregion

		#region Unit Price

		public string UnitPriceValue
		{
			get
			{
				return _unitPriceValue;
			}
			set
			{
				_unitPriceValue = value;
				OnChange("UnitPriceValue");
			}
		}

		public bool IsUnitPriceEnabled
		{
			get
			{
				return _isUnitPriceEnabled;
			}
			set
			{
				_isUnitPriceEnabled = value;
				OnChange("IsUnitPriceEnabled");
			}
		}

		public RelayCommandBase UnitPriceCommand { get; private set; }

		/// <summary>
		/// Switches the extra pad to tab 2 and focuses its replacement price field.
		/// </summary>
		public void OnUnitPriceCommand()
		{
			LineItemPadExtraPresenter.ChangeTab(2);
			LineItemPadExtraPresenter.OnSetFocusOnReplacePrice();
		}
		#endregion

		#region Total
		public string CalcTotal
		{
			get
			{
				return _calcTotal;
			}
			set
			{
				_calcTotal = value;
				OnChange("CalcTotal");
			}
		}
		#endregion	
		#region Depreciation

		[NotNull]
		public DepreciationEditPresenter DepreciationEditPresenter
		{
			get
			{
				return _depreciationEditPresenter;
			}
			set
			{
				_depreciationEditPresenter = value;
			    OnChange(() => DepreciationEditPresenter);
			}
		}
		private DepreciationEditPresenter _depreciationEditPresenter;

	    /// <summary>
	    /// PWI on an estimate where IsNonSFPWI is true forces the item recoverable and its
	    /// depreciation to 0. PWI or replacement zeroes the depreciation amount and percentage
	    /// before the editor refreshes from the item.
	    /// </summary>
	    private void SetDepreciation()
		{
			TransferItemDoc transferItemDoc = _model.TransferItem;
			bool resetDeprecForNonSFPWI = transferItemDoc.PaidIfIncurred && EstData.IsNonSFPWI();
			if(resetDeprecForNonSFPWI)
			{
				DepreciationEditPresenter.IsRecoverable = true;
			}

            if (_model.TransferItem.PaidIfIncurred || _model.TransferItem.MarkedForReplacement)
            {
                DepreciationEditPresenter.Amount = 0;
                DepreciationEditPresenter.Percentage = 0;
            }

			DepreciationEditPresenter.RefreshData(_model.TransferItem);

			AdjustDepreciationIfNecessary(resetDeprecForNonSFPWI);
		}

		private void AdjustDepreciationIfNecessary(bool resetDeprecForNonSFPWI)
		{
			if (!DepreciationEditPresenter.IsDepreciationEnabled || resetDeprecForNonSFPWI)
			{
				_model.TransferItem.Deprec = 0;
			}

			// Upgraded items are also always recoverable.
			if (_model.EstData.QuickLookup.IsUpgradedItem(_model.TransferItem.RefItemID) || resetDeprecForNonSFPWI)
			{
				_model.TransferItem.Recoverable = true;
			}
		}

		public void OnDeprMultiButtonCommand()
		{

			ProjInfoDoc projInfoDoc = ((ProjectDoc) _model.EstDataPriceList.ED).Info;
			string profileCode = projInfoDoc.ProfileCode;
			string projCode = projInfoDoc.ProjCode;
			EstimateDialogs estimateDialogs = EstimateDialogs.GetInstance(profileCode, projCode);

			estimateDialogs.AskYesNoQuestion(RS.EWD2_LIN_ITEM_PAD_SUMMARY_DEPR_CHANGE, OnDeprMultiYesNoClosed);
		}

		/// <summary>
		/// After confirmation, SummarySaveAnyway is set and the field states are refreshed.
		/// </summary>
		private void OnDeprMultiYesNoClosed(bool isYes)
		{
			if (isYes)
			{
				_model.SummarySaveAnyway = true;
				SetAllFields();
			}
		}

		private void ChangeDepreciation()
		{
			DepreciationEditPresenter.RefreshData(_model.TransferItem);
		}
		#endregion
		#region Coverage Combo

		public bool UseCoverageDefaults
		{
			get
			{
				return SelectedCov != null && SelectedCov.CoverageID == GRP_DEFAULT_COV_ID;
			}
		}

		private void InitializeCoverages()
		{
			if(CovCollection == null)
			{
				CovCollection = new ObservableCollection<CoverageDataRow>();
			}
			else
			{
				CovCollection.Clear();
			}
		}

		/// <summary>
		/// Lists the coverages used in the estimate; additional ones are included for replaceable
		/// and replacing availabilities, and credit items are filtered by the last argument.
		/// Summaries get an extra "use grouping defaults" row. The given coverage is then selected.
		/// </summary>
		public void SetCoverageList(int covID, int subCovID)
		{
			var dataRows = _model.EstData.GetCoveragesUsedInEstimate(true, false, ShowAdditionalCoverages(), !_model.TransferItem.CreditItem);

			if(_model.IsSummary)
			{
				dataRows.Add(new CoverageDataRow(GRP_DEFAULT_COV_ID, RS.USE_GROUPING_DEFAULTS, CovBaseType.Unknown, false));
			}
			
			CovCollection.Clear();
			foreach (var dataRow in dataRows)
			{
				CovCollection.Add(dataRow);
			}

			ChangeCoverage(covID, subCovID);
		}

		private void SetCoverage()
		{
			OnChange("IsCovComboVisible");
			OnChange("IsCovComboEnabled");
		}

		private bool ShowAdditionalCoverages()
		{
			ItemAvailabilityType availability = _model.TransferItem.Availability;
			switch (availability)
			{
				case ItemAvailabilityType.Non_Replaceable:
				case ItemAvailabilityType.Non_Replacing:
				case ItemAvailabilityType.Replacing:
				case ItemAvailabilityType.ReplacingMultiple:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Selects the first row whose coverage ID matches and, when subCovID is not 0, whose sub
		/// coverage matches. For example, covID 5 with subCovID 0 picks the first row with ID 5.
		/// The item, its minimum and the flood defaults are then updated. With no match the
		/// coverage is flagged empty and invalid. The result is always true.
		/// </summary>
		private bool ChangeCoverage(int covID, int subCovID)
		{
			if (CovCollection == null)
			{
				CovCollection = new ObservableCollection<CoverageDataRow>();
				OnChange("CovCollection");
			}
			
			// Guards against re-entry from the SelectedCov setter, which calls back into this
			// method.
			if (_model.LinStates.CovSuppressChangedEvent) return true;

			_model.LinStates.CovSuppressChangedEvent = true;
			
			CoverageDataRow coverageDataRowToSelect = CovCollection.FirstOrDefault(coverageRow => coverageRow.CoverageID == covID &&
				(subCovID == 0 || coverageRow.SubCoverageID == subCovID));
			if (coverageDataRowToSelect != null)
			{
				SelectedCov = coverageDataRowToSelect;

				var transferItem = _model.TransferItem;
				bool wasUpgrade = ItemDoc.IsUpgradeItem(transferItem.Availability);
                int oldKnownCoverageId = transferItem.KnownCoverageID;
				transferItem.ChangeCoverageInfo((ProjectDoc)_model.EstData, covID, subCovID, _model.GetReplacesIDs().Count > 0);

				// Maintain the state before the first, but adjust after
				if (!wasUpgrade)
				{
					if (_model.EstData.Xm8State.IsAvailable(AvailableEnum.PaidIfIncurred) && ItemDoc.IsUpgradeItem(transferItem.Availability))
					{
						transferItem.PaidIfIncurred = true;
					}
				}

				if (((ProjectDoc) EstData).Info.IsFemaFlood)
                    if (EstData.UpdateTransferItemForFemaFloodDefaults(EstDataPriceList.PL, transferItem, oldKnownCoverageId)) {
                        LineItemPadExtraPresenter.UpdateUnitPriceControlUI();
                    }

				if (transferItem.Minimum != null)
                    transferItem.Minimum.SetCoverageInfo((ProjectDoc)_model.EstData, transferItem.KnownCoverageID, transferItem.KnownSubLimitCoverageID, false);

				_model.LinStates.CovIsEmpty = false;
				_model.LinStates.CovIsValid = true;
			}
			else
			{
				_model.LinStates.CovIsEmpty = true;
				_model.LinStates.CovIsValid = false;
			}
			SetAllFields();
			_model.LinStates.CovSuppressChangedEvent = false;
			return true;
		}

		public bool IsCovComboVisible
		{
			get
			{
                return _model.Xm8State.IsAvailable(AvailableEnum.LineItemPad_Coverage);
			}
		}

		public bool IsCovComboEnabled
		{
			get
			{
				// Bit 256 of LinFlags is passed through as a flag; the estimate makes the decision
				// from it, the read-only state, the groups, the list size and the number of
				// replaced IDs.
				return EstData.IsCoverageComboEnabled(IsReadOnly,
													  ((int) _model.LinFlags & 256) != 0,
													  _model.GroupMarks, _model.TransferItem, CovCollection.Count, _model.GetReplacesIDs().Count);	
			}
		}

		public ObservableCollection<CoverageDataRow> CovCollection { get; private set; }

		/// <summary>
		/// The selection is derived from the item's known coverage IDs, not stored. The setter
		/// ignores null and applies the row through ChangeCoverage.
		/// </summary>
		public CoverageDataRow SelectedCov
		{
			get
			{
				return CovCollection.FirstOrDefault(r => r.CoverageID == _model.TransferItem.KnownCoverageID && 
														(_model.TransferItem.KnownSubLimitCoverageID == 0 ||
														 r.SubCoverageID == _model.TransferItem.KnownSubLimitCoverageID));
			}
			set
			{
				if (value == null) return;
				ChangeCoverage(value.CoverageID, value.SubCoverageID);
				OnChange("SelectedCov");
			}
		}

        public string CovNameWidth
        {
			[NotNull]
			get
			{
			    if(!_model.Xm8State.IsAvailable((AvailableEnum.CoverageFieldWidth)))
			    {
			        return "160";
			    }
			    return "630";
			}
		}
		#endregion
	
		#region Associations	
		/// <summary>
		/// Shown for upgrade items inside a group, unless upgrade associations are prevented.
		/// </summary>
		public bool IsCovAssociationsVisible
		{
			get
			{
				return !_model.PreventUpgradeAssociations &&
				       ItemDoc.IsUpgradeItem(_model.TransferItem.Availability) &&
				       _model.GroupMarks.Count > 0;
			}
		}

		public string CovAssociationsLabel
		{
			get
			{
				return _model.EstData.GetAssociationsDisplayValue(_model.TransferItem, _model.GetReplacesIDs());
			}
		}

	
		public RelayCommand CovAssociationsCommand { get; private set; }

		public void OnCovAssociationsCommand()
		{
			if(_model.IsSummary)
			{
				SummaryAssociations();
				return;
			}
			LineItemAssociations();
		}

		private void SetAssociations()
		{
			OnChange("IsCovAssociationsVisible");
			OnChange("CovAssociationsLabel");
            LineItemPadExtraPresenter.RefreshLaborMinimumVisibility();
		}

		/// <summary>
		/// Offers the upgradable items of the first marked group for this coverage and lets the
		/// user choose which ones the item replaces. A set that the estimate rejects shows a
		/// warning and changes nothing. Otherwise the selection replaces the item's Replaces list,
		/// and for PWI items the availability switches between Non_Replacing and Non_Replaceable.
		/// </summary>
		private void LineItemAssociations()
		{
			LineItemData data = _model.LineItemData;
			TransferItemDoc trItem = data.TransferItem;
			EstData estData = data.EstDataPriceList.ED;
			int grpID = data.GroupMarks[0];
			IDRefList existingReplaces = data.GetReplacesIDs(estData);
			int existingReplacedCount = existingReplaces.Count;

			IDRefList availableReplaces = estData.LIN_GetUpgradableItems(grpID,
			                                                               trItem.KnownCoverageID, trItem.RefItemID,
			                                                               trItem.RefSumItemID);

			var chooseItemFromRoomSLModel = new ChooseItemFromRoomSLModel(estData, existingReplaces, true,
			                                                              data.IsReadOnly, true, availableReplaces, false);

			var chooseItemFromRoomSLPresenter = new ChooseItemFromRoomSLPresenter(chooseItemFromRoomSLModel);
			chooseItemFromRoomSLPresenter.WindowClosedEvent += delegate(ChooseItemFromRoomSLModel returnedModel)
			{
				if (returnedModel.DialogResult != Result.OK)
					return;

				IDRefList newIDRefList = returnedModel.GetSelectedIDs();

				if (!estData.LIN_IsLegalSetoOfAssociatedUpgradeItems(trItem.RefItemID, newIDRefList))
				{
					ProjInfoDoc projInfoDoc = ((ProjectDoc)_model.EstDataPriceList.ED).Info;
					string profileCode = projInfoDoc.ProfileCode;
					string projCode = projInfoDoc.ProjCode;
					EstimateDialogs.GetInstance(profileCode, projCode).SendWarning(RS.MULT_TO_MULT_UPGRADES);
					return;
				}

				trItem.Replaces = newIDRefList;

				int newReplacedCount = data.GetReplacesIDs(estData).Count;
				// Going from no replaced items to some raises the coverage combo's enabled change.
				if (existingReplacedCount == 0 && newReplacedCount > 0)
				{
					OnChange("IsCovComboEnabled");
				}

				if (trItem.PaidIfIncurred)
				{
					trItem.Availability = (newReplacedCount > 0 ? ItemAvailabilityType.Non_Replacing : ItemAvailabilityType.Non_Replaceable);
				}

				// PWI is forced on when the replaced items include depreciated or PWI items.
				if (estData.ContainsItemsWithDepreciationOrPWI(
					_model.IsSummary, _model.GetSummaryReplacesIDs(), _model.GetReplacesIDs()))
				{
					IsCovIfIncurredChecked = true;
				}

				SetAllFields();
			};

            SysAction.RunAction(OpenChooseItemFromRoomSLView, chooseItemFromRoomSLPresenter);
		}

		/// <summary>
		/// Summary version of LineItemAssociations. It uses all marked groups and stores the
		/// replacements per group in SummaryReplacesSortedList. An illegal combination names the
		/// failing group's path in the warning.
		/// </summary>
		private void SummaryAssociations()
		{
			LineItemData data = _model.LineItemData;
			EstData estData = data.EstDataPriceList.ED;

			TransferItemDoc trItem = data.TransferItem;
			GroupMarks grpMarks = data.GroupMarks;
			IDRefList existingReplaces = data.GetReplacesIDs(estData);
			int existingReplacedCount = existingReplaces.Count;

			IDRefList availableReplaces = estData.SUM_GetUpgradableItems(grpMarks,
			                                                               trItem.KnownCoverageID, trItem.RefSumItemID);

			var chooseItemFromRoomSLModel = new ChooseItemFromRoomSLModel(estData, existingReplaces, true,
			                                                              data.IsReadOnly, true, availableReplaces, false);

			var chooseItemFromRoomSLPresenter = new ChooseItemFromRoomSLPresenter(chooseItemFromRoomSLModel);
			chooseItemFromRoomSLPresenter.WindowClosedEvent += delegate(ChooseItemFromRoomSLModel returnedModel)
			{
				if (returnedModel.DialogResult != Result.OK)
					return;
				
				// each selected summary could be for a different category - Summaries are by category. The first IDRef for each set of replacements
				// needs to exist in the other sets of replacements

				IDRefList newIDRefList = returnedModel.GetSelectedIDs();
				SysSortedList<int, IDRefList> replaces = estData.SUM_GetReplacesIDs(grpMarks, trItem.RefSumItemID, newIDRefList);

				int grpID;
				if (!estData.SUM_IsLegalSetoOfAssociatedUpgradeItems(trItem.RefSumItemID, replaces, out grpID))
				{
					string grpPath = estData.BuildGroupPath(grpID, true, false);

					ProjInfoDoc projInfoDoc = ((ProjectDoc)_model.EstData).Info;
					string profileCode = projInfoDoc.ProfileCode;
					string projCode = projInfoDoc.ProjCode;
					EstimateDialogs.GetInstance(profileCode, projCode).SendWarning(RS.MULT_TO_MULT_UPGRADES_SUM(grpPath));
					return;
				}

				data.SummaryReplacesSortedList = replaces;

				int newReplacedCount = data.GetReplacesIDs(estData).Count;
				if (existingReplacedCount == 0 && newReplacedCount > 0)
				{
					OnChange("IsCovComboEnabled");
				}

				if (trItem.PaidIfIncurred)
				{
					trItem.Availability = (newReplacedCount > 0 ? ItemAvailabilityType.Non_Replacing : ItemAvailabilityType.Non_Replaceable);
				}

				if (estData.ContainsItemsWithDepreciationOrPWI(_model.IsSummary, 
					_model.GetSummaryReplacesIDs(), 
					_model.GetReplacesIDs()))
				{
					IsCovIfIncurredChecked = true;
				}

				SetAllFields();
			};

            SysAction.RunAction(OpenChooseItemFromRoomSLView, chooseItemFromRoomSLPresenter);
		}

		#endregion
		#region Replace
		public bool IsCovReplacementEnabled
		{
			get
			{
				// Requires visibility and a selector.
				if(!IsCovReplacementVisible) return false;
				if (_model.TransferItem.Sel.Length == 0) return false;
				return true;
			}
		}

		public bool IsCovReplacementVisible
		{
			get
			{
				if (!_model.Xm8State.IsAvailable(AvailableEnum.CovReplacementCheckbox)) return false;
				// Items that cannot be replaced still show the box when the selected coverage is
				// Combined. Credit items never show it.
				if (!_model.TransferItem.CanBeReplaced && GetSelectedCoverageType() != CovBaseType.Combined) return false;
				if (_model.TransferItem.CreditItem) return false;
				return true;
			}
		}

		public bool IsCovReplacementChecked
		{
			get
			{
				return _model.TransferItem.MarkedForReplacement;
			}
			// Changing replacement re-runs the depreciation rules, and PWI is notified with it.
			set
			{
				_model.TransferItem.MarkedForReplacement = value;	
				SetDepreciation();
				OnChange("IsCovReplacementChecked");
                OnChange("IsCovIfIncurredChecked");
			}
		}

		private void SetReplacement()
		{
			OnChange("IsCovReplacementVisible");
			OnChange("IsCovReplacementEnabled");
			OnChange("IsCovReplacementChecked");
		}
		#endregion	

		/// <summary>
		/// Null when no coverage row is selected; a null never equals Combined.
		/// </summary>
		[CanBeNull]
		private CovBaseType? GetSelectedCoverageType()
		{
			CovBaseType? selectedCoverageType = null;
			if (SelectedCov != null)
			{
				selectedCoverageType = SelectedCov.Type;
			}
			return selectedCoverageType;
		}



		#region PayedWhenIncurred		
		public bool IsCovIfIncurredEnabled
		{
			get
			{
				return EstData.IsPWIEnabled(_model.IsSummary, _model.GetSummaryReplacesIDs(), _model.GetReplacesIDs(), _model.TransferItem);
			}
		}

		public bool IsCovIfIncurredVisible
		{
			get
			{
				return EstData.IsPWIVisible(_model.TransferItem);	
			}
		}

		public bool IsCovIfIncurredChecked
		{
			get
			{

				return _model.TransferItem.PaidIfIncurred;
			}
			// Goes through SetPaidIfIncurred with whether the item replaces others, then re-runs
			// depreciation and notifies replacement and salvage, whose enabled state depends on
			// PWI.
			set
			{
			    _model.TransferItem.SetPaidIfIncurred(value, _model.GetReplacesIDs().Count > 0);
				SetDepreciation();
				OnChange("IsCovIfIncurredChecked");
				OnChange("IsCovReplacementChecked");
				OnChange("IsSalvageRestoredEnabled");
			}
		}

		private void SetPayedWhenIncurred()
		{
			OnChange("IsCovIfIncurredVisible");
			OnChange("IsCovIfIncurredEnabled");
			OnChange("IsCovIfIncurredChecked");
		}
		#endregion

		#region Misc

		/// <summary>
		/// Opens the notes editor at a position that depends on the save result. A failed insert
		/// opens notes after the previous item. A saved line item opens on a clone in its own
		/// group. Any other row opens after the nearest preceding Line sibling, or after the
		/// previous item when the row or such a sibling cannot be found.
		/// </summary>
		private void OpenNotesEditorAfterSubmit(bool success)
		{
			var linGetPresenter = new LinGetPresenter();
			NotesEditorPresenter notesPresenter;

			if (!success && _model.LineItemData.ItemEditMode == EditMode.Insert)
			{
				var itemDoc = TransferItemDoc.Create();
				itemDoc.RefItemID = _model.PreviousItemID;
				notesPresenter =
					(NotesEditorPresenter) linGetPresenter.GetPresenter(LinPresenters.PassNotesData, _model.LineItemData,
					                                                    itemDoc, _dispatcher, -1);
				
			}
			else if (_model.TransferItem.Type == Jalterel.Core.Project.TransferItemType.Item)
			{
				TransferItemDoc itemDoc = _model.TransferItem.Clone();
				var lineItemDataLocal = new LineItemData(EstDataPriceList) {Flags = LinFlags.NONE};

				GroupMarks groupMarks = new GroupMarks();
				groupMarks.Mark(itemDoc.RefGrpID);

				lineItemDataLocal.ModifyItem(itemDoc.RefItemID, groupMarks, true);
				lineItemDataLocal.TransferItem = itemDoc;

				notesPresenter =
					(NotesEditorPresenter) linGetPresenter.GetPresenter(LinPresenters.ChangeOrder, lineItemDataLocal, itemDoc,
					                                                    _dispatcher, -1);
			}
			else
			{   
				ItemDoc itemDocument;
				if (((ProjectDoc)EstData).Get(_model.TransferItem.RefItemID, out itemDocument))
				{
					ItemDoc doc = itemDocument;
					// Walks back through previous siblings until a Line is found or there are
					// none.
					do
					{
						if (!doc.GetPrevSibling(out doc))
							break;
					} while (doc.Type != Ixrerio.Data.ProjDoc.ItemType.Line);

					TransferItemDoc itemDoc = TransferItemDoc.Create();
					// If doc is null after the walk, the previous item ID is used as the anchor.
					itemDoc.RefItemID = doc != null ? doc.ID : _model.PreviousItemID;

					notesPresenter =
						(NotesEditorPresenter) linGetPresenter.GetPresenter(LinPresenters.PassNotesData, _model.LineItemData, itemDoc,
						                                                    _dispatcher, itemDocument.ID);
				}
				else
				{
					TransferItemDoc itemDoc = TransferItemDoc.Create();
					itemDoc.RefItemID = _model.PreviousItemID;

					notesPresenter =
						(NotesEditorPresenter) linGetPresenter.GetPresenter(LinPresenters.PassNotesData, _model.LineItemData, itemDoc,
						                                                    _dispatcher, -1);
				}
			}
            OnOpenView(notesPresenter, OpenNotesEditor);
		}
		#endregion
	}
}
