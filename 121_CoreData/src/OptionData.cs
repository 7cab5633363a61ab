using System;
using System.Collections;
using System.Runtime.Serialization;
using Core.Sys;
using Core.Data.Res;

namespace Core.Data
{
	/// <summary>
	/// An item with multiple options that can be selected from a list
	/// </summary>
	public class OptionData : ICloneable, IOptionData
    {
		static public string UNSPECIFIED										{get{return RS.CORE_DATA_UNSPEC;}}


		public OptionData(string name, string uiName, bool sku, 
						  string[] options, int[] optIDs, int option, 
						  bool allowNone, bool isReadOnly, bool excludeRemoveAct)
		{ 
			_name = name;
			_uiName = uiName;
			_sku = sku;
			_unspec = allowNone;
			_readOnly = isReadOnly;
			_excludeRemoveAct = excludeRemoveAct;			
			// must set options before ID because ID sets option
			if (allowNone)
			{
				// Options and IDs are padded by the same rule so that index i in one matches index
				// i in the other.
				SetUnspecOptions(options);
				SetUnspecOptIDs(optIDs);
			}
			else
			{
				SetOptions(options);
				SetOptIDs(optIDs);
			}
			// Runs after both lists are set because it searches _optIDs; an ID not found leaves
			// _option at -1.
			SetOptID(option);
		}
		public OptionData(string name, string uiName, bool sku, 
						  string[] options, int[] optIDs, int option, 
						  bool allowNone, bool excludeRemoveAct)
			: this(name, uiName, sku, options, optIDs, option, allowNone, false, excludeRemoveAct)
		{
		}
		public OptionData(string name, string uiName, bool sku, 
						  string[] options, int[] optIDs, 
						  bool allowNone, bool excludeRemoveAct)
			: this(name, uiName, sku, options, optIDs, 0, allowNone, false, excludeRemoveAct)
		{
		}
		public OptionData(string name, string uiName, bool sku, string mStr, bool excludeRemoveAct)
			: this(name, uiName, sku, mStr, false, excludeRemoveAct)
		{
		}
		/// <summary>
		/// Measurement items have empty option lists, so OptID returns -1 and Value returns "" for
		/// them.
		/// </summary>
		public OptionData(string name, string uiName, bool sku, string mStr, bool readOnly, bool excludeRemoveAct)
		{ 
			_name = name;
			_uiName = uiName;
			_sku = sku;
			_options = new string[]{};
			_optIDs = new int[]{};
			_mStr = mStr;
			_measurement = true;
			_readOnly = readOnly;
			_excludeRemoveAct = excludeRemoveAct;
		}

		// copy constructor
		public OptionData(OptionData peer) 
		{
			_name = peer._name;
			_uiName = peer._uiName;
			_sku = peer._sku;
			_skuStr = peer._skuStr;
			// Arrays are cloned so that editing a copy's lists does not change the source.
			_options = (string[])peer._options.Clone();
			_optIDs = (int[])peer._optIDs.Clone();
			_option = peer._option;
			_unspec = peer._unspec;
			_mStr = peer._mStr;
			_measurement = peer._measurement;

			_readOnly = peer._readOnly;		
			_excludeRemoveAct = peer._excludeRemoveAct;
		}

		/// <summary>
		/// Computer-readable name of the item
		/// </summary>
		public string Name { get{return _name;} set{_name = value;}}

		/// <summary>
		/// Whether the "unspecified" choice stands first in Options (the allowNone of the constructors);
		/// as 001's copy of the class has it, with the setter IOptionData names.
		/// </summary>
		public bool Unspecified { get{return _unspec;} set{_unspec = value;}}
		protected string _name;	

		/// <summary>
		/// True if this is a SKU option
		/// </summary>
		public bool SKU { get{return _sku;} set{_sku = value;}}
		protected bool _sku;

		/// <summary>
		/// For SKU options, this contains the actual text as entered by the user.
		/// </summary>
		public string SkuString { get{return _skuStr;} set{_skuStr = value;}}
		protected string _skuStr;

		/// <summary>
		/// User-readable name of the item
		/// </summary>
		public string UIName { get{return _uiName;} set{_uiName = value;}}
		protected string _uiName;

		/// <summary>
		/// True if the item is a measurement
		/// </summary>
		public bool Measurement { get{return _measurement;} set{_measurement = value;}}
		private bool _measurement;

		/// <summary>
		/// The measurement text
		/// </summary>
		public virtual string MeasureString 
		{
			get{return _mStr;}
			set
			{
				_mStr = value;;
			}
		}
		protected string _mStr = "";

