/*
 * Separator entry in a menu. It rewrites its data to a fixed automation id and the Splitter type,
 * has no data context, and ignores any search document it is given.
 */
using Core.Data.Res;
using Core.Sys.NoRes;
using Ixrerio.Data;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.Low.Menu
{
    public class SplitterItem : MenuItemBase
    {
        const string AutomationId = "splitter";

        public SplitterItem(MenuItemData data) : base(data.Update(AutomationId, null,
            type: MenuItemType.Splitter
            ))
        {
        }

        public override object GetDataContext() => null;

        public override void SetSearchDoc(SearchPathsDoc searchPathsDoc) { }
    }
}
