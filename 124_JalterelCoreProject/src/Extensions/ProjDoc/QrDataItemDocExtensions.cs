using System.Linq;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// The QrDataItemDoc Extensions class
    /// </summary>
    public static class QrDataItemDocExtensions
    {
        /// <summary>
        /// Copies the Source object into the Destination object verbatim
        /// </summary>
        /// <param name="source">The source document</param>
        /// <param name="dest">The destination document</param>
        public static void CopyTo(this Jalterel.Core.Project.ProjDoc.IQrDataItemDoc source, Jalterel.Core.Project.ProjDoc.IQrDataItemDoc dest)
        {
            // The reference id is copied so GetItemById on the copied group still finds this item.
            dest.LineItemReferenceID = source.LineItemReferenceID;
            dest.LaborMinimumID = source.LaborMinimumID;
            dest.Removed = source.Removed;
            dest.Category = source.Category;
            dest.LastModifiedUser = source.LastModifiedUser;

            // Acts are cleared and rebuilt with destination-created children.
            dest.Items.Clear();
            foreach (Jalterel.Core.Project.ProjDoc.IQrDataItemActDoc parentDoc in source.Items)
            {
                Jalterel.Core.Project.ProjDoc.IQrDataItemActDoc child = dest.CreateItem();
                parentDoc.CopyTo(child);
                dest.Items.Add(child);
            }
        }

        /// <summary>
        /// Gets the QrDataItemActDoc associated with the given Activity.
        /// </summary>
        /// <param name="self">The IQrDataItemDoc being examined for an activity</param>
        /// <param name="act">The activity we are checking for ex: "Dry", "Detach", "Install"</param>
        /// <param name="itemActDoc">The output document for the item act doc being examined.</param>
        /// <returns>
        /// A bool value of true if its not null.
        /// </returns>
        public static bool GetItemActDoc(this Jalterel.Core.Project.ProjDoc.IQrDataItemDoc self, string act, out Jalterel.Core.Project.ProjDoc.IQrDataItemActDoc itemActDoc)
        {
            // The activity match is exact and case-sensitive; when two acts share an activity,
            // only the first is returned.
            itemActDoc = self.Items.FirstOrDefault(x => x.Activity == act);
            return itemActDoc != null;
        }
    }
}
