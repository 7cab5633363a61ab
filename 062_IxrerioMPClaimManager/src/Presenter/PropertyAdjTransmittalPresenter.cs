/*
 * Exposes one transmittal document to a view through bindable properties. The read-only fields
 * (client file, client, our file number, loss and referral dates, address, attention and insured)
 * are read from the claim's EstData on every get. The date, the enclosure check boxes, the two
 * "other" entries and the comments read and write the model's PropertyAdjTrans object. Most
 * check-box setters call OnChange with a property name so bound controls refresh, but Information,
 * Appraisal, OurFile and RtfCommentsContent write the model silently. The constructor sets the
 * header and a one-entry Documents list, and the merge-list and image-count overrides do nothing.
 */
using System;
using System.Collections.ObjectModel;

using Core.Sys;

using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Model;


namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class PropertyAdjTransmittalPresenter : ClaimManagerPresenter<PropertyAdjTransmittalModel, GaltavexReportFlag>
    {
        /// <summary>
        /// Name passed to OnChange when Date is set, so it has to stay equal to the Date property's
        /// name.
        /// </summary>
        private const string PROPERTY_DATE = "Date";

        public PropertyAdjTransmittalPresenter([NotNull] PropertyAdjTransmittalModel model)
            : base(model)
        {
            Header = RS.PROPERTY_ADJUSTERS_TRANSMITTAL;
            // The single entry pairs the header with the model's template; the false flag and
            // CLAIM_REPORTS type are handed to MergeDocumentItem unchanged.
            Documents = new ObservableCollection<MergeDocumentItem> { new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS) };
        }

        #region ClaimManagerPresenter Members

        /// <summary>
        /// Fixed kind for this presenter: the Transmittal report flag.
        /// </summary>
        public override GaltavexReportFlag Type { get { return GaltavexReportFlag.Transmittal; } }

        #endregion
        #region PropertyAdjTransmittalView Bindables

        [NotNull]
        public string ClientFile
        {
            get { return EstData.Adm.CoverageLossInfo.Claim; }
        }

        [NotNull]
        public string Client
        {
            get { return EstData.ClaimInfo.AdminInfo.ClientDoc.ClientDesc; }
        }

        [NotNull]
        public string OurFileNum
        {
            // Joins the two parts with a hyphen, e.g. branch 12 and file 345 give "12-345".
            get { return EstData.Adm.BranchNumber + "-" + EstData.Adm.FileNumber; }
        }

        [NotNull]
        public string DateOfLoss { get { return GetDateString(EstData.Adm.DateOfLoss); } }

        [NotNull]
        private string GetDateString([NotNull] XWDateTime date)
        {
            // MinValue means no date and yields an empty string, so an unset loss or referral date
            // shows blank instead of a minimum-date text.
            return date == XWDateTime.MinValue ? string.Empty : date.ToShortDateString();
        }

        [NotNull]
        public string StreetAddress
        {
            get
            {
                // GetPrimary returns whether a primary address exists; without one the street is
                // an empty string, not null.
                return EstData.Client.Addresses.GetPrimary(out var address) ? address.Street : string.Empty;
            }
        }

        [NotNull]
        public string CityStatePostal
        {
            // Does its own primary-address lookup, separate from StreetAddress, with the same
            // empty-string fallback.
            get { return EstData.Client.Addresses.GetPrimary(out var address) ? address.CityStatePostal : string.Empty; }
        }

        [NotNull]
        public string Attention
        {
            // Assumes the client document is a CompanyDoc; any other runtime type makes this cast
            // throw InvalidCastException.
            get { return ((CompanyDoc)EstData.ClaimInfo.AdminInfo.ClientDoc).PrimaryContact; }
        }

        [NotNull]
        public XWDateTime Date
        {
            // While FirstTime is true, today's date in date-only format is returned and the stored
            // PropertyAdjTrans.Date is ignored, even right after the setter has stored a new
            // value.
            get { return _model.FirstTime ? new XWDateTime(DateTime.Today, SaveFormat.Date) : _model.PropertyAdjTrans.Date; }
            set
            {
                _model.PropertyAdjTrans.Date = value;
                // Uses the PROPERTY_DATE constant rather than a literal for the change name.
                OnChange(PROPERTY_DATE);
            }
        }

        [NotNull]
        public string Insured
        {
            get { return EstData.Client.Name; }
        }

        [NotNull]
        public string ReferralDate
        {
            get { return GetDateString(EstData.ClaimInfo.AdminInfo.ReferralDate); }
        }

        /// <summary>
        /// Information, Appraisal and OurFile write the model without calling OnChange, so a change
        /// made from code is not announced to bound controls.
        /// </summary>
        public bool Information
        {
            get { return _model.PropertyAdjTrans.Information; }
            set { _model.PropertyAdjTrans.Information = value; }
        }

        public bool Appraisal
        {
            get { return _model.PropertyAdjTrans.Appraisal; }
            set { _model.PropertyAdjTrans.Appraisal = value; }
        }

        public bool OurFile
        {
            get { return _model.PropertyAdjTrans.OurFile; }
            set { _model.PropertyAdjTrans.OurFile = value; }
        }

        public bool Correspondence
        {
            get { return _model.PropertyAdjTrans.Correspondence; }
            set
            {
                _model.PropertyAdjTrans.Correspondence = value;
                OnChange("Correspondence");
            }
        }

        public bool Estimate
        {
            get { return _model.PropertyAdjTrans.Estimate; }
            set
            {
                _model.PropertyAdjTrans.Estimate = value;
                OnChange("Estimate");
            }
        }

        public bool Inventory
        {
            get { return _model.PropertyAdjTrans.Inventory; }
            set
            {
                _model.PropertyAdjTrans.Inventory = value;
                OnChange("Inventory");
            }
        }

        public bool ISOCS
        {
            get { return _model.PropertyAdjTrans.ISOCS; }
            set
            {
                _model.PropertyAdjTrans.ISOCS = value;
                OnChange("ISOCS");
            }
        }

        public bool FireReport
        {
            get { return _model.PropertyAdjTrans.FireReport; }
            set
            {
                _model.PropertyAdjTrans.FireReport = value;
                OnChange("FireReport");
            }
        }

        public bool Valuation
        {
            get { return _model.PropertyAdjTrans.ValuationWks; }
            set
            {
                _model.PropertyAdjTrans.ValuationWks = value;
                // OnChange receives the presenter name Valuation, not the model field name
                // ValuationWks.
                OnChange("Valuation");
            }
        }

        public bool Photos
        {
            get { return _model.PropertyAdjTrans.Photos; }
            set
            {
                _model.PropertyAdjTrans.Photos = value;
                OnChange("Photos");
            }
        }

        public bool ExpertsReport
        {
            get { return _model.PropertyAdjTrans.ExpertsReport; }
            set
            {
                _model.PropertyAdjTrans.ExpertsReport = value;
                OnChange("ExpertsReport");
            }
        }

        public bool Insurable
        {
            get { return _model.PropertyAdjTrans.Insurable; }
            set
            {
                _model.PropertyAdjTrans.Insurable = value;
                OnChange("Insurable");
            }
        }

        public bool Service
        {
            get { return _model.PropertyAdjTrans.ServiceInvoice; }
            set
            {
                _model.PropertyAdjTrans.ServiceInvoice = value;
                // As with Valuation, the change is named after the presenter property Service, not
                // the model's ServiceInvoice.
                OnChange("Service");
            }
        }
        
        public bool Other1Checked
        {
            get { return _model.PropertyAdjTrans.OtherAtt1Checked; }
            set
            {
                _model.PropertyAdjTrans.OtherAtt1Checked = value;
                OnChange("Other1Checked");
                // Other1Enabled is derived from Other1Checked and has no setter, so its change is
                // announced here too; without it, controls bound to Other1Enabled would keep their
                // old state.
                OnChange("Other1Enabled");
            }
        }

        public bool Other2Checked
        {
            get { return _model.PropertyAdjTrans.OtherAtt2Checked; }
            set
            {
                _model.PropertyAdjTrans.OtherAtt2Checked = value;
                OnChange("Other2Checked");
                // Same pairing as Other1: the derived Other2Enabled is announced alongside the
                // check box.
                OnChange("Other2Enabled");
            }
        }

        [NotNull]
        public string Other1Text
        {
            get { return _model.PropertyAdjTrans.OtherAtt1Text; }
            set
            {
                _model.PropertyAdjTrans.OtherAtt1Text = value;
                OnChange("Other1Text");
            }
        }

        [NotNull]
        public string Other2Text
        {
            get { return _model.PropertyAdjTrans.OtherAtt2Text; }
            set
            {
                _model.PropertyAdjTrans.OtherAtt2Text = value;
                OnChange("Other2Text");
            }
        }
        
        public bool Other1Enabled
        {
            // Mirrors Other1Checked with no state of its own.
            get { return Other1Checked; }
        }

        public bool Other2Enabled
        {
            get { return Other2Checked; }
        }
        
        [NotNull]
        public string RtfCommentsContent
        {
            // Passes the comments text through unchanged in both directions and calls no OnChange.
            get { return _model.PropertyAdjTrans.Comments; }
            set { _model.PropertyAdjTrans.Comments = value; }
        }

        #endregion

        /// <summary>
        /// Both overrides are empty, so saving the merge list or updating the image count has no
        /// effect for this presenter.
        /// </summary>
        public override void SaveMergeDocsList() { }

        public override void UpdateImageCountIfNecessary() { }
    }
}
