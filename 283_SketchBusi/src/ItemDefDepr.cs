/*
 * Loads item definitions from an XML document into static lists of classes, groups, attributes,
 * activities, line items and dimension sets, and answers lookups on the results. ClassInit runs
 * the load once: it first fills the shared quality and measurement attribute defs, then
 * ReadItemDefs walks each top-level CLASS element. ReadClass and ReadItem recurse through nested
 * CLASS and GROUP elements, and each child copies any value it does not set itself from its
 * parent's item def. After loading, classes drop their item defs and the class and group lists are
 * sorted, so GetItemDefByID and GetItemDefByCode return either group item defs or the shared empty
 * def. Instance methods then read a def's attributes through its parent class, and its activities
 * and option IDs from its own lists.
 */
#region

using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Convert;
using Sketch.Interface.Extras;
using RC = Sketch.Data.Res.RC;
using RS = Sketch.Data.Res.RS;
using ConvItemDef = Sketch.Interface.Convert.ItemDef;


#endregion
namespace Sketch.Busi {
    /// <summary>
    ///     The ItemDef class is a help class for building busiItems - 
    ///     The legacy method was program controlled, all item definitions and defaults 
    ///     were contained in a comprehensive array. With the advent of items.xml, 
    ///     some default properties are now stored in the CD in the form of item.def files. 
    ///     ItemDefs provide a background hierarchy of classes & groups and stores information
    ///     such as minimum, maximum dimensions, icon ID's, etc.  Attribute definitions as well
    ///     as available actitivy definitions are read in and stored as well.
    /// </summary>
    public class ItemDefDepr {
        /// <summary>
        /// Quality levels in the order InitQualityAttrib turns them into options of the quality
        /// attribute, so a position in this list becomes that option's index; each level carries
        /// its RS name and a short marker string.
        /// </summary>
        public static List<ItemQualityDefDepr> qualityDefs = new List<ItemQualityDefDepr> {
            new ItemQualityDefDepr(ItemQualities.QLTY_UNFINISHED, RS.ITEM_QUALITY_UNFINISHED, "--"),
            new ItemQualityDefDepr(ItemQualities.QLTY_STANDARD, RS.STANDARD, "-"),
            new ItemQualityDefDepr(ItemQualities.QLTY_AVERAGE, RS.ITEM_QUALITY_AVERAGE, ""),
            new ItemQualityDefDepr(ItemQualities.QLTY_HIGH, RS.HIGH_DETAIL, "+"),
            new ItemQualityDefDepr(ItemQualities.QLTY_PREMIUM, RS.ITEM_QUALITY_PREMIUM, "++"),
            new ItemQualityDefDepr(ItemQualities.QLTY_DELUXE, RS.ITEM_QUALITY_DELUXE, "+++"),
            new ItemQualityDefDepr(ItemQualities.QLTY_MOBILE_HOME, RS.ITEM_QUALITY_MOBILE_HOME, "M")
        };

        /// <summary>
        /// Every class read, both top-level and nested, is appended here by ReadItemDefs and
        /// ReadClass; the list is sorted once loading ends, and by then each entry's pItemDef has
        /// been set to null.
        /// </summary>
        public static List<ItemClassDefDepr> gblItemClasses = new List<ItemClassDefDepr>();
        /// <summary>
        /// Every GROUP read is appended here; ReadItemDefs sorts the list so GetItemDefByID can
        /// binary search it, and unlike classes, the entries keep their pItemDef.
        /// </summary>
        public static List<ItemClassDefDepr> gblItemGroups = new List<ItemClassDefDepr>();
        /// <summary>
        /// Attribute, activity and line-item definitions are appended here in parse order as they
        /// are created; the per-class and per-activity lists hold references to these same objects.
        /// </summary>
        public static List<ItemAttribDefDepr> gblAttribDefs = new List<ItemAttribDefDepr>();
        public static List<ActivityDefDepr> gblActDefs = new List<ActivityDefDepr>();
        public static List<ActPLItemDefDepr> gblPLItemDefs = new List<ActPLItemDefDepr>();
        /// <summary>
        /// Holds one DimsSetDepr for each explicit dimension attribute; ReadItem hands the set's
        /// dims list to the item by reference, and children that inherit dimensions share that same
        /// list object.
        /// </summary>
        public static List<DimsSetDepr> gblDimSets = new List<DimsSetDepr>();
        /// <summary>
        /// ReadAttrib returns this very object for every quality-typed ATTRIB, so all classes with
        /// a quality attribute share it; InitQualityAttrib fills it during ClassInit.
        /// </summary>
        public static ItemAttribDefDepr qualityAttribDef = new ItemAttribDefDepr();
        public static ItemAttribDefDepr measurementAttribDef = new ItemAttribDefDepr();
        public static List<double> emptyDim = new List<double> {
            -1, // width
            -1, // height
            -1, //depth
            -1
        };

        public static ItemAttribDefDepr emptyAttribDef;
        public static ActivityDefDepr emptyActDef;
        /// <summary>
        /// Set at the start of ClassInit, before anything is read, so later calls do nothing even
        /// when the document was null or reading stopped part way.
        /// </summary>
        public static bool _itemDefsLoaded;
        /// <summary>
        /// Maps item codes to item defs; it stays null until the first GetItemDefByCode call builds
        /// it, and it is never rebuilt afterwards.
        /// </summary>
        public static Dictionary<string, ItemDefDepr> _defs;
#region Fields

        private List<ActivityDefDepr> _actDefs = new List<ActivityDefDepr>();
        private SKT_ATTACH_TYPE _attachType;
        private SKT_ATTACH_QTY _attachQty;
        private bool _cantAttach;
        private bool _cantPaste;
        private List<double> _defDim;
        private string _desc;
        private int _iconID;
        private int _id;
        private List<double> _maxDim;
        private bool _milItem;
        private List<double> _minDim;

        /// <summary>
        /// Holds one entry per attribute of the parent class, by attribute index; values are copied
        /// from the parent item, set by ITEMOPT children and padded with -1 in ReadClass.
        /// </summary>
        private List<int> _optionIDs;

