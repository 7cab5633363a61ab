/*
 * One entry of SuperItem.Items, linking an ItemId to language-specific attribute text with a rank.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class SuperItemAttributes
    {
        public string Id { get; set; }
        public int Rank { get; set; }
        public string ItemId { get; set; }
        public LanguageSpecificValues Attributes { get; set; }
    }
}
