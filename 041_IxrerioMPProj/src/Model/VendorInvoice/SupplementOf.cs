namespace Ixrerio.MP.Proj.Model.VendorInvoice
{
   using Core.Sys;

   /// <summary>
   /// Names the earlier invoice that a supplement invoice points back to, both by creation date and
   /// by doc ID.
   /// </summary>
   public class SupplementOf
   {
      /// <summary>
      /// A user-friendly representation of the original invoice date
      /// </summary>
      public string SupplementDateDisplay { get; set; }

      /// <summary>
      /// The original invoice date
      /// </summary>
      public XWDateTime SupplementDate { get; set; }

      /// <summary>
      /// The original invoice doc ID
      /// </summary>
      public string InvoiceDocID { get; set; }

      public SupplementOf() 
      {
      }

      public SupplementOf(XWDateTime supplementDate, string invoiceDocID) 
      {
         SupplementDate = supplementDate;
         // The display string is captured once here, so setting SupplementDate later leaves
         // SupplementDateDisplay stale.
         SupplementDateDisplay = supplementDate.ToString();
         InvoiceDocID = invoiceDocID;
      }
   }
}
