/*
 * Edits depreciation for an estimate item. The amount, percent and age inputs all feed one
 * Depreciation value on the model. The constructor seeds amount and percent caches from that
 * value. For line items it also builds two calculator boxes whose ValueChanged events go through
 * ValculateDepreciation, which checks the typed text against the estimate data and records errors
 * or warnings on the model's LinStates. Each accepted change writes to the model and calls
 * SaveChanges, which saves the quick-entry values and raises SaveEdits; pressing Enter does the
 * same but asks listeners to close. RefreshData reloads everything from a transfer item and
 * re-raises the bindings.
 */
using System.Collections.Generic;
using Ixrerio.MP.EWD.Model;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using System.Windows.Threading;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Ixrerio.Data.Res;
using System;
using System.Windows;
using System.Linq;

namespace Ixrerio.MP.EWD.Presenter
{
	public class DepreciationEditPresenter : Core.Sys.Presenter<DepreciationEditModel>
	{
		/// <summary>
		/// These two caches hold the last amount and the last percent entered, so the field for the
		/// type not currently selected can still show a value while the model keeps only one
		/// Depreciation number.
		/// </summary>
		private double _mostRecentPercent;
		private double _mostRecentAmount;
		private DeprecType _mostRecentSelected;
		private Dispatcher _dispatcher;
		private CalcBoxModel _percentCalcModel;
		private CalcBoxModel _amountCalcModel;

		public ICommand OnKeyDownCommmand { get; set; }

		public DepreciationEditPresenter(DepreciationEditModel model) : base(model)
		{
			// Captures the dispatcher of the thread that runs the constructor.
			_dispatcher = GetDispatcher();
			// This runs before the sub-presenters exist, but it goes through the Amount and
			// Percentage setters, so constructing the presenter already calls SaveChanges and
			// raises SaveEdits.
			InitializeAmountAndPercent(model.Depreciation);
			_mostRecentSelected = model.SelectedType;

			InitializeUseCollection();
			// The type list, calculator boxes, age editor and multi-button command are built only
			// for line items; otherwise those properties stay null, which CalcValue and
			// RefreshData check for.
			if(this._model.IsLineItem)
			{
				InitializeTypeCollection();
				InitializeSubPresenters();
				InitializeCommands();
			}

			OnKeyDownCommmand = (new Core.Sys.RelayCommand<System.Windows.Input.KeyEventArgs>(
				new System.Action<System.Windows.Input.KeyEventArgs>(OnKeyDown)));
		}

		private void OnKeyDown(System.Windows.Input.KeyEventArgs e)
		{
			// Return is marked handled so it goes no further, then OnOk saves and raises SaveEdits
			// with true.
			if(e.Key == System.Windows.Input.Key.Return)
			{
				e.Handled = true;
				this.OnOk();
			}
		}

		#region Initialize
		/// <summary>
		/// Resets both caches to zero, then copies deprec into the one matching the model's current
		/// type; for Age neither is filled. Example: SelectedType Percent and deprec 20 gives
		/// Percentage 20 and Amount 0.
		/// </summary>
		void InitializeAmountAndPercent(double deprec)
		{
			this.Amount = _mostRecentAmount = 0;
			Percentage = _mostRecentPercent = 0;



			if(this._model.SelectedType == DeprecType.Amount) {
				this.Amount = _mostRecentAmount = deprec;
			}

			if(this._model.SelectedType == DeprecType.Percent) {
				this.Percentage = _mostRecentPercent = deprec;
			}
		}