		/// <summary>
		/// List of string options
		/// </summary>
		public string[] Options 
		{ 
			get{return _options;} 
			set
			{
				// Setting Options on an item with an unspecified entry pads the new list again;
				// OptionIDs is not re-padded here, so set both to keep them aligned.
				if (_unspec)
					SetUnspecOptions(value);
				else
					_options = value;
			}
		}
		protected string[] _options;

		/// <summary>
		/// List of integer IDs. Applications can store whatever they want 
		/// in this (for example, QA map combinations). But this is NOT used in 
		/// uniqueness checks. All string combinations must be unique within a list of options
		/// </summary>
		public int[] OptionIDs 
		{
			get{return _optIDs;}
			set
			{
				// Pads the IDs the same way the Options setter pads strings.
				if (_unspec)
					SetUnspecOptIDs(value);
				else
					_optIDs = value;
			}
		}
		protected int[] _optIDs;

		/// <summary>
		/// True if a blank (unspecified) option is placed before the options
		/// </summary>
		protected bool _unspec;

		/// <summary>
		/// If ReadOnly, this option does not appear as an editable
		/// option in the COEV. For those options that have previously been 
		/// included in estimates, the default value will remain.
		/// </summary>
		public bool ReadOnly { get{return _readOnly;} set{_readOnly = value;} }
		private bool _readOnly;

		/// <summary>
		/// Excludes the Remove activity for this option
		/// </summary>
		public bool ExcludeRemoveAct{ get{return _excludeRemoveAct;} set{_excludeRemoveAct = value;} }
		private bool _excludeRemoveAct;

		/// <summary>
		/// Index into options[] (and therefore optIDs[])
		/// </summary>
		public virtual int Option { get{return _option;} set{_option = value;} }
		protected int _option;

		/// <summary>
		/// Actual ID from the optIDs list
		/// </summary>
		public virtual int OptID
		{
			get
			{
				int opt = _option;
				if (_unspec)
				{
					// With an unspecified entry, _option is relative to the real choices: _option
					// -1 reads slot 0 (the -1 placeholder ID), _option 0 reads slot 1. Example:
					// IDs {-1, 10, 20} and _option 1 returns 20. An _option below -1 is not
					// guarded here and would index out of range.
					++opt;	// offset past blank option
					if (opt < _optIDs.Length)
						return _optIDs[opt];
				}
				else
				{
					// Without an unspecified entry a negative _option (as left by SetOptID when no
					// ID matched) falls back to the first ID rather than -1.
					if (opt < 0)
						opt = 0;			
					if (opt < _optIDs.Length)
						return _optIDs[opt];
				}
				// Returned when the index runs past the ID list, including an empty list such as a
				// measurement item's.
				return -1;
			}
			set{SetOptID(value);}
		}

		/// <summary>
		/// Actual option from the Options list
		/// </summary>
		public virtual object Value 
		{
			get
			{
				int opt = _option;
				if (_unspec)
				{
					// Same offset as OptID: _option -1 yields the UNSPECIFIED text, _option 0 the
					// first real option.
					++opt;	// offset past blank option
					if (opt < _options.Length)
						return _options[opt];
					else
						return "";
				}
				else
				{
					// A negative _option reads the first option, so Value and OptID agree on the
					// fallback.
					if (opt < 0)
						opt = 0;			
					if (opt < _options.Length)
						return _options[opt];
					else
						return "";
				}
			}
			set{SetOption(value);}
		}
		
		protected virtual void SetOption(object val)
		{
			// A non-string value still clears SkuString on SKU items, because the assignment below
			// runs before the null check.
			string	strVal = val as string;
			// SkuString keeps the text as typed even when it matches none of the options.
			if( this._sku == true)
				this._skuStr = val as string;
			if (strVal == null)
				return;
			
			// The loop does not stop at the first match, so with duplicate strings the last match
			// wins; with no match _option is left unchanged.
			for (int i=0; i < _options.Length; ++i)
			{
				if (_options[i] == strVal)
				{
					// Index 0 of a padded list is the UNSPECIFIED entry, so matching it sets
					// _option to -1.
					if (_unspec)
						_option = i-1;
					else
						_option = i;
				}
			}
		}

		protected virtual void SetOptID(int val)
		{
			// Reset first so an ID not in the list leaves -1; with an unspecified entry that reads
			// back as the blank choice, without one as the first option.
			_option = -1;
			// The scan does not stop at the first match, so the last duplicate ID wins.
			for (int i=0; i < _optIDs.Length; ++i)
			{
				if (_optIDs[i] == val)
				{
					if (_unspec)
						_option = i-1;
					else
						_option = i;
				}
			}
		}

