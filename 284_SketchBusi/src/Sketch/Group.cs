/*
 * Keeps one sketch grouping (a room-like area) in step with the host application's grouping
 * records, and links main groups with the subgroups that point at them. A subgroup is a sibling
 * under the same parent whose main-group ID names a main group. Most queries (subgroups,
 * dimensioned members, variables, totals) start by checking IsSubGroup and go to or skip the main
 * group. UpdateGrouping, Rename and UpdateSelf push code, name, type and parent changes to the
 * host and take back the host's grouping ID. Read, CopyFrom and FixupIDs restore the fields and
 * then refresh the lookup tag. A per-thread counter lets callers see when filtering state changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Sketch.Sys;
using Sketch.Utils;
using Sketch.Interface;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using SketchRC = Sketch.Data.Res.RC;
using System.Text;
using System.Linq;

namespace Sketch
{
    namespace Busi
    {
        /// <summary>
        /// Binary-serializable; _vars is excluded and gets rebuilt by Construct in
        /// OnDeserializingGroup.
        /// </summary>
        [Serializable]
        public class Group : Dimensioned
        {
            /// <summary>
            /// Host-side grouping ID. Zero means the host has no record yet; UpdateGrouping then
            /// does nothing and no lookup tag is set.
            /// </summary>
            int _grpID;
            Sketch.CoreEnumerations.SktGroupingType _grpType;
            string _grpDesc = "";
            /// <summary>
            /// Host ID of the parent grouping. Read turns 0 into 1 for main groups, and
            /// UpdateGrouping reattaches the host element when this value differs from the host's.
            /// </summary>
            int _grpParentID;
            /// <summary>
            /// Object ID of the main group; a valid ID makes this group a subgroup (see
            /// IsSubGroup). It is remapped in FixupIDs after copying.
            /// </summary>
            Sketch.CoreEnumerations.SktID _mainID;

            /// <summary>
            /// Last dimension variables collected by UpdateGrouping and written out by Write as a
            /// "name=value;" string. Not serialized, so Construct must re-create it.
            /// </summary>
            [NonSerialized]
            SketchVars _vars;

            private bool _isFiltered;
            /// <summary>
            /// Change counter shared by all groups on the current thread. Because it is
            /// ThreadStatic, each thread has its own count, and the initializer only applies on the
            /// thread that runs the static initialization; other threads start at the default 0.
            /// </summary>
            [ThreadStatic]
            private static uint _isFilteredTimeStamp = (uint)0;
            /// <summary>
            /// Hides the base version: registers the base types first, then Group, so the list runs
            /// from the most general type to this one.
            /// </summary>
            public static new void AddToTypeIDs(TypeIDs typeIDs)
            {
                Dimensioned.AddToTypeIDs(typeIDs);
                typeIDs.Add(TypeID.Group);
            }

            /// <summary>
            /// Builds a new TypeIDs list holding the Dimensioned types plus Group.
            /// </summary>
            static TypeIDs InitTypeIDs()
            {
                TypeIDs typeIDs = new TypeIDs();
                Group.AddToTypeIDs(typeIDs);
                return typeIDs;
            }

            /// <summary>
            /// Convenience constructor that always asks the base for a label.
            /// </summary>
            protected Group(ObjectsContainer container, TypeID typeID, SktID objID, TypeIDs typeIDs) : this(container, typeID, objID, true, typeIDs)
            {
            }
            protected Group(ObjectsContainer container,
                            TypeID typeID, SktID objID, bool hasLabel, TypeIDs typeIDs)
                : base(container, typeID, objID, hasLabel, typeIDs)
            {
                // Setting IsFiltered goes through the setter, so building a group bumps the shared
                // change counter.
                IsFiltered = false;
                Construct();
            }
            /// <summary>
            /// Deserialization runs this before field values are assigned, so the serialized fields
            /// overwrite the defaults and only the non-serialized _vars keeps the new instance.
            /// </summary>
            [OnDeserializing]
            internal void OnDeserializingGroup(StreamingContext context)
            {
                Construct();
            }

            public int GrpID
            {
                get { return _grpID; }
                // The lookup tag depends on the ID, so it is refreshed on every assignment.
                set { _grpID = value; UpdateLookupTags(); }
            }

            public SktID MainGroupID
            {
                get { return _mainID; }
            }

            public SktGroupingType GroupType
            {
                get { return _grpType; }
                // A new grouping type marks the object for a full update.
                set { _grpType = value; UpdateFlag = UpdateType.All; }
            }

            public String GroupDesc
            {
                get { return _grpDesc; }
                set { _grpDesc = value; }
            }

            public int GroupParentID
            {
                get { return _grpParentID; }
                set { _grpParentID = value; }
            }


            public bool IsFiltered
            {
                get { return _isFiltered; }
                // Any write counts as a change, even one that keeps the same value.
                set { _isFiltered = value; MarkIsFilteredDirty(); }
            }


            private void MarkIsFilteredDirty()
            {
                _isFilteredTimeStamp++;
            }


            /// <summary>
            /// Polling check: each caller keeps its own stamp. If it differs from the thread's
            /// counter, the stamp is synced and true is returned once. For example, a stamp of 3
            /// against a counter of 5 gives true and leaves the stamp at 5, and the next call gives
            /// false until something marks dirty again.
            /// </summary>
            public static bool IsFilteredIsDirty(ref uint timeStamp)
            {
                if (timeStamp == _isFilteredTimeStamp)
                {
                    return false;
                }
                timeStamp = _isFilteredTimeStamp;
                return true;
            }

            public bool IsKitchenOrBath()
            {
                return IsKitchenOrBath(_grpType);
            }
            /// <summary>
            /// Changing the main group can turn a group into a subgroup or back, which decides
            /// whether a lookup tag exists.
            /// </summary>
            public void SetMainGroupID(SktID newID)
            {
                _mainID = newID;
                UpdateLookupTags();
            }
            /// <summary>
            /// Clicking a main group anywhere except on its label also selects its subgroups.
            /// Subgroups and label clicks add nothing.
            /// </summary>
            public override void SelectBuddies(Bases buddies, DisplayParams dp, PointD pt)
            {
                if (IsSubGroup() == false && GetLabel().IsPointIn(pt, dp) == false)
                {
                    Groups subs = new Groups();
                    GetSubGroups(subs);
                    buddies.AddRange(subs);
                }
            }

            /// <summary>
            /// Returns null for a main group, and also for a subgroup whose main group can't be
            /// found by ID.
            /// </summary>
            public virtual Group GetMainGroup()
            {
                if (IsSubGroup() == false)
                    return null;
                Group grp = GetByID<Group>(MainGroupID);
                if (grp == null)
                    return null;
                return grp;
            }

            /// <summary>
            /// Same members as GetSubGroups, but as IDs; AppendUnique keeps each ID once.
            /// </summary>
            public SktIDs GetSubGroupIDs()
            {
                SktIDs ids = new SktIDs();
                Groups subGroups = new Groups();
                GetSubGroups(subGroups);
                foreach (Group grp in subGroups)
                    ids.AppendUnique(grp.ID);
                return ids;
            }
            /// <summary>
            /// Clears the list before filling it, so a subgroup always gets an empty list.
            /// Subgroups are found by scanning the siblings under the same Parent for ones whose
            /// MainGroupID equals this ID.
            /// </summary>
            public virtual void GetSubGroups(Groups subs)
            {
                subs.Clear();
                if (IsSubGroup())
                    return;
                foreach (Group grp in Parent.ChildrenOfType<Group>())
                {
                    if (grp.MainGroupID == ID)
                        subs.Add(grp);
                }
                if ((int)BuildNumber < 1900)//sort in read order for old files
                    subs.Sort(ComparePreviousReadOrder);
            }
            /// <summary>
            /// Lazy variant limited to type T. Unlike GetSubGroups it does no read-order sort, and
            /// it yields nothing for a subgroup.
            /// </summary>
            public IEnumerable<T> GetSubGroupsByType<T>() where T : Group
            {
                if (!IsSubGroup())
                {
                    foreach (T t in Parent.ChildrenOfType<T>())
                    {
                        if (t.MainGroupID == ID)
                        {
                            yield return t;
                        }
                    }
                }
            }

            /// <summary>
            /// Line items are always requested for the main group's GrpID, so a subgroup returns
            /// its main group's matches. Items with a null ItemDef give a null flooring type and
            /// are never added.
            /// </summary>
            public void GetItemsByDefID(List<ISketchTransferItemDoc> items, FlooringType defID)
            {
                List<ISketchTransferItemDoc> lineItems = new List<ISketchTransferItemDoc>();
                Host.GetLinItems(this.GetGroup().GrpID, lineItems, false);
                for (int i = 0; i < lineItems.Count; i++)
                {
                    ISketchTransferItemDoc item = lineItems[i];
                    if (item.ItemDef?.FlooringType == defID)
                        items.Add(item);
                }
            }
            /// <summary>
            /// Accepts 0 to 32 inclusive; subclasses may narrow or widen this.
            /// </summary>
            public virtual bool IsValidGrpType(int grpType)
            {
                return grpType >= 0 && grpType < 33;
            }
            /// <summary>
            /// Sends grouping changes to the host, then fills _vars with the dimension variables
            /// this group actually defines (C, F, PC, PF, W, V, and RSF for levels or SF
            /// otherwise). If none are found, an unceilinged room gets its host dimensions cleared,
            /// and any other group gets a quantity recalculation. Otherwise the variables are sent,
            /// and quantities are recalculated only when the host reports a change or the caller
            /// forces it.
            /// </summary>
            public virtual void UpdateGrouping(bool forceRecalcQty)
            {
                GroupingElement elemToUpdate = new GroupingElement();

                // For a subgroup this goes on to the main group, and it fills elemToUpdate with
                // the host element used by the later host calls.
                UpdateGrouping(elemToUpdate);
                // Cleared first so variables missing from this call don't linger from the last
                // one, which also decides what Write stores.
                _vars.Clear();
                // Adds a variable only when GetVariable reports it as found, so undefined
                // variables leave no zero entry.
                void GetVarAndAddToCollection(string var)
                {
                    double value;
                    if (GetVariable(var, out value, null, false))
                        _vars.Add(var, value);
                }

                GetVarAndAddToCollection("C");
                GetVarAndAddToCollection("F");
                GetVarAndAddToCollection("PC");
                GetVarAndAddToCollection("PF");
                GetVarAndAddToCollection("W");
                GetVarAndAddToCollection("V");
                if (IsA(TypeID.Level))
                    GetVarAndAddToCollection("RSF");
                else
                    GetVarAndAddToCollection("SF");

                if (_vars.Count == 0 && IsA(TypeID.Room) && ((Room)this).CeilingType == CeilingTypeID.None)
                    Host.ClearDimensions(elemToUpdate);
                else if (_vars.Count == 0)
                    Host.RecalculateAllQuantities(elemToUpdate);
                else
                {
                    elemToUpdate.Dimensions.Variables = _vars;
                    if (Host.SetDimensions(elemToUpdate) == Status.VarsChanged
                        || forceRecalcQty)
                        Host.RecalculateAllQuantities(elemToUpdate);
                }
            }
            /// <summary>
            /// Adds each variable in vars to the entry with the same name in accumVars. Names that
            /// accumVars lacks are skipped, not added. For example, accumVars W=10 and vars W=5,
            /// X=3 give W=15, and X is ignored.
            /// </summary>
            public virtual void AccumulateVars(SketchVars vars, SketchVars accumVars)
            {
                int cnt = vars.Count;
                for (int i = 0; i < cnt; i++)
                {
                    string varName = vars.GetVar(i);
                    int accumIndex = accumVars.FindIndexOfVar(varName);
                    if (accumIndex == -1) continue;
                    double newValue = accumVars.GetValue(accumIndex) + vars.GetValue(i);
                    accumVars[accumVars.GetVar(accumIndex)] = newValue;
                }
            }
            /// <summary>
            /// Appends, in this order: the subgroups, then each subgroup's own dimensioned members,
            /// then this object's direct Dimensioned children that belong to the same main group. A
            /// subgroup skips the first two steps.
            /// </summary>
            public virtual void GetAllDimensioned(Dimensioneds dimObjs)
            {
                if (IsSubGroup() == false)
                {
                    Groups subGroups = new Groups();
                    Dimensioneds tmpDimeds = new Dimensioneds();
                    GetSubGroups(subGroups);
                    foreach (Group grp in subGroups)
                    {
                        dimObjs.Add(grp);
                    }
                    for (int i = 0; i < subGroups.Count; i++)
                    {
                        // The temporary list is reused, so it must be emptied before each subgroup
                        // call.
                        tmpDimeds.Clear();
                        subGroups[i].GetAllDimensioned(tmpDimeds);
                        dimObjs.AddRange(tmpDimeds);
                    }
                }
                Dimensioneds tmpLinDimeds = new Dimensioneds();
                Group myGroup = GetGroup();
                foreach (Dimensioned d in this.ChildrenOfType<Dimensioned>())
                {
                    // Only children whose main group matches this object's main group count.
                    if (d.GetGroup() == myGroup)
                        tmpLinDimeds.Add(d);
                }
                if ((int)BuildNumber < 1900)//sort in read order for old files
                    tmpLinDimeds.Sort(ComparePreviousReadOrder);
                dimObjs.AddRange(tmpLinDimeds);
            }
            /// <summary>
            /// Builds the host dimensions record: this group's variables, then one subroom entry
            /// per group. The first entry is this group with ID 0 and the caller's group type; each
            /// subgroup follows with its AbbrevNum as the ID. Every entry gets the group-specific
            /// subset of the same full variable set, filtered by that entry's own group.
            /// </summary>
            public virtual void GetDimensions(GroupingElement element)
            {
                DimensionsElement dims = new DimensionsElement();
                SketchVars vars;
                GetVariables(out vars, true);
                dims.Variables = vars;
                Groups subGroups = new Groups();
                GetSubGroups(subGroups);
                SketchVars allVars = new SketchVars(50);
                // The full set includes the subgroup and group-level variables that
                // GetGroupSpecificVars picks out below.
                GetAllVariables(allVars, true, null,false,false);
                GroupingElement parentGrpElem = new GroupingElement {
                    Code = Code,
                    Dimensions = new DimensionsElement(),
                    ID = 0,
                    GroupType = element.GroupType
                };
                parentGrpElem.Dimensions.Variables = GetGroupSpecificVars(allVars);
                dims.Subrooms.Add(parentGrpElem);

                int subCount = subGroups.Count;
                for (int i = 0; i < subCount; i++)
                {
                    Group subGroup = subGroups[i];
                    GroupingElement subRmElem = new GroupingElement {
                        Code = subGroup.Code,
                        Dimensions = new DimensionsElement(),
                        ID = subGroup.AbbrevNum,
                        GroupType = (int)subGroup._grpType
                    };
                    subRmElem.Dimensions.Variables = subGroup.GetGroupSpecificVars(allVars);
                    dims.Subrooms.Add(subRmElem);
                }
                element.Dimensions = dims;
            }
            /// <summary>
            /// Does nothing when the description and the code both compare equal. A subgroup is
            /// renamed locally and recoded against its main group. A main group is renamed through
            /// the host first, then takes back the host's ID and updates its own code, type and
            /// name from the returned element. The result is always RC_OK.
            /// </summary>
            public virtual Result Rename(GroupingElement grpElem)
            {
                string oldDesc = Name;
                string oldCode = Code;
                Result result = new Result(ResultCodes.RC_OK, "");

                if (oldDesc.CompareTo(grpElem.Description) == 0
                    && oldCode.CompareTo(grpElem.Code) == 0)
                {
                    return result;
                }

                if (IsSubGroup())
                {
                    Name = grpElem.Description;
                    Group mainGroup = GetMainGroup();
                    ReCode(grpElem.Code, mainGroup);
                }
                else
                {
                    // Starts from this group's current fields so the host keeps the type, ID and
                    // parent, and only code and description change.
                    GroupingElement elem = new GroupingElement();
                    InitializeGrpElem(elem);
                    elem.Code = grpElem.Code;
                    elem.Description = grpElem.Description;
                    Host.RenameGroupingElement(ref elem);
                    GrpID = elem.ID;
                    UpdateSelf(elem);
                }
                return result;
            }
            /// <summary>
            /// Gives the lowest free abbreviation number, starting at 1, among the main group's
            /// dimensioned members of the requested type; for Room, rooms and staircases count
            /// together. The ignore ID lets an object leave out its own number.
            /// </summary>
            public int GetUniqueNumber(TypeID objType, SktID ignore)
            {
                Dimensioneds dimObjs = new Dimensioneds();
                bool isNotRoom;
                Dimensioned d;
                List<int> abbrevList = new List<int>();

                ((IsSubGroup() == true) ? GetMainGroup() : this).GetAllDimensioned(dimObjs);

                for (int i = 0; i < dimObjs.Count; i++)
                {
                    d = dimObjs[i];
                    isNotRoom = objType != TypeID.Room;

                    if ((isNotRoom && d.IsA(objType)) || (isNotRoom == false && (d.IsA(TypeID.Room, false) || d.IsA(TypeID.Staircase, false))))
                    {
                        if (dimObjs[i].ID != ignore)
                        {
                            int num = dimObjs[i].AbbrevNum;
                            abbrevList.Add(num);
                        }
                    }
                }
                // After sorting, the scan stops at the first gap. For example, [1,2,4] gives prev
                // 2, returns 3, and [1,1,2] gives 3. An empty list returns 1, and a list starting
                // above 1, such as [2,3], also returns 1.
                abbrevList.Sort();
                int prev = 0;
                for (int i = 0; i < abbrevList.Count; i++)
                {
                    if (abbrevList[i] > prev + 1)
                        break;
                    prev = abbrevList[i];
                }
                return prev + 1;
            }
            /// <summary>
            /// If the host reports the code as taken, trailing digits are stripped and a counter is
            /// appended until the host accepts it, with codes capped at 12 characters. An empty
            /// description then defaults to the code in lowercase with its first letter uppercased.
            /// The element's ID is cleared for the host checks and restored before returning; true
            /// means the host finally answered OK.
            /// </summary>
            public bool MakeGroupNameUnique(GroupingElement grpElem)
            {
                int count = 1;
                int grpId = grpElem.ID;
                // With ID 0 the host checks the element as a new insertion.
                grpElem.ID = 0;

                Status status = Host.CanWeInsertGroupingElement(grpElem);
                if (status == Status.NameExists)
                {
                    string nameAndCode = grpElem.Code;

                    // Remove all the old digits.
                    char last = nameAndCode[nameAndCode.Length - 1];
                    // Keeps at least one character. For example, "KITCHEN2" becomes "KITCHEN", and
                    // "123" stops at "1".
                    while (char.IsDigit(last) && nameAndCode.Length > 1)
                    {
                        nameAndCode = nameAndCode.Remove(nameAndCode.Length - 1, 1);
                        last = nameAndCode[nameAndCode.Length - 1];
                    }

                    String newNameAndCode = nameAndCode + count.ToString();
                    count++;

                    // Trims the base, not the suffix, to fit 12 characters. For example,
                    // "ABCDEFGHIJKL" plus "1" is 13 long, so the base is cut to "ABCDEFGHIJK" and
                    // the code becomes "ABCDEFGHIJK1".
                    while (newNameAndCode.Length > 12)
                    {
                        nameAndCode = nameAndCode.Remove(nameAndCode.Length - 1, 1);	// Don't use WPOINT_STRLEN_MAX (#56272 & #56237)
                        newNameAndCode = nameAndCode + (count - 1).ToString();
                    }

                    grpElem.Code = newNameAndCode;
                    status = Host.CanWeInsertGroupingElement(grpElem);
                    // Keeps counting (2, 3, ...) from the same stripped base until the host stops
                    // reporting a name clash. Each longer suffix may trim the base again.
                    while (status == Status.NameExists)
                    {
                        newNameAndCode = nameAndCode + count.ToString();
                        count++;
                        while (newNameAndCode.Length > 12)
                        {
                            nameAndCode = nameAndCode.Remove(nameAndCode.Length - 1, 1);
                            newNameAndCode = nameAndCode + (count - 1).ToString();
                        }

                        grpElem.Code = newNameAndCode;
                        status = Host.CanWeInsertGroupingElement(grpElem);
                    }
                }

                // Create a default name for roomarea if necessary.
                if (string.IsNullOrEmpty(grpElem.Description))
                {
                    String lower = grpElem.Code.ToLower();
                    // For example, code "KITCHEN1" gives the description "Kitchen1".
                    lower = string.Format("{0}{1}", char.ToUpper(lower[0]), lower.Substring(1));
                    grpElem.Description = lower;
                }
                grpElem.ID = grpId;
                return (status == Status.OK);
            }
            /// <summary>
            /// Copies this group's code, name, type, host ID and parent ID into the element used
            /// for host calls.
            /// </summary>
            public void InitializeGrpElem(GroupingElement element)
            {
                element.Code = Code;
                element.Description = Name;
                element.GroupType = (int)_grpType;
                element.ID = GrpID;
                element.ParentID = _grpParentID;
            }
            /// <summary>
            /// Takes the code, description and type from the element and applies them here. The
            /// main group's element is only built as a base for the code passed to ReCode. Always
            /// returns true.
            /// </summary>
            public bool UpdateSelf(GroupingElement element)
            {
                Group elemMainGroup = GetGroup();	// The main group
                GroupingElement oldGrpElem = new GroupingElement();
                elemMainGroup.InitializeGrpElem(oldGrpElem);
                oldGrpElem.Description = element.Description;
                oldGrpElem.Code = element.Code;
                ReCode(oldGrpElem.Code);
                _grpType = (SktGroupingType)element.GroupType;
                Name = element.Description;
                _grpDesc = element.Description;
                return true;
            }
            /// <summary>
            /// Subgroups and sectors report an empty variable set; other groups return their own
            /// variables, with subgroups included when asked.
            /// </summary>
            public virtual void GetTotals(out SketchVars totalVars, bool inclSubgroups)
            {
                if (IsSubGroup() || IsA(TypeID.Sector))
                {
                    totalVars = new SketchVars();
                    return;
                }
                GetVariables(out totalVars, true, null, inclSubgroups);
            }
            /// <summary>
            /// Gate used by GetAllVariables and TestingSnapShot; subgroups are refused and
            /// subclasses may add conditions.
            /// </summary>
            public virtual bool IsGetAllVariablesCallAllowed()
            {
                if (IsSubGroup())
                    return false;
                return true;
            }
            /// <summary>
            /// Collects variables for reports: the group totals, then every member's variables
            /// under long names, then group-level non-face variables under short names. vars is
            /// cleared first and stays empty for refused calls and for rooms without a ceiling.
            /// When pVarDefs is given, a definition is added the first time each long name appears,
            /// and the group definitions are added at the end.
            /// </summary>
            public virtual void GetAllVariables(SketchVars vars, bool getValues, VariableDefs pVarDefs, bool getFlrRplFromAllItems, bool includeNonLineItemVariables)
            {
                Dimensioneds dims = new Dimensioneds();
                VariableDefs groupVarDefs = new VariableDefs();
                string thisRmCode = Code;
                vars.Clear();

                if (!IsGetAllVariablesCallAllowed())
                    return;
                if (IsA(TypeID.Room) && ((Room)this).CeilingType == CeilingTypeID.None)
                    return;

                SketchVars totalVars;
                GetVariables(out totalVars, getValues, pVarDefs, true, getFlrRplFromAllItems, includeNonLineItemVariables);
                // The code is swapped to "MAIN" while members' variable names are formatted and
                // put back after the loop.
                this.Code = "MAIN";

                GetAllDimensioned(dims);
                // This group goes last, so by the time it comes up every subgroup has been seen
                // and foundSubgroup is final.
                dims.Add(this);
                bool foundSubgroup = false;
                SketchVars vars2 = new SketchVars(50);
                SketchVars vars3 = new SketchVars(50);
                int i, varsCnt;
                foreach (Dimensioned dim in dims)
                {
                    SketchVars varsToEvaluate;
                    bool gv;
                    if (dim == this)
                    {
                        // the grand total vars are calculated by default and may not be available for quick recalc
                        if (foundSubgroup) gv = true; else gv = false;
                        // With subgroups, this group's variable list is fetched again without
                        // values, and each value is read by short name below. Without subgroups,
                        // the totals already fetched are reused.
                        if (gv == true)
                            dim.GetVariables(out varsToEvaluate, false, (VariableDefs)null, false, getFlrRplFromAllItems, includeNonLineItemVariables);
                        else
                            varsToEvaluate = totalVars;
                    }
                    else
                    {
                        dim.GetVariables(out varsToEvaluate, getValues, (VariableDefs)null, false, getFlrRplFromAllItems, includeNonLineItemVariables);
                        if (dim.IsA(TypeID.Group))
                        {
                            Group grp = (Group)dim;
                            foundSubgroup |= grp.IsSubGroup();
                        }
                    }
                    varsCnt = varsToEvaluate.Count;
                    for (i = 0; i < varsCnt; i++)
                    {
                        string varName = varsToEvaluate.GetVar(i);
                        string longVarName = dim.FormatLongVarName(varName);
                        string shortVarName = dim.FormatShortVarName(varName);
                        double value = 0.0;

                        if (getValues == true)
                            if (dim == this && foundSubgroup)
                                dim.GetVariable(shortVarName, out value, null, includeNonLineItemVariables);
                            else
                                value = varsToEvaluate[varName];

                        // have to add all the vars (including subgroup faces) to vars2
                        // for DEF_ROW to work
                        if (pVarDefs != null)
                        {
                            // The check runs before vars2.Add, so a long name that repeats adds
                            // its definition only once.
                            if (vars2.FindIndexOfVar(longVarName) == -1)
                            {
                                VariableDef varDef;
                                dim.GetVariableDef(varName, out varDef);
                                pVarDefs.Add(varDef);
                            }
                        }
                        vars2.Add(longVarName, value);

                        // group vars (as opposed to wall/floor face vars) are never
                        // displayed by variable name, so we don't need them in pVarDefs
                        // we do need them in vars3
                        if (dim.IsA(TypeID.Group) && (StdRoof2.IsFaceVar(shortVarName) == false))
                        {
                            if (pVarDefs != null)
                            {
                                if (vars3.FindIndexOfVar(shortVarName) == -1)
                                {
                                    VariableDef varDef;
                                    dim.GetVariableDef(varName, out varDef);
                                    groupVarDefs.Add(varDef);
                                }
                            }
                            // A short name of "0" is left out of vars3.
                            if (shortVarName != 0.ToString())
                                vars3.Add(shortVarName, value);
                        }
                    }
                }

                this.Code = thisRmCode;
                vars.AddRange(totalVars);//total variables (no subgroup vars, no additional group vars)
                vars.AddRange(vars2);//for DEF_ROW = all var defs (so that we get short vars names as well as full) 	
                vars.AddRange(vars3);//for DEF_COL = group code/name     
                if (pVarDefs != null)
                    pVarDefs.AddRange(groupVarDefs);
            }
            /// <summary>
            /// Walks up the host's parent chain from grpID and returns the IDs from the root down.
            /// The walk relies on each lookup filling ParentID and ends when a ParentID of 0 comes
            /// back. For example, 7 with parent 3, whose parent is 1 with parent 0, gives [1,3,7].
            /// A grpID of 0 or any failed lookup returns an empty list.
            /// </summary>
            public static List<int> GetGrpPath(int grpID, IHost iHost)
            {
                GroupingElement elem = new GroupingElement(); // Work element.
                List<int> path = new List<int>();
                elem.ParentID = grpID;
                while (elem.ParentID != 0)
                {
                    elem.ID = elem.ParentID;
                    if (iHost.ExtractElement(ref elem) != Status.OK)
                    {
                        path.Clear();
                        return path;
                    }
                    path.Add(elem.ID);
                }
                path.Reverse();
                return path;
            }
            public bool IsKitchenOrBath(SktGroupingType t)
            {
                return Host.IsKitchenOrBath(t);
            }
            /// <summary>
            /// Being a subgroup depends only on holding a valid main-group ID, not on whether that
            /// group still exists.
            /// </summary>
            public override bool IsSubGroup()
            {
                return IDMethods.IsValid(MainGroupID);
            }

            /// <summary>
            /// Returns the main group for a subgroup, or this object for a main group and for a
            /// subgroup whose main group is missing, so it never returns null.
            /// </summary>
            public override Group GetGroup()
            {
                if (IsSubGroup())
                {
                    Group mainGroup = GetMainGroup();
                    if (mainGroup != null)
                        return mainGroup;
                }

                return this;
            }

            /// <summary>
            /// Only subgroups get text, and only when the view shows group names. The text is " ("
            /// + abbreviation + ")", with an extra leading space when the code is not empty;
            /// everything else gets an empty string.
            /// </summary>
            public override void GetFormattedSubLabelText(View view, out string formatted)
            {
                string s = "";
                if (IsSubGroup() && view != null && view.IsDisplayFlagOn(DisplayFlags.DISPLAY_GROUP_NAMES))
                {
                    string abbrev = GetAbbrev();
                    if (Code.Length > 0)
                        s += " ";
                    s = s + " (" + abbrev + ")";
                }
                formatted = s;
            }
            /// <summary>
            /// After the base accepts the code, main groups get two more checks. A room under the
            /// limited-room-types feature flag must use a name from the host's code list. Otherwise
            /// the host must have no other child with this code under the same parent, where GrpID
            /// excludes this group itself. In either failure the "%1" in the message is replaced
            /// with the rejected code.
            /// </summary>
            public override Result ValidateCode(string newCode)
            {
                var r = base.ValidateCode(newCode);
                if (r.Code == ResultCodes.RC_OK && IsSubGroup() == false)
                {
                    if (IsA(TypeID.Room, false) == true && Document.GetFeatureFlag(Sketch.CoreEnumerations.FeatureFlags.LIM_ROOM_TYPE_CHOICES) == true && !Host.IsNameInGrpCodeList(newCode))
                    {
                        r.Set(ResultCodes.RC_INVALID_NAME, SketchRC.GetStr("IDS_NAME_NOT_IN_GRP_CODE_LIST"));
                        string desc = r.Desc;
                        desc = desc.Replace("%1", newCode);
                        r.Desc = desc;
                    }
                    else if (Host.GrpChildExists(_grpParentID, newCode, GrpID) == true)
                    {
                        r.Set(ResultCodes.RC_GROUP_NAME_NOT_UNIQUE, SketchRC.GetStr("IDS_NAME_NOT_UNIQUE_IN_GROUPING"));
                        string desc = r.Desc;
                        desc = desc.Replace("%1", newCode);
                        r.Desc = desc;
                    }
                }
                return r;
            }
            /// <summary>
            /// An empty name returns RC_BAD_ARGUMENT and changes nothing. Otherwise the base rename
            /// runs, and the grouping type is taken from the first host group name that matches in
            /// one of three passes: exact name, localized description, then the name with digits,
            /// dashes and spaces trimmed from both ends. If the host then rejects the code as not
            /// unique, a unique code is built from the neighbours' names.
            /// </summary>
            public override Result Rename(string newName)
            {
                Result result = new Result(ResultCodes.RC_BAD_ARGUMENT, null);
                if (newName.Length > 0)
                {
                    result = base.Rename(newName);

                    Dictionary<string, SktGroupingType> dictionary = Host.GetGroupNames();
                    SktGroupingType match = SktGroupingType.Unknown;
                    bool foundMatch = false;

                    if (dictionary != null)
                    {
                        // 1.	Match against description (non-localized)
                        foreach (KeyValuePair<string, SktGroupingType> item in dictionary)
                        {
                            if (string.Compare(item.Key, newName, StringComparison.CurrentCultureIgnoreCase) == 0)
                            {
                                match = item.Value;
                                foundMatch = true;
                                break;
                            }
                        }

                        // 2.	Match against description (local language)
                        if (!foundMatch)
                        {
                            foreach (KeyValuePair<string, SktGroupingType> kvp in dictionary)
                            {
                                // match is overwritten on every pass, but it is only used when
                                // foundMatch is set.
                                match = (SktGroupingType)kvp.Value;
                                string desc = Host.GetGroupDescription(match);
                                if (!string.IsNullOrEmpty(desc) && string.Compare(desc, newName, StringComparison.CurrentCultureIgnoreCase) == 0)
                                {
                                    foundMatch = true;
                                    break;
                                }
                            }
                        }

                        // 3.	Match against pre 451 codes (w/o TYP character postfix).
                        // Also, ignore dashes and spaces as 451 did for matching during import.
                        if (!foundMatch)
                        {
                            foreach (KeyValuePair<string, SktGroupingType> kvp in dictionary)
                            {
                                // Trim only removes characters at the ends; for example, "BATH-2"
                                // and " 2-BATH" both become "BATH", while "BA2TH" stays unchanged.
                                string upper = newName.Trim(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '-', ' ' });
                                if (string.Compare(((string)kvp.Key), upper, StringComparison.CurrentCultureIgnoreCase) == 0)
                                {
                                    match = kvp.Value;
                                    foundMatch = true;
                                    break;
                                }
                            }
                        }
                    }

                    // If we found a match, overwrite the grouping type.
                    if (foundMatch)
                        GroupType = match;

                    if (SetGroupCode(newName, Host).Code == ResultCodes.RC_GROUP_NAME_NOT_UNIQUE)
                    {
                        Namespace space = new Namespace();
                        GetLevel().GetDimensionedNamesAndCodes(null, space, null); // Собирает имена и коды всех соседних групп
                        Code = GetValidCodeFromName(Host, Name, space); // Обновляет код, чтобы он был уникальным
                    }
                }
                return result;
            }
            /// <summary>
            /// Fields are read by tag after the base data. A main group with parent ID 0 gets
            /// parent 1. The lookup tag is refreshed last because it depends on both the ID and the
            /// main-group ID just read.
            /// </summary>
            public override bool Read(InStream stream)
            {
                if (base.Read(stream) == false)
                    return false;
                stream.ReadField(SketchTag.ATTR_SKT_FN_KEY, "GRP", ref _grpID);
                stream.ReadField(SketchTag.ATTR_SKT_FN_PARENTKEY, "GRP", ref _grpParentID);
                if (IsSubGroup() == false && _grpParentID == 0)
                    _grpParentID = 1;
                stream.ReadField(SketchTag.ATTR_SKT_FN_MAIN_ROOM_ID, ref _mainID);
                // The current type is passed in as the default, so a missing field keeps it.
                uint tmp = (uint)_grpType;
                stream.ReadField(SketchTag.ATTR_SKT_FN_GROUP_TYPE, ref tmp);
                _grpType = (SktGroupingType)tmp;
                stream.ReadField(SketchTag.ATTR_SKT_FN_GROUP_DESC, ref _grpDesc);
                UpdateLookupTags();
                return true;
            }

            #region Attr_Schema [ATTR_SKT_FN_GROUP_TYPE]
            [SktSketchSchemaSimpleTypeAttribute(TAG = "ATTR_SKT_FN_GROUP_TYPE", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.CoreEnumerations.GroupingType")]
            #endregion Attr_Schema [ATTR_SKT_FN_GROUP_TYPE]
            public override void Write(OutStream stream)
            {
                base.Write(stream);
                stream.WriteField(SketchTag.ATTR_SKT_FN_KEY, "GRP", _grpID);
                stream.WriteField(SketchTag.ATTR_SKT_FN_GROUP_TYPE, (int)_grpType);
                stream.WriteField(SketchTag.ATTR_SKT_FN_PARENTKEY, "GRP", _grpParentID);
                stream.WriteField(SketchTag.ATTR_SKT_FN_GROUP_DESC, _grpDesc);
                stream.WriteField(SketchTag.ATTR_SKT_FN_MAIN_ROOM_ID, MainGroupID);
                // Stores the variables from the last UpdateGrouping as "name=value;" pairs, for
                // example "C=120;F=96;". If UpdateGrouping has not run, an empty string is
                // written.
                string sVars = "";
                int cntVars = _vars.Count;
                for (int i = 0; i < cntVars; i++)
                    sVars += _vars.GetVar(i) + "=" + _vars.GetValue(i).ToString() + ";";
                stream.WriteField(SketchTag.ATTR_SKT_FN_LAST_DIMS, sVars);
            }

            /// <summary>
            /// Only a main group with a positive GrpID gets a group-ID lookup tag; any other case
            /// passes null to the tag update.
            /// </summary>
            void UpdateLookupTags()
            {
                string newID = null;
                if (_grpID > 0 && IsSubGroup() == false)
                    newID = _grpID.ToString();
                ReplaceLookupTag(LOOKUP_TAG_GRP_ID, newID);
            }

            /// <summary>
            /// The base copy must succeed, and the source must be a Group. Then every grouping
            /// field and the filtered flag are copied, and the tag is rebuilt for the new values.
            /// </summary>
            protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
            {
                if (base.CopyFrom(srcObj, fixup, pPath) == false)
                    return false;
                if (!srcObj.IsA(TypeID.Group)) return false;
                Group srcGrp = srcObj as Group;
                if (srcGrp == null)
                    return false;
                IsFiltered = srcGrp.IsFiltered;
                _grpID = srcGrp._grpID;
                _grpDesc = srcGrp._grpDesc;
                _grpType = srcGrp._grpType;
                _grpParentID = srcGrp._grpParentID;
                _mainID = srcGrp._mainID;
                UpdateLookupTags();
                return true;
            }
            /// <summary>
            /// The main-group ID is remapped before the base fixup, and the tag is rebuilt because
            /// a changed ID can change whether this is a subgroup.
            /// </summary>
            public override void FixupIDs(Fixup<SktID> fixup)
            {
                fixup.FixupID(ref _mainID);
                base.FixupIDs(fixup);
                UpdateLookupTags();
            }

            public override bool ConvertChildren()
            {
                if (base.ConvertChildren() == false)
                    return false;
                return true;
            }

            #region Properties
            public override void GetProperties(Properties props)
            {
                AddProperty(PropID.SubGroup, props);
                base.GetProperties(props);
            }

            /// <summary>
            /// Group and MainGroup are read-only mirrors of the fields. SubGroup lists "none" (ID
            /// 0) plus every main group this one could join: not a sector, not a subgroup, not
            /// itself, not a deck, and of the same sketch type (staircases are offered rooms). Wire
            /// faces in wire-face group mode choose from the level's wire-face main groups instead
            /// of the siblings.
            /// </summary>
            public override bool GetProperty(PropID id, Property prop)
            {
                switch (id)
                {
                    case PropID.Group:
                        prop.Value = GrpID;
                        prop.ReadOnly = true;
                        return true;
                    case PropID.MainGroup:
                        prop.SktIDValue = MainGroupID;
                        prop.ReadOnly = true;
                        return true;
                    case PropID.SubGroup:
                        prop.AddOption((SktID)0, SktRC.StringNone);
                        prop.SktIDValue = MainGroupID;
                        IEnumerable<Group> enumerable = null;
                        bool gotWFGroups = false;
                        if (IsA(TypeID.RoofWireFace))
                        {
                            Level level = GetLevel();
                            if (level.IsWireFaceGroupMode == true)
                            {
                                var wfms = level.GetAllWireFaceMainGroups();
                                if (wfms != null)
                                {
                                    gotWFGroups = true;
                                    enumerable = wfms;
                                }
                            }
                        }

                        if (gotWFGroups == false)
                            enumerable = Parent.ChildrenOfType<Group>();

                        foreach (Group grp in enumerable)
                        {
                            TypeID grpType = IsA(TypeID.Staircase) ? TypeID.Room : SketchType;
                            if (grp.IsA(TypeID.Sector) == false && grp.IsSubGroup() == false
                                && grp.ID != ID && grp.IsA(grpType) && grp.IsA(TypeID.Deck) == false)
                            {
                                string name = Host.TranslateGroupNameToDisplay(grp.Name);
                                prop.AddOption(grp.ID, name);
                            }
                        }
                        return true;
                    default:
                        return base.GetProperty(id, prop);
                }
            }

            /// <summary>
            /// Changing SubGroup first separates this group and its subgroups from any grouping.
            /// They are then combined under the new main group only when its ID is valid, so
            /// choosing "none" just ungroups them, and the undo flag is raised only for a combine.
            /// </summary>
            public override Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
            {
                Result r = new Result();
                if (prop.ID == PropID.SubGroup)
                {
                    SktID newMainGroupID = prop.SktIDValue;
                    if (_mainID != newMainGroupID)
                    {
                        SubGroup subGrp = new SubGroup(GetLevel());
                        SktIDs grpsToBeSeparated = GetSubGroupIDs();
                        grpsToBeSeparated.AppendUnique(ID);
                        subGrp.Separate(grpsToBeSeparated);
                        if (IDMethods.IsValid(newMainGroupID))
                        {
                            r = subGrp.Combine(grpsToBeSeparated, newMainGroupID, 0, true, false, false);
                            updateFlags |= UpdateType.Undo;
                        }
                    }
                }
                else
                    r = base.SetProperty(prop, ref updateFlags, dependentProps);
                return r;
            }
            /// <summary>
            /// Group, MainGroup and GroupType always return false here. SubGroup is valid only when
            /// at least one sibling could serve as a main group, judged by the same tests as the
            /// option list except the deck test.
            /// </summary>
            public override bool IsValidProperty(Property prop)
            {
                if (prop == null)
                    return false;
                bool retVal = false;
                switch (prop.ID)
                {
                    case PropID.Group:
                    case PropID.MainGroup:
                    case PropID.GroupType:
                        break;
                    case PropID.SubGroup:
                        foreach (Group grp in Parent.ChildrenOfType<Group>())
                        {
                            TypeID grpType = IsA(TypeID.Staircase) ? TypeID.Room : SketchType;
                            if (!grp.IsA(TypeID.Sector) && !grp.IsSubGroup() && grp.ID != ID && grp.IsA(grpType))
                            {
                                retVal = true;
                                break;
                            }
                        }
                        break;

                    default:
                        retVal = base.IsValidProperty(prop);
                        break;
                }
                return retVal;
            }
            #endregion Properties

            /// <summary>
            /// For documents converted from versions below 122, the stored description becomes the
            /// name, and the main group's grouping is pushed to the host.
            /// </summary>
            public override bool ConvertClientData()
            {
                if (base.ConvertClientData() == false)
                    return false;

                if (Document.ConvertedVersion < 122)
                {
                    if (_grpDesc.Length > 0)
                        Name = _grpDesc;

                    if (GetGroup() != null)
                    {
                        GroupingElement elem = new GroupingElement();
                        GetGroup().UpdateGrouping(elem);
                    }
                }
                return true;
            }
            /// <summary>
            /// For groups allowed to gather variables, adds one snapshot entry per variable with
            /// the value to four decimals. The entry is keyed by a path of codes joined with "|"
            /// from the outermost dimensioned parent down, such as "L1|KITCHEN". The walk passes
            /// through non-dimensioned roof wire-frame parents and stops at any other
            /// non-dimensioned parent or at the document. The base snapshot is always taken
            /// afterwards.
            /// </summary>
            public override void TestingSnapShot(ISnapShot snapShotDoc)
            {

                if (IsGetAllVariablesCallAllowed())
                {
                    VariableDefs varDefs = new VariableDefs();
                    SketchVars vars = new SketchVars(30);
                    GetAllVariables(vars, true, varDefs, true, false);


                    Base parentBase = this;
                    string path = Code;
                    do
                    {
                        Dimensioned dimed = parentBase.Parent as Dimensioned;
                        if (dimed == null)
                        {
                            if (parentBase.Parent == null || parentBase.Parent.IsA(TypeID.RoofWireFrame) == false)
                                break;
                            parentBase = parentBase.Parent;
                        }
                        else
                        {
                            parentBase = dimed;
                            path = path.Insert(0, dimed.Code + "|");
                        }
                    } while (parentBase != null && parentBase.IsA(TypeID.Document) == false);

                    SnapShot snp = snapShotDoc as SnapShot;
                    for (int i = 0; i < vars.Count; i++)
                    {
                        SnapShotEntry entry = new SnapShotEntry
                        {
                            EntryObjectID = path,
                            EntryName = vars.GetVar(i),
                            EntryValue = vars.GetValue(i).ToString("f4")
                        };
                        snp.Add(entry);
                    }
                }

                base.TestingSnapShot(snapShotDoc);
            }

            #region private
            /// <summary>
            /// Subgroups pass the call to their main group. A group without a host ID only marks
            /// the filter counter. Otherwise the host element is loaded; if its code, type or
            /// description differ, with text compared case-insensitively, this group's values are
            /// pushed through a host rename and the returned ID is kept. A different parent ID
            /// reattaches the host element, except for levels and the document.
            /// </summary>
            protected virtual void UpdateGrouping(GroupingElement grpElem)
            {
                Group mainGroup = GetGroup();
                if (mainGroup != this && mainGroup != null)
                {
                    mainGroup.UpdateGrouping(grpElem);
                    return;
                }

                // Marked before the GrpID check, so even a group with no host ID signals a change.
                MarkIsFilteredDirty();
                if (GrpID == 0)
                    return;				// Protection for fresh clipping (can't have grp ID).

                grpElem.ID = GrpID;
                Host.ExtractElement(ref grpElem);
                if (string.Compare(grpElem.Code, Code, StringComparison.CurrentCultureIgnoreCase) != 0 ||
                    grpElem.GroupType != (int)_grpType ||
                    string.Compare(grpElem.Description, Name, StringComparison.CurrentCultureIgnoreCase) != 0)
                {
                    InitializeGrpElem(grpElem);

                    Host.RenameGroupingElement(ref grpElem);
                    GrpID = grpElem.ID;
                }

                if (grpElem.ParentID != _grpParentID && !IsA(TypeID.Level) && !IsA(TypeID.Document))
                {
                    grpElem.ParentID = _grpParentID;

                    // Attach to the global parent.
                    GroupingElementCollection coll = new GroupingElementCollection { grpElem };
                    Host.AttachToNewParent(_grpParentID, coll);
                }
            }
            /// <summary>
            /// Keeps the variables that UnformatVarName reports as this group's own, stored under
            /// the unformatted name. The rest of allVars is dropped, which is how each group takes
            /// its share from the shared set.
            /// </summary>
            protected SketchVars GetGroupSpecificVars(SketchVars allVars)
            {
                int cnt = allVars.Count;
                SketchVars vars = new SketchVars(cnt);
                for (int i = 0; i < cnt; i++)
                {
                    string varName = allVars.GetVar(i);
                    Result r = UnformatVarName(ref varName);
                    if (r.Code == ResultCodes.BUSINESS_VARIABLE_UNFORMATTED) // indicates a group's variable (indicated by '@' character in front of a variable name)
                        vars.Add(varName, allVars.GetValue(i));
                }
                return vars;
            }
            /// <summary>
            /// Resets every grouping field to its defaults (type Room, no IDs, empty description)
            /// and gives _vars a new collection.
            /// </summary>
            void Construct()
            {
                _vars = new SketchVars(20);
                _grpID = 0;
                _grpType = SktGroupingType.Room;
                _grpParentID = 0;
                _mainID = (SktID)0;
                _grpDesc = "";
            }
            #endregion private

            /// <summary>
            /// Reports for a selection whether it is exactly one main group with all its subgroups,
            /// whether all objects share a sketch type, and whether all are sectors with one
            /// reading type. A null array makes all three false. Fewer than two objects makes all
            /// three true.
            /// </summary>
            public static void GetGroupSelectStats(Base[] objs, out bool allInOneGroupSelected, out bool allSameType, out bool allSameReadingType)
            {
                if (objs == null)
                {
                    allInOneGroupSelected = false;
                    allSameType = false;
                    allSameReadingType = false;
                    return;
                }

                if (objs.Length < 2)
                {
                    allInOneGroupSelected = true;
                    allSameType = true;
                    allSameReadingType = true;
                    return;
                }

                allSameReadingType = true;

                // objs[0] being a Sector means every object is cast as a Sector. An object that
                // isn't one counts as a different reading type.
                if (objs.Length > 1 && objs[0].IsA(TypeID.Sector))
                {
                    Sector.Readingtype allReadingTypes = (objs[0] as Sector).ReadingType;
                    foreach (var obj in objs)
                    {
                        if ((obj as Sector)?.ReadingType != allReadingTypes)
                        {
                            allSameReadingType = false;
                            break;
                        }
                    }
                }

                bool added = false; // If true, a main group has been found.
                SktIDs howGroupedIDs = new SktIDs();
                SktIDs actuallyGroupedIDs = new SktIDs();

                foreach (Base obj in objs)
                {
                    if (obj.IsA(TypeID.Group))
                    {
                        Group grp = (Group)obj;

                        // Any group without a resolvable main group counts as a main group here,
                        // and a second one makes the selection fail both flags.
                        if (grp.GetMainGroup() == null)
                        {
                            if (added)
                            {
                                allInOneGroupSelected = false;
                                allSameType = false;

                                return;
                            }

                            added = true;
                            howGroupedIDs = grp.GetSubGroupIDs();
                        }
                        else
                        {
                            actuallyGroupedIDs.AppendUnique(grp.ID);
                        }
                    }
                }

                if (!added)
                {
                    allInOneGroupSelected = false;
                    allSameType = false;

                    return;
                }

                // True when the selected subgroups are exactly the main group's subgroups, in any
                // order; a missing or extra subgroup makes it false.
                allInOneGroupSelected = howGroupedIDs.IsEqualIgnoreSequence(actuallyGroupedIDs);

                allSameType = true;
                TypeID firstType = TypeID.None;

                // All objects, not just groups, must share the first object's sketch type.
                for (int i = 0; i < objs.Length; i++)
                {
                    Base obj = objs[i];

                    if (firstType == TypeID.None)
                        firstType = obj.SketchType;
                    else if (firstType != obj.SketchType)
                    {
                        allSameType = false;
                        return;
                    }
                }
            }

            /// <summary>
            /// Emits key/value lines with a comma after each pair but no enclosing braces, so the
            /// caller wraps them. abbrevNum is added unquoted, and only for subgroups.
            /// </summary>
            public string GetJSONAttributes()
            {
                StringBuilder jsonStrBuilder = new StringBuilder();
                jsonStrBuilder.AppendLine($@"""id"": ""{(ulong)ID}"",");
                jsonStrBuilder.AppendLine($@"""grpId"": ""{this.GrpID}"",");
                jsonStrBuilder.AppendLine($@"""name"": ""{this.Name}"",");
                jsonStrBuilder.AppendLine($@"""groupingCode"": ""{this.Code}""");
                if (IsSubGroup())
                {
                    jsonStrBuilder.AppendLine(",");
                    jsonStrBuilder.AppendLine($@"""abbrevNum"": {this.AbbrevNum}");
                }

                return jsonStrBuilder.ToString();
            }
        }
    }
}
