/*
 * Keeps a collection of Xm8 previous-loss records matched by upper-cased claim number. Add first
 * drops any record with the same claim number, ignoring case, and then appends the new one. This
 * keeps one record per claim for records added that way. A null ClaimNumber would fail at ToUpper.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PrevLossesXm8DocExtensions
    {

        public static void CopyTo(this IPrevLossesXm8Doc source, IPrevLossesXm8Doc dest)
        {
            dest.Items.Clear();
            foreach (IPrevLossXm8Doc item in source.Items)
            {
                IPrevLossXm8Doc prevLossXm8Doc = dest.CreateItem() as IPrevLossXm8Doc;
                item.CopyTo(prevLossXm8Doc);
                dest.Items.Add(prevLossXm8Doc);
            }
        }

        public static void Add(this IPrevLossesXm8Doc self, IPrevLossXm8Doc xm8Doc)
        {
            Remove(self, xm8Doc.ClaimNumber.ToUpper());
            self.Items.Add(xm8Doc);
        }

        public static void Remove(this IPrevLossesXm8Doc self, string name)
        {
            IPrevLossXm8Doc xm8Doc;
            if (self.Get(name, out xm8Doc))
            {
                self.Items.Remove(xm8Doc);
            }
        }

        public static bool Get(this IPrevLossesXm8Doc self, string name, out IPrevLossXm8Doc xm8Doc)
        {
            // Only the stored claim numbers are upper-cased, so callers must pass an upper-case
            // name: "x9" finds nothing, while "X9" finds a stored "x9".
            xm8Doc = self.Items.FirstOrDefault(x => x.ClaimNumber.ToUpper() == name);
            return xm8Doc != null;
        }
    }
}
