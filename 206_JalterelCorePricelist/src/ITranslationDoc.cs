namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Interface to the Core C# 'Translation' object.
    /// </summary>
    public interface ITranslationDoc
    {
        /// <summary>
        /// LangCode pairs a language with the translated Value.
        /// </summary>
        string LangCode { get; set; }
        string Value { get; set; }
    }
}
