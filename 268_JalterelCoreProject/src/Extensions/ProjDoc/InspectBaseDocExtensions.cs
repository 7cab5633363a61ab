/*
 * Builds a new lookup of inspection items keyed by Id; if two items share an Id, the later one in
 * Items wins because the indexer assigns rather than adds.
 */
using System.Collections.Generic;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class InspectBaseDocExtensions
    {
        public static Dictionary<int, IInspectItemDoc> GetInspectItemDocsById(this IInspectBaseDoc self)
        {
            Dictionary<int, IInspectItemDoc> ret = new Dictionary<int, IInspectItemDoc>();

            foreach (IInspectItemDoc inspectItemDoc in self.Items)
            {
                ret[inspectItemDoc.Id] = inspectItemDoc;
            }
            return ret;
        }
    }
}
