/*
 * Wraps one grouping, looked up by ID through the virtualizor, and answers questions about its
 * subrooms by index. The constructor decides whether the grouping came from a sketch. If it did,
 * the sketch's dimension subrooms are copied into a list; otherwise queries read the grouping
 * document's dimension items directly. Count is fixed once in the constructor, and the getters
 * that check it return empty or default values for an index at or beyond it. If the lookup fails,
 * _grpDoc stays null, Count stays zero and those getters return defaults.
 */
namespace Jalterel.Core.Project.Comparison
{
    using System.Collections.Generic;
    using System.Linq;
    using Busi;
    using Busi.Transfer;
    using ProjDoc;
    using global::Sketch.CoreInterface;

    public class SubroomInfo
    {
        /// <summary>
        /// Null unless the grouping is a sketch whose dimensions hold at least one subroom; then it
        /// holds entry 0 and every later entry that is a room, with null entries skipped.
        /// </summary>
        private List<GroupingElement> _sketchSubrooms;
        private readonly LaborMinimumVirtualizor _virtualizor;
        private readonly IGroupingDoc _grpDoc;

        public bool IsSketch { get; private set; }

        public int Count { get; private set; }

        public SubroomInfo(LaborMinimumVirtualizor virtualizor, int grpID)
        {
            _virtualizor = virtualizor;

            // On a failed lookup the constructor returns before SetCount runs, so IsSketch stays
            // false and Count stays zero.
            if (!_virtualizor.Get(grpID, out _grpDoc))
            {
                return;
            }

            IsSketch = _grpDoc.Source == GroupingSource.Sketch;

            if (IsSketch)
            {
                // This must run before SetCount, because the sketch count is taken from the list
                // it builds.
                PopulatbrimeRelSubrooms(grpID);
            }

            SetCount();
        }

        private void PopulatbrimeRelSubrooms(int grpID)
        {
            GroupingElement sketchGrpWithDims;
            if (GetSketchGrpWithDims(grpID, out sketchGrpWithDims) 
                && sketchGrpWithDims.Dimensions.Subrooms.Count > 0)
            {
                _sketchSubrooms = new List<GroupingElement>();

                var subrooms = sketchGrpWithDims.Dimensions.Subrooms;

                for (var i = 0; i < subrooms.Count; ++i)
                {
                    var grpElement = subrooms[i];

                    if (grpElement == null)
                    {
                        continue;
                    }

                    // Entry 0 is kept even when it is not a room, and the list is compacted. For
                    // example, subrooms [A non-room, B room, C non-room, D room] give [A, B, D],
                    // so index 2 later means D, not C.
                    if (grpElement.IsRoom || i==0)
                    {
                        _sketchSubrooms.Add(grpElement);
                    }
                }
            }
        }

        private bool GetSketchGrpWithDims(int grpID, out GroupingElement sketchGrpWithDims)
        {
            sketchGrpWithDims = new GroupingElement();
            // ExtractElement fills the new element from estimate data by ref; GetDimensions then
            // loads its dimensions, and its result decides whether the caller builds the list.
            _virtualizor.EstData.ExtractElement(grpID, ref sketchGrpWithDims);

            return _virtualizor.EstData.Estimate.SketchDocument.GetDimensions(sketchGrpWithDims);
        }

        private void SetCount()
        {
            if (IsSketch)
            {
                Count = _sketchSubrooms != null ? _sketchSubrooms.Count : 0;
            }
            else if (_grpDoc == null)
            {
                Count = 0;
            }
            else
            {
                // For a non-sketch grouping, the count is the number of dimension items.
                var firstSubCount = _grpDoc.Dim.Items.Count;

                IGroupingDoc getFirstChild;

                // because we create the default subroom
                // there is no need to check all children 
                if (firstSubCount == 0 && !_virtualizor.GetFirstChild(_grpDoc, out getFirstChild))
                {
                    firstSubCount = 1;
                }

                Count = firstSubCount;
            }
        }

        private bool GetSketchSubroom(int idx, out GroupingElement subroom)
        {
            subroom = null;

            if (IsSketch 
                && _sketchSubrooms != null
                && idx < _sketchSubrooms.Count)
            {
                subroom = _sketchSubrooms[idx];
            }

            return subroom != null;
        }