		protected virtual void SetOptions(string[] options)
		{	_options = options; }

		private void SetUnspecOptions(string[] options)
		{	
			// A null or empty list still gets the single UNSPECIFIED entry, so the blank choice is
			// always selectable.
			if (options == null || options.Length == 0)
				_options = new string[] {UNSPECIFIED};
			else if (options[0] == UNSPECIFIED)
				_options = options;
			else
			{
				// Copies into a new array one longer, e.g. {"A","B"} becomes
				// {UNSPECIFIED,"A","B"}; the caller's array is not modified.
				_options = new string[options.Length + 1];
				_options[0] = UNSPECIFIED;
				Array.Copy(options, 0, _options, 1, options.Length);
			}
		}

		protected virtual void SetOptIDs(int[] optIDs)
		{	_optIDs = optIDs; }

		private void SetUnspecOptIDs(int[] optIDs)
		{			
			// Mirrors SetUnspecOptions with -1 as the placeholder ID so options and IDs stay
			// index-aligned.
			if (optIDs == null || optIDs.Length == 0)
				_optIDs = new int[] {-1};
			else if (optIDs[0] == -1)
				_optIDs = optIDs;
			else
			{
				_optIDs = new int[optIDs.Length + 1];
				_optIDs[0] = -1;
				Array.Copy(optIDs, 0, _optIDs, 1, optIDs.Length);
			}
		}

		#region ICloneable Members

		public object Clone()
		{
			return new OptionData(this);
		}

		#endregion
	}

	/// <summary>
	/// Describes a palette item
	/// </summary>
	[Serializable]
	public class PaletteItemDoc : XactDoc
	{
		// XML tags
		static private readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PITEM");
		static private readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		static private readonly XMLTag ATTR_CAT = XMLTagStrings.GetTag("cat");
		static private readonly XMLTag ATTR_SEL = XMLTagStrings.GetTag("sel");
		static private readonly XMLTag ATTR_ACT = XMLTagStrings.GetTag("act");
		static private readonly XMLTag ATTR_HAS_REMOVE = XMLTagStrings.GetTag("hrm");
		static private readonly XMLTag ATTR_PL_ITEM_SKETCH_GROUP = XMLTagStrings.GetTag("sg");
		static private readonly XMLTag ATTR_ITEM_TYPE = XMLTagStrings.GetTag("itemType");
		static private readonly XMLTag ATTR_COMP_CODE = XMLTagStrings.GetTag("compCode");
		// const strings
		private const string ID_PREFIX = "PITM";

		public PaletteItemDoc() : base(TAG_ID){}
		public PaletteItemDoc(PaletteItemDoc peer) : base(peer){}
		public PaletteItemDoc(XactDoc parent) : base(parent, TAG_ID){}

		protected override XMLTag EleTag {get {return TAG_ID;}}

		// LineItem to Sketch: named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
		public enum ItemTypeEnum{PLItem=0, MaterialComp, LaborComp, EquipmentComp, Unknown, LineItem, Grouping, NoteItem, UserMarked, Sketch,
			// Named by 032, which no version of the enum held; added at the end, no number moved.
			Lump,
			// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
			ALL = 11,
};
		/// <summary>
		/// Returns every type before Unknown in declaration order, so a new type added ahead of
		/// Unknown is included automatically.
		/// </summary>
		public ItemTypeEnum[] GetPLSearchTypes(){ItemTypeEnum[] types = new ItemTypeEnum[(int)ItemTypeEnum.Unknown];
												 for(int index=0; index < (int)ItemTypeEnum.Unknown; index++ ){
													types[index] = (ItemTypeEnum)index;
												 }
												 return types;
												}
		public void Assign(PaletteItemDoc peer){base.Assign(peer);}

#region Properties
		/// <summary>
		/// An index into the list of sketch groups in company data, indicating
		/// how this measurement should be grouped in the sketcher
		/// </summary>
		public int SketchGroup{get{return ReadInt(ATTR_PL_ITEM_SKETCH_GROUP);} set{Write(ATTR_PL_ITEM_SKETCH_GROUP, value);}}

		/// <summary>
		/// The PPG-16 code
		/// </summary>
		public string ID{get{return ReadIDAttributeString(IDPrefix);} set{WriteIDAttribute(IDPrefix, value);}}

		/// <summary>
		/// The category in the description line
		/// </summary>
		public string Category{get{return ReadString(ATTR_CAT);} set{Write(ATTR_CAT, value);}}

		/// <summary>
		/// The selector in the description line
		/// </summary>
		public string Selector{get{return ReadString(ATTR_SEL);} set{Write(ATTR_SEL, value);}}
		
