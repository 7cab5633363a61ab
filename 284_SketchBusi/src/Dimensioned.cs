/*
 * Provides the shared base for sketch objects that carry a group code, an abbreviation,
 * product-information strings, custom report group membership and a set of named calculation
 * variables. Codes come from names through GetValidCodeFromName and are kept unique within the
 * containing group found by walking parents. Variables are exposed as 41 property slots and named
 * in a long form (upper-case code, a dot, then the variable) or a short form (the variable
 * followed by the abbreviation). ReCode and the custom-group methods push renames and removals to
 * the host's line items. Read, Write and CopyFrom move the same set of fields, and FixupIDs remaps
 * the stored custom group ID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Sketch.Data.Res;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
    /// <summary>
    /// Most behaviour that subclasses refine comes through virtual hooks that do nothing or return
    /// neutral values here (GetVariableDefs returns null, GetVariable returns false with 0). Until
    /// a subclass supplies variable definitions, the variable slots stay disabled and GetVariables
    /// yields an empty set.
    /// </summary>
    [Serializable]
    public class Dimensioned : Labeled
    {
        /// <summary>
        /// Built once per process by InitTypeIDs, so the set holds whatever Labeled registers plus
        /// TypeID.Dimensioned.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();
        /// <summary>
        /// UpdateFlag and Available are neither written by Write nor copied by CopyFrom; Construct
        /// sets Available to true for every new instance.
        /// </summary>
        public UpdateType UpdateFlag { get; set; }
        public bool Available { get; set; }
        /// <summary>
        /// Read-only view of _customGrpID; the value changes through SetCustomGroupHelper, Read,
        /// CopyFrom and FixupIDs.
        /// </summary>
        public SktID CustomGroupId => _customGrpID;

        /// <summary>
        /// String identifiers for roof and exterior element kinds, exposed as public constants for
        /// other code to compare against.
        /// </summary>
        public const string PI_TYPE_TREE = "TREE";        
        public const string PI_TYPE_VENT = "ROOFVENT";   
        public const string PI_TYPE_VENT_PIPEJACK = "ROOFVENT_PIPEJACK";   
        public const string PI_TYPE_VENT_EXHAUST = "ROOFVENT_EXHAUST";  
        public const string PI_TYPE_VENT_ATTIC = "ROOFVENT_ATTIC";   
        public const string PI_TYPE_VENT_RIDGE = "ROOFVENT_RIDGE_VENTS";   
        public const string PI_TYPE_SATELLITE = "SATELLITEDISH";
        public const string PI_TYPE_REF_TUBE = "SKYLIGHT_TUBE";   
        public const string PI_TYPE_SKYLIGHT = "SKYLIGHT";   
        public const string PI_TYPE_ROOFING_PANEL = "ROOFINGPANEL";
        public const string PI_TYPE_PARAPET_CAP = "PARAPET_CAP";   
        public const string PI_TYPE_CHIMNEY = "CHIMNEY";   
        public const string PI_TYPE_METAL_VALLEY = "METALVALLEY";   
        public const string PI_TYPE_ATTIC_VENT = "ATTIC_VENT";   
        public const string PI_TYPE_ACUNIT = "ACUNIT";
        /// <summary>
        /// PI_TYPE_GUTTER and PI_TYPE_RAIN_GUTTER hold the same text, so either constant compares
        /// equal to the other.
        /// </summary>
        public const string PI_TYPE_GUTTER = "RAINGUTTER";
        public const string PI_TYPE_ACGROUNDUNIT = "ACGROUNDUNIT";
        public const string PI_TYPE_RAIN_GUTTER = "RAINGUTTER";   
        public const string PI_TYPE_MATERIAL = "MATERIAL";

        /// <summary>
        /// Element class identifiers, in the same string form as the values kept in
        /// _piElementClass.
        /// </summary>
        public const string PI_CLASS_ROOF = "ROOF";
        public const string PI_CLASS_STRUCTURAL = "STRUCTURAL";
        public const string PI_CLASS_GROUND = "GROUND";

        /// <summary>
        /// Identifiers for equipment, readings, fixtures and appliances placed inside rooms.
        /// </summary>
        public const string PI_TYPE_AIR_MOVER_MINI = "AIR_MOVER_MINI";
        public const string PI_TYPE_AIR_MOVER = "AIR_MOVER";
        public const string PI_TYPE_AIR_MOVER_AXIAL = "AIR_MOVER_AXIAL";
        public const string PI_TYPE_AIR_MOVER_AXIAL_LARGE = "AIR_MOVER_AXIAL_LARGE";
        public const string PI_TYPE_AIR_MOVER_WALL_CAVITY = "AIR_MOVER_WALL_CAVITY";
        public const string PI_TYPE_DEHUMIDIFIER = "DEHUMIDIFIER";
        public const string PI_TYPE_DEHUMIDIFIER_LARGE = "DEHUMIDIFIER_LARGE";
        public const string PI_TYPE_DEHUMIDIFIER_XLARGE = "DEHUMIDIFIER_XLARGE";
        public const string PI_TYPE_DEHUMIDIFIER_XXLARGE = "DEHUMIDIFIER_XXLARGE";
        public const string PI_TYPE_DEHUMIDIFIER_ENV_CONTROL = "DEHUMIDIFIER_ENV_CONTROL";
        public const string PI_TYPE_DEHUMIDIFIER_BOOSTER = "DEHUMIDIFIER_BOOSTER";
        public const string PI_TYPE_DEHUMIDIFIER_DESICCANT_SMALL = "DEHUMIDIFIER_DESICCANT_SMALL";
        public const string PI_TYPE_DEHUMIDIFIER_DESICCANT = "DEHUMIDIFIER_DESICCANT";
        public const string PI_TYPE_DEHUMIDIFIER_DESICCANT_LARGE = "DEHUMIDIFIER_DESICCANT_LARGE";
        public const string PI_TYPE_DEHUMIDIFIER_DESICCANT_2K = "DEHUMIDIFIER_DESICCANT_2K";
        public const string PI_TYPE_DEHUMIDIFIER_DESICCANT_3K = "DEHUMIDIFIER_DESICCANT_3K";
        public const string PI_TYPE_DEHUMIDIFIER_DESICCANT_5K = "DEHUMIDIFIER_DESICCANT_5K";
        public const string PI_TYPE_DEHUMIDIFIER_DESICCANT_9K = "DEHUMIDIFIER_DESICCANT_9K";
        public const string PI_TYPE_AIR_SCRUBBER = "AIR_SCRUBBER";
        public const string PI_TYPE_AIR_SCRUBBER_LARGE = "AIR_SCRUBBER_LARGE";
        public const string PI_TYPE_AIR_SCRUBBER_XLARGE = "AIR_SCRUBBER_XLARGE";
        public const string PI_TYPE_READING_CLIMATE = "READING_CLIMATE";
        public const string PI_TYPE_READING_SATURATION = "READING_SATURATION";
        public const string PI_TYPE_SINK = "SINK";
        public const string PI_TYPE_SINK_DOUBLE = "SINK_DOUBLE";
        public const string PI_TYPE_BATHTUB = "BATHTUB";
        public const string PI_TYPE_SHOWER = "SHOWER";
        public const string PI_TYPE_CABINET_UPPER = "CABINET_UPPER";
        public const string PI_TYPE_CABINET_LOWER = "CABINET_LOW";
        public const string PI_TYPE_CABINET_FULL = "CABINET_FULL";
        public const string PI_TYPE_CABINET_ISLAND = "CABINET_ISLAND";
        public const string PI_TYPE_VANITY_LOWER = "VANITY_LOW";
        public const string PI_TYPE_TOILET = "TOILET";
        public const string PI_TYPE_URINAL = "URINAL";
        public const string PI_TYPE_FRIDGE = "FRIDGE";
        public const string PI_TYPE_RANGE_GAS = "RANGE_GAS";
        public const string PI_TYPE_RANGE_ELECTRIC = "RANGE_ELECTRIC";
        public const string PI_TYPE_DISHWASHER = "DISHWASHER";
        public const string PI_TYPE_WASHER = "WASHER";
        public const string PI_TYPE_DRYER_GAS = "DRYER_GAS";
        public const string PI_TYPE_DRYER_ELECTRIC = "DRYER_ELECTRIC";
        public const string PI_TYPE_CEILING_FAN = "CEILING_FAN";
        public const string PI_TYPE_CEILING_LIGHT = "CEILING_LIGHT";
        public const string PI_TYPE_WALL_LIGHT = "WALL_LIGHT";
        public const string PI_TYPE_SMOKE_CO2_DETECTOR = "SMOKE_CO2_DETECT";
        public const string PI_TYPE_CEILING_VENT = "CEILING_VENT";
        public const string PI_TYPE_MICROWAVE = "MICROWAVE";
        public const string PI_TYPE_RANGE_HOOD = "RANGE_HOOD";
        public const string PI_TYPE_COOKTOP = "COOKTOP";
        public const string PI_TYPE_BUILT_IN_OVEN = "BUILT_IN_OVEN";
        public const string PI_TYPE_ICE_MAKER = "ICE_MAKER";

        /// <summary>
        /// _code is the group code used as the prefix of long variable names; _abbrevPrefix
        /// followed by _abbrevNum forms the suffix of short variable names.
        /// </summary>
        private string _code;
        private int _abbrevNum;
        private bool _isLineItem;
        private string _PIMaterial;
        private string _PIItemCode;
        private string _PIAdditionalData;
        private string _PIDisplayName;
        private string _PIType;
        private string _ScripterSerializedString;
        protected string _piElementType;
        protected string _piElementClass;
        protected string _customGrpName;
        protected SktID _customGrpID;
        /// <summary>
        /// Kept as an int so it can be written and read as a numeric field; the CreatedByDimDialog
        /// property maps it to a bool.
        /// </summary>
        private int _createdByDimDialog;
        private string _abbrevPrefix;
        private AlgorithmType _algType;
        private bool _fixedWidth;

        /// <summary>
        /// Matches exactly one character: an ASCII digit, an underscore, or a letter in the
        /// lowercase, uppercase, titlecase or other-letter Unicode categories. Modifier letters,
        /// marks, spaces and punctuation do not match.
        /// </summary>
        private static Regex RegForCode = new Regex("[0-9\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}_]");

        /// <summary>
        /// Hides the base IsGroup with `new`, so a call made through a Labeled or Base reference
        /// still reaches the base version. This one answers purely from the type-ID test.
        /// </summary>
        public new bool IsGroup()
        {
            return IsA(TypeID.Group);
        }
        /// <summary>
        /// Any stored value above zero reads as true, so a negative number read from a stream
        /// counts as false; the setter only ever stores 1 or 0.
        /// </summary>
        public bool CreatedByDimDialog
        {
            get => _createdByDimDialog > 0;
            set => _createdByDimDialog = value ? 1 : 0;
        }
        
        #region Public properties
        public string CustomGroupName
        {
            get => _customGrpName;
            set => _customGrpName = value;
        }
        public virtual bool FixedWidth
        {
            get => _fixedWidth;
            set => _fixedWidth = value;
        }
        public string PIMaterial
        {
            get => _PIMaterial;
            set => _PIMaterial = value;
        }
        public string PIItemCode
        {
            get => _PIItemCode;
            set => _PIItemCode = value;
        }
        public string PIAdditionalData
        {
            get => _PIAdditionalData;
            set => _PIAdditionalData = value;
        }
        public string PIDisplayName
        {
            get => _PIDisplayName;
            set => _PIDisplayName = value;
        }
        /// <summary>
        /// The setter stores the value before calling PIElementTypeChanged, so an override sees the
        /// new type. PIElementClass has no such hook.
        /// </summary>
        public string PIElementType
        {
            get => _piElementType;
            set
            {
                _piElementType = value;
                PIElementTypeChanged();
            }
        }
        /// <summary>
        /// Empty hook called after every assignment of PIElementType, including assignments of the
        /// same value.
        /// </summary>
        public virtual void PIElementTypeChanged()
        {
            
        }
        public string PIElementClass
        {
            get => _piElementClass;
            set => _piElementClass = value;
        }        
        public string PIType
        {
            get => _PIType;
            set => _PIType = value;
        }
        public string ScripterSerializedString
        {
            get => _ScripterSerializedString;
            set => _ScripterSerializedString = value;
        }        
        public int AbbrevNum
        {
            get => _abbrevNum;
            set => _abbrevNum = value;
        }
        public string AbbrevPrefix
        {
            get => _abbrevPrefix;
            set => _abbrevPrefix = value;
        }
        public AlgorithmType AlgorithmType
        {
            get => _algType;
            set => _algType = value;
        }
        public string Code
        {
            get => _code;
            set => _code = value;
        }
        public bool IsLineItem
        {
            get => _isLineItem;
            set => _isLineItem = value;
        }
        
        #endregion
        /// <summary>
        /// Chains to Labeled first, so the set lists the ancestor's IDs before TypeID.Dimensioned.
        /// Subclasses follow the same pattern to build their own sets.
        /// </summary>
        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            Labeled.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.Dimensioned);
        }
        /// <summary>
        /// Runs once, through the static field initializer above.
        /// </summary>
        private static TypeIDs InitTypeIDs()
        {
            TypeIDs id = new TypeIDs();
            AddToTypeIDs(id);
            return id;
        }

        #region Constructors
        /// <summary>
        /// Convenience constructor that always asks the base for a label.
        /// </summary>
        protected Dimensioned(ObjectsContainer container, TypeID typeID, SktID objID, TypeIDs typeIDs)
            : this(container, typeID, objID, true, typeIDs)
        {
        }
        /// <summary>
        /// The base constructor runs before Construct, so base state exists before these fields get
        /// their defaults.
        /// </summary>
        protected Dimensioned(ObjectsContainer container, TypeID typeID, SktID objID, bool hasLabel, TypeIDs typeIDs)
            : base(container, typeID, objID, hasLabel, typeIDs)
        {
            Construct();
        }
        /// <summary>
        /// Leaves _code empty so that ConvertChildren later derives a code from Name or
        /// GetDefaultCode. The PI strings and the scripter string stay null until they are set,
        /// read or copied.
        /// </summary>
        private void Construct()
        {
            Available = true;
            _code = string.Empty;
            _abbrevPrefix = "";
            _abbrevNum = 0;
            _algType = AlgorithmType.None;
            _fixedWidth = false;
            _customGrpName = string.Empty;
            _customGrpID = SktID.None;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Uses this object's Host and no namespace, so the result is normalized but not made
        /// unique.
        /// </summary>
        public string GetValidCodeFromName(string name)
        {
            return GetValidCodeFromName(Host, name, null);
        }
        public static string GetValidCodeFromName(IHost host, string name)
        {
            return GetValidCodeFromName(host, name, null);
        }
        /// <summary>
        /// Builds an upper-case group code from a display name. For example, "Main Floor" gives
        /// M,a,i,n, then "_" for the space, then F,l,o,o,r, which becomes "MAIN_FLOOR" after
        /// upper-casing. An empty name gives an empty code. When a namespace is given, the code is
        /// made unique within it.
        /// </summary>
        [SktMethodCertified(TranslateInBusi = true)]
        public static string GetValidCodeFromName(IHost host, string name, Namespace ns)
        {
            // The name is translated to its display form first, so the code is built from the text
            // the user sees.
            if(host.AreTranslationsNecessary())
            {
                name = host.TranslateGroupNameToDisplay(name);
            }


            string code = "";
            // The limit counts source positions visited, not characters emitted. Characters that
            // are dropped still use up one of the 12 positions, so the code can come out shorter
            // than 12.
            for(int i = 0; i < name.Length && i < 12; ++i)   // code must meet the 12 character limitation
            {
                // check if first char is letter and start with one if not
                if (i == 0)
                {
                    // The default start prefix is inserted into name itself. Because name[i] and
                    // name.Length are read again after the insert, the loop then copies the
                    // prefix's characters first, and the original characters move to later
                    // positions within the same 12-position limit.
                    if (!Char.IsLetter(name[i]))
                    {
                        name = name.Insert(0, RS.DEFUALT_START_GROUP_CODE);
                    }
                }

                if (RegForCode.IsMatch(name[i].ToString()))
                {
                    code += name[i].ToString();
                }
                else  //THIS WILL REPLACE SPACES AND DIAGONAL SLASHES WITH AN UNDERSCORE.
                {
                    // Characters that match neither the regex nor these two cases, such as "-" or
                    // ".", are dropped with no replacement.
                    if(name[i].CompareTo(' ') == 0 || name[i].CompareTo('/') == 0)
				    {
                        code += "_";
				    }
                }
            }

            // ToUpper() uses the current culture, so the casing of non-ASCII letters follows the
            // thread culture.
            code = code.ToUpper();

            // make code unique if namespace given
            if(ns != null)
            {
                // Uniquify takes the code by ref and may change it to avoid codes already in ns.
                // ResetCodes relies on this when it passes one namespace through a whole subtree.
                ns.Uniquify(ref code);
            }

            return code;
        }

        /// <summary>
        /// Calls Labeled's PlanDisplay directly, so a subclass that overrides PlanDisplay can still
        /// reach the inherited drawing without going through its own override.
        /// </summary>
        protected void PlanDisplayDimensioned(DisplayParams dp)
        {
            base.PlanDisplay(dp);
        }
        /// <summary>
        /// The base copy must succeed first, and a source that is not a Dimensioned fails the copy
        /// after the base part has already been copied. The fields copied are the ones Write
        /// persists plus _abbrevPrefix; Available, UpdateFlag and _algType are left as they are.
        /// </summary>
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
        {
            if(!base.CopyFrom(srcObj, fixup, pPath))
            {
                return false;
            }
            if(!srcObj.IsA(TypeID.Dimensioned))
            {
                return false;
            }
            // The cast follows the IsA check above, which is what this code uses to guard it.
            Dimensioned obj = (Dimensioned)srcObj;

            // Everything else
            this._code = obj._code;
            this._isLineItem = obj._isLineItem;
            this._abbrevNum = obj._abbrevNum;
            this._abbrevPrefix = obj._abbrevPrefix;
            this._fixedWidth = obj._fixedWidth;
            this._PIDisplayName = obj._PIDisplayName;
            this._PIItemCode = obj._PIItemCode;
            this._PIMaterial = obj._PIMaterial;
            this._PIAdditionalData = obj._PIAdditionalData;
            this._PIType = obj._PIType;
            this._ScripterSerializedString = obj._ScripterSerializedString;
            this._piElementType= obj._piElementType;
            this._piElementClass= obj._piElementClass;
            this._createdByDimDialog = obj._createdByDimDialog;
            this._customGrpName = obj._customGrpName;
            this._customGrpID = obj._customGrpID;

            return true;
        }
        /// <summary>
        /// _customGrpID is the only ID field this class holds, so it is remapped here before the
        /// base remaps its own IDs. After a copy or paste, the object then points at the remapped
        /// custom group.
        /// </summary>
        public override void FixupIDs(Fixup<SktID> fixup)
        {
            fixup.FixupID(ref _customGrpID);
            base.FixupIDs(fixup);
        }
        /// <summary>
        /// Fails without reading any of this class's fields if the base read fails. The tags are
        /// read in the same order Write emits them.
        /// </summary>
        public override bool Read(InStream stream)
        {
            if(!base.Read(stream))
            {
                return false;
            }
            stream.ReadField(SketchTag.ATTR_SKT_FN_DIMCODE, ref _code);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ABBREV_NUM, ref _abbrevNum);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_DIM_LINEITEM, ref _isLineItem);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_DIM_FIXED_WIDTH, ref _fixedWidth);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DIM_PI_MATERIAL, ref _PIMaterial);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DIM_PI_ADD_DATA, ref _PIAdditionalData);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DIM_PI_ITEMCODE, ref _PIItemCode);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DIM_PI_DISPLAYNAME, ref _PIDisplayName);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DIM_PI_TYPE, ref _PIType);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DIM_SCRIPTER_DATA, ref _ScripterSerializedString);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DIM_CUSTOM_GROUP_NAME, ref _customGrpName);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DIM_CUSTOM_GROUP_ID, ref _customGrpID);
            stream.ReadField(SketchTag.ATTR_SKT_FN_PI_ELEMENT_TYPE, ref _piElementType);
            stream.ReadField(SketchTag.ATTR_SKT_FN_PI_ELEMENT_VIEW_TYPE, ref _piElementClass);
            stream.ReadField(SketchTag.ATTR_SKT_FN_DIMDIALOG, ref _createdByDimDialog);

            return true;
        }
        /// <summary>
        /// The order of fields here matches Read. A field added to one method needs the same tag
        /// added to the other, and to CopyFrom, to survive a save and load or a copy.
        /// </summary>
        public override void Write(OutStream stream)
        {
            base.Write(stream);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DIMCODE, _code, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ABBREV_NUM, _abbrevNum, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_DIM_LINEITEM, _isLineItem, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_DIM_FIXED_WIDTH, _fixedWidth, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DIM_PI_MATERIAL, _PIMaterial, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DIM_PI_ADD_DATA, _PIAdditionalData, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DIM_PI_ITEMCODE, _PIItemCode, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DIM_PI_DISPLAYNAME, _PIDisplayName, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DIM_PI_TYPE, _PIType, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DIM_SCRIPTER_DATA, _ScripterSerializedString, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DIM_CUSTOM_GROUP_NAME, _customGrpName, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DIM_CUSTOM_GROUP_ID, _customGrpID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_PI_ELEMENT_TYPE, _piElementType, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_PI_ELEMENT_VIEW_TYPE, _piElementClass, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_DIMDIALOG, _createdByDimDialog, false);
        }
        /// <summary>
        /// Fills an empty code before the base conversion runs: from Name when it is not empty
        /// (normalized but not made unique), otherwise from the virtual GetDefaultCode, which
        /// returns "CODE" here.
        /// </summary>
        public override bool ConvertChildren()
        {
            if(_code.Length == 0)
            {
                string name = Name;

                if(!String.IsNullOrEmpty(name))
                {
                    _code = GetValidCodeFromName(name);
                }
                else
                {
                    _code = GetDefaultCode();     // construct default Dim code
                }
            }
            return base.ConvertChildren();
        }
        public override bool IsValidProperty(Property prop)
        {
            return IsValidPropertyDimensioned(prop);
        }
        /// <summary>
        /// Null properties are invalid. The group code and the all-variables button are always
        /// valid. A variable slot is valid only when its index falls inside the list that
        /// GetVariables builds. Anything else is left to the base.
        /// </summary>
        protected bool IsValidPropertyDimensioned(Property prop)
        {
            if (prop == null)
            {
                return false;
            }

            bool valid = false;

            switch (prop.ID)
            {
                case PropID.GroupCode:
                    valid = true;
                    break;

                default:
                    // Slots run from VARIABLE0 to VARIABLE0 + 40 inclusive, which is 41 slots,
                    // matching the loop in GetPropertiesDimensioned.
                    if (prop.ID >= PropID.VARIABLE0 && prop.ID <= PropID.VARIABLE0 + 40)
                    {
                        SketchVars vars;
                        GetVariables(out vars, false);
                        if (vars == null)
                            break;
                        // GetVariables stops at the first definition with an empty name, so with
                        // three named definitions slots 0 to 2 are valid and slot 3 is not, even
                        // if further definitions follow the empty one.
                        valid = prop.ID - PropID.VARIABLE0 < vars.Count;
                    }
                    else if (prop.ID == PropID.ALL_VARS)
                    {
                        valid = true;
                    }
                    else
                    {
                        valid = base.IsValidProperty(prop);
                    }
                    break;
            }

            return valid;
        }
        public override void GetProperties(Properties props)
        {
            GetPropertiesDimensioned(props);
        }
        /// <summary>
        /// Registers the group code, all 41 variable slots whether or not a definition backs them,
        /// and the all-variables button, then the base properties. IsValidPropertyDimensioned later
        /// decides which slots are valid.
        /// </summary>
        protected void GetPropertiesDimensioned(Properties props)
        {
            AddProperty(PropID.GroupCode, props);
            for (int lcv = 0; lcv <= 40; ++lcv)
            {
                AddProperty((PropID)((int)PropID.VARIABLE0 + lcv), props);
            }
            AddProperty(PropID.ALL_VARS, props);
            base.GetProperties(props);
        }
        public override bool GetProperty(PropID id, Property prop)
        {
            return GetPropertyDimensioned(id, prop);
        }
        protected bool GetPropertyDimensioned(PropID id, Property prop)
        {
            IHost host = Host;

            // The base fills the property first. When translations apply, its value is then
            // replaced with the display form of Name. The base's return code is kept as the
            // result.
            if (id == PropID.Name)
            {
                bool rc = base.GetProperty(id, prop);
                if(host.AreTranslationsNecessary())
                {
                    prop.Value = host.TranslateGroupNameToDisplay(Name);
                }
                // Sort index -2 for the name and -1 for the group code and the all-variables
                // button give these properties fixed places relative to each other.
                prop.SortIndex = -2;
                return rc;
            }
            else if (id == PropID.GroupCode)
            {
                prop.Value = Code;
                prop.UIName = RC.GetStr("GROUP_CODE");
                prop.Mergable = false;
                // Uses the same character class as RegForCode, so what the editor accepts matches
                // what GetValidCodeFromName keeps.
                prop.DynamicRegEx = "[0-9\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}_]";
                prop.DynamicIsUpper = true;
                prop.TextMask = "A11{0}";
                prop.SortIndex = -1;
                return true;
            }
            else if (id >= PropID.VARIABLE0 && id <= PropID.VARIABLE0 + 40)
            {
                // The slot number is used directly as an index into the definitions from
                // GetVariableDefs(false, false).
                int index = id - PropID.VARIABLE0;
                var defs = GetVariableDefs(false, false);

                // If a variable name is empty, it is disabled
                if (defs == null || index >= defs.Count || defs[index].name.Length == 0)
                {
                    prop.Value = String.Empty;
                    prop.Mergable = false;
                    prop.IsVariable = true;
                    prop.ReadOnly = true;
                    prop.TextMask = "256c";
                }
                else
                {
                    VariableDef def = defs[index];
                    GetVariable(def.name, out double value, null, false);
                    // The value is rounded to two places before the unit text is appended; for
                    // example 123.456 becomes "123.46".
                    var valStr = Math.Round(value, 2).ToString();
                    var unitsStr = SKT_DIM_FORMAT_NEW.MakeDimUnitStr(def.unit, def.degree);
                    host.TranslateCalcToDisplay(def.name, out var uiText);

                    bool mergable = false;
                    // Variable values can be merged across a selection only for a wire-face roof
                    // in group mode that is not a subgroup; every other object reports them as not
                    // mergeable.
                    if(IsA(TypeID.RoofWireFace))
                    {
                        if (((RoofWireFace)this).IsWireFaceGroupMode && !IsSubGroup())
                        {
                            mergable = true;
                        }
                    }
                    prop.UIName = uiText.ToUpper();
                    prop.Value = valStr + " " + unitsStr;
                    prop.Mergable = mergable;
                    prop.IsVariable = true;
                    prop.ReadOnly = true;
                    prop.TextMask = "256c";
                }

                return true;
            }
            else if (id == PropID.ALL_VARS)
            {
                prop.Value = RC.GetStr("SKPROPDEF_ALL_VARS_BUTTON_TEXT");
                prop.SortIndex = -1;
                return true;
            }

            return base.GetProperty(id, prop);
        }
        public override Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
        {
            return SetPropertyDimensioned(prop, ref updateFlags, dependentProps);
        }        
        /// <summary>
        /// Both the name and the group code request a redraw, and the group code also requests
        /// regrouping. The flags are set whatever result comes back.
        /// </summary>
        public Result SetPropertyDimensioned(Property prop, ref UpdateType updateFlags, Properties dependentProps)
        {
            Result result;
            IHost host = Host;
            switch(prop.ID)
            {
                case PropID.Name:
                    if(host.AreTranslationsNecessary())
                    {
                        // Trimming happens only on the translation path; without translations the
                        // value reaches the base untouched.
                        string txt = ((string)prop.Value).Trim();   // trim white space off
                        prop.Value = host.TranslateGroupNameFromDisplay(txt);
                    }
                    result = base.SetProperty(prop, ref updateFlags, dependentProps);
                    updateFlags |= UpdateType.REDRAW;
                    break;

                case PropID.GroupCode:
                    result = SetGroupCode((string)prop.Value, host);
                    updateFlags |= UpdateType.REDRAW | UpdateType.GROUPING;
                    break;

                default:
                    result = base.SetProperty(prop, ref updateFlags, dependentProps);
                    break;
            }

            return result;
        }
        /// <summary>
        /// Normalizes newCode without a namespace, then validates it. Only a plain RC_OK leads to
        /// ReCode. An empty code returns RC_NAME_EMPTY, and a code that collides in the group
        /// returns RC_OK_CHANGED_OTHER_PROPS; in both cases the object keeps its current code.
        /// </summary>
        public Result SetGroupCode(string newCode, IHost host)
        {
            string code = GetValidCodeFromName(host, newCode);
            Result rc = ValidateCode(code);
            if (rc.Code == ResultCodes.RC_OK)
            {
                ReCode(code, GetGroup());
            }

            return rc;
        }

        public virtual Group GetGroup()
        { 
            return GetGroupDimensioned();
        }
        /// <summary>
        /// Walks up from Parent to the nearest Dimensioned ancestor and returns whatever that
        /// ancestor's virtual GetGroup returns. If no such ancestor exists, or there is no parent,
        /// the result is null.
        /// </summary>
        public Group GetGroupDimensioned()
        {
            Base parent = Parent;      // go back up the container parent list to find the containing group.
            if(parent == null)
            {
                return null;
            }

            // Non-Dimensioned containers are skipped, and the loop ends either at a Dimensioned
            // ancestor or when the parent chain runs out.
            while(true)
            {
                if(parent.IsA(TypeID.Dimensioned))
                {
                    return ((Dimensioned)parent).GetGroup();
                }
                parent = parent.Parent;
                if(parent == null)
                {
                    return null;    // end of containment line
                }
            }
        }

        /// <summary>
        /// An object with no containing group is never a subgroup.
        /// </summary>
        public virtual bool IsSubGroup()
        {
            Group group = GetGroup();
            if (group != null)
            {
                return group.IsSubGroup();
            }
            return false;
        }

        public virtual TypeID GetSubDimensionedType()
        {
            return TypeID.None;
        }

        public virtual bool IsActivityRefObject()
        {
            return false;
        }

        /// <summary>
        /// The "LM" and "LF" variable names pick their divisor whatever isMetric says; any other
        /// name falls back to isMetric. For example, 7620 with "LF" gives 7620 / 1524 = 5, even
        /// when isMetric is true.
        /// </summary>
        public static double LinearUnits(double value, bool isMetric, String dimVar)
        {
            if (dimVar.Equals("LM"))
            {
                return value / 5000.0;
            }
            else if (dimVar.Equals("LF"))
            {
                return value / 1524.0;
            }

            if (isMetric)
            {
                return value / 5000.0;
            }
            else
            {
                return value / 1524.0;
            }
        }
        /// <summary>
        /// Divides by the square of the same divisors LinearUnits uses, chosen here by isMetric
        /// alone. "SQ" then divides by 100 and "SY" by 9. For example, a non-metric value of 1524 ×
        /// 1524 × 900 gives 900, which "SY" turns into 100 and "SQ" turns into 9.
        /// </summary>
        public static double AreaUnits(double value, bool isMetric, String dimVar)
        {
            if (isMetric)
            {
                value /= (5000.0 * 5000.0);
            }
            else
            {
                value /= (1524.0 * 1524.0);
            }

            if (dimVar.Equals("SQ"))
            {
                value /= 100.0;
            }
            else
            {
                if (dimVar.Equals("SY"))
                {
                    value /= 9.0;
                }
            }
            return value;
        }
        /// <summary>
        /// Divides by the cube of the metric or non-metric divisor and applies no further scaling
        /// by variable name.
        /// </summary>
        public static double VolumeUnits(double value, bool isMetric)
        {
            if (isMetric)
            {
                value /= (5000.0 * 5000.0 * 5000.0);
            }
            else
            {
                value /= (1524.0 * 1524.0 * 1524.0);
            }

            return value;
        }

        /// <summary>
        /// Base result is 0 and false; subclasses that define variables override this to compute
        /// them, optionally for a single transfer item.
        /// </summary>
        public virtual bool GetVariable(string variable, out double value, ISketchTransferItemDoc item, bool includeNonLineItemVariables)
        {
            value = 0.0;
            return false;
        }
        /// <summary>
        /// These overloads fill in the missing arguments as null or false and end in the
        /// six-argument virtual version.
        /// </summary>
        public void GetVariables(out SketchVars vars, bool getValues)
        {
            GetVariables(out vars, getValues, null, false);
        }
        public void GetVariables(out SketchVars vars, bool getValues, VariableDefs pVarDefs)
        {
            GetVariables(out vars, getValues, pVarDefs, false);
        }
        public virtual void GetVariables(out SketchVars vars, bool getValues,
           VariableDefs pVarDefs, bool inclSubgroups)
        {
            GetVariables(out vars, getValues, pVarDefs, inclSubgroups, false, false);
        }
        /// <summary>
        /// Always assigns a new SketchVars, so vars is never null on return. Each kept definition
        /// adds one entry in definition order, and when pVarDefs is given it receives the matching
        /// definition, so the two lists line up index for index.
        /// </summary>
        public virtual void GetVariables(out SketchVars vars, bool getValues,
           VariableDefs pVarDefs, bool inclSubgroups, bool getFlrRplFromAllItems, bool includeNonLineItemVariables)
        {
            vars = new SketchVars();

            // Null definitions leave vars empty, which the property code treats as no valid
            // variable slots.
            var defs = GetVariableDefs(inclSubgroups, includeNonLineItemVariables);
            if (defs == null)
            {
                return;
            }
            for (int lcv = 0; lcv < defs.Count; ++lcv)
            {
                string name = defs[lcv].name;

                // If a variable name is empty, it is disabled
                if (name.Length == 0)
                {
                    // An empty name ends the scan, so definitions after it are ignored.
                    break;
                }

                double value = 0.0;

                if (getValues)
                {
                    // The lookup uses the name with this object's code prefix or abbreviation
                    // suffix removed. If an earlier definition already produced that variable, its
                    // value is reused instead of calling GetVariable again.
                    string unformattedName = name;
                    UnformatVarName(ref unformattedName);

                    int indexOfVar = vars.FindIndexOfVar(unformattedName);
                    if (indexOfVar != -1)
                    {
                        value = vars.GetValue(indexOfVar);
                    }
                    else
                    {
                        // Only when getFlrRplFromAllItems is set do the three floor-replacement
                        // variables get the per-item summing below; otherwise every variable goes
                        // through a single GetVariable call.
                        if(getFlrRplFromAllItems)
                        {
  
                            if (name.Equals("FLR_RPL")|| name.Equals("FLR_RPL_AS") || name.Equals("FLR_RPL_BS"))
                            {
                                if (this is Room)
                                {
                                    Group roomGrp = this as Group;

                                    // the below logic is necessary (instead of using GetItemsByTypeId) given we delay adding
                                    // to _items on PosSet of roomGrp. Accordingly, if a room's wallgraph shape/bg changes,
                                    // we apply a new flooring def id and delete the old flooring. If we use GetItemsByTypeId
                                    // this will contain two (one flooring and one floorboard)  instead of just one flooringboard,
                                    // as the flooring is removed after being added to a flooringboard.
                                    List<ISketchTransferItemDoc> items = new List<ISketchTransferItemDoc>();
                                    roomGrp.GetItemsByDefID(items, FlooringType.Wood);
                                    roomGrp.GetItemsByDefID(items, FlooringType.Misc);

                                    // Values are summed only over items whose calculation text
                                    // mentions FLR_RPL. GetVariable's return flag is ignored here,
                                    // so an item that yields nothing adds whatever value
                                    // GetVariable leaves in its out parameter.
                                    foreach (var item in items)
                                    {
                                        if (item.Calc.Contains("FLR_RPL"))
                                        {
                                            GetVariable(name, out double itemRplFlr, item, includeNonLineItemVariables);
                                            value += itemRplFlr;
                                        }
                                    }
                                }
                                else
                                {
                                    GetVariable(name, out value, null, includeNonLineItemVariables);
                                }
                            }
                            else
                            {
                                GetVariable(name, out value, null, includeNonLineItemVariables);
                            }
                        }
                        else
                        {
                            GetVariable(name, out value, null, includeNonLineItemVariables);
                        }
                    }
                }

                // The stored name is the name as defined, not the unformatted lookup name.
                vars.Add(name, value);

                if (pVarDefs != null)
                {
                    VariableDef def = defs[lcv];
                    pVarDefs.Add(def);
                }
            }
        }

        /// <summary>
        /// Base implementation has no definitions. Callers treat null as no variables, so slots
        /// stay disabled and lookups fail.
        /// </summary>
        public virtual VariableDefs GetVariableDefs(bool inclSubgroups, bool includeNonLineItemVariables)
        {
            return null;
        }
        public List<VariableDef> GetVariableDefs()
        {
            return GetVariableDefs(false, false);
        }
        public bool GetVariableDef(string name, out VariableDef def)
        {
            return GetVariableDef(name, out def, false);
        }
        /// <summary>
        /// Matches either the name or the description, ignoring case under the current culture, and
        /// returns the first match. The scan stops at the first definition with an empty name. When
        /// nothing matches, def is default and the result is false.
        /// </summary>
        public bool GetVariableDef(string name, out VariableDef def, bool inclSubgroups)
        {
            List<VariableDef> defs = GetVariableDefs(inclSubgroups, false);
            if (defs == null)
            {
                def = default(VariableDef);
                return false;
            }
            foreach (VariableDef varDef in defs)
            {
                string varName = varDef.name;

                // If a variable name is empty, it is disabled
                if (varName.Length == 0)
                {
                    break;
                }

                string desc = varDef.desc;
                if (string.Compare(name, varName, StringComparison.CurrentCultureIgnoreCase) == 0 ||
                    string.Compare(name, desc, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    def = varDef;
                    def.desc = desc;
                    return true;
                }
            }
            def = default(VariableDef);
            return false;
        }
        /// <summary>
        /// Used by ConvertChildren when the object has no name to derive a code from; subclasses
        /// can override it.
        /// </summary>
        public virtual string GetDefaultCode()
        {
            return "CODE";
        }

        /// <summary>
        /// These virtual hooks have neutral results here: no variable candidates, no snapping, no
        /// rules or breakdown, no reaction to wall or vertex moves, and every position counted as
        /// valid.
        /// </summary>
        public virtual bool GetVariableCandidates(DisplayParams dp, PointD pt, VariableRefs variableRefs, bool buddy, bool defaultsOnly)
        {
            return false;
        }

        public virtual bool SnapToWallSurface(WallSurface pSurf, Transform trans, bool forceSnap)
        {
            return false;
        }

        public virtual void GetVariableRules(ExpressionEvaluator evaluator)
        {
            // nothing
        }

        public virtual void GetVariableBreakdown(String variable, List<VariableRef> vars)
        {
            // nothing
        }

        public virtual void WallMoved()
        {
            // nothing
        }
        public virtual void VertexMoved(int end)
        {
            // nothing
        }

        public virtual bool ValidatePosition()
        {
            return true;
        }

        /// <summary>
        /// Always reports true and ignores assignments unless a subclass overrides it.
        /// </summary>
        public virtual bool IsValid { get { return true; } set { } }

        /// <summary>
        /// Lazily yields each object of type T whose bounding cube overlaps bc, in list order. The
        /// count is taken before the loop starts, so items appended during enumeration are not
        /// visited, and removing items while enumerating can shift or break the indexing.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> FindIntersectingObjects<T>(List<Base> objects, BoundingCube bc) where T:Base
        {
            int count = objects.Count;

            for (int lcv = 0; lcv < count; ++lcv)
            {
                var obj = objects[lcv];
                T dimensioned = obj as T;

                if (dimensioned != null)
                {
                    BoundingCube bc2 = obj.GetBoundingCube(null);
                    if (bc.Overlaps(ref bc2))
                    {
                        yield return dimensioned;
                    }
                }
            }
        }

        /// <summary>
        /// Base value is SktID.None, and setting it has no effect unless a subclass overrides the
        /// property.
        /// </summary>
        public virtual SktID ContainGroupID
        {
            get
            { 
                return SktID.None;
            }
            set
            {
                // do nothing
            }
        }

        public virtual double GetFixedWidth()
        {
            return 0.0;
        }

        /// <summary>
        /// Validates code given through back-end and returns result.
        /// </summary>
        public virtual Result ValidateCode(string code)
        {
            return ValidateCodeDimensioned(code);
        }

        /// <summary>
        /// Returns RC_NAME_EMPTY for an empty code and RC_OK_CHANGED_OTHER_PROPS when the code
        /// collides in the containing group; otherwise RC_OK. The uniquified code is produced only
        /// in the local parameter and is not handed back.
        /// </summary>
        public Result ValidateCodeDimensioned(string code)
        {
            Result result = new Result(ResultCodes.RC_OK);

            if (code.Length == 0)
            {
                result.Set((ResultCodes)ResultCodes.RC_NAME_EMPTY);
            }
            else if (MakeCodeUnique(ref code))
            {
                result.Set((ResultCodes)ResultCodes.RC_OK_CHANGED_OTHER_PROPS);
            }

            return result;
        }
        /// <summary>
        /// Recodes from the current Code to the given code and changes the stored code as well as
        /// the variables.
        /// </summary>
        public virtual void ReCode(string code, Group grp) => ReCode(Code, code, grp, false);

        public void ReCode(string code)
        {
            ReCode(code, GetGroup());
        }
        /// <summary>
        /// Does nothing when there is no group or the codes are equal (ordinal comparison, so "kit"
        /// and "KIT" count as different). The mappings are built while Code still holds the old
        /// value, because GetVariableRenameMappings reads the current Code as the old code.
        /// </summary>
        public void ReCode(string oldCode, string newCode, Group grp, bool bOnlyRenameVariables)
        {
            if (grp == null || oldCode.CompareTo(newCode) == 0)
            {
                return;
            }

            Dictionary<string, string> mappings = GetVariableRenameMappings(newCode);
            if (!bOnlyRenameVariables)
            {
                Code = newCode;
            }

            // The host renames variable references within the scope of the group's grouping
            // element.
            GroupingElement elem = new GroupingElement();
            grp.InitializeGrpElem(elem);

            // restore the old code if the variables could not be renamed
            if (Host.RenameVariables(elem, mappings) != Status.OK && !bOnlyRenameVariables)
            {
                Code = oldCode;
            }
        }
        /// <summary>
        /// Maps each variable's long name under the old code to its long name under the new code.
        /// For example, with code "KIT" changed to "DEN", "SF" maps "KIT.SF" to "DEN.SF". An equal
        /// code returns an empty map.
        /// </summary>
        public Dictionary<string, string> GetVariableRenameMappings(string newCode)
        {
            string oldCode = Code;
            if (oldCode.CompareTo(newCode) == 0)
            {
                return new Dictionary<string, string>();
            }

            SketchVars vars;
            GetVariables(out vars, false);
            int count = vars.Count;
            Dictionary<string, string> mappings = new Dictionary<string, string>(count);
            for (int lcv = 0; lcv < count; ++lcv)
            {
                // Code is switched back and forth so that FormatLongVarName, which reads Code, can
                // produce both forms. It is restored to the old code after the loop.
                Code = oldCode;
                string oldName = FormatLongVarName(vars.GetVar(lcv));
                Code = newCode;
                string newName = FormatLongVarName(vars.GetVar(lcv));
                mappings.Add(oldName, newName);

                // The short form depends only on the abbreviation, not the code, so it maps to
                // itself; for example, "SF" with abbreviation "R2" maps "SFR2" to "SFR2".
                string shortName = vars.GetVar(lcv);
                shortName = FormatShortVarName(shortName);
                mappings.Add(shortName, shortName);
            }
            Code = oldCode;

            return mappings;
        }

        public virtual void BeforeRemovedFromValbenixItems()
        {
        }

        public bool MakeCodeUnique(ref string code)
        {
            return MakeCodeUnique(ref code, GetGroup());
        }
        /// <summary>
        /// Collects the codes of every other Dimensioned in the group, and the group's own code
        /// when it is a different object whose code equals the candidate. On a clash the code is
        /// uniquified in place and true is returned. A null group leaves the code unchanged and
        /// returns false.
        /// </summary>
        public bool MakeCodeUnique(ref string code, Group group)
        {
            bool changed = false;
            if (group != null)
            {
                Namespace ns = new Namespace();
                ns.SetValidation(false);

                if (group.ID != ID && code == group.Code)
                {
                    ns.Add(group.Code);
                }

                Dimensioneds dims = new Dimensioneds();
                group.GetAllDimensioned(dims);
                foreach (Dimensioned dim in dims)
                {
                    // This object's own entry is skipped, so keeping its current code never counts
                    // as a clash.
                    if (dim.ID != ID)
                    {
                        ns.Add(dim.Code);
                    }
                }

                if (ns.Contains(code))
                {
                    ns.Uniquify(ref code);
                    changed = true;
                }
            }
            return changed;
        }
        /// <summary>
        /// Resets this object's code and then the codes of all Dimensioned descendants. When one
        /// namespace is shared, each new code is uniquified against the ones produced before it;
        /// without it, codes are only normalized.
        /// </summary>
        public void ResetCodes(Namespace ns = null)
        {
            ResetCode(ns);
            foreach (Dimensioned dim in this.AllRecursive<Dimensioned>())
            {
                dim.ResetCode(ns);
            }
        }
        /// <summary>
        /// An object with a null or empty Name keeps its existing code.
        /// </summary>
        private void ResetCode(Namespace ns = null)
        {
            if (!string.IsNullOrEmpty(Name))
            {
                Code = GetValidCodeFromName(Host, Name, ns);
            }
        }
        /// <summary>
        /// Does nothing without a group. Otherwise it makes the current code unique in the group,
        /// takes a unique number for this type from the group excluding this object's ID, recodes,
        /// and only then stores the number, so the rename runs while the old abbreviation is still
        /// in place.
        /// </summary>
        internal void SetCodeAndAbbrev(TypeID typeId, Group pGroup)
        {
            if (pGroup == null)
            {
                return;
            }

            string code = Code;
            MakeCodeUnique(ref code, pGroup);
            int abbrevNum = pGroup.GetUniqueNumber(typeId, ID);
            ReCode(code, pGroup);
            AbbrevNum = abbrevNum;
        }

        /// <summary>
        /// The prefix followed by the number; for example, "R" and 3 give "R3". With the defaults
        /// from Construct, the result is "0".
        /// </summary>
        public string GetAbbrev()
        {
            return _abbrevPrefix + _abbrevNum.ToString();
        }
        /// <summary>
        /// Adds every variable twice: first in long form (or by its plain name for a subgroup of a
        /// wire-face group in group mode), then in short form. For example, code "KIT",
        /// abbreviation "R1" and variable "SF" give "KIT.SF" and "SFR1" with the same value.
        /// </summary>
        public void GetFormattedVars(SketchVars vars, bool getValues)
        {
            SketchVars dimVars;
            GetVariables(out dimVars, getValues);
            if (dimVars == null)
            {
                return;
            }

            string name;
            double value;
            int count = dimVars.Count;

            // sub groups of a wire face group keep the plain variable names
            bool plainNames = false;
            RoofWireFace wireFace = this as RoofWireFace;
            if (wireFace != null && wireFace.IsWireFaceGroupMode)
            {
                plainNames = IsSubGroup();
            }

            for (int lcv = 0; lcv < count; ++lcv)
            {
                if (plainNames)
                {
                    name = dimVars.GetVar(lcv);
                }
                else
                {
                    name = FormatLongVarName(dimVars.GetVar(lcv));
                }
                value = dimVars.GetValue(lcv);
                vars.Add(name, value);
            }
            // This second pass adds the short forms after all the long ones, so the output holds
            // twice as many entries as the input.
            for (int lcv = 0; lcv < count; ++lcv)
            {
                name = dimVars.GetVar(lcv);
                value = dimVars.GetValue(lcv);
                name = FormatShortVarName(name);
                vars.Add(name, value);
            }
        }
        /// <summary>
        /// Appends the abbreviation to the name as given, without first stripping any existing
        /// suffix.
        /// </summary>
        public string FormatShortVarName(string name)
        {
            return name + GetAbbrev();
        }
        public string FormatLongVarName(string name)
        {
            return FormatLongVarName(name, false);
        }
        /// <summary>
        /// Any existing prefix or suffix belonging to this object is stripped first, so "KIT.SF"
        /// and "SF" both become "KIT.SF" under code "kit".
        /// </summary>
        public string FormatLongVarName(string name, bool translate)
        {
            string prefix = Code;
            prefix = prefix.ToUpper();
            prefix = prefix + '.';

            string varName = name;
            UnformatVarName(ref varName);
            return varName.Insert(0, prefix);
        }
        /// <summary>
        /// Strips this object's code prefix or abbreviation suffix, reporting which case applied.
        /// The name is changed only when the result is BUSINESS_VARIABLE_UNFORMATTED.
        /// </summary>
        public Result UnformatVarName(ref string name)
        {
            int dot = name.IndexOf('.');
            // A dot at position 0 is not treated as a code separator, so such a name falls through
            // to the suffix check.
            if (dot > 0)
            {
                string code = name.Substring(0, dot);
                string myCode = Code;
                bool isSubGroup = IsSubGroup();
                code = code.ToUpper();
                myCode = myCode.ToUpper();
                // The prefix is compared in upper case with this object's code. "MAIN" is also
                // accepted as a prefix, but only when the object is not a subgroup. For example,
                // "kit.SF" under code "KIT" becomes "SF".
                if (code.Equals(myCode) || (!isSubGroup && code.Equals("MAIN")))
                {
                    name = name.Remove(0, dot + 1);
                    return new Result(ResultCodes.BUSINESS_VARIABLE_UNFORMATTED, null);
                }
                // A dotted name with another object's code is left untouched, and the suffix check
                // is not tried.
                return new Result(ResultCodes.BUSINESS_VARIABLE_CODE_MISMATCH, null);
            }

            // The suffix must be strictly shorter than the name and is matched ignoring case. For
            // example, "SFR1" with abbreviation "R1" becomes "SF", but "R1" alone is not stripped.
            string abbrev = GetAbbrev();
            int length = name.Length;
            if (length > abbrev.Length &&
                string.Compare(abbrev, 0, name, length - abbrev.Length, abbrev.Length, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                // Only in metric mode is the last two-character suffix checked, so a name ending
                // in "M2" with abbreviation "2", or in "M3" with abbreviation "3", keeps its digit
                // and reports not formatted.
                bool isMetric = GetIsMetric();
                string suffix = "";
                if (isMetric)
                {
                    if (length > 2)
                    {
                        suffix = name.Substring(length - 2, 2);
                    }
                    else
                    {
                        suffix = name;
                    }
                }

                // metric area and volume units end in a digit that is not an abbreviation
                if (!isMetric ||
                    ((!suffix.Equals("M2") || !abbrev.Equals("2")) && (!suffix.Equals("M3") || !abbrev.Equals("3"))))
                {
                    name = name.Substring(0, length - abbrev.Length);
                    return new Result(ResultCodes.BUSINESS_VARIABLE_UNFORMATTED, null);
                }
            }
            return new Result(ResultCodes.BUSINESS_VARIABLE_NOT_FORMATTED, null);
        }
        public VariableRef CreateVariableRef(string var)
        {
            return new VariableRef(var, ID, this);
        }
        public VariableRef CreateVariableRef(string var, ISketchTransferItemDoc item)
        {
            return new VariableRef(var, ID, this, item);
        }

        /// <summary>
        /// When regrouping is requested, the level regroups and its dirty flag is cleared
        /// afterwards. Quantities are then recalculated for the containing group's element only
        /// when both a group and a host exist.
        /// </summary>
        public void RecalculateLineItemQuantities(bool updateLevelGrouping, bool refreshUI)
        {
            IHost host = Host;
            if (updateLevelGrouping)
            {
                Level level = GetLevel();
                if (level != null)
                {
                    level.UpdateGrouping(false);
                    level.Dirty = false;
                }
            }

            GroupingElement elem = new GroupingElement();
            Group group = GetGroup();
            if (group != null)
            {
                group.InitializeGrpElem(elem);
                if (host != null)
                {
                    host.RecalculateAllQuantities(elem);
                }
            }

            // The UI refresh calls the host directly, without the null check used for the
            // recalculation.
            if (refreshUI)
            {
                host.UIExchangeFromSketch();
            }
        }

        /// <summary>
        /// Returns false when custom report groups are not enabled. An empty name removes any
        /// current assignment and returns true. An existing group whose name matches ignoring case
        /// is joined without further processing. Otherwise a new group is created, joined, and the
        /// document's algorithm and grouping processors are run.
        /// </summary>
        public bool SetCustomGroup(string customGroupName, bool isDefault = false)
        {
            if (!IsOn(Spec.AllowCustomReportGroups))
            {
                return false;
            }

            Level level = GetLevel();
            // A group is first separated together with its subgroups; AppendUnique makes sure this
            // object's own ID is in the list exactly once.
            if (IsA(TypeID.Group))
            {
                Group group = (Group)this;
                SubGroup subGroup = new SubGroup(level);
                SktIDs ids = group.GetSubGroupIDs();
                ids.AppendUnique(ID);
                subGroup.Separate(ids);
            }

            // The source group is read after the separation, so it reflects where the object sits
            // once separated.
            Group fromGroup = GetGroup();
            if (string.IsNullOrEmpty(customGroupName))
            {
                if (_customGrpID != SktID.None)
                {
                    SetCustomGroupHelper(string.Empty, SktID.None, fromGroup, GetGroup());
                }
                return true;
            }

            // Names and codes on the level are made unique before the custom group is looked up or
            // created.
            Namespace names = new Namespace();
            Namespace codes = new Namespace();
            level.GetDimensionedNamesAndCodes(names, codes, ID);
            level.MakeNamesUnique(names, codes, this, true, false, false);

            foreach (CustomReportGroup customGroup in CustomReportGroup.GetAllCustomReportGroups(level))
            {
                if (string.Compare(customGroup.Name, customGroupName, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    SetCustomGroupHelper(customGroup.Name, customGroup.ID, fromGroup, customGroup);
                    return true;
                }
            }

            // The name is passed by ref, so the created group may carry an adjusted name, and
            // newGroup.Name is what gets stored. A null result fails the call without changing
            // membership.
            CustomReportGroup newGroup = CustomReportGroup.CreateNewCustomGroup(ref customGroupName, level, isDefault);
            if (newGroup == null)
            {
                return false;
            }
            SetCustomGroupHelper(newGroup.Name, newGroup.ID, fromGroup, newGroup);

            Document doc = this.Document;
            UpdateAlgorithmProcessor algorithmProcessor = new UpdateAlgorithmProcessor();
            algorithmProcessor.Process(doc);
            UpdateGroupingProcessor groupingProcessor = new UpdateGroupingProcessor(null);
            groupingProcessor.Process(doc);
            return true;
        }
        /// <summary>
        /// The order matters: line items and variable references are removed against the old group
        /// before contained sectors and shapes move and the stored name and ID change. Membership
        /// is updated last, on both the old and the new custom group.
        /// </summary>
        private void SetCustomGroupHelper(string newCustGroupName, SktID newCustGrpId, Group fromGroup, Group toGroup)
        {
            if (newCustGrpId == SktID.None)
            {
                // find the group this object falls into without a custom group
                SktID savedID = _customGrpID;
                _customGrpID = SktID.None;
                toGroup = GetGroup();
                _customGrpID = savedID;
            }

            // customGroup is null when the target is not a custom report group, such as the
            // regular group found when clearing; that null is passed on to the sector and shape
            // moves.
            CustomReportGroup customGroup = toGroup as CustomReportGroup;
            DeleteLineItemsForCustomGroupMove(fromGroup);
            MoveContainedSectorsToCustomGroup(customGroup);
            MoveContainedShapesToCustomGroup(customGroup);
            _customGrpName = newCustGroupName;
            _customGrpID = newCustGrpId;
            (fromGroup as CustomReportGroup)?.RemoveMember(this);
            customGroup?.AddMember(this);
        }
        /// <summary>
        /// Does nothing without a source group. A subgroup is resolved to its main group so that
        /// the grouping element covers the whole main group. The level's sectors and shapes are
        /// taken once here and passed down; the shapes are copied into a new list. Line items are
        /// removed first, then variable references are renamed away.
        /// </summary>
        private void DeleteLineItemsForCustomGroupMove(Group fromGroup)
        {
            if (fromGroup == null)
            {
                return;
            }

            Level level = GetLevel();
            GroupingElement elem = new GroupingElement();
            Group mainGroup = fromGroup.IsSubGroup() ? fromGroup.GetMainGroup() : fromGroup;
            mainGroup.InitializeGrpElem(elem);
            Sectors levelSectors = new Sectors(level.GetSectors());
            List<Shape> levelShapes = new List<Shape>(level.GetShapes());
            DeleteLineItemsForCustomGroupMoveRecurse(this, elem, levelSectors, levelShapes);
            DeleteAllReferencesRecurse(this, elem, levelSectors, levelShapes, Host);
        }
        /// <summary>
        /// Children are handled before dim itself. Contained sectors and shapes are handled with
        /// null lists so they do not scan the level again. RemoveItems is called with -1 for dim.
        /// </summary>
        private void DeleteLineItemsForCustomGroupMoveRecurse(Dimensioned dim, GroupingElement elem, Sectors levelSectors, List<Shape> levelShapes)
        {
            foreach (Dimensioned child in dim.ChildrenOfType<Dimensioned>())
            {
                child.DeleteLineItemsForCustomGroupMoveRecurse(child, elem, levelSectors, levelShapes);
            }
            if (levelSectors != null)
            {
                foreach (Sector sector in levelSectors)
                {
                    if (sector.IsContainedBy(dim))
                    {
                        sector.DeleteLineItemsForCustomGroupMoveRecurse(sector, elem, null, null);
                    }
                }
            }
            if (levelShapes != null)
            {
                foreach (Shape shape in levelShapes)
                {
                    if (shape.IsContainedBy(dim))
                    {
                        shape.DeleteLineItemsForCustomGroupMoveRecurse(shape, elem, null, null);
                    }
                }
            }
            LineItemPasteInfo.RemoveItems(dim, -1);
        }
        /// <summary>
        /// Mirrors the line-item recursion: descendants first, then contained sectors and shapes,
        /// then dim's own variables in both long and short forms, each mapped to an empty string
        /// through the host.
        /// </summary>
        private void DeleteAllReferencesRecurse(Dimensioned dim, GroupingElement elem, Sectors levelSectors, List<Shape> levelShapes, IHost host)
        {
            if (dim == null || elem == null)
            {
                return;
            }

            foreach (Dimensioned child in dim.ChildrenOfType<Dimensioned>())
            {
                child.DeleteAllReferencesRecurse(child, elem, levelSectors, levelShapes, host);
            }
            if (levelSectors != null)
            {
                foreach (Sector sector in levelSectors)
                {
                    if (sector.IsContainedBy(dim))
                    {
                        sector.DeleteAllReferencesRecurse(sector, elem, null, null, host);
                    }
                }
            }
            if (levelShapes != null)
            {
                foreach (Shape shape in levelShapes)
                {
                    if (shape.IsContainedBy(dim))
                    {
                        shape.DeleteAllReferencesRecurse(shape, elem, null, null, host);
                    }
                }
            }

            // rename every variable of this object to nothing
            SketchVars vars = new SketchVars(30);
            // GetFormattedVars supplies both name forms, so references written either way are
            // cleared.
            dim.GetFormattedVars(vars, false);
            int count = vars.Count;
            Dictionary<string, string> mappings = new Dictionary<string, string>(count);
            for (int lcv = 0; lcv < count; ++lcv)
            {
                mappings.Add(vars.GetVar(lcv), string.Empty);
            }
            host.RenameVariables(elem, mappings);
        }
        /// <summary>
        /// Returns false if either group is missing and true at once when the source group's
        /// element holds no line items. ItemModificationInProgress is set only for the duration of
        /// the recursive move.
        /// </summary>
        private bool MoveLineItemsForCustomGroupMove(Group from, Group to, List<Sector> movedSectors)
        {
            if (from == null || to == null)
            {
                return false;
            }

            IHost host = Host;
            GroupingElement elem = new GroupingElement();
            from.InitializeGrpElem(elem);
            if (!host.ContainsLineItems(elem))
            {
                return true;
            }

            host.ItemModificationInProgress = true;
            MoveLineItemsToGroupRecurseHelper(from, to, host, movedSectors);
            host.ItemModificationInProgress = false;
            return true;
        }
        /// <summary>
        /// Descendants move their items first; then, at each level, every sector in movedSectors
        /// and this object itself have their line items moved from fromGroup to toGroup.
        /// </summary>
        private void MoveLineItemsToGroupRecurseHelper(Group fromGroup, Group toGroup, IHost pHost, List<Sector> movedSectors)
        {
            foreach (Dimensioned child in this.ChildrenOfType<Dimensioned>())
            {
                child.MoveLineItemsToGroupRecurseHelper(fromGroup, toGroup, pHost, movedSectors);
            }
            foreach (Sector sector in movedSectors)
            {
                pHost.MoveLineItems(sector, fromGroup, toGroup);
            }
            pHost.MoveLineItems(this, fromGroup, toGroup);
        }
        /// <summary>
        /// Checks both this object's child sectors and the level's sectors, and moves every sector
        /// that this object contains. Each such sector is also recorded in the returned list.
        /// </summary>
        protected List<Sector> MoveContainedSectorsToCustomGroup(CustomReportGroup group)
        {
            Sectors moved = new Sectors();

            void TestSector(Sector sector)
            {
                if (sector.IsContainedBy(this))
                {
                    // The sector is passed as the from-group, so this object's removal and
                    // renaming run against the sector's main group element before the sector
                    // moves.
                    DeleteLineItemsForCustomGroupMove(sector);
                    sector.MoveToCustomGroup(group);
                    moved.Add(sector);
                }
            }

            foreach (Sector childSector in this.ChildrenOfType<Sector>())
            {
                TestSector(childSector);
            }
            foreach (Sector levelSector in GetLevel().ChildrenOfType<Sector>())
            {
                TestSector(levelSector);
            }
            return moved;
        }
        /// <summary>
        /// Same pattern as the sector move, for child shapes and the level's shapes, without
        /// returning the moved list.
        /// </summary>
        protected void MoveContainedShapesToCustomGroup(CustomReportGroup group)
        {
            void TestShape(Shape shape)
            {
                if (shape.IsContainedBy(this))
                {
                    DeleteLineItemsForCustomGroupMove(shape);
                    shape.MoveToCustomGroup(group);
                }
            }

            foreach (Shape childShape in this.ChildrenOfType<Shape>())
            {
                TestShape(childShape);
            }
            foreach (Shape levelShape in GetLevel().GetShapes())
            {
                TestShape(levelShape);
            }
        }

        /// <summary>
        /// Linear membership test; an empty array yields false.
        /// </summary>
        protected bool IsValidFrameMaterial(FRAME_MATERIAL_ID id, FRAME_MATERIAL_ID[] materials)
        {
            bool valid = false;
            foreach (FRAME_MATERIAL_ID material in materials)
            {
                if (material == id)
                {
                    valid = true;
                    break;
                }
            }
            return valid;
        }
        /// <summary>
        /// Virtual accessors over the same field as the FixedWidth property, so a subclass can
        /// redirect one without changing the other.
        /// </summary>
        protected virtual bool GetIsFixedWidth()
        {
            return _fixedWidth;
        }
        protected virtual void SetIsFixedWidth(bool val)
        {
            _fixedWidth = val;
        }

        public bool StandardSetDrawProps(DisplayParams dp, int normalID, out RenderFillType rft)
        {
            bool drawPropChanged;
            return StandardSetDrawProps(dp, normalID, out rft, out drawPropChanged);
        }
        /// <summary>
        /// normalID is cast straight to DrawingProps for the base call, and drawPropChanged comes
        /// from the base. The result is always true.
        /// </summary>
        public bool StandardSetDrawProps(DisplayParams dp, int normalID, out RenderFillType rft, out bool drawPropChanged)
        {
            base.StandardSetDrawProps(dp, (DrawingProps)normalID, out rft, out drawPropChanged);
            // The display flag is tested as given. When it is on, or when IsSelectiveViewFlagOn(0,
            // null) is true, the object is drawn dashed as an outline. With a null view that call
            // is true only when FilterOut() holds and the object's selective view mode is zero.
            if (dp.view.IsDisplayFlagOn(4194304u) || IsSelectiveViewFlagOn(0u, null))
            {
                dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
                rft = RenderFillType.RFT_OUTLINE;
            }
            return true;
        }

        /// <summary>
        /// Answers whether the view has the given flag on, unless the view lacks the object's own
        /// selective view flag and FilterOut() is true. In that case the answer becomes whether
        /// flag equals that own flag. A null view counts as having no flags.
        /// </summary>
        public override bool IsSelectiveViewFlagOn(uint flag, View view)
        {
            SelectiveViewFlags selectiveViewMode;
            SelectiveViewFlags opposite;
            GetSelectiveViewFlags(out selectiveViewMode, out opposite);

            bool result = (view != null && view.IsSelectiveViewFlagOn(flag)) == true;
            // The second check below overwrites this value whenever it is false, so in effect it
            // only records whether the view has the object's own flag on.
            bool isCorrectSelectiveFlagOn = (view != null && view.IsSelectiveViewFlagOn((uint)selectiveViewMode)) == true && flag == (uint)selectiveViewMode;

            if (!isCorrectSelectiveFlagOn)
            {
                isCorrectSelectiveFlagOn = (view != null && view.IsSelectiveViewFlagOn((uint)selectiveViewMode)) == true;
            }


            bool filterOut = false;

            // FilterOut() is consulted only when the view does not show the object's own selective
            // flag.
            if (!isCorrectSelectiveFlagOn)
            {
                filterOut = FilterOut();
            }

            if (filterOut)
            {
                result = flag == (uint)selectiveViewMode;
            }

            return result;
        }

        /// <summary>
        /// The selective view mode comes from the stored element type and class, with the final
        /// argument fixed to false.
        /// </summary>
        public override SelectiveViewMode GetSelectiveViewMode(DisplayParams dp)
        {
            return GetSelectiveViewMode(_piElementType, _piElementClass, dp, false);
        }

        /// <summary>
        /// Filtering follows the containing group; an object with no group is never filtered.
        /// </summary>
        protected override Base.FilteredState DetermineFilteredState()
        {
            var group = GetGroup();

            if (group == null || !group.IsFiltered)
            {
                return Base.FilteredState.FS_NOT_FILTERED;
            }
            else
            {
                return Base.FilteredState.FS_FILTERED;
            }
        }

        /// <summary>
        /// Resolves a reference such as "KIT.SF" (code "KIT", variable "SF") or "SFR1" (variable
        /// "SF", abbreviation "R1") against the first item whose code or abbreviation matches,
        /// ignoring case. That item's GetVariable result is returned even when it fails; later
        /// items are not tried.
        /// </summary>
        internal static bool CheckDimensionedVariable(IEnumerable<Dimensioned> items, String name, out double value, 
            ISketchTransferItemDoc item, bool includeNonLineItemVariables)
        {
            // Names shorter than four characters are rejected before any parsing.
            if (name == null || name.Length < 4)
            {
                value = 0.0;
                return false;
            }

            String var;
            int i;
            String code  = String.Empty,
                   abbrev = String.Empty;
            // The first dot splits the name, so with more than one dot everything after the first
            // dot is the variable name.
            if ((i = name.IndexOf('.')) >= 0)
            {
                code = name.Substring(0, i);   // extract items code
                var = name.Substring(i + 1);   // extract variable
            }
            else {
                // Without a dot, the variable is always taken as the first two characters, with
                // the length of "SF" used as the split point, and the rest as the abbreviation.
                int pos = "SF".Length;
                var  = name.Substring(0, pos);
                abbrev  = name.Substring(pos);
            }

            foreach (Dimensioned dim in items)
            {
                String dimCode   = dim.Code;
                String dimAbbrev = dim.GetAbbrev();
                if (String.Compare(dimCode, code, true) == 0 ||
                    String.Compare(dimAbbrev, abbrev, true) == 0)
                {
                    return dim.GetVariable(var, out value, item, includeNonLineItemVariables);
                }
            }

            value = 0.0;
            return false;
        }
        #endregion

        /// <summary>
        /// Parse flex flow additional data string to list of 2-tuple of value and string
        /// </summary>
        public List<Tuple<string, string>> ParseAdditionalData()
        {
            // Splits on ';' and then '='. For example, "a=1;b=2" gives (a,1) and (b,2), while
            // entries such as "c" or "d=e=f" are dropped. Order and duplicate keys are kept, and
            // an empty or null string gives an empty list.
            List<Tuple<string, string>> results = new List<Tuple<string, string>>();

            if (!string.IsNullOrEmpty(_PIAdditionalData))
            {
                var parts = _PIAdditionalData.Split(';');
                foreach (var p in parts)
                {
                    var pp = p.Split('=');
                    if (pp.Length == 2)
                    {
                        results.Add(new Tuple<string, string>(pp[0], pp[1]));
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Returns the value of the first entry whose key matches ignoring case (ordinal), or an
        /// empty string when none matches.
        /// </summary>
        public string GetAdditionalDataValue(List<Tuple<string, string>> list, string name)
        {
            foreach (var t in list)
            {
                if (string.Compare(t.Item1, name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return t.Item2;
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Replaces only the first entry whose key matches ignoring case, storing the name in the
        /// casing passed in; otherwise appends a new entry at the end.
        /// </summary>
        public void AddOrReplaceAdditionalData(List<Tuple<string, string>> list, string name, string value)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                if (string.Compare(list[i].Item1, name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    list[i] = new Tuple<string, string>(name, value);
                    return;
                }
            }
            list.Add(new Tuple<string, string>(name, value));
        }
        /// <summary>
        /// Removes only the first matching entry; later duplicates stay.
        /// </summary>
        public void RemoveAdditionalData(List<Tuple<string, string>> list, string name)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                if (string.Compare(list[i].Item1, name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    list.RemoveAt(i);
                    return;
                }
            }
        }
        /// <summary>
        /// Overwrites _PIAdditionalData with the list joined as key=value pairs separated by ';'.
        /// An empty list gives an empty string. Keys or values that contain ';' or '=' will not
        /// read back the same through ParseAdditionalData.
        /// </summary>
        public void WriteAdditionalData(List<Tuple<string, string>> list)
        {
            StringBuilder builder = new StringBuilder();
            foreach (var t in list)
            {
                if (builder.Length > 0)
                {
                    builder.Append(';');
                }
                builder.Append(t.Item1);
                builder.Append('=');
                builder.Append(t.Item2);
            }
            _PIAdditionalData = builder.ToString();
        }

        /// <summary>
        /// Logic for adding to render list, convenient when using Renderlist in many dimensioneds.
        /// </summary>
        public void AddtoRenderList(Polygons polys, Polygon internalPolygon, RenderList renderList, int textureID)
        {
            // The texture is anchored at the internal polygon's first point and oriented along its
            // side 1. One surface normal per polygon is flattened into three doubles each, in
            // polygon order.
            PointD texOrigin = internalPolygon.P0;
            PointD texUp = internalPolygon.GetSideVector(1);

            List<double> norms = new List<double>(polys.Count * 3);
            foreach (Polygon o in polys)
            {
                PointD normals = o.GetSurfaceNormal();
                norms.Add(normals.X);
                norms.Add(normals.Y);
                norms.Add(normals.Z);
            }
            AddToRenderList(polys, renderList, norms, texOrigin, texUp, textureID);
        }
        /// <summary>
        /// Tessellates the polygons with the given normals. When the texture resolves to ID 0, a
        /// plain polygon is emitted; otherwise texture coordinates are computed from the origin and
        /// up vector and a textured polygon is emitted. setID defaults to 0.
        /// </summary>
        public void AddToRenderList(Polygons poly, RenderList renderList, List<double> norms, PointD texOrigin, PointD texUp, int textureID, long setID = 0)
        {
            Texture texture = new Texture(textureID, Host);
            int texID = texture.GetID();
            TessInfo tessInfo = new TessInfo();
            tessInfo.Tesselate(poly, norms);
            if (texID != 0)
            {
                GeomD geomD = new GeomD();
                texture.CalculateCoords(tessInfo, texOrigin, texUp, geomD);
                renderList.TexturedPolygon(tessInfo, geomD.GetPoints(), texID, setID);
            }
            else
            {
                renderList.Polygon(tessInfo, setID);
            }
        }
    }
}
