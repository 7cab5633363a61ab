/*
 * Keeps a list of transfer item entries as child XML elements under an ITEMS tag, and holds the
 * attributes of one activity element as typed fields. TransferItemsDoc walks its children by
 * filling temporary TransferItemDoc wrappers made with the int constructor. The Entry methods
 * visit every direct child. The Item methods pass over header children (non-empty HeaderName)
 * whose Items list is empty, and at the end of a nested list they continue after the parent item
 * in the parent's container. Lookup, removal and both counts are built on these two walks.
 * TransferItemActivityCache reads each attribute into a field in Load, records edits through
 * setters that call SetChanged only when a value differs, and writes them back in Save; a new
 * attribute needs a tag, a field, and entries in Load, Save, Clone and Compare.
 */
using Core.Data;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.Transfer
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class TransferItemsDoc: XactDoc
    {
        /// <summary>
        /// Tag name of the container element; the parameterless and parent constructors pass it to
        /// the base, and EleTag reports it.
        /// </summary>
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ITEMS");

        /// <summary>
        /// Creates a container tagged ITEMS with no parent document given.
        /// </summary>
        internal TransferItemsDoc() : base(TAG_ID)
        {
        }

        /// <summary>
        /// Builds on an existing container through the XactDoc peer constructor; what is shared or
        /// copied from the peer is decided there.
        /// </summary>
        internal TransferItemsDoc(TransferItemsDoc peer) : base(peer)
        {
        }

        /// <summary>
        /// Creates the container under the given parent document, tagged ITEMS.
        /// </summary>
        internal TransferItemsDoc(XactDoc parent) : base(parent, TAG_ID)
        {
        }

        // Used internally only for making temporary objects used by GetFirstXXX methods.
        internal TransferItemsDoc(int empty) : base(0)
        {
        }

        /// <summary>
        /// Reports the same ITEMS tag the constructors use, so the base class sees one tag for this
        /// type.
        /// </summary>
        protected override XMLTag EleTag
        {
            get
            {
                return TAG_ID;
            }
        }

        /// <summary>
        /// Copies an item from another container into this one: a new TransferItemDoc is built from
        /// the source, appended to the end of this list, and only then given the source's connected
        /// data.
        /// </summary>
        public void AddFromOtherContainer(TransferItemDoc trItemDoc)
        {
            TransferItemDoc newItem = new TransferItemDoc(trItemDoc);
            Add(newItem);
            // Runs after Add, so the connected data is attached to an item that is already part of
            // this list.
            newItem.AddConnectedData(trItemDoc);
        }

        // Internal: outsiders should call AddFromOtherContainer
        internal void Add(TransferItemDoc newItem)
        {
            AppendChild(newItem); // appends onto end of list
        }

        /// <summary>
        /// Removes every child element of this container, headers and items alike.
        /// </summary>
        public void RemoveAll()
        {
            RemoveAllChildren();
        }

        /// <summary>
        /// Removes only the first direct child whose RefItemID equals itemID and whose Act matches;
        /// a null or empty act matches any Act. For example, with children (5,"A") and (5,"B"), act
        /// "B" removes the second child and act null removes the first. Returns false for an empty
        /// list or when nothing matches.
        /// </summary>
        public bool RemoveByItemRefIDAndAct(int itemID, string act)
        {
            TransferItemDoc child;
            // Walks direct children only, headers included, through the Entry methods; items
            // nested under headers are not searched.
            if (GetFirstEntry(out child))
            {
                do
                {
                    // The ID is tested first, so the act rule only decides among children that
                    // already have the right RefItemID.
                    if (child.RefItemID == itemID)
                    {
                        if (string.IsNullOrEmpty(act) || child.Act == act)
                        {
                            // Returning right after removal means the loop never steps onward from
                            // a child that is no longer in the list.
                            RemoveChild(child, null);
                            return true;
                        }
                    }
                }
                while (GetNextEntry(ref child));
            }

            return false;
        }


        //
        // GetXYZ Methods
        //

        public bool GetFirstEntry(out TransferItemDoc doc)
        {
            // A fresh wrapper made with the int constructor, which GetFirstChild fills in when the
            // container has a first child.
            TransferItemDoc child = new TransferItemDoc(0);
            if (GetFirstChild(child))
            {
                doc = child;
                return true;
            }
            doc = null;
            return false;
        }

        /// <summary>
        /// Moves from doc to its next sibling. The result goes into a new wrapper rather than into
        /// doc; at the end of the list nextDoc is null and false is returned.
        /// </summary>
        public bool GetNextEntry(TransferItemDoc doc, out TransferItemDoc nextDoc)
        {
            TransferItemDoc child = new TransferItemDoc(0);
            if (GetNextChild(doc, child))
            {
                nextDoc = child;
                return true;
            }
            nextDoc = null;
            return false;
        }

        /// <summary>
        /// 'Overcompatible with the class CDataElement
        /// </summary>
        public bool GetNextEntry(ref TransferItemDoc doc)
        {
            // Passing doc both by value and as out is valid: the value is read before the out
            // write, so doc becomes the next sibling, or null at the end, which also ends the
            // do-while loops in this class.
            return GetNextEntry(doc, out doc);
        }

        /// <summary>
        /// Finds the first direct child with RefItemID equal to itemID and, unless act is null or
        /// empty, a matching Act. On failure doc is null, because GetFirstEntry and the final
        /// GetNextEntry both set it to null.
        /// </summary>
        public bool GetByItemRefIDAndAct(int itemID, string act, out TransferItemDoc doc)
        {
            if (GetFirstEntry(out doc))
            {
                do
                {
                    if (doc.RefItemID == itemID)
                    {
                        if (string.IsNullOrEmpty(act) || doc.Act == act)
                        {
                            return true;
                        }
                    }
                }
                while (GetNextEntry(ref doc));
            }
            return false;
        }

        // Return true if Doc is either a proper entry, or a horizontal scaler.
        internal bool TestForItemAndTryNext(ref TransferItemDoc doc)
        {
            // Advances doc in place past header children. A header whose Items list exists and has
            // a first item is accepted and returned itself, not its nested items; a header with
            // null or empty Items is skipped. Any non-header child ends the loop at once. Example:
            // siblings H1 (no items), H2 (one item), X yield H2.
            while (!string.IsNullOrEmpty(doc.HeaderName))
            {
                TransferItemDoc firstItem;
                // GetFirstItem on the nested list applies this same test, so a header holding only
                // empty headers is skipped as well. Otherwise GetNextChild(doc, doc) rebinds the
                // same wrapper to the next sibling.
                if ((doc.Items != null) && doc.Items.GetFirstItem(out firstItem))
                {
                    return true;
                }
                else if (!GetNextChild(doc, doc))
                {
                    // Every remaining sibling was an empty header, so doc is set to null and false
                    // is returned.
                    doc = null;
                    return false;
                }
            }
            // Reached for a non-header child, which always counts as an item.
            return true;
        }

        /// <summary>
        /// Returns the first child that passes TestForItemAndTryNext. It gives false with doc null
        /// for an empty list or a list holding only empty headers, and unlike GetNextItem it never
        /// climbs to a parent.
        /// </summary>
        public bool GetFirstItem(out TransferItemDoc doc)
        {
            TransferItemDoc child = new TransferItemDoc(0);
            // The && order keeps the header test from running when no first child was bound.
            if (GetFirstChild(child) && TestForItemAndTryNext(ref child))
            {
                doc = child;
                return true;
            }
            doc = null;
            return false;
        }

        /// <summary>
        /// Steps to the next item after doc, first among doc's later siblings using the header
        /// test. If none qualifies, it recurses into the container that holds doc's ParentItem and
        /// continues after that parent. False with nextDoc null comes only when no level above has
        /// a further item.
        /// </summary>
        public bool GetNextItem(TransferItemDoc doc, out TransferItemDoc nextDoc)
        {
            TransferItemDoc child = new TransferItemDoc(0);
            if (GetNextChild(doc, child))
            {
                if (TestForItemAndTryNext(ref child))
                {
                    nextDoc = child;
                    return true;
                }
            }
            // get from parent
            TransferItemDoc parentTrI = doc.ParentItem;
            // A null ParentItem, or a parent not held in any container, ends the search here.
            if (parentTrI != null)
            {
                TransferItemsDoc parentTrIs = parentTrI.ParentItems;
                if (parentTrIs != null)
                {
                    // One recursive call per nesting level climbed, so depth matches how deeply
                    // doc is nested.
                    return parentTrIs.GetNextItem(parentTrI, out nextDoc);
                }
            }
            nextDoc = null;
            return false;
        }

        /// <summary>
        /// 'Overcompatible with the class CDataElement
        /// </summary>
        /// <returns></returns>
        public bool GetNextItem(ref TransferItemDoc doc)
        {
            // Same by-value-and-out pattern as GetNextEntry(ref): doc becomes the next item, or
            // null.
            return GetNextItem(doc, out doc);
        }

        
        /// <summary>
        /// Obtains a count of all items of all types.
        /// </summary>
        public int EntryCount
        {
            get
            {
                // Counts direct children only, so every header is included whether or not it has
                // items, and nested items are not.
                return GetChildCount();
            }
        }

        /// <summary>
        /// Counts what the Item walk visits, so headers without items are left out. Example:
        /// children A, empty header H, header K with items, and B give EntryCount 4 and, when none
        /// has a ParentItem, ItemCount 3. The count is recomputed by a full walk on each read.
        /// </summary>
        public int ItemCount
        {
            get
            {
                int count = 0;
                TransferItemDoc item;
                // Uses GetNextItem, so the climb to parent containers applies to this count too.
                if (GetFirstItem(out item))
                {
                    do
                    {
                        count++;
                    }
                    while (GetNextItem(ref item));
                }
                return count;
            }
        }
    }


    // As of v5.0, this is a wrapper for 'Element,' fool! :-)
    [ClassCertified(NoMonetaryCalculations = true)]
    internal class TransferItemActivityCache : ElementCache
    {
        /// <summary>
        /// XML attribute names for the cached fields; Load reads and Save writes each field under
        /// its tag, so renaming one changes the stored attribute name.
        /// </summary>
        private static readonly XMLTag ATTR_ACT = XMLTagStrings.GetTag("act");
        private static readonly XMLTag ATTR_NOT_USED = XMLTagStrings.GetTag("notUsed");
        private static readonly XMLTag ATTR_INHERITED = XMLTagStrings.GetTag("inherited");
        private static readonly XMLTag ATTR_REF_CAT = XMLTagStrings.GetTag("refCat");
        private static readonly XMLTag ATTR_REF_CAT_IS_DEFAULT = XMLTagStrings.GetTag("refCatIsDefault");
        private static readonly XMLTag ATTR_REF_SEL = XMLTagStrings.GetTag("refSel");
        private static readonly XMLTag ATTR_REF_SEL_IS_DEFAULT = XMLTagStrings.GetTag("refSelIsDefault");
        private static readonly XMLTag ATTR_REF_ACT = XMLTagStrings.GetTag("refAct");
        private static readonly XMLTag ATTR_REF_ACT_IS_DEFAULT = XMLTagStrings.GetTag("refActIsDefault");
        private static readonly XMLTag ATTR_PHASE = XMLTagStrings.GetTag("phase");
        private static readonly XMLTag ATTR_PHASE_IS_DEFAULT = XMLTagStrings.GetTag("phaseIsDefault");
        private static readonly XMLTag ATTR_DEFN_INCL = XMLTagStrings.GetTag("defnIncl");
        private static readonly XMLTag ATTR_DEFN_EXCL = XMLTagStrings.GetTag("defnExcl");
        private static readonly XMLTag ATTR_DEFN_QUALITY = XMLTagStrings.GetTag("defnQual");
        private static readonly XMLTag ATTR_DEFN_REF = XMLTagStrings.GetTag("defnRef");
        private static readonly XMLTag ATTR_DEFN_GREEN = XMLTagStrings.GetTag("defnGreen");
        private static readonly XMLTag ATTR_DEFN_NOTES = XMLTagStrings.GetTag("defnNotes");
        private static readonly XMLTag ATTR_MAT_CS = XMLTagStrings.GetTag("matCS");
        private static readonly XMLTag ATTR_MAT_NCS = XMLTagStrings.GetTag("matNCS");
        private static readonly XMLTag ATTR_LAB_BASE = XMLTagStrings.GetTag("labBase");
        private static readonly XMLTag ATTR_LAB_MARKUP = XMLTagStrings.GetTag("labMarkup");
        private static readonly XMLTag ATTR_LAB_BURDEN = XMLTagStrings.GetTag("labBurden");
        /// <summary>
        /// Equipment decimal attribute.
        /// </summary>
        private static readonly XMLTag ATTR_EQU = XMLTagStrings.GetTag("equ");

        /// <summary>
        /// Market/Floor condition decimal attribute.
        /// </summary>
        private static readonly XMLTag ATTR_MKT = XMLTagStrings.GetTag("mkt");

        /// <summary>
        /// Homeowner/User adjustment decimal attribute.
        /// </summary>
        private static readonly XMLTag ATTR_HO_ADJ = XMLTagStrings.GetTag("hoAdj");
        private static readonly XMLTag ATTR_UNIT_PRICE_MODIFIED = XMLTagStrings.GetTag("unitPriceModified");
        private static readonly XMLTag ATTR_SOFT_COSTS_MODIFIED = XMLTagStrings.GetTag("softCostsModified");
        private static readonly XMLTag ATTR_TRADE_MODIFIED = XMLTagStrings.GetTag("tradeModified");
        private static readonly XMLTag ATTR_TAGS = XMLTagStrings.GetTag("tags");

        /// <summary>
        /// One field per attribute. String fields may hold null; the public getters, except Tags,
        /// turn null into an empty string.
        /// </summary>
        private string _act;
        private bool _notUsed;
        private bool _inherited;
        private string _refCat;
        private bool _refCatIsDefault;
        private string _refSel;
        private bool _refSelIsDefault;
        private string _refAct;
        private bool _refActIsDefault;
        private int _phase;
        private bool _phaseIsDefault;
        private string _definitionIncluded;
        private string _definitionExcluded;
        private string _definitionQuality;
        private string _definitionReference;
        private string _definitionGreen;
        private string _definitionNotes;
        private double _matCS;
        private double _matNCS;
        private double _labBase;
        private double _labMarkup;
        private double _labBurden;
        private double _equipment;
        private double _marketConditions;
        private double _homeownerAdjustment;
        private bool _unitPriceModified;
        private bool _softCostsModified;
        private bool _tradeModified;
        private string _tags;

        /// <summary>
        /// Binds the cache to the element of the given activity document; the fields keep their
        /// defaults until Load runs.
        /// </summary>
        public TransferItemActivityCache([NotNull] TransferItemActivityDoc doc) :
            base(doc.Element)
        {
        }

        /// <summary>
        /// Only Clone uses this constructor; the copy takes all its field values from Clone's
        /// object initializer.
        /// </summary>
        private TransferItemActivityCache()
        {
        }

        /// <summary>
        /// Every setter in this class follows one rule: SetChanged is called only when the new
        /// value differs from the stored field.
        /// </summary>
        public string Act
        {
            set
            {
                // Strings compare by value, so setting "x" twice records one change, while setting
                // "" on a null field does record a change even though the getter already returned
                // "".
                if (_act != value)
                {
                    _act = value;
                    SetChanged();
                }
            }
            get
            {
                // Null is reported as an empty string; the field itself stays null until it is
                // set.
                return (_act ?? string.Empty);
            }
        }

        public bool NotUsed
        {
            set
            {
                if (_notUsed != value)
                {
                    _notUsed = value;
                    SetChanged();
                }
            }
            get
            {
                return _notUsed;
            }
        }

        public bool Inherited
        {
            set
            {
                if (_inherited != value)
                {
                    _inherited = value;
                    SetChanged();
                }
            }
            get
            {
                return _inherited;
            }
        }

        public string ReferenceCat
        {
            set
            {
                if (_refCat != value)
                {
                    _refCat = value;
                    SetChanged();
                }
            }
            get
            {
                return _refCat ?? string.Empty;
            }
        }

        public bool ReferenceCatIsDefault
        {
            set
            {
                if (_refCatIsDefault != value)
                {
                    _refCatIsDefault = value;
                    SetChanged();
                }
            }
            get
            {
                return _refCatIsDefault;
            }
        }

        public string ReferenceSel
        {
            set
            {
                if (_refSel != value)
                {
                    _refSel = value;
                    SetChanged();
                }
            }
            get
            {
                return _refSel ?? string.Empty;
            }
        }

        public bool ReferenceSelIsDefault
        {
            set
            {
                if (_refSelIsDefault != value)
                {
                    _refSelIsDefault = value;
                    SetChanged();
                }
            }
            get
            {
                return _refSelIsDefault;
            }
        }

        public string ReferenceAct
        {
            set
            {
                if (_refAct != value)
                {
                    _refAct = value;
                    SetChanged();
                }
            }
            get
            {
                return _refAct ?? string.Empty;
            }
        }

        public bool ReferenceActIsDefault
        {
            set
            {
                if (_refActIsDefault != value)
                {
                    _refActIsDefault = value;
                    SetChanged();
                }
            }
            get
            {
                return _refActIsDefault;
            }
        }

        /// <summary>
        /// Read and written as an int attribute; PhaseIsDefault is a separate flag and is not
        /// touched when PhaseID changes.
        /// </summary>
        public int PhaseID
        {
            set
            {
                if (_phase != value)
                {
                    _phase = value;
                    SetChanged();
                }
            }
            get
            {
                return _phase;
            }
        }

        public bool PhaseIsDefault
        {
            get
            {
                return _phaseIsDefault;
            }
            set
            {
                if (_phaseIsDefault != value)
                {
                    _phaseIsDefault = value;
                    SetChanged();
                }
            }
        }

        public string DefinitionIncluded
        {
            set
            {
                if (_definitionIncluded != value)
                {
                    _definitionIncluded = value;
                    SetChanged();
                }
            }
            get
            {
                return _definitionIncluded ?? string.Empty;
            }
        }

        public string DefinitionExcluded
        {
            set
            {
                if (_definitionExcluded != value)
                {
                    _definitionExcluded = value;
                    SetChanged();
                }
            }
            get
            {
                return (_definitionExcluded ?? string.Empty);
            }
        }

        public string DefinitionQuality
        {
            set
            {
                if (_definitionQuality != value)
                {
                    _definitionQuality = value;
                    SetChanged();
                }
            }
            get
            {
                return (_definitionQuality ?? string.Empty);
            }
        }

        public string DefinitionReference
        {
            set
            {
                if (_definitionReference != value)
                {
                    _definitionReference = value;
                    SetChanged();
                }
            }
            get
            {
                return (_definitionReference ?? string.Empty);
            }
        }

        public string DefinitionGreen
        {
            set
            {
                if (_definitionGreen != value)
                {
                    _definitionGreen = value;
                    SetChanged();
                }
            }
            get
            {
                return (_definitionGreen ?? string.Empty);
            }
        }

        public string DefinitionNotes
        {
            set
            {
                if (_definitionNotes != value)
                {
                    _definitionNotes = value;
                    SetChanged();
                }
            }
            get
            {
                return (_definitionNotes ?? string.Empty);
            }
        }

        public double MatCS
        {
            set
            {
                // Double setters compare with !=, so assigning NaN always calls SetChanged, since
                // NaN never equals itself; Compare likewise treats a cache holding NaN as
                // different from its copy.
                if (_matCS != value)
                {
                    _matCS = value;
                    SetChanged();
                }
            }
            get
            {
                return _matCS;
            }
        }

        public double MatNCS
        {
            set
            {
                if (_matNCS != value)
                {
                    _matNCS = value;
                    SetChanged();
                }
            }
            get
            {
                return _matNCS;
            }
        }

        public double LabBase
        {
            get
            {
                return _labBase;
            }
            set
            {
                if (_labBase != value)
                {
                    _labBase = value;
                    SetChanged();
                }
            }
        }

        public double LabMarkup
        {
            set
            {
                if (_labMarkup != value)
                {
                    _labMarkup = value;
                    SetChanged();
                }
            }
            get
            {
                return _labMarkup;
            }
        }

        public double LabBurden
        {
            set
            {
                if (_labBurden != value)
                {
                    _labBurden = value;
                    SetChanged();
                }
            }
            get
            {
                return _labBurden;
            }
        }

        public double Equipment
        {
            set
            {
                if (_equipment != value)
                {
                    _equipment = value;
                    SetChanged();
                }
            }
            get
            {
                return _equipment;
            }
        }

        public double MarketConditions
        {
            set
            {
                if (_marketConditions != value)
                {
                    _marketConditions = value;
                    SetChanged();
                }
            }
            get
            {
                return _marketConditions;
            }
        }

        public double HomeownerAdjustment
        {
            set
            {
                if (_homeownerAdjustment != value)
                {
                    _homeownerAdjustment = value;
                    SetChanged();
                }
            }
            get
            {
                return _homeownerAdjustment;
            }
        }

        /// <summary>
        /// Added in 15.0: Has not been converted from True/False/NULL if it was read from an old Ixrerio.
        /// </summary>
        public bool UnitPriceModified
        {
            set
            {
                if (_unitPriceModified != value)
                {
                    _unitPriceModified = value;
                    SetChanged();
                }
            }
            get
            {
                return _unitPriceModified;
            }
        }

        // Added in 15.0: Has not been converted from True/False/NULL if it was read from an old Ixrerio.
        public bool SoftCostsModified
        {
            set
            {
                if (_softCostsModified != value)
                {
                    _softCostsModified = value;
                    SetChanged();
                }
            }
            get
            {
                return _softCostsModified;
            }
        }

        // Added in 15.0: Has not been converted from True/False/NULL if it was read from an old Ixrerio.
        public bool TradeModified
        {
            set
            {
                if (_tradeModified != value)
                {
                    _tradeModified = value;
                    SetChanged();
                }
            }
            get
            {
                return _tradeModified;
            }
        }

        /// <summary>
        /// Unlike the other string properties, Tags returns the field as stored, so it is null if
        /// null was assigned.
        /// </summary>
        public string Tags
        {
            set
            {
                if (_tags != value)
                {
                    _tags = value;
                    SetChanged();
                }
            }
            get
            {
                return _tags;
            }
        }

        /// <summary>
        /// Fills the fields from the element's attributes. When the element has no attributes at
        /// all, the string fields are set to empty strings instead of being read.
        /// </summary>
        protected override void Load()
        {
            Element ele = Element;
            if (ele.HasAttributes() == false)
            {
                _act = "";
                _refCat = "";
                _refSel = "";
                _refAct = "";
                _definitionIncluded = "";
                _definitionExcluded = "";
                _definitionQuality = "";
                _definitionReference = "";
                _definitionGreen = "";
                _definitionNotes = "";
                _tags = "";
            }
            else
            {
                // With attributes present, each field is read from its own attribute. Most strings
                // use GetAttributeValue, Tags uses GetStringAttribute, and bools, the phase int
                // and the doubles use their typed readers.
                _act =               ele.GetAttributeValue(ATTR_ACT         );
                _notUsed =           ele.GetBoolAttribute (ATTR_NOT_USED    );
                _inherited =         ele.GetBoolAttribute (ATTR_INHERITED   );
                _refCat =            ele.GetAttributeValue(ATTR_REF_CAT     );
                _refCatIsDefault =   ele.GetBoolAttribute (ATTR_REF_CAT_IS_DEFAULT    );
                _refSel =            ele.GetAttributeValue(ATTR_REF_SEL             );
                _refSelIsDefault =   ele.GetBoolAttribute (ATTR_REF_SEL_IS_DEFAULT  );
                _refAct =            ele.GetAttributeValue(ATTR_REF_ACT     );
                _refActIsDefault =   ele.GetBoolAttribute (ATTR_REF_ACT_IS_DEFAULT    );
                _phase =             ele.GetIntAttribute  (ATTR_PHASE       );
                _phaseIsDefault =    ele.GetBoolAttribute (ATTR_PHASE_IS_DEFAULT);
                _definitionIncluded =  ele.GetAttributeValue(ATTR_DEFN_INCL  );
                _definitionExcluded =  ele.GetAttributeValue(ATTR_DEFN_EXCL  );
                _definitionQuality =   ele.GetAttributeValue(ATTR_DEFN_QUALITY  );
                _definitionReference = ele.GetAttributeValue(ATTR_DEFN_REF );
                _definitionGreen =     ele.GetAttributeValue(ATTR_DEFN_GREEN );
                _definitionNotes =     ele.GetAttributeValue(ATTR_DEFN_NOTES );
                _matCS =           ele.GetDoubleAttribute(ATTR_MAT_CS);
                _matNCS =          ele.GetDoubleAttribute(ATTR_MAT_NCS);
                _labBase =         ele.GetDoubleAttribute(ATTR_LAB_BASE);
                _labMarkup =       ele.GetDoubleAttribute(ATTR_LAB_MARKUP);
                _labBurden =       ele.GetDoubleAttribute(ATTR_LAB_BURDEN);
                _equipment =       ele.GetDoubleAttribute(ATTR_EQU);
                _marketConditions = ele.GetDoubleAttribute(ATTR_MKT);
                _homeownerAdjustment = ele.GetDoubleAttribute(ATTR_HO_ADJ);
                _unitPriceModified =   ele.GetBoolAttribute(ATTR_UNIT_PRICE_MODIFIED);
                _softCostsModified =   ele.GetBoolAttribute(ATTR_SOFT_COSTS_MODIFIED);
                _tradeModified =       ele.GetBoolAttribute(ATTR_TRADE_MODIFIED);
                _tags =                ele.GetStringAttribute(ATTR_TAGS);
            }
        }

        /// <summary>
        /// Writes every field as an attribute under the same tags Load reads from, whether or not
        /// its setter recorded a change.
        /// </summary>
        protected override void Save()
        {
            Element ele = Element;
            ele.WriteAttribute(ATTR_ACT        ,  _act );
            ele.WriteAttribute   (ATTR_NOT_USED    , _notUsed    );
            ele.WriteAttribute   (ATTR_INHERITED   , _inherited   );
            ele.WriteAttribute(ATTR_REF_CAT    ,  _refCat );
            ele.WriteAttribute   (ATTR_REF_CAT_IS_DEFAULT   , _refCatIsDefault  );
            ele.WriteAttribute(ATTR_REF_SEL    , _refSel);
            ele.WriteAttribute   (ATTR_REF_SEL_IS_DEFAULT   , _refSelIsDefault  );
            ele.WriteAttribute(ATTR_REF_ACT    , _refAct);
            ele.WriteAttribute   (ATTR_REF_ACT_IS_DEFAULT   , _refActIsDefault  );
            ele.WriteAttribute   (ATTR_PHASE        , _phase       );
            ele.WriteAttribute   (ATTR_PHASE_IS_DEFAULT    , _phaseIsDefault   );
            ele.WriteAttribute   (ATTR_DEFN_INCL     , _definitionIncluded  );
            ele.WriteAttribute   (ATTR_DEFN_EXCL     , _definitionExcluded  );
            ele.WriteAttribute   (ATTR_DEFN_QUALITY   , _definitionQuality   );
            ele.WriteAttribute   (ATTR_DEFN_REF    , _definitionReference );
            ele.WriteAttribute   (ATTR_DEFN_GREEN  , _definitionGreen  );
            ele.WriteAttribute   (ATTR_DEFN_NOTES  , _definitionNotes  );
            // Doubles use WriteAttributeUnrounded, a different writer from the one used for
            // strings, bools and the phase int.
            ele.WriteAttributeUnrounded(ATTR_MAT_CS  , _matCS);
            ele.WriteAttributeUnrounded(ATTR_MAT_NCS  , _matNCS);
            ele.WriteAttributeUnrounded(ATTR_LAB_BASE , _labBase);
            ele.WriteAttributeUnrounded(ATTR_LAB_MARKUP , _labMarkup);
            ele.WriteAttributeUnrounded(ATTR_LAB_BURDEN , _labBurden);
            ele.WriteAttributeUnrounded(ATTR_EQU        , _equipment);
            ele.WriteAttributeUnrounded(ATTR_MKT        , _marketConditions);
            ele.WriteAttributeUnrounded(ATTR_HO_ADJ     , _homeownerAdjustment);
            ele.WriteAttribute(ATTR_UNIT_PRICE_MODIFIED, _unitPriceModified);
            ele.WriteAttribute(ATTR_SOFT_COSTS_MODIFIED, _softCostsModified);
            ele.WriteAttribute(ATTR_TRADE_MODIFIED    , _tradeModified);
            ele.WriteAttribute(ATTR_TAGS, _tags);
        }


        #region ElementCache overrides

        /// <summary>
        /// A field-by-field copy of every cached value; strings are shared by reference, which is
        /// enough because .NET strings are immutable.
        /// </summary>
        protected override ElementCache Clone()
        {
            return new TransferItemActivityCache
                       {
                           _act = _act,
                           _notUsed = _notUsed,
                           _inherited = _inherited,
                           _refCat = _refCat,
                           _refCatIsDefault = _refCatIsDefault,
                           _refSel = _refSel,
                           _refSelIsDefault = _refSelIsDefault,
                           _refAct = _refAct,
                           _refActIsDefault = _refActIsDefault,
                           _phase = _phase,
                           _phaseIsDefault = _phaseIsDefault,
                           _definitionIncluded = _definitionIncluded,
                           _definitionExcluded = _definitionExcluded,
                           _definitionQuality = _definitionQuality,
                           _definitionReference = _definitionReference,
                           _definitionGreen = _definitionGreen,
                           _definitionNotes = _definitionNotes,
                           _matCS = _matCS,
                           _matNCS = _matNCS,
                           _labBase = _labBase,
                           _labMarkup = _labMarkup,
                           _labBurden = _labBurden,
                           _equipment = _equipment,
                           _marketConditions = _marketConditions,
                           _homeownerAdjustment = _homeownerAdjustment,
                           _unitPriceModified = _unitPriceModified,
                           _softCostsModified = _softCostsModified,
                           _tradeModified = _tradeModified,
                           _tags = _tags,
                       };
        }

        /// <summary>
        /// Compares every cached field with the peer's field. The cast throws InvalidCastException
        /// if peer is some other ElementCache type.
        /// </summary>
        protected override bool Compare([NotNull] ElementCache peer)
        {
            TransferItemActivityCache peerCache = (TransferItemActivityCache)peer;
            // Strings compare by value here, and a null field differs from an empty one even
            // though both getters return "".
            return
                (_act == peerCache._act) &&
                (_notUsed == peerCache._notUsed) &&
                (_inherited == peerCache._inherited) &&
                (_refCat == peerCache._refCat) &&
                (_refCatIsDefault == peerCache._refCatIsDefault) &&
                (_refSel == peerCache._refSel) &&
                (_refSelIsDefault == peerCache._refSelIsDefault) &&
                (_refAct == peerCache._refAct) &&
                (_refActIsDefault == peerCache._refActIsDefault) &&
                (_phase == peerCache._phase) &&
                (_phaseIsDefault == peerCache._phaseIsDefault) &&
                (_definitionIncluded == peerCache._definitionIncluded) &&
                (_definitionExcluded == peerCache._definitionExcluded) &&
                (_definitionQuality == peerCache._definitionQuality) &&
                (_definitionReference == peerCache._definitionReference) &&
                (_definitionGreen == peerCache._definitionGreen) &&
                (_definitionNotes == peerCache._definitionNotes) &&
                (_matCS == peerCache._matCS) &&
                (_matNCS == peerCache._matNCS) &&
                (_labBase == peerCache._labBase) &&
                (_labMarkup == peerCache._labMarkup) &&
                (_labBurden == peerCache._labBurden) &&
                (_equipment == peerCache._equipment) &&
                (_marketConditions == peerCache._marketConditions) &&
                (_homeownerAdjustment == peerCache._homeownerAdjustment) &&
                (_unitPriceModified == peerCache._unitPriceModified) &&
                (_softCostsModified == peerCache._softCostsModified) &&
                (_tradeModified == peerCache._tradeModified) &&
                (_tags == peerCache._tags);
        }

        #endregion ElementCache overrides
    }
}
