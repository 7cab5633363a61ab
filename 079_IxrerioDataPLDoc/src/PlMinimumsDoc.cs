/*
 * Holds PlMinimumDoc entries, hands out new ids and inserts an entry either before another entry
 * or at the end.
 */
using Core.Sys;

namespace Ixrerio.Data.PLDoc
{
    public class PlMinimumsDoc : XactDocContainer<PlMinimumDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "MINIMUMS" );


        public PlMinimumsDoc()
            : base( TAG_NAME )
        {
        }

        public PlMinimumsDoc( [NotNull] XactDoc parent )
            : base( parent, TAG_NAME )
        {
        }

        /// <summary>
        /// Scans all entries for the largest ID and adds one. Example: ids 3 and 7 give 8, an empty
        /// list gives 1, and entries whose id reads as 0 do not raise it.
        /// </summary>
        public int GetNextAvailableID()
        {
            int retVal = 0;

            PlMinimumDoc doc;

            if( GetFirst( out doc ) && doc != null )
            {
                do
                {
                    int id = doc.ID;

                    if( id > retVal )
                        retVal = id;

                } while( GetNext( ref doc ) && doc != null );
            }

            return checked(retVal + 1);
        }

        /// <summary>
        /// A null beforeMin appends the entry at the end.
        /// </summary>
        public void AddLaborMinBefore( [CanBeNull] PlMinimumDoc beforeMin, [NotNull] PlMinimumDoc min )
        {
            if( beforeMin == null )
            {
                AppendChild( min );
            }
            else
            {
                AddChildBefore( beforeMin, min );
            }
        }
    }
}
