using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Interface.ITables
{
   public class ContactKeyItem
   {
      public ContactTypeEnum Type { get; set; }
      public string Code { get; set; }
   } // ContactKeyItem

   public class ContactSelectionItem
   {
      public string Code { get; set; }
      public string Name { get; set; }
      public string XactNetAddress { get; set; }
      public string Phone { get; set; }
      public string Company { get; set; }
      public string Position { get; set; }
      public string Type { get; set; }

      public ContactTypeEnum DocType { get; set; }
   }// ContactSelectionItem

   public class ContactRecord : ContactSelectionItem
   {
      /// <summary>
      /// The type is written as its integer value, so a type whose value is 2 with code "JS" gives
      /// "2|JS"; renumbering the enum changes every ID.
      /// </summary>
      public static string ComposeUniqueID( ContactTypeEnum type, [NotNull] string code )
      { 
         return string.Format("{0}|{1}",(int)type,code); 
      }
   } // ContactRecord

   public class ContactDocData
   {
      public byte[] DocBytes;
      public string Code;
      public string Name;
      public string Position;
      public string Company;
      public int DocType;
      public string Phone;
      public string XactNetAddress;

      /// <summary>
      /// Null DocBytes returns true with doc null. After a load, the generic ContactDoc is replaced
      /// by the doc from GetDocBasedOnType, but only once CloneReferenceFrom succeeds.
      /// </summary>
      public bool ToDoc( [CanBeNull] out ContactDoc doc )
      {
         if( DocBytes == null )
         {
            doc = null;
            return true;
         }
         
         doc = new ContactDoc();
         if( doc.Load( DocBytes, true ) == false )
         {
            doc = null;
            return false;
         }
         
         var uniqueDoc = doc.GetDocBasedOnType();
         // When the clone fails the method returns false, yet doc still holds the loaded generic
         // ContactDoc rather than null.
         if( uniqueDoc.CloneReferenceFrom(doc) == false )
            return false;
         
         // Converted doc is in this document
         doc = uniqueDoc;
         return true;
      }

      public bool FromDoc( [CanBeNull] ContactDoc doc )
      {
         if( doc == null )
            return false;

         // Every column and the saved bytes come from the type-specific doc, not from the doc
         // passed in.
         var actualDoc = doc.GetDocBasedOnType();
         Code = actualDoc.QuickCode;
         Name = actualDoc.Name;
         Position = actualDoc.Position;
         Company = actualDoc.Company.QuickCode;
         XactNetAddress = actualDoc.XactNetAddress;

         // Contact is the fallback when the doc is none of the three subclasses checked below.
         DocType = (int) ContactTypeEnum.Contact;
         if( actualDoc is ClaimRepDoc )
            DocType = (int) ContactTypeEnum.ClaimRep;
         else if( actualDoc is SalesRepDoc )
            DocType = (int) ContactTypeEnum.SalesRep;
         else if( actualDoc is EstimatorDoc )
            DocType = (int) ContactTypeEnum.Estimator;

         // Phone stays empty unless a primary phone is found.
         Phone = string.Empty;
         PhoneDoc phoneDoc;
         if( actualDoc.ContactMethods.GetPrimaryPhone( out phoneDoc ) )
            Phone = phoneDoc.GetFullPhoneNumber( false );
         
         // Save the doc to a byte[]
         return XactDoc.Save( actualDoc, out DocBytes );
      }
   }// ContactDocData
}