		void InitializeSubPresenters()
		{
			// Both boxes start from the same model Depreciation value and share one ValueChanged
			// handler, which uses SelectedType to decide which field the typed value belongs to.
			this._amountCalcModel = new CalcBoxModel();
			this._amountCalcModel.ValueChanged += calcBoxModel_ValueChanged;
			this.AmountCalcBoxPresenter = new Core.MP.Presenter.CalcBoxPresenter(this._amountCalcModel) {
				DoubleVal = this._model.Depreciation,
				Format = CalcBoxFormat.Currency
			};

			this._percentCalcModel = new CalcBoxModel();
			this._percentCalcModel.ValueChanged += calcBoxModel_ValueChanged;
			this.PercentCalcBoxPresenter = new CalcBoxPresenter(this._percentCalcModel) {
				DoubleVal = this._model.Depreciation,
				Format = CalcBoxFormat.PERCENT
			};

			// The percent box is bounded from 0 to the project's MaxDepPercent; the cast requires
			// EstData to be a ProjectDoc.
			PercentCalcBoxPresenter.SetMaxValue((((Ixrerio.Data.ProjDoc.ProjectDoc)this._model.EstData).Prm.MaxDepPercent));
			PercentCalcBoxPresenter.SetMinValue(0.0);

			// The age editor gets the project's date of loss and the item's current age.
			AgeEditModel ageEditModel =
				new AgeEditModel(((Ixrerio.Data.ProjDoc.ProjectDoc)this._model.EstData).Adm.DateOfLoss.DateTime, this._model.TransferItem.Age);
			this.AgeEditPresenter = new AgeEditPresenter(ageEditModel);
		}

		void InitializeCommands()
		{
			this.DeprMultiButtonCommand = new Core.Sys.RelayCommand(DeprMultiButtonCommandHandler);
		}

		void InitializeUseCollection()
		{
			// These five names are what SelectedUse shows; a chosen name is mapped back with
			// DeprecUseMethods.GetEnum.
			UseCollection = new System.Collections.ObjectModel.ObservableCollection<string>();

			UseCollection.Add(DeprecUseMethods.GetName(DeprecUse.WALLS_FLOORS_CEILINGS));
			UseCollection.Add(DeprecUseMethods.GetName(DeprecUse.DOORS_WINDOWS_CASEWORK));
			UseCollection.Add(DeprecUseMethods.GetName(DeprecUse.FINISH_HARDWARE));
			UseCollection.Add(DeprecUseMethods.GetName(DeprecUse.ELECTRICAL_PLUMBING_AA));
			UseCollection.Add(DeprecUseMethods.GetName(DeprecUse.OTHER));
		}

		void InitializeTypeCollection()
		{
			// Keys are resource display strings, so the view can list the text and bind the
			// DeprecType value.
			this.TypeCollection = new Dictionary<string, DeprecType>();
			TypeCollection.Add(RS.DEPRECIATE_BY_AMOUNT, DeprecType.Amount);
			TypeCollection.Add(RS.DEPRECIATE_BY_PERCENT, DeprecType.Percent);
			TypeCollection.Add(RS.DEPRECIATE_BY_AGE, DeprecType.Age);
		}
		#endregion

		[NotNull]
		static Dispatcher GetDispatcher()
		{
			return Dispatcher.CurrentDispatcher;
		}

		void UnwireEvents()
		{
			// The null checks cover presenters for non-line items, where the calc models were
			// never created.
			if(_amountCalcModel != null)
				_amountCalcModel.ValueChanged -= calcBoxModel_ValueChanged;
			if(_percentCalcModel != null)
				_percentCalcModel.ValueChanged -= calcBoxModel_ValueChanged;
		}

		#region Initialized
		public override void Initialized()
		{
		}

		#region IsRecoverable
		public bool IsRecoverable
		{
			get { return this._model.IsRecoverable; }
			set
			{
				// Saves and notifies only when the value actually changes.
				if (value != this._model.IsRecoverable)
				{
					this._model.IsRecoverable = value;
					SaveChanges(false);
					OnChange(() => IsRecoverable);
				}
			}
		}
		#endregion

		#region SelectedType
		public DeprecType SelectedType
		{
			get { return this._model.SelectedType; }
			set
			{
				// Changing type first clears Depreciation so a number meant for one type is not
				// read as another.
				if (this._model.SelectedType != value)
				{
					this._model.SelectedType = value;

					this._model.Depreciation = 0;
					if(!_model.IsLineItem) {
						//reset the depreciation
						if (this.SelectedType == DeprecType.Percent) {
							this._model.Depreciation = this.Percentage;
						} else if(this.SelectedType == DeprecType.Amount) {
							this._model.Depreciation = this.Amount;
						}
					}


					// Visibility and calc enablement depend on the type, so they are re-raised
					// before saving.
					OnChange(() => this.IsAmountVisible);
					OnChange(() => this.IsPercentVisible);
					OnChange(() => this.SelectedType);
					OnChange(() => this.IsCalcEnabled);
					SaveChanges(false);
				}
			}
		}
		#endregion

