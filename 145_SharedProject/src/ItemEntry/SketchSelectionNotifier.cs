using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// <para>This class will handle the communication between the models and the sketch, for example, when the selected groups change or the added items change in Sketch.</para>
    /// 
    /// <para>The class is implementing a (Push Model) Observer Pattern, which means that the subjects (this class) will call the void methods of the observer when it has updated. In this case, the observer's
    /// method may look like this:
    ///  • void AddedItemsUpdated(IEnumerable&lt;ITransferItemDoc&gt; addedItems)
    /// The method parameter is what the subject will supply the observer when it calls these methods.The subject will call the methods in the order in which they were registered.</para>
    /// </summary>
    public class SketchSelectionNotifier : ISketchSelectionNotifier
    {
        #region Properties
        // There should only ever be one instance of this class within a given API space at a time
        public static SketchSelectionNotifier Instance { get; private set; }

        /// <summary>
        /// Gets all of the ids of all the currently selected groups. Will return all sketch level group ids correlating to the sketch if nothing is selected.
        /// </summary>
        private List<int> SelectedGroupIDs
        {
            get
            {
                // With no real selection, items are gathered from every group of the sketch
                // instead of none.
                return IsNothingSelected ? _xm8ItemEntryOps.AllGroupIDs : _selectedGroups;
            }
        }

        /// <summary>
        /// Returns true if nothing is selected.
        /// </summary>
        private bool IsNothingSelected
        {
            get
            {
                if (_selectedGroups == null)
                    return true;

                // A single selected group that is the sketch level itself counts as nothing
                // selected.
                switch (_selectedGroups.Count)
                {
                    case 0:
                        return true;
                    case 1:
                        return _xm8ItemEntryOps.IsSketchLevel(_selectedGroups[0]);
                    default:
                        return false;
                }
            }
        }
        #endregion Properties

        #region Members
        #region Observers
        readonly List<IAddedItemsObserver> _addedItemsObservers = new List<IAddedItemsObserver>();
        readonly List<IDeletedItemsObserver> _deletedItemsObservers = new List<IDeletedItemsObserver>();
        readonly List<ISelectedGroupsObserver> _selectedGroupsObservers = new List<ISelectedGroupsObserver>();
        #endregion Observer

        /// <summary>
        /// List of the currently added items for the selected groups.
        /// </summary>
        readonly List<TransferItemDoc> _addedItems = new List<TransferItemDoc>();

        /// <summary>
        /// List of the currently selected groups (Groups can only be selected, Items can only be unattached).
        /// </summary>
        readonly List<int> _selectedGroups = new List<int>();


        /// <summary>
        /// The methods contained in the IXm8ItemEntryOperations for this class are expected to be written with the
        /// latest active partial estimate in mind. If the design is changed to allow for the dlg to stay open whilst
        /// a partial estimate is toggled outside of the dlg, then any IXm8ItemEntryOp must be from the spec of the
        /// correct partial estimate.
        /// </summary>
        private IXm8ItemEntryOperations _xm8ItemEntryOps;
        #endregion Members

        /// <summary>
        /// Provides methods to observers that allow them to get or change certain information about the estimate. All methods should be considered thread-unsafe.
        /// Additionally, it initializes all groups that should be considered the "selected" groups if needed.
        /// </summary>
        public SketchSelectionNotifier(IXm8ItemEntryOperations itemEntryOps)
        {
            _xm8ItemEntryOps = itemEntryOps;// This is expected to be the latest active partiales;

            // Set initial selected groups information
            UpdateSelectedGroups(_xm8ItemEntryOps.GetSelectedGroupsFromSketch());
        }

        #region Sketch observer methods
        /// <summary>
        /// Registers a deleted items observer with the SketchSelectionNotifier. Note that calling a C\CAL function (e.g. DoCalc) causes the API to consider all items deleted.
        /// The only indication that items have been "deleted" in this case is that the C/CAL functions will call this function, therefore, this method will be called with a flat
        /// 0 (meaning all items should be considered "deleted").
        /// See <see cref="IDeletedItemsObserver"/> for more information.
        /// </summary>
        /// <param name="observer">Observer to register with this class. See <see cref="IDeletedItemsObserver"/> for more information.</param>
        public IDisposable RegisterFinishedUpdatingItemsObserver(IDeletedItemsObserver observer)
        {
            // Duplicate registrations are ignored, and each registration still returns a
            // disposable that removes the observer.
            if (!_deletedItemsObservers.Contains(observer))
                _deletedItemsObservers.Add(observer);

            return new Unsubscriber<IDeletedItemsObserver>(_deletedItemsObservers, observer);
        }



        /// <summary>
        /// Registers an added items observer with the SketchSelectionNotifier. Note that this will only reflect the currently "Selected Groups" which by default is the groups
        /// of the whole sketch when the sketch is first opened.
        /// See <see cref="IAddedItemsObserver"/> for more information.
        /// </summary>
        /// <param name="observer">Observer to register with this class. See <see cref="IAddedItemsObserver"/> for more information.</param>
        public IDisposable RegisterAddedItemsObserver(IAddedItemsObserver observer)
        {
            if (!_addedItemsObservers.Contains(observer))
            {
                _addedItemsObservers.Add(observer);
                // A new observer receives the current added items at once, so it does not wait for
                // the next change.
                observer.AddedItemsUpdated(AddedItems);
            }

            return new Unsubscriber<IAddedItemsObserver>(_addedItemsObservers, observer);
        }

        /// <summary>
        /// Registers a selected groups observer with the SketchSelectionNotifier. The observer is immediately given the currently selected groups.
        /// See <see cref="ISelectedGroupsObserver"/> for more information.
        /// </summary>
        /// <param name="observer">Observer to register with this class. See <see cref="ISelectedGroupsObserver"/> for more information.</param>
        public IDisposable RegisterSelectedGroupsObserver(ISelectedGroupsObserver observer)
        {
            if (!_selectedGroupsObservers.Contains(observer))
            {
                _selectedGroupsObservers.Add(observer);
                // A new observer is given the current selection straight away.
                observer.SelectedGroupsUpdated(SelectedGroups);
            }
            
            return new Unsubscriber<ISelectedGroupsObserver>(_selectedGroupsObservers, observer);
        }

        /// <summary>
        /// Called when we no longer know what is deleted--usually indicative of running a C or CAL command.
        /// </summary>
        public void DeletedItems()
        {
            // Each observer is called in registration order, with no argument saying which items
            // went.
            foreach (var observer in _deletedItemsObservers)
                observer.DeletedItems();
        }

        /// <summary>
        /// Called from C/CAL function that changes transfer/added items.
        /// Updates estimate's transfer items and notifies added items observers
        /// </summary>
        public void UpdateAddedItems()
        {
            // The list is rebuilt before observers are told, so they see the new items.
            ReloadAddedItemsList();
            NotifyAddedItemObservers();
        }

        /// <summary>
        /// Reloads the list of _addedItems, which is every ItemDoc of every selected group mapped into a dictionary to avoid duplicates, then converting that back into a list and saving it.
        /// </summary>
        private void ReloadAddedItemsList()
        {
            // Keyed by RefItemID, so an item found in several selected groups appears once, the
            // last one read winning.
            var addedItemsMap = new Dictionary<int, TransferItemDoc>();
            foreach (int grpID in SelectedGroupIDs)
            {
                GroupingDoc thisGroup;
                // Groups whose doc cannot be fetched are skipped.
                if (_xm8ItemEntryOps.GetGroupingDoc(grpID, out thisGroup))
                {
                    foreach (var doc in GetTransferItemDocs(thisGroup.Items))
                        addedItemsMap[doc.RefItemID] = (TransferItemDoc)doc;
                }
            }

            // Reload added items
            _addedItems.Clear();
            _addedItems.AddRange(addedItemsMap.Values);
        }

        /// <summary>
        /// Only an item already in the list is replaced; an unknown RefItemID changes nothing and
        /// notifies no one. The replacement moves to the end of the list.
        /// </summary>
        public void UpdateAddedItem(TransferItemDoc item)
        {
            var targetDoc = _addedItems.FirstOrDefault(x => x.RefItemID == item.RefItemID);
            if (targetDoc != null)
            {
                _addedItems.Remove(targetDoc);
                _addedItems.Add(item);

                // notify callers
                NotifyAddedItemObservers();
            }
        }

        /// <summary>
        /// Updates the currently selected groups.
        /// </summary>
        /// <param name="selections">If specified, will make sure that the newly selected transfer items are set to these selections.</param>
        public void UpdateSelectedGroups(List<int> selections = null)
        {
            // Clear and reset the list
            _selectedGroups.Clear();

            // The REF Grp ID will be the current sketch if the user does not select a grouping for the new item.
            // If groups are currently selected, we will use the new full list the user selected in the model.
            _selectedGroups.AddRange(selections ?? _xm8ItemEntryOps.GetSelectedGroupsFromSketch());

            // Update items in the selected group
            UpdateAddedItems();

            // notify callers
            NotifySelectedGroupsObservers(SelectedGroups);
        }
        #endregion Sketch observer methods

        #region Private methods
        private void NotifyAddedItemObservers()
        {
            foreach (var observer in _addedItemsObservers)
                observer.AddedItemsUpdated(AddedItems);
        }

        /// <summary>
        /// The argument is unused; observers always get the current selection.
        /// </summary>
        private void NotifySelectedGroupsObservers(IEnumerable<int> oldSelectedGroups)
        {
            foreach (var observer in _selectedGroupsObservers)
                observer.SelectedGroupsUpdated(SelectedGroups);
        }

        private IEnumerable<ITransferItemDoc> GetTransferItemDocs(ItemsDoc items)
        {
            ItemDoc curItemDoc;
            // An empty items doc yields nothing.
            if (!items.GetFirst(out curItemDoc) )
                yield break;

            do
            {
                var doc = GetTransferItemFromItem(curItemDoc);
                if (doc != null)
                    yield return doc;
            } while (items.GetNext(ref curItemDoc));
        }

        /// <summary>
        /// Converts a back-core ItemDoc to an ITransferItemDoc if possible.
        /// </summary>
        private TransferItemDoc GetTransferItemFromItem(ItemDoc item)
        {
             // Attached items are left out, so only top-level items count as added.
             return item.Attached ? null : _xm8ItemEntryOps.CreateTransferItemFromLinObj(item);
        }
        #endregion Private methods

        #region AddedItemsManager methods
        /// <summary>
        /// List of all of the items for all of the selected groups.
        /// </summary>
        public IEnumerable<TransferItemDoc> AddedItems => _addedItems;

        /// <summary>
        /// The currently selected groups.
        /// </summary>
        public IEnumerable<int> SelectedGroups => _selectedGroups;
        #endregion AddedItemsManager methods

        private class Unsubscriber<T> : IDisposable
        {
            private List<T> _observers;
            private T _observer;

            public Unsubscriber(List<T> observers, T observer)
            {
                _observers = observers;
                _observer = observer;
            }

            /// <summary>
            /// Removal is done only once; disposing again does nothing.
            /// </summary>
            public void Dispose()
            {
                if (_observer != null && _observers.Contains(_observer))
                    _observers.Remove(_observer);
            }
        }

        /// <summary>
        /// Replaces any earlier instance, and earlier observers are not carried over.
        /// </summary>
        public static void CreateSingleton(IXm8ItemEntryOperations itemEntryOps)
        {
            Instance = new SketchSelectionNotifier(itemEntryOps);
        }
    }
}
