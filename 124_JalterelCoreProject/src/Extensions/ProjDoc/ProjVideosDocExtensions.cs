/*
 * Keeps a project's video documents as an ordered list, handled the same way as the image
 * collection. Full copies are built from dest.CreateItem, and IDs are issued one above the
 * highest. Lookup and removal work by ID, insertion goes beside an existing ID, and moves work by
 * index.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using System.Linq;
    using Project.ProjDoc;

    public static class ProjVideosDocExtensions
    {
        public static void CopyTo(this IProjVideosDoc source, IProjVideosDoc dest)
        {
            // Clearing first makes dest an exact, ordered copy of source with no leftover items.
            dest.Items.Clear();
            foreach (var item in source.Items)
            {
                var itemCopy = dest.CreateItem();
                item.CopyTo(itemCopy);
                dest.Items.Add(itemCopy);
            }
        }

        public static void Remove(this IProjVideosDoc self, IProjVideoDoc doc, string externalPath = null)
        {
            self.Items.Remove(doc);
        }

        public static int NextAvailableId(this IProjVideosDoc self)
        {
            // IDs 2, 6 and 4 give 7; an empty list gives 1.
            var doc = self.Items.OrderByDescending(x => x.ID).FirstOrDefault();
            return doc == null ? 1 : doc.ID + 1;
        }

        public static IProjVideoDoc GetById(this IProjVideosDoc self, int id)
        {
            return self.Items.FirstOrDefault(x => x.ID == id);
        }

        public static bool RemoveById(this IProjVideosDoc self, int id)
        {
            var index = self.Items.IndexOf(self.GetById(id));
            if (index >= 0)
            {
                self.Items.RemoveAt(index);
                return true;
            }

            return false;
        }

        /// <summary>
        /// An unknown ID appends videoDoc. Otherwise it goes just before or just after the matching
        /// item.
        /// </summary>
        public static void Insert(this IProjVideosDoc self, IProjVideoDoc videoDoc, int id, bool insertBefore)
        {
            var index = self.Items.IndexOf(self.GetById(id));
            if (index < 0)
            {
                self.Items.Add(videoDoc);
                return;
            }

            if (insertBefore)
            {
                self.Items.Insert(index, videoDoc);
                return;
            }

            if (index + 1 == self.Items.Count)
            {
                self.Items.Add(videoDoc);
                return;
            }

            self.Items.Insert(index + 1, videoDoc);
        }

        /// <summary>
        /// The index counts positions after removal. The list receives a copy rather than the
        /// original object, and the ref parameter is replaced with a further copy. Nothing changes
        /// when the video is missing or already at index.
        /// </summary>
        public static void MoveToNewIndex(this IProjVideosDoc self, int index, ref IProjVideoDoc currentProjVideoDoc)
        {
            var tmpProjVideoDoc = self.CreateItem();
            currentProjVideoDoc.CopyTo(tmpProjVideoDoc, false);

            var currentIndex = self.Items.IndexOf(currentProjVideoDoc);
            if (currentIndex < 0 || currentIndex == index)
            {
                return;
            }

            self.Items.Remove(currentProjVideoDoc);
            self.Items.Insert(index, tmpProjVideoDoc);

            currentProjVideoDoc = self.CreateItem();
            tmpProjVideoDoc.CopyTo(currentProjVideoDoc, false);
        }
    }
}
