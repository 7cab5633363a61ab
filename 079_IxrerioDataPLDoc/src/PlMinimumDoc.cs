/*
 * A MINIMUM element kept in a container of PlMinimumDoc, holding an id, category, selector,
 * description, amount, taxable and OP-able flags and a phase. Its key for the container is the
 * code built from Category and Selector. IsDifferent compares every field except the id.
 */
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.PLDoc
{
    public class PlMinimumDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "MINIMUM" );
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag( "id" );
        private static readonly XMLTag ATTR_CAT = XMLTagStrings.GetTag( "cat" );
        private static readonly XMLTag ATTR_SEL = XMLTagStrings.GetTag( "sel" );
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag( "desc" );
        private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag( "amount" );
        private static readonly XMLTag ATTR_TAXABLE = XMLTagStrings.GetTag( "tax" );
        private static readonly XMLTag ATTR_OPABLE = XMLTagStrings.GetTag( "op" );
        private static readonly XMLTag ATTR_PHASE = XMLTagStrings.GetTag( "ph" );

        public PlMinimumDoc()
            : base( TAG_NAME )
        {
        }

        public PlMinimumDoc( [NotNull] PlMinimumDoc peer )
            : base( peer )
        {
        }

        /// <summary>
        /// The id is stored as the "7" prefix followed by SysConvert's base-64 digits. The getter
        /// strips the prefix before converting back, and returns 0 when the stored string has at
        /// most one character.
        /// </summary>
        public int ID
        {
            get
            {
                return ReadString( ATTR_ID ).Length <= "7".Length ? 0 : SysConvert.Base64NumberToBase10( ReadString( ATTR_ID ).Substring( "7".Length ) );
            }
            set => Write( ATTR_ID, GetStringID( value ) );
        }

        [NotNull]
        public string Category
        {
            get => ReadString( ATTR_CAT );
            set => Write( ATTR_CAT, value );
        }

        [NotNull]
        public string Selector
        {
            get => ReadString( ATTR_SEL );
            set => Write( ATTR_SEL, value );
        }

        [NotNull]
        public string Description
        {
            get => ReadString( ATTR_DESC );
            set => Write( ATTR_DESC, value );
        }

        public double Amount
        {
            get => ReadDouble( ATTR_AMOUNT );
            set => Write( ATTR_AMOUNT, value );
        }

        public bool Taxable
        {
            get => ReadBool( ATTR_TAXABLE );
            set => Write( ATTR_TAXABLE, value );
        }

        public bool OPable
        {
            get => ReadBool( ATTR_OPABLE );
            set => Write( ATTR_OPABLE, value );
        }

        public int PhaseID
        {
            // Falls back to PhaseDefault when ReadInt finds no value.
            get => ReadInt( ATTR_PHASE, out int retVal ) ? retVal : PhaseDefault;
            set => WriteEmptyIsSig( ATTR_PHASE, value );
        }

        public int PhaseDefault => 112;

        /// <summary>
        /// The ID getter undoes this by removing the one-character prefix and converting the rest
        /// with Base64NumberToBase10.
        /// </summary>
        [NotNull]
        public static string GetStringID( int id )
        {
            string retVal = "7";
            retVal += SysConvert.Base10NumberToBase64( id );
            return retVal;
        }

        [NotNull]
        public override string GetKey()
        {
            return Item.BuildCode( Category, Selector );
        }

        /// <summary>
        /// Returns true at the first field that differs. ID is not compared, and Amount is compared
        /// as exact doubles.
        /// </summary>
        public bool IsDifferent( [NotNull] PlMinimumDoc labDoc )
        {
            if( Category != labDoc.Category )
                return true;

            if( Selector != labDoc.Selector )
                return true;

            if( Description != labDoc.Description )
                return true;

            if( Amount != labDoc.Amount )
                return true;

            if( Taxable != labDoc.Taxable )
                return true;

            if( OPable != labDoc.OPable )
                return true;

            return PhaseID != labDoc.PhaseID;
        }

        /// <summary>
        /// Removes the amount attribute outright instead of writing a value.
        /// </summary>
        public void EmptyAmount()
        {
            RemoveAttribute( ATTR_AMOUNT );
        }
    }
}
