namespace Ixrerio.MP.ClaimManager.Presenter
{
    using System;
    using Core.MP.Model;
    using Core.Sys;
    using Model;
    using Ixrerio.Data.ClaimDoc;
    using Ixrerio.Data.Contact;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Interface.ITables;
    using Contact.Model;
    using Ixrerio.MP.Contact.Presenter;
    using Res = Ixrerio.Data.Res.RS;

    /// <summary>
    /// Presenter class that handles logic and state for a Reinspection Plus report.
    /// </summary>
    public class ReinspectionPlusPresenter : ClaimManagerPresenter<ReinspectionPlusModel, GaltavexReportFlag>
    {
        #region Events

        /// <summary>
        /// Event to notify where the contact smart list window has been opened. Used for testing.
        /// </summary>
        public event Action<ContactSmartListPresenter> OpenContactSL;

        /// <summary>
        /// Event to notify where the contact smart list window has been closed. Used for testing.
        /// </summary>
        public event Action CloseContactSL;

        /// <summary>
        /// Event to notify when the presenter is closed.
        /// </summary>
        private event ClosedEventHandler PresenterClosed;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ReinspectionPlusPresenter class
        /// A new ReinspectionPlusModel object will be created
        /// </summary>
        /// <param name="model">Model for the ReinspectionPlus Presenter</param>
        public ReinspectionPlusPresenter([NotNull] ReinspectionPlusModel model)
            : base(model)
        {
            // The header must be set before the document item is built, because that item uses it
            // as its name.
            this.Header = Res.REINSPECTION_PLUS_REPORT;

            // The smart list button opens the contact picker for the claim representative.
            ButtonCommand = new RelayCommand(this.OnShowContact);

            // The list holds exactly one merge document, built from the report header and the
            // model's template. For this reason SaveMergeDocsList has nothing to save.
            this.Documents = new System.Collections.ObjectModel.ObservableCollection<MergeDocumentItem>
            {
                new MergeDocumentItem(this.Header, this._model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS)
            };
        }

        #endregion

        #region ClaimManagerPresenter Members

        /// <summary>
        /// Gets the type of report this presenter handles
        /// </summary>
        public override GaltavexReportFlag Type { get { return GaltavexReportFlag.Reinspection; } }

        #endregion

