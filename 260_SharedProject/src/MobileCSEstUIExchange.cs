/*
 * Connects the estimate engine's callbacks to a mobile host with no estimate UI of its own. Most
 * callbacks do nothing, write a trace to the console, or return a fixed answer. The working parts
 * are the undo stack, restore points with a timed automatic save, a background save, and an undo
 * that copies a stored snapshot back into the live estimate. Estimate data and price list come
 * from the EDPL passed in, and both saves in this class go through the injected operations object.
 * One lock object serialises restore points, automatic saves and background saves, so two of these
 * saves never run at once.
 */
using System.Collections.Generic;
using Core.Sys.AB;
using Core.Sys.ScaledXML;
using Sketch.CoreInterface;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using System;
using System.Threading.Tasks;
using Sketch.Interface;
using IWindowHandle = Core.Sys.IWindowHandle;
using ABSymbolTree3Doc = Core.Sys.ABSymbolTree3Doc;
using LabelFilters = Core.Data.LabelFilters;
using Tag = Core.Data.Tag;
using EstimateDoc = Ixrerio.Data.ProjDoc.EstimateDoc;

namespace Shared.Project
{
    public class MobileCSEstUIExchange : CSEstUIExchange, IEwd2Communicate
    {
        readonly EDPL _edpl;
        readonly global::Xm8Operations.IXm8EstimateOperations _xm8Ops;
        /// <summary>
        /// Stack of estimate snapshots. Restore points push onto it, EDCommUndo reads its top, and
        /// EDCommPopUndo and EDCommRemoveUndos trim it.
        /// </summary>
        readonly UndoData _undoData = new UndoData();
        /// <summary>
        /// Shared by EDCommSaveRestorePoint, the automatic save inside SaveRestorePoint, and
        /// EDCommSaveEstimateAsync.
        /// </summary>
        readonly object _sketchSyncLockObject = new object();
        /// <summary>
        /// Set at construction, so the first automatic save can happen only after more than
        /// _autoSaveDelay has passed since this object was created.
        /// </summary>
        DateTime _lastAutoSave = DateTime.Now;
        /// <summary>
        /// Milliseconds between automatic saves. Starts at one minute and is recomputed after each
        /// automatic save from how long that save took.
        /// </summary>
        int _autoSaveDelay = 60000;

        public bool Enabled { get; set; } = true;

        public MobileCSEstUIExchange(EDPL edpl, global::Xm8Operations.IXm8EstimateOperations xm8Ops)
        {
            _edpl = edpl;
            _xm8Ops = xm8Ops;
        }

        public event EstUICommunicateEventHandler EstUICommunicate;

        /// <summary>
        /// The estimate is always reported as writable.
        /// </summary>
        public bool IsReadOnly()
        {
            return false;
        }

        #region IEwd2Communicate implementation

        /// <summary>
        /// Change notifications here are only traced to the console; no state is touched.
        /// </summary>
        public void EDCommSetChanged()
        {
            System.Console.WriteLine("EDCommSetChanged");
        }

        public void EDCommResetChanged()
        {
            System.Console.WriteLine("EDCommResetChanged");
        }

        public void EDCommChangeMarkedGroupings(int[] grpIDs)
        {
            System.Console.WriteLine("EDCommChangeMarkedGroupings: {0}", grpIDs);
        }

        public void EDCommLineItemPreRemoval(int itemID)
        {
        }

        public void EDCommLineItemPostInsertion(int preceedingItemID)
        {
        }

        public void EDCommRefreshDimensioning()
        {
        }

        public void EDCommRefreshLineItems()
        {
        }

        public void EDCommRefreshGrouping()
        {
            System.Console.WriteLine("EDCommRefreshGrouping");
        }

        public void EDCommRefreshGroupingTotal()
        {
        }

        public void EDCommRefreshTotals()
        {
        }

        public void EDCommRefreshSummary()
        {
        }

        public void EDCommRefreshMacros()
        {
        }

        public void EDCommGroupingStructModified()
        {
        }

        public void EDCommSketchDimensionsChanged(int grpID)
        {
            System.Console.WriteLine("EDCommSketchDimensionsChanged: {0}", grpID);
        }

        public void EDCommPhotosModified(int oldID, int newID)
        {
        }

        public void EDCommNewPhotosAttached(bool aerialAdded)
        {
        }

        public void EDCommRefreshAll()
        {
        }

        /// <summary>
        /// True when the undo stack has a top entry. The action name returned with it is discarded.
        /// </summary>
        public bool EDCommIsUndoAvailable()
        {
            string action;
            return GetNextUndoAction(out action);
        }

        public void EDCommSetLinInsertionPosForGrp(int itemID, int grpID)
        {
        }

        public void EDCommLabEffChanged()
        {
        }

