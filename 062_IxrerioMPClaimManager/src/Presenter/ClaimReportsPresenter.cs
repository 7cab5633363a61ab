/*
 * Presents the claim-reports screen as a set of checkbox properties, each mapped to one AdminFlag
 * kept in the model, plus two visibility properties driven by the estimate's FEMA flood setting.
 * Each getter reads _model.GetFlag directly. Each setter goes through SetFlag, which acts only on
 * a real change: it updates the model, notifies by property name, then raises EventPropertyChanged
 * with the flag. The constructor sets the header, hides the print control panel and seeds one
 * merge document from the model's template.
 */
using System;
using System.Windows;
using System.Collections.ObjectModel;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ClaimManager.Model;
using Core.Sys;
using Core.MP.Model;
using Core.Interface.ITables;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    /// <summary>
    /// Typed on ClaimManagerType, so the Type override below identifies this presenter as the
    /// claim-reports entry.
    /// </summary>
    public class ClaimReportsPresenter : ClaimManagerPresenter<
        ClaimReportsModel, ClaimManagerType>
    {

        /// <summary>
        /// Header must be assigned before Documents is built, because the merge item takes the
        /// current Header value as its title.
        /// </summary>
        public ClaimReportsPresenter(ClaimReportsModel model)
            : base(model)
        {
            Header = RS.CLAIM_REPORTS;
            this.IsPrintControlPanelVisible = false;
            // Documents starts with one item: the model's template under the header text, tagged
            // CLAIM_REPORTS.
            this.Documents = new ObservableCollection<MergeDocumentItem>() { new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS) };
        }

        public override ClaimManagerType Type
        {
            get
            {
                return ClaimManagerType.ClaimReports;
            }
        }

        #region PropertiesNames
        /// <summary>
        /// Each constant spells the name of the property whose setter passes it to OnChange.
        /// Renaming a property without updating its constant leaves the notified name out of step
        /// with the property.
        /// </summary>
        const string PROPERTY_NAME_ADDITIONAL_LIVING_EXPENSES = "AdditionalLivingExpenses";
        const string PROPERTY_NAME_AGREED_APPRAISAL_REPORT = "AgreedAppraisalReport";
        const string PROPERTY_NAME_BILLING_SHEET = "BillingSheet";
        const string PROPERTY_NAME_GENERAL_LOSS_REPORT = "GeneralLossReport";
        const string PROPERTY_NAME_INSURED_CORRESPONDENCE = "InsuredCorrespondence";
        const string PROPERTY_NAME_NARRATIVE_REPORT = "NarrativeReport";
        const string PROPERTY_NAME_PROOF_OF_LOSS_REPORT = "ProofOfLossReport";
        const string PROPERTY_NAME_PROPERTY_REPORT = "PropertyReport";
        const string PROPERTY_NAME_REPLACEMENT_COST_REPORT = "ReplacementCostReport";
        #endregion

        #region CheckBoxes

        /// <summary>
        /// Every checkbox below follows one pattern: the getter reads the model flag, so it
        /// reflects the model, and the setter calls SetFlag with its own flag and name constant.
        /// </summary>
        public bool AdditionalLivingExpenses 
        {
            get 
            {
                return _model.GetFlag(AdminFlag.ALE);
            }
            set 
            {
                SetFlag(AdminFlag.ALE, value, PROPERTY_NAME_ADDITIONAL_LIVING_EXPENSES);
            }
        }
        public bool AgreedAppraisalReport 
        {
            get 
            {
                return _model.GetFlag(AdminFlag.AgreedAppraisal);
            }
            set 
            {
                SetFlag(AdminFlag.AgreedAppraisal, value, PROPERTY_NAME_AGREED_APPRAISAL_REPORT);
            }
        }
        public bool BillingSheet {
            get 
            {
                return _model.GetFlag(AdminFlag.Billing);
            }
            set 
            {
                SetFlag(AdminFlag.Billing, value, PROPERTY_NAME_BILLING_SHEET);
            }
        }
        public bool GeneralLossReport 
        {
            get 
            {
                return _model.GetFlag(AdminFlag.GeneralLoss);
            }
            set 
            {
                SetFlag(AdminFlag.GeneralLoss, value, PROPERTY_NAME_GENERAL_LOSS_REPORT);
            }
        }
        public bool InsuredCorrespondence 
        {
            get 
            {
                return _model.GetFlag(AdminFlag.InsuredCorrespondence);
            }
            set 
            {
                SetFlag(AdminFlag.InsuredCorrespondence, value, PROPERTY_NAME_INSURED_CORRESPONDENCE);
            }
        }
        public bool NarrativeReport 
        {
            get 
            {
                return _model.GetFlag(AdminFlag.Narrative);
            }
            set 
            {
                SetFlag(AdminFlag.Narrative, value, PROPERTY_NAME_NARRATIVE_REPORT);
            }
        }
        public bool ProofOfLossReport 
        {
            get 
            {
                return _model.GetFlag(AdminFlag.ProofOfLoss);
            }
            set 
            {
                SetFlag(AdminFlag.ProofOfLoss, value, PROPERTY_NAME_PROOF_OF_LOSS_REPORT);
            }
        }
        public bool PropertyReport 
        {
            get 
            {
                return _model.GetFlag(AdminFlag.PropertyReport);
            }
            set 
            {
                SetFlag(AdminFlag.PropertyReport, value, PROPERTY_NAME_PROPERTY_REPORT);
            }
        }
        public bool ReplacementCostReport 
        {
            get 
            {
                return _model.GetFlag(AdminFlag.ReplacementCost);
            }
            set 
            {
                SetFlag(AdminFlag.ReplacementCost, value, PROPERTY_NAME_REPLACEMENT_COST_REPORT);
            }
        }

       

        #region Visibility

        /// <summary>
        /// The proof-of-loss option is collapsed for FEMA flood estimates and visible otherwise.
        /// The value is recomputed on each read, and this class raises no OnChange for it.
        /// </summary>
        public Visibility POLVisibility 
        {
            get 
            {
                if (_model.EstData.Info.IsFemaFlood)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// Same rule as POLVisibility, applied to the replacement-cost option: collapsed when
        /// IsFemaFlood is true.
        /// </summary>
        public Visibility RCVisibility 
        {
            get 
            {
                if (_model.EstData.Info.IsFemaFlood)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }


        #endregion
 
  
        /// <summary>
        /// Invoked when a report flag has been changed.
        /// </summary>
        public event Action<AdminFlag> EventPropertyChanged;
        
        /// <summary>
        /// Set the flags of the document status types.
        /// </summary>        
        private void SetFlag(AdminFlag flag, bool state, string propertyName)
        {
            // Comparing against the current model value makes setting the same value a no-op. For
            // example, setting true on a flag that is already true writes nothing, notifies
            // nothing and raises no EventPropertyChanged.
            bool stateChanged = (_model.GetFlag(flag) != state);
            if (stateChanged)
            {
                _model.SetFlag(flag, state);
                // The model is written before the notifications, so listeners that read the
                // property or flag back see the new state. OnChange receives the property name,
                // and EventPropertyChanged receives the flag.
                OnChange(propertyName);
                SysAction.RunAction(EventPropertyChanged, flag);
            }
        }
        #endregion

        /// <summary>
        /// Left empty: this presenter performs no merge-list saving of its own.
        /// </summary>
        public override void SaveMergeDocsList()
        {
        }
        public override void UpdateImageCountIfNecessary()
        {
            //no images to update
        }
    
    }
}
