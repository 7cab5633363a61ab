/*
 * Holds the sketch settings of a price list item and converts them between stored text and usable
 * properties. The three constructors that take data call Load. Load first reads the SKL, SKD, SKR,
 * SKA, SKI and SKS tags, then reads a semicolon-separated options string. Both sources are split
 * into name/value pairs by the nested NameValueList parser. The attach-to list, the three
 * dimension arrays and Waste_Contributions are shared state: loading fills them, and the
 * placement, option-list and roof waste methods read them. CalculateRoofWaste records each waste
 * term in Waste_Contributions, and GetRoofWasteNote and GetDetailedRoofNote format those recorded
 * terms as RTF text, so the notes must be built after the calculation.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Jalterel.Core.Calculations;
using Sketch.Interface;
using Jalterel.Core.Pricelist;
using System.Collections.ObjectModel;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Calculations;
using System.Text.RegularExpressions;
using Tag = Core.Data.Tag;
using TagCollection = Core.Data.TagCollection;
using TagTypeEnum = Core.Data.TagTypeEnum;
using UnitConvert = Jalterel.Core.Project.Calculations.UnitConvert;
using SysMath = Jalterel.Core.Calculations.SysMath;

namespace Ixrerio.Busi.PL
{
    /// <summary>
    /// Represents all of the Sketch related information attached to a pricelist item.
    /// </summary>
    public class ItemDef2 : IItemDef2
    {
        #region Public Constants

        /// <summary>
        /// Used by GetNumberOfTabs: every five characters of padding, rounded up, become one tab
        /// character.
        /// </summary>
        public const int NUMBER_OF_CHARS_PER_TAB = 5 ;

        #endregion

        #region Public Properties

        /// <summary>
        /// Stays null until AddLoadErrorMsg adds the first entry, and entries are only added while
        /// AllowLoadErrorStrings is true; each entry ends with a newline.
        /// </summary>
        public List<string> LoadErrors { get; set;}
        /// <summary>
        /// Same lifecycle as LoadErrors; AddParseErrorOrWarningMsg fills it only with parser
        /// warnings when no parser error message exists.
        /// </summary>
        public List<string> LoadWarnings { get; set; }

        /// <summary>
        /// Set by a "DoorDbl" attribute in the SKA tag, whatever its value, or by SetOptions;
        /// GetAttributesTagVal writes it back as a name-only "DoorDbl" entry.
        /// </summary>
        public bool DoubleDoor { get; private set; }
        /// <summary>
        /// These four strings come either from SKA attribute values or from ItemDefTags tag strings
        /// chosen in SetOptions, and they are null when not set.
        /// </summary>
        public string OpeningShape { get; private set; }
        public string WindowType { get; private set; }
        public string DoorType { get; private set; }
        public string DoorStyle { get; private set; }

        public bool HasExcludeRemoveActAttrib => ExcludeRemoveActOptions;

        /// <summary>
        /// True when any rounding or roof waste setting is present; through HasRoofWasteCalc, a
        /// roof class or addon only counts when InSketch is also set.
        /// </summary>
        public bool ExcludeRemoveActOptions => HasBundleRounding || HasRollBundleRounding || HasRoofWaste || HasRoofClass || HasRoofWasteCalc;

        /// <summary>
        /// The same conditions as ExcludeRemoveActOptions plus carpet or vinyl flooring, which are
        /// the cases where ItemOptionsData returns a non-empty list.
        /// </summary>
        public bool HasItemEditableOptions => IsFlooring || HasBundleRounding || HasRollBundleRounding || HasRoofWaste || HasRoofClass || HasRoofWasteCalc;

        /// <summary>
        /// Set by the "Bundles" and "RollBundles" option keys and by SetOptions. SetOptions sets at
        /// most one of the pair, but loading an options string that holds both keys sets both, and
        /// ItemOptionsData then offers only the roll choice.
        /// </summary>
        public bool HasBundleRounding { get; private set; }
        public bool HasRollBundleRounding { get; private set; }
        public bool HasRoofWaste { get; private set; }
        public bool HasAutoRidgeHipCap { get; private set; }
        public bool HasAutoEaveStarter { get; private set; }
        public bool HasAutoRakeStarter { get; private set; }
        /// <summary>
        /// Raw text of the "Valleys" option; RoofAutoWasteOpts preselects choice 1 or 2 for "1" or
        /// "2" and choice 0 for anything else, including null.
        /// </summary>
        public string UserPrefAutoValleys { get; private set; }
        public RoofClass RoofClass { get; private set; }
        public RoofAddon RoofAddon { get; private set; }
        public RoofMaterials RoofMaterials { get; private set; }
        /// <summary>
        /// Parsed from the "RoofExposure" option; GetExposureDefault uses it, truncated to an int,
        /// only when it is positive.
        /// </summary>
        public double RoofExposure { get; private set; }
        /// <summary>
        /// Any "InSketch" value other than "0" makes this true; it gates every auto-calculated roof
        /// waste feature through HasRoofWasteCalc.
        /// </summary>
        public bool InSketch { get; private set; }
        public bool IsRoofWasteNote { get; private set; }

        /// <summary>
        /// Adds newValue onto an existing entry instead of replacing it, so repeated calculations
        /// on the same instance accumulate. Example: "CrewFactor" holding 2.0 plus 1.5 becomes 3.5.
        /// A null dictionary is ignored, which is the state left by the parameterless constructor
        /// because only LoadOptions creates Waste_Contributions.
        /// </summary>
        public void AddOrUpdate(Dictionary<string, double> dict, string key, double newValue)
        {
            if (dict == null) 
                return; 

            double temp;
            if (dict.TryGetValue(key, out temp)) 
                dict[key] = temp + newValue; 
            else 
                dict.Add(key, newValue);
        }
        #endregion

        #region Item Option Properties

        /// <summary>
        /// Relies on the numeric order of RoofAddon: any value above None counts as an addon.
        /// </summary>
        public bool HasRoofAddon => RoofAddon > RoofAddon.None;

        /// <summary>
        /// The auto-calculate features require both a usable roof class or addon and the InSketch
        /// option.
        /// </summary>
        public bool HasRoofWasteCalc => (HasRoofClass || HasRoofAddon) && InSketch;

        /// <summary>
        /// Accepts class values above 0 up to and including Wood, so any class numbered above Wood
        /// does not count.
        /// </summary>
        public bool HasRoofClass => 0 < RoofClass && RoofClass <= RoofClass.Wood;

        /// <summary>
        /// A blank or whitespace type counts as unset; GetAttributesTagVal checks IsDoor first, so
        /// an item with both types is stored as a door.
        /// </summary>
        public bool IsWindow => !string.IsNullOrWhiteSpace(WindowType);
        public bool IsDoor => !string.IsNullOrWhiteSpace(DoorType);

        #endregion

        #region Hidden Properties

        /// <summary>
        /// Set by Load; AttachesToDefaultRefObj turns it into a default sketch variable through
        /// GetDefaultSketchVarForUnit.
        /// </summary>
        public string Unit { get; private set; }
        public int SymbolID { get; private set; }
        public int IconID { get; private set; }

        #endregion

        #region IItemDef2 Members

        /// <summary>
        /// Set from the SKR tag by LoadRefObjType or from the dialog by SetOptions;
        /// AttachesToDefaultRefObj uses it to pick the reference object.
        /// </summary>
        public SKT_ATTACH_TYPE AttachType { get; set; }
        /// <summary>
        /// Never assigned in this class; LoadAttributes accepts a "CantPaste" attribute but leaves
        /// it with no effect.
        /// </summary>
        public bool CantPaste { get; private set; }
        public bool CantAttach { get; private set; }
        public bool IsMILItem { get; private set; }
        /// <summary>
        /// Flags are OR-ed in by FIXEDX and FIXEDY entries in the SKD tag and are never cleared
        /// here, so repeated SKD tags can only add flags.
        /// </summary>
        public FixedDimensions FixedDimensions { get; private set; }

        /// <summary>
        /// Returns true when some stored entry has the same object name and either var is "*" or
        /// var matches the entry's Variable used as a regular expression anchored at both ends.
        /// Example: entry ("RF", "P") and var "P" test against "^P$" and match. A null or empty
        /// var, or no stored list, gives false.
        /// </summary>
        public bool AttachesTo(string objDefName, string var, bool isRWF2)
        {
            // Block reference objects are matched against the reference area entries.
            if (objDefName == "RB")
                objDefName = "RA";

            if (_attachTos != null && !string.IsNullOrEmpty(objDefName))
            {
                var attachTos = _attachTos;
                // The expanded list is rebuilt on each call and is not stored, so _attachTos is
                // left unchanged.
                if (isRWF2)
                    attachTos = ConvertRWF2AttachTos();

                foreach (AttachTo attachTo in attachTos)
                {
                    if (attachTo.ObjDefName == objDefName && !string.IsNullOrEmpty(var))
                    {
                        // "*" succeeds on the first entry with a matching object name, even one
                        // whose Variable is null.
                        if (var == ATTACH_TO_ALL) //All the Attach To can apply to all
                        {
                            return true;
                        }

                        // An entry with a null Variable produces "^$", which no non-empty var
                        // matches.
                        var regexMatch = "^" + attachTo.Variable + "$";
                        if (Regex.IsMatch(var, regexMatch))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns a copy of the stored entries and adds ("RF", "P") when no entry for "RF" exists;
        /// the stored list is not changed. It needs _attachTos to exist already, which
        /// LoadAttachTos or SetPlacementLocations ensures.
        /// </summary>
        public List<AttachTo> ConvertRoofWireGroupAttachTo()
        {
            var attachTos = new List<AttachTo>(_attachTos);

            var hasRoofFlash = false;
            foreach (AttachTo attachTo in _attachTos)
            {
                if (attachTo.ObjDefName == "RF")
                {
                    hasRoofFlash = true;
                    break;
                }
            }
            if (hasRoofFlash == false)
            {
                attachTos.Add(new AttachTo("RF", "P"));
            }

            return attachTos;
        }

        /// <summary>
        /// Starts from a copy of the stored entries and adds derived ones. An ("RFW", "LF") entry
        /// adds five RF variables. An ("RF", "R") entry adds ("RF", "HIP"), and an ("RF", "P")
        /// entry adds ("RF", "FLASH"). An ("RF", "VAL") entry adds nothing beyond itself. The
        /// stored list is not changed.
        /// </summary>
        private List<AttachTo> ConvertRWF2AttachTos()
        {
            var attachTos = new List<AttachTo>(_attachTos);

            foreach (AttachTo attachTo in _attachTos)
            {
                var item = attachTo.ObjDefName;
                var var = attachTo.Variable;

                if (item == "RFW" && var == "LF")
                {
                    attachTos.Add(new AttachTo("RF", "P"));
                    attachTos.Add(new AttachTo("RF", "R"));
                    attachTos.Add(new AttachTo("RF", "HIP"));
                    attachTos.Add(new AttachTo("RF", "VAL"));
                    attachTos.Add(new AttachTo("RF", "FLASH"));

                    continue;
                }

                if (item == "RF")
                {
                    if (var == "VAL")
                        continue;

                    if (var == "R")
                        attachTos.Add(new AttachTo("RF", "HIP"));

                    if (var == "P")
                        attachTos.Add(new AttachTo("RF", "FLASH"));
                }
            }
            // Passing through a HashSet merges entries that AttachTo's own equality treats as
            // equal, and the resulting order follows the set instead of the insertion order.
            attachTos = new List<AttachTo>(new HashSet<AttachTo>(attachTos));
            return attachTos;
        }

        /// <summary>
        /// Builds one checkbox group per sketch object with a fixed list of variables, one list for
        /// metric and one for non-metric units. Each box starts checked when AttachesTo, without
        /// the RWF2 expansion, already matches that object and variable. RowEndDelimiter entries go
        /// through the same path, so they also get a Value.
        /// </summary>
        public Collection<ItemPropGroup> GetPlacementLocations(bool isMetric)
        {
            Collection<ItemPropGroup> locs = new Collection<ItemPropGroup>();
            if (isMetric)
            {
                locs.Add(AddLocationGroup(RS.SKROOM_ROOM, "RM", new List<string> { "F", "FLR_RPL", "FLR_RMV", ItemProp.RowEndDelimiter, "W", "C", "WC", "F+WC", ItemProp.RowEndDelimiter, "PF", "PC", "EA", "V" }));
                locs.Add(AddLocationGroup(RS.SKSTCASE_STAIRCASE, "SC", new List<string> { "F", "FLR_RPL", "FLR_RMV", "FBS", 
                    "FLR_RPL_BS", "FLR_RMV_BS", "W", "C", "WC", "F+WC", "WBS", "CBS", "WCBS", "FWCBS", "PF", "PC", "PBS", "PCBS", "TC", "V", "VBS" })); 
                locs.Add(AddLocationGroup(RS.SKWALL_WALL, "W", new List<string> { "W", "M2", "LM" }));
                locs.Add(AddLocationGroup(RS.SKWSURF_WALL_SURFACE, "WS", new List<string> { "M2", "PF", "PC", "M2BS", "PBS", "PCBS" }));
                locs.Add(AddLocationGroup(RS.SKWOPEN_WALL_OPENING, "WO", new List<string> { "EA", "P", "LM", "M2" }));
                locs.Add(AddLocationGroup(RS.SKSTDROOF_STANDARD_ROOF, "RF", new List<string> { "M2", "F#M2", "P", "VAL", "R" }));
                locs.Add(AddLocationGroup(RS.ROOF_WALL, "RFW", new List<string> { "M2", "LM" }));
                locs.Add(AddLocationGroup(RS.SKREFPT_REFERENCE_POINT, "RP", new List<string> { "EA" }));
                locs.Add(AddLocationGroup(RS.SKREFLINE_REFERENCE_LINE, "RL", new List<string> { "LM" }));
                locs.Add(AddLocationGroup(RS.REFERENCE_AREA, "RA", new List<string> { "M2", "EA", "V", "LL", "FLR_RPL", "FLR_RMV" }));
                locs.Add(AddLocationGroup(RS.DECK, "DK", new List<string> { "M2", "EA" }));
                locs.Add(AddLocationGroup(RS.FENCE, "FN", new List<string> { "W", "EA", "LM" }));
                locs.Add(AddLocationGroup(RS.SKT_ROOF_LINE, "RFL", new List<string> { "LM" }));
            }
            else
            {
                locs.Add(AddLocationGroup(RS.SKROOM_ROOM, "RM", new List<string> { "F", "SY", "FLR_RPL", "FLR_RMV", "W", "C", "WC", "F+WC", ItemProp.RowEndDelimiter, "PF", "PC", ItemProp.RowEndDelimiter, "EA", "V" }));
                locs.Add(AddLocationGroup(RS.SKSTCASE_STAIRCASE, "SC", new List<string> { "F", "SY", "FLR_RPL", "FLR_RMV", "FBS", "SYBS",
                    "FLR_RPL_BS", "FLR_RMV_BS", "W", "C", "WC", "F+WC", "WBS", "CBS", "WCBS", "FWCBS", "PF", "PC", "PBS", "PCBS", "TC", "V", "VBS" }));
                locs.Add(AddLocationGroup(RS.SKWALL_WALL, "W", new List<string> { "W", "SF", "LF" }));
                locs.Add(AddLocationGroup(RS.SKWSURF_WALL_SURFACE, "WS", new List<string> { "SF", "PF", "PC", "SFBS", "PBS", "PCBS" }));
                locs.Add(AddLocationGroup(RS.SKWOPEN_WALL_OPENING, "WO", new List<string> { "EA", "P", "LF", "SF" }));
                locs.Add(AddLocationGroup(RS.SKSTDROOF_STANDARD_ROOF, "RF", new List<string> { "SF", "SQ", "F#SF", "F#SQ", "P", "VAL", "R" }));
                locs.Add(AddLocationGroup(RS.ROOF_WALL, "RFW", new List<string> { "SF", "LF" }));
                locs.Add(AddLocationGroup(RS.SKREFPT_REFERENCE_POINT, "RP", new List<string> { "EA" }));
                locs.Add(AddLocationGroup(RS.SKREFLINE_REFERENCE_LINE, "RL", new List<string> { "LF" }));
                locs.Add(AddLocationGroup(RS.REFERENCE_AREA, "RA", new List<string> { "SF", "SY", "SQ", "CY", "CF", "EA", "V", "LL", "FLR_RPL", "FLR_RMV"}));
                locs.Add(AddLocationGroup(RS.DECK, "DK", new List<string> { "SF", "EA" }));
                locs.Add(AddLocationGroup(RS.FENCE, "FN", new List<string> { "W", "EA", "LF" }));
                locs.Add(AddLocationGroup(RS.SKT_ROOF_LINE, "RFL", new List<string> { "LF" }));
            }
            return locs;
        }

        /// <summary>
        /// Applies the checkbox groups back onto _attachTos. A location whose Value is true adds a
        /// missing pair. Any other Value, false or null, removes the first matching pair. Groups or
        /// locations whose identifier is not a non-empty string are skipped.
        /// </summary>
        public void SetPlacementLocations(Collection<ItemPropGroup> locs)
        {
            if (_attachTos == null)
            {
                _attachTos = new List<AttachTo>();
            }

            foreach (ItemPropGroup group in locs)
            {
                string objName = group.PersistIdentifier as string;
                if (objName != null)
                {
                    foreach (ItemProp location in group.Locations)
                    {
                        string var = location.PersistIdentifier as string;
                        if (!string.IsNullOrEmpty(var))
                        {
                            bool? include = location.Value as bool?;
                            bool existsInAttachTos = false;

                            foreach (AttachTo attachTo in _attachTos)
                            {
                                if (attachTo.ObjDefName == objName && attachTo.Variable == var)
                                {
                                    existsInAttachTos = true;

                                    // The pair is already present and should stay, so the scan
                                    // stops without changing the list.
                                    if (include == true)
                                        break; // no need to add or remove

                                    // The break that follows is required, because continuing to
                                    // enumerate a List after removing from it throws.
                                    _attachTos.Remove(attachTo);
                                    break;
                                }
                            }
                            if (existsInAttachTos == false && include == true)
                            {
                                _attachTos.Add(new AttachTo(objName, var));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Groups the variables under each object name and joins them as "Name:v1,v2;Name2:v3".
        /// Example: ("RF","P"), ("RF","R"), ("RM","F") give "RF:P,R;RM:F" when entries come out of
        /// the dictionary in insertion order. Entries with a null or empty Variable are dropped, so
        /// an object holding only such entries disappears. When convertLocName is given, it renames
        /// every object first, so two names that convert to the same text merge into one group.
        /// </summary>
        public static string SerializeAttachTos(List<AttachTo> attachTos, ConvertLocationName convertLocName)
        {
            var list = new Dictionary<string, string>();

            foreach (AttachTo pair in attachTos)
            {
                if (!string.IsNullOrEmpty(pair.Variable))
                {
                    var name = convertLocName != null ? convertLocName(pair.ObjDefName) : pair.ObjDefName;
                    var value = pair.Variable + ",";

                    string currentValue ;
                    if (!list.TryGetValue(name, out currentValue))
                    {
                        list.Add(name, value);
                    }
                    else
                    {
                        list[name] = currentValue + value;
                    }
                }
            }

            // Each group's trailing comma is trimmed here, and the final semicolon is trimmed
            // after the loop.
            var valueStr = "" ;
            foreach (KeyValuePair<string, string> item in list)
            {
                valueStr = valueStr + item.Key + ":" + item.Value.TrimEnd(',') + ";" ;
            }

            return valueStr.TrimEnd(';');
        }

        /// <summary>
        /// Returns null when nothing was ever loaded, and an empty string when the list exists but
        /// is empty.
        /// </summary>
        public string SerializePlacementLocations()
        {
            if (_attachTos == null)
                return null;

            return SerializeAttachTos(_attachTos, null);
        }

        /// <summary>
        /// Display name and persisted identifier are both the variable text; Value holds the
        /// current attach state as a boolean.
        /// </summary>
        private ItemPropGroup AddLocationGroup(string displayname, string persistname, IEnumerable<string> vars)
        {
            var group = new ItemPropGroup { DisplayName = displayname, PersistIdentifier = persistname };
            foreach (string var in vars)
            {
                group.Locations.Add(new ItemProp { DisplayName = var, PersistIdentifier = var, Value = AttachesTo(persistname, var, false) });
            }
            return group;
        }

        /// <summary>
        /// Five entries are returned despite the initial capacity of three; the "&lt;Not Set&gt;"
        /// entry has no PersistIdentifier.
        /// </summary>
        public List<ItemProp> GetOptionsAttachTypes()
        {
            var list = new List<ItemProp>(3);

            list.Add(new ItemProp { DisplayName = "<Not Set>" });
            list.Add(new ItemProp { DisplayName = "Point", PersistIdentifier = SKT_ATTACH_TYPE.APTYPE_POINT });
            list.Add(new ItemProp { DisplayName = "Line", PersistIdentifier = SKT_ATTACH_TYPE.APTYPE_LINE });
            list.Add(new ItemProp { DisplayName = "Area", PersistIdentifier = SKT_ATTACH_TYPE.APTYPE_AREA });
            list.Add(new ItemProp { DisplayName = "Block", PersistIdentifier = SKT_ATTACH_TYPE.APTYPE_BLOCK });

            return list;
        }

        public List<ItemProp> GetOptionsDoorType()
        {
            return GetOptionsFor<DoorTypeID>();
        }

        public List<ItemProp> GetOptionsDoorStyle()
        {
            return GetOptionsFor<DoorStyleID>();
        }

        public List<ItemProp> GetOptionsDoubleDoor()
        {
            var list = new List<ItemProp>(3);

            list.Add(new ItemProp { DisplayName = "<Not Set>" });
            list.Add(new ItemProp { DisplayName = RC.GetStr("SKPROP_YESNO_YES"), PersistIdentifier = true });
            list.Add(new ItemProp { DisplayName = RC.GetStr("SKPROP_YESNO_NO"), PersistIdentifier = false });

            return list;
        }

        public List<ItemProp> GetOptionsWindowType()
        {
            return GetOptionsFor<WindowStyleID>();
        }

        public List<ItemProp> GetOptionsWindowShape()
        {
            return GetOptionsFor<WOPShapeID>();
        }

        /// <summary>
        /// Lists every FlooringType member under its enum name, including None, and adds no
        /// separate "&lt;Not Set&gt;" entry.
        /// </summary>
        public List<ItemProp> GetOptionsFlooringType()
        {
            var list = new List<ItemProp>(8);

            foreach (Enum value in Enum.GetValues(typeof(FlooringType)))
            {
                list.Add(new ItemProp { DisplayName = Enum.GetName(typeof(FlooringType), value), PersistIdentifier = value });
            }

            return list;                      
        }

        /// <summary>
        /// The persisted identifiers are the exact strings that SetOptions switches on to set the
        /// rounding flags.
        /// </summary>
        public List<ItemProp> GetOptionsRoofRounding()
        {
            var list = new List<ItemProp>();

            list.Add(new ItemProp { DisplayName = "<Not Set>" });
            list.Add(new ItemProp { DisplayName = "Bundle Rounding", PersistIdentifier = "HasBundleRounding" });
            list.Add(new ItemProp { DisplayName = "Roll Bundle Rounding", PersistIdentifier = "HasRollBundleRounding" });

            return list;
        }

        /// <summary>
        /// Checks only the stored flags; a roof class or addon alone does not count here.
        /// </summary>
        public bool HasAnyRoofOptions()
        {
            return HasRoofWaste || HasBundleRounding || HasRollBundleRounding;
        }

        public List<ItemProp> GetOptionsRoofWaste()
        {
            var list = new List<ItemProp>();

            list.Add(new ItemProp { DisplayName = "<Not Set>" });
            list.Add(new ItemProp { DisplayName = RC.GetStr("SKPROP_YESNO_YES"), PersistIdentifier = true });
            list.Add(new ItemProp { DisplayName = RC.GetStr("SKPROP_YESNO_NO"), PersistIdentifier = false });

            return list;
        }

        /// <summary>
        /// Starts with a "&lt;Not Set&gt;" entry, then adds each member of the enum T that has a
        /// non-empty UI name from UiNameUtils; members without one are left out.
        /// </summary>
        private List<ItemProp> GetOptionsFor<T>() where T : struct, IConvertible
        {
            var list = new List<ItemProp>(4);

            list.Add(new ItemProp { DisplayName = "<Not Set>" });

            foreach (Enum value in Enum.GetValues(typeof(T)))
            {
                string name = UiNameUtils.GetUiName(value);
                if (!string.IsNullOrEmpty(name))
                {
                    list.Add(new ItemProp { DisplayName = name, PersistIdentifier = value });
                }
            }
            return list;
        }

        /// <summary>
        /// Takes the PersistIdentifier values chosen in the option dialogs. A string argument, or
        /// an enum value the target enum does not define, resets that setting to its empty value.
        /// Defined enum values are converted to tag strings through ItemDefTags. Roof class, addon,
        /// materials and the auto-waste preferences are not touched here.
        /// </summary>
        public void SetOptions(object inAttachtype, object inDoortype, object inDoorstyle, object inDoubleDoor, object inWindowtype, object inWindowshape, object inFlooringtype, object inRoofwaist, object inRoofrounding)
        {
            // The string check comes before Enum.IsDefined so that text values are treated as not
            // set instead of being looked up as enum names.
            if (!(inAttachtype is string) && Enum.IsDefined(typeof(SKT_ATTACH_TYPE), inAttachtype))
                AttachType = (SKT_ATTACH_TYPE)inAttachtype;
            else
                AttachType = SKT_ATTACH_TYPE.APTYPE_NONE;

            if (!(inDoortype is string) && Enum.IsDefined(typeof(DoorTypeID), inDoortype))
                DoorType = ItemDefTags.GetTagForDoorType((DoorTypeID)inDoortype);
            else
                DoorType = null;

            if (!(inDoorstyle is string) && Enum.IsDefined(typeof(DoorStyleID), inDoorstyle))
                DoorStyle = ItemDefTags.GetTagForDoorStyle((DoorStyleID)inDoorstyle);
            else
                DoorStyle = null;

            if (!(inWindowtype is string) && Enum.IsDefined(typeof (WindowStyleID), inWindowtype))
                WindowType = ItemDefTags.GetTagForWindowStyle((WindowStyleID)inWindowtype);
            else
                WindowType = null;

            if (!(inWindowshape is string) && Enum.IsDefined(typeof(WOPShapeID), inWindowshape))
                OpeningShape = ItemDefTags.GetTagForWOPShape((WOPShapeID)inWindowshape, false);
            else
                OpeningShape = null;

            if (!(inFlooringtype is string) && Enum.IsDefined(typeof (FlooringType), inFlooringtype))
                FlooringType = (FlooringType)inFlooringtype;
            else
                FlooringType = FlooringType.None;

            // Only a boxed true sets these two flags; null or any other type clears them.
            DoubleDoor = inDoubleDoor is bool && (bool)inDoubleDoor;
            HasRoofWaste = (inRoofwaist is bool) && (bool)inRoofwaist;

            // Exactly one rounding flag is set for the two recognised strings; any other value, or
            // null, clears both flags.
            if (inRoofrounding != null)
            {
                switch ((string)inRoofrounding)
                {
                    case "HasBundleRounding":
                        HasBundleRounding = true;
                        HasRollBundleRounding = false;
                        break;
                    case "HasRollBundleRounding":
                        HasBundleRounding = false;
                        HasRollBundleRounding = true;
                        break;
                    default:
                        HasBundleRounding = false;
                        HasRollBundleRounding = false;
                        break;
                }
            }
            else
            {
                HasBundleRounding = false;
                HasRollBundleRounding = false;
            }
        }

        /// <summary>
        /// Chooses the reference object and variable expected for the item's AttachType, with point
        /// types and unknown types using "RP" and "EA". It returns true only when objDefName and
        /// var match that default and the stored list has no entry at all for that object. Example:
        /// AttachType Area, Unit "SF", objDefName "RA", var "SF" gives true only if no "RA" entry
        /// is stored. For "RB", AttachesTo looks at the "RA" entries.
        /// </summary>
        public bool AttachesToDefaultRefObj(object objDefNameObj, string var)
        {
            bool bAttaches = false;
            string objDefName = (string)objDefNameObj;

            switch (AttachType)
            {
            case SKT_ATTACH_TYPE.APTYPE_LINE:
                bAttaches = "RL" == objDefName && (ATTACH_TO_ALL == var || var == ItemDef2.GetDefaultSketchVarForUnit(Unit));
                break;

            case SKT_ATTACH_TYPE.APTYPE_AREA:
                bAttaches = "RA" == objDefName && (ATTACH_TO_ALL == var || var == ItemDef2.GetDefaultSketchVarForUnit(Unit));
                break;

            case SKT_ATTACH_TYPE.APTYPE_BLOCK:
                bAttaches = "RB" == objDefName && (ATTACH_TO_ALL == var || var == ItemDef2.GetDefaultSketchVarForUnit(Unit));
                break;

            case SKT_ATTACH_TYPE.APTYPE_POINT:
            default:
                bAttaches = "RP" == objDefName && (ATTACH_TO_ALL == var || var == "EA");
                break;
            }

            if (bAttaches && !AttachesTo(objDefName, ATTACH_TO_ALL, false))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Eight of the nine listed units map to the same text, "M3" maps to "V", and any other
        /// value, including null, gives "EA".
        /// </summary>
        public static string GetDefaultSketchVarForUnit(string unit)
        {
            switch (unit)
            {
                case "LF":
                    return "LF";
                case "LM":
                    return "LM";
                case "SF":
                    return "SF";
                case "SY":
                    return "SY";
                case "SQ":
                    return "SQ";
                case "M2":
                    return "M2";
                case "M3":
                    return "V";
                case "CF":
                    return "CF";
                case "CY":
                    return "CY";
                default:
                    return "EA";
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Step size passed as both increment and decrement in every measure string built below.
        /// </summary>
        private const int INCR_EXPOSURE = 127;
        public FlooringType FlooringType { get; private set; }
        /// <summary>
        /// Only carpet and vinyl count as flooring for the option lists; wood and tile are reported
        /// by IsNonSheetMaterial instead.
        /// </summary>
        public bool IsFlooring => FlooringType == FlooringType.Carpet || FlooringType == FlooringType.Vinyl;
        /// <summary>
        /// Convenience overload that discards the wood and tile flags.
        /// </summary>
        public bool IsNonSheetMaterial() 
        {
            bool bWood = false;
            bool bTile = false;
            return IsNonSheetMaterial(ref bWood, ref bTile);
        }
        /// <summary>
        /// Clears both out flags first, then sets the one that matches FlooringType; the result is
        /// true only for tile or wood.
        /// </summary>
        public bool IsNonSheetMaterial(ref bool bWood, ref bool bTile)
        {
            bWood = false;
            bTile = false;
            bool bReturn = false;
            if (FlooringType == FlooringType.Tile)
            {
                bReturn = true;
                bTile = true;
            }
            if (FlooringType == FlooringType.Wood)
            {
                bReturn = true;
                bWood = true;
            }
            return bReturn;
        }
        /// <summary>
        /// Four slots each for default, minimum and maximum dimensions, all DIM_NONE until an SKD
        /// tag fills them; slot BINDEX is returned separately as the base value.
        /// </summary>
        private double[] _defDim = new double[] { DIM_NONE, DIM_NONE, DIM_NONE, DIM_NONE };
        private double[] _minDim = new double[] { DIM_NONE, DIM_NONE, DIM_NONE, DIM_NONE };
        private double[] _maxDim = new double[] { DIM_NONE, DIM_NONE, DIM_NONE, DIM_NONE };
     
        // bindex is the index the user entered base value does.
        private const int BINDEX = 3;
        /// <summary>
        /// Index constants into a name/value pair's value list: the first value is used, and having
        /// a second value marks the pair as an error.
        /// </summary>
        private const int OPTION_SELECT_FIRST = 0;
        private const int OPTION_SELECT_SECOND = 1;
        private const int OPTION_SELECT_THIRD = 2;
        #endregion

        #region Constructors and Methods

        /// <summary>
        /// Skips Load, so Unit, _attachTos and Waste_Contributions stay null until something sets
        /// them.
        /// </summary>
        public ItemDef2()
        { }

        /// <summary>
        /// AllowLoadErrorStrings is assigned before Load because every parse step checks it while
        /// recording messages.
        /// </summary>
        public ItemDef2(TagCollection tags, string sketchOptions, string unit, bool allowLoadErrorStrings) 
        {
            AllowLoadErrorStrings = allowLoadErrorStrings;
            Load(unit, tags, sketchOptions);
        }

        /// <summary>
        /// Loads without collecting error or warning messages.
        /// </summary>
        public ItemDef2(TagCollection tags, string sketchOptions, string unit)
        {
            Load(unit, tags, sketchOptions);
        } 

        // This should only be used to get the sketch tag contributions.
        public ItemDef2(IPLItem item)
        { 
            // Tags are parsed from the item's tag text only when it is not blank; otherwise only
            // the unit and sketch properties are loaded.
            TagCollection tagCollection = null;
            string itemTags = item.Tags;
            if (!string.IsNullOrWhiteSpace(itemTags))
            {
                tagCollection = new TagCollection(itemTags);
            }

            Load(item.Unit, tagCollection, item.SketchProperties);  
        } 

        /// <summary>
        /// Tags are read before options; the two sources set different properties, and Unit is
        /// stored first for later lookups.
        /// </summary>
        private void Load(string unit, TagCollection tags, string sketchOptions)
        {
            Unit = unit;

            if (tags != null)
                LoadFromTags(tags);

            LoadOptions(sketchOptions);
        }

        /// <summary>
        /// Creates a fresh Waste_Contributions, which discards any earlier contributions. For every
        /// pair it applies the first value through SetOption, even when extra values mark an error.
        /// Example: "Waste;FloorType:Carpet" sets HasRoofWaste and FlooringType Carpet. The
        /// returned error flag is not used by Load.
        /// </summary>
        private bool LoadOptions(string options)
        {
            bool paramError = false;
            Waste_Contributions = new Dictionary<string, double>();
            string parseFoundErrorMsg;
            string parseFoundWarningMsg;
            List<NameValueList> nvpOptionsList = NameValueList.ParseNameValues(options, AllowLoadErrorStrings, out paramError, out parseFoundErrorMsg, out parseFoundWarningMsg);

            if (AllowLoadErrorStrings && paramError)
            {
                string errMessage = "Failed to parse the options name value pairs - " + options;
                AddParseErrorOrWarningMsg(errMessage, parseFoundErrorMsg, parseFoundWarningMsg);
            }

            foreach (NameValueList nvpair in nvpOptionsList)
            {
                // A name-only pair such as "Waste" reaches SetOption with an empty value.
                var valueString = "";

                if (nvpair.Values != null && nvpair.Values.Count > 0)
                {
                    valueString = nvpair.Values[OPTION_SELECT_FIRST];
                    if (nvpair.Values.Count > OPTION_SELECT_SECOND)
                    {
                        if (AllowLoadErrorStrings)
                        {
                            string errorMsg = "Failed due to the following attrib - ";

                            foreach (var name in nvpair.Values)
                            {
                               errorMsg = errorMsg + name + " ";
                            }
                            AddLoadErrorMsg(errorMsg);
                        }
                        paramError = true;
                    }
                }

                SetOption(nvpair.Name, valueString);
            }
            return paramError;
        }

        /// <summary>
        /// Handles only the six sketch tag names and ignores all other tags. Text tags are loaded
        /// as strings and Number tags as integers; a tag of the wrong type fails. Returns true only
        /// when every handled tag loaded.
        /// </summary>
        private bool LoadFromTags(TagCollection tags)
        {
            bool paramError = false;

            foreach(Tag optionTag in tags)
            {
                switch (optionTag.Name)
                {
                    case "SKL":
                    case "SKD":
                    case "SKR":
                    case "SKA":
                        string tagValStr;
                        bool valStrGotten = GetTagValueStr(optionTag, out tagValStr);
                        if (!valStrGotten || !LoadFromTags(optionTag.Name, tagValStr))
                        {
                            // A message is added here only when the value could not be read; when
                            // the value was read but the loader failed, the loader records its own
                            // message.
                            if (AllowLoadErrorStrings && !valStrGotten)
                            {
                              string errorMsg = "Failed due to the following tag - " + optionTag.Name;
                              AddLoadErrorMsg(errorMsg);
                            }
                            paramError = true;
                        }
                        break;

                    case "SKI":
                    case "SKS":
                        int tagValInt;
                        bool valIntGotten = GetTagValueInt(optionTag, out tagValInt);
                        if (!valIntGotten || !LoadFromTags(optionTag.Name, tagValInt))
                        {
                            if (AllowLoadErrorStrings)
                            {
                                string errorMsg = "Failed due to the following icon or symbol tag - " + optionTag.Name;
                                if (valIntGotten)
                                {
                                    errorMsg += " with a value of - " + tagValInt;
                                }

                                AddLoadErrorMsg(errorMsg);
                            }
                            paramError = true;
                        }
                        break;
                }
            }

            return !paramError;
        }

        /// <summary>
        /// Returns the first tag with that name, or creates a new Text tag, appends it to the
        /// caller's list and returns it, so the list can grow.
        /// </summary>
        private static Tag GetFirstMatchingOrNewTag(List<Tag> tags, string tagName)
        {
            foreach(Tag tag in tags)
            {
                if(tag.Name == tagName)
                {
                    return tag;
                }
            }

            Tag newTag = new Tag();
            newTag.Name = tagName;
            newTag.Type = TagTypeEnum.Text;
            tags.Add(newTag);
            return newTag;
        }

        /// <summary>
        /// Applies one option pair and ignores unknown keys. "Waste", "Bundles" and "RollBundles"
        /// set their flag whatever the value and never clear it. The other boolean keys are true
        /// for any value except "0". Used both during loading and by SetSketchOption.
        /// </summary>
        private void SetOption(string optKey, string optValue)
        {
            switch (optKey)
            {
                    case "Waste":
                    HasRoofWaste = true;                          
                    break;

                    case "InSketch":
                    InSketch = optValue != "0";                       
                    break;

                    case "IsRoofWasteNote":
                    IsRoofWasteNote = optValue != "0";                      
                    break;

                    case "RidgeHipCap":
                    HasAutoRidgeHipCap = optValue != "0";                          
                    break;

                    case "EaveStarter":
                    HasAutoEaveStarter = optValue != "0";                          
                    break;

                    case "RakeStarter":
                    HasAutoRakeStarter = optValue != "0";                          
                    break;

                    case "Valleys":
                    UserPrefAutoValleys = optValue;
                    break;

                    case "RoofClass":
                    LoadRoofClass(optValue);
                    break;

                    case "RoofMaterial":
                    LoadRoofMaterials(optValue);
                    break;

                    case "RoofAddon":
                    LoadRoofAddon(optValue);
                    break;
                    
                    case "RoofExposure":
                    LoadRoofExposure(optValue);
                    break;

                    case "Bundles":
                    HasBundleRounding = true;                      
                    break;

                    case "RollBundles":
                    HasRollBundleRounding = true;                      
                    break;

                    case "FloorType":
                    LoadFloorType(optValue);
                    break;                       
            }
        }

        /// <summary>
        /// Reparses origOptions, keeps pairs it does not manage, and updates four keys from the
        /// current state. A null value removes the key, and an empty value leaves a name-only
        /// entry. Example: "InSketch:1;Bundles" with no bundle rounding and Carpet flooring becomes
        /// "InSketch:1;FloorType:Carpet".
        /// </summary>
        public string GetOptions(string origOptions)
        {
            bool paramError = false;
            string parseFoundErrorMsg;
            string parseFoundWarningMsg;

            List<NameValueList> nameValues = NameValueList.ParseNameValues(origOptions, AllowLoadErrorStrings, out paramError, out parseFoundErrorMsg, out parseFoundWarningMsg);

            if (AllowLoadErrorStrings && paramError)
            {
                string errMessage = "Failed when parsing the options - " + origOptions;
                AddParseErrorOrWarningMsg(errMessage, parseFoundErrorMsg, parseFoundWarningMsg);
            }

            NameValueList.AddOrUpdate(nameValues, "Waste", HasRoofWaste ? "" : null);
            NameValueList.AddOrUpdate(nameValues, "Bundles", HasBundleRounding ? "" : null);
            NameValueList.AddOrUpdate(nameValues, "RollBundles", HasRollBundleRounding ? "" : null);
            NameValueList.AddOrUpdate(nameValues, "FloorType", GetFloorTypePersistID()); 

            return NameValueList.Serialize(nameValues);
        }

        /// <summary>
        /// Dispatches a string tag to its loader; an unrecognised name returns false.
        /// </summary>
        private bool LoadFromTags(string tagName, string tagValStr)
        {
            switch (tagName)
            {
                case "SKL":
                    if (!LoadAttachTos(tagValStr))
                        return false;
                    break;

                case "SKD":
                    if (!LoadDims(tagValStr))
                        return false;
                    break;

                case "SKR":
                    if (!LoadRefObjType(tagValStr))
                        return false;
                    break;

                case "SKA":
                    if (!LoadAttributes(tagValStr))
                        return false;
                    break;

                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Stores the icon or symbol number; other names return false and change nothing.
        /// </summary>
        private bool LoadFromTags(string tagName, int tagValInit)
        {
            switch (tagName)
            {
                case "SKI":
                    IconID = tagValInit;
                    break;

                case "SKS":
                    SymbolID = tagValInit;
                    break;

                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Fails when the tag is not Text or its string value is null; valStr is null on failure.
        /// </summary>
        private static bool GetTagValueStr(Tag tag, out string valStr)
        {
            valStr = null;

            if(tag.Type != TagTypeEnum.Text)
            {
                return false;
            }

            valStr = tag.TagStringValue;

            if (valStr == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Leaves -1 in valInt when the tag is not a Number or when Convert.ToInt32 throws on the
        /// stored value.
        /// </summary>
        private static bool GetTagValueInt(Tag tag, out int valInt)
        {
            valInt = -1;

            if(tag.Type != TagTypeEnum.Number)
            {
                return false;
            }

            try
            {
                valInt = Convert.ToInt32(tag.GetValue());
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps the four reference object names to attach types; any other value leaves AttachType
        /// unchanged and returns false.
        /// </summary>
        private bool LoadRefObjType(string tagVal)
        {
            switch (tagVal)
            {
                case "RP":
                    AttachType = SKT_ATTACH_TYPE.APTYPE_POINT;
                    return true;
                case "RA":
                    AttachType = SKT_ATTACH_TYPE.APTYPE_AREA;
                    return true;
                case "RL":
                    AttachType = SKT_ATTACH_TYPE.APTYPE_LINE;
                    return true;
                case "RB":
                    AttachType = SKT_ATTACH_TYPE.APTYPE_BLOCK;
                    return true;
            }

            if (AllowLoadErrorStrings)
            {
                AddLoadErrorMsg("LoadRefObjType() failed due to unknown tag value - " + tagVal);
            }
            return false;
        }

        /// <summary>
        /// Parses the SKA attribute list. The door, window and opening keys need a value; an empty
        /// value is still assigned but marks an error. "DoorDbl" and "CantAttach" set their flags
        /// whatever the value. "IsMil" and "CantPaste" are accepted and ignored, and unknown names
        /// are errors. Example: "DoorType:A;DoorDbl" sets DoorType to "A" and DoubleDoor to true.
        /// </summary>
        private bool LoadAttributes(string tagVal)
        {
            bool paramError = false;
            string parseFoundErrorMsg;
            string parseFoundWarningMsg;
            List<NameValueList> nvpAttribs = NameValueList.ParseNameValues(tagVal, AllowLoadErrorStrings, out paramError, out parseFoundErrorMsg, out parseFoundWarningMsg);

            if (AllowLoadErrorStrings && paramError)
            {
                string errMessage = "Failed to parse the attributes - " + tagVal;
                AddParseErrorOrWarningMsg(errMessage, parseFoundErrorMsg, parseFoundWarningMsg);
            }
            
            foreach (NameValueList nvpair in nvpAttribs)
            {
                var valueString = "";
                if (nvpair.Values != null && nvpair.Values.Count > 0)
                {
                    valueString = nvpair.Values[OPTION_SELECT_FIRST];
                    // Extra values mark an error, but the first value is still applied by the
                    // switch below.
                    if (nvpair.Values.Count > OPTION_SELECT_SECOND)
                    {
                        if (AllowLoadErrorStrings)
                        {
                            string errMessage = "Failed due to the following tag values - ";

                            foreach (var name in nvpair.Values)
                            {
                                errMessage = errMessage + name + " ";
                            }
                            AddLoadErrorMsg(errMessage);
                        }
                        paramError = true;
                    }
                }

                switch (nvpair.Name)
                {
                    case "DoorStyle":
                        if (valueString.Length == 0)
                        {
                            paramError = true;
                            if (AllowLoadErrorStrings)
                            {
                                AddLoadErrorMsg("Failed due to the following door style tag name - " + nvpair.Name);
                            }
                        }
                        DoorStyle = valueString;
                        break;

                    case "DoorType":
                        if (valueString.Length == 0)
                        {
                            paramError = true;
                            if (AllowLoadErrorStrings)
                            {
                                AddLoadErrorMsg("Failed due to the following door type tag name - " + nvpair.Name);
                            }
                        }
                        DoorType = valueString;
                        break;

                    case "DoorDbl":
                        DoubleDoor = true;
                        break;
                    case "WindowType":
                        if (valueString.Length == 0)
                        {
                            paramError = true;
                            if (AllowLoadErrorStrings)
                            {
                                AddLoadErrorMsg("Failed due to the following window type tag name - " + nvpair.Name);
                            }
                        }
                        WindowType = valueString;
                        break;

                    case "OpeningShape":
                        if (valueString.Length == 0)
                        {
                            paramError = true;
                            if (AllowLoadErrorStrings)
                            {
                                AddLoadErrorMsg("Failed due to the following opening shape tag name - " + nvpair.Name);
                            }
                        }
                        OpeningShape = valueString;
                        break;

                    case "CantAttach":
                        CantAttach = true;
                        break;

                    case "IsMil":
                        break;

                    case "CantPaste":
                        break;

                    default://Error 
                        if (AllowLoadErrorStrings)
                        {
                            AddLoadErrorMsg("Failed due to the following tag name - " + nvpair.Name);
                        }
                        paramError = true;
                        break;
                }
            }

            return !paramError;
        }
        /// <summary>
        /// Rebuilds an SKA value from the current properties while keeping unrelated pairs. A door
        /// stores DoorType and drops WindowType; a window does the reverse; neither drops both.
        /// DoorStyle, DoorDbl and OpeningShape are written when set and removed when null or false.
        /// </summary>
        private string GetAttributesTagVal(string tagVal)
        {
            bool paramError = false;
            string parseFoundErrorMsg;
            string parseFoundWarningMsg;
            List<NameValueList> nvpAttribs = NameValueList.ParseNameValues(tagVal, AllowLoadErrorStrings, out paramError, out parseFoundErrorMsg, out parseFoundWarningMsg);

            if (AllowLoadErrorStrings && paramError)
            {
                string errMessage = "Failed to parse the attributes - " + tagVal;
                AddParseErrorOrWarningMsg(errMessage, parseFoundErrorMsg, parseFoundWarningMsg);
            }

            if (IsDoor)
            {
                NameValueList.AddOrUpdate(nvpAttribs, "DoorType", DoorType);
                NameValueList.AddOrUpdate(nvpAttribs, "WindowType", null);
            }
            else if (IsWindow)
            {
                NameValueList.AddOrUpdate(nvpAttribs, "WindowType", WindowType);
                NameValueList.AddOrUpdate(nvpAttribs, "DoorType", null);
            }
            else
            {
                NameValueList.AddOrUpdate(nvpAttribs, "WindowType", null);
                NameValueList.AddOrUpdate(nvpAttribs, "DoorType", null);
            }

            NameValueList.AddOrUpdate(nvpAttribs, "DoorStyle", DoorStyle);
            NameValueList.AddOrUpdate(nvpAttribs, "DoorDbl", DoubleDoor ? "" : null);
            NameValueList.AddOrUpdate(nvpAttribs, "OpeningShape", OpeningShape);

            return NameValueList.Serialize(nvpAttribs);
        }

        /// <summary>
        /// An invalid value records a message and resets RoofMaterials to None instead of keeping
        /// the previous value.
        /// </summary>
        private bool LoadRoofMaterials(string val)
        {
            RoofMaterials roofmatEnum;
            if (IsValidRoofMaterial(val, out roofmatEnum))
            {
                RoofMaterials = roofmatEnum;
                return true;
            }

            if (AllowLoadErrorStrings)
            {
                AddLoadErrorMsg("Failed because the roof addon was invalid - " + val);
            }

            RoofMaterials = RoofMaterials.None;
            return false;
        }

        /// <summary>
        /// Accepts only an integer string above None up to and including Wood. Example: text that
        /// is not a number, or the number of None itself, returns false with None in the out value.
        /// </summary>
        public static bool IsValidRoofMaterial(string val, out RoofMaterials roofMaterialsEnum)
        {
            roofMaterialsEnum = RoofMaterials.None;
            int intVal;
            if (int.TryParse(val, out intVal) && intVal > (int)RoofMaterials.None && intVal <= (int)RoofMaterials.Wood)
            {
                roofMaterialsEnum = (RoofMaterials)intVal;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Defaults RoofMaterials to Laminated before validating the addon, so even an invalid
        /// addon leaves a material set. A "RoofMaterial" pair earlier in the options string keeps
        /// its value, and a later one overrides the default.
        /// </summary>
        private bool LoadRoofAddon(string val)
        {
            if(RoofMaterials == RoofMaterials.None)
            {
                RoofMaterials = RoofMaterials.Laminated;
            }

            RoofAddon tempAddon;
            if (Sketch.CoreInterface.ItemDef2Constants.IsValidRoofAddon(val, out tempAddon))
            {
                RoofAddon = tempAddon;
                return true;
            }

            if (AllowLoadErrorStrings)
            {
                AddLoadErrorMsg("Failed because the roof addon was invalid - " + val);
            }

            RoofAddon = RoofAddon.None;
            return false;
        }

        /// <summary>
        /// Parses with the current culture; an invalid value records a message and keeps the
        /// previous exposure.
        /// </summary>
        private bool LoadRoofExposure(string val)
        {
            double tempExposure;
            if (Double.TryParse(val, out tempExposure))
            {
                RoofExposure = tempExposure;
                return true;
            }

            if (AllowLoadErrorStrings)
            {
                AddLoadErrorMsg("Failed because the exposure was not a number - " + val);
            }
            return false;
        }

        /// <summary>
        /// Validity is decided by ItemDef2Constants.IsValidRoofClass; an invalid value records a
        /// message and resets the class to None.
        /// </summary>
        private bool LoadRoofClass(string val)
        {
            RoofClass tempClass;

            if (Sketch.CoreInterface.ItemDef2Constants.IsValidRoofClass(val, out tempClass))
            {
                RoofClass = tempClass;
                return true;
            }

            if (AllowLoadErrorStrings)
            {
                AddLoadErrorMsg("Failed because the roof class was invalid - " + val);
            }

            RoofClass = RoofClass.None;
            return false;
        }

        /// <summary>
        /// Matches the exact, case-sensitive names; "None" and any other text leave FlooringType
        /// unchanged and return false.
        /// </summary>
        private bool LoadFloorType(string val)
        {
           switch(val)
            {
                case "Carpet":
                    FlooringType = FlooringType.Carpet;
                    return true;
                case "Vinyl":
                    FlooringType = FlooringType.Vinyl;
                    return true;
                case "Wood":
                    FlooringType = FlooringType.Wood;
                    return true;
                case "Tile":
                    FlooringType = FlooringType.Tile;
                    return true;
                case "Misc":
                    FlooringType = FlooringType.Misc;
                    return true;
                case "Demo":
                    FlooringType = FlooringType.Demo;
                    return true;
            }

            if (AllowLoadErrorStrings)
            {
                AddLoadErrorMsg("Failed because " + val + " is not a valid floor type!");
            }
            return false;
        }

        /// <summary>
        /// Inverse of LoadFloorType; None gives null, which makes GetOptions remove the "FloorType"
        /// key.
        /// </summary>
        private string GetFloorTypePersistID()
        {
            switch(FlooringType)
            {
                case FlooringType.Carpet:
                    return "Carpet";
                case FlooringType.Vinyl:
                    return "Vinyl";
                case FlooringType.Wood:
                    return "Wood";
                case FlooringType.Tile:
                    return "Tile";
                case FlooringType.Misc:
                    return "Misc";
                case FlooringType.Demo:
                    return "Demo";
            }

            return null;
        }

        /// <summary>
        /// Empties or creates the list first, so each SKL tag replaces earlier entries. Parsed
        /// entries are added even when the parse reported an error. Example: "RF:P,R;RM:F" gives
        /// ("RF","P"), ("RF","R") and ("RM","F").
        /// </summary>
        private bool LoadAttachTos(string attachTagVal)
        {
            if (_attachTos == null)
            {
                _attachTos = new List<AttachTo>();
            }
            else
            {
                _attachTos.Clear();
            }

            bool paramError = false;
            string parseFoundErrorMsg;
            string parseFoundWarningMsg;

            LoadAttachTos(NameValueList.ParseNameValues(attachTagVal, AllowLoadErrorStrings, out paramError, out parseFoundErrorMsg, out parseFoundWarningMsg));

            if (AllowLoadErrorStrings && paramError)
            {
                string errMessage = "Failed to parse the attachTos - " + attachTagVal;
                AddParseErrorOrWarningMsg(errMessage, parseFoundErrorMsg, parseFoundWarningMsg);
            }

            return !paramError;
        }
        private void LoadAttachTos(List<NameValueList> locations)
        {
            // The name is the object name.  The values are attachTos at the location.

            foreach (NameValueList location in locations)
            {
                // Each value of a location becomes its own pair with the location's name as the
                // object.
                if (location.Values != null && location.Values.Count > 0)
                {
                    foreach (string attachto in location.Values)
                    {
                        _attachTos.Add(new AttachTo(location.Name, attachto));
                    }
                }
                else
                {
                    // An object with no vars gets an entry with a null Variable, which AttachesTo and
                    // serialization skip.
                    _attachTos.Add(new AttachTo(location.Name, null));
                }
            }
        }

        /// <summary>
        /// "D", "MIN" and "MAX" fill the default, minimum and maximum arrays; "FIXEDX" and "FIXEDY"
        /// add fixed-dimension flags; other names are ignored. The result reflects only the parse
        /// step.
        /// </summary>
        private bool LoadDims(string dimTagVal)
        {
            bool paramError = false;
            string parseFoundErrorMsg;
            string parseFoundWarningMsg;
            List<NameValueList> nvpDims = NameValueList.ParseNameValues(dimTagVal, AllowLoadErrorStrings, out paramError, out parseFoundErrorMsg, out parseFoundWarningMsg);

            if (AllowLoadErrorStrings && paramError)
            {
                string errMessage = "Failed to parse the dimensions name value list - " + dimTagVal;
                AddParseErrorOrWarningMsg(errMessage, parseFoundErrorMsg, parseFoundWarningMsg);
            }

            foreach (NameValueList nvpair in nvpDims)
            {
                switch (nvpair.Name)
                {
                    case "D":
                        LoadDim(ref _defDim, nvpair.Values);
                        break;

                    case "MIN":
                        LoadDim(ref _minDim, nvpair.Values);
                        break;

                    case "MAX":
                        LoadDim(ref _maxDim, nvpair.Values);
                        break;

                    case "FIXEDX":
                        FixedDimensions = FixedDimensions | FixedDimensions.Width;
                        break;

                    case "FIXEDY":
                            FixedDimensions = FixedDimensions | FixedDimensions.Length;
                        break;
                }
            }

            return !paramError;
        }
        
        /// <summary>
        /// Fills up to four slots in order. Missing slots become DIM_NONE, extra values are
        /// ignored, and unparsable ones become DIM_NONE with a message. Example: values "10","20"
        /// give [10, 20, -1, -1]. A null or empty list leaves the array unchanged and returns
        /// false.
        /// </summary>
        private bool LoadDim(ref double[] dim, List<string> vals)
        {
            if (vals == null || vals.Count == 0)
            {
                if (AllowLoadErrorStrings)
                {
                    AddLoadErrorMsg("Encountered a null or empty dimension list!");
                }
                return false;
            }
            bool paramError = false;
            for (int i = 0; i < 4; i++)
            {
                if (vals == null || vals.Count <= i)
                {
                    dim[i] = DIM_NONE; 
                }
                else
                {
                    double convertedVal;
                    if (double.TryParse(vals[i], out convertedVal))
                    {
                        dim[i] = convertedVal;
                    }
                    else
                    {
                        AddLoadErrorMsg("Failed because the following dimension is not a number - " + vals[i] );
                        paramError = true;
                        dim[i] = DIM_NONE;
                    }
                }
            }

            return !paramError;
        }

        /// <summary>
        /// The returned list holds all four slots, and base0 repeats slot BINDEX; the min and max
        /// variants below work the same way.
        /// </summary>
        public List<double> GetDefDimensions(out double base0)
        {
            return GetDimensions(_defDim, out base0);
        }

        public List<double> GetMinDimensions(out double base0)
        {
            return GetDimensions(_minDim, out base0);
        }

        public List<double> GetMaxDimensions(out double base0)
        {
            return GetDimensions(_maxDim, out base0);
        }

        /// <summary>
        /// Copies the array into a new list so callers cannot change the stored dimensions; a null
        /// or too-short array gives null and DIM_NONE.
        /// </summary>
        private static List<double> GetDimensions(double[] dim, out double base0)
        {
            base0 = DIM_NONE;
            if (dim != null && BINDEX < dim.Length)
            {
                base0 = dim[BINDEX];
                return new List<double>(dim);
            }
            return null;
        }

        /// <summary>
        /// A dimension is enforced when a default exists and the minimum and maximum both equal it.
        /// Example: default, min and max all 36 gives true, while a max of 48 gives false. Indexes
        /// outside 0 to 3 give false.
        /// </summary>
        public bool EnforceDimension(int index)
        {
            if (0 > index || index > 3)
                return false;
            return _defDim[index] != DIM_NONE && _defDim[index] == _minDim[index] && _defDim[index] == _maxDim[index];
        }

        /// <summary>
        /// Creates the list on first use and appends a newline to each message.
        /// </summary>
        private void AddLoadErrorMsg(string msg)
        {
            if (!AllowLoadErrorStrings) return; 

            if(LoadErrors == null)
            {
                LoadErrors = new List<string>();
            }

            msg += "\n";
            LoadErrors.Add(msg);
        }

        private void AddLoadWarningMsg(string msg)
        {
            if (!AllowLoadErrorStrings) return; 

            if(LoadWarnings == null)
            {
                LoadWarnings = new List<string>();
            }

            msg += "\n";
            LoadWarnings.Add(msg);
        }

        /// <summary>
        /// Records one message: the parser's error if there is one, otherwise its warning,
        /// otherwise the intro alone as an error.
        /// </summary>
        private void AddParseErrorOrWarningMsg(string msgIntro, string parseErrorMsg, string parseWarningMsg)
        {
            if (!AllowLoadErrorStrings) return; 

            if (msgIntro == null) 
                msgIntro = "";
            if (parseErrorMsg != null)
            {
                AddLoadErrorMsg(msgIntro + " " + parseErrorMsg);
                return;
            }
            if (parseWarningMsg != null)
            {
                AddLoadWarningMsg(msgIntro + " " + parseWarningMsg);
                return;
            }
            AddLoadErrorMsg(msgIntro);
        }

        /// <summary>
        /// Always looks up the en-US string, so option labels built with it do not follow the
        /// current UI language.
        /// </summary>
        private static string GetUntranslatedRCStr(string untranslatedString)
        {
            return RC.GetStr(untranslatedString, "en-US"); 
        }
            #region Option Lists
        /// <summary>
        /// Carpet and vinyl return the shared static option lists straight away. Otherwise a new
        /// list is built in a fixed order: waste, roof material, auto-waste options, then rounding.
        /// When both rounding flags are set, only the roll choice is offered.
        /// </summary>
        public List<IOptionData> ItemOptionsData
        {
            get 
            {
                if (IsFlooring)
                {
                    switch (FlooringType)
                    {
                        case FlooringType.Carpet:
                            return CarpetOpts;
                        case FlooringType.Vinyl:
                            return VinylOpts;
                    }
                }
                    
                List<IOptionData> options = new List<IOptionData>();

                if(HasRoofWaste)
                {
                    // Fixed waste percentages, with the auto-calculate choice added when
                    // auto-calculation applies.
                    options.Add(GetRoofWasteOpts(HasRoofWasteCalc));
                }
                else if(HasRoofWasteCalc)
                {
                    // Without fixed waste, auto-calculation offers only None (0) or Auto (999);
                    // 999 is the value ApplyRoofWaste looks for.
                    options.Add(new OptionData("Waste", GetUntranslatedRCStr("WASTE"), false, new string[] { GetUntranslatedRCStr("NONE"), GetUntranslatedRCStr("AUTO_CALCULATE") }, new int[] { 0, 999 }, 0, false, false, true));
                }

                if(HasRoofAddon)
                {
                    // Material choices carry ids 1 to 3.
                    options.Add(new OptionData("RoofMaterial", GetUntranslatedRCStr("ROOF_MATERIAL"), false, new string[] {  GetUntranslatedRCStr("LAMINATED"), GetUntranslatedRCStr("THREETAB"), GetUntranslatedRCStr("SKETCH_WOOD") }, new int[] { 1, 2, 3 }, 0, false, false, true)); 
                }

                if(HasRoofWasteCalc)
                {
                    options.AddRange(RoofAutoWasteOpts);
                }

                if(HasRollBundleRounding)
                {
                    options.Add(RoofRollOpts);
                }
                else if(HasBundleRounding)
                {
                    options.Add(RoofBundlesOpts);
                }

                return options;
            }
        }

        /// <summary>
        /// DIM_NONE marks an unset dimension slot, and "*" in a query matches any variable of an
        /// object.
        /// </summary>
        public const double DIM_NONE = -1;
        public const string ATTACH_TO_ALL = "*";
        private List<AttachTo> _attachTos;
        /// <summary>
        /// Public field that must be set before Load runs; every parse and load step records
        /// messages only while it is true.
        /// </summary>
        public bool AllowLoadErrorStrings;
         
        /// <summary>
        /// Waste amounts keyed by contribution name, such as "CrewFactor" or "Valleys". The
        /// calculation methods add to it, and the note methods read it. Values accumulate until
        /// LoadOptions replaces the dictionary.
        /// </summary>
        public Dictionary<string, double> Waste_Contributions; 

        /// <summary>
        /// Static caches shared by all instances and built on first access.
        /// </summary>
        private static List<IOptionData> _carpetOpts;
        private static List<IOptionData> _vinylOpts;

        /// <summary>
        /// Built once per process; each measure option packs its default, range and steps into one
        /// string through GetMeasureString.
        /// </summary>
        public static List<IOptionData> CarpetOpts
        {
            get
            { 
                if (_carpetOpts == null)
                {
                    _carpetOpts = new List<IOptionData>();
                    _carpetOpts.Add(new OptionData("patternDimensionWidth", GetUntranslatedRCStr("PATTERN_OFFSET_WIDTH"), false, GetMeasureString(1, 0, 0, 22860, INCR_EXPOSURE, INCR_EXPOSURE), false, false));
                    _carpetOpts.Add(new OptionData("patternDimensionLength", GetUntranslatedRCStr("PATTERN_OFFSET_LENGTH"), false, GetMeasureString(1, 0, 0, 22860, INCR_EXPOSURE, INCR_EXPOSURE), false, false));
                    _carpetOpts.Add(new OptionData("materialWidth", GetUntranslatedRCStr("MATERIAL_WIDTH"), false, GetMeasureString(2, 18288, 3048, 36576, INCR_EXPOSURE, INCR_EXPOSURE), false, false));
                    _carpetOpts.Add(new OptionData("StepStyle", GetUntranslatedRCStr("STEP_STYLE"), false, new string[] { GetUntranslatedRCStr("WATERFALL"), GetUntranslatedRCStr("UPHOLSTERED") }, new int[] { 1, 2 }, 1, false, false, false));
                }
            return _carpetOpts;
            }
        }

        /// <summary>
        /// Built once per process; same layout as the carpet list but without a step style choice.
        /// </summary>
        public static List<IOptionData> VinylOpts
        {
            get
            {
                if (_vinylOpts == null)
                {
                    _vinylOpts = new List<IOptionData>();
                    _vinylOpts.Add( new OptionData("patternDimensionWidth", GetUntranslatedRCStr("PATTERN_OFFSET_WIDTH"), false, GetMeasureString(1, 1524, 0, 22860, INCR_EXPOSURE, INCR_EXPOSURE), false, false));
                    _vinylOpts.Add(new OptionData("patternDimensionLength", GetUntranslatedRCStr("PATTERN_OFFSET_LENGTH"), false, GetMeasureString(1, 1524, 0, 22860, INCR_EXPOSURE, INCR_EXPOSURE), false, false));
                    _vinylOpts.Add(new OptionData("materialWidth", GetUntranslatedRCStr("MATERIAL_WIDTH"), false, GetMeasureString(2, 18288, 6096, 36576, INCR_EXPOSURE, INCR_EXPOSURE), false, false));
                }

                return _vinylOpts;
            }
        }

        /// <summary>
        /// Choice ids 0 to 4 map to 0, 5, 10, 15 and 20 percent in GetWastePercent, and 999 marks
        /// auto-calculate.
        /// </summary>
        public static OptionData GetRoofWasteOpts(bool includeAuto)
        {
            string[] stringOptions = null;
            int[] intOptions = null;
            if (includeAuto)
            {
                stringOptions = new string[] { "0%", "5%", "10%", "15%", "20%", GetUntranslatedRCStr("AUTO_CALCULATE") };
                intOptions = new int[] { 0, 1, 2, 3, 4, 999 };
            }
            else
            {
                stringOptions = new string[] { "0%", "5%", "10%", "15%", "20%" };
                intOptions = new int[] { 0, 1, 2, 3, 4 };
            }

            return new OptionData("Waste", GetUntranslatedRCStr("WASTE"), false, stringOptions, intOptions, 0, false, false, true);
        }

        /// <summary>
        /// Creates a new instance on every read. Ids 0 to 5 map to 3 to 8 through GetBundleCount;
        /// id 6 is "do not apply", which ItemHasBundleRounding checks for.
        /// </summary>
        public static OptionData RoofBundlesOpts
        {
            get
            {
                return new OptionData("Bundles", GetUntranslatedRCStr("BUNDLES_SQ"), false, new string[] {"3", "4", "5", "6", "7", "8", GetUntranslatedRCStr("DO_NOT_APPLY") }, new int[] {0, 1, 2, 3, 4, 5, 6}, 0, false, false, true);
            }
        }

        /// <summary>
        /// Creates a new instance on every read; GetRollBundleCount maps id 1 to rounding and
        /// anything else to none.
        /// </summary>
        public static OptionData RoofRollOpts
        {
            get
            {
                return new OptionData("RollBundles", GetUntranslatedRCStr("ROLLBUNDLES_SQ"), false, new string[] { GetUntranslatedRCStr("DO_NOT_ROUND"), GetUntranslatedRCStr("ROUND_TO_NEAREST_SQUARE") }, new int[] { 0, 1 }, 0, false, false, true);
            }
        } 
             

        /// <summary>
        /// Builds the auto-waste choices from the roof class or addon and preselects them from the
        /// loaded preferences. Valleys appear for laminated, three-tab or addon roofs. Eave starter
        /// and exposure also appear for wood. Rake starter is left out only for wood without an
        /// addon. Ridge/hip cap appears only for three-tab or addon roofs.
        /// </summary>
        public List<IOptionData> RoofAutoWasteOpts
        {
            get
            { 
                List<IOptionData> roofOptData = new List<IOptionData>();

                if (RoofClass == RoofClass.Laminated || RoofClass == RoofClass.ThreeTab || HasRoofAddon)
                {
                    var valleyOpt = new OptionData("Valleys", GetUntranslatedRCStr("VALLEYS"), false, new string[] { GetUntranslatedRCStr("OPEN"), GetUntranslatedRCStr("CLOSED_CUT"), GetUntranslatedRCStr("WOVEN") }, new int[] { 0, 1, 2 }, 0, false, false, true);
                    switch(UserPrefAutoValleys)
                    {
                        case "1":
                            valleyOpt.Option = 1;
                            break;
                        case "2":
                            valleyOpt.Option = 2;
                            break;
                        default:
                            valleyOpt.Option = 0;
                            break;
                    }

                    roofOptData.Add(valleyOpt);
                }

                if (RoofClass == RoofClass.Laminated || RoofClass == RoofClass.ThreeTab || RoofClass == RoofClass.Wood || HasRoofAddon)
                {
                    var eaveStarter = new OptionData("EaveStarter", GetUntranslatedRCStr("AUTO_WASTE_EAVE_STARTER"), false, new string[] { GetUntranslatedRCStr("SKPROP_YESNO_NO"), GetUntranslatedRCStr("SKPROP_YESNO_YES") }, new int[] { 0, 1 }, 0, false, false, true);
                    if (HasAutoEaveStarter)
                    {
                        eaveStarter.Option = 1;
                    }

                    roofOptData.Add(eaveStarter);

                    if (HasRoofAddon || RoofClass != RoofClass.Wood)
                    {
                        var rakeStarter = new OptionData("RakeStarter", GetUntranslatedRCStr("AUTO_WASTE_RAKE_STARTER"), false, new string[] { GetUntranslatedRCStr("SKPROP_YESNO_NO"), GetUntranslatedRCStr("SKPROP_YESNO_YES") }, new int[] { 0, 1 }, 0, false, false, true);
                        if (HasAutoRakeStarter)
                        {
                            rakeStarter.Option = 1;
                        }
                        roofOptData.Add(rakeStarter);
                    }

                    if (HasRoofAddon || RoofClass == RoofClass.ThreeTab)
                    {
                        var ridgeCap = new OptionData("RidgeHipCap", GetUntranslatedRCStr("AUTO_WASTE_RIDGE_HIP_CAP"), false, new string[] { GetUntranslatedRCStr("SKPROP_YESNO_NO"), GetUntranslatedRCStr("SKPROP_YESNO_YES") }, new int[] { 0, 1 }, 0, false, false, true);
                        if (HasAutoRidgeHipCap)
                        {
                            ridgeCap.Option = 1;
                        }

                        roofOptData.Add(ridgeCap);
                    }

                    // Exposure defaults to the loaded RoofExposure when positive and to
                    // DEFAULT_EXPOSURE otherwise, within 0 to MAX_EXPOSURE.
                    roofOptData.Add(new OptionData("RoofExposure", GetUntranslatedRCStr("EXPOSURE"), false, GetMeasureString(1, GetExposureDefault(DEFAULT_EXPOSURE), 0, MAX_EXPOSURE, INCR_EXPOSURE, INCR_EXPOSURE), false, true));
                }

                return roofOptData; 
            }             
        }

        /// <summary>
        /// Example: a RoofExposure of 0 returns the given default, 635, and 700.9 returns 700.
        /// </summary>
        private int GetExposureDefault(int defaultVal)
        {
            if (RoofExposure > 0)
            {
                return (int)RoofExposure;
            }
            return defaultVal;
        }
        private const int DEFAULT_EXPOSURE = 635;
        private const int MAX_EXPOSURE = 4572;

        /// <summary>
        /// Joins the six values with commas, for example (1, 635, 0, 4572, 127, 127) gives
        /// "1,635,0,4572,127,127"; defaultVal is a double formatted with the current culture.
        /// </summary>
        private static string GetMeasureString(int defaultUnits, double defaultVal, int minRange, int maxRange, int rangeIncr, int rangeDecr)
        {
            return defaultUnits.ToString() + "," + defaultVal + "," + minRange + "," + maxRange + "," + rangeIncr + "," + rangeDecr;
        }

        /// <summary>
        /// Unknown ids, including null, give an empty string.
        /// </summary>
        public static string GetValleyType(string optionID)
        {
            switch (optionID)
            {
                case "0":
                    return RS.OPEN;
                case "1":
                    return RS.CLOSED_CUT;
                case "2":
                    return RS.WOVEN;
            }
            return "";
        }

        /// <summary>
        /// Matches the waste option ids; "0", "999" and unknown ids give 0.
        /// </summary>
        public static double GetWastePercent(string optionID)
        {
            switch(optionID)
            {
                case "1":
                    return .05;
                case "2":
                    return .10;
                case "3":
                    return .15;
                case "4":
                    return .20;
            }
            return 0;
        }

        /// <summary>
        /// Unknown ids, including "6" ("do not apply"), give 1.
        /// </summary>
        public static int GetBundleCount(string optionID)
        {
            switch (optionID)
            {
                case "0":
                    return 3;
                case "1":
                    return 4;
                case "2":
                    return 5;
                case "3":
                    return 6;
                case "4":
                    return 7;
                case "5":
                    return 8;
            }
            return 1;
        }

        public static int GetRollBundleCount(string optionID)
        {
            switch (optionID)
            {
                case "0":
                    return 0;
                case "1":
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Uses the stored roof class, or with an addon the class derived from RoofMaterials.
        /// Laminated and wood use the main terms, and three-tab adds ridge/hip cap; any other class
        /// gives 0. Example, laminated: baseArea 2000, hip 40, valley 30 open, eave 100 with
        /// starter off, rake 50 with starter off, stepFlash 10. That gives 20 + 13.68 + 0 + 22.8 +
        /// 0 + 0 = 56.48.
        /// </summary>
        public double CalculateRoofWaste(double baseArea, double hip, double ridge, double valley, double eave, double rake, double stepFlash, Dictionary<string, string> optsList, uint buildNumber)
        {
            double value = 0;
            RoofClass roofClass = RoofClass;

            if(HasRoofAddon)
            {
                roofClass = GetTempRoofClass(optsList);
            }

            switch (roofClass)
            {
                case RoofClass.Laminated:
                case RoofClass.Wood:
                    return CalculateRoofWasteMain(baseArea, hip, valley, eave, rake, stepFlash, optsList, buildNumber);

                case RoofClass.ThreeTab:
                    return (CalculateRoofWasteMain(baseArea, hip, valley, eave, rake, stepFlash, optsList, buildNumber) + GetRidgeHipCap(ridge, hip, optsList, buildNumber));
            }
            return value;
        }

        /// <summary>
        /// Adds a crew term of 1% of baseArea and five length-times-factor terms, and records each
        /// one in Waste_Contributions. Rake length appears in both the rake edge term, together
        /// with stepFlash, and the rake starter term.
        /// </summary>
        public double CalculateRoofWasteMain(double baseArea, double hip, double valley, double eave, double rake, double stepFlash, Dictionary<string, string> optsList, uint buildNumber)
        {
            double value = 0;
            double contribution = baseArea * 0.01;
            AddOrUpdate(Waste_Contributions, "CrewFactor", contribution);

            value = hip * GetHipFactor(optsList, buildNumber);   
            AddOrUpdate(Waste_Contributions, "HipFactor", value);
            contribution += value;

            value = eave * GetEaveFactor(optsList);
            AddOrUpdate(Waste_Contributions, "EaveStarter", value);
            contribution += value;

            value = valley * GetValleyFactor(optsList);
            AddOrUpdate(Waste_Contributions, "Valleys", value);
            contribution += value;

            value = (rake + stepFlash) * GetRakeEdgeFactor(optsList);
            AddOrUpdate(Waste_Contributions, "RakeEdge", value);
            contribution += value;

            value = rake * GetRakeStarterFactor(optsList);
            AddOrUpdate(Waste_Contributions, "RakeStarter", value);
            contribution += value;

            return contribution;
        }

        /// <summary>
        /// Reinterprets the RoofMaterials number as a RoofClass through IsValidRoofClass; when
        /// validation fails, it returns whatever that call left in its out value after recording a
        /// message.
        /// </summary>
        public RoofClass GetTempRoofClass(Dictionary<string, string> optsList)
        {
            if (!HasRoofAddon)
            {
                return RoofClass.None;
            }

            string tempClassVal = ((int)RoofMaterials).ToString();
            RoofClass tempRoofClass;

            if (!Sketch.CoreInterface.ItemDef2Constants.IsValidRoofClass(tempClassVal, out tempRoofClass))
            {
                if (AllowLoadErrorStrings)
                {
                    AddLoadErrorMsg("Failed because the roof class was invalid - " + tempClassVal);
                }
            }

            return tempRoofClass;
        }

        /// <summary>
        /// When the "EaveStarter" option is "1", the factor is exposure / 1524; wood then adds
        /// 0.125. Example: exposure "635" gives 635 / 1524 ≈ 0.4167, or ≈ 0.5417 for wood. A
        /// missing or unparsable exposure leaves only the wood addition.
        /// </summary>
        public double GetEaveFactor(Dictionary<string, string> optsList)
        {
            double value = 0;
            RoofClass roofClass = RoofClass;

            if (HasRoofAddon)
            {
                roofClass = GetTempRoofClass(optsList);
            }

            switch (roofClass)
            {
                case RoofClass.Laminated:
                case RoofClass.ThreeTab:
                case RoofClass.Wood:
                    {
                        var eaveStarter = "0";
                        string exposureValue;
                        double exposureAmount;
                        if (optsList.TryGetValue("EaveStarter", out eaveStarter) && eaveStarter == "1")
                        {
                            if (optsList.TryGetValue("RoofExposure", out exposureValue) && Double.TryParse(exposureValue, out exposureAmount))
                            {
                                value = (exposureAmount / 1524.0);
                            }
                        }
                        break;
                    }
            }

            if (roofClass == RoofClass.Wood)
            {
                value += 0.125;                
            }
            return value;
        }

        /// <summary>
        /// Laminated and three-tab pick a factor by valley option "1" or "2", and anything else,
        /// including a missing option, uses the lowest factor; wood is fixed at 1.25; other classes
        /// give 0.
        /// </summary>
        public double GetValleyFactor(Dictionary<string, string> optsList)
        {
            string valleyValue;
            optsList.TryGetValue("Valleys", out valleyValue);
            RoofClass roofClass = RoofClass;

            if (HasRoofAddon)
            {
                roofClass = GetTempRoofClass(optsList);
            }

            switch (roofClass)
            {
                case RoofClass.Laminated:
                    switch (valleyValue)
                    {
                            case "1":
                            return 1.14;
                        case "2":
                            return 1.52;
                        default:
                            return 0.76;
                        }
                case RoofClass.ThreeTab:
                    switch (valleyValue)
                    {
                        case "1":
                            return 1.0875;
                        case "2":
                            return 1.475;
                        default:
                            return 0.70;
                    }
                case RoofClass.Wood:
                    return 1.25;
            }
            return 0;
        }

        /// <summary>
        /// Counts only when the "RidgeHipCap" option is "1"; the factors depend on buildNumber.
        /// Example: ridge 40 and hip 20 give 30 below build 600, 30 below 700, and 0.5698 × 60 =
        /// 34.188 from 700 on. Only enabled amounts are recorded.
        /// </summary>
        public double GetRidgeHipCap(double ridge, double hip, Dictionary<string, string> optsList, uint buildNumber)
        {
               var ridgeHipCap = "0";
               optsList.TryGetValue("RidgeHipCap", out ridgeHipCap);

               if (ridgeHipCap == "1")
               {
                var calcedRidgeHipCap = 0.0;
                if (buildNumber < 600)
                    calcedRidgeHipCap = (ridge * 0.5) + (hip * 0.25);
                else if (buildNumber < 700)
                    calcedRidgeHipCap = (ridge * 0.5) + (hip * 0.5);
                else calcedRidgeHipCap = (ridge * 0.5698) + (hip * 0.5698);

                AddOrUpdate(Waste_Contributions, "RidgeHipCap", calcedRidgeHipCap);

                return calcedRidgeHipCap;
            }

            return 0;
        }

        /// <summary>
        /// Wood's factor changes at build 800, while laminated and three-tab are fixed; other
        /// classes give 0.
        /// </summary>
        public double GetHipFactor(Dictionary<string, string> optsList, uint buildNumber)
        {
            RoofClass roofClass = RoofClass;
            if (HasRoofAddon)
            {
                roofClass = GetTempRoofClass(optsList);
            }
            switch (roofClass)
            {
                case RoofClass.Laminated:
                    return 0.342;
                case RoofClass.ThreeTab:
                    return 0.325;
                case RoofClass.Wood:
                    if (buildNumber < 800)
                        return 0.45;
                    else
                        return .394;
            }

            return 0;
        }

        /// <summary>
        /// Laminated contributes nothing, so rake edge waste comes only from three-tab and wood.
        /// </summary>
        public double GetRakeEdgeFactor(Dictionary<string, string> optsList)
        {
            RoofClass roofClass = RoofClass;

            if (HasRoofAddon)
            {
                roofClass = GetTempRoofClass(optsList);
            }

            switch (roofClass)
            {
                case RoofClass.Laminated:
                    return 0.0;
                case RoofClass.ThreeTab:
                    return 0.25;
                case RoofClass.Wood:
                    return 0.38;
            }

            return 0;
        }

        /// <summary>
        /// Only laminated and three-tab with "RakeStarter" set to "1" count, giving exposure /
        /// 1524; wood and other classes give 0.
        /// </summary>
        public double GetRakeStarterFactor(Dictionary<string, string> optsList)
        {
            double value = 0;
            RoofClass roofClass = RoofClass;

            if (HasRoofAddon)
            {
                roofClass = GetTempRoofClass(optsList);
            }

            switch (roofClass)
            {
                case RoofClass.Laminated:
                case RoofClass.ThreeTab:
                    {
                        var rakeStarter = "0";
                        string exposureValue;
                        double exposureAmount;

                        if (optsList.TryGetValue("RakeStarter", out rakeStarter) && rakeStarter == "1")
                        {
                            if (optsList.TryGetValue("RoofExposure", out exposureValue) && double.TryParse(exposureValue, out exposureAmount))
                            {
                                value = exposureAmount / 1524.0;
                            }
                        }
                        break;
                    }
            }
            return value;
        }

        /// <summary>
        /// Writes the option to the item when one is given, then applies it to this definition, so
        /// both stay in step.
        /// </summary>
        public void SetSketchOption(ISketchTransferItemDoc item, string optKey, string optValue)
        {
            if(item != null)
            {
                item.SetSketchOption(optKey, optValue);
            }
            SetOption(optKey, optValue);
        }

        /// <summary>
        /// True only when the item's definition supports auto-calculation, its Act is neither "-"
        /// nor "&amp;", and its "Waste" option is the auto value "999".
        /// </summary>
        public static bool ApplyRoofWaste(ISketchTransferItemDoc item)
        { 
            if (item != null && item.ItemDef.HasRoofWasteCalc && item.Act != "-" && item.Act != "&")
            {
                string temp;
                if (item.SketchOptionsList.TryGetValue("Waste", out temp))
                {
                    return temp == "999";
                }
            }

            return false;
        }

        /// <summary>
        /// Unknown ids, including null, give an empty string.
        /// </summary>
        private string GetValleyTypeTranslation(string optionID)
        {
            switch (optionID)
            {
                case "0":
                    return RS.WASTE_FOR_VALLEY_OPEN;
                case "1": 
                    return RS.WASTE_FOR_VALLEY_CLOSED_CUT;
                case "2": 
                    return  RS.WASTE_FOR_VALLEY_WOVEN;
            }
            return "";
        }

        /// <summary>
        /// Returns the note label for a contribution key; for "Valleys", the label depends on the
        /// item's valley option, and unknown keys give an empty string.
        /// </summary>
        public string GetRoofWasteNoteTranslation(ISketchTransferItemDoc item, string contributionToTranslate)
        {
            switch (contributionToTranslate)
            {
                case "CrewFactor":
                    return RS.WASTE_FOR_CREW_HANDLING;
                case "HipFactor":
                    return RS.WASTE_FOR_HIP_FACTOR;
                case "RakeEdge":
                    return RS.WASTE_FOR_RAKE_EDGE;
                case "Valleys":
                    string valleyOption;
                    item.SketchOptionsList.TryGetValue("Valleys", out valleyOption);
                    return GetValleyTypeTranslation(valleyOption); 
                case "RidgeHipCap":
                    return RS.WASTE_FOR_RIDGE_HIP_CAP;
                case "EaveStarter":
                    return RS.WASTE_FOR_EAVE_STARTER;
                case "RakeStarter":
                    return RS.WASTE_FOR_RAKE_STARTER;
            }

            return "";
        }

        /// <summary>
        /// Longest label among the three fixed note labels and the labels of the recorded
        /// contributions, used as the column width of the detailed note.
        /// </summary>
        private int MaxLengthString(ISketchTransferItemDoc item)
        {
            if (item == null)
            {
                return 0;
            }

            List<string> stringsToTranslate = new List<string>();
            stringsToTranslate.Add(RS.AUTO_CALCULATED_WASTE);
            stringsToTranslate.Add(RS.TOTAL_ROOF_WASTE);
            stringsToTranslate.Add(RS.BUNDLE_ROUNDING_ADD);
            foreach(string contribution in Waste_Contributions.Keys)
            {
                stringsToTranslate.Add(GetRoofWasteNoteTranslation(item, contribution));
            }

            return MaxLengthString(stringsToTranslate);
        }

        /// <summary>
        /// Returns the length of the longest string, 0 for an empty or null list.
        /// </summary>
        private int MaxLengthString(List<string> stringsToCheck)
        {
            if (stringsToCheck == null)
                return 0;
            string maxStr = "";
            foreach(string str in stringsToCheck)
            {
                maxStr = str.Length > maxStr.Length ? str : maxStr;
            }

            return maxStr.Length;
        }
        
        /// <summary>
        /// Returns enough tabs to cover the shortfall, rounding up. Example: maxLength 23 and a
        /// 12-character label leave 11 extra characters, which is 11 / 5 = 2 remainder 1, so 3
        /// tabs. No shortfall gives one tab, and a label longer than maxLength by 1 to 4 characters
        /// also gives one.
        /// </summary>
        private string GetNumberOfTabs(string str, int maxLength)
        {
            string numOfTabs = "";
            
            int numOfExtraChars = maxLength - str.Length  ;

            if (numOfExtraChars == 0)
                return ("\t");

            int moreThanOneTab = numOfExtraChars % NUMBER_OF_CHARS_PER_TAB == 0 ? numOfExtraChars / NUMBER_OF_CHARS_PER_TAB : numOfExtraChars / NUMBER_OF_CHARS_PER_TAB + 1;

            for (int i = 0; i < moreThanOneTab; i++)
            {
                numOfTabs += "\t";
            }

            return numOfTabs;
        }

        /// <summary>
        /// True unless the "Bundles" option is exactly "6", so an item without a "Bundles" option
        /// also counts as rounded.
        /// </summary>
        public static bool ItemHasBundleRounding(ISketchTransferItemDoc item)
        {
            if (item == null || item.SketchOptionsList == null)
            {
                return false;
            }

            string bundleRounding;
            item.SketchOptionsList.TryGetValue("Bundles", out bundleRounding);

            return bundleRounding != "6";
        }
        /// <summary>
        /// Wraps the error text in an RTF group.
        /// </summary>
        public static string GetRoofWasteNoteError()
        {
            return "{\\rtf " + RS.AUTO_CALC_WASTE_NOTE_ERROR_MSG + " }";
        }

        public string GetRoofWasteNote(ISketchTransferItemDoc item, double valWithWaste, double valNoBundle)
        {
            return GetRoofWasteNote(item, valWithWaste, valNoBundle, false);
        }

        /// <summary>
        /// Zero totals or a null item give the error note, and debugOn switches to the tabular
        /// note. Example: recorded terms summing to 56.48 give 0.5648. With valWithWaste 21.0 and
        /// valNoBundle 20.6, the bundle share adds 0.4, so wasteSq is 0.9648. The original amount
        /// is then 20.0352, and the note shows "4.8%".
        /// </summary>
        public string GetRoofWasteNote(ISketchTransferItemDoc item, double valWithWaste, double valNoBundle, bool debugOn)
        { 
            if (item == null || valWithWaste.Equals(0.0) || valNoBundle.Equals(0.0))
            {
                return GetRoofWasteNoteError();
            }
            if (debugOn)
            {
                return GetDetailedRoofNote(item, valWithWaste, valNoBundle);
            }

            double wasteSq = 0;
            foreach (KeyValuePair<string, double> pair in Waste_Contributions)
            {
                // Every recorded term is divided by 100 before it is added to the bundle
                // difference.
                wasteSq += pair.Value/100;
            }

            double bundleRounding = valWithWaste - valNoBundle;
            // A negative bundle difference is treated as no bundle rounding.
            bundleRounding = SysMath.AtLeastZero(bundleRounding);
            wasteSq += bundleRounding;

            double origAmount = valWithWaste - wasteSq;
            double wasteContribution = valWithWaste - origAmount;

            var note = "{\\rtf " + RS.AUTO_CALCULATED_WASTE + " " + (wasteContribution/origAmount*100).ToString("F1") + "%, " + wasteSq.ToString("F2") + RS.SQ + "\\par ";

            note += RS.OPTIONS_COLON + "  ";

            // Lists this definition's auto-waste options with their preselected values; only the
            // exposure value is taken from the item's options, divided by 127 and formatted by
            // UnitConvert rounding up.
            foreach (IOptionData opt in RoofAutoWasteOpts)
            {
                string optVal = opt.Value + "";
                string exposureStr;
                double exposure;
                if (opt.Name == "RoofExposure" && item.SketchOptionsList.TryGetValue("RoofExposure", out exposureStr) && double.TryParse(exposureStr, out exposure))
                {
                    exposure = exposure /127; 
                    UnitConvert unit = new UnitConvert { Rounding = InchRoundingEnum.Ceiling };
                    optVal = unit.MakeString(exposure, unit.Format);
                }
                
                // Leaves out ridge/hip cap for addon roofs whose material is not three-tab, and
                // rake starter and valleys for addon roofs with wood material.
                if (!((opt.Name == "RidgeHipCap" && HasRoofAddon && RoofMaterials != RoofMaterials.ThreeTab) || ((opt.Name == "RakeStarter" || opt.Name == "Valleys") && HasRoofAddon && RoofMaterials == RoofMaterials.Wood)))
                {
                    note += opt.UIName + ": " + optVal + ", ";
                }
            }

            if (ItemHasBundleRounding(item))
            {
                note += "\\par ";
                note += RS.BUNDLE_ROUNDING_ADD + " " + (bundleRounding/origAmount*100).ToString("F1") + "%, " + bundleRounding.ToString("F2") + RS.SQ + " - " + RS.AUTO_CALC_INCLUDED_BUNDLE_IN_TOTAL + "\\par ";
            }

            note += "\\par }";
            return note;
        }

        /// <summary>
        /// Writes one padded row per positive contribution and an optional bundle rounding row,
        /// then a separator and a total row whose amount sums those rows; the padding uses the
        /// widest label found by MaxLengthString.
        /// </summary>
        private string GetDetailedRoofNote(ISketchTransferItemDoc item, double valWithWaste, double valNoBundle)
        {
            if (item == null)
            {
                return "";
            }
            //Debug for detailed Roof Waste Note
            int maxLengthRoofWasteNote = this.MaxLengthString(item);

            string note = "{\\rtf " + RS.AUTO_CALCULATED_WASTE + "\\par ";

            double origAmount = 0;
            foreach (var contribution in Waste_Contributions)
            {
                if (contribution.Value > 0)
                {
                    double contAmount = contribution.Value / 100;
                    origAmount += contAmount;

                    string contributionToTranslate = GetRoofWasteNoteTranslation(item, contribution.Key);
                    double percentage = contribution.Value / valWithWaste;
                    note += contributionToTranslate +  GetNumberOfTabs(contributionToTranslate, maxLengthRoofWasteNote) + percentage.ToString("F1") + "%\t" + contAmount.ToString("F2") + RS.SQ + @"\par ";
                }
            }

            if (ItemHasBundleRounding(item))
            {
                double bundleRounding = valWithWaste - valNoBundle;

                note += RS.BUNDLE_ROUNDING_ADD + GetNumberOfTabs(RS.BUNDLE_ROUNDING_ADD, maxLengthRoofWasteNote) + (bundleRounding / valWithWaste * 100).ToString("F1") + "%\t" + bundleRounding.ToString("F2") + RS.SQ + @"\par ";
                origAmount += bundleRounding;
            }
            note += @"-----------------------------------------------------------\par ";

            note += RS.TOTAL_ROOF_WASTE + GetNumberOfTabs(RS.TOTAL_ROOF_WASTE, maxLengthRoofWasteNote) + (origAmount / valWithWaste * 100).ToString("F1") + "%\t" + origAmount.ToString("F2") + RS.SQ + @"\par ";

            note += "}";
            return note;
        }
        #endregion
        #region NameValueList Class

        /// <summary>
        /// One parsed "Name:v1,v2" entry; lists of these are split on ";" and joined back by the
        /// static methods below.
        /// </summary>
        private class NameValueList
        {
            public string Name;
            public List<string> Values;

            public NameValueList(string name, List<string> values)
            {
                Name = name;
                Values = values;
            }
           
            /// <summary>
            /// Parses the text into this instance; parseError is the inverse of Parse's result.
            /// </summary>
            public NameValueList(string nvpStr, bool allowMsgs, out bool parseError, out string errorMsg, out string warningMsg)
            {
                parseError = !Parse(nvpStr, allowMsgs, out errorMsg, out warningMsg);
            }

            /// <summary>
            /// Text without a colon becomes a name with an empty value list, and it fails only when
            /// the name is blank. With a colon, the first part is the name and the second is a
            /// comma list of values. Extra colons add an error message but the first two parts are
            /// still used. Empty list items add a warning and fail the entry while keeping the
            /// other values.
            /// </summary>
            public bool Parse(string nvpStr, bool allowMsgs,out string errorMessage, out string warningMessage)
            { 
                errorMessage = null; 
                warningMessage = null;
                if (!nvpStr.Contains(":"))
                {
                    Name = nvpStr.Trim();
                    if (Values == null) 
                        Values = new List<string>();
                    return Name.Length > 0;
                }

                var parts = nvpStr.Split(new[] {':'});
                bool error = false;

                if (parts == null || parts.Length != 2)
                {
                    error = true;
                    if (allowMsgs)
                    {
                        errorMessage = "Invalid name value pair - " + nvpStr;
                    }
                }
                if (parts.Length > 0)
                {
                    Name = parts[0].Trim();
                    error = Name.Length == 0;
                    if (parts.Length > 1 && !ParseValues(parts[1]))
                    {
                        error = true;
                        if (allowMsgs)
                        {
                            warningMessage = "Warning: values not formatted correctly - " + nvpStr;
                        }
                    }
                }

                if (error)
                {
                    return false;
                }
                return true; 
            }

            /// <summary>
            /// Trims each comma-separated item and keeps the non-empty ones. Example: " 1, 2 "
            /// gives "1","2", and "1,,2" gives the same values but returns false.
            /// </summary>
            private bool ParseValues(string values)
            { 
                if (Values == null) 
                    Values = new List<string>();
                bool parseError = false;

                var arr = values.Split(new[] { ',' });

                foreach (var str in arr)
                {
                    var trimmedStr = str.Trim();
                    if (trimmedStr.Length > 0)
                    {
                        Values.Add(trimmedStr);
                    }
                    else
                    {
                        parseError = true;
                    }
                }
                 
                return !parseError; 
            }

            /// <summary>
            /// Example: name "D" with values "10","20" gives "D:10,20". With no values, the
            /// trailing colon is trimmed, so a name-only entry stays name-only; null values are
            /// skipped.
            /// </summary>
            private string Serialize()
            {
                string str = Name + ":" ; 

                if (Values != null)
                {
                    foreach (var value in Values)
                    {
                        if (value != null)
                        {
                            str += value + ",";
                        }
                    }
                } 

                return str.TrimEnd(',').TrimEnd(':');
            }

            /// <summary>
            /// Null or empty input gives an empty list with no error, and blank segments between
            /// semicolons are skipped. Entries are added even when they failed to parse, and the
            /// error and warning messages of all entries are joined with spaces.
            /// </summary>
            public static List<NameValueList> ParseNameValues(string nameValuesPairs, bool allowMsgs, out bool parseError, out string errorMsg, out string warningMsg)
            {
                errorMsg = null;
                warningMsg = null;
                parseError = false;
                var list = new List<NameValueList>();

                if (string.IsNullOrEmpty(nameValuesPairs))
                {
                    return list;
                }


                var nameValueArr = nameValuesPairs.Split(new[] { ';' });
                //keep track of error messages
                foreach (var nvpStr in nameValueArr)
                {
                    var trimmedNvpStr = nvpStr.Trim();
                    if (trimmedNvpStr.Length > 0)
                    {
                        bool paramError;
                        string parseFoundErrorMsg;
                        string parseFoundWarningMsg;
                        list.Add(new NameValueList(trimmedNvpStr, allowMsgs, out paramError, out parseFoundErrorMsg, out parseFoundWarningMsg));
                        if(paramError)
                        {
                            parseError = true;
                            if (allowMsgs)
                        {
                                if (parseFoundErrorMsg != null)
                                {
                                    if (errorMsg != null)
                                    {
                                        errorMsg = errorMsg + " " + parseFoundErrorMsg ;
                        }
                                    else errorMsg = parseFoundErrorMsg;
                                }
                                if (parseFoundWarningMsg != null)
                    {
                                    if (warningMsg != null)
                                    {
                                        warningMsg = warningMsg + " " + parseFoundWarningMsg;
                                    }
                                    else warningMsg = parseFoundWarningMsg;
                                }
                            }
                        }
                    }
                }

                return list;
            }

            /// <summary>
            /// Joins the entries with ";" in list order and drops the trailing separator.
            /// </summary>
            public static string Serialize(List<NameValueList> list)
            {
                string str = ""; 

                foreach (var attrib in list)
                {
                    str += attrib.Serialize() + ";";
                } 

                return str.TrimEnd(';');
            }

            /// <summary>
            /// A null value removes the first entry with that name; any other value, including an
            /// empty one, replaces its values or appends a new entry.
            /// </summary>
            public static void AddOrUpdate(List<NameValueList> list, string name, string value)
            {
                AddOrUpdate(list, name, value == null ? null : new string[] { value });
            }

            private static void AddOrUpdate(List<NameValueList> list, string name, string[] values)
            {
                bool found = false;

                foreach (var attrib in list)
                {
                    if (attrib.Name == name)
                    {
                        found = true;
                        if (values == null)
                        {
                            // The break that follows is required, because enumeration cannot
                            // continue after removing from the list.
                            list.Remove(attrib);
                            break;
                        }

                        attrib.Values.Clear();
                        attrib.Values.AddRange(values);
                        break;
                    }
                }

                if (!found && values != null)
                {
                    list.Add(new NameValueList(name, new List<string>(values)));
                }
            }
        }
        #endregion

        /// <summary>
        /// Lets SerializeAttachTos rename each object before grouping; SerializePlacementLocations
        /// passes null to keep the names.
        /// </summary>
        public delegate string ConvertLocationName(string defObjName);
    }
}
#endregion
