/*
 * Backs the appraisal form. Selections are held as display strings in AppraisalModel, and in edit
 * mode each non-empty change is converted to its enum value in AppraisalFormDoc. Claim validity
 * drives two dependent controls: the additional-option list, used only for Refer and Valid, and
 * the method-of-settlement list and its enabled state, which the constructor and every validity
 * change rebuild from the document. The _updating flag separates edits made by the user from
 * selections the presenter sets itself, so those self-made selections neither write the document
 * nor start validation. OnValueChanged re-checks required input through the model only when error
 * icons are shown.
 */
using System.Collections.Generic;

using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;

using Core.Sys;

namespace Ixrerio.MP.EWD.Presenter
{
    public class AppraisalPresenter : Presenter<AppraisalModel>, IInspectionPresenter
    {
        /// <summary>
        /// While true, the selection setters change only the model's display value, and
        /// OnValueChanged skips validation. The reset methods save and restore its old value rather
        /// than clearing it, so a nested reset does not end an outer one early.
        /// </summary>
        private bool _updating;

        internal AppraisalFormDoc AppraisalDoc
        {
            get { return _model.AppraisalDoc; }
        }

        /// <summary>
        /// When the model is read-only the setters still change the displayed value, but nothing
        /// reaches AppraisalDoc.
        /// </summary>
        public bool EditMode
        {
            get { return !_model.ReadOnly; }
        }

        /// <summary>
        /// If the Method of Settlement control is enable to be changed.  If not, it is set.
        /// </summary>
        public bool MethodOfSettlementEnabled
        {
            get { return _model.MethodOfSettlementEnabled; }
            set { _model.MethodOfSettlementEnabled = value; }
        }

        public bool CauseOfDamageVisible
        {
            get { return _model.CauseOfDamageVisible; }
        }

        public bool NotesVisible
        {
            get { return _model.CauseOfDamageVisible; }
        }


        public bool ClaimValidityOptionVisible
        {
            get { return _model.ClaimValidityOptionVisible; }
            set { _model.ClaimValidityOptionVisible = value; }
        }

        public bool ROKErrorVisible
        {
            get { return _model.ROKErrorVisible; }
            set { _model.ROKErrorVisible = value; }
        }

        public bool ClaimErrorVisible
        {
            get { return _model.ClaimErrorVisible; }
            set { _model.ClaimErrorVisible = value; }
        }

        public bool SettlementErrorVisible
        {
            get { return _model.SettlementErrorVisible; }
            set { _model.SettlementErrorVisible = value; }
        }

        public bool AsbestosErrorVisible
        {
            get { return _model.AsbestosErrorVisible; }
            set { _model.AsbestosErrorVisible = value; }
        }

        public bool InspectionTypeErrorVisible
        {
            get { return _model.InspectionTypeErrorVisible; }
            set { _model.InspectionTypeErrorVisible = value; }
        }

        public string ROKErrorText
        {
            get { return _model.ROKErrorText; }
            set { _model.ROKErrorText = value; }
        }
        
        public string ClaimErrorText
        {
            get { return _model.ClaimErrorText; }
            set { _model.ClaimErrorText = value; }
        }

        public string SettlementErrorText
        {
            get { return _model.SettlementErrorText; }
            set { _model.SettlementErrorText = value; }
        }

        public string AsbestosErrorText
        {
            get { return _model.AsbestosErrorText; }
            set { _model.AsbestosErrorText = value; }
        }

        public string InspectionTypeErrorText
        {
            get { return _model.InspectionTypeErrorText; }
            set { _model.InspectionTypeErrorText = value; }
        }



        public string RokRefferenceText
        {
            get { return _model.RokRefferenceText; }
            set
            {
                if (_model.RokRefferenceText != value)
                {
                    _model.RokRefferenceText = value;
                    // Unlike the other setters, an empty reference is still written to the
                    // document.
                    if (!_updating && EditMode)
                    {
                        AppraisalDoc.Reference = _model.RokRefferenceText;
                        OnValueChanged(RequiredField.RokReference);
                    }
                }
            }
        }