		/// <summary>
		/// The replace/install... in the description line
		/// </summary>
		public string Activity{get{return ReadString(ATTR_ACT);} set{Write(ATTR_ACT, value);}}

		/// <summary>
		/// Indicates whether or not this line item has a Remove version
		/// </summary>
		public bool HasRemove{get{return ReadBool(ATTR_HAS_REMOVE);} set{Write(ATTR_HAS_REMOVE, value);}}

		/// <summary>
		/// The description
		/// </summary>
		public string Desc{get{return ReadString(ATTR_DESC);} set{Write(ATTR_DESC, value);}}

		/// <summary>
		/// The component code
		/// </summary>
		public string CompCode{get{return ReadString(ATTR_COMP_CODE);} set{Write(ATTR_COMP_CODE, value);}}

		/// <summary>
		/// The type of this palette item (line item or component)
		/// </summary>
		public ItemTypeEnum ItemType{get{return (ItemTypeEnum)ReadInt(ATTR_ITEM_TYPE);} set{Write(ATTR_ITEM_TYPE, (int)value);}}
#endregion

#region static functions
		static public string IDPrefix{get{return ID_PREFIX;}}
#endregion
	}

	/// <summary>
	/// Contains Palette Item docs
	/// </summary>
	public class PaletteItemsDoc : XactDoc, ISerializable, IEnumerable, VelroFenDocGetFirst<PaletteItemDoc>
	{		
		// XML tags
		static private readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PITEMS");

		public PaletteItemsDoc() : base(TAG_ID){}
		public PaletteItemsDoc(PaletteItemsDoc peer) : base(peer){}
		public PaletteItemsDoc(XactDoc parent) : base(parent, TAG_ID){}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		protected override XMLTag EleTag {get {return TAG_ID;}}

		public void Assign(PaletteItemsDoc peer){base.Assign(peer);}

		/// <summary>
		/// Adds a palette item doc to the end of the list
		/// </summary>
		/// <param name="phaseDoc">the item to add</param>
		public void Add(PaletteItemDoc phaseDoc){AppendChild(phaseDoc);}

		/// <summary>
		/// Inserts an item before or after the specified palette item
		/// </summary>
		/// <param name="phaseDoc">the item to insert</param>
		/// <param name="id">the id the other matched item</param>
		/// <param name="insertBefore">if true, the new item is placed before the old one. If false, after. If the
		/// search key matches nothing, the new item is inserted as the first item if the flag is true; the last item
		/// if the flag is false</param>
		public void Insert(PaletteItemDoc phaseDoc, string id, bool insertBefore)
		{
			PaletteItemDoc doc;
			// Get always allocates doc, so the not-found branch below can reuse it as a buffer for
			// GetFirstChild.
			if (Get(id, out doc))
			{
				if (insertBefore)
				{
					AddChildBefore(doc, phaseDoc);
				}
				else
				{
					// The found element is passed as both the reference and the output, so on
					// success doc now refers to its next sibling.
					if (GetNextChild(doc, doc))
						AddChildBefore(doc, phaseDoc);	// found the next element - insert before that
					else
						AppendChild(phaseDoc);			// didn't find one -- it goes at the end of the list
				}
			}
			else
			{
				if (insertBefore)
				{
					// With no match and insertBefore set, the new item goes first, or becomes the
					// only item in an empty list.
					if (GetFirstChild(doc))
						AddChildBefore(doc, phaseDoc);
					else
						AppendChild(phaseDoc);
				}
				else
					AppendChild(phaseDoc);
			}
		}

		/// <summary>
		/// Removes the specified item from the list based on ID
		/// </summary>
		/// <param name="id">the ID</param>
		public void Remove(string id)
		{
			PaletteItemDoc doc;
			if (Get(id, out doc))
				Remove(doc);
		}

		/// <summary>
		/// Removes the specified item from the list
		/// </summary>
		/// <param name="doc">the item to remove</param>
		public void Remove(PaletteItemDoc doc)
		{
			RemoveChild(doc);
		}

		/// <summary>
		/// Removes all children
		/// </summary>
		public void RemoveAll(){RemoveAllChildren();}			

		/// <summary>
		/// Gets the item with the matching ID
		/// </summary>
		/// <param name="id">the ID of the palette item</param>
		/// <param name="doc">the document if found, null otherwise</param>
		/// <returns>true if found, false otherwise in which case doc is null</returns>
		public bool Get(string id, out PaletteItemDoc doc)
		{
			// Lookups prefix the caller's ID with the element's own prefix, so callers pass the
			// bare code.
			string pref = PaletteItemDoc.IDPrefix + id;
			// A fresh instance is filled by the lookup; callers get a new wrapper, not a shared
			// one.
			doc = new PaletteItemDoc();
			return GetDocFromID(pref, doc);
		}

