using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Interface.ITables
{
   public class CompanySelectionItem
   {
      public string Code             { get; set; }
      public string Name             { get; set; }
      public string XactNetAddress   { get; set; }
      public string Phone            { get; set; }
      public string Street           { get; set; }
      public string City             { get; set; }
      public string State            { get; set; }
      public string PostalCode       { get; set; }
      public string Country          { get; set; }
   } // CompanySelectionItem

   /// <summary>
   /// Adds the company type string to the selection columns.
   /// </summary>
   public class CompanyRecord : CompanySelectionItem
   {
      public string Type             { get; set; }

      /// <summary>
      /// This is plain concatenation: type "Agency" with code "A1" gives "Agency|A1", and a null
      /// part becomes empty.
      /// </summary>
      public static string ComposeUniqueID( string type, string code )
      { 
         return type + "|" + code; 
      }
   } // CompanyRecord

   public class CompanyDocData
   {
      public byte[] DocBytes;
      public string Code;
      public string Name;
      public string Street;
      public string City;
      public string State;
      public string Zip;
      public string Country;
      public string Phone;
      public string XactNetAddress;

      /// <summary>
      /// Null DocBytes is not an error: the method returns true with doc null. Only a failed Load
      /// gives false, and doc is null in that case as well.
      /// </summary>
      public bool ToDoc( [CanBeNull] out CompanyDoc doc )
      {
         if( DocBytes == null )
         {
            doc = null;
            return true;
         }
         
         doc = new CompanyDoc();
         if( doc.Load( DocBytes, true ) == false )
         {
            doc = null;
            return false;
         }

         return true;
      }

      public bool FromDoc( [CanBeNull] CompanyDoc doc )
      {
         if( doc == null )
            return false;

         Code = doc.QuickCode;
         Name = doc.Name;

         // Get values from the primary phone method
         Phone = string.Empty;
         // Phone stays empty when no primary phone is found.
         PhoneDoc phoneDoc;
         if( doc.ContactMethods.GetPrimaryPhone( out phoneDoc ) )
            Phone = phoneDoc.GetFullPhoneNumber( false );

         // Get the addresses from the doc.
         Street = string.Empty;
         City = string.Empty;
         State = string.Empty;
         Zip = string.Empty;
         Country = string.Empty;

         // The address columns are cleared first, so a doc with no addresses leaves them empty
         // instead of keeping values from an earlier call; only the first address is read.
         AddressDoc addressDoc;
         if( doc.Addresses.GetFirst( out addressDoc ) )
         {
            Street = addressDoc.Street;
            City = addressDoc.City;
            // For UK-format addresses the State column is filled from County, and for every other
            // format from State.
            State = addressDoc.Format == Core.Data.AddressFormats.UK ? addressDoc.County : addressDoc.State;
            Zip = addressDoc.Postal;
            // Holds the name that Country.GetName returns for the address's country value, not the
            // raw value.
            Country = Core.Data.Country.GetName( addressDoc.Country );
         }

         // Get the XN Address from the doc
         XactNetAddress = doc.XactNetAddress;

         // Save the doc to a byte[]
         return XactDoc.Save( doc, out DocBytes );
      }
   }// CompanyDocData
}
