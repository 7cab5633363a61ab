/*
 * Holds the dimension pages for adding or updating a sketch group, along with the naming and
 * grouping-type state, and hands the sketch work to AddGroupHelper. The pages come from
 * DimensioningDataGenerator. TransferValues copies the chosen page's values onto an
 * AutoAddPrimitive by AutoAddValue key, and the add and update methods pass TransferValues and
 * SaveGroupingType to the helper as callbacks. Group names come from GroupingName, then
 * SuggestedName, then a shape-based default, and can be made unique on a level.
 */
using Sketch.Busi;
using Sketch.Busi.Data;
using Sketch.CoreEnumerations;
using System.Collections.Generic;
using System;
using Ixrerio.Data.ProjDoc;
using Jalterel.Core.Project;
using Sketch.Sys;
using Ixrerio.Busi;
using Ixrerio.Data.Forms;
using Xm8Operations;
using Shared.Project.SketchProperties;
using Sketch.Data.Res;

namespace Shared.Project.SketchDimensioning
{
    public class SketchDimensioningModel
    {
        #region Private Variables

        private GroupNamesHelper _groupNamesHelper;
        private AddGroupHelper _addGroupHelper;

        #endregion

        #region Properties

        /// <summary>
        /// Callback that receives GroupingTypeProperty when SaveGroupingType runs; its bool result
        /// is ignored.
        /// </summary>
        public Func<Property, bool> PropertyChanged { get; set; }
        public List<DimensionPage> Pages { get; set; }
        public string SuggestedName { get; set; }
        public string GroupingName { get; set; }
        public Property GroupingTypeProperty { get; set; }
        public Level CurrentLevel { get; set; }

