using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using ItemType = Jalterel.Core.Project.TransferItemType;

namespace Ixrerio.Busi.EDPL
{
	/// <summary>
	/// EDPL stands for Estimation Data to PriceList data transformations.
	/// It provides an interface for transforming line items in an estimate to and from
	/// line items in the PriceList.  
	/// </summary>
	// this is a wrapper for PRICELIST transformations
	public partial class EDPL : CSEDPLExchange
	{
		#region public methods
		#region methods related with inserting or appending an item/modifying item etc
		/// <summary>
		/// True when there is no second activity, or when any of labor base, labor markup,
		/// materials (both kinds) or equipment differ beyond SysMath tolerance.
		/// </summary>
		private static bool LaborMaterialAndEquipmentAreDifferent(TransferItemActivityDoc doc1, TransferItemActivityDoc doc2)
		{
			return null == doc2 || SysMath.CompareDoubles(doc1.LabBase, doc2.LabBase) != 0
				|| SysMath.CompareDoubles(doc1.LabMarkup, doc2.LabMarkup) != 0
				|| SysMath.CompareDoubles(doc1.MatCS, doc2.MatCS) != 0
				|| SysMath.CompareDoubles(doc1.MatNCS, doc2.MatNCS) != 0
				|| SysMath.CompareDoubles(doc1.Equipment, doc2.Equipment) != 0;
		}

		/// <summary>
		/// Compares only the adjustment in use: the homeowner adjustment for homeowner items, the
		/// market conditions otherwise. A null second activity always counts as different.
		/// </summary>
		private static bool HomeownerAdjustmentAndMarketConditionsAreDifferent(TransferItemDoc trItem, TransferItemActivityDoc doc1, TransferItemActivityDoc doc2)
		{
			return null == doc2 ||
			(trItem.Homeowner && SysMath.CompareDoubles(doc1.HomeownerAdjustment, doc2.HomeownerAdjustment) != 0) 
			|| (!trItem.Homeowner && SysMath.CompareDoubles(doc1.MarketConditions, doc2.MarketConditions) != 0);
		}
		/// <summary>
		/// This function deletes the specified item on request of one of
		/// the ESC queries defined for ESC support.
		/// </summary>
		/// <returns>true if successful</returns>
		public bool LIN_DeleteItem(int itemID, bool fromModification, bool laborMinChanged)
		{
			return ED.LIN_ObjectDel(itemID, fromModification, true, laborMinChanged); 
		}

		public bool LIN_ModifyItemIgnoreSplit(int itemID, TransferItemDoc trItem)
		{
			int splitID;
			return LIN_ModifyItem(itemID, trItem, false, out splitID);
		}

		public bool LIN_ModifyItem(int itemID, TransferItemDoc trItem, out int splitID)
		{
			return LIN_ModifyItem(itemID, trItem, false, out splitID);
		}

		public bool LIN_ModifyItemIgnoreSplit(int itemID, TransferItemDoc trItem, bool isReplacement)
		{
			int splitID;
			return LIN_ModifyItem(itemID, trItem, isReplacement, out splitID);
		}
		/// <summary>
		/// This function modifies the item with the specified ID on request of one
		/// of the ESC queries defined for ESC support.
		/// </summary>
		/// <param name="itemID">ID of the item to be modified</param>
		/// <param name="trItem">transferitem object</param>
		/// <param name="isReplacement">is being modified via a replacement?</param>
		/// <param name="splitID">The ID of the new item</param>
		/// <returns>true if successful</returns>
		public bool LIN_ModifyItem(int itemID, TransferItemDoc trItem, bool isReplacement, out int splitID)
		{
			// The caller's item is cloned so that the price flags and description set below do not
			// change the object passed in.
			var newTI = trItem.Clone();

			var oldTI = TransferItemDoc.Create();

			// The old state is read before the modify, so price flags and the original description
			// compare against the stored item.
			oldTI.GetFromLinObj(ED, itemID);

			SetPriceFlags(newTI, oldTI, GetComparePriceList());

			SetOrigItemDesc(oldTI, newTI);

			newTI.GetOrCreateCatDoc(this.PL); // needed for correct IsCustom value in modify

			return ED.LIN_ModifyItemNoPLCheck(itemID, newTI, false, true, isReplacement, false, out splitID);
		}

		public bool LIN_InsertItemWithKnownIDIgnoreSplit(TransferItemDoc newTrItem, int preceedingItemID, int newItemID, int grpID, int createdByID, LinInsertSource insertSource, bool oldItemReplacedNone)
		{
			int splitID;
			return LIN_InsertItemWithKnownID(newTrItem, preceedingItemID, newItemID, grpID, createdByID, insertSource, oldItemReplacedNone, out splitID);
		}