		/// <summary>
		/// Gets the first item in the list
		/// </summary>
		/// <param name="doc">the first item, or null if there aren't any</param>
		/// <returns>true if there is an item, false otherwise</returns>
		public bool GetFirst(out PaletteItemDoc doc)
		{
			PaletteItemDoc ret = new PaletteItemDoc();
			if (GetFirstChild(ret))
			{
				doc = ret;
				return true;
			}
			doc = null;
			return false;
		}

		/// <summary>
		/// Gets the item after the specified item
		/// </summary>
		/// <param name="doc">the item for which to get the next one</param>
		/// <param name="nextDoc">the next item, or null if there aren't any</param>
		/// <returns>true if there is a next item, false otherwise</returns>
		public bool GetNext(PaletteItemDoc doc, out PaletteItemDoc nextDoc)
		{
			PaletteItemDoc ret = new PaletteItemDoc();
			if (GetNextChild(doc, ret))
			{
				nextDoc = ret;
				return true;
			}
			nextDoc = null;
			return false;
		}
		public bool GetNext(ref PaletteItemDoc doc)
		{
			// Advances the caller's variable in place; at the end of the list it is set to null.
			return this.GetNext(doc,out doc);
		}

		/// <summary>
		/// Gets the item before the specified item
		/// </summary>
		/// <param name="doc">the item for which to get the previous one</param>
		/// <param name="prevDoc">the previous item, or null if there aren't any</param>
		/// <returns>true if there is a previous item, false otherwise</returns>
		public bool GetPrev(PaletteItemDoc doc, out PaletteItemDoc prevDoc)
		{
			PaletteItemDoc ret = new PaletteItemDoc();
			if (GetPrevChild(doc, ret))
			{
				prevDoc = ret;
				return true;
			}
			prevDoc = null;
			return false;
		}
		public bool GetPrev(ref PaletteItemDoc doc)
		{
			// Steps the caller's variable back in place; at the start of the list it is set to
			// null.
			return this.GetPrev(doc,out doc);
		}

		/// <summary>
		/// Gets index of the specified item
		/// </summary>
		/// <param name="doc">the item to find</param>
		/// <returns>the index of the item, or -1 if not found</returns>
		public int GetPosition(PaletteItemDoc doc)			{return GetChildPos(doc);}

		/// <summary>
		/// Gets the number of items in the list
		/// </summary>
		public int Count									{get{return GetChildCount();}}

		/// <summary>
		/// Gets an enumerator for this list
		/// </summary>
		/// <returns>an enumerator</returns>
		public IEnumerator GetEnumerator(){return new XactDocGetFirstNextEnumerator<PaletteItemDoc>(this);}

		/// <summary>
		/// Gets the nth item in the list
		/// </summary>
		public PaletteItemDoc this[int n]
		{
			get
			{
				// Returns null instead of throwing when n is outside the list.
				PaletteItemDoc ret = new PaletteItemDoc();
				if (GetNthChild(n, ret))
					return ret;
				else
					return null;
			}
		}
	}

	/// <summary>
	/// Describes a phase
	/// </summary>
	public class PhaseDoc : XactDoc
	{
		// XML tags
		static private readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PHASE");
		static private readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		static private readonly XMLTag ATTR_HAS_REMOVE = XMLTagStrings.GetTag("hrm");
		// const strings
		private const string ID_PREFIX = "PHS";

		public PhaseDoc() : base(TAG_ID){}
		public PhaseDoc(PhaseDoc peer) : base(peer){}
		public PhaseDoc(XactDoc parent) : base(parent, TAG_ID){}

		protected override XMLTag EleTag {get {return TAG_ID;}}

		public void Assign(PhaseDoc peer){base.Assign(peer);}

		/// <summary>
		/// Drops the cached child wrapper so the next access rebuilds it against the current
		/// element.
		/// </summary>
		protected override void DestroySubElements(){_paletteItems = null;}

		private PaletteItemsDoc _paletteItems = null;

		/// <summary>
		/// Gets the list of palette items for this phase
		/// </summary>
		public PaletteItemsDoc PaletteItems 
		{	
			// The wrapper is created lazily on first access and reused afterwards.
			get{if (_paletteItems == null) _paletteItems = new PaletteItemsDoc(this); return _paletteItems;} 
			// Copies the content of value into this phase's own list instead of keeping a
			// reference to value.
			set{if (_paletteItems == null) _paletteItems = new PaletteItemsDoc(this); _paletteItems.Assign(value);} 
		}

