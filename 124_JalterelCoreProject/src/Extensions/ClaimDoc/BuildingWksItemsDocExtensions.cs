/*
 * Rebuilds the destination's worksheet item list from the source.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IBuildingWksItemsDoc helpers.</summary>
    public static class BuildingWksItemsDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IBuildingWksItemsDoc source, IBuildingWksItemsDoc dest)
        {
            // Clearing first drops dest's old items, so the result matches the source's count.
            // Each new item comes from dest.CreateItem, and an empty source leaves dest empty.
            dest.Items.Clear();
            foreach (IBuildingWksItemDoc item in source.Items)
            {
                var itemCopy = dest.CreateItem();
                item.CopyTo(itemCopy);
                dest.Items.Add(itemCopy);
            }
        }
    }
}
