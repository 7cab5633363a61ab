/*
 * A selection row that names an archived estimate by profile and name with its last modified time,
 * plus the column-name strings used for those two fields.
 */
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
   public class ArchivedEstimateSelectionItem
   {
      public string ProfileCode { get; set; }
      public string Name { get; set; }
      public XWDateTime Modified { get; set; }
   } // ArchivedEstimateSelectionItem

   public class ArchivedEstimateColumnNames
   {
      public const string PROFILE   = "profile";
      public const string NAME      = "name";
   }
}
