using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Data.XV;

namespace XV
{
    /// <summary>
    /// Resolves formula variables for the dwelling as a whole: single and two-letter dimension
    /// names from DimVars, a few counts read from the input tree, IV_ questionnaire answers, then
    /// shared and auxiliary-structure variables as fallbacks.
    /// </summary>
    public class ResEvalHandler : EvalHandler
    {
        [NotNull]
        private XVDataRes _xvData;
        [NotNull]
        private XVDataResCalc _dataCalc;
        [NotNull]
        private ABSymbolTree3Doc _pInputData;

        /// <summary>
        /// The handler keeps the passed objects rather than copies, so later changes to DimVars or
        /// to the data are seen on the next evaluation.
        /// </summary>
        public ResEvalHandler([NotNull] XVDataRes xvData, [NotNull] XVDataResCalc calcData,
            [NotNull] ABSymbolTree3Doc pInputData, [NotNull] DimVars dimVars)
            : base(EvaluatorFlags.NoFlags)
        {
            _xvData = xvData;
            _dataCalc = calcData;
            _pInputData = pInputData;
            DimVars = dimVars;
            // Must be set to the real room count before any Windows, Exterior or Bar IV_ variable
            // is evaluated.
            RoomCount = 0;
        }

        public int RoomCount { get; set; }
        [NotNull]
        public DimVars DimVars { get; set; }

        public override bool EvalVar([NotNull] string var, [NotNull] out object retResult)
        {
            // The out value defaults to 0.0 so it is set even when the method returns false.
            retResult = 0.0;

            string upvar = var.ToUpper();

            // Indexes the first character with no empty check, so an empty variable name throws
            // IndexOutOfRangeException.
            switch (upvar[0])
            {
                case 'C':
                    if (upvar.Length == 1)
                    {
                        retResult = DimVars.C;
                        return true;
                    }
                    else if (upvar == "COV")
                    {
                        int nResult = 0;
                        XVData.ReadInt(_pInputData, XVData.GetStandardFilter(), "COVERED", ref nResult);
                        retResult = nResult;
                        return true;
                    }
                    break;
                case 'E':
                    if (upvar == "ENC")
                    {
                        int nResult = 0;
                        XVData.ReadInt(_pInputData, XVData.GetStandardFilter(), "ENCLOSED", ref nResult);
                        retResult = nResult;
                        return true;
                    }
                    break;
                case 'F':
                    if (upvar.Length == 1)
                    {
                        retResult = DimVars.F;
                        return true;
                    }
                    break;
                case 'H':
                    if (upvar.Length == 2 && upvar[1] == 'H')
                    {
                        retResult = DimVars.HH;
                        return true;
                    }
                    break;
                case 'I':
                    // IV_ variables have the form IV_<section>_<tag>; the tag may itself contain
                    // underscores because only the first underscore after the prefix splits the
                    // name. For example IV_KIT_SINK_CNT gives section KIT and tag SINK_CNT.
                    if (upvar.IndexOf("IV_") == 0)
                    {
                        // Slices the original-case name, not upvar, so section and tag keep their
                        // case for the comparisons and lookups below.
                        string afterDbl = var.Substring(3);
                        int secUnderPos = afterDbl.IndexOf('_');
                        if (secUnderPos == -1)
                            return false;

                        string section = afterDbl.Substring(0, secUnderPos);
                        string tag = afterDbl.Substring(secUnderPos + 1);
                        double counter;


#if false // Storage to EXTENAssist are sections of another version of the question sections.
                        if (section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.Storage] ||
                            section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.Plumbing] ||
                            section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.OtherFeatures] ||
                            section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.UtilityRoom] ||
                            section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.Kitchen] ||
                            section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.Foundation1] ||
                            section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.Foundation2] ||
                            section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.Appliances] ||
                            section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.Fixtures] ||
                            section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.BUENG] ||
                            section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.Construction] ||
                            section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.RoomGeometry] ||
                            section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.RoomGeometry2] ||
                            section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.Fireplace] ||
                            section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.EXTEN] ||
                            section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.EXTENAssist])
