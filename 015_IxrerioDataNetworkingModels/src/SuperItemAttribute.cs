/*
 * One attribute of a super item, with a language-specific name, a rank and its list of
 * SuperItemAttributeValues.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public class SuperItemAttribute
    {
        public string Id { get; set; }
        public LanguageSpecificValues AttributeName { get; set; }
        public List<SuperItemAttributeValues> Values { get; set; }
        public int Rank { get; set; }
    }
}
