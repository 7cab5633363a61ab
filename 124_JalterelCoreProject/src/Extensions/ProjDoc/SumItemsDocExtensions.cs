/*
 * Helpers for the summary item collection: lookup by ID, deep copy, sorted insertion and ID
 * allocation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class SumItemsDocExtensions
    {
        public static ISumItemDoc GetFromID(this ISumItemsDoc self, int id)
        {
            return self.Items.FirstOrDefault(sumItemDoc => sumItemDoc.ID == id);
        }

        public static void CopyTo(this ISumItemsDoc source, ISumItemsDoc dest)
        {
            dest.Items.Clear();
            foreach (var sumItemDoc in source.Items)
            {
                var sumItemCopy = dest.CreateItem();
                sumItemDoc.CopyTo(sumItemCopy);
                dest.Items.Add(sumItemCopy);
            }
        }

        /// <summary>
        /// Inserts before the first existing item that Compare ranks at or after the new one, which
        /// keeps the Cat-led ascending order. Example: adding Cat "B" to ["A", "C"] puts it at
        /// index 1. An empty list simply appends.
        /// </summary>
        public static void Add(this ISumItemsDoc self, ISumItemDoc sumItemDoc)
        {
            var index = 0;
            foreach (var doc in self.Items)
            {
                if (doc.Compare(sumItemDoc) >= 0)
                {
                    self.Items.Insert(index, sumItemDoc);
                    return;
                }

                index += 1;
            }

            self.Items.Add(sumItemDoc);
        }

        /// <summary>
        /// Returns the largest ID plus one, or 1 for an empty list; gaps left by removed items are
        /// not reused.
        /// </summary>
        public static int GetNextAvailableId(this ISumItemsDoc self)
        {
            var item = self.Items.OrderByDescending(x => x.ID).FirstOrDefault(); 
            return item == null 
                ? 1 
                : item.ID + 1;
        }
    }
}
