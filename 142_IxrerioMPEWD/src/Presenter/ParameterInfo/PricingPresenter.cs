using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Text;
using System.Xml.Serialization;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Model.ParameterInfo;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Proj.ViewModel;

namespace Ixrerio.MP.EWD.Presenter.ParameterInfo
{
    public class PricingPresenter : Presenter<PricingModel>, IInspectionPresenter, IPresenter, INotifyPropertyChanged
    {
        /// <summary>
        /// Rule keys passed to CheckRequiredInputAsync; only violations for the checkpoint and main
        /// price list fields are mapped to error states below.
        /// </summary>
        private static List<string> Rules = new List<string> { "INSPECT_PRM_CHK_PRICE_LIST", "INSPECT_PRM_PRICE_LIST" };
        private bool _isBusy;
        private IXm8State _xm8State;

        /// <summary>
        ///     Occurs when opening the pricelist select smart list.
        /// </summary>
        public event Action<SelectPLViewModel> OpenPriceListSmartList;

        public event Action<PriceListFilterSLPresenter> OpenPriceListFilterSmartList;

        /// <summary>
        ///     Occurs before PriceListSmartList opens.
        /// </summary>
        public event Action BeforeOpenPriceListSmartList;

        /// <summary>
        ///     Occurs when the jurisdiction is changed.
        /// </summary>
        public event JurisChangedEventHandler JurisChanged;

        /// <summary>
        ///     Occurs when the value is changed.
        /// </summary>
        public event Action ValueChanged;

        /// <summary>
        ///     Occurs when the check point price list is changed.
        /// </summary>
        public event PLChangedEventHandler ChkPtPLChanged;

        /// <summary>
        ///     Occurs when the price List is changed.
        /// </summary>
        public event PLChangedEventHandler PriceListChanged;

        /// <summary>
        ///     Occurs when the activity selection is changed.
        /// </summary>
        public event Action ActChanged;

        /// <summary>
        ///     Occurs when the labor efficiency is changed.
        /// </summary>
        public event LabEffChangedEventHandler LabEffChanged;

        /// <summary>
        ///     Initializes a new instance of the <see cref="PricingPresenter" /> class.
        /// </summary>
        public PricingPresenter(PricingModel model)
            : base(model)
        {
            _xm8State = model.State;
            _translator = _xm8State.Translator;

            // This handler is removed in CleanUpPresenter; skipping that call keeps the presenter
            // alive through the model's event.
            _model.ValidPriceListsUpdated += UpdatePriceListRelatedFields;

            //Initialize the RelayCommands.
            OpenCheckPointPriceListSmartListCommand = new RelayCommand(OnOpenCheckPointPriceListSmartList);
            OpenPriceListSmartListCommand = new RelayCommand(OnOpenPriceListSmartList);
            OpenJurisdictionSmartListCommand = new RelayCommand(OnOpenJurisdictionSmartList);
            OpenPriceListFilterSmartListCommand = new RelayCommand(OnOpenPriceListFilterSmartList); 

            // set header text based on context to edit estimate. REMODEL is only use in that context 
            RepairedByHeader = _xm8State.IsAvailable(AvailableEnum.EstPrmRepairedForRemodel) ? RS.PRM_REPAIRED_BY_REMODEL : RS.REPAIRED_BY_DEFAULT;

            // Run at construction so the error states match the loaded estimate before the view
            // binds.
            CheckReqFields();
        }

        /// <summary>
        /// Checks the required input.
        /// </summary>
        private void CheckReqFields()
        {
            // Both error states are cleared first because a rule that is no longer violated may
            // not come back in the violations list, and a stale message would otherwise remain.
            CheckpointPLErrorText = "";
            CheckpointPLErrorVisible = false;
            PLErrorText = "";
            PLErrorVisible = false;
            // Without a checker the errors stay cleared and the jurisdiction flag is not
            // recomputed.
            if (_model.CheckRequiredInputAsync == null)
            {
                return;
            }

            _model.CheckRequiredInputAsync(Rules, (violations) =>
            {
                foreach (Violation violation in violations)
                {
                    RequiredFieldStatus fieldStatus = violation.RequiredFieldStatus;
                    if (fieldStatus == null)
                    {
                        continue;
                    }

                    string errorMessage = RequiredFieldStatus.GetDesc(fieldStatus, _model.EstDataPriceList.ED.Xm8State);
                    switch (fieldStatus.Field)
                    {
                        case RequiredField.PRM_CHK_PRICE_LIST:
                            CheckpointPLErrorText = errorMessage;
                            // The message text is always stored; the field is only flagged when
                            // input is needed.
                            CheckpointPLErrorVisible = fieldStatus.InputStatus != RequiredInputStatus.NOTNEEDED;
                            break;

                        case RequiredField.PRM_PRICE_LIST:
                            PLErrorText = errorMessage;
                            PLErrorVisible = fieldStatus.InputStatus != RequiredInputStatus.NOTNEEDED;
                            break;
                    }
                }

                // This runs inside the callback, after the rules have been checked, so the
                // jurisdiction flag is updated together with the price list flags. An empty
                // jurisdiction string means none is set.
                JurisdictionErrorVisible = _model.EstDataPriceList.ED.Prm.Jurisdiction.Length == 0;
            });
        }

