/*
 * Billing transaction for an estimate. It adds project identity, claim, estimate name, profile,
 * version, instance and environment attributes to the base transaction. The static factories
 * create a new document, stamp the base details with their transaction type, then copy the
 * estimate fields through FillEstimateDetails; the duplicate factory also records the source
 * profile and name. UpdateTransaction later refreshes profile, estimate name and claim from an
 * edited estimate, but only for the same project. Each property reads or writes one optional XML
 * attribute through the base document.
 */
using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    public class EstimateTransactionalBillingDoc : TransactionalBillingDoc
    {
        private static readonly XMLTag ATTR_GUID = XMLTagStrings.GetTag("projectGuid");
        private static readonly XMLTag ATTR_MFN = XMLTagStrings.GetTag("mfn");
        private static readonly XMLTag ATTR_CLAIMNUM = XMLTagStrings.GetTag("claimNum");
        private static readonly XMLTag ATTR_ESTIMATE_NAME = XMLTagStrings.GetTag("estimateName");
        private static readonly XMLTag ATTR_PROFILE = XMLTagStrings.GetTag("profile");
        private static readonly XMLTag ATTR_OLD_ESTIMATE_NAME = XMLTagStrings.GetTag("oldEstimateName");
        private static readonly XMLTag ATTR_OLD_PROFILE = XMLTagStrings.GetTag("oldProfile");
        private static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");
        private static readonly XMLTag ATTR_XN_ENVIRONMENT = XMLTagStrings.GetTag("xnEnv");
        private static readonly XMLTag ATTR_ASSIGNMENT = XMLTagStrings.GetTag("assignment");
        private static readonly XMLTag ATTR_INSTANCE = XMLTagStrings.GetTag("instance");

        public EstimateTransactionalBillingDoc() : base()
        {
        }

        /// <summary>
        /// The copy constructor
        /// </summary>
        /// <param name="peer"></param>
        public EstimateTransactionalBillingDoc(EstimateTransactionalBillingDoc peer) : base(peer)
        {
        }

        /// <summary>
        /// Create an Add Transaction XML message
        /// </summary>
        /// <param name="estimate"></param>
        public static TransactionalBillingDoc CreateEstimateAddTransaction(int instance, string keycode, long xid, string xnEnvironment, EstimateDoc estimate)
        {
            EstimateTransactionalBillingDoc doc = new EstimateTransactionalBillingDoc();
            // The Add, Delete and Report factories are identical except for the TransactionType
            // passed here.
            doc.FillBaseTransactionDetails(TransactionType.EstimateAdd, keycode, xid);
            doc.FillEstimateDetails(instance, estimate, xnEnvironment);
            return doc;
        }

        /// <summary>
        /// Create a Delete transaction XML message
        /// </summary>
        /// <param name="estimate"></param>
        public static TransactionalBillingDoc CreateEstimateDeleteTransaction(int instance, string keycode, long xid, string xnEnvironment, EstimateDoc estimate)
        {
            EstimateTransactionalBillingDoc doc = new EstimateTransactionalBillingDoc();
            doc.FillBaseTransactionDetails(TransactionType.EstimateDelete, keycode, xid);
            doc.FillEstimateDetails(instance, estimate, xnEnvironment);
            return doc;
        }

        /// <summary>
        /// Create a duplicate transaction XML Message
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="keycode"></param>
        /// <param name="xid"></param>
        /// <param name="xnEnvironment"></param>
        /// <param name="estimate"></param>
        /// <param name="oldProfile"></param>
        /// <param name="oldName"></param>
        /// <returns></returns>
        public static TransactionalBillingDoc CreateEstimateDuplicateTransaction(int instance, string keycode, long xid, string xnEnvironment, EstimateDoc estimate, string oldProfile, string oldName)
        {
            EstimateTransactionalBillingDoc doc = new EstimateTransactionalBillingDoc();
            doc.FillBaseTransactionDetails(TransactionType.EstimateDuplicate, keycode, xid);
            doc.FillEstimateDetails(instance, estimate, xnEnvironment);
            // Written after the common fill. No other factory in this class sets these two
            // attributes.
            doc.ProfileDuplicatedFrom = oldProfile;
            doc.EstimateNameDuplicatedFrom = oldName;
            return doc;
        }

        public static TransactionalBillingDoc CreateReportTransaction(int instance, string keycode, long xid, string xnEnvironment, EstimateDoc estData)
        {
            EstimateTransactionalBillingDoc doc = new EstimateTransactionalBillingDoc();
            doc.FillBaseTransactionDetails(TransactionType.Report, keycode, xid);
            doc.FillEstimateDetails(instance, estData, xnEnvironment);
            return doc;
        }

        /// <summary>
        /// Gives the same result as the copy constructor, and unlike the factories it returns the
        /// derived type.
        /// </summary>
        public static EstimateTransactionalBillingDoc LoadFromExistingEstimateTransaction(EstimateTransactionalBillingDoc doc)
        {
            EstimateTransactionalBillingDoc newDoc = new EstimateTransactionalBillingDoc(doc);
            return newDoc;
        }

        /// <summary>
        /// Update an already existing estimate transaction
        /// </summary>
        /// <param name="estimate"></param>
        public virtual void UpdateTransaction(EstimateDoc estimate)
        {
            // Updates only when the estimate has no project GUID or its GUID equals the stored
            // one. With stored GUID A and estimate GUID B nothing changes and no error is raised.
            // GUID, Mfn, version, instance, environment and assignment are never touched here.
            if (string.IsNullOrEmpty(estimate.Info.ProjectGUID) || this.ProjectGuid == estimate.Info.ProjectGUID)
            {
                ProjInfoDoc projInfo = estimate.Info;

                Profile = projInfo.ProfileCode;
                EstimateName = projInfo.ProjCode;
                ClaimNum = estimate.Adm.CoverageLossInfo.Claim;
            }
        }

        /// <summary>
        /// The common code for both the Add Estimate and Delete Estimate messages
        /// </summary>
        /// <param name="estimate"></param>
        protected void FillEstimateDetails(int instance, EstimateDoc estimate, string xnEnvironment)
        {
            // Used by every factory here and by the aerial factories, always after
            // FillBaseTransactionDetails. It writes every attribute of this class except the two
            // duplicated-from ones.
            ProjInfoDoc projInfo = estimate.Info;
            ProjectGuid = projInfo.ProjectGUID;
            Profile = projInfo.ProfileCode;
            ClaimNum = estimate.Adm.CoverageLossInfo.Claim;
            // Mfn stores the same TransactionID that decides Assignment below, so an empty Mfn
            // always comes with Assignment false.
            Mfn = estimate.XNetInfo.TransactionID;
            //estimate.XNetInfo will have a TransactionID when the estimate is an assignment
            this.Assignment = !string.IsNullOrEmpty(estimate.XNetInfo.TransactionID);
            Instance = instance;
            EstimateName = projInfo.ProjCode;
            Version = projInfo.Version;
            XnEnvironment = xnEnvironment;
        }

        #region Public Properties

        /// <summary>
        /// Copied from the project's GUID, and UpdateTransaction compares against it to decide
        /// whether an edit belongs to this transaction.
        /// </summary>
        public string ProjectGuid
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
            Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_GUID); }
            set { Write(ATTR_GUID, value); }
        }

        public string Mfn
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
            Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_MFN); }
            set { Write(ATTR_MFN, value); }
        }


        /// <summary>
        /// The schema allows at most 30 characters. It is written from the estimate's claim by both
        /// FillEstimateDetails and UpdateTransaction.
        /// </summary>
        public string ClaimNum
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, MaxLength = 30,
            Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_CLAIMNUM); }
            set { Write(ATTR_CLAIMNUM, value); }
        }

        /// <summary>
        /// The schema allows at most 20 characters. It is taken from the project's ProjCode and
        /// refreshed by UpdateTransaction.
        /// </summary>
        public string EstimateName
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, MaxLength = 20,
            Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_ESTIMATE_NAME); }
            set { Write(ATTR_ESTIMATE_NAME, value); }
        }

        /// <summary>
        /// The project's profile code, refreshed by UpdateTransaction.
        /// </summary>
        public string Profile
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
            Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_PROFILE); }
            set { Write(ATTR_PROFILE, value); }
        }

        public string Version
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
            Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_VERSION); }
            set { Write(ATTR_VERSION, value); }
        }

        /// <summary>
        /// The environment string passed into every factory and written unchanged.
        /// </summary>
        public string XnEnvironment
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
            Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_XN_ENVIRONMENT); }
            set { Write(ATTR_XN_ENVIRONMENT, value); }
        }

        /// <summary>
        /// An xbool attribute that is true when the estimate carries a non-empty transaction ID.
        /// </summary>
        public bool Assignment
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
            Use = SchemaUsage.optional)]
            get { return ReadBool(ATTR_ASSIGNMENT); }
            set { Write(ATTR_ASSIGNMENT, value); }
        }

        /// <summary>
        /// The caller-supplied instance number, stored as given.
        /// </summary>
        public int Instance
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer,
            Use = SchemaUsage.optional)]
            get { return ReadInt(ATTR_INSTANCE); }
            set { Write(ATTR_INSTANCE, value); }
        }

        //these two attributes are added for transactions of a 
        //duplicated estimate, for correct billing to figure out what the source
        //estimate is -- parameters of "original" estimate are stored in these two attributes:
        protected string EstimateNameDuplicatedFrom
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
            Use = SchemaUsage.optional, MaxLength = 20)]
            get { return ReadString(ATTR_OLD_ESTIMATE_NAME); }
            set { Write(ATTR_OLD_ESTIMATE_NAME, value); }
        }

        /// <summary>
        /// Protected, so only this class and its subclasses can read these back, and only the
        /// duplicate factory writes them.
        /// </summary>
        protected string ProfileDuplicatedFrom
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
            Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_OLD_PROFILE); }
            set { Write(ATTR_OLD_PROFILE, value); }
        }
        #endregion // Public Properties
    }
}