        /// <summary>
        /// These calculation strings are kept as raw attribute text and are inherited from the
        /// parent item like the other fields in ReadItem.
        /// </summary>
        private string _grpCalc;
        private string _grpCalcUi;
        private string _grpCalcRemove;
        private string _grpCalcUiRemove;

        /// <summary>
        ///     item calculation as refactored
        /// </summary>
        private string _dimCalc;

        /// <summary>
        /// Parent class of this def, set by ReadClass before ReadItem runs, so inheritance, ITEMOPT
        /// name lookups and the attribute getters all go through it; it is null for top-level
        /// classes and for emptyDef.
        /// </summary>
        private ItemClassDefDepr _pClassDef;

        private bool _showInPalette;
        private int _symbolID;
        private SKT_ITEM_USAGE _usage;
        private string _code;
        /// <summary>
        /// Shared placeholder that the static lookups return for ID 0, for IDs and codes that are
        /// not found, so callers get a constructed default def instead of null.
        /// </summary>
        private static ItemDefDepr emptyDef = new ItemDefDepr();

        /// <summary>
        /// XML attribute names read by ReadItem, ReadAttrib, ReadActivity, ReadPLItem and
        /// ReadClass; some of those reads use the ConvItemDef constants instead of these.
        /// </summary>
        public static readonly string ATTR_SKT_FN_ID = "id";
        public static readonly string ATTR_UINAME = "uiName";
        public static readonly string ATTR_ISFEATURE = "isFeature";
        public static readonly string ATTR_SKT_FN_OVERRIDE_ALG = "overrideAlg";
        public static readonly string ATTR_RULE = "rule";
        public static readonly string ATTR_SKT_FN_UNITS = "units";
        public static readonly string ATTR_SKT_FN_SKETCHCALC = "sketchCalc";
        public static readonly string ATTR_DIMTYPE = "dimType";
        public static readonly string ATTR_DESC = "desc";
        public static readonly string ATTR_CODE = "code";
        public static readonly string ATTR_DEF_DIMENSIONS = "defDim";
        public static readonly string ATTR_MIN_DIMENSIONS = "minDim";
        public static readonly string ATTR_MAX_DIMENSIONS = "maxDim";
        public static readonly string ATTR_STDITEMS = "stdItems";
        public static readonly string ATTR_CANTATTACH = "cantAttach";
        public static readonly string ATTR_CANTPASTE = "cantPaste";
        public static readonly string ATTR_SKT_FN_SHOWINPALETTE = "showInPalette";
        public static readonly string ATTR_ICONID = "iconID";
        public static readonly string ATTR_SYMBOL_ID = "symbolID";
        public static readonly string ATTR_SKT_FN_PLACT = "plAct";
        public static readonly string ATTR_SKT_FN_PLCODE = "plCode";
        public static readonly string ATTR_SKT_FN_REPLACEPARENT = "replaceParent";
        public static readonly string ATTR_SKT_FN_ACTIVITY_ID = "actID";
        public static readonly string ATTR_NAME = "name";
        public static readonly string ATTR_VALUE = "value";
        public static readonly string ATTR_OPTID = "optID";
        public static readonly string ATTR_DEFAULT_UNITS = "defaultUnits";
        public static readonly string ATTR_RANGE_DECR = "rangeDecr";
        public static readonly string ATTR_RANGE_INCR = "rangeIncr";
        public static readonly string ATTR_MAX_RANGE = "maxRange";
        public static readonly string ATTR_MIN_RANGE = "minRange";
        public static readonly string ATTR_DEFAULT = "default";
        public static readonly string ATTR_SKT_FN_NAME = "name";
        public static readonly string ATTR_USER_PROPERTY = "userProp";
        public static readonly string ATTR_VALUETYPE = "valueType";
        public static readonly string ATTR_SKT_FN_DIMCALC = "dimCalc";
        public static readonly string ATTR_SKT_FN_GRPCALCUIREMOVE = "grpCalcUiRemove";
        public static readonly string ATTR_SKT_FN_GRPCALCREMOVE = "grpCalcRemove";
        public static readonly string ATTR_SKT_FN_GRPCALCUI = "grpCalcUi";
        public static readonly string ATTR_SKT_FN_GRPCALC = "grpCalc";
        public static readonly string ATTR_SKT_FN_USAGE = "usage";
        public static readonly string ATTR_MILITEM = "milItem";
        public static readonly string ATTR_SKT_FN_GROUP = "group";
        public static readonly string ATTR_SKT_FN_SHOWINFXF = "showInFxF";
#endregion

        /// <summary>
        /// These are the values a def keeps when its element sets nothing and it has no parent:
        /// usage high, shown in the palette, no attach type or quantity, and empty dimension and
        /// option lists.
        /// </summary>
        public ItemDefDepr() {
            _id = 0;
            _pClassDef = null;
            _code = "";
            _desc = "";
            _grpCalc = "";
            _grpCalcUi = "";
            _grpCalcRemove = "";
            _grpCalcUiRemove = "";
            _defDim = emptyDim;
            _minDim = emptyDim;
            _maxDim = emptyDim;
            _attachType = SKT_ATTACH_TYPE.APTYPE_NONE;
            _iconID = 0;
            _symbolID = 0;
            _usage = SKT_ITEM_USAGE.USAGE_HIGH;
            _attachQty = SKT_ATTACH_QTY.APQTY_NONE;
            _cantAttach = false;
            _cantPaste = false;
            _showInPalette = true;
            _milItem = false;
            _defDim = new List<double>(4);
            _minDim = new List<double>(4);
            _maxDim = new List<double>(4);
            _optionIDs = new List<int>();
        }

        /// <summary>
        ///  Gets the number of item attributes.
        /// </summary>
        /// <returns></returns>
        public int GetAttribDefCount() {
            // Attributes belong to the parent class, so a def without a parent class reports zero.
            if (_pClassDef == null) return 0;
            return _pClassDef.attribs.Count;
        }

        /// <summary>
        ///  Gets the item attribute index by mathcing it up with the name supplied.
        /// </summary>
        /// <returns></returns>
        public int LookupAttribDef(string name) {
            // Returns -1 when there is no parent class; otherwise it passes on the parent class's
            // own lookup result, so the index refers to that class's attribs.
            if (_pClassDef == null) return -1;
            return _pClassDef.LookupAttrib(name);
        }

