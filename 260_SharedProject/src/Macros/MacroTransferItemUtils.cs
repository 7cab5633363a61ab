using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Shared.Res;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;
using ItemAvailabilityType = Core.Data.Estimation.ItemAvailabilityType;

namespace Shared.Project.Macros
{
	/// <summary>
	/// Used to convert macroItemDoc objects into transferItemDocs 
	/// This is typically used to convert MacroDocs form the dtabase into docs that are ready to be transferred to the worksheet
	/// </summary>
	public class MacroTransferItemUtils
	{
		#region ctor
		public MacroTransferItemUtils(IXm8ItemEntryOperations xm8ItemOps)
		{
			Xm8ItemEntryOps = xm8ItemOps;
		}

		#endregion

		#region properties

		public IXm8ItemEntryOperations Xm8ItemEntryOps { get; private set; } 

		#endregion

		#region methods

		/// <summary>
		/// Get Transfer Items For Macro
		/// </summary>
		/// <param name="macDoc"></param>
		/// <returns></returns>
		public IEnumerable<TransferItemDoc> GetMacroItemsForMacro(MacroDoc macDoc)
		{
			// Null means no document, while an empty list means the macro exists but has no items;
			// callers such as InitialSetupMacroDetailItems treat these differently.
			if (macDoc == null)
			{
				return null;
			}

			if (!macDoc.HasItems)
			{
				return new List<TransferItemDoc>(); 
			}

			// Contents items are appended after the line items, so they are numbered by neither
			// the RefItemID sequence nor attached to any preceding line.
			IEnumerable<TransferItemDoc> transferItems = ConvertMacroLineItemsToTransferItems(macDoc.Objects.Items);
#if false // This version's MacroDoc holds no separate contents items (MacroDoc.HasContentsItems, MacroObjectsDoc.ContentsItems).
			if (macDoc.HasContentsItems)
			{
				IEnumerable<TransferItemDoc> contentItems = ProcessContentsItems(macDoc);
				transferItems = transferItems.Concat(contentItems);
			}
#endif

			return transferItems;
		}

		/// <summary>
		/// Converts the macro line items to transfer items.
		/// This will filter out any detached notes that are picked up because they werent attached to another note.  
		/// 
		/// </summary>
		/// <param name="items">The macro d'Odcs to convert.</param>
		/// <returns>The collection of TransferItemDoc objects.</returns>
		private IEnumerable<TransferItemDoc> ConvertMacroLineItemsToTransferItems(IEnumerable<IMacroLineItem> items)
		{
			bool foundMacroAsNote = false;
			List<TransferItemDoc> adoptedItems = new List<TransferItemDoc>();
			int refItemID = 0;

			foreach (IMacroLineItem doc in items)
			{
				// Once a conversion fails, the attached notes after it are skipped until the next
				// unattached entry, so notes are not left hanging on an item that was not added.
				if (!foundMacroAsNote || !doc.Attached)
				{
					TransferItemDoc convertedDoc;

					// A failed conversion can still return an item (an unknown price-list
					// variation), which is kept but still triggers the note skipping.
					foundMacroAsNote = !MacroLineItemToTransferItem(doc, out convertedDoc);

					if (convertedDoc != null)
					{
						// RefItemID runs 0, 1, 2 over added items only; skipped notes and dropped
						// items take no number.
						convertedDoc.RefItemID = refItemID;
						refItemID++;

						adoptedItems.Add(convertedDoc);
					}
				}
			}

			return adoptedItems;
		}

		/// <summary>
		/// Macros the line item to transfer item.
		/// </summary>
		/// <param name="macroItem">The macro item.</param>
		/// <param name="doc">The doc.</param>
		/// <returns></returns>
		private bool MacroLineItemToTransferItem(IMacroLineItem macroItem, out TransferItemDoc doc)
		{
			TransferContainerDoc transferContainerDoc = new TransferContainerDoc();
			TransferItemDoc item = transferContainerDoc.Item;

			item.Bold = macroItem.Bold;
			item.Underline = macroItem.Underline;
			item.Availability = macroItem.Excluded ? ItemAvailabilityType.Excluded : ItemAvailabilityType.Standard;

			if (macroItem.IsNote)
			{
				FillNoteTransferItem(macroItem, item);
			}
			else if (macroItem.IsMILItem)
			{
				SearchResultItem searchResult = GetSearchResultItemFromMIL(macroItem); 

				// A MIL item that cannot be resolved returns null, so it is dropped rather than
				// shown.
				if (!Xm8ItemEntryOps.GetItemFromMIL(macroItem.Act, searchResult, item))
				{
					doc = null; 
					return false;
				}
			}
			else if (macroItem.IsComponent)
			{
				// A component with no default variation is also dropped entirely.
				if (!Xm8ItemEntryOps.GetDefaultCmpVariation(item, macroItem.Div, macroItem.CompCode))
				{
					doc = null; 
					return false;
				}
				CopyTransferItemFromMacItem(item, macroItem);
			}
			else
			{
				if (!UpdateTransferItemWithCorrectVariation(macroItem, item))
				{
					// Unlike the other branches, the item is still returned here so it can be
					// shown with its not-in-price-list description.
					doc = item;
					return false;
				}
			}

			doc = item;
			return true;
		}

