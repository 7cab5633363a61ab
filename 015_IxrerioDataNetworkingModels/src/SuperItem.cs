/*
 * One super item: an id, a rank, a language-specific name and description, its SuperItemAttribute
 * definitions and an Items list of SuperItemAttributes entries.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public class SuperItem
    {
        public string Id { get; set; }
        public int Rank { get; set; }
        public LanguageSpecificValues Name { get; set; }
        public LanguageSpecificValues Desc { get; set; }
        public List<SuperItemAttribute> Attributes { get; set; }
        public List<SuperItemAttributes> Items { get; set; }
    }
}
