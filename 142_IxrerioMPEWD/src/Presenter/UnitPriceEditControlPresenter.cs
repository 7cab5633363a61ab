/*
 * Drives a view that edits one transfer item's unit price: price versus price note, overhead and
 * profit, who performs the work, credit and tax options, activity trades and the labor minimum.
 * Enable, visibility and value properties read through to the model and write back to it, and
 * OnChange tells bindings about each change. The constructor starts an async load of price notes.
 * Calc box presenters, commands and the first form setup are created only in that load's callback.
 * SaveData either runs a chain of yes/no validations that ends in SaveChanges(true), or checks the
 * price note. Re-entry flags keep setters that call each other from looping.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Core.Data;
using Core.Data.Estimation;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;

#endregion

namespace Ixrerio.MP.EWD.Presenter
{
	/// <summary>
	/// Most setters write the model, call SaveChanges(false) so the host sees an unsaved edit, and
	/// raise OnChange so bound controls re-read their values.
	/// </summary>
	public class UnitPriceEditControlPresenter : Presenter<UnitPriceControlModel>
	{

		#region Constants

		// Properties
		public const string PROP_USE_OP = "OPRadioChecked";
		/// <summary>
		/// These names are passed to OnChange. PROP_USE_OP is the name of OPRadioChecked, and
		/// ModelPropertyChanged also matches PROP_IS_TAXED to rerun EnableControls.
		/// </summary>
		public const string PROP_WORK_PERFORMED_BY = "WorkPerformedBy";
		public const string PROP_IS_CREDIT_ITEM = "IsCreditItem";
		public const string PROP_IS_TAXED = "IsTaxed";

		#endregion
		#region Events

		/// <summary>
		/// Raised by SaveChanges with its closeAfter flag; true asks the host to close after
		/// saving.
		/// </summary>
		public event Action<bool> SaveEdits;
		/// <summary>
		/// The view sets these delegates. The presenter builds a child presenter, attaches its
		/// close handler and hands it over; unset delegates make the Do* helpers or
		/// SysAction.RunAction do nothing visible.
		/// </summary>
		public Action<ItemActivityPresenter> ShowItemActivity;
		public Action<PriceNoteListPresenter> ShowPriceNoteList;
		public Action<MessageBoxPresenter> ShowMessageBox;
		public Action<ComponentSelectPresenter> ShowTradeSmartList;
		public Action<string> ShowWarning;
		public Action<bool> FocusNote;
		public Action RefreshOnItemChanged;
		/// <summary>
		/// Defaults to an empty lambda so invoking it needs no null check.
		/// </summary>
		public Action CloseParentWindow = () => { };

		#endregion
		#region Instances vars

		/// <summary>
		/// Enable flags start true; EnableControls, MakeReadOnly and DisableUnitPriceControls
		/// switch them as the note and read-only state change.
		/// </summary>
		private bool _enablePriceRadioButton = true;
		private bool _enableNoteRadioButton = true;
		private bool _enableOPRadioButton = true;
		private bool _enableTaxableRadioButton = true;
		private bool _enableContractorRadioButton = true;
		private bool _enableSubContractorRadioButton = true;
		private bool _enableHomeownerRadioButton = true;
		private bool _enableLineItemRadioButton = true;
		private bool _enableCreditItemRadioButton = true;
		private bool _enableActivityPriceInfoButton = true;
		private bool _secondaryActFieldsAreVisible = true;
		private bool _enableSecondaryActPriceInfoButton = true;
		private bool _enableNoteSmartEditor = true;
		private bool _SecondaryActTradeEnabled = true;
		private bool _enableMinimumComboBox = true;
		private bool _ActivityTradeEnabled = true;
		/// <summary>
		/// Set while OPRadioChecked's setter runs, so a nested set of the same property returns at
		/// once.
		/// </summary>
		private bool _updatingOP;
		/// <summary>
		/// Set while BuildLaborMinimumOptions fills the list, so LaborMinimumSelectedIndex does not
		/// push a selection into the transfer item mid-build.
		/// </summary>
		private bool _updatingLaborMinimumOptions;
		private bool _noteReadOnly;
		private bool _clearNoteLinkVisible;
		private bool _enableJobTaxType = true;
		/// <summary>
		/// Maps each open trade list dialog model to "-" for the secondary trade or "+" for the
		/// activity trade, so TradeSmartListClosed knows which property receives the result.
		/// </summary>
		private Dictionary<ComponentSelectModel, string> _openTradeSmartLists;

		// used to prevent recursive call from ICollectionView.CurrentChanged
		private bool _settingPriceOrNote;
		private bool _isReadOnly;
		/// <summary>
		/// Guards EnableControls, whose property sets (PriceNote, OPRadioChecked) can lead back
		/// into it.
		/// </summary>
		private bool _changingControlsEnabled;

		#endregion
		#region Methods

		#region Initialize

		public UnitPriceEditControlPresenter(UnitPriceControlModel model)
			: base(model)
		{
			// Every model property change is echoed as a presenter change; see
			// ModelPropertyChanged.
			model.PropertyChanged += ModelPropertyChanged;

			TaxTypes = new List<string>(2);
			AvailablePriceNotes = new ObservableCollection<string>();

			// The sub-presenters, commands, trade dialog map and form setup all exist only once
			// this callback has run.
			_model.GetAvailablePriceNotesAsync(modelNotes =>
			{
				// A null note list leaves AvailablePriceNotes empty, but setup still continues.
				if (modelNotes != null)
				{
					foreach (var note in modelNotes)
						AvailablePriceNotes.Add(note);
				}

				_openTradeSmartLists = new Dictionary<ComponentSelectModel, string>(2);

				// Must run before InitForm, because EnableControls and TaxTypeSelectedIndex set
				// ReadOnly on these calc box presenters.
				InitSubPresenters();
				SecondaryActTradeSmartListCommand = new RelayCommand(SecondaryActTradeSmartButtonPressed);
				ActivityTradeSmartListCommand = new RelayCommand(ActivityTradeSmartButtonPressed);
				NoteSmartListCommand = new RelayCommand(NoteSmartListButtonPressed);
				InitForm();

				// save this in order to check for PriceNote change status.
				ClearNoteLinkVisible = PriceNote.Length > 0;

				// Subscribed only after the form is built, so RefreshUI never runs against a
				// half-initialized presenter.
				_model.UpdateTransferItemChanged += RefreshUI;
			});

			// These lines run after GetAvailablePriceNotesAsync returns, which may be before or
			// after its callback. The setter replaces the model's list with an empty one that
			// BuildLaborMinimumOptions then fills.
			LaborMinimumOptions = new ObservableCollection<Ixrerio.Data.LaborMinimumOptionRow>();
			BuildLaborMinimumOptions();
		}

		public override void Initialized()
		{
			// An empty property name asks bindings to re-read everything, including
			// auto-properties such as the labels, which raise no notice of their own.
			OnChange(String.Empty);

			FocusAppropriateArea();
		}

		/// <summary>
		/// Init the calculator presenters
		/// </summary>
		private void InitSubPresenters()
		{
			ActivityPricePresenter = new CalcBoxPresenter(_model.ActivityPriceCalcBox);
			SecondaryActPricePresenter = new CalcBoxPresenter(_model.SecondaryActPriceCalcBox);
		}

		/// <summary>
		/// Initializes the Unit Price form Stuff
		/// </summary>
		private void InitForm()
		{
			// Order matters: labels, tax type list, privilege-based visibility and trade enabling
			// run first, then EnableControls, which may override flags set before it. SaveData
			// reruns this after recalculating prices.
			SetUnitFieldDisplay();
			SetupJobTaxType();
			SetUnitFieldOnPriv();
			SetUnitFieldData();
			EnableControls();

			// Change op text of radio button for Sharpen
			if (_model.Xm8State.IsAvailable(AvailableEnum.SHARPEN))
			{
				OPLabelText = RS.EWD2_M_M;
				NonOPLabelText = RS.EWD2_NON_M_M;
			}
			else
			{
				OPLabelText = RS.IXRERIO_XFR_OP;
				NonOPLabelText = RS.IXRERIO_XFR_NON_OP;
			}

			// The OP panel shows when the model has OP values or DEFAULT_NON_OP_ITEMS is
			// available.
			OP_PanelVisible = _model.HasOPValues || _model.IsAvailable(AvailableEnum.DEFAULT_NON_OP_ITEMS);
		}

		//Clean up
		public void Cleanup()
		{
			_model.Cleanup();
		}
		#endregion

		#region Commands

		public ICommand ActivityTradeSmartListCommand { get; private set; }
		public ICommand SecondaryActTradeSmartListCommand { get; private set; }
		public ICommand NoteSmartListCommand { get; private set; }

		/// <summary>
		/// Each Enable* property stores its flag and raises OnChange under its own name, even when
		/// the value is unchanged.
		/// </summary>
		public bool EnablePriceRadioButton
		{
			get { return _enablePriceRadioButton; }
			set
			{
				_enablePriceRadioButton = value;
				OnChange("EnablePriceRadioButton");
			}
		}

		public bool EnableNoteRadioButton
		{
			get { return _enableNoteRadioButton; }
			set
			{
				_enableNoteRadioButton = value;
				OnChange("EnableNoteRadioButton");
			}
		}

		public bool EnableOPRadioButton
		{
			// Besides the stored flag, the getter returns false whenever
			// IsDefaultNonOPForFemaFlood is true for the transfer item, whatever EnableControls
			// stored.
			get { return (_enableOPRadioButton && !(_model.EstData.IsDefaultNonOPForFemaFlood(_model.TrItemSource))); }
			set
			{
				_enableOPRadioButton = value;
				OnChange("EnableOPRadioButton");
			}
		}
		/// <summary>
		/// Re-entry guard: EnableControls sets this property while it is already running. A
		/// Homeowner performer accepts only non-OP, so OP cannot be switched on here for
		/// homeowner work.
		/// </summary>
		public bool OPRadioChecked
		{
			get { return _model.UseOverheadAndProfit; }
			set
			{
				// Example: with WorkPerformedBy Homeowner, setting true skips the body and raises
				// no change; setting false writes the model, marks dirty and notifies.
				if (_updatingOP) return;

				_updatingOP = true;

				// Set Radio button for non OP but don't let operator change to OP
				if (WorkPerformType.Homeowner != _model.WorkPerformedBy || !value)
				{
					_model.UseOverheadAndProfit = value;
					SaveChanges(false); //throw dirty flag for IRestorabe
					OnChange(PROP_USE_OP);
				}
				_updatingOP = false;
			}
		}

		public bool EnableTaxableRadioButton
		{
			get { return _enableTaxableRadioButton; }
			set
			{
				_enableTaxableRadioButton = value;
				OnChange("EnableTaxableRadioButton");
			}
		}

		public bool EnableContractorRadioButton
		{
			get { return _enableContractorRadioButton; }
			set
			{
				_enableContractorRadioButton = value;
				OnChange("EnableContractorRadioButton");
			}
		}

		public bool EnableSubContractorRadioButton
		{
			get { return _enableSubContractorRadioButton; }
			set
			{
				_enableSubContractorRadioButton = value;
				OnChange("EnableSubContractorRadioButton");
			}
		}

		public bool EnableHomeownerRadioButton
		{
			get { return _enableHomeownerRadioButton; }
			set
			{
				_enableHomeownerRadioButton = value;
				OnChange("EnableHomeownerRadioButton");
			}
		}

		public bool EnableLineItemRadioButton
		{
			get { return _enableLineItemRadioButton; }
			set
			{
				_enableLineItemRadioButton = value;
				OnChange("EnableLineItemRadioButton");
			}
		}

		public bool EnableCreditItemRadioButton
		{
			get { return _enableCreditItemRadioButton; }
			set
			{
				_enableCreditItemRadioButton = value;
				OnChange("EnableCreditItemRadioButton");
			}
		}

		public bool EnableActivityPriceInfoButton
		{
			get { return _enableActivityPriceInfoButton; }
			set
			{
				_enableActivityPriceInfoButton = value;
				OnChange("EnableActivityPriceInfoButton");
			}
		}

		/// <summary>
		/// Changed only by SetUnitFieldDisplay; true only for the "&amp;" activity.
		/// </summary>
		public bool SecondaryActFieldsAreVisible
		{
			get { return _secondaryActFieldsAreVisible; }
			private set
			{
				_secondaryActFieldsAreVisible = value;
				OnChange("SecondaryActFieldsAreVisible");
			}
		}
		
		public bool EnableSecondaryActPriceInfoButton
		{
			get { return _enableSecondaryActPriceInfoButton; }
			set
			{
				_enableSecondaryActPriceInfoButton = value;
				OnChange("EnableSecondaryActPriceInfoButton");
			}
		}

		public bool EnableNoteSmartEditor
		{
			get { return _enableNoteSmartEditor; }
			set
			{
				_enableNoteSmartEditor = value;
				OnChange("EnableNoteSmartEditor");
			}
		}
		
		/// <summary>
		/// Unlike the Enable* flags, this notifies only on an actual change.
		/// </summary>
		public bool SecondaryActTradeEnabled
		{
			get { return _SecondaryActTradeEnabled; }
			private set
			{
				if (_SecondaryActTradeEnabled != value)
				{
					_SecondaryActTradeEnabled = value;
					OnChange("SecondaryActTradeEnabled");
				}
			}
		}
		/// <summary>
		/// The getter combines the stored flag with live model state. Example: flag true but
		/// PriceNote "A" gives false, and so does a credit item or a true
		/// IsDefaultNoLaborMinForFemaFlood. RemoveLaborMinimum and SetLaborMinimumToDefault
		/// re-raise this name after such changes.
		/// </summary>
		public bool EnableMinimumComboBox
		{
			get
			{
				bool isMatchAvail = (!_model.IsCreditItem
					&& string.IsNullOrEmpty(_model.PriceNote)
					&& _enableMinimumComboBox);

				bool retVal = isMatchAvail && !_model.EstData.IsDefaultNoLaborMinForFemaFlood(_model.TrItemSource);
				
				return retVal;
			}
			private set
			{
				_enableMinimumComboBox = value;
				OnChange("EnableMinimumComboBox");
			}
		}


		public bool ActivityTradeEnabled
		{
			get { return _ActivityTradeEnabled; }
			private set
			{
				if (_ActivityTradeEnabled != value)
				{
					_ActivityTradeEnabled = value;
					OnChange("ActivityTradeEnabled");
				}
			}
		}

		public bool EnableJobTaxType
		{
			get { return _enableJobTaxType; }
			set
			{
				_enableJobTaxType = value;
				OnChange("EnableJobTaxType");
			}
		}

		public bool NoteReadOnly
		{
			get { return _noteReadOnly; }
			set
			{
				_noteReadOnly = value;
				OnChange("NoteReadOnly");
			}
		}
		
		/// <summary>
		/// The index picks one of the two labels SetupJobTaxType puts in TaxTypes, and is stored
		/// directly as the item's TaxJobType. Setting it reruns EnableControls.
		/// </summary>
		public int TaxTypeSelectedIndex
		{
			get
			{
				return _model.TrItemSource.TaxJobType;
			}

			set
			{
				_model.TrItemSource.TaxJobType = value;
				EnableControls();
				OnChange("TaxTypeSelectedIndex");
			}
		}

		/// <summary>
		/// Setting this also sets UsePrice to the opposite value, so showing the clear link
		/// switches the view to note mode and hiding it switches back to price mode.
		/// </summary>
		public bool ClearNoteLinkVisible
		{
			get { return _clearNoteLinkVisible; }
			set
			{
				UsePrice = !value;
				_clearNoteLinkVisible = value;
				OnChange("ClearNoteLinkVisible");
			}
		}
		#endregion

		#region Properties

		public CalcBoxPresenter SecondaryActPricePresenter { get; private set; }

		public CalcBoxPresenter ActivityPricePresenter { get; private set; }
		public string ActivityPriceLabel { get; private set; }

		public bool SubContractorRadioVisible { get; private set; }

		public bool HomeownerRadioVisible { get; private set; }

		public bool CreditRadioVisible { get; private set; }

		public bool ShowJobTaxType { get; private set; }

		public string OPLabelText { get; private set; }

		public string NonOPLabelText { get; private set; }
		
		public bool OP_PanelVisible { get; private set; }

		public List<string> TaxTypes { get; private set; }

		public ObservableCollection<string> AvailablePriceNotes { get;private set; }

		/// <summary>
		/// While UsePrice is true the getter shows an empty note, whatever the model holds.
		/// </summary>
		public string PriceNote
		{
			get { return _model.UsePrice ? String.Empty : _model.PriceNote; }
			set
			{
				// Null is ignored. Any other value first sets ClearNoteLinkVisible, and through it
				// UsePrice, even when the note is unchanged. Only a real change writes the model,
				// adjusts the labor minimum and marks the edit dirty.
				if (value != null)
				{
					// if Price Note is not anything, then we don't need to show Clear Link (X).
					ClearNoteLinkVisible = value.Length != 0;

					if (_model.PriceNote != value)
					{
						// Written before the labor minimum helpers run, because both read
						// _model.PriceNote to decide what to do.
						_model.PriceNote = value;

						if (String.IsNullOrEmpty(value))
						{
							// Adding a price note changes the test payment from Need to Optional
							// NOTE: Max Payment doesn't exist in this control, but maintaining this to ensure items are brought
							//       up correctly when a Price note is selected/deselected
							SetLaborMinimumToDefault();
						}
						else
						{
							// Remove Min Payment when adding price note
							RemoveLaborMinimum();
						}

						SaveChanges(false); //throw dirty flag for IRestorabe
						OnChange("PriceNote");
					}
				}
			}
		}

		public String[] DisplayTradeList
		{
			get { return _model.DisplayTradeList; }
		}

		public ObservableCollection<LaborMinimumOptionRow> LaborMinimumOptions
		{
			// The list lives on the model; the constructor swaps in a fresh collection.
			get { return _model.LaborMinimumOptions; }
			set
			{
				_model.LaborMinimumOptions = value;
				OnChange(() => LaborMinimumOptions);
			}
		}

		public int LaborMinimumSelectedIndex
		{
			get { return _model.LaborMinimumSelectedIndex; }
			// During BuildLaborMinimumOptions only the model index changes. Otherwise
			// ED.SetLaborMinimumToTransferItem applies the chosen option to the item. Either way
			// the edit is marked dirty.
			set
			{
				_model.LaborMinimumSelectedIndex = value;
				OnChange(() => LaborMinimumSelectedIndex);
				if (!_updatingLaborMinimumOptions)
				{
					ED.SetLaborMinimumToTransferItem(LaborMinimumSelectedIndex, LaborMinimumOptions, _model.EstimateDataPL.PL, _model.TrItemSource);
				}

				SaveChanges(false); //throw dirty flag for IRestorabe
			}
		}

		public bool IsLaborMinimumsVisible
		{
			get
			{
				// Hidden unless the labor cost model is Display, and also hidden for an upgrade
				// item with replacements while in Insert mode. OnItemEditModeChanged re-raises it
				// because Mode is part of this test.
				return (ED.Prm.LaborCostModel == LCMChoice.Display
					&& !(ItemDoc.IsUpgradeItem(_model.TrItemSource.Availability) &&
					_model.TrItemSource.Replaces.Count > 0 && _model.Mode == EditMode.Insert));
			}
		}

		/// <summary>
		/// UsePrice and UseNote are two views of the one model flag, and both route through
		/// SetUsePriceOrNote.
		/// </summary>
		public bool UsePrice
		{
			get { return _model.UsePrice; }
			set { SetUsePriceOrNote(value); }
		}

		public bool UseNote
		{
			get { return !_model.UsePrice; }
			set { SetUsePriceOrNote(!value); }
		}
		/// <summary>
		/// PriceNote is re-raised because its getter depends on UsePrice. If the model reports
		/// UsePrice, ModelPropertyChanged also reruns EnableControls.
		/// </summary>
		private void SetUsePriceOrNote(bool usePrice)
		{
			if (_settingPriceOrNote)
				return;
			_settingPriceOrNote = true;

			_model.UsePrice = usePrice;
			OnChange("PriceNote");

			_settingPriceOrNote = false;
		}



		public WorkPerformType WorkPerformedBy
		{
			get { return _model.WorkPerformedBy; }
			set
			{
				// Only an actual change runs WorkTypeChanged and marks dirty.
				if (_model.WorkPerformedBy != value)
				{
					WorkTypeChanged(value);
					SaveChanges(false); //throw dirty flag for IRestorabe
				}
			}
		}
		
		public string ActivityTrade
		{
			get { return _model.ActivityTrade; }

			set
			{
				// The value goes to CheckActivityTrade; when it returns false, its out message is
				// shown through Warn. Dirty marking and EnableControls run either way.
				string warning;
				if (!_model.CheckActivityTrade(value, out warning))
				{
					Warn(warning);
				}
				SaveChanges(false); //throw dirty flag for IRestorabe
				EnableControls();
			}
		}

		public string SecondaryActTrade
		{
			get { return _model.SecondaryActTrade; }

			set
			{
				// Same flow as ActivityTrade, using the secondary trade check.
				string warning;
				if (!_model.CheckSecondaryActTrade(value, out warning))
				{
					Warn(warning);
				}
				SaveChanges(false); //throw dirty flag for IRestorabe
				EnableControls();
			}
		}

		public bool IsCreditItem
		{
			get { return _model.IsCreditItem; }
			set
			{
				// Written first because RemoveLaborMinimum and RemoveSalvageAmount test the new
				// IsCreditItem. Turning credit off clears nothing.
				_model.IsCreditItem = value;
				RemoveLaborMinimum();
				RemoveSalvageAmount();
				SaveChanges(false); // throw dirty flag for IRestorabe
				if (RefreshOnItemChanged != null)
				{
					RefreshOnItemChanged();
				}
			}
		}

		public bool IsTaxed
		{
			get { return _model.IsTaxed; }
			set
			{
				// The model's IsTaxed change comes back through ModelPropertyChanged into
				// EnableControls, which sets EnableJobTaxType from it.
				_model.IsTaxed = value;
				SaveChanges(false); // throw dirty flag for IRestorabe
			}
		}
		private EstData ED { get { return _model.EstData; } }

		public bool IsReadOnly
		{
			get { return _isReadOnly; }
			// EnableControls ends by calling MakeReadOnly when this is true.
			internal set
			{
				_isReadOnly = value;
				EnableControls();
				OnChange(() => IsReadOnly);
			}
		}

		#endregion

		#region Model Changed

		/// <summary>
		/// Every model property name is re-raised as this presenter's own, so same-named presenter
		/// properties refresh. UsePrice and IsTaxed also change which controls are enabled.
		/// </summary>
		private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnChange(e.PropertyName);
			switch (e.PropertyName)
			{
				case "UsePrice":
				case PROP_IS_TAXED:
					EnableControls();
					break;
				default:
					break;
			}

		}
		#endregion

		#region Public Methods

		/// <summary>
		/// In price mode, clearing the note runs the PriceNote setter, which also hides the clear
		/// link and sets UsePrice. A soft cost apportionment that is not exact only warns and
		/// saving continues.
		/// </summary>
		public void SaveData()
		{
			/*
			 * Clear note in case model.usePrice
			 * */
			if (_model.UsePrice)
			{
				PriceNote = String.Empty;
			}

			if (!_model.ApportionSoftCosts())
			{
				Warn(RS.APPORTION_SC_NOT_EXACT);
			}

			_model.CheckPriceChanges();

			#region Change HandlerCheck for price note Empty
			// Price mode starts the chain activity market conditions, activity homeowner
			// adjustments, secondary market conditions, secondary homeowner adjustments, then
			// CheckForUnitTooLarge. Each step either passes on at once or asks yes/no. Yes sets
			// that allow flag and continues; No resets that adjustment and stops without saving.
			if (_model.UsePrice)
			{
				_model.ResetCreditParameters();
				_model.RecalcPrices();
				InitForm();
				ValidateActivityMarketConditions();
			}
			else
			{	// Intialize Price note list model.
				// In note mode an invalid note reopens the note list with the OK-path handler; a
				// valid note saves and closes.
				if (!_model.ValidatePrcNote())
				{
					DoShowPriceNoteSmartList(PriceNoteSmartListClosed_fromOKBtn);
				}
				else
				{
					SaveChanges(true);
				}
			}
		#endregion
		}

		/// <summary>
		/// Displays yes no and give result in closedAction
		/// </summary>
		/// <param name="message">question message</param>
		/// <param name="closedAction">closed Action</param>
		private void ShowYesNo(string message, Presenter<MessageBoxModel>.ClosedAction closedAction)
		{
			// The yes/no box opens with Button2 as its default button, and the given handler runs
			// when it closes.
			MessageBoxModel mbModel = new MessageBoxModel(MessageType.YesNo, message, null, ApplicationData.GetApplicationForDisplay(), null, DefaultButton.Button2);
			MessageBoxPresenter mbPresenter = new MessageBoxPresenter(mbModel);
			mbPresenter.WindowClosedEvent += closedAction;

			DoShowMessageBox(mbPresenter);
		}

		public void SecondaryActPriceInfoPressed()
		{
			DoShowItemActivity(_model.GetSecondaryItemActivityModel());
		}

		public void ActivityPriceInfoPressed()
		{
			DoShowItemActivity(_model.GetPrimaryItemActivityModel());
		}

		public void NoteSmartListButtonPressed()
		{
			DoShowPriceNoteSmartList(PriceNoteSmartListClosed);
		}

		public void SecondaryActTradeSmartButtonPressed()
		{
			// The entry is removed when the dialog closes accepted with exactly one selection.
			var tradeModel = _model.GetSecondaryActTradeSmartListModel();

			_openTradeSmartLists.Add(tradeModel, "-");
			DoShowTradeSmartList(tradeModel);
		}

		public void ActivityTradeSmartButtonPressed()
		{
			var tradeModel = _model.GetActivityTradeSmartListModel();

			_openTradeSmartLists.Add(tradeModel, "+");
			DoShowTradeSmartList(tradeModel);
		}

		public void ClearNoteLinkPressed()
		{
			// Clearing the note first restores the default labor minimum through the PriceNote
			// setter, and then price mode is forced.
			PriceNote = String.Empty;
			UsePrice = true;
			ClearNoteLinkVisible = false;
		}

		public void ViewRendered()
		{
			FocusAppropriateArea();
		}

		/// <summary>
		/// Called by the UoW when the master item changes edit mode
		/// </summary>
		/// <param name="editMode">New edit mode</param>
		public void OnItemEditModeChanged(EditMode editMode)
		{
			// Only a different mode is stored and re-raised.
			if (editMode != _model.Mode)
			{
				_model.Mode = editMode;
				OnChange(() => IsLaborMinimumsVisible);
			}
		}

		public void CancelChangesAndClose()
		{
			// The cleared state is what SaveChanges stores before asking the host to close.
			_model.ClearChanges();
			SaveChanges(true);
		}

		public void SubmitChangesAndClose()
		{
			SaveChanges(true);
		}

		public void SaveChanges(bool closeAfter)
		{
			// The model saves first, then SaveEdits tells the host whether to close; false is used
			// after single edits to mark the item dirty.
			_model.SaveData();
			SysAction.RunAction(SaveEdits, closeAfter);
		}

		#endregion

		#region Private Methods

		private void DoShowTradeSmartList(ComponentSelectModel tradeModel)
		{
			ComponentSelectPresenter componentSelectModel = new ComponentSelectPresenter(tradeModel, _model.Xm8State);
			componentSelectModel.WindowClosedEvent += TradeSmartListClosed;

			SysAction.RunAction(ShowTradeSmartList, componentSelectModel);
		}

		private void TradeSmartListClosed(ComponentSelectModel model)
		{
			// Only an accepted dialog with exactly one selected key counts. That key's Code goes
			// through the trade setter, so its check, dirty marking and EnableControls all run.
			if (model.DialogAccepted && model.SelectedCmpKeys.Count == 1)
			{
				string newTrade = model.SelectedCmpKeys.Get(0).Code;

				if (!_openTradeSmartLists.ContainsKey(model))
				{
					// This should never happen...
					return;
				}

				string checkActivity =_openTradeSmartLists[model];
				_openTradeSmartLists.Remove(model);

				// "-" sends the result to SecondaryActTrade; any other tag sends it to
				// ActivityTrade.
				if ("-" == checkActivity)
				{
					SecondaryActTrade = newTrade;
				}
				else
				{
					ActivityTrade = newTrade;
				}
			}
		}

		private void DoShowItemActivity(ItemActivityModel iaModel)
		{
			// With no handler or no activity model, nothing is shown.
			if (ShowItemActivity != null && iaModel != null)
			{
				ItemActivityPresenter iaPresenter = new ItemActivityPresenter(iaModel);
				iaPresenter.WindowClosedEvent += ItemActivityClosed;

				ShowItemActivity(iaPresenter);
			}
		}

		private void DoShowMessageBox(MessageBoxPresenter msgBoxPresenter)
		{
			if (ShowMessageBox != null)
			{
				ShowMessageBox(msgBoxPresenter);
			}
		}

		private void DoShowPriceNoteSmartList(Presenter<PriceNoteListModel>.ClosedAction closedAction)
		{
			if (ShowPriceNoteList != null)
			{
				PriceNoteListModel pnModel = _model.GetPriceNoteListModel();
				PriceNoteListPresenter pnPresenter = new PriceNoteListPresenter(pnModel);
				pnPresenter.WindowClosedEvent += closedAction;

				ShowPriceNoteList(pnPresenter);
			}
		}

		private void PriceNoteSmartListClosed(PriceNoteListModel model)
		{
			if (model.DialogAccepted)
			{
				// The note list is reloaded before the selected note is assigned, and the
				// assignment waits for the reload callback.
				ResetAvailablePriceNotes(() => { PriceNote = model.SelectedNote; });
			}
		}

		private void ResetAvailablePriceNotes(Action availablePriceListsResetFinished)
		{
			// The list stays empty until the async callback refills it; the finished action runs
			// whether or not notes came back.
			AvailablePriceNotes.Clear();

			_model.GetAvailablePriceNotesAsync(modelNotes =>
			{
				if (modelNotes == null)
				{
					availablePriceListsResetFinished();
					return;
				}

				for (int i = 0, length = modelNotes.Count; i < length; ++i)
					AvailablePriceNotes.Add(modelNotes[i]);

				availablePriceListsResetFinished();
			});
		}

		/// <summary>
		/// Used from SaveData: writes the model note directly, so the PriceNote setter's labor
		/// minimum handling is skipped, then shows the clear link, which sets note mode.
		/// </summary>
		private void PriceNoteSmartListClosed_fromOKBtn(PriceNoteListModel model)
		{
			if (model.DialogAccepted)
			{
				_model.PriceNote = model.SelectedNote;
				ClearNoteLinkVisible = true;
			}

			// if a note dialog is accepted with no note being selected...
			if (_model.PriceNote.Length == 0)
			{
				SysAction.RunAction(FocusNote, true);
			}
			else
			{
				SaveChanges(true);
			}
		}

		private void Warn(string warning)
		{
			SysAction.RunAction(ShowWarning, warning);
		}

		private void ItemActivityClosed(ItemActivityModel itemActivityModel)
		{
			// A cancelled activity dialog changes nothing.
			if (!itemActivityModel.DialogAccepted)
				return;

			_model.UpdateItemActivity(itemActivityModel);

			SetUnitFieldData();
			EnableControls();
		}

		private void WorkTypeChanged(WorkPerformType selection)
		{
			// SetUnitFieldData runs after EnableControls, so its trade enabling wins.
			// WorkPerformedBy is raised here because its setter does not notify.
			_model.WorkPerformedBy = selection;
			EnableControls();
			SetUnitFieldData();

			OnChange(PROP_WORK_PERFORMED_BY);
		}

		/// <summary>
		/// The branch depends on the transfer item's own PriceNote, not the presenter's. With no
		/// note the form is forced into price mode and the price controls are enabled. With a note
		/// the note editor is enabled and the price controls are disabled.
		/// </summary>
		private void EnableControls()
		{
			if (_changingControlsEnabled)
				return;
			_changingControlsEnabled = true;

			if (string.IsNullOrEmpty(_model.TrItemSource.PriceNote))
			{
				ClearNoteLinkVisible = false;
				// The PriceNote setter hides the clear link, which sets UsePrice true.
				PriceNote = string.Empty;

				// OP rules: a non-OP item disables and clears OP. With DEFAULT_OP a Homeowner
				// disables and clears OP, and other performers enable it and check it for OPable
				// items. Otherwise OP is enabled and checked when the item is OPable. None of the
				// enabled cases unchecks OP.
				if (!_model.IsOverheadAndProfitItem)
				{
					EnableOPRadioButton = false;
					OPRadioChecked = false;
				}
				else if (_model.IsAvailable(AvailableEnum.DEFAULT_OP))
				{
					//if WorkPerformBy is Homeowner or Third Party - default to Non OP and do not enable OP
					if (_model.WorkPerformedBy == WorkPerformType.Homeowner)
					{
						EnableOPRadioButton = false;
						OPRadioChecked = false;
					}
					else //WorkPerformed == Estimator or Subcontractor 
					{
						EnableOPRadioButton = true;
						if (_model.TrItemSource.OPable)
						{
							OPRadioChecked = true;
						}
					}
				}
				else
				{
					EnableOPRadioButton = true;

					if (!OPRadioChecked && _model.TrItemSource.OPable)
						OPRadioChecked = true;
				}

				EnableTaxableRadioButton = true;
				EnableContractorRadioButton = true;
				EnableHomeownerRadioButton = true;
				EnableSubContractorRadioButton = true;

				bool creditItemsAvailable = _model.Xm8State.IsAvailable(AvailableEnum.CreditItem);
				EnableLineItemRadioButton = creditItemsAvailable;
				// The credit radio is also disabled for upgrade items, by availability or by
				// QuickLookup.IsUpgradedItem on the referenced item.
				EnableCreditItemRadioButton = creditItemsAvailable
					&& !ItemDoc.IsUpgradeItem(_model.TrItemSource.Availability)
					&& !ED.QuickLookup.IsUpgradedItem(_model.TrItemSource.RefItemID);

				// No price note, so the unit price fields can be edited
				ActivityPricePresenter.ReadOnly = false;
				// The info buttons stay disabled for subcontractor items.
				EnableActivityPriceInfoButton = !_model.TrItemSource.SubContractor;

				EnableJobTaxType = _model.IsTaxed;

				EnableNoteSmartEditor = false;

				ActivityTradeEnabled = true;

				if (_model.Activity == "&")
				{
					SecondaryActPricePresenter.ReadOnly = false;
					EnableSecondaryActPriceInfoButton = !_model.TrItemSource.SubContractor;
					SecondaryActTradeEnabled = true;
				}

				// Only the stored flag is set; the getter still applies the credit, note and FEMA
				// flood tests.
				EnableMinimumComboBox = true;
				// These final assignments decide both trade flags for the no-note case, from smart
				// list availability.
				ActivityTradeEnabled = _model.IsActivityTradeSmartListAvailable();
				SecondaryActTradeEnabled = _model.IsSecondaryActTradeSmartListAvailable();
			}
			else
			{
				// Reassigning the model's note through the setter shows the clear link and
				// switches to note mode when the note is non-empty.
				PriceNote = _model.PriceNote;
				OnChange("PriceNote");
				EnableNoteSmartEditor = true;
				DisableUnitPriceControls();

				EnableActivityPriceInfoButton = false;
				EnableSecondaryActPriceInfoButton = false;
			}

			// Applied last so read-only overrides whatever either branch enabled.
			if (IsReadOnly || _model.ViewOnly)
				MakeReadOnly();

			// These derived radio states are re-raised so the view re-reads them after any
			// performer or enable change.
			OnChange("SubContractorRadioChecked");
			OnChange("ContractorRadioChecked");
			OnChange("HomeownerRadioChecked");

			_changingControlsEnabled = false;
		}

		private void MakeReadOnly()
		{
			EnableOPRadioButton = false;
			EnableNoteSmartEditor = false;
			EnableMinimumComboBox = false;
			// The price/note choice itself is locked too.
			EnablePriceRadioButton = EnableNoteRadioButton = false;
			DisableNoteControls();
			DisableUnitPriceControls();
		}

		private void DisableNoteControls()
		{
			ClearNoteLinkVisible = false;
			NoteReadOnly = true;
		}

		private void DisableUnitPriceControls()
		{
			// The chained assignment sends false through every setter; the two trade flags notify
			// only if they were true.
			EnableTaxableRadioButton =
				EnableContractorRadioButton =
				EnableSubContractorRadioButton =
				EnableHomeownerRadioButton =
				EnableLineItemRadioButton =
				EnableCreditItemRadioButton =
				EnableJobTaxType = SecondaryActTradeEnabled = ActivityTradeEnabled = EnableMinimumComboBox = false;

			ActivityPricePresenter.ReadOnly = true;
			SecondaryActPricePresenter.ReadOnly = true;
		}

		private void SetUnitFieldData()
		{
			// A trade selector is enabled only when it already holds a trade and the form is
			// editable.
			bool isReadOnly = IsReadOnly;
			SecondaryActTradeEnabled = !String.IsNullOrEmpty(SecondaryActTrade) && !isReadOnly;
			ActivityTradeEnabled = !String.IsNullOrEmpty(ActivityTrade) && !isReadOnly;
		}

		private void SetUnitFieldDisplay()
		{
			SecondaryActFieldsAreVisible = true;

			// "+" and "&" get the replace label, "-" the remove label, "R" the reset label. Other
			// codes keep the previous label.
			switch (_model.Activity)
			{
				case "+":
				case "&":
					ActivityPriceLabel = RS.EWD2_REPLACE_PRICE;
					break;
				case "-":
					ActivityPriceLabel = RS.EWD2_REMOVE_PRICE;
					break;
				case "R":
					ActivityPriceLabel = RS.EWD2_RESET_PRICE;
					break;
			}

			// Secondary fields show only for "&". A custom activity of any other code uses the
			// custom price label.
			if (_model.Activity != "&")
			{
				SecondaryActFieldsAreVisible = false;

				if (_model.CustomActivity)
					ActivityPriceLabel = RS.EWD2_CUSTOM_PRICE_SIMPLE;
			}
		}

		private void SetupJobTaxType()
		{
			// With only one job tax type the selector is hidden and TaxTypes stays empty.
			if (!_model.ContainsMultipleTaxJobTypes)
			{
				ShowJobTaxType = false;
				return;
			}

			ShowJobTaxType = true;
			TaxTypes.Clear();
			// Index 0 and index 1 match the TaxJobType values the selected index stores. Setting
			// the index also runs EnableControls at this early point in InitForm.
			TaxTypes.Add(ED.Prm.SalesTaxes.TaxLabel1);
			TaxTypes.Add(ED.Prm.SalesTaxes.TaxLabel2);
			TaxTypeSelectedIndex = _model.TrItemSource.TaxJobType;
		}

		private void SetUnitFieldOnPriv()
		{
			HomeownerRadioVisible = true;
			CreditRadioVisible = true;

			// if privilege is not available, disable homeowner and subcontractor priv.
			if (!_model.IsAvailable(AvailableEnum.DEFAULT_OP))
			{
				bool subcontractor = _model.IsAvailable(AvailableEnum.SUBCONTRACTORS) && _model.TrItemSource.Sel == "MISC";
				EnableContractorRadioButton = true;
				HomeownerRadioVisible = false;
				SubContractorRadioVisible = subcontractor;
			}

			// The credit radio is hidden only when the item is not already a credit item and
			// credit items are unavailable.
			if (!_model.TrItemSource.CreditItem && !_model.IsAvailable(AvailableEnum.CreditItem))
			{
				CreditRadioVisible = false;
			}
		}

		private void ValidateSecondaryActMarketConditionsClosed(MessageBoxModel mbModel)
		{
			// Yes allows the negative secondary market condition adjustment and continues to its
			// homeowner check; No resets the adjustment and ends the chain.
			if (mbModel.Result == Result.Yes)
			{
				_model.AllowNegMarketCondAdjSecondaryAct = true;
				ValidateSecondaryActHomeownerAdjustments();
			}
			else
			{
				_model.ResetSecondaryActMarketConditions();
			}
		}

		private void ValidateActivityMarketConditionsClosed(MessageBoxModel mbModel)
		{
			// Yes allows the negative activity market condition adjustment and continues to the
			// activity homeowner check; No resets the adjustment and ends the chain.
			if (mbModel.Result == Result.Yes)
			{
				_model.AllowNegMarketCondAdjActivity = true;
				ValidateActivityHomeownerAdjustments();
			}
			else
			{
				_model.ResetActivityMarketConditions();
			}
		}

		/// <summary>
		/// Yes sets the allow flag and goes on to CheckForUnitTooLarge; No resets the adjustment
		/// and ends the chain without saving.
		/// </summary>
		private void ValidateSecondaryActHomeownerAdjustmentsClosed(MessageBoxModel mbModel)
		{
			if (mbModel.Result == Result.Yes)
			{
				_model.AllowNegHomeownerAdjSecondaryAct = true;
				CheckForUnitTooLarge();
			}
			else
			{
				_model.ResetSecondaryActHomeownerAdjustments();
			}
		}

		private void ValidateActivityHomeownerAdjustmentsClosed(MessageBoxModel mbModel)
		{
			// Yes allows the activity homeowner adjustment and moves on to the secondary market
			// conditions; No resets it and ends the chain.
			if (mbModel.Result == Result.Yes)
			{
				_model.AllowNegHomeownerAdjActivity = true;
				ValidateSecondaryActMarketConditions();
			}
			else
			{
				_model.ResetActivityHomeownerAdjustments();
			}
		}

		private void ValidateActivityHomeownerAdjustments()
		{
			string unusedMessage;
			// When validation fails, the out message becomes the yes/no question.
			if (_model.ValidateActivityHomeownerAdjustments(out unusedMessage))
			{
				ValidateSecondaryActMarketConditions();
				return;
			}
			
			ShowYesNo(unusedMessage, ValidateActivityHomeownerAdjustmentsClosed);
		}

		/// <summary>
		/// First step of the price-mode validation chain started by SaveData.
		/// </summary>
		private void ValidateActivityMarketConditions()
		{
			string validatationMsg;
			if (_model.ValidateActivityMarketConditions(out validatationMsg))
			{
				ValidateActivityHomeownerAdjustments();
				return;
			}

			ShowYesNo(validatationMsg, ValidateActivityMarketConditionsClosed);
		}

		private void ValidateSecondaryActMarketConditions()
		{
			string validationMessage;
			if (_model.ValidateSecondaryActMarketConditions(out validationMessage))
			{
				ValidateSecondaryActHomeownerAdjustments();
				return;
			}

			ShowYesNo(validationMessage, ValidateSecondaryActMarketConditionsClosed);
		}

		private void ValidateSecondaryActHomeownerAdjustments()
		{
			string homeownerMessage;
			if (_model.ValidateSecondaryActHomeownerAdjustments(out homeownerMessage))
			{
				CheckForUnitTooLarge();
				return;
			}

			ShowYesNo(homeownerMessage, ValidateSecondaryActHomeownerAdjustmentsClosed);
		}

		private void CheckForUnitTooLarge()
		{
			string message = "";
			bool unitTooLarge = true;
			// Both trade checks rerun on the current values. Because && short-circuits, a failing
			// activity check leaves its own message and the secondary check does not run.
			if (_model.CheckActivityTrade(_model.ActivityTrade, out message)
				&& _model.CheckSecondaryActTrade(_model.SecondaryActTrade, out message))
			{
				unitTooLarge = false;
				EnableControls();
			}

			// A failing check warns and leaves the window open; a passing one saves and closes.
			if (unitTooLarge)
			{
				Warn(message);
			}
			else
			{
				SaveChanges(true);
			}

		}

		private void FocusAppropriateArea()
		{
			// Price mode focuses the activity price calc box; note mode asks the view to focus the
			// note.
			if (_model.UsePrice)
			{
				ActivityPricePresenter.Focus(true);
			}
			else
			{
				SysAction.RunAction(FocusNote, true);
			}
		}

		public void RefreshUI()
		{
			//Do a save to ensure the API is initialized
			SaveChanges(false);
			// The refresh waits for the notes reload, while BuildLaborMinimumOptions below runs at
			// once, possibly before that callback.
			ResetAvailablePriceNotes(() =>
			{
				EnableControls();
				SetUnitFieldData();
				SetUnitFieldDisplay();
				OnChange(String.Empty);
				if (RefreshOnItemChanged != null)
				{
					RefreshOnItemChanged();
				}
			});
			BuildLaborMinimumOptions();
		}

		/// <summary>
		/// Builds the Labor Minimum Options
		/// </summary>
		private void BuildLaborMinimumOptions()
		{
			// Don't want to fire events until options are updated
			_updatingLaborMinimumOptions = true;

			int selectedIndex;

			// The options are built around the item's current Minimum; selectedIndex comes back as
			// -1 when no option is selected.
			ED.BuildLaborMinimumOptions(LaborMinimumOptions, _model.TrItemSource, _model.TrItemSource.Minimum, _model.EstimateDataPL.PL, out selectedIndex, true);

			// With -1 the previous selection stays. Otherwise the setter stores the index and
			// marks dirty, but skips writing back to the item because the flag is set.
			if (selectedIndex != -1)
				// Set the index in the Transfer Item
				LaborMinimumSelectedIndex = selectedIndex;

			_updatingLaborMinimumOptions = false;
		}

		/// <summary>
		/// Remove Test Payment any time a Price Note is added or when there is a credit item
		/// </summary>
		private void RemoveLaborMinimum()
		{
			// Raised first because the caller has just changed the credit or note state that the
			// combo's enable test reads.
			OnChange(() => EnableMinimumComboBox);

			// Without a credit item or a note, only the enable state is refreshed.
			if (_model.IsCreditItem || !string.IsNullOrEmpty(_model.PriceNote))
			{
				// Remove test payment when adding price note or when setting credit item
				_model.TrItemSource.Minimum = null;
				BuildLaborMinimumOptions();
			}
		}

		/// <summary>
		/// Remove Salvage Type and Amount when setting credit item.
		/// </summary>
		private void RemoveSalvageAmount()
		{
			// Salvage is cleared only when the item becomes a credit item.
			if (_model.IsCreditItem)
			{
				_model.TrItemSource.SalvageType = SalvageType.None;
				_model.TrItemSource.SalvageAmount = 0;
			}
		}

		/// <summary>
		/// Meant to automatically set the labor minimum combo box to the default value if the code has changed.
		/// Nothing is changed while a price note is in effect.
		/// </summary>
		private void SetLaborMinimumToDefault()
		{
			OnChange(() => EnableMinimumComboBox);
			// With a note in effect, only the enable notification happens.
			if (!string.IsNullOrEmpty(_model.PriceNote)) return;

			TransferMinimumDoc selected;
			// When the price list gives a default minimum, it gets the item's known coverage and
			// sub-limit coverage before assignment, and the rebuilt options then select it.
			if (ED.GetDefaultLaborMinimumFromPL(_model.EstimateDataPL.PL, _model.TrItemSource, out selected))
			{
				selected.SetCoverageInfo(_model.EstData, _model.TrItemSource.KnownCoverageID, _model.TrItemSource.KnownSubLimitCoverageID, false);
				_model.TrItemSource.Minimum = selected;
				BuildLaborMinimumOptions();
			}
		}
		#endregion

		#endregion
	}
}
