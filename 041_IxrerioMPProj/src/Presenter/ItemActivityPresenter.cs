/*
 * Drives the item-activity dialog by sitting between ItemActivityModel and a view that plugs in
 * callbacks. The view assigns the public delegate fields, while the Set* properties forward
 * straight to the model's own delegates so the model can write to the view itself. The constructor
 * builds captions, commands, the assembly list and calculator-box sub-presenters and the phase
 * labels, and asks the model for UI settings asynchronously. Initialized must run after the view
 * has wired its callbacks: it passes them to TestEventList, fills every text field and locks the
 * type, component and supporting-event inputs. Closing stores the details-expanded flag only when
 * it changed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Core.Data;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.ProjPLShared.Presenter;

namespace Ixrerio.MP.Proj.Presenter
{
    public class ItemActivityPresenter : PresenterDialog<ItemActivityModel>
    {
        /// <summary>
        /// Characters stripped from both ends of each definition text in FillDefinition, so "
        /// Includes all labor\t\r" becomes "Includes all labor".
        /// </summary>
        private static char[] TRIM_CHARS = new[] { ' ', '\t', '\r' };
        /// <summary>
        /// Translated phase labels in the order PhaseHash enumerates its keys, filled once in the
        /// constructor and handed to the view by SetFormInfo; null phases are left out, just as in
        /// PhaseLabels.
        /// </summary>
        private readonly List<string> displayedPhaseList = new List<string>();
        
        /// <summary>
        /// Signature the view supplies for printing; PrintPressed passes the estimate, the transfer
        /// item and a fixed report name.
        /// </summary>
        public delegate void PrintReportDelegate(EstData ed, TransferItemDoc trItemDoc, string reportName);

        /// <summary>
        /// Signature the view supplies to fill the phase dropdown with the label list, the current
        /// phase label and whether it may be changed.
        /// </summary>
        public delegate void SetPhaseInfoDelegate(IList<string> phaseList, string selectedPhase, bool readOnly);

        /// <summary>
        /// Unlike most callbacks, this one is null-checked directly in SetFormInfo; when it is
        /// unassigned, PhaseDisplayReadOnly is never computed.
        /// </summary>
        public SetPhaseInfoDelegate SetPhaseInfo;
        public PrintReportDelegate PrintReport;
        /// <summary>
        /// View callbacks assigned by the view before Initialized; the presenter calls most of them
        /// through SysAction.RunAction rather than invoking them directly.
        /// </summary>
        public System.Action<string> ShowWarningMessage;
        public System.Action HideTestApportionSC;
        public System.Action ShowAssemblyItemDisplay;
        public System.Action FocusAssemblyItemType;
        public System.Action FocusAssemblyItemSpt;
        public System.Action<ComponentSelectPresenter> ShowComponentSmartList;
        public System.Action<SupportingEventSelectPresenter> ShowSupportingEventSmartList;
        public System.Action<string> SetCategoryText;
        public System.Action<string> SetItemText;
        public System.Action<string> SetActivityText;
        public System.Action<ItemDefGraphicFormPresenter> ShowItemDefAndGraphic;
        public System.Action<string> SetIncludesText;
        public System.Action<string> SetExcludesText;
        public System.Action<string> SetQualityText;
        public System.Action<string> SetReferenceText;
        public System.Action<string> SetGreenText;
        public System.Action<string> SetNotesText;
        public System.Action<string> SetReplacePriceText;
        public System.Action<string> SetSoftCostsText;
        public System.Action<string> SetLaborText;
        public System.Action<string> SetCloseButtonText;
        public System.Action<byte[]> SetGraphicImageSource;
        /// <summary>
        /// Snapshot of the view callbacks, taken in Initialized, so it holds whatever was assigned
        /// at that moment and not later reassignments.
        /// </summary>
        private object[] _requiredDelegates;
        /// <summary>
        /// Stays null until the asynchronous settings request returns a document; SaveUISettings
        /// creates a new one if it is still null at close.
        /// </summary>
        private EstimateUISettingsDoc _estimateUISettingsDoc;
        /// <summary>
        /// Backing field for IsDetailsExpanded; starts false and is changed only by the settings
        /// callback or by the view.
        /// </summary>
        private bool _isDetailsExpanded;
        private bool _printing;

        /// <summary>
        /// Reading or assigning these goes straight to the model, so a view handler set here is
        /// invoked by the model, not by this presenter.
        /// </summary>
        public System.Action<DivTypeEnum> SetTypeText { get { return _model.SetTypeText; } set { _model.SetTypeText = value; } }
        public System.Action<string> SetCompPriceText { get { return _model.SetCompPriceText; } set { _model.SetCompPriceText = value; } }
        public System.Action<string> SetUnitText { get { return _model.SetUnitText; } set { _model.SetUnitText = value; } }
        public System.Action<string> SetSupEvPctText { get { return _model.SetSupEvPctText; } set { _model.SetSupEvPctText = value; } }
        public System.Action<string> SetSupEvDescriptionText { get { return _model.SetSupEvDescriptionText; } set { _model.SetSupEvDescriptionText = value; } }
        public System.Action<string> SetYieldText { get { return _model.SetYieldText; } set { _model.SetYieldText = value; } }
        public System.Action<string> SetPricePerUnitText { get { return _model.SetPricePerUnitText; } set { _model.SetPricePerUnitText = value; } }
        public System.Action<string> SetDescriptionText { get { return _model.SetDescriptionText; } set { _model.SetDescriptionText = value; } }
        public System.Action<string> SetBSCText { get { return _model.SetBSCText; } set { _model.SetBSCText = value; } }
        public System.Action<string> SetUnitPrice { get { return _model.SetUnitPrice; } set { _model.SetUnitPrice = value; } }
        public System.Action<string> SetTaxedUnitPrice { get { return _model.SetTaxedUnitPrice; } set { _model.SetTaxedUnitPrice = value; } }
        public System.Action<bool> SetTypeReadOnly { get { return _model.SetTypeReadOnly; } set { _model.SetTypeReadOnly = value; } }
        public System.Action<bool> SetCmpReadOnly { get { return _model.SetCmpReadOnly; } set { _model.SetCmpReadOnly = value; } }
        public System.Action<bool> SetSptReadOnly { get { return _model.SetSptReadOnly; } set { _model.SetSptReadOnly = value; } }

        /// <summary>
        /// Captions come first, and InitializeSubPresenters needs _model.EDPL.ED.QuickLookup to
        /// already exist. The model events are subscribed after the settings request, so model
        /// callbacks raised during that request reach no handler here.
        /// </summary>
        public ItemActivityPresenter(ItemActivityModel model) : base(model)
        {
            InitializeText();
            InitializeCommands();
            InitializeSubPresenters();
            InitializePhaseDropdown();
            _model.GetEstimateUISettingsDocAsync(OnUISettingsDocRetrieved);

            _model.SetAvailableTypes += SetAvailableTypesFromModel;
            _model.FocusAssemblyItemSpt += FocusAssemblyItemSptHandler;
            _model.FocusAssemblyItemType += FocusAssemblyItemTypeHandler;
            // The model's text notifications become property-change notifications, so bound
            // controls re-read SelectedSpt and SelectedCmp from the model; the string argument
            // itself is ignored.
            _model.SetSptText += delegate { OnChange("SelectedSpt"); };
            _model.SetCmpText += delegate { OnChange("SelectedCmp"); };
        }

        /// <summary>
        /// Both commands open a selection dialog; the button handlers return early when the model
        /// has no selection model to offer.
        /// </summary>
        private void InitializeCommands()
        {
            ShowCmpSmartList = new RelayCommand(ComponentSmartListButtonClicked);
            ShowSptSmartList = new RelayCommand(SupportingEventSmartListButtonClicked);
        }

        /// <summary>
        /// A null document leaves IsDetailsExpanded unchanged and _estimateUISettingsDoc null.
        /// Otherwise the stored flag is applied through the property, which raises a change
        /// notification only when the value differs.
        /// </summary>
        private void OnUISettingsDocRetrieved(EstimateUISettingsDoc estimateUiSettingsDoc)
        {
            _estimateUISettingsDoc = estimateUiSettingsDoc;
            if (estimateUiSettingsDoc != null)
            {
                IsDetailsExpanded = estimateUiSettingsDoc.ExpandItemActivityDetails;
            }
        }

        /// <summary>
        /// Collects the 36 callbacks Initialized passes to TestEventList; SetUnitPrice and
        /// SetTaxedUnitPrice are not in the list. The forwarding properties among them are read
        /// from the model at this point.
        /// </summary>
        private void InitializeRequiredDelegateArray()
        {
            _requiredDelegates = new object[]
            {
                FocusAssemblyItemSpt,
                FocusAssemblyItemType,
                HideTestApportionSC,
                PrintReport,
                SetActivityText,
                SetBSCText,
                SetCategoryText,
                SetCloseButtonText,
                SetCmpReadOnly,
                SetCompPriceText,
                SetDescriptionText,
                SetExcludesText,
                SetGraphicImageSource,
                SetGreenText,
                SetIncludesText,
                SetItemText,
                SetLaborText,
                SetNotesText,
                SetPhaseInfo,
                SetPricePerUnitText,
                SetQualityText,
                SetReferenceText,
                SetReplacePriceText,
                SetSoftCostsText,
                SetSptReadOnly,
                SetSupEvDescriptionText,
                SetSupEvPctText,
                SetTypeReadOnly,
                SetTypeText,
                SetUnitText,
                SetYieldText,
                ShowAssemblyItemDisplay,
                ShowComponentSmartList,
                ShowItemDefAndGraphic,
                ShowSupportingEventSmartList,
                ShowWarningMessage
            };
        }

        /// <summary>
        /// The assembly list's selection and button events are forwarded to model methods. The
        /// calculator boxes show cost fields using the estimate's unit-price decimal places and are
        /// skipped by tab navigation; only the direct-yield box keeps a tab stop.
        /// </summary>
        private void InitializeSubPresenters()
        {
            AssemblyItemsPresenter = new AssemblyItemsPresenter(_model.AssemblyItems);
            AssemblyItemsPresenter.SelectedAssemblyChangedHandler += AssemblyItems_AssemblyChanged;
            AssemblyItemsPresenter.AddButtonClickHandler += AssemblyItems_AddClick;
            AssemblyItemsPresenter.ViewEditButtonClickHandler += AssemblyItems_ViewEditClick;
            AssemblyItemsPresenter.DeleteButtonClickHandler += AssemblyItems_DeleteClick;
            // Tax list presenter over the model's list data; TestApportionSCPressed clears that
            // same ListData.
            TaxSmartListPresenter = new SmartListPresenter(_model.TaxSmartList, false);
            // Yield uses a fixed three decimal places, independent of the unit-price setting the
            // cost boxes use.
            CalcBoxDirectYieldPresenter = new CalcBoxPresenter(_model.CalcBoxDirectYield)
            {
                NumDecPlaces = 3,
                NumDigits = 10,
                TextAlign = CoreHorizontalAlignment.Right
            };
            MaterialCostPresenter = new CalcBoxPresenter(_model.CalcBoxMaterialCost)
            {
                NumDecPlaces = _model.EDPL.ED.QuickLookup.UnitPriceDecPlaces,
                NumDigits = 10,
                TabStop = false,
                TextAlign = CoreHorizontalAlignment.Right,
                DefaultHiddenButtonVisibility = CoreVisibility.Collapsed
            };
            EquipmentCostPresenter = new CalcBoxPresenter(_model.CalcBoxEquipmentCost)
            {
                NumDigits = 10,
                NumDecPlaces = _model.EDPL.ED.QuickLookup.UnitPriceDecPlaces,
                TabStop = false,
                TextAlign = CoreHorizontalAlignment.Right,
                DefaultHiddenButtonVisibility = CoreVisibility.Collapsed
            };
            LaborCostPresenter = new CalcBoxPresenter(_model.CalcBoxLaborCost)
            {
                NumDigits = 10,
                NumDecPlaces = _model.EDPL.ED.QuickLookup.UnitPriceDecPlaces,
                TabStop = false,
                TextAlign = CoreHorizontalAlignment.Right,
                DefaultHiddenButtonVisibility = CoreVisibility.Collapsed
            };
            SoftCostPresenter = new CalcBoxPresenter(_model.CalcBoxSoftCost)
            {
                NumDigits = 10,
                NumDecPlaces = _model.EDPL.ED.QuickLookup.UnitPriceDecPlaces,
                TabStop = false,
                TextAlign = CoreHorizontalAlignment.Right,
                DefaultHiddenButtonVisibility = CoreVisibility.Collapsed
            };
            ReplacePricePresenter = new CalcBoxPresenter(_model.CalcBoxReplacePrice)
            {
                NumDigits = 10,
                NumDecPlaces = _model.EDPL.ED.QuickLookup.UnitPriceDecPlaces,
                TabStop = false,
                TextAlign = CoreHorizontalAlignment.Right,
                DefaultHiddenButtonVisibility = CoreVisibility.Collapsed
            };
            // The contractor, non-contractor, wage and overhead boxes use CoreVisibility.Hidden
            // for their default hidden button, whereas the cost boxes above use Collapsed.
            ContractorPresenter = new CalcBoxPresenter(_model.CalcBoxContractor)
            {
                NumDigits = 10,
                NumDecPlaces = _model.EDPL.ED.QuickLookup.UnitPriceDecPlaces,
                TabStop = false,
                TextAlign = CoreHorizontalAlignment.Right,
                DefaultHiddenButtonVisibility = CoreVisibility.Hidden
            };
            NonContractorPresenter = new CalcBoxPresenter(_model.CalcBoxNonContractor)
            {
                NumDigits = 10,
                NumDecPlaces = _model.EDPL.ED.QuickLookup.UnitPriceDecPlaces,
                TabStop = false,
                TextAlign = CoreHorizontalAlignment.Right,
                DefaultHiddenButtonVisibility = CoreVisibility.Hidden
            };
            WorkersWagePresenter = new CalcBoxPresenter(_model.CalcBoxWorkersWage)
            {
                NumDigits = 6,
                NumDecPlaces = _model.EDPL.ED.QuickLookup.UnitPriceDecPlaces,
                TabStop = false,
                TextAlign = CoreHorizontalAlignment.Right,
                DefaultHiddenButtonVisibility = CoreVisibility.Hidden
            };
            // The labor-burden box turns off its calculator button, allows 8 digits and keeps the
            // default hidden-button visibility.
            LaborBurdenPresenter = new CalcBoxPresenter(_model.CalcBoxLaborBurden)
            {
                NumDigits = 8,
                NumDecPlaces = _model.EDPL.ED.QuickLookup.UnitPriceDecPlaces,
                ShowCalcButton = false,
                TextAlign = CoreHorizontalAlignment.Right,
                TabStop = false
            };
            LaborOverheadPresenter = new CalcBoxPresenter(_model.CalcBoxLaborOverhead)
            {
                NumDigits = 6,
                NumDecPlaces = _model.EDPL.ED.QuickLookup.UnitPriceDecPlaces,
                TabStop = false,
                TextAlign = CoreHorizontalAlignment.Right,
                DefaultHiddenButtonVisibility = CoreVisibility.Hidden
            };
        }
        
        /// <summary>
        /// Picks captions from the activity code: "-" selects the remove-price text, "R" the
        /// reset-price text, and any other code (empty included) the replace-price text. The close
        /// button reads Cancel unless the dialog is read-only, in which case it reads Close.
        /// </summary>
        private void InitializeText()
        {
            TextButtonClose = RS.CANCEL;
            if (_model.TransferItemActivityDoc.Act == "-")
            {
                TextReplacePrice = RS.EWD2_REMOVE_PRICE;
            }
            else if (_model.TransferItemActivityDoc.Act == "R")
            {
                TextReplacePrice = RS.EWD2_RESET_PRICE;
            }
            else
            {
                TextReplacePrice = RS.EWD2_REPLACE_PRICE;
            }
            if (_model.ReadOnly)
            {
                TextButtonClose = RS.EWD2_CLOSE;
            }
        }
         
        /// <summary>
        /// Builds PhaseLabels and displayedPhaseList together from the same loop, translating each
        /// phase description by its ID. A key whose phase is null is skipped in both, so the two
        /// stay aligned.
        /// </summary>
        private void InitializePhaseDropdown()
        {
            PhaseLabels = new Dictionary<int, string>();
            foreach (int phaseID in _model.Xm8State.PhaseHash.Keys)
            {
                PhaseItem phase = _model.Xm8State.PhaseHash[phaseID];
                if (phase != null)
                {
                    string display = phase.Desc;
                    display = Translator.PhaseDescToDisplay(phaseID, display);
                    PhaseLabels.Add(phaseID, display);
                    displayedPhaseList.Add(display);
                }                
            }
        }
        
        /// <summary>
        /// Runs once the view has wired its callbacks. The test apportion button is hidden unless
        /// the debug flag is set. The form is then filled, and the type, component and
        /// supporting-event inputs are always made read-only afterward, whatever the dialog's
        /// ReadOnly state.
        /// </summary>
        public override void Initialized()
        {
            InitializeRequiredDelegateArray();
            TestEventList(_requiredDelegates);
            if (!DebugMode.ApportionSCButton)
            {
                SysAction.RunAction(HideTestApportionSC);
            }
            SetFormInfo();

            SysAction.RunAction(SetTypeReadOnly, true);
            SysAction.RunAction(SetCmpReadOnly, true);
            SysAction.RunAction(SetSptReadOnly, true);
        }

        /// <summary>
        /// Sub-presenters are created once in the constructor and exposed for the view to bind; the
        /// private setters keep them from being replaced.
        /// </summary>
        public AssemblyItemsPresenter AssemblyItemsPresenter { get;  private set; }
        public SmartListPresenter TaxSmartListPresenter { get;  private set; }
        public CalcBoxPresenter CalcBoxDirectYieldPresenter { get;  private set; }
        public CalcBoxPresenter MaterialCostPresenter { get;  private set; }
        public CalcBoxPresenter EquipmentCostPresenter { get;  private set; }
        public CalcBoxPresenter LaborCostPresenter { get;  private set; }
        public CalcBoxPresenter SoftCostPresenter { get;  private set; }
        public CalcBoxPresenter ReplacePricePresenter { get;  private set; }
        public CalcBoxPresenter ContractorPresenter { get;  private set; }
        public CalcBoxPresenter NonContractorPresenter { get;  private set; }
        public CalcBoxPresenter WorkersWagePresenter { get;  private set; }
        public CalcBoxPresenter LaborBurdenPresenter { get;  private set; }
        public CalcBoxPresenter LaborOverheadPresenter { get;  private set; }

        public string TextReplacePrice { get; private set; }
        public string TextButtonClose { get; private set; }
        public string WindowTitle { get { return _model.Title; } }
        /// <summary>
        /// Phase ID to translated label, built in the constructor; the public setter lets callers
        /// replace the map without any change notification.
        /// </summary>
        public Dictionary<int, string> PhaseLabels { get; set; }
        /// <summary>
        /// Set only inside SetFormInfo when SetPhaseInfo is assigned: true when the dialog is
        /// read-only or the document already carries a nonzero PhaseID. No change notification is
        /// raised.
        /// </summary>
        public bool PhaseDisplayReadOnly { get; private set; }
        public bool ReadOnly { get { return _model.ReadOnly; } }
        public bool ShowGreenItems { get { return _model.ShowGreenItems; } }
        public bool ShowBaseServiceCharge { get { return _model.ShowBaseServiceCharge; } }
        /// <summary>
        /// Replaced whenever the model raises SetAvailableTypes, without a change notification.
        /// </summary>
        public List<DivTypeSelectionItem> DivTypeSelectionItems { get; private set; }

        /// <summary>
        /// Raises the change notification only on a real change, so setting the same value twice
        /// notifies once.
        /// </summary>
        public bool IsDetailsExpanded
        {
            get { return _isDetailsExpanded; }
            set
            {
                if (value != _isDetailsExpanded)
                {
                    _isDetailsExpanded = value;
                    OnChange("IsDetailsExpanded");
                }
            }
        }

        private Translator Translator { get { return _model.EDPL.Translator; } }

        /// <summary>
        /// Same notify-only-on-change pattern as IsDetailsExpanded; nothing in this class sets it.
        /// </summary>
        public bool Printing
        {
            get { return _printing; }
            set
            {
                if (_printing != value)
                {
                    _printing = value;
                    OnChange("Printing");
                }
            }
        }

        /// <summary>
        /// The setter writes to the model and always raises the notification, even when the value
        /// is unchanged; ComponentSmartListClosed also sets it this way.
        /// </summary>
        public string SelectedCmp
        {
            get { return _model.SelectedCmp; }
            set
            { 
                _model.SelectedCmp = value;
                OnChange("SelectedCmp");
            }
        }
        /// <summary>
        /// Same as SelectedCmp, for the supporting event; SupportingSmartListClosed sets it from
        /// the selection dialog.
        /// </summary>
        public string SelectedSpt
        {
            get { return _model.SelectedSpt; } 
            set
            { 
                _model.SelectedSpt = value;
                OnChange("SelectedSpt");
            }
        }
        public ObservableCollection<string> CmpAvailableFields { get { return _model.CmpAvailableFields; } }
        public ObservableCollection<string> SptAvailableFields { get { return _model.SptAvailableFields; } }
        public ICommand ShowCmpSmartList { get; private set; }
        public ICommand ShowSptSmartList { get; private set; }


        /// <summary>
        /// A null selection is sent to the model as DivTypeEnum.Unknown.
        /// </summary>
        public void AsmInfoTypeChanged(DivTypeSelectionItem newType)
        {
            _model.AssemblyInfo_Type_Changed(newType != null ? newType.DivType : DivTypeEnum.Unknown);    
        }
        /// <summary>
        /// When the component box loses focus, the typed text is handed to the model as the settled
        /// selection.
        /// </summary>
        public void AssemblyInfo_CmpFocusLeave(string selectedValue)
        {
            _model.AssemblyInfo_CmpSelection_Solidified(selectedValue);
        }
        /// <summary>
        /// Creates the component selection dialog only when the model supplies a selection model.
        /// The close handler is attached before the view is asked to show it, so its result reaches
        /// ComponentSmartListClosed.
        /// </summary>
        public void ComponentSmartListButtonClicked()
        {
            ComponentSelectModel componentSelectModel = _model.GetComponentSelectModel();
            if (componentSelectModel == null)
            {
                return;
            }
            ComponentSelectPresenter presenter = new ComponentSelectPresenter(componentSelectModel, _model.Xm8State);
            presenter.WindowClosedEvent += ComponentSmartListClosed;
            SysAction.RunAction(ShowComponentSmartList, presenter);
        }
        /// <summary>
        /// Same pattern as the component list: no model means nothing is shown, and the close
        /// handler is attached before the view shows the dialog.
        /// </summary>
        public void SupportingEventSmartListButtonClicked()
        {
            SupportingEventSelectModel supportingEventSelectModel = _model.GetSupportingEventSelectModel();
            if (supportingEventSelectModel == null)
            {
                return;
            }
            SupportingEventSelectPresenter presenter = new SupportingEventSelectPresenter(supportingEventSelectModel);
            presenter.WindowClosedEvent += SupportingSmartListClosed;
            SysAction.RunAction(ShowSupportingEventSmartList, presenter);
        }
        /// <summary>
        /// Tells the model the labor cost entry is final once its box loses focus.
        /// </summary>
        public void LaborCostLostFocus()
        {
            _model.LaborCost_ValueSolidified();
        }
        /// <summary>
        /// OK and Cancel differ only in the DialogAccepted value set before the window closes.
        /// </summary>
        public void OkPressed()
        {
            CloseForm(true);
        }
        public void CancelPressed()
        {
            CloseForm(false);
        }

        /// <summary>
        /// Invoked directly instead of through SysAction, so an unassigned PrintReport makes the
        /// button do nothing.
        /// </summary>
        public void PrintPressed()
        {
            if (PrintReport != null)
            {
                PrintReport.Invoke(_model.EDPL.ED, _model.TransferItem, "PRICE_LIST_ITEM");
            }
        }

        /// <summary>
        /// Builds the definition and graphic dialog from the same state, price list and transfer
        /// item as this dialog; any initialization failure message goes to SendWarning.
        /// </summary>
        public void GraphicButtonClicked()
        {
            ItemDefGraphicFormModel model = new ItemDefGraphicFormModel(_model.Xm8State, _model.EDPL, _model.TransferItem);
            ItemDefGraphicFormPresenter presenter = new ItemDefGraphicFormPresenter(model);
            presenter.EventInitializationFailure += message => { SendWarning(message); };
            SysAction.RunAction(ShowItemDefAndGraphic, presenter);
        }

        /// <summary>
        /// Apportions soft costs, then clears the assembly items and the tax list data before
        /// SetFormInfo refills the form; the assembly info is reset only after that.
        /// </summary>
        public void TestApportionSCPressed()
        {
            _model.ApportionSoftCosts();
            _model.AssemblyItems.Clear();
            _model.TaxSmartList.ListData.Clear();
            SetFormInfo();
            _model.ResetAssemblyInfo();
        }

        /// <summary>
        /// Settings are saved before the base class decides whether closing goes ahead, so they are
        /// written even if the base returns false.
        /// </summary>
        public override bool OnClosing()
        {
            SaveUISettings();
            return base.OnClosing();
        }

        /// <summary>
        /// Shows the assembly item display first, then moves focus to its supporting-event field.
        /// </summary>
        private void FocusAssemblyItemSptHandler()
        {
            SysAction.RunAction(ShowAssemblyItemDisplay);
            SysAction.RunAction(FocusAssemblyItemSpt);
        }

        /// <summary>
        /// Same order as the supporting-event handler, but the focus goes to the type field.
        /// </summary>
        private void FocusAssemblyItemTypeHandler()
        {
            SysAction.RunAction(ShowAssemblyItemDisplay);
            SysAction.RunAction(FocusAssemblyItemType);
        }
        
        /// <summary>
        /// DialogAccepted is set before CloseWindow, so anything reacting to the close already sees
        /// the result.
        /// </summary>
        private void CloseForm(bool accept)
        {
            _model.DialogAccepted = accept;
            CloseWindow();
        }

        /// <summary>
        /// Writes settings only when the flag differs from the stored one. If the retrieved
        /// document has false and the user expands the details, true is saved; collapsing again
        /// before closing saves nothing. A missing document is replaced by a new one before the
        /// comparison.
        /// </summary>
        private void SaveUISettings()
        {
            if (_estimateUISettingsDoc == null)
            {
                _estimateUISettingsDoc = new EstimateUISettingsDoc();
            }

            if (IsDetailsExpanded != _estimateUISettingsDoc.ExpandItemActivityDetails)
            {
                _estimateUISettingsDoc.ExpandItemActivityDetails = IsDetailsExpanded;
                _model.SaveEstimateUISettingsAsync(_estimateUISettingsDoc);
            }
        }

        /// <summary>
        /// Builds one selection item per dictionary value, in Values order, with a translated
        /// label; the dictionary keys are not used.
        /// </summary>
        private void SetAvailableTypesFromModel(IDictionary<string, DivTypeEnum> availTypes)
        {
            List<DivTypeSelectionItem> selectionItems = new List<DivTypeSelectionItem>(availTypes.Count);
            foreach (DivTypeEnum divType in availTypes.Values)
            {
                selectionItems.Add(new DivTypeSelectionItem {Display = GetDivTypeTranslation(divType), DivType = divType});
            }

            DivTypeSelectionItems = selectionItems;
        }

        /// <summary>
        /// Unknown and any value not listed both map to the generic unknown label.
        /// </summary>
        private static string GetDivTypeTranslation(DivTypeEnum divType)
        {
            DivTypeEnum t = divType;
            switch (t)
            { 
                case DivTypeEnum.Equipment:
                    return RS.IXRERIO_UI_EQUIPMENT;
                case DivTypeEnum.HomeownerLabor:
                    return RS.IXRERIO_UI_HOMEOWNER_LABOR;
                case DivTypeEnum.Labor:
                    return RS.IXRERIO_UI_LABOR;
                case DivTypeEnum.Material:
                    return RS.IXRERIO_UI_MATERIAL;
                case DivTypeEnum.Unknown:
                    return RS.GLOBAL_UNKNOWN;
                default:
                    return RS.GLOBAL_UNKNOWN;
            }
        }

        /// <summary>
        /// Does nothing when the activity code is null or empty, leaving every view field
        /// untouched. The activity reads as translated code then translated description in
        /// parentheses, e.g. "R (Remove and reset)". Homeowner mode only relabels the soft-cost and
        /// labor captions; the definition texts and the captions from InitializeText are then sent
        /// to the view.
        /// </summary>
        private void SetFormInfo()
        {
            if (!string.IsNullOrEmpty(_model.TransferItemActivityDoc.Act))
            { 
                _model.SetFormInfo();
                string catDisplay = Translator.CatCodeToDisplay(_model.TransferItem.Cat);
                string selDisplay = Translator.SelCodeToDisplay(_model.TransferItem.Cat, _model.TransferItem.Sel); 
                string actCode = _model.TransferItemActivityDoc.Act;
                string actDesc = Act.GetActivityDescription(_model.TransferItemActivityDoc.Act);
                string actDisplay = Translator.ActCodeToDisplay(actCode) + " (" + Translator.ActDescToDisplay(actCode, actDesc) + ")";                
                SysAction.RunAction(SetCategoryText, catDisplay);
                SysAction.RunAction(SetItemText, selDisplay);
                SysAction.RunAction(SetActivityText, actDisplay); 

                if (SetPhaseInfo != null)
                {
                    // The phase label comes from the model's selected phase, not from the
                    // document's PhaseID, and is translated the same way as the dropdown entries
                    // so it matches one of them.
                    string phaseDesc = _model.Xm8State.PhaseHash[_model.SelectedPhase].Desc;
                    string phaseDisplay = phaseDesc;
                    phaseDisplay = Translator.PhaseDescToDisplay(_model.SelectedPhase, phaseDisplay);

                    PhaseDisplayReadOnly = _model.ReadOnly || (_model.TransferItemActivityDoc.PhaseID != 0);

                    SetPhaseInfo.Invoke(displayedPhaseList, phaseDisplay, PhaseDisplayReadOnly);
                } 

                if (_model.Homeowner)
                {
                    SysAction.RunAction(SetSoftCostsText, RS.EWD2_HOMEOWNER_ADJ_LBL);
                    SysAction.RunAction(SetLaborText, RS.EWD2_HOMEOWNER_LABOR_LBL);
                } 
                FillDefinition(); 
                SysAction.RunAction(SetReplacePriceText, TextReplacePrice);
                SysAction.RunAction(SetCloseButtonText, TextButtonClose); 
            } 
        }

        /// <summary>
        /// Each of the six definition texts goes through its own translator method, keyed by
        /// category, selection and activity, and is trimmed before reaching the view; the graphic
        /// is loaded last.
        /// </summary>
        private void FillDefinition()
        {
            TransferItemActivityDoc trItemDoc = _model.TransferItemActivityDoc;
            string cat = _model.TransferItem.Cat;
            string sel = _model.TransferItem.Sel;
            string act = trItemDoc.Act; 
            string defIncluded = trItemDoc.DefinitionIncluded; 
            Translator t = Translator;
            string displayIncluded = t.ItemActDefnIncludedToDisplay(cat, sel, act, defIncluded);
            SysAction.RunAction(SetIncludesText, displayIncluded.Trim(TRIM_CHARS));
            string defExcluded = trItemDoc.DefinitionExcluded; 
            string displayExcluded = t.ItemActDefnExcludedToDisplay(cat, sel, act, defExcluded);
            SysAction.RunAction(SetExcludesText, displayExcluded.Trim(TRIM_CHARS));
            string defQuality = trItemDoc.DefinitionQuality;
            string displayQuality = t.ItemActDefnQualityToDisplay(cat, sel, act, defQuality);
            SysAction.RunAction(SetQualityText, displayQuality.Trim(TRIM_CHARS));
            string defReference = trItemDoc.DefinitionReference;
            string displayReference = t.ItemActDefnReferenceToDisplay(cat, sel, act, defReference);
            SysAction.RunAction(SetReferenceText, displayReference.Trim(TRIM_CHARS));
            string defGreen = trItemDoc.DefinitionGreen;
            string displayGreen = t.ItemActDefnGreenToDisplay(cat, sel, act, defGreen);
            SysAction.RunAction(SetGreenText, displayGreen.Trim(TRIM_CHARS));
            string defNotes = trItemDoc.DefinitionNotes;
            string displayNotes = t.ItemActDefnNotesToDisplay(cat, sel, act, defNotes);
            SysAction.RunAction(SetNotesText, displayNotes.Trim(TRIM_CHARS));
            SetGraphicImage(_model.TransferItem.DefinitionGraphic); 
        }

        /// <summary>
        /// Uses the XCONT graphic type when the name is "XCONT", or when the name is empty and
        /// coverage is Replacement_Value; a null name stays Item. The async callback passes
        /// non-empty bytes to the view and ignores any exception the view throws; null or empty
        /// data passes null.
        /// </summary>
        private void SetGraphicImage(string imgName)
        {
            Ixrerio.Interface.ITables.GraphicsInfo.TypeEnum imgType = GraphicsInfo.TypeEnum.Item;
            if (("XCONT" == imgName) || ((string.Empty == imgName) && (_model.TransferItem.CoverageBaseType == CovBaseType.Replacement_Value)))
            {
                imgType = GraphicsInfo.TypeEnum.XCONT;
            }
            GraphicsInfo.GetGraphicOrDefaultAsync(_model.EDPL.ED.Xm8Tables, imgType, imgName, (bytes) =>
            {
                if ((bytes != null) && (bytes.Length > 0))
                {
                    try
                    {
                        SysAction.RunAction(SetGraphicImageSource, bytes);
                    }
                    catch (System.Exception)
                    {
                        return;
                    }
                }
                else
                {
                    SysAction.RunAction<byte[]>(SetGraphicImageSource, null);
                }
            });
        }

        /// <summary>
        /// The four assembly list handlers forward straight to the model, which owns the assembly
        /// items.
        /// </summary>
        private void AssemblyItems_AssemblyChanged(object sender, System.EventArgs e)
        {
            _model.AssemblyItemSelectedChanged();
        }

        private void AssemblyItems_AddClick(object sender, System.EventArgs e)
        {
            _model.AddNewAssemblyRequested();
        }

        private void AssemblyItems_ViewEditClick(object sender, System.EventArgs e)
        {
            _model.EditSelectedAssemblyRequested();
        }
        
        private void AssemblyItems_DeleteClick(object sender, System.EventArgs e)
        {
            _model.DeleteSelectedAssemblyRequested();
        }

        /// <summary>
        /// Applied only when the dialog was accepted with exactly one component; zero or several
        /// selections leave the current component as it was.
        /// </summary>
        private void ComponentSmartListClosed(ComponentSelectModel model)
        {
            if (model.DialogAccepted)
            {
                if (model.SelectedCmpKeys.Count == 1)
                {
                    SelectedCmp = model.SelectedCmpKeys.Get(0).Code;
                } 
            }
        }

        /// <summary>
        /// Takes the first column of the single selected key row as the supporting-event code;
        /// accepted dialogs with zero or several rows change nothing.
        /// </summary>
        private void SupportingSmartListClosed(SupportingEventSelectModel model)
        {
            if (model.DialogAccepted)
            {
                if (model.SelectedKeys.Count == 1)
                {
                    SelectedSpt = (string)model.SelectedKeys[0][0];                     
                }
            }
        }
    }
}
