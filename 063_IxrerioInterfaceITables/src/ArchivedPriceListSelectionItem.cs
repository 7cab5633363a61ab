/*
 * A selection row that names an archived price list by its profile code and name.
 */
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
   public class ArchivedPriceListSelectionItem
   {
      public string ProfileCode { get; set; }
      public string Name        { get; set; }
   } // ArchivedPriceListSelectionItem
}
