using System;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Model;

#region namespace Ixrerio.MP.ClaimManager.Presenter

namespace Ixrerio.MP.ClaimManager.Presenter
{
    /// <summary>
    /// Presenter for the reports switches. Each property reads and writes a flag on the model
    /// rather than a local field.
    /// </summary>
    public class GaltavexReportsPresenter : ClaimManagerPresenter<GaltavexReportsModel, ClaimManagerType>
    {
        public event Action<GaltavexReportFlag> EventPropertyChanged;

        /// <summary>
        /// These strings are passed to OnChange as the names of the properties that changed. Keep
        /// each one matched with the setter that sends it.
        /// </summary>
        private const string PROPERTY_NAME_ADDITIONAL_LIVING_EXPENSES = "AddionalLivingExpenses";
        private const string PROPERTY_NAME_APPRAISAL_PLUS_REPORT = "AppraisalPlusReport";
        private const string PROPERTY_NAME_APPRAISAL_RECAP_REPORT = "AppraisalRecap";
        private const string PROPERTY_NAME_BILLING_SHEET = "BillingSheet";
        private const string PROPERTY_NAME_CONTACT_LETTER = "ContactLetter";
        private const string PROPERTY_NAME_PROPERTY_ADJUSTERS_TRANSMITTAL = "PropertyAdjustersTransmittal";
        private const string PROPERTY_NAME_REINSPECTION_PLUS_REPORT = "ReinspectionPlus";

        public GaltavexReportsPresenter([NotNull] GaltavexReportsModel model)
            : base(model)
        {
            // Header must be assigned before Documents, because the single merge item uses it as
            // its title together with the model's template.
            Header = RS.GALTAVEX_REPORTS; 
            // The print control panel is hidden for this presenter.
            IsPrintControlPanelVisible = false;
            Documents = new ObservableCollection<MergeDocumentItem>
            {
                new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS)
            };
        }

        public override ClaimManagerType Type
        {
            get { return ClaimManagerType.GaltavexReports; }
        }

        /// <summary>
        /// Indicates if the Galtavex Reports Flag 'Addional Living Expenses' flag is enabled
        /// </summary>
        public Boolean AddionalLivingExpenses
        {
            get { return _model.GetFlag(GaltavexReportFlag.ALE); }
            set { SetFlag(GaltavexReportFlag.ALE, value, PROPERTY_NAME_ADDITIONAL_LIVING_EXPENSES); }
        }

        /// <summary>
        /// Indicates if the Galtavex Reports Flag 'Appraisal Plus' flag is enabled
        /// </summary>
        public Boolean AppraisalPlusReport
        {
            get { return _model.GetFlag(GaltavexReportFlag.Appraisal); }
            set { SetFlag(GaltavexReportFlag.Appraisal, value, PROPERTY_NAME_APPRAISAL_PLUS_REPORT); }
        }

        /// <summary>
        /// Indicates if the Galtavex Reports Flag 'Appraisal Recap Report' flag is enabled
        /// </summary>
        public Boolean AppraisalRecap
        {
            get { return _model.GetFlag(GaltavexReportFlag.AppraisalRecap); }
            set { SetFlag(GaltavexReportFlag.AppraisalRecap, value, PROPERTY_NAME_APPRAISAL_RECAP_REPORT); }
        }

        /// <summary>
        /// Indicates if the Galtavex Reports Flag 'Billing Sheet' flag is enabled
        /// </summary>
        public Boolean BillingSheet
        {
            get { return _model.GetFlag(GaltavexReportFlag.BillingSheet); }
            set { SetFlag(GaltavexReportFlag.BillingSheet, value, PROPERTY_NAME_BILLING_SHEET); }
        }

        /// <summary>
        /// Indicates if the Galtavex Reports Flag 'Contact Letter' flag is enabled
        /// </summary>
        public Boolean ContactLetter
        {
            get { return _model.GetFlag(GaltavexReportFlag.ContactLetter); }
            set { SetFlag(GaltavexReportFlag.ContactLetter, value, PROPERTY_NAME_CONTACT_LETTER); }
        }

        /// <summary>
        /// Indicates if the Galtavex Reports Flag 'Property Adjusters Transmittal' flag is enabled
        /// </summary>
        public Boolean PropertyAdjustersTransmittal
        {
            get { return _model.GetFlag(GaltavexReportFlag.Transmittal); }
            set { SetFlag(GaltavexReportFlag.Transmittal, value, PROPERTY_NAME_PROPERTY_ADJUSTERS_TRANSMITTAL); }
        }

        /// <summary>
        /// Indicates if the Galtavex Reports Flag 'Reinspection Plus Report' flag is enabled
        /// </summary>
        public Boolean ReinspectionPlus
        {
            get { return _model.GetFlag(GaltavexReportFlag.Reinspection); }
            set { SetFlag(GaltavexReportFlag.Reinspection, value, PROPERTY_NAME_REINSPECTION_PLUS_REPORT); }
        }

        /// <summary>
        /// Set a Galtavex Report Flag
        /// </summary>
        /// <param name="flag">flag to set</param>
        /// <param name="state">state to set it to</param>
        /// <param name="propertyName">property name to send in OnChange</param>
        private void SetFlag(GaltavexReportFlag flag, Boolean state, [NotNull] String propertyName)
        {
            Boolean isEnabled = _model.GetFlag(flag);
            // Only a real change goes through. Writing true to a flag that is already true does
            // not touch the model and does not raise either notification.
            if (isEnabled != state)
            {
                _model.SetFlag(flag, state);
                OnChange(propertyName);
                // Subscribers receive the flag itself rather than the property name, so they can
                // react without mapping strings.
                EventPropertyChanged.RunAction(flag);
            }
        }

        /// <summary>
        /// The base class requires this method, but there is no separate merge list to persist. The
        /// flag state already lives on the model.
        /// </summary>
        public override void SaveMergeDocsList()
        {
        }

        public override void UpdateImageCountIfNecessary()
        {
        }
    }
}

#endregion
