/*
 * Two XML document types. RDComparableEstimateDoc is one element with a required name and amount,
 * read and written through the base class helpers. RDComparableEstimatesDoc is the container
 * element holding those items. Each tag is looked up once into static fields and shared by every
 * instance.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data.ProjDoc
{
    public class RDComparableEstimateDoc : XactDocContained
    {
        #region construction/destruction

        public RDComparableEstimateDoc() : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Builds from an existing peer by passing it to the base constructor.
        /// </summary>
        public RDComparableEstimateDoc(RDComparableEstimateDoc peer) : base(peer)
        {
        }

        #endregion

        #region properties

        public string Name
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        public double Amount
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_AMOUNT); }
            set { Write(ATTR_AMOUNT, value); }
        }

        #endregion

        #region constants

        /// <summary>
        /// The element tag is handed to the base constructor, and the attribute tags are the keys
        /// used by Name and Amount.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COMPARABLE_ESTIMATE");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");

        #endregion
    }

    public class RDComparableEstimatesDoc : XactDocContainer<RDComparableEstimateDoc>
    {
        #region construction/destruction

        public RDComparableEstimatesDoc() : base(TAG_NAME)
        {
        }

        public RDComparableEstimatesDoc(RDComparableEstimatesDoc peer) : base(peer)
        {
        }

        /// <summary>
        /// Passes the parent document and the container tag to the base class.
        /// </summary>
        public RDComparableEstimatesDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        #endregion

        #region constants

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COMPARABLE_ESTIMATES");

        #endregion
    }
}