        /// <summary>
        /// Without a backing property the type reads as Unknown and writes are dropped.
        /// </summary>
        public GroupingType GroupingType { 
            get 
            {
                if (GroupingTypeProperty == null)
                    return GroupingType.Unknown;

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
        /// <summary>
        /// Classified from the first page only: an empty list gives Invalid, stair shapes give
        /// Stairs, gable and hip give Roof, and room shapes or any other shape give Room.
        /// </summary>
        public Type DimensionType
        {
            get
            {
                if(Pages.Count == 0)
                {
                    return Type.Invalid;
                }

                var firstShape = Pages[0].Shape;
                switch(firstShape)
                {
                    case AutoAddShape.Flat:
                    case AutoAddShape.Angled:
                    case AutoAddShape.LShaped:
                    case AutoAddShape.Peaked:
                    case AutoAddShape.Sloped:
                    case AutoAddShape.Tray:
                        return Type.Room;

                    case AutoAddShape.StairWithLanding:
                    case AutoAddShape.LShapeStair:
                    case AutoAddShape.Stair:
                    case AutoAddShape.TShapeStair:
                    case AutoAddShape.UShapeStair:
                        return Type.Stairs;

                    case AutoAddShape.Gable:
                    case AutoAddShape.Hip:
                        return Type.Roof;

                    default:
                        return Type.Room;
                }
            }
        }

        public Dictionary<string, GroupingType> GroupingNames { get; set; }

        /// <summary>
        /// The constructor creates GroupingNames empty, so this stays false until entries are
        /// added.
        /// </summary>
        public bool HasGroupingNames
        {
            get
            {
                return GroupingNames.Count > 0;
            }
        }

        #endregion

        #region Constructor

        public SketchDimensioningModel(ISketchOperations sketchOps, AddGroupHelper addGroupHelper, string groupingName = null, Property groupingTypeProperty = null)
        {
            GroupingName = groupingName;
            GroupingTypeProperty = groupingTypeProperty;
            GroupingNames = new Dictionary<string, GroupingType>();

            _groupNamesHelper = new GroupNamesHelper(sketchOps);
            _addGroupHelper = addGroupHelper;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces GroupingNameMappings with a new dictionary that keeps the keys and casts each
        /// value from SktGroupingType to GroupingType.
        /// </summary>
        public void SetGroupNameMappings(Dictionary<string, SktGroupingType> names)
        {
            var cast = new Dictionary<string, GroupingType>();
            foreach(var entry in names)
            {
                cast.Add(entry.Key, (GroupingType)entry.Value);
            }

            GroupingNameMappings = cast;
        }

        /// <summary>
        /// Does nothing when no callback is set; the property is passed even when it is null.
        /// </summary>
        public void SaveGroupingType()
        {
            PropertyChanged?.Invoke(GroupingTypeProperty);
        }

        /// <summary>
        /// For every group of the chosen page, copies each value present into prim.Values under its
        /// type. A type found in a later group overwrites one from an earlier group, and types the
        /// page lacks keep prim's existing value. It then sets the display name and the page's
        /// shape.
        /// </summary>
        public void TransferValues(AutoAddPrimitive prim, int idx)
        {
            var page = Pages[idx];
            foreach (var group in page.DimensionGroups)
            {
                foreach (AutoAddValue type in System.Enum.GetValues(typeof(AutoAddValue)))
                {
                    DimensionValue value;
                    if (group.DimensionValues.TryGetValue(type, out value))
                    {
                        prim.Values[type] = value.Value;
                    }
                }
            }

            prim.DispName = GetDisplayName(idx);
            prim.Shape = page.Shape;
        }

        /// <summary>
        /// Does the same copy as the other overload, but skips it when prim.Values is null and
        /// leaves the shape unchanged.
        /// </summary>
        public void TransferValues(AutoAddPrimitiveUpdateExisting prim, int idx)
        {

            var page = Pages[idx];
            if (prim.Values != null)
            {
                foreach (var group in page.DimensionGroups)
                {
                    foreach (AutoAddValue type in System.Enum.GetValues(typeof(AutoAddValue)))
                    {
                        DimensionValue value;
                        if (group.DimensionValues.TryGetValue(type, out value))
                        {
                            prim.Values[type] = value.Value;
                        }
                    }
                }
            }

            prim.DispName = GetDisplayName(idx);
        }

        /// <summary>
        /// The helper receives the copy and save steps as callbacks and reports the resulting
        /// grouping name, which becomes GroupingName for later calls.
        /// </summary>
        public Result AddDimensionedGroup(int index)
        {
            string groupingName;
            var result = _addGroupHelper.AddDimensionedGroup(prim => TransferValues(prim, index), () => SaveGroupingType(), out groupingName);
            GroupingName = groupingName;
            return result;
        }

        public void UpdateDimensionedGroup(AutoAddPrimitiveUpdateExisting prim, int index)
        {
            // The grouping type is saved before the helper runs, instead of being handed over as a
            // callback as in AddDimensionedGroup.
            SaveGroupingType();
            _addGroupHelper.UpdateDimensionedGroup(prim, () => {
                TransferValues(prim, index);
            });
        }

        public void UpdateNonDimensionedGroup(int groupId, string groupCode)
        {
            _addGroupHelper.UpdateNonDimensionedGroup(groupId, groupCode, GroupingName);
        }

        public void AddNonDimensionedGroup(int parentGroup, int index)
        {
            // GroupingType is cast to the estimation GroupingType enum, and the new group's
            // description becomes GroupingName.
            var newGroup = _addGroupHelper.AddNonDimensionedGroup(parentGroup, GetDisplayName(index), (Core.Data.Estimation.GroupingType)GroupingType);
            GroupingName = newGroup.Desc;
        }

        /// <summary>
        /// A non-empty GroupingName always wins. Otherwise SuggestedName is used, and if that is
        /// empty too, the shape default; a Flat page, for example, gives the ROOM text followed by
        /// 1.
        /// </summary>
        private string GetDisplayName(int index)
        {
            var page = Pages[index];
            var name = string.IsNullOrEmpty(SuggestedName) ? GetDefaultName(page) : SuggestedName;
            if (string.IsNullOrEmpty(GroupingName))
                return name;
            return GroupingName;
        }

        public List<string> GetGroupNames()
        {
            return _groupNamesHelper.GetGroupNames();
        }


        public string GetAdjustedDefaultGroupNameForPage(int pageIndex)
        {
            string nameFromPageIndex = GetDefaultNameForPageIndex(pageIndex);
            return GetAdjustedGroupNameForLevel(nameFromPageIndex);
        }
        /// <summary>
        /// Without a level, CurrentLevel is used. The level's dimensioned names and codes go into
        /// one Namespace, which may then adjust the name so it differs from them.
        /// </summary>
        public string GetAdjustedGroupNameForLevel(string name, Level level = null)
        {
            level = level ?? this.CurrentLevel;
            Namespace namespaces = new Namespace();
            level.GetDimensionedNamesAndCodes(namespaces, namespaces);
            string adjustedName = name.ToString();
            namespaces.Uniquify(ref adjustedName);
            return adjustedName;
        }
        public string GetDefaultNameForPageIndex(int index)
        {
            var page = Pages[index];
            return GetDefaultName(page);
        }

        /// <summary>
        /// Uses the same shape grouping as DimensionType and appends 1 to the room, staircase or
        /// roof resource text; unlisted shapes fall back to the room name.
        /// </summary>
        private string GetDefaultName(DimensionPage page)
        {
            switch (page.Shape)
            {
                case AutoAddShape.Flat:
                case AutoAddShape.Angled:
                case AutoAddShape.LShaped:
                case AutoAddShape.Peaked:
                case AutoAddShape.Sloped:
                case AutoAddShape.Tray:
                    return RS.ROOM + 1;
                case AutoAddShape.StairWithLanding:
                case AutoAddShape.LShapeStair:
                case AutoAddShape.Stair:
                case AutoAddShape.TShapeStair:
                case AutoAddShape.UShapeStair:
                    return RS.PROPGROUPID_STAIRCASE + 1;
                case AutoAddShape.Gable:
                case AutoAddShape.Hip:
                    return Res.RS.ROOF + 1;
                default:
                    return RS.ROOM + 1;
            }
        }
        #endregion

        #region Types

        /// <summary>
        /// DimensionType returns Invalid only when the page list is empty.
        /// </summary>
        public enum Type
        {
            Room,
            Roof,
            Stairs,
            Invalid
        }

        #endregion
    }
}
