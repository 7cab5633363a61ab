/*
 * Represents one burden tax as an XML element carrying a type string, which also serves as its
 * key, and a percentage stored under the rate attribute. Whenever the percentage can change,
 * through the Percent setter or Assign, the element finds its BurdenTaxesDoc parent and clears
 * that parent's cached rate sum. The parent's AccumulatedRate is then rebuilt from current values
 * on its next read.
 */
using System;

using Core.Data;

using Core.Sys;



namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified( NoMonetaryCalculations = true)]
    public partial class BurdenTaxDoc : XactDocContained
    {
        #region Constants
        #region XMLTags

        private static readonly XMLTag TAG_ID          = XMLTagStrings.GetTag( "BURDENTAX" );
        private static readonly XMLTag ATTR_TYPE       = XMLTagStrings.GetTag( "type" );
        /// <summary>
        /// Percent is read and written under this rate attribute; there is no separate percent
        /// attribute.
        /// </summary>
        internal static readonly XMLTag ATTR_RATE       = XMLTagStrings.GetTag( "rate" );
        #endregion
        #endregion

        #region Constructors
        public BurdenTaxDoc() : base(TAG_ID) {}

        public BurdenTaxDoc( BurdenTaxDoc peer ) : base((XactDocContained) peer) { }
        #endregion

        #region Local data
        #endregion

        #region Element Access
        #endregion
        #region Attribute Access
        #endregion

        #region Handle Conditional Callouts
        #endregion

        #region Data Implementation
        #endregion

        #region Method Access
        public override string GetKey()
        { return Type; }

        public void Assign(BurdenTaxDoc peer)
        {
            base.Assign( (XactDoc)peer );
            // Copying a peer can bring in a different rate, so the parent's cached sum is cleared
            // after the base copy, not before.
            ResetParentCachedRate();
            return ;
        }

        // reset the cached rate sum
        private void ResetParentCachedRate()
        {
            // A blank BurdenTaxesDoc is handed to GetParent, and the parent's cache is cleared
            // only when that call returns true, so a tax not yet placed in a container skips the
            // reset.
            BurdenTaxesDoc parent = new BurdenTaxesDoc();
            if( GetParent(parent) )
            {
                parent.ResetCachedRate();
            }
        }
        #endregion

        #region Data Access
        #region Element Access
        protected override XMLTag EleTag
        {
            get { return BurdenTaxDoc.TAG_ID; }
        }
        #endregion

        #region Attribute Access
        public string Type
        {
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required,
                RequiresReview = true
            )]
            get { return ReadString( ATTR_TYPE ); }
            set { Write( ATTR_TYPE, value ); }
        }

        public double Percent
        {
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                Use = SchemaUsage.required,
                RequiresReview = true
            )]
            get { return ReadDouble( ATTR_RATE ); }
            set
            {
                Write( ATTR_RATE, value );
                // Clearing after the write means the next AccumulatedRate read sums the new value.
                ResetParentCachedRate();
            }
        }
        #endregion
        #endregion

    }
}
