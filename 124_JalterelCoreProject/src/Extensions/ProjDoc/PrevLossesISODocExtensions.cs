/*
 * Keeps a collection of ISO previous-loss records matched by upper-cased claim number. Add removes
 * any record whose claim number matches, ignoring case, before appending. Records added through
 * Add therefore stay one per claim. ClaimNumber must be non-null, since ToUpper is called on it.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PrevLossesISODocExtensions
    {

        public static void CopyTo(this IPrevLossesISODoc source, IPrevLossesISODoc dest)
        {
            dest.Items.Clear();
            foreach (IPrevLossISODoc item in source.Items)
            {
                IPrevLossISODoc prevLossISODoc = dest.CreateItem() as IPrevLossISODoc;
                item.CopyTo(prevLossISODoc);
                dest.Items.Add(prevLossISODoc);
            }
        }

        public static void Add(this IPrevLossesISODoc self, IPrevLossISODoc isoDoc)
        {
            Remove(self, isoDoc.ClaimNumber.ToUpper());
            self.Items.Add(isoDoc);
        }

        public static void Remove(this IPrevLossesISODoc self, string name)
        {
            IPrevLossISODoc isoDoc;
            if (self.Get(name, out isoDoc))
            {
                self.Items.Remove(isoDoc);
            }
        }

        public static bool Get(this IPrevLossesISODoc self, string name, out IPrevLossISODoc isoDoc)
        {
            // Only each item's claim number is upper-cased, so name must already be upper case:
            // "ab1" never matches, while "AB1" matches a stored "ab1".
            isoDoc = self.Items.FirstOrDefault(x => x.ClaimNumber.ToUpper() == name);
            return isoDoc != null;
        }
    }
}