#else
                        // The sections of this version that apply with no room given are the house-wide ones.
                        if (_xvData.IsHouseQuestionSection(section))
#endif
                        {
                            // House-wide sections are read from the calc's own input data; a room's own
                            // sections from the room's answers.
                            counter = XVData.GetInputDataPoint(_dataCalc.InputData, section, tag);
                        }
                        else
                        {
                            counter = XVData.GetInputDataPoint(_pInputData, section, tag);

#if false // Windows1-3, Exterior and Bar are sections of another version of the question sections.
                            if (section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.Windows1] ||
                                section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.Windows2] ||
                                section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.Windows3] ||
                                section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.Exterior] ||
                                section == XVData.xvDataQuestSectTags[(int)XVData.QuestionSect.Bar])
                            {
                                // Per-room share: Windows, Exterior and Bar answers are read from
                                // the dwelling-level input and split evenly across RoomCount
                                // rooms, e.g. 6 windows over 3 rooms gives 2.0. RoomCount starts
                                // at 0 and must be set first; double division by zero yields
                                // Infinity or NaN rather than throwing.
                                counter /= RoomCount;
                            }
#endif
                        }

                        retResult = counter;
                        // In debug walking mode a zero answer counts as resolved only if the tag
                        // is a real question in that section; a zero for an unknown tag returns
                        // false so the evaluator reports the variable as undefined.
                        if (_xvData._walkingDebugIH && counter == 0.0)
                        {
                            int sectIdx = _xvData.GetQuestionSectionIndex(section);
                            if (sectIdx > -1)
                            {
                                Questions quests = _xvData.GetQuestions(sectIdx);


                                for (int i = 0, numQuests = quests.Count; i < numQuests; ++i)
                                {
                                    if (tag == quests[i].Tag)
                                    {
                                        return true;
                                    }
                                }
                            }
                            // Reached both when the section tag is not recognised and when no
                            // question matches the tag.
                            return false;
                        }
                        return true;
                    }
                    break;
                case 'L':
                    if (upvar.Length == 2 && upvar[1] == 'L')
                    {
                        retResult = DimVars.LL;
                        return true;
                    }
                    else if (upvar.Length == 2 && upvar[1] == 'W')
                    {
                        retResult = DimVars.LW;
                        return true;
                    }
                    break;
                case 'N':
                    if (upvar == "NUM_CARS")
                    {
                        retResult = DimVars.NumberOfCars;
                        return true;
                    }
                    else if (upvar == "NCW")
                    {
                        int nResult = 0;
                        XVData.ReadInt(_pInputData, XVData.GetStandardFilter(), "NUM_CARPORT_WALLS", ref nResult);
                        retResult = nResult;
                        return true;
                    }
                    break;
                case 'O':
                    if (upvar == "OF")
                    {
                        int nResult = 0;
                        XVData.ReadInt(_pInputData, XVData.GetStandardFilter(), "OUTDOOR_FIREPLACES", ref nResult);
                        retResult = nResult;
                        return true;
                    }
                    break;
                case 'P':
                    if (upvar.Length == 2 && upvar[1] == 'C')
                    {
                        retResult = DimVars.PC;
                        return true;
                    }
                    else if (upvar.Length == 2 && upvar[1] == 'F')
                    {
                        retResult = DimVars.PF;
                        return true;
                    }
                    break;
                case 'S':
                    if (upvar.Length == 2 && upvar[1] == 'W')
                    {
                        retResult = DimVars.SW;
                        return true;
                    }
                    else if (upvar.Length == 2 && upvar[1] == 'Y')
                    {
                        retResult = DimVars.SY;
                        return true;
                    }
                    break;
                case 'W':
                    // The single-letter W is taken from DimVars only when there is no auxiliary
                    // structure; otherwise it falls through to the shared and auxiliary lookups
                    // further down.
                    if (upvar.Length == 1 && _xvData.AuxiliaryStructure == null)
                    {
                        retResult = DimVars.W;
                        return true;
                    }
                    else if (upvar.Length == 2 && upvar[1] == 'C')
                    {
                        retResult = DimVars.WC;
                        return true;
                    }
                    else if (upvar.Length == 2 && upvar[1] == 'W')
                    {
                        retResult = DimVars.WW;
                        return true;
                    }
                    break;
                default:
                    break;
            }

            // Anything not matched above, including names whose branch did not return, goes to
            // shared variables first, then to auxiliary structures, in that order, so a shared
            // variable hides an auxiliary one of the same name.
            double dVal;
            if (_xvData.GetSharedVariable(_dataCalc, var, out dVal))
            {
                retResult = dVal;
                return true;
            }

            if (_xvData.AuxiliaryStructure != null && _xvData.EvalAuxilaryStructuresVar(upvar, out retResult))
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Evaluator for structure-level formulas. Unlike ResEvalHandler it always reads IV_ answers
    /// from the calc's own input data and never divides them by a room count.
    /// </summary>
    public class ResEvalHandlerS : EvalHandler
    {
        [NotNull]
        private XVDataRes _xvData;
        [NotNull]
        private XVDataResCalc _dataCalc;
        public ResEvalHandlerS([NotNull] XVDataRes xvData, [NotNull] XVDataResCalc calcData)
            : base(EvaluatorFlags.NoFlags)
        {
            _xvData = xvData;
            _dataCalc = calcData;
        }

        public override bool EvalVar([NotNull] string var, [NotNull] out object retResult)
        {
            retResult = 0.0;

            string varCopy = var;
            if (varCopy.ToUpper().IndexOf("IV_") == 0)
            {
                string afterDbl = varCopy.Substring(3);
                int secUnderPos = afterDbl.IndexOf('_');
                if (secUnderPos == -1)
                    return false;

                string section = afterDbl.Substring(0, secUnderPos);
                string tag = afterDbl.Substring(secUnderPos + 1);
                double ivVal = XVData.GetInputDataPoint(_dataCalc.InputData, section, tag);

                retResult = ivVal;
                // Same debug rule as the dwelling handler: a zero value resolves only when the tag
                // is a known question of the section.
                if (_xvData._walkingDebugIH && ivVal == 0.0)
                {
                    int sectIdx = _xvData.GetQuestionSectionIndex(section);
                    if (sectIdx > -1)
                    {
                        Questions quests = _xvData.GetQuestions(sectIdx);
                        
                        for (int j = 0, numQuests = quests.Count; j < numQuests; ++j)
                        {
                            if (tag == quests[j].Tag)
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }

                return true;
            }
            else if (varCopy.ToUpper().StartsWith("WINC_"))
            {
                // WINC_ names are WINC_<section>_<material>_<sizeCode> with an optional fifth
                // _<styles> token, so 4 or 5 tokens are accepted. Because the split is on every
                // underscore, none of these parts may contain an underscore.
                string[] tokens = varCopy.Split(new char[] { '_' });
                if (tokens.Length < 4 || tokens.Length > 5)
                    return false;

                string section = tokens[1];
                string mat = tokens[2];
                string sizeCode = tokens[3];

                string styles = string.Empty;
                if (tokens.Length == 5) // Styles exist, too
                    styles = tokens[4];

                XVWindowsDoc win;
                // With no windows document on the data, the windows of a new document are used
                // instead.
                if (_xvData.Windows == null)
                {
                    XVDoc newxv = _xvData.NewXVDoc;
                    win = newxv.XVWindows;
                }
                else
                {
                    win = _xvData.Windows;
                }

                int winInc = win.GetMaterialTypeSizeFeatures(section, mat, sizeCode, styles);

                retResult = winInc;
                return true;
            }

            switch (varCopy.ToUpper())
            {
                case "LL":
                    // Index 1 of StructX and StructY is used; the arrays must hold at least two
                    // entries or this throws.
                    retResult = _dataCalc.StructX[1];
                    return true;
                case "WW":
                    retResult = _dataCalc.StructY[1];
                    return true;
                case "SF":
                    retResult = _dataCalc.TotalSF;
                    return true;
                case "AFF":
                    retResult = _dataCalc.AffluenceFactor;
                    return true;
                case "ASF":
                    retResult = _xvData.AboveGradeSF;
                    return true;
                case "QP":
                    retResult = _xvData.QualityPoints;
                    return true;
                case "RQP":
                    retResult = _xvData.RoomQualityPoints;
                    return true;
                case "TBSF":
                    retResult = _xvData.TotalBasementSF;
                    return true;
                default:
                    {
                        double dVal;
                        if (_xvData.GetSharedVariable(_dataCalc, varCopy, out dVal))
                        {
                            retResult = dVal;
                            return true;
                        }
                        break;
                    }
            }

            return false;
        }
    }


    /// <summary>
    /// One room of the estimate. Its settings live as answers in XpertVars under fixed tag names,
    /// and the section and tag edit flags are kept as comma-separated lists.
    /// </summary>
    public class XVRoomDoc : GroupingDoc
    {
        // Constants
        public const double XV_RD_STANDARD_HEIGHT = 8.0;

        public const string TAG_SUMMARY_GROUP = "ROOM_SUMMARY_GROUP";
        public const string TAG_ROOM_SIZE = "ROOM_SIZE";
        public const string TAG_SEQUENCE_NUM = "SEQUENCE_NUM";
        public const string TAG_SEEN_SECTIONS = "SEEN_SECTIONS";
        public const string TAG_EDITED_SECTIONS = "EDITED_SECTIONS";
        public const string TAG_EDITED_TAGS_FOR_SECTION = "EDITED_TAGS_FOR_SECTION_";
        public const string TAG_EDITED_VARS = "EDITED_VARS";

        // Data Members
        public XVRoomsDoc _pXVRoomsDoc = null;


        // Constructors
        public XVRoomDoc()
            : base()
        {
        }
        public XVRoomDoc(XVRoomDoc pPeer)
            : base(pPeer)
        {
            // Copies the reference to the parent rooms collection, so the copy and the peer share
            // the same parent.
            _pXVRoomsDoc = pPeer._pXVRoomsDoc;
        }

        public void Assign(XVRoomDoc pPeer)
        {
            base.Assign(pPeer);
            _pXVRoomsDoc = pPeer._pXVRoomsDoc;
        }


        // Methods

        public XVData XVData
        {
            get
            {
                // Needs _pXVRoomsDoc to be set; a room without a parent throws
                // NullReferenceException here and in every accessor that goes through XVData.
                return _pXVRoomsDoc.XVData;
            }
        }

        public XVRoomsDoc XVRooms
        {
            get
            {
                return _pXVRoomsDoc;
            }

            set
            {
                _pXVRoomsDoc = value;
            }
        }

        public bool IsInitialized
        {
            get
            {
                // Reads without the init check; going through GetVarS32 would call IsInitialized
                // again and never return.
                int init = GetVarS32NoInit("XV_INITIALIZED");
                return (init != 0);
            }
        }

        public string RoomQuality
        {
            get
            {
                return GetVarString("ROOM_QUALITY");
            }

            set
            {
                PutVarString("ROOM_QUALITY", value);
            }
        }

        /// <summary>
        /// Maps a quality tag to its points: MF 0, ST 1, A 20, H 33, C 45, P 60. Any other tag,
        /// null included, gives 0, the same as MF.
        /// </summary>
        public double GetRoomQualityPointsFromTag(string tag)
        {
            double pts = .0;
            if (tag == "MF")
            {
                pts = 0.0;
            }
            else if (tag == "ST")
            {
                pts = 1.0;
            }
            else if (tag == "A")
            {
                pts = 20.0;
            }
            else if (tag == "H")
            {
                pts = 33.0;
            }
            else if (tag == "C")
            {
                pts = 45.0;
            }
            else if (tag == "P")
            {
                pts = 60.0;
            }
            return pts;
        }

        public double RoomQualityPoints
        {
            get
            {
                return GetDouble("ROOM_QUALITY_POINTS");
            }

            set
            {
                PutDouble("ROOM_QUALITY_POINTS", value);
            }
        }

        public int SequenceNum
        {
            get
            {
                return GetVarS32(TAG_SEQUENCE_NUM);
            }

            set
            {
                PutVarS32(TAG_SEQUENCE_NUM, value);
            }
        } // SequenceNum

        public string RoomSummaryGroup // Room Summary Group
        {
            get
            {
                return GetVarString(TAG_SUMMARY_GROUP);
            }

            set
            {
                PutVarString(TAG_SUMMARY_GROUP, value);
            }
        }

        public int RoomSize
        {
            get
            {
                // The size is stored as a tag and turned into an index through the size values for
                // this room, so the index depends on the room's current size table.
                return RoomSizeValues.LookupTag(GetVarString(TAG_ROOM_SIZE));
            }

            set
            {
                PutVarString(TAG_ROOM_SIZE, RoomSizeValues.GetTag(value));
            }
        }

        public string QuestionSectionsSeen
        {
            get
            {
                return GetVarString(TAG_SEEN_SECTIONS);
            }
        }

        /// <summary>
        /// Rebuilds the seen list with this section taken out, then appends it again when value is
        /// true. The result holds the tag at most once and a newly seen section goes last.
        /// </summary>
        public void PutQuestionSectionSeen(int qs, bool value)
        {
            string sections = QuestionSectionsSeen;
            string strUpdatedSections = "";
            if (!value)
            {
                // Splitting an empty string gives one empty entry. It is kept, but the comma logic
                // means no stray separator is written.
                string[] origSections = sections.Split(new char[] { ',' });
                foreach (string sect in origSections)
                {
                    if (XVData.GetQuestionSectionTag(qs) != sect)
                    {
                        if (strUpdatedSections.Length > 0)
                        {
                            strUpdatedSections += ",";
                        }

                        strUpdatedSections += sect;
                    }
                }
            }
            else if (value)
            {
                string[] origSections = sections.Split(new char[] { ',' });
                foreach (string sect in origSections)
                {
                    if (XVData.GetQuestionSectionTag(qs) != sect)
                    {
                        if (strUpdatedSections.Length > 0)
                        {
                            strUpdatedSections += ",";
                        }

                        strUpdatedSections += sect;
                    }
                }
                if (strUpdatedSections.Length > 0)
                {
                    strUpdatedSections += ",";
                }

                strUpdatedSections += XVData.GetQuestionSectionTag(qs);
            }

            PutVarString(TAG_SEEN_SECTIONS, strUpdatedSections);
        }

        public string QuestionSectionsEdited
        {
            get
            {
                return GetVarString(TAG_EDITED_SECTIONS);
            }
        }

        public bool IsFamilyRoom
        {
            get
            {
                return Code.Contains("FAMILY");
            }
        }

        public bool GetQuestionSectionEdited(int qs)
        {
            string sections = QuestionSectionsEdited;
            string strTag = XVData.GetTagForQuestionSection(qs);
            // This is a substring test, so a tag that is part of a longer edited tag also reads as
            // edited.
            if (sections.Contains(strTag))
            {
                return true;
            }

            return false;
        }

        public int GetItemValue(ABPairSet filter, string tag)
        {
            ABPair pair = new ABPair(tag, 0);
            this.XpertVars.GetAnswer(filter, pair);
            return pair.Answer.GetInt();
        }

        public void PutQuestionSectionEdited(int qs, bool value)
        {
            string sections = QuestionSectionsEdited;
            string strTag = XVData.GetTagForQuestionSection(qs);

            if (value)
            {
                if (!sections.Contains(strTag))
                {
                    if (sections.Length > 0)
                    {
                        sections += ",";
                    }

                    sections += strTag;
                }
            }
            else
            {
                if (sections.Contains(strTag))
                {
                    // Removes entries equal to the tag together with their separators, so "A,B"
                    // becomes "A".
                    sections = string.Join(",", sections.Split(new char[] { ',' }).Where(s => s != strTag).ToArray());
                }
            }

            PutVarString(TAG_EDITED_SECTIONS, sections);
        }

        public string GetTagsEditedForQuestionSection(int qs)
        {
            string strTag = XVData.GetTagForQuestionSection(qs);
            string strVarTag = TAG_EDITED_TAGS_FOR_SECTION;
            strVarTag += strTag;
            return GetVarString(strVarTag);
        }

        public bool GetTagEditedForQuestionSection(int qs, string tag)
        {
            bool retEdited = false;
            string tagsEdited = GetTagsEditedForQuestionSection(qs);
            // Substring match, so a short tag matches inside a longer edited tag.
            if (tagsEdited.Contains(tag))
            {
                retEdited = true;
            }

            return retEdited;
        }


        public void PutTagEditedForQuestionSection(int qs, string tag, bool value)
        {
            string strTag = XVData.GetTagForQuestionSection(qs);
            string strVarTag = TAG_EDITED_TAGS_FOR_SECTION;
            strVarTag += strTag;

            string tagsEdited = GetTagsEditedForQuestionSection(qs);

            if (value)
            {
                if (!tagsEdited.Contains(tag))
                {
                    if (tagsEdited.Length > 0)
                    {
                        tagsEdited += ",";
                    }

                    tagsEdited += tag;
                }
            }
            else
            {
                if (tagsEdited.Contains(tag))
                {
                    // Removes entries equal to the tag together with their separators.
                    tagsEdited = string.Join(",", tagsEdited.Split(new char[] { ',' }).Where(t => t != tag).ToArray());
                }
            }

            PutVarString(strVarTag, tagsEdited);
        }
        public bool GetVarEdited(int var)
        {
            XVValues varVals = XVData.RoomVars;
            BitArray barr = varVals.TagListToBitFlags(GetVarString(TAG_EDITED_VARS));
            // Indexes outside the flag array read as not edited rather than throwing.
            return (var > -1 && var < barr.Count && barr[var]);
        }
        public void PutVarEdited(int var, bool value)
        {
            XVValues varVals = XVData.RoomVars;
            BitArray barr = varVals.TagListToBitFlags(GetVarString(TAG_EDITED_VARS));
            // Out-of-range indexes are ignored and nothing is written.
            if (var > -1 && var < barr.Count)
            {
                barr[var] = value;
                PutVarString(TAG_EDITED_VARS, varVals.BitFlagsToTagList(barr));
            }
        }

        public void PutListRoomHeight(double height)
        {
            DimDoc aDim = this.Dim;

            // Check to see if we already have s dim
            DimSubroomDoc aDimSub = new DimSubroomDoc();
            DimSubroomVarsIXVIVANDoc aDimSubVar;

            // When a subroom already exists, only the first one gets the new height and no second
            // subroom is made.
            if (aDim.GetFirst(out aDimSub))
            {
                // Existing subroom
                aDimSubVar = aDimSub.DimVarsIXVIVAN;
                aDimSubVar.PutHH(height);
                return;
            }

            // Need to create a subroom
            aDimSub = new DimSubroomDoc();
            aDimSubVar = aDimSub.DimVarsIXVIVAN;
            aDimSub.Name = "XV Room";
            aDimSubVar.PutHH(height);
            // The new subroom is only added after its height is set.
            aDim.Add(null, aDimSub);
        }


        public bool AllRequiredSectionsSeen()
        {
            string sections = XVData.GetRoomQuestionSections(this, true);
            // A room with no required sections counts as complete even if nothing was seen.
            if (sections == null || sections.Length == 0)
            {
                return true;
            }

            string seenSections = QuestionSectionsSeen;
            if (seenSections == null || seenSections.Length == 0)
            {
                return false;
            }

            string[] strSections = sections.Split(new char[] { ',' });
            string[] strSeenSections = seenSections.Split(new char[] { ',' });

            // Every required section must be in the seen list; extra seen sections do not matter
            // and order is ignored.
            foreach (string symbol in strSections)
            {
                bool found = false;
                foreach (string strSeen in strSeenSections)
                {
                    if (strSeen == symbol)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found) // Something required is not seen
                {
                    return false;
                }
            }

            return true;
        }

        public XVValues RoomSizeValues
        {
            get
            {
                return XVData.GetRoomSizeValues(this);
            }
        }

        public string GarageSubtype
        {
            get
            {
                return GetVarString("GARAGE_SUBTYPE");
            }

            set
            {
                PutVarString("GARAGE_SUBTYPE", value);
            }
        }

        public string DeckShape
        {
            get
            {
                return GetVarString("DECK_SHAPE");
            }

            set
            {
                PutVarString("DECK_SHAPE", value);
            }
        }

        public int DeckHeight
        {
            get
            {
                return GetVarS32("DECK_HEIGHT");
            }

            set
            {
                PutVarS32("DECK_HEIGHT", value);
            }
        }

        public int DeckLevels
        {
            get
            {
                return GetVarS32("DECK_LEVELS");
            }

            set
            {
                PutVarS32("DECK_LEVELS", value);
            }
        }

        public int LanaiHeight
        {
            get
            {
                return GetVarS32("LANAI_HEIGHT");
            }

            set
            {
                PutVarS32("LANAI_HEIGHT", value);
            }
        }

        public int YearBuilt
        {
            get
            {
                return GetVarS32("YEAR_BUILT");
            }

            set
            {
                PutVarS32("YEAR_BUILT", value);
            }
        }

        public double Subtotal
        {
            get
            {
                return GetDouble("SUBTOTAL");
            }

            set
            {
                PutDouble("SUBTOTAL", value);
            }
        }

        public double SubtotalACV
        {
            get
            {
                return GetDouble("SUBTOTAL_ACV");
            }

            set
            {
                PutDouble("SUBTOTAL_ACV", value);
            }
        }

        public bool FoundationTypeEdited // Garage
        {
            get
            {
                return GetBool("FT_EDITED");
            }

            set
            {
                PutBool("FT_EDITED", value);
            }
        }

        public int TotalSF
        {
            get
            {
                return GetVarS32("TOTAL_SF");
            }

            set
            {
                PutVarS32("TOTAL_SF", value);
            }
        }

        public int Covered
        {
            get
            {
                return GetVarS32("COVERED");
            }

            set
            {
                PutVarS32("COVERED", value);
            }
        }

        public int CarportWalls // Added for Carport (Optional Number of Walls)
        {
            get
            {
                return GetVarS32("NUM_CARPORT_WALLS");
            }

            set
            {
                PutVarS32("NUM_CARPORT_WALLS", value);
            }
        }

        public int Enclosed
        {
            get
            {
                return GetVarS32("ENCLOSED");
            }

            set
            {
                PutVarS32("ENCLOSED", value);
            }
        }

        public bool Heated
        {
            get
            {
                return GetBool("HEATED");
            }

            set
            {
                PutBool("HEATED", value);
            }
        }

        public bool BuiltOverPool
        {
            get
            {
                return GetBool("BUILT_OVER_POOL");
            }

            set
            {
                PutBool("BUILT_OVER_POOL", value);
            }
        }

        public int OutdoorFireplaces
        {
            get
            {
                return GetVarS32("OUTDOOR_FIREPLACES");
            }

            set
            {
                PutVarS32("OUTDOOR_FIREPLACES", value);
            }
        }

        public bool BelowGrade
        {
            get // basement 
            {
                return GetBool("BELOW_GRADE");
            }

            set
            {
                PutBool("BELOW_GRADE", value);
                // MF is only allowed below grade. Clearing BelowGrade moves an MF room to ST and
                // updates its points with it, so the two fields stay in step.
                if (!value && RoomQuality == "MF") // If quality was MasterPiece and now not below grade change it to Stock
                {
                    RoomQuality = "ST"; // Stock
                    RoomQualityPoints = GetRoomQualityPointsFromTag("ST");
                }
            }
        }

        public double GetDouble(string name)
        {
            double dvalOut = 0.0;
            XVData.ReadDouble(this.XpertVars, XVData.GetStandardFilter(), name, ref dvalOut);
            return dvalOut;
        } // GetDouble

        public void PutDouble(string name, double value)
        {
            XVData.WriteDouble(this.XpertVars, XVData.GetStandardFilter(), name, value);
        } // PutDouble

        public int GetVarS32(string name)
        {
            // Integer and bool reads first initialise the room's defaults when needed. Double and
            // string reads skip this and return 0.0 or "" on an uninitialised room.
            if (!IsInitialized)
            {
                this.XVData.InitializeRoom(this);
            }

            int value = GetVarS32NoInit(name);

            return value;
        } // GetVarS32

        public bool GetBool(string name)
        {
            if (!IsInitialized)
            {
                this.XVData.InitializeRoom(this);
            }

            bool valOut = false;
            XVData.ReadBool(this.XpertVars, XVData.GetStandardFilter(), name, ref valOut);
            return valOut;
        }

        int GetVarS32NoInit(string name)
        {
            int valOut = 0;
            XVData.ReadInt(this.XpertVars, XVData.GetStandardFilter(), name, ref valOut);
            return valOut;
        } // GetVarS32NoInit

        public void PutVarS32(string name, int value)
        {
            XVData.WriteInt(this.XpertVars, XVData.GetStandardFilter(), name, value);
        } // PutVarS32

        public void PutBool(string name, bool value)
        {
            XVData.WriteBool(this.XpertVars, XVData.GetStandardFilter(), name, value);
        }

        public string GetVarString(string name)
        {
            string strOut = "";
            this.XVData.ReadString(this.XpertVars, XVData.GetStandardFilter(), name, ref strOut);
            return strOut;
        } // GetVarString

        public void PutVarString(string name, string value)
        {
            XVData.WriteString(this.XpertVars, XVData.GetStandardFilter(), name, value);
        } // PutVarString

        // Hnadles multiple answers in a section by returning the first
        // double answer we find.
        public double GetDouble(int qs)
        {
            ABPairSet filter = new ABPairSet();
            XVData.CreateSectionFilter(filter, XVData.GetQuestionSectionTag(qs));
            Questions questions = XVData.GetQuestions(qs);
            for (int j = 0, numQuests = questions.Count; j < numQuests; ++j)
            {
                string tag = questions[j].Tag;
                ABPair ans = new ABPair(tag, 0);
                XpertVars.GetAnswer(filter, ans);
                int count = ans.Answer.GetInt();
                if (count > 0)
                {
                    double d;
                    if (SysConvert.StringToDouble(tag, out d))
                    {
                        return d;
                    }
                    else
                    {
                        return 0.0;
                    }
                }
            }
            return 0.0;
        }

        [MethodCertified(TranslateInBusi = true)]
        public void SetCodeAndDesc(
            string name, Ixrerio.Interface.ITables.IGroupCode grpCodTbl, int idValue, Ixrerio.Interface.ITables.Translator translator)
        {
            string desc;
            // Known group names are numbered by id, e.g. "Kitchen" with id 2 gives "Kitchen2".
            // Unknown names become "Room"+id.
            if (grpCodTbl.Exists(name))
            {
                desc = name + idValue;
            }
            else
            {
                desc = "Room" + idValue;
            }
            // The code is built from the translated display text, while Desc keeps the
            // untranslated text.
            Code = Ixrerio.Busi.EstimateData.SketchClient.GetValidCodeFromName(translator.GrpDescToDisplay(desc));
            Desc = desc;
        }
    }
}
