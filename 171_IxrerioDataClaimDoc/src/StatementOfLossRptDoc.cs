/*
 * Holds a statement-of-loss report element with three attributes (amt, desc, due) and five child
 * coverage elements: A, B, C, D and Other. The attributes are read and written through the base
 * XactDoc helpers, keyed by the static XMLTag fields. Each child is created on the first read of
 * its property and kept in a private field. Setters pass the incoming value to that kept child's
 * Assign, and DestroySubElements empties all five fields. There are three constructors: a
 * standalone element named TAG_NAME, a copy of a peer, or a child under a parent.
 */
namespace Ixrerio.Data.ClaimDoc
{
    using Core.Sys;

    [ClassCertified(NoMonetaryCalculations = true)]
    public class StatementOfLossRptDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IStatementOfLossRptDoc
    {
        /// <summary>
        /// These explicit interface members return the same children as the public properties.
        /// Reading A through the interface therefore also creates and keeps the child. D is exposed
        /// as the ISOLCoverageDDoc type because its field holds a SOLCoverageDDoc.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.ISOLCoverageDoc Jalterel.Core.Project.ClaimDoc.IStatementOfLossRptDoc.A { get { return A; } }
        Jalterel.Core.Project.ClaimDoc.ISOLCoverageDoc Jalterel.Core.Project.ClaimDoc.IStatementOfLossRptDoc.B { get { return B; } }
        Jalterel.Core.Project.ClaimDoc.ISOLCoverageDoc Jalterel.Core.Project.ClaimDoc.IStatementOfLossRptDoc.C { get { return C; } }
        Jalterel.Core.Project.ClaimDoc.ISOLCoverageDDoc Jalterel.Core.Project.ClaimDoc.IStatementOfLossRptDoc.D { get { return D; } }
        Jalterel.Core.Project.ClaimDoc.ISOLCoverageDoc Jalterel.Core.Project.ClaimDoc.IStatementOfLossRptDoc.Other { get { return Other; } }

        /// <summary>
        /// Element names for the five children. Each one is passed, with this document as parent,
        /// to the child constructor the first time its getter runs.
        /// </summary>
        internal const string TAG_A = "A";
        internal const string TAG_B = "B";
        internal const string TAG_C = "C";
        internal const string TAG_D = "D";
        internal const string TAG_OTHER = "OTHER";

        /// <summary>
        /// Each field stays null until its getter first runs, and becomes null again after
        /// DestroySubElements.
        /// </summary>
        private SOLCoverageDoc _aDoc;
        private SOLCoverageDoc _bDoc;
        private SOLCoverageDoc _cDoc;
        private SOLCoverageDDoc _dDoc;
        private SOLCoverageDoc _otherDoc;

        // Tags
        //<ELEMENT3 NAME="TAG_NAME" VAL="STATEMENT_LOSS" TAG="ATTR">
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("STATEMENT_LOSS");

        //<ELEMENT3 NAME="ATTR_AMOUNT" VAL="amt" TAG="ATTR">amt (Amount)</ELEMENT3>
        internal static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amt");

        //<ELEMENT3 NAME="ATTR_DESC" VAL="desc" TAG="ATTR">desc (Description)</ELEMENT3>
        internal static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");

        //<ELEMENT3 NAME="ATTR_DUE" VAL="due" TAG="ATTR">due (DueInsured)</ELEMENT3>
        internal static readonly XMLTag ATTR_DUE = XMLTagStrings.GetTag("due");

        /// <summary>
        /// Standalone element named TAG_NAME, the same tag that EleTag reports.
        /// </summary>
        public StatementOfLossRptDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// The base builds this object from the peer. The child fields here start null, so the
        /// children are built on first access.
        /// </summary>
        public StatementOfLossRptDoc([NotNull] StatementOfLossRptDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Creates the element under parent, named TAG_NAME.
        /// </summary>
        public StatementOfLossRptDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Dropping every child reference makes the next getter call build a new child, so no
        /// instance held from before the reset is handed out.
        /// </summary>
        protected override void DestroySubElements()
        {
            _aDoc = null;
            _bDoc = null;
            _cDoc = null;
            _dDoc = null;
            _otherDoc = null;
        }

        [NotNull]
        public SOLCoverageDoc A
        {
            [SchemaMethod(SchemaType = SchemaType.Element, SchemaNameOverride = TAG_A,
                  Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                // Created on first read and the same object returned afterwards, so the getter
                // never yields null, matching the NotNull mark.
                if (_aDoc == null)
                {
                    _aDoc = new SOLCoverageDoc(this, TAG_A);
                }
                return _aDoc;
            }
            set
            {
                // The value goes through the getter, so the child is created if missing, and then
                // its Assign takes the value. The _aDoc field keeps the same instance instead of
                // being replaced by value.
                A.Assign(value);
            }
        }

        public double Amount
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
                  Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                // Stored as the amt attribute. Read and Write are base helpers keyed by the
                // XMLTag.
                return ReadDouble(ATTR_AMOUNT);
            }
            set
            {
                Write(ATTR_AMOUNT, value);
            }
        }

        [NotNull]
        public SOLCoverageDoc B
        {
            [SchemaMethod(SchemaType = SchemaType.Element, SchemaNameOverride = TAG_B,
                  Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_bDoc == null)
                {
                    _bDoc = new SOLCoverageDoc(this, TAG_B);
                }
                return _bDoc;
            }
            set
            {
                B.Assign(value);
            }
        }

        [NotNull]
        public SOLCoverageDoc C
        {
            [SchemaMethod(SchemaType = SchemaType.Element, SchemaNameOverride = TAG_C,
                  Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_cDoc == null)
                {
                    _cDoc = new SOLCoverageDoc(this, TAG_C);
                }
                return _cDoc;
            }
            set
            {
                C.Assign(value);
            }
        }

        [NotNull]
        public SOLCoverageDDoc D
        {
            [SchemaMethod(SchemaType = SchemaType.Element, SchemaNameOverride = TAG_D,
                  Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_dDoc == null)
                {
                    // The D child is the only one built as a SOLCoverageDDoc rather than a
                    // SOLCoverageDoc.
                    _dDoc = new SOLCoverageDDoc(this, TAG_D);
                }
                return _dDoc;
            }
            set
            {
                D.Assign(value);
            }
        }

        [NotNull]
        public string Description
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                  Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_DESC);
            }
            set
            {
                Write(ATTR_DESC, value);
            }
        }

        public double DueInsured
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
                  Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDouble(ATTR_DUE);
            }
            set
            {
                Write(ATTR_DUE, value);
            }
        }

        [NotNull]
        public SOLCoverageDoc Other
        {
            [SchemaMethod(SchemaType = SchemaType.Element,
                  Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                if (_otherDoc == null)
                {
                    // The element name comes from TAG_OTHER, passed to the constructor like the
                    // other children.
                    _otherDoc = new SOLCoverageDoc(this, TAG_OTHER);
                }
                return _otherDoc;
            }
            set
            {
                Other.Assign(value);
            }
        }

        /// <summary>
        /// Returns TAG_NAME, the same tag the parameterless and parent constructors pass to the
        /// base.
        /// </summary>
        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }
    }
}
