/*
 * Copies a list of question groups by rebuilding dest's items through its own CreateItem and the
 * item CopyTo, and looks up a group's notes by ID.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using global::System.Linq;

    using Jalterel.Core.Project.ProjDoc;

    public static class QrDataQuestionGroupsDocExtensions
    {
        public static void CopyTo(this IQrDataQuestionGroupsDoc source, IQrDataQuestionGroupsDoc dest)
        {
            dest.Items.Clear();
            foreach (var t in source.Items)
            {
                var item = dest.CreateItem();
                t.CopyTo(item);
                dest.Items.Add(item);
            }
        }

        public static string GetNotesByID(this IQrDataQuestionGroupsDoc self, int id)
        {
            var doc = self.Items.FirstOrDefault(x => x.ID == id);
            // A missing ID gives an empty string rather than null; if IDs repeat, the first group
            // wins.
            return doc == null ? string.Empty : doc.Notes;
        }
    }
}