		/// <summary>
		/// The PPG-8 code
		/// </summary>
		public string ID{get{return ReadIDAttributeString(IDPrefix);} set{WriteIDAttribute(IDPrefix, value);}}

		/// <summary>
		/// The description
		/// </summary>
		public string Desc{get{return ReadString(ATTR_DESC);} set{Write(ATTR_DESC, value);}}

		/// <summary>
		/// Indicates whether or not this code has a Remove version
		/// </summary>
		public bool HasRemove{get{return ReadBool(ATTR_HAS_REMOVE);} set{Write(ATTR_HAS_REMOVE, value);}}

		#region static functions
		static public string IDPrefix{get{return ID_PREFIX;}}
		#endregion
	}

	/// <summary>
	/// Contains Phase docs
	/// </summary>
	public class PhasesDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<PhaseDoc>
	{		
		// XML tags
		static private readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PHASES");

		public PhasesDoc() : base(TAG_ID){}
		public PhasesDoc(PhasesDoc peer) : base(peer){}
		public PhasesDoc(XactDoc parent) : base(parent, TAG_ID){}

		protected override XMLTag EleTag {get {return TAG_ID;}}

		public void Assign(PhasesDoc peer){base.Assign(peer);}

		/// <summary>
		/// Adds a Phase doc to the end of the list
		/// </summary>
		/// <param name="phaseDoc">the item to add</param>
		public void Add(PhaseDoc phaseDoc){AppendChild(phaseDoc);}

		/// <summary>
		/// Gets the item with the matching ID
		/// </summary>
		/// <param name="id">the ID of the phase</param>
		/// <param name="doc">the document if found, null otherwise</param>
		/// <returns>true if found, false otherwise in which case doc is null</returns>
		public bool Get(string id, out PhaseDoc doc)
		{
			string pref = PhaseDoc.IDPrefix + id;
			doc = new PhaseDoc();
			return GetDocFromID(pref, doc);
		}

		/// <summary>
		/// Gets the first item in the list
		/// </summary>
		/// <param name="doc">the first item, or null if there aren't any</param>
		/// <returns>true if there is an item, false otherwise</returns>
		public bool GetFirst(out PhaseDoc doc)
		{
			PhaseDoc ret = new PhaseDoc();
			if (GetFirstChild(ret))
			{
				doc = ret;
				return true;
			}
			doc = null;
			return false;
		}

		/// <summary>
		/// Gets the item after the specified item
		/// </summary>
		/// <param name="doc">the item for which to get the next one</param>
		/// <param name="nextDoc">the next item, or null if there aren't any</param>
		/// <returns>true if there is a next item, false otherwise</returns>
		public bool GetNext(PhaseDoc doc, out PhaseDoc nextDoc)
		{
			PhaseDoc ret = new PhaseDoc();
			if (GetNextChild(doc, ret))
			{
				nextDoc = ret;
				return true;
			}
			nextDoc = null;
			return false;
		}
		public bool GetNext(ref PhaseDoc doc)
		{
			return GetNext(doc,out doc);
		}

		/// <summary>
		/// Gets the item before the specified item
		/// </summary>
		/// <param name="doc">the item for which to get the previous one</param>
		/// <param name="prevDoc">the previous item, or null if there aren't any</param>
		/// <returns>true if there is a previous item, false otherwise</returns>
		public bool GetPrev(PhaseDoc doc, out PhaseDoc prevDoc)
		{
			PhaseDoc ret = new PhaseDoc();
			if (GetPrevChild(doc, ret))
			{
				prevDoc = ret;
				return true;
			}
			prevDoc = null;
			return false;
		}
		public bool GetPrev(ref PhaseDoc doc)
		{
			return GetPrev(doc,out doc);
		}

		/// <summary>
		/// Gets index of the specified item
		/// </summary>
		/// <param name="doc">the item to find</param>
		/// <returns>the index of the item, or -1 if not found</returns>
		public int GetPosition(PhaseDoc doc)			{return GetChildPos(doc);}

		/// <summary>
		/// Gets the number of items in the list
		/// </summary>
		public int Count									{get{return GetChildCount();}}

		/// <summary>
		/// Gets an enumerator for this list
		/// </summary>
		/// <returns>an enumerator</returns>
		public IEnumerator GetEnumerator(){return new XactDocGetFirstNextEnumerator<PhaseDoc>(this);}
		/// <summary>
		/// Gets the nth item in the list
		/// </summary>
		public PhaseDoc this[int n]
		{
			get
			{
				PhaseDoc ret = new PhaseDoc();
				if (GetNthChild(n, ret))
					return ret;
				else
					return null;
			}
		}


	}

