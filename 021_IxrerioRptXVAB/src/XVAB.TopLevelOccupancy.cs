/*
 * Turns answers stored in the estimate's XpertVars tables into the values and text used by the
 * report. Depth-first walks over the grouping tree count rooms and step through them like a
 * cursor. Each call passes the last ID back in and gets the next matching group. Small filter
 * builders set up the SOLDEFEN path. Lookup routines use those filters against either the
 * valuation root or one group's own vars, returning a typed value or a default. Section readers
 * list the question tags of a section, pick the ones with positive answers and join their
 * translated descriptions. Feature summaries merge several of these and fall back to NONE when all
 * are empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixrerio.Rpt.ProjAB;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.ProjAccum;
using Core.Sys;
using Core.Data;
using Core.Data.Estimation;
using Ixrerio.Interface.ITables;
using Core.Rpt.Data;
using Ixrerio.Busi.EstimateData;
using RSXVRes = Ixrerio.Data.XVRes.XVRS;


namespace Ixrerio.Rpt.XVAB
{
	public partial class XVAB : AnswerBase
	{

        #region topLevelOccupancy

        /// <summary>
        /// Pre-order walk that works as a cursor over utility, garage/carport, porch, exterior room
        /// and exterior opening groups. With getNextOneFound true, it returns the first such group.
        /// With it false, it first finds the group whose ID equals grpID, then returns the next
        /// such group after it. For example, if matching groups in walk order are 4, 7 and 9,
        /// passing grpID 7 with the flag false sets grpID to 9. Passing 9, or an ID not in the
        /// tree, returns false and leaves grpID unchanged.
        /// </summary>
        private static bool GetAttachedOtherID(GroupingDoc grp, ref int grpID, ref bool getNextOneFound)
        {
            if ((grp.Type == GroupingType.Util) ||
                (grp.Type == GroupingType.GarageOrCarport) ||
                (grp.Type == GroupingType.Porch) ||
                (grp.Type == GroupingType.ExteriorRooms) ||
                (grp.Type == GroupingType.ExteriorOpenings))
            {
                // The flag is tested before the ID comparison, so the group that matches grpID
                // only raises the flag and is not returned itself; the search then goes on into
                // its children and later siblings.
                if (getNextOneFound)
                {
                    grpID = grp.ID;
                    return true;
                }
                else
                {
                    if (grp.ID == grpID)
                        getNextOneFound = true;
                }
            }

            GroupingDoc child;

            // Children are visited with GetFirst/GetNext. Because the flag is passed by ref, a
            // match found deep in one subtree carries over to the following siblings.
            if (grp.GetFirst(out child))
            {
                do
                {
                    // A true result from any child stops the whole walk at once, so grpID holds
                    // the first hit and later groups are not visited.
                    if (GetAttachedOtherID(child, ref grpID, ref getNextOneFound))
                        return true;
                }
                while (grp.GetNext(ref child));
            }

            return false;
        }


        /// <summary>
        /// Any type that is not a garage type, not an attached type, not Detached and not Level
        /// counts as a standard room.
        /// </summary>
        private static bool IsStandardRoom(GroupingType type)
        {
            if (!GroupingRoutines.IsGarageType(type) &&
                !GroupingRoutines.IsAttachedType(type) &&
                 type != GroupingType.Detached &&
                 type != GroupingType.Level)
            {
                return true;
            }
            return false;
        }

        private int GetNumberOfStandardRooms()
        {
            var root = _estData.RootGroup;
            return GetNumberOfStandardRooms(root);
        }

        /// <summary>
        /// Counts grp itself when it is a standard room, then adds the counts of all its
        /// descendants, so the whole tree is covered when started at the root.
        /// </summary>
        private static int GetNumberOfStandardRooms(GroupingDoc grp)
        {
            int retVal = 0;

            if (IsStandardRoom(grp.Type))
                retVal += 1;

            GroupingDoc child;

            if (grp.GetFirst(out child))
            {
                do
                {
                    retVal += GetNumberOfStandardRooms(child);
                }
                while (grp.GetNext(ref child));
            }

            return retVal;
        }

        /// <summary>
        /// Starting with the flag already true, the first standard room in pre-order is returned
        /// and the incoming grpID is ignored. Call this first, then GetNextStandardRoomID with the
        /// returned ID until it gives false.
        /// </summary>
        private bool GetFirstStandardRoomID(ref int grpID)
        {
            var root = _estData.RootGroup;
            bool getNextOneFound = true;
            return GetStandardRoomID(root, ref grpID, ref getNextOneFound);
        }

        /// <summary>
        /// The flag starts false, so grpID must be the ID of the current room; the walk finds it
        /// and returns the standard room after it.
        /// </summary>
        private bool GetNextStandardRoomID(ref int grpID)
        {
            var root = _estData.RootGroup;
            bool getNextOneFound = false;
            return GetStandardRoomID(root, ref grpID, ref getNextOneFound);
        }

        /// <summary>
        /// Same cursor walk as GetAttachedOtherID, but it matches groups that pass IsStandardRoom.
        /// If an ID appears twice, its first occurrence raises the flag.
        /// </summary>
        private static bool GetStandardRoomID(GroupingDoc grp, ref int grpID, ref bool getNextOneFound)
        {
            if (IsStandardRoom(grp.Type))
            {
                if (getNextOneFound)
                {
                    grpID = grp.ID;
                    return true;
                }
                else
                {
                    if (grp.ID == grpID)
                        getNextOneFound = true;
                }
            }

            GroupingDoc child;

            if (grp.GetFirst(out child))
            {
                do
                {
                    if (GetStandardRoomID(child, ref grpID, ref getNextOneFound))
                        return true;
                }
                while (grp.GetNext(ref child));
            }

            return false;
        }

        /// <summary>
        /// A room whose BASEMENT_ROOM answer is present and nonzero is labelled below grade; a
        /// missing or zero answer gives the above-grade label.
        /// </summary>
        private static string GetGradeRoom(GroupingDoc grp)
        {
            if (GetBasementRoom(grp))
                return RSXVRes.BELOW_GRADE_ROOM;
            else
                return RSXVRes.ABOVE_GRADE_ROOM;
        }

        private static bool GetBasementRoom(GroupingDoc grp)
        {
            bool basement = GetRoomBoolValue(grp, BASEMENT_ROOM);

            return basement;
        }

        /// <summary>
        /// The room's ROOM_QUALITY tag is matched against the tags of the "Q" question section. The
        /// translated description of the match is returned, or empty text when nothing matches.
        /// </summary>
        private string GetRoomQuality(GroupingDoc grp)
        {
            var questTag = GetRoomStringValue(grp, ROOM_QUALITY);

            return GetDescFromQuestTag("Q", questTag);
        }

        /// <summary>
        /// Combines size and quality as "size - quality", for example "Medium - " followed by the
        /// quality text. When no quality tag matches, the text ends in "- ".
        /// </summary>
        private string GetRoomSizeAndQuality(GroupingDoc grp)
        {
            var roomSize = GetRoomSizeString(grp);
            var roomQuality = GetRoomQuality(grp);
            
            return roomSize + " - " + roomQuality;
        }

        /// <summary>
        /// These room readers return 0 when the group has no answer for the token.
        /// </summary>
        private static int GetAttachedRoomTotalSF(GroupingDoc grp)
        {
            int retVal = GetRoomIntValue(grp, TOTAL_SF);
            return retVal;
        }

        private string GetAttachedRoomYearBuilt(GroupingDoc grp)
        {
            string retVal = GetRoomStringValue(grp, YEAR_BUILT);
            return retVal;
        }

        /// <summary>
        /// stopOnFirst100 is true here, so only the description of the first deck flooring item
        /// answered exactly 100 is returned. If no item has 100, the result is empty.
        /// </summary>
        private string GetAttachedRoomDeckFloorCovering(GroupingDoc grp)
        {
            var answer = GetSingleDescriptionFromSections(
                grp, DECK_FLOORING_SECTION, true, ValueType.Number);

            return (answer);
        }

        private string GetAttachedRoomPorchFloorCovering(GroupingDoc grp)
        {
            var answer = GetSingleDescriptionFromSections(
                grp, PATIO_FLOORING_SECTION, true, ValueType.Number);

            return answer;
        }

        private static int GetAttachedRoomCovered(GroupingDoc grp)
        {
            int retVal = GetRoomIntValue(grp, ROOM_COVERED);
            return retVal;
        }

        private static int GetAttachedRoomSeqNum(GroupingDoc grp)
        {
            int retVal = GetRoomIntValue(grp, SEQUENCE_NUM);
            return retVal;
        }

        private static int GetAttachedRoomEnclosed(GroupingDoc grp)
        {
            int retVal = GetRoomIntValue(grp, ROOM_ENCLOSED);
            return retVal;
        }

        /// <summary>
        /// The stored shape tag is turned into display text; unknown tags give empty text.
        /// </summary>
        private string GetAttachedRoomDeckShape(GroupingDoc grp)
        {
            string retVal = GetRoomStringValue(grp, DECK_SHAPE);
            return GetReadableDeckShape(retVal);
        }

        private static int GetAttachedRoomHeight(GroupingDoc grp)
        {
            int retVal = GetRoomIntValue(grp, DECK_HEIGHT);
            return retVal;
        }

        private static int GetAttachedRoomLevels(GroupingDoc grp)
        {
            int retVal = GetRoomIntValue(grp, DECK_LEVELS);
            return retVal;
        }

        /// <summary>
        /// Reads the benches answer directly from the deck features section of this group's vars,
        /// or 0 when absent.
        /// </summary>
        private int GetAttachedRoomBenches(GroupingDoc grp)
        {
            int retVal = GetSingleIntValueFromSection(grp,
                DECK_ROOM_FEATURES_SECTION, BUILT_IN_BENCHES_TAG);
            return retVal;
        }

        /// <summary>
        /// Missing answers count as false, so they display as the "no" value.
        /// </summary>
        private static string GetAttachedRoomHeated(GroupingDoc grp)
        {
            bool heated = GetRoomBoolValue(grp, HEATED);
            return SysString.GetYesNoDisplay(heated);
        }

        /// <summary>
        /// The type's UI name is translated for display; a new GroupingRoutines object is created
        /// on each call.
        /// </summary>
        private string GetAttachedOtherName(GroupingDoc grp)
        {
            GroupingRoutines routines = new GroupingRoutines();

            string retVal = Translate(routines.GetUIName(grp.Type));

            return retVal;
        }

        /// <summary>
        /// Scans the indexed TAG answers of the "Q" question section for the given tag. On a match,
        /// it narrows the filter with that tag pair and reads its DESC. If the DESC is missing,
        /// scanning goes on; empty text means no match.
        /// </summary>
        private string GetReadableBasementQuality(string basementQualityTag)
        {
            var xpVars = _estData.Info.XpertVars;
            var questFilter = GetQuestionSectionFilter("Q");
            var answerPair = new ABPair("TAG", string.Empty);

            // The loop ends when GetIndexedAnswer finds no entry at the current index.
            for (int loop = 0; xpVars.GetIndexedAnswer(questFilter, loop, answerPair); loop++)
            {
                if (answerPair.Answer.GetString() == basementQualityTag)
                {
                    // build a filter for retreiving the answer based on the answer index
                    var descFilter = new ABPairSet(questFilter);
                    descFilter.AddPairToTail(answerPair);

                    var descPair = new ABPair("DESC", 0);

                    if (xpVars.GetAnswer(descFilter, descPair))
                    {
                        return Translate(descPair.Answer.GetString());
                    }
                }
            }
            
            return string.Empty;
        }

        /// <summary>
        /// "R", "L" and "I" map to resource strings; any other tag, including null, returns empty
        /// text.
        /// </summary>
        private static string GetReadableDeckShape(string deckShapeTag)
        {
            switch (deckShapeTag)
            {
                case "R": return RSXVRes.RECTANGLE;
                case "L": return RSXVRes.L_SHAPE;
                case "I": return RSXVRes.IRREGULAR;
            }
            return "";
        }

        /// <summary>
        /// Joins two optional parts with ", " and drops empty or null ones. For example, ("a","b")
        /// gives "a, b", ("", "b") gives "b", and (null, null) gives "".
        /// </summary>
        private static string ConcatenateStrings(string s1, string s2)
        {
            string retVal = "";

            if (!String.IsNullOrEmpty(s1))
            {
                retVal = s1;

                if (!String.IsNullOrEmpty(s2))
                    retVal = retVal + ", " + s2;
            }
            else if (!String.IsNullOrEmpty(s2))
            {
                retVal = s2;
            }

            return retVal;
        }

        /// <summary>
        /// Builds an XVDoc from the estimate on each call and joins each window's description. A ",
        /// " is inserted only once the result already has text.
        /// </summary>
        private string GetWindowDescriptions()
        {
            string retVal = "";
            var xvDoc = XVDoc.NewFromProjDoc(_estData);
            var windowsDoc = xvDoc.XVWindows;
            XVWindowDoc doc;

            if (windowsDoc.Count > 0 && windowsDoc.GetFirst(out doc))
            {
                do
                {
                    if (!string.IsNullOrEmpty(retVal))
                        retVal += ", ";
                    retVal += GetWindowDescription(doc);
                }
                while (windowsDoc.GetNext(ref doc));
            }

            return retVal;
        }

        /// <summary>
        /// A window needs a nonzero count and non-empty Material, Type and Size, or it gives "".
        /// Otherwise the parts are count, material, type text, size and features, joined with
        /// single spaces. For example, count 2 with material "Vinyl", type text "Double hung", size
        /// "Medium" and features "Grids,Screens" gives "2 Vinyl Double hung Medium (WITH Grids,
        /// Screens)", after translation.
        /// </summary>
        private string GetWindowDescription(XVWindowDoc windowDoc)
        {
            // Window type codes in the first two lists suppress the material and the feature
            // parts. The code in the third list suppresses the size part.
            List<string> includeMatlType = new List<string> { "SK", "SS", "SG" },
                includeTypeDesc = new List<string> { "SK", "SS", "SG" },
                excludeSizeType = new List<string> { "B" };

            List<string> descriptionList = new List<string>();
            string retVal = "";

            if (windowDoc.Count == 0 || String.IsNullOrEmpty(windowDoc.Material) ||
                String.IsNullOrEmpty(windowDoc.Type) || String.IsNullOrEmpty(windowDoc.Size))
            {
                return retVal;
            }

            // Add count
            descriptionList.Add(windowDoc.Count.ToString());

            // Add material without type "it just repeats itself" in skylights
            if (!String.IsNullOrEmpty(windowDoc.MaterialDesc) && !includeMatlType.Contains(windowDoc.Type))
            {
                descriptionList.Add(Translate(windowDoc.MaterialDesc));
            }

            // Add window type desc
            if (!String.IsNullOrEmpty(windowDoc.TypeDesc))
            {
                descriptionList.Add(Translate(windowDoc.TypeDesc));
            }

            // Add size when not included in type (skylight)
            if (!String.IsNullOrEmpty(windowDoc.SizeDesc) && !excludeSizeType.Contains(windowDoc.Type))
            {
                descriptionList.Add(Translate(windowDoc.SizeDesc));
            }

            // Add "with" modifier for the features that need it
            if (!String.IsNullOrEmpty(windowDoc.FeatureDescs) && !includeTypeDesc.Contains(windowDoc.Type))
            {
                // Split on a non-empty string yields at least one element, so the count check
                // below holds whenever this branch runs. Elements keep any spaces around the
                // commas and are translated as they are.
                var features = windowDoc.FeatureDescs.Split(',');
                var featuresCount = features.Length;

                if (featuresCount > 0)
                {
                    var withFeatures = "(" + RSXVRes.WITH + " ";

                    for (int i = 0; i < featuresCount; i++)
                    {
                        // The ", " separator goes only before the second and later features.
                        var withCommaDelim = (i > 0) ? ", " : "";

                        withCommaDelim += Translate(features[i]);
                        withFeatures += withCommaDelim;
                    }

                    withFeatures += ")";

                    // Add with features to descriptions list
                    descriptionList.Add(withFeatures);
                }
            }

            // The collected parts are joined with single spaces, in the order they were added.
            foreach (var desc in descriptionList)
            {
                if (!String.IsNullOrEmpty(retVal))
                    retVal += ' ';

                retVal += desc;
            }

            return retVal;
        }

        /// <summary>
        /// Passing a null group reads the valuation root. ValueType.Number formats each positive
        /// item as "value description". Exterior features come first, then doors and windows, then
        /// the individual window descriptions, joined with ", ".
        /// </summary>
        private string GetExteriorFeatures()
        {
            var extFeaturesDesc = GetSingleDescriptionFromSections(null, EXTERIOR_FEATURES_SECTION, false, ValueType.Number);
            var extDoorWindowsDesc = GetSingleDescriptionFromSections(null, EXTERIOR_DOORS_AND_WINDOWS_SECTION, false, ValueType.Number);
            var windowDescriptions = GetWindowDescriptions();
            var retVal = extFeaturesDesc;

            retVal = ConcatenateStrings(retVal, extDoorWindowsDesc);
            retVal = ConcatenateStrings(retVal, windowDescriptions);

            if (String.IsNullOrEmpty(retVal))
            {
                retVal = RSXVRes.NONE;
            }

            return retVal;
        }

        /// <summary>
        /// Interior features, lighting and staircases are read from the valuation root and joined
        /// in that order. NONE is used when all three are empty.
        /// </summary>
        private string GetInteriorFeatures()
        {
            var intFeaturesDesc = GetSingleDescriptionFromSections(null, INTERIOR_FEATURES_SECTION, false, ValueType.Number);
            var lightingDesc = GetSingleDescriptionFromSections(null, LIGHTING_SECTION, false, ValueType.Number);
            var stairCasesDesc = GetSingleDescriptionFromSections(null, STAIRCASES_AND_CONVEYANCES_SECTION, false, ValueType.Number);
            var retVal = intFeaturesDesc;

            retVal = ConcatenateStrings(retVal, lightingDesc);
            retVal = ConcatenateStrings(retVal, stairCasesDesc);

            if (String.IsNullOrEmpty(retVal))
            {
                retVal = RSXVRes.NONE;
            }

            return retVal;
        }

        /// <summary>
        /// Joins additional features with pools and spas, falling back to NONE when both are empty.
        /// </summary>
        private string GetAdditionalFeatures()
        {
            var additionalFeaturesDesc = GetSingleDescriptionFromSections(null, ADDITIONAL_FEATURES_SECTION, false, ValueType.Number);
            var poolsSpasDesc = GetSingleDescriptionFromSections(null, POOLS_AND_SPAS_SECTION, false, ValueType.Number);
            var retVal = additionalFeaturesDesc;

            retVal = ConcatenateStrings(retVal, poolsSpasDesc);

            if (string.IsNullOrEmpty(retVal))
            {
                retVal = RSXVRes.NONE;
            }

            return retVal;
        }

        /// <summary>
        /// Adds the top-level primary occupancy SF to the SF of each secondary occupancy. For
        /// example, a primary of 5000 plus secondaries of 1200 and 800 gives 7000.
        /// </summary>
        private int GetCommercialSF()
        {
            int retVal = 0;

            retVal += GetTopLevelIntValue(PRIMARY_OCCUPANCY_SF);

            var xvDoc = XVDoc.NewFromProjDoc(_estData);
            var secondaryOccDoc = xvDoc.SecondaryOccupancies;
            var tempSecondaryOccDoc = new XVSecondaryOccupancyDoc();
            int count = secondaryOccDoc.GetCount();

            for (int i = 0; i < count; i++)
            {
                // One temporary document is refilled for each index; an index whose Get fails adds
                // nothing.
                if (secondaryOccDoc.Get(i, tempSecondaryOccDoc))
                {
                    retVal += tempSecondaryOccDoc.SF;
                }
            }

            return retVal;
        }

        private int GetPrimaryNoBuiltInSF()
        {
            return GetTopLevelIntValue(PRIMARY_OCCUPANCY_SF);
        }

        /// <summary>
        /// Reads the top-level TOTAL_SF answer, not PRIMARY_OCCUPANCY_SF.
        /// </summary>
        private int GetPrimaryCommercialSF()
        {
            return GetTopLevelIntValue(TOTAL_SF);
        }

        private int GetCommercialProfile()
        {
            int retVal = GetTopLevelIntValue(PROFILE);

            return retVal;
        }

        /// <summary>
        /// Reads the top-level PURPOSE tag and turns it into its description from PURPOSE_SECTION;
        /// empty when unanswered.
        /// </summary>
        private string GetPurpose()
        {
            var purpose = GetSingleDescriptionFromSections(PURPOSE_SECTION, PURPOSE);

            return purpose;
        }

        private int GetPerimeter()
        {
            var perimeter = GetTopLevelIntValue(PERIMETER);

            return perimeter;
        }

        /// <summary>
        /// Percent formatting lists each positive item as "value% description", for example "60% A,
        /// 40% B".
        /// </summary>
        private string GetCommercialConstructionType()
        {
            var retVal = GetSingleDescriptionFromSections(null, TYPE_OF_CONSTRUCTION_SECTION, false, ValueType.Percent);

            return (retVal);
        }

        /// <summary>
        /// The section code is passed as a literal; items are formatted as percentages.
        /// </summary>
        private string GetCommercialFoundation()
        {
            var retVal = GetSingleDescriptionFromSections(null, "F", false, ValueType.Percent);

            return retVal;
        }

        private string GetCommercialExteriorWallSystem()
        {
            var retVal = GetSingleDescriptionFromSections(null, EXTERIOR_WALL_SYSTEM_SECTION, false, ValueType.Percent);

            return retVal;
        }

        private string GetCommercialFloorSystem()
        {
            var retVal = GetSingleDescriptionFromSections(null, FLOOR_SYSTEM_SECTION, false, ValueType.Percent);

            return retVal;
        }

        private string GetCommercialRoofSystem()
        {
            var retVal = GetSingleDescriptionFromSections(null, ROOF_SYSTEM_SECTION, false, ValueType.Percent);

            return retVal;
        }

        private string GetCommercialInteriorWallSystem()
        {
            var retVal = GetSingleDescriptionFromSections(null, INTERIOR_WALL_SYSTEM_SECTION, false, ValueType.Percent);

            return retVal;
        }

        /// <summary>
        /// ValueType.None omits the values, so only the descriptions are listed, separated by ", ".
        /// </summary>
        private string GetCommercialRoofType()
        {
            var retVal = GetSingleDescriptionFromSections(null, ROOF_TYPE_SECTION, false, ValueType.None);
            
            return retVal;
        }

        private string GetCommercialRoofMaterials()
        {
            string retVal = GetSingleDescriptionFromSections(null, "RC", false, ValueType.Percent);

            return retVal;
        }

        private XWDateTime GetDateCalculated()
        {
            var retVal = GetTopLevelDateTimeValue(DATE_CALCULATED);

            return retVal;
        }

        private int GetYearBuilt()
        {
            int retVal = GetTopLevelIntValue(YEAR_BUILT);
            return retVal;
        }

        private string GetManufacturer()
        {
            var retVal = GetTopLevelStringValue(MANUFACTURER);
            return retVal;
        }

        /// <summary>
        /// Returns 0 when the estimate has no FINAL_VAL answer.
        /// </summary>
        public double GetEstimatedReplacementCost()
        {
            double retVal = GetTopLevelDoubleValue(FINAL_VAL);

            return retVal;
        }

        public double GetACVTotal()
        {
            double retVal = GetTopLevelDoubleValue(FINAL_ACV_VAL);
            return retVal;
        }

        /// <summary>
        /// Each ACV flag is read from the XTSettings of a fresh XVDoc built from the estimate.
        /// </summary>
        private bool GetUseCmcACV()
        {
            var xvDoc = XVDoc.NewFromProjDoc(_estData);
            return xvDoc.XTSettings.CmcUseACV;
        }
        private bool GetUseResACV()
        {
            var xvDoc = XVDoc.NewFromProjDoc(_estData);
            return xvDoc.XTSettings.ResUseACV;
        }
        private bool GetUseManACV()
        {
            var xvDoc = XVDoc.NewFromProjDoc(_estData);
            return xvDoc.XTSettings.ManHomeUseACV;
        }
        private bool GetUseCBWIACV()
        {
            var xvDoc = XVDoc.NewFromProjDoc(_estData);
            return xvDoc.XTSettings.CndUseACV;
        }
        private bool GetUseAgrACV()
        {
            var xvDoc = XVDoc.NewFromProjDoc(_estData);
            return xvDoc.XTSettings.AgrUseACV;
        }

        private string GetExteriorWallFinishes()
        {
            string retVal = GetSingleDescriptionFromSections(null, EXTERIOR_WALL_FINISHES_SECTION, false, ValueType.Percent);

            return retVal;
        }



        #endregion


        #region answerSalt



        /// <summary>
        /// The filter path is SOLDEFEN, QUESTIONS, SECTION; the handler pair is set to the head so
        /// lookups start at the SOLDEFEN node.
        /// </summary>
        private static ABPairSet GetQuestionSectionFilter(string ans)
        {
            // Builds a general filter for data that has come from a question in XpertValuation for subs,
            // the SOLDEFEN token is what is used for the token for the filter.

            var filter = new ABPairSet();
            // Path order matters: the SOLDEFEN node, then its QUESTIONS node, then the SECTION
            // entry keyed by the section code.
            filter.AddPairToTail(new ABPair("SOLDEFEN", 0));
            filter.AddPairToTail(new ABPair("QUESTIONS", 0));
            filter.AddPairToTail(new ABPair("SECTION", ans));
            
            filter.HandlerPair = filter.Head;
            return filter;
        }

        /// <summary>
        /// Unlike the question filter, this path has no QUESTIONS level, so it reaches the answered
        /// values of a section rather than its question list.
        /// </summary>
        private static ABPairSet GetSectionFilter(string ans)
        {
            // Builds a general filter for data that 
            // isn't particular to a strictly question answer.

            var filter = new ABPairSet();
            filter.AddPairToTail(new ABPair("SOLDEFEN", 0));
            filter.AddPairToTail(new ABPair("SECTION", ans));

            filter.HandlerPair = filter.Head;
            return filter;
        }

        /// <summary>
        /// Filter for answers held directly under the SOLDEFEN node.
        /// </summary>
        private static ABPairSet GetValuationFilter()
        {
            // Builds a general filter for data that 
            // the question was answered in the valuation root.

            var filter = new ABPairSet();
            filter.AddPairToTail(new ABPair("SOLDEFEN", 0));

            filter.HandlerPair = filter.Head;
            return filter;
        }

        /// <summary>
        /// get a single value out of a section
        /// </summary>
        /// <param name="grp">whose answers we are working with, if null works on valuation root</param>
        /// <param name="section">the section to be worked with</param>
        /// <param name="stopOnFirst100">true to return after first 100% value found, else show all values</param>
        /// <param name="valueType">enum to indicate what the value is, for formatting purposes</param>
        /// <returns></returns>
        private string GetSingleDescriptionFromSections(GroupingDoc grp, string section, bool stopOnFirst100, ValueType valueType)
        {
            // qFilter lists the section's question tags from the estimate's vars. sFilter reads
            // each tag's value from presentXpVars, which is the group's vars or the estimate's
            // when grp is null.
            var qFilter = GetQuestionSectionFilter(section);
            var sFilter = GetSectionFilter(section);
            // NOTE: because we aren't saving the questions at the issue node, we cannot retrieve the XATValue tags
            // from the valuation level without defaulting back up to the value for the xv tag.
            var xpVars = _estData.Info.XpertVars;
            var presentXpVars = grp == null ? _estData.Info.XpertVars : grp.XpertVars;
            string retVal = "";
            var queryResult = new ABPair("TAG", "");

            // Each index yields one TAG entry. Its string is the key under which the answer value
            // is stored in the section.
            for (int section_number = 0; xpVars.GetIndexedAnswer(qFilter, section_number, queryResult); section_number++)
            {
                // A fresh copy of qFilter is made on each pass, so the pair appended below never
                // piles up across iterations.
                var indexedFilter = new ABPairSet(qFilter);
                var answer = queryResult.Answer.GetString();
                var sectionPair = new ABPair(answer, 0);

                if (presentXpVars.GetAnswer(sFilter, sectionPair))
                {
                    // Only integer or double answers are considered; other answer types are
                    // skipped.
                    if (sectionPair.Answer.Answer is Int32 || sectionPair.Answer.Answer is Double)
                    {
                        var val = sectionPair.Answer.GetInt();

                        // Zero and negative values are skipped, so unanswered or cleared items do
                        // not appear.
                        if (val > 0)
                        {
                            var desc = "";
                            
                            // Appending the current TAG pair narrows the filter to that question's
                            // entry, from which DESC is read; the description stays empty when
                            // DESC is missing.
                            indexedFilter.AddPairToTail(queryResult);
                            var descPair = new ABPair("DESC", 0);
                            
                            if (xpVars.GetAnswer(indexedFilter, descPair))
                            {
                                desc = Translate(descPair.Answer.GetString());
                            }

                            // In this mode nothing accumulates. The first description with a value
                            // of exactly 100 is returned, and otherwise "" comes back after the
                            // loop. For example, values 60 and 40 give "".
                            if (stopOnFirst100)
                            {
                                if (val == 100)
                                    return desc;
                            }
                            else
                            {
                                // Items are separated by ", ". For example, values 2 and 1 with
                                // ValueType.Number give "2 A, 1 B".
                                if (retVal.Length > 0)
                                    retVal += ", ";

                                if (valueType == ValueType.Percent)
                                {
                                    retVal = retVal + val + "% " + desc;
                                }
                                else if (valueType == ValueType.Number)
                                {
                                    retVal = retVal + val + " " + desc;
                                }
                                else
                                {
                                    retVal = retVal + desc;
                                }
                            }
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Reads the top-level answer for the question token and maps it to the matching
        /// description in the section; an unanswered question gives "".
        /// </summary>
        private string GetSingleDescriptionFromSections(string section, string question)
        {
            string retVal = GetTopLevelStringValue(question);

            if (retVal.Length == 0)
                return retVal;

            retVal = GetDescFromQuestTag(section, retVal);
            return retVal;
        }

        /// <summary>
        /// Returns the translated DESC of the first TAG in the section equal to answer. If that
        /// DESC is missing, scanning goes on, and "" comes back when no entry matches.
        /// </summary>
        private string GetDescFromQuestTag(string section, string answer)
        {
            var qFilter = GetQuestionSectionFilter(section);
            var xpVars = _estData.Info.XpertVars;
            var queryResult = new ABPair("TAG", "");

            for (int section_number = 0; xpVars.GetIndexedAnswer(qFilter, section_number, queryResult); section_number++)
            {
                var indexedFilter = new ABPairSet(qFilter);
                var currAnswer = queryResult.Answer.GetString();

                if (currAnswer == answer)
                {
                    indexedFilter.AddPairToTail(queryResult);
                    var descPair = new ABPair("DESC", 0);

                    if (xpVars.GetAnswer(indexedFilter, descPair))
                    {
                        return Translate(descPair.Answer.GetString());
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Reads one value directly by token under the section, with no question list; this uses
        /// the group's vars or the estimate's for null. Returns 0 when absent.
        /// </summary>
        private int GetSingleIntValueFromSection(GroupingDoc grp, string section, string quest)
        {
            var sFilter = GetSectionFilter(section);
            // NOTE: because we aren't saving the questions at the issue node, we cannot retrieve the XATValue tags
            // from the valuation level without defaulting back up to the value for the xv tag.
            var presentXpVars = grp == null ? _estData.Info.XpertVars : grp.XpertVars;
            var sectionPair = new ABPair(quest, 0);

            if (presentXpVars.GetAnswer(sFilter, sectionPair))
            {
                return sectionPair.Answer.GetInt();
            }

            return 0;
        }


        /// <summary>
        /// The top-level readers all query the estimate's vars at the SOLDEFEN node. When the token
        /// is missing they fall back to "", 0, 0 or a new XWDateTime.
        /// </summary>
        private string GetTopLevelStringValue(string token)
        {
            var xpVars = _estData.Info.XpertVars;
            var filter = GetValuationFilter();
            var answerPair = new ABPair(token, 0);

            if (xpVars.GetAnswer(filter, answerPair))
            {
                return Translate(answerPair.Answer.GetString());
            }

            return "";
        }
        private int GetTopLevelIntValue(string token)
        {
            var xpVars = _estData.Info.XpertVars;
            var filter = GetValuationFilter();
            var answerPair = new ABPair(token, 0);

            if (xpVars.GetAnswer(filter, answerPair))
            {
                return answerPair.Answer.GetInt();
            }

            return 0;
        }
        private double GetTopLevelDoubleValue(string token)
        {
            var xpVars = _estData.Info.XpertVars;
            var filter = GetValuationFilter();
            var answerPair = new ABPair(token, 0);

            if (xpVars.GetAnswer(filter, answerPair))
            {
                return answerPair.Answer.GetDouble();
            }

            return 0;
        }
        private XWDateTime GetTopLevelDateTimeValue(string token)
        {
            var xpVars = _estData.Info.XpertVars;
            var filter = GetValuationFilter();
            var answerPair = new ABPair(token, 0);

            if (xpVars.GetAnswer(filter, answerPair))
            {
                var date = answerPair.Answer.GetXWDate();
                return date;
            }

            return new XWDateTime();
        }

        /// <summary>
        /// The room readers query grp.XpertVars at its SOLDEFEN node, so grp must not be null.
        /// </summary>
        private string GetRoomStringValue(GroupingDoc grp, string token)
        {
            // note, this is at a subs xacvals root, not group root!
            var xpVars = grp.XpertVars;
            var filter = GetValuationFilter();
            var answerPair = new ABPair(token, 0);

            if (xpVars.GetAnswer(filter, answerPair))
            {
                return Translate(answerPair.Answer.GetString());
            }

            return "";
        }

        private static int GetRoomIntValue(GroupingDoc grp, string token)
        {
            // note, this is at a subs xacvals root, not group root!
            var xpVars = grp.XpertVars;
            var filter = GetValuationFilter();
            var answerPair = new ABPair(token, 0);

            if (xpVars.GetAnswer(filter, answerPair))
            {
                return answerPair.Answer.GetInt();
            }

            return 0;
        }

        /// <summary>
        /// Reports true only when the answer exists and its integer value is nonzero.
        /// </summary>
        private static bool GetRoomBoolValue(GroupingDoc grp, string token)
        {
            // note, this is at a subs xacvals root, not group root!
            var xpVars = grp.XpertVars;
            var filter = GetValuationFilter();
            var answerPair = new ABPair(token, 0);
            var retVal = xpVars.GetAnswer(filter, answerPair);

            return (retVal && answerPair.Answer.GetInt() != 0);
        }

        /// <summary>
        /// sizes[0..3] count small, medium, large and extra-large rooms, the same indexes
        /// GetRoomSize returns. The output lists the largest first and skips zero counts. For
        /// example, {2,0,1,0} gives "1 - LARGE, 2 - SMALL".
        /// </summary>
        private string GetRoomCountAndSizes(GroupingType grpType)
        {
            int[] sizes = new int[4] {0,0,0,0};
            var root = _estData.RootGroup;

            GetRoomCountAndSizes(grpType, root, ref sizes);

            string roomCount = "";

            if (sizes[3] > 0)
                roomCount = sizes[3] + " - " + RSXVRes.EXTRA_LARGE;

            if (sizes[2] > 0)
            {
                if (roomCount.Length > 0)
                    roomCount += ", ";

                roomCount = roomCount + sizes[2] + " - " + RSXVRes.LARGE;
            }

            if (sizes[1] > 0)
            {
                if (roomCount.Length > 0)
                    roomCount += ", ";

                roomCount = roomCount + sizes[1] + " - " + RSXVRes.MEDIUM;
            }
            
            if (sizes[0] > 0)
            {
                if (roomCount.Length > 0)
                    roomCount = roomCount + ", ";

                roomCount = roomCount + sizes[0] + " - " + RSXVRes.SMALL;
            }            

            return roomCount;
        }
        #endregion

        // custom functions for BlueBook
        private int GetRoomSize(GroupingDoc grp)
        {
            // A missing ROOM_SIZE or an unrecognised tag yields 0, the same index as small.
            string sOccRoomSize = GetRoomStringValue(grp, ROOM_SIZE);

            switch (sOccRoomSize)
            {
                case "S": return 0;
                case "M": return 1;
                case "L": return 2;
                case RS_XLARGE_TOKEN: return 3;              
            }
            return 0;
        }

        /// <summary>
        /// Four bath types get fixed bath labels, and other bath types fall through to "". Non-bath
        /// rooms map the 0–3 index from GetRoomSize to a size label.
        /// </summary>
        private string GetRoomSizeString(GroupingDoc grp)
        {
            var type = grp.Type;

            if (GroupingRoutines.IsBathType(type))
            {
                // Bath special cases
                switch (type)
                {
                    case GroupingType.BathHalf:
                        return RSXVRes._1_2_BATH;

                    case GroupingType.Bath3Q:
                        return RSXVRes._3_4_BATH;

                    case GroupingType.BathFull:
                        return RSXVRes.FULL_BATH;

                    case GroupingType.Bath_1_5:
                        return RSXVRes._1DOT5_BATH;
                }
            }
            else
            {
                int val = GetRoomSize(grp);

                switch (val)
                {
                    case 0: return RSXVRes.SMALL;
                    case 1: return RSXVRes.MEDIUM;
                    case 2: return RSXVRes.LARGE;
                    case 3: return RSXVRes.EXTRA_LARGE;
                }
            }

            return "";
        }
	}
}
