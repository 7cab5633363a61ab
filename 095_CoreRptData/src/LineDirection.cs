namespace Core.Rpt.Data {

   /// <summary>
   /// This enum indecates a direction
   /// </summary>
   public enum LineDirection {
      /// <summary>
      /// Indicates horizontal direction - left/right
      /// </summary>
      Horizontal,
      /// <summary>
      /// Indicates vertical direction - up/down
      /// </summary>
      Vertical
   }
}
