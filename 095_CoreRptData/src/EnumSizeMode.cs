namespace Core.Rpt.Data {

   /// <summary>
   /// The EnumSizeMode determines how report object such as GraphicToken adjust themselves to accommodate the
   /// content they present.
   /// </summary>
   public enum EnumSizeMode {
      /// <summary>
      /// The item is sized to fit the content it presents.
      /// </summary>
      AutoSize,

      /// <summary>
      /// Image will be centerd vertically & horizontally in the allotted space.
      /// </summary>
      CenterImage,

      /// <summary>
      /// The item is postioned at the upper-left corner of the workspace and sized to fit
      /// its contents using a 1:1 ratio.
      /// </summary>
      Normal,

      /// <summary>
      /// The item adjust its size to fit its contents.
      /// </summary>
      StretchImage,
   }

}
