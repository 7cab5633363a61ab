/*
 * Maps the ESTIMATE_PL element onto three required string attributes, each read and written by
 * tag, so every property is a thin pass-through with no state of its own. The schema attributes on
 * the getters carry the length limits, and the setters write the value as given.
 */
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class VarCSEstimatePLDoc : XactDoc
    {
        #region constructors

        public VarCSEstimatePLDoc()
            : base(TAG_ID) { }

        public VarCSEstimatePLDoc([NotNull] VarCSEstimatePLDoc peer)
            : base(peer) { }

        public VarCSEstimatePLDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID) { }

        #endregion

        /// <summary>
        /// Static initializers run before any instance constructor, so TAG_ID is set by the time
        /// the constructors pass it to the base.
        /// </summary>
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ESTIMATE_PL");

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        /// <summary>
        /// Kept as a string attribute, not a number. Its schema limit of 60 characters is the
        /// longest of the three.
        /// </summary>
        static readonly XMLTag ATTR_LABOR_EFF = XMLTagStrings.GetTag("laborEff");

        public string Description
        {
            [SchemaMethod(SchemaType=SchemaType.Attribute,
                TypeOfData=TypeOfData.type_string, MaxLength=40,
                Use=SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        public string Name 
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, 
                TypeOfData = TypeOfData.type_string, MaxLength=20,
                Use=SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        public string LaborEfficiency
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string, MaxLength = 60,
                Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_LABOR_EFF); }
            set { Write(ATTR_LABOR_EFF, value); }
        }

        /// <summary>
        /// Typed overload, so only another estimate price-list document can be passed in.
        /// </summary>
        public void Assign([NotNull] VarCSEstimatePLDoc peer)
        {
            base.Assign(peer);
        }
    }
}
