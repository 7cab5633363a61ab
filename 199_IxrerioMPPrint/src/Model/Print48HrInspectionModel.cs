/*
 * Builds an editable 48-hour inspection form from an estimate and writes the edits back. The
 * constructor fills read-only header fields (insured, claim, adjuster, estimator, dates) from the
 * estimate's admin data and contacts. It fills the editable fields from the estimate's
 * Forty8HrInspectionDoc. Save copies only the editable fields back into that in-memory document,
 * so it has to run before UpdateEstData, which sends the whole EstimateDoc asynchronously. The
 * emergency crew dispatch moment is split into separate date and time values on load and merged
 * again on save.
 */
using System;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.Windows;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions.Contact;
using Core.Sys.NoRes;

namespace Ixrerio.MP.Print.Model
{
    public class Print48HrInspectionModel : IModel
    {
        public string AdditionalComments { get; set; }
        public string Adjuster { get; private set; }
        public string CauseOfDamage { get; set; }
        public string ClaimNumber { get; private set; }
        public string DamageType { get; private set; }
        public string DateAssngRec { get; private set; }
        public XWDateTime DateEmergencyCrewDispatched { get; set; }
        public string DateEntered { get; private set; }
        public string DateInspected { get; private set; }
        public string DateInsuredContacted { get; private set; }
        public string DateOfLoss { get; private set; }
        public string EmergencyServices { get; set; }
        public EstData EstData { get; private set; }
        public string Estimator { get; private set; }
        public string Insured { get; private set; }
        public ButtonListModel LeftButtonList { get; private set; }
        public string PhoneNumber { get; private set; }
        public string PreExistingDamage { get; set; }
        public bool Printing { get; set; }
        public string Quantum { get; set; }
        public string ResultingContents { get; set; }
        public string ResultingStructural { get; set; }
        public ButtonListModel RightButtonList { get; private set; }
        public XWDateTime TimeEmergencyCrewDispatched { get; set; }

        public Print48HrInspectionModel(EstData estData)
        {
            EstData = estData;
            PopulateForm();
            LeftButtonList = new ButtonListModel();
            RightButtonList = new ButtonListModel();
        }

        /// <summary>
        /// Turns an admin date into display text: "N/A" when the value is empty, otherwise
        /// month/day/year, with the culture's short time appended only when the value stores a
        /// time. The "/" in the custom format is the culture's date separator, so the output
        /// follows the current culture.
        /// </summary>
        private static string GetDateTimeString(XWDateTime dt)
        {
            if (dt.IsEmpty)
                return "N/A";

            string dateString = dt.DateTime.ToString("MM/dd/yyyy");
            if (dt.SavesTime)
                dateString = dateString + " " + dt.DateTime.ToString("t");
            
            return dateString;
        }

