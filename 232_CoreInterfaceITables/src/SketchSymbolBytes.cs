namespace Core.Interface.ITables
{
    /// <summary>
    /// Provides a means to retrieve the symbol's blob.
    /// </summary>
    public class SketchSymbolBytes : SketchSymbolKey
    {
        /// <summary>
        /// Gets or sets the symbol bytes.
        /// </summary>
        public byte[] Bytes { get; set; }
    }
}
