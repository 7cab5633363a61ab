/*
 * Applies a macro to the open project: it runs the macro through the sketch operations, then
 * inserts the macro's transfer items into the project and reports counts and ID arrays through out
 * parameters. Selected groups arrive through an observer callback registered in the constructor,
 * and Dispose removes that registration. ApplyCompleteMacro fetches the macro's items and hands
 * them to ApplyPartialMacro, which validates the input and does the work under a lock shared by
 * all instances. Inserted items that did not fail have their usage recorded, and the added-items
 * manager is refreshed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;
using Jalterel.Core.Project;
using Shared.Logging;
using Shared.Project.ItemEntry;

namespace Shared.Project.Macros
{
    public class ApplyMacroModel : ISelectedGroupsObserver, IDisposable
    {
        /// <summary>
        /// Static, so macro application is serialized across every instance of the model, not just
        /// within one.
        /// </summary>
        private static readonly object _lock = new object();
        private readonly IAddedItemsManager _addedItemsManager;
        private readonly ISketchOperations _sketchOperations;
        private MacroTransferItemUtils _transferItemUtils;
        /// <summary>
        /// Returned by the notifier on registration; disposing it stops the SelectedGroupsUpdated
        /// callbacks.
        /// </summary>
        private IDisposable _selectedGroupsUnsubscriber;
        public IXm8ItemEntryOperations Xm8ItemEntryOps { get; private set; }
        /// <summary>
        /// Starts empty, so an apply before the first selection callback inserts no items.
        /// </summary>
        public List<int> SelectedGroups { get; private set; } = new List<int>();

        public ApplyMacroModel(IXm8ItemEntryOperations xm8ItemOps,
                               ISketchOperations sketchOperations,
                               IAddedItemsManager addedItemsManager,
                               ISelectedGroupsNotifier selectionNotifier)
        {
            Xm8ItemEntryOps = xm8ItemOps;
            _addedItemsManager = addedItemsManager;
            _sketchOperations = sketchOperations;
            _transferItemUtils = new MacroTransferItemUtils(xm8ItemOps);
            // Registers this instance as an observer while it is still being constructed, so the
            // model must be disposed to end the subscription.
            _selectedGroupsUnsubscriber = selectionNotifier.RegisterSelectedGroupsObserver(this);
        }

        public MacroStatus ApplyPartialMacro(MacroDoc macroDoc,
                                             IEnumerable<TransferItemDoc> items,
                                             out int numberOfItemsAdded,
                                             out int[] addedItemsAndNotes,
                                             out int[] failedToAddItems)
        {
            // Null input fails at once; every out parameter is still assigned before returning, as
            // C# requires.
            if (macroDoc == null || items == null)
            {
                failedToAddItems = new int[0];
                addedItemsAndNotes = new int[0];
                numberOfItemsAdded = 0;
                return MacroStatus.Fail;
            }

            // A macro without items, or an empty item sequence, returns NoItemsAdded without
            // running the sketch macro or writing any audit entry.
            if (!macroDoc.HasItems || items.Count() == 0)
            {
                failedToAddItems = new int[0];
                numberOfItemsAdded = 0;
                addedItemsAndNotes = new int[0];
                return MacroStatus.NoItemsAdded;
            }

            lock (_lock)
            {
                return ApplyMacroFromItems(macroDoc, items, out numberOfItemsAdded, out addedItemsAndNotes, out failedToAddItems);
            }
        }

        public MacroStatus ApplyCompleteMacro(MacroDoc macroDoc,
                                              out int numberOfItemsAdded,
                                              out int[] addedItemsAndNotes,
                                              out int[] failedToAddItems)
        {
            // Resolves the macro's full item list, then takes the same validated and locked path
            // as a partial apply.
            IEnumerable<TransferItemDoc> macroItems = _transferItemUtils.GetMacroItemsForMacro(macroDoc);
            return ApplyPartialMacro(macroDoc, macroItems, out numberOfItemsAdded, out addedItemsAndNotes, out failedToAddItems);
        }

        private MacroStatus ApplyMacroFromItems(MacroDoc macroDoc,
                                                IEnumerable<TransferItemDoc> items,
                                                out int numberOfItemsAdded,
                                                out int[] addedItemsAndNotes,
                                                out int[] failedToAddItems)
        {
            ItemsLogger.AppliedMacro();

            // The Macro audit entry is written before either step runs, so it appears even
            // when both fail.
            Xm8ItemEntryOps.ProjectAuditTrail(Ixrerio.Data.ProjDoc.AuditType.Macro, string.Empty);
            // The sketch step runs first and only its result is kept; item insertion runs next
            // whatever that result was.
            bool didSucceedRunningMacro = _sketchOperations.RunMacro(macroDoc, false);
            numberOfItemsAdded = InsertMacroItems(items, out addedItemsAndNotes, out failedToAddItems);
            if (!didSucceedRunningMacro)
            {
                // On sketch failure a second audit entry records how many items the insertion step
                // added.
                Xm8ItemEntryOps.ProjectAuditTrail(Ixrerio.Data.ProjDoc.AuditType.MACRO_FAILED, numberOfItemsAdded.ToString());
                if (items.Count() == 0)
                {
                    return MacroStatus.NoItemsAddedSketchMacro;
                }
            }

            if (numberOfItemsAdded == 0)
            {
                if (!didSucceedRunningMacro)
                {
                    return MacroStatus.NoItemsAdded;
                }
                return MacroStatus.EWD2UpgradeItemsMissingCoverage;
            }
            else if (didSucceedRunningMacro)
            {
                return MacroStatus.CantAddSketchMacros;
            }

            return MacroStatus.Success;
        }

        private int InsertMacroItems(IEnumerable<TransferItemDoc> items,
                                     out int[] addedItemsAndNotes,
                                     out int[] failedToAddItems)
        {
            // Nothing is inserted when no group is selected, when the first selected group yields
            // no last item, or when the first transfer item reports missing coverage. Only
            // SelectedGroups[0] and the first item are checked, and linIdx from that group is
            // passed on to the insert.
            if (SelectedGroups.Count == 0 || !Xm8ItemEntryOps.GetLastItemInGroup(SelectedGroups[0], out int linIdx) || Xm8ItemEntryOps.LIN_ContainsMissingCoverage(items.FirstOrDefault()))
            {
                failedToAddItems = new int[0];
                addedItemsAndNotes = new int[0];
                return 0;
            }

            int numberOfItemsAdded = Xm8ItemEntryOps.InsertItemsIntoProject(SelectedGroups, items, linIdx, out addedItemsAndNotes, out failedToAddItems);

            foreach (TransferItemDoc transferItem in items)
            {
                // Each attached note lowers the returned count by one and gets no usage record;
                // for example, an insert count of 5 with 2 attached notes in items returns 3.
                bool isAttachedNote = transferItem.Type == TransferItemType.Note && transferItem.Attached;

                if (isAttachedNote)
                {
                    numberOfItemsAdded--;
                    continue;
                }

                // Failures are matched by RefItemID; only items absent from failedToAddItems have
                // their usage recorded, keyed by Cat followed directly by Sel.
                bool macroTransferItemWasNotSuccessfullyAdded = failedToAddItems.Contains(transferItem.RefItemID);

                if (!macroTransferItemWasNotSuccessfullyAdded)
                {
                    ItemUsage.IncrementItemUse(transferItem.Cat + transferItem.Sel, Xm8ItemEntryOps.PriceListName);
                }
            }

            // Refreshes the manager whose AddedItems list IsItemAdded reads.
            _addedItemsManager.UpdateAddedItems();

            return numberOfItemsAdded;
        }

        public bool IsItemAdded(TransferItemDoc item)
        {
            // Notes match on description alone, so two different notes with equal text count as
            // added; other types use AddedTransferItemDocEqualityComparer.
            if (item.Type == TransferItemType.Note)
            {
                return _addedItemsManager.AddedItems.Any(x => x.Desc == item.Desc);
            }

            return _addedItemsManager.AddedItems.Contains(item, new AddedTransferItemDocEqualityComparer());
        }

        /// <summary>
        /// Callback for when the selected group updates. Updates the list of groups given to us.
        /// </summary>
        /// <param name="newSelectedGroups">The list of newly selected group indexes.</param>
        public void SelectedGroupsUpdated(IEnumerable<int> newSelectedGroups)
        {
            // Copies the sequence, so later changes to the notifier's collection do not alter
            // SelectedGroups.
            SelectedGroups = new List<int>(newSelectedGroups);
        }

        #region IDisposable Support
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Null-conditional, so disposal still works when no unsubscriber was returned.
                _selectedGroupsUnsubscriber?.Dispose();
            }
        }
        #endregion
    }
}
