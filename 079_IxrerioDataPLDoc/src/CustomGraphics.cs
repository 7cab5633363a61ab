/*
 * Holds custom graphics as child elements under CUST_GRAPHICS, identified by their Type string.
 * Edits and deletes find their target through GetCustomGraphic, which walks the children with
 * foreach over the enumerator from GetEnumerator. AddGraphic appends without checking Type, so
 * several graphics can share one, and lookups then see only the first.
 */
using System.Collections;
using Core.Sys;

namespace Ixrerio.Data.PLDoc
{
    public class CustomGraphics : XactDoc, IEnumerable, VelroFenDocGetFirst<CustomGraphic>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "CUST_GRAPHICS" );

        public CustomGraphics()
            : base( TAG_NAME )
        {
        }

        public CustomGraphics( CustomGraphics peer )
            : base( peer )
        {
        }

        public CustomGraphics( XactDoc parent )
            : base( parent, TAG_NAME )
        {
        }

        protected override XMLTag EleTag => TAG_NAME;

        public int Count => GetChildCount();

        public void Assign( CustomGraphics peer )
        {
            base.Assign( peer );
        }

        public void AddGraphic( byte[] image, string type )
        {
            CustomGraphic customGraphic = new CustomGraphic
            {
                Image = image,
                Type = type,
            };

            AddGraphic( customGraphic );
        }

        public void AddGraphic( CustomGraphic customGraphic )
        {
            AppendChild( customGraphic );
        }

        /// <summary>
        /// Returns the first graphic in child order whose Type equals type, or null when none does.
        /// </summary>
        public CustomGraphic GetCustomGraphic( string type )
        {
            foreach( CustomGraphic customGraphic in this )
            {
                if( customGraphic.Type == type )
                {
                    return customGraphic;
                }
            }
            return null;
        }

        /// <summary>
        /// If a graphic named oldName exists, it is renamed and given the new image in place,
        /// keeping its position; otherwise a new graphic named newName is appended.
        /// </summary>
        public void AddEditGraphic( string oldName, string newName, byte[] image )
        {
            CustomGraphic customGraphic = GetCustomGraphic( oldName );
            if( customGraphic != null )
            {
                customGraphic.Type = newName;
                customGraphic.Image = image;
                return;
            }

            AddGraphic( image, newName );
        }

        public void DeleteGraphic( string name )
        {
            CustomGraphic customGraphic = GetCustomGraphic( name );
            RemoveChild( customGraphic, null );
        }

        public new IEnumerator GetEnumerator()
        {
            return new XactDocGetFirstNextEnumerator<CustomGraphic>( this );
        }

        /// <summary>
        /// Fills a fresh CustomGraphic from the first child; with no children, doc is null and
        /// false is returned.
        /// </summary>
        public new bool GetFirst( out CustomGraphic doc )
        {
            CustomGraphic dc = new CustomGraphic();
            if( GetFirstChild( dc ) )
            {
                doc = dc;
                return true;
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// Replaces doc with the following child, or with null and a false result at the end.
        /// </summary>
        public bool GetNext( ref CustomGraphic doc )
        {
            return GetNext( doc, out doc );
        }

        private bool GetNext( CustomGraphic doc, out CustomGraphic nextDoc )
        {
            CustomGraphic dc = new CustomGraphic();
            if( GetNextChild( doc, dc ) )
            {
                nextDoc = dc;
                return true;
            }

            nextDoc = null;
            return false;
        }
    }
}