		/// <summary>
		/// This function inserts a new line item with the specified pad information into the
		/// estimate and updates the ever important splitID parameter.
		/// </summary>
		/// <param name="newTrItem">the item with information needed to insert the line item</param>
		/// <param name="preceedingItemID">the itemID of the item to insert the new item after</param>
		/// <param name="newItemID">ID of the new item to be inserted.</param>
		/// <param name="grpID">the grouping ID this item will be inserted in</param>
		/// <param name="createdByID">User ID of the currently logged in user--will be stored in the item.</param>
		/// <param name="insertSource">enum value indicating where the new item was inserted from. Used to determine if item should be NA based on</param>
		/// <param name="oldItemReplacedNone">value indicating whetehr old item was replaced w/ 'NONE' cat/sel.</param>
		/// <param name="splitID">ID of the item that is being split from (actually the new item)</param>
		/// <returns>true if successful</returns>
		public bool LIN_InsertItemWithKnownID(TransferItemDoc newTrItem, int preceedingItemID, int newItemID, int grpID, int createdByID, LinInsertSource insertSource, bool oldItemReplacedNone, out int splitID)
		{
			newTrItem.GetOrCreateCatDoc(this.PL); // needed for correct IsCustom value in insert
			// Price flags are computed with no old item and before the insert, so the inserted
			// item carries them.
			SetPriceFlags(newTrItem, null, GetComparePriceList(), true);  // we need to compute price flags before we insert the new line item.
			// save the ui exchange object
			var savedUIExchange = ED.UIExchange;

			// the ui exchange object is detached while the item is inserted, so the
			// insert does not report its item changes to the UI,
			// and it is set back after the edit is done.
			ED.UIExchange = null;

			// On failure the saved UI exchange is restored before returning, so the estimate is
			// never left detached from its UI.
			if (!ED.LIN_InsertItem(grpID, preceedingItemID, newItemID, newTrItem, createdByID, insertSource, oldItemReplacedNone, out splitID))
			{
				ED.UIExchange = savedUIExchange;
				return false;
			}

			if (null != savedUIExchange)
			{
				// Summary and grouping totals are refreshed only for real items; other item types
				// refresh only the line item list.
				if (newTrItem.Type == ItemType.Item)
				{
					savedUIExchange.EDCommRefreshSummary();
					savedUIExchange.EDCommRefreshGroupingTotal();
				}
				savedUIExchange.EDCommRefreshLineItems();
			}

			// restore the uiexchange object
			ED.UIExchange = savedUIExchange;
			return true;
		}

		/// <summary>
		/// This function inserts a new line item with the specified pad information into the
		/// estimate and updates the ever important splitID parameter.
		/// </summary>
		public bool LIN_InsertItemIgnoreSplit(TransferItemDoc trItem, int preceedingItemID, out int newItemID, int grpID, int createdByID, LinInsertSource insertSource)
		{
			int splitID;
			return LIN_InsertItem(trItem, preceedingItemID, out newItemID, grpID, createdByID, insertSource, out splitID);
		}


		/// <summary>
		/// This function inserts a new line item with the specified pad information into the
		/// estimate and updates the ever important splitID parameter.
		/// </summary>
		/// <param name="trItem">the item with information needed to insert the line item</param>
		/// <param name="preceedingItemID">the itemID of the item to insert the new item after</param>
		/// <param name="newItemID">ID of the new item inserted</param>
		/// <param name="grpID">the grouping ID this item will be inserted in</param>
		/// <param name="insertSource">enum value indicating where the new item was inserted from. Used to determine if item should be NA based on</param>
		/// <param name="createdByID">User ID of the currently logged in user--will be stored in the item.</param>
		/// <param name="splitID">The ID of the old item that was split.</param>
		/// <returns>true if successful</returns>
		public bool LIN_InsertItem(TransferItemDoc trItem, int preceedingItemID, out int newItemID, int grpID, int createdByID, LinInsertSource insertSource, out int splitID)
		{
			newItemID = ED.NextAvailLinID;

			return LIN_InsertItemWithKnownID(trItem, preceedingItemID, newItemID, grpID, createdByID, insertSource, false, out splitID);
		}

		/// <summary>
		/// This function appends a new line item with the specified pad information onto the
		/// end of a grouping.
		/// </summary>
		/// <param name="trItem">the item with information needed to insert the line item</param>        
		/// <param name="newItemID">the ID of the new line item</param>
		/// <param name="grpID">the grouping ID this item will be inserted in</param>
		/// <param name="createdByID">User ID of the currently logged in user--will be stored in the item.</param>
		/// <returns>true if successful</returns>
		public bool LIN_AppendItemIgnoreSplit(TransferItemDoc trItem, out int newItemID, int grpID, int createdByID)
		{
			int splitID;
			return LIN_AppendItem(trItem, out newItemID, grpID, createdByID, out splitID);
		}

