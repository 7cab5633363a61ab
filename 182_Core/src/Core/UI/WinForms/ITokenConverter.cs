namespace Core.UI.WinForms
{
    /// <summary>
    /// Interface to a class that know how to convert tokens in text strings
    /// </summary>
    public interface ITokenConverter
    {
        /// <summary>
        /// Returns the text after token conversion; the result is used as displayed text.
        /// </summary>
        string ConvertToken( string text );
    }
}
