/*
 * Holds line items that are copied from sketch objects and pasted onto others. Item is a
 * serializable child record that stores one transfer item as a string, plus fallback price-list
 * fields. LineItemPasteInfo keeps a live list of transfer item documents. Write turns that list
 * into Item children, and ConvertItemChildren rebuilds the list from children read back in.
 * PasteItems rewrites each item's calculation so references to copied sources point at their
 * destinations. RemoveItems strips one dimensioned object's references from its groups' line
 * items, optionally re-adding each reference as its own item.
 */
namespace Sketch.Busi
{
	using System; 
	using System.Collections.Generic;
/*********************************************************************/
/*********************************************************************/
[Serializable]
public class Item : Base
/* Primitive class: Item */
{
/// <summary>
/// String form of one transfer item, made by host.TransferItemToString; it is the only field of
/// this class that Write stores.
/// </summary>
public String _item = null;
/// <summary>
/// These three fields and the _dep* strings below are filled by Read, and ConvertItemChildren uses
/// them only when _item cannot be turned back into a transfer item.
/// </summary>
public int _deprgrpID;
public int _depralgorithmType;
public double _deprqty;

/*********************************************************************/
/*********************************************************************/
protected static void AddToTypeIDs(TypeIDs typeIDs)
{
	typeIDs.Add(TypeID.Item);
}
	//* end AddToTypeIDs() *//
/*********************************************************************/
private static TypeIDs InitTypeIDs()
{
	TypeIDs typeIDs = new TypeIDs();
	AddToTypeIDs ( typeIDs );
	return typeIDs;
}
	//* end InitTypeIDs() *//
/*********************************************************************/
private static readonly TypeIDs _typeIDs = InitTypeIDs();

public String _deprcat = "", _deprsel = "", _depract = "";
public String _deprcalc = "", _deprdesc = "";

/*********************************************************************/
public Item(ObjectsContainer container, Sketch.CoreEnumerations.SktID objID)
: base(container, TypeID.Item, objID, _typeIDs) { }
/*********************************************************************/
protected override bool CopyFrom(Base srcObj, Fixup<Sketch.CoreEnumerations.SktID> fixup, Sketch.Sys.SktIDPath pPath)
{
	// Returns false without copying when the source is not an Item, leaving every field of this
	// object unchanged.
	if (!srcObj.IsA(TypeID.Item)) return false;
	Item Item = (Item)srcObj;

	_item = Item._item;
	_deprcat = Item._deprcat;
	_deprsel = Item._deprsel;
	_depract = Item._depract;
	_deprcalc = Item._deprcalc;
	_deprdesc = Item._deprdesc;
	_deprgrpID = Item._deprgrpID;
	_depralgorithmType = Item._depralgorithmType;
	_deprqty = Item._deprqty;

	return true;
}
/*********************************************************************/
public override bool Read(InStream stream)
{
// Each field is read by its own tag; the method returns true whichever fields the stream held.
stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_TRANSFER_ITEM, ref _item);
stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_CATEGORY, ref _deprcat);
stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_SELECTOR, ref _deprsel);
stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_ACTIVITY, ref _depract);
stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_CALCULATION, ref _deprcalc);
stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_DESCRIPTION, ref _deprdesc);
stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_GROUP, ref _deprgrpID);
stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_ALGORITHM, ref _depralgorithmType);
stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_QUANTITY, ref _deprqty);
return true;
}
	//* end Read() *//