		/// <summary>
		/// This function appends a new line item with the specified pad information onto the
		/// end of a grouping.
		/// </summary>
		/// <param name="trItem">the item with information needed to insert the line item</param>        
		/// <param name="grpID">the grouping ID this item will be inserted in</param>
		/// <param name="createdByID">User ID of the currently logged in user--will be stored in the item.</param>
		/// <param name="newItemID">ID of the newly added itemDoc</param>
		/// <param name="splitID">The ID of the old item that was split.</param>
		/// <returns>true if successful</returns>
		public bool LIN_AppendItem(TransferItemDoc trItem, out int newItemID, int grpID, int createdByID, out int splitID)
		{
			splitID = -1;
			newItemID = 0;
			int linID;
			// Fails without inserting when the grouping has no last item to insert after;
			// newItemID is then 0 and splitID -1.
			if (!ED.GetLastItemInGrp(grpID, out linID))
			{
				return false;
			}

			return LIN_InsertItem(trItem, linID, out newItemID, grpID, createdByID, LinInsertSource.Standard, out splitID);
		}

		/// <summary>
		/// This function appends a new line item with the specified pad information onto the
		/// end of a grouping; defaults creating best to NotSpecified
		/// </summary>
		/// <param name="trItem">the item with information needed to insert the line item</param>        
		/// <param name="grpID">the grouping ID this item will be inserted in</param>
		/// <param name="newItemID">ID of the new line item</param>
		/// <returns>true if successful</returns>
		public bool LIN_AppendItemIgnoreSplit(TransferItemDoc trItem, out int newItemID, int grpID)
		{
			int splitID;
			return LIN_AppendItem(trItem, out newItemID, grpID, 0, out splitID);
		}

		/// <summary>
		/// This function appends a new line item with the specified pad information onto the
		/// end of a grouping; defaults creating best to NotSpecified
		/// </summary>
		/// <param name="trItem">the item with information needed to insert the line item</param>        
		/// <param name="grpID">the grouping ID this item will be inserted in</param>
		/// <param name="newItemID">ID of the new line item</param>
		/// <param name="splitID">The ID of the old item that was split.</param>
		/// <returns>true if successful</returns>
		public bool LIN_AppendItem(TransferItemDoc trItem, out int newItemID, int grpID, out int splitID)
		{
			return LIN_AppendItem(trItem, out newItemID, grpID, 0, out splitID);
		}
		#endregion

		/// <summary>
		/// This function performs global edit operations when the component is 
		/// modified in tablebook.
		/// </summary>
		/// <param name="cmpID">ID of the component to modify</param>
		/// <param name="component">New values</param>
		/// <param name="groupMarks">Existing rows in the grouping window to modify. If NULL, there is no grouping window, so modify all.</param>
		/// <returns>True if edits go smoothly, false if errors found.</returns>
		public bool ModifyComponent(int cmpID, ComponentDoc component, GroupMarks groupMarks)
		{
			TransferItemAssemblyDoc assy = default(TransferItemAssemblyDoc);
			var qLook = _estData.QuickLookup;
			// The summary IDs are collected first, and line IDs per summary likewise, before any
			// item is modified, so the lookup links are not walked while the modify loop below
			// changes items.
			var numLinks = qLook.GetCmpNumSumLinks(cmpID);
			var sumIDs = new List<int>();
			for (var i = 0; i < numLinks; ++i)
			{
				sumIDs.Add(qLook.GetCmpNthSumLink(cmpID, i));
			}
			var marks = groupMarks;
			var trComponent = TransferComponentDoc.CreateFromProj(component);
			trComponent.PriceModified = true;

			foreach (var sumID in sumIDs)
			{
				var linIDs = new List<int>();
				var numLinLinks = qLook.GetSumNumLinLinks(sumID);
				for (var j = 0; j < numLinLinks; ++j)
				{
					var uniqLink = qLook.GetSumNthLinLink(sumID, j);

					linIDs.Add(uniqLink.LinID);
				}

				foreach (var linID in linIDs)
				{
					ItemDoc itemDoc;
					_estData.Get(linID, out itemDoc);
					var grpID = itemDoc.GrpID;

					// With a null groupMarks every grouping is repriced; otherwise only the marked
					// ones.
					if (marks != null && !marks.IsMarked(grpID)) // the group in tablebook is not in the list
					{
						continue; // out of this iteration
					}
					// retrieve info for the transfer item
					var tItem = TransferItemDoc.Create();
					// The first item that cannot be read stops the whole pass with false; items
					// already modified stay modified.
					if (tItem.GetFromLinObj(_estData, itemDoc) != ErrorStatus.Success)
					{
						return false;
					}

					// here we need to find out where the component is exactly referenced
					// in the props of the TrItem (in assemblies only)
					TransferItemActivityDoc transferItemActivityDoc;
					if (tItem.ItemActivities.GetFirst(out transferItemActivityDoc))
					{
						do
						{
							var transferItemAssembliesDoc = transferItemActivityDoc.ItemAssemblies;
							if (transferItemAssembliesDoc.GetFirst(out assy))
							{
								do
								{
									// A component is matched by division and code, and every
									// matching assembly in every activity gets the new component.
									if (assy.Component.Div == trComponent.Div
										&& assy.Component.Code == trComponent.Code)
									{
										assy.Component = trComponent;
									}
								}
								while (transferItemAssembliesDoc.GetNext(ref assy));
							}
						}
						while (tItem.ItemActivities.GetNext(ref transferItemActivityDoc));
					}

					// The item is repriced from the new component values before the labor burden
					// is recomputed, then written back.
					tItem.RepriceFromComponents(_estData.QuickLookup.UnitPriceDecPlaces);
					tItem.RecomputeLabBurForProjItem(_estData);

					// finally call the function to modify the line item
					LIN_ModifyItemIgnoreSplit(itemDoc.ID, tItem);
				}
			}

			return true;
		}
		#region Management Information Review
		/// <summary>
		/// Applies the reviewed category and selector changes to the estimate items.
		/// </summary>
		/// <param name="list"></param>
		/// <param name="plDoc"></param>
		/// <returns></returns>
		public bool SaveManagementInformationReview(Dictionary<int, ManagementInformationReviewItem> list, PriceList plDoc)
		{
			return SaveManagementInformationReview(list.Values, plDoc);
		}

