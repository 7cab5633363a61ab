/*
 * Models the GENERAL_LOSS report element as the parent of eight child documents, plus its own
 * RptUpdated flag. Each child property builds its child lazily on first get, passing this report
 * as the parent, and caches it in a private field. Setters never replace the cached object; they
 * copy the incoming value into it through Assign. DestroySubElements clears all eight caches, so
 * the next get builds fresh wrappers. The explicit interface members expose seven of the children
 * through the Jalterel interfaces; OldEnclosures has no interface member and is left out of the
 * schema.
 */
using System;
using Core.Sys;
using System.Xml.XPath;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class GeneralLossRptDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IGeneralLossRptDoc
    {
        /// <summary>
        /// Each explicit interface member returns the concrete property. Reading through the
        /// interface therefore also triggers lazy creation and yields the same cached instance.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.IGLAdminDoc Jalterel.Core.Project.ClaimDoc.IGeneralLossRptDoc.Admin { get { return Admin; } }
        Jalterel.Core.Project.ClaimDoc.IGLCoverageDoc Jalterel.Core.Project.ClaimDoc.IGeneralLossRptDoc.Coverage { get { return Coverage; } }
        Jalterel.Core.Project.ClaimDoc.IEnclosuresDoc Jalterel.Core.Project.ClaimDoc.IGeneralLossRptDoc.Enclosures { get { return Enclosures; } }
        Jalterel.Core.Project.ClaimDoc.IGREnclosuresDoc Jalterel.Core.Project.ClaimDoc.IGeneralLossRptDoc.NewEnclosures { get { return NewEnclosures; } }
        Jalterel.Core.Project.ClaimDoc.IGLNotesDoc Jalterel.Core.Project.ClaimDoc.IGeneralLossRptDoc.Notes { get { return Notes; } }
        Jalterel.Core.Project.ClaimDoc.IGLRecommendDoc Jalterel.Core.Project.ClaimDoc.IGeneralLossRptDoc.Recommend { get { return Recommend; } }
        Jalterel.Core.Project.ClaimDoc.IGLStatementDoc Jalterel.Core.Project.ClaimDoc.IGeneralLossRptDoc.Statement { get { return Statement; } }

        /// <summary>
        /// Internal rather than private, so other code in this assembly can refer to the
        /// GENERAL_LOSS tag.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = (XMLTagStrings.GetTag("GENERAL_LOSS"));
        internal static readonly XMLTag ATTR_UPDATED = (XMLTagStrings.GetTag("RptUpdated"));
        /// <summary>
        /// These are cache fields for the child documents. Each stays null until its property is
        /// first read, and becomes null again after DestroySubElements.
        /// </summary>
        private GLAdminDoc _adminDoc;
        private GLCoverageDoc _coverageDoc;
        private EnclosuresDoc _enclosuresDoc;
        private GLNotesDoc _notesDoc;
        private GLRecommendDoc _recommendDoc;
        private GLStatementDoc _statementDoc;
        private GREnclosuresDoc _newEnclosures;
        private EnclosuresDoc _oldEnclosures;

        /// <summary>
        /// Supplies the element tag to the base class. The other two classes shown here pass their
        /// tag only through the constructor.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return (TAG_NAME); }
        }

        public GeneralLossRptDoc()
            : base(TAG_NAME)
        {
        }

        public GeneralLossRptDoc([NotNull] GeneralLossRptDoc peer)
            : base(peer)
        {
        }

        public GeneralLossRptDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Drops every cached child wrapper, including both the new and old enclosures. A field
        /// missed here would keep a stale wrapper, which the next get would return instead of
        /// building a new one.
        /// </summary>
        protected override void DestroySubElements()
        {
            _adminDoc = null;
            _coverageDoc = null;
            _enclosuresDoc = null;
            _notesDoc = null;
            _recommendDoc = null;
            _statementDoc = null;
            _newEnclosures = null;
            _oldEnclosures = null;
        }

        [NotNull]
        public GLAdminDoc Admin
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                // The first get builds GLAdminDoc with this report as the parent; later gets
                // return that same object. The other child properties follow the same pattern.
                if (_adminDoc == null)
                {
                    _adminDoc = new GLAdminDoc(this);
                }
                return (_adminDoc);
            }
            // The setter goes through the getter, so the child exists before Assign copies the
            // value into it. The cached instance itself is never swapped.
            set { Admin.Assign(value); }
        }

        [NotNull]
        public GLCoverageDoc Coverage
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_coverageDoc == null)
                {
                    _coverageDoc = new GLCoverageDoc(this);
                }
                return (_coverageDoc);
            }
            set { Coverage.Assign(value); }
        }

        /// <summary>
        /// Enclosures and OldEnclosures are both EnclosuresDoc objects built on this report. They
        /// are cached in separate fields, so they are distinct objects.
        /// </summary>
        [NotNull]
        public EnclosuresDoc Enclosures
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_enclosuresDoc == null)
                {
                    _enclosuresDoc = new EnclosuresDoc(this);
                }
                return (_enclosuresDoc);
            }
            set { Enclosures.Assign(value); }
        }

        [NotNull]
        public GLNotesDoc Notes
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_notesDoc == null)
                {
                    _notesDoc = new GLNotesDoc(this);
                }
                return (_notesDoc);
            }
            set { Notes.Assign(value); }
        }

        [NotNull]
        public GLRecommendDoc Recommend
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_recommendDoc == null)
                {
                    _recommendDoc = new GLRecommendDoc(this);
                }
                return (_recommendDoc);
            }
            set { Recommend.Assign(value); }
        }

        [NotNull]
        public GLStatementDoc Statement
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_statementDoc == null)
                {
                    _statementDoc = new GLStatementDoc(this);
                }
                return (_statementDoc);
            }
            set { Statement.Assign(value); }
        }

        /// <summary>
        /// Backed by GREnclosuresDoc and exposed through the interface as NewEnclosures.
        /// </summary>
        [NotNull]
        public GREnclosuresDoc NewEnclosures
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_newEnclosures == null)
                {
                    _newEnclosures = new GREnclosuresDoc(this);
                }
                return (_newEnclosures);
            }
            set { NewEnclosures.Assign(value); }
        }

        [NotNull]
        public EnclosuresDoc OldEnclosures
        {
            // Excluded from the schema, and, unlike the other children, it has no interface
            // member.
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                if (_oldEnclosures == null)
                {
                    _oldEnclosures = new EnclosuresDoc(this);
                }
                return (_oldEnclosures);
            }
            set { OldEnclosures.Assign(value); }
        }

        /// <summary>
        /// A boolean attribute on the GENERAL_LOSS element itself, not on a child.
        /// </summary>
        public bool ReportUpdated
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadBool(ATTR_UPDATED)); }
            set { base.Write(ATTR_UPDATED, value); }
        }
    }
}
