using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// IContentsWksItems extensions.
    /// </summary>
    public static class ContentsWksItemsDocExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this IContentsWksItemsDoc source, IContentsWksItemsDoc dest)
        {
            // Clearing first makes the destination end with exactly the source rows and in the
            // same order; an empty source leaves it empty.
            dest.Items.Clear();

            foreach (var sourceItemsDoc in source.Items)
            {
                // Each row is made by the destination's CreateItem, so the two lists share no row
                // objects.
                var newWksDoc = dest.CreateItem();
                sourceItemsDoc.CopyTo(newWksDoc);
                dest.Items.Add(newWksDoc);
            }
        }
    }
}