		#region SelectedUse
		public ObservableCollection<string> UseCollection
		{
			get; private set;
		}

		public string SelectedUse
		{
			get { return DeprecUseMethods.GetName(this._model.SelectedUse); }
			set {
				this._model.SelectedUse = DeprecUseMethods.GetEnum(value);
				SaveChanges(false);
			}
		}
		#endregion

		#region Age
		public double Age
		{
			get { return this._model.Age; }
			set
			{
				// CompareDoubles is used so tiny floating-point differences do not count as a
				// change.
				if (SysMath.CompareDoubles(value, this.Age) != 0)
				{
					// Negative ages become 0 and large ones are capped at 999.99; for example -3
					// stores 0 and 1200 stores 999.99.
					this._model.Age = value >= 0 ? Math.Min(value, 999.99) : 0;
					OnChange(() => this.Age);
					OnChange(() => this.AgeString);
					SaveChanges(false);
				}
			}
		}

		//this is a separate field so the control can use a calc box to format the number
		[NotNull]
		public string AgeString
		{
			// The "F" fixed-point format shows two decimals by default, so 5.5 is shown as 5.50.
			get { return Age.ToString("F"); }
			set
			{
				if (value != this.Age.ToString())
				{
					double age;
					// A comma means years,months: "3,6" gives 3 + 6/12 = 3.5, and years above 999
					// are capped at 999. Text that does not split into exactly two integers is
					// ignored.
					if (value.Contains(","))
					{
						string[] splitAge = value.Split(new []{','});
						int years, months;
						if(splitAge.Length == 2 && int.TryParse(splitAge[0], out years) && int.TryParse(splitAge[1], out months))
						{
							age = Math.Min(years, 999);
							age += months / 12.0;
							this.Age = age;
							OnChange(() => this.Age);
						}
					}
					else if (double.TryParse(value, out age))
					{
						// Plain numbers are capped at 999.99 here; the Age setter also turns
						// negatives into 0.
						this.Age = Math.Min(age, 999.99);
						OnChange(() => this.Age);
					}
				}
			}
		}
		#endregion

		#region Amount
		public double Amount
		{
			get 
			{
				// For Amount and Age the model's Depreciation is shown; for Percent the cached
				// last amount is returned instead.
				if (this.SelectedType == DeprecType.Amount || this.SelectedType == DeprecType.Age)
				{
					return this._model.Depreciation;
				}
				else
				{
					return this._mostRecentAmount;
				}
			}
			set
			{
				// The cache always takes the value, but the model gets it only when Amount is the
				// selected type; SaveChanges runs either way.
				this._mostRecentAmount = value;
				if (SelectedType == DeprecType.Amount)
					this._model.Depreciation = this._mostRecentAmount;
				SaveChanges(false);

				OnChange(() => this.Amount);
			}
		}
		#endregion

		#region Percentage
		public double Percentage
		{
			get 
			{
				// Mirrors Amount: the model value is shown only while Percent is selected,
				// otherwise the cached last percent.
				if (this.SelectedType == DeprecType.Percent)
				{
					return this._model.Depreciation;
				}
				else
				{
					return this._mostRecentPercent;
				}
			}
			set
			{
				// The cache always takes the value, but the model gets it only under Percent;
				// SaveChanges runs either way.
				this._mostRecentPercent = value;
				if (SelectedType == DeprecType.Percent)
					this._model.Depreciation = _mostRecentPercent;
				SaveChanges(false);

				OnChange(() => this.Percentage);
			}
		}
		#endregion

		#region IsReadOnly
		public bool IsReadOnly
		{
			get { return _model.IsReadOnly; }
			set
			{
				if (value != this._model.IsReadOnly)
				{
					this._model.IsReadOnly = value;
					OnChange(() => this.IsReadOnly);
					// Enablement of the editable parts depends on read-only, so those bindings are
					// re-raised.
					ChangeReadOnlyDependents();
				}
			}
		}
		#endregion

		public bool IsDepreciationVisible
		{
			get { return this._model.IsDepreciationVisible(); }
		}

		public bool IsAgeVisible
		{
			// Age is shown when age is available for a non-credit item; for a summary, only when
			// all items share an age or depreciation was changed.
			get { return _model.IsAgeAvailable && !_model.IsCreditItem && (!this._model.IsSummary || this._model.IsAllAgeSame || this._model.IsDeprChanged); }
		}

