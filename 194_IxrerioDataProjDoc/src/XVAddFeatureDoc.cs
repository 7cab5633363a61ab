using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// One additional feature, stored as a single XML element whose count, feature and amount are
    /// attributes.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVAddFeatureDoc : XactDocContained
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public XVAddFeatureDoc()
            : base( TAG_NAME )
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="peer">the doc to clone</param>
        public XVAddFeatureDoc(XVAddFeatureDoc peer)
            : base(peer)
        {
        }

        // Getting the element tag from the attributes
        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_ADD_FEATURE");
        private static readonly XMLTag ATTR_COUNT = XMLTagStrings.GetTag("count");
        private static readonly XMLTag ATTR_FEATURE = XMLTagStrings.GetTag("feature");
        private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");

        /// <summary>
        /// assigns the Data from the other Doc to this Doc.
        /// </summary>
        /// <param name="peer"></param>
        public void Assign(XVAddFeatureDoc peer)
        {
            base.Assign( peer );
        }

        /// <summary>
        /// Gets the objects key.
        /// </summary>
        /// <returns>the key</returns>
        public override string GetKey()
        {
            // The feature name is the key, so two entries with the same Feature share a key in the
            // container.
            return Feature;
        }

        public int Count
        {
            get
            {
                // Count and Amount are separate attributes; a total for the feature would be Count
                // times Amount, for example 3 times 150.0 gives 450.0, but nothing in this class
                // stores that product.
                return ReadInt(ATTR_COUNT);
            }
            set
            {
                Write( ATTR_COUNT, value );
            }
        }

        public String Feature
        {
            get
            {
                return ReadString(ATTR_FEATURE);
            }
            set
            {
                Write( ATTR_FEATURE, value );
            }
        }

        /// <summary>
        /// Amount of the feature per unit count
        /// </summary>
        public double Amount
        {
            get
            {
                return ReadDouble(ATTR_AMOUNT);
            }
            set
            {
                Write( ATTR_AMOUNT, value );
            }
        }

    }
}
