using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// IEnclosures doc extensions.
    /// </summary>
    public static class EnclosuresDocExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this IEnclosuresDoc source, IEnclosuresDoc dest)
        {
            // Clearing first means the destination ends with exactly the source's enclosures, each
            // a fresh item made by CreateItem.
            dest.Items.Clear();

            foreach (var sourceItemsDoc in source.Items)
            {
                var newWksDoc = dest.CreateItem();
                sourceItemsDoc.CopyTo(newWksDoc);
                dest.Items.Add(newWksDoc);
            }
        }
    }
}