	/// <summary>
	/// Describes a ZENLELIX code
	/// </summary>
	public class ZENLELIXCodeDoc : XactDoc
	{
		// XML tags
		static private readonly XMLTag TAG_ID = XMLTagStrings.GetTag("CSICODE");
		static private readonly XMLTag ATTR_HAS_REMOVE = XMLTagStrings.GetTag("hrm");
		// const strings
		private const string ID_PREFIX = "ZENLELIX";

		public ZENLELIXCodeDoc() : base(TAG_ID){}
		public ZENLELIXCodeDoc(ZENLELIXCodeDoc peer) : base(peer){}
		public ZENLELIXCodeDoc(XactDoc parent) : base(parent, TAG_ID){}

		protected override XMLTag EleTag {get {return TAG_ID;}}

		public void Assign(ZENLELIXCodeDoc peer){base.Assign(peer);}

		protected override void DestroySubElements(){_phases = null;}

		private PhasesDoc _phases = null;

		/// <summary>
		/// Gets the list of phases for this code
		/// </summary>
		public PhasesDoc Phases 
		{	
			get{if (_phases == null) _phases = new PhasesDoc(this); return _phases;} 
			set{if (_phases == null) _phases = new PhasesDoc(this); _phases.Assign(value);} 
		}
		/// <summary>
		/// The ZENLELIX Code
		/// </summary>
		public string ID{get{return ReadIDAttributeString(IDPrefix);} set{WriteIDAttribute(IDPrefix, value);}}

		/// <summary>
		/// Indicates whether this code has a Remove version
		/// </summary>
		public bool HasRemove{get{return ReadBool(ATTR_HAS_REMOVE);} set{Write(ATTR_HAS_REMOVE, value);}}

		#region static functions
		static public string IDPrefix{get{return ID_PREFIX;}}
		#endregion
	}

	/// <summary>
	/// Contains ZENLELIX Code docs
	/// </summary>
	public class ZENLELIXCodesDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<ZENLELIXCodeDoc>
	{		
		// XML tags
		static private readonly XMLTag TAG_ID = XMLTagStrings.GetTag("CSICODES");

		public ZENLELIXCodesDoc() : base(TAG_ID){}
		public ZENLELIXCodesDoc(ZENLELIXCodesDoc peer) : base(peer){}
		public ZENLELIXCodesDoc(XactDoc parent) : base(parent, TAG_ID){}

		protected override XMLTag EleTag {get {return TAG_ID;}}

		public void Assign(ZENLELIXCodesDoc peer){base.Assign(peer);}

		/// <summary>
		/// Adds a ZENLELIX code doc to the end of the list
		/// </summary>
		/// <param name="zenlelixDoc">the item to add</param>
		public void Add(ZENLELIXCodeDoc zenlelixDoc){AppendChild(zenlelixDoc);}

		/// <summary>
		/// Gets the item with the matching ID
		/// </summary>
		/// <param name="id">the ID of the ZENLELIX code</param>
		/// <param name="doc">the document if found, null otherwise</param>
		/// <returns>true if found, false otherwise in which case doc is null</returns>
		public bool Get(int id, out ZENLELIXCodeDoc doc)
		{
			string str =  "";
			// Single-digit codes are zero-padded to two digits, e.g. 5 is looked up as "05" and 12
			// as "12".
			if (id < 10)
				str += "0";
			str += id.ToString();

			return Get(str, out doc);
		}
		public bool Get(string id, out ZENLELIXCodeDoc doc)
		{
			string pref = ZENLELIXCodeDoc.IDPrefix + id;
			doc = new ZENLELIXCodeDoc();
			return GetDocFromID(pref, doc);
		}

		/// <summary>
		/// Gets the first item in the list
		/// </summary>
		/// <param name="doc">the first item, or null if there aren't any</param>
		/// <returns>true if there is an item, false otherwise</returns>
		public bool GetFirst(out ZENLELIXCodeDoc doc)
		{
			ZENLELIXCodeDoc ret = new ZENLELIXCodeDoc();
			if (GetFirstChild(ret))
			{
				doc = ret;
				return true;
			}
			doc = null;
			return false;
		}