        /// <summary>
        /// The index goes into the parent class's attribs with no range check here; a def without a
        /// parent class gets the shared emptyAttribDef.
        /// </summary>
        public ItemAttribDefDepr GetAttribDef(int index) {
            if (_pClassDef == null) return emptyAttribDef;
            return _pClassDef.attribs[index];
        }

        public int LookupActivityDef(SKT_ACTIVITY_ID actID) {
            // Linear scan that returns the first position with a matching ID; ReadItem replaces an
            // existing entry for the same ID rather than appending a second one.
            for (var a = 0; a < _actDefs.Count; a++) {
                if (_actDefs[a].actID == actID) {
                    return a;
                }
            }
            return -1;
        }

        public void ConvertStrToActDef(ref string actStr, List<ActivityDefDepr> actDefs) {
            // Legacy codes are first replaced by UI names, and through ref the caller's string
            // changes too; any other string is matched as it is. For the combined code, both names
            // are concatenated so the substring test below finds both activities.
            if (actStr.Equals(SktActivity.REMOVE)) {
                actStr = GetStandardActivityUIName((int)SKT_ACTIVITY_ID.ACT_REMOVE);
            } else if (actStr.Equals(SktActivity.REPLACE)) {
                actStr = GetStandardActivityUIName((int)SKT_ACTIVITY_ID.ACT_REPLACE);
            } else if (actStr.Equals(RC.GetStr("R"))) {
                actStr = GetStandardActivityUIName((int)SKT_ACTIVITY_ID.ACT_RESET);
            } else if (actStr.Equals(SktActivity.REMOVE_REPLACE)) {
                actStr = GetStandardActivityUIName((int)SKT_ACTIVITY_ID.ACT_REMOVE) +
                         GetStandardActivityUIName((int)SKT_ACTIVITY_ID.ACT_REPLACE);
            }

            // The output list is cleared and then filled with each of this item's activity defs
            // whose uiName occurs anywhere in actStr, in this item's order; for example, the
            // combined code yields the remove and the replace defs.
            actDefs.Clear();
            for (var a = 0; a < _actDefs.Count; a++) {
                var name = _actDefs[a].uiName;
                if (actStr.IndexOf(name) != -1) {
                    actDefs.Add(_actDefs[a]);
                }
            }

        }

        /// <summary>
        ///  convert static string codes (find these codes in rc.cs) to UINames and thus
        ///  maintain backwards compatibility
        /// </summary>
        /// <param name="actStr"></param>
        /// <param name="actUINames"></param>
        public static void ConvertStrToActUINames(string actStr, List<string> actUINames) {
            // Appends to actUINames without clearing it first; a string matching none of the codes
            // adds nothing, and the combined code adds two names, remove and then replace.
            if (actStr.Equals(SktActivity.REMOVE)) {
                actUINames.Add(GetStandardActivityUIName((int)SKT_ACTIVITY_ID.ACT_REMOVE));
            } else if (actStr.Equals(SktActivity.REPLACE)) {
                actUINames.Add(GetStandardActivityUIName((int)SKT_ACTIVITY_ID.ACT_REPLACE));
            } else if (actStr.Equals(RC.GetStr("R"))) {
                actUINames.Add(
                    GetStandardActivityUIName((int)SKT_ACTIVITY_ID.ACT_RESET));
            } else if (actStr.Equals(SktActivity.REMOVE_REPLACE)) {
                actUINames.Add(GetStandardActivityUIName((int)SKT_ACTIVITY_ID.ACT_REMOVE));
                actUINames.Add(GetStandardActivityUIName((int)SKT_ACTIVITY_ID.ACT_REPLACE));
            }
        }

        /// <summary>
        ///  Gets the item def by its ID.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ItemDefDepr GetItemDefByID(int id) {
            // ID 0 returns the shared empty def without searching.
            if (0 == id) {
                return emptyDef;
            }
            // The probe has only its ID set. BinarySearch uses ItemClassDefDepr's ordering and
            // needs gblItemGroups already sorted by ReadItemDefs; only groups are searched, so a
            // class ID also yields emptyDef.
            var temp = new ItemClassDefDepr();
            temp.id = id;

            var i = gblItemGroups.BinarySearch(temp);
            if (i >= 0) {
                return gblItemGroups[i].pItemDef;
            }
            return emptyDef;
        }

        /// <summary>
        ///  Gets the item def by its Code.
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static ItemDefDepr GetItemDefByCode(string code) {
            // The map is built once from an embedded XML resource and never rebuilt, so ClassInit
            // must have loaded the groups first; a map built earlier would send every code to the
            // empty def.
            if (_defs == null) {
                _defs = new Dictionary<string, ItemDefDepr>();
                ISketchXMLElement xelem = (new SketchXMLDocument(SktRC.GetStreamResource("xml.item_convert.xml"))).DocumentElement.FirstChild;
                while (xelem != null) {
                    var id = xelem.GetAttributeValue(ATTR_SKT_FN_ID);
                    var desc = xelem.GetAttributeValue(ConvItemDef.ATTR_DESC);
                    var group = xelem.GetAttributeValue(ATTR_SKT_FN_GROUP);
                    int groupID;
                    // Elements without an integer group are skipped. Otherwise the group's shared
                    // item def is changed in place: its code and description become this element's
                    // id and desc, and it is stored under that id. A repeated id keeps the last
                    // element.
                    if (!string.IsNullOrEmpty(group) && int.TryParse(group, out groupID)) {
                        var idef = GetItemDefByID(groupID);
                        idef._code = id;
                        idef._desc = desc;
                        _defs[id] = idef;
                    }
                    xelem = xelem.NextSibling;
                }
            }
            // An unknown code falls back to the shared empty def rather than null.
            if (_defs.ContainsKey(code)) {
                return _defs[code];
            }
            return emptyDef;
        }