        public string SelectedClaimValidity
        {
            get { return _model.SelectedClaimValidity; }
            set
            {
                if (_model.SelectedClaimValidity != value)
                {
                    _model.SelectedClaimValidity = value;
                    // AppraisalDoc.ClaimValidity must be written before both resets, because they
                    // read it to rebuild the dependent lists.
                    if (!_updating && EditMode && !string.IsNullOrEmpty(value))
                    {
                        AppraisalDoc.ClaimValidity = AppraisalFormDoc.ClaimValidityDisplayToEnum(value);
                        OnValueChanged(RequiredField.APP_CLAIM_VALIDITY);
                        ResetClaimValidityAdditionalOptions();
                        ResetMethodOfSettlement();
                    }
                }
            }
        }

        public string SelectedClaimValidityOption
        {
            get { return _model.SelectedClaimValidityOption; }
            set
            {
                if (_model.SelectedClaimValidityOption != value)
                {
                    _model.SelectedClaimValidityOption = value;
                    if (!_updating && EditMode && !string.IsNullOrEmpty(value))
                    {
                        // The option text is read according to the current validity, and the other
                        // option kind is cleared to EMPTY so only one is stored. For any other
                        // validity nothing is written.
                        if (AppraisalDoc.ClaimValidity == AppraisalFormDoc.ClaimValidityEnum.REFER)
                        {
                            AppraisalDoc.ClaimValidityReferOptions = AppraisalFormDoc.ClaimValidityReferOptionsDisplayToEnum(value);
                            AppraisalDoc.ClaimValidityValidOptions = AppraisalFormDoc.ClaimValidityValidOptionsEnum.EMPTY;
                        }
                        else if (AppraisalDoc.ClaimValidity == AppraisalFormDoc.ClaimValidityEnum.VALID)
                        {
                            AppraisalDoc.ClaimValidityValidOptions = AppraisalFormDoc.ClaimValidityValidOptionsDisplayToEnum(value);
                            AppraisalDoc.ClaimValidityReferOptions = AppraisalFormDoc.ClaimValidityReferOptionsEnum.EMPTY;
                        }
                    }
                }
            }
        }

        public string SelectedMethodOfSettlement
        {
            get { return _model.SelectedMethodOfSettlement; }
            set
            {
                if (_model.SelectedMethodOfSettlement != value)
                {
                    _model.SelectedMethodOfSettlement = value;
                    if (!_updating && EditMode && !string.IsNullOrEmpty(value))
                    {
                        // Refer, Contra and NotCovered store DueDiligence whatever text was
                        // chosen; NotInvestigated and Valid store the chosen method.
                        switch (AppraisalDoc.ClaimValidity)
                        {
                            case AppraisalFormDoc.ClaimValidityEnum.NotInvestigated: //It is possible that the control could not be enabled an event was fired. 
                            case AppraisalFormDoc.ClaimValidityEnum.VALID:
                                AppraisalDoc.MethodOfSettlement = AppraisalFormDoc.MethodOfSettlementDisplayToEnum(value);
                                break;
                            case AppraisalFormDoc.ClaimValidityEnum.REFER:
                            case AppraisalFormDoc.ClaimValidityEnum.Contra:
                            case AppraisalFormDoc.ClaimValidityEnum.NotCovered:
                                AppraisalDoc.MethodOfSettlement = AppraisalFormDoc.MethodOfSettlementEnum.DueDiligence;
                                break;
                            default:
                                //Not Possible
                                break;
                        }

                        // Validation runs for every validity, including one that wrote nothing.
                        OnValueChanged(RequiredField.APP_METHOD_OF_SETTLEMENT);
                    }
                }
            }
        }

        public string SelectedAsbestosRequired
        {
            get { return _model.SelectedAsbestosRequired; }
            set
            {
                if (_model.SelectedAsbestosRequired != value)
                {
                    _model.SelectedAsbestosRequired = value;
                    if (!_updating && EditMode && !string.IsNullOrEmpty(value))
                    {
                        AppraisalDoc.TestForAsbestosRequired = AppraisalFormDoc.YesNoDisplayToEnum(value);
                        OnValueChanged(RequiredField.APP_TEST_FOR_ASBESTOS_REQUIRED);
                    }
                }
            }
        }

