namespace Core.Rpt.Data {

   /// <summary>
   /// This enum indicates the paper orientation in the context of report design.
   /// </summary>
   public enum PaperOrientation {
      /// <summary>
      /// The paper orientation is portrait
      /// </summary>
      Portrait,

      /// <summary>
      /// The paper orientation is landscape
      /// </summary>
      Landscape
   }

}
