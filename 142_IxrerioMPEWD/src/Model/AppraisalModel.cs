/*
 * Backs the appraisal form view. The constructor stores the AppraisalFormDoc and state, then
 * ReloadData fills the dropdown lists and copies the reference, claim validity, asbestos test,
 * inspection type, cause of damage and notes into bindable properties. Every property setter calls
 * OnChange, which raises PropertyChanged with the property name and then ValueChanged, whether or
 * not the value differs. CheckReqInput clears all five error pairs and hands the rule names to the
 * CheckRequiredInputAsync delegate, whose callback UpdateFields sets error text and visibility for
 * each violated field.
 */
using Core.Busi;
using Core.Sys;
using System;
using System.Collections.Generic;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Model for the appraisal form view on the open assignment window.
    /// </summary>
    public class AppraisalModel : IInspectionModel
    {
        /// <summary>
        /// Raised with the name of each property that is set; see OnChange.
        /// </summary>
        internal event Action<string> PropertyChanged;

        #region EVENTS
        /// <summary>
        /// Raised after PropertyChanged on every property set, without saying which property
        /// changed.
        /// </summary>
        public event VoidDelegate ValueChanged;
        #endregion

        #region MEMBER VARIABLES

        private bool _readOnly;
        private IXm8State _xm8State;
        private bool _methodOfSettlementEnabled;
        private bool _claimValidityOptionVisible;
        private bool _causeOfDamageVisible;
        private bool _notesVisible;
        /// <summary>
        /// Each of the five error flags pairs with an error text field below; UpdateFields sets
        /// both for a reported field and CheckReqInput resets both.
        /// </summary>
        private bool _rokErrorVisible;
        private bool _claimErrorVisible;
        private bool _settlementErrorVisible;
        private bool _asbestosErrorVisible;
        private bool _inspectionTypeErrorVisible;
        private string _rokErrorText;
        private string _claimErrorText;
        private string _settlementErrorText;
        private string _asbestosErrorText;
        private string _inspectionTypeErrorText;
        private string _rokRefferenceText;
        private string _cuaseOfDamageText;
        private string _notesTextText;
        private string _selectedClaimValidity;
        private string _selectedClaimValidityOption;
        private string _selectedMethodOfSettlement;
        private string _selectedAsbestosRequired;
        private string _selectedInspectionType;

        /// <summary>
        /// These list instances are created once by InitializeComboOptions and then cleared and
        /// refilled in place on each reload.
        /// </summary>
        private List<string> _claimValidityItems;
        private List<string> _claimValidityOptionItems;
        private List<string> _methodOfSettlementItems;
        private List<string> _asbestosRequiredItems;
        private List<string> _inspectionTypeItems;

        /// <summary>
        /// Delegate that points to presenter's CheckRequiredInput() method that checks if the entered input meets the requirement.
        /// </summary>
        public Func<List<string>, Action<List<Violation>>, bool> CheckRequiredInputAsync { get; set; }
        /// <summary>
        /// Rule names handed to CheckRequiredInputAsync on every check; the list is static, so all
        /// instances share it.
        /// </summary>
        private static List<string> Rules = new List<string>
        {
            "INSPECT_APP_REFERENCE", "INSPECT_APP_CLAIM_VALIDITY", "INSPECT_APP_METHOD_OF_SETTLEMENT",
            "INSPECT_APP_TEST_FOR_ASBESTOS_REQUIRED", "INSPECT_APP_INSPECTION_TYPE"
        };

        #endregion        

        #region MEMBER PROPERTIES

        /// <summary>
        /// Gets the appraisal form document displayed by this model.
        /// </summary>
        public AppraisalFormDoc AppraisalDoc { get; private set; }

        /// <summary>
        /// Gets or sets whether the appraisal form is read-only.
        /// </summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            // Setting this does not by itself change MethodOfSettlementEnabled; only ReloadData
            // derives that from it.
            set { _readOnly = value; OnChange("ReadOnly"); }
        }

        /// <summary>
        /// Plain auto-property: setting it raises no change notification, unlike the properties
        /// below.
        /// </summary>
        internal bool ShowErrorIcons { get; set; }

        /// <summary>
        /// Set by ReloadData to the opposite of ReadOnly.
        /// </summary>
        public bool MethodOfSettlementEnabled
        {
            get { return _methodOfSettlementEnabled; }
            set { _methodOfSettlementEnabled = value; OnChange("MethodOfSettlementEnabled"); }
        }

        public bool ClaimValidityOptionVisible
        {
            get { return _claimValidityOptionVisible; }
            set { _claimValidityOptionVisible = value; OnChange("ClaimValidityOptionVisible"); }
        }

        /// <summary>
        /// CauseOfDamageVisible and NotesVisible are both driven by ShowAppraisalOnly.
        /// </summary>
        public bool CauseOfDamageVisible
        {
            get { return _causeOfDamageVisible; }
            set { _causeOfDamageVisible = value; OnChange("CauseOfDamageVisible"); }
        }

        public bool NotesVisible
        {
            get { return _notesVisible; }
            set { _notesVisible = value; OnChange("NotesVisible"); }
        }

        public bool ROKErrorVisible
        {
            get { return _rokErrorVisible; }
            set { _rokErrorVisible = value; OnChange("ROKErrorVisible"); }
        }

        public bool ClaimErrorVisible
        {
            get { return _claimErrorVisible; }
            set { _claimErrorVisible = value; OnChange("ClaimErrorVisible"); }
        }

        public bool SettlementErrorVisible
        {
            get { return _settlementErrorVisible; }
            set { _settlementErrorVisible = value; OnChange("SettlementErrorVisible"); }
        }

        public bool AsbestosErrorVisible
        {
            get { return _asbestosErrorVisible; }
            set { _asbestosErrorVisible = value; OnChange("AsbestosErrorVisible"); }
        }

        public bool InspectionTypeErrorVisible
        {
            get { return _inspectionTypeErrorVisible; }
            set { _inspectionTypeErrorVisible = value; OnChange("InspectionTypeErrorVisible"); }
        }

        /// <summary>
        /// Error texts hold the message from RequiredFieldStatus.GetDesc even when the field's
        /// status is OK and its error flag is off.
        /// </summary>
        public string ROKErrorText
        {
            get { return _rokErrorText; }
            set { _rokErrorText = value; OnChange("ROKErrorText"); }
        }

        public string ClaimErrorText
        {
            get { return _claimErrorText; }
            set { _claimErrorText = value; OnChange("ClaimErrorText"); }
        }

        public string SettlementErrorText
        {
            get { return _settlementErrorText; }
            set { _settlementErrorText = value; OnChange("SettlementErrorText"); }
        }

        public string AsbestosErrorText
        {
            get { return _asbestosErrorText; }
            set { _asbestosErrorText = value; OnChange("AsbestosErrorText"); }
        }

        public string InspectionTypeErrorText
        {
            get { return _inspectionTypeErrorText; }
            set { _inspectionTypeErrorText = value; OnChange("InspectionTypeErrorText"); }
        }

        /// <summary>
        /// Loaded from AppraisalDoc.Reference by FillData.
        /// </summary>
        public string RokRefferenceText
        {
            get { return _rokRefferenceText; }
            set { _rokRefferenceText = value; OnChange("RokRefferenceText"); }
        }

        public string CuaseOfDamageText
        {
            get { return _cuaseOfDamageText; }
            set { _cuaseOfDamageText = value; OnChange("CuaseOfDamageText"); }
        }

        public string NotesText
        {
            get { return _notesTextText; }
            set { _notesTextText = value; OnChange("NotesText"); }
        }

        /// <summary>
        /// Holds a display string from ClaimValidityEnumToDisplay, so it matches an entry in
        /// ClaimValidityItems when the stored value lies in the listed range.
        /// </summary>
        public string SelectedClaimValidity
        {
            get { return _selectedClaimValidity; }
            set { _selectedClaimValidity = value; OnChange("SelectedClaimValidity"); }
        }

        public string SelectedClaimValidityOption
        {
            get { return _selectedClaimValidityOption; }
            set { _selectedClaimValidityOption = value; OnChange("SelectedClaimValidityOption"); }
        }

        public string SelectedMethodOfSettlement
        {
            get { return _selectedMethodOfSettlement; }
            set { _selectedMethodOfSettlement = value; OnChange("SelectedMethodOfSettlement"); }
        }

        public string SelectedAsbestosRequired
        {
            get { return _selectedAsbestosRequired; }
            set { _selectedAsbestosRequired = value; OnChange("SelectedAsbestosRequired"); }
        }

        public string SelectedInspectionType
        {
            get { return _selectedInspectionType; }
            set { _selectedInspectionType = value; OnChange("SelectedInspectionType"); }
        }

        /// <summary>
        /// Replacing a list raises notifications, but the Clear and Add calls in
        /// InitializeComboOptions change the existing list without any.
        /// </summary>
        public List<string> ClaimValidityItems
        {
            get { return _claimValidityItems; }
            set { _claimValidityItems = value; OnChange("ClaimValidityItems"); }
        }

        public List<string> ClaimValidityOptionItems
        {
            get { return _claimValidityOptionItems; }
            set { _claimValidityOptionItems = value; OnChange("ClaimValidityOptionItems"); }
        }

        public List<string> MethodOfSettlementItems
        {
            get { return _methodOfSettlementItems; }
            set { _methodOfSettlementItems= value; OnChange("MethodOfSettlementItems"); }
        }

        public List<string> AsbestosRequiredItems
        {
            get { return _asbestosRequiredItems; }
            set { _asbestosRequiredItems = value; OnChange("AsbestosRequiredItems"); }
        }

        public List<string> InspectionTypeItems
        {
            get { return _inspectionTypeItems; }
            set { _inspectionTypeItems = value; OnChange("InspectionTypeItems"); }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Initializes the Appraisal form model with the data that will appear on the UI if
        /// the loaded assignment has an Appraisal Form record.
        /// </summary>
        /// <param name="xm8State">The main ixrerio state object.</param>
        /// <param name="afDoc">The reference of the AppraisalFormDoc object that will be displayed in the UI.</param>
        /// <param name="readOnly">Whether the form can be edited.</param>
        public AppraisalModel(IXm8State xm8State, AppraisalFormDoc afDoc, bool readOnly)
        {
            // The document and state must be stored before ReloadData runs, because FillData reads
            // AppraisalDoc.
            AppraisalDoc = afDoc;
            _xm8State = xm8State;
            // Must come before ReloadData, which reads ReadOnly to enable the settlement field; no
            // handler can be subscribed yet, so its OnChange raises nothing.
            ReadOnly = readOnly;

            ReloadData();
        }

        /// <summary>
        /// Refreshes the Appraisal Form info and updates UI and error handling.
        /// </summary>
        public void CheckReqInput()
        {
            // Without a checker delegate, nothing is reset or checked.
            if (this.CheckRequiredInputAsync == null)
                return;

            // All five error pairs are cleared before the early return below, so a read-only form,
            // or one lacking state or document, ends with no errors shown.
            ROKErrorText = "";
            ROKErrorVisible = false;

            ClaimErrorText = "";
            ClaimErrorVisible = false;

            SettlementErrorText = "";
            SettlementErrorVisible = false;

            AsbestosErrorText = "";
            AsbestosErrorVisible = false;

            InspectionTypeErrorText = "";
            InspectionTypeErrorVisible = false;

            if (ReadOnly || _xm8State == null || AppraisalDoc == null)
                return;

            // UpdateFields is passed as the callback; when it runs depends on the delegate.
            CheckRequiredInputAsync(Rules, UpdateFields);
        }

        /// <summary>
        /// Only violations carrying a RequiredFieldStatus for one of the five handled fields change
        /// anything; others are skipped, and unreported fields keep the cleared state from
        /// CheckReqInput.
        /// </summary>
        private void UpdateFields(List<Violation> violations)
        {
            RequiredFieldStatus reqStatus;
            string errorMessage;
            foreach (var violation in violations)
            {
                reqStatus = violation.RequiredFieldStatus;
                if (reqStatus != null)
                {
                    // The description is fetched for every status, OK or not.
                    errorMessage = RequiredFieldStatus.GetDesc(reqStatus, _xm8State);

                    // For example, an APP_CLAIM_VALIDITY status that is not OK sets ClaimErrorText
                    // to its description and shows the claim error; an OK status sets the text but
                    // hides the flag.
                    switch (reqStatus.Field)
                    {
                        case RequiredField.APP_REFERENCE:
                            ROKErrorText = errorMessage;
                            ROKErrorVisible = reqStatus.InputStatus != RequiredInputStatus.OK;
                            break;
                        case RequiredField.APP_CLAIM_VALIDITY:
                            ClaimErrorText = errorMessage;
                            ClaimErrorVisible = reqStatus.InputStatus != RequiredInputStatus.OK;
                            break;
                        // The settlement error is keyed to SelectTypeOfSettlement rather than to
                        // an APP_ field.
                        case RequiredField.SelectTypeOfSettlement:
                            SettlementErrorText = errorMessage;
                            SettlementErrorVisible = reqStatus.InputStatus != RequiredInputStatus.OK;
                            break;
                        case RequiredField.APP_TEST_FOR_ASBESTOS_REQUIRED:
                            AsbestosErrorText = errorMessage;
                            AsbestosErrorVisible = reqStatus.InputStatus != RequiredInputStatus.OK;
                            break;
                        case RequiredField.APP_INSPECTION_TYPE:
                            InspectionTypeErrorText = errorMessage;
                            InspectionTypeErrorVisible = reqStatus.InputStatus != RequiredInputStatus.OK;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reloads all Appraisal Form data to be displayed on the UI.
        /// </summary>
        /// <returns>Always true.</returns>
        public bool ReloadData()
        {
            // With ReadOnly true, the settlement method is disabled for editing.
            MethodOfSettlementEnabled = !ReadOnly;

            // Lists are filled before the selections, so each selection set by FillData already
            // has its matching entry in its list.
            InitializeComboOptions();
            FillData();

            return true;
        }

        /// <summary>
        /// With show true, cause of damage and notes are hidden; with false, they are shown.
        /// </summary>
        public void ShowAppraisalOnly(bool show)
        {
            CauseOfDamageVisible = !show;
            NotesVisible = !show;
        }

        private void OnChange(string propName)
        {
            // Each event is copied to a local before the null check, so a handler removed between
            // the check and the call cannot cause a null invocation.
            Action<string> propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(propName);
            }

            VoidDelegate valueChanged = ValueChanged;
            if (valueChanged != null)
            {
                valueChanged();
            }
        }

        private void InitializeComboOptions()
        {
            // Lists are created only on the first call; later reloads reuse the same instances.
            if (ClaimValidityItems == null)
                ClaimValidityItems = new List<string>();

            if (ClaimValidityOptionItems == null)
                ClaimValidityOptionItems = new List<string>();

            if (MethodOfSettlementItems == null)
                MethodOfSettlementItems = new List<string>();

            if (AsbestosRequiredItems == null)
                AsbestosRequiredItems = new List<string>();

            if (InspectionTypeItems == null)
                InspectionTypeItems = new List<string>();
         

            ClaimValidityItems.Clear();
            // Adds the display text for every integer from LackCoverage to Covered, so the order
            // follows the enum's numeric values and any value in between is included.
            for (int i = (int)AppraisalFormDoc.ClaimValidityEnum.LackCoverage; 
                i <= (int)AppraisalFormDoc.ClaimValidityEnum.Covered; i++)
            {
                ClaimValidityItems.Add(AppraisalFormDoc.ClaimValidityEnumToDisplay((AppraisalFormDoc.ClaimValidityEnum)i));
            }

            ClaimValidityOptionItems.Clear();

            MethodOfSettlementItems.Clear();

            AsbestosRequiredItems.Clear();
            // Same pattern for YES through NO.
            for (int i = (int)AppraisalFormDoc.YesNoEnum.YES; i <= (int)AppraisalFormDoc.YesNoEnum.NO; i++)
            {
                AsbestosRequiredItems.Add(AppraisalFormDoc.YesNoEnumToDisplay((AppraisalFormDoc.YesNoEnum)i));
            }

            InspectionTypeItems.Clear();
            for (int i = (int)AppraisalFormDoc.InspectionTypeEnum.Restoration;
                i <= (int)AppraisalFormDoc.InspectionTypeEnum.Replacement; i++)
            {
                InspectionTypeItems.Add(AppraisalFormDoc.InspectionTypeEnumToDisplay((AppraisalFormDoc.InspectionTypeEnum)i));
            }
        }

        /// <summary>
        /// Each property set here raises OnChange; the selections use the same display conversions
        /// as the lists built above.
        /// </summary>
        private void FillData()
        {
            RokRefferenceText = AppraisalDoc.Reference;

            SelectedClaimValidity = AppraisalFormDoc.ClaimValidityEnumToDisplay(AppraisalDoc.ClaimValidity);
            SelectedAsbestosRequired = AppraisalFormDoc.YesNoEnumToDisplay(AppraisalDoc.TestForAsbestosRequired);
            SelectedInspectionType = AppraisalFormDoc.InspectionTypeEnumToDisplay(AppraisalDoc.InspectionType);

            CuaseOfDamageText = AppraisalDoc.CauseOfDamage;
            NotesText = AppraisalDoc.Notes;
        }

        public void CleanUp()
        {
            
        }

        #endregion
    }
}