		/// <summary>
		/// Applies the reviewed category and selector changes to the estimate items.
		/// </summary>
		/// <param name="list"></param>
		/// <param name="plDoc"></param>
		/// <returns></returns>
		public bool SaveManagementInformationReview(IEnumerable<ManagementInformationReviewItem> list, PriceList plDoc)
		{
			var retVal = false;

			foreach (var l in list)
			{
				var newCat = l.NewCat;
				var newSel = l.NewSel;
				var tr = l.TrItem;

				// Entries missing either the new category or the new selector are skipped and left
				// unmarked.
				if (string.IsNullOrWhiteSpace(newCat) || string.IsNullOrWhiteSpace(newSel))
				{
					continue;
				}

				if (plDoc != null && plDoc.GetItem(newCat, newSel, out var itemDoc))
				{
					// Taxable stays on only if both the item and the price list entry are taxable.
					tr.Taxable = tr.Taxable && itemDoc.Taxable;
					tr.Cat = itemDoc.Category;
					tr.Sel = itemDoc.Selector;
					tr.SetLifeExpectancy(itemDoc.LifeExpectancy);
					tr.Unit = itemDoc.UnitDefault ?? tr.Unit;
					tr.Act = itemDoc.DefaultActivity;
					tr.MaxDeprecPercent = itemDoc.MaxDeprecPercent;
					tr.GetOrCreateCatDoc(plDoc);
					tr.SetActList();

					retVal = true;

					tr.ManagementInformationReviewed = true;
					// Make the changes
					_estData.LIN_ModifyItemNoPLCheck(l.ItemID, tr, false, false);
				}
				else
				{
					// For MIL, if there is a match with the Category, just apply it there!
					// Also check for Misc!
					TransferCategoryDoc transferCatDoc;
					// With no price list match, a "MISC" selector falls back to the category
					// alone, with the add activity.
					if (newSel.Equals("MISC") && GetTransferCatDoc(newCat, transferCatDoc = new TransferCategoryDoc()))
					{
						tr.Taxable = tr.Taxable && transferCatDoc.Taxable;
						tr.Cat = transferCatDoc.Code;
						tr.CatDoc = transferCatDoc;
						tr.Sel = "MISC";
						tr.Act = "+"; //by default set to add
						tr.SetActList();

						ED.SetLifeExpectancy(ED.Xm8State, tr);

						retVal = true;

						tr.ManagementInformationReviewed = true;
						// Make the changes
						_estData.LIN_ModifyItemNoPLCheck(l.ItemID, tr, false, false);
						continue;
					}
					// The MIL category with "MISC" is marked reviewed but not written back, and it
					// does not make the method return true.
					if ("MISC".Equals(newSel) && MiscStrings.MILCategoryCode.Equals(newCat))
					{
						tr.ManagementInformationReviewed = true;
					}
				}
			}

			// The estimate is flagged changed only when at least one item was written.
			if (retVal)
			{
				ED.Changed = true;
			}

			return retVal;
		}

		#endregion


		#region Jewelry Referral
		public void JewelryReferralMenuIsVisibleAsync(bool hasPurchasedXactContents, Action<bool> onComplete)
		{
			ED.Xm8State.CoreTables.IniFile.GetAsync("xcentral.ini",
				"XactNet", "Company Type", (success, companyType) =>
			 {
				 //Need additional data - jewelry data doc
				 ED.GetJewelryDataDocAsync((jewelryDataDoc) =>
					{
						var jewelryDataExists = jewelryDataDoc != null &&
							jewelryDataDoc.GetJewelryDataCompanyDocsForCompanyType(companyType, ED.Xm8State.CompanyType).Count > 0;

						// The menu shows only with purchased contents, jewelry data for the
						// company type, an assignment, and a non-empty transaction ID.
						SysAction.RunAction(onComplete, hasPurchasedXactContents &&
							jewelryDataExists &&
							ED.Info.IsAsgn &&
							!string.IsNullOrEmpty(ED.XNetInfo.TransactionID));
					});
			 });
		}

