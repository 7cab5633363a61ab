/*
 * Holds the sketch settings of one item definition (unit, placement locations, reference-object
 * attach type, door, window and opening attributes, dimension limits, flooring type and roof
 * options) and converts them to and from tags and an options string. Construction runs Load, which
 * reads the SKD, SKL, SKR, SKA, SKI and SKS tags through LoadFromTags and then the options string
 * through LoadOptions. SaveToTags and GetOptions write the state back by parsing the current
 * strings with the nested NameValueList, updating only the keys handled here and reserializing, so
 * other entries in SKA and in the options string are kept. Tags and options share one text format,
 * 'Name:v1,v2;Name2', in which a bare name acts as a flag. GetPlacementLocations and
 * SetPlacementLocations expose the attach list as editable groups, SetOptions applies choices
 * taken from the GetOptions* lists, and ItemOptionsData returns one of several shared, lazily
 * built option lists chosen by the flooring and roof flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Core.Data;
using Core.Sys;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

using RC = Sketch.Data.Res.RC;
using RS = Sketch.Data.Res.RS;
//----------------------------------------------------------------------------
namespace Sketch.Interface
{
    /// <summary>
    /// A default-constructed instance has no unit, no attach list, AttachType APTYPE_NONE,
    /// FlooringType None and every dimension slot at DIM_NONE; the other constructors fill it
    /// through Load.
    /// </summary>
    public class ItemDef2
    {
        /// <summary>
        /// Index of the last of the four dimension slots; GetDimensions returns that slot through
        /// base0, and EnforceDimension accepts indexes 0 through this value.
        /// </summary>
        private const int BINDEX = 3;
        /// <summary>
        /// Marks a dimension slot with no value: all three dimension arrays start with it, LoadDim
        /// writes it for missing or unparsable entries, and EnforceDimension never enforces a slot
        /// that holds it.
        /// </summary>
        public const double DIM_NONE = -1.0;

        /// <summary>
        /// Wildcard variable: passed as var, it makes AttachesTo accept any stored entry for the
        /// object name, and AttachesToDefaultRefObj accepts it in place of the default variable.
        /// </summary>
        public const string ATTACH_TO_ALL = "*";
        /// <summary>
        /// GetOptions writes these names into the options string as bare flags and LoadOptions
        /// recognises them; they are also the first OptionData argument of the roof option lists.
        /// </summary>
        public const string WASTE_OPTION_NAME = "Waste";
        public const string BUNDLE_OPTION_NAME = "Bundles";
        public const string ROLL_BUNDLE_OPTION_NAME = "RollBundles";

        /// <summary>
        /// Waste option IDs equal the position of their label in the RoofWasteOpts value list: '1'
        /// is the second entry, labelled '5%', and GetWastePercent maps it to 0.05.
        /// </summary>
        public const string WASTE_OPTION_PERCENT_5 = "1";
        public const string WASTE_OPTION_PERCENT_10 = "2";
        public const string WASTE_OPTION_PERCENT_15 = "3";
        public const string WASTE_OPTION_PERCENT_20 = "4";
        public const string WASTE_OPTION_PERCENT_NONE = "0";

        /// <summary>
        /// Each bundle ID is the position of its label in the Bundles value list, so '0' is the
        /// label '3' and GetBundleCount returns 3, while '6' ('Do Not Apply') falls to the default
        /// and returns 1.
        /// </summary>
        public const string BUNDLE_OPTION_COUNT_3 = "0";
        public const string BUNDLE_OPTION_COUNT_4 = "1";
        public const string BUNDLE_OPTION_COUNT_5 = "2";
        public const string BUNDLE_OPTION_COUNT_6 = "3";
        public const string BUNDLE_OPTION_COUNT_7 = "4";
        public const string BUNDLE_OPTION_COUNT_8 = "5";
        public const string BUNDLE_OPTION_COUNT_DO_NOT_APPLY = "6";

        /// <summary>
        /// Roll bundle IDs match positions 0 ('Do Not Round') and 1 ('Round To Nearest Square') in
        /// RoofRollOpts.
        /// </summary>
        public const string ROLL_BUNDLE_OPTION_COUNT_0 = "0";
        public const string ROLL_BUNDLE_OPTION_COUNT_1 = "1";

        /// <summary>
        /// Placement entries as object name and variable pairs; null until LoadAttachTos or
        /// SetPlacementLocations creates it, and SerializePlacementLocations returns null while it
        /// is.
        /// </summary>
        private List<AttachTo> _attachTos;
        /// <summary>
        /// The static option lists are built once on first use, and the same instances are handed
        /// to every ItemDef2, so a change made to one through any item is seen by all items.
        /// </summary>
        private static List<OptionData> _blankOpts;
        private static List<OptionData> _carpetOpts;
        private static List<OptionData> _vinylOpts;
        private static List<OptionData> _roofWasteOpts;
        private static List<OptionData> _roofWasteAndBundlesOpts;
        private static List<OptionData> _roofRollOpts;

        //----------------------------------------------------------------------------
        #region PRIVATE: Options
        private class NameValueList
        {
            /// <summary>
            /// Parsed form of one 'Name:v1,v2' entry of a ';'-separated string: Name holds the
            /// trimmed text before the colon and Values the trimmed non-empty parts after it, so
            /// 'DoorType: D1 , D2' gives Name 'DoorType' and Values [D1, D2].
            /// </summary>
            [CanBeNull] public string Name;
            [CanBeNull] public List<string> Values;

            //-------------------------------------------------------------------------------
            public NameValueList(string name, List<string> values)
            {
                Name = name;
                Values = values;
            }

            //-------------------------------------------------------------------------------
            public NameValueList([NotNull] string nvpStr, out bool parseError)
            {
                // The parse result comes back through parseError instead of an exception, so
                // ParseNameValues can keep this entry and go on with the rest.
                parseError = !Parse(nvpStr);
            }

            //-------------------------------------------------------------------------------
            public bool Parse([NotNull] string nvpStr)
            {
                // An entry without a colon is a bare flag such as 'Waste' or 'DoorDbl': it gets an
                // empty Values list and succeeds only when the trimmed name is not empty.
                if (!nvpStr.Contains(':'.ToString()))
                {
                    Name = nvpStr.Trim();
                    // Values is created on every parse path, so callers that clear or index it,
                    // such as AddOrUpdate, do not meet null after a parse.
                    if (Values == null) Values = new List<string>();
                    return Name.Length > 0;
                }

                // With a colon present the split yields at least two parts, so ParseValues always
                // runs on the part after the name and its result decides what Parse returns.
                var toks = nvpStr.Split(new[] { ':' });
                bool ret = (toks == null) || (toks.Length != 2);
                if (toks.Length > 0)
                {
                    Name = toks[0].Trim();
                    ret = Name.Length == 0;

                    if (toks.Length > 1)
                    {
                        ret = !ParseValues(toks[1]);
                    }
                }

                return !ret;
            }

            //-------------------------------------------------------------------------------
            private bool ParseValues(string values)
            {
                // Values is appended to rather than replaced; each new instance parses once, so
                // the list starts empty.
                if (Values == null) Values = new List<string>();

                var ret = false;
                // An empty part, as in 'a,,b' or from a trailing comma, marks failure, but the
                // non-empty parts are still kept: 'a,,b' gives Values [a, b] and returns false,
                // and 'Name:' fails because its only part is empty.
                var toks = values.Split(new[] { ',' });
                foreach (var value in toks)
                {
                    var nvp = value.Trim();
                    if (nvp.Length > 0)
                    {
                        Values.Add(nvp);
                    }
                    else
                    {
                        ret = true;
                    }
                }
                return !ret;
            }

            //-------------------------------------------------------------------------------
            private string Serialize()
            {
                // An entry whose only value is empty is written as just its name: for Name 'Waste'
                // with Values [""] the text grows to 'Waste:,', trimming ',' gives 'Waste:' and
                // trimming ':' gives 'Waste', which Parse reads back through its no-colon branch.
                string ret = Name + ':';
                if (Values != null)
                {
                    foreach (string value in Values)
                    {
                        // Null values are skipped instead of being written as empty parts, which
                        // ParseValues would reject on reload.
                        if (value == null) continue;
                        ret += value + ',';
                    }
                }

                string tmp = ret.TrimEnd(new[] { ',' });
                return tmp.TrimEnd(new[] { ':' });
            }

            //-------------------------------------------------------------------------------
            [NotNull]
            public static List<NameValueList> ParseNameValues(string nameValuesPairs, out bool parseError)
            {
                // A null or empty string is not an error and gives an empty list, so callers such
                // as GetOptions start from nothing.
                parseError = false;
                var list = new List<NameValueList>();
                if (string.IsNullOrEmpty(nameValuesPairs)) return list;

                // Blank entries, as in 'A;;B' or after a trailing ';', are skipped without error;
                // an entry that fails Parse is still added and only sets parseError, so one bad
                // entry does not drop the others.
                var nvpAry = nameValuesPairs.Split(new[] { ';' });
                foreach (var nvpStr in nvpAry)
                {
                    var nvp = nvpStr.Trim();
                    if (nvp.Length > 0)
                    {
                        var bErr = false;
                        list.Add(new NameValueList(nvp, out bErr));
                        if (bErr) parseError = true;
                    }
                }

                return list;
            }

            //----------------------------------------------------------------
            public static string Serialize(List<NameValueList> list)
            {
                // Entries are written in list order and joined by ';', so keys that AddOrUpdate
                // does not touch keep their position.
                string ret = "";
                foreach (NameValueList curItem in list)
                {
                    ret += curItem.Serialize() + ';';
                }

                return ret.TrimEnd(new[] { ';' });
            }

            //----------------------------------------------------------------
            public static void AddOrUpdate(List<NameValueList> list, string name, string value)
            {
                // A null value means remove the name, while any string, "" included, sets it; an
                // empty string ends up as a bare flag once serialised.
                AddOrUpdate(list, name, value == null ? null : new[] { value });
            }

            //----------------------------------------------------------------
            private static void AddOrUpdate(List<NameValueList> list, string name, string[] values)
            {
                // Only the first entry with a matching name is changed or removed; the loop stops
                // right after Remove because the changed list would make the enumerator throw on
                // its next step.
                var bFound = false;
                foreach (var item in list)
                {
                    if (item.Name == name)
                    {
                        bFound = true;
                        if (values == null)
                        {
                            list.Remove(item);
                            break;
                        }

                        item.Values.Clear();
                        item.Values.AddRange(values);
                        break;
                    }
                }
                // Removing a name that is absent does nothing; setting a name that is absent
                // appends it at the end of the list.
                if (!bFound && values != null)
                {
                    list.Add(new NameValueList(name, new List<string>(values)));
                }
            }
        }
        #endregion //PRIVATE: Options Serialization

        //----------------------------------------------------------------------------
        public bool DoubleDoor { get; private set; }
        public string OpeningShape { get; private set; }
        public string WindowType { get; private set; }
        public string DoorType { get; private set; }
        public string DoorStyle { get; private set; }
        /// <summary>
        /// Same value as ExcludeRemoveActOptions; both are true when any of the three roof flags is
        /// set.
        /// </summary>
        public bool HasExcludeRemoveActAttrib { get { return ExcludeRemoveActOptions; } }
        public bool ExcludeRemoveActOptions { get { return HasBundleRounding || HasRollBundleRounding || HasRoofWaste; } }
        /// <summary>
        /// True for Carpet or Vinyl flooring or for any roof flag, the same cases in which
        /// ItemOptionsData returns a non-empty list.
        /// </summary>
        public bool HasItemEditableOptions { get { return IsFlooring || HasBundleRounding || HasRollBundleRounding || HasRoofWaste; } }
        public bool HasBundleRounding { get; private set; }
        public bool HasRollBundleRounding { get; private set; }
        public bool HasRoofWaste { get; private set; }

        /// <summary>
        /// Door and window status depends only on whether the type strings are non-blank; both can
        /// be true at once, and then GetAttributesTagVal keeps the door type and removes the window
        /// type.
        /// </summary>
        public bool IsWindow { get { return !string.IsNullOrWhiteSpace(WindowType); } }
        public bool IsDoor { get { return !string.IsNullOrWhiteSpace(DoorType); } }

        public string Unit { get; private set; }
        public int SymbolID { get; private set; }
        public int IconID { get; private set; }
        /// <summary>
        /// SetOptions and LoadRefObjType assign this too, and SaveToTags writes it back as the SKR
        /// tag.
        /// </summary>
        public SKT_ATTACH_TYPE AttachType { get; set; }
        public bool CantPaste { get; private set; }
        public bool CantAttach { get; private set; }
        public bool IsMILItem { get; private set; }

        /// <summary>
        /// SaveToTags converts this enum by member name to Sketch.CoreEnumerations.SKT_ATTACH_TYPE,
        /// so every member name used here must also exist there.
        /// </summary>
        public enum SKT_ATTACH_TYPE
        {
            APTYPE_NONE = 0,
            APTYPE_COUNT,
            APTYPE_POINT,
            APTYPE_LINE,
            APTYPE_AREA,
            APTYPE_BLOCK,
            APTYPE_SQUARES,
        };

        /// <summary>
        /// Only Carpet and Vinyl count for IsFlooring and ItemOptionsData, Wood and Tile are
        /// reported by IsNonSheetMaterial, and None is never written to the options string.
        /// </summary>
        public enum FlooringTypeEnum
        {
            None = 0,
            Carpet,
            Vinyl,
            Wood,
            Tile,
            Misc,
            Demo
        }

        //-------------------------------------------------------------------------------
        public bool AttachesTo([NotNull] string objDefName, [CanBeNull] string var, bool isRWF2)
        {
            // An RB object is looked up as RA, so entries stored for RA also answer for RB.
            if (objDefName == "RB") objDefName = "RA";
            // With no attach list or no object name, the item attaches to nothing.
            if (null != _attachTos && !string.IsNullOrEmpty(objDefName))
            {
                var tmpAttachTos = _attachTos;
                // isRWF2 swaps in the widened list from ConvertRWF2AttachTos for this call only;
                // the stored list is not changed.
                if (isRWF2)
                {
                    tmpAttachTos = ConvertRWF2AttachTos();
                }

                foreach (var attachTo in tmpAttachTos)
                {
                    // A null or empty variable never matches. The wildcard accepts any entry for
                    // the object; otherwise the stored Variable is wrapped in '^' and '$' and read
                    // as a regular expression, so a stored 'SF' matches only 'SF'.
                    if (attachTo.ObjDefName == objDefName
                        && !string.IsNullOrEmpty(var))
                    {
                        if (var == ATTACH_TO_ALL) return true;
                        var exp = "^" + attachTo.Variable + "$";
                        if (Regex.IsMatch(var, exp)) return true;
                    }
                }
            }
            return false;
        }

        //------------------------------------
        private List<AttachTo> ConvertRWF2AttachTos()
        {
            // Starts from a copy of the stored entries and only adds to it: an RFW entry for LF
            // adds the RF variables P, R, HIP, VAL and FLASH, RF/R adds RF/HIP and RF/P adds
            // RF/FLASH, while RF/VAL and all other entries add nothing.
            List<AttachTo> ret = new List<AttachTo>(_attachTos);
            foreach (var attachTo in _attachTos)
            {
                var curObjName = attachTo.ObjDefName;
                var curVar = attachTo.Variable;
                if (curObjName == "RFW" && curVar == "LF")
                {
                    ret.Add(new AttachTo("RF", "P"));
                    ret.Add(new AttachTo("RF", "R"));
                    ret.Add(new AttachTo("RF", "HIP"));
                    ret.Add(new AttachTo("RF", "VAL"));
                    ret.Add(new AttachTo("RF", "FLASH"));
                } else if (curObjName == "RF")
                {
                    switch (curVar)
                    {
                        case "VAL":
                            break;
                        case "R":
                            ret.Add(new AttachTo("RF", "HIP"));
                            break;
                        case "P":
                            ret.Add(new AttachTo("RF", "FLASH"));
                            break;
                    }

                }

            }
            // Passing the list through a HashSet removes repeats, such as RF/HIP added by both an
            // RFW/LF and an RF/R entry, as far as AttachTo equality treats them as equal; the
            // order is whatever the set yields.
            ret = new List<AttachTo>(new HashSet<AttachTo>(ret));
            return ret;
        }

        //------------------------------------
        public ObservableCollection<ItemPropGroup> GetPlacementLocations()
        {
            // Builds the editable location tree: one group per object name, carrying that name as
            // its persist identifier, and one entry per variable whose Value is the current
            // AttachesTo answer without RWF2 widening, so editing and then calling
            // SetPlacementLocations keeps unchanged boxes as they were.
            return new ObservableCollection<ItemPropGroup>
            {
                AddLocationGroup(RS.SKROOM_ROOM, "RM", new List<string>
                {
                    "F", "SY", "FLR_RPL", "FLR_RMV", "W", "C", "WC", "F+WC",
                    ItemProp.RowEndDelimiter, "PF", "PC",
                    ItemProp.RowEndDelimiter, "EA", "V",
                }),

                AddLocationGroup(RS.SKSTCASE_STAIRCASE, "SC", new List<string>
                {
                    "F", "SY", "FLR_RPL", "FLR_RMV", "FBS", "SYBS", "FLR_RPL_BS", "FLR_RMV_BS",
                    "W", "C", "WC", "F+WC", "WBS", "CBS", "WCBS", "FWCBS", "PF", "PC",
                    "PBS", "PCBS", "TC", "V", "VBS",
                }),

                AddLocationGroup(RS.SKWALL_WALL, "W", new List<string>
                {
                    "W", "SF", "LF",
                }),
                AddLocationGroup(RS.SKWSURF_WALL_SURFACE, "WS", new List<string>
                {
                    "SF", "PF", "PC", "SFBS", "PBS", "PCBS",
                }),
                AddLocationGroup(RS.SKWOPEN_WALL_OPENING, "WO", new List<string>
                {
                    "EA", "P", "LF", "SF",
                }),

                AddLocationGroup(RS.SKSTDROOF_STANDARD_ROOF, "RF", new List<string>
                {
                    "SF", "SQ", "F#SF", "F#SQ", "P", "VAL", "R",
                }),

                AddLocationGroup(RS.ROOF_WALL, "RFW", new List<string>
                {
                    "SF", "LF",
                }),

                AddLocationGroup(RS.SKREFPT_REFERENCE_POINT, "RP", new List<string>
                {
                    "EA",
                }),
                AddLocationGroup(RS.SKREFLINE_REFERENCE_LINE, "RL", new List<string>
                {
                    "LF",
                }),
                AddLocationGroup(RS.REFERENCE_AREA, "RA", new List<string>
                {
                    "SF", "SY", "SQ", "CY", "CF", "EA", "V", "LL", "FLR_RPL", "FLR_RMV",
                }),

                AddLocationGroup(RS.DECK, "DK", new List<string>
                {
                    "SF", "EA",
                }),
                AddLocationGroup(RS.FENCE, "FN", new List<string>
                {
                    "W", "EA", "LF",
                }),

                AddLocationGroup(RS.SKT_ROOF_LINE, "RFL", new List<string>
                {
                    "LF",
                }),
            };
        }

        //------------------------------------
        public void SetPlacementLocations(ObservableCollection<ItemPropGroup> locs)
        {
            // Unlike LoadAttachTos, this does not clear the list, so pairs that are absent from
            // locs keep their current state.
            if (_attachTos == null)
            {
                _attachTos = new List<AttachTo>();
            }

            foreach (var locGrp in locs)
            {
                // Groups whose PersistIdentifier is not a string, and locations whose identifier
                // is not a non-empty string, are ignored.
                var grpPersistName = locGrp.PersistIdentifier as string;
                if (grpPersistName != null)
                {
                    foreach (var loc in locGrp.Locations)
                    {
                        var locPeristName = loc.PersistIdentifier as string;
                        if (!string.IsNullOrEmpty(locPeristName))
                        {
                            // A location counts as checked only when its Value is a boxed true;
                            // null or any value that is not a bool counts as unchecked.
                            var attach = loc.Value as bool?;
                            var found = false;
                            foreach (var attachTo in _attachTos)
                            {
                                // A stored pair that is now unchecked is removed, and the break
                                // right after Remove is needed because the list has just changed
                                // under its enumerator; only the first matching pair is looked at.
                                if (attachTo.ObjDefName == grpPersistName && attachTo.Variable == locPeristName)
                                {
                                    found = true;
                                    if (!(attach ?? false))
                                    {
                                        _attachTos.Remove(attachTo);
                                    }
                                    break;
                                }
                            }

                            // A checked pair that is not yet stored is appended, so checking the
                            // same location again does not add it twice.
                            if (!found && (attach ?? false))
                            {
                                _attachTos.Add(new AttachTo(grpPersistName, locPeristName));
                            }
                        }
                    }
                }
            }
        }

        //-------------------------------------------------------------------------------
        public static string SerializeAttachTos(List<AttachTo> attachTos, ConvertLocationName convertLocName)
        {
            // Groups variables by object name in a dictionary and joins them with commas, then
            // writes the groups as 'Name:v1,v2' separated by ';': RM/F, RM/W and RF/SF give
            // 'RM:F,W;RF:SF'. Pairs with a null or empty variable are left out, so an object
            // stored without variables disappears on save.
            var grps = new Dictionary<string, string>();
            foreach (var attach in attachTos)
            {
                if (!string.IsNullOrEmpty(attach.Variable))
                {
                    // When convertLocName is given it renames the object before grouping, so two
                    // names that convert to the same text share one group.
                    var objName = convertLocName != null? convertLocName(attach.ObjDefName): attach.ObjDefName;
                    var val = attach.Variable + ',';
                    string s;
                    if (!grps.TryGetValue(objName, out s))
                    {
                        grps.Add(objName, val);
                    }
                    else
                    {
                        grps[objName] = s + val;
                    }
                }
            }

            var ret = "";
            foreach (var grp in grps)
            {
                ret += grp.Key + ':' + grp.Value.TrimEnd(',') + ';';
            }

            return ret.TrimEnd(';');
        }

        //-------------------------------------------------------------------------------
        public string SerializePlacementLocations()
        {
            // Returns null, not an empty string, when no attach list exists; SaveToTags passes the
            // result straight to the SKL tag.
            if (_attachTos == null) return null;
            return SerializeAttachTos(_attachTos, null);
        }

        //-------------------------------------------------------------------------------
        public delegate string ConvertLocationName(string defObjName);

        //-------------------------------------------------------------------------------
        private ItemPropGroup AddLocationGroup(string displayname, string persistname, IEnumerable<string> vars)
        {
            // Each location's Value is the bool from AttachesTo, which SetPlacementLocations reads
            // back through 'as bool?'.
            var group = new ItemPropGroup
            {
                DisplayName = displayname,
                PersistIdentifier = persistname,
            };

            foreach (var sketchVar in vars)
            {
                group.Locations.Add(new ItemProp
                {
                    DisplayName = sketchVar,
                    PersistIdentifier = sketchVar,
                    Value = AttachesTo(persistname, sketchVar, false)
                });
            }

            return group;
        }

        //-------------------------------------------------------------------------------
        public List<ItemProp> GetOptionsAttachTypes()
        {
            // The first entry has no PersistIdentifier, and SetOptions turns that choice into
            // APTYPE_NONE; APTYPE_COUNT and APTYPE_SQUARES are not offered.
            var ret = new List<ItemProp>(3)
            {
                new ItemProp {DisplayName = "<Not Set>"},
                new ItemProp { DisplayName = "Point", PersistIdentifier = SKT_ATTACH_TYPE.APTYPE_POINT},
                new ItemProp { DisplayName = "Line", PersistIdentifier = SKT_ATTACH_TYPE.APTYPE_LINE},
                new ItemProp { DisplayName = "Area", PersistIdentifier = SKT_ATTACH_TYPE.APTYPE_AREA},
                new ItemProp { DisplayName = "Block", PersistIdentifier = SKT_ATTACH_TYPE.APTYPE_BLOCK},
            };
            return ret;
        }

        //-------------------------------------------------------------------------------
        public List<ItemProp> GetOptionsDoorType()
        {
            return GetOptionsFor<DoorTypeID>();
        }

        //-------------------------------------------------------------------------------
        public List<ItemProp> GetOptionsDoorStyle()
        {
            return GetOptionsFor<DoorStyleID>();
        }

        //-------------------------------------------------------------------------------
        public List<ItemProp> GetOptionsDoubleDoor()
        {
            // PersistIdentifier is a boxed bool that SetOptions reads with 'is bool'; the '<Not
            // Set>' entry leaves it null, which gives false.
            var ret = new List<ItemProp>(3)
            {
                new ItemProp { DisplayName = "<Not Set>"},
                new ItemProp { DisplayName = RC.GetStr("SKPROP_YESNO_YES"), PersistIdentifier = true},
                new ItemProp { DisplayName = RC.GetStr("SKPROP_YESNO_NO"), PersistIdentifier = false},
            };
            return ret;
        }

        //-------------------------------------------------------------------------------
        public List<ItemProp> GetOptionsWindowType()
        {
            return GetOptionsFor<WindowStyleID>();
        }

        //-------------------------------------------------------------------------------
        public List<ItemProp> GetOptionsWindowShape()
        {
            return GetOptionsFor<WOPShapeID>();
        }

        //-------------------------------------------------------------------------------
        public List<ItemProp> GetOptionsFlooringType()
        {
            var ret = new List<ItemProp>(8);
            // Lists every FlooringTypeEnum member, None included, under its enum name, with the
            // enum value as the PersistIdentifier that SetOptions reads.
            foreach (FlooringTypeEnum shapeType in Enum.GetValues(typeof(FlooringTypeEnum)))
            {
                ret.Add(new ItemProp {DisplayName = Enum.GetName(typeof(FlooringTypeEnum), shapeType), PersistIdentifier = shapeType});
            }

            return ret;
        }

        //-------------------------------------------------------------------------------
        public List<ItemProp> GetOptionsRoofRounding()
        {
            // PersistIdentifier holds the exact strings SetOptions switches on; the null of the
            // '<Not Set>' entry clears both rounding flags.
            var ret = new List<ItemProp>
            {
                new ItemProp {DisplayName = "<Not Set>"},
                new ItemProp { DisplayName = "Bundle Rounding", PersistIdentifier = "HasBundleRounding"},
                new ItemProp { DisplayName = "Roll Bundle Rounding", PersistIdentifier = "HasRollBundleRounding"},
            };
            return ret;
        }

        public bool HasAnyRoofOptions()
        {
            return HasRoofWaste || HasBundleRounding || HasRollBundleRounding;
        }

        //-------------------------------------------------------------------------------
        public List<ItemProp> GetOptionsRoofWaste()
        {
            // SetOptions sets HasRoofWaste only for the boxed true of the Yes entry; No and '<Not
            // Set>' both clear it.
            var ret = new List<ItemProp>
            {
                new ItemProp {DisplayName = "<Not Set>"},
                new ItemProp { DisplayName = RC.GetStr("SKPROP_YESNO_YES"), PersistIdentifier = true},
                new ItemProp { DisplayName = RC.GetStr("SKPROP_YESNO_NO"), PersistIdentifier = false},
            };
            return ret;
        }

        //-------------------------------------------------------------------------------
        private List<ItemProp> GetOptionsFor<T>() where T : struct, IConvertible
        {
            // Starts with '<Not Set>' and adds each member of T that has a non-empty description
            // from DescRCSketchAttribute, skipping members without one; the boxed enum value
            // becomes the PersistIdentifier that SetOptions turns into a tag string.
            var ret = new List<ItemProp>(4)
            {
                new ItemProp {DisplayName = "<Not Set>"},
            };
            foreach (Enum shapeType in Enum.GetValues(typeof(T)))
            {
                var name = DescRCSketchAttribute.GetRCSketchAttribute(shapeType);
                if (!string.IsNullOrEmpty(name))
                {
                    ret.Add(new ItemProp {DisplayName = name, PersistIdentifier = shapeType});
                }
            }

            return ret;
        }

        //-------------------------------------------------------------------------------
        public void SetOptions(object inAttachtype, object inDoortype, object inDoorstyle, object inDoubleDoor, object inWindowtype, object inWindowshape, object inFlooringtype, object inRoofwaist, object inRoofrounding)
        {
            // Each choice is applied only when it is a defined member of the expected enum.
            // Strings are excluded first because Enum.IsDefined also accepts member names, and a
            // string cannot then be cast to the enum. Any other input resets the value to
            // APTYPE_NONE, null or FlooringTypeEnum.None.
            if (!(inAttachtype is string) && Enum.IsDefined(typeof(SKT_ATTACH_TYPE), inAttachtype))
            {
                AttachType = (SKT_ATTACH_TYPE)inAttachtype;
            }
            else
            {
                AttachType = SKT_ATTACH_TYPE.APTYPE_NONE;
            }

            if (!(inDoortype is string) && Enum.IsDefined(typeof(DoorTypeID), inDoortype))
            {
                // Enum choices are stored as tag strings from ItemDefTags, the same kind of
                // strings LoadAttributes reads from the SKA tag.
                DoorType = ItemDefTags.GetTagForDoorType((DoorTypeID)inDoortype);
            }
            else
            {
                DoorType = null;
            }

            if (!(inDoorstyle is string) && Enum.IsDefined(typeof(DoorStyleID), inDoorstyle))
            {
                DoorStyle = ItemDefTags.GetTagForDoorStyle((DoorStyleID)inDoorstyle);
            }
            else
            {
                DoorStyle = null;
            }

            if (!(inWindowtype is string) && Enum.IsDefined(typeof(WindowStyleID), inWindowtype))
            {
                WindowType = ItemDefTags.GetTagForWindowStyle((WindowStyleID)inWindowtype);
            }
            else
            {
                WindowType = null;
            }

            if (!(inWindowshape is string) && Enum.IsDefined(typeof(WOPShapeID), inWindowshape))
            {
                OpeningShape = ItemDefTags.GetTagForWOPShape((WOPShapeID)inWindowshape, false);
            }
            else
            {
                OpeningShape = null;
            }

            if (!(inFlooringtype is string) && Enum.IsDefined(typeof(FlooringTypeEnum), inFlooringtype))
            {
                FlooringType = (FlooringTypeEnum)inFlooringtype;
            }
            else
            {
                FlooringType = FlooringTypeEnum.None;
            }

            // Only a boxed true sets these flags; null, false or a value of any other type clears
            // them.
            DoubleDoor = inDoubleDoor is bool && (bool)inDoubleDoor;

            HasRoofWaste = inRoofwaist is bool && (bool)inRoofwaist;

            // Only one roof rounding option is allowed (Bundle or Roll)
            if (inRoofrounding != null)
            {
                // A non-null value must be a string, because the cast throws InvalidCastException
                // for any other type; an unrecognised string clears both flags.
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

        //-------------------------------------------------------------------------------
        public bool AttachesToDefaultRefObj([NotNull] object objDefNameObj, [CanBeNull] string var)
        {
            // Picks the reference object that AttachType implies: RL for line, RA for area and RB
            // for block, each with '*' or the default variable of Unit, and RP with '*' or 'EA'
            // for point and every other type, APTYPE_NONE included. With APTYPE_AREA and Unit
            // 'SF', ('RA', 'SF') matches and ('RA', 'SY') does not.
            bool ret = false;
            // objDefNameObj must be a string, because the cast throws InvalidCastException for any
            // other type.
            string objDefName = (string)objDefNameObj;

            switch (AttachType)
            {
                case SKT_ATTACH_TYPE.APTYPE_LINE:
                {
                    ret = "RL" == objDefName &&
                          (ATTACH_TO_ALL == var || var == GetDefaultSketchVarForUnit(Unit));
                    break;
                }
                case SKT_ATTACH_TYPE.APTYPE_AREA:
                {
                    ret = "RA" == objDefName &&
                          (ATTACH_TO_ALL == var || var == GetDefaultSketchVarForUnit(Unit));
                    break;
                }
                case SKT_ATTACH_TYPE.APTYPE_BLOCK:
                {
                    ret = "RB" == objDefName &&
                          (ATTACH_TO_ALL == var || var == GetDefaultSketchVarForUnit(Unit));
                    break;
                }
                case SKT_ATTACH_TYPE.APTYPE_POINT:
                default:
                    ret = "RP" == objDefName &&
                          (ATTACH_TO_ALL == var || var == "EA");
                    break;
            }

            // The wildcard query is true when any stored entry names this object; for RB,
            // AttachesTo checks the RA entries.
            if (ret && AttachesTo(objDefName, ATTACH_TO_ALL, false))
            {
                // Don't allow attach to default ref obg if there is any attach to data
                return false;
            }
            return ret;
        }

        //-------------------------------------------------------------------------------
        public static string GetDefaultSketchVarForUnit(string unit)
        {
            // Each unit maps to the variable of the same name, except M3, which maps to 'V'; null
            // or any other unit gives 'EA'.
            switch (unit)
            {
                case "LF": return "LF";
                case "LM": return "LM";
                case "SF": return "SF";
                case "SY": return "SY";
                case "SQ": return "SQ";
                case "M2": return "M2";
                case "M3": return "V";
                case "CF": return "CF";
                case "CY": return "CY";
                default: return "EA";
            }
        }

        //-------------------------------------------------------------------------------
        public FlooringTypeEnum FlooringType { get; private set; }

        //-------------------------------------------------------------------------------
        public bool IsFlooring { get { return FlooringType == FlooringTypeEnum.Carpet || FlooringType == FlooringTypeEnum.Vinyl; } }

        //-------------------------------------------------------------------------------
        public bool IsNonSheetMaterial()
        {
            // Overload for callers that need only the yes or no answer; the two flag outputs are
            // discarded.
            bool bWood = false;
            bool bTile = false;
            return IsNonSheetMaterial(ref bWood, ref bTile);
        }

        //-------------------------------------------------------------------------------
        public bool IsNonSheetMaterial(ref bool bWood, ref bool bTile)
        {
            // Both flags are reset first so that a ref argument never keeps a stale true; Tile
            // sets bTile, Wood sets bWood, and every other type returns false.
            bWood = false;
            bTile = false;
            bool isNonSheetMaterial = false;
            if (FlooringType == FlooringTypeEnum.Tile) //is Tile
            {
                isNonSheetMaterial = true;
                bTile = true;
            }
            if (FlooringType == FlooringTypeEnum.Wood)// is Wood
            {
                isNonSheetMaterial = true;
                bWood = true;
            }
            return isNonSheetMaterial;
        }

        //-------------------------------------------------------------------------------
        private double[] _defDim = new[] { DIM_NONE, DIM_NONE, DIM_NONE, DIM_NONE };
        /// <summary>
        /// Together with _defDim, these hold the default, minimum and maximum dimension sets, four
        /// slots each, with slot BINDEX also returned separately as base0; LoadDims fills them from
        /// the D, MIN and MAX parts of the SKD tag.
        /// </summary>
        private double[] _minDim = new[] { DIM_NONE, DIM_NONE, DIM_NONE, DIM_NONE };
        private double[] _maxDim = new[] { DIM_NONE, DIM_NONE, DIM_NONE, DIM_NONE };

        //-------------------------------------------------------------------------------
        public ItemDef2()
        {
        }

        //-------------------------------------------------------------------------------
        public ItemDef2(TagCollection tags, string sketchOptions, string unit)
        {
            Load(unit, tags, sketchOptions);
        }

        //-------------------------------------------------------------------------------
        public ItemDef2(IPLItem item)
        {
            // The tag string is parsed only when it is non-blank; otherwise Load skips the tags
            // and reads only the unit and the sketch properties.
            TagCollection tags = null;
            string tagsStr = item.Tags;
            if (!string.IsNullOrWhiteSpace(tagsStr))
            {
                tags = new TagCollection(tagsStr);
            }
            Load(item.Unit, tags, item.SketchProperties);
        }

        //-------------------------------------------------------------------------------
        private void Load(string unit, TagCollection tags, string sketchOptions)
        {
            // Unit is set first and tags are read before the options string; each step leaves
            // unchanged whatever its input does not mention, so defaults stay in place for missing
            // parts.
            Unit = unit;
            if (tags != null) LoadFromTags(tags);
            LoadOptions(sketchOptions);
        }

        //-------------------------------------------------------------------------------
        private bool LoadOptions(string options)
        {
            // Raises the roof flags for the names Waste, Bundles and RollBundles whatever value
            // they carry, sets FlooringType from FloorType and ignores other names; flags are only
            // set here, never cleared. Returns true when a parse problem was seen, and Load does
            // not inspect it.
            var hadParseErr = false;
            var optionsList = NameValueList.ParseNameValues(options, out hadParseErr);
            foreach (var nvp in optionsList)
            {
                string value = "";
                if (nvp.Values != null && nvp.Values.Count > 0)
                {
                    value = nvp.Values[0];
                    // Only the first value is used; a second value counts as a parse problem, but
                    // the entry is still applied.
                    if (nvp.Values.Count > 1) hadParseErr = true;
                }

                switch (nvp.Name)
                {
                    case WASTE_OPTION_NAME:
                        HasRoofWaste = true;
                        break;
                    case BUNDLE_OPTION_NAME:
                        HasBundleRounding = true;
                        break;
                    case ROLL_BUNDLE_OPTION_NAME:
                        HasRollBundleRounding = true;
                        break;
                    // An unrecognised FloorType value leaves FlooringType as it was.
                    case "FloorType":
                        LoadFloorType(value);
                        break;
                }
            }

            return hadParseErr;
        }

        //-------------------------------------------------------------------------------
        private bool LoadFromTags(TagCollection tags)
        {
            // Text tags SKD, SKL, SKR and SKA go to the string overload and number tags SKI and
            // SKS to the int overload. A tag of the wrong type or a value that fails to load
            // clears ok, but the loop continues, so one bad tag does not stop the others.
            bool ok = true;
            foreach (var tag in tags)
            {
                switch (tag.Name)
                {
                    case "SKD":
                    case "SKL":
                    case "SKR":
                    case "SKA":
                        string valStr;
                        // When the value cannot be read as text, the loader is not called at all.
                        if (!GetTagValueStr(tag, out valStr) || !LoadFromTags(tag.Name, valStr))
                        {
                            ok = false;
                        }
                        break;

                    case "SKI":
                    case "SKS":
                        int valInit;
                        if (!GetTagValueInt(tag, out valInit) || !LoadFromTags(tag.Name, valInit))
                        {
                            ok = false;
                        }
                        break;
                }
            }
            return ok;
        }

        //-------------------------------------------------------------------------------
        public void SaveToTags(TagCollection tags, ref string options)
        {
            // SKL is replaced outright by the serialised attach list, SKR gets the attach type,
            // and SKA is rebuilt from its current text; a missing tag is first created as a text
            // tag and added. options is merged the same way through GetOptions.
            Tag locTag;
            if (!tags.GetTagByName("SKL", out locTag))
            {
                locTag = new Tag();
                locTag.Name = "SKL";
                locTag.Type = TagTypeEnum.Text;
                tags.Add(locTag);
            }
            locTag.SetValue(SerializePlacementLocations());

            Tag attachTag;
            if (!tags.GetTagByName("SKR", out attachTag))
            {
                attachTag = new Tag();
                attachTag.Name = "SKR";
                attachTag.Type = TagTypeEnum.Text;
                tags.Add(attachTag);
            }
            // The local enum is converted by member name to
            // Sketch.CoreEnumerations.SKT_ATTACH_TYPE with Enum.Parse, which throws
            // ArgumentException if that name is absent there, and LookupNewTagValue then supplies
            // the tag text.
            attachTag.SetValue(Interface.Convert.AttachTypeDef.LookupNewTagValue((Sketch.CoreEnumerations.SKT_ATTACH_TYPE)Enum.Parse(typeof(Sketch.CoreEnumerations.SKT_ATTACH_TYPE), AttachType.ToString())));

            Tag tag;
            if (!tags.GetTagByName("SKA", out tag))
            {
                tag = new Tag();
                tag.Name = "SKA";
                tag.Type = TagTypeEnum.Text;
                tags.Add(tag);
            }
            // The existing SKA text is the base of the merge, so repeated saves give the same
            // result and entries not managed here are kept.
            tag.SetValue(GetAttributesTagVal(tag.TagStringValue));

            options = GetOptions(options);
        }

        //-------------------------------------------------------------------------------
        public string GetOptions(string origOptions)
        {
            // Merges the roof flags and floor type into the given options string and keeps other
            // entries in place. For example, 'Other:1;Waste' with HasRoofWaste false,
            // HasBundleRounding true and FlooringType Carpet becomes
            // 'Other:1;Bundles;FloorType:Carpet': Waste is removed, Bundles is appended as a bare
            // flag, RollBundles stays absent and FloorType is appended.
            var hadParseErr = false;
            var optionsList = NameValueList.ParseNameValues(origOptions, out hadParseErr);


            NameValueList.AddOrUpdate(optionsList, WASTE_OPTION_NAME, HasRoofWaste ? "" : null);
            NameValueList.AddOrUpdate(optionsList, BUNDLE_OPTION_NAME, HasBundleRounding ? "" : null);
            NameValueList.AddOrUpdate(optionsList, ROLL_BUNDLE_OPTION_NAME, HasRollBundleRounding ? "" : null);
            // GetFloorTypePersistID returns null for None, which removes the FloorType entry.
            NameValueList.AddOrUpdate(optionsList, "FloorType", GetFloorTypePersistID());

            return NameValueList.Serialize(optionsList);
        }

        //-------------------------------------------------------------------------------
        private bool LoadFromTags(string tagName, string tagValStr)
        {
            // Routes each text tag to its loader; any other name returns false.
            switch (tagName)
            {
                case "SKL":
                    return LoadAttachTos(tagValStr);
                case "SKR":
                    return LoadRefObjType(tagValStr);
                case "SKA":
                    return LoadAttributes(tagValStr);
                case "SKD":
                    return LoadDims(tagValStr);
            }
            return false;
        }

        //-------------------------------------------------------------------------------
        private bool LoadFromTags(string tagName, int tagValInit)
        {
            // SKI and SKS store the number as it is, with no range check.
            switch (tagName)
            {
                case "SKI":
                    IconID = tagValInit;
                    return true;

                case "SKS":
                    SymbolID = tagValInit;
                    return true;
            }

            return false;
        }

        //-------------------------------------------------------------------------------
        private static bool GetTagValueStr(Tag tag, out string valStr)
        {
            // Fails for a tag that is not text or a value that is not a string; valStr is null in
            // both cases.
            valStr = null;
            if (tag.Type != TagTypeEnum.Text) return false;
            valStr = tag.GetValue() as string;
            if (valStr == null) return false;
            return true;
        }

        //-------------------------------------------------------------------------------
        private static bool GetTagValueInt(Tag tag, out int valInt)
        {
            // valInt stays -1 for a tag that is not a number. System.Convert is written out
            // because inside Sketch.Interface the plain name Convert refers to
            // Sketch.Interface.Convert, as used in SaveToTags; ToInt32 throws when the value
            // cannot be converted.
            valInt = -1;
            if (tag.Type != TagTypeEnum.Number) return false;

            valInt = System.Convert.ToInt32(tag.GetValue());

            return true;
        }

        //-------------------------------------------------------------------------------
        private bool LoadRefObjType(string tagVal)
        {
            // Maps a reference-object name to the attach type that uses it, the reverse of the
            // choice in AttachesToDefaultRefObj; any other value returns false and keeps
            // AttachType.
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

            return false;
        }

        //-------------------------------------------------------------------------------
        private bool LoadAttributes(string tagVal)
        {
            // DoorStyle, DoorType, WindowType and OpeningShape need a value, DoorDbl is a bare
            // flag, and CantAttach needs a value but only sets CantAttach to true. Each entry is
            // applied even when it raises an error, and an unknown name fails the whole result
            // while the remaining entries still load.
            var hadParseErr = false;
            var attribList = NameValueList.ParseNameValues(tagVal, out hadParseErr);
            foreach (var nvp in attribList)
            {
                string value = "";
                if (nvp.Values != null && nvp.Values.Count > 0)
                {
                    value = nvp.Values[0];
                    if (nvp.Values.Count > 1) hadParseErr = true;
                }

                switch (nvp.Name)
                {
                    case "DoorStyle":
                        hadParseErr = hadParseErr || value.Length == 0;
                        DoorStyle = value;
                        break;
                    case "DoorType":
                        hadParseErr = hadParseErr || value.Length == 0;
                        DoorType = value;
                        break;
                    case "DoorDbl":
                        DoubleDoor = true;
                        break;
                    case "WindowType":
                        hadParseErr = hadParseErr || value.Length == 0;
                        WindowType = value;
                        break;
                    case "OpeningShape":
                        hadParseErr = hadParseErr || value.Length == 0;
                        OpeningShape = value;
                        break;
                    case "CantAttach":
                        hadParseErr = hadParseErr || value.Length == 0;
                        CantAttach = true;
                        break;
                    default:
                        hadParseErr = true;
                        break;
                }
            }

            return !hadParseErr;
        }

        //-------------------------------------------------------------------------------
        private string GetAttributesTagVal(string tagVal)
        {
            // Rebuilds the SKA string from its current text. A door type wins over a window type,
            // so when both are set only DoorType is written and WindowType is removed; with
            // neither set, both are removed. A null DoorStyle or OpeningShape removes that entry,
            // DoubleDoor writes a bare 'DoorDbl' flag, and CantAttach and unknown entries stay as
            // they were.
            var hadParseErr = false;
            var attribList = NameValueList.ParseNameValues(tagVal, out hadParseErr);

            if (IsDoor)
            {
                NameValueList.AddOrUpdate(attribList, "DoorType", DoorType);
                NameValueList.AddOrUpdate(attribList, "WindowType", null);
            }
            else if (IsWindow)
            {
                NameValueList.AddOrUpdate(attribList, "WindowType", WindowType);
                NameValueList.AddOrUpdate(attribList, "DoorType", null);
            }
            else
            {
                NameValueList.AddOrUpdate(attribList, "WindowType", null);
                NameValueList.AddOrUpdate(attribList, "DoorType", null);
            }

            NameValueList.AddOrUpdate(attribList, "DoorStyle", DoorStyle);

            NameValueList.AddOrUpdate(attribList, "DoorDbl", DoubleDoor ? "" : null);

            NameValueList.AddOrUpdate(attribList, "OpeningShape", OpeningShape);

            return NameValueList.Serialize(attribList);
        }

        //-------------------------------------------------------------------------------
        private bool LoadFloorType(string val)
        {
            // Accepts only the exact, case-sensitive names that GetFloorTypePersistID writes;
            // 'None' or any other value returns false and leaves FlooringType unchanged.
            switch (val)
            {
                case "Carpet":
                    FlooringType = FlooringTypeEnum.Carpet;
                    return true;
                case "Vinyl":
                    FlooringType = FlooringTypeEnum.Vinyl;
                    return true;
                case "Wood":
                    FlooringType = FlooringTypeEnum.Wood;
                    return true;
                case "Tile":
                    FlooringType = FlooringTypeEnum.Tile;
                    return true;
                case "Misc":
                    FlooringType = FlooringTypeEnum.Misc;
                    return true;
                case "Demo":
                    FlooringType = FlooringTypeEnum.Demo;
                    return true;
            }

            return false;
        }

        //-------------------------------------------------------------------------------
        private string GetFloorTypePersistID()
        {
            // Inverse of LoadFloorType; None gives null so that GetOptions removes the FloorType
            // entry.
            switch (FlooringType)
            {
                case FlooringTypeEnum.Carpet:
                    return "Carpet";
                case FlooringTypeEnum.Vinyl:
                    return "Vinyl";
                case FlooringTypeEnum.Wood:
                    return "Wood";
                case FlooringTypeEnum.Tile:
                    return "Tile";
                case FlooringTypeEnum.Misc:
                    return "Misc";
                case FlooringTypeEnum.Demo:
                    return "Demo";
                default:
                    return null;
            }
        }

        //-------------------------------------------------------------------------------
        private bool LoadAttachTos(string attachTagVal)
        {
            // Replaces the whole list on each load, unlike SetPlacementLocations, so after loading
            // the list holds exactly what the SKL tag lists.
            if (_attachTos == null)
            {
                _attachTos = new List<AttachTo>();
            }
            else
            {
                _attachTos.Clear();
            }

            var hadParseErr = false;
            // Entries that fail to parse are still loaded; the error only affects the returned
            // result.
            LoadAttachTos(NameValueList.ParseNameValues(attachTagVal, out hadParseErr));
            return !hadParseErr;
        }

        //-------------------------------------------------------------------------------
        private void LoadAttachTos(List<NameValueList> locations)
        {

            // Each value of an entry becomes one pair, and a name with no values becomes a pair
            // with a null variable: 'RM:F,W;RP' gives RM/F, RM/W and RP/null. The RP/null pair
            // matches only the '*' wildcard in AttachesTo and is left out by SerializeAttachTos.
            foreach (var nvp in locations)
            {
                if (nvp.Values != null && nvp.Values.Count > 0)
                {
                    foreach (var varStr in nvp.Values)
                    {
                        _attachTos.Add(new AttachTo(nvp.Name, varStr));
                    }
                }
                else
                {
                    _attachTos.Add(new AttachTo(nvp.Name, null));
                }
            }
        }

        //-------------------------------------------------------------------------------
        private bool LoadDims(string dimTagVal)
        {
            // Reads the D, MIN and MAX parts into the default, minimum and maximum arrays and
            // ignores other names; only a split failure is reported, not the LoadDim results.
            // 'D:10,20;MIN:5' gives defaults [10, 20, DIM_NONE, DIM_NONE] and minimums [5,
            // DIM_NONE, DIM_NONE, DIM_NONE].
            var hadParseErr = false;
            var dimParts = NameValueList.ParseNameValues(dimTagVal, out hadParseErr);
            foreach (var dimPart in dimParts)
            {
                switch (dimPart.Name)
                {
                    case "D": LoadDim(ref _defDim, dimPart.Values); break;
                    case "MIN": LoadDim(ref _minDim, dimPart.Values); break;
                    case "MAX": LoadDim(ref _maxDim, dimPart.Values); break;
                }
            }

            return !hadParseErr;
        }

        //-------------------------------------------------------------------------------
        private bool LoadDim([NotNull] ref double[] dim, [CanBeNull] List<string> vals)
        {
            // A part without values leaves the array as it was. Otherwise all four slots are
            // rewritten: missing positions, and values that double.TryParse rejects under the
            // current culture, become DIM_NONE, and values past the fourth are ignored.
            if (vals == null || vals.Count == 0) return false;
            var hadParseErr = false;

            for (int i = 0; i < 4; ++i)
            {
                if (vals == null || vals.Count <= i)
                {
                    dim[i] = DIM_NONE;
                    continue;
                }

                double val;
                if (double.TryParse(vals[i], out val))
                {
                    dim[i] = val;
                }
                else
                {
                    hadParseErr = true;
                    dim[i] = DIM_NONE;
                }
            }

            return !hadParseErr;
        }

        //-------------------------------------------------------------------------------
        [CanBeNull]
        public List<double> GetDefDimensions(out double base0)
        {
            return GetDimensions(_defDim, out base0);
        }

        //-------------------------------------------------------------------------------
        [CanBeNull]
        public List<double> GetMinDimensions(out double base0)
        {
            return GetDimensions(_minDim, out base0);
        }

        //-------------------------------------------------------------------------------
        [CanBeNull]
        public List<double> GetMaxDimensions(out double base0)
        {
            return GetDimensions(_maxDim, out base0);
        }

        //-------------------------------------------------------------------------------
        private static List<double> GetDimensions(double[] dim, out double base0)
        {
            // base0 gets slot BINDEX, and the list is a new copy of all four slots, base slot
            // included, so callers cannot change the stored dimensions through it.
            base0 = DIM_NONE;
            if (dim != null)
            {
                base0 = dim[BINDEX];
                return new List<double>(dim);
            }
            return null;
        }

        //-------------------------------------------------------------------------------
        public bool EnforceDimension(int index)
        {
            // A slot is enforced only when it has a default and both the minimum and the maximum
            // equal it: with D:5, MIN:5 and MAX:5, slot 0 is enforced, but with MAX:6 it is not.
            // Indexes outside 0 to BINDEX return false.
            if (index < 0 || index > BINDEX) return false;
            return (_defDim[index] != DIM_NONE
                    && _defDim[index] == _minDim[index]
                    && _defDim[index] == _maxDim[index]);
        }

        //-------------------------------------------------------------------------------
        [NotNull]
        public List<OptionData> ItemOptionsData
        {
            get
            {
                // Chooses the list by priority: Carpet or Vinyl flooring first, then roll bundle
                // rounding, then bundle rounding, then waste alone; the bundle and roll lists
                // already include the waste entry. Items with none of these get a shared empty
                // list.
                if (IsFlooring)
                {
                    switch (FlooringType)
                    {
                        case FlooringTypeEnum.Carpet: return CarpetOpts;
                        case FlooringTypeEnum.Vinyl: return VinylOpts;
                    }
                }

                if (HasRollBundleRounding) {
                    return RoofRollOpts;
                }

                if (HasBundleRounding) {
                    return RoofWasteAndBundlesOpts;
                }

                if (HasRoofWaste) {
                    return RoofWasteOpts;
                }

                if (_blankOpts == null) _blankOpts = new List<OptionData>();
                return _blankOpts;
            }
        }

        //-------------------------------------------------------------------------------
        public static List<OptionData> CarpetOpts 
        {
            get
            {
                if (_carpetOpts == null)
                {
                    _carpetOpts = new List<OptionData>();
                    // The numeric settings are passed as one comma-joined string built by
                    // GetMeasureString.
                    _carpetOpts.Add(new OptionData("patternDimensionWidth", "Pattern Offset Width", false,
                                                   GetMeasureString(1, 0, 0, 22860, 127, 127), false, false));
                    _carpetOpts.Add(new OptionData("patternDimensionLength", "Pattern Offset Length", false,
                                                   GetMeasureString(1, 0, 0, 22860, 127, 127), false, false));
                    _carpetOpts.Add(new OptionData("materialWidth", "Material Width", false,
                                                   GetMeasureString(2, 18288, 3048, 36576, 127, 127), false, false));
                    // Step Style is a choice whose labels pair by position with the values 0, 1
                    // and 2.
                    _carpetOpts.Add(new OptionData("StepStyle", "Step Style", false,
                                                   new[] {"None", "Waterfall", "Upholstered"}, new[] {0, 1, 2},
                                                   0, false, false, false));
                }

                return _carpetOpts;
            }
        }

        //-------------------------------------------------------------------------------
        public static List<OptionData> VinylOpts 
        {
            get
            {
                if (_vinylOpts == null)
                {
                    _vinylOpts = new List<OptionData>();
                    // Vinyl uses the carpet option names but different measure strings and has no
                    // Step Style.
                    _vinylOpts.Add(new OptionData("patternDimensionWidth", "Pattern Offset Width", false,
                                                   GetMeasureString(1, 1524, 0, 22860, 127, 127), false, false));
                    _vinylOpts.Add(new OptionData("patternDimensionLength", "Pattern Offset Length", false,
                                                   GetMeasureString(1, 1524, 0, 22860, 127, 127), false, false));
                    _vinylOpts.Add(new OptionData("materialWidth", "Material Width", false,
                                                   GetMeasureString(2, 18288, 6096, 36576, 127, 127), false, false));
                }

                return _vinylOpts;
            }
        }

        //-------------------------------------------------------------------------------
        public static List<OptionData> RoofWasteOpts {
            get
            {
                if (_roofWasteOpts == null)
                {
                    _roofWasteOpts = new List<OptionData>();
                    // Labels pair by position with the values 0 to 4, the same positions the
                    // WASTE_OPTION_PERCENT_* IDs and GetWastePercent use.
                    _roofWasteOpts.Add(new OptionData(WASTE_OPTION_NAME, WASTE_OPTION_NAME, false, new[]{"0%", "5%", "10%", "15%", "20%"}, new[]{0, 1, 2, 3, 4}, 0, false, false, true));
                }

                return _roofWasteOpts;
            }
        }

        //-------------------------------------------------------------------------------
        public static List<OptionData> RoofWasteAndBundlesOpts {
            get
            {
                if (_roofWasteAndBundlesOpts == null)
                {
                    _roofWasteAndBundlesOpts = new List<OptionData>();
                    // Starts with the entries of RoofWasteOpts and appends the Bundles choice,
                    // whose positions 0 to 6 match the BUNDLE_OPTION_COUNT_* IDs.
                    _roofWasteAndBundlesOpts.AddRange(RoofWasteOpts);
                    _roofWasteAndBundlesOpts.Add(new OptionData(BUNDLE_OPTION_NAME, "Bundles/SQ", false, new[]{"3", "4", "5", "6", "7", "8", "Do Not Apply"}, new[]{0, 1, 2, 3, 4, 5, 6}, 0, false, false, true));
                }

                return _roofWasteAndBundlesOpts;
            }
        }

        //-------------------------------------------------------------------------------
        public static List<OptionData> RoofRollOpts {
            get
            {
                if (_roofRollOpts == null)
                {
                    _roofRollOpts = new List<OptionData>();
                    _roofRollOpts.AddRange(RoofWasteOpts);
                    // The waste entry plus the RollBundles choice, whose positions 0 and 1 match
                    // ROLL_BUNDLE_OPTION_COUNT_0 and ROLL_BUNDLE_OPTION_COUNT_1.
                    _roofRollOpts.Add(new OptionData(ROLL_BUNDLE_OPTION_NAME, "RollBundles/SQ", false, new[]{"Do Not Round", "Round To Nearest Square"}, new[]{0, 1}, 0, false, false, true));
                }

                return _roofRollOpts;
            }
        }

        //-------------------------------------------------------------------------------
        private static string GetMeasureString(int defaultUnits, int defaultVal, int minRange, int maxRange, int rangeIncr, int rangeDecr)
        {
            // Joins the six numbers with commas in parameter order, so GetMeasureString(2, 18288,
            // 3048, 36576, 127, 127) gives '2,18288,3048,36576,127,127'.
            return defaultUnits + "," + defaultVal + "," + minRange + "," + maxRange + "," + rangeIncr + "," + rangeDecr;
        }

        //-------------------------------------------------------------------------------
        public static double GetWastePercent(string optionID)
        {
            // IDs '1' to '4' give 0.05 to 0.20; '0', null or any other ID gives 0.0.
            switch (optionID)
            {
                case WASTE_OPTION_PERCENT_5:
                    return 0.05;
                case WASTE_OPTION_PERCENT_10:
                    return 0.10;
                case WASTE_OPTION_PERCENT_15:
                    return 0.15;
                case WASTE_OPTION_PERCENT_20:
                    return 0.20;
            }

            return 0.0;
        }

        //-------------------------------------------------------------------------------
        public static int GetBundleCount(string optionID)
        {
            // IDs '0' to '5' give 3 to 8 bundles; '6' (Do Not Apply), null or any other ID gives
            // 1.
            switch (optionID)
            {
                case BUNDLE_OPTION_COUNT_3: return 3;
                case BUNDLE_OPTION_COUNT_4: return 4;
                case BUNDLE_OPTION_COUNT_5: return 5;
                case BUNDLE_OPTION_COUNT_6: return 6;
                case BUNDLE_OPTION_COUNT_7: return 7;
                case BUNDLE_OPTION_COUNT_8: return 8;
                default: return 1;
            }
        }

        //-------------------------------------------------------------------------------
        public static int GetRollBundleCount(string optionID)
        {
            // Every ID other than '1' gives 0, so an unknown ID behaves like the 'Do Not Round'
            // choice.
            switch (optionID)
            {
                case ROLL_BUNDLE_OPTION_COUNT_0: return 0;
                case ROLL_BUNDLE_OPTION_COUNT_1: return 1;
            }
            return 0;
        }
    }
}