        public string GetDescription(int idx)
        {
            if (_grpDoc == null || idx >= Count)
            {
                return string.Empty;
            }

            // The description of index 0 always comes from the virtualizor, whatever the
            // grouping's source.
            if (idx == 0)
            {
                return _virtualizor.GetSubroom0Desc(_grpDoc.ID);
            }

            if (IsSketch)
            {
                string desc = null;

                GroupingElement room;
                if (GetSketchSubroom(idx, out room))
                {
                    if (room != null)
                    {
                        desc = room.Description;
                    }
                }

                // A missing room or a null description both come back as an empty string.
                return desc != null ? desc : string.Empty;
            }

            var sub = _grpDoc.Dim.Items.ElementAtOrDefault(idx);
            if (sub == null)
            {
                return string.Empty;
            }

            return sub.Name;
        }

        public GroupingType GetSketchType(int idx)
        {
            if (_grpDoc == null || idx >= Count || !IsSketch)
                return GroupingType.Unknown;

            var retVal = GroupingType.Unknown;

            GroupingElement room;
            if (GetSketchSubroom(idx, out room))
            {
                if (room != null)
                {
                    // The element's raw group type value is cast to GroupingType.
                    retVal = (GroupingType) room.GroupType;
                }
            }

            return retVal;
        }

        public SubroomTypeEnum GetDimensionedType(int idx)
        {
            // Only non-sketch groupings report a dimensioned type; sketch groupings get Unknown
            // here and use GetSketchType instead.
            if (_grpDoc == null || idx >= Count || IsSketch)
                return SubroomTypeEnum.Unknown;

            var sub = _grpDoc.Dim.Items.ElementAtOrDefault(idx);
            if (sub == null)
            {
                return SubroomTypeEnum.Unknown;
            }

            return sub.Type;
        }

        public double GetVariableValue(int idx, string variable, bool sketchOnly, out bool variableFound)
        {
            variableFound = false;

            if (_grpDoc == null || idx >= Count)
            {
                return 0;
            }

            object valueObj;

            // look for variable in the sketch
            if (IsSketch)
            {
                GroupingElement room;
                if (GetSketchSubroom(idx, out room))
                {
                    if (room != null)
                    {
                        if (!room.IsRoom)
                        {
                            if (_virtualizor.EstData.GetVariableValueForGrp(_grpDoc.ID, 0, variable, out valueObj, true,
                                _virtualizor.EstData.GetGeneralDataProvider(), null))
                            {
                                variableFound = true;
                                return System.Convert.ToDouble(valueObj);
                            }
                        }
                        else
                        {
                            var idxOfVar = room.Dimensions.Variables.FindIndexOfVar(variable);
                            if (idxOfVar != -1)
                            {
                                variableFound = true;
                                return room.Dimensions.Variables.GetValue(idxOfVar);
                            }
                        }
                    }
                }


                // Reached when the subroom or the variable is not found; variableFound stays
                // false, so a caller can tell this zero from a real zero value.
                return 0;
            }

            // look for the variable in estimate data (pricelist)
            if (!sketchOnly)
            {
                var sub = _grpDoc.Dim.Items.ElementAtOrDefault(idx);
                // Index 0 without a dimension item is the default subroom counted in SetCount, so
                // it uses the group-level lookup for subroom 0 with the flag set to false. Any
                // other index uses the per-subroom lookup.
                if (sub == null && idx == 0)
                {
                    if (_virtualizor.EstData.GetVariableValueForGrp(_grpDoc.ID, 0, variable, out valueObj, false, _virtualizor.EstData.GetGeneralDataProvider(), null))
                    {
                        variableFound = true;
                        return System.Convert.ToDouble(valueObj);
                    }
                }
                else if (_virtualizor.EstData.GetVariableValueForSubroom(_grpDoc.ID, idx, variable, out valueObj))
                {
                    variableFound = true;
                    return System.Convert.ToDouble(valueObj);
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the dimensions of the sketch subroom at idx, or null for a non-sketch grouping
        /// or an index past the list. Count is not checked here; the list bounds decide.
        /// </summary>
        public DimensionsElement GetSketchMissingWalls(int idx)
        {
            GroupingElement sketchGroupingElement;

            if (GetSketchSubroom(idx, out sketchGroupingElement))
            {
                if(sketchGroupingElement != null)
                {
                    return sketchGroupingElement.Dimensions;
                }
            }

            return null;
        }

        public IDimMissingWallsDoc GetMissingWalls(int idx, out IDimDoc dimDoc)
        {
            // This expects the constructor's lookup to have succeeded, because _grpDoc is read
            // directly. dimDoc is set even when idx has no item and the method returns null.
            var dimSubroom = _grpDoc.Dim.Items.ElementAtOrDefault(idx);
            dimDoc = _grpDoc.Dim;
            if (dimSubroom == null)
            {
                return null;
            }

            return dimSubroom.MissingWalls;
        }
    }
}
