/*
 * Appends a sequence's items to an observable collection one by one, in order, so each Add raises
 * its own change notification.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Sys;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    internal static class ObservableCollectionExtensions
    {
        public static void AddRange<T>([NotNull] this ObservableCollection<T> collection, [NotNull] IEnumerable<T> other)
        {
            foreach (var item in other)
            {
                collection.Add(item);
            }
        }
    }
}