		public void AddJewelryReferralItem(Action<AddedItemStatDoc> responseAction, string company, string jewelryItemType, int lineItemID, int groupingID, string description, decimal estimatedCost, string note)
		{
			//Need additional data - jewelry data doc
			ED.GetJewelryDataDocAsync((jdDoc) =>
			{
				AddJewleryReferralItemAsyncComplete(jdDoc, responseAction, company, jewelryItemType, lineItemID, groupingID, description, estimatedCost, note);
			});
		}

		internal void AddJewleryReferralItemAsyncComplete(JewelryDataDoc jdDoc, Action<AddedItemStatDoc> responseAction, string company,
			string jewelryItemType,	int lineItemID,	int groupingID,	string description,
			decimal estimatedCost, string note)
		{
			string cat, sel, desc;
			AddedItemStatDoc addedItemStatDoc = null;

			// When the item type has no category and selector, the response gets null and nothing
			// is added.
			if (jdDoc != null &&
				jdDoc.GetCatSelDescForItemType(company, jewelryItemType, out cat, out sel, out desc))
			{
				addedItemStatDoc = AddJewelryReferralItem(lineItemID, cat, sel, description,
					(double)estimatedCost, groupingID, note, company);
			}

			if(responseAction != null)
			{
				responseAction(addedItemStatDoc);
			}
		}