		/// <summary>
		/// Gets the item after the specified item
		/// </summary>
		/// <param name="doc">the item for which to get the next one</param>
		/// <param name="nextDoc">the next item, or null if there aren't any</param>
		/// <returns>true if there is a next item, false otherwise</returns>
		public bool GetNext(ZENLELIXCodeDoc doc, out ZENLELIXCodeDoc nextDoc)
		{
			ZENLELIXCodeDoc ret = new ZENLELIXCodeDoc();
			if (GetNextChild(doc, ret))
			{
				nextDoc = ret;
				return true;
			}
			nextDoc = null;
			return false;
		}
		public bool GetNext(ref ZENLELIXCodeDoc doc)
		{
			return GetNext(doc,out doc);
		}

		/// <summary>
		/// Gets the item before the specified item
		/// </summary>
		/// <param name="doc">the item for which to get the previous one</param>
		/// <param name="prevDoc">the previous item, or null if there aren't any</param>
		/// <returns>true if there is a previous item, false otherwise</returns>
		public bool GetPrev(ZENLELIXCodeDoc doc, out ZENLELIXCodeDoc prevDoc)
		{
			ZENLELIXCodeDoc ret = new ZENLELIXCodeDoc();
			if (GetPrevChild(doc, ret))
			{
				prevDoc = ret;
				return true;
			}
			prevDoc = null;
			return false;
		}
		public bool GetPrev(ref ZENLELIXCodeDoc doc)
		{
			return GetPrev(doc,out doc);
		}

		/// <summary>
		/// Gets index of the specified item
		/// </summary>
		/// <param name="doc">the item to find</param>
		/// <returns>the index of the item, or -1 if not found</returns>
		public int GetPosition(ZENLELIXCodeDoc doc)			{return GetChildPos(doc);}

		/// <summary>
		/// Gets the number of items in the list
		/// </summary>
		public int Count									{get{return GetChildCount();}}

		/// <summary>
		/// Gets an enumerator for this list
		/// </summary>
		/// <returns>an enumerator</returns>
		public IEnumerator GetEnumerator(){return new XactDocGetFirstNextEnumerator<ZENLELIXCodeDoc>(this);}
		/// <summary>
		/// Gets the nth item in the list
		/// </summary>
		public ZENLELIXCodeDoc this[int n]
		{
			get
			{
				ZENLELIXCodeDoc ret = new ZENLELIXCodeDoc();
				if (GetNthChild(n, ret))
					return ret;
				else
					return null;
			}
		}
	}

	/// <summary>
	/// Describes a palette
	/// </summary>
	[Serializable]
	public class PaletteDoc : XactDoc, ISerializable
	{
		// XML tags
		static private readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PALETTE_DATA");
		static private readonly XMLTag ATTR_IS_CATEGORY = XMLTagStrings.GetTag("isCat");
		static private readonly XMLTag ATTR_STRUCTURAL_ONLY = XMLTagStrings.GetTag("structuralOnly");
		static private readonly XMLTag ATTR_CONTENTS_ONLY = XMLTagStrings.GetTag("contentsOnly");

		public PaletteDoc() : base(TAG_ID){}
		public PaletteDoc(PaletteDoc peer) : base(peer){}
		public PaletteDoc(XactDoc parent) : base(parent, TAG_ID){}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		protected override XMLTag EleTag {get {return TAG_ID;}}

		public void Assign(PaletteDoc peer){base.Assign(peer);}

		/// <summary>
		/// Clears the cached code list so it is rebuilt for the current element on next access.
		/// </summary>
		protected override void DestroySubElements(){_zenlelixCodes = null;}

		private ZENLELIXCodesDoc _zenlelixCodes = null;

		/// <summary>
		/// Determines whether the PL-8 code list is a category code, or a structural/contents code
		/// </summary>
		public bool IsCategory{get{return ReadBool(ATTR_IS_CATEGORY);} set{Write(ATTR_IS_CATEGORY, value);}}
		/// <summary>
		/// Determines whether the PL-8 code list contains structural or contents codes
		/// </summary>
		public bool StructuralOnly{get{return ReadBool(ATTR_STRUCTURAL_ONLY);} set{Write(ATTR_STRUCTURAL_ONLY, value);}}
		/// <summary>
		/// Determines whether the PL-8 code list contains structural or contents codes
		/// </summary>
		public bool ContentsOnly{get{return ReadBool(ATTR_CONTENTS_ONLY);} set{Write(ATTR_CONTENTS_ONLY, value);}}

		public ZENLELIXCodesDoc ZENLELIXCodes 
		{	
			get{if (_zenlelixCodes == null) _zenlelixCodes = new ZENLELIXCodesDoc(this); return _zenlelixCodes;} 
			// Assigns by copying into the palette's own list, so value remains independent of this
			// palette.
			set{if (_zenlelixCodes == null) _zenlelixCodes = new ZENLELIXCodesDoc(this); _zenlelixCodes.Assign(value);} 
		}
	}
}
