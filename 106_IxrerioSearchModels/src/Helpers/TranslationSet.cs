/*
 * One string per language code, filled by the translation lookups; any code left unset stays null.
 */
namespace Ixrerio.Search.Models.Helpers
{
    public class TranslationSet
    {
        public string Nl { get; set; }
        public string En { get; set; }
        public string Fr { get; set; }
        public string De { get; set; }
        public string Pt { get; set; }
        public string Es { get; set; }
    }
}
