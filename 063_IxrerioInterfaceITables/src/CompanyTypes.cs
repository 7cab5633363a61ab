/*
 * Maps a company type string to a new document of the matching class, and holds the type names as
 * constants.
 */
using Core.Data;
using Ixrerio.Data.Contact;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
   public class CompanyTypes
   {
      public const string COMPANY    = "Company";
      public const string AGENCY     = "Agency";
      public const string REFERENCE  = "Reference";
      public const string CONTRACTOR = "Contractor";

      public static CompanyDoc DocOfType( [CanBeNull] string type )
      {
         // Matching is exact and case-sensitive. Null, "Company" and any unknown string all fall
         // to the default and give a plain CompanyDoc.
         switch( type )
         {
            case REFERENCE   : return new ReferenceDoc();
            case AGENCY      : return new EstAgencyDoc();
            case CONTRACTOR  : return new ContractorDoc();
            default          : return new CompanyDoc();
         }
      } // DocOfType
   } // CompanyTypes
}
