/*
 * Pastes the items of a transfer container into every marked group of an estimate, and adds notes
 * built from an item's definition. InsertTransferableItemsAsync first screens the whole paste,
 * then builds a queue with one entry per item per group, marking the entries that need a duplicate
 * or quantity prompt. It stores that queue and the run's state in static fields, which
 * ProcessResultsAsync drains, so only one paste can run at a time. While items are added, the
 * estimate's UIExchange is detached and later restored, and prompts from LinDuplicateCheck are
 * awaited by blocking on an event that their callbacks signal. At the end, a LineItemsAddedMessage
 * is sent and the caller's onComplete receives the container and the new item IDs.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using static Core.Busi.GlobalXCMILSearch;
using Core.Data;
using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.EDPL;
using Ixrerio.MP.EWD.Model.XactContents.Messages;

namespace Ixrerio.MP.EWD.Model.LinHelpers
{
	public struct LinUtilInsertData
	{
		[NotNull] public EDPL Edpl { get; set; }
		public IntPtr ParentWin { get; set; }
		[NotNull] public TransferContainerDoc Container { get; set; }
		public int PreceedingItemID { get; set; }
		[CanBeNull] public LinDuplicateCheck PLinDupChk { get; set; }
		public bool SetEditPadToLast { get; set; }
		public LinInsertSource InsertSource { get; set; }
	}

	public class LinUtil
	{
		/// <summary>
		/// The UI sets these hooks; when a hook is null, its warning or dialog is simply not shown.
		/// </summary>
		public static Action<string> ShowWarningModel;
		public static Action<TransferItemDoc, EditMode, Action<TransferItemDoc>> ShowLinPadDialog;
		public static Action<int, int> SetInsertPosition;
		/// <summary>
		/// State for the paste in progress, set by InsertTransferableItemsAsync and cleared at the
		/// end of ProcessResultsAsync.
		/// </summary>
		private static Queue<ItemDuplicateResult> _itemDuplicateResults;
		private static PasteItemSet _pasteItemSet;
		private static IDRefList _newItemIds;
		private static LinUtilInsertData _data;
		private static int _currentGroup;
		private static Action<TransferContainerDoc, IDRefList> _onComplete;
		private static CSEstUIExchange _uiExchange;

		/// <summary>
		/// The paste stops before any item is added if the duplicate checker's last selected or
		/// quantity option carries the abort bit, or if upgrade items lack coverage. In those cases
		/// onComplete is called at once with an empty ID list.
		/// </summary>
		public static void InsertTransferableItemsAsync(GroupMarks grpMarks, LinUtilInsertData data, Action<TransferContainerDoc, IDRefList> onComplete)
		{
			var newItemIds = new IDRefList();
			var processItems = true;

			if (data.PLinDupChk != null)
			{
				if (((data.PLinDupChk.LastOptionSelected & Options.LIN_DC_ABORT) != 0) || ((data.PLinDupChk.LastOptionQuantity & Options.LIN_DC_ABORT) != 0))
				{
					processItems = false;
				}
			}

			if (data.Container.ContainsUpgradeItem && processItems)
			{
				var estData = data.Edpl.ED;
				if (estData.LIN_ContainsMissingCoverage(data.Container))
				{
					if (ShowWarningModel != null)
					{
						ShowWarningModel(RS.EWD2_UPGRADE_ITEMS_MISSING_COVERAGE);
					}
					processItems = false;
				}
			}

			if (processItems == false)
			{
				SysAction.RunAction(onComplete, data.Container, newItemIds);
				return;
			}

			var resultsQueue = CheckGroupsAndItemsMarkDuplicatesFixed(grpMarks.GetMarkedGrpIDs(), data);
			_pasteItemSet = null;
			_newItemIds = newItemIds;
			_data = data;
			_currentGroup = -1;
			_onComplete = onComplete;
			_itemDuplicateResults = resultsQueue;
			_uiExchange = _data.Edpl.ED.UIExchange;
			// UIExchange is detached while items are pasted, and ProcessResultsAsync restores the
			// saved value before the last entry and again at the end.
			_data.Edpl.ED.UIExchange = null;
			ProcessResultsAsync();
		}

		/// <summary>
		/// Duplicate and Quantity mark which prompts an entry needs, while Skip marks an entry
		/// whose quantity could not be evaluated and so is never pasted.
		/// </summary>
		[Flags]
		private enum AskUserType
		{
			None = 0,
			Duplicate = 1,
			Quantity = 2,
			Skip = 3
		}

		/// <summary>
		/// Proceed adds the item, and Modify opens the edit pad on a copy of it. Skip and Done add
		/// nothing.
		/// </summary>
		private enum DuplicateCheckResult
		{
			Proceed,
			Skip,
			Modify,
			Done
		}

		private struct ItemDuplicateResult
		{
			public int GroupId;
			public AskUserType Type;
			public TransferItemDoc Doc;
		}

		/// <summary>
		/// Each container item is copied once for every group, so two groups with three items give
		/// six entries, queued group by group in item order. Checks run only when a duplicate
		/// checker is present and only for entries of the Item type.
		/// </summary>
		private static Queue<ItemDuplicateResult> CheckGroupsAndItemsMarkDuplicatesFixed([NotNull] int[] groups, LinUtilInsertData data)
		{
			var resultsQueue = new Queue<ItemDuplicateResult>();
			for (int i = 0; i < groups.Length; i++)
			{
				int group = groups[i];
				TransferItemDoc trItem;

				// A container with no items adds no entries for this group.
				if (!data.Container.Items.GetFirstItem(out trItem))
				{
					continue;
				}

				var estData = data.Edpl.ED;
				do
				{
					var newItem = TransferItemDoc.Create();
					newItem.Assign(trItem);
					newItem.Container.LaborCostModel = data.Container.LaborCostModel;

					var itemFlags = AskUserType.None;
					if (data.PLinDupChk != null && (newItem.Type == Jalterel.Core.Project.TransferItemType.Item))
					{
						// Items from the MIL search are matched by vendor and item ID, and other
						// items by category, selection and activity. Component-derived items that
						// are not from the MIL search are never treated as duplicates.
						var isDuplicate = newItem.IsFromMIL
							? estData.DoesLineItemExist(group, newItem.SearchResultItem.VendorID, newItem.SearchResultItem.ItemID)
							: (!newItem.FromComponent) && estData.DoesLineItemExist(group, newItem.Cat, newItem.Sel, newItem.Act);
						if (isDuplicate)
						{
							itemFlags |= AskUserType.Duplicate;
						}

						var qtyExceeded = false;
						var qty = 0.0;
						var ans = "";
						if (!estData.EvaluateCalculationAndFormula(new XwWindow(data.ParentWin), newItem, group, 0, out qty, out qtyExceeded, false, true, out ans, false))
						{
							// When evaluation fails, "EA" items fall back to their plain Qty as
							// the calculation, and items in any other unit are flagged for
							// skipping.
							if (newItem.Unit == "EA")
							{
								newItem.Calc = SysConvert.DoubleToString(newItem.Qty);
								qtyExceeded = false;
							}
							else
							{
								itemFlags = AskUserType.Skip;
							}
						}
						if (qtyExceeded)
						{
							itemFlags |= AskUserType.Quantity;
						}
					}
					resultsQueue.Enqueue(new ItemDuplicateResult { Doc = newItem, GroupId = group, Type = itemFlags });
				} while (data.Container.Items.GetNextItem(ref trItem));
			}
			return resultsQueue;
		}

		/// <summary>
		/// Entries are handled in queue order, and a new PasteItemSet is started at
		/// PreceedingItemID whenever the group changes. Each prompt blocks this loop on the event
		/// until the checker's callback signals it.
		/// </summary>
		private static void ProcessResultsAsync()
		{
			while (_itemDuplicateResults.Count > 0)
			{
				//last one
				if (_itemDuplicateResults.Count == 1)
				{
					// Restoring UIExchange here means the last pasted item is added with the UI
					// exchange in place.
					_data.Edpl.ED.UIExchange = _uiExchange;
				}
				ItemDuplicateResult currentItem = _itemDuplicateResults.Dequeue();
				TransferItemDoc transferItem = currentItem.Doc;

				//we just switched locations
				if (currentItem.GroupId != _currentGroup)
				{
					if (_pasteItemSet != null)
					{
						EndProcessSetPad(_pasteItemSet, _data);
					}
					_pasteItemSet = new PasteItemSet(_data.Edpl.ED, currentItem.GroupId, _data.PreceedingItemID, _data.InsertSource);
					_currentGroup = currentItem.GroupId;
				}

				if ((currentItem.Type & AskUserType.Skip) != AskUserType.Skip)
				{
					//to wait for a user operation from line duplicate check dialog
					var waiter = new ManualResetEvent(false);
					var duplicateResultHandled = false;

					if (_data.PLinDupChk != null)
					{
						// Breaking out drops any remaining entries, but the paste set is still
						// finished and onComplete still runs.
						if (_data.PLinDupChk.LastOptionSelected == Options.LIN_DC_ABORT)
						{
							break;
						}

						if (_pasteItemSet == null)
						{
							_pasteItemSet = new PasteItemSet(_data.Edpl.ED, 0, _data.PreceedingItemID, _data.InsertSource);
						}

						if ((currentItem.Type & AskUserType.Duplicate) != 0)
						{
							_data.PLinDupChk.AllowItem(_currentGroup, transferItem, options =>
							{
								var result = ProcessDuplicateResult(options, _data, transferItem);
								HandleDuplicateResult(result, transferItem);
								duplicateResultHandled = true;

								if ((currentItem.Type & AskUserType.Quantity) != 0)
								{
									HandleAllowQuantityAsync(_data, _currentGroup, transferItem,
										(DuplicateCheckResult result1) =>
										{
											HandleDuplicateResult(result1, transferItem);
											duplicateResultHandled = true;
											waiter.Set();
										});
								}
								else
								{
									waiter.Set();
								}

							});
							waiter.WaitOne();
						}
					}

					if ((currentItem.Type & AskUserType.Quantity) != 0)
					{
						waiter.Reset();
						HandleAllowQuantityAsync(_data, _currentGroup, transferItem,
							(DuplicateCheckResult result1) =>
							{
								HandleDuplicateResult(result1, transferItem);
								duplicateResultHandled = true;
								waiter.Set();
							});
						waiter.WaitOne();
					}

					// When a prompt has run, HandleDuplicateResult has already decided whether the
					// item is added, so only unprompted entries are added here.
					if (!duplicateResultHandled)
					{
						_pasteItemSet.Add(transferItem, _newItemIds);
					}
				}
			}

			// If no entry was processed, an empty set for group 0 is created so that EndProcess
			// still runs.
			if (_pasteItemSet == null)
			{
				_pasteItemSet = new PasteItemSet(_data.Edpl.ED, 0, _data.PreceedingItemID, _data.InsertSource);
			}
			EndProcessSetPad(_pasteItemSet, _data);

			_data.Edpl.ED.UIExchange = _uiExchange;
			// The message carries every ID collected in _newItemIds during this run.
			EstimateMessenger.GetMessenger(_data.Edpl.ED).Send(new LineItemsAddedMessage(_newItemIds));

			// onComplete runs before the shared state is cleared, and the cleared fields let the
			// next paste start fresh.
			SysAction.RunAction(_onComplete, _data.Container, _newItemIds);
			_itemDuplicateResults = null;
			_pasteItemSet = null;
			_newItemIds = null;
			_data = default(LinUtilInsertData);
			_currentGroup = -1;
			_onComplete = null;
		}

		private static void ProcessNextResult()
		{
		}

		/// <summary>
		/// Modify opens the pad dialog on a copy with an empty completion callback, so the item
		/// itself is not added here. Proceed adds it to the current paste set and records its new
		/// IDs.
		/// </summary>
		private static void HandleDuplicateResult(DuplicateCheckResult result, TransferItemDoc transferItem)
		{
			switch (result)
			{
				case DuplicateCheckResult.Modify:
					var newItem = TransferItemDoc.Create();
					newItem.Assign(transferItem);
					if (ShowLinPadDialog != null)
					{
						ShowLinPadDialog(newItem, EditMode.Modify, t =>
						{
						});
					}
					break;
				case DuplicateCheckResult.Proceed:
					_pasteItemSet.Add(transferItem, _newItemIds);
					break;
				case DuplicateCheckResult.Done:
					break;
			}
		}

		/// <summary>
		/// The options map to a result in a fixed order: abort or bypass gives Done, skip-item
		/// gives Skip, and otherwise the item's bold flag is set from MarkedBoldForQty before
		/// Modify or Proceed is chosen.
		/// </summary>
		private static void HandleAllowQuantityAsync(LinUtilInsertData data, int groupId, TransferItemDoc transferItem, Action<DuplicateCheckResult> onComplete)
		{
			data.PLinDupChk.AllowQuantity(groupId, transferItem.Cat, transferItem.Sel, options =>
			{
				if ((options & (Options.LIN_DC_ABORT | Options.LIN_DC_BYPASS)) != 0)
				{
					SysAction.RunAction(onComplete, DuplicateCheckResult.Done);
					return;
				}

				if ((options & Options.LIN_DC_SKIP_ITEM) != 0)
				{
					SysAction.RunAction(onComplete, DuplicateCheckResult.Skip);
					return;
				}

				transferItem.Bold = data.PLinDupChk.MarkedBoldForQty;

				if ((options & Options.LIN_DC_MODIFY) != 0)
				{
					SysAction.RunAction(onComplete, DuplicateCheckResult.Modify);
					return;
				}

				SysAction.RunAction(onComplete, DuplicateCheckResult.Proceed);
			});
		}

		/// <summary>
		/// Abort or bypass wins over skip options, and the bold flag for duplicates is applied only
		/// when the item goes on to Modify or Proceed.
		/// </summary>
		private static DuplicateCheckResult ProcessDuplicateResult(Options options, LinUtilInsertData data, TransferItemDoc trItem)
		{
			if ((options & (Options.LIN_DC_ABORT | Options.LIN_DC_BYPASS)) != 0)
			{
				return DuplicateCheckResult.Done;
			}

			if ((options & (Options.LIN_DC_SKIP_ALL_DUPES | Options.LIN_DC_SKIP_ITEM)) != 0)
			{
				//Skip remaining items that come from the same header item
				do
				{
				} while (data.Container.Items.GetNextItem(ref trItem) && (trItem != null && trItem.Attached));

				return DuplicateCheckResult.Skip;
			}

			if (data.PLinDupChk.MarkedBoldForDupe)
			{
				trItem.Bold = true;
			}

			if ((options & Options.LIN_DC_MODIFY) != 0)
			{
				return DuplicateCheckResult.Modify;
			}

			return DuplicateCheckResult.Proceed;
		}

		private static void EndProcessSetPad(PasteItemSet pasteItemSet, LinUtilInsertData data)
		{
			// EndProcess finishes this paste set's insertion and gives back an item ID. When
			// SetEditPadToLast is true, that ID is moved to the last item of its attachment set.
			var insertID = pasteItemSet.EndProcess();
			if (data.SetEditPadToLast)
			{
				insertID = data.Edpl.ED.GetLastItemInAttachmentSet(insertID);
			}
		}

		/// <summary>
		/// The new items are appended after the last item of the first marked group. With no marks,
		/// or an empty first group, onComplete gets an empty ID list and nothing is inserted.
		/// </summary>
		public static void AppendTransferableItemsAsync([NotNull] GroupMarks grpMarks, LinUtilInsertData data, [NotNull] Action<TransferContainerDoc, IDRefList> onComplete)
		{
			int preceedingItemId;
			if (grpMarks.Count == 0 || (!data.Edpl.ED.GetLastItemInGrp(grpMarks[0], out preceedingItemId)))
			{
				SysAction.RunAction(onComplete, data.Container, new IDRefList());
				return;
			}
			data.PreceedingItemID = preceedingItemId;
			InsertTransferableItemsAsync(grpMarks, data, onComplete);
		}

		/// <summary>
		/// The note text is the item's full definition for one activity. For "&amp;", the "+"
		/// activity is used when present, or else the first activity; for any other value, an
		/// activity matching Act must exist or the method returns false.
		/// </summary>
		public static bool AddF8NoteToItem([NotNull] EDPL ewd, int grpID, int linID, [NotNull] TransferItemDoc trItem, out int curNoteID)
		{
			if (trItem.IsFromMIL)
			{
				return AddF8NoteToItem(ewd, grpID, linID, trItem.SearchResultItem, out curNoteID);
			}

			curNoteID = 0;
			TransferItemActivityDoc trItemAct;

			string act = trItem.Act;
			string strAct;
			if (act == "&")
			{
				strAct = "+";
				if (!trItem.ItemActivities.Get("+", out trItemAct))
				{
					if (!trItem.ItemActivities.GetFirst(out trItemAct))
					{
						return false;
					}
					strAct = trItemAct.Act;
				}
			}
			else
			{
				strAct = act;
				if (!trItem.ItemActivities.Get(act, out trItemAct))
				{
					return false;
				}
			}

			// Newlines are converted to CRLF before the text goes into the note.
			var defn = trItem.GetFullDefinition(strAct, ewd.Translator, true).Replace("\n", "\r\n");
			// The private overload takes linID before grpID, which is the reverse of the public
			// overloads' order.
			return AddF8NoteToItem(ewd, linID, grpID, defn, out curNoteID);
		}

		/// <summary>
		/// If the MIL search holds a version of the item with a later price date, that version's
		/// data is used. The note text joins model, description, manufacturer, vendor and a
		/// two-decimal currency price with " - ". A null item or an ItemID of 0 gives the not-found
		/// text instead.
		/// </summary>
		public static bool AddF8NoteToItem([NotNull] EDPL ewd, int grpID, int linID, SearchResultItem SearchResultItem, out int curNoteID)
		{
			string defn;
			if ((SearchResultItem != null) && (SearchResultItem.ItemID != 0))
			{
				if (MILSearch.IsMILAvailable)
				{
					var updatedItem = MILSearch.GetItemByStoreID(SearchResultItem.ItemID, SearchResultItem.VendorID, "*", true);
					if (updatedItem != null && updatedItem.PriceDate > SearchResultItem.PriceDate)
					{
						SearchResultItem = updatedItem;
					}
				}
				defn = Core.Data.MILUtils.ModelDisplayText(SearchResultItem.Model)
					   + " - " + SearchResultItem.Description
					   + " - " + SearchResultItem.Manufacturer
					   + " - " + SearchResultItem.Vendor
					   + " - " + SearchResultItem.Price.ToString("C2");
			}
			else
			{
				defn = RS.EWD2_MIL_ITEM_NOT_FOUND;
			}

			return AddF8NoteToItem(ewd, linID, grpID, defn, out curNoteID);
		}

		/// <summary>
		/// If linID exists in the estimate, the note is inserted attached to that item; otherwise
		/// it goes after the group's last item and stays unattached. Empty text inserts nothing,
		/// returns false and leaves curNoteID at 0.
		/// </summary>
		private static bool AddF8NoteToItem([NotNull] EDPL ewd, int linID, int grpID, string defnText, out int curNoteID)
		{
			curNoteID = 0;
			if (!string.IsNullOrEmpty(defnText))
			{
				var isAttachedItem = false;
				ItemDoc estimateItemDoc;
				if (ewd.ED.Get(linID, out estimateItemDoc))
				{
					isAttachedItem = true;
				}
				else
				{
					ewd.ED.GetLastItemInGrp(grpID, out linID);
				}
				var transferItemDoc = TransferItemDoc.Create();
				transferItemDoc.Type = Jalterel.Core.Project.TransferItemType.Note;
				transferItemDoc.ItemNote.Text = defnText;
				transferItemDoc.Attached = isAttachedItem;
				transferItemDoc.ItemAutoCreated = ItemAutoCreatedType.None;
				return ewd.LIN_InsertItemIgnoreSplit(transferItemDoc, linID, out curNoteID, grpID, 0, LinInsertSource.QuickEntry);
			}
			return false;
		}

		/// <summary>
		/// Each call returns a new sorted list holding twelve fixed keys, all mapped to null, with
		/// an initial capacity of 16.
		/// </summary>
		public static System.Collections.Generic.SortedList<string, string> GetSKCalcs()
		{
			return new System.Collections.Generic.SortedList<string, string>(16)
				 {
					{ "C", null },
					{ "F", null },
					{ "LL", null },
					{ "LW", null },
					{ "HH", null },
					{ "SH", null },
					{ "PC", null },
					{ "PF", null },
					{ "SW", null },
					{ "W", null },
					{ "WC", null },
					{ "WW", null }
				 };
		}
	}
}
