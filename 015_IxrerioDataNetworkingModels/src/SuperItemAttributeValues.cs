/*
 * A single attribute value despite the plural name, with language-specific text, a Sort and a
 * Rank.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class SuperItemAttributeValues
    {
        public string Id { get; set; }
        public LanguageSpecificValues Value { get; set; }
        public int Sort { get; set; }
        public int Rank { get; set; }
    }
}
