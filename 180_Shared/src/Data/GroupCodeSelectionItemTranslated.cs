/*
 * Extends a GroupCodeSelectionItem with a translated description, copying only Code and Type from
 * the source item. Other inherited members keep their defaults.
 */
using Ixrerio.Interface.ITables;

namespace Shared.Data
{
    public class GroupCodeSelectionItemTranslated : GroupCodeSelectionItem
    {
        public string TranslatedDescription { get; set; }

        public GroupCodeSelectionItemTranslated(GroupCodeSelectionItem item, string translatedDescription)
        {
            this.Code = item.Code;
            this.Type = item.Type;
            this.TranslatedDescription = translatedDescription;
        }
    }
}
