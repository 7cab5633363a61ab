/*
 * Wraps a group-code selection item with a translated description. Only Description and Type are
 * copied from the given item, which is not kept.
 */
using Ixrerio.Interface.ITables;

namespace Shared.Data
{
    public class GroupCodeSelectionItemTranslated : GroupCodeSelectionItem
    {
        public GroupCodeSelectionItemTranslated(GroupCodeSelectionItem item, string translatedDescription)
        {
            Description = item.Description;
            Type = item.Type;
            TranslatedDescription = translatedDescription;
        }

        public string TranslatedDescription
        {
            get;
            set;
        }
    }
}
