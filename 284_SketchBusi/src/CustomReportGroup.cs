using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Sys;


namespace Sketch.Busi
{
    /// <summary>
    /// Places a group into a custom or named grouping a user makes in Sketch. These are arbitrary groupings that
    /// are totally user defined. An example would be if a client wanted to separate one exterior surface wall into
    /// multiple sub groups. You could put them all in a custom report group and when it gets reported it was count
    /// and measured all the stuff in that group as a group - not under one surface.
    /// </summary>
    [Serializable()]

    public class CustomReportGroup : Group
    {
        #region enums

        /// <summary>
        /// the four compass directions to represent a wall. As a client wanted to categorize reports by East/West/North/South than the 
        /// directions of their imported data may not neccessarily be Front/Back/Left/Right-standard elevations. This also helps for when you are asking
        /// for the faces of a building in which you may have an east side for one story and a back side for another... but you still want to see it on
        /// one east side.
        /// </summary>
        public enum Elevation { None = 0, Front, Back, Left, Right }
        #endregion enums

        #region constants

        /// <summary>
        /// This default group of Exterior Surfaces will always exist per unit/level
        /// </summary> 
        private const string EXTERIOR_SURFACES_GROUP = "Ext_Surfaces";

        /// <summary>
        /// These names are matched case-sensitively in CreateNewCustomGroup to set the elevation. A
        /// name such as "front" gets Elevation.None.
        /// </summary>
        private const string FRONT_ELEVATION = "Front";
        private const string BACK_ELEVATION = "Back";
        private const string LEFT_ELEVATION = "Left";
        private const string RIGHT_ELEVATION = "Right";
        #endregion constants

        #region fields


        /// <summary>
        /// A set of the ids that represent the members of the group. This is used when we reconstruct a group after the user
        /// selects certain members and adds them to the CRG.
        /// </summary>
        private HashSet<SktID> _members = new HashSet<SktID>();
        #endregion fields

        #region properties

        /// <summary>
        /// Default is external surface. Do not allow the user to remove these.
        /// </summary>
        public bool IsDefault { get; private set; }

        /// <summary>
        /// Elevation.None has its own colour, and default groups are shown in gray before this
        /// table is checked.
        /// </summary>
        static Dictionary<Elevation, int> ElevationColor = new Dictionary<Elevation, int>()
        {
            {Elevation.Front, SysCore.VALBENIX_COLOR_RED},
            {Elevation.Back, SysCore.VALBENIX_COLOR_BLUE},
            {Elevation.Left, SysCore.VALBENIX_COLOR_GREEN},
            {Elevation.Right, SysCore.VALBENIX_COLOR_YELLOW},
            {Elevation.None, SysCore.VALBENIX_COLOR_PURPLE}
        };
        #endregion properties

        #region TypeID initialization

        private static readonly TypeIDs _typeIDs = InitTypeIDs();