        /// <summary>
        /// Gets or sets a value indicating whether the presenter is busy.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; OnChange("IsBusy"); }
        }

        /// <summary>
        /// Gets the OpenCheckPointPriceListSmartList relay command.
        /// </summary>
        public RelayCommandBase OpenCheckPointPriceListSmartListCommand { get; private set; }

        /// <summary>
        /// Gets the OpenPriceListSmartList relay command.
        /// </summary>
        public RelayCommandBase OpenPriceListSmartListCommand { get; private set; }
    
        /// <summary>
        /// Gets the OpenJurisdictionSmartList relay command.
        /// </summary>
        public RelayCommandBase OpenJurisdictionSmartListCommand { get; private set; }

        /// <summary>
        /// Gets the OpenPriceListFilterSmartList relay command.
        /// </summary>
        public RelayCommandBase OpenPriceListFilterSmartListCommand { get; private set; }
        
        /// <summary>
        /// Gets a value indicating whether the HomeOwnerAndClaimInfo label is visible.
        /// </summary>
        public bool HomeOwnerVisible
        {
            get { return _xm8State.IsAvailable(AvailableEnum.EstPrmHomeOwner); }
        }

        /// <summary>
        /// Gets a value indicating whether the Contractor label is enabled.
        /// </summary>
        public bool ContractorEnabled
        {
            get { return _xm8State.IsAvailable(AvailableEnum.EstPrmHomeOwner); }
        }

        /// <summary>
        /// Gets a value indicating whether the CheckPointPriceList label is enabled.
        /// </summary>
        public bool CheckPointPriceListEnabled
        {
            get { return _model.CheckPointPriceListEnabled; }
        }

        /// <summary>
        /// Gets a value indicating whether the CheckPointPriceList label is visible.
        /// </summary>
        public bool CheckPointPriceListVisible
        {
            get { return _xm8State.IsAvailable(AvailableEnum.Checkpoint); }
        }

        /// <summary>
        /// Gets a value indicating whether the JobTaxType label is visible.
        /// </summary>
        public bool JobTaxTypeVisible
        {
            get { return _model.ContainsMultTaxJobTypes; }
        }

        public bool ActivityParameterVisible
        {
            get { return !_xm8State.IsAvailable(AvailableEnum.NewActSelection); }
        }

        public bool RepairedByVisible
        {
            get { return _xm8State.IsAvailable(AvailableEnum.EstPrmRepairedFor) && !_xm8State.IsAvailable(AvailableEnum.NewActSelection); }
        }

        public bool GrossLivingAreaVisible
        {
            get { return _xm8State.IsAvailable(AvailableEnum.EstPrmGrossLivingArea); }
        }
       
        public bool NewConstructionVisible
        {
            get { return !_xm8State.IsXactContentsOnline; }
        }


        /// <summary>
        /// Gets the tax items for the JobTaxTypeComboBox.
        /// </summary>
        public ObservableCollection<string> JobTaxTypeItems
        {
            get { return _model.GetTaxItems(); }
        }

        /// <summary>
        /// Gets a collection of the LaborEfficiency settings.
        /// </summary>
        public ObservableCollection<string> LaborEfficiencies
        {
            get { return _model.LaborEfficiencies; }
        }

        /// <summary>
        /// Gets the valid price lists.
        /// </summary>
        public ObservableCollection<string> ValidPriceLists
        {
            get { return _model.ValidPriceLists; }
        }

        /// <summary>
        /// Gets the union of legal activities from all the selected valid Price Lists.
        /// </summary>
        public ObservableCollection<LegalActivity> ActivitySelectionItems
        {
            get { return _model.ActivitySelectionItems; }
        }

