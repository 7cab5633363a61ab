/*
 * Holds one activity of a deprecated item as read from an XML element: its activity id, algorithm
 * quantity settings and one option id per attribute of the matching activity definition. The
 * constructor takes the item definition from the parent item before calling Read, because Read
 * resolves _actDefIndex and ReadOptions sizes _optionIDs from that definition.
 * GetRequiredLineItems walks the definition's price-list items, filters them by rule, and builds a
 * ReqLinItemRef for each. Each ReqLinItemRef gets its code from GetPLCode and its calc from
 * SetupCalc, and is merged into the caller's list when an equal entry is already there.
 * GetPropertyID and GetProperty expose activity attributes as property ids offset by 10000.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Sketch.CoreInterface;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using System;


namespace Sketch.Busi
{
	/// <summary>
	/// Summary description for Item.
	/// </summary>
	public class ItemActivityDepr:BaseMigrate
	{
        public SKT_ACTIVITY_ID	_actID;
		public List<int>		_optionIDs;
		public bool				_useAlgQty;
		public double			_algQty;
        public ItemDefDepr		_pItemDef;
		public int				_actDefIndex;
		public ItemDepr			_pParentItem;
        public string wasteOption;

		/// <summary>
		/// Maps an attribute persist name to a property id by adding 10000 to its index in the
		/// activity definition (index 2 gives 10002); 0 means not found.
		/// </summary>
		public override int GetPropertyID(string persistName)
		{
			int attribIndex = _pItemDef.GetActivityDef(_actDefIndex).LookupAttrib(persistName);

			if (attribIndex != -1)
				return (attribIndex + 10000);
			return 0;
		}

		/// <summary>
		/// PROPID_NAME yields the activity's read-only UI name; any other id is treated as an
		/// attribute id and reduced by 10000 back to an attribute index.
		/// </summary>
		public override bool GetProperty(int id, PropertyDepr prop)
		{
			
			ActivityDefDepr pActDef = _pItemDef.GetActivityDef(_actDefIndex);

			if (id == (int)SKT_PROPID_DEPR_NEW.PROPID_NAME)
			{
				string uiName = pActDef.uiName;
				prop.SetFromDef((SKT_PROPID_DEPR_NEW)id, uiName);
				prop.SetReadOnly(true);
			}
			else
			{
				// Maybe it's a itemDef prop...
				int attribIndex = id - 10000;

				ActivityDefDepr pActDef2 = _pItemDef.GetActivityDef(_actDefIndex);
				string actName = pActDef2.uiName;
				int attribDef = pActDef2.LookupAttrib(actName);

				// The bound is only asserted for non-negative indices, and Debug.Assert has effect
				// only in debug builds; the indexing below reads attribs directly.
				if (attribIndex >= 0)
				{
					int count = pActDef2.attribs.Count;
					Debug.Assert(attribIndex < count);
				}

				ItemAttribDefDepr pAttrib = pActDef.attribs[attribIndex];

				string name = pAttrib.uiName;
				// Falls back to option id 0 when _optionIDs has no slot for this attribute.
				int optionID = _optionIDs.Count > attribIndex ? _optionIDs[attribIndex] : 0;

				// Type 0 attributes become text properties; the -1 that ReadOptions stores for an
				// unset option is shown as 0.
				if (pAttrib.type == 0)
				{
					prop.Set((SKT_PROPID_DEPR_NEW)id, 
						SKT_PROP_TYPE_DEPR_NEW.SKPROP_TEXT, name, optionID == -1 ? 0 : optionID, false);
				}
				else
				{
					// Other types resolve the stored option id to an index in the attribute's
					// option list. The property is filled from that option's definition under id
					// 10000 and then re-tagged with this attribute's own id and label.
					int optIndex = pAttrib.LookupOption(optionID);
					ItemOptionDefDepr pOpt = pAttrib.options[optIndex];

					if (pOpt != null)
					{
						prop.SetFromDef((SKT_PROPID_DEPR_NEW)10000, pOpt.id);
						// this should be ok for multi-edit
						prop.SetPropID((SKT_PROPID_DEPR_NEW)(10000 + attribIndex));
						prop.SetLabel(name);
					}
				}
				prop.AllowMultiEdit(true);
			}

			return true;
		}

        /// <summary>
        /// _pParentItem is still unset while Read runs; only _pItemDef is needed there.
        /// </summary>
        public ItemActivityDepr(ISketchXMLElement actEle, ItemDepr pParentItem)
        {
            _pItemDef = pParentItem._pDef;
			_optionIDs = new List<int>();
            Read(actEle);
            _pParentItem = pParentItem;
        }

        /// <summary>
        /// Appends or merges one ReqLinItemRef per price-list item whose rule passes, and records
        /// this activity in that entry's actObjs; the result is always RC_OK.
        /// </summary>
        public Result GetRequiredLineItems(List<ReqLinItemRef> linRefs)
        {
            ActivityDefDepr			pActDef = _pItemDef.GetActivityDef(_actDefIndex);
            ActPLItemDefDepr		pPLItemDef;

            ItemDepr pItem = GetItem();

            ReqLinItemRef linRef;
            string plAct;
            string plCode;

			RuleParserMigrate parser = new RuleParserMigrate();

            // Check if this issue is used, if so add the required line item to the list.
            // We don't check the conditional rule here - we leave that to the RLI Eval,
            // because we don't want to miss any.
            
            for (int i = 0; i < pActDef.plItems.Count; i++)
            {
                pPLItemDef = pActDef.plItems[i];

				// We could parse this every tiem the object is change, class init it
				// and pass the class to the parser
				string ruleString = pPLItemDef.rule;
				// An empty rule always qualifies; otherwise the rule must both parse and evaluate
				// true for this item and activity. Short-circuiting means Parse is never called on
				// an empty rule.
				if (ruleString.Length == 0 || parser.Parse(ruleString) && parser.Evaluate(pItem, null, this))
				{
					linRef = new ReqLinItemRef();


                    plAct = pPLItemDef.plAct;
                    plCode = GetPLCode(pPLItemDef, pItem);

                    linRef.code = plCode;
                    linRef.act = plAct;
                    linRef.milGroupID = pItem._milGroupID;
                    linRef.milStoreID = pItem._milStoreID;
                    linRef.milItemID = pItem._milItemID;
                    linRef.isMILItem = pItem._isMILItem;
                    linRef.isAmazonItem = pItem._isAmazonItem;
                    linRef.algoType = pItem._newAlgorithmType;
                    linRef.desc = pItem._itemDesc;
                    // The waste option is copied only when the rule text contains "Waste",
                    // compared case-sensitively.
                    if (ruleString.Contains("Waste"))
                        linRef.wasteOption = wasteOption;

					SetupCalc(linRef, pPLItemDef);

					// Check if we are already contained
					int groupSkID = -1;
					// Searches for an existing entry to merge into; groupSkID ends as that entry's
					// index or -1. The branch is chosen by the new entry's flags only: Amazon
					// items must match description, activity and code; other non-MIL items must
					// match code and activity; MIL items must match all three MIL ids plus
					// activity and code.
					for (int j = 0; j < linRefs.Count; j++)
					{
						ReqLinItemRef curRef = linRefs[j];
						
						string curAct = curRef.act;
						string curCode = curRef.code;

						// Check activity, code and item ids (MIL or not)
						if(!linRef.isMILItem)
						{
                            // anotehr amazon item
                            if (linRef.isAmazonItem)
                            {
                                string linurl =  linRef.desc;
                                string curu = curRef.desc;

                                if (!linurl.Equals(curu) || !plAct.Equals(curAct) || !plCode.Equals(curCode))
                                    continue;

                                groupSkID = j;
                                break;
                            }

							// else its the same code
							else if (plCode.Equals(curCode) && plAct.Equals(curAct))
							{
								groupSkID = j;
								break;
							}
						}
						// MIL item: compare the MIL ids
						else
						{
							string linGroupID = linRef.milGroupID;
							string linStoreID = linRef.milStoreID;
							string linItemID = linRef.milItemID;

							string curGroupID = curRef.milGroupID;
							string curStoreID = curRef.milStoreID;
							string curItemID = curRef.milItemID;

							if (!linGroupID.Equals(curGroupID) || !linStoreID.Equals(curStoreID) || !linItemID.Equals(curItemID) ||
								!plAct.Equals(curAct) || !plCode.Equals(curCode))
								continue;

							groupSkID = j;
							break;
						}
					}

					// On a match the freshly built entry is dropped and the existing one receives
					// this activity, so one entry can collect several activities.
					if (groupSkID == -1)
					{
                        linRefs.Add(linRef);
					}
                    else
                        linRef = linRefs[groupSkID];


					linRef.actObjs.Add(this);
				}
            }

            return new Result(ResultCodes.RC_OK, null);
        }

		/// <summary>
		/// Maps the parent object type plus an attach name to a dimension variable string, such as
		/// "WC" for "wallsCeiling" on a floor system. Each listed type has a fallback for unknown
		/// names; an unlisted type returns null.
		/// </summary>
		public string GetAttachDimVar(TypeID objType, string attachPersistName)
		{
			switch (objType)
			{
				case TypeID.FloorSystemID:
					if (attachPersistName == "floor")
						return "F";
					else if (attachPersistName == "ceiling")
						return "C";
					else if (attachPersistName == "wallsCeiling")
						return "WC";
					else if (attachPersistName == "floorWallsCeiling")
						return "F+WC";
					else if (attachPersistName == "walls")
						return "W";
					else if (attachPersistName == "floorPerimeter")
						return "PF";
					else if (attachPersistName == "ceilingPerimeter")
						return "PC";
					else if (attachPersistName == "floorInsulation")
						return "F";
					else if (attachPersistName == "ceilingInsulation")
						return "C";
					else if (attachPersistName == "flr_rpl")
						return  "FLR_RPL";
					else if (attachPersistName == "flr_rmv")
						return "FLR_RMV";
					else
						return "F";

				case TypeID.WallSystemID:
					if (attachPersistName == "insulation")
						return "SF";
					else
						return "W";

				case TypeID.CeilingSystemID:
					if (attachPersistName == "perimFloor")
						return "PF";
					else if (attachPersistName == "perimCeiling")
						return "PC";
					else
						return "SF";

				case TypeID.OpeningID:
					if (attachPersistName == "perim") 
						return "P"; 
					else if (attachPersistName == "base") 
						return "LF"; 
					else 
						return "EA";

				case TypeID.StairSystemID:
					if (attachPersistName == "stairSurface")
						return "F";
					else if (attachPersistName == "treads")
						return "TC";
					else if (attachPersistName == "risers")
						return "RC";
					else if (attachPersistName == "ceiling")
						return "C";
					else if (attachPersistName == "wallsCeiling")
						return "WC";
					else if (attachPersistName == "walls")
						return "W";
					else if (attachPersistName == "floorPerimeter")
						return "PF";
					else if (attachPersistName == "ceilingPerimeter")
						return "PC";
					else
						return "F";


				// Face attachments return patterns with a [0-9]+ part rather than a fixed name.
				case TypeID.FaceID:
					if (attachPersistName == "face")
						return "F[0-9]+SF";
					else if (attachPersistName == "faceSQ")
						return "F[0-9]+SQ";
					else if (attachPersistName == "squares")
						return "SQ";
					else 
						return "SF";

				case TypeID.RoofingID:
					return "EA";

				case TypeID.FlashingID:
					return "LF";

				case TypeID.CableID:
					if (attachPersistName == "length")
						return "LL";
					else if (attachPersistName == "squares")
						return "SQ";
					else if (attachPersistName == "count")  
						return "EA";
					else
						return "SF";

				case TypeID.InteriorTrimID:
					return "SF";

				case TypeID.ExtWindowTrimID:
					return "F";

				default:
					return null;
			}
		}

		/// <summary>
		/// Splits an item-definition calc at its first '*' or '/', maps the part before it through
		/// GetAttachDimVar, and re-appends the rest. For "w * 8" on a wall system, pos is 2, "w"
		/// maps to "W" and the result is "W* 8" with isExpression true.
		/// </summary>
		public string GetCalcFromItemDefCalc(string itemDefCalc, out bool isExpression)
		{
			// Check for simple attach to expressions, eg. w * 8
			itemDefCalc = itemDefCalc.Trim();
			int pos1 = itemDefCalc.IndexOf('*');
			int pos2 = itemDefCalc.IndexOf('/');
			string attachCalc = itemDefCalc;
			string exprStr = "";

			// An operator at position 0 is ignored, because only positions greater than 0 count.
			if (pos1 > 0 || pos2 > 0)
			{
				// Picks the earlier of the two operator positions when both are present.
				int pos = pos1;
				if (pos1 > 0 && pos2 <= 0)
					pos = pos1;
				else if (pos1 <= 0 && pos2 > 0)
					pos = pos2;
				else if (pos2 < pos1)
					pos = pos2;

				attachCalc = itemDefCalc.Substring(0, pos).Trim();
				exprStr = itemDefCalc.Substring(pos);
				isExpression = true;
			}
			else
				isExpression = false;

			attachCalc = GetAttachDimVar(Base.GetTypeID(_pParentItem._parentPersistName, true), attachCalc);

			// Returns null only when the parent type is unmapped, which lets SetupCalc fall back
			// to the attach name.
			if (attachCalc != null)
			{
				if (isExpression)
					attachCalc += exprStr;
				return attachCalc;
			}
			return null;
		}

        /// <summary>
        /// Chooses the calc in priority order: the item's user expression, then a face attachment,
        /// then the item-definition calc (only when the item has no attach name), then the attach
        /// name mapped by parent type.
        /// </summary>
        public void SetupCalc(ReqLinItemRef pLinRef, ActPLItemDefDepr pPLItemDef)
		{
            ItemDepr pItem = GetItem();

			if (!string.IsNullOrEmpty(pItem._userExpression))
			{
				pLinRef.calc = pItem._userExpression;
				pLinRef.isUserExpression = true;
				return;
			}

			pLinRef.isUserExpression = false;

			// Set the calculation, if any
			string itemDefCalc = pPLItemDef.sketchCalc;

			bool checkItemCalcAttach = true;

			if (pItem._attachTo == "face" || pItem._attachTo == "faceSQ")
			{
				string face = IDMethods.ToFaceName((SktFaceID)pItem._attachIndex);
				// Units "SF" give the face name plus "SF"; any other unit gives the face name plus
				// "SQ".
				if (pPLItemDef.units == "SF")
				{
					pLinRef.calc = face + "SF";
				}
				else
				{
					pLinRef.calc = face + "SQ";
				}
				checkItemCalcAttach = false;
			}
			// If we have itemdef based calcator
			else if (string.IsNullOrEmpty(pItem._attachTo) && !string.IsNullOrEmpty(itemDefCalc))
			{
				bool isExpression;
				string calc = GetCalcFromItemDefCalc(itemDefCalc, out isExpression);
				if (calc != null)
				{
					pLinRef.calc = calc;
					pLinRef.isUserExpression = isExpression;
					checkItemCalcAttach = false;
				}
			}
			// Also reached when the item-definition calc mapped to null. An empty _attachTo then
			// yields the parent type's fallback variable.
			if (checkItemCalcAttach)
			{
				pLinRef.calc = GetAttachDimVar(Base.GetTypeID(pItem._parentPersistName, true), pItem._attachTo);
			}
		}

		/// <summary>
		/// Each field is assigned only when its getter reports success. The activity definition
		/// index must be resolved before ReadOptions, which sizes the option list from it.
		/// </summary>
		public bool Read(ISketchXMLElement actEle)
		{
			int iAttrib;
			if (actEle.GetIntAttribute("actID", out iAttrib))
				_actID = (SKT_ACTIVITY_ID)iAttrib;

			bool bAttrib;
			if (actEle.GetBoolAttribute("useAlgQty", out bAttrib))
				_useAlgQty = bAttrib;

			double dAttrib;
			if (actEle.GetDoubleAttribute("algQty", out dAttrib))
				_algQty = dAttrib;

			_actDefIndex = _pItemDef.LookupActivityDef(_actID);

			ReadOptions(actEle);
			return true;
		}

		
		/// <summary>
		/// Rebuilds _optionIDs with one -1 per attribute, then applies "key=value" pairs separated
		/// by ';'. For "Color=5;Waste=10", the Color slot becomes 5 and wasteOption becomes "10".
		/// </summary>
		public void ReadOptions(ISketchXMLElement actEle)
		{
			// Get the options, a semi-colon separated list
			string optString;
			actEle.GetStringAttribute("options", out optString);

			ActivityDefDepr pActDef = _pItemDef.GetActivityDef(_actDefIndex);
			_optionIDs.Clear();

			// An option array for each activity item...
			for (int i = 0; i < pActDef.attribs.Count; i++)
			{
				_optionIDs.Add(-1);
			}

			while (optString != null && optString.Length > 0)
			{
				// Look for a key=value pair...
				string temp = Global.PopToken(ref optString, ';');
				string key = Global.PopToken(ref temp, '=');

				// The Waste key is matched case-insensitively under the current culture. It is
				// still looked up as an attribute afterwards.
				if (string.Compare(key, "Waste", StringComparison.CurrentCultureIgnoreCase) == 0)
				{
					wasteOption = temp;
				}

				int attrib = pActDef.LookupAttrib(key);
				if (attrib != -1)
				{
					// Pads with 0 when the attribute index lies beyond the current list length; a
					// value that is not an integer makes Convert.ToInt32 throw.
					while (_optionIDs.Count <= attrib)
						_optionIDs.Add(0);
					_optionIDs[attrib] = Convert.ToInt32(temp);
				}
			}
		}

		/// <summary>
		/// "{*}", "MIL", a MIL item or an Amazon item use the item's own code, and "{RS}" strips
		/// '+' and '-' from that code and appends "RS" ("AB-1+" becomes "AB1RS"). Any other text is
		/// used as the code itself; comparisons ignore case.
		/// </summary>
		public string GetPLCode(ActPLItemDefDepr pPLItemDef, ItemDepr pItem)
		{
			string plCode;
			string def = pPLItemDef.plItem;

			if (string.Compare(def, "{*}", true) == 0 ||
				pItem._isMILItem ||
				string.Compare(def, "MIL", true) == 0||
				pItem._isAmazonItem)
				plCode = pItem._itemCode;
			else if (string.Compare(def, "{RS}", true) == 0)
			{
				plCode = pItem._itemCode;

				// remove + and -'s
				plCode = plCode.Replace("+", "").Replace("-", "");
				plCode = plCode + "RS";
			}
			else
				plCode = def;

			return plCode;
		}

        private ItemDepr GetItem()
        {
            return _pParentItem;
        }

	}

    /// <summary>
    /// Summary description for ReqLinItemRef.
    /// </summary>
    public class ReqLinItemRef
    {
        /// <summary>
        /// Not set in this file; ToString prints it.
        /// </summary>
        public int					groupSkID;
		public string				calc;
		public bool					isUserExpression;
        public Dimensioned			pDim;
        public AlgorithmType		algoType;
        public string wasteOption;
        /// <summary>
        /// for convert
        /// </summary>
        public string				code;
		public string				act;
		/// <summary>
		/// Every activity that merged into this entry, in the order GetRequiredLineItems added
		/// them.
		/// </summary>
		public List<ItemActivityDepr>	actObjs;
        public string				milGroupID;
        public string				milStoreID;
        public string				milItemID;
		public string				itemNote;
        public bool					isMILItem;

        // amazon
        public bool isAmazonItem;
        public string desc;

		/// <summary>
		/// The list is created here so GetRequiredLineItems can append without a null check.
		/// </summary>
		public ReqLinItemRef() { actObjs = new List<ItemActivityDepr>();}

		public override string ToString()
		{
			// Pads the group id and code to width 10 for aligned debug output.
			return string.Format("grp:{0,10}  {1,10}  {2}", groupSkID, code, calc);
		}
    }
}
