/*
 * Opens, adds, duplicates, copies and pastes price-list items and, beneath each item, its
 * activities and their material, labor and equipment assemblies, registering each as a context in
 * the shared _contexts table and handing the caller its index. Lookups climb from an item's header
 * chain: a header context, when GetHdrContext returns one, becomes the item's parent, otherwise
 * the price-list context _contextPL does, and activity and assembly contexts hang under the item
 * and activity contexts built on the way. Each add and duplicate brackets its change on the shared
 * _undoList: Before with the parent's data path, the edit, then After with a view of the new node,
 * or Failed on the paths that detect a failed edit. Lookup and duplicate problems come back as a
 * ContextResult. PL_DataElement pairs a PLDataType with a key string and orders elements by type,
 * then key.
 */
namespace Ixrerio.Busi.PLData
{
	using System;
	using Core.Sys;
	using Ixrerio.Busi.PL;
	using Ixrerio.Busi.Transfer;
	using Ixrerio.Data;
	using Ixrerio.Data.PLDoc;
	using Ixrerio.Data.Res;
	using Res = Core.Data.Res;
	
	public partial class PL_Data2 : IDisposable
	{
		/// <summary>
		/// Static, so an item context can be built from an already placed ItemDoc without a
		/// PL_Data2 instance: the item's header chain is resolved with GetHdrContext, and the new
		/// Itm_Context hangs under that header context, or under contextPL for an item sitting
		/// directly in the price list's item tree. result is whatever GetHdrContext reports.
		/// </summary>
		internal static Itm_Context GetItmContext(PriceList pl, PL_Context contextPL, UndoList undoList, ItemDoc doc, out ContextResult result)
		{
			// Always send this procedure a valid doc

			// This procedure returns the proper context associated with the first item.
			// It accounts for items that may not have a header.
			// The item must have already been added.

			Hdr_Context contextHdr = GetHdrContext(contextPL, undoList, GetHdrChainFromItemDoc(doc), out result);

			// A null header context means the chain resolved to no header, so the price list
			// itself is the parent.
			if (contextHdr != null)
			{
				return new Itm_Context(pl, new ItmDocView(doc), contextHdr, undoList);
			}
			else
			{
				return new Itm_Context(pl, new ItmDocView(doc), contextPL, undoList);
			}
		}