		/// <summary>
		/// Adds a jewelry referral item to the estimate
		/// </summary>
		/// <param name="lineItemID">line item id of existing item, or -1 if to create a new item</param>
		/// <param name="cat">new category</param>
		/// <param name="sel">new selector</param>
		/// <param name="desc">new description</param>
		/// <param name="estimatedCost">estimated cost</param>
		/// <param name="groupingID">grouping id to add item to</param>
		/// <param name="note">Note to create if new item</param>
		/// <param name="companyName">The name of the company</param>
		public AddedItemStatDoc AddJewelryReferralItem(int lineItemID, string cat, string sel, string desc, double estimatedCost, int groupingID, string note, string companyName)
		{
			AddedItemStatDoc retVal;

			// Any ID of 0 or more modifies that existing item in place. -1 (or any negative value)
			// appends a new item to the grouping.
			if (lineItemID > -1)
			{
				var oldTrItem = TransferItemDoc.Create();
				oldTrItem.GetFromLinObj(ED, lineItemID);

				var newTrItem = GetItemFromJewelryReferralPad(oldTrItem, cat, sel, desc, estimatedCost, groupingID);

				retVal = DoAddedItemStatDoc(newTrItem, oldTrItem);

				// The old price is read from the old item's current activity, before the modify,
				// so it can be compared with the quoted cost both before and after the modify.
				var transferItemActivitiesDoc = oldTrItem.ItemActivities;
				var transferItemActivityDoc = GetItemActivity(transferItemActivitiesDoc, oldTrItem.Act);
				var oldDoublePrice = transferItemActivityDoc.GetAbsUnitPrice(oldTrItem.Homeowner, ED.QuickLookup.UnitPriceDecPlaces);
				var newDoublePrice = estimatedCost;

				// Only a price change resets vendor data: the vendor name tag is removed, the skip
				// is cleared and a date tag records when the quote was applied. A price equal
				// within SysMath tolerance keeps them.
				if (SysMath.CompareDoubles(oldDoublePrice, newDoublePrice) != 0)
				{
					newTrItem.Tags.RemoveTag("Vendor Name");
					newTrItem.Skipped = false;
					newTrItem.SkippedUser = string.Empty;

					AddDateTag(newTrItem);
				}

				AddCompanySourceTag(newTrItem, companyName);
				newTrItem.Source = SearchResultItem.SourceEnum.GeneralQuoteItems;
				ED.AddModificationToTrItemHistory(newTrItem, ModificationDoc.ModificationTypeEnum.price, string.Format("{0} - {1}", RS.ERS_QUOTE, ED.Info.User));
				SetTaxableAndActivities(newTrItem, lineItemID);
				if (LIN_ModifyItemIgnoreSplit(lineItemID, newTrItem))
				{
					ItemDoc itemDoc;

					// Old vendor and warehouse notes are replaced with the referral note only when
					// the modify succeeded and the price changed.
					if (SysMath.CompareDoubles(oldDoublePrice, newDoublePrice) != 0)
					{
						if (ED.Get(lineItemID, out itemDoc))
						{
							ED.LIN_DeleteAttachedNote(itemDoc, ItemAutoCreatedType.VendorCreated);
							ED.LIN_DeleteAttachedNote(itemDoc, ItemAutoCreatedType.FendaNexhouseCreated);
							AddJewelryReferralNote(lineItemID, note);
						}
					}
				}
			}
			else
			{
				var newTrItem = GetItemFromJewelryReferralPad(null, cat, sel, desc, estimatedCost, groupingID);
				//default flags/tags
				newTrItem.AddDefaultTags(ED.Prm.Tags);
				AddCompanySourceTag(newTrItem, companyName);
				newTrItem.Source = SearchResultItem.SourceEnum.GeneralQuoteItems;
				int itemId;
				// The new item's ID comes from the append; the note is attached to that ID, so it
				// is only attached when the append produced an item the estimate can find.
				var appended = LIN_AppendItemIgnoreSplit(newTrItem, out itemId, groupingID);
				if (appended)
				{
					AddJewelryReferralNote(itemId, note);
				}
				retVal = appended ? DoAddedItemStatDoc(newTrItem, null) : null;
			}

			return retVal;
		}
		/// <summary>
		/// This method will return a TransferItemDoc from the Jewelry Referral Pad
		/// </summary>
		/// <param name="oldItem">The old item or null if no old item exists</param>
		/// <param name="cat">New Cat code</param>
		/// <param name="sel">New Sel code</param>
		/// <param name="desc">Desc to use, if any (otherwise the cat's default is retrieved)</param>
		/// <param name="groupingID">Automatically make this item quantity</param>
		/// <returns>A new TransferItemDoc</returns>
		private TransferItemDoc GetItemFromJewelryReferralPad(TransferItemDoc oldItem, string cat, string sel, string desc, double estimatedCost, int groupingID)
		{
			var trItem = TransferItemDoc.Create();

			Ixrerio.Data.PLDoc.ItemDoc dummyItemDoc;
			// The price list lookup is done on the category and selector given, before the old
			// item is cloned; its taxable value is applied later only when the lookup succeeds.
			var isCustom = this.PL.GetItem(cat, sel, out dummyItemDoc);

			if (oldItem != null)
			{
				trItem = oldItem.Clone();
			}

			trItem.Cat = cat;
			trItem.Sel = sel;

			var tcDoc = new TransferCategoryDoc();
			if (GetTransferCatDoc(trItem.Cat, tcDoc))
			{
				trItem.CatDoc = tcDoc;
				if (oldItem == null)
				{
					FillJewelryReferralFromDefaultVariation(trItem.Cat, trItem.Sel, null, trItem, groupingID);
					ED.AddQtyToTransferItem(trItem, groupingID, true);
				}
			}
			ED.SetLifeExpectancy(ED.Xm8State, trItem);

			if (oldItem != null)
			{
				if (trItem.Cat != oldItem.Cat)
				{
					ED.SetLifeExpectancy(ED.Xm8State, trItem);
				}
				// Combining by category only when the selector is the same, because a same
				// category would give two copies of the selector.
				if (trItem.Cat != oldItem.Cat && trItem.Sel == oldItem.Sel) // If the cats were the same we would end up with two copies of the selector.
				{
					trItem.CombineItemsFromCat(oldItem, ED.QuickLookup.UnitPriceDecPlaces);
				}
				else
				{
					trItem.CombineItemsFromSel(oldItem);
				}
				trItem.Skipped = oldItem.Skipped;
				trItem.SkippedUser = oldItem.SkippedUser;
			}

			// now reset the coverage from the defaults
			trItem.CoverageBaseType = CovBaseType.Changed;

			// set the default coverage for the item
			trItem.SetDefaultCoverage(ED.Xm8State, ED, groupingID);

			int covCatID, covSelID;
			ED.ResolveCoverageIDs(trItem, false, out covCatID, out covSelID);
			trItem.SetCoverageInfo(ED, covCatID, covSelID, ItemFlags.Attributes);

			if (isCustom)
			{
				trItem.Taxable = dummyItemDoc.Taxable;
			}

			GetJewelryReferralUse(trItem);
			SetUnitCost(trItem, estimatedCost);

			// Resetting age to 0 so that line will compute labor min requirements
			// Set calc code to 1
			trItem.Age = 0;
			trItem.Calc = "1";

			ED.AddQtyToTransferItem(trItem, groupingID, true);

			// The description is set last, so the default variation and combining steps do not
			// overwrite it.
			trItem.Desc = desc;

			return trItem;
		}

		private AddedItemStatDoc DoAddedItemStatDoc(TransferItemDoc trItem, TransferItemDoc oldTrItem)
		{
			// Without the added-item hook the stat document is null, so callers and the response
			// action must accept null.
			if (ED.Xm8State.IsAvailable(AvailableEnum.AddedItemHook))
			{
				var addedItemStatDoc = new AddedItemStatDoc
				{
					Category = trItem.Cat,
					Selector = trItem.Sel,
					Description = trItem.Desc,
					LifeExpectancy = (decimal)trItem.LifeExpectancy,
					Price = trItem.GetUnitPrice(trItem.Act, ED.QuickLookup.UnitPriceDecPlaces),
					PriceDate = new XWDateTime(true),
					Source = trItem.Source,
					Vendor = trItem.Vendor
				};

				if (oldTrItem != null)
				{
					addedItemStatDoc.IsReplacement = true;
					addedItemStatDoc.ReplacedItemCat = oldTrItem.Cat;
					addedItemStatDoc.ReplacedItemDesc = oldTrItem.Desc;
					addedItemStatDoc.ReplacedItemPrice = (decimal)oldTrItem.GetUnitPrice(oldTrItem.Act, ED.QuickLookup.UnitPriceDecPlaces);
					addedItemStatDoc.ReplacedItemSel = oldTrItem.Sel;
					addedItemStatDoc.ReplacedItemSource = oldTrItem.Source;
				}

				return addedItemStatDoc;
			}

			return null;
		}

