/*
 * Converts ContactTypeEnum to and from its string, database, display and document forms. The four
 * type names are internal constants used both to parse and to format, so StringToType and
 * TypeToString round-trip for those four types. TypeToDbType and BaseTypeToDbType build on
 * TypeToString, while DocOfType and TypeOfDoc map between types and document classes.
 */
using Res = Ixrerio.Data.Res.RS;
using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Interface.ITables
{
   public class ContactType
   {
      internal const string CLAIM_REP = "ClaimRep";
      internal const string CONTACT = "Contact";
      internal const string ESTIMATOR = "Estimator";
      internal const string SALES_REP = "SalesRep";

      /// <summary>
      /// Matching is exact and case-sensitive; null or any other text, "???" included, gives
      /// Unknown.
      /// </summary>
      public static ContactTypeEnum StringToType( string type )
      {
         switch( type )
         {
            case  CONTACT     : return(ContactTypeEnum.Contact);
            case  CLAIM_REP   : return(ContactTypeEnum.ClaimRep);
            case  ESTIMATOR   : return(ContactTypeEnum.Estimator);
            case  SALES_REP   : return(ContactTypeEnum.SalesRep);
            default           : return(ContactTypeEnum.Unknown);
         }
      }

      /// <summary>
      /// Unknown and any value not listed give "???", which StringToType reads back as Unknown.
      /// </summary>
      public static string TypeToString( ContactTypeEnum type )
      {
         switch( type )
         {
            case ContactTypeEnum.Contact     : return(CONTACT);
            case ContactTypeEnum.ClaimRep    : return(CLAIM_REP);
            case ContactTypeEnum.Estimator   : return(ESTIMATOR);
            case ContactTypeEnum.SalesRep    : return(SALES_REP);
            default                          : return("???");
         }
      }

      /// <summary>
      /// Claim reps are stored under the estimator string, so ClaimRep gives "Estimator"; reading
      /// that value back with StringToType yields Estimator, not ClaimRep.
      /// </summary>
      public static string TypeToDbType( ContactTypeEnum type )
      {
         switch( type )
         {
            case ContactTypeEnum.ClaimRep    : return TypeToString( ContactTypeEnum.Estimator );
            default                          : return TypeToString(type);
         }
      }

      /// <summary>
      /// The database form of a base contact type (written from ContactKey.ToString, which the tree gives no body
      /// for): the type string of the contact type of the same name; Unknown gives "???".
      /// </summary>
      public static string BaseTypeToDbType( ContactBaseTypeEnum type )
      {
         switch( type )
         {
            case ContactBaseTypeEnum.Contact   : return TypeToDbType( ContactTypeEnum.Contact );
            case ContactBaseTypeEnum.Estimator : return TypeToDbType( ContactTypeEnum.Estimator );
            default                            : return TypeToDbType( ContactTypeEnum.Unknown );
         }
      }

      /// <summary>
      /// Returns strings from the resource class, and any value not listed, Unknown included, gets
      /// the generic unknown text.
      /// </summary>
      public static string TypeToDisplay(ContactTypeEnum type)
      {
         switch( type )
         {
            case ContactTypeEnum.ClaimRep  : return(Res.CONTACT_REP);
            case ContactTypeEnum.SalesRep  : return(Res.CONTACT_SALES_REP);
            case ContactTypeEnum.Estimator : return(Res.CONTACT_EST);
            case ContactTypeEnum.Contact   : return(Res.CONTACT_CONTACT);
            default                        : return(Res.GLOBAL_UNKNOWN);
         }
      }

      /// <summary>
      /// Unknown and Contact both get a plain ContactDoc.
      /// </summary>
      [NotNull]
      public static ContactDoc DocOfType( ContactTypeEnum type )
      {
         switch( type )
         {
            case ContactTypeEnum.Estimator : return new EstimatorDoc();
            case ContactTypeEnum.ClaimRep  : return new ClaimRepDoc();
            case ContactTypeEnum.SalesRep  : return new SalesRepDoc();
            default                        : return new ContactDoc();
         }
      }

      /// <summary>
      /// A null doc or an unknown doc gives Contact. SalesRepDoc is tested first, then ClaimRepDoc,
      /// then EstimatorDoc.
      /// </summary>
      [NotNull]
      public static ContactTypeEnum TypeOfDoc( [CanBeNull] ContactDoc doc )
      {
         if(doc is SalesRepDoc)
            return(ContactTypeEnum.SalesRep);
         if(doc is ClaimRepDoc)
            return(ContactTypeEnum.ClaimRep);
         if(doc is EstimatorDoc)
            return(ContactTypeEnum.Estimator);
         return(ContactTypeEnum.Contact);
      }
   }
}
