/*
 * Treats an item as deleted when every one of its activity entries is deleted, and pushes the tax
 * conversion down to each entry's receipts.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PTItemDocExtensions
    {
        public static bool Deleted(this IPTItemDoc doc)
        {
            // All returns true for an empty Items list, so an item with no entries counts as
            // deleted.
            return doc.Items.All(x => x.Deleted);
        }

        public static void ConvertTaxDollarsToRate(this IPTItemDoc doc)
        {
            foreach (var itemAct in doc.Items)
            {
                itemAct.ConvertTaxDollarsToRate();
            }
        }
    }
}
