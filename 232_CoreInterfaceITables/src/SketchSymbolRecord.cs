namespace Core.Interface.ITables
{
    /// <summary>
    /// Provides all the data needed in the directory need to identify symbol,
    /// use it in the UI, and download it.
    /// </summary>
    public class SketchSymbolRecord : SketchSymbolSelectionItem
    {
       /// <summary>
       /// Gets or sets the thumbnail graphic of the uploaded symbol, for use in the grid UI purposes.
       /// </summary>
       public byte[] Thumbnail { get; set; }

      /// <summary>
      /// Gets or sets the graphic of the symbol uploaded, for download purpose.
      /// </summary>
      public byte[] Symbol { get; set; }
    }
}