		/// <summary>
		/// Verifies Act exists then tries to get the default variation
		/// There are several scenarios here
		/// 
		/// 1) Macro has an Act and we dont get a default variation.  In this case we need to display the item as missing (see logic for updating the description in CopyTransferItem)
		/// 2) Macro doesnt have an activity (UseDefaultActivity), we still need to get the activity for transfer.
		/// 3) Macro has an Act and a default variation.	
		/// 4) Item has variations by Act, variation selection msg will display, and the highlighted variation needs to be correctly identified (3 items in one)
		/// 
		/// </summary>
		/// <param name="macItemDoc"></param>
		/// <param name="trItem"></param>
		/// <returns></returns>
		private bool UpdateTransferItemWithCorrectVariation(IMacroLineItem macItemDoc, TransferItemDoc trItem)
		{
			var act = "";

			// With the default activity flag set, the stored Act is ignored and the price list's
			// default for this category and selector is used.
			if (macItemDoc.UseDefaultAct)
			{
				act = Xm8ItemEntryOps.GetDefaultActivity(macItemDoc.Cat, macItemDoc.Sel);
			}
			else
			{
				act = macItemDoc.Act;
			}

			// Only whether a variation exists is read below, so counting stops at the first one; no group (-1) is
			// given to the default variation lookup.
			var variationCount = Xm8ItemEntryOps.CountVariations(macItemDoc.Cat, macItemDoc.Sel, act, macItemDoc.MILItemID, 1);
			var defFound = Xm8ItemEntryOps.GetDefaultVariation(trItem, -1, macItemDoc.Cat, macItemDoc.Sel, act, 0);
			CopyTransferItemFromMacItem(trItem, macItemDoc);

			// The stored category and selector are kept so the user can see which item is missing.
			if (!defFound)
			{
				trItem.Cat = macItemDoc.Cat;
				trItem.Sel = macItemDoc.Sel;
				trItem.Desc = RS.ITEM_NOT_IN_PRICE_LIST;
			}

			// Success depends on the number of visible variations, not on whether a default was
			// found; an item with no default but some variations still counts as converted.
			return (variationCount != 0);
		}

		/// <summary>
		/// Copies the transfer item  attributes from the mactItem except for those setup when unserializing 
		/// a macItem.
		/// </summary>
		/// <param name="trItem"></param>
		/// <param name="macItemDoc"></param>
		private void CopyTransferItemFromMacItem(TransferItemDoc trItem, IMacroLineItem macItemDoc)
		{
			trItem.Bold = macItemDoc.Bold;
			trItem.Underline = macItemDoc.Underline;
			trItem.Availability = macItemDoc.Excluded ? ItemAvailabilityType.Excluded : ItemAvailabilityType.Standard;
			trItem.Calc = macItemDoc.Calc;
			trItem.PaidIfIncurred = macItemDoc.PWI;
			// Negative values mean the macro leaves these fields unset, so the transfer item keeps
			// its own values.
			if (macItemDoc.DeprecType >= 0)
				trItem.DeprecType = (Core.Data.Estimation.DeprecType)macItemDoc.DeprecType;
			if (macItemDoc.Recov >= 0)
				trItem.Recoverable = (macItemDoc.Recov == 1);
			// Coverage is copied only when a name is present; the known coverage ID is reset so
			// the name is used instead.
			if (macItemDoc.Cov.Length > 0)
			{
				trItem.KnownCoverageID = 0;
				trItem.CoverageName = macItemDoc.Cov;
				trItem.CoverageBaseType = macItemDoc.CovType;
			}
			trItem.PriceNote = macItemDoc.PriceNote;
			trItem.Tags = macItemDoc.Tags;
			trItem.TagsEdited = macItemDoc.TagsEdited;
			// The tags are merged into themselves after assignment; the copy and reassignment keep
			// the setter in use so any change is stored back.
			var trTags = trItem.Tags;
			trTags.MergeCollection(macItemDoc.Tags);
			trItem.Tags = trTags;
		}

		/// <summary>
		/// Converts a macroLineItemDoc into a SearchResultItem (which is needed to call GetItemFromMIL).
		/// </summary>
		/// <param name="macItemDoc"></param>
		/// <returns></returns>
		private SearchResultItem GetSearchResultItemFromMIL(IMacroLineItem macItemDoc)
		{
			return new SearchResultItem() { GroupID = macItemDoc.MILGroupID, VendorID = macItemDoc.MILDeptID, ItemID = macItemDoc.MILItemID };
		}

		/// <summary>
		/// Fills the note transfer item.
		/// </summary>
		/// <param name="macItemDoc">The macro item DOC.</param>
		/// <param name="trItem">The tr item.</param>
		private void FillNoteTransferItem(IMacroLineItem macItemDoc, TransferItemDoc trItem)
		{
			trItem.Type = TransferItemType.Note;
			trItem.ItemNote = new ItemNoteDoc { Text = macItemDoc.NoteText, InternalNote = macItemDoc.InternalNote }; 
			trItem.Attached = macItemDoc.Attached;
			trItem.CoverageName = macItemDoc.Cov;
			trItem.CoverageBaseType = macItemDoc.CovType;
			trItem.PriceNote = macItemDoc.PriceNote;
		}

#if false // No caller: this version's MacroDoc holds no separate contents items (MacroObjectsDoc.ContentsItems).
		/// <summary>
		/// Deserializes the Macro's contents items.
		/// </summary>
		/// <param name="macDoc">The macro document.</param>
		/// <returns></returns>
		private IEnumerable<TransferItemDoc> ProcessContentsItems(MacroDoc macDoc)
		{
			TransferContainerDoc doc = new TransferContainerDoc(); 
			List<TransferItemDoc> items = new List<TransferItemDoc>(); 

			// A contents blob that fails to load gives an empty list instead of an error.
			if (macDoc != null && doc.Load(macDoc.Objects.ContentsItems, true))
			{
				foreach (TransferItemDoc item in doc.Items.Items)
				{
					items.Add(item); 
				}
			}

			return items; 
		}
#endif

		#endregion
	}
}