        /// <summary>
        ///  Gets the quality UI name.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetQualityUIName(int id) {
            // Lookup fills a temporary def for this ID, and the name it sets is returned.
            ItemQualityDefDepr def = new ItemQualityDefDepr();
            def.Lookup(id);
            return def._uiName;
        }

        /// <summary>
        ///  Gets the activity UI name.
        /// </summary>
        /// <param name="actID"></param>
        /// <returns></returns>
        public static string GetStandardActivityUIName(int actID) {
            // ACT_NONE yields null, while any ID without a case here falls through and yields an
            // empty string.
            switch (actID) {
                case (int)SKT_ACTIVITY_ID.ACT_NONE: {
                    return null;
                }
                case (int)SKT_ACTIVITY_ID.ACT_REMOVE: {
                    return RC.GetStr("ACTIVITY_UI_NAME_REMOVE");
                }
                case (int)SKT_ACTIVITY_ID.ACT_REPLACE: {
                    return RC.GetStr("ACTIVITY_UI_NAME_REPLACE");
                }
                case (int)SKT_ACTIVITY_ID.ACT_RESET: {
                    return RC.GetStr("ACTIVITY_UI_NAME_RESET");
                }
                case (int)SKT_ACTIVITY_ID.ACT_PURCHASE: {
                    return RC.GetStr("ACTIVITY_UI_NAME_PURCHASE");
                }
                case (int)SKT_ACTIVITY_ID.ACT_INSTALL: {
                    return RC.GetStr("ACTIVITY_UI_NAME_INSTALL");
                }
                case (int)SKT_ACTIVITY_ID.ACT_FINISH: {
                    return RC.GetStr("FINISH");
                }
                case (int)SKT_ACTIVITY_ID.ACT_CLEAN: {
                    return RC.GetStr("ACTIVITY_UI_NAME_CLEAN");
                }
            }
            return "";
        }

        /// <summary>
        ///  Indicates whether these item defs are loaded
        /// </summary>
        /// <returns></returns>
        public static bool IsItemDefsLoaded() {
            return _itemDefsLoaded;
        }

        /// <summary>
        ///  Class initializer - reads the item def file(s) into memory
        /// </summary>
        public static void ClassInit(ISketchXMLDocument doc) {
            // The quality attribute has to be filled before ReadItemDefs, because ReadAttrib hands
            // out that shared object for quality attributes.
            if (!_itemDefsLoaded) {
                _itemDefsLoaded = true;
                InitQualityAttrib();
                InitMeasurementAttrib();
                ReadItemDefs(doc);
            }
        }

        /// <summary>
        ///  Initializes the quality attribute.
        /// </summary>
        private static void InitQualityAttrib() {
            // Options are appended rather than replaced, so a second run would duplicate them;
            // ClassInit's loaded flag keeps this to a single run.
            if (qualityAttribDef == null) {
                qualityAttribDef = new ItemAttribDefDepr();
            }

            qualityAttribDef.persistName = "Quality";
            qualityAttribDef.uiName = "Quality";
            qualityAttribDef.type = (int)SKT_ATTRIB_TYPE.ATTRIB_QUALITY;
            qualityAttribDef.isFeature = true;
            qualityAttribDef.isUserProperty = false;

            // Adds one option per quality level, in qualityDefs order. The default index is the
            // list position of the level whose ID is 3, so reordering qualityDefs moves the
            // default along with that level.
            for (int a = 0; a < qualityDefs.Count; a++) {
                ItemOptionDefDepr option = new ItemOptionDefDepr();
                option.id = (int)qualityDefs[a]._id;
                option.uiName = qualityDefs[a]._uiName;
                qualityAttribDef.options.Add(option);
                if (option.id == 3) {
                    qualityAttribDef.defaultIndex = a;
                }
            }

            // Every range field is set to -1 and the units to count; the measurement attribute
            // below uses the same values.
            qualityAttribDef.minRange = -1;
            qualityAttribDef.maxRange = -1;
            qualityAttribDef.rangeIncr = -1;
            qualityAttribDef.rangeDecr = -1;
            qualityAttribDef.defaultUnits = (int)SKT_DIM_UNIT.SKT_DIM_COUNT;
        }

        /// <summary>
        ///  Inits the measurement attribute.
        /// </summary>
        private static void InitMeasurementAttrib() {
            if (measurementAttribDef == null) {
                measurementAttribDef = new ItemAttribDefDepr();
            }

            // Unlike the quality attribute, this one is marked as a user property and is given no
            // options.
            measurementAttribDef.persistName = "Measurement";
            measurementAttribDef.uiName = "Measurement";
            measurementAttribDef.type = (int)SKT_ATTRIB_TYPE.ATTRIB_MEASUREMENT;
            measurementAttribDef.isFeature = true;
            measurementAttribDef.isUserProperty = true;
            measurementAttribDef.minRange = -1;
            measurementAttribDef.maxRange = -1;
            measurementAttribDef.rangeIncr = -1;
            measurementAttribDef.rangeDecr = -1;
            measurementAttribDef.defaultUnits = (int)SKT_DIM_UNIT.SKT_DIM_COUNT;
        }

        /// <summary>
        ///  Reads the class item defs.
        /// </summary>
        /// <param name="doc"></param>
        private static void ReadItemDefs(ISketchXMLDocument doc) {
            // A null document loads nothing, yet ClassInit has already set the loaded flag, so
            // nothing is loaded later either.
            if (doc == null) return;
            var elem = doc.DocumentElement.FirstChild;

            while (elem != null) {
                // Only CLASS elements at the top level are read, matched case-insensitively; other
                // top-level elements are skipped.
                if (0 == String.Compare(elem.Name, "CLASS", StringComparison.CurrentCultureIgnoreCase)) {
                    var classDef = new ItemClassDefDepr();
                    //temp item def so that we can read into classDef instead of the global item list
                    classDef.pItemDef = new ItemDefDepr();
                    // A new item def has no parent class, so for a top-level class ReadItem
                    // inherits nothing and the constructor defaults stay.
                    ReadClass(elem, classDef);
                    gblItemClasses.Add(classDef);
                }
                elem = elem.NextSibling;
            }
            // Class item defs act as parents only while reading, and they are dropped here. Groups
            // keep theirs for GetItemDefByID, and nested defs keep their _pClassDef reference.
            for (var a = 0; a < gblItemClasses.Count; a++) {
                gblItemClasses[a].pItemDef = null;
            }
            // Sorting happens only after every nesting level has been appended; GetItemDefByID's
            // binary search depends on this order.
            gblItemClasses.Sort();
            gblItemGroups.Sort();
        }

        /// <summary>
        ///  Reads the class.
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="classDef"></param>
        private static void ReadClass(ISketchXMLElement elem, ItemClassDefDepr classDef) {
            // The item is read with inheritance from the parent class already stored in _pClassDef
            // (null at top level). The class takes its ID from the item, and its uiName from the
            // item's code, which holds the uiName attribute or else the code attribute.
            classDef.pItemDef.ReadItem(elem, classDef.pItemDef._pClassDef);
            classDef.id = classDef.pItemDef._id;
            classDef.uiName = classDef.pItemDef._code;
            var showInFxF = elem.GetAttributeValue(ATTR_SKT_FN_SHOWINFXF);
            // Convert.ToInt32 turns a missing attribute (null) into 0, so showInFxF defaults to
            // false.
            classDef.showInFxF = Convert.ToInt32(showInFxF) != 0;

            // Parent attributes come first and the class's own ATTRIB children are appended after
            // them, so an attribute keeps the same index in every descendant; for example, 3
            // inherited attributes plus one own ATTRIB give 4, with the new one at index 3.
            if (classDef.pItemDef._pClassDef != null) {
                classDef.attribs.AddRange(classDef.pItemDef._pClassDef.attribs);
            }

            var elem2 = elem.FirstChild;
            while (elem2 != null) {
                if (0 == String.Compare(elem2.Name, "ATTRIB", StringComparison.CurrentCultureIgnoreCase)) {
                    var attribDef = ReadAttrib(elem2);
                    classDef.attribs.Add(attribDef);
                }
                elem2 = elem2.NextSibling;
            }

            // Pads the option IDs, already inherited and set by ITEMOPT in ReadItem, with -1 until
            // there is one per attribute, so index i matches attribs[i]; for example, 2 IDs and 4
            // attributes add -1 at 2 and 3. This runs before the children are read, so they
            // inherit the padded list.
            while (classDef.pItemDef._optionIDs.Count < classDef.attribs.Count) {
                classDef.pItemDef._optionIDs.Add(-1);
            }

            // This second pass over the children runs after the attribute list is complete, so
            // nested classes copy the full set and groups resolve ITEMOPT names against all of it.
            elem2 = elem.FirstChild;
            while (elem2 != null) {
                if (0 == String.Compare(elem2.Name, "CLASS", StringComparison.CurrentCultureIgnoreCase) ||
                    0 == String.Compare(elem2.Name, "GROUP", StringComparison.CurrentCultureIgnoreCase)) {
                    var subClassDef = new ItemClassDefDepr();
                    //temp item def so that we can read into subClassDef instead of the global item list
                    subClassDef.pItemDef = new ItemDefDepr();
                    // Linking the parent before reading makes ReadItem inherit from
                    // classDef.pItemDef and lets ITEMOPT names resolve against classDef's
                    // attributes.
                    subClassDef.pItemDef._pClassDef = classDef;

                    if (0 == String.Compare(elem2.Name, "GROUP", StringComparison.CurrentCultureIgnoreCase)) {
                        // ReadGroup reads only the group's own values, its ITEMOPT and its
                        // ACTIVITY children; CLASS, GROUP or ATTRIB elements inside a group are
                        // not read.
                        ReadGroup(elem2, subClassDef);
                        gblItemGroups.Add(subClassDef);
                    } else {
                        ReadClass(elem2, subClassDef);
                        gblItemClasses.Add(subClassDef);
                    }
                }
                elem2 = elem2.NextSibling;
            }
        }

        /// <summary>
        ///  Reads the group.
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="grpDef"></param>
        private static void ReadGroup(ISketchXMLElement elem, ItemClassDefDepr grpDef) {
            // Groups add no attributes of their own; they use the parent class's attributes
            // through _pClassDef, and the group's item def is listed in that class's itemDefs.
            grpDef.pItemDef.ReadItem(elem, grpDef.pItemDef._pClassDef);
            grpDef.id = grpDef.pItemDef._id;
            grpDef.uiName = grpDef.pItemDef._code;
            grpDef.pItemDef._pClassDef.itemDefs.Add(grpDef.pItemDef);
        }

        /// <summary>
        ///  Reads the item from def
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="classDef"></param>
        private void ReadItem(ISketchXMLElement elem, ItemClassDefDepr classDef) {
            int val;
            DimsSetDepr dimsSet;
            // Each property follows the same order: a value on the element wins, else it is copied
            // from classDef.pItemDef, else the constructor default stays. When no integer id is
            // found, _id is left as it is, which is 0 for a new def.
            if (elem.GetIntAttribute(ATTR_SKT_FN_ID, out val)) {
                _id = val;
            }

            // _code takes the uiName attribute when present and otherwise the code attribute;
            // neither is inherited from the parent.
            var attrib = elem.GetAttributeValue(ConvItemDef.ATTR_UINAME);
            if (attrib == null) {
                attrib = elem.GetAttributeValue(ConvItemDef.ATTR_CODE);
            }
            if (attrib != null) {
                _code = attrib;
            }

            // The description, like the code, comes only from this element and is never inherited.
            attrib = elem.GetAttributeValue(ConvItemDef.ATTR_DESC);

            if (attrib != null) {
                _desc = attrib;
            }

            // AttachTypeDef.Lookup maps the attribute text to an attach type, and its result is
            // used as given.
            attrib = elem.GetAttributeValue(ConvItemDef.ATTR_DIMTYPE);
            if (attrib != null) {
                var at = new AttachTypeDef();
                at.Lookup(attrib);
                _attachType = at._atype;
            } else if (classDef != null) {
                _attachType = classDef.pItemDef._attachType;
            }

            attrib = elem.GetAttributeValue(ATTR_SKT_FN_SKETCHCALC);
            if (attrib != null) {
                var qd = new AttachQtyDef();
                qd.Lookup(ref attrib);
                _attachQty = qd.qty;
            } else if (classDef != null) {
                _attachQty = classDef.pItemDef._attachQty;
            }

            // Each explicit dimension list gets its own DimsSetDepr, registered globally, and the
            // item keeps a reference to that set's dims list. An inherited list is the parent's
            // own object, so a change to it shows in every def that inherits it.
            attrib = elem.GetAttributeValue(ConvItemDef.ATTR_DEF_DIMENSIONS);
            if (attrib != null) {
                dimsSet = new DimsSetDepr();
                gblDimSets.Add(dimsSet);
                _defDim = dimsSet.dims;
                ReadDimensions(attrib, _defDim);
            } else if (classDef != null) {
                _defDim = classDef.pItemDef._defDim;
            }

            attrib = elem.GetAttributeValue(ConvItemDef.ATTR_MIN_DIMENSIONS);
            if (attrib != null) {
                dimsSet = new DimsSetDepr();
                gblDimSets.Add(dimsSet);
                _minDim = dimsSet.dims;
                ReadDimensions(attrib, _minDim);
            } else if (classDef != null) {
                _minDim = classDef.pItemDef._minDim;
            }

            attrib = elem.GetAttributeValue(ConvItemDef.ATTR_MAX_DIMENSIONS);
            if (attrib != null) {
                dimsSet = new DimsSetDepr();
                gblDimSets.Add(dimsSet);
                _maxDim = dimsSet.dims;
                ReadDimensions(attrib, _maxDim);
            } else if (classDef != null) {
                _maxDim = classDef.pItemDef._maxDim;
            }

            // These integer flags treat any non-zero value as true.
            if (elem.GetIntAttribute(ConvItemDef.ATTR_CANTATTACH, out val)) {
                _cantAttach = val != 0;
            } else if (classDef != null) {
                _cantAttach = classDef.pItemDef._cantAttach;
            }

            if (elem.GetIntAttribute(ConvItemDef.ATTR_CANTPASTE, out val)) {
                _cantPaste = val != 0;
            } else if (classDef != null) {
                _cantPaste = classDef.pItemDef._cantPaste;
            }

            if (elem.GetIntAttribute(ATTR_SKT_FN_SHOWINPALETTE, out val)) {
                _showInPalette = val != 0;
            } else if (classDef != null) {
                _showInPalette = classDef.pItemDef._showInPalette;
            }

            if (elem.GetIntAttribute(ConvItemDef.ATTR_ICONID, out val)) {
                _iconID = val;
            } else if (classDef != null) {
                _iconID = classDef.pItemDef._iconID;
            }

            if (elem.GetIntAttribute(ConvItemDef.ATTR_SYMBOL_ID, out val)) {
                _symbolID = val;
            } else if (classDef != null) {
                _symbolID = classDef.pItemDef._symbolID;
            }

            if (elem.GetIntAttribute(ConvItemDef.ATTR_MILITEM, out val)) {
                _milItem = val != 0;
            } else if (classDef != null) {
                _milItem = classDef.pItemDef._milItem;
            }

            if (elem.GetIntAttribute(ATTR_SKT_FN_USAGE, out val)) {
                _usage = (SKT_ITEM_USAGE)val;
            } else if (classDef != null) {
                _usage = classDef.pItemDef._usage;
            }

            // Calculation strings are taken as raw text, and an attribute that is present but
            // empty still overrides the parent's value.
            attrib = elem.GetAttributeValue(ATTR_SKT_FN_GRPCALC);
            if (attrib != null) {
                _grpCalc = attrib;
            } else if (classDef != null) {
                _grpCalc = classDef.pItemDef._grpCalc;
            }

            attrib = elem.GetAttributeValue(ATTR_SKT_FN_GRPCALCUI);
            if (attrib != null) {
                _grpCalcUi = attrib;
            } else if (classDef != null) {
                _grpCalcUi = classDef.pItemDef._grpCalcUi;
            }

            attrib = elem.GetAttributeValue(ATTR_SKT_FN_GRPCALCREMOVE);
            if (attrib != null) {
                _grpCalcRemove = attrib;
            } else if (classDef != null) {
                _grpCalcRemove = classDef.pItemDef._grpCalcRemove;
            }

            attrib = elem.GetAttributeValue(ATTR_SKT_FN_GRPCALCUIREMOVE);
            if (attrib != null) {
                _grpCalcUiRemove = attrib;
            } else if (classDef != null) {
                _grpCalcUiRemove = classDef.pItemDef._grpCalcUiRemove;
            }

            attrib = elem.GetAttributeValue(ATTR_SKT_FN_DIMCALC);
            if (attrib != null) {
                _dimCalc = attrib;
            } else if (classDef != null) {
                _dimCalc = classDef.pItemDef._dimCalc;
            }

            // Option IDs and activities are inherited before the child elements are read. An
            // ITEMOPT then overwrites a parent value, and ACTIVITY entries replace a parent entry
            // with the same ID or are appended after the parent's.
            if (classDef != null) {
                _optionIDs.Clear();
                _optionIDs.AddRange(classDef.pItemDef._optionIDs);
                _actDefs.AddRange(classDef.pItemDef._actDefs);
            }

            var elem2 = elem.FirstChild;
            while (elem2 != null) {
                // Children are handled in document order, so a later ITEMOPT for the same
                // attribute overwrites an earlier one.
                if (0 == String.Compare(elem2.Name, "ITEMOPT", StringComparison.CurrentCultureIgnoreCase)) {
                    ReadItemOption(elem2);
                } else if (0 == String.Compare(elem2.Name, "ACTIVITY", StringComparison.CurrentCultureIgnoreCase)) {
                    var actDef = new ActivityDefDepr();
                    // classDef is passed as the parent so the activity can copy an inherited
                    // activity with the same ID; it is registered globally before it is placed in
                    // this item's list.
                    ReadActivity(elem2, ref actDef, classDef);
                    gblActDefs.Add(actDef);
                    var existing = LookupActivityDef(actDef.actID);
                    if (existing != -1) {
                        _actDefs[existing] = actDef;
                    } else {
                        _actDefs.Add(actDef);
                    }
                }
                elem2 = elem2.NextSibling;
            }

        }

        /// <summary>
        ///  Gets the dimensions.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="pDim"></param>
        private static void ReadDimensions(string value, List<double> pDim) {
            var v = value;
            // Reads up to four comma-separated tokens and appends to pDim. "-1" has its own branch
            // so it is not scaled to -127; any other integer is multiplied by 127, and a token
            // that does not parse adds nothing, which shifts the later values down. For example,
            // "10, -1, x, 5" gives [1270, -1, 635].
            for (var a = 0; a < 4; a++) {
                var t = Global.PopToken(ref v, ',');
                t = t.Trim();
                if (t.Equals("-1")) {
                    pDim.Add(-1);
                } else {
                    int val;
                    if (int.TryParse(t, out val)) {
                        pDim.Add(val * 127d);
                    }
                }
            }

        }

        /// <summary>
        ///  Reads the attrib.
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        private static ItemAttribDefDepr ReadAttrib(ISketchXMLElement elem) {
            int val = 0;
            var defIndex = 0;
            var isMeasurement = false;
            var valueType = elem.GetAttributeValue(ConvItemDef.ATTR_VALUETYPE);
            // A quality ATTRIB returns the shared qualityAttribDef and ignores the rest of the
            // element, options included; it is not added to gblAttribDefs.
            if (0 == String.Compare(valueType, "quality", StringComparison.CurrentCultureIgnoreCase)) {
                return qualityAttribDef;
            }

            var attribDef = new ItemAttribDefDepr();
            gblAttribDefs.Add(attribDef);

            // A missing valueType compares unequal to every name here, so it and any other
            // unlisted type leave type at the ItemAttribDefDepr default.
            if (0 == String.Compare(valueType, "bool", StringComparison.CurrentCultureIgnoreCase)) {
                attribDef.type = (int)SKT_ATTRIB_TYPE.ATTRIB_BOOLEAN;
            } else if (0 == String.Compare(valueType, "option", StringComparison.CurrentCultureIgnoreCase)) {
                attribDef.type = (int)SKT_ATTRIB_TYPE.ATTRIB_OPTION;
            } else if (0 == String.Compare(valueType, "measurement", StringComparison.CurrentCultureIgnoreCase)) {
                attribDef.type = (int)SKT_ATTRIB_TYPE.ATTRIB_MEASUREMENT;
                isMeasurement = true;
            }

            if (elem.GetIntAttribute(ConvItemDef.ATTR_USER_PROPERTY, out val)) {
                attribDef.isUserProperty = val != 0;
            }

            attribDef.persistName = elem.GetAttributeValue(ATTR_SKT_FN_NAME);
            attribDef.uiName = elem.GetAttributeValue(ConvItemDef.ATTR_UINAME);
            if (elem.GetIntAttribute(ConvItemDef.ATTR_ISFEATURE, out val)) {
                attribDef.isFeature = (val != 0);
            }

            // Measurements take their default index from the default attribute. Other attributes
            // get 0 or 1 from the isFeature attribute, and that defIndex then chooses which option
            // becomes the default below.
            if (isMeasurement) {
                if (elem.GetIntAttribute(ConvItemDef.ATTR_DEFAULT, out val)) {
                    attribDef.defaultIndex = val;
                }
            } else {
                if (elem.GetIntAttribute(ConvItemDef.ATTR_ISFEATURE, out val)) {
                    defIndex = (val == 0) ? 0 : 1;
                }
                attribDef.defaultIndex = defIndex;
            }

            if (elem.GetIntAttribute(ConvItemDef.ATTR_MIN_RANGE, out val)) {
                attribDef.minRange = val;
            }

            if (elem.GetIntAttribute(ConvItemDef.ATTR_MAX_RANGE, out val)) {
                attribDef.maxRange = val;
            }

            if (elem.GetIntAttribute(ConvItemDef.ATTR_RANGE_INCR, out val)) {
                attribDef.rangeIncr = val;
            }

            if (elem.GetIntAttribute(ConvItemDef.ATTR_RANGE_DECR, out val)) {
                attribDef.rangeDecr = val;
            }

            if (elem.GetIntAttribute(ConvItemDef.ATTR_DEFAULT_UNITS, out val)) {
                attribDef.defaultUnits = val;
            }

            var elem2 = elem.FirstChild;
            while (elem2 != null) {
                if (0 == String.Compare(elem2.Name, "OPTION", StringComparison.CurrentCultureIgnoreCase)) {
                    var optionDef = new ItemOptionDefDepr();
                    ReadOption(elem2, ref optionDef);
                    // The default becomes the position of the option whose ID equals defIndex, and
                    // the last one wins if IDs repeat; for example, option IDs 5, 1, 0 give
                    // defaultIndex 1 when defIndex is 1 and 2 when it is 0. For measurements
                    // defIndex stays 0, so an option with ID 0 overrides the default read above.
                    if (optionDef.id == defIndex) {
                        attribDef.defaultIndex = attribDef.options.Count;
                    }
                    attribDef.options.Add(optionDef);
                }
                elem2 = elem2.NextSibling;
            }

            return attribDef;
        }

        /// <summary>
        ///  Reads the option.
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="optionDef"></param>
        private static void ReadOption(ISketchXMLElement elem, ref ItemOptionDefDepr optionDef) {
            int val;

            // A missing optID keeps the option's existing ID; uiName is assigned even when absent,
            // while rule is changed only when present.
            if (elem.GetIntAttribute(ConvItemDef.ATTR_OPTID, out val)) {
                optionDef.id = val;
            }

            var attrVal = elem.GetAttributeValue(ConvItemDef.ATTR_UINAME);
            optionDef.uiName = attrVal;

            attrVal = elem.GetAttributeValue(ConvItemDef.ATTR_RULE);
            if (attrVal != null) {
                optionDef.rule = attrVal;
            }
        }

        /// <summary>
        ///  Reads the item option.
        /// </summary>
        /// <param name="elem"></param>
        private void ReadItemOption(ISketchXMLElement elem) {
            // The attribute is given by name, and its index comes from the parent class. The list
            // is padded with 0 up to that index before the value is stored; for example, 2 entries
            // and index 4 add 0 at 2, 3 and 4, then set [4]. Without an integer value nothing
            // changes.
            var name = elem.GetAttributeValue(ConvItemDef.ATTR_NAME);
            var optionIndex = _pClassDef.LookupAttrib(name);
            int val;
            if (elem.GetIntAttribute(ConvItemDef.ATTR_VALUE, out val)) {
                while (_optionIDs.Count <= optionIndex) {
                    _optionIDs.Add(0);
                }
                _optionIDs[optionIndex] = val;
            }
        }

        /// <summary>
        ///  Reads the activity.
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="actDef"></param>
        /// <param name="pParentDef"></param>
        private static void ReadActivity(ISketchXMLElement elem, ref ActivityDefDepr actDef, ItemClassDefDepr pParentDef) {
            int val;
            // A missing or non-numeric actID leaves actDef.actID unchanged.
            var attrVal = elem.GetAttributeValue(ATTR_SKT_FN_ACTIVITY_ID);
            if (int.TryParse(attrVal, out val)) {
                actDef.actID = (SKT_ACTIVITY_ID)val;
            }

            var replace = false;

            if (elem.GetIntAttribute(ATTR_SKT_FN_REPLACEPARENT, out val)) {
                replace = val != 0;
            }

            // Unless replaceParent is non-zero, the parent item's activity with the same ID is
            // found, and its name, attributes and line items are copied first, with this element's
            // children appended after them. Without that match, an ID below MAX_ACTIVITY_ID gets
            // the standard name and any other ID takes the uiName attribute.
            ActivityDefDepr parentActDef = null;
            if (!replace && pParentDef != null) {
                var index = pParentDef.pItemDef.LookupActivityDef(actDef.actID);
                if (index != -1) {
                    parentActDef = pParentDef.pItemDef._actDefs[index];
                }
            }

            if (parentActDef != null) {
                actDef.uiName = parentActDef.uiName;
                actDef.attribs.AddRange(parentActDef.attribs);
                actDef.plItems.AddRange(parentActDef.plItems);
            } else if ((int)actDef.actID < (int)SKT_ACTIVITY_ID.MAX_ACTIVITY_ID) {
                actDef.uiName = GetStandardActivityUIName((int)actDef.actID);
            } else {
                attrVal = elem.GetAttributeValue(ConvItemDef.ATTR_UINAME);
                if (attrVal != null) {
                    actDef.uiName = attrVal;
                }
            }

            // ATTRIB children go through ReadAttrib, so a quality ATTRIB adds the shared quality
            // def; LINEITEM children are registered globally and then appended to this activity.
            var elem2 = elem.FirstChild;
            while (elem2 != null) {
                if (0 == String.Compare(elem2.Name, "ATTRIB", StringComparison.CurrentCultureIgnoreCase)) {
                    actDef.attribs.Add(ReadAttrib(elem2));
                } else if (0 == String.Compare(elem2.Name, "LINEITEM", StringComparison.CurrentCultureIgnoreCase)) {
                    var plItemDef = new ActPLItemDefDepr();
                    ReadPLItem(elem2, ref plItemDef);
                    gblPLItemDefs.Add(plItemDef);
                    actDef.plItems.Add(plItemDef);
                }
                elem2 = elem2.NextSibling;
            }

        }

        /// <summary>
        ///  Reads a line item, refactored from activity. 
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="plItemDef"></param>
        private static void ReadPLItem(ISketchXMLElement elem, ref ActPLItemDefDepr plItemDef) {
            // Each attribute overwrites its field only when present, so absent ones keep the
            // values the ActPLItemDefDepr already had.
            var attrVal = elem.GetAttributeValue(ATTR_SKT_FN_PLCODE);
            if (attrVal != null) {
                plItemDef.plItem = attrVal;
            }
            attrVal = elem.GetAttributeValue(ATTR_SKT_FN_PLACT);
            if (attrVal != null) {
                plItemDef.plAct = attrVal;
            }
            attrVal = elem.GetAttributeValue(ATTR_SKT_FN_SKETCHCALC);
            if (attrVal != null) {
                plItemDef.sketchCalc = attrVal;
            }
            attrVal = elem.GetAttributeValue(ATTR_SKT_FN_UNITS);
            if (attrVal != null) {
                plItemDef.units = attrVal;
            }
            attrVal = elem.GetAttributeValue(ConvItemDef.ATTR_RULE);
            if (attrVal != null) {
                plItemDef.rule = attrVal;
            }
            attrVal = elem.GetAttributeValue(ATTR_SKT_FN_OVERRIDE_ALG);
            if (attrVal != null) {
                plItemDef.overrideAlg = attrVal;
            }
        }

        /// <summary>
        ///  Gets the activity def.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ActivityDefDepr GetActivityDef(int index) {
            // Out-of-range indexes, including the -1 that LookupActivityDef returns for a miss,
            // give the shared emptyActDef instead of throwing.
            if (index >= 0 && index < _actDefs.Count) {
                return _actDefs[index];
            }
            return emptyActDef;
        }

        /// <summary>
        ///  Gets the ID.
        /// </summary>
        /// <returns></returns>
        public int GetID() {
            return _id;
        }

        /// <summary>
        ///  Gets the code.
        /// </summary>
        /// <returns></returns>
        public string GetCode() {
            return _code;
        }

        /// <summary>
        ///  Gets the description.
        /// </summary>
        /// <returns></returns>
        public string GetDesc() {
            return _desc;
        }

        /// <summary>
        ///  Gets the option ID at indicated index.
        /// </summary>
        /// <param name="attribIndex"></param>
        /// <returns></returns>
        public int GetOptionID(int attribIndex) {
            // An index past the end of the list returns 0, which differs from the -1 padding that
            // ReadClass writes for attributes without a set option.
            if (_optionIDs.Count > attribIndex) {
                return _optionIDs[attribIndex];
            }
            return 0;
        }

        /// <summary>
        ///  Gets all of the option IDs.
        /// </summary>
        /// <param name="optionIDs"></param>
        public void GetOptionIDs(List<int> optionIDs) {
            // The caller's list is cleared and filled with a copy, so later changes to it leave
            // this def's option IDs unchanged.
            optionIDs.Clear();
            optionIDs.AddRange(_optionIDs);
        }
    } // ItemDefDepr


} // Busi
