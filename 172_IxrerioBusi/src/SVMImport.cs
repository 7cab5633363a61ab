using System.Collections.Generic;

using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;

using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using ItemType = Ixrerio.Data.ProjDoc.ItemType;
using CategoriesDoc = Ixrerio.Data.PLDoc.CategoriesDoc;
using CategoryDoc = Ixrerio.Data.PLDoc.CategoryDoc;


namespace Ixrerio.Busi
	{
	/// <summary>
	/// This class is only for importing project data from XNA or CPv5 XML (SVM) files.  It is NOT used
	/// to perform general inserts with no special validation as is done during the SM5 import.
	/// </summary>
	public class SVMImport
		{
		private SVMImportDoc _importDoc = new SVMImportDoc();
		private string _pathWithoutExt = string.Empty;
		
		public Ixrerio.Busi.EDPL.EDPL EDPL { get; protected set; }          // encapsulates the Project Estimate and Piecelist as their PL/Associates (when required)

		public SVMItemsDoc SVMItemsDoc
			{
			get { return _importDoc.SVMItems; }
			}

		public SVMNotesDoc SVMNotesDoc
			{
			get { return _importDoc.SVMNotes; }
			}
		
		
		public SVMImport (byte[] xmlBytes, bool validated, string fileName)
			{
			// per comments about Load/Hydrate in XDoc, I'm passing 'false' for validated. We don't need it now but might if PL_Estimates was dealt with separately...

			if (!validated || !_importDoc.Load(xmlBytes, false))
				_importDoc = null;		// failure to load means we'll return false on future operations...

			_pathWithoutExt = fileName;
			}
		
		public SVMImport (byte[] xmlBytes, bool validated, string fileName, Ixrerio.Busi.EDPL.EDPL edpl)
			{
			// per comments about Load/Hydrate in XDoc, I'm passing 'false' for validated. We don't need it now but might if PL_Estimates was dealt with separately...

			if (!validated || !_importDoc.Load(xmlBytes, false))
				_importDoc = null;		// failure to load means we'll return false on future operations...

			_pathWithoutExt = fileName;
			EDPL = edpl;
			}

		/// <summary>
		/// This method changes a given transfer item whose category/selector could not be matched into
		/// a MISC selector item.  If the category is MIL, the item is filled from MIL; if the category is
		/// known to the estimate or the piecelist, the item keeps that category.  The Desc field is set
		/// to a "not found" text holding the original selector (and category where needed).
		/// </summary>
		/// <param name="edPl">This is where MIL tables reside - for cat matching</param>
		/// <param name="catCode">New category being matched (original category code when this method is called)</param>
		/// <param name="trItem">This is a transfer item from XNA or SM5 that is assumed to be a cat/sel using <see cref="TransferItemDoc.CatSelPair"/> and <see cref="TransferItemDoc.NoVariationCatSelPair"/> fields.  THOSE FIELDS WILL BE SET AFTER THIS METHOD LEAVING TH ORIGINAL VALUES IN THE FEILD.</param>
		/// <param name="origCat">previous categrory code</param>
		/// <param name="origSel">Original selector (important when transferring from unavailable MIL categories)</param>
		/// <returns>true if it was able to change.  false otherwise (and no changes were made).</returns>
		static bool ChangeCategoryForNonStandardMiscSelector(Ixrerio.Busi.EDPL.EDPL edPl, string catCode, TransferItemDoc trItem, string origCat, string origSel)
			{
			TransferCategoryDoc trCat = new TransferCategoryDoc();

			// For MIL the item is rebuilt from a blank MIL search result. The "not found"
			// description is set only when the category was changed to MIL, so an item that was
			// already MIL keeps the description it got from MIL.
			if (catCode == MiscStrings.MILCategoryCode)
				{
				SearchResultItem searchItem = new SearchResultItem();
				searchItem.GroupID = SearchResultItem.GetContentsGroupId(CountryType.USA);
				searchItem.VendorID = -1m;
				searchItem.ItemID = -1m;

				trItem.GetFromMIL(edPl.ED.Xm8State, edPl.ED, 0, searchItem);	// if this fails, we'll get something that's 'valid' in the IsEmpty() sense...
				edPl.SetVariationDefaults(trItem);

				FillFromMiscSelector(edPl, "MISC", trItem);

				if (origCat != catCode)
					trItem.Desc = string.Format("Item not found. Cat: {0}  Sel: {1}", origCat, origSel);
				
				return true;
				}
			else if (edPl.GetTransferCatDoc(catCode, trCat))
				{
				FillFromMiscSelector(edPl, "MISC", trItem);

				if (trCat.FromMIL)
					trItem.GetFromMiscMIL(edPl.ED.Xm8State, edPl.ED, 0);

				trItem.CatDoc = trCat;

				edPl.ED.SetLifeExpectancy(edPl.ED.Xm8State, trItem);	// setting it here because the CatDoc was set manually rather than a GetFromDBs call...
				trItem.Desc = string.Format("Item not found. Sel: {0}", origSel);
				trItem.FillAttributesFromCat(trCat);
				return true;
				}
			else if (edPl.PL != null)
				{
				CategoriesDoc cats = edPl.PL.PLDoc.Categories;
				CategoryDoc realCat;
				if (cats.Get(catCode, out realCat))
					{
					trCat.FillFromPLCat(realCat);
					trItem.CatDoc = trCat;
					trItem.Desc = string.Format("Item not found. Cat: {0}  Sel: {1}", origCat, origSel);
					trItem.FillAttributesFromCat(trCat);
					return true;
					}
				}
			return false;
			}

		private static void FillFromMiscSelector(Ixrerio.Busi.EDPL.EDPL edPl, string realSelCode, TransferItemDoc trItem)
			{
			trItem.Sel = realSelCode;
			trItem.Act = edPl.GetDefaultActivity(trItem.Cat, realSelCode);

			FillMiscTransferItem(edPl, trItem);
			}

		/// <summary>
		/// This method checks the given transfer item to see if it exists in the project estimate or if
		/// main cat needs to change due to not being present in the project. If it doesn't exist,
		/// the item is changed to be a MISC selector item with the Desc field set
		/// to a "not found" text holding the original selector.
		/// </summary>
		/// <param name="edPl">Used for ED.Unit lists</param>
		/// <param name="trItem">This is a transfer item from XNA or SM5 that is assumed to be a cat/sel using <see cref="TransferItemDoc.CatSelPair"/> and <see cref="TransferItemDoc.NoVariationCatSelPair"/> fields.  THOSE FIELDS WILL BE SET AFTER THIS METHOD LEAVING TH ORIGINAL VALUES IN THE FEILD.</param>
		/// <returns>true if it was able to pair a cat/sel to an item and set the appropriate default variation</returns>
		public static bool MiscellaneousItemProcess(Ixrerio.Busi.EDPL.EDPL edPl, TransferItemDoc trItem, string cat, string sel)
			{
			// The return value is ignored; when no category matches, the item keeps its current
			// Cat and Sel for the default activity lookup below.
			ChangeCategoryForNonStandardMiscSelector(edPl, trItem.Cat, trItem, cat, sel);       // if 'trItem' was not found, this method will fixup the story...

			string act = edPl.GetDefaultActivity(trItem.Cat, trItem.Sel);

			// "&" asks for both the "+" and "-" variation activities to be loaded.
			if (act == "&")
				{
				// select how MIL will calc variations...
				edPl.ED.DataExchange.GetDefVariationActIfNotLoaded(trItem, "+");
				edPl.ED.DataExchange.GetDefVariationActIfNotLoaded(trItem, "-");
				}
			else
				edPl.ED.DataExchange.GetDefVariationActIfNotLoaded(trItem, act);
			
			trItem.Act = act;
			trItem.SetActList();		// fill acts from variation lists...

			FillMiscTransferItem(edPl, trItem);
			return true;
			}

		private static void FillMiscTransferItem(Ixrerio.Busi.EDPL.EDPL edPl, TransferItemDoc trItem)
			{
			// changed so they can change qty in project. Set to override in all cases. Not an issue because no templates come form this class...
			trItem.Calc = "1";
			trItem.Qty = 1;
			trItem.Unit = MiscStrings.DefaultUnitString;

			// MIL coverage applies if the category is MIL by its code, by its CatDoc, or by the
			// MIL category cache; otherwise coverage is regular.
			if (trItem.Cat == MiscStrings.MILCategoryCode || trItem.CatDoc?.FromMIL == true || (trItem.CatDoc?.MiscCovTypeEmpty == false && trItem.CatDoc.MiscCovType == CovBaseType.Contents) || MILCatCache.CatIsMIL(edPl.ED.Xm8State, trItem.Cat))
				trItem.CoverageBaseType = CovBaseType.Contents;
			else
				trItem.CoverageBaseType = CovBaseType.Structural;
			}

		/// <summary>This method take the <see cref="PeriodDoc"/> of an imported project and
		/// returns the "groupings top" <see cref="GroupingDoc"/>.  The created groups will be identical
		/// to the passed in XML document.</summary>
		public GroupingDoc GetGroupingDocFromXML(Ixrerio.Busi.EDPL.EDPL edPl)
			{
			if (_importDoc == null)
				return null;

			// temp estimate allows us to reuse the logic that was implemented previously
			// in the AttachGroup() method as well as some level creation stuff to build
			// the groups...
			EstData tempEst = new EstData(edPl.ED.Xm8State);

			// build the groups that MUST exist which is everything in here...
			SVMItemsDoc items = _importDoc.SVMItems;
			SVMNotesDoc notes = _importDoc.SVMNotes;

			if (items != null)
				{
				SVMItemDoc itemDoc;
				items.GetFirst(out itemDoc);
				while (itemDoc != null)
					{
					// Level holds a '|'-separated path such as "Main|Upper". Each segment is
					// nested under the previous one, and the Room grouping goes under the last
					// segment. An empty segment, including an empty Level, uses the file name
					// instead.
					string[] noteLevels = itemDoc.Level.Split('|');

					// create all the levels needed. The method will throw exceptions if
					// the parent is not valid (bug)...
					GroupingDoc parent = tempEst.RootGroup;

					// if there is no level specified, set it now to the file name without the extension...
					foreach (string lev in noteLevels)
						{
						string levelName = lev;

						if (levelName.Length == 0)
							levelName = _pathWithoutExt;

						parent = AddOrFindGrouping(tempEst, ref parent, levelName);
						}

					parent = AddOrFindGrouping(tempEst, ref parent, itemDoc.Room);

					// This GroupID is what a caller's groupMapping keys on in ImportItemsFromXML
					// to find the real project group.
					itemDoc.GroupID = parent.ID;

					items.GetNext(ref itemDoc);
					}
				}

			if (notes != null)
				{
				SVMNoteDoc noteDoc;
				notes.GetFirst(out noteDoc);
				while (noteDoc != null)
					{
					string[] noteLevels = noteDoc.Level.Split('|');

					// create all the levels needed. The method will throw exceptions if
					// the parent is not valid (bug)...
					GroupingDoc parent = tempEst.RootGroup;

					// if there is no level specified, set it now to the file name without the extension...
					foreach (string lev in noteLevels)
						{
						string levelName = lev;

						if (levelName.Length == 0)
							levelName = _pathWithoutExt;

						parent = AddOrFindGrouping(tempEst, ref parent, levelName);
						}

					parent = AddOrFindGrouping(tempEst, ref parent, noteDoc.Room);

					noteDoc.GroupID = parent.ID;

					notes.GetNext(ref noteDoc);
					}
				}

			return tempEst.RootGroup;	// the root that has the right levels beneath it...
			}

		/// <summary>
		/// This helper method checks the 'parent' Grouping in the EstData for a Grouping with the given code.
		/// It fetches the Grouping and sets it to @'parent' for the next call.
		/// If it doesn't exist already, it creates the GroupingDoc and attaches it as a child to the 'parent'.
		/// It is assumed that the 'parent' is valid.
		/// </summary>
		static GroupingDoc AddOrFindGrouping(EstData estData, ref GroupingDoc parent, string newLevelName)
			{
			GroupingDoc result;
			// Only direct children of parent are searched, so the same name under different
			// parents yields separate groupings.
			if (parent.GetFromCode(newLevelName, out result))
				return result;
			else
				{
				// add the new grouping as desired...
				int newID = estData.NextAvailGrpID;
				GroupingDoc addDoc = new GroupingDoc();
				addDoc.ID = newID;
				addDoc.Code = newLevelName;
				addDoc.Desc = newLevelName;
				addDoc.Type = GroupingType.Normal;
				addDoc.Source = GroupingSource.User;
				// gets the depth and source to ensure proper attachment...
				while (!estData.AttachGroup(ref parent, ref addDoc))
					{
					// append "-2" or "-3" or "-4" .. etc to create new unique codes...
					SysString.IncrementCode(ref newLevelName, 12);
					addDoc.Code = newLevelName;
					addDoc.Desc = newLevelName;
					}

				return addDoc;		// that we just attached...
				}
			}

		public ImportStatus ImportItemsFromXML(Ixrerio.Busi.EDPL.EDPL edPl, 
		                                       SysSortedList<int, int> groupMapping,
		                                       List<string> roomsToImport,
		                                       out int[] addedItemIDs,
		                                       out string[] addedItemDescs,
											   out bool anyNotFound)
			{
			anyNotFound = false;		// until it's been set - if it is false later, no EQUIP/BUILD/STOCK/Dry Box Room items were not found...
			
			/*
			 * NOTE: This routine no longer adds "MIL/DRYBOX" for mildewed Drywall!
			 * 
			 * All quoting apps such as CPv5/XNA/SM5 will have a "MIL/DRYBOX" selector, so if any mildewed drywall
			 * is included in the upload the selector does NOT need to be added - it's included!
			 */
			
			addedItemIDs = null;
			addedItemDescs = null;
			
			if (_importDoc == null)
				return ImportStatus.UnknownError;
			
			// An empty mapping is treated like none, so AddItem goes straight to its Level and
			// Room fallback.
			if (groupMapping != null && groupMapping.Count == 0)
				groupMapping = null;

			// NOTE: Using a filtered copy that only holds unit data because filtering all other lists was slowing
			// down the routine (and we were getting a copy of the entire SupplementTables object each time when that
			// object only cares about unit strings).  This change was facilitated by removing all unit category checking
			// from TransferItemDoc.FillFromCaterogy and related methods that were slow when it created a copy of a lot more
			// than units.

			ILists unitList = edPl.ED.Xm8Tables.Core.Lists.ConstructFilteredCopy(ListsType.Units);		// for unit string validation...

			SVMItemsDoc items = _importDoc.SVMItems;
			if (items != null)
				{
				int itemCount = 0;
				
				var newAddedIDs = new List<int>();
				var newAddedDescs = new List<string>();
				
				SVMItemDoc itemDoc;
				
				if (items.GetFirst(out itemDoc))
					{
					do
						{
						if (roomsToImport.Contains(itemDoc.Room))
							{
							int tmp;
							
							// itemCount is passed in as the previous item ID; each inserted row
							// becomes the anchor for the next, so imported rows keep the file's
							// order.
							ImportStatus res = AddItem(itemDoc, null, _pathWithoutExt, edPl, unitList, groupMapping, ref newAddedIDs, ref newAddedDescs, ref itemCount, out tmp, ref anyNotFound);
							
							// The first failure stops the import, and the out arrays stay null
							// even if some items were already inserted.
							if (res != ImportStatus.Ok)
								return res;							// error message already displayed...
							
							itemCount = tmp;
							}
						} while (items.GetNext(ref itemDoc));
					}
				
				///////////////////////////
				
				SVMNotesDoc notes = _importDoc.SVMNotes;
				
				if (notes != null)
					{
					SVMNoteDoc noteDoc;
					notes.GetFirst(out noteDoc);
					while (noteDoc != null)
						{
						if (roomsToImport.Contains(noteDoc.Room))
							{
							int tmp;
							
							ImportStatus res = AddItem(null, noteDoc, _pathWithoutExt, edPl, unitList, groupMapping, ref newAddedIDs, ref newAddedDescs, ref itemCount, out tmp, ref anyNotFound);
							
							if (res != ImportStatus.Ok)
								return res;							// error message already displayed...
							
							itemCount = tmp;
							}
						
						notes.GetNext(ref noteDoc);
						}
					}
				
				addedItemIDs = newAddedIDs.ToArray();
				addedItemDescs = newAddedDescs.ToArray();
				}
			
			/////////////////////////////
			
			// Activities can accompany an import...
			SVMActivitiesDoc activities = _importDoc.SVMActivities;
			
			SVMActivityDoc actDoc;
			activities.GetFirst(out actDoc);
			while (actDoc != null)
				{
				ActivityDoc claimActDoc = new ActivityDoc();
				claimActDoc.Process     = actDoc.Process;
				claimActDoc.Activity    = actDoc.Activity;
				claimActDoc.Description = actDoc.Description;
				claimActDoc.LongDescription = actDoc.ExtendedDescription;
				claimActDoc.Due         = actDoc.DueDate;
				claimActDoc.Completed   = actDoc.CompletedDate;
				
				edPl.ED.ClaimInfo.Activities.Add(claimActDoc);
				
				activities.GetNext(ref actDoc);
				}
			
			return ImportStatus.Ok;
			}

		static ImportStatus AddItem(SVMItemDoc item, SVMNoteDoc note, string defaultLevelName, Ixrerio.Busi.EDPL.EDPL edPl, ILists unitList,
									SysSortedList<int, int> groupMapping, ref List<int> addedIDs, ref List<string> addedDescs,
									ref int prevItemID, out int curItemID, ref bool anyNotFound)
			{
			int addToID = -1;

			curItemID = -1;
			
			if (edPl != null)
				{
				bool foundCatSel = true;
				bool hasCatSel = false;
				
				TransferItemDoc saveItem = TransferItemDoc.Create();
				
				if (item != null)
					{
					// A mapped group ID from GetGroupingDocFromXML takes priority over building
					// groups from the item's Level and Room.
					if (groupMapping != null && groupMapping.ContainsKey(item.GroupID))
						addToID = groupMapping[item.GroupID];
					else if (!edPl.ED.Get(addToID, out GroupingDoc dummyGrp))
						{
						// else fallback is to use defaultLevelName which is the file name (when an SVM has no levels defined)
						
						// set the target group...
						GroupingDoc parent = edPl.ED.RootGroup;
						
						if (item.Level.Length == 0)
							item.Level = defaultLevelName;
						
						GroupingDoc temp = AddOrFindGrouping(edPl.ED, ref parent, item.Level);
						temp = AddOrFindGrouping(edPl.ED, ref temp, item.Room);
						
						addToID = temp.ID;
						}
					
					TransferCategoryDoc cat = new TransferCategoryDoc();
					if (edPl.GetTransferCatDoc(item.Cat, cat))
						{
						hasCatSel = true;
						// Selectors are cut to their first 7 characters before the variation
						// lookups, so a longer selector from the file can still match; the
						// suffixed form built below adds Density and SoilLevel after the cut.
						if (item.Sel.Length > 7)
							item.Sel = item.Sel.Substring(0, 7);
						// Tries the most specific selector first, then the bare selector, then
						// MISC; e.g. Sel "DRYWL" with Density "2" and SoilLevel "3" tries
						// "DRYWL23", then "DRYWL", then "MISC". Only when all three fail is the
						// item treated as not found.
						if (!edPl.GetDefaultVariation(saveItem, addToID, item.Cat, item.Sel + item.Density + item.SoilLevel, 0) && !edPl.GetDefaultVariation(saveItem, addToID, item.Cat, item.Sel, 0) && !edPl.GetDefaultVariation(saveItem, addToID, item.Cat, "MISC", 0))
							foundCatSel = false;
						}
					else
						foundCatSel = false;
					
					if (!string.IsNullOrEmpty(item.Desc))
						saveItem.Desc = item.Desc;
					
					if (!foundCatSel)					// if true from type of item or cat, we have nothing to do...
						{
						anyNotFound = true;
						if (hasCatSel)
							{
							saveItem.Cat = item.Cat;
							saveItem.CatDoc = cat;
							}
						else
							saveItem.Cat = MiscStrings.MILCategoryCode;
						// The original selector passed here includes the Density and SoilLevel
						// suffixes, so the "not found" description shows the full code as it came
						// from the file.
						MiscellaneousItemProcess(edPl, saveItem, item.Cat, item.Sel + item.Density + item.SoilLevel);
						}
					
					// The first column of the simple insert signals whether the calc is text
					// or just simply number.  Qty is fine.  Simple says use the text but here
					// we use the number because the text is less preferred.
					if (item.Calc.Length > 0)
						{
						saveItem.Calc = item.Calc;
						
						double calcDummy;
						
						if (SysConvert.StringToDouble(item.Calc, out calcDummy))
							saveItem.Qty = calcDummy;
						else
							saveItem.Qty = 0;
						}
					else if (item.Qty > 0)
						{
						saveItem.Calc = item.Qty.ToString();
						saveItem.Qty = item.Qty;
						}
					else
						{
						saveItem.Calc = "1";
						saveItem.Qty = 1;
						}
					
					// A unit not found in the filtered units list is ignored, and the item keeps
					// whatever unit the lookups above gave it.
					if (unitList.ItemExists(item.Unit))
						saveItem.Unit = item.Unit;
					
					edPl.LIN_InsertItemIgnoreSplit(saveItem, prevItemID, out curItemID, addToID, 0, LinInsertSource.Standard);
					
					// this must be done after construction because the insert doesn't store tags.
					// the item must materialize and then we can modify it to add tags to it.
					
					SVMTagsDoc tags = item.Tags;
					
					SVMTagDoc tag;
					tags.GetFirst(out tag);
					
					var insTags = saveItem.Tags;
					while (tag != null)
						{
						// set the tags, which have to be explicit to get them
						// to commit back to the db

						var t = new Tag { Name = tag.Name, Type = tag.Type, TagStringValue = tag.TagValue };
						
						insTags.RemoveTag(t.Name);
						insTags.Add(t);

						tags.GetNext(ref tag);
						}

					saveItem.TagsEdited = true;

					saveItem.Tags = insTags;

					// modify the item to store the tags
					int newRow = 0;
					edPl.LIN_ModifyItem(curItemID, saveItem, out newRow);

					// A positive newRow from the modify call means an extra surcharge row was
					// added after the item. Later inserts must then follow that row, so prevItemID
					// moves to it; otherwise notes would land between the item and its surcharge
					// row.
					bool insertCanadaPackageSurchargeRow = ( newRow > 0 );
					prevItemID = insertCanadaPackageSurchargeRow ? newRow : curItemID;
					
					addedIDs.Add(curItemID);
					addedDescs.Add(saveItem.Desc);

					// for the cases where a surcharge applies, statutory levies, etc, an additional row
					// is added for each applicable surcharge that has been applied on the items
					if (insertCanadaPackageSurchargeRow)
						addedIDs.Add(newRow);

					SVMNotesDoc notes = item.Notes;
					
					SVMNoteDoc noteDoc;
					notes.GetFirst(out noteDoc);
					while (noteDoc != null)
						{
						var noteTx = TransferItemDoc.Create();
						
						noteTx.Type = Jalterel.Core.Project.TransferItemType.Note;
						noteTx.ItemNote.Text = noteDoc.NoteText;
						noteTx.Attached = true;
						noteTx.ItemNote.InternalNote = noteDoc.InternalNote;
						
						edPl.LIN_InsertItemIgnoreSplit(noteTx, prevItemID, out curItemID, addToID, 0, LinInsertSource.Standard);
						
						prevItemID = curItemID;

						addedIDs.Add(curItemID);
						
						notes.GetNext(ref noteDoc);
						}
					
					curItemID = prevItemID;
					return ImportStatus.Ok;
					}
				
				
				// much simpler if it's a note...
				if (note != null)
					{
					if (groupMapping != null && groupMapping.ContainsKey(note.GroupID))
						addToID = groupMapping[note.GroupID];
					else if (!edPl.ED.Get(addToID, out GroupingDoc dummyGrp))
						{
						// else fallback is to use defaultLevelName which is the file name (when an SVM has no levels defined)

						// set the target group...
						GroupingDoc parent = edPl.ED.RootGroup;

						if (note.Level.Length == 0)
							note.Level = defaultLevelName;

						GroupingDoc temp = AddOrFindGrouping(edPl.ED, ref parent, note.Level);
						temp = AddOrFindGrouping(edPl.ED, ref temp, note.Room);

						addToID = temp.ID;
						}

					var noteTx = TransferItemDoc.Create();

					noteTx.Type = Jalterel.Core.Project.TransferItemType.Note;
					noteTx.ItemNote.Text = note.NoteText;
					noteTx.Attached = false;
					noteTx.ItemNote.InternalNote = note.InternalNote;
					
					edPl.LIN_InsertItemIgnoreSplit(noteTx, prevItemID, out curItemID, addToID, 0, LinInsertSource.Standard);

					return ImportStatus.Ok;
					}
				}
			
			// Reached when edPl is null, or when both item and note are null.
			return ImportStatus.UnknownError;
			}

		}
	}
