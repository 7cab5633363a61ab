/*
 * A custom graphic element: an ImageDoc bound to the CUST_GRAPHIC tag, with constructors for a
 * detached, parented or copied element and a typed Assign that copies a peer through the base
 * Assign.
 */
using Core.Sys;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.PLDoc
{
    public class CustomGraphic : ImageDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "CUST_GRAPHIC" );

        public CustomGraphic()
            : base( TAG_NAME )
        {
        }

        public CustomGraphic( XactDoc parent )
            : base( parent, TAG_NAME )
        {
        }

        public CustomGraphic( CustomGraphic peer )
            : base( peer )
        {
        }

        protected override XMLTag EleTag => TAG_NAME;

        public void Assign( CustomGraphic peer )
        {
            base.Assign( peer );
        }
    }
}
