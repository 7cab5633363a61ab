/*
 * Builds the symbol tree that feeds the residential price calculation, and answers the variable
 * tests that decide which price-list items apply to the structure and its rooms.
 * GetCalculationInputData seeds the tree with the project's variables. It then works through one
 * room category after another, narrowing one shared rooms document, re-marking it and rebuilding
 * one shared MultiRoomInfoArray before reading that category's question sections. TestStructVar
 * and TestRoomVar dispatch on a variable code and its expression, handle the codes they know, and
 * pass all others to the base class. ProcessCalcModifier rewrites an item's Calc string for
 * YR_CALC year-window modifiers, using the same two year modes as the Y variable.
 */
using System;
using Core.Data;
using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Busi;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;

namespace XV
{
    public partial class XVDataRes : XVData
    {
        #region Overrides-CalculationInputData
        /// <summary>
        /// Each pass runs in the same order: filter rooms, MarkAll, FillMRIArray, then read the
        /// sections. That way FillInputDataFromMRIArray only sees rooms of the category whose
        /// sections it is reading. Swapping or dropping a MarkAll or FillMRIArray call would let a
        /// category's sections be filled from the previous category's rooms.
        /// </summary>
        public override void GetCalculationInputData(ABSymbolTree3Doc pInputData)
        {
            // Emptying first keeps values from an earlier call off this tree. The project's
            // XpertVars are then assigned as the starting content, so room-derived entries are
            // added on top of them.
            pInputData.Empty();
            pInputData.Assign(((ProjectDoc)EstData).Info.XpertVars);

            // Base 
            XVRoomsDoc rooms = new XVRoomsDoc(XVRooms);
            // The base pass covers the main living area only. Attached structures and garages are
            // taken out here because later passes read them under their own section sets.
            rooms.ExcludeAttachedAndGarages();

            // One marks object and, a few lines down, one MultiRoomInfoArray serve every pass.
            // Before each group of sections is read they are re-marked and refilled, so they must
            // not be read between a filter change and the refill.
            GroupMarks marks = new GroupMarks();

            rooms.MarkAll(marks);

            // First get the info on the general structure.
            MultiRoomInfoArray mriArray = new MultiRoomInfoArray();
            // Gathers the structural info for the current room subset. All the
            // FillInputDataFromMRIArray calls that follow read from this array until it is
            // refilled.
            FillMRIArray(mriArray, rooms, marks);

            // The five general sections (walls, interior finish, ceiling, floor, features) are all
            // read from the same array state built for the main living area.
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.WallMaterial);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.InteriorWallFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.CeilingFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.FloorCovering);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.RoomFeatures);

            // Kitchen and Bath.
            rooms.IncludeOnlyKitchensAndBathrooms();
            // Marks must be rebuilt after every filter change, because the marks from the previous
            // pass describe a different room subset.
            rooms.MarkAll(marks);

            FillMRIArray(mriArray, rooms, marks);

            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.KitchenAppliances);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.BathroomFeatures);

            // Countertop and cabinet sections are read from the kitchen-and-bath array state,
            // together with appliances and bathroom features.
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.CounterVanityTops);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.CabinetVanityFeatures);
            
            // From here on, each pass keeps only one GroupingType. It follows the same filter,
            // mark, fill pattern and then reads that type's own section set.
            rooms.IncludeOnlyType(GroupingType.AttachedStruct);
            rooms.MarkAll(marks);
            FillMRIArray(mriArray, rooms, marks);

            // Seven sections are read for attached structures, more than for the other outdoor
            // types, because exterior wall type is read here as well.
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.AttachedWallMaterial);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.AttachedInteriorWallFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.AttachedCeilingFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.AttachedFloorCovering);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.AttachedExteriorWallFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.AttachedRoofCovering);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.AttachedExteriorWallType);

            rooms.IncludeOnlyType(GroupingType.Deck);
            rooms.MarkAll(marks);
            FillMRIArray(mriArray, rooms, marks);

            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.DeckCeilingFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.DeckExteriorWallFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.DeckFloorCovering);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.DeckInteriorWallFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.DeckRoofCovering);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.DeckWallMaterials);

            rooms.IncludeOnlyType(GroupingType.Garage);
            rooms.MarkAll(marks);
            FillMRIArray(mriArray, rooms, marks);

            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.GarageCeilingFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.GarageExteriorWallFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.GarageFloorCovering);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.GarageInteriorWallFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.GarageRoofCovering);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.GarageWallMaterial);

            rooms.IncludeOnlyType(GroupingType.Porch);
            rooms.MarkAll(marks);
            FillMRIArray(mriArray, rooms, marks);

            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.PorchCeilingFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.PorchExteriorWallFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.PorchFloorCovering);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.PorchInteriorWallFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.PorchRoofCovering);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.PorchWallMaterial);

            rooms.IncludeOnlyType(GroupingType.Carport);
            rooms.MarkAll(marks);
            FillMRIArray(mriArray, rooms, marks);

            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.CarportCeilingFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.CarportExteriorWallFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.CarportFloorCovering);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.CarportInteriorWallFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.CarportRoofCovering);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.CarportWallMaterial);
            // Carports read one extra section, storage, beyond the six shared with the other
            // covered outdoor types.
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.CarportStorage);

            rooms.IncludeOnlyType(GroupingType.Sunroom);
            rooms.MarkAll(marks);
            FillMRIArray(mriArray, rooms, marks);

            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.SunroomCeilingFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.SunroomExeriorWallFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.SunroomFloorCovering);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.SunroomInteriorWallFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.SunroomRoofCovering);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.SunroomWallMaterial);
            
            rooms.IncludeOnlyType(GroupingType.Greenhouse);
            rooms.MarkAll(marks);
            FillMRIArray(mriArray, rooms, marks);

            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.GreenhouseCeilingFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.GreenhouseExteriorWallFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.GreenhouseFloorCovering);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.GreenhouseInteriorWallFinish);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.GreenhouseRoofCovering);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.GreenhouseWallMaterial);

            rooms.IncludeOnlyType(GroupingType.ScreenedLanai);
            rooms.MarkAll(marks);
            FillMRIArray(mriArray, rooms, marks);

            // Screened lanais contribute only a quality section.
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.LanaiQuality);

            rooms.IncludeOnlyType(GroupingType.SportCourt);
            rooms.MarkAll(marks);
            FillMRIArray(mriArray, rooms, marks);

            // Sport courts contribute only their room-features section.
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.SportCourtRoomFeatures);

            rooms.IncludeOnlyType(GroupingType.InGroundPool);
            rooms.MarkAll(marks);
            FillMRIArray(mriArray, rooms, marks);

            // In-ground pools contribute only their material section.
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.PoolMaterial);

            rooms.IncludeOnlyType(GroupingType.AttachedKitchen);
            rooms.MarkAll(marks);
            FillMRIArray(mriArray, rooms, marks);

            // This is the last pass. The local rooms document is left filtered to attached
            // kitchens, but it was created in this method and is not used after it returns.
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.OutdoorCountertopMaterial);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.OutdoorAppliances);
            FillInputDataFromMRIArray(pInputData, mriArray, ResQuestSection.OutdoorFloorCovering);
        }
        #endregion
        #region Protected-Methods-Vars
        /// <summary>
        /// Handles the expression "ALL" by forcing trueValue to true. Any other expression looks up
        /// the answer recorded for that question section and expression, and ORs in whether it is
        /// positive. Both paths return true, so callers treat the variable as handled. expr is
        /// passed by ref but not changed here.
        /// </summary>
        private bool GetExpressionIsValid(ResQuestSection section, ref bool trueValue, ref string expr)
        {
            if (expr == "ALL")
            {
                trueValue = true;
                return true;
            }

            // The section enum is turned into its tag before the lookup. A value of 0 or below
            // leaves trueValue as it was rather than clearing it.
            double val = GetValueForQuestionSectionAndExpression(GetQuestionSectionTag((int)section), expr);
            trueValue = trueValue | (val > 0);
            return true;
        }

        /// <summary>
        /// The first character of var picks a case, and the exact name is then compared inside it.
        /// A recognised name returns true when handled, or false after reporting an unknown
        /// expression. Unrecognised names, and handled names whose guards fail, break out and reach
        /// the base class. trueValue is only ever OR-ed, so several matching expressions
        /// accumulate. percentage is only ever added to, with isPercentage set so the caller knows
        /// a percentage was produced.
        /// </summary>
        protected override bool TestStructVar(string var, string expr, ref bool isPercentage, ref double percentage, ref bool trueValue, ref bool inLatestYear, ref bool isInclude)
        {
            // Look at the data that has been loaded at this point and test the condition represented by var and expr. 
            switch (var[0]) 
            {
                case 'A':
                    {
                        // APH sets trueValue when the average post height lies inside the parsed
                        // range, bounds included. For example, if the range parses to low 8 and
                        // high 10, a height of 9 or 10 passes and 11 does not. An out-of-range
                        // height leaves trueValue unchanged.
                        if (var == "APH")
                        {
                            // expr can contain a range of values.
                            int high;
                            int low;
                            int pos = 0;

                            ParseIntegerRange(out low, out high, ref pos, ref expr);

                            if (AvgHeightOfPosts >= low && AvgHeightOfPosts <= high)
                            {
                                trueValue = true;
                            }

                            return true;
                        }
                    }
                    break;

                case 'C':
                    {
                        if (var == "CDQ")
                        {
                            // For residential data CDQ is always true whatever the expression.
                            // Only the non-residential path checks the condo inclusion flags.
                            if (IsResidential)
                            {
                                trueValue = true;
                            }
                            else
                            {
                                // Dispatches on the expression's first letter, then requires an
                                // exact match. A code such as "AX" enters case 'A', fails the
                                // comparison and shows the unknown-value error. The method then
                                // returns false.
                                switch (expr[0])
                                {
                                    case 'A':
                                        if (expr == "A")
                                        {
                                            trueValue = trueValue | this.CondoIncludesAppliances;
                                        }
                                        else
                                        {
                                            OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER(expr, var));
                                            return false;
                                        }
                                        break;

                                    case 'C':
                                        if (expr == "CCT")
                                        {
                                            trueValue = trueValue | this.CondoIncludesCabinetsAndCountertops;
                                        }
                                        else
                                        {
                                            OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER(expr, var));
                                            return false;
                                        }
                                        break;

                                    case 'E':
                                        if (expr == "ED")
                                        {
                                            trueValue = trueValue | this.CondoIncludesExteriorDoors;
                                        }
                                        else if (expr == "ER")
                                        {
                                            trueValue = trueValue | this.CondoIncludesElectricalRoughIn;
                                        }
                                        else
                                        {
                                            OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER(expr, var));
                                            return false;
                                        }
                                        break;

                                    case 'G':
                                        if (expr == "GF")
                                        {
                                            trueValue = trueValue | this.CondoIncludesGarageFinishes;
                                        }
                                        else
                                        {
                                            OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER(expr, var));
                                            return false;
                                        }
                                        break;

                                    case 'H':
                                        if (expr == "HR")
                                        {
                                            trueValue = trueValue | this.CondoIncludesHeatingRoughIn;
                                        }
                                        else
                                        {
                                            OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER(expr, var));
                                            return false;
                                        }
                                        break;

                                    case 'I':
                                        // Two codes, ID and IT, both map to the interior doors and
                                        // molding flag.
                                        if (expr == "ID" || expr == "IT")
                                        {
                                            trueValue = trueValue | this.CondoIncludesInteriorDoorsAndMolding;
                                        }
                                        else if (expr == "IWM")
                                        {
                                            trueValue = trueValue | this.CondoIncludesInteriorWallMaterials;
                                        }
                                        else
                                        {
                                            OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER(expr, var));
                                            return false;
                                        }
                                        break;

                                    case 'L':
                                        if (expr == "LF")
                                        {
                                            trueValue = trueValue | this.CondoIncludesLightFixtures;
                                        }
                                        else
                                        {
                                            OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER(expr, var));
                                            return false;
                                        }
                                        break;

                                    case 'O':
                                        if (expr == "OAS")
                                        {
                                            trueValue = trueValue | this.CondoIncludesOtherAttachedStructures;
                                        }
                                        else
                                        {
                                            OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER(expr, var));
                                            return false;
                                        }
                                        break;

                                    case 'P':
                                        if (expr == "PF")
                                        {
                                            trueValue = trueValue | this.CondoIncludesPlumbingFixtures;
                                        }
                                        else if (expr == "PR")
                                        {
                                            trueValue = trueValue | this.CondoIncludesPlumbingRoughIn;
                                        }
                                        else
                                        {
                                            OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER(expr, var));
                                            return false;
                                        }
                                        break;

                                    case 'W':
                                        if (expr == "W")
                                        {
                                            trueValue = trueValue | this.CondoIncludesWindows;
                                        }
                                        else
                                        {
                                            OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER(expr, var));
                                            return false;
                                        }
                                        break;

                                    // An expression starting with any letter not listed is
                                    // reported and rejected in the same way as a bad code inside a
                                    // listed letter.
                                    default:
                                        OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER(expr, var));
                                        return false;
                                }
                            }

                            return true;
                        }
                    }
                    break;

                case 'D':
                    {
                        // DEMO compares the expression with TRUE or FALSE and ORs in the
                        // debris-removal setting or its negation. Any other expression changes
                        // nothing but still returns true, so it is not reported.
                        if (String.Equals(var, "DEMO"))
                        {
                            if (String.Equals(expr, "TRUE"))
                            {
                                trueValue = trueValue | this.Settings.ResIncludeDebrisRemoval;
                            }
                            else if (String.Equals(expr, "FALSE"))
                            {
                                trueValue = trueValue | !this.Settings.ResIncludeDebrisRemoval;
                            }

                            return true;
                        }
                    }
                    break;

                case 'E':
                    {
                        if (var == "EX")
                        {
                            // Only FND and UF are accepted. Each returns at once with its setting
                            // OR-ed in, so the error path below is reached only for other
                            // expressions.
                            switch (expr)
                            {
                                case "FND":
                                    trueValue = trueValue | this.Settings.ResIncludeFoundationValue;
                                    return true;

                                case "UF":
                                    trueValue = trueValue | this.Settings.ResIncludeUndergroundFootingsValue;
                                    return true;
                            }

                            // The error box is skipped for EldaVio builds. The message is still
                            // logged, and false is returned in both cases.
                            if (!BuildType.IsEldaVio)
                            {
                                this.OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER(expr, var));
                            }

                            LogCalcResult(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER(expr, var));

                            return false;
                        }
                    }
                    break;

                case 'F':
                    {
                        if (var == "F")
                        {
                            // F and FM are percentage variables. The helper's result is added to
                            // any percentage already gathered from earlier expressions on the same
                            // item, and trueValue is not touched.
                            isPercentage = true;
                            percentage += GetPercentFoundConstr(expr);

                            return true;
                        }
                        else if (var == "FM")
                        {
                            isPercentage = true;
                            percentage += GetPercentFoundWallMat(expr);
                            return true;
                        }
                    }
                    break;

                case 'H':
                    {
                        if (var == "HCP")
                        {
                            // If GetExpressionIsValid returned false, control would fall through
                            // to the base class. Since it returns true in both of its paths, HCP
                            // and HH are always handled here.
                            if (GetExpressionIsValid(ResQuestSection.HandicapAccess, ref trueValue, ref expr))
                            {
                                return true;
                            }
                        }
                        else if (var == "HIST")
                        {
                            // HIST follows the same TRUE/FALSE pattern as DEMO. An unrecognised
                            // expression is accepted silently and leaves trueValue unchanged.
                            bool hist = this.IsHistoricalHome;

                            if (String.Equals(expr, "TRUE"))
                            {
                                trueValue = trueValue | hist;
                            }
                            else if (String.Equals(expr, "FALSE"))
                            {
                                trueValue = trueValue | !hist;
                            }

                            return true;
                        }
                        else if (var == "HH")
                        {
                            if (GetExpressionIsValid(ResQuestSection.HistoricHomes, ref trueValue, ref expr))
                            {
                                return true;
                            }
                        }
                    }
                    break;

                case 'M':
                    {
                        if (var == "M")
                        {
                            // M is only handled for the main structure. With an auxiliary
                            // structure set, it falls through to the base class. S contributes
                            // nothing and L forces true.
                            if (this.AuxiliaryStructure == null)
                            {
                                if (expr == "S")
                                {
                                    trueValue = trueValue | false;
                                }
                                else if (expr == "L")
                                {
                                    trueValue = trueValue | true;
                                }
                                else
                                {
                                    // Invalid expression.
                                    OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER(expr, var));
                                    return false;
                                }

                                return true;
                            }
                        }
                    }
                    break;

                case 'O':
                    // The O case compares var with two tag constants in turn. Both use the
                    // TRUE/FALSE pattern and silently accept any other expression.
                    if (var == TAG_OLD_HOME_HAS_HARDWOOD)
                    {
                        bool b = OldHomeHasHardwood;

                        if (expr == "TRUE")
                        {
                            trueValue = trueValue | b;
                        }
                        else if (expr == "FALSE")
                        {
                            trueValue = trueValue | !b;
                        }

                        return true;
                    }
                    if (var == TAG_OLD_HOME_HAS_WOOD_SIDING)
                    {
                        bool b = OldHomeHasWoodSiding;

                        if (expr == "TRUE")
                        {
                            trueValue = trueValue | b;
                        }
                        else if (expr == "FALSE")
                        {
                            trueValue = trueValue | !b;
                        }

                        return true;
                    }
                    break;

                case 'P':
                    {
                        if (var == "P")
                        {
                            isPercentage = true;
                            // P adds the structure-type percentage for the expression, in the same
                            // way as F.
                            percentage += this.GetPercentStructType(expr);

                            return true;
                        }
                        else if (var == "PU")
                        {
                            // We can match this exact value.
                            trueValue = trueValue | (StructPurpose == expr);
                            return true;
                        }
                    }
                    break;

                case 'Q':
                    {
                        if (var == "Q")
                        {
                            // Q is accepted but never makes an item true on its own.
                            trueValue = trueValue | false;
                            return true;
                        }
                        else if (var == "QP")
                        {
                            // expr can contain a range of values.
                            int high;
                            int low;
                            int pos = 0;

                            ParseIntegerRange(out low, out high, ref pos, ref expr);

                            // QualityPoints is a double compared with integer bounds. With low 3
                            // and high 5, a value of 5.5 fails and 4.2 passes.
                            double val = this.QualityPoints;
                            trueValue = trueValue | (val >= low && val <= high);

                            return true;
                        }
                    }
                    break;
                case 'R':
                    {
                        if (var == "RO")
                        {
                            trueValue = trueValue | (RoofType == expr);
                            return true;
                        }
                    }
                    break;
                case 'S':
                    {
                        if (var == "S")
                        {
                            // S, SF and SH apply only when there is no auxiliary structure.
                            // Otherwise they break to the base class. SA and SL are handled in
                            // either case.
                            if (this.AuxiliaryStructure == null)
                            {
                                trueValue = trueValue | (StructStyle == expr);
                                return true;
                            }
                        }
                        else if (var == "SA")
                        {
                            trueValue = trueValue | (SiteAccess == expr);
                            return true;
                        }
                        else if (var == "SF")
                        {
                            if (this.AuxiliaryStructure == null)
                            {
                                // expr can contain a range of values.
                                int high;
                                int low;
                                int pos = 0;

                                ParseIntegerRange(out low, out high, ref pos, ref expr);

                                // Square footage is compared with both bounds included. With low
                                // 1000 and high 2000, exactly 2000 passes.
                                trueValue = trueValue | (this.UserDefinedTotalSF >= low && this.UserDefinedTotalSF <= high);

                                return true;
                            }
                        }
                        else if (var == "SH")
                        {
                            if (this.AuxiliaryStructure == null)
                            {
                                trueValue = trueValue | (FoundShape == expr);

                                return true;
                            }
                        }
                        else if (var == "SL")
                        {
                            trueValue = trueValue | (this.GetSlope() == expr);
                            return true;
                        }
                    }
                    break;

                case 'T':
                    {
                        if (var == "TBSF")
                        {
                            // expr can contain a range of values.
                            int high;
                            int low;
                            int pos = 0;

                            ParseIntegerRange(out low, out high, ref pos, ref expr);

                            // TBSF compares total basement square footage with the parsed range,
                            // both bounds included.
                            trueValue = trueValue | (this.TotalBasementSF >= low && this.TotalBasementSF <= high);

                            return true;
                        }
                    }
                    break;

                case 'W':
                    {
                        if (var == "WO")
                        {
                            // Unlike HIST or DEMO, WO rejects any expression other than TRUE or
                            // FALSE with an error and returns false.
                            bool b = this.WalkoutNoSlope;

                            if (expr == "TRUE")
                            {
                                trueValue = trueValue | b;
                            }
                            else if (expr == "FALSE")
                            {
                                trueValue = trueValue | !b;
                            }
                            else
                            {
                                // Invalid expression.
                                OnShowErrorBox(XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER(expr, var));
                                return false;
                            }

                            return true;
                        }
                        else if (var == "WNM")
                        {
                            // When this object has no windows document of its own, the one on
                            // NewXVDoc is used. The same fallback is repeated for each window
                            // variable below.
                            XVWindowsDoc doc = this.Windows == null ? this.NewXVDoc.XVWindows : this.Windows;
                            bool materialExists = doc.WindowMaterialExists(expr);
                            trueValue = trueValue | materialExists;
                            return true;
                        }
                        else if (var == "WT")
                        {
                            XVWindowsDoc doc = this.Windows == null ? this.NewXVDoc.XVWindows : this.Windows;
                            bool typeExists = doc.WindowTypeExists(expr);
                            trueValue = trueValue | typeExists;
                            return true;
                        }
                        else if (var == "WS")
                        {
                            XVWindowsDoc doc = this.Windows == null ? this.NewXVDoc.XVWindows : this.Windows;
                            bool sizeExists = doc.WindowSizeExists(expr);
                            trueValue = trueValue | sizeExists;
                            return true;
                        }
                        else if (var == TYPE_CONSTRUCTION_TAG_WOOD_FRAME)
                        {
                            // This branch is entered when var equals the
                            // TYPE_CONSTRUCTION_TAG_WOOD_FRAME constant, and it checks whether the
                            // window feature named by expr exists.
                            XVWindowsDoc doc = this.Windows == null ? this.NewXVDoc.XVWindows : this.Windows;
                            bool featureExists = doc.WindowFeatureExists(expr);
                            trueValue = trueValue | featureExists;
                            return true;
                        }
                    }
                    break;

                case 'Y':
                    {
                        if (var == "Y")
                        {
                            int high;
                            int low;
                            double percentage2 = 0.0;
                            int pos = 0;

                            // Y has two modes. For residential data without old-home assumptions,
                            // percentage2 is 100 when the current year lies within the range and 0
                            // otherwise, and inLatestYear is not set. In the other mode the share
                            // of applicable years is derived from YearBuilt and
                            // UserDefinedTotalSF, and inLatestYear is computed as well.
                            ParseIntegerRange(out low, out high, ref pos, ref expr);

                            if (IsResidential && !Settings.ResUseOldHomeAssumptions)
                            {
                                // Y(x..y)
                                // True if the current year falls within x-y range, false otherwise
                                XWDateTime today = new XWDateTime(true);
                                int curYear = today.Year;
                                if (curYear >= low && curYear <= high)
                                {
                                    percentage2 = 100.0;
                                }
                            }
                            else
                            {
                                percentage2 = GetPercentageOfYearsThatApply(low, high, YearBuilt, UserDefinedTotalSF);
                                inLatestYear = GetInLatestYear(high, YearBuilt, UserDefinedTotalSF);
                            }

                            isPercentage = true;
                            // The 0–100 value is added to the running percentage. Several Y
                            // expressions on one item therefore sum.
                            percentage += percentage2;

                            return true;
                        }
                    }
                    break;
            }

            // Every variable not handled above, including handled names whose guards failed, is
            // resolved by the base class.
            return base.TestStructVar(var, expr, ref isPercentage, ref percentage, ref trueValue, ref inLatestYear, ref isInclude);
        }

        /// <summary>
        /// The shared residential/manufactured-housing test always runs first and writes result
        /// through its out parameter. If it reports the variable as residential-specific, its
        /// return value is final. Otherwise RS is handled here, and anything else goes to the base
        /// class.
        /// </summary>
        protected override bool TestRoomVar([NotNull] XVRoomDoc pRoom, int roomSize, string var, ref string expr, ref bool result)
        {
            bool isResidentialSpecific;
            bool ret = TestRoomVarSharedResidentialAndMH(pRoom, roomSize, var, ref expr, out result, out isResidentialSpecific);

            if (isResidentialSpecific)
            {
                return ret;
            }

            switch (var)
            {
                case "RS":
                    {
                        GroupingType t = pRoom.Type;
                        int rs = roomSize;

                        // For these outdoor and attached types the passed roomSize is ignored. The
                        // size index is recomputed from the room's total square footage using the
                        // four-entry size table for its type.
                        if (t == GroupingType.Deck ||
                            t == GroupingType.Porch ||
                            t == GroupingType.Sunroom ||
                            t == GroupingType.Greenhouse ||
                            t == GroupingType.ScreenedLanai ||
                            t == GroupingType.InGroundPool ||
                            t == GroupingType.AttachedKitchen)
                        {
                            // Select the correct room size.
                            int totalSF = pRoom.TotalSF;
                            // Takes the first index whose threshold is at least totalSF, and index
                            // 3 catches anything larger. With thresholds 100, 200, 300, 400, a 250
                            // sq ft room gives 2 and a 500 sq ft room gives 3.
                            for (int i = 0; i < 4; ++i)
                            {
                                if (totalSF <= XVData.xvRoomSizes[(int)t].size[i].SF || i == 3)
                                {
                                    rs = i;
                                    break;
                                }
                            }
                        }

                        // An rs of -1 never matches. A match sets result to true. A non-match
                        // leaves result as the shared test left it, and RS still returns true as
                        // handled.
                        if (rs != -1 && expr == pRoom.RoomSizeValues.GetTag(rs))
                        {
                            result = true;
                        }

                        return true;
                    }
            }

            return base.TestRoomVar(pRoom, roomSize, var, ref expr, ref result);
        }

        protected override bool ProcessCalcModifier(PLItem item, string var, string value, bool isDebug)
        {
            // YR_CALC(x..y)*param1      ; param1 = 0..1
            // YR_CALC(x..y)+param1      ; param1 = 0..100
            if (var.StartsWith("YR_CALC", StringComparison.Ordinal))
            {
                // The last character of var picks the operation: '*' multiplies by value, and
                // anything else adds value.
                bool multi = var[var.Length - 1] == '*';

                int indToStart = var.IndexOf('(');
                int indToEnd = var.IndexOf(')');
                // Returns false as not handled when the parentheses are missing or out of order.
                // In that case the base class is not consulted.
                if (indToStart == -1 || indToEnd == -1 || indToStart > indToEnd)
                {
                    return false;
                }

                // Takes the text between the parentheses. For "YR_CALC(5..10)*" this gives
                // "5..10", which ParseIntegerRange then splits into low and high.
                string str = var.Substring(indToStart + 1, indToEnd - indToStart - 1);
                int high;
                int low;
                double percentage = 0.0;
                int pos = 0;
                bool passed = false;

                ParseIntegerRange(out low, out high, ref pos, ref str);

                // Uses the same two modes as the Y variable in TestStructVar. One is a plain
                // current-year check; the other is the percentage of years from YearBuilt, where
                // any positive share passes.
                if (IsResidential && !Settings.ResUseOldHomeAssumptions)
                {
                    XWDateTime today = new XWDateTime(true);
                    int curYear = today.Year;
                    if (curYear >= low && curYear <= high)
                    {
                        passed = true;
                    }
                }
                else
                {
                    // Calculate based on a moving year window.
                    percentage = GetPercentageOfYearsThatApply(low, high, YearBuilt, UserDefinedTotalSF);
                    if (percentage > 0.0)
                    {
                        passed = true;
                    }
                }

                // The value will effectively be the same as whatever Y(x..y) evaluated to.
                // !isDebug indicates that we're on the remove path for a toggle and the calc isn't meaningful in that case.
                if (passed || isDebug)
                {
                    // A starting Calc is only set when the item has none. An existing Calc
                    // expression is kept and wrapped by the modifier instead.
                    if (String.IsNullOrEmpty(item.Calc))
                    {
                        if (IsResidential && !Settings.ResUseOldHomeAssumptions)
                        {
                            item.Calc = "1";     // Really this sort of not-reading the percentage modifier, which is supposed to be [0..1] here.
                        }
                        else
                        {
                            double perc = percentage;
                            perc /= 100.0;

                            // The percentage is scaled to 0–1 and written with en-US formatting so
                            // the decimal separator is a dot. For example, 40 percent gives "0.4",
                            // and with multi and value "0.5" the final Calc is "(0.4)*0.5".
                            item.Calc = perc.ToString(SysLang.CULTURE_INFO_ENGLISH_US);
                        }
                    }

                    if (multi)
                    {
                        item.Calc = "(" + item.Calc + ")*" + value;
                    }
                    else
                    {
                        item.Calc = "(" + item.Calc + ")+" + value;
                    }
                }

                // A YR_CALC variable always counts as handled once its parentheses parse, even
                // when the year test failed and Calc was left untouched.
                return true;
            }

            // Variables other than YR_CALC are handled only if the base class accepts them.
            if (base.ProcessCalcModifier(item, var, value, isDebug))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Delegates to the overload that also produces a message, and discards that message,
        /// returning only the legality result.
        /// </summary>
        public override bool FinalValuationIsLegal(PriceList pl)
        {
            string message = null;
            return FinalValuationIsLegal(pl, ref message);
        }
        #endregion
    }

}