        public void EDCommOPChanged()
        {
        }

        public bool EDCommCheckUpdatedPriceList(IWindowHandle parentWin)
        {
            return false;
        }

        public void EDCommPrintFlooringCuts(IWindowHandle owner, string currentUICulture)
        {
        }

        public void EDCommChangeCoverageInLIN()
        {
        }

        public bool EDCommIsNameInGrpCodeList(string name)
        {
            return false;
        }

        public void EDCommMenuCommand(int id)
        {
        }

        public void EDCommMenuCommand(int id, bool delayed)
        {
        }

        public void NewPLFilterSelected(string newFilterString)
        {
        }

        public bool EDCommDimensionRoom(int groupID)
        {
            return false;
        }

        public void EDCommPopUndo()
        {
            _undoData.PopUndo();
        }

        public void EDCommRemoveUndos()
        {
            _undoData.RemoveAll();
        }

        public void EDCommChangeDeprecInLIN()
        {
        }

        public void EDCommSaveRestorePoint(string action)
        {
            // SaveRestorePoint takes this same lock again for its automatic save. Monitor locks
            // are re-entrant on one thread, so that nested lock does not block.
            lock (_sketchSyncLockObject)
            {
                SaveRestorePoint(action);
            }
        }

        public void EDCommSaveEstimateAsync(Action OnComplete)
        {
            // Returns at once and saves on a thread-pool thread. Holding the lock keeps this save
            // from overlapping a restore point or an automatic save.
            Task.Run(() =>
            {
                lock (_sketchSyncLockObject)
                {
                    try
                    {
                        _xm8Ops.SaveEstimate(_edpl.ED);
                    }
                    finally
                    {
                        // Call the callback upon complete (even for incomplete OK, there is nothing more we can do).
                        OnComplete?.Invoke();
                    }
                }
            });
        }

        /// <summary>
        /// Replays the top snapshot without removing it first. It is popped only after the
        /// estimate, group marks, sketch and listeners have been refreshed. The result is false
        /// whether or not a snapshot was applied.
        /// </summary>
        public bool EDCommUndo()
        {
            var item = _undoData.GetUndoInstance();
            if (item != null)
            {
                UndoEstDoc(item.EstimateDoc);
                // Group marks pass through a string and are parsed into the live estimate's own
                // marks, rather than the snapshot's object being taken over.
                var groupMarks = item.GroupMarks.ToString();
                var estDta = _edpl.ED;
                estDta.EstItemsGroupMarks.SetFromString(groupMarks);
                estDta.GenerateQuickLookup();
                // The sketch is reopened from the bytes of the restored estimate document's DOM,
                // so it matches the snapshot rather than the edits being undone.
                estDta.SketchDocument.OpenDocument(item.EstimateDoc.GetDOM().Bytes());
                // Only when a sketch workspace is open is it told of the client change and the
                // ExplicitTie feature flag turned off.
                if (estDta.SketchHost.Workspace != null)
                {
                    estDta.SketchHost.Workspace.ClientModifiedSketch();
                    estDta.SketchDocument.SetFeatureFlag(Sketch.CoreEnumerations.FeatureFlags.ExplicitTie, false);
                }

                // Copied to a local first, so an unsubscribe between the null check and the call
                // cannot leave the handler null.
                var handler = EstUICommunicate;
                if (handler != null)
                {
                    EstUICommunicateEventArgs args =
                        new EstUICommunicateEventArgs(CommunicateMessage.RefreshAll, null);
                    handler(this, args);
                }

                _undoData.PopUndo();
            }


            return false;
        }

        public bool EDCommCalcFormula(IWindowHandle parentWin, string calcName, string cat, string sel,
                                      ABSymbolTree3Doc xpertVars, out double qty, out bool found)
        {
            qty = 0;
            found = false;

            return false;
        }

        public void EDCommNewPricelistSelected(string plCode)
        {
        }

        public void EDCommNewChkPntPriceListSelected(string plCode)
        {
        }

        public void EDCommRefreshEstimateTotalBar()
        {
        }

        public void SearchResultsCleared()
        {
        }

        public void PendingSearchesCleared()
        {
        }

        public void CoverageListChanged()
        {
        }

        public void ConnectToXactNet()
        {
        }

        public void EDCommEstItemsFilterChanged(LabelFilters newFilter)
        {
        }

        public void EDCommTagsUpdated(List<Tag> tags)
        {
        }

        public IPriceList GetCurrentPriceList()
        {
            // Null when no EDPL was supplied; otherwise the EDPL's price list.
            if (_edpl == null)
                return null;
            return _edpl.PL;
        }

        // The members below are those of the desktop CSEstUIExchange and IEwd2Communicate that this
        // exchange did not declare; like most callbacks here they do nothing.
        public void Refresh(CommunicateMessage flags)
        {
        }

