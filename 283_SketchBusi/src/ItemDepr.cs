/*
 * BaseMigrate gives the property-lookup defaults (id 0, no property) that ItemDepr and
 * ItemActivityDepr override. ItemDepr is an item read from XML. Read loads the deprecated item
 * definitions on first use and takes the parent persist name from the parent element. Files at
 * version 111 or later supply MIL/Amazon fields and a definition id; older files give an item code
 * whose definition supplies code and description. Read then maps the numeric algorithm fields to
 * AlgorithmType and applies non-feature options. Choosing a definition through SetItemDefCode
 * either resets the item with SetDefaults or fills option defaults. Attribute properties are
 * exposed as ids offset by 708.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;


namespace Sketch.Busi
{
	public class BaseMigrate
	{
		public string PersistName = "";

		public virtual int GetPropertyID(string persistName)
		{
			return 0;
		}

		public virtual bool GetProperty(int id, PropertyDepr prop)
		{
			return false;
		}
	}

    /// <summary>
    /// Summary description for Item.
    /// </summary>
    public class ItemDepr : BaseMigrate
    {
        public ItemDefDepr	_pDef;
		public string		_attachTo;
		public int			_attachIndex;
		public List<int>	_optionIDs;
		public string		_userExpression;
		public string		_sku;
		public int			_textureID;
        public int			_algorithm;
		public int _algorithmCalcOnly;
        public string _milGroupID;
        public string _milStoreID;
        public string _milItemID;
		public string _milRetiredRecordID;
		public string _itemNote;
		public string _itemDesc;
		public string _itemCode;
		public bool _isMILItem;
		public bool _isAmazonItem;
		public string _vendor;
		public string _brand;
		public string _model;
		public string _url;
		public double _price;
		public string _priceDate;
		public ISketchXMLElement _itemEle;
		public string _parentPersistName;
		public AlgorithmType _newAlgorithmType;

		#region Methods

		public ItemDepr()
        {
            SetDefaults();
        }

		/// <summary>
		/// _itemEle is stored only after Read has finished.
		/// </summary>
		public ItemDepr(ISketchXMLElement itemEle, int version)
        {
            SetDefaults();
            Read(itemEle, version);
			_itemEle = itemEle;
        }

        public void SetDefaults()
        {
            Construct();
        }

		/// <summary>
		/// Resets every field except _parentPersistName, _itemEle and _newAlgorithmType, and points
		/// _pDef at definition id 0.
		/// </summary>
		public void Construct()
		{
			_optionIDs = new List<int>();
			_pDef = ItemDefDepr.GetItemDefByID(0);
			_attachTo = "";
			_attachIndex = 0;
			_optionIDs.Clear();
			_userExpression = "";
			_sku = "";
			_algorithm = 0; 
			_algorithmCalcOnly = 0;
			_textureID = 0;
			_milGroupID = "";
			_milStoreID = "";
			_milItemID = "";
			_milRetiredRecordID = "";
			_itemDesc = "";
			_itemCode = "";
			_itemNote = "";
			_isMILItem = false;
			_isAmazonItem = false;
			_vendor = "";
			_brand = "";
			_model = "";
			_url = "";
			_price = 0;
			_priceDate = "";
		}

		/// <summary>
		/// Copies field values, but _optionIDs is assigned by reference, so both items share one
		/// list afterwards; _parentPersistName, _itemEle and _newAlgorithmType are not copied.
		/// </summary>
		public void CopyFrom(ItemDepr other)
		{
			_optionIDs = other._optionIDs;
			_pDef = other._pDef;
			_attachTo = other._attachTo;
			_attachIndex = other._attachIndex;
			_userExpression = other._userExpression;
			_sku = other._sku;
			_algorithm = other._algorithm;
			_algorithmCalcOnly = other._algorithmCalcOnly;
			_textureID = other._textureID;
			_milGroupID = other._milGroupID;
			_milStoreID = other._milStoreID;
			_milItemID = other._milItemID;
			_milRetiredRecordID = other._milRetiredRecordID;
			_itemDesc = other._itemDesc;
			_itemCode = other._itemCode;
			_itemNote = other._itemNote;
			_isMILItem = other._isMILItem;
			_isAmazonItem = other._isAmazonItem;
			_vendor = other._vendor;
			_brand = other._brand;
			_model = other._model;
			_url = other._url;
			_price = other._price;
			_priceDate = other._priceDate;
		}

        public bool Read(ISketchXMLElement itemEle, int version)
        {
			// The definitions come from an embedded resource and are loaded once, before any code
			// or id lookup below.
			if (!ItemDefDepr.IsItemDefsLoaded())
				ItemDefDepr.ClassInit(new SketchXMLDocument(SktRC.GetStreamResource("xml.DeprecatedItemDefs.xml")));

			string parentPName = itemEle.ParentNode.Name;

			// Strips the "SKETCH" prefix ("SKETCHX" becomes "X"); without the prefix the field
			// keeps its previous value.
			if (parentPName.StartsWith("SKETCH"))
				_parentPersistName = parentPName.Remove(0, "SKETCH".Length);


			string attrib;
			int iAttrib;

			if (version >= 111)
            {
				if (itemEle.GetStringAttribute("milGroupID", out attrib))
					_milGroupID = attrib;

				if (itemEle.GetStringAttribute("milStoreID", out attrib))
					_milStoreID = attrib;

				if (itemEle.GetStringAttribute("milItemID", out attrib))
					_milItemID = attrib;

				if (itemEle.GetStringAttribute("milRetiredRecordID", out attrib))
					_milRetiredRecordID = attrib;

				if (itemEle.GetStringAttribute("itemDesc", out attrib))
					_itemDesc = attrib;

				if (itemEle.GetStringAttribute("itemClientCode", out attrib))
					_itemCode = attrib;

				// Unlike its neighbours, this is assigned even when the attribute is absent,
				// taking whatever the getter writes to iAttrib; the same holds for price and both
				// algorithm fields below.
				itemEle.GetIntAttribute("isMILItem", out iAttrib);
				_isMILItem = iAttrib != 0;

				if (itemEle.GetIntAttribute("isAmazonItem", out iAttrib))
					_isAmazonItem = iAttrib != 0;

				if (itemEle.GetStringAttribute("itemAVendor", out attrib))
					_vendor = attrib;

				if (itemEle.GetStringAttribute("itemABrand", out attrib))
					_brand = attrib;

				if (itemEle.GetStringAttribute("itemAModel", out attrib))
					_model = attrib;

				if (itemEle.GetStringAttribute("itemAURL", out attrib))
					_url = attrib;

				double dAttrib;
				itemEle.GetDoubleAttribute("itemAPrice", out dAttrib);
				_price = dAttrib;

				if (itemEle.GetStringAttribute("itemAPriceDate", out attrib))
					_priceDate = attrib;

				itemEle.GetIntAttribute("itemDefGroupID", out iAttrib);
				// This runs after the fields above, and a missing definition makes SetDefaults
				// reset every field Construct assigns.
				SetItemDefCode(iAttrib);
			}
			else
			{
				// Old...
				string itemCode;
				itemEle.GetStringAttribute("itemCode", out itemCode);
				SetItemDefCode(itemCode);
				_itemCode = _pDef.GetCode();
				_itemDesc = _pDef.GetDesc();
			}

			itemEle.GetStringAttribute("attachTo", out _attachTo);
			// "handle" is read as "count".
			if (_attachTo != null && _attachTo == "handle")
				_attachTo = "count";

			itemEle.GetIntAttribute("attachIndex", out _attachIndex);

			if (itemEle.GetStringAttribute("expression", out attrib))
				_userExpression = attrib;

			if (itemEle.GetStringAttribute("sku", out attrib))
				_sku = attrib;

			itemEle.GetIntAttribute("algorithm", out iAttrib);
			_algorithm = iAttrib;
			itemEle.GetIntAttribute("algorithmCalcOnly", out iAttrib);
			_algorithmCalcOnly = iAttrib;

			itemEle.GetIntAttribute("textureID", out _textureID);

			_newAlgorithmType = AlgorithmType.None;
			// Values 1 and any unlisted value leave the type at None. Only then is the calc-only
			// field consulted, so algorithm 7 gives PER_LENGTH whatever it holds, while algorithm
			// 0 with algorithmCalcOnly 2 gives CALC_ONLY_LINE.
			switch (_algorithm)
			{
				case 0: // alg automatic
					_newAlgorithmType = AlgorithmType.None;
					break;
				case 2:
					_newAlgorithmType = AlgorithmType.PER_AREA;
					break;
					case 3:
					_newAlgorithmType = AlgorithmType.PER_CEILING_SKIN;
					break;
				case 4:
					_newAlgorithmType = AlgorithmType.PER_WALL_SKIN;
					break;
				case 5:
					_newAlgorithmType = AlgorithmType.PER_100SF_FLOORING;
					break;
				case 6:
					_newAlgorithmType = AlgorithmType.PER_1000SF_FLOORING;
					break;
				case 7:
					_newAlgorithmType = AlgorithmType.PER_LENGTH;
					break;
				case 8:
					_newAlgorithmType = AlgorithmType.COUNT;
					break;
				case 9:
					_newAlgorithmType = AlgorithmType.SQUARES;
					break;
				case 10:
					_newAlgorithmType = AlgorithmType.PER_FACE_AREA;
					break;
			}
			
			if (_newAlgorithmType == AlgorithmType.None)
			{
				switch (_algorithmCalcOnly)
				{
					case 0: // calc only; MIL value 0, default for new items
						_newAlgorithmType = AlgorithmType.None;
						break;
					case 1:
						_newAlgorithmType = AlgorithmType.CALC_ONLY_POINT;
						break;
					case 2:
						_newAlgorithmType = AlgorithmType.CALC_ONLY_LINE;
						break;
					case 3:
						_newAlgorithmType = AlgorithmType.CALC_ONLY_AREA;
						break;
					case 4:
						_newAlgorithmType = AlgorithmType.CALC_ONLY_SHAPE;
						break;
					case 5:
						_newAlgorithmType = AlgorithmType.FROM_PLOPPING_SHAPE;
						break;
				}
			}

			ReadNonFeatureOptions(itemEle);

            return true;
        }

        /// <summary>
        /// A missing definition or id 0 resets the whole item; otherwise option defaults are
        /// filled. The int overload does the same and returns whether a real definition was found.
        /// </summary>
        public void SetItemDefCode(string itemCode)
        {
            _pDef = ItemDefDepr.GetItemDefByCode(itemCode);

            if (_pDef == null || _pDef.GetID() == 0)
                SetDefaults();
			else
                SetOptionDefaults();
        }

		public bool SetItemDefCode(int itemID)
		{
			_pDef = ItemDefDepr.GetItemDefByID(itemID);

			if (_pDef == null || _pDef.GetID() == 0)
			{
				SetDefaults();
				return false;
			}
			else
				SetOptionDefaults();
			return true;
		}


		/// <summary>
		/// Starts from the definition's option ids, then sets a default for each non-feature
		/// attribute. Types 3 and 0 store the default index itself; other types store an option id.
		/// </summary>
		public void SetOptionDefaults()
		{
			_pDef.GetOptionIDs(_optionIDs);

			for (int i = 0; i < _pDef.GetAttribDefCount(); i++)
			{
				ItemAttribDefDepr pAttrib = _pDef.GetAttribDef(i);

				if (pAttrib.isFeature)
					continue;

				int defaultOptionIndex = pAttrib.defaultIndex;

				// The user can't edit these types (shades of const..) so take the default value...
				if (pAttrib.type == 3 || pAttrib.type == 0)
				{
					while (_optionIDs.Count <= i)
						_optionIDs.Add(0);
					_optionIDs[i] = (int)defaultOptionIndex;
				}
				else
				{
					// Check if the default chosen guy is a good idea
					if (!IsOptionAvailable(i, defaultOptionIndex))
					{
						for (defaultOptionIndex = 0; defaultOptionIndex < pAttrib.options.Count; defaultOptionIndex++)
						{
							if (IsOptionAvailable(i, defaultOptionIndex))
								break;
						}

						// No valid one was found? just take the first!
						if (defaultOptionIndex >= pAttrib.options.Count)
							defaultOptionIndex = 0;
					}

					while (_optionIDs.Count <= i)
						_optionIDs.Add(0);
					_optionIDs[i] = pAttrib.options[defaultOptionIndex].id;
				}
			}
		}

		/// <summary>
		/// Returns false for an attribute index outside _optionIDs or an option index outside the
		/// attribute's options, and true for an empty rule. Otherwise the rule is evaluated against
		/// a newly constructed ItemDepr.
		/// </summary>
		public bool IsOptionAvailable(int attribIndex, int optIndex)
		{
			RuleParserMigrate parser = new RuleParserMigrate();

			if (attribIndex < 0 || attribIndex >= _optionIDs.Count)
				return false;

			ItemAttribDefDepr pAttrib = _pDef.GetAttribDef(attribIndex);

			if (optIndex < 0 || optIndex >= pAttrib.options.Count)
				return false;

			string ruleStr = pAttrib.options[optIndex].rule;


			if (ruleStr.Length == 0)
				return true;

			parser.Parse(ruleStr);

			ItemDepr testItem = new ItemDepr();

			if (parser.Evaluate(testItem, null, null))
			{
				this.CopyFrom(testItem);
				return true;
			}
			this.CopyFrom(testItem);

			return false;
		}

		/// <summary>
		/// Applies "name=value" pairs from the options attribute, but only to attributes whose
		/// definition-level option id is -1. Other attributes keep what SetOptionDefaults chose.
		/// </summary>
		public void ReadNonFeatureOptions(ISketchXMLElement itemEle)
		{
			string opts;
			if (itemEle.GetStringAttribute("options", out opts))
			{
				string tmp, attName;
				int attIndex;
 
				while (opts.Length > 0)
				{
					tmp = Global.PopToken(ref opts, ';');
					attName = Global.PopToken(ref tmp, '=');

					attIndex = _pDef.LookupAttribDef(attName);

					// The special case, with the unique rule that lets you choose 'None'. 
					// Eg. for 'Doors' most wizs they are in there own activity, but for annoying
					// wizards like CO they are an option we want to see in the finish ADB calc attribs.
					if (attIndex != -1 && _pDef.GetOptionID(attIndex) == -1)
					{
						while (_optionIDs.Count <= attIndex)
							_optionIDs.Add(0);
						_optionIDs[attIndex] = Convert.ToInt32(tmp);

					}
				}
			}
		}

		/// <summary>
		/// Ids are the attribute index plus 708, and -1 means not found, unlike the activity's
		/// 10000 offset and 0.
		/// </summary>
		public override int GetPropertyID(string persistName)
		{
			int attribIndex = _pDef.LookupAttribDef(persistName);

			if (attribIndex != -1)
				return (attribIndex + 708);

			return -1;
		}

		public override bool GetProperty(int id, PropertyDepr prop)
		{
			SKT_PROPID_DEPR_NEW propID = (SKT_PROPID_DEPR_NEW)id;


			switch (propID)
			{
				// These three ids return true without touching prop.
				case SKT_PROPID_DEPR_NEW.PROPID_NAME:
				case SKT_PROPID_DEPR_NEW.PROPID_DESCRIPTION:
				case SKT_PROPID_DEPR_NEW.PROPID_CODE:
					// get sketch items now gets everything
					break;
				default:
					// Maybe it's a itemDef prop...
					int attribIndex = id - 708;

					if (attribIndex >= 0)
					{
						int count = _pDef.GetAttribDefCount();
						Debug.Assert(attribIndex < count);
					}

					ItemAttribDefDepr pAttrib = _pDef.GetAttribDef(attribIndex);
					string name = pAttrib.uiName;

					int optionID = _optionIDs.Count > attribIndex ? _optionIDs[attribIndex] : 0;

					// Type 0 gives a read-only text property.
					if (pAttrib.type == 0)
					{
						prop.Set(propID, SKT_PROP_TYPE_DEPR_NEW.SKPROP_TEXT, name, optionID, false);
						prop.SetPropGroupID(SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_OPTIONS);
						// const is doesn't exist, a constant default that can't be edited...
						prop.SetReadOnly(true);
					}
					else if (pAttrib.type == 3)
					{
						prop.Set(propID, SKT_PROP_TYPE_DEPR_NEW.SKPROP_MEASURE, name, optionID, false);
						prop.SetPropGroupID(SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_OPTIONS);
						prop.SetReadOnly(false);
						// A range is applied only when none of the four bounds is -1, and default
						// units only when they are not -1.
						if (pAttrib.minRange != -1 && pAttrib.maxRange != -1 && pAttrib.rangeIncr != -1 && pAttrib.rangeDecr != -1)
							prop.SetRange(pAttrib.minRange, pAttrib.maxRange, pAttrib.rangeIncr, pAttrib.rangeDecr);

						if (pAttrib.defaultUnits != -1)
							prop.SetDefaultUnits((SKT_DIM_UNIT)pAttrib.defaultUnits);
					}
					else
					{
						// Other types give an option property that carries the option's index, not
						// its id.
						int optIndex = pAttrib.LookupOption(optionID);
						prop.Set(propID, SKT_PROP_TYPE_DEPR_NEW.SKPROP_OPTION, name, optIndex, false);
						prop.SetPropGroupID(SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_OPTIONS);
					}
					break;
			}

			return true;

		}

		#endregion

	}
}
