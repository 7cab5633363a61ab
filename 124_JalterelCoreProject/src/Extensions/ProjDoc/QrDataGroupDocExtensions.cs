using System.Linq;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// The QR Data Group Document Extensions class
    /// </summary>
    public static class QrDataGroupDocExtensions
    {
        /// <summary>
        /// Copies the Source document to the Destination document without failure.
        /// </summary>
        /// <param name="source">The Source Document</param>
        /// <param name="dest">The Destination Document</param>
        public static void CopyTo(this Jalterel.Core.Project.ProjDoc.IQrDataGroupDoc source, Jalterel.Core.Project.ProjDoc.IQrDataGroupDoc dest)
        {
            // The reference id is copied so GetGroupById on the destination finds the copy.
            dest.GroupReferenceID = source.GroupReferenceID;
            dest.DataActionType = source.DataActionType;

            // Items are cleared and rebuilt; each item copies its own acts in turn.
            dest.Items.Clear();
            foreach (Jalterel.Core.Project.ProjDoc.IQrDataItemDoc parentDoc in source.Items)
            {
                Jalterel.Core.Project.ProjDoc.IQrDataItemDoc child = dest.CreateItem();
                parentDoc.CopyTo(child);
                dest.Items.Add(child);
            }
        }

        /// <summary>
        /// Gets the item doc by its line item reference id.
        /// </summary>
        /// <returns>A IQrDataItemDoc object.</returns>
        public static Jalterel.Core.Project.ProjDoc.IQrDataItemDoc GetItemById(this Jalterel.Core.Project.ProjDoc.IQrDataGroupDoc source, int id)
        {
            // First match or null; duplicate line item ids are not detected.
            return source.Items.FirstOrDefault(x => x.LineItemReferenceID == id);
        }
    }
}