		public bool IsMultiButtonVisible
		{
			// The multi-button appears in place of the depreciation fields for a summary whose
			// items differ in depreciation, unless it is a credit item or depreciation was already
			// changed.
			get { return !_model.IsDepreciationVisible() && (this._model.IsSummary && !this._model.IsAllDeprSame && !this._model.IsCreditItem && !this._model.IsDeprChanged); }
		}

		public bool IsMultiButtonEnabled
		{
			get { return IsMultiButtonVisible && !_model.IsReadOnly; }
		}

		public bool IsCalcEnabled
		{
			// Age-based depreciation is computed rather than typed, so the calc box is disabled
			// for Age, when read-only, or without a selector.
			get { return IsDepreciationEnabled && SelectedType != DeprecType.Age && !_model.IsReadOnly && _model.HasSelector; }
		}

		public bool IsAgeEnabled
		{
			get { return IsAgeVisible && !_model.IsReadOnly && _model.HasSelector; }
		}

		public bool IsDepreciationEnabled
		{
			get {
				return _model.IsDepreciationEnabled();
			}

		}

		public bool IsRecoverableEnabled
		{
			get
			{
				return _model.IsRecoverableEnabled();
			}
		}

		public double CalcValue
		{
			get
			{ 
				// Both boxes exist only for line items; without them, or when Age is selected,
				// CalcValue is 0.
				if(this.AmountCalcBoxPresenter != null && this.PercentCalcBoxPresenter != null) {
					switch(this.SelectedType) {
						case DeprecType.Amount:
							return this.AmountCalcBoxPresenter.DoubleVal;
						case DeprecType.Percent:
							return this.PercentCalcBoxPresenter.DoubleVal;
					}
				}
				return 0.0;
			}
			set
			{
				if(this.AmountCalcBoxPresenter != null && this.PercentCalcBoxPresenter != null) {
					// Both boxes are cleared first so only the box for the current type holds the
					// value; for Age both end at 0.
					this.PercentCalcBoxPresenter.DoubleVal = 0;
					this.AmountCalcBoxPresenter.DoubleVal = 0;
					switch(this.SelectedType) {
						case DeprecType.Amount:
							this.AmountCalcBoxPresenter.DoubleVal = value;
							break;
						case DeprecType.Percent:
							this.PercentCalcBoxPresenter.DoubleVal = value;
							break;
						case DeprecType.Age:
							break;
					}
				}
			}
		}
 
		public bool IsAmountVisible
		{
			get { return IsDepreciationVisible && SelectedType == DeprecType.Amount; }
		}

		public bool IsPercentVisible
		{
			get { return IsDepreciationVisible && SelectedType == DeprecType.Percent; }
		}

		public string AgeLabelWidth
		{
			// Star sizing lets the age label share the row when depreciation fields are shown;
			// otherwise its width is fixed at 50.
			get { return IsDepreciationVisible ? "*" : "50"; }
		}

		[NotNull]
		public CalcBoxPresenter AmountCalcBoxPresenter
		{ get; private set; }

		[NotNull]
		public CalcBoxPresenter PercentCalcBoxPresenter
		{ get; private set; }

		[NotNull]
		public AgeEditPresenter AgeEditPresenter
		{ get; private set; }
		#endregion

		[NotNull]
		public Dictionary<string, DeprecType> TypeCollection
		{ get; private set; }

		#region IsRecoverableToolTipEnabled
		public bool IsRecoverableToolTipEnabled
		{
			get
			{
				// The recoverable tooltip is enabled when depreciation can be edited but
				// recoverable cannot, and the selection is not empty.
				return IsDepreciationEnabled && 
					!IsRecoverableEnabled && 
					!this._model.LinStates.SelIsEmpty;
			}
		}
		#endregion

		#region IsRecoverableDisabled
		public bool IsRecoverableDisabled
		{
			get { return !IsRecoverableEnabled; }
		}
		#endregion

		#region RecoverableToolTip
		public string RecoverableToolTip
		{
			get { return RS.ACV_COVERAGE_ONLY; }
		}
		#endregion

		#region RecoverableText
		public string RecoverableText
		{
			get { return RS.RECOVERABLE; }
		}
		#endregion

