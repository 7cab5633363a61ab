/*
 * Copies a list of referral notes into new destination items, and finds a note by referral ID.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using global::System.Linq;

    using Jalterel.Core.Project.ProjDoc;

    public static class ReferralNotesDocExtensions
    {
        public static void CopyTo(this IReferralNotesDoc source, IReferralNotesDoc dest)
        {
            dest.Items.Clear();
            foreach (var t in source.Items)
            {
                var item = dest.CreateItem();
                t.CopyTo(item);
                dest.Items.Add(item);
            }
        }

        public static bool Get(this IReferralNotesDoc self, string referralID, out IReferralNoteDoc doc)
        {
            // String equality is ordinal and case-sensitive, and the first matching note wins; a
            // null referralID matches only notes whose ReferralID is null.
            doc = self.Items.FirstOrDefault(x => x.ReferralID == referralID);
            return doc != null;
        }
    }
}
