/*
 * Models the coversheet of a variation report as a tree of XML-backed documents. VarCoversheetDoc
 * holds a claim number attribute and five single child elements. Each smaller class here wraps one
 * child element with a few string or date attributes. Children are created lazily with the
 * coversheet as parent, cached in private fields, and rebuilt after DestroySubElements clears the
 * cache. Setting a child copies the given document into the existing child with Assign instead of
 * replacing the object. SchemaMethod attributes on the getters record the schema shape: element
 * occurrence, required attributes and maximum lengths.
 */
using System;

using Core.Sys;

namespace Ixrerio.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class VarCoversheetDoc : XactDoc
    {
        /// <summary>
        /// Element tag used both by the tag-taking base constructors and by the EleTag override.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("COVERSHEET");
        protected override XMLTag EleTag { get { return TAG_ID; } }

        private static readonly XMLTag ATTR_CLAIM_NUM = XMLTagStrings.GetTag("claimNumber");

        /// <summary>
        /// Cached child wrappers. Each stays null until its property is first read, and all of them
        /// are reset together by DestroySubElements.
        /// </summary>
        private VarCSDatesDoc _dates;
        private VarCSOperatorDoc _operator;
        private VarCSEstimatorDoc _estimator;
        private VarCSChkPointPLDoc _checkpointPL;
        private VarCSEstimatePLDoc _estimatePL;

        // ================================================================================

        public VarCoversheetDoc()
            : base(TAG_ID)
        {
        }

        /// <summary>
        /// Hands the peer to the base constructor; all five child caches start null and are filled
        /// on demand.
        /// </summary>
        public VarCoversheetDoc([NotNull] VarCoversheetDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Creates the COVERSHEET node under the given parent document.
        /// </summary>
        public VarCoversheetDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        [NotNull]
        public VarCSDatesDoc Dates
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One,
                RequiresReview = true)]
            get
            {
                // Built on first read with this coversheet as parent; later reads return the same
                // object until the cache is cleared.
                if (_dates == null)
                {
                    _dates = new VarCSDatesDoc(this);
                }
                return _dates;
            }
            set
            {
                // Copies value's content into the current Dates child via Assign. The child is
                // created first if needed, and the object passed in is not kept.
                this.Dates.Assign(value);
            }
        }

        [NotNull]
        public VarCSOperatorDoc Operator
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One,
                RequiresReview = true)]
            get
            {
                if (_operator == null)
                {
                    _operator = new VarCSOperatorDoc(this);
                }
                return _operator;
            }
            set
            {
                // Same copy-into-existing pattern as Dates: the cached Operator child takes
                // value's content and stays the same object.
                this.Operator.Assign(value);
            }
        }

        [NotNull]
        public VarCSEstimatorDoc Estimator
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One,
                RequiresReview = true)]
            get
            {
                if (_estimator == null)
                {
                    _estimator = new VarCSEstimatorDoc(this);
                }
                return _estimator;
            }
            set
            {
                // Copies value into the existing Estimator child rather than storing the given
                // object.
                this.Estimator.Assign(value);
            }
        }

        [NotNull]
        public VarCSChkPointPLDoc CheckpointPL
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One,
                RequiresReview = true)]
            get
            {
                if (_checkpointPL == null)
                {
                    _checkpointPL = new VarCSChkPointPLDoc(this);
                }
                return _checkpointPL;
            }
            set
            {
                // Copies value into the existing CheckpointPL child, creating it first through the
                // getter if needed.
                this.CheckpointPL.Assign(value);
            }
        }

        [NotNull]
        public VarCSEstimatePLDoc EstimatePL
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One,
                RequiresReview = true)]
            get
            {
                if (_estimatePL == null)
                {
                    _estimatePL = new VarCSEstimatePLDoc(this);
                }
                return _estimatePL;
            }
            set
            {
                // Copies value into the existing EstimatePL child rather than storing the given
                // object.
                this.EstimatePL.Assign(value);
            }
        }

        [NotNull]
        public string ClaimNumber
        {
            // The schema records this as a required string attribute of at most 11 characters. The
            // setter passes the value straight to Write.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required, MaxLength = 11, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_CLAIM_NUM);
            }
            set
            {
                Write(ATTR_CLAIM_NUM, value);
            }
        }

        /// <summary>
        /// Makes this document a duplicate of the given peer document.
        /// If this doc is attached to anything, that attachment will not change.
        /// </summary>
        /// <param name="peer"></param>
        public void Assign([NotNull] VarCoversheetDoc peer)
        {
            base.Assign(peer);
        }

        protected override void DestroySubElements()
        {
            // Dropping all five cached children means the next access to any child property builds
            // a fresh wrapper under this coversheet.
            _dates = null;
            _operator = null;
            _estimator = null;
            _checkpointPL = null;
            _estimatePL = null;
        }
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class VarCSDatesDoc : XactDoc
    {
        /// <summary>
        /// DATES element holding the completed and received dates as attributes.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DATES");

        private static readonly XMLTag ATTR_DATE_COMPLETED = XMLTagStrings.GetTag("completed");
        private static readonly XMLTag ATTR_DATE_RECEIVED = XMLTagStrings.GetTag("received");

        protected override XMLTag EleTag { get { return TAG_ID; } }

        public VarCSDatesDoc()
            : base(TAG_ID)
        {
        }

        public VarCSDatesDoc([NotNull] VarCSDatesDoc peer)
            : base(peer)
        {
        }

        public VarCSDatesDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        [NotNull]
        public XWDateTime DateCompleted
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime,
                Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                // Dates go through the ReadDate/WriteDate pair rather than the general string or
                // int accessors.
                return ReadDate(ATTR_DATE_COMPLETED);
            }
            set
            {
                WriteDate(ATTR_DATE_COMPLETED, value);
            }
        }

        [NotNull]
        public XWDateTime DateReceived
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime,
                Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDate(ATTR_DATE_RECEIVED);
            }
            set
            {
                WriteDate(ATTR_DATE_RECEIVED, value);
            }
        }

        /// <summary>
        /// Makes this document a duplicate of the given peer document.
        /// If this doc is attached to anything, that attachment will not change.
        /// </summary>
        /// <param name="peer"></param>
        [NotNull]
        public void Assign([NotNull] VarCSDatesDoc peer)
        {
            base.Assign(peer);
        }
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class VarCSOperatorDoc : XactDoc
    {
        /// <summary>
        /// OPERATOR element with an id and a name attribute.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("OPERATOR");

        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        protected override XMLTag EleTag { get { return TAG_ID; } }

        public VarCSOperatorDoc()
            : base(TAG_ID)
        {
        }

        public VarCSOperatorDoc([NotNull] VarCSOperatorDoc peer)
            : base(peer)
        {
        }

        public VarCSOperatorDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        public string ID
        {
            // The schema records a required id of at most 8 characters; the setter itself writes
            // whatever it is given.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required, MaxLength = 8, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_ID);
            }
            set
            {
                Write(ATTR_ID, value);
            }
        }

        public string Name
        {
            // Required name of at most 30 characters according to the schema metadata.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required, MaxLength = 30, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_NAME);
            }
            set
            {
                Write(ATTR_NAME, value);
            }
        }

        /// <summary>
        /// Makes this document a duplicate of the given peer document.
        /// If this doc is attached to anything, that attachment will not change.
        /// </summary>
        /// <param name="peer"></param>
        public void Assign([NotNull] VarCSOperatorDoc peer)
        {
            base.Assign(peer);
        }
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class VarCSEstimatorDoc : XactDoc
    {
        /// <summary>
        /// ESTIMATOR element with qCode and name attributes.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ESTIMATOR");

        private static readonly XMLTag ATTR_QCODE = XMLTagStrings.GetTag("qCode");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        protected override XMLTag EleTag { get { return TAG_ID; } }

        public VarCSEstimatorDoc()
            : base(TAG_ID)
        {
        }

        public VarCSEstimatorDoc([NotNull] VarCSEstimatorDoc peer)
            : base(peer)
        {
        }

        public VarCSEstimatorDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        public string QuickCode
        {
            // Required quick code of at most 8 characters according to the schema metadata.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required, MaxLength = 8, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_QCODE);
            }
            set
            {
                Write(ATTR_QCODE, value);
            }
        }

        public string Name
        {
            // The schema allows up to 85 characters for the estimator name, compared with 30 for
            // the operator name.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required, MaxLength = 85, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_NAME);
            }
            set
            {
                Write(ATTR_NAME, value);
            }
        }

        /// <summary>
        /// Makes this document a duplicate of the given peer document.
        /// If this doc is attached to anything, that attachment will not change.
        /// </summary>
        /// <param name="peer"></param>
        public void Assign([NotNull] VarCSEstimatorDoc peer)
        {
            base.Assign(peer);
        }
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class VarCSChkPointPLDoc : XactDoc
    {
        /// <summary>
        /// CHECKPOINT_PL element with name and desc attributes.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("CHECKPOINT_PL");

        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");

        protected override XMLTag EleTag { get { return TAG_ID; } }

        public VarCSChkPointPLDoc()
            : base(TAG_ID)
        {
        }

        public VarCSChkPointPLDoc([NotNull] VarCSChkPointPLDoc peer)
            : base(peer)
        {
        }

        public VarCSChkPointPLDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        public string Description
        {
            // Required description of at most 40 characters according to the schema metadata.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required, MaxLength = 40, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_DESC);
            }
            set
            {
                Write(ATTR_DESC, value);
            }
        }

        public string Name
        {
            // Required name of at most 20 characters according to the schema metadata.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required, MaxLength = 20, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_NAME);
            }
            set
            {
                Write(ATTR_NAME, value);
            }
        }

        /// <summary>
        /// Makes this document a duplicate of the given peer document.
        /// If this doc is attached to anything, that attachment will not change.
        /// </summary>
        /// <param name="peer"></param>
        public void Assign([NotNull] VarCSChkPointPLDoc peer)
        {
            base.Assign(peer);
        }
    }
}