        /// <summary>
        /// Gets a value indicating whether the Jurisdiction and PriceListFilter fields are enabled or not.
        /// </summary>
        public bool JurisdictionAndPriceListFilterEnabled
        {
            get { return _model.JurisdictionAndPriceListFilterEnabled; }
        }



        #region Error Handling

        /// <summary>
        ///     Gets or sets the CP pricelist error text.
        /// </summary>
        public string CheckpointPLErrorText
        {
            get { return _model.CheckpointPLErrorText; }
            set
            {
                _model.CheckpointPLErrorText = value;
                OnChange("CheckpointPLErrorText");
            }
        }

        /// <summary>
        ///     Gets or sets whether or not the CP pricelist is in error state.
        /// </summary>
        public bool CheckpointPLErrorVisible
        {
            get { return _model.CheckpointPLErrorVisible; }
            set
            {
                _model.CheckpointPLErrorVisible = value;
                OnChange("CheckpointPLErrorVisible");
            }
        }

        /// <summary>
        ///     Gets or sets the pricelist error text.
        /// </summary>
        public string PLErrorText
        {
            get { return _model.PLErrorText; }
            set
            {
                _model.PLErrorText = value;
                OnChange("PLErrorText");
            }
        }

        /// <summary>
        ///     Gets or sets whether or not the pricelist is in error state.
        /// </summary>
        public bool PLErrorVisible
        {
            get { return _model.PLErrorVisible; }
            set
            {
                _model.PLErrorVisible = value;
                OnChange("PLErrorVisible");
            }
        }

        /// <summary>
        ///     Gets or sets the Jurisdiction error text.
        /// </summary>
        public string JurisdictionErrorText
        {
            get { return _model.JurisdictionErrorText; }
            set
            {
                _model.JurisdictionErrorText = value;
                OnChange("JurisdictionErrorText");
            }
        }

        /// <summary>
        ///     Gets or sets whether or not the Jurisdiction field is in error state.
        /// </summary>
        public bool JurisdictionErrorVisible
        {
            get { return _model.JurisdictionErrorVisible; }
            set
            {
                if (_model.JurisdictionErrorVisible != value)
                {
                    _model.JurisdictionErrorVisible = value;
                    OnChange("JurisdictionErrorVisible");
                }
            }
        }
        #endregion

        #region CheckpointPriceList

        /// <summary>
        /// Gets or sets the Checkpoint price list inside smart list.
        /// </summary>
        public string CheckPointPriceListInValidList
        {
            get
            {
                String pl = RealCheckPointPriceList;
                return (ValidPriceLists.Contains(pl) ? pl : null);
            }

            set
            {
                // The backing field is stored but never read; the getter always recomputes from
                // RealCheckPointPriceList, so a combobox binding only ever sees a list that is in
                // ValidPriceLists, or null.
                _checkPointPriceListInValidList = value;

                // don't let it be set to null.  This could happen as it is highly likely that this is in a combobox 
                if (!String.IsNullOrEmpty(value))
                {
                    RealCheckPointPriceList = value;
                }
            }
        }