		public event Action<bool> SaveEdits;


		#region DeprMultiButton command

		[NotNull]
		public Core.Sys.RelayCommandBase DeprMultiButtonCommand { get; private set; }

		private void DeprMultiButtonCommandHandler()
		{
			base.AskYesNoQuestion(RS.EWD2_LIN_ITEM_PAD_SUMMARY_DEPR_CHANGE,
				delegate(bool yes) { });
		}

		#region OnOk

		void OnOk()
		{
			// Same as SaveChanges(true): saves, then raises SaveEdits asking listeners to close.
			this._model.SaveValuesFromQuickEntryEdit();
			SysAction.RunAction(this.SaveEdits, true);
		}
		#endregion		

		#endregion

		/// <summary>
		/// closeAfter is handed to SaveEdits subscribers; the property setters pass false so the
		/// panel stays open.
		/// </summary>
		public void SaveChanges(bool closeAfter)
		{
			this._model.SaveValuesFromQuickEntryEdit();
			SysAction.RunAction(SaveEdits, closeAfter);
		}

		public void ValidateAgeAndDepreciation()
		{
			//Rerun the Age and Depreciaion validation routines
			//Must run after all other data has been saved.
			this._model.LinStates.AgeIsValid = ValidateAge(this.Age);

			// The current calc value is turned back into text and passed through
			// ValculateDepreciation again, so LinStates gets fresh error and warning flags; the
			// returned number is not used.
			string newDeprec = Convert.ToString(this.CalcValue);
			this._model.LinStates.DeprecIsEmpty = newDeprec.Length == 0;
			ValculateDepreciation(Convert.ToString(this.CalcValue));
		}

		public void RefreshData([NotNull]Ixrerio.Busi.Transfer.TransferItemDoc transferItem)
		{
			// Order matters: the model is refreshed first so InitializeAmountAndPercent reads the
			// new SelectedType, then the calc boxes are filled, then SetAmountForAge fills the
			// amount for Age items.
			this._model.RefreshData(transferItem);
			this.InitializeAmountAndPercent(transferItem.Deprec);
			if(this.AmountCalcBoxPresenter != null && this.PercentCalcBoxPresenter != null) {
				this.CalcValue = this._model.Depreciation;
			}

			SetAmountForAge();

			// An empty property name refreshes every binding at once.
			OnChange(string.Empty);
			// For a credit item, PaidIfIncurred is cleared when the PIIF option is available in
			// the estimate state.
			if (transferItem.CreditItem && ((Core.Interface.ITables.ICoreState)(this._model.EstData.Xm8State)).IsAvailable(Core.Interface.ITables.AvailableEnum.PIIF))
			{
				transferItem.PaidIfIncurred = false;
			}
		}

		public void Save()
		{
			this._model.SaveValuesFromQuickEntryEdit();
		}

		#region Private methods
		void ChangeReadOnlyDependents()
		{
			OnChange(() => IsDepreciationEnabled);
			OnChange(() => IsCalcEnabled);
			OnChange(() => IsMultiButtonEnabled);
			OnChange(() => IsRecoverableEnabled);
		}

		/// <summary>
		/// Runs when either calc box changes. Valid input is applied after capping at the model's
		/// maximum for the type; for example, 80 with a maximum percent of 50 stores 50. Invalid
		/// input leaves the model unchanged, with the error already set on LinStates.
		/// </summary>
		void calcBoxModel_ValueChanged(object sender, ValueChangedEventArgs e)
		{
			double deprec = ValculateDepreciation(e.TextValue);
			if (this._model.LinStates.DeprecIsValid)
			{
				switch (SelectedType)
				{
					case DeprecType.Amount:
						deprec = Math.Min(deprec, this._model.GetMaxAmount());
						Amount = deprec;
						break;
					case DeprecType.Percent:
						deprec = Math.Min(deprec, this._model.GetMaxPercent());
						Percentage = deprec;
						break;
				}
			}
		}