        protected static new void AddToTypeIDs(TypeIDs typeIDs)
        {
            Group.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.CustomReportGroup);
        }

        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }

        #endregion

        #region construction and destruction

        public CustomReportGroup(ObjectsContainer container, SktID objID) : base(container, TypeID.CustomReportGroup, objID, _typeIDs)
        {
        }
        #endregion construction and destruction

        #region public methods

        public Elevation ElevationGroup { get; private set; } = Elevation.None;

        /// <summary>
        /// Retrieves the set color for the group. This does NOT set the object's color.
        /// </summary>
        public int Color
        {
            get
            {
                if (IsDefault) return SysCore.VALBENIX_COLOR_GRAY;

                // This only returns 0 for an Elevation value missing from the table, such as an
                // out-of-range number read from a stream.
                if (!ElevationColor.TryGetValue(ElevationGroup, out int color)) return 0;

                return color;
            }
        }

        /// <summary>
        /// adds a member that is meant to be categorized / reported in the same manner as its other members.
        /// </summary>
        /// <param name="member">the named object to add</param>
        public void AddMember(Dimensioned member)
        {
            if (member == null) return;
            // A GrpID of 0 is taken to mean the group is not yet registered on its level, so it is
            // registered before the first member is added.
            if (GrpID == 0) GetLevel().InsertGroupingElement(this);
            // Membership is a set of IDs, so adding the same member twice has no effect.
            _members.Add(member.ID);
        }

        /// <summary>
        /// Removes the member from the group. This doesn't do any lookups. So if the member was never in the group then nothing
        /// will be removed
        /// </summary>
        /// <param name="member">the member to remove.</param>
        public void RemoveMember(Dimensioned member)
        {
            if (member == null) return;
            _members.Remove(member.ID);
        }

        /// <summary>
        /// Iterator of all the members.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Dimensioned> GetAllMembers()
        {
            // An empty group ends here without any lookups.
            if (_members.Count == 0)
            {
                yield break;
            }
            foreach (SktID memberId in _members)
            {
                // IDs that no longer resolve to a Dimensioned are skipped rather than removed, so
                // the count of members returned can be lower than the set size.
                Dimensioned member = GetByID<Dimensioned>(memberId);
                if (member != null)
                {
                    yield return member;
                }
            }
        }

        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
        {
            if (!base.CopyFrom(srcObj, fixup, pPath)) return false;

            var csrcObj = srcObj as CustomReportGroup;
            if (csrcObj == null) return false;

            // The member set is copied, not shared, so later edits to either group stay separate.
            // The IDs still point at the source's objects until FixupIDs remaps them.
            _members = new HashSet<SktID>(csrcObj._members);
            IsDefault = csrcObj.IsDefault;
            ElevationGroup = csrcObj.ElevationGroup;
            return true;
        }

        public override bool Read(InStream stream)
        {
            if (!base.Read(stream)) return false;

            // The set is replaced before reading, so members from an earlier state never carry
            // over.
            _members = new HashSet<SktID>();
            stream.ReadField(SketchTag.ATTR_SKT_FN_CUSTOM_GROUP_MEMBERS, _members);

            // These defaults stay in place when the field is missing from the stream: an old file
            // reads as Elevation.None and non-default.
            int eleGroup = 0;
            stream.ReadField(SketchTag.ATTR_SKT_FN_CUSTOM_GROUP_ELEVATION_GROUP, ref eleGroup);
            ElevationGroup = (Elevation)eleGroup;

            bool tmpIsDef = false;
            stream.ReadBool(SketchTag.ATTR_SKT_FN_CUSTOM_GROUP_DEFAULT_ELEVATION_GROUP, ref tmpIsDef);
            IsDefault = tmpIsDef;
            return true;
        }

        public override void Write(OutStream stream)
        {
            base.Write(stream);
            // The field order here is the order that Read expects.
            stream.WriteField(SketchTag.ATTR_SKT_FN_CUSTOM_GROUP_MEMBERS, _members, simpleExport: false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_CUSTOM_GROUP_ELEVATION_GROUP, (int)ElevationGroup, simpleExport: false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_CUSTOM_GROUP_DEFAULT_ELEVATION_GROUP, IsDefault, simpleExport: false);
        }

        public override void FixupIDs(Fixup<SktID> fixup)
        {
            // Member IDs are remapped along with the base IDs, so copied groups point at the
            // copied objects.
            fixup.FixupIDs(_members);
            base.FixupIDs(fixup);
        }

        public void DisconnectAllMembers()
        {
            Level level = GetLevel();
            CustomReportGroup defaultGroup = null;
            if (level != null)
            {
                defaultGroup = level.GetDefaultReportGroup();
            }

            // The loop runs over a snapshot, because SetCustomGroup may call back into
            // RemoveMember and change the set. Each member is moved to the level's default group.
            // When there is no default group, the member gets a null name.
            foreach (SktID member in _members.ToList())
            {
                Dimensioned toDisconnect = GetByID<Dimensioned>(member);
                // Members that no longer resolve are skipped.
                toDisconnect?.SetCustomGroup(defaultGroup?.Name);
            }
        }

        public override Group GetGroup()
        {
            return this;
        }

        public override bool IsSubGroup() { return false; }

        /// <summary>
        /// Values add up across explicit members and also across sectors and shapes on the level
        /// that are contained by this group. An object that is both a member and contained is
        /// counted twice. The result is true if any contributor defined the variable.
        /// </summary>
        public override bool GetVariable(string variable, out double value, ISketchTransferItemDoc item, bool includeNonLineItemVariables)
        {
            bool result = false;
            value = 0;

            foreach (Dimensioned member in GetAllMembers())
            {
                result |= GetVariableHelper(member, variable, ref value, item, includeNonLineItemVariables);
            }

            Level level = GetLevel();

            // GetLevel is not checked for null, so the group must sit under a level.
            foreach (Sector sector in level.GetSectors())
            {
                if (sector.IsContainedBy(this))
                {
                    result |= GetVariableHelper(sector, variable, ref value, item, includeNonLineItemVariables);
                }
            }

            foreach (Shape shape in level.GetShapes())
            {
                if(shape.IsContainedBy(this))
                {
                    result |= GetVariableHelper(shape, variable, ref value, item, includeNonLineItemVariables);
                }
            }

            return result;
        }

        private bool GetVariableHelper(Base obj, string variable, ref double value, ISketchTransferItemDoc item, bool includeNonLineItemVariables)
        {
            var result = false;
            var dimensioned = obj as Dimensioned;
            var tmpVal = 0.0; 
            if (dimensioned != null && dimensioned.GetVariable(variable, out tmpVal, item, includeNonLineItemVariables))
            {
                result = true;
                value += tmpVal;
            }
            return result;
        }

        /// <summary>
        /// Variables from every contributor are added to one list with no merging, so the same name
        /// can appear more than once.
        /// </summary>
        public override void GetVariables(out SketchVars vars, bool getValues, VariableDefs pVarDefs,
            bool inclSubgroups, bool getFlrRplFromAllItems, bool includeNonLineItemVariables)
        {
            vars = new SketchVars();
            foreach (Dimensioned member in GetAllMembers())
            {
                GetVariablesHelper(member, vars, getValues, pVarDefs, inclSubgroups,
                    getFlrRplFromAllItems, includeNonLineItemVariables);
            }

            Level level = GetLevel();
            foreach (Sector sector in level.GetSectors())
            {
                if (sector.IsContainedBy(this))
                {
                    GetVariablesHelper(sector, vars, getValues, pVarDefs, inclSubgroups,
                        getFlrRplFromAllItems, includeNonLineItemVariables);
                }
            }
            foreach (Shape shape in level.GetShapes())
            {
                if (shape.IsContainedBy(this))
                {
                    GetVariablesHelper(shape, vars, getValues, pVarDefs, inclSubgroups,
                        getFlrRplFromAllItems, includeNonLineItemVariables);
                }
            }
        }

        private void GetVariablesHelper(Base obj, SketchVars vars, bool getValues, VariableDefs pVarDefs, bool inclSubgroups, bool getFlrRplFromAllItems, bool includeNonLineItemVariables)
        {
            if (obj is Dimensioned dimensioned)
            {
                dimensioned.GetVariables(out SketchVars tmpVars, getValues, pVarDefs, inclSubgroups,
                    getFlrRplFromAllItems, includeNonLineItemVariables);
                if (tmpVars != null) vars.AddRange(tmpVars);
            }
        }

        public override VariableDefs GetVariableDefs(bool inclSubgroups, bool includeNonLineItemVariables)
        {
            var retDef = new VariableDefs();
            foreach (Dimensioned member in GetAllMembers())
            {
                GetVariableDefsHelper(member, inclSubgroups, retDef, includeNonLineItemVariables);
            }

            Level level = GetLevel();
            foreach (Sector sector in level.GetSectors())
            {
                if (sector.IsContainedBy(this))
                {
                    GetVariableDefsHelper(sector, inclSubgroups, retDef, includeNonLineItemVariables);
                }
            }

            foreach (Shape shape in level.GetShapes())
            {
                if (shape.IsContainedBy(this))
                {
                    GetVariableDefsHelper(shape, inclSubgroups, retDef, includeNonLineItemVariables);
                }
            }
            return retDef;
        }

        /// <summary>
        /// Definitions are kept unique by exact, case-sensitive name, and the first one seen wins.
        /// The check is a linear scan, so the cost grows with the square of the definition count.
        /// </summary>
        private void GetVariableDefsHelper(Base obj, bool inclSubgroups, VariableDefs defs, bool includeNonLineItemVariables)
        {
            if (obj is Dimensioned dimensioned)
            {
                var tmpDefs = dimensioned.GetVariableDefs(inclSubgroups, includeNonLineItemVariables);
                if (tmpDefs != null)
                {
                    foreach (VariableDef def in tmpDefs)
                    {
                        string currName = def.name;
                        bool found = false;
                        foreach (VariableDef defSeen in defs)
                        {
                            if (defSeen.name == currName)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found) defs.Add(def);
                    }
                }
            }
        }

        public override string GetDefaultCode() { return "CUSTGRP"; }

        public override bool GetVariableCandidates(DisplayParams dp, PointD pt, VariableRefs variableRefs, bool buddy, bool defaultsOnly)
        {
            bool result = false;
            foreach (Dimensioned member in GetAllMembers())
            {
                result |= GetVariableCandidatesHelper(member, dp, pt, variableRefs, buddy, defaultsOnly);
            }

            Level level = GetLevel();
            foreach (Sector sector in level.GetSectors())
            {
                if (sector.IsContainedBy(this))
                {
                    result |= GetVariableCandidatesHelper(sector, dp, pt, variableRefs, buddy, defaultsOnly);
                }
            }

            foreach (Shape shape in level.GetShapes())
            {
                if (shape.IsContainedBy(this))
                {
                    result |= GetVariableCandidatesHelper(shape, dp, pt, variableRefs, buddy, defaultsOnly);
                }
            }
            return result;
        }

        /// <summary>
        /// This descends through all children even when obj is not Dimensioned, so nested objects
        /// still add their candidates.
        /// </summary>
        public bool GetVariableCandidatesHelper(Base obj, DisplayParams dp, PointD pt, VariableRefs variableRefs, bool buddy, bool defaultsOnly)
        {
            var result = false;
            if (obj is Dimensioned dimensioned)
            {
                var tmpRefs = new VariableRefs();
                if (dimensioned.GetVariableCandidates(dp, pt, tmpRefs, buddy, defaultsOnly))
                {
                    result = true;
                    variableRefs.AddRange(tmpRefs);
                }
            }
            foreach (Base lowerLevel in obj.AllChildren())
            {
                result |= GetVariableCandidatesHelper(lowerLevel, dp, pt, variableRefs, buddy, defaultsOnly);
            }
            return result;
        }

        /// <summary>
        /// Exterior surfaces that are direct members are skipped here. Contained sectors and shapes
        /// are still walked in full, including their children.
        /// </summary>
        public override void GetVariableRules(ExpressionEvaluator evaluator)
        {
            foreach (Dimensioned member in GetAllMembers())
            {
                //We'll do the Exterior Surfaces with special code for now
                if (member.IsA(TypeID.ExteriorSurface)) continue;
                member.GetVariableRules(evaluator);
            }

            Level level = GetLevel();
            foreach (Sector sector in level.GetSectors())
            {
                if (sector.IsContainedBy(this))
                {
                    GetVariableRulesHelper(sector, evaluator);
                }
            }

            foreach (Shape shape in level.GetShapes())
            {
                if (shape.IsContainedBy(this))
                {
                    GetVariableRulesHelper(shape, evaluator);
                }
            }
        }

        private void GetVariableRulesHelper(Base obj, ExpressionEvaluator evaluator)
        {
            if (obj is Dimensioned dimensioned)
            {
                dimensioned.GetVariableRules(evaluator);
            }
            foreach (Base lowerLevel in obj.AllChildren())
            {
                GetVariableRulesHelper(lowerLevel, evaluator);
            }
        }

        public override void GetVariableBreakdown(string variable, List<VariableRef> vars)
        {
            foreach (Dimensioned member in GetAllMembers())
            {
                GetVariableBreakdownHelper(member, variable, vars);
            }

            Level level = GetLevel();
            foreach (Sector sector in level.GetSectors())
            {
                if (sector.IsContainedBy(this))
                {
                    GetVariableBreakdownHelper(sector, variable, vars);
                }
            }

            foreach (Shape shape in level.GetShapes())
            {
                if (shape.IsContainedBy(this))
                {
                    GetVariableBreakdownHelper(shape, variable, vars);
                }
            }
        }

        private void GetVariableBreakdownHelper(Base obj, string variable, List<VariableRef> vars)
        {
            if (obj is Dimensioned dimensioned)
            {
                List<VariableRef> tempVars = new List<VariableRef>();
                dimensioned.GetVariableBreakdown(variable, tempVars);
                vars.AddRange(tempVars);
            }

            foreach (Base child in obj.AllChildren())
            {
                GetVariableBreakdownHelper(child, variable, vars);
            }
        }

        /// <summary>
        /// Only children whose group is this one are gathered. Children of a member that belong to
        /// another group are left out.
        /// </summary>
        public override void GetAllDimensioned(Dimensioneds dimObjs)
        {
            Group group = GetGroup();
            foreach (Dimensioned member in GetAllMembers())
            {
                // A member that is itself a group is expanded recursively.
                if (member.IsA(TypeID.Group))
                {
                    ((Group)member).GetAllDimensioned(dimObjs);
                }
                else
                {
                    foreach (Dimensioned childDim in member.ChildrenOfType<Dimensioned>())
                    {
                        if (childDim.GetGroup() == group)
                        {
                            dimObjs.Add(childDim);
                        }
                    }
                }
            }
        }

        public override Result Rename(GroupingElement grpElem) { return new Result(ResultCodes.RC_NOT_HANDLED, "Not implemented!"); }

        /// <summary>
        /// This is left empty on purpose, so calls through the base do not add variables twice.
        /// </summary>
        public override void GetAllVariables(SketchVars vars, bool getValues, VariableDefs pVarDefs, bool getFlrRplFromAllItems, bool includeNonLineItemVariables)
        {
            // Do Nothing; we handle this as group is delegated by its lineitems.
            return;
        }

        /// <summary>
        /// Each counted opening on a member exterior surface is added as a missing wall that opens
        /// to the exterior. It goes on the first subroom of the element, and is dropped when there
        /// are no subrooms.
        /// </summary>
        public override void GetDimensions(GroupingElement element)
        {
            base.GetDimensions(element);
            foreach (SktID id in _members)
            {
                Dimensioned member = GetByID<Dimensioned>(id);
                if (member == null || !(member.IsA(TypeID.ExteriorSurface)))
                {
                    continue;
                }
                var ext = member as ExteriorSurface;
                if (ext == null) continue;

                foreach (var opening in ext.GetWallOpenings())
                {
                    // Openings set not to count in the dimension variables are left out.
                    if (opening == null || !opening.GetCalcDimVars()) { continue; }

                    var missingWall = new MissingWallElement
                    {
                        Length = opening.Width,
                        Height = opening.Height,
                        OpensIntoExterior = true
                    };
                    // The name comes from the size, so Length and Height must be set before this
                    // call.
                    missingWall.UIName = WallOpening.GeneratbrimeRelOpeningString(missingWall); // name the opening
                    missingWall.Type = (int)opening.OpeningType;

                    var subrooms = element.Dimensions?.Subrooms;
                    if (subrooms != null && subrooms.Count > 0)
                    {
                        var dimsElem = subrooms[0]?.Dimensions;
                        dimsElem?.AddMissingWall(missingWall);
                    }
                }
            }
        }

        /// <summary>
        /// Iterates through all the custom report groups on the given level.
        /// </summary>
        /// <param name="level">the level whose CRG's are iterated</param>
        /// <returns>an enumerator that will return next CRG on invocation</returns>
        public static IEnumerable<CustomReportGroup> GetAllCustomReportGroups(Level level)
        {
            foreach (var custom in level.GetCustomReportGroups())
            {
                yield return custom;
            }
        }

        /// <summary>
        /// Find the custom report grouping that this object currently belongs to.
        /// </summary>
        /// <param name="level">the level to find the object</param>
        /// <param name="objId">the ID of the object we're clearing</param>
        /// <returns>the CRG the object currently belongs too or null otherwise</returns>
        public static CustomReportGroup GetCustomReportGroupForObject(Level level, SktID objId)
        {
            // The first group holding the ID wins. An object is expected to be in at most one
            // group.
            foreach (var custom in GetAllCustomReportGroups(level))
            {
                if (custom._members.Contains(objId)) return custom;
            }
            return null;
        }

        /// <summary>
        /// Does the checking on the item that it being done to see if an item should
        /// be added to the default custom group at a level. After the item creation code blocks become
        /// re useable this should be placed into the appropriate area.
        /// </summary>
        /// <param name="level">the level of the item that was changed</param>
        /// <param name="toAdd">the dimensioned group to try to add. This will be ignored in ways specified in the function.</param>
        public static bool AddToDefaultCustomGroupIfNeeded(Level level, Dimensioned toAdd)
        {
            // When the level has no default group yet, one is created only if toAdd is the level's
            // sole exterior surface. Otherwise this returns false and nothing changes.
            if (toAdd == null) return false;
            CustomReportGroup defaultGroup = level.GetDefaultReportGroup();

            if (defaultGroup == null)
            {
                bool foundAnother = level.GetExteriorSurfaces().Where((ExteriorSurface ext) => ext.ID != toAdd.ID).Any();
                if (!foundAnother)
                {
                    toAdd.SetCustomGroup(EXTERIOR_SURFACES_GROUP, true);
                    return true;
                }
                return false;
            }
            toAdd.SetCustomGroup(defaultGroup.Name);
            return true;
        }

        /// <summary>
        /// Retrieves a custom report group by name.
        /// </summary>
        /// <param name="name">the name to find. Not case sensitive.</param>
        /// <param name="level">the level to find the object</param>
        /// <returns>the specified custom report group or null if not found</returns>
        public static CustomReportGroup GetCustomReportGroup(string name, Level level)
        {
            foreach (CustomReportGroup group in GetAllCustomReportGroups(level))
            {
                // Names are compared by current-culture case-insensitive matching. A null group
                // name would throw here.
                if (group.Name.Equals(name, StringComparison.CurrentCultureIgnoreCase)) return group;
            }
            return null;
        }

        /// <summary>
        /// Names should be alphanumeric - with underscores allowed. And can't start with a number.
        /// </summary>
        /// <param name="name">the name to test</param>
        /// <returns>true if the name is valid to be used for a CRG</returns>
        public static bool IsNameValid(string name)
        {
            // For example, "Side_2" passes, while "2Side" and "Side-2" fail. Letter and digit
            // checks are Unicode-aware, so non-Latin letters are accepted.
            if (string.IsNullOrEmpty(name)) return false;

            if (char.IsDigit(name[0])) return false; //Check for first char

            foreach (char chr in name)
            {
                if (!char.IsLetterOrDigit(chr) && chr != '_') return false;
            }
            return true;
        }

        /// <summary>
        /// This function will create a new custom group and add it to the level. It will handle guaranteeing uniqueness in
        /// both the name and a name-derived code in the namespace of the level. TO SAVE THIS YOU MUST PLACE IT INTO THE PROJECT
        /// </summary>
        /// <param name="name">the name to attempt. No validation on the name takes place except to fix any duplication issue.</param>
        /// <param name="level">the Level to create the group on. The group will NOT already be placed on the level.</param>
        /// <returns>the resulting group. It WILL need to be saved in the project!</returns>
        public static CustomReportGroup CreateNewCustomGroup(ref string name, Level level, bool isDefault = false)
        {
            // This returns null for an empty name, a missing level, or a name already in use by
            // another group, ignoring case. Otherwise name may be changed in place to a unique
            // form.
            if (string.IsNullOrEmpty(name) || level == null)
            {
                return null;
            }

            if (GetCustomReportGroup(name, level) != null) return null;
            Elevation elevation = CustomReportGroup.Elevation.None;
            switch (name)
            {
                case FRONT_ELEVATION:
                    elevation = CustomReportGroup.Elevation.Front; break;
                case BACK_ELEVATION:
                    elevation = CustomReportGroup.Elevation.Back; break;
                case LEFT_ELEVATION:
                    elevation = CustomReportGroup.Elevation.Left; break;
                case RIGHT_ELEVATION:
                    elevation = CustomReportGroup.Elevation.Right; break;
            }
            CustomReportGroup group = level.Manager.CreateTempObject<CustomReportGroup>();
            group.IsDefault = isDefault;

            #region naming handling
            //We're keeping the name and code unique. SketchBatch this means I have to generate a code from the name before I add it to the project.            
            Namespace allNames = new Namespace();
            Namespace allCodes = new Namespace();

            level.GetDimensionedNamesAndCodes(allNames, allCodes, null); //this will get al the codes, names, and nicknames in use in this namespace

            // This runs after the elevation is chosen, so a renamed "Front" keeps the Front
            // elevation.
            allNames.Uniquify(ref name);

            group.Name = name;
            group.Code = Dimensioned.GetValidCodeFromName(level.Host, name, allCodes);

            #endregion naming handling

            // Name and code must already be set before the group goes under the level. The group
            // is still temporary until it is placed into the project.
            group.MoveUnder(level); //Must be done after the code and name has been changed.
            group.ElevationGroup = elevation;
            return group;
        }

        /// <summary>
        /// Ensures all the base CRG's exist on a given level. Adds them if they do not.
        /// </summary>
        /// <param name="exteriorLevel">the level to ensure all default CRG's exist on</param>
        public static void EnsureDefaultGroupsExist(Level exteriorLevel)
        {
            // The snapshot is taken once, before the loop. A group added during this call is not
            // seen by later checks, but each elevation is checked on its own.
            List<CustomReportGroup> crgs = new List<CustomReportGroup>(exteriorLevel.GetCustomReportGroups());
            EnsureDefaultGroupsExistHelper(FRONT_ELEVATION, CustomReportGroup.Elevation.Front, exteriorLevel, crgs);
            EnsureDefaultGroupsExistHelper(RIGHT_ELEVATION, CustomReportGroup.Elevation.Right, exteriorLevel, crgs);
            EnsureDefaultGroupsExistHelper(BACK_ELEVATION, CustomReportGroup.Elevation.Back, exteriorLevel, crgs);
            EnsureDefaultGroupsExistHelper(LEFT_ELEVATION, CustomReportGroup.Elevation.Left, exteriorLevel, crgs);
        }
        #endregion public methods

        #region private methods

        private static void EnsureDefaultGroupsExistHelper(string name, Elevation group, Level exteriorLevel, List<CustomReportGroup> groups)
        {
            // A group counts by its elevation, not its name. If an existing group already has the
            // Front elevation, no new "Front" group is made. If a non-Front group is named
            // "Front", creation returns null and nothing is made.
            if (!groups.Any(x => x.ElevationGroup == group))
            {
                CreateNewCustomGroup(ref name, exteriorLevel);
            }
        }
        #endregion private methods

        public static class ElevationMethods
        {
            public static bool IsFrontBackLeftOrRight(CustomReportGroup.Elevation ele)
            {
                if (ele == CustomReportGroup.Elevation.Front ||
                    ele == CustomReportGroup.Elevation.Back ||
                    ele == CustomReportGroup.Elevation.Right ||
                    ele == CustomReportGroup.Elevation.Left) return true;
                else return false;
            }
        }
    }
}