        private void PopulateForm()
        {
            AdmDoc admDoc = EstData.EstimateDoc.Adm;
            Forty8HrInspection inspectionDoc = EstData.EstimateDoc.Forty8HrInspectionDoc;
            
            Insured = EstData.EstimateDoc.Contacts.Client.Name;
            ClaimNumber = admDoc.CoverageLossInfo.Claim;
            Adjuster = EstData.EstimateDoc.Contacts.ClaimRep.Name;
            DamageType = admDoc.CoverageLossInfo.TOLDesc;
            Estimator = EstData.EstimateDoc.Contacts.Estimator.Name;
            IPhoneDoc phoneDoc;
            // PhoneNumber stays null when the estimator has no primary phone.
            if (EstData.EstimateDoc.Contacts.Estimator.ContactMethods.GetPrimaryPhone(out phoneDoc))
                PhoneNumber = phoneDoc.GetFullPhoneNumber(RS.CONTACT_EXT_, false);
            DateOfLoss = GetDateTimeString(admDoc.DateOfLoss);
            DateAssngRec = GetDateTimeString(admDoc.DateReceived);
            DateInsuredContacted = GetDateTimeString(admDoc.DateContacted);
            DateInspected = GetDateTimeString(admDoc.DateInspected);
            DateEntered = GetDateTimeString(admDoc.DateEntered);
            var emRespDate = inspectionDoc.DateTimeEmCrewDispatched;
            // A value with zero ticks counts as unset. The time copy keeps hour, minute and second
            // only when the stored value saves a time, and keeps its time-zone format. Otherwise
            // the copy is a date-only value, which Save reads as "no time entered".
            if (emRespDate.Ticks > 0)
            {
                DateEmergencyCrewDispatched = emRespDate;
                TimeEmergencyCrewDispatched = emRespDate.SavesTime
                    ? new XWDateTime(emRespDate.Year, emRespDate.Month, emRespDate.Day, emRespDate.Hour, emRespDate.Minute,
                        emRespDate.Second, emRespDate.SavesTimeZone ? SaveFormat.TimeZone : SaveFormat.DateTime)
                    : new XWDateTime(emRespDate.Year, emRespDate.Month, emRespDate.Day);
            }
            else
            {
                // Null here, rather than an empty value, is what Save tests first before writing
                // an empty dispatch value back.
                DateEmergencyCrewDispatched = null;
                TimeEmergencyCrewDispatched = new XWDateTime();
            }
            EmergencyServices = inspectionDoc.EmergencyServices;
            CauseOfDamage = inspectionDoc.CauseOfDamage;
            ResultingStructural = inspectionDoc.StructuralDamage;
            ResultingContents = inspectionDoc.ContentsDamage;
            PreExistingDamage = inspectionDoc.PreExistingDamage;
            Quantum = inspectionDoc.Quantum;
            AdditionalComments = inspectionDoc.AdditionalComments;
        }

        public void Save()
        {
            Save(EstData);
        }
        private void Save(EstData estData)
        {
            var form = estData.EstimateDoc.Forty8HrInspectionDoc;
            // With no date, an empty value is stored whatever the time says. With a date but no
            // saved time, the date is stored as it is. Otherwise the date's year, month and day
            // are combined with the time's hour, minute, second and save format, so editing only
            // the time still changes the stored moment.
            if (DateEmergencyCrewDispatched != null && !DateEmergencyCrewDispatched.IsEmpty)
            {
                if (!TimeEmergencyCrewDispatched.SavesTime)
                    form.DateTimeEmCrewDispatched = DateEmergencyCrewDispatched;
                else form.DateTimeEmCrewDispatched =
                        new XWDateTime(DateEmergencyCrewDispatched.Year, DateEmergencyCrewDispatched.Month,
                            DateEmergencyCrewDispatched.Day, TimeEmergencyCrewDispatched.Hour,
                            TimeEmergencyCrewDispatched.Minute,
                            TimeEmergencyCrewDispatched.Second, TimeEmergencyCrewDispatched.SaveFormat);
            }
            else
            {
                form.DateTimeEmCrewDispatched = new XWDateTime();
            }

            // The header fields have private setters and are never written back; only these
            // inspection fields reach the document.
            form.EmergencyServices = EmergencyServices;
            form.CauseOfDamage = CauseOfDamage;
            form.StructuralDamage = ResultingStructural;
            form.ContentsDamage = ResultingContents;
            form.PreExistingDamage = PreExistingDamage;
            form.Quantum = Quantum;
            form.AdditionalComments = AdditionalComments;
        }

        /// <summary>
        /// Sends the estimate document through the estimate table, keyed by its profile and project
        /// codes, and onComplete receives the bool result. Call Save first, or the form's edits are
        /// not in the document that is sent.
        /// </summary>
        public void UpdateEstData(Action<bool> onComplete)
        {
            EstData.Xm8State.Xm8Tables.Estimate.UpdateDocAsync(EstData.Xm8State, EstData.EstimateDoc.Info.ProfileCode,
                EstData.EstimateDoc.Info.ProjCode, EstData.EstimateDoc, onComplete);
        }
    }
}
