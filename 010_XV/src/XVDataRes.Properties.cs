/*
 * Provides a structure-data class's debug checks of item-hierarchy conditions, its stored settings
 * and the accessors for single-choice questions. Most choice accessors read a question section
 * from the project's XpertVars answer tree through a section filter. A tag counts as chosen when
 * its answer is 100, and the setters write 100 to the chosen tag and 0 to every other tag in that
 * section. The wipe helpers clear groups of question sections. The Fill helpers collect input data
 * blocks from lists of item-hierarchy branches into one shared cache, _pInputDataBlocks. The
 * remaining helpers map a room's summed dimension to a size index and record room-type header
 * descriptions.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Data;
using Core.Data.Estimation;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;

using System.Diagnostics;



namespace XV
{
    public partial class XVDataRes : XVData
    {
        // Debug

        /// <summary>
        /// debug walk item hierarchy
        /// </summary>
        public bool TestRoomSectionVarForDebugWalkIH(XVRoomDoc pRoom, string var, string expr, ref bool isPercentage, ref double percentage, ref bool trueValue,
                                                     string path, List<string> unknownVariableArray)
        {
            // Always returns true, so the debug walk goes on to check the items the condition
            // guards: an unknown variable is logged, recorded in unknownVariableArray and forced
            // to a true value. For a known section, isPercentage is set only when the section is
            // not a count section.
            int sectIndex = GetQuestionSectionIndex(var);
            // GetQuestionSectionIndex gives -1 when var names no question section; that case ends
            // the check early and leaves isPercentage and percentage untouched.
            if (sectIndex == -1)
            {
                // unknown var in the expression
                string temp = String.Format("Unknown variable {0} in item hierarchy header in path {1}", var, path);
                // The same message goes to the calculation log and to unknownVariableArray, so the
                // caller can list every unknown variable after the walk instead of only the first.
                LogCalcResult(temp);
                unknownVariableArray.Add(temp);
                trueValue = true; // yes, say true
                return true;
            }
            // A count section leaves isPercentage as the caller passed it, because the parameter
            // is ref and is only ever raised to true here, never cleared.
            if (!IsQuestionSectionCount(sectIndex))
            {
                isPercentage = true;
            }
            return true;
        }

        /// <summary>
        /// debug walk item hierarchy
        /// </summary>
        public bool TestRoomConditionalForDebugWalkIH(XVRoomDoc pRoom, int roomSize, string cond, ref double percentage, ref string pLastFailedCond,
                                                      string path, List<string> unknownVariableArray, List<string> unknownValueArray)
        {
            percentage = 100; // default is true
            // GetOrPieces splits cond into OR alternatives; each alternative is then cut on '&'
            // below into AND pieces, so '&' binds tighter than OR.
            List<string> orPieces = GetOrPieces(cond);
            int numOrPieces = orPieces.Count;
            // OR pieces are tried in order and the first one whose last AND piece passes ends the
            // walk with true. The percentage is reset to 100 for each OR piece, so the factors
            // from earlier, failed pieces do not stay in the result.
            for (int z = 0; z < numOrPieces; z++)
            {
                percentage = 100;
                string orPiece = orPieces[z];
                int pos = 0;
                int nextPos;
                // Each pass takes the text from pos up to the next '&' and then moves pos past
                // that '&'. For "A&B&C" the loop yields "A" and "B", and pos ends at the start of
                // "C" for the last-piece test.
                for (; (nextPos = orPiece.IndexOf('&', pos)) != -1;
                     pos = nextPos + 1)
                {
                    double subPercentage;
                    string andPiece = orPiece.Substring(pos, nextPos - pos);
                    // A failing AND piece does not stop the walk: its text is recorded and its
                    // sub-percentage is still multiplied in. Only the result of the last AND piece
                    // decides whether this OR piece matches, so every variable in the piece is
                    // visited.
                    if (!TestRoomPartForDebugWalkIH(pRoom, roomSize, andPiece, out subPercentage,
                                                    path, unknownVariableArray, unknownValueArray))
                    {
                        // pLastFailedCond is overwritten only when the caller passed a non-null
                        // string; passing null turns the failed-piece record off.
                        if (pLastFailedCond != null)
                            pLastFailedCond = andPiece;
                    }

                    // #CONDITIONAL_PERCENTAGE#
                    percentage = percentage * subPercentage / 100;

                } // each AND piece

                // always test the last piece

                string andPieceLast = orPiece.Substring(pos); // all of remainder (remember pos was updated at the end of the above for loop)
                double subPercentageLast;
                // The last piece is tested separately because no '&' follows it; with a single
                // piece such as "A" the loop above never runs and this test alone decides the OR
                // piece.
                if (TestRoomPartForDebugWalkIH(pRoom, roomSize, andPieceLast, out subPercentageLast,
                                               path, unknownVariableArray, unknownValueArray))
                {
                    // #CONDITIONAL_PERCENTAGE#
                    percentage = percentage * subPercentageLast / 100;
                    // The percentage returned is the product for the matching OR piece only, since
                    // earlier OR pieces were discarded by the reset at the top of the loop.
                    return true; // we are done
                }
                else
                {
                    if (pLastFailedCond != null)
                        pLastFailedCond = andPieceLast;
                }

            } // each OR piece
            // Reached only when no OR piece's last AND piece passed. If GetOrPieces yields no
            // pieces, the loop never runs and the method returns false with percentage still 100.
            return false; // not matched
        }

        #region XVDataRes Properties

        /// <summary>
        /// The Condo inclusion flags below are plain stored values; setting them raises no change
        /// notification or refresh, unlike PercentHalfStoryFinished and SFKnown.
        /// </summary>
        public bool CondoIncludesAppliances
        {
            get
            {
                return _condoIncludesAppliances;
            }
            set
            {
                _condoIncludesAppliances = value;
            }
        }

        public bool CondoIncludesCabinetsAndCountertops
        {
            get
            {
                return _condoIncludesCabinetsAndCountertops;
            }
            set
            {
                _condoIncludesCabinetsAndCountertops = value;
            }
        }

        public bool CondoIncludesExteriorDoors
        {
            get
            {
                return _condoIncludesExteriorDoors;
            }
            set
            {
                _condoIncludesExteriorDoors = value;
            }
        }

        public bool CondoIncludesElectricalRoughIn
        {
            get
            {
                return _condoIncludesElectricalRoughIn;
            }
            set
            {
                _condoIncludesElectricalRoughIn = value;
            }
        }

        public bool CondoIncludesGarageFinishes
        {
            get
            {
                return _condoIncludesGarageFinishes;
            }
            set
            {
                _condoIncludesGarageFinishes = value;
            }
        }

        public bool CondoIncludesHeatingRoughIn
        {
            get
            {
                return _condoIncludesHeatingRoughIn;
            }
            set
            {
                _condoIncludesHeatingRoughIn = value;
            }
        }

        public bool CondoIncludesInteriorDoorsAndMolding
        {
            get
            {
                return _condoIncludesInteriorDoorsAndMolding;
            }
            set
            {
                _condoIncludesInteriorDoorsAndMolding = value;
            }
        }

        public bool CondoIncludesInteriorWallMaterials
        {
            get
            {
                return _condoIncludesInteriorWallMaterials;
            }
            set
            {
                _condoIncludesInteriorWallMaterials = value;
            }
        }

        public bool CondoIncludesLightFixtures
        {
            get
            {
                return _condoIncludesLightFixtures;
            }
            set
            {
                _condoIncludesLightFixtures = value;
            }
        }

        public bool CondoIncludesOtherAttachedStructures
        {
            get
            {
                return _condoIncludesOtherAttachedStructures;
            }
            set
            {
                _condoIncludesOtherAttachedStructures = value;
            }
        }

        public bool CondoIncludesPlumbingFixtures
        {
            get
            {
                return _condoIncludesPlumbingFixtures;
            }
            set
            {
                _condoIncludesPlumbingFixtures = value;
            }
        }

        public bool CondoIncludesPlumbingRoughIn
        {
            get
            {
                return _condoIncludesPlumbingRoughIn;
            }
            set
            {
                _condoIncludesPlumbingRoughIn = value;
            }
        }

        public bool CondoIncludesWindows
        {
            get
            {
                return _condoIncludesWindows;
            }
            set
            {
                _condoIncludesWindows = value;
            }
        }

        /// <summary>
        /// The feature counts are stored as given, with no range check or notification.
        /// </summary>
        public int NumCrownMolding
        {
            get
            {
                return _numCrownMolding;
            }
            set
            {
                _numCrownMolding = value;
            }
        }

        public int NumExposedBeams
        {
            get
            {
                return _numExposedBeams;
            }
            set
            {
                _numExposedBeams = value;
            }
        }

        public int NumJettedTubs
        {
            get
            {
                return _numJettedTubs;
            }
            set
            {
                _numJettedTubs = value;
            }
        }

        public int NumCofferedCeilings
        {
            get
            {
                return _numCofferedCeilings;
            }
            set
            {
                _numCofferedCeilings = value;
            }
        }

        public int NumVaultedCeilings
        {
            get
            {
                return _numVaultedCeilings;
            }
            set
            {
                _numVaultedCeilings = value;
            }
        }

        public int NumTwoStoryCeilings
        {
            get
            {
                return _numTwoStoryCeilings;
            }
            set
            {
                _numTwoStoryCeilings = value;
            }
        }

        /// <summary>
        /// The GetLoaded properties hold values in their backing fields, and each has a setter as
        /// well as a getter; none of them notifies on change.
        /// </summary>
        public string GetLoadedBasementQuality
        {
            get
            {
                return _loadedBasementQuality;
            }
            set
            {
                _loadedBasementQuality = value;
            }
        }

        public ABSymbolTree3Doc GetLoadedInputData
        {
            get
            {
                return _loadedInputData;
            }
            set 
            { 
                // The setter calls Assign on the object already held instead of replacing the
                // field, so the getter keeps returning the same instance and references taken
                // earlier stay pointed at it.
                _loadedInputData.Assign(value);
            }
        }

        public int GetLoadedPercentBasementFinished
        {
            get
            {
                return _loadedPercentBasementFinished;
            }
            set
            {
                _loadedPercentBasementFinished = value;
            }
        }

        public string GetLoadedProfile
        {
            get
            {
                return _loadedProfile;
            }
            set
            {
                _loadedProfile = value;
            }
        }

        public string GetLoadedQuality
        {
            get
            {
                return _loadedQuality;
            }
            set
            {
                _loadedQuality = value;
            }
        }

        public string GetLoadedShape
        {
            get
            {
                return _loadedShape;
            }
            set
            {
                _loadedShape = value;
            }
        }

        public string GetLoadedSlope
        {
            get
            {
                return _loadedSlope;
            }
            set
            {
                _loadedSlope = value;
            }
        }

        public int GetLoadedSquareFootage
        {
            get
            {
                return _loadedSquareFootage;
            }
            set 
            { 
                _loadedSquareFootage = value;
            }
        }

        public string GetLoadedStyle
        {
            get
            {
                return _loadedStyle;
            }
            set
            {
                _loadedStyle = value;
            }
        }

        public string GetLoadedUsage
        {
            get
            {
                return _loadedUsage;
            }
            set
            {
                _loadedUsage = value;
            }
        }

        public int GetLoadedYearBuilt
        {
            get
            {
                return _loadedYearBuilt;
            }
            set
            {
                _loadedYearBuilt = value;
            }
        }

        /// <summary>
        /// Read-only here; _affluenceFactor is set elsewhere in the class.
        /// </summary>
        public double AffluenceFactor
        {
            get
            {
                return _affluenceFactor;
            }
        }

        public override int FSection
        {
            get 
            { 
                // Section 63 is also the first section that WipeExistingFoundationAnswers clears.
                return 63;
            }
        }

        /// <summary>
        /// Fixed question-section indexes for this structure type. ROSection 69 is the section
        /// RoofType reads. RCSection 10, ROSSection 92, EWFSection 9 and EWTSection 88 are cleared
        /// by the style wipe. HASection 12, ACSection 48, FPSection 49 and HCPSection 82 are
        /// cleared by the non-foundation wipe.
        /// </summary>
        public override int EWFSection { get { return 9; } }
        public override int EWTSection { get { return 88; } }
        public override int ROSection { get { return 69; } }
        public override int RCSection { get { return 10; } }
        public override int ROSSection { get { return 92; } }
        public override int HASection { get { return 12; } }
        public override int HCPSection { get { return 82; } }
        public override int ACSection { get { return 48; } }
        public override int FPSection { get { return 49; } }
        /// <summary>
        /// FMSection and WDSection return -1 instead of a section index.
        /// </summary>
        public override int FMSection { get { return -1; } }
        public override int WDSection { get { return -1; } }

        protected override XVValues UISectionValues { get { return _uiSectionValues; } }

        /// <summary>
        /// Fixed counts for this structure type; StructVarYearBuilt gives position 0.
        /// </summary>
        public override int QuestionSectionCount { get { return 98; } }
        public override int UISectionCount { get { return 21; } }
        public override int StructVarYearBuilt { get { return 0; } }
        public override XVValues RoomVars { get { return XVData._roomVars; } }
        /// <summary>
        /// SlopeQuestionSection 67 is cleared with the foundation sections, while
        /// FoundationShapeQuestionSection 66, the section FoundShape reads, is cleared by the
        /// non-foundation wipe.
        /// </summary>
        public override int SlopeQuestionSection { get { return 67; } }
        public override int FoundationShapeQuestionSection { get { return 66; } }
        public override int OwnerInfoSectID { get { return 14; } }
        public override int InterviewInfoSectID { get { return 13; } }

        public int PercentHalfStoryFinished // INPUT_VAR
        {
            get
            {
                return _percentHalfStoryFinished;
            }
            set
            {
                // Writing the value already held does nothing; only a real change marks the
                // communication instance changed and asks for a final refresh.
                if (_percentHalfStoryFinished != value)
                {
                    _percentHalfStoryFinished = value;

                    CommunicationInstance.Changed();
                    PutFinalNeedsRefresh();
                }
            }
        }
 
        public override string RoofType
        {
            get
            {
                // The getter walks section 69 in question order and asks the answer tree for each
                // tag under the section filter. The first tag whose answer is exactly 100 is
                // returned, and "" is returned when none is.
                Questions questionSection = GetQuestions(69);
                ABSymbolTree3Doc inputAnswers = ((ProjectDoc)EstData).Info.XpertVars;
                ABPairSet filter = new ABPairSet();
                int numQuestions = questionSection.Count;

                XVData.CreateSectionFilter(filter, XVData.xvDataQuestSectTags[69]);
                string answer = "";

                for (int loop = 0; loop < numQuestions; loop++)
                {
                    string tag = questionSection[loop].Tag;

                    ABPair pair = new ABPair(tag, 0);
                    inputAnswers.GetAnswer(filter, pair);
                    if (pair.Answer.GetInt() == 100)
                    {
                        answer = tag;
                        break;
                    }
                }
                return answer;
            }
            set
            {
                Questions questionSection = GetQuestions(69);
                ABSymbolTree3Doc inputAnswers = ((ProjectDoc)EstData).Info.XpertVars;
                ABPairSet filter = new ABPairSet();
                int numQuestions = questionSection.Count;

                XVData.CreateSectionFilter(filter, XVData.xvDataQuestSectTags[69]);

                // The setter writes every tag of the section, 100 for the chosen one and 0 for the
                // rest, so at most one tag is left selected. A value that matches no tag,
                // including null, zeroes them all and raises no notification.
                for (int loop = 0; loop < numQuestions; loop++)
                {
                    string tag = questionSection[loop].Tag;
                    if (tag == value)
                    {
                        ABPair pair = new ABPair(tag, 0);
                        inputAnswers.GetAnswer(filter, pair);
                        int oldAnswer = pair.Answer.GetInt();

                        ABPair pairToChange = new ABPair(tag, 100);
                        inputAnswers.SaveAnswer(filter, pairToChange);
                        // The edit flag and change notifications depend only on the pair's answer
                        // after SaveAnswer being other than 100; when it still reads 100, the
                        // section is saved but no notification is raised.
                        if (pairToChange.Answer.GetInt() != 100) // exists in database ?
                        {
                            PutQuestionSectionEdited(69, true);
                            CommunicationInstance.Changed();
                            PutFinalNeedsRefresh();
                        }
                    }
                    else
                    {
                        ABPair pair = new ABPair(tag, 0);
                        inputAnswers.SaveAnswer(filter, pair);
                    }
                }
            }
        }

        public int NumberOfDormers // UI_VAR
        {
            get
            {
                // The dormer count is kept as roof feature value "ND" rather than in a field, so
                // reads and writes go through the roof-feature helpers.
                return GetRoofFeatureValue("ND");
            }
            set
            {
                PutRoofFeatureValue("ND", value);
            }
        }

        public string StructStyle // INPUT_VAR
        {
            get
            {
                // Reads section 73 the same way RoofType reads section 69, picking the first tag
                // answered 100.
                Questions questionSection = GetQuestions(73);
                ABSymbolTree3Doc inputAnswers = ((ProjectDoc)EstData).Info.XpertVars;
                ABPairSet filter = new ABPairSet();
                int numQuestions = questionSection.Count;

                XVData.CreateSectionFilter(filter, XVData.xvDataQuestSectTags[73]);
                string answer = "";

                for (int loop = 0; loop < numQuestions; loop++)
                {
                    string tag = questionSection[loop].Tag;

                    ABPair pair = new ABPair(tag, 0);
                    inputAnswers.GetAnswer(filter, pair);
                    if (pair.Answer.GetInt() == 100)
                    {
                        answer = tag;
                        break;
                    }
                }
                // When no style is chosen, the tag of the question described as "Unknown" is
                // returned instead, and that is "" if the section has no such question.
                if (String.IsNullOrEmpty(answer))
                    answer = GetUnknownStyle();

                return answer;
            }
            set
            {
                Questions questionSection = GetQuestions(73);
                ABSymbolTree3Doc inputAnswers = ((ProjectDoc)EstData).Info.XpertVars;
                ABPairSet filter = new ABPairSet();
                int numQuestions = questionSection.Count;

                XVData.CreateSectionFilter(filter, XVData.xvDataQuestSectTags[73]);

                for (int loop = 0; loop < numQuestions; loop++)
                {
                    string tag = questionSection[loop].Tag;
                    // As with RoofType, a value naming no tag clears every style answer to 0
                    // without notification.
                    if (tag == value)
                    {
                        ABPair pair = new ABPair(tag, 0);
                        inputAnswers.GetAnswer(filter, pair);
                        int oldAnswer = pair.Answer.GetInt();

                        ABPair pairToChange = new ABPair(tag, 100);
                        inputAnswers.SaveAnswer(filter, pairToChange);
                        if (pairToChange.Answer.GetInt() != 100) // exists in database ?
                        {
                            PutQuestionSectionEdited(73, true);
                            CommunicationInstance.Changed();
                            PutFinalNeedsRefresh();
                        }
                    }
                    else
                    {
                        ABPair pair = new ABPair(tag, 0);
                        inputAnswers.SaveAnswer(filter, pair);
                    }
                }
            }
        }

        /// <summary>
        /// Scans section 73 from the last question to the first and returns the tag of the first
        /// question whose Desc equals "Unknown" exactly (ordinal and case-sensitive). If several
        /// questions match, the one nearest the end wins, and "" is returned when none matches.
        /// </summary>
        private string GetUnknownStyle()
        {
            string answer = "";
            Questions questionSection = GetQuestions(73);
            int count = questionSection.Count;
            for (int loop = count - 1; loop >= 0; loop--)
            {
                Question aQuestion = questionSection[loop];
                string tag = aQuestion.Tag;
                string desc = aQuestion.Desc;
                if (string.Equals(desc, "Unknown"))
                {
                    answer = tag;
                    break;
                }
            }
            return answer;
        }

        public string StructPurpose // INPUT_VAR
        {
            get
            {
                // The answer tree is read only while _structPurpose is empty. After a tag is
                // found, it is cached and later changes made to section 71 by other means are not
                // seen here.
                if (_structPurpose.Length == 0)
                {
                    Questions questionSection = GetQuestions(71);
                    ABSymbolTree3Doc inputAnswers = ((ProjectDoc)EstData).Info.XpertVars;
                    ABPairSet filter = new ABPairSet();
                    int numQuestions = questionSection.Count;

                    XVData.CreateSectionFilter(filter, XVData.xvDataQuestSectTags[71]);

                    for (int loop = 0; loop < numQuestions; loop++)
                    {
                        string tag = questionSection[loop].Tag;

                        ABPair pair = new ABPair(tag, 0);
                        inputAnswers.GetAnswer(filter, pair);
                        if (pair.Answer.GetInt() == 100)
                        {
                            _structPurpose = tag;
                            break;
                        }
                    }
                }
                return _structPurpose;
            }
            set
            {
                Questions questionSection = GetQuestions(71);
                ABSymbolTree3Doc inputAnswers = ((ProjectDoc)EstData).Info.XpertVars;
                ABPairSet filter = new ABPairSet();
                int numQuestions = questionSection.Count;

                XVData.CreateSectionFilter(filter, XVData.xvDataQuestSectTags[71]);

                for (int loop = 0; loop < numQuestions; loop++)
                {
                    string tag = questionSection[loop].Tag;
                    if (tag == value)
                    {
                        ABPair pair = new ABPair(tag, 0);
                        inputAnswers.GetAnswer(filter, pair);
                        int oldAnswer = pair.Answer.GetInt();

                        ABPair pairToChange = new ABPair(tag, 100);
                        inputAnswers.SaveAnswer(filter, pairToChange);
                        // The cache is updated before the notification check, so the getter
                        // reflects the new tag even when no notification is raised. A value
                        // matching no tag zeroes the section but leaves the cache holding the old
                        // tag.
                        _structPurpose = tag;
                        if (pairToChange.Answer.GetInt() != 100) // exists in database ?
                        {
                            PutQuestionSectionEdited(71, true);
                            CommunicationInstance.Changed();
                            PutFinalNeedsRefresh();
                        }
                    }
                    else
                    {
                        ABPair pair = new ABPair(tag, 0);
                        inputAnswers.SaveAnswer(filter, pair);
                    }
                }
            }
        }

        public string SiteAccess // INPUT_VAR
        {
            get
            {
                Questions questionSection = GetQuestions(80);
                ABSymbolTree3Doc inputAnswers = ((ProjectDoc)EstData).Info.XpertVars;
                ABPairSet filter = new ABPairSet();
                int numQuestions = questionSection.Count;

                XVData.CreateSectionFilter(filter, XVData.xvDataQuestSectTags[80]);
                string answer = "";

                for (int loop = 0; loop < numQuestions; loop++)
                {
                    string tag = questionSection[loop].Tag;

                    ABPair pair = new ABPair(tag, 0);
                    inputAnswers.GetAnswer(filter, pair);
                    int value = pair.Answer.GetInt();
                    // Unlike the other choice getters, any positive answer counts as selected
                    // here, not only 100; the first such tag in question order wins.
                    if (value > 0) // NOT_ZERO - legacy
                    {
                        answer = tag;
                        break;
                    }
                }
                return answer;
            }
            set
            {
                Questions questionSection = GetQuestions(80);
                ABSymbolTree3Doc inputAnswers = ((ProjectDoc)EstData).Info.XpertVars;
                ABPairSet filter = new ABPairSet();
                int numQuestions = questionSection.Count;

                XVData.CreateSectionFilter(filter, XVData.xvDataQuestSectTags[80]);

                for (int loop = 0; loop < numQuestions; loop++)
                {
                    string tag = questionSection[loop].Tag;
                    // The static string.Equals accepts a null value, which simply matches no tag.
                    if (string.Equals(tag, value))
                    {
                        ABPair pair = new ABPair(tag, 0);
                        inputAnswers.GetAnswer(filter, pair);
                        int oldAnswer = pair.Answer.GetInt();

                        ABPair pairToChange = new ABPair(tag, 100);
                        inputAnswers.SaveAnswer(filter, pairToChange);
                        // Here the check compares against the answer read before saving rather
                        // than against 100. If the tag read 0 and the pair reads 100 after saving,
                        // the two differ and the edit flag and notifications are raised;
                        // re-selecting a tag already at 100 raises nothing.
                        if (pairToChange.Answer.GetInt() != oldAnswer) // exists in database ?
                        {
                            PutQuestionSectionEdited(80, true);
                            CommunicationInstance.Changed();
                            PutFinalNeedsRefresh();
                        }
                    }
                    else
                    {
                        ABPair pair = new ABPair(tag, 0);
                        inputAnswers.SaveAnswer(filter, pair);
                    }
                }
            }
        }

        public virtual string StructQuality // INPUT_VAR
        {
            get
            {
                // Cached like StructPurpose. The getter builds its list with GetQualities(false,
                // false, false) while the setter uses GetQualities(false, true, false), so the two
                // may walk different question lists; both filter on section 74's tags.
                if (_structQuality.Length == 0)
                {
                    Questions questionSection = GetQualities(false, false, false);
                    ABSymbolTree3Doc inputAnswers = ((ProjectDoc)EstData).Info.XpertVars;
                    ABPairSet filter = new ABPairSet();
                    int numQuestions = questionSection.Count;

                    XVData.CreateSectionFilter(filter, XVData.xvDataQuestSectTags[74]);

                    for (int loop = 0; loop < numQuestions; loop++)
                    {
                        string tag = questionSection[loop].Tag;

                        ABPair pair = new ABPair(tag, 0);
                        inputAnswers.GetAnswer(filter, pair);
                        if (pair.Answer.GetInt() == 100)
                        {
                            _structQuality = tag;
                            break;
                        }
                    }
                }
                return _structQuality;
            }
            set
            {
                Questions questionSection = GetQualities(false, true, false);
                ABSymbolTree3Doc inputAnswers = ((ProjectDoc)EstData).Info.XpertVars;
                ABPairSet filter = new ABPairSet();
                int numQuestions = questionSection.Count;

                XVData.CreateSectionFilter(filter, XVData.xvDataQuestSectTags[74]);

                for (int loop = 0; loop < numQuestions; loop++)
                {
                    string tag = questionSection[loop].Tag;
                    if (tag == value)
                    {
                        ABPair pair = new ABPair(tag, 0);
                        inputAnswers.GetAnswer(filter, pair);
                        int oldAnswer = pair.Answer.GetInt();

                        ABPair pairToChange = new ABPair(tag, 100);
                        inputAnswers.SaveAnswer(filter, pairToChange);
                        // The cache is set before the notification check, so a later get returns
                        // this tag without rereading the answer tree.
                        _structQuality = tag;
                        if (pairToChange.Answer.GetInt() != 100) // exists in database ?
                        {
                            PutQuestionSectionEdited(74, true);
                            CommunicationInstance.Changed();
                            PutFinalNeedsRefresh();
                        }
                    }
                    else
                    {
                        ABPair pair = new ABPair(tag, 0);
                        inputAnswers.SaveAnswer(filter, pair);
                    }
                }
            }
        }


        public bool SFKnown
        {
            get
            {
                return _SFKnown;
            }
            set
            {
                // Notifies and requests a final refresh only when the flag actually changes.
                if (_SFKnown != value)
                {
                    _SFKnown = value;

                    CommunicationInstance.Changed();
                    PutFinalNeedsRefresh();
                }
            }
        }

        public string FoundShape // INPUT_VAR
        {
            get
            {
                // Read-only view of section 66, answering the first tag set to 100 or "" when none
                // is; there is no setter here to change the shape.
                Questions questionSection = GetQuestions(66);
                ABSymbolTree3Doc inputAnswers = ((ProjectDoc)EstData).Info.XpertVars;
                ABPairSet filter = new ABPairSet();
                int numQuestions = questionSection.Count;

                XVData.CreateSectionFilter(filter, XVData.xvDataQuestSectTags[66]);
                string answer = "";

                for (int loop = 0; loop < numQuestions; loop++)
                {
                    string tag = questionSection[loop].Tag;

                    ABPair pair = new ABPair(tag, 0);
                    inputAnswers.GetAnswer(filter, pair);
                    if (pair.Answer.GetInt() == 100)
                    {
                        answer = tag;
                        break;
                    }
                }
                return answer;
            }
        }

        public int AvgHeightOfPosts // INPUT_VAR
        {
            get
            {
                // The foundation options are stored through the foundation-option helpers under
                // short keys, "APH", "FIN" and "WO", rather than in fields.
                return GetFoundationOptionValue("APH");
            }
            set
            {
                PutFoundationOptionValue("APH", value);
            }
        }

        public int PercentBasementFinished // INPUT_VAR
        {
            get
            {
                return GetFoundationOptionValue("FIN");
            }
            set
            {
                PutFoundationOptionValue("FIN", value);
            }
        }

        public bool WalkoutNoSlope // INPUT_VAR
        {
            get
            {
                // Reads true only when the stored option is exactly 1; any other stored number
                // reads false. The setter writes 1 or 0.
                return (GetFoundationOptionValue("WO") == 1);
            }
            set
            {
                PutFoundationOptionValue("WO", value?1:0);
            }
        }

        public double AverageWallHeightNotFromRooms // INPUT_VAR
        {
            get
            {
                // Kept as interior option "AWH" through the interior-option helpers; the value is
                // a double, unlike the int foundation options.
                return GetInteriorOptionValue("AWH");
            }
            set
            {
                PutInteriorOptionValue("AWH", value);
            }
        }

        public string QualityWizardKitchenCountertopMaterial  // INPUT_VAR
        {
            get
            {
                return _qualityWizardKitchenCountertopMaterial;
            }
            set
            {
                _qualityWizardKitchenCountertopMaterial  = value;
            }
        }



        /// <summary>
        /// The reapply and prompt flags below are plain stored values with no notification.
        /// </summary>
        public bool ReapplyStyleDefaults
        {
            get
            {
                return _reapplyStyleDefaults;
            }
            set
            {
                _reapplyStyleDefaults = value;
            }
        }

        public bool ReapplyFoundationDefaults
        {
            get
            {
                return _reapplyFoundationDefaults;
            }
            set 
            {
                _reapplyFoundationDefaults = value;
            }
        }
        public bool ReapplyNonFoundationDefaults
        {
            get
            {
                return _reapplyNonFoundationDefaults;
            }
            set
            {
                _reapplyNonFoundationDefaults = value;
            }
        }

        public bool GetUsersLastSelectionToReapplyStyleDefaults
        {
            get
            {
                return _usersLastSelectionToReapplyStyleDefaults;
            }
            set
            {
                _usersLastSelectionToReapplyStyleDefaults = value;
            }
        }

        public bool GetUsersLastSelectionToReapplyFoundationDefaults
        {
            get
            {
                return _usersLastSelectionToReapplyFoundationDefaults;
            }
            set
            {
                _usersLastSelectionToReapplyFoundationDefaults = value;
            }
        }

        public bool GetUsersLastSelectionToReapplyNonFoundationDefaults
        {
            get
            {
                return _usersLastSelectionToReapplyNonFoundationDefaults;
            }
            set
            {
                _usersLastSelectionToReapplyNonFoundationDefaults = value;
            }
        }

        public bool GetUserHasBeenPromptedToReapplyStyleDefaults
        {
            get
            {
                return _userHasBeenPromptedToReapplyStyleDefaults;
            }
            set
            {
                _userHasBeenPromptedToReapplyStyleDefaults = value;
            }
        }

        public bool GetUserHasBeenPromptedToReapplyFoundationDefaults
        {
            get
            {
                return _userHasBeenPromptedToReapplyFoundationDefaults;
            }
            set
            {
                _userHasBeenPromptedToReapplyFoundationDefaults = value;
            }
        }

        public bool GetUserHasBeenPromptedToReapplyNonFoundationDefaults
        {
            get
            {
                return _userHasBeenPromptedToReapplyNonFoundationDefaults;
            }
            set
            {
                _userHasBeenPromptedToReapplyNonFoundationDefaults = value;
            }
        }

        public static XVValues StructVars
        {
            get
            {
                // Static, so one value set is shared by every instance of the class.
                return _structVars;
            }

        }
        public bool ProfileEdited
        {
            get
            {
                return _profileEdited;
            }
            set 
            {
                _profileEdited = value;
            }
        }


        public string DefaultWindowsMaterial  // INPUT_VAR
        {
            get
            {
                return _defaultWindowsMaterial;
            }
            set
            {
                _defaultWindowsMaterial= value;
            }
        }


        /// <summary>
        /// Only this class can set the total; outside code can read it but not assign it.
        /// </summary>
        public double TotalBasementSF { get; private set; }

        public bool PromptForPoolLanaiMismatch
        {
            get
            {
                return _promptForPoolLanaiMismatch;
            }
            set
            {
                _promptForPoolLanaiMismatch = value;
            }
        }

        #endregion

        protected override double EvaluateValueExpression(string value)
        {
            // Returns 0 for every expression, whatever text is passed.
            return 0;
        }

        // Private methods
        private void WipeExistingStructureAnswers(ABSymbolTree3Doc inputData)
        {
            // A structure wipe is the foundation wipe followed by the non-foundation wipe; the
            // style sections are not included.
            WipeExistingFoundationAnswers(inputData);
            WipeExistingNonFoundationAnswers(inputData);
        }
        private void WipeExistingStyleAnswers(ABSymbolTree3Doc inputData)
        {
            // Each section is passed with its own edited flag as read from
            // GetQuestionSectionEdited. Section 75 is in this list and also in the non-foundation
            // list.
            WipeSectionAnswers(inputData, 72, GetQuestionSectionEdited(72));
            WipeSectionAnswers(inputData, 69, GetQuestionSectionEdited(69));
            WipeSectionAnswers(inputData, 10, GetQuestionSectionEdited(10));
            WipeSectionAnswers(inputData, 92, GetQuestionSectionEdited(92));
            WipeSectionAnswers(inputData, 9, GetQuestionSectionEdited(9));
            WipeSectionAnswers(inputData, 88, GetQuestionSectionEdited(88));
            WipeSectionAnswers(inputData, 11, GetQuestionSectionEdited(11));
            WipeSectionAnswers(inputData, 68, GetQuestionSectionEdited(68));
            WipeSectionAnswers(inputData, 75, GetQuestionSectionEdited(75));
            WipeSectionAnswers(inputData, 90, GetQuestionSectionEdited(90));

            return;
        }
        private void WipeExistingFoundationAnswers(ABSymbolTree3Doc inputData)

        {
            // Foundation sections 63 to 67, except 66, which is cleared in the non-foundation list
            // instead.
            WipeSectionAnswers(inputData, 63, GetQuestionSectionEdited(63));
            WipeSectionAnswers(inputData, 64, GetQuestionSectionEdited(64));
            WipeSectionAnswers(inputData, 65, GetQuestionSectionEdited(65));
            WipeSectionAnswers(inputData, 67, GetQuestionSectionEdited(67));
        }
        private void WipeExistingNonFoundationAnswers(ABSymbolTree3Doc inputData)
        {
            // Each section goes through the same WipeSectionAnswers call with its own edited flag;
            // the order of the list is the order of the calls.
            WipeSectionAnswers(inputData, 12, GetQuestionSectionEdited(12));
            WipeSectionAnswers(inputData, 13, GetQuestionSectionEdited(13));
            WipeSectionAnswers(inputData, 47, GetQuestionSectionEdited(47));
            WipeSectionAnswers(inputData, 48, GetQuestionSectionEdited(48));
            WipeSectionAnswers(inputData, 49, GetQuestionSectionEdited(49));
            WipeSectionAnswers(inputData, 62, GetQuestionSectionEdited(62));
            WipeSectionAnswers(inputData, 3, GetQuestionSectionEdited(3));
            WipeSectionAnswers(inputData, 2, GetQuestionSectionEdited(2));
            WipeSectionAnswers(inputData, 1, GetQuestionSectionEdited(1));
            WipeSectionAnswers(inputData, 20, GetQuestionSectionEdited(20));
            WipeSectionAnswers(inputData, 21, GetQuestionSectionEdited(21));
            WipeSectionAnswers(inputData, 70, GetQuestionSectionEdited(70));
            WipeSectionAnswers(inputData, 75, GetQuestionSectionEdited(75));
            WipeSectionAnswers(inputData, 76, GetQuestionSectionEdited(76));
            WipeSectionAnswers(inputData, 77, GetQuestionSectionEdited(77));
            WipeSectionAnswers(inputData, 78, GetQuestionSectionEdited(78));
            WipeSectionAnswers(inputData, 79, GetQuestionSectionEdited(79));
            WipeSectionAnswers(inputData, 82, GetQuestionSectionEdited(82));
            WipeSectionAnswers(inputData, 83, GetQuestionSectionEdited(83));
            WipeSectionAnswers(inputData, 84, GetQuestionSectionEdited(84));
            WipeSectionAnswers(inputData, 85, GetQuestionSectionEdited(85));
            WipeSectionAnswers(inputData, 86, GetQuestionSectionEdited(86));
            WipeSectionAnswers(inputData, 66, GetQuestionSectionEdited(66));
            WipeSectionAnswers(inputData, 91, GetQuestionSectionEdited(91));
        }

        private bool FillInputDataBlocksFromItemHierarchy(bool reset)
        {
            // All four Fill methods share _pInputDataBlocks. Once any of them has filled it, a
            // later call to any of them with reset false returns true and keeps the blocks built
            // from the earlier branch list.
            if (reset)
                _pInputDataBlocks = null;

            if (_pInputDataBlocks != null)
                return true;

            // The cache is created before GetConditionalDataBlocks runs. If that call returns
            // false, the cache stays non-null, so the next call without reset returns true.
            _pInputDataBlocks = new IHBlockArray();

            List<string> vec = new List<string>();
            vec.Add(DATA_ITEM_HIER_BRANCH);
            vec.Add(DEFAULT_VALUES_ITEM_HIER_BRANCH);

            // Called before GetConditionalDataBlocks, so whatever it computes is in place when the
            // blocks are collected. FillStyleInputDataBlocksFromItemHierarchy skips this step.
            CalculateAboveGradeSFAndBelowGradeSF();

            return GetConditionalDataBlocks(vec, _pInputDataBlocks);
        }

        private bool FillStyleInputDataBlocksFromItemHierarchy(bool reset)
        {
            if (reset)
                _pInputDataBlocks = null;

            if (_pInputDataBlocks != null)
                return true;
            _pInputDataBlocks = new IHBlockArray();

            List<string> vec = new List<string>();
            vec.Add(DATA_ITEM_HIER_BRANCH);
            vec.Add(DEFAULT_VALUES_ITEM_HIER_BRANCH);
            // The style variant adds the pass-1 and style-defaults branches to the shared data and
            // default-values branches.
            vec.Add(PASS_1_ITEM_HIER_BRANCH);
            vec.Add(STYLE_DEFAULTS_ITEM_HIER_BRANCH);

            return GetConditionalDataBlocks(vec, _pInputDataBlocks);
        }

        private bool FillFoundationInputDataBlocksFromItemHierarchy(bool reset)
        {
            if (reset)
                _pInputDataBlocks = null;

            if (_pInputDataBlocks != null)
                return true;
            _pInputDataBlocks = new IHBlockArray();


            List<string> filter = new List<string>();
            filter.Add(DATA_ITEM_HIER_BRANCH);
            filter.Add(DEFAULT_VALUES_ITEM_HIER_BRANCH);
            // The foundation variant uses the pass-2 and foundation branches; the non-foundation
            // variant below uses pass 3 and the non-foundation branch.
            filter.Add(PASS_2_ITEM_HIER_BRANCH);
            filter.Add(FOUNDATION_ITEM_HIER_BRANCH);

            CalculateAboveGradeSFAndBelowGradeSF();

            return GetConditionalDataBlocks(filter, _pInputDataBlocks);
        }

        private bool FillNonFoundationInputDataBlocksFromItemHierarchy(bool reset)
        {
            if (reset)
                _pInputDataBlocks = null;

            if (_pInputDataBlocks != null)
                return true;
            _pInputDataBlocks = new IHBlockArray();

            List<string> filter = new List<string>();
            filter.Add(DATA_ITEM_HIER_BRANCH);
            filter.Add(DEFAULT_VALUES_ITEM_HIER_BRANCH);
            filter.Add(PASS_3_ITEM_HIER_BRANCH);
            filter.Add(NON_FOUNDATION_ITEM_HIER_BRANCH);

            CalculateAboveGradeSFAndBelowGradeSF();

            return GetConditionalDataBlocks(filter, _pInputDataBlocks);
        }

        protected override int GetRoomSizeFromDimensions(XVRoomDoc pRoom)
        {

            // The size index comes from the first summed dimension value, which GetF supplies,
            // compared with the square-foot thresholds in xvRoomSizes for this room's type.
            DimDoc dim = pRoom.Dim;
            DimVarsSumDoc summedVars = dim.DimVarsSum;

            GroupingType roomType = pRoom.Type;
            double firstSize;

            summedVars.GetF(out firstSize);

            // A zero size returns index 1, not 0, so an unmeasured room falls into the second size
            // band.
            if (firstSize == 0)
            {
                return 1;
            }

            int i;
            // Returns the first index whose threshold is at least firstSize, checking only the
            // first Count-1 entries, and returns Count-1 when none is. With thresholds 100, 200,
            // 300 and Count 4, a size of 150 gives 1 and a size of 500 gives 3. When Count is 0,
            // the loop does not run and 0 is returned.
            for (i = 0; i < pRoom.RoomSizeValues.Count -1 ; i++)
            {
                if (firstSize <= xvRoomSizes[(int)roomType].size[i].SF)
                    return i;
            }
            return i;
        }
        /// <summary>
        /// Records the description of a room type header. "BTH" also copies the description to
        /// the BAT, BTW, PTH and SPA slots. A type not found in RoomTypeIHValues triggers the
        /// unknown-type error box and returns false.
        /// </summary>
        private bool FillRoomTypeHeaderRec(string type, string desc, string path, string name)
        {
            // A tag that does not exist in RoomTypeIHValues gives -1 and is reported as unknown.
            int index = RoomTypeIHValues.LookupTag(type);
            if (index == -1)
            {
                OnShowErrorBox(XVRS.UNKNOWN_ROOM_TYPE_0_USED_IN_ITEM_HIERARCHY_1SLASHSLASH2(type, path, name));
                return false;
            }

            // The lookup index is used directly as a slot in _roomTypeInfo, while the BTH copies
            // index it by GroupingType values. Both orderings must therefore point to the same
            // slots.
            _roomTypeInfo[index] = desc;
            if (string.Equals(type, "BTH"))
            {
                _roomTypeInfo[(int)GroupingType.BAT] = desc;
                _roomTypeInfo[(int)GroupingType.BTW] = desc;
                _roomTypeInfo[(int)GroupingType.PTH] = desc;
                _roomTypeInfo[(int)GroupingType.SPA] = desc;
                return true;
            }

            return true;
        }

    }
}
