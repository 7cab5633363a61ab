/*
 * Wraps one "SUMMARY_REF" XML element and exposes its attributes as typed properties. Every value
 * is read and written through the base class's ReadX and Write calls on a named tag, so the only
 * state held here is two cached wrappers for child elements. Several properties convert between
 * the stored form and a typed value: SumRef adds or strips an ID prefix, DepreciationType maps
 * one-letter codes, and the enum properties cast stored integers. The tolerance calculations can
 * be reached through six read-only properties or by zero-based index through GetTolCalc and
 * PutTolCalc. ToString assembles a labelled, comma-separated summary and then appends the text of
 * the child documents.
 */
using System;
using Ixrerio.Data.Res;
using Core.Data.Estimation;
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class ItemSummaryRefDoc : XactDoc
    {
        #region Construction Functions
        public ItemSummaryRefDoc() : base(TAG_NAME) { }
        public ItemSummaryRefDoc([NotNull]ItemSummaryRefDoc peer) : base(peer) { }
        public ItemSummaryRefDoc([NotNull]XactDoc parent) : base(parent, TAG_NAME) {}
        internal ItemSummaryRefDoc(int empty) : base(empty) { }
        #endregion

        #region Document Creation
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SUMMARY_REF");
        protected override XMLTag EleTag { get { return TAG_NAME; } }

        /// <summary>
        /// Copies through the base class only. The cached _xpertVars and _restoredMaterials
        /// wrappers are left as they are by this method.
        /// </summary>
        public void Assign([NotNull] ItemSummaryRefDoc peer)
        {
            base.Assign(peer);
        }
        #endregion

        #region Document Destruction
        /// <summary>
        /// Clearing the cached wrappers means the next read of XpertVars or RestoredMaterials
        /// builds a new wrapper instead of reusing one tied to the destroyed elements.
        /// </summary>
        protected override void DestroySubElements()
        {
            _xpertVars = null;
            _restoredMaterials = null;
        }
        #endregion

        #region Elements - READ ONLY Definitions
        // NOTE: NEVER change the attribute names for these READ ONLY Calculation Methods - The estimate document and calculation methods
        // must be backwards compatable
        static readonly XMLTag ATTR_SUM_REF = XMLTagStrings.GetTag("sumRef");
        static readonly XMLTag ATTR_LINE_NUMBER = XMLTagStrings.GetTag("lineNum");
        static readonly XMLTag ATTR_CALC = XMLTagStrings.GetTag("calc");
        static readonly XMLTag ATTR_QTY = XMLTagStrings.GetTag("qty");
        static readonly XMLTag ATTR_DEP = XMLTagStrings.GetTag("dep");
        static readonly XMLTag ATTR_AGE = XMLTagStrings.GetTag("age");
        static readonly XMLTag ATTR_DEP_TYPE = XMLTagStrings.GetTag("depType");
        static readonly XMLTag ATTR_DEP_USE = XMLTagStrings.GetTag("depUse");
        static readonly XMLTag ATTR_RECOVERABLE = XMLTagStrings.GetTag("recoverable");
        static readonly XMLTag ATTR_SALV_TYPE = XMLTagStrings.GetTag("salvageType");
        static readonly XMLTag ATTR_SALV_AMT = XMLTagStrings.GetTag("salvageAmt");
        static readonly XMLTag ATTR_PAID_IF_INC = XMLTagStrings.GetTag("paidIfInc");
        static readonly XMLTag ATTR_XPERT_VARS = XMLTagStrings.GetTag("XPERT_VARS");
        /// <summary>
        /// The whole tag collection is stored in one string attribute, which is parsed by
        /// TagCollection on each read and produced by its ToString on each write.
        /// </summary>
        static readonly XMLTag ATTR_TAG_COLLECTION = XMLTagStrings.GetTag("tagCol");
        static readonly XMLTag ATTR_TAGS_EDITED = XMLTagStrings.GetTag("tagsEdited");
        static readonly XMLTag ATTR_INCREMENT_NO = XMLTagStrings.GetTag("tagNo");
        /// <summary>
        /// These six tags are also reached by name through GetTolCalc and PutTolCalc, which build
        /// "tol" plus a number from TOL_PREFIX. Renaming one here without changing that prefix
        /// would make the two paths disagree.
        /// </summary>
        static readonly XMLTag ATTR_TOL1 = XMLTagStrings.GetTag("tol1");
        static readonly XMLTag ATTR_TOL2 = XMLTagStrings.GetTag("tol2");
        static readonly XMLTag ATTR_TOL3 = XMLTagStrings.GetTag("tol3");
        static readonly XMLTag ATTR_TOL4 = XMLTagStrings.GetTag("tol4");
        static readonly XMLTag ATTR_TOL5 = XMLTagStrings.GetTag("tol5");
        static readonly XMLTag ATTR_TOL6 = XMLTagStrings.GetTag("tol6");
        #endregion

        #region Constructor Helper Functions - "Hidden" Construction Information
        /// <summary>
        /// Both are null until their property is first read, and DestroySubElements resets them to
        /// null.
        /// </summary>
        ABSymbolTree3Doc _xpertVars = null;
        RestoredMaterialsDoc _restoredMaterials;
        #endregion

        #region Interface Functions
        #region Business
        #region Easy Access to important information
        /// <summary>
        /// Holds the raw text that the schema pattern describes: "SUM" followed by digits. Callers
        /// use SumRef, which converts this text to and from an int.
        /// </summary>
        private string SumRefString
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Pattern = "SUM[0-9]+",
                Use = SchemaUsage.optional, RequiresReview=true)]
            get { return ReadString(ATTR_SUM_REF); }
            set { Write(ATTR_SUM_REF, value); }
        }
        public int SumRef
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // A missing or empty attribute reads as 0. Otherwise the ID prefix is cut off and
                // the rest is parsed. For example, with a three-character prefix, "SUM12" yields
                // 12. Text whose remainder is not an integer makes Convert.ToInt32 throw a
                // FormatException.
                string sumRefString = SumRefString;
                if (sumRefString.Length == 0)
                    return 0;
                else
                    return Convert.ToInt32(sumRefString.Substring(SumItemDoc.IDPrefix.Length));
            }
            // Always writes the prefix followed by the number, so setting 0 stores the prefix plus
            // "0". That text also reads back as 0.
            set { SumRefString = SumItemDoc.IDPrefix + value; }
        }

        public int LineNumber
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_integer,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_LINE_NUMBER); }
            set { Write(ATTR_LINE_NUMBER, value); }
        }

        [NotNull]
        public string Calc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_CALC); }
            set { Write(ATTR_CALC, value); }
        }

        public double Qty
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(ATTR_QTY); }
            set { Write(ATTR_QTY, value); }
        }

        public double Depreciation
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(ATTR_DEP); }
            set { Write(ATTR_DEP, value); }
        }

        public double Age
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(ATTR_AGE); }
            set { Write(ATTR_AGE, value); }
        }


        /// <summary>
        /// These one-letter codes are what the document stores. The getter and setter below must
        /// stay in step with them, and existing documents depend on the exact letters.
        /// </summary>
        private const string VALUE_DEP_TYPE_PERCENTAGE = "P";
        private const string VALUE_DEP_TYPE_DOLLAR = "D";
        private const string VALUE_DEP_TYPE_AGE = "A";
        public DeprecType DepreciationType
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_enumeration,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                string deprecType = ReadString(ATTR_DEP_TYPE);

                // A missing attribute or an unknown code matches no case and falls through to
                // Percent, so reading never fails. In C#, switching on a null string simply
                // matches no case.
                switch (deprecType)
                {
                    case VALUE_DEP_TYPE_PERCENTAGE:
                        return DeprecType.Percent;
                    case VALUE_DEP_TYPE_DOLLAR:
                        return DeprecType.Amount;
                    case VALUE_DEP_TYPE_AGE:
                        return DeprecType.Age;
                }

                return DeprecType.Percent;
            }
            set
            {
                // Only the three listed enum values write anything. Any other value leaves the
                // stored code unchanged.
                switch (value)
                {
                    case DeprecType.Percent:
                        Write(ATTR_DEP_TYPE, VALUE_DEP_TYPE_PERCENTAGE);
                        break;
                    case DeprecType.Amount:
                        Write(ATTR_DEP_TYPE, VALUE_DEP_TYPE_DOLLAR);
                        break;
                    case DeprecType.Age:
                        Write(ATTR_DEP_TYPE, VALUE_DEP_TYPE_AGE);
                        break;
                }
            }
        }

        public DeprecUse DepreciationUse
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_enumeration,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return (DeprecUse)ReadInt(ATTR_DEP_USE); }
            set { Write(ATTR_DEP_USE, (int)value); }
        }

        public bool Recoverable
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_xbool,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_RECOVERABLE); }
            set { Write(ATTR_RECOVERABLE, value); }
        }

        [NotNull]
        public TagCollection Tags
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                // Each read builds a fresh TagCollection from the stored string. Changes made to
                // the returned object are not saved until it is assigned back through the setter.
                string val = ReadString(ATTR_TAG_COLLECTION);

                TagCollection tags = new TagCollection(val);

                return tags;
            }
            set { Write(ATTR_TAG_COLLECTION, value.ToString()); }
        }

        public bool TagsEdited
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_xbool,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_TAGS_EDITED);
            }
            set
            {
                Write(ATTR_TAGS_EDITED, value);
            }
        }

        /* ----- Start of Salvage attributes */

        public SalvageType SalvageType
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_enumeration,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return (SalvageType)ReadInt(ATTR_SALV_TYPE); }
            set { Write(ATTR_SALV_TYPE, (int)value); }
        }

        public string SalvageTypeDesc
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return GetSalvageDescFromType(SalvageType); }
        }
        /// <summary>
        /// Values not listed here, including any unnamed integer produced by the cast in
        /// SalvageType, get the "none" description.
        /// </summary>
        public static string GetSalvageDescFromType(SalvageType type)
        {
            switch (type)
            {
                case SalvageType.Abandoned:
                    return RS.SALV_TYPE_ABANDONED;
                case SalvageType.Insured:
                    return RS.SALV_TYPE_INSURED;
                case SalvageType.NotRestored:
                    return RS.SALV_TYPE_NOT_RESTORED;
                case SalvageType.Restored:
                    return RS.SALV_TYPE_RESTORED;
                case SalvageType.Salvor:
                    return RS.SALV_TYPE_SALVOR;
                default:
                    return RS.SALV_TYPE_NONE;
            }
        }
        public double SalvageAmount
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(ATTR_SALV_AMT); }
            set { Write(ATTR_SALV_AMT, value); }
        }
        /* ------ End of salvage stuff */
        [MethodCertified]
        public bool OldPaidIfIncurred
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_xbool,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_PAID_IF_INC);
            }
            set
            {
                Write(ATTR_PAID_IF_INC, value);
            }
        }

        public string IncrementNo
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_INCREMENT_NO);
            }
            set
            {
                Write(ATTR_INCREMENT_NO, value);
            }
        }

        /// <summary>
        /// The tol argument is zero-based, so 0 reads "tol1" and 5 reads "tol6". An index of 6
        /// builds "tol7", which is not one of the declared tags. A missing attribute returns an
        /// empty string.
        /// </summary>
        public string GetTolCalc(int tol)
        {
            string calc;
            
            if (ReadString(XMLTagStrings.GetTag(TOL_PREFIX + (tol + 1).ToString()), out calc))
                return calc;
            else
                return "";
        }
        public void PutTolCalc(int tol, string calc)
        {
            // Uses the same zero-based mapping as GetTolCalc. This is the only write path for
            // these values, because Tol1 through Tol6 are read-only.
            Write(XMLTagStrings.GetTag(TOL_PREFIX + (tol + 1).ToString()), calc);
        }

        [CanBeNull]
        public string Tol1
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_TOL1);
            }
        }
        [CanBeNull]
        public string Tol2
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_TOL2); }
        }
        [CanBeNull]
        public string Tol3
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_TOL3); }
        }
        [CanBeNull]
        public string Tol4
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_TOL4); }
        }
        [CanBeNull]
        public string Tol5
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_TOL5); }
        }
        [CanBeNull]
        public string Tol6
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_TOL6); }
        }

        /// <summary>
        /// Must match the text of the ATTR_TOL1 to ATTR_TOL6 tags so that index-based access and
        /// the named properties reach the same attributes.
        /// </summary>
        const string TOL_PREFIX = "tol";
        
        [NotNull]
        public ABSymbolTree3Doc XpertVars 
        { 
            [SchemaMethod(SchemaType = SchemaType.Element,
                Recurrance = Recurrance.ZeroToOne,RequiresReview=true)]
            get 
            {
                // The wrapper is built on first access and attached to this document under the
                // XPERT_VARS tag. Later reads return the cached instance.
                if (_xpertVars == null)
                    _xpertVars = new ABSymbolTree3Doc(this, ATTR_XPERT_VARS);
                return _xpertVars; 
            }
            // The setter copies the incoming content into this document's own child through Assign
            // instead of swapping the reference, so the child stays attached here. The getter runs
            // first and creates the child if needed.
            set { XpertVars.Assign(value); }
        }
        [NotNull]
        public RestoredMaterialsDoc RestoredMaterials
        {
            [SchemaMethod(SchemaType = SchemaType.Element,
                Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { if (_restoredMaterials == null) _restoredMaterials = new RestoredMaterialsDoc(this); return _restoredMaterials; }
            set { RestoredMaterials.Assign(value); }
        }

        /// <summary>
        /// The first call writes "label: value" with no separator and sets needComma. Later calls
        /// prefix ", ". For example, appending Qty 2 and then Age 5 gives "Qty: 2, Age: 5", using
        /// whatever label text RS holds.
        /// </summary>
        static void AppendString(string label, string value, ref bool needComma, ref string appendToStr)
        {
            if (needComma)
            {
                appendToStr += String.Format(", {0}: {1}", label, value);
                return;
            }
            appendToStr += String.Format("{0}: {1}", label, value);
            needComma = true;
        }

        /// <summary>
        /// Declared without override, so this version runs only when the call is made through an
        /// ItemSummaryRefDoc reference. A call through an object reference gets the base
        /// implementation.
        /// </summary>
        public string ToString()
        {
            bool needComma = false;
            string editorString = string.Empty;

            // The line number and calc appear only when set. Every field after them is appended
            // unconditionally, even when it is zero or empty.
            if (LineNumber > 0)
                AppendString(RS.LINE_NUMBER, LineNumber.ToString(), ref needComma, ref editorString);
            if (Calc.Length > 0)
                AppendString(RS.PL_CONTROLS_CALC, Calc, ref needComma, ref editorString);

            AppendString(RS.EWD2_QUANTITY, Qty.ToString(), ref needComma, ref editorString);
            AppendString(RS.EWD2_AGE, Age.ToString(), ref needComma, ref editorString);

            // Depreciation text is produced from the amount, age, type and use together, so all
            // four reads take part in this one entry.
            string depreciation = MiscStrings.GetDepreciationString(Depreciation, Age, DepreciationType, DepreciationUse);
            AppendString(RS.EWD2_DEPRECIATION, depreciation, ref needComma, ref editorString);
            AppendString(RS.SOL_REC_DEPREC, Recoverable.ToString(), ref needComma, ref editorString);

            AppendString(RS.SALVAGE_TYPE, SalvageTypeDesc, ref needComma, ref editorString);
            // The "C" format uses the current culture's currency symbol and rules, so the output
            // differs between locales.
            AppendString(RS.SALVAGE_AMOUNT, SalvageAmount.ToString("C"), ref needComma, ref editorString);
            AppendString(RS.SUMMARY_ITEM_ID, SumRef.ToString(), ref needComma, ref editorString);
            
            // Reading RestoredMaterials and XpertVars here creates their cached wrappers if they
            // do not exist yet. Each non-empty child text is set off by a blank line.
            string materialsString = RestoredMaterials.ToString();
            if (materialsString.Length > 0)
                editorString += "\n\n" + materialsString;

            string varsString = XpertVars.ToString();
            if (varsString.Length > 0)
                editorString += "\n\n" + varsString;

            return editorString;
        }
        #endregion
        #endregion
        #endregion
    }
}
