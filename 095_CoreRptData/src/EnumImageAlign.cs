namespace Core.Rpt.Data {

   /// <summary>
   /// This enum describes the alignment of an image in a GraphicToken
   /// </summary>
   public enum EnumImageAlign {
      /// <summary>
      /// Image's top left corner will be placed in the top left corner of the GraphicToken.
      /// </summary>
      Top,

      /// <summary>
      /// Image will be normally aligned in a GraphicToken.  This means centered vertically
      /// and if wider than GraphicToken width, it should start on the left-hand side so the 
      /// button of the image is cut off on the right-hand side of the GraphicToken.  If narrower than 
      /// the GraphicToken, it will be centered in the white space.
      /// </summary>
      Normal,
   }

}