		/// <summary>
		/// Add a date tag to the item
		/// </summary>
		/// <param name="trItem"></param>
		private static void AddDateTag(TransferItemDoc trItem)
		{
			var tag = new Tag { Name = "Date", Type = TagTypeEnum.Date };
			tag.SetValue(new XWDateTime(true));
			trItem.Tags.Add(tag);
			trItem.TagsEdited = true;
		}

		private void AddCompanySourceTag(TransferItemDoc trItem, string companyName)
		{
			trItem.Tags.RemoveTag("Source Name");
			trItem.AddSourceTag(ED.Xm8State, companyName);
		}

		/// <summary>
		/// Add a jewelry referral note
		/// </summary>
		/// <param name="itemID"></param>
		/// <param name="note"></param>
		private void AddJewelryReferralNote(int itemID, string note)
		{
			var noteString = note;
			// If there is a non-empty note create or modify the one associated
			// with this item (here or as a alternating item).
			ItemDoc anItemDoc;
			// An empty note leaves existing notes as they are. Otherwise the plain note is
			// replaced, and it goes on the vendor note's content when one exists, else on the
			// item.
			if (!string.IsNullOrEmpty(noteString) && ED.Get(itemID, out anItemDoc))
			{
				// First delete any non-vendor note.
				ED.LIN_DeleteAttachedNote(anItemDoc, ItemAutoCreatedType.User);
				// is there any vendor note already for this item.
				int noteVendorContentID;
				if (ED.LIN_DoesNoteTypeExist(anItemDoc, ItemAutoCreatedType.VendorCreated, out noteVendorContentID))
				{
					ED.AttachNote(anItemDoc, noteVendorContentID, ItemAutoCreatedType.User, noteString);
				}
				else
				{
					// Otherwise attach the note to the item itself.
					ED.AttachNote(anItemDoc, itemID, ItemAutoCreatedType.User, noteString);
				}
			}
		}

		/// <summary>
		/// Gets the Jewelry Referral Use
		/// </summary>
		/// <param name="trItem"></param>
		private static void GetJewelryReferralUse(TransferItemDoc trItem)
		{
			trItem.DeprecUse = DeprecUse.Normal;
		}
		/// <summary>
		/// Sets the unit cost
		/// </summary>
		/// <param name="trItem">An existing transfer item to update</param>
		/// <param name="estimatedCost">The unit cost</param>
		private void SetUnitCost(TransferItemDoc trItem, double estimatedCost)
		{
			var actualCost = estimatedCost;
			var transferItemActivitiesDoc = trItem.ItemActivities;
			var transferItemActivityDoc = GetItemActivity(transferItemActivitiesDoc, trItem.Act);
			var decPlaces = ED.QuickLookup.UnitPriceDecPlaces;
			var origCost = transferItemActivityDoc.GetAbsUnitPrice(trItem.Homeowner, decPlaces);
			// Shifts the total by the difference, so the activity's unit price ends at the
			// estimated cost. Example: estimated 250.00, current 180.00, so 70.00 is added.
			var modifiedCost = actualCost - origCost;

			trItem.AddToTotal(modifiedCost, transferItemActivityDoc, decPlaces);
		}

		private bool FillJewelryReferralFromDefaultVariation(string catCode, string selCode, TransferItemDoc oldItem, TransferItemDoc trItem, int groupingID)
		{
			var act = "+";
			if (oldItem != null)
			{
				act = oldItem.Act;
			}
			if (GetDefaultVariation(trItem, groupingID, catCode, selCode, act, 0))
			{
				// convert calc string to double
				if (Core.Data.Item.IsCalcXpert(trItem.Calc))
				{
					double xpertQty;
					string message;
					bool bCallMessageBox;
					// An XPert calculation that fails to evaluate falls back to "1"; an empty or
					// "0" calculation becomes "1" too, so the quantity is never zero here.
					if (!ED.EvaluateCalculationAndFormula(null, trItem, trItem.Calc, groupingID, 0, out xpertQty, out bCallMessageBox, false, true, out message, false))
					{
						trItem.Calc = "1";
					}
					else
					{
						trItem.Qty = xpertQty;
					}
				}
				else if (trItem.Calc.Length == 0 || trItem.Calc == "0")
				{
					trItem.Calc = "1";
				}

				if (oldItem != null)
				{
					trItem.CombineItemsFromSel(oldItem);
				}

				ED.AddQtyToTransferItem(trItem, groupingID, true);
				trItem.SetDefaultCoverage(ED.Xm8State, ED, groupingID);
			}
			else
			{
				trItem.Act = "+";
				trItem.Calc = "1";
				trItem.Qty = 1;
				trItem.SetDefaultCoverage(ED.Xm8State, ED, groupingID);
			}
			return true;
		}

