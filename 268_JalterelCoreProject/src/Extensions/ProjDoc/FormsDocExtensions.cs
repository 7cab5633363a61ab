/*
 * Adds, finds and removes form documents in a forms collection, matching by IdInEst. Lookup
 * returns the first match or null, and removal takes only that first match and ignores unknown
 * ids.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class FormsDocExtensions
    {
        public static bool Add(this IFormsDoc source, IFormDoc addedDoc)
        {
            source.Items.Add(addedDoc);
            return true;
        }

        public static void RemoveByIdInEst(this IFormsDoc source, string idInEst)
        {
            var item = source.GetByIdInEst(idInEst);

            if (item != null)
            {
                source.Items.Remove(item);
            }
        }

        public static IFormDoc GetByIdInEst(this IFormsDoc source, string idInEst)
        {
            return source.Items.FirstOrDefault(x => x.IdInEst == idInEst);
        }
    }
}