		/// <summary>
		/// Resolves hdrChain to a parent, then picks the item inside that parent's own Items
		/// collection: the first item when sel is null, otherwise the one GetItemAsChildOf matches
		/// on cat and sel. Returns null when the parent has no items or no match, leaving result as
		/// GetHdrContext set it.
		/// </summary>
		private Itm_Context GetItmContext(string[] hdrChain, string cat, string sel, out ContextResult result)
		{
			// unknown cat arg always contains explicit cat

			ItemDoc itemDoc;

			Hdr_Context contextHdr = GetHdrContext(_contextPL, _undoList, hdrChain, out result);

			if (contextHdr != null)
			{
				// A null sel means open the first sibling; OpenItm uses this case to start a
				// progress count over the siblings.
				if (sel == null)
				{
					if (((HdrDocView)(object)contextHdr.GetView())._doc.Items.GetFirst(out itemDoc))
					{
						return new Itm_Context(PL, new ItmDocView(itemDoc), contextHdr, _undoList);
					}
				}
				else
				{
					// Items are not dependent on cat
					if (GetItemAsChildOf(((HdrDocView)(object)contextHdr.GetView())._doc, cat, sel, out itemDoc, ((HdrDocView)(object)contextHdr.GetView())._doc.Items))
					{
						return new Itm_Context(PL, new ItmDocView(itemDoc), contextHdr, _undoList);
					}
				}
			}
			else
			{
				// No header context: the same two cases run over the price list's top-level item
				// tree.
				if (sel == null)
				{
					if (((PlDocView)(object)_contextPL.GetView())._pl.PLDoc.ItemTree.Items.GetFirst(out itemDoc))
					{
						return new Itm_Context(PL, new ItmDocView(itemDoc), _contextPL, _undoList);
					}
				}
				else
				{
					// Null is passed as the parent header because a top-level item has none.
					if (GetItemAsChildOf(null, cat, sel, out itemDoc, ((PlDocView)(object)_contextPL.GetView())._pl.PLDoc.ItemTree.Items))
					{
						return new Itm_Context(PL, new ItmDocView(itemDoc), _contextPL, _undoList);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Finds the item anywhere in the price list first, so its real header chain can be rebuilt
		/// from the document before the chain-based overload looks it up again inside that parent.
		/// A missing item gets a NotFound result here.
		/// </summary>
		private Itm_Context GetItmContext(string cat, string sel, out ContextResult result)
		{
			// unknown cat arg, may or may not contain explicit cat

			ItemDoc doc;
			
			if (_plDocView._pl.GetItem(cat, sel, out doc))
			{
				return GetItmContext(GetHdrChainFromItemDoc(doc), cat, sel, out result);
			}

			// Example: an item GetItem cannot find gives an Error/NotFound result whose text is
			// the item type's display name followed by the code BuildCode makes from cat and sel,
			// in single quotes.
			result = new ContextResult(
				ContextResult.Severity.Error,
				ContextResult.ErrorNumber.NotFound,
				BaseContext.GetDataTypeDisplayText(PLDataType.Itm) + " '" + Core.Data.Item.BuildCode(cat, sel) + "' cannot be found.");
			return null;
		}

		/// <summary>
		/// Opens an item under a known header chain and stores its context; contextIndex comes from
		/// Add. The progress callback fires only when contextIndex is not -1, sel was null so the
		/// caller steps from the first sibling, and a callback was given; it receives 0 and the
		/// sibling count.
		/// </summary>
		public ContextResult OpenItm(out int contextIndex, BaseContext.ProgressInfo progInfo, string[] hdrChain, string cat, string sel)
		{
			// In: hdrChain, cat and sel are known to be okay

			ContextResult result;
			
			contextIndex = Add(GetItmContext(hdrChain, cat, sel, out result));

			if (contextIndex != -1 && sel == null && progInfo != null)
			{
				progInfo(0, _contexts[contextIndex].GetSiblingCount());
			}

			return result;
		}

		/// <summary>
		/// Locates the item by cat and sel, derives its header chain and opens it with no progress
		/// callback. A missing item returns null rather than an error result, with contextIndex
		/// left at -1.
		/// </summary>
		public ContextResult OpenItm(out int contextIndex, string cat, string sel)
		{
			contextIndex = -1;
			ItemDoc itemDoc;
			if (_plDocView._pl.GetItem(cat, sel, out itemDoc))
			{
				return OpenItm(out contextIndex, null, GetHdrChainFromItemDoc(itemDoc), cat, sel);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Builds a new ItemDoc from category and selector and inserts it into the header's Items,
		/// or into the top-level item tree when hdrChain resolves to no header context.
		/// </summary>
		public ContextResult AddItm(out int contextIndex, string[] hdrChain, string cat, string sel)
		{
			ContextResult result;

			Hdr_Context contextHdr = GetHdrContext(hdrChain, out result);

			ItemDoc itemBaseDoc = new ItemDoc();
			// A null cat takes the price list's default category instead of leaving the category
			// unset.
			if (cat == null)
			{
				PL.SetItemCategoryToDefault(itemBaseDoc);
			}
			else
			{
				PL.SetItemCategory(itemBaseDoc, cat);
			}

			PL.SetItemSelector(itemBaseDoc, sel);

			ItmDocView itemDoc = new ItmDocView(itemBaseDoc);

			Itm_Context itmContext = null;
			try
			{
				if (contextHdr == null)
				{
					// Before records the parent's data path ahead of the insert so the undo step
					// covers what the insert changes; After then records a view of the added item,
					// built with false, to close the step.
					_undoList.Before(_contextPL.GetDataPath());
					PL.AddItemToItems(PL.PLDoc.ItemTree.Items, itemBaseDoc);
					_undoList.After(new ItmDocView(itemDoc, false));
                    itmContext = new Itm_Context(PL, itemDoc, _contextPL, _undoList);
				}
				else
				{
					_undoList.Before(contextHdr.GetDataPath());
					PL.AddItemToItems(((HdrDocView)(object)contextHdr.GetView())._doc.Items, itemBaseDoc);
					_undoList.After(new ItmDocView(itemDoc, false));
					itmContext = new Itm_Context(PL, itemDoc, contextHdr, _undoList);
				}
			}
			catch (DuplicateException exception)
			{
				// A duplicate closes the pending undo step with Failed and becomes a Duplicate
				// result; with a null cat the message names DefaultPrefix.
				string prefix = cat ?? DefaultPrefix;
				_undoList.Failed();
				result = new ContextResult(
					ContextResult.Severity.Error,
					ContextResult.ErrorNumber.Duplicate,
					RS.PLD_ALREADY_EXISTS(
						BaseContext.GetDataTypeDisplayText(PLDataType.Itm),
						Core.Data.Item.BuildCode(prefix, sel)), exception);
			}
			// Reached on success and on a duplicate alike; after a duplicate itmContext is still
			// null when it is passed to Add.
			contextIndex = Add(itmContext);

			return result;
		}

		/// <summary>
		/// Copies an existing item into the sibling collection it already lives in, top-level or
		/// under its header. newSel returns the selector DuplicateItem gave the copy, and stays
		/// empty when the source item is not found.
		/// </summary>
		public ContextResult DuplicateItm(string cat, string sel, out string newSel)
		{
			// - New selector/category must be unique within it's own siblings

			newSel = "";

			ContextResult result;
			ItemDoc doc;

			if (_plDocView._pl.GetItem(cat, sel, out doc))
			{
				string[] hdrChain = GetHdrChainFromItemDoc(doc);
				Hdr_Context contextHdr = GetHdrContext(hdrChain, out result);
				if (contextHdr == null)
				{
					_undoList.Before(_contextPL.GetDataPath());
					// DuplicateItem chooses the copy's selector; reading doc2.Selector afterwards
					// is how the caller learns it.
					ItemDoc doc2 = _plDocView._pl.DuplicateItem(_plDocView._pl.PLDoc.ItemTree.Items, doc);
					newSel = doc2.Selector;
					_undoList.After(new ItmDocView(doc2));
				}
				else
				{
					_undoList.Before(contextHdr.GetDataPath());
					ItemDoc doc2 = _plDocView._pl.DuplicateItem(((HdrDocView)(object)contextHdr.GetView())._doc.Items, doc);
					newSel = doc2.Selector;
					_undoList.After(new ItmDocView(doc2));
				}
			}
			else
			{
				// A missing source item makes no undo step and leaves newSel empty.
				result = new ContextResult(
					ContextResult.Severity.Error,
					ContextResult.ErrorNumber.NotFound,
					"Cannot duplicate the specified item because it could not be found in the price list",
					new Exception("Cannot duplicate the specified item because it could not be found in the price list"));
			}

			return result;
		}

		/// <summary>
		/// Casts through object, so an index holding another kind of context throws
		/// InvalidCastException; null comes back only for an index not in _contexts.
		/// </summary>
		public Itm_Context GetItm(int context)
		{
			if (_contexts.ContainsKey(context))
			{
				return ((Itm_Context)(object)_contexts[context]);
			}
			return null;
		}

		/// <summary>
		/// Packs one item into a fresh TransferContainerDoc, and with cut set deletes it through
		/// its context afterwards.
		/// </summary>
		public bool CopyItm(int contextIndex, out TransferContainerDoc containerDoc, bool cut)
		{
			// The container and its currency are set before any check, so callers get a non-null
			// container even when false is returned.
			containerDoc = new TransferContainerDoc();
			containerDoc.Currency = _plDocView._pl.PLDoc.PLInfo.Currency;

			if (contextIndex == -1)
			{
				return false;
			}

			Itm_Context itmContext = GetItm(contextIndex);
			if (itmContext == null)
			{
				return false;
			}

			TransferItemDoc transferItemDoc = TransferItemDoc.Create();
			// The item is converted with ItemFlags.PLItem and the price list's labor efficiencies
			// type; any status but ErrorStatus.Success gives false and leaves the container empty.
			bool result = transferItemDoc.GetFromPriceList(
				_plDocView._pl, ((ItmDocView)(object)itmContext.GetView())._doc, null,
				ItemFlags.PLItem,
				_plDocView._pl.PLDoc.LaborEfficienciesType) == ErrorStatus.Success;
			if (result)
			{
				containerDoc.Items.AddFromOtherContainer(transferItemDoc);

				// For a cut, a failed DeleteCurrent makes the call return false and calls Undo on
				// the shared undo list, although the container already holds the copied item.
				if ((cut == true) && (itmContext.DeleteCurrent() == false))
				{
					result = false;
					_undoList.Undo();
				}
			}
			return result;
		}

		/// <summary>
		/// Delegates to PasteBoth, passing the resolution delegate through unchanged.
		/// </summary>
		public bool PasteItm(TransferContainerDoc containerDoc, int contextIndex, DuplicateResolution conflictResolutionFunction)
		{
			return PasteBoth(containerDoc, contextIndex, conflictResolutionFunction);
        }

        /// <summary>
        /// Delegates to PasteTopLevel, which takes no context index.
        /// </summary>
        public bool PasteItmTopLevel(TransferContainerDoc containerDoc, DuplicateResolution conflictResolutionFunction)
        {
            return PasteTopLevel(containerDoc, conflictResolutionFunction);
        }

		/// <summary>
		/// Resolves the item by cat and sel, then its activity: the first one when act is null, or
		/// the named one. Returns null when either is missing; only a missing named activity sets
		/// its own NotFound result, while an item with no activities returns null with the item
		/// lookup's result.
		/// </summary>
		private ItmAct_Context GetItmActContext(string cat, string sel, string act, out ContextResult result)
		{
			// unknown cat arg always contains explicit cat

			Itm_Context itmContext = GetItmContext(cat, sel, out result);
			
			if (itmContext == null)
			{
				return null;
			}
			
			ItmActDocView actDoc = null;
			
			if (act == null)
			{
				// GetNextItmAct with null yields the first activity.
				actDoc = ((ItmDocView)(object)itmContext.GetView()).GetNextItmAct(null);
			}
			else
			{
				actDoc = ((ItmDocView)(object)itmContext.GetView()).GetItmAct(act);
				if (actDoc == null)
				{
					result = new ContextResult(
						ContextResult.Severity.Error,
						ContextResult.ErrorNumber.NotFound,
						BaseContext.GetDataTypeDisplayText(PLDataType.ItmAct) + " '" + act + "' cannot be found.");
				}
			}
			
			ItmAct_Context itmActContext = null;
			
			if (actDoc != null)
			{
				itmActContext = new ItmAct_Context(PL, actDoc, itmContext, _undoList);
			}
			
			return itmActContext;
		}

		/// <summary>
		/// Same progress rule as OpenItm: the callback fires only for a stored context opened with
		/// act null.
		/// </summary>
		public ContextResult OpenItmAct(out int contextIndex, BaseContext.ProgressInfo progInfo, string cat, string sel, string act)
		{
			// In: cat, sel and act are known to be okay

			ContextResult result;

			ItmAct_Context itmActContext = GetItmActContext(cat, sel, act, out result);

			contextIndex = Add(itmActContext);
			
			if (contextIndex != -1 && act == null && progInfo != null)
			{
				progInfo(0, _contexts[contextIndex].GetSiblingCount());
			}
			
			return result;
		}

		/// <summary>
		/// Rejects an act code the item already has with a Duplicate result and no undo step;
		/// otherwise inserts a new ItemActivityDoc holding only Act, bracketed by Before and After
		/// on the item's data path.
		/// </summary>
		public ContextResult AddItmAct(out int contextIndex, string cat, string sel, string act)
		{
			contextIndex = -1;

			ContextResult result;

			Itm_Context itmContext = GetItmContext(cat, sel, out result);

			if (itmContext != null)
			{
				ItemActivityDoc actDoc;

				if (((ItmDocView)(object)itmContext.GetView())._doc.Get(act, out actDoc))
				{
					result = new ContextResult(
						ContextResult.Severity.Error,
						ContextResult.ErrorNumber.Duplicate,
						RS.PLD_ALREADY_EXISTS(
							BaseContext.GetDataTypeDisplayText(PLDataType.ItmAct),
							act));
				}
				else
				{
					_undoList.Before(itmContext.GetDataPath());

					actDoc = new ItemActivityDoc() { Act = act };
					ItmActDocView doc = new ItmActDocView(actDoc);

					ItmAct_Context itmActContext = null;

					// If the view rejects the insert, Failed closes the step and Add receives a
					// null context.
					if (((ItmDocView)(object)itmContext.GetView()).AddItmAct(doc))
					{
						_undoList.After(new ItmActDocView(doc, false));
						itmActContext = new ItmAct_Context(PL, doc, itmContext, _undoList);
					}
					else
					{
						// Should never happen since the duplicate act is checked for above
						_undoList.Failed();
					}

					contextIndex = Add(itmActContext);
				}
			}

			return result;
		}

		public ItmAct_Context GetItmAct(int context)
		{
			if (_contexts.ContainsKey(context))
			{
				return ((ItmAct_Context)(object)_contexts[context]);
			}

			return null;
		}

		/// <summary>
		/// Opens a material assembly of the activity: with cmp null the entry at position 0,
		/// otherwise the one whose component matches cmp. A missing cmp gives NotFound with
		/// contextIndex -1; an activity with no material assemblies gives -1 with the activity
		/// lookup's result.
		/// </summary>
		public ContextResult OpenItmActMatAsm(out int contextIndex, BaseContext.ProgressInfo progInfo, string cat, string sel, string act, string cmp)
		{
			// In: cat, sel and act are known to be okay
			// cmp may or may not be specified in order to obtain the first one

			contextIndex = -1;

			ContextResult result;

			ItmAct_Context itmActContext = GetItmActContext(cat, sel, act, out result);
			if (itmActContext == null)
			{
				return result;
			}

			bool found;

			AssemblyContents asm = new AssemblyContents();
			int ndx = 0;

			if (cmp == null)
			{
				found = this.PL.GetNthMaterialAssemblyFromItemAct(((ItmActDocView)(object)itmActContext.GetView())._doc, 0, out asm);
			}
			else
			{
				// The position returned in ndx is not used further.
				found = this.PL.GetMaterialAssemblyFromItemAct(((ItmActDocView)(object)itmActContext.GetView())._doc, cmp, out asm, out ndx);
				if (found == false)
				{
					result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.NotFound, BaseContext.GetDataTypeDisplayText(PLDataType.ItmActMatAsm) + " '" + cmp + "' cannot be found.");
				}
			}

			if (found)
			{
				contextIndex = Add(
					new ItmActMatAsm_Context(PL, new ItmActMatAsmDocView(asm), itmActContext, _undoList));

				// Progress is reported only when the first assembly was opened, so a caller can
				// walk its siblings.
				if (contextIndex != -1 && cmp == null && progInfo != null)
				{
					progInfo(0, _contexts[contextIndex].GetSiblingCount());
				}
			}
			return result;
		}

		/// <summary>
		/// Creates a material assembly for component cmp with a direct yield of 1.0 and an empty
		/// supporting event, then reads it back by cmp so the context wraps the entry as the price
		/// list holds it.
		/// </summary>
		public ContextResult AddItmActMatAsm(out int contextIndex, string cat, string sel, string act, string cmp)
		{
			contextIndex = -1;

			ContextResult result;

			ItmAct_Context itmActContext = GetItmActContext(cat, sel, act, out result);
			if (itmActContext != null)
			{
				_undoList.Before(itmActContext.GetDataPath());

				AssemblyContents asm = new AssemblyContents();
				asm.component = cmp;
				asm.directYield = 1.0;
				asm.supportingEvent = "";

				PL.AddMaterialAssemblyToItemAct(((ItmActDocView)(object)itmActContext.GetView())._doc, asm);

				int ndx = 0;

				// If the read-back misses, Failed closes the undo step and contextIndex stays -1.
				// On a hit the context is added before After is recorded.
				if (PL.GetMaterialAssemblyFromItemAct(((ItmActDocView)(object)itmActContext.GetView())._doc, cmp, out asm, out ndx))
				{
					ItmActMatAsmDocView doc = new ItmActMatAsmDocView(asm);
					contextIndex = Add(
						new ItmActMatAsm_Context(PL, doc, itmActContext, _undoList));
					_undoList.After(new ItmActMatAsmDocView(doc, false));
				}
				else
				{
					_undoList.Failed();
				}
			}

			return result;
		}

		/// <summary>
		/// Same as the cmp overload but inserts the caller's asm as given; the lookup by
		/// asm.component then overwrites the asm parameter with the held entry.
		/// </summary>
		public ContextResult AddItmActMatAsm(out int contextIndex, string cat, string sel, string act, AssemblyContents asm)
		{
			contextIndex = -1;

			ContextResult result;

			ItmAct_Context itmActContext = GetItmActContext(cat, sel, act, out result);
			if (itmActContext != null)
			{
				_undoList.Before(itmActContext.GetDataPath());

				PL.AddMaterialAssemblyToItemAct(((ItmActDocView)(object)itmActContext.GetView())._doc, asm);

				int ndx = 0;

				if (PL.GetMaterialAssemblyFromItemAct(((ItmActDocView)(object)itmActContext.GetView())._doc, asm.component, out asm, out ndx))
				{
					ItmActMatAsmDocView doc = new ItmActMatAsmDocView(asm);

					contextIndex = Add(
						new ItmActMatAsm_Context(PL, doc, itmActContext, _undoList));
					_undoList.After(new ItmActMatAsmDocView(doc, false));
				}
				else
				{
					_undoList.Failed();
				}
			}

			return result;
		}

		/// <summary>
		/// Same cast rule as GetItm: a wrong context type throws rather than returning null.
		/// </summary>
		public ItmActMatAsm_Context GetItmActMatAsm(int context)
		{
			if (_contexts.ContainsKey(context))
			{
				return ((ItmActMatAsm_Context)(object)_contexts[context]);
			}
			
			return null;
		}

		/// <summary>
		/// Mirrors OpenItmActMatAsm over the activity's labor assemblies, with the same NotFound
		/// and progress rules.
		/// </summary>
		public ContextResult OpenItmActLabAsm(out int contextIndex, BaseContext.ProgressInfo progInfo, string cat, string sel, string act, string cmp)
		{
			// In: cat, sel and act are known to be okay
			// cmp may or may not be specified in order to obtain the first one
			
			contextIndex = -1;

			ContextResult result;

			ItmAct_Context itmActContext = GetItmActContext(cat, sel, act, out result);
			if (itmActContext == null)
			{
				return result;
			}

			bool found;

			AssemblyContents asm = new AssemblyContents();
			int ndx = 0;

			if (cmp == null)
			{
				found = this.PL.GetNthLaborAssemblyFromItemAct(((ItmActDocView)(object)itmActContext.GetView())._doc, 0, out asm);
			}
			else
			{
				found = this.PL.GetLaborAssemblyFromItemAct(((ItmActDocView)(object)itmActContext.GetView())._doc, cmp, out asm, out ndx);
				if (found == false)
				{
					result = new ContextResult(
						ContextResult.Severity.Error,
						ContextResult.ErrorNumber.NotFound,
						BaseContext.GetDataTypeDisplayText(PLDataType.ItmActLabAsm) + " '" + cmp + "' cannot be found.");
				}
			}
			if (found)
			{
				contextIndex = Add(
					new ItmActLabAsm_Context(PL, new ItmActLabAsmDocView(asm), itmActContext, _undoList));

				if (contextIndex != -1 && cmp == null && progInfo != null)
				{
					progInfo(0, _contexts[contextIndex].GetSiblingCount());
				}
			}
			return result;
		}

		/// <summary>
		/// Labor counterpart of the material cmp overload: same defaults (yield 1.0, empty
		/// supporting event), same read-back by cmp and Failed on a miss.
		/// </summary>
		public ContextResult AddItmActLabAsm(out int contextIndex, string cat, string sel, string act, string cmp)
		{
			contextIndex = -1;

			ContextResult result;

			ItmAct_Context itmActContext = GetItmActContext(cat, sel, act, out result);
			if (itmActContext != null)
			{
				_undoList.Before(itmActContext.GetDataPath());

				AssemblyContents asm = new AssemblyContents();
				asm.component = cmp;
				asm.directYield = 1.0;
				asm.supportingEvent = "";

				PL.AddLaborAssemblyToItemAct(((ItmActDocView)(object)itmActContext.GetView())._doc, asm);

				int ndx = 0;

				if (PL.GetLaborAssemblyFromItemAct(((ItmActDocView)(object)itmActContext.GetView())._doc, cmp, out asm, out ndx))
				{
					ItmActLabAsmDocView doc = new ItmActLabAsmDocView(asm);

					contextIndex = Add(
						new ItmActLabAsm_Context(PL, doc, itmActContext, _undoList));
					_undoList.After(new ItmActLabAsmDocView(doc, false));
				}
				else
				{
					_undoList.Failed();
				}
			}

			return result;
		}

		/// <summary>
		/// Labor counterpart of the material overload that inserts a caller-built asm and re-reads
		/// it by asm.component.
		/// </summary>
		public ContextResult AddItmActLabAsm(out int contextIndex, string cat, string sel, string act, AssemblyContents asm)
		{
			contextIndex = -1;

			ContextResult result;

			ItmAct_Context itmActContext = GetItmActContext(cat, sel, act, out result);
			if (itmActContext != null)
			{
				_undoList.Before(itmActContext.GetDataPath());

				PL.AddLaborAssemblyToItemAct(((ItmActDocView)(object)itmActContext.GetView())._doc, asm);

				int ndx = 0;

				if (PL.GetLaborAssemblyFromItemAct(((ItmActDocView)(object)itmActContext.GetView())._doc, asm.component, out asm, out ndx))
				{
					ItmActLabAsmDocView doc = new ItmActLabAsmDocView(asm);

					contextIndex = Add(
						new ItmActLabAsm_Context(PL, doc, itmActContext, _undoList));
					_undoList.After(new ItmActLabAsmDocView(doc, false));
				}
				else
				{
					_undoList.Failed();
				}
			}

			return result;
		}

		/// <summary>
		/// Same cast rule as GetItm.
		/// </summary>
		public ItmActLabAsm_Context GetItmActLabAsm(int context)
		{
			if (_contexts.ContainsKey(context))
			{
				return ((ItmActLabAsm_Context)(object)_contexts[context]);
			}
			return null;
		}

		/// <summary>
		/// Mirrors OpenItmActMatAsm over the activity's equipment assemblies.
		/// </summary>
		public ContextResult OpenItmActEquAsm(out int contextIndex, BaseContext.ProgressInfo progInfo, string cat, string sel, string act, string cmp)
		{
			// In: cat, sel and act are known to be okay
			// cmp may or may not be specified in order to obtain the first one
			
			contextIndex = -1;

			ContextResult result;

			ItmAct_Context itmActContext = GetItmActContext(cat, sel, act, out result);
			if (itmActContext == null)
			{
				return result;
			}

			bool found;

			AssemblyContents asm = new AssemblyContents();
			int ndx = 0;

			if (cmp == null)
			{
				found = this.PL.GetNthEquipmentAssemblyFromItemAct(((ItmActDocView)(object)itmActContext.GetView())._doc, 0, out asm);
			}
			else
			{
				found = this.PL.GetEquipmentAssemblyFromItemAct(((ItmActDocView)(object)itmActContext.GetView())._doc, cmp, out asm, out ndx);
				if (found == false)
				{
					result = new ContextResult(
						ContextResult.Severity.Error,
						ContextResult.ErrorNumber.NotFound,
						BaseContext.GetDataTypeDisplayText(PLDataType.ItmActEquAsm) + " '" + cmp + "' cannot be found.");
				}
			}
			if (found)
			{
				contextIndex = Add(
					new ItmActEquAsm_Context(PL, new ItmActEquAsmDocView(asm), itmActContext, _undoList));

				if (contextIndex != -1 && cmp == null && progInfo != null)
				{
					progInfo(0, _contexts[contextIndex].GetSiblingCount());
				}
			}
			return result;
		}

		/// <summary>
		/// Equipment counterpart of the material cmp overload, with the same defaults and
		/// read-back.
		/// </summary>
		public ContextResult AddItmActEquAsm(out int contextIndex, string cat, string sel, string act, string cmp)
		{
			contextIndex = -1;

			ContextResult result;

			ItmAct_Context itmActContext = GetItmActContext(cat, sel, act, out result);
			if (itmActContext != null)
			{
				_undoList.Before(itmActContext.GetDataPath());

				AssemblyContents asm = new AssemblyContents();
				asm.component = cmp;
				asm.directYield = 1.0;
				asm.supportingEvent = "";

				PL.AddEquipmentAssemblyToItemAct(((ItmActDocView)(object)itmActContext.GetView())._doc, asm);

				int ndx = 0;

				if (PL.GetEquipmentAssemblyFromItemAct(((ItmActDocView)(object)itmActContext.GetView())._doc, cmp, out asm, out ndx))
				{
					ItmActEquAsmDocView doc = new ItmActEquAsmDocView(asm);

					contextIndex = Add(
						new ItmActEquAsm_Context(PL, doc, itmActContext, _undoList));
					_undoList.After(new ItmActEquAsmDocView(doc, false));
				}
				else
				{
					_undoList.Failed();
				}
			}

			return result;
		}

		/// <summary>
		/// Equipment counterpart of the caller-built asm overload.
		/// </summary>
		public ContextResult AddItmActEquAsm(out int contextIndex, string cat, string sel, string act, AssemblyContents asm)
		{
			contextIndex = -1;

			ContextResult result;

			ItmAct_Context itmActContext = GetItmActContext(cat, sel, act, out result);
			if (itmActContext != null)
			{
				_undoList.Before(itmActContext.GetDataPath());

				PL.AddEquipmentAssemblyToItemAct(((ItmActDocView)(object)itmActContext.GetView())._doc, asm);

				int ndx = 0;

				if (PL.GetEquipmentAssemblyFromItemAct(((ItmActDocView)(object)itmActContext.GetView())._doc, asm.component, out asm, out ndx))
				{
					ItmActEquAsmDocView doc = new ItmActEquAsmDocView(asm);

					contextIndex = Add(
						new ItmActEquAsm_Context(PL, doc, itmActContext, _undoList));
					_undoList.After(new ItmActEquAsmDocView(doc, false));
				}
				else
				{
					_undoList.Failed();
				}
			}
			
			return result;
		}

		/// <summary>
		/// Same cast rule as GetItm.
		/// </summary>
		public ItmActEquAsm_Context GetItmActEquAsm(int context)
		{
			if (_contexts.ContainsKey(context))
			{
				return ((ItmActEquAsm_Context)(object)_contexts[context]);
			}
			return null;
		}
	}

	/// <summary>
	/// Encapsulates a PLDataType and unique 'key' (a path to the selected data at that level)
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class PL_DataElement
	{
		private readonly PLDataType _type;
		private readonly string _key;

		/// <summary>
		/// Internal, so only code in this assembly creates elements; both fields are fixed here for
		/// the element's lifetime.
		/// </summary>
		internal PL_DataElement(PLDataType type, string key)
		{
			_type = type;
			_key = key;
		}

		public PLDataType Type
		{
			get
			{
				return _type;
			}
		}

		public string Key
		{
			get
			{
				return _key;
			}
		}

		/// <summary>
		/// Formats as the enum's name, a colon, then the key; a type of Itm with key K gives
		/// "Itm:K".
		/// </summary>
		public override string ToString()
		{
			return _type + ":" + _key;
		}

		/// <summary>
		/// Orders by type first, using the enum's underlying values, and only for equal types by
		/// key through string.CompareTo, which compares with the current culture; the result is
		/// negative, zero or positive. Example: two Itm elements keyed "A" and "B" give a negative
		/// value from the first's Compare. A null argument, or a null key on this element, throws
		/// NullReferenceException.
		/// </summary>
		public int Compare(PL_DataElement dataElement)
		{
			int result = _type.CompareTo(dataElement._type);

			if (result != 0)
			{
				return result;
			}

			return _key.CompareTo(dataElement._key);
		}
	}
}
