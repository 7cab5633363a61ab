namespace Core.Rpt.Data {

   /// <summary>
   /// This enum indecates the justification of text within a certain space
   /// </summary>
   public enum TextAlign {
      /// <summary>
      /// Centered.
      /// </summary>
      Center,
      /// <summary>
      /// Right justified.
      /// </summary>
      Right,
      /// <summary>
      /// Left justified.
      /// </summary>
      Left
   }

}
