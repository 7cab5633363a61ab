namespace Core.Interface.ITables
{
    /// <summary>
    /// Provides all the data needed for a grid in the Sketch Directory
    /// that lists non-standard symbols.
    /// </summary>
    public class SketchSymbolSelectionItem : SketchSymbolKey
    {
        /// <summary>
        /// Gets or sets the directory categories.
        /// </summary>
      public string Categories { get; set; }
        /// <summary>
      /// Gets or sets the symbol's Name.
        /// </summary>
      public string Name { get; set; }
    }
}
