/*
 * Holds the dimension pages for one shape choice and turns a chosen page into a sketch group
 * through AddGroupHelper. A generator fills Pages. TransferValues copies a page's values, display
 * name and shape into an AutoAddPrimitive. AddDimensionedGroup passes TransferValues and
 * SaveGroupingType to the helper as callbacks, then stores the resulting group code in
 * GroupingName. Once GroupingName is set, it outranks SuggestedName and the default name in every
 * later display name.
 */
using System;
using System.Collections.Generic;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Shared.Project.SketchProperties;
using Shared.Res;
using Jalterel.Core.Project;
using Ixrerio.Data.ProjDoc;
using Shared.Logging;
using Xm8Operations;

namespace Shared.Project.SketchDimensioning
{
    public class SketchDimensioningModel
    {
        private GroupNamesHelper _groupNamesHelper;
        private AddGroupHelper _addGroupHelper;

        /// <summary>
        /// Invoked by SaveGroupingType with GroupingTypeProperty; its bool result is ignored there.
        /// </summary>
        public Func<Property, bool> PropertyChanged { get; set; }
        public Level CurrentLevel { get; set; }

        public List<DimensionPage> Pages { get; set; }
        public string SuggestedName { get; set; }

        public string GroupingName { get; set; }
        public Property GroupingTypeProperty { get; set; }
        /// <summary>
        /// With no backing property, reads return Unknown and writes are dropped.
        /// </summary>
        public GroupingType GroupingType
        {
            get
            {
                if(GroupingTypeProperty == null)
                {
                    return GroupingType.Unknown;
                }
                // Casts the property's stored Value, so that value must be castable to
                // GroupingType.
                return (GroupingType)GroupingTypeProperty.Value;
            }
            
            set
            {
                if(GroupingTypeProperty != null)
                {
                    GroupingTypeProperty.Value = value;
                }
            }
        }
        public Dictionary<string, GroupingType> GroupingNameMappings { get; set; }

        public Dictionary<string, GroupingType> GroupingNames { get; set; }
        
        public void SetGroupNameMappings(Dictionary<string, SktGroupingType> names)
        {
            Dictionary<string, GroupingType> NameMapping = new Dictionary<string, GroupingType>();
            foreach(var pair in names)
            {
                // The cast keeps the number, so each SktGroupingType maps to the GroupingType with
                // the same underlying value; keys are copied unchanged.
                NameMapping.Add(pair.Key, (GroupingType)pair.Value);
            }
            GroupingNameMappings = NameMapping;
        }

        public bool HasGroupingNames
        {
            // GroupingNames starts empty in the constructor, so this stays false until entries are
            // added.
            get { return GroupingNames.Count > 0; }
        }

        public Type DimensionType
        {
            get
            {
                // Decided from the first page alone, and Pages must already be assigned. A merged
                // room-and-stair list therefore reports Room, and unlisted shapes also fall back
                // to Room.
                if (Pages.Count == 0)
                {
                    return Type.Invalid;
                }
                switch (Pages[0].Shape)
                {
                    case AutoAddShape.RectRoom:
                    case AutoAddShape.SlopedRoom:
                    case AutoAddShape.PeakedRoom:
                    case AutoAddShape.TrayRoom:
                    case AutoAddShape.IntersectRoom:
                    case AutoAddShape.LShapedRoom:
                        return Type.Room;
                    case AutoAddShape.StairsStraight:
                    case AutoAddShape.StairsLanding:
                    case AutoAddShape.StairsLShaped:
                    case AutoAddShape.StairsTShaped:
                    case AutoAddShape.StairsUShaped:
                        return Type.Stairs;
                    case AutoAddShape.GableRoof:
                    case AutoAddShape.HipRoof:
                        return Type.Roof;
                    default:
                        return Type.Room;
                }
            }
        }
        public SketchDimensioningModel(ISketchOperations sketchOps, AddGroupHelper addGroupHelper, string groupingName = null, Property groupingTypeProperty = null) 
        {
            GroupingName = groupingName;
            GroupingTypeProperty = groupingTypeProperty;

            GroupingNames = new Dictionary<string, GroupingType>();

            _groupNamesHelper = new GroupNamesHelper(sketchOps);
            _addGroupHelper = addGroupHelper;
        }

        public void SaveGroupingType()
        {
            PropertyChanged?.Invoke(GroupingTypeProperty);
        }