		public bool GetJewelryReferralCatSelDescForItemType(string company, string itemType, out string cat, out string sel, out string desc)
		{
			var jewelryDataDoc = ED.GetJewelryDataDoc();
			// Unlike the async path, the jewelry data document is not checked for null here.
			return jewelryDataDoc.GetCatSelDescForItemType(company, itemType, out cat, out sel, out desc);
		}

		public void SetTaxableAndActivities(TransferItemDoc trItem, int id)
		{
			SetTaxableAndActivities(trItem, id, trItem.Cat, trItem.Sel);
		}

		public void SetTaxableAndActivities(TransferItemDoc trItem, int id, string cat, string sel)
		{
			// Runs in the callback, so trItem changes only after the category lookup completes;
			// callers that read trItem right after this returns may see it unchanged. When the
			// lookup fails, nothing changes.
			GetTransferCatDocAsync(cat, (success, catDoc) =>
			{
				if (success)
				{
					// Taxable can only be cleared here, never set: a non-taxable category or
					// default variation turns it off, and nothing turns it back on.
					if (!catDoc.Taxable)
					{
						trItem.Taxable = catDoc.Taxable;
					}
					var tmpTrItem = trItem.Clone();

					GetDefaultVariation(tmpTrItem, id, cat, sel, trItem.Act, 0);

					if (trItem.Taxable && !tmpTrItem.Taxable)
					{
						trItem.Taxable = tmpTrItem.Taxable;
					}

					var decPlaces = ED.QuickLookup.UnitPriceDecPlaces;

					double oldDouble;
					var transferItemActivitiesDoc = trItem.ItemActivities;
					TransferItemActivityDoc transferItemActivityDoc;
					// For Add/Remove ("&") the old price is the sum of the remove ("-") and add
					// ("+") unit prices. Any other activity uses just its own unit price.
					if (trItem.Act == "&") //Add/Remove
					{
						var removeTransferItemActivityDoc = GetItemActivity(transferItemActivitiesDoc, "-");
						var addTransferItemActivityDoc = GetItemActivity(transferItemActivitiesDoc, "+");
						oldDouble = removeTransferItemActivityDoc.GetAbsUnitPrice(trItem.Homeowner, decPlaces) + addTransferItemActivityDoc.GetAbsUnitPrice(trItem.Homeowner, decPlaces);
					}
					else
					{
						transferItemActivityDoc = GetItemActivity(transferItemActivitiesDoc, trItem.Act);
						oldDouble = transferItemActivityDoc.GetAbsUnitPrice(trItem.Homeowner, decPlaces);
					}

					// Takes the category's default activities and homeowner flag, then shifts the
					// total by the old price minus the new default price, so the item keeps the
					// price it had. Example: old 120.00, default 95.00, so 25.00 is added to the
					// total.
					trItem.ItemActivities = tmpTrItem.ItemActivities;
					trItem.Homeowner = tmpTrItem.Homeowner;

					transferItemActivitiesDoc = trItem.ItemActivities;
					transferItemActivityDoc = GetItemActivity(transferItemActivitiesDoc, trItem.Act);
					var origCost = transferItemActivityDoc.GetAbsUnitPrice(trItem.Homeowner, decPlaces);
					var modifiedCost = oldDouble - origCost;
					trItem.AddToTotal(modifiedCost, transferItemActivityDoc, decPlaces);
				}
			});
		}

		/// <summary>
		/// This function retrieves the item activity document with the specified code.  This is just a wrapper
		/// for the CSBusiProc function.
		/// </summary>
		/// <param name="itemActs">container holding the activities for the item</param>
		/// <param name="act">activity to return</param>
		/// <returns>the activity document for the specified activity code</returns>
		private static TransferItemActivityDoc GetItemActivity(TransferItemActivitiesDoc itemActs, string act)
		{
			// Ensures an activity entry for the code exists and returns it. A missing code is
			// created with a default graphic definition, added to the container and read back, so
			// callers always get the entry held by the container rather than the local object.
			if (!itemActs.Get(act, out var transferItemActivityDoc))
			{
				if (transferItemActivityDoc == null)
				{
					transferItemActivityDoc = TransferItemActivityDoc.Create();
				}
				transferItemActivityDoc.Act = act;
				transferItemActivityDoc.DefinitionExcluded = GraphicsInfo.DefaultPLGraphicName;
				itemActs.AddFromOtherContainer(transferItemActivityDoc);
				// Read back after adding, so later edits go to the container's own entry and not
				// to the one just built.
				itemActs.Get(act, out transferItemActivityDoc);
			}
			return transferItemActivityDoc;
		}
		#endregion
		#endregion
	}
}