        public void Refresh(CommunicateMessage flags, object[] parameters)
        {
        }

        public void EDCommGroupingCodesSLAsync(object parent, GroupingElement element, bool showType, Action<GroupingElement> onComplete)
        {
        }

        public void EDCommSketchVirtualKey(uint key, uint count, uint parms)
        {
        }

        public void EDCommRefreshAllFromUndo()
        {
        }

        public void EDCommRefreshDates()
        {
        }

        public void EDCommSetLinInsertionPos(int itemID, int grpID)
        {
        }

        public void EDCommSetSumInsertionPos(int sumID)
        {
        }

        public void EDCommLinListReordered()
        {
        }

        public void EDCommSaveMacro(int grpID, Core.Sys.IDRefList itemIDs, LabelFilters filterType)
        {
        }

        public void EDCommRetrieveMacro(int grpID, int prevID)
        {
        }

        public void EDCommRunMacros(int grpID, int prevID, List<string> macros)
        {
        }

        public void EDCommSavePageData()
        {
        }

        public void ShowSollaTro()
        {
        }

        /// <summary>
        /// loadSharedDefault is ignored; both overloads return the same list.
        /// </summary>
        public IPriceList GetCurrentPriceList(bool loadSharedDefault)
        {
            return GetCurrentPriceList();
        }

        public bool GetTransferCatDoc(string catCode, TransferCategoryDoc trCatDoc)
        {
            return false;
        }

        // No view filter: every item is in view.
        public bool IsItemInViewFilter(TransferItemDoc trItem)
        {
            return true;
        }

        public void RefreshViewFilter()
        {
        }

        #endregion

        /// <summary>
        /// Peeks at the top of the undo stack without removing it. Returns false with an empty
        /// action when the stack is empty.
        /// </summary>
        bool GetNextUndoAction(out string action)
        {
            action = string.Empty;
            var instance = _undoData.GetUndoInstance();
            if (instance == null)
                return false;
            action = instance.Action;
            return true;
        }

        void SaveRestorePoint(string action)
        {
            var estData = _edpl.ED;
            estData.SavbrimeRelInfo(false);
            _undoData.SaveNewUndoCheckpoint(estData, action);
            // The restore point above is always recorded; only the save below is throttled by this
            // elapsed time.
            var timespan = DateTime.Now.Subtract(_lastAutoSave).TotalMilliseconds;
            Console.WriteLine("Last save: " + timespan);
            //Do a save at least once every minute
            if (timespan > _autoSaveDelay)
            {
                lock (_sketchSyncLockObject)
                {
                    var start = DateTime.Now;
                    start = DateTime.Now;
                    _xm8Ops.SaveEstimate(estData);
                    var end = DateTime.Now.Subtract(start).TotalMilliseconds;
                    Console.WriteLine("Estimate saved " + end);
                    // Each full 200 ms of save time beyond the first adds 10 s to the next
                    // interval. A 600 ms save gives (int)(3 - 1) = 2 and a delay of 80000 ms; a
                    // 1000 ms save gives 100000 ms. A 100 ms save gives (int)(-0.5) = 0 and keeps
                    // 60000 ms.
                    int msModifier = (int)(end / 200 - 1);
                    _autoSaveDelay = 60000 + (msModifier * 10000);
                    Console.WriteLine("Next save in: " + _autoSaveDelay);
                    // The next interval is measured from the end of this save, not from its start.
                    _lastAutoSave = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Copies selected parts of the snapshot into the live estimate document, keeping that
        /// document object itself. The Info object is also kept, with only its XpertVars and
        /// LastLineNumber replaced.
        /// </summary>
        void UndoEstDoc(EstimateDoc newEstDoc)
        {
            var oldEstData = _edpl.ED;
            oldEstData.EstimateDoc.Prm = newEstDoc.Prm;
            oldEstData.EstimateDoc.RootGroup = newEstDoc.RootGroup;
            oldEstData.EstimateDoc.EmbeddedPL = newEstDoc.EmbeddedPL;
            oldEstData.EstimateDoc.Images = newEstDoc.Images;
            oldEstData.EstimateDoc.SketchUnderlayImages = newEstDoc.SketchUnderlayImages;
            oldEstData.EstimateDoc.AuditEntries = newEstDoc.AuditEntries;
            // A snapshot without a sketch element leaves the current sketch element in place.
            if (newEstDoc.SketchElement != null)
                oldEstData.EstimateDoc.SketchElement = newEstDoc.SketchElement;
            oldEstData.EstimateDoc.Info.XpertVars = newEstDoc.Info.XpertVars;
            oldEstData.EstimateDoc.Info.LastLineNumber = newEstDoc.Info.LastLineNumber;
        }
    }
}
