/*
 * Keeps a project's image documents as an ordered list in Items and changes that list in place. A
 * whole-collection copy rebuilds dest from items made by dest.CreateItem and filled by the
 * single-image CopyTo. IDs are issued one above the highest present. Lookup, removal and insertion
 * work by ID, and moves work by index, so these methods alone set list order.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using System.Collections.Generic;
    using System.Linq;
    using Project.ProjDoc;

    public static class ProjImagesDocExtensions
    {
        /// <summary>
        /// Clears dest first, so it ends with one fresh copy per source item, in source order; an
        /// empty source leaves dest empty.
        /// </summary>
        public static void CopyTo(this IProjImagesDoc source, IProjImagesDoc dest)
        {
            dest.Items.Clear();
            foreach (var item in source.Items)
            {
                var itemCopy = dest.CreateItem();
                item.CopyTo(itemCopy);
                dest.Items.Add(itemCopy);
            }
        }

        public static void Remove(this IProjImagesDoc self, IProjImageDoc doc, string externalPath = null)
        {
            self.Items.Remove(doc);
        }

        /// <summary>
        /// Keeps list order. An image qualifies when its GroupID is in listOfIds. When
        /// includeOverheadImages is false, an image whose Type is "overhead" in any letter case is
        /// left out. An empty ID list gives an empty result.
        /// </summary>
        public static List<IProjImageDoc> GetListOfRoofImages(this IProjImagesDoc self, List<int> listOfIds, bool includeOverheadImages)
        {
            var list = new List<IProjImageDoc>();
            foreach (var projImageDoc in self.Items)
            {
                if (IsRoofImage(projImageDoc, listOfIds, includeOverheadImages))
                {
                    list.Add(projImageDoc);
                }
            }

            return list;
        }

        private static bool IsRoofImage(IProjImageDoc projImageDoc, List<int> aerialImageGroupIDs, bool includeOverheadImages)
        {
            if (!aerialImageGroupIDs.Contains(projImageDoc.GroupID))
            {
                return false;
            }

            if (!includeOverheadImages && projImageDoc.Type.ToLower().CompareTo("overhead") == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns one above the highest ID and ignores gaps: IDs 3, 8 and 5 give 9, and an empty
        /// collection gives 1.
        /// </summary>
        public static int NextAvailableId(this IProjImagesDoc self)
        {
            var doc = self.Items.OrderByDescending(x => x.ID).FirstOrDefault();
            return doc == null ? 1 : doc.ID + 1;
        }

        public static IProjImageDoc GetById(this IProjImagesDoc self, int id)
        {
            return self.Items.FirstOrDefault(x => x.ID == id);
        }

        public static bool RemoveById(this IProjImagesDoc self, int id)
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
        /// Appends imageDoc when no item has the given ID. Otherwise it goes just before or just
        /// after that item: with IDs 4, 7 and 9, inserting after 7 gives 4, 7, new, 9, and
        /// inserting after 9 appends.
        /// </summary>
        public static void Insert(this IProjImagesDoc self, IProjImageDoc imageDoc, int id, bool insertBefore)
        {
            var index = self.Items.IndexOf(self.GetById(id));
            if (index < 0)
            {
                self.Items.Add(imageDoc);
                return;
            }

            if (insertBefore)
            {
                self.Items.Insert(index, imageDoc);
                return;
            }

            if (index + 1 == self.Items.Count)
            {
                self.Items.Add(imageDoc);
                return;
            }

            self.Items.Insert(index + 1, imageDoc);
        }

        /// <summary>
        /// The index counts positions after the item is taken out, so moving A to 2 in A, B, C
        /// gives B, C, A. The list then holds a copy rather than the original object.
        /// currentProjImageDoc is replaced with a further copy, so neither the caller's old
        /// reference nor the new one is the object in the list.
        /// </summary>
        public static void MoveToNewIndex(this IProjImagesDoc self, int index, ref IProjImageDoc currentProjImageDoc)
        {
            var tmpProjImageDoc = self.CreateItem();
            currentProjImageDoc.CopyTo(tmpProjImageDoc, false);

            var currentIndex = self.Items.IndexOf(currentProjImageDoc);
            // If the item is not in the list or is already at index, neither the list nor the
            // reference changes, and the copy made above is dropped.
            if (currentIndex < 0 || currentIndex == index)
            {
                return;
            }

            self.Items.Remove(currentProjImageDoc);
            self.Items.Insert(index, tmpProjImageDoc);

            currentProjImageDoc = self.CreateItem();
            tmpProjImageDoc.CopyTo(currentProjImageDoc, false);
        }

        /// <summary>
        /// Looks for an exact, case-sensitive TextureID match. A null or empty textureID always
        /// returns false.
        /// </summary>
        public static bool Contains(this IProjImagesDoc self, string textureID)
        {
            if (string.IsNullOrEmpty(textureID))
            {
                return false;
            }

            foreach (var proimage in self.Items)
            {
                if (proimage.TextureID == textureID)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