        public string SelectedInspectionType
        {
            get { return _model.SelectedInspectionType; }
            set
            {
                if (_model.SelectedInspectionType != value)
                {
                    _model.SelectedInspectionType = value;
                    if (!_updating && EditMode && !string.IsNullOrEmpty(value))
                    {
                        AppraisalDoc.InspectionType = AppraisalFormDoc.InspectionTypeDisplayToEnum(value);
                        OnValueChanged(RequiredField.APP_INSPECTION_TYPE);
                    }
                }
            }
        }


        public string CuaseOfDamageText
        {
            get { return _model.CuaseOfDamageText; }
            set
            {
                if (_model.CuaseOfDamageText != value)
                {
                    _model.CuaseOfDamageText = value;
                    // Empty text changes only the model's display value;
                    // AppraisalDoc.CauseOfDamage keeps its previous text.
                    if (!_updating && EditMode && !string.IsNullOrEmpty(value))
                    {
                        AppraisalDoc.CauseOfDamage = value;
                    }
                }
            }
        }
        public string NotesText
        {
            get { return _model.NotesText; }
            set
            {
                if (_model.NotesText != value)
                {
                    _model.NotesText = value;
                    // Same rule as CuaseOfDamageText: empty text is not written to
                    // AppraisalDoc.Notes.
                    if (!_updating && EditMode && !string.IsNullOrEmpty(value))
                    {
                        AppraisalDoc.Notes = value;
                    }
                }
            }
        }

        public List<string> ClaimValidityItems
        {
            get { return _model.ClaimValidityItems; }
        }

        public List<string> ClaimValidityOptionItems
        {
            get { return _model.ClaimValidityOptionItems; }
        }

        public List<string> MethodOfSettlementItems
        {
            get { return _model.MethodOfSettlementItems; }
        }

        public List<string> AsbestosRequiredItems
        {
            get { return _model.AsbestosRequiredItems; }
        }

        public List<string> InspectionTypeItems
        {
            get { return _model.InspectionTypeItems; }
        }



        public AppraisalPresenter(AppraisalModel model)
            : base(model)
        {
            // Matches the dependent lists to the loaded document; the options run before the
            // settlement, and both read the stored validity.
            ResetClaimValidityAdditionalOptions();
            ResetMethodOfSettlement();
        }

        public override void Initialized()
        {
            //Nothing to do here.
        }


        private void ResetClaimValidityAdditionalOptions()
        {
            // Saved so that a call made while an outer update is running leaves _updating true
            // when it returns.
            bool updatingOld = _updating;
            _updating = true;
            if (AppraisalDoc.ClaimValidity == AppraisalFormDoc.ClaimValidityEnum.REFER)
            {
                ClaimValidityOptionVisible = true;
                ClaimValidityOptionItems.Clear();
                // Offers the Refer option values 1 through 7, seven entries; the enum value 0 is
                // not listed.
                for (int i = 1; i < 8; i++)
                {
                    ClaimValidityOptionItems.Add(AppraisalFormDoc.ClaimValidityReferOptionsEnumToDisplay((AppraisalFormDoc.ClaimValidityReferOptionsEnum)i));
                }
                // With _updating set, this only updates the displayed option; the setter writes
                // nothing to the document.
                SelectedClaimValidityOption = AppraisalFormDoc.ClaimValidityReferOptionsEnumToDisplay(AppraisalDoc.ClaimValidityReferOptions);
            }
            else if (AppraisalDoc.ClaimValidity == AppraisalFormDoc.ClaimValidityEnum.VALID)
            {
                ClaimValidityOptionVisible = true;
                ClaimValidityOptionItems.Clear();
                // The Valid options are values 1 and 2, two entries.
                for (int i = 1; i < 3; i++)
                {
                    ClaimValidityOptionItems.Add(AppraisalFormDoc.ClaimValidityValidOptionsEnumToDisplay((AppraisalFormDoc.ClaimValidityValidOptionsEnum)i));
                }
                SelectedClaimValidityOption = AppraisalFormDoc.ClaimValidityValidOptionsEnumToDisplay(AppraisalDoc.ClaimValidityValidOptions);
            }
            else
            {
                // Other validities hide the option control and clear both option kinds in the
                // document so no stale option remains.
                ClaimValidityOptionVisible = false;
                AppraisalDoc.ClaimValidityReferOptions = AppraisalFormDoc.ClaimValidityReferOptionsEnum.EMPTY;
                AppraisalDoc.ClaimValidityValidOptions = AppraisalFormDoc.ClaimValidityValidOptionsEnum.EMPTY;
            }

            _updating = updatingOld;
        }