        /// <summary>
        ///     Gets or sets the Checkpoint price list.
        /// </summary>
        public string RealCheckPointPriceList
        {
            get { return _model.CheckPointPriceList; }
            set
            {
                // Unlike RealPriceList, this compares against the model's current value, so
                // re-selecting the list already on the estimate is ignored; a null value throws
                // here before SetCheckPointPriceList can skip it.
                if (!value.Equals(_model.CheckPointPriceList))
                {
                    SetCheckPointPriceList(value);
                }
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether the IsCheckpointPriceListDropDownOpen property is open.
        /// </summary>
        public bool IsCPPLDropDownOpen
        {
            get
            {
                return _isCPPLDropDownOpen;
            }

            set
            {
                _isCPPLDropDownOpen = value;
                OnChange("IsCPPLDropDownOpen");
            }
        }

        #endregion

        #region PriceList

        /// <summary>
        /// Gets or sets the price list inside valid price list.
        /// </summary>
        public string PriceListInValidList
        {
            get
            {
                String pl = RealPriceList;
                return (ValidPriceLists.Contains(pl) ? pl : null);
            }

            set
            {
                // The backing field is stored but never read; the getter always recomputes from
                // RealPriceList. The empty string written by OnOpenPriceListSmartList therefore
                // only clears the combobox display and never reaches SetPriceList.
                _priceListInValidList = value;

                // don't let it be set to null.  This could happen as it is highly likely that this is in a combobox 
                if (!String.IsNullOrEmpty(value))
                {
                    RealPriceList = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the IsPriceListDropDownOpen property is open.
        /// </summary>
        public bool IsPLDropDownOpen
        {
            get
            {
                return _isDropDownOpen;
            }

            set
            {
                _isDropDownOpen = value;
                OnChange("IsPLDropDownOpen");
            }
        }


        /// <summary>
        ///     Gets or sets the selected price list.
        /// </summary>
        public string RealPriceList
        {
            get { return _model.PriceList; }
            set
            {
                // The guard compares against the last value set through this property, not against
                // the model, so picking the same list twice in a row does nothing even if the
                // model changed in between, and a null value throws here.
                if (!value.Equals(_realPriceList))
                {
                    _realPriceList = value;
                    SetPriceList(value);
                }
            }
        }
        #endregion PriceList

        #region Jurisdiction

        /// <summary>
        /// Gets or sets the Jurisdiction for the model
        /// </summary>
        public string Jurisdiction
        {
            get
            {
                return _translator.SalesTaxDescToDisplay(_model.Jurisdiction);
            }
            set
            {
                // A null display value passes null through so the model can validate clearing the
                // field; listeners then receive an empty string instead of null.
                string jurisdiction = value == null ? null : _translator.SalesTaxDescFromDisplay(value);

                if (_model.ValidateJurisdiction(jurisdiction))
                {
                    if (jurisdiction != _model.Jurisdiction)
                    {
                        _model.Jurisdiction = jurisdiction;
                        if (JurisChanged != null)
                        {
                            JurisChanged(this, new JurisChangedEventArgs(jurisdiction ?? string.Empty));
                        }
                    }
                }

                // This runs even when validation fails or nothing changed, so the error flag
                // always follows the current estimate.
                CheckReqFields();       // check that a jurisdiction without sales tax was not just selected.
                // Raised unconditionally so a rejected value reverts to the model's jurisdiction
                // in the view.
                OnChange("Jurisdiction");
            }
        }
        #endregion

        #region PriceListFilter

        /// <summary>
        /// Gets or sets the PriceListFilter based on the value in the combobox.
        /// </summary>
        public string PriceListFilter
        {
            get
            {
                string priceListFilter = _model.PriceListFilter;
                // A comma means several filters were stored, joined as built in
                // OnOpenPriceListFilterSmartList, and the field shows RS.MULT in their place; e.g.
                // "A,B" is shown as RS.MULT.
                if (priceListFilter.Contains(","))
                {
                    return RS.MULT;
                }
                return _model.PriceListFilter;
            }

            set
            {
                if (_model.PriceListFilter != value)
                {
                    _model.PriceListFilter = value;
                    SysAction.RunAction(ValueChanged);
                    OnChange("PriceListFilter");
                    // Line items are only marked for refresh here; re-pricing happens elsewhere.
                    NeedToRefreshLineItems = true;
                    _model.EstDataPriceList.ED.Changed = true;
                }
            }
        }
        #endregion

        #region ActivitySelect

        /// <summary>
        ///     Gets or sets a value indicating whether or not to use the selected activity's Price Lists
        ///     or only the base company's Price Lists. This will change the data in the combobox for ValidPriceLists
        /// </summary>
        public bool UseActivityDefaults
        {
            get { return _model.UseActivityDefaults; }

            set
            {
                if (value != _model.UseActivityDefaults)
                {
                    _model.UseActivityDefaults = value;
                    SysAction.RunAction(ValueChanged);
                    SysAction.RunAction(ActChanged);
                    OnChange("UseActivityDefaults");
                }
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether or not the user has selected a value to open the Activity Selection window
        /// </summary>
        public LegalActivity SelectedActivity
        {
            get { return _model.SelectedActivity; }

            set
            {
                if (_model.SelectedActivity != value) // Compares by reference. The activity items are static so this will work.
                {
                    _model.SelectedActivity = value;
                    SysAction.RunAction(ValueChanged);
                    SysAction.RunAction(ActChanged);
                    OnChange("SelectedActivity");
                }
            }
        }

        #endregion ActivitySelect

        #region Labor Efficiency

        /// <summary>
        ///     Gets or sets the SelectedLaborEfficiency value
        /// </summary>
        public Boolean SelectedLaborEfficiency
        {
            get
            {
                // Calculated value of labor efficiencies is a combination of our value and the 
                // selected activity.
                var prm = _model.EstDataPriceList.ED.Prm;
                // True means the estimate uses calculated labor efficiency.
                return prm.LaborEfficienciesTypeValue.Equals(LaborEfficienciesType.Calulated);
            }

            set
            {
                // find current estimate value
                var prm = _model.EstDataPriceList.ED.Prm;
                // The old value is read before the model is updated so the refresh and event fire
                // only on a real change.
                LaborEfficienciesType old = prm.LaborEfficienciesTypeValue;
                
                // set the new value
                _model.SelectedLaborEfficiency = value;

                // overriding can only be true or false.
                var newValue = value == true ? LaborEfficienciesType.Calulated : LaborEfficienciesType.NonCalulated;

                if (old != newValue)
                {
                    NeedToRefreshLineItems = true;
                    _model.EstDataPriceList.ED.Changed = true;

                    if (LabEffChanged != null)
                    {
                         {
                            LabEffChanged(this, new LabEffChangedEventArgs(newValue));
                        }
                    }
                }
            }
        }

        #endregion Labor Efficiency

        #region JobTaxType

        /// <summary>
        /// Gets or sets the selected job tax type based on what the user has selected in the combobox.
        /// </summary>
        public int SelectedJobTaxTypeIndex
        {
            get
            {
                return _model.JobTaxType;
            }

            set
            {
                // Clamp the value.
                value = (value < 0) ? 0 : value;

                // Only set the value if it's different.
                if (_model.JobTaxType != value)
                {
                    _model.JobTaxType = value;
                    OnChange("SelectedJobTaxTypeIndex");
                    SysAction.RunAction(ValueChanged);

                    // If there are items in the estimate we always ask the user if they 
                    // want to change the existing line items to match the new default job type.
                    if (_model.LineItemsExist())
                    {
                        // The job type is already stored before the question; answering no changes
                        // only the default, not existing items.
                        AskYesNoQuestion(RS.CHANGE_REPAIRED_BY_ALL_ITEMS, change =>
                        {
                            if (change)
                            {
                                _model.ChangeItemsToMatchDefaultJobType();
                            }
                        });
                    }
                }
            }
        }

        #endregion

        // set this at load time .
        public string RepairedByHeader { get; private set; }

        #region Contractor Reapired

        /// <summary>
        /// Gets or sets the default Repaire By indicator. assumes lineitems are valid. 
        /// ContractorRepaired false = RepairedByTypes.Homeowner, true = RepairedByTypes.Contractor
        /// When isset then update the default repaird by on the estimate. 
        /// also prompt to update all line items 
        /// </summary>
        public bool ContractorRepaired
        {
            get { return _model.ContractorRepaired; }


            set
            {
                if (_model.ContractorRepaired != value)
                {
                    _model.ContractorRepaired = value;
                    OnChange("ContractorRepaired");
                    SysAction.RunAction(ValueChanged);

                    // The model flag maps to a RepairedBy value: true is Contractor, false is
                    // Homeowner.
                    DoRepairedByChanged(value ? RepairedBy.Contractor : RepairedBy.Homeowner);
                }
            }
        }

        #endregion

        #region Gross Living Area
        public double GrossLivingArea
        {
            get
            {
                return Convert.ToDouble(_model.GrossLivingArea);
            }

            set
            {
                // Convert.ToInt32 rounds to the nearest even integer rather than truncating, e.g.
                // 1200.5 becomes 1200 and 1201.5 becomes 1202; values outside the int range throw
                // OverflowException.
                int trunc = Convert.ToInt32(value);
                if (_model.GrossLivingArea != trunc) 
                {
                    _model.GrossLivingArea = trunc;
                    OnChange("GrossLivingArea");
                    SysAction.RunAction(ValueChanged);
                }
            }
        }
        #endregion

        internal Boolean NeedToRefreshLineItems { get; set; }

        /// <summary>
        /// Per Presenter Interface
        /// </summary>
        public override void Initialized()
        {
            // empty
        }

        /// <summary>
        /// Per Presenter Interface
        /// </summary>
        public void CleanUpPresenter()
        {
            _model.ValidPriceListsUpdated -= UpdatePriceListRelatedFields;
            OpenCheckPointPriceListSmartListCommand = null;
            OpenPriceListSmartListCommand = null;
            OpenJurisdictionSmartListCommand = null;
            OpenPriceListFilterSmartListCommand = null;

        }

        /// <summary>
        /// This coordinates a screen refresh even when the pricing fields have not changed.
        /// E.g. the user exits a tab without triggering a data change event.
        /// </summary>
        public void Refresh()
        {
            // An empty property name tells WPF bindings that every property on this object
            // changed.
            OnChange(string.Empty);
        }

        #region LineItemCreationMethods

        // all asynch 

        /// <summary>
        /// Changes the CheckPoint price list.
        /// </summary>
        /// <param name="checkPointPL">The new CheckPoint price list.</param>
        /// <param name="warnIfProblem">Whether or not to warn the user when the change fails.</param>
        /// <param name="OnComplete">called when the change is complete</param>
        public void ChangeCheckPointPriceListAsync([NotNull]String checkPointPL, bool warnIfProblem, [CanBeNull]Action<Boolean> OnComplete)
        {
            _model.ChangeCheckPointPricelist(checkPointPL, (userError, reason) =>
            {
                // Only a user error that also carries a reason becomes a warning; any other
                // outcome, including a failure without a reason, still raises ChkPtPLChanged.
                if (warnIfProblem && userError && !String.IsNullOrEmpty(reason))
                {
                    // use the reason returned from search.  That is the correct message concerning the problem encountered.
                    SendWarning(reason); 
                }
                else
                {
                    if (ChkPtPLChanged != null)
                    {
                        ChkPtPLChanged(this, new PLChangedEventArgs(checkPointPL));
                    }
                }

                // OnComplete receives true unless the model reported a user error, whether or not
                // a warning was shown.
                SysAction.RunAction(OnComplete, !userError);
            });
        }


        /// <summary>
        /// Change the price list after the price list has been selected and validated.
        /// </summary>
        /// <param name="newPriceList">The new price list.</param>
        /// <param name="onComplete">called when pl changes</param>
        public void ChangePriceListAsync([NotNull] String newPriceList, [CanBeNull] Action<Boolean> onComplete)
        {
            _model.ValidatePriceList(newPriceList, false, (pricelistValid) =>
            {
                if (pricelistValid)
                {
                    var info = _model.EstDataPriceList.ED.Info;
                    string profile = info.ProfileCode, project = info.ProjCode;
                    var dialogs = EstimateDialogs.GetInstance(profile, project);
                    // PriceListChanged is raised and onComplete called even when the change fails;
                    // only a successful change refreshes the related bindings.
                    dialogs.ChangePriceList(_model.EstDataPriceList, newPriceList, null, false, (e) =>
                    {
                        if (PriceListChanged != null)
                        {
                            PriceListChanged(this, new PLChangedEventArgs(newPriceList));
                        }
                        SysAction.RunAction(onComplete, e.Success);

                        if (e.Success)
                        {
                            UpdatePriceListRelatedFields();
                        }
                    });
                }
                else
                {
                    SysAction.RunAction(onComplete, false);
                }
            });
        }

        #endregion LineItemCreationMethods

        /// <summary>
        /// Raised after a successful price list change and whenever the model updates its valid
        /// lists, because tax types, filters, jurisdiction and both list selections depend on the
        /// price list.
        /// </summary>
        private void UpdatePriceListRelatedFields()
        {
            OnChange("JobTaxTypeVisible");
            OnChange("JobTaxTypeItems");
            OnChange("PriceListInValidList");
            OnChange("RealPriceList");
            OnChange("Jurisdiction");
            OnChange("PriceListFilter");
            OnChange("JurisdictionAndPriceListFilterEnabled");
            OnChange("CheckPointPriceListInValidList");
            OnChange("RealCheckPointPriceList");
        }


        /// <summary>
        /// generic calls to fire opensmartlist events.  Return true if call back had a delegate. 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="presenter">SL presenter to be opened </param>
        /// <param name="OpenSmartList">SL presenters open event. </param>
        /// <returns></returns>
        private static Boolean OpenSmartList<T>(T presenter, Action<T> OpenSmartList)
        {
            // Returns false when nobody subscribed, so the caller can tell that no smart list was
            // shown.
            if (OpenSmartList != null)
            {
                OpenSmartList(presenter);
                return true;
            }
            return false;
        }

 
        /// <summary>
        /// The smart list is created in the profile callback, so it opens only after the profiles
        /// have loaded.
        /// </summary>
        private void MakePriceListSmartList()
        {
            _xm8State.GetPriceListProfilesAsync(true, priceListProfiles =>
            {
 
                var vm = new SelectPLViewModel(
                        _xm8State,
                        _model.EstDataPriceList.ED,
                        SelectPLFlags.DoNotSortListByCompatibility,
                        new List<String> { RealPriceList },
                        new List<String>(priceListProfiles),
                        PLSelectionRestriction.All,
                        null,
                        false);
  
                vm.DialogClosing += ViewModelOnDialogClosing;
                SysAction.RunAction(OpenPriceListSmartList, vm);
            });
        }

        //called from SL close event.  Belongs here not the model because this is a Presenter concern. 
        private void ViewModelOnDialogClosing(DialogSmartListViewModelBase<PriceListRow> dialogSmartListViewModelBase)
        {
            // The button is re-enabled first so that it is enabled again even when the dialog is
            // cancelled.
            OpenCheckPointPriceListSmartListCommand.IsEnabled = true;

            if (dialogSmartListViewModelBase.DialogResult == false) 
            {
                return;
            }


            var rows = dialogSmartListViewModelBase.SelectedRows;
            if (rows != null && rows.Count > 0)
            {
                var pl = (rows[0] as PriceListRow).Name;
                // The chosen list may come from outside the current valid set; the set is rebuilt
                // first so the combobox getter can find it.
                if (!ValidPriceLists.Contains(pl))
                {
                    _model.ResetValidPL();
                    OnChange("ValidPriceLists");
                }

                RealCheckPointPriceList = pl;
            }
            else
            {
                // An empty selection clears the checkpoint list; SetCheckPointPriceList still
                // validates the empty string.
                RealCheckPointPriceList = string.Empty;
            }
        }

        #region RelayCommands

        /// <summary>
        /// Open the CheckPointPriceList SmartList.
        /// </summary>
        /// <remarks>Be sure to disable the button.</remarks>
        private void OnOpenCheckPointPriceListSmartList()
        {         
            // Disabled until ViewModelOnDialogClosing runs, so a second dialog cannot be opened
            // while one is pending.
            OpenCheckPointPriceListSmartListCommand.IsEnabled = false;
            MakePriceListSmartList();
        }

        /// <summary>
        /// Open the PriceListSmartList.
        /// </summary>
        /// <remarks>Be sure to disable the button.</remarks>
        private void OnOpenPriceListSmartList()
        {
            // clear the invalid price list smart field
            PriceListInValidList = string.Empty;
            OpenPriceListSmartListCommand.IsEnabled = false;

            SysAction.RunAction(BeforeOpenPriceListSmartList);

            var info = _model.EstDataPriceList.ED.Info;
            string profile = info.ProfileCode, project = info.ProjCode;
            var dialogs = EstimateDialogs.GetInstance(profile, project);

            dialogs.SelectPriceListAsync(_model.EstDataPriceList, (e) =>
            {
                bool success = e.Success;
                if (success)
                {
                    // The dialog writes the chosen list to the estimate first; assigning
                    // RealPriceList then runs the change and validation path.
                    var newPL = _model.EstDataPriceList.ED.Prm.PriceList;
                    if (!ValidPriceLists.Contains(newPL))
                    {
                        _model.ResetValidPL();
                        OnChange("ValidPriceLists");
                    }
                    RealPriceList = newPL;

                }

                // Re-enabled whether or not a list was chosen.
                OpenPriceListSmartListCommand.IsEnabled = true;
            }, null, false);
        }

        /// <summary>
        /// SelectJurisdiction.
        /// </summary>
        private void OnOpenJurisdictionSmartList()
        {
            var info = _model.EstDataPriceList.ED.Info;
            string profile = info.ProfileCode, project = info.ProjCode;
            var dialogs = EstimateDialogs.GetInstance(profile, project);

       
            dialogs.SelectJurisdictionAsync(_model.EstDataPriceList, RealPriceList, Jurisdiction, newJurisdictionSet =>
            {
                if (newJurisdictionSet)
                {
                    // The setter converts the value from display form, so the stored value is
                    // converted to display form first.
                    Jurisdiction = _translator.SalesTaxDescToDisplay(_model.EstDataPriceList.ED.Prm.Jurisdiction);

                    // update all the labor lineitems to use new sales tax value 
                    _model.EstDataPriceList.SetSalesTaxesFromPL(_model.EstDataPriceList.PL, true);

                    // send the taxrate changed message
                    EstimateMessenger.GetMessenger(_model.EstDataPriceList.ED).Send(new TaxRateChangedMessage());

                }
            });
        }

        /// <summary>
        /// Open the PriceListFilterSmartList.
        /// </summary>
        private void OnOpenPriceListFilterSmartList()
        {
            var plFilterData = new PLFilterData(_model.State, RealPriceList);
            
            var priceListFilterSlModel = new PriceListFilterSLModel(plFilterData, _model.PriceListFilter, _model.State);

            var presenter = new PriceListFilterSLPresenter(priceListFilterSlModel);

            presenter.WindowClosedEvent += delegate(PriceListFilterSLModel filterModel)
            {
                if (filterModel.DialogAccepted)
                {
                    IList<PriceListFilterHeaderRow> selections = filterModel.Selections;
                    // Accepting with nothing selected clears the filter; a cancelled dialog leaves
                    // it unchanged.
                    if (filterModel.NoneSelected || selections == null)
                    {
                        PriceListFilter = String.Empty;
                    }
                    else if (selections.Count == 1)
                    {
                        PriceListFilterHeaderRow row = selections[0];
                        PriceListFilter = row.Name;

                    }
                    else if (selections.Count > 1)
                    {
                        var sb = new StringBuilder();
                        foreach (PriceListFilterHeaderRow row in selections)
                        {
                            sb.Append(row.Name).Append(",");
                        }

                        // remove the last ","
                        if (sb.Length > 0)
                        {
                            // Drops the trailing comma, e.g. "A,B," becomes "A,B".
                            sb.Remove(sb.Length - 1, 1);
                        }

                        PriceListFilter = sb.ToString();
                    }
                }
            };

            OpenSmartList(presenter, OpenPriceListFilterSmartList);
        }
        #endregion RelayCommands
        #region PrivateMethods

        /// <summary>
        /// Changes all the line items to match the RepiredBy, if desired.
        /// </summary>
        /// <param name="defaultRepairedBy"></param>
        private void DoRepairedByChanged(RepairedBy defaultRepairedBy)
        {
            // The estimate default is written before asking, so declining still keeps the new
            // default for future items.
            _model.EstDataPriceList.ED.Prm.DefaultRepairedBy = defaultRepairedBy;
            if (_model.EstDataPriceList.ED.LineItemsExist())
            {
                  AskYesNoQuestion(RS.CHANGE_REPAIRED_BY_ALL_ITEMS, result =>
                    {
                        if (result)
                        {
                            _model.EstDataPriceList.ED.ChangeItemsToMatchRepairedBy(defaultRepairedBy, true);
                        }
                    }
                );
            }
        }

        //Get the new price list request.
        private void SetCheckPointPriceList(string cpPriceList)
        {
            // A null list is ignored; only non-null values reach validation.
            if (cpPriceList != null)
            {
                // The second argument marks this as a checkpoint validation; when the list is
                // invalid nothing happens and no error check is rerun.
                _model.ValidatePriceList(cpPriceList, true, (pricelistValid)=>
                {
                    if (pricelistValid)
                    {
                        // Warnings are enabled here, so a user error with a reason shows the
                        // reason instead of raising ChkPtPLChanged; the callback refreshes both
                        // bindings and the required-field errors in either case.
                        ChangeCheckPointPriceListAsync(cpPriceList, true, b =>
                        { 
                            OnChange("RealCheckPointPriceList");
                            OnChange("CheckPointPriceListInValidList");
                            CheckReqFields();
                        }); 

                    }
                });
            }
        }

        //Get the new price list request.
        private void SetPriceList(string pl)
        {
            if(pl!=null)
            {
                // this is sent to suppress updating of the content tab during price list change. 
                EstimateMessenger.GetMessenger(_model.EstDataPriceList.ED).Send(new PriceListChangerMessage(true));
                string newPriceList = pl;
             
                ChangePriceListAsync(newPriceList, delegate(Boolean changed)
                {
                    // now tell everyone that price list changed is complete. 
                    EstimateMessenger.GetMessenger(_model.EstDataPriceList.ED).Send(new PriceListChangerMessage(false));
                    CheckReqFields();
                });
            }
        }

        #endregion PrivateMethods

        #region IPresenter

        public bool SaveData()
        {
            return true;
        }

        public bool ReloadData()
        {
            CheckReqFields();
            return true;
        }

        #endregion

        //Presenter Variables
        private readonly Translator _translator;
        private string _checkPointPriceListInValidList;
        private bool _isCPPLDropDownOpen;
        private string _priceListInValidList;
        private bool _isDropDownOpen;
        private String _realPriceList;
    }
}
