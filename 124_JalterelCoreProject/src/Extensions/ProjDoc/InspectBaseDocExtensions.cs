using System.Linq;
using System.Collections.Generic;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// Lookup helpers over inspection items, keyed by integer id.
    /// </summary>
    public static class InspectBaseDocExtensions
    {
        #region instance methods

        /// <summary>
        /// Gets an <see cref="IInspectItemDoc"/> from an id.
        /// </summary>
        /// <param name="self"></param>
        /// <param name="id"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static bool GetInspectItemDocFromId(this IInspectBaseDoc self, int id, out IInspectItemDoc doc)
        {
            // If ids repeat, the first item with that id is returned. If none matches, doc is null
            // and the result is false.
            doc = self.Items.FirstOrDefault(x => x.Id == id);
            return doc != null;
        }

        /// <summary>
        /// Gets a Dictionary of <see cref="IInspectItemDoc"/> from a <see cref="IInspectBaseDoc"/>
        /// The key is the id of a <see cref="IInspectItemDoc"/> and the value is a <see cref="IInspectItemDoc"/>
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static Dictionary<int, IInspectItemDoc> GetInspectItemDocsById(this IInspectBaseDoc self)
        {
            Dictionary<int, IInspectItemDoc> itemDocsById = new Dictionary<int, IInspectItemDoc>();
            foreach (var item in self.Items)
            {
                // The indexer overwrites, so repeated ids keep the last item, while
                // GetInspectItemDocFromId keeps the first.
                itemDocsById[item.Id] = item;
            }

            return itemDocsById;
        }

        #endregion instance methods
    }
}