        private void ResetMethodOfSettlement()
        {
            bool updatingOld = _updating;
            _updating = true;
            
            switch (AppraisalDoc.ClaimValidity)
            {
                case AppraisalFormDoc.ClaimValidityEnum.NotInvestigated:
                case AppraisalFormDoc.ClaimValidityEnum.VALID:
                    MethodOfSettlementEnabled = true;
                    MethodOfSettlementItems.Clear();
                    // NotInvestigated and Valid may choose from method values 2 through 5, four
                    // entries.
                    for(int i = 2; i < 6; i ++)
                    {
                        MethodOfSettlementItems.Add(AppraisalFormDoc.MethodOfSettlementEnumToDisplay((AppraisalFormDoc.MethodOfSettlementEnum)i));
                    }
                    // A DueDiligence forced by an earlier Refer, Contra or NotCovered is cleared
                    // to EMPTY when the validity moves back, so the user must pick a method again.
                    if (AppraisalDoc.MethodOfSettlement == AppraisalFormDoc.MethodOfSettlementEnum.DueDiligence)
                    {
                        AppraisalDoc.MethodOfSettlement = AppraisalFormDoc.MethodOfSettlementEnum.EMPTY;
                        // _updating is lowered only around this call because OnValueChanged
                        // returns without checking while it is set; it is raised again before the
                        // selection below.
                        _updating = false;
                        OnValueChanged(RequiredField.APP_METHOD_OF_SETTLEMENT);
                        _updating = true;
                    }
                    // Set while _updating is true, so only the displayed value changes; the
                    // document already holds the value.
                    SelectedMethodOfSettlement = AppraisalFormDoc.MethodOfSettlementEnumToDisplay(AppraisalDoc.MethodOfSettlement);
                    break;
                case AppraisalFormDoc.ClaimValidityEnum.REFER:
                case AppraisalFormDoc.ClaimValidityEnum.Contra:
                case AppraisalFormDoc.ClaimValidityEnum.NotCovered:
                    MethodOfSettlementEnabled = false;
                    MethodOfSettlementItems.Clear();
                    MethodOfSettlementItems.Add(AppraisalFormDoc.MethodOfSettlementEnumToDisplay(AppraisalFormDoc.MethodOfSettlementEnum.DueDiligence));
                    // The document is forced to DueDiligence, the only list entry, and the control
                    // is disabled so it can't be changed.
                    AppraisalDoc.MethodOfSettlement = AppraisalFormDoc.MethodOfSettlementEnum.DueDiligence;
                    _updating = false;
                    OnValueChanged(RequiredField.APP_METHOD_OF_SETTLEMENT);
                    _updating = true;
                    break;
                default:
                    // Any other validity disables the control and leaves its list and stored
                    // method untouched.
                    MethodOfSettlementEnabled = false;
                    break;
            }

            _updating = updatingOld;
        }

        private void OnValueChanged(RequiredField rf)
        {
            // Re-runs the model's whole required-input check, but only for user edits and only
            // while error icons are shown.
            if (!_updating && _model.ShowErrorIcons)
            {
                _model.CheckReqInput();
            }
        }

        #region IInspectionPresenter Members

        public bool SaveData()
        {
            // Reports success without saving; edits are written to AppraisalDoc as they are made.
            return true;
        }

        public bool ReloadData()
        {
            return _model.ReloadData();
        }

        #endregion
    }
}