        public void TransferValues(AutoAddPrimitive prim, int idx)
        {
            DimensionPage page = Pages[idx];

            foreach (DimensionGroup group in page.DimensionGroups)
            {
                // Each AutoAddValue kind found in a group overwrites the primitive's slot. Kinds
                // missing from every group keep the primitive's existing value, and when two
                // groups share a kind the later group wins.
                foreach(AutoAddValue a in System.Enum.GetValues(typeof(AutoAddValue)))
                {
                    if (group.DimensionValues.TryGetValue(a, out DimensionValue val))
                    {
                        prim.Values[a] = val.Value;
                    }
                }
            }
            prim.DispName = GetDisplayName(idx);
            prim.Shape = page.Shape;
        }

        public Result AddDimensionedGroup(int index)
        {
            var res = _addGroupHelper.AddDimensionedGroup((AutoAddPrimitive prim) =>
            {
                TransferValues(prim, index);
            }, SaveGroupingType, out string resultingGroupCode);

            // The helper's group code replaces GroupingName, so later display names use it instead
            // of the suggested or default name.
            GroupingName = resultingGroupCode;

            return res;
        }

        /// <summary>
        /// Update the fields of a sketch group that was already added
        /// </summary>
        public void UpdateNonDimensionedGroup(int groupId, string groupCode)
        {
            _addGroupHelper.UpdateNonDimensionedGroup(groupId, groupCode, GroupingName);
        }


        public void AddNonDimensionedGroup(int parentGroup, int index)
        {
            GroupingDoc doc = _addGroupHelper.AddNonDimensionedGroup(parentGroup, GetDisplayName(index));
            GroupingName = doc.Desc;
        }


        private string GetDisplayName(int index)
        {
            // Uses GroupingName if non-empty, else SuggestedName if non-empty, else the page's
            // default name. With both empty on a tray page, for example, the result is the room
            // resource followed by "1".
            string displayName = string.IsNullOrEmpty(SuggestedName) ? GetDefaultName(Pages[index]) : SuggestedName;
            return string.IsNullOrEmpty(GroupingName) ? displayName : GroupingName;
        }


        public List<string> GetGroupNames()
        {
            return _groupNamesHelper.GetGroupNames();
        }

        public string GetAdjustedDefaultGroupNameForPage(int pageIndex)
        {
            string name = GetDefaultNameForPageIndex(pageIndex);

            return GetAdjustedGroupNameForLevel(name);
        }

        public string GetAdjustedGroupNameForLevel(string name, Level level = null)
        {
            // With no level passed, CurrentLevel is used, so at least one of them must be set.
            level = level ?? CurrentLevel;
            Namespace names = new Namespace();
            Dimensioneds dims = new Dimensioneds();

            // Only room objects are gathered, so stair and roof names are also made unique against
            // room names.
            level.GetObjsByType(TypeID.Room, dims, true);

            foreach (var room in dims)
            {
                names.Add(room.Name);
            }

            string newName = name.ToString();
            // Uniquify adjusts the local copy in place against the collected names; the caller's
            // string is left untouched.
            names.Uniquify(ref newName);

            return newName;
        }

        public string GetDefaultNameForPageIndex(int index)
        {
            DimensionPage page = Pages[index];
            return GetDefaultName(page);
        }

        private string GetDefaultName(DimensionPage page)
        {
            switch (page.Shape)
            {
                case AutoAddShape.RectRoom:
                case AutoAddShape.SlopedRoom:
                case AutoAddShape.PeakedRoom:
                case AutoAddShape.TrayRoom:
                case AutoAddShape.IntersectRoom:
                case AutoAddShape.LShapedRoom:
                    // Adding 1 to a string concatenates, so the default is the resource text
                    // followed by the digit 1.
                    return Sketch.Data.Res.RS.ROOM + 1;
                case AutoAddShape.StairsStraight:
                case AutoAddShape.StairsLanding:
                case AutoAddShape.StairsLShaped:
                case AutoAddShape.StairsTShaped:
                case AutoAddShape.StairsUShaped:
                    return Sketch.Data.Res.RS.PROPGROUPID_STAIRCASE + 1;
                case AutoAddShape.GableRoof:
                case AutoAddShape.HipRoof:
                    return RS.ROOF + 1;
                default:
                    return Sketch.Data.Res.RS.ROOM + 1;
            }
        }

        /// <summary>
        /// The broad kind of page set, which DimensionType derives from the first page; Invalid is
        /// returned only when there are no pages.
        /// </summary>
        public enum Type
        {
            Room,
            Roof,
            Stairs,
            Invalid
        }
    }
}
