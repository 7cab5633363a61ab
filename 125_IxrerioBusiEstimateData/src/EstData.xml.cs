/*
 * Keeps the line items and notes of an estimate's groups in order. It finds duplicate lines, makes
 * one scenario's items permanent, and collects notes that sit after a line item. It moves selected
 * items up, down, to the top or bottom, or before and after other items. It renumbers lines and
 * checks their order, turns line items that fail to load into error notes, and loads the
 * depreciation list. Each DoesLineItemExist call builds a new DuplicateCodes from the group's
 * direct items and then tests the candidate against it. Every move ends in MoveItemsAfter and then
 * ShiftItemAfter, with GetShiftAfterID choosing the target. Line numbers are given to group items
 * depth-first and then to labor minimums, and LineNumbersOutOfOrder checks in that same order.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

using Core.Sys;
using Core.Trail;

using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Contact;
using Core.Data;
using Core.Data.Estimation;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.EstimateData
{
	public partial class EstData : EstimateDoc, IJewelryInformationProvider
	{
		//================================================ DuplicateCodes CLASS

		class DuplicateCodes
		{
			/// <summary>
			/// Maps a store ID to the item IDs already seen for that store; GetEPPipeDupChkList
			/// creates each list the first time its store is asked for.
			/// </summary>
			readonly Dictionary<decimal, List<decimal>> _storeCodes = new Dictionary<decimal, List<decimal>>();
			/// <summary>
			/// Nested cat, then sel, then act, with the innermost set holding act values. A level
			/// is created only when its key differs from RS.S_ALL, so no RS.S_ALL key is ever
			/// stored, and an RS.S_ALL at any level means that call records nothing and returns
			/// true.
			/// </summary>
			readonly Dictionary<string, Dictionary<string, Dictionary<string, HashSet<string>>>> _codeSets = new Dictionary<string, Dictionary<string, Dictionary<string, HashSet<string>>>>();
			
			/// <summary>
			/// Returns false only when the item was already added for the same positive store:
			/// Add(0, 5, 100) gives true, and repeating it gives false. A store ID of zero or less
			/// goes to the string overload with RS.S_ALL as cat and sel, which records nothing, so
			/// Add(0, 0, 100) returns true every time.
			/// </summary>
			public bool Add(decimal recid, decimal storeID, decimal itemID)
			{
				if (storeID > 0)
				{
					List<decimal> ew = GetEPPipeDupChkList(storeID);
					if (ew.Contains(itemID))
						return false;
					ew.Add(itemID);
					return true;
				}

				// The "0" format writes the decimal with no fraction digits.
				return Add(RS.S_ALL, RS.S_ALL, itemID.ToString("0"));
			}

			//	if act == "*ALL*" then check act, sel and cat
			//	if sel == "*ALL*" then check sel and cat
			//	if cat == "*ALL*" then don't check cat

			public bool Add(string cat, string sel, string act)
			{
				// Each level is looked up and created as needed, and the result is false only when
				// act is already in the set for the same cat and sel. Add("A","B","C") gives true
				// and a repeat gives false, while Add("A","B2","C") gives true because it lands in
				// a different set.
				Dictionary<string, Dictionary<string, HashSet<string>>> hc = null;
				Dictionary<string, HashSet<string>> hs = null;
				HashSet<string> he = null;

				if (!_codeSets.TryGetValue(cat, out hc) && cat != RS.S_ALL)
				{
					hc = new Dictionary<string, Dictionary<string, HashSet<string>>>();
					_codeSets.Add(cat, hc);
				}

				if (hc != null)
				{
					if (!hc.TryGetValue(sel, out hs) && sel != RS.S_ALL)
					{
						hs = new Dictionary<string, HashSet<string>>();
						hc.Add(sel, hs);
					}

					if (hs != null)
					{
						if (!hs.TryGetValue(act, out he) && act != RS.S_ALL)
						{
							he = new HashSet<string>();
							hs.Add(act, he);
						}
					}
				}

				if (he != null)
				{
					if (he.Contains(act))
						return false;

					he.Add(act);
				}

				return true;
			}

			/// <summary>
			/// Returns the stored list for the store, or creates, stores and returns an empty one,
			/// so later Adds for that store see the IDs added before.
			/// </summary>
			List<decimal> GetEPPipeDupChkList(decimal storeID)
			{
				List<decimal> dc;

				if (_storeCodes.TryGetValue(storeID, out dc))
					return dc;

				dc = new List<decimal>();
				_storeCodes[storeID] = dc;

				return dc;
			}
		}

		/// <summary>
		/// Returns false at once when no item is in the named scenario. Items are walked in item ID
		/// order. Conditional items become ConditionalAccum. ConditionalLabor items become
		/// ConditionalLaborAccum and also lose their non-accum labor minimum. Optional items become
		/// ConditionalOptional. Items with any other availability are left alone.
		/// </summary>
		public bool MakeScenarioPermanent(string scenario)
		{
			if (!QuickLookup.QlScenario.Values.Contains(scenario))
				return false;

			// The restore point is saved before any item changes, so the whole change can be
			// undone as one step.
			if (UIExchange != null)
				UIExchange.EDCommSaveRestorePoint(RS.MAKE_SCEN_PERM(scenario));

			bool changed = false;
			// QlScenario maps item IDs to scenario names; copying it into the sorted list fixes
			// the order in which items are visited.
			var scenariosSortedByItemID = new SysSortedList<int, string>(QuickLookup.QlScenario);
			var replacedIDs = new Dictionary<int, IDRefList>();

			foreach (var tInfo in scenariosSortedByItemID)
			{
				if (tInfo.Value != scenario)
					continue;

				ItemDoc item;
				if (Get(tInfo.Key, out item))
				{
					switch (item.Availability)
					{
						case ItemAvailabilityType.Conditional:
							LIN_ChangeAvailability(item, ItemAvailabilityType.ConditionalAccum, string.Empty, null);
							changed = true;
							break;

						case ItemAvailabilityType.ConditionalLabor:
							LIN_ChangeAvailability(item, ItemAvailabilityType.ConditionalLaborAccum, string.Empty, null);
							RemoveLaborMinimumForNonAccumScenarioItems(item.ID);
							changed = true;
							break;

						case ItemAvailabilityType.Optional:
							// An option that replaces more than one item keeps its full Replaces
							// list and is converted at once.
							if (item.Replaces.Count > 1)
								LIN_ChangeAvailability(item, ItemAvailabilityType.ConditionalOptional, string.Empty, item.Replaces);
							else
							{
								// This branch reads the first Replaces entry. The option is
								// grouped by the one item it replaces and converted after the
								// loop.
								int replaceID = item.Replaces[0];

								IDRefList optionIDs;

								if (replacedIDs.TryGetValue(replaceID, out optionIDs))
									optionIDs.Add(item.ID);
								else
								{
									optionIDs = new IDRefList { item.ID };
									replacedIDs.Add(replaceID, optionIDs);
								}
							}

							changed = true;
							break;
					}
				}
			}

			// Options are converted per replaced item. If items 7 and 9 both replace item 3, then
			// replacedIDs holds 3 with [7, 9], and both become ConditionalOptional with Replaces
			// set to [3].
			if (replacedIDs.Count > 0)
			{
				foreach (var s in replacedIDs)
				{
					var replaces = new IDRefList { s.Key };
					//	get the items that now have only one Replaces item and make them Optional items
					var options = s.Value;
					for (int i = 0, iEnd = options.Count; i < iEnd; i++)
						LIN_ChangeAvailability(options[i], ItemAvailabilityType.ConditionalOptional, string.Empty, replaces);
				}
			}

			// The UI is marked changed and refreshed only when at least one item's availability
			// changed.
			if (changed && UIExchange != null)
			{
				UIExchange.EDCommSetChanged();
				UIExchange.EDCommRefreshLineItems();
				UIExchange.EDCommRefreshSummary();
				UIExchange.EDCommRefreshGroupingTotal();
			}

			return changed;
		}

		public bool DoesLineItemExist(int grpID, TransferItemDoc trItem)
		{
			// When the search result has a positive store and item ID, the numeric check is used;
			// otherwise the cat, sel and act codes are compared.
			decimal storeID = trItem.SearchResultItem.VendorID;
			decimal itemID = trItem.SearchResultItem.ItemID;

			if (storeID > 0 && itemID > 0)
				return DoesLineItemExist(grpID, storeID, itemID);

			return DoesLineItemExist(grpID, trItem.Cat, trItem.Sel, trItem.Act);
		}

		public bool DoesLineItemExist(int grpID, decimal storeID, decimal itemID)
		{
			// An ID of -1 or an unknown group never counts as a duplicate.
			if (storeID == -1 || itemID == -1)
				return false;

			GroupingDoc grp;
			if (!Get(grpID, out grp))
				return false;

			var dupCodes = new DuplicateCodes();
			ItemsDoc items = grp.Items;
			ItemDoc item;

			if (items.GetFirst(out item))
			{
				do
				{
					ItemSummaryRefDoc sref;
					// Only the group's own items are checked, not child groups, and only those
					// LIN_ItemConsideredWhenDuplicateChecking accepts; summary items with ItemID 0
					// are skipped.
					if (LIN_ItemConsideredWhenDuplicateChecking(item) && item.GetSummaryRef(out sref))
					{
						SumItemDoc sumItem;
						if (Get(sref.SumRef, out sumItem) && sumItem.SearchResultItem.ItemID != 0)
							dupCodes.Add(0, sumItem.SearchResultItem.VendorID, sumItem.SearchResultItem.ItemID);
					}
				}
				while (items.GetNext(ref item));
			}

			// Add returns false when the pair is already recorded, so the negation means the line
			// exists. A storeID of 0 always gives false here, because that Add records nothing.
			return !dupCodes.Add(0, storeID, itemID);
		}

		public bool DoesLineItemExist(int grpID, string cat, string sel, string act)
		{
			GroupingDoc grp;
			if (!Get(grpID, out grp))
				return false;

			// A sel of "MISC" is never reported as a duplicate.
			if (sel == "MISC")
				return false;

			var dupCodes = new DuplicateCodes();
			ItemsDoc items = grp.Items;
			ItemDoc item;

			if (items.GetFirst(out item))
			{
				do
				{
					ItemSummaryRefDoc sref;
					if (LIN_ItemConsideredWhenDuplicateChecking(item) && item.GetSummaryRef(out sref))
					{
						SumItemDoc sumItem;
						// Summary items that come from a component or from MIL are left out of the
						// comparison.
						if (Get(sref.SumRef, out sumItem) && !sumItem.FromComponent && !sumItem.IsFromMIL)
							dupCodes.Add(sumItem.Cat, sumItem.Sel, sumItem.Act);
					}
				}
				while (items.GetNext(ref item));
			}

			return !dupCodes.Add(cat, sel, act);
		}

		public static bool IsSystemNote(ItemDoc item)
		{
			// True when the item has a positive sketch algorithm type or was auto-created by one
			// of the listed sources.
			return item.SketchAlgorithmType > 0 ||
				item.ItemAutoCreated == ItemAutoCreatedType.SketchAlgorithm ||
				item.ItemAutoCreated == ItemAutoCreatedType.WallSelectWall ||
				item.ItemAutoCreated == ItemAutoCreatedType.WallSelectRoom ||
				item.ItemAutoCreated == ItemAutoCreatedType.WallSelectFixedRecord ||
				item.ItemAutoCreated == ItemAutoCreatedType.KeystrokeLaborMinimum ||
				item.ItemAutoCreated == ItemAutoCreatedType.Wallset ||
				item.ItemAutoCreated == ItemAutoCreatedType.SketchGenerated ||
				item.ItemAutoCreated == ItemAutoCreatedType.CWQ;
		}

		/// <summary>
		/// Walks siblings starting with itemDoc itself and stops at the first SummaryRef that
		/// LIN_IsItemExcluded does not exclude; excluded line items are stepped over. The list is
		/// created only when a note passes every filter, so the result is null rather than empty
		/// when none match.
		/// </summary>
		List<NoteInfo> GetNotesUntilNextItem(ItemDoc itemDoc, bool includeAttached, bool includeUnattached, bool includeSystemNotes, bool includeInternalNotes, Ixrerio.Data.ProjDoc.CoverageIDList covIDList)
		{
			List<NoteInfo> notes = null;
			do
			{
				switch (itemDoc.Type)
				{
				case Ixrerio.Data.ProjDoc.ItemType.SummaryRef:
					if (LIN_IsItemExcluded(itemDoc.ID))
						break;
					return notes;
				case Ixrerio.Data.ProjDoc.ItemType.Note:
					// && binds tighter than ||, so a note is kept when it is attached and attached
					// notes are wanted, or unattached and unattached ones are wanted.
					if (!(includeAttached && itemDoc.Attached || includeUnattached && !itemDoc.Attached))
						break;
					// Notes created for dislinked items are always skipped, whatever the flags
					// say.
					if (itemDoc.ItemAutoCreated == ItemAutoCreatedType.DislinkedItemNote || (!includeSystemNotes && IsSystemNote(itemDoc)))
						break;
					ItemNoteDoc dox;
					itemDoc.GetNote(out dox);
					if (!includeInternalNotes)
					{
						if (dox.InternalNote)
							break;
					}
					// A note is returned only if its coverage ID is in covIDList.
					if (covIDList.Contains(dox.CoverageID))
					{
						if (notes == null)
							notes = new List<NoteInfo>();
						notes.Add(new NoteInfo(ExpandNote(dox.Text, itemDoc), itemDoc.Attached));
					}
					break;
				}
			}
			while(itemDoc.GetNextSibling(out itemDoc));
			return notes;
		}

		/// <summary>
		/// The previous sibling's ID is passed as prevId and the note's IsAttached is copied from
		/// the item. With no previous sibling, the item's own ID is used. The result is null when
		/// the item is unknown or CreateNote gives null.
		/// </summary>
		public Note GetUnattachedNote(int itemID)
		{
			ItemDoc item;
			if (Get(itemID, out item))
			{
				ItemDoc prevItem;
				if (item.GetPrevSibling(out prevItem))
				{
					Note note = GetNote(item, prevItem.ID);
					if (note != null)
						note.IsAttached = item.Attached;
					return note;
				}
				return GetNote(item, itemID);
			}

			return null;
		}

		public List<Note> GetTransferItemNotes(int itemID)
		{
			ItemDoc item;
			var notes = new List<Note>();
			//	prevId should be the grouping id when the first note is attached
			//	so we need to start with the groping ID as the previous ID of the
			//	first note encountered
			if (Get(itemID, out item))
			{
				// Collects the run of attached siblings that follow the item and stops at the
				// first unattached one. prevID moves forward only when a note was created, so each
				// note points back to the last note returned, or to the starting item.
				int prevID = item.ID;
				while (item.GetNextSibling(out item) && item.Attached)
				{
					Note note = GetNote(item, prevID);
					if (note != null)
					{
						notes.Add(note);
						prevID = item.ID;
					}
				}
			}
			return notes;
		}

		[CanBeNull]
		Note GetNote(ItemDoc item, int prevId)
		{
			return Note.CreateNote(this, item, item.ID, prevId);
		}

		//=======================================================================
		//	GetNotesForItem - this is based on the Notes Tab in the EDI
		//
		//	result may be null (if no notes or item invalid), otherwise is is a list with at least one element.
		//	the requested item is the element before the elements returned.
		//	
		public List<NoteInfo> GetNotesForItem(int itemID, bool includeAttached, bool includeUnattached, bool includeSystemNotes, bool includeInternalNotes, Ixrerio.Data.ProjDoc.CoverageIDList covIDList)
		{
			ItemDoc item;
			if (Get(itemID, out item))
			{
				// The scan starts after the requested item, so that item is never part of the
				// result; with no next sibling the result is null.
				if (item.GetNextSibling(out item))
					return GetNotesUntilNextItem(item, includeAttached, includeUnattached, includeSystemNotes, includeInternalNotes, covIDList);
			}
			return null;
		}

		//=======================================================================
		//	GetUnattachedTopNotesForRoom - this is based on the Notes Tab in the EDI
		//		this gets notes to the room, not scenario attached and not attached to the line item directly above
		//
		//	result may be null (if no notes or group invalid)
		//	
		public List<NoteInfo> GetUnattachedTopNotesForRoom(int grpID, bool includeSystemNotes, bool includeInternalNotes, Ixrerio.Data.ProjDoc.CoverageIDList covIDList)
		{
			GroupingDoc grp;
			if (Get(grpID, out grp))
			{
				ItemDoc item;
				// Scanning from the group's first item with only unattached notes enabled returns
				// the notes above the first line item that is not excluded.
				if (grp.Items.GetFirst(out item))
					return GetNotesUntilNextItem(item, false, true, includeSystemNotes, includeInternalNotes, covIDList);
			}
			return null;
		}

		public bool ShiftSelectedItems(IDRefList items, ItemShiftType dir)
		{
			int count = items.Count;
			// An empty selection does nothing and returns false.
			if (count < 1)
				return false;

			int shiftRelativeToID;
			int id = 0;

			// For Down, the selection is scanned from its end. If an unattached item is found, it
			// is the anchor; if every item is attached, the last selected item is used, because
			// the loop otherwise leaves the first one in id.
			if (dir == ItemShiftType.Down)
			{
				bool allLinked = true;
				for (int i = count-1; i >= 0; i--)
				{
					id = items[i];
					ItemDoc item;
					Get(id, out item);
					if (!item.Attached)
					{
						allLinked = false;
						break;
					}
				}
				// if item is linked then move after the last item linked to item otherwise move after lineitem
				if (allLinked)
					id = items[count-1];
			}
			else
				id = items[0];

			// When no target can be found, for example when moving up at the top of a group,
			// nothing moves.
			if (!GetShiftAfterID(id, dir, out shiftRelativeToID))
				return(false);

			MoveItemsAfter(items, shiftRelativeToID);
			return(true);
		}

		//	after ID == -1 means move items to front of group

		public void MoveItemsAfter(IDRefList items, int afterID)
		{
			int count = items.Count;

			// When moving to the front, any attached note, subcategory or choice whose parent item
			// is not also selected is detached first.
			if (afterID == -1)
			{
				foreach(int itemID in items)
				{
					ItemDoc item;
					Get(itemID, out item);
					if (item.Attached && (item.Type == Ixrerio.Data.ProjDoc.ItemType.Note || item.Type == Ixrerio.Data.ProjDoc.ItemType.SubCategory ||
							item.Type == Ixrerio.Data.ProjDoc.ItemType.Choice))
					{
						ItemDoc itemAt;
						if (item.GetItemAttachedTo(out itemAt))
						{
							if (!items.Contains(itemAt.ID))
								item.Attached = false;
						}
					}
				}
			}

			//  make sure we can move the items. We can't move them if the afterID is already the ID of one of the items
			for (int i = 0; i < count; i++)
			{
				if (items[i] == afterID)
					return;
			}

			if (UIExchange != null)
				UIExchange.EDCommSetChanged();

			int id = items[0];

			ItemDoc doc;
			Get(id, out doc);
			// The first item's Attached flag decides which items move; selected items with the
			// other flag are skipped.
			bool keepAttached = doc.Attached;
			SysSortedList<int> alreadyProcessed = new SysSortedList<int>();
			// afterID is passed by ref and advanced to the last moved item, so the selection keeps
			// its order. For [4, 8] after 2, item 4 and its linked items follow 2, and 8 follows
			// them.
			ShiftItemAfter(id, ref afterID, alreadyProcessed);
			
			for (int i = 1; i < count; i++)
			{
				id = items[i];
				// Linked items that ShiftItemAfter already carried along are not moved a second
				// time.
				if (alreadyProcessed.Contains(id))
					continue;
				Get(id, out doc);
				if (keepAttached != doc.Attached)
					continue;
				ShiftItemAfter(id, ref afterID, alreadyProcessed);
			}
		}

		//	before ID == -1 means move items to end of group

		public void MoveItemsBefore(IDRefList items, int beforeID)
		{
			if (UIExchange != null)
				UIExchange.EDCommSetChanged();

			ItemDoc item;
			if (!Get(beforeID, out item))
				return;

			ItemDoc prevItem;
			// If the target is the group's first item, the selection goes to the top.
			if (!item.GetPrevSibling(out prevItem))
			{
				ShiftSelectedItems(items, ItemShiftType.Top);
				return;
			}

			ItemDoc firstItem;
			Get(items[0], out firstItem);

			// An attached note being moved steps back over any unattached notes above the target;
			// if it reaches the start of the group, the selection goes to the top.
			if (firstItem.Type == Ixrerio.Data.ProjDoc.ItemType.Note && firstItem.Attached)
			{
				while (prevItem.Type == Ixrerio.Data.ProjDoc.ItemType.Note && !prevItem.Attached)
				{
					if (!prevItem.GetPrevSibling(out prevItem))
					{
						ShiftSelectedItems(items, ItemShiftType.Top);
						return;
					}
				}
			}

			// Unattached items dropped before an attached item are sent before the next unattached
			// sibling after the line the target is attached to. This recurses through
			// MoveItemsBefore, and with no such sibling the selection goes to the bottom.
			if (item.Attached && !firstItem.Attached)
			{
				item.GetItemAttachedTo(out item);
				if (item.GetNextSiblingNotAttached(out item))
				{
					MoveItemsBefore(items, item.ID);
					return;
				}

				//	Hmmmm... User has selected "Move before" a line item that begins a
				//	series of attached notes immediately after MOVING TO END of the group.
				//	This behavior doesn't make sense.
				ShiftSelectedItems(items, ItemShiftType.Bottom);
			}
			else
				MoveItemsAfter(items, prevItem.ID);
		}

		//	nextItemId == -1 means move the item to the end of the group

		public void MoveLineItem(int itemId, int nextItemId)
		{
			// An unknown item ID does nothing; a nextItemId of -1 sends the item to the bottom,
			// and any other value moves it before that item.
			if (itemId == -1)
				return;

			ItemDoc item;
			if (Get(itemId, out item))
			{
				ItemDoc nextItem;
				if (nextItemId != -1)
					Get(nextItemId, out nextItem);

				IDRefList items = new IDRefList { item.ID };
				
				if (nextItemId == -1)
					ShiftSelectedItems(items, ItemShiftType.Bottom);
				else
				{
					MoveItemsBefore(items, nextItemId);
				}
			}
		}

		//	get the ID of the item that the selected items can be shifted after

		bool GetShiftAfterID(int id, ItemShiftType dir, out int afterID)
		{
			// Sets afterID to -1 to mean the front of the group.
			afterID = 0;

			ItemDoc doc;
			if (!Get(id, out doc))
				return(false);

			if (dir == ItemShiftType.Up)
			{
				ItemDoc prev;

				//  keep group together
				if (doc.Attached)
				{
					if (!doc.GetPrevSibling(out prev))
						return(false);

					if (!prev.Attached)
						return(false);    // tried to move note attached to line item up
				}
				else
				{
					if (!doc.GetPrevSiblingNotAttached(out prev))
						return(false);
				}

				ItemDoc prevPrev;
				// The target is the item two places back; with none, the item goes to the front.
				// For siblings L1, L2 with L2 selected, prev is L1, and there is no prevPrev, so
				// afterID is -1.
				if (!prev.GetPrevSibling(out prevPrev))
				{
					afterID = -1;     // move to beginning of group
					return(true);
				}

				afterID = prevPrev.ID;
			}
			else if (dir == ItemShiftType.Down)
			{
				ItemDoc next;

				// An attached item moving down only passes an attached next sibling.
				if (doc.Attached)
				{
					if (!doc.GetNextSibling(out next))
						return(false);
					if (!next.Attached)
						return(false);
					afterID = next.ID;
				}
				else
				{
					if(!doc.GetNextSiblingNotAttached(out next))
						return (false);
					ItemDoc nextNext;
					// An unattached item moves past the whole next block and lands after the item
					// just before the next unattached sibling after that block, or after the
					// group's last item when there is none.
					if (!next.GetNextSiblingNotAttached(out nextNext))
					{
						GetLastItemInGrp(doc.GrpID, out afterID);
					}
					else
					{
						ItemDoc nextNextPrev;
						if (!nextNext.GetPrevSibling(out nextNextPrev))
							return (false);

						afterID = nextNextPrev.ID;
					}
				}
			}
			else if (dir == ItemShiftType.Top)
				afterID = -1;
			else
				GetLastItemInGrp(doc.GrpID, out afterID);

			return(true);
		}

		void ShiftItemAfter(int id, ref int afterID, SysSortedList<int> alreadyProcessed)
		{
			ItemDoc selItem;
			Get(id, out selItem);
			bool isAttached = selItem.Attached;
			ItemDoc nextItem;
			if (afterID != -1)
				Get(afterID, out nextItem);
			else
				nextItem = new ItemDoc();
			while (true)
			{
				ItemDoc nextSelItem = null;
				bool shiftWithLinked = false;

				// The linked follower is looked up before the move, so the check follows the
				// original sibling chain.
				if (!isAttached)
					shiftWithLinked = selItem.GetNextSibling(out nextSelItem) && nextSelItem.Attached;

				if (afterID == -1)
					selItem.MoveToFront();
				else
					selItem.MoveAfter(nextItem);

				// next item always follows the last moved item
				afterID = selItem.ID;                 

				if (!shiftWithLinked)
					return;

				// The two clone calls make nextItem refer to the item just moved and selItem to
				// its linked follower, and the loop repeats until an item with no attached
				// follower has moved. The follower's ID is recorded so MoveItemsAfter skips it.
				alreadyProcessed.Add(afterID);  // don't process this item later

				nextItem.CloneReferenceFrom(selItem);
				selItem.CloneReferenceFrom(nextSelItem);
			}
		}

		public int GetLinIDFromLineNumber(int lineNumber)
		{
			return GetLinIDFromLineNumber(RootGroup, lineNumber);
		}

		/// <summary>
		/// Searches the group's own items before its child groups, depth-first, and returns -1 when
		/// no summary ref has the line number.
		/// </summary>
		static int GetLinIDFromLineNumber(GroupingDoc grp, int lineNumber)
		{
			ItemsDoc items = grp.Items;
			ItemDoc item;

			if (items.GetFirst(out item))
			{
				do
				{
					if (item.Type == Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
					{
						ItemSummaryRefDoc sref;
						item.GetSummaryRef(out sref);
						if (sref.LineNumber == lineNumber)
							return item.ID;
					}
				}
				while (items.GetNext(ref item));
			}

			GroupingDoc firstChild;
			if (grp.GetFirst(out firstChild))
			{
				do
				{
					int id = GetLinIDFromLineNumber(firstChild, lineNumber);
					if (id >= 0)
						return id;
				}
				while (grp.GetNext(ref firstChild));
			}

			return -1;
		}

		public void ResequenceLineNumbers()
		{
			if (UIExchange != null)
				UIExchange.EDCommSaveRestorePoint(RS.RESEQUENCE_LINE_NUMBERS);

			base.ResequenceLineNumbers();

			// Labor minimums are numbered after all line items, continuing from
			// Info.LastLineNumber.
			ResequenceLaborMinimumLineNumbers();
		}

		void ResequenceLaborMinimumLineNumbers()
		{
			var nonaccumMins = new List<MinimumDoc>();
			MinimumDoc minItem;
			if (EmbeddedPL.Minimums.GetFirst(out minItem))
			{
				do
				{
					// labor minimums for non-accum scenario items don't get line numbers right after
					// a resequence - save them for later
					if (SysMath.IsZero(QuickLookup.GetLaborMinAdjustedAmount(minItem.ID)))
					{
						nonaccumMins.Add(minItem);
						continue;
					}
					minItem.LineNumber = ++Info.LastLineNumber;
				}
				while (EmbeddedPL.Minimums.GetNext(ref minItem));
			}

			foreach (var nonaccum in nonaccumMins)
				nonaccum.LineNumber = ++Info.LastLineNumber;
		}

		public bool LineNumbersOutOfOrder()
		{
			int expectedLineNumber = 1;
			// Expects 1, 2, 3… over summary refs in the same depth-first order used for numbering,
			// then continues the count through the labor minimums.
			return LineNumbersOutOfOrder(RootGroup, ref expectedLineNumber)
				|| LaborMinimumLineNumbersOutOfOrder(expectedLineNumber);
		}

		static bool LineNumbersOutOfOrder(GroupingDoc grp, ref int expectedLineNumber)
		{
			ItemsDoc items = grp.Items;
			ItemDoc item;

			if (items.GetFirst(out item))
			{
				do
				{
					if (item.Type == Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
					{
						ItemSummaryRefDoc sref;
						item.GetSummaryRef(out sref);
						if (sref.LineNumber != expectedLineNumber)
							return true;
						++expectedLineNumber;
					}
				}
				while (items.GetNext(ref item));
			}

			GroupingDoc firstChild;
			if (grp.GetFirst(out firstChild))
			{
				do
				{
					if (LineNumbersOutOfOrder(firstChild, ref expectedLineNumber))
						return true;
				}
				while (grp.GetNext(ref firstChild));
			}

			return false;
		}

		bool LaborMinimumLineNumbersOutOfOrder(int expectedLineNumber)
		{
			MinimumDoc minItem;
			if (EmbeddedPL.Minimums.GetFirst(out minItem))
			{
				do
				{
					// Minimums with a zero adjusted amount are not checked; continue still reaches
					// GetNext.
					if (SysMath.IsZero(QuickLookup.GetLaborMinAdjustedAmount(minItem.ID)))
						continue;

					if (minItem.LineNumber != expectedLineNumber)
						return true;

					++expectedLineNumber;
				}
				while (EmbeddedPL.Minimums.GetNext(ref minItem));
			}

			return false;
		}

		//	Check to see if a dislinked item has occured (due to a programming error).  If so, change the
		//	LineItem to a note.

		public TransferItemDoc GetDisplayLinItemCheckForError([NotNull] ItemDoc item)
		{
			var ti = TransferItemDoc.Create();
			ErrorStatus errorCode = ti.GetFromLinObj(this, item, null, ItemFlags.LinFill);

			// When the line cannot be loaded, it is turned into an error note, and the transfer
			// item is filled again from that note.
			if (errorCode != ErrorStatus.Success)
			{
				ChangeDislinkedItemToNote(item, errorCode);
				ti.GetFromLinObj(this, item, null, ItemFlags.LinFill);
			}

			return ti;
		}

		// return a bool specifying if the item was valid or not. If the item was removed then true is returned

		bool ChangeDislinkedItemToNote([NotNull] ItemDoc item, ErrorStatus status)
		{
			// Only summary-ref items whose summary ref can be read are converted; the result is
			// true when the item became a note.
			if (item.Type != Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
				return false;

			ItemSummaryRefDoc sref;
			if (!item.GetSummaryRef(out sref))
				return false;

			SumItemDoc sumItem;
			Get(sref.SumRef, out sumItem);

			item.Type = Ixrerio.Data.ProjDoc.ItemType.Note;
			ItemNoteDoc dox = new ItemNoteDoc(item);
			// The DislinkedItemNote marker is what GetNotesUntilNextItem uses to leave these notes
			// out.
			item.ItemAutoCreated = ItemAutoCreatedType.DislinkedItemNote;
			item.Bold = true;

			string doxText = GetDislinkedItemErrorMessage(status, sref, sumItem);
			dox.Text = doxText;

			return true;
		}

		// just get the error message without the extra crap
		public string GetDislinkedItemErrorMessage(ErrorStatus status, SumItemDoc sumItem)
		{
			string type;
			// Each known failure status has its own label; any other status gets the generic one.
			switch (status)
			{
				case ErrorStatus.Failure:
					type = RS.LIN_LIST_DISLINKED_ITEM_SPT;
					break;
				case ErrorStatus.ComponentNotFound:
					type = RS.LIN_LIST_DISLINKED_ITEM_CMP;
					break;
				case ErrorStatus.SumNotFound:
					type = RS.LIN_LIST_DISLINKED_ITEM_SUM;
					break;
				case ErrorStatus.ItemActNotFound:
					type = RS.LIN_LIST_DISLINKED_ITEM_ITEM_ACT;
					break;
				case ErrorStatus.CatNotFound:
					type = RS.LIN_LIST_DISLINKED_ITEM_CAT;
					break;
				default:
					type = RS.LIN_LIST_DISLINKED_ITEM_OTHER;
					break;
			}

			var doxText = RS.LIN_LIST_DISLINKED_ITEM_PROBABLE_CAUSE + "\n\n" + RS.LIN_LIST_DISLINKED_ITEM + "   (" + type + ")   "
				+ (sumItem == null ? "" : sumItem.Cat + " " + sumItem.Sel + " " + sumItem.Act);

			return doxText;
		}

		// include the current summary ref debug info along with the error message

		public string GetDislinkedItemErrorMessage(ErrorStatus status, ItemSummaryRefDoc sumRef, SumItemDoc sumItem)
		{
			// Adds the summary ref's Calc and Qty and its ToString text to the basic message.
			var doxText = GetDislinkedItemErrorMessage(status, sumItem)
				+ "    Calc=" + sumRef.Calc + "    Qty=" + sumRef.Qty + "\n\n" + sumRef.ToString();

			return doxText;
		}

		public void EnsureDeprListAsync([CanBeNull] Action onComplete)
		{
			// Only the first request loads the list: the search is set up if needed, and _deprList
			// is filled inside the callback before onComplete runs. When the list is already
			// loaded, onComplete runs at once.
			if (_deprList == null)
			{
				if (!Core.Busi.GlobalXCMILSearch.IsInitialized)
					Core.Busi.GlobalXCMILSearch.Initialize(Xm8State);

				Core.Busi.GlobalXCMILSearch.MILSearch.GetDeprListAsync("*", list =>
				{
					FillDeprList(Xm8State, list, out _deprList);
					onComplete.RunAction();
				});
			}
			else
				onComplete.RunAction();
		}

		/// <summary>
		/// A blocking version that reads the "*" list directly and fills it the same way.
		/// </summary>
		static void FillDeprList(Ixrerio.Interface.ITables.IXm8State xm8State, out Dictionary<string, List<LifeExpectancyItem>> deprList)
		{
			var list = Core.Busi.GlobalXCMILSearch.MILSearch.GetDeprList("*");
			FillDeprList(xm8State, list, out deprList);
		}
	}
}
