/*
 * Holds the create-project data for a project. It declares attribute tags for identifiers, insured
 * and loss details, and claim rep values, and owns child ClaimRepDoc and ProjectDoc documents.
 * Both children are built on first access, cached in fields, and reset by DestroySubElements.
 * CheckConvert leads to UpdateToCurrentVersion, where the stored docVersion decides how the old
 * flat claimrepName, claimrepPhone and claimrepEmail attributes move into ClaimRepDoc. The version
 * is then written as 4, and an existing ProjectDoc child is updated in turn.
 */
using System;
using Core.Data.SollaTro;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data.SollaTro
{
    /// <summary>
    /// The info for the project created through xact contents
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class ProjectInfoDoc : XactDoc
    {
        #region Tag Definitions

        /// <summary>
        /// The tag for the element header
        /// </summary>
        public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COLLAB_CREATE_PROJECT");

        private static readonly XMLTag ATTR_ORIG_ASSIGN_ID = XMLTagStrings.GetTag("origAssignId");
        private static readonly XMLTag ATTR_ASSIGN_ID = XMLTagStrings.GetTag("assignId");
        private static readonly XMLTag ATTR_CARRIER_ASSIGN_ID = XMLTagStrings.GetTag("carrierAssignId");
        private static readonly XMLTag ATTR_IXRERIO_VERSION = XMLTagStrings.GetTag("xm8Version");
        private static readonly XMLTag ATTR_CREATION_DATE = XMLTagStrings.GetTag("creationDate");
        private static readonly XMLTag ATTR_PROFILE = XMLTagStrings.GetTag("profile");
        private static readonly XMLTag ATTR_CLAIM_NUM = XMLTagStrings.GetTag("claimNum");
        private static readonly XMLTag ATTR_POLICY_NUM = XMLTagStrings.GetTag("policyNum");
        private static readonly XMLTag ATTR_INSURED_NAME = XMLTagStrings.GetTag("insuredName");
        private static readonly XMLTag ATTR_INSURED_EMAIL = XMLTagStrings.GetTag("insuredEmail");
        private static readonly XMLTag ATTR_INSURED_STREET = XMLTagStrings.GetTag("insuredStreet");
        private static readonly XMLTag ATTR_INSURED_CITY = XMLTagStrings.GetTag("insuredCity");
        private static readonly XMLTag ATTR_INSURED_STATE = XMLTagStrings.GetTag("insuredState");
        private static readonly XMLTag ATTR_INSURED_ZIP = XMLTagStrings.GetTag("insuredZip");
        private static readonly XMLTag ATTR_INSURED_COUNTRY = XMLTagStrings.GetTag("insuredCountry");
        private static readonly XMLTag ATTR_INSURED_PHONE = XMLTagStrings.GetTag("insuredPhone");
        private static readonly XMLTag ATTR_DATE_OF_LOSS = XMLTagStrings.GetTag("dateOfLoss");
        private static readonly XMLTag ATTR_TYPE_OF_LOSS = XMLTagStrings.GetTag("typeOLoss");
        private static readonly XMLTag ATTR_CLAIMREP_NAME = XMLTagStrings.GetTag("claimrepName");
        private static readonly XMLTag ATTR_CLAIMREP_PHONE = XMLTagStrings.GetTag("claimrepPhone");
        private static readonly XMLTag ATTR_CLAIMREP_EMAIL = XMLTagStrings.GetTag("claimrepEmail");
        private static readonly XMLTag ATTR_EMAIL_CONTENT = XMLTagStrings.GetTag("emailContent");
        private static readonly XMLTag ATTR_CC_ADJUSTER = XMLTagStrings.GetTag("ccAdjuster");

        #endregion

        #region Internal Data Members

        /// <summary>
        /// Caches for children built lazily by the ClaimRepDoc and ProjectDoc getters.
        /// </summary>
        private ClaimRepDoc _claimRepDoc;
        private ProjectDoc _projectDoc;

        #endregion
        /// <summary>
        /// Constructor for ProjectInfoDoc
        /// </summary>
        /// <param name="parent">the parent document</param>
        public ProjectInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// ProjectDoc's ProjectInfo getter passes true only when no info element exists yet. That
        /// way a newly created info document starts at version 4 and takes the no-migration branch
        /// of UpdateToCurrentVersion.
        /// </summary>
        internal ProjectInfoDoc([NotNull] XactDoc parent, bool setVersion)
            : base(parent, TAG_NAME)
        {
            if (setVersion)
            {
                // Uses the docVersion tag defined on ProjectDoc, so both classes keep their
                // version under the same attribute name.
                Write(ProjectDoc.ATTR_DOC_VERSION, 4);
            }
        }

        #region XactDoc Overrides
        /// <inheritdoc />
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Schema method access to the DocVersion
        /// </summary>
        public int DocVersion
        {
            // Read straight from the docVersion attribute. Only the values 0 to 4 match a case in
            // UpdateToCurrentVersion.
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return ReadInt(ProjectDoc.ATTR_DOC_VERSION); }
        }

        /// <summary>
        /// Claim Rep for the project
        /// </summary>
        [CanBeNull]
        public string OldClaimRepName
        {
            // Legacy flat claim-rep attribute. Both migration methods copy its value into
            // ClaimRepDoc and then write null to it.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.String, Use = SchemaUsage.Required, RequiresReview = true)]
            get { return ReadString(ATTR_CLAIMREP_NAME); }
            set { Write(ATTR_CLAIMREP_NAME, value); }
        }

        /// <summary>
        /// Claim Rep phone number
        /// </summary>
        [CanBeNull]
        public string OldClaimRepPhone
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.String, Use = SchemaUsage.Required, RequiresReview = true)]
            get { return ReadString(ATTR_CLAIMREP_PHONE); }
            set { Write(ATTR_CLAIMREP_PHONE, value); }
        }

        /// <summary>
        /// Claim Rep email address
        /// </summary>
        [CanBeNull]
        public string OldClaimRepEmail
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.String, Use = SchemaUsage.Required, RequiresReview = true)]
            get { return ReadString(ATTR_CLAIMREP_EMAIL); }
            set { Write(ATTR_CLAIMREP_EMAIL, value); }
        }

        /// <summary>
        /// The claim rep document file
        /// </summary>
        [NotNull]
        public ClaimRepDoc ClaimRepDoc
        {
            // Built with this document as its parent on first access and then cached. The
            // migration methods reach it through this getter, so the child exists after either of
            // them has run.
            [SchemaMethod(SchemaType = SchemaType.ChildElement, Recurrance = Recurrance.ExactlyOne, RequiresReview = true)]
            get { return _claimRepDoc ?? (_claimRepDoc = new ClaimRepDoc(this)); }
        }

        /// <summary>
        /// Reference the same project doc as that used in XC.  Can't copy/link, so we need to pass around the same doc
        /// </summary>
        [NotNull]
        public ProjectDoc ProjectDoc
        {
            [SchemaMethod(SchemaType = SchemaType.ChildElement, Recurrance = Recurrance.ExactlyOne, RequiresReview = true)]
            get
            {
                if (_projectDoc == null)
                {
                    // If no project child element exists yet, the new ProjectDoc gets a version 4
                    // stamp. If one exists, it is built without a stamp, so its stored docVersion
                    // stays as it is for its own update.
                    if (ReadXMLElement(ProjectDoc.TAG_NAME) == null)
                    {
                        _projectDoc = new ProjectDoc(this, true);
                    }
                    else
                    {
                        _projectDoc = new ProjectDoc(this);
                    }
                }
                return _projectDoc;
            }
        }

        /// <summary>
        /// Whether or not a ProjectDoc already exists in the info doc.
        /// </summary>
        public bool HasProjectDoc
        {
            // Checks the cache and then the XML, so asking never creates the child the way the
            // ProjectDoc getter does.
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return _projectDoc != null || ReadXMLElement(ProjectDoc.TAG_NAME) != null;  }
        }

        #endregion

        #region Overrides
        /// <inheritdoc/>
        protected override void DestroySubElements()
        {
            // Clearing these caches makes the next getter access build fresh child objects.
            _companyHeaderDoc = null;
            _claimRepDoc = null;
            _projectDoc = null;
        }

        /// <inheritdoc />
        protected override bool CheckConvert()
        {
            // The result of the version update is what CheckConvert reports.
            return UpdateToCurrentVersion();
        }
        #endregion

        #region Version Updates

        /// <summary>
        /// Brings the document and its project doc up to the current version.
        /// </summary>
        public bool UpdateToCurrentVersion()
        {
            bool result = false;
            // Example: version 1 moves all three flat values, writes 4, and then returns the
            // ProjectDoc child's update result if that child exists. Version 3 only fills blank
            // ClaimRepDoc fields. Version 4 passes straight through. Any other value, such as 5,
            // matches no case, keeps result false and skips the ProjectDoc update.
            switch (DocVersion)
            {
                case 0:
                case 1:
                case 2:
                    result = UpdateToV4FromV0ThroughV2();
                    // The new version is written only after the migration body has finished.
                    Write(ProjectDoc.ATTR_DOC_VERSION, 4);
                    break;
                case 3:
                    result = UpdateToV4CurrentVersionFromV3();
                    Write(ProjectDoc.ATTR_DOC_VERSION, 4);
                    break;
                case 4:
                    result = true;
                    break;
            }

            // HasProjectDoc is checked so that asking does not create an empty child. ProjectDoc's
            // update in turn updates its own ProjectInfo, and that chain stops at the first info
            // element that has no project child.
            if (result && HasProjectDoc)
            {
                result = ProjectDoc.UpdateToCurrentVersion();
            }
            return result;
        }

        /// <summary>
        /// For versions 0 to 2 each flat value is copied over without any check, replacing whatever
        /// ClaimRepDoc already held.
        /// </summary>
        private bool UpdateToV4FromV0ThroughV2()
        {
            ClaimRepDoc claimRep = ClaimRepDoc;
            claimRep.Email = OldClaimRepEmail;
            // Each old attribute is cleared only after its value has been copied. Clearing it
            // first would copy null, which the ClaimRepDoc setter stores as an empty string.
            OldClaimRepEmail = null;
            claimRep.Name = OldClaimRepName;
            OldClaimRepName = null;
            claimRep.Phone = OldClaimRepPhone;
            OldClaimRepPhone = null;
            return true;
        }

        /// <summary>
        /// Version 3 data may already have claim rep values in the child, so a flat value only
        /// fills a child field that is null or empty. A stored name stays, while an empty phone
        /// takes the old phone value. The flat attributes are cleared in every case.
        /// </summary>
        private bool UpdateToV4CurrentVersionFromV3()
        {
            ClaimRepDoc claimRep = ClaimRepDoc;
            if (string.IsNullOrEmpty(claimRep.Email))
            {
                claimRep.Email = OldClaimRepEmail;
            }
            OldClaimRepEmail = null;
            if (string.IsNullOrEmpty(claimRep.Name))
            {
                claimRep.Name = OldClaimRepName;
            }
            OldClaimRepName = null;
            if (string.IsNullOrEmpty(claimRep.Phone))
            {
                claimRep.Phone = OldClaimRepPhone;
            }
            OldClaimRepPhone = null;
            return true;
        }

        #endregion
    }
}