		/// <summary>
		/// Starts valid, then has the estimate data parse and check the text for the selected type.
		/// On failure the returned string becomes the error and 0 is returned; on success a
		/// non-empty string is kept as a warning. For Age nothing is parsed and 0 is returned with
		/// no warning.
		/// </summary>
		double ValculateDepreciation([NotNull]string depreciation)
		{
			this._model.LinStates.DeprecIsValid = true;

			double replacementDepreciation = 0.0;
			string replacementDepreciationString = string.Empty;
			switch (SelectedType)
			{
				case DeprecType.Percent:
					if (!EstData.CalculateDeprecPercent(depreciation, this._model.EstData.Xm8State, out replacementDepreciation, out replacementDepreciationString, ((Ixrerio.Data.ProjDoc.ProjectDoc)this._model.EstData).Prm.MaxDepPercent))
					{
						this._model.LinStates.DeprecErrorString = replacementDepreciationString;
						this._model.LinStates.DeprecIsValid = false;
						return 0.0;
					}
					break;
				case DeprecType.Amount:
					//parse the passed in text
					double deprecAmount = Convert.ToDouble(NumberFormats.UnformatCurrency(depreciation));
					if (!this._model.EstData.CalculateDeprecDollar(this._model.TransferItem, deprecAmount, out replacementDepreciation, out replacementDepreciationString))
					{
						this._model.LinStates.DeprecErrorString = replacementDepreciationString;
						this._model.LinStates.DeprecIsValid = false;
						return 0.0;
					}
					break;
			}

			if(replacementDepreciationString.Length > 0)
			{
				this._model.LinStates.DeprecIsWarning = true;
				this._model.LinStates.DeprecWarningString = replacementDepreciationString;
			}
			else
			{
				this._model.LinStates.DeprecIsWarning = false;
				this._model.LinStates.DeprecWarningString = string.Empty;
			}
			return replacementDepreciation;
		}

		bool ValidateAge(double age)
		{
			double answer;
			string warning;
			string error;
			// EvaluateAge receives the age as text and no window handle. Only its success flag and
			// error are used here, and on failure the error is wrapped in the calculation message.
			if (!this._model.EstData.EvaluateAge((Core.Sys.IWindowHandle)null, age.ToString(), out answer, out warning, out error))
			{
				this._model.LinStates.AgeErrorString = RS.EWD2_ERROR_CALCULATION(error);
				this._model.LinStates.AgeIsValid = false;
				return false;
			}

			return true;
		}

		void SetAge(double age)
		{
			if (SysMath.CompareDoubles(this.Age, age) != 0)
			{
				// AgeSuppressChangedEvent is set only for the duration of this update and is
				// cleared at the end.
				this._model.LinStates.AgeSuppressChangedEvent = true;
				this._model.LinStates.AgeIsValid = true;
				this._model.LinStates.AgeIsEmpty = false;

				// The age is clamped to 0..999 before it is assigned; for example, 1200 becomes
				// 999.
				double setAge = Math.Max(0, Math.Min(age, 999));

				this.Age = SysMath.AtLeastZero(setAge);

				//When the age field is modified we must update age / agedeprecation in history
				if (this._model.TransferItem.DeprecType == DeprecType.Age)
				{
					this._model.LinStates.DeprecIsValid = true;
					this._model.LinStates.DeprecIsWarning = false;
					this._model.LinStates.DeprecWarningString = string.Empty;
				}
				this._model.LinStates.AgeSuppressChangedEvent = false;
			}
		}
		/// <summary>
		/// Determines amount value from text entered in the age field
		/// </summary>
		void SetAmountForAge()
		{
			// This applies only to the Age type. A zero age gives zero depreciation without
			// running the price calculator; otherwise the depreciation before add-ons comes from
			// the extended-price data for the item and its Act value.
			if (this.SelectedType == DeprecType.Age)
			{
				double deprecamount;
				if(SysMath.CompareDoubles(this.Age, 0) == 0)
					deprecamount = 0.0;
				else {
					ProjExtendedPriceCalculator epCalc = new ProjExtendedPriceCalculator(_model.EstData);
					ProjExtendedPriceData epData = new ProjExtendedPriceData();
					deprecamount = epData.GetDepreciationBeforeAddons(epCalc, this._model.TransferItem, this._model.TransferItem.Act);
				}
				this.Amount = deprecamount;
				this.CalcValue = deprecamount;
			}
		}

		public void OnAgeEditFinished()
		{
			// Re-raises Age so bindings read the value again once the age editor finishes.
			OnChange("Age");
		}
		#endregion
	}
}
