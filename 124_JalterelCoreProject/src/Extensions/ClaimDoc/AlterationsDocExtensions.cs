/*
 * Replaces the destination's alteration list with copies of the source's items.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IAlterationsDoc helpers. </summary>
    public static class AlterationsDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IAlterationsDoc source, IAlterationsDoc dest)
        {
            // Clearing first leaves dest with exactly the source's count. Items come new from
            // dest.CreateItem, so the two lists share no entries, and an empty source leaves dest
            // empty.
            dest.Items.Clear();
            foreach (IAlterationDoc alteration in source.Items)
            {
                var itemCopy = dest.CreateItem();
                alteration.CopyTo(itemCopy);
                dest.Items.Add(itemCopy);
            }
        }
    }
}
