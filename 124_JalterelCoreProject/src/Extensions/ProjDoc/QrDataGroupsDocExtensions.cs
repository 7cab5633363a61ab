using System.Linq;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// The QR Data Groups Document Extensions class
    /// </summary>
    public static class QrDataGroupsDocExtensions
    {
        /// <summary>
        /// Copies the Source document to the Destination document without failure.
        /// </summary>
        /// <param name="source">The Source Document</param>
        /// <param name="dest">The Destination Document</param>
        public static void CopyTo(this Jalterel.Core.Project.ProjDoc.IQrDataGroupsDoc source, Jalterel.Core.Project.ProjDoc.IQrDataGroupsDoc dest)
        {
            // Rebuilds the groups with destination-created children, so the copy has its own group
            // and item objects.
            dest.Items.Clear();
            foreach (Jalterel.Core.Project.ProjDoc.IQrDataGroupDoc parentDoc in source.Items)
            {
                Jalterel.Core.Project.ProjDoc.IQrDataGroupDoc child = dest.CreateItem();
                parentDoc.CopyTo(child);
                dest.Items.Add(child);
            }
        }

        /// <summary>
        /// Gets the group doc by its group reference id.
        /// </summary>
        /// <returns>A IQrDataGroupDoc object.</returns>
        public static Jalterel.Core.Project.ProjDoc.IQrDataGroupDoc GetGroupById(this Jalterel.Core.Project.ProjDoc.IQrDataGroupsDoc source, int id)
        {
            // First match or null.
            return source.Items.FirstOrDefault(x => x.GroupReferenceID == id);
        }
    }
}