        /// <summary>
        /// Gets or sets the text that is entered for the name of the contractor
        /// </summary>
        [NotNull]
        public string ContractorName
        {
            get
            {
                return _model.ReinspectionPlus.ContractorName;
            }

            set
            {
                if (_model.ReinspectionPlus.ContractorName != value)
                {
                    _model.ReinspectionPlus.ContractorName = value;

                    // The estimate is marked changed only when the stored value really differs. A
                    // binding that writes back the same text therefore does not flag an unsaved
                    // edit.
                    EstData.Changed = true;
                    OnChange(() => ContractorName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the text for who selected the contractor
        /// </summary>
        [NotNull]
        public string WhoSelectedContractor
        {
            get
            {
                return _model.ReinspectionPlus.WhoSelectedContractor;
            }

            set
            {
                if (_model.ReinspectionPlus.WhoSelectedContractor != value)
                {
                    _model.ReinspectionPlus.WhoSelectedContractor = value;

                    EstData.Changed = true;
                    OnChange(() => WhoSelectedContractor);
                }
            }
        }

        /// <summary>
        /// Gets or sets the text for the explanation of repairs completed
        /// </summary>
        [NotNull]
        public string RepairsCompletedExpl
        {
            get
            {
                return _model.ReinspectionPlus.RepairsCompletedExpl;
            }

            set
            {
               if (_model.ReinspectionPlus.RepairsCompletedExpl != value)
               {
                    _model.ReinspectionPlus.RepairsCompletedExpl = value;

                    EstData.Changed = true;
                    OnChange(() => RepairsCompletedExpl);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether repairs are completed
        /// </summary>
        public bool? RepairsCompleted
        {
            get
            {
                // A null result means the stored answer is not Yes or No. In that case null is
                // returned so a three-state control shows it as unanswered.
                if (YesNoUnsetEnumToBool(_model.ReinspectionPlus.RepairsCompleted) != null)
                {
                    return YesNoUnsetEnumToBool(_model.ReinspectionPlus.RepairsCompleted).Value;
                }
                else
                {
                    return null;
                }
            }

            set
            {
                // Convert first so the comparison and the store both use the enum form. Assigning
                // null stores Unset.
                YesNoUnsetEnum yesNoValue = BoolToYesNoUnsetEnum(value);

                // Comparing enum values means switching from null to null does nothing. Switching
                // from Yes to Unset counts as a change.
                if (this._model.ReinspectionPlus.RepairsCompleted != yesNoValue)
                {
                    _model.ReinspectionPlus.RepairsCompleted = yesNoValue;

                    this.EstData.Changed = true;
                    this.OnChange(() => this.RepairsCompleted);
                }
            }
        }

        /// <summary>
        /// Gets or sets the explanation for whether the repairs are insured
        /// </summary>
        [NotNull]
        public string InsuredRepairsExpl
        {
            get
            {
                return _model.ReinspectionPlus.InsuredRepairsExpl;
            }

            set
            {
                if (_model.ReinspectionPlus.InsuredRepairsExpl != value)
                {
                    _model.ReinspectionPlus.InsuredRepairsExpl = value;

                    EstData.Changed = true;
                    OnChange(() => InsuredRepairsExpl);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the repairs are insured
        /// </summary>
        public bool? InsuredRepairs
        {
            get
            {
                return YesNoUnsetEnumToBool(_model.ReinspectionPlus.InsuredRepairs);
            }

            set
            {
                YesNoUnsetEnum yesNoValue = BoolToYesNoUnsetEnum(value);

                if (this._model.ReinspectionPlus.InsuredRepairs != yesNoValue)
                {
                    _model.ReinspectionPlus.InsuredRepairs = yesNoValue;

                    this.EstData.Changed = true;
                    this.OnChange(() => this.InsuredRepairs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the percentage complete
        /// </summary>
        public double PercentCompleted
        {
            get
            {
                return _model.ReinspectionPlus.PercentCompleted;
            }

            set
            {
                // Doubles are compared through SysMath.CompareDoubles rather than with !=. A value
                // the comparer treats as equal does not dirty the estimate or raise a
                // notification.
                if (SysMath.CompareDoubles(_model.ReinspectionPlus.PercentCompleted, value) != 0)
                {
                    _model.ReinspectionPlus.PercentCompleted = value;

                    EstData.Changed = true;
                    OnChange(() => PercentCompleted);
                }
            }
        }

        /// <summary>
        /// Gets or sets the explanation according to the percentage complete
        /// </summary>
        [NotNull]
        public string PercentCompletedExpl
        {
            get
            {
                return _model.ReinspectionPlus.PercentCompletedExpl;
            }

            set
            {
                if (_model.ReinspectionPlus.PercentCompletedExpl != value)
                {
                    _model.ReinspectionPlus.PercentCompletedExpl = value;

                    EstData.Changed = true;
                    OnChange(() => PercentCompletedExpl);
                }
            }
        }

        /// <summary>
        /// Gets or sets the explanation for whether the scope of repairs is correct
        /// </summary>
        [NotNull]
        public string ScopeRepairsExpl
        {
            get
            {
                return _model.ReinspectionPlus.ScopeRepairsExpl;
            }

            set
            {
                if (_model.ReinspectionPlus.ScopeRepairsExpl != value)
                {
                    _model.ReinspectionPlus.ScopeRepairsExpl = value;

                    EstData.Changed = true;
                    OnChange(() => ScopeRepairsExpl);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether or not the scope repairs are correct
        /// </summary>
        public bool? ScopeRepairs
        {
            get
            {
                return YesNoUnsetEnumToBool(_model.ReinspectionPlus.ScopeRepairs);
            }

            set
            {
                YesNoUnsetEnum yesNoValue = BoolToYesNoUnsetEnum(value);

                if (this._model.ReinspectionPlus.ScopeRepairs != yesNoValue)
                {
                    _model.ReinspectionPlus.ScopeRepairs = yesNoValue;

                    this.EstData.Changed = true;
                    this.OnChange(() => this.ScopeRepairs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the explanation for whether the repairs are necessary
        /// </summary>
        [NotNull]
        public string RepairsNecessaryExpl
        {
            get
            {
                return _model.ReinspectionPlus.RepairsNecessaryExpl;
            }

            set
            {
                if (_model.ReinspectionPlus.RepairsNecessaryExpl != value)
                {
                    _model.ReinspectionPlus.RepairsNecessaryExpl = value;

                    EstData.Changed = true;
                    OnChange(() => RepairsNecessaryExpl);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether or not the repairs are necessary
        /// </summary>
        public bool? RepairsNecessary
        {
            get
            {
                return YesNoUnsetEnumToBool(_model.ReinspectionPlus.RepairsNecessary);
            }

            set
            {
               YesNoUnsetEnum yesNoValue = BoolToYesNoUnsetEnum(value);

                if (this._model.ReinspectionPlus.RepairsNecessary != yesNoValue)
                {
                    _model.ReinspectionPlus.RepairsNecessary = yesNoValue;

                    this.EstData.Changed = true;
                    this.OnChange(() => this.RepairsNecessary);
                }
            }
        }

        /// <summary>
        /// Gets or sets the explanation for whether the room dimensions in the estimates are correct
        /// </summary>
        [NotNull]
        public string RoomDimensionsExpl
        {
            get
            {
                return _model.ReinspectionPlus.RoomDimensionsExpl;
            }

            set
            {
                if (_model.ReinspectionPlus.RoomDimensionsExpl != value)
                {
                    _model.ReinspectionPlus.RoomDimensionsExpl = value;

                    EstData.Changed = true;
                    OnChange(() => RoomDimensionsExpl);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether or not the room dimensions in the estimates are correct
        /// </summary>
        public bool? RoomDimensions
        {
            get
            {
                return YesNoUnsetEnumToBool(_model.ReinspectionPlus.RoomDimensions);
            }

            set
            {
                YesNoUnsetEnum yesNoValue = BoolToYesNoUnsetEnum(value);

                if (this._model.ReinspectionPlus.RoomDimensions != yesNoValue)
                {
                    _model.ReinspectionPlus.RoomDimensions = yesNoValue;

                    this.EstData.Changed = true;
                    this.OnChange(() => this.RoomDimensions);
                }
            }
        }

        /// <summary>
        /// Gets or sets the explanation for whether the quality of materials is correct
        /// </summary>
        [NotNull]
        public string MaterialQualityExpl
        {
            get
            {
                return _model.ReinspectionPlus.MaterialQualityExpl;
            }

            set
            {
                if (_model.ReinspectionPlus.MaterialQualityExpl != value)
                {
                    _model.ReinspectionPlus.MaterialQualityExpl = value;

                    EstData.Changed = true;
                    OnChange(() => MaterialQualityExpl);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether or not the quality of materials is correct
        /// </summary>
        public bool? MaterialQuality
        {
            get
            {
                return YesNoUnsetEnumToBool(_model.ReinspectionPlus.MaterialQuality);
            }

            set
            {
                YesNoUnsetEnum yesNoValue = BoolToYesNoUnsetEnum(value);

                if (this._model.ReinspectionPlus.MaterialQuality != yesNoValue)
                {
                    _model.ReinspectionPlus.MaterialQuality = yesNoValue;

                    this.EstData.Changed = true;
                    this.OnChange(() => this.MaterialQuality);
                }
            }
        }

        /// <summary>
        /// Gets or sets the explanation for whether the prices in the estimate are proper
        /// </summary>
        [NotNull]
        public string ProperPricesExpl
        {
            get
            {
                return _model.ReinspectionPlus.ProperPricesExpl;
            }

            set
            {
                if (_model.ReinspectionPlus.ProperPricesExpl != value)
                {
                    _model.ReinspectionPlus.ProperPricesExpl = value;

                    EstData.Changed = true;
                    OnChange(() => ProperPricesExpl);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether or not the prices in the estimate are proper
        /// </summary>
        public bool? ProperPrices
        {
            get
            {
                return YesNoUnsetEnumToBool(_model.ReinspectionPlus.ProperPrices);
            }

            set
            {
                YesNoUnsetEnum yesNoValue = BoolToYesNoUnsetEnum(value);

                if (this._model.ReinspectionPlus.ProperPrices != yesNoValue)
                {
                    _model.ReinspectionPlus.ProperPrices = yesNoValue;

                    this.EstData.Changed = true;
                    this.OnChange(() => this.ProperPrices);
                }
            }
        }

        /// <summary>
        /// Gets or sets the explanation for whether the insured is satisfied
        /// </summary>
        [NotNull]
        public string InsuredSatisfactionExpl
        {
            get
            {
                return _model.ReinspectionPlus.InsuredSatisfactionExpl;
            }

            set
            {
                if (_model.ReinspectionPlus.InsuredSatisfactionExpl != value)
                {
                    _model.ReinspectionPlus.InsuredSatisfactionExpl = value;

                    EstData.Changed = true;
                    OnChange(() => InsuredSatisfactionExpl);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the insured is satisfied with the repairs and service performed
        /// </summary>
        public bool? InsuredSatisfaction
        {
            get
            {
                return YesNoUnsetEnumToBool(_model.ReinspectionPlus.InsuredSatisfaction);
            }

            set
            {
                YesNoUnsetEnum yesNoValue = BoolToYesNoUnsetEnum(value);

                if (this._model.ReinspectionPlus.InsuredSatisfaction != yesNoValue)
                {
                    _model.ReinspectionPlus.InsuredSatisfaction = yesNoValue;

                    this.EstData.Changed = true;
                    this.OnChange(() => this.InsuredSatisfaction);
                }
            }
        }

        /// <summary>
        /// Gets or sets the explanation for salvage/subrogation
        /// </summary>
        [NotNull]
        public string SalvageSubrogation
        {
            get
            {
                return _model.ReinspectionPlus.SalvageSubrogation;
            }

            set
            {
                if (_model.ReinspectionPlus.SalvageSubrogation != value)
                {
                    _model.ReinspectionPlus.SalvageSubrogation = value;

                    EstData.Changed = true;
                    OnChange(() => SalvageSubrogation);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether there is a value at risk
        /// </summary>
        public bool? ValueAtRisk
        {
            get
            {
                return YesNoUnsetEnumToBool(_model.ReinspectionPlus.ValueAtRisk);
            }

            set
            {
               YesNoUnsetEnum yesNoValue = BoolToYesNoUnsetEnum(value);

                if (this._model.ReinspectionPlus.ValueAtRisk != yesNoValue)
                {
                    _model.ReinspectionPlus.ValueAtRisk = yesNoValue;

                    this.EstData.Changed = true;
                    this.OnChange(() => this.ValueAtRisk);
                    // AccurateGroupBoxEnabled is computed from ValueAtRisk and has no setter of
                    // its own. It must be raised here, or a bound control will keep its old
                    // enabled state after the answer changes.
                    this.OnChange(() => this.AccurateGroupBoxEnabled);
                }
            }
        }

        /// <summary>
        /// Gets whether or not the accuracy group box is enabled
        /// </summary>
        public bool AccurateGroupBoxEnabled
        {
            get
            {
                // Both an unset answer and a No answer disable the group box. Only an explicit Yes
                // enables it.
                if (ValueAtRisk != null)
                {
                    return ValueAtRisk.Value;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the explanation for if the calculations are accurate
        /// </summary>
        [NotNull]
        public string CalculationAccurateExpl
        {
            get
            {
                return _model.ReinspectionPlus.CalculationAccurateExpl;
            }

            set
            {
                if (_model.ReinspectionPlus.CalculationAccurateExpl != value)
                {
                    _model.ReinspectionPlus.CalculationAccurateExpl = value;

                    EstData.Changed = true;
                    OnChange(() => CalculationAccurateExpl);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets whether the calculations are accurate
        /// </summary>
        public bool? CalculationAccurate
        {
            get
            {
                return YesNoUnsetEnumToBool(_model.ReinspectionPlus.CalculationAccurate);
            }

            set
            {
                YesNoUnsetEnum yesNoValue = BoolToYesNoUnsetEnum(value);

                if (this._model.ReinspectionPlus.CalculationAccurate != yesNoValue)
                {
                    _model.ReinspectionPlus.CalculationAccurate = yesNoValue;

                    this.EstData.Changed = true;
                    this.OnChange(() => this.CalculationAccurate);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether or not photos are attached
        /// </summary>
        public bool EnclosedPhotos
        {
            get
            {
                return _model.ReinspectionPlus.EnclosedPhotos;
            }

            set
            {
                // Each checkbox for an enclosed document follows the same rule. Only an actual
                // toggle marks the estimate changed and raises the notification.
                if (_model.ReinspectionPlus.EnclosedPhotos != value)
                {
                    _model.ReinspectionPlus.EnclosedPhotos = value;

                    EstData.Changed = true;
                    OnChange(() => EnclosedPhotos);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether or not supplements from the contractor are attached
        /// </summary>
        public bool EnclosedContSupplements
        {
            get
            {
                return _model.ReinspectionPlus.EnclosedContSupplements;
            }

            set
            {
                if (_model.ReinspectionPlus.EnclosedContSupplements != value)
                {
                    _model.ReinspectionPlus.EnclosedContSupplements = value;

                    EstData.Changed = true;
                    OnChange(() => EnclosedContSupplements);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether or not a service invoice is attached
        /// </summary>
        public bool EnclosedServiceInvoice
        {
            get
            {
                return _model.ReinspectionPlus.EnclosedServiceInvoice;
            }

            set
            {
                if (_model.ReinspectionPlus.EnclosedServiceInvoice != value)
                {
                    _model.ReinspectionPlus.EnclosedServiceInvoice = value;

                    EstData.Changed = true;
                    OnChange(() => EnclosedServiceInvoice);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether or not a property damage valuation is attached
        /// </summary>
        public bool EnclosedValuation
        {
            get
            {
                return _model.ReinspectionPlus.EnclosedValuation;
            }

            set
            {
                if (_model.ReinspectionPlus.EnclosedValuation != value)
                {
                    _model.ReinspectionPlus.EnclosedValuation = value;

                    EstData.Changed = true;
                    OnChange(() => EnclosedValuation);
                }
            }
        }
        /// <summary>
        /// Gets or sets the contractors invoice total
        /// </summary>
        public double ContractorsInvoiceTotal 
        { 
            get
            {
                return _model.ReinspectionPlus.ContractorsInvoiceTotal;
            } 

            set 
            {
                // The same comparer rule applies to the invoice total. A rebind that writes back a
                // value equal under the comparer leaves EstData.Changed untouched.
                if (SysMath.CompareDoubles(_model.ReinspectionPlus.ContractorsInvoiceTotal, value) != 0)
                {
                    _model.ReinspectionPlus.ContractorsInvoiceTotal = value;

                    EstData.Changed = true;
                    // RecommendedClaim is read from the model and is not stored by this presenter.
                    // Whenever one of its inputs changes, it must be announced so a bound display
                    // re-reads the value.
                    OnChange(() => RecommendedClaim);
                    OnChange(() => ContractorsInvoiceTotal);
                }
            }
        }
        /// <summary>
        /// Gets or sets the property damaged
        /// </summary>
        public double PropertyDamaged     
        { 
            get
            {
                return _model.ReinspectionPlus.PropertyDamaged;
            } 

            set 
            {
                if (SysMath.CompareDoubles(_model.ReinspectionPlus.PropertyDamaged, value) != 0)
                {
                    _model.ReinspectionPlus.PropertyDamaged = value;

                    EstData.Changed = true;
                    // PropertyDamaged feeds RecommendedClaim in the same way as the invoice total,
                    // so both properties are raised.
                    OnChange(() => RecommendedClaim);
                    OnChange(() => PropertyDamaged);
                }
            }
        }

        /// <summary>
        /// Gets or sets the invoice adjustments
        /// </summary>
        public double InvoiceAdjustments  
        { 
            get
            {
                return _model.ReinspectionPlus.InvoiceAdjustments;
            } 

            set 
            {
                if (SysMath.CompareDoubles(_model.ReinspectionPlus.InvoiceAdjustments, value) != 0)
                {
                    _model.ReinspectionPlus.InvoiceAdjustments = value;

                    EstData.Changed = true;
                    OnChange(() => InvoiceAdjustments);
                    // The notification order here differs from the two setters above. Each
                    // property is re-read on its own, so the order has no effect on the values
                    // shown.
                    OnChange(() => RecommendedClaim);
                }
            }
        }

        /// <summary>
        /// Gets the recommended claim
        /// </summary>
        public double RecommendedClaim    
        { 
            get 
            { 
                // This is read-only in the presenter. Any change to how it is derived belongs in
                // the model, and the three input setters must keep raising it.
                return _model.ReinspectionPlus.RecommendedClaim; 
            }
        }

        /// <summary>
        /// Gets the ContactsDoc from the document
        /// </summary>
        [NotNull]
        public ContactsDoc ContactsDoc
        {
            get
            {
                // Returns the contacts of the current estimate data each time it is read. No copy
                // is held.
                return EstData.Contacts;
            }
        }

        /// <summary>
        /// Gets or sets the value of the quick code of the claim rep in ContactsDoc,
        /// i.e., the text that is entered by the user for the estimator's name
        /// </summary>
        [NotNull]
        public string SmartEditorText
        {
            get
            {
                // This reads through to the ClaimRep entry of the document's contacts. It is not a
                // field of the reinspection model.
                return EstData.Contacts.ClaimRep.QuickCode;
            }

            set
            {
                // The quick code is written straight into the shared contacts document, so every
                // view of the claim rep sees the new text.
                EstData.Contacts.ClaimRep.QuickCode = value;
                // The property name is passed as a string here, unlike the lambda form used
                // elsewhere. Renaming the property requires updating this literal too.
                OnChange("SmartEditorText");
            }
        }

        /// <summary>
        /// Gets or sets the button command for the smart list button
        /// </summary>
        [NotNull]
        public RelayCommandBase ButtonCommand { get; set; }

        /// <summary>
        /// Shows the adminstrative contact smart list window to choose an estimator name
        /// </summary>
        private void OnShowContact()
        {
            AdministrativeSmartlistModel ebModel = new AdministrativeSmartlistModel(SmartListModel.SmartListIDEnum.AdministrativeEditControl);
            // The text currently in the editor is passed as the lookup string, together with
            // RUN_LOOKUP_STRING. The list then opens already searching for what the user typed,
            // limited to ClaimRep contacts.
            ebModel.Initialize(ContactTypeEnum.ClaimRep, this.EstData.Xm8State, this.EstData.Xm8State.Translator, new[] {this.SmartEditorText}, SmartListModel.SLFlags.RUN_LOOKUP_STRING);

            // All event wiring happens inside AddEventsShowWindow. OpenContactSL is raised there
            // with the new presenter so tests can drive it.
            AddEventsShowWindow(ebModel);
        }

        /// <summary>
        /// Handle the presenter of the contact smart list
        /// </summary>
        /// <param name="model">Model for the contact smart list</param>
        private void AddEventsShowWindow([NotNull]AdministrativeSmartlistModel model)
        {
            // Each click of the smart list button creates a new smart list presenter. Every one
            // adds its own unsubscribe lambda to PresenterClosed, so the lambdas pile up until
            // CleanUpPresenter runs.
            ContactSmartListPresenter csPresenter = new ContactSmartListPresenter(model);

            // Called when the OK button is clicked
            EventHandler okButtonClickHandler = (o, e) =>
            {
                // A null selection leaves the current claim rep quick code as it was. Only a real
                // selection replaces it.
                if (csPresenter.SelectedType != null)
                {
                    this.SmartEditorText = csPresenter.SelectedType;
                }
            };

            csPresenter.SlPresenter.OkButtonClick += okButtonClickHandler;

            // Called when the none link is clicked
            EventHandler noneLinkClickHandler = (o, e) =>
            {
                // The None link clears the quick code to an empty string rather than null. This
                // keeps the [NotNull] contract on SmartEditorText.
                this.SmartEditorText = string.Empty;
            };

            csPresenter.SlPresenter.NoneLinkClick += noneLinkClickHandler;

            // Handle the removal of the event handlers on the public presenter being closed.
            this.PresenterClosed += () =>
            {
                csPresenter.SlPresenter.OkButtonClick -= okButtonClickHandler;
                csPresenter.SlPresenter.NoneLinkClick -= noneLinkClickHandler;
            };

            // Called when the contact smart list window is clsoed
            csPresenter.EventCloseWindow += () =>
            {
                SysAction.RunAction(this.CloseContactSL);
            };

            // Notify any listeners that the smartlist is about to open for testing
            SysAction.RunAction(this.OpenContactSL, csPresenter);
        }

        /// <summary>
        /// Convert YesNoUnset enum to bool.
        /// </summary>
        /// <param name="yesNoUnsetEnum">Yes No Unset enum.</param>
        /// <returns>True, false, or null (if enum is YesNoUnsetEnum.Unset).</returns>
        [CanBeNull]
        private static bool? YesNoUnsetEnumToBool(YesNoUnsetEnum yesNoUnsetEnum)
        {
            switch (yesNoUnsetEnum)
            {
                case YesNoUnsetEnum.Yes:
                    return true;
                case YesNoUnsetEnum.No:
                    return false;
                // Unset, and any other enum value that might be stored, comes back as null.
                // Callers cannot tell these apart.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Converts a boolean value to a value representing a YesNoUnset enumeration
        /// </summary>
        /// <param name="boolVal">Boolean Value</param>
        /// <returns>The yesNoUnset equivalent, i.e. {Yes: true, No: false, Unset: null}</returns>
        private static YesNoUnsetEnum BoolToYesNoUnsetEnum(bool? boolVal)
        {
            // This is the reverse of YesNoUnsetEnumToBool: null gives Unset, false gives No, and
            // true gives Yes. A round trip keeps the original value.
            if (boolVal == null)
            {
                return YesNoUnsetEnum.Unset;
            }
            else if (!boolVal.Value)
            {
                return YesNoUnsetEnum.No;
            }
            else
            {
                return YesNoUnsetEnum.Yes;
            }
        }

        #region Document Methods
        /// <summary>
        /// Saves the document selection. Not needed by this report type.
        /// </summary>
        public override void SaveMergeDocsList()
        {
            // No op. This class only has one document.
        }

        /// <summary>
        /// Updates the image count value for the report type of the claim doc. Not supported by this report type.
        /// </summary>
        public override void UpdateImageCountIfNecessary()
        {
            // Not supported by these reports.
        }
        #endregion

        /// <summary>
        /// Cleans up the presenter
        /// </summary>
        public void CleanUpPresenter()
        {
            // Copy the delegate to a local before the null check. That way the invocation uses the
            // same list the check saw, even if a handler changes PresenterClosed while it runs.
            var dlgt = this.PresenterClosed;
            if (dlgt != null)
            {
                // Runs every unsubscribe lambda registered by AddEventsShowWindow, one per time
                // the contact smart list was opened. This detaches the OK and None handlers from
                // each smart list presenter.
                dlgt();
            }

            // Clearing the event after raising it means a second CleanUpPresenter call finds
            // nothing to run. It also drops the references the lambdas hold to each smart list
            // presenter.
            this.PresenterClosed = null;
        }

        /// <summary>
        /// Handler for the presenter being closed
        /// </summary>
        public delegate void ClosedEventHandler();
    }
}
