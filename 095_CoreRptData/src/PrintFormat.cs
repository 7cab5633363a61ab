namespace Core.Rpt.Data {
   /// <summary>
   /// Indicates how the report will be printed.
   /// </summary>
   public enum PrintFormat {
      /// <summary>
      /// Display a preview in a dialog - allows the user to page through report.
      /// </summary>
      Preview,

      /// <summary>
      /// Send to printer.
      /// </summary>
      Print,

      /// <summary>
      /// Create a PDF file
      /// </summary>
      PDF,

      /// <summary>
      /// Create a report text file
      /// </summary>
      File,

      /// <summary>
      /// Print the report to the specified printer, without displaying a progress dialog
      /// </summary>
      PrintNoUI,

      // Named by 011 (Core.Rpt.Print), which no version of the enum held; added at the end, no number moved.
      PDF_LEDGER,
      PDF_LEDGER_NO_DETAIL,
      // Named by 050 (Ixrerio.Rpt.DataParse), which no version of the enum held; added at the end, no number moved.
      Html,
      PDF_PREVIEW,
      PDF_SAVE,
      XAML,
      XPS,
      // Named by 041, which no version of the enum held; added at the end, no number moved.
      Mail,
      // Named by 100 (Ixrerio.UI.Proj: no format chosen; also 149's Undefined, 227's None) and its Letter, which no version of the enum held; added at the end, no number moved.
      None,
      Letter,
      // Named by 070 (Ixrerio.UI.PaymentTracker: the payment summary's print), which no version of the enum held; added at the end, no number moved.
      BOTH,
      // Named by 066 (Ixrerio.UI.VendorInvoice: the invoice's print), which no version of the enum held; added at the end, no number moved.
      FACELESS_LETTER,
   }
}
