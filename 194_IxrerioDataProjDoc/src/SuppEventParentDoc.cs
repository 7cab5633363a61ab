using System.Linq;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
   /// <summary>
   /// XactDoc item to house SuppEventDocs.  Contains fucntionality specific to SuppEventDoc.
   /// </summary>
   internal class SuppEventParentDoc : XactDoc
   {
      /// <summary>
      /// Removes a given Supplement Event from its parent node.
      /// </summary>
      /// <param name="doc">Current Supplement Event</param>
      public void Remove( SuppEventDoc doc ) {
         // Detaches the supplement event from this parent node.
         this.RemoveChild( doc );
      }
   }
}