/*********************************************************************/
public override void Write(OutStream stream)
{
// Only the base data and _item are written, so the fallback fields come back only from streams
// that already carry their tags.
base.Write(stream);
stream.WriteField(Sketch.Sys.SketchTag.ATTR_SKT_TRANSFER_ITEM, _item, false);
}
	//* end Write() *//
} // end class Item
/*********************************************************************/
/*********************************************************************/
[Serializable]
public class LineItemPasteInfo : Base
/* Primitive class: LineItemPasteInfo */
{
/// <summary>
/// Items to paste, filled by Add, AddRange, CopyFrom or ConvertItemChildren. GetItems hands out
/// this same list, so changes made by callers show up here.
/// </summary>
private readonly List<Sketch.CoreInterface.ISketchTransferItemDoc> _items;

/*********************************************************************/
/*********************************************************************/
protected static void AddToTypeIDs(TypeIDs typeIDs)
{
	typeIDs.Add(TypeID.LineItemPasteInfo);
}
	//* end AddToTypeIDs() *//
/*********************************************************************/
private static TypeIDs InitTypeIDs()
{
	TypeIDs typeIDs = new TypeIDs();
	AddToTypeIDs ( typeIDs );
	return typeIDs;
}
	//* end InitTypeIDs() *//
/*********************************************************************/
private static readonly TypeIDs _typeIDs = InitTypeIDs();

/*********************************************************************/
public LineItemPasteInfo(ObjectsContainer container, Sketch.CoreEnumerations.SktID objID)
: base(container, TypeID.LineItemPasteInfo, objID, _typeIDs)
{
	_items = new List<Sketch.CoreInterface.ISketchTransferItemDoc>();
}
	//* end constructor() *//
/*********************************************************************/
[Sketch.Utils.SktSketchSchemaElement(ClassName = "Sketch.Busi.Item", IsContained = true, Recurrance = Sketch.Utils.SktRecurrance.ZeroToMany)]
public override void Write(OutStream stream)
{
	// Old Item children are deleted first so that repeated writes do not pile up. Each list entry
	// then becomes one new Item child holding only its string form.
	DeleteChildrenByType(TypeID.Item);
	Sketch.Interface.IHost host = Host;

	foreach (Sketch.CoreInterface.ISketchTransferItemDoc item in _items)
	{
		Item busiItem = AddChildObject<Item>();
		busiItem._item = host.TransferItemToString(item);
	}
}
	//* end Write() *//
/*********************************************************************/
protected override bool CopyFrom(Base srcObj, Fixup<Sketch.CoreEnumerations.SktID> fixup, Sketch.Sys.SktIDPath pPath)
{
	// The base copy must succeed before the type check and item copy run; either failure returns
	// false.
	if (!base.CopyFrom(srcObj, fixup, pPath)) return false;
	if (!srcObj.IsA(TypeID.LineItemPasteInfo)) return false;
	LineItemPasteInfo li = (LineItemPasteInfo)srcObj;

	// The old list is dropped, and each source item is added as its SketchClone rather than as the
	// same reference.
	_items.Clear();

	for (int i = 0; i < li._items.Count; ++i)
	{
		Sketch.CoreInterface.ISketchTransferItemDoc item = li._items[i];
		_items.Add(item.SketchClone());
	}

	return true;
}
	//* end CopyFrom() *//
/*********************************************************************/
private void CopySketchOptions(Sketch.CoreInterface.ISketchTransferItemDoc copyFrom, Sketch.CoreInterface.ISketchTransferItemDoc copyTo)
{
	// Does nothing when either side, or the source's options list, is null. Otherwise each source
	// key/value is set on the target, and target options with other keys are left as they are.
	if (copyFrom?.SketchOptionsList == null || copyTo == null) return;

	foreach (KeyValuePair<string, string> pair in copyFrom.SketchOptionsList)
		copyTo.SetSketchOption(pair.Key, pair.Value);
}
	//* end CopySketchOptions() *//
/*********************************************************************/
public void ConvertItemChildren()
{
	Sketch.Interface.IHost host = Host;

	// Each Item child is first parsed from its string. If that fails, the price-list item is
	// looked up by category, selector and activity, and the stored calc, description, group,
	// algorithm and quantity are applied to it. Children that resolve neither way are skipped.
	// Results are appended without clearing _items.
	foreach (Item item in ChildrenOfType<Item>())
	{
		Sketch.CoreInterface.ISketchTransferItemDoc tranferItem = host.TransferItemFromString(item._item);

		if (tranferItem == null)
		{
			tranferItem = host.LoadLineItemFromPriceList(item._deprcat, item._deprsel, item._depract);

			if (tranferItem != null)
			{
				tranferItem.Calc = item._deprcalc;
				tranferItem.Desc = item._deprdesc;
				tranferItem.RefGrpID = item._deprgrpID;
				tranferItem.SketchAlgorithmType = item._depralgorithmType;
				tranferItem.Qty = item._deprqty;
			}
		}

		if (tranferItem != null)
		{
			// see if it's used in an estimate.
			Sketch.CoreInterface.ISketchTransferItemDoc tmpItemDoc = null;

			// When the host finds the price-list item already used in an estimate, that document
			// takes the resolved item's calc, description, group, algorithm, quantity and options,
			// and it is added in place of the resolved item.
			if (host.GetFromPLAsUsedInEstimate(ref tmpItemDoc, tranferItem.Cat, tranferItem.Sel, tranferItem.Act))
			{
				tmpItemDoc.Calc = tranferItem.Calc;
				tmpItemDoc.Desc = tranferItem.Desc;
				tmpItemDoc.RefGrpID = tranferItem.RefGrpID;
				tmpItemDoc.SketchAlgorithmType = tranferItem.SketchAlgorithmType;
				tmpItemDoc.Qty = tranferItem.Qty;

				CopySketchOptions(tranferItem, tmpItemDoc);
				_items.Add(tmpItemDoc);
			}
			else
				_items.Add(tranferItem);
		}
	}
}
	//* end ConvertItemChildren() *//
/*********************************************************************/
public void AddRange(List<Sketch.CoreInterface.ISketchTransferItemDoc> items)
{
	_items.AddRange(items);
}
	//* end AddRange() *//
/*********************************************************************/
public void Add(Sketch.CoreInterface.ISketchTransferItemDoc item)
{
	_items.Add(item);
}
	//* end Add() *//
/*********************************************************************/
public List<Sketch.CoreInterface.ISketchTransferItemDoc> GetItems()
{
	return _items;
}
	//* end GetItems() *//
/*********************************************************************/
public int ItemCount { get { return _items.Count; } } 
/*********************************************************************/
public void Clear()
{
	_items.Clear();
}
	//* end Clear() *//
/*********************************************************************/
public bool TestItemsForPaste(Document doc, out Sketch.Sys.Result result)
{
	// result stays null when every item passes, including an empty list. The loop stops at the
	// first item the host rejects and returns false with an RC_ERROR result carrying the host's
	// text.
	result = null;
	Sketch.Interface.IHost host = doc.Host;

	foreach (Sketch.CoreInterface.ISketchTransferItemDoc item in _items)
	{
		string failureDescription;

		if (!host.TestItemsForPaste(item, out failureDescription))
		{
			result = new Sketch.Sys.Result();
			result.Set(Sketch.Sys.ResultCodes.RC_ERROR, failureDescription);
			return false;
		}
	}

	return true;
}
	//* end TestItemsForPaste() *//
/*********************************************************************/
public bool PasteItems(Document doc, Dictionary<Dimensioned, Dimensioned> srcDest)
{
	Sketch.Interface.IHost host = doc.Host;

	// we do not know or guarantee the paste order, so lets just do one paste per groupId
	SortedList<int, object> uniqeGroups = new SortedList<int, object>();
	bool result = false;

	foreach (Sketch.CoreInterface.ISketchTransferItemDoc item in _items)
	{
		// upgrade association notes and roof waste notes are not pasted
		if (item.IsTransferItemTypeNote && (item.IsAvailabitityTypeUpgradeAssociation || (item.ItemDef != null && item.ItemDef.IsRoofWasteNote)))
			continue;

		// Upper-cased calc that is rewritten pair by pair, so each later source/destination pair
		// sees the earlier substitutions.
		string tmpCalc = item.Calc.ToUpper();
		int itemGroup = item.RefGrpID;
		// -1 means no target group was found, and the item is then not pasted.
		int pasteGroup = -1;

		foreach (KeyValuePair<Dimensioned, Dimensioned> dims in srcDest)
		{
			Dimensioned src = dims.Key;
			Group srcG = src.GetGroup();

			// A pair is used only when its source is a Sector, RefPoint, RefLine or WallOpening,
			// has no group, or its group equals the item's group.
			if (!(src.IsA(TypeID.Sector) || src.IsA(TypeID.RefPoint) || src.IsA(TypeID.RefLine) ||
				src.IsA(TypeID.WallOpening) || srcG == null || itemGroup == srcG.GrpID))
					continue;

			Dimensioned dest = dims.Value;
			
			// A matching source group sends the item to the destination's group even when no token
			// is rewritten.
			if (srcG != null && itemGroup == srcG.GrpID)
				pasteGroup = dest.GetGroup().GrpID;

			string srcCode = src.Code.ToUpper();
			string srcAbbrev = src.GetAbbrev().ToUpper();
			String newCalc = "";

			// The calc is rebuilt token by token. Only identifiers can change; all other tokens
			// are copied unchanged.
			Sketch.Sys.Tokenizer tok = new Sketch.Sys.Tokenizer(tmpCalc);
			Sketch.Sys.Tokenizer.TOKEN token = tok.GetNext();

			while (token != Sketch.Sys.Tokenizer.TOKEN.TK_END)
			{
				string strToken = tok.TokenAsStr;

				if (token == Sketch.Sys.Tokenizer.TOKEN.TK_IDENTIFIER)
				{
					int position = strToken.IndexOf('.');

					// Dotted identifiers whose part before the dot equals the source code get that
					// code swapped. For example, with source "R1" and destination "R2", "R1.AREA"
					// becomes "R2.AREA". A leading dot (position 0) or no dot falls through to the
					// sector check.
					if (position > 0)
					{
						string newCode = strToken.Substring(0, position);

						if (newCode.CompareTo(srcCode) == 0)
						{
							string destCode = dest.Code.ToUpper();
							strToken = strToken.Replace(srcCode, destCode);
							pasteGroup = dest.GetGroup().GrpID;
						}
					}
					else if (src.SketchType == TypeID.Sector && strToken.EndsWith(srcAbbrev))
					{
						// For a Sector source, an undotted identifier ending in the source
						// abbreviation gets the destination abbreviation instead. For example,
						// with abbreviations "AB" and "CD", "X1AB" becomes "X1CD".
						string destAa = dest.GetAbbrev().ToUpper();
						strToken = strToken.Replace(srcAbbrev, destAa);
						pasteGroup = dest.GetGroup().GrpID;
					}
				}

				newCalc += strToken;
				token = tok.GetNext();
			}

			tmpCalc = newCalc;
		}

		if (pasteGroup != -1)
		{
			List<Sketch.CoreInterface.ISketchTransferItemDoc> lineItemDocs = new List<Sketch.CoreInterface.ISketchTransferItemDoc>();

			// The host collects line items in the target group that are like this item; the count
			// picks the branch below.
			host.GetLinItemsLikeItem(pasteGroup, item, lineItemDocs);
			host.ItemModificationInProgress = true;

			// With exactly one match, the new calc is appended to it. For example, "10" and
			// "R2.AREA" give "10+R2.AREA". With no match or several, a clone with the new calc
			// goes into that group's paste set.
			if (lineItemDocs.Count == 1)
			{
				lineItemDocs[0].Calc = lineItemDocs[0].Calc + "+" + tmpCalc;
				host.ModifyLineItem(lineItemDocs[0]);
				result = true;
			}
			else
			{
				Sketch.CoreInterface.ISketchTransferItemDoc newItem = item.SketchClone();
				newItem.Calc = tmpCalc;

				object set;
				// uniqeGroups makes sure each target group gets one paste set, created on first
				// use.
				if (!uniqeGroups.TryGetValue(pasteGroup, out set))
				{
					set = host.CreatePasteItemSet(pasteGroup);
					uniqeGroups.Add(pasteGroup, set);
				}

				host.AddToPasteItemSet(set, newItem);
				result = true;
			}
			host.ItemModificationInProgress = false;
		}
	}

	// Each paste set is post-processed once, after all items, in ascending group ID order because
	// SortedList keeps its keys sorted.
	foreach (object set in uniqeGroups.Values) 
		host.PasteItemPostProcess(set);

	// true when at least one item changed an existing line item or was queued for paste.
	return result;
}
	//* end PasteItems() *//
/*********************************************************************/
public static void RemoveItems(Dimensioned pDim, int groupId)
/* static function in class LineItemPasteInfo */
{
	// Same as the three-argument overload with reAddItem false.
	RemoveItems (pDim, groupId, false);
}
/*********************************************************************/
public static void RemoveItems(Dimensioned pDim, int groupId, bool reAddItem)
/* static function in class LineItemPasteInfo */
{
	// Sector, RefPoint, RefLine, WallOpening and WallSurface go on. Other types go on only if they
	// are a WallBase, an ExteriorSurface or a Shape; anything else returns with nothing changed.
	switch(pDim.SketchType)
	{
		case TypeID.Sector:
		break;

		case TypeID.RefPoint:
		break;

		case TypeID.RefLine:
		break;

		case TypeID.WallOpening:
		break;

		case TypeID.WallSurface:
		break;

		default:
		{
			if ((!pDim.IsA(TypeID.WallBase)) && (pDim.SketchType != TypeID.ExteriorSurface)
				&& (!pDim.IsA(TypeID.Shape)))
			{
				return;
			}
		}
		break;
	}

	Document doc = pDim.Document;
	Sketch.Interface.IHost host = pDim.Host;
	IScopePrim scopePrim = AlgorithmFactory.NewScope(doc, host.HasFeature(Sketch.Interface.ClientFeature.LineItems));
	List<int> groupIds = new List<int>();
	Groups groups = new Groups();

	// groupId -1 means the groups come from the object itself: every possible group of a wall
	// opening, or otherwise the object's own group.
	if (groupId == -1)
	{
		if (pDim.SketchType == TypeID.WallOpening)
		{
			WallOpening wo = (WallOpening)pDim; 

			foreach (Group pGrp in wo.GetAllPossibleGroups())
			{
				groupIds.Add(pGrp.GrpID);
				groups.Add(pGrp);
			}
		}
		else
		{
			Group pGrp = pDim.GetGroup();
			groupIds.Add(pGrp.GrpID);
			groups.Add(pGrp);
		}
	}
	else
	{
		groupIds.Add(groupId);
		groups.Add(doc.GetGroupByGrpID(groupId));
	}

	Sketch.Sys.ExpressionEvaluator ee = new Sketch.Sys.ExpressionEvaluator();

	// One evaluator collects the variable rules of every chosen group, so Expand below can resolve
	// variables before the calc is tokenized.
	foreach(Group group in groups)
		group.GetVariableRules(ee);

	List<Sketch.CoreInterface.ISketchTransferItemDoc> itemDocs = new List<Sketch.CoreInterface.ISketchTransferItemDoc>();

	foreach(int grpId in groupIds)
	{
		// itemDocs is cleared for each group, so only this group's items are scanned.
		itemDocs.Clear();
		// Line items of this group are fetched into the cleared list.
		host.GetLinItems(grpId, itemDocs, false);

		String code = pDim.Code.ToUpper();
		String aa = pDim.GetAbbrev().ToUpper();

		foreach(Sketch.CoreInterface.ISketchTransferItemDoc item in itemDocs)
		{
			String calc = ee.Expand(item.Calc.ToUpper());

			Sketch.Sys.Tokenizer tok = new Sketch.Sys.Tokenizer(calc);
			Sketch.Sys.Tokenizer.TOKEN token = tok.GetNext();

			while (token != Sketch.Sys.Tokenizer.TOKEN.TK_END)
			{
				String strToken = tok.TokenAsStr;

				String tmpToken = strToken;

				// Only the part before the first dot is compared, while the full token is kept for
				// the variable reference. For example, "R1.AREA" is compared as "R1".
				if (tmpToken.Contains("."))
				{
					String[] tokens = tmpToken.Split('.');
					tmpToken = tokens[0];
				}

				if (token == Sketch.Sys.Tokenizer.TOKEN.TK_IDENTIFIER)
				{
					// A token matches on the object's code alone or, for a Sector, on the code
					// followed by its abbreviation.
					if (tmpToken == code || (pDim.SketchType == TypeID.Sector && tmpToken == code + aa))
					{
						VariableRef varRef = pDim.CreateVariableRef(strToken);

						// pDim is marked unavailable while the scope removes the item and during
						// any re-add, then marked available again.
						pDim.Available = false;
						uint status = 0;
						scopePrim.RemoveItem(varRef, item, ref status);

						if (reAddItem)
						{
							// The re-added item is a clone whose calc is only the matched token,
							// so each reference becomes its own line item.
							Sketch.CoreInterface.ISketchTransferItemDoc newItem = item.SketchClone();
							newItem.Calc = strToken;

							AddItem(newItem, pDim.CreateVariableRef(strToken));
						}

						pDim.Available = true;
					}
				}

				token = tok.GetNext();
			}
		}
	}
}
	//* end RemoveItems() *//
/*********************************************************************/
static void AddItem(Sketch.CoreInterface.ISketchTransferItemDoc item, VariableRef sel)
{
	// find out if we have an internal or client topology
	if (sel != null && sel.pDim != null)
	{
		// Does nothing when sel or its pDim is null. Otherwise a scope for the document gets sel
		// as its only selection, the item and sel's locked variable, all set before scope.AddItem
		// runs.
		Document doc = sel.pDim.Document;
		bool isLegacy = doc.Host.HasFeature(Sketch.Interface.ClientFeature.LineItems);

		IScopePrim scope = AlgorithmFactory.NewScope(doc, isLegacy);

		VariableRefs varRefs = new VariableRefs();
		varRefs.Add(sel);
		scope.SetSelections(varRefs);

		scope.Item = item;
		scope.LockVariable(sel.var);
		scope.AddItem();
	}
}
	//* end AddItem() *//
} // end class LineItemPasteInfo
/*********************************************************************/

}
	//* end csharp-file *//
