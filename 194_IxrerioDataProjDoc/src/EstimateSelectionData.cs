/*
 * Presents one ProjectDoc as a flat, read-only set of values for choosing an estimate,
 * implementing IEstimateSelectionItem. Nearly every property reads the project's Info, Contacts,
 * Prm, Adm or XNetInfo part again on each access, so values follow later changes to the document
 * instead of being copied at construction. Extra is the exception: it lives only in this object.
 * Construction also writes the given instance number into the document's Info, so creating a
 * selection item changes the wrapped ProjectDoc.
 */
using System;
using Core.Sys;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    public class EstimateSelectionData : IEstimateSelectionItem
    {
        /// <summary>
        /// The wrapped document; every forwarding property reads through it, so it must be set
        /// before any of them is used.
        /// </summary>
        private ProjectDoc _projectDoc;
        /// <summary>
        /// Re-read on each access rather than cached, so a replaced Info or client is picked up.
        /// </summary>
        private ProjInfoDoc DocInfo {get{return _projectDoc.Info;}}
        private ClientDoc Client {get{return _projectDoc.Contacts.Client;}}
        
        public EstimateSelectionData(ProjectDoc doc, int instance)
        {
            // Order matters: _projectDoc is assigned first because the Instance setter writes
            // through DocInfo, which dereferences it.
            _projectDoc = doc;
            Instance = instance;
        }

        public int Instance
        {
            // An unset instance in Info reads as 0, so callers cannot tell an unset value from an
            // explicit 0 here.
            get { return DocInfo.Instance ?? 0; }
            private set { DocInfo.Instance = value; }
        }

        /// <summary>
        /// ProjectName and Name both return the project code from Info; ProfileCode and Profile
        /// likewise both return Info's profile code.
        /// </summary>
        public string ProjectName
        {
            get { return Name; }
        }

        public string ProfileCode
        {
            get { return Profile; }
        }

        public string Profile
        { 
            get { return DocInfo.ProfileCode; }
        }

        public string Name
        {
            get { return DocInfo.ProjCode; }
        }

        public ProjectType ProjectType
        {
            get { return DocInfo.ProjType; }
        }

        public LCMChoice LCMType
        {
            get { return _projectDoc.Prm.LaborCostModel; }
        }

        public ProjectStatus ProjectStatus
        {
            get { return DocInfo.Status; }
        }

        /// <summary>
        /// These XWDateTime values, and the ones below, come straight from Info's stored timestamps
        /// with no conversion.
        /// </summary>
        public XWDateTime Created
        {
            get { return DocInfo.DateTimeCreated; }
        }

        public XWDateTime Modified
        {
            get { return DocInfo.DateTimeLastModified; }
        }

        public string User
        {
            get { return DocInfo.User; }
        }

        public string AssignmentName
        {
            get { return DocInfo.AsgnCode; }
        }

        public bool MobileCreateRoofRequest
        {
            get { return DocInfo.MobileCreateRoofRequest; }
        }

        /// <summary>
        /// ProfileCompany, XnID, XnID2 and JobType come from XNetInfo rather than from Info.
        /// </summary>
        public string ProfileCompany
        {
            get { return _projectDoc.XNetInfo.ProfileCompanyCode; }
        }

        public ValuationType ValuationType
        {
            get { return DocInfo.ValuationType; }
        }

        public string XnID
        {
            get { return _projectDoc.XNetInfo.TransactionID; }
        }

        public string XnID2
        {
            get { return _projectDoc.XNetInfo.TransactionID2; }
        }

        /// <summary>
        /// This class does no calculation of its own; it returns the project's
        /// LastCalculatedGrandTotal.
        /// </summary>
        public double GrandTotal
        {
            get { return _projectDoc.LastCalculatedGrandTotal; }
        }
        
        public string Estimator
        {
            get { return _projectDoc.Contacts.Estimator.Name; }
        }

        public int CurrencyID
        {
            get { return DocInfo.Currency; }
        }

        public string ProjectID
        {
            get { return DocInfo.ProjectGUID; }
        }

        public string OrigProjectID
        {
            get { return DocInfo.OrigProjectGUID; }
        }

        public int TotalLineItems
        {
            get { return _projectDoc.TotalLineItems; }
        }

        public int Flags
        {
            get { return DocInfo.Flags; }
        }

        public int CorrectedCount
        {
            get { return DocInfo.CorrectedCnt; }
        }

        public string XactNetAddresses
        {
            get { return DocInfo.XactnetAddr; }
        }

        public string Stamp
        {
            get { return DocInfo.Stamp; }
        }

        public string SmartObject
        {
            get { return DocInfo.SmartObjFilename; }
        }

        public XWDateTime LastAttemptedFeeback
        {
            get { return DocInfo.DateTimeLastAttemptedFeedback; }
        }

         public XWDateTime Archived
        {
            get { return DocInfo.DateTimeLastArchived; }
        }

        public XWDateTime Feedback
        {
            get { return DocInfo.DateTimeLastFeedback; }
        }

        public XWDateTime Download
        {
            get { return DocInfo.DateTimeDownload; }
        }

        public XWDateTime Upload
        {
            get { return DocInfo.DateTimeUpload; }
        }
        
        public XWDateTime Reassigned
        {
            get { return DocInfo.DateTimeReassigned; }
        }

        public XWDateTime AppointmentDate
        {
            get { return _projectDoc.Adm.DateAppointment; }
        }
        
        public string ValuationCode
        {
            get { return DocInfo.AssociatedValuationCode; }
        }

        public string XactInfoCode
        {
            get { return DocInfo.AssociatedXactInfoCode; }
        }

        public string EstimateCode
        {
            get { return DocInfo.AssociatedEstimateCode; }
        }

        public bool IsTest
        {
            get { return DocInfo.TestFlag; }
        }

        /// <summary>
        /// IsAsgn and IsQRAsgn delegate to the methods of the same names on Info.
        /// </summary>
        public bool IsAsgn()
        {
            return DocInfo.IsAsgn();
        }

        public bool IsQRAsgn()
        {
            return DocInfo.IsQRAsgn();
        }

        public ColorEnum LabelColor
        {
            get { return DocInfo.LabelColor; }
        }

        public string CheckedOutBy
        {
            get { return DocInfo.CheckedOutBy; }
        }

        public string CheckedOutDevice
        {
            get { return DocInfo.CheckedOutDevice; }
        }

        /// <summary>
        /// CheckedOutBy, CheckedOutDevice, CheckedOutPlatform and StatusBeforeCheckedOut together
        /// describe the checkout state recorded in Info.
        /// </summary>
        public Platform CheckedOutPlatform
        {
            get { return DocInfo.CheckedOutPlatform; }
        }

        public ProjectStatus StatusBeforeCheckedOut
        {
            get { return DocInfo.StatusBeforeCheckedOut; }
        }

        public XWDateTime LastTimeSynced
        {
            get { return DocInfo.DateTimeLastSynced; }
        }
        
        public Ixrerio.Data.Contact.PhoneDoc PrimaryPhoneNumber
        {
            get
            {
                Ixrerio.Data.Contact.PhoneDoc phone;
                // GetPrimaryPhone reports through its return value whether a primary phone exists;
                // when it returns false the out value is ignored and null is returned, so callers
                // must handle null.
                if (Client.ContactMethods.GetPrimaryPhone(out phone))
                {
                    return phone;
                }
                else
                {
                    return null;
                }
            }
        }
        
        public Ixrerio.Data.Contact.AddressDoc PrimaryAddress
        {
            get
            {
                Ixrerio.Data.Contact.AddressDoc address;
                // Follows the same pattern as PrimaryPhoneNumber: returns null when the client's
                // addresses report no primary address.
                if (Client.Addresses.GetPrimary(out address))
                {
                    return address;
                }
                else
                {
                    return null;
                }
            }
        }
        
        /// <summary>
        /// The checkpoint and current price list names and cultures come from the project's Prm
        /// part, as LCMType does above.
        /// </summary>
        public string CheckPointPriceList
        {
            get { return _projectDoc.Prm.CheckPointPriceList; }
        }

        public string CheckPointPriceListCulture
        {
            get { return _projectDoc.Prm.CheckPointPriceListCulture; }
        }

        public string PriceList
        {
            get { return _projectDoc.Prm.PriceList; }
        }

        public string PriceListCulture
        {
            get { return _projectDoc.Prm.PriceListCulture; }
        }

        public string MobileProjectPath
        {
            get { return DocInfo.MobileProjectPath; }
        }

        public bool ValuationIsSquareFootageUse
        {
            get { return DocInfo.ValuationIsSquareFootageUse; }
        }

        /// <summary>
        /// TOLGroup, TypeOfLossCode and TypeOfLossDescription all read the same TOL object under
        /// Adm.CoverageLossInfo.
        /// </summary>
        public TypeOfLossGroupEnum TOLGroup
        {
            get { return _projectDoc.Adm.CoverageLossInfo.TOL.Group; }
        }

        /// <summary>
        /// Goes through Contacts.Client directly rather than the Client helper, but reaches the
        /// same client object.
        /// </summary>
        public string ClientEmail
        {
            get { return _projectDoc.Contacts.Client.ContactMethods.Email.Address; }
        }

        public string TypeOfLossCode
        {
            get { return _projectDoc.Adm.CoverageLossInfo.TOL.Code; }
        }

        public string TypeOfLossDescription
        {
            get { return _projectDoc.Adm.CoverageLossInfo.TOL.Desc; }
        }

        public MobileUpdateAction MobileUpdateAction
        {
            get
            {
                return DocInfo.MobileUpdateAction;
            } 
        }

        public string ValuationId
        {
            get { return DocInfo.ValuationId; }
        }
        /// <summary>
        /// Description for estimate: insured name.
        /// </summary>
        public string Description
        {
            get
            {
                // The insured name here is the Name of the client contact.
                return Client.Name;
            }
        }

        /// <summary>
        /// The only settable member; its value is held in this object alone and never written to
        /// the ProjectDoc, so it is lost when a new EstimateSelectionData is built for the same
        /// document.
        /// </summary>
        public string Extra { get; set; }
        
        /// <summary>
        /// Collaborate, Unopened, ProgressLock and Notes are Info flags and text, read again on
        /// each access.
        /// </summary>
        public bool Collaborate
        {
            get{return DocInfo.Collaborate;}
        }

        public bool Unopened
        {
            get{return DocInfo.Unopened;}
        }
        
        public bool ProgressLock
        {
            get{return DocInfo.ProgressLock;}
        }

        public string JobType
        {
            get{ return _projectDoc.XNetInfo.RotationTrade;}
        }
        
        public string Notes
        {
            get{return DocInfo.Notes;}
        }
    }
}
