/*
 * Part of XVData that turns item-hierarchy data into answers, item lists and price items for the
 * primary occupancy and for secondary occupancies. Default-value blocks are parsed line by line as
 * SECTION, TAG and VALUE commands, and each VALUE is weighted by its block percent through
 * GetSectionVal. The result is either added into the stored answers or added onto the Percent of
 * matching item-info entries of a secondary occupancy. Secondary-occupancy work runs against the
 * shared project input data: purpose, profile, edited flags, wall count and answers are saved,
 * swapped for the occupancy's own values, used, then put back. The GatherAndExtractItems family
 * builds calculation paths and pulls structure items from them into a PLItemArray.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Data.ProjDoc;
using Core.Sys;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.EstimateData;

namespace XV
{
    public abstract partial class XVData
    {
        //------------------------------------------------------------------------
        //------------------------------------------------------------------------
        private void FillCommonFixturesDefaultInputDataForPrimaryOccupancy(Int32 questionSectionCount, double[] fractions, IHBlockArray pInputDataBlocks, int tcQuestionSection, bool useDefaults)
        {
            // Does nothing when useDefaults is false. Otherwise it parses every cached default
            // block for the type-of-construction section and adds each weighted VALUE into the
            // stored answers. A VALUE is kept only when its section passes ProcessSection and is
            // on the list for the estimate type: CSF, FP and HC for commercial; FE, STF, AC and HA
            // for agricultural. The same fractions array is passed to every GetSectionVal call in
            // the run.
            if (useDefaults)
            {
                // This is the live answer tree, not a snapshot, so every SaveAnswer further down
                // changes the project data directly.
                ABSymbolTree3Doc pOrigInputData = ((ProjectDoc)EstData).Info.XpertVars;
                // Runs before any block is parsed. Later values are added onto whatever answer is
                // already stored for the same tag, so anything this call leaves in place becomes
                // the starting total.
                WipeExistingCommonFixturesAnswers(pOrigInputData);

                // Fills pInputDataBlocks for the given type-of-construction section. The caller's
                // array is filled here and then read in the loop below.
                FillInputDataBlocksFromCachedItemHierarchy(pInputDataBlocks, tcQuestionSection);

                // Each block is parsed on its own. Section, tag and processTag start again for
                // every block, so a VALUE never uses a SECTION or TAG from an earlier block.
                Int32 iEnd = pInputDataBlocks.Count;
                for (Int32 ii = 0; ii < iEnd; ++ii)
                {
                    Int32 pos = 0;
                    string lineType;
                    string value;
                    bool isComment;
                    string section = string.Empty;
                    string tag = string.Empty;
                    bool processTag = true;
                    // ParseCommand moves pos forward through the block's Data and returns false at
                    // the end of it. Comment lines are reported through isComment but are not
                    // treated differently here. Only the SECTION, TAG and VALUE line types are
                    // acted on; any other type is skipped.
                    while (ParseCommand(out lineType, out value, ref pos, out isComment, pInputDataBlocks[ii].Data, pInputDataBlocks[ii].Path, ""))
                    {
                        if (lineType == "SECTION")
                        {
                            // The section stays in force for all later TAG and VALUE lines in this
                            // block until the next SECTION line.
                            section = value;
                        }
                        else if (lineType == "TAG")
                        {
                            tag = value;
                            // The tag is checked against the numeric index of the current section.
                            // The result is kept in processTag and applies to every VALUE that
                            // follows, until the next TAG line.
                            Int32 section1 = GetQuestionSectionFromQuestionSectionTag(section, QuestionSectionCount);
                            processTag = ProcessTag(section1, tag);
                        }
                        else if (lineType == "VALUE")
                        {
                            // -1 means no section matched. OnlyProcessIfNotEdited then stores
                            // nothing for this VALUE.
                            Int32 processSection = -1;
                            // Finds the index whose tag equals the current section name. For a
                            // commercial estimate with section equal to the CSF tag, the loop
                            // stops there with processSection set to CSFSection.
                            for (Int32 ss = 0; ss < questionSectionCount; ss++)
                            {
                                if (section == GetQuestionSectionTag(ss))
                                {
                                    // When the matching section passes ProcessSection, the loop
                                    // always stops. The index is recorded only if it is on the
                                    // list for the estimate type. Any other index, or an estimate
                                    // that is neither commercial nor agricultural, leaves
                                    // processSection at -1.
                                    if (ProcessSection(ss))
                                    {
                                        if (IsCommercial)
                                        {
                                            if ((ss == CSFSection) ||
                                                (ss == FPSection) ||
                                                (ss == HCSection)
                                                )
                                            {
                                                processSection = ss;
                                                break;
                                            }
                                        }
                                        else if (IsAgricultural)
                                        {
                                            if ((ss == FESection) ||
                                                (ss == STFSection) ||
                                                (ss == ACSection) ||
                                                (ss == HASection)
                                                )
                                            {
                                                processSection = ss;
                                                break;
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                            // Called for every VALUE line, even unmatched ones. The -1 and
                            // processTag checks are made inside the callee.
                            OnlyProcessIfNotEdited(pOrigInputData, pInputDataBlocks, ii, value, section, tag, processSection, processTag, fractions);
                        }
                    }
                }
            }
        }
        //------------------------------------------------------------------------
        // Only store default input for the common fixtures question if the common fixtures question not edited yet.
        //------------------------------------------------------------------------
        private void OnlyProcessIfNotEdited(ABSymbolTree3Doc pInputData, IHBlockArray pInputDataBlocks, Int32 blockPos, string value, string section, string tag, Int32 processSection, bool processTag, double[] fractions)
        {
            // Nothing is stored for a section that was not chosen, or for a tag that ProcessTag
            // turned down.
            if (processSection != -1)
            {
                if (processTag)
                {
                    // The cast comes before the division, so a block Percent of 40 gives 0.4 and
                    // not an integer result of 0.
                    double percent = (double)pInputDataBlocks[blockPos].Percent / 100;
                    // The value has already been weighted by the block percent and rounded to an
                    // integer. The shared fractions array goes along with it.
                    Int32 sectionVal = GetSectionVal(value, processSection, pInputData, percent, fractions);

                    //+Now add the other values previously stored in this section
                    ABPairSet sectionFilter = new ABPairSet();
                    // Limits the lookup and save to answers under this section, so the same tag in
                    // different sections keeps separate totals.
                    CreateSectionFilter(sectionFilter, section);
                    ABPair tagpair = new ABPair(tag, 0.0);

                    // This lets several blocks add up for one tag. If 30 is computed and 20 is
                    // already stored for the tag in this section, 50 is saved. If nothing is
                    // stored yet, the new value alone is saved.
                    if (pInputData.GetAnswer(sectionFilter, tagpair))
                    {
                        sectionVal = sectionVal + tagpair.Answer.GetInt();
                    }
                    //-Now add the other values previously stored in this section

                    ABPair fTagFract = new ABPair(tag, sectionVal);
                    pInputData.SaveAnswer(sectionFilter, fTagFract);
                }
            }
        }

        /// <summary>
        /// Empty hook in this class. A derived class may override it; the base does nothing.
        /// </summary>
        protected virtual void FillStructureDefaultInputDataForSecondaryOccupancies() { }
        /// <summary>
        /// Empty hook in this class, with no structural-options filling in the base.
        /// </summary>
        protected virtual void FillStructuralOptionsDefaultInputDataForSecondaryOccupancies() { }
        /// <summary>
        /// Empty hook in this class, with no common-fixtures filling in the base.
        /// </summary>
        protected virtual void FillCommonFixturesDefaultInputDataForSecondaryOccupancies() { }
        /// <summary>
        /// Walks a set of secondary occupancies and every nested set of additional uses, calling
        /// itself for each level, so the recursion is as deep as the nesting. Only entries flagged
        /// for reset are cleared and rebuilt. The nested set is visited for every entry, whether or
        /// not that entry was flagged.
        /// </summary>
        private void FillStructuralOptionsInputsAndDefaultsForSecondaryOcc(XVSecondaryOccupanciesDoc secondaryOccupanciesDoc)
        {
            XVSecondaryOccupancyDoc secondaryOccDoc = new XVSecondaryOccupancyDoc();
            // secondaryOccDoc is both the cursor and the output of GetNext, so it holds each entry
            // in turn. Changes to it, such as the reset flag, are made on that same object.
            if (secondaryOccupanciesDoc.GetFirst(secondaryOccDoc))
            {
                do
                {
                    if (secondaryOccDoc.StructuralOptionsDataNeedsReset)
                    {
                        ClearStructuralOptionsForSecondaryOcc(secondaryOccDoc);
                        // The list is rebuilt only for commercial estimates or attached
                        // occupancies. A detached agricultural occupancy is cleared and left
                        // empty.
                        if (IsCommercial || secondaryOccDoc.Attached)
                        {
                            // Calls the single-occupancy overload below, not this method, because
                            // the argument is one occupancy doc.
                            FillStructuralOptionsInputsAndDefaultsForSecondaryOcc(secondaryOccDoc);
                        }
                        // Cleared only after a rebuild, so an entry is not rebuilt again on the
                        // next walk unless something sets the flag again.
                        secondaryOccDoc.StructuralOptionsDataNeedsReset = false;
                    }
                    XVSecondaryOccupanciesDoc additionalOccUsesDoc = secondaryOccDoc.AdditionalOccupanciesUses;
                    FillStructuralOptionsInputsAndDefaultsForSecondaryOcc(additionalOccUsesDoc);
                } while (secondaryOccupanciesDoc.GetNext(secondaryOccDoc, secondaryOccDoc));
            }
        }
        /// <summary>
        /// Runs the structure input and default filling for one secondary occupancy while the
        /// shared project state is swapped to that occupancy. Purpose, profile, the
        /// type-of-construction edited flag, the answer tree and the square-footage detail are
        /// saved first and put back at the end. Callers see no change to the primary occupancy's
        /// data, except what the fill methods write into secondaryOccDoc.
        /// </summary>
        protected void FillStructureInputsAndDefaultsForSecondaryOcc(XVSecondaryOccupancyDoc secondaryOccDoc, bool clearTypeOfConstruction, bool clearFoundation, bool clearESO, bool clearGlobal)
        {
            //+Store values for the current input data
            string origPOU = PurposeOrUse;
            double origPlanetNum = Profile;
            int tSection = TCSection;
            bool tSectionEdited = GetQuestionSectionEdited(tSection);
            // Built from the answers as they stand before any swap. It is written back with Assign
            // at the end, so answers changed during the fill do not stay in the project.
            ABSymbolTree3Doc origData = new ABSymbolTree3Doc(((ProjectDoc)EstData).Info.XpertVars);
            //-Store values for the current input data

            bool attached = secondaryOccDoc.Attached;
            string puTag = secondaryOccDoc.PurposeTag;
            // Later lookups use the secondary occupancy's purpose. The primary value is kept in
            // origPOU for the restore.
            PutPurposeOrUse(puTag);

            XVSqFtDetailsDoc origSqFtDetails = new XVSqFtDetailsDoc();
            // The primary square-footage detail is copied out first, then overwritten with the
            // secondary's. The copy back at the end relies on this order.
            CopySquareFootageDetail(origSqFtDetails, NewXVDoc.XVSqFtDetails);
            CopySquareFootageDetail(NewXVDoc.XVSqFtDetails, secondaryOccDoc.SqFtDetails);

            // Only attached occupancies get their stories as the profile and their stored wall
            // items loaded. A detached occupancy keeps the primary profile and wall answers during
            // the fill.
            if (attached)
            {
                if (IsCommercial)
                {
                    PutProfile(secondaryOccDoc.Stories);
                }
                else if (IsAgricultural)
                {
                    // Agricultural estimates take the story count from GetAgNumberOfStories
                    // instead of the Stories property used for commercial.
                    PutProfile(secondaryOccDoc.GetAgNumberOfStories());
                }

                //Fill in stored wall values for this secondary occupancy
                ABSymbolTree3Doc pData = ((ProjectDoc)EstData).Info.XpertVars;
                string tQuestionSectionTag = GetQuestionSectionTag(tSection);
                // The primary wall answers are removed before the secondary's stored items are
                // written. This keeps the two sets from mixing while the fill runs.
                ClearQuestionSection(pData, tSection, tQuestionSectionTag);
                SaveSecondaryOccupancyQuestionSectionItemInfo(pData, secondaryOccDoc.SupportingWallsItemsInfo, tQuestionSectionTag);
                bool edited = secondaryOccDoc.SupportingWallsEdited;
                PutQuestionSectionEdited(tSection, edited);//This section will get flagged as edited when we fill the items (just above), leave it like it was beforehand
            }

            string tPurposeTag = puTag;
            // An empty purpose tag skips both fill steps. The saved state is still put back below.
            if (tPurposeTag.Length > 0)
            {
                // Inputs are filled before defaults, so the defaults step can add percents onto
                // the item lists the inputs step leaves.
                FillStructureInputsForSecondaryOcc(secondaryOccDoc, clearTypeOfConstruction, clearFoundation, clearESO, clearGlobal);
                FillStructureDefaultsForSecondaryOcc(secondaryOccDoc, clearTypeOfConstruction, clearFoundation, clearESO);
            }

            //+Recall user defined values for the current input data
            ((ProjectDoc)EstData).Info.XpertVars.Assign(origData);
            CopySquareFootageDetail(NewXVDoc.XVSqFtDetails, origSqFtDetails);
            PutPurposeOrUse(origPOU);
            PutProfile(origPlanetNum);
            PutQuestionSectionEdited(tSection, tSectionEdited);
            //-Recall user defined values for the current input data
        }
        /// <summary>
        /// Same save, swap and restore pattern as the structure version, but for structural
        /// options. It also loads the foundation section and swaps NumberOfWalls. It does not touch
        /// the square-footage detail.
        /// </summary>
        private void FillStructuralOptionsInputsAndDefaultsForSecondaryOcc(XVSecondaryOccupancyDoc secondaryOccDoc)
        {
            //+Store values for the current input data
            string origPOU = PurposeOrUse;
            double origPlanetNum = Profile;
            int tSection = TCSection;
            bool tSectionEdited = GetQuestionSectionEdited(tSection);
            int numWalls = NumberOfWalls;
            // Snapshot taken before anything is changed. It is assigned back at the end, so
            // foundation and wall answers loaded below last only for this call.
            ABSymbolTree3Doc origData = new ABSymbolTree3Doc(((ProjectDoc)EstData).Info.XpertVars);
            //-Store values for the current input data

            string puTag = secondaryOccDoc.PurposeTag;
            PutPurposeOrUse(puTag);
          
            if (secondaryOccDoc.Attached)
            {
                double stories = secondaryOccDoc.Stories;
                if (IsCommercial)
                {
                    PutProfile(stories);
                }
                else if (IsAgricultural)
                {
                    PutProfile(secondaryOccDoc.GetAgNumberOfStories());
                }

                //Fill in stored values for this secondary occupancy
                ABSymbolTree3Doc pData = ((ProjectDoc)EstData).Info.XpertVars;
                // Both foundation and wall sections are cleared and then loaded from the
                // occupancy's stored items, so option lookups run against that occupancy's
                // foundation and walls.
                int fSection = FSection;
                string fQuestionSectionTag = GetQuestionSectionTag(fSection);
                string wQuestionSectionTag = GetQuestionSectionTag(tSection);
                ClearQuestionSection(pData, fSection, fQuestionSectionTag);
                ClearQuestionSection(pData, tSection, wQuestionSectionTag);
                SaveSecondaryOccupancyQuestionSectionItemInfo(pData, secondaryOccDoc.FoundationItemsInfo, fQuestionSectionTag);
                SaveSecondaryOccupancyQuestionSectionItemInfo(pData, secondaryOccDoc.SupportingWallsItemsInfo, wQuestionSectionTag);
                bool edited = secondaryOccDoc.SupportingWallsEdited;
                PutQuestionSectionEdited(tSection, edited);//This section will get flagged as edited when we fill the items (just above), leave it like it was beforehand
                int wallNum = secondaryOccDoc.NumberOfWalls;
                // The occupancy's wall count replaces the primary one here. The primary count is
                // put back from numWalls at the end.
                PutNumberOfWalls(wallNum);
            }

            string tPurposeTag = puTag;
            // An empty purpose tag skips building the option lists and applying defaults. The
            // restore still runs.
            if (tPurposeTag.Length > 0)
            {
                FillStructuralOptionsInputsForSecondaryOcc(secondaryOccDoc);
                FillStructuralOptionsDefaultsForSecondaryOcc(secondaryOccDoc);
            }

            //+Recall user defined values for the current input data
            ((ProjectDoc)EstData).Info.XpertVars.Assign(origData);
            PutPurposeOrUse(origPOU);
            PutProfile(origPlanetNum);
            PutQuestionSectionEdited(tSection, tSectionEdited);
            PutNumberOfWalls(numWalls);
            //-Recall user defined values for the current input data
        }
        /// <summary>
        /// Builds the item lists for each structural option section of a secondary occupancy. A
        /// section whose edited flag is set is skipped, so the user's entries for it are kept. FM
        /// and WD are filled only for commercial estimates, and FS only when the floor system
        /// applies.
        /// </summary>
        private void FillStructuralOptionsInputsForSecondaryOcc(XVSecondaryOccupancyDoc secondaryOccDoc)
        {
            if (IsCommercial)
            {
                // Interior wall system is the one section also handled for detached occupancies.
                // It needs only a commercial estimate and the unfinished-partition check to pass.
                if (GetUnfinishedInteriorPartitionWallsApplies(secondaryOccDoc))
                {
                    bool unfinished = Unfinished;
                    // The answer tree is saved here because the ESO section is about to be
                    // replaced. It is put back by assigning pData to XpertVars below, not by
                    // Assign.
                    ABSymbolTree3Doc pData = new ABSymbolTree3Doc(((ProjectDoc)EstData).Info.XpertVars);
                    bool value = secondaryOccDoc.Unfinished;
                    // The occupancy's Unfinished value and ESO items are put in place before the
                    // IWS lookup and undone after it. The lookup therefore sees them only for its
                    // duration.
                    PutUnfinished(value);
                    ABSymbolTree3Doc pESOData = ((ProjectDoc)EstData).Info.XpertVars;
                    Int32 eSection = ESOSection;
                    string eQuestionSectionTag = GetQuestionSectionTag(eSection);
                    ClearQuestionSection(pESOData, eSection, eQuestionSectionTag);
                    SaveSecondaryOccupancyQuestionSectionItemInfo(pESOData, secondaryOccDoc.ESOItemsInfo, eQuestionSectionTag);
                    if (!secondaryOccDoc.IWSEdited)
                    {
                        FillStructuralOptionsInputsForSecondaryOcc(GetQuestionSectionTag(IWSSection), secondaryOccDoc.IWSItemsInfo);
                    }
                    // Unfinished and the answer tree are put back in the reverse order of the
                    // swap, before the attached-only sections are filled.
                    PutUnfinished(unfinished);
                    ((ProjectDoc)EstData).Info.XpertVars = pData;
                }
            }

            // Every remaining section is filled only for attached occupancies, so a detached
            // occupancy gets at most the interior wall list.
            if (secondaryOccDoc.Attached)
            {
                if (IsCommercial)
                {
                    if (!secondaryOccDoc.FMEdited)
                    {
                        FillStructuralOptionsInputsForSecondaryOcc(GetQuestionSectionTag(FMSection), secondaryOccDoc.FMItemsInfo);
                    }
                    if (!secondaryOccDoc.WDEdited)
                    {
                        FillStructuralOptionsInputsForSecondaryOcc(GetQuestionSectionTag(WDSection), secondaryOccDoc.WDItemsInfo);
                    }
                }
                if (!secondaryOccDoc.EWFEdited)
                {
                    FillStructuralOptionsInputsForSecondaryOcc(GetQuestionSectionTag(EWFSection), secondaryOccDoc.EWFItemsInfo);
                }
                if (!secondaryOccDoc.ROEdited)
                {
                    FillStructuralOptionsInputsForSecondaryOcc(GetQuestionSectionTag(ROSection), secondaryOccDoc.ROItemsInfo);
                }
                if (!secondaryOccDoc.RCEdited)
                {
                    FillStructuralOptionsInputsForSecondaryOcc(GetQuestionSectionTag(RCSection), secondaryOccDoc.RCItemsInfo);
                }
                if (!secondaryOccDoc.RFSEdited)
                {
                    FillStructuralOptionsInputsForSecondaryOcc(GetQuestionSectionTag(RFSSection), secondaryOccDoc.RFSItemsInfo);
                }
                // The floor-system list is built only when the floor system applies and the user
                // has not edited that section.
                if (FloorSystemAppliesForSecondaryOccupancy(secondaryOccDoc))
                {
                    if (!secondaryOccDoc.FSEdited)
                    {
                        FillStructuralOptionsInputsForSecondaryOcc(GetQuestionSectionTag(FSSection), secondaryOccDoc.FSItemsInfo);
                    }
                }
            }
        }
        /// <summary>
        /// Reads the input-item hierarchy at INPUT/STRUCTURE/sectionTag and adds one item-info
        /// entry per question. Only the first returned block is parsed. If no block comes back, the
        /// list is left as it was. Entries are appended, with Tag, Group and Desc copied from the
        /// question. Percent is not set here; the defaults methods add to it later by matching Tag.
        /// </summary>
        private void FillStructuralOptionsInputsForSecondaryOcc(string sectionTag, XVQuestionSectionItemsInfoDoc itemsInfoDoc)
        {
            List<string> path = new List<string> { INPUT_ITEM_HIER_BRANCH, "STRUCTURE", sectionTag };

            IHBlockArray dataBlocks = new IHBlockArray();
            GetConditionalDataBlocks(path, dataBlocks);

            int iCount = dataBlocks.Count;
            if (iCount > 0)
            {
                // Only the first block is read, even if the conditional lookup returned more.
                string items = dataBlocks[0].Data;           
                Questions questions = new Questions();
                FillQuestionArrayFromIH(questions, items);

                Int32 qCount = questions.Count;
                for (Int32 ii = 0; ii < qCount; ii++)
                {
                    // A new entry object is made for each question, so each Add stores its own
                    // entry rather than reusing one.
                    XVQuestionSectionItemInfoDoc itemInfoDoc = itemsInfoDoc.CreateItemInfoDoc();
                    string tag = questions[ii].Tag;
                    string group = questions[ii].Group;
                    string description = questions[ii].Desc;
                    itemInfoDoc.Tag = tag;
                    itemInfoDoc.Group = group;
                    itemInfoDoc.Desc = description;
                    itemsInfoDoc.Add(itemInfoDoc);
                }
            }
        }
        /// <summary>
        /// Adds default percents onto the wall and foundation item lists of a secondary occupancy.
        /// The defaults come from the DATA/DEFAULT_VALUES blocks, and only when defaults are
        /// enabled for the estimate type. Each VALUE is kept only if its section is one the caller
        /// asked to clear. It is then added to the entry with the same tag in the list for that
        /// section.
        /// </summary>
        private void FillStructureDefaultsForSecondaryOcc(XVSecondaryOccupancyDoc secondaryOccDoc, bool clearTypeOfConstruction, bool clearFoundation, bool clearESO)
        {
            // Commercial and agricultural estimates each have their own setting. Any other
            // estimate type never uses defaults here.
            bool useDefaults = (IsCommercial && Settings.CmcUseDefaults) || (IsAgricultural && Settings.AgrUseDefaults);
            if (useDefaults)
            {
                ABSymbolTree3Doc pOrigInputData = ((ProjectDoc)EstData).Info.XpertVars;
                IHBlockArray pInputDataBlocks = new IHBlockArray();
                List<string> path = new List<string> { DATA_ITEM_HIER_BRANCH, DEFAULT_VALUES_ITEM_HIER_BRANCH};
                // The extra TC_UNDEFINED level is added only when the supporting walls are not
                // edited. When they are edited, the lookup stops at the default-values branch.
                if(!secondaryOccDoc.SupportingWallsEdited)
                {
                    path.Add("TC_UNDEFINED");
                }
                GetConditionalDataBlocks(path, pInputDataBlocks);

                // One fractions array serves all blocks of this call. Whatever GetSectionVal keeps
                // in it carries from one block to the next.
                double[] fractions = new double[11];

                Int32 iCount = pInputDataBlocks.Count;
                for (Int32 ii = 0; ii < iCount; ii++)
                {
                    Int32 pos = 0;
                    string lineType;
                    string value;
                    bool isComment;
                    string section = string.Empty;
                    string tag = string.Empty;
                    // Section and tag persist across lines of one block and reset for each block,
                    // as in the primary version.
                    while (ParseCommand(out lineType, out value, ref pos, out isComment, pInputDataBlocks[ii].Data, pInputDataBlocks[ii].Path, ""))
                    {
                        if (lineType == "SECTION")
                        {
                            section = value;
                        }
                        else if (lineType == "TAG")
                        {
                            tag = value;
                        }
                        else if (lineType == "VALUE")
                        {
                            XVProcessSectionFractions fractionSection = XVProcessSectionFractions.None;
                            // The first matching clear flag decides the target. A section whose
                            // clear flag is false is ignored even if its tag matches.
                            if(clearTypeOfConstruction && section == GetQuestionSectionTag(TCSection))
                            {
                                fractionSection = XVProcessSectionFractions.TypeOfConstruction;
                            }
                            else if(clearFoundation && section == GetQuestionSectionTag(FSection))
                            {
                                fractionSection = XVProcessSectionFractions.Foundation;
                            }
                            else if (clearESO && section == GetQuestionSectionTag(ESOSection))
                            {
                                fractionSection = XVProcessSectionFractions.ExteriorShellOnly;
                            }
                            if (fractionSection != XVProcessSectionFractions.None)
                            {
                                double percent = (double)pInputDataBlocks[ii].Percent / 100;
                                // The enum value, cast to int, is passed as the section argument.
                                // The percent is the block's Percent divided by 100.
                                Int32 sectionVal = GetSectionVal(value, (int)fractionSection, pOrigInputData, percent, fractions);

                                XVQuestionSectionItemsInfoDoc qsiiDoc = null;
                                // Only type of construction and foundation have a list here. For
                                // ExteriorShellOnly, GetSectionVal is still called but nothing is
                                // added to any item list.
                                switch (fractionSection)
                                {
                                    case XVProcessSectionFractions.TypeOfConstruction:
                                        qsiiDoc = secondaryOccDoc.SupportingWallsItemsInfo;
                                        break;
                                    case XVProcessSectionFractions.Foundation:
                                        qsiiDoc = secondaryOccDoc.FoundationItemsInfo;
                                        break;
                                }
                                if (qsiiDoc != null)
                                {
                                    XVQuestionSectionItemInfoDoc itemInfoDoc = qsiiDoc.CreateItemInfoDoc();
                                    // Looks for the first entry whose Tag equals the current tag.
                                    // If no entry matches, the value is not stored anywhere.
                                    if (qsiiDoc.GetFirst(itemInfoDoc))
                                    {
                                        do
                                        {
                                            if (tag == itemInfoDoc.Tag)
                                            {
                                                double percent1 = itemInfoDoc.Percent;
                                                // Additive, so several blocks add up. An entry at 25
                                                // with a sectionVal of 15 becomes 40. The break
                                                // stops the search after the first match.
                                                double newPercent = percent1 + sectionVal;
                                                itemInfoDoc.Percent = newPercent;
                                                break;
                                            }
                                        }
                                        while (qsiiDoc.GetNext(itemInfoDoc, itemInfoDoc));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same parsing as the structure defaults, for the structural option sections. A VALUE
        /// counts only when its section's edited flag is clear and the section applies. IWS, FM and
        /// WD are checked only for commercial estimates, and FS only when the floor system applies.
        /// The weighted value is added onto the matching tag's Percent in that section's list.
        /// </summary>
        private void FillStructuralOptionsDefaultsForSecondaryOcc(XVSecondaryOccupancyDoc secondaryOccDoc)
        {
            bool useDefaults = (IsCommercial && Settings.CmcUseDefaults) || (IsAgricultural && Settings.AgrUseDefaults);
            if (useDefaults)
            {
                ABSymbolTree3Doc pOrigInputData = ((ProjectDoc)EstData).Info.XpertVars;
                IHBlockArray pInputDataBlocks = new IHBlockArray();
                List<string> path = new List<string> { DATA_ITEM_HIER_BRANCH, DEFAULT_VALUES_ITEM_HIER_BRANCH };
                if (!secondaryOccDoc.SupportingWallsEdited)
                {
                    path.Add("TC_UNDEFINED");
                }
                GetConditionalDataBlocks(path, pInputDataBlocks);

                // Shared by every block in this call, as in the structure defaults method.
                double[] fractions = new double[11];

                Int32 iCount = pInputDataBlocks.Count;
                for (Int32 ii = 0; ii < iCount; ii++)
                {
                    Int32 pos = 0;
                    string lineType;
                    string value;
                    bool isComment;
                    string section = string.Empty;
                    string tag = string.Empty;
                    while (ParseCommand(out lineType, out value, ref pos, out isComment, pInputDataBlocks[ii].Data, pInputDataBlocks[ii].Path, ""))
                    {
                        if (lineType == "SECTION")
                        {
                            section = value;
                        }
                        else if (lineType == "TAG")
                        {
                            tag = value;
                        }
                        else if (lineType == "VALUE")
                        {
                            XVProcessSectionFractions fractionSection = XVProcessSectionFractions.None;
                            // The branches are tested in order and each compares the section with
                            // one tag. A section that matches the IWS tag with IWS not edited
                            // stays None on an agricultural estimate, and no later branch is
                            // tried.
                            if (section == GetQuestionSectionTag(IWSSection) && !secondaryOccDoc.IWSEdited)
                            {
                                if (IsCommercial && GetUnfinishedInteriorPartitionWallsApplies(secondaryOccDoc))
                                {
                                    fractionSection = XVProcessSectionFractions.InteriorWallSystem;
                                }
                            }
                            else if (section == GetQuestionSectionTag(FMSection) && !secondaryOccDoc.FMEdited)
                            {
                                if(IsCommercial && GetFoundationMaterialAppliesForSecondaryOccupancy(secondaryOccDoc))
                                {
                                    fractionSection = XVProcessSectionFractions.FoundationMaterial;
                                }
                            }
                            else if (section == GetQuestionSectionTag(WDSection) && !secondaryOccDoc.WDEdited)
                            {
                                if (IsCommercial && GetWindowDensityAppliesForSecondaryOccupancy(secondaryOccDoc))
                                {
                                    fractionSection = XVProcessSectionFractions.WindowDensity;
                                }
                            }
                            else if (section == GetQuestionSectionTag(EWFSection) && !secondaryOccDoc.EWFEdited)
                            {
                                fractionSection = XVProcessSectionFractions.ExteriorWallFinish;
                            }
                            else if (section == GetQuestionSectionTag(ROSection) && !secondaryOccDoc.ROEdited)
                            {
                                fractionSection = XVProcessSectionFractions.RoofType;
                            }
                            else if (section == GetQuestionSectionTag(RFSSection) && !secondaryOccDoc.RFSEdited)
                            {
                                fractionSection = XVProcessSectionFractions.RoofSystem;
                            }
                            else if (section == GetQuestionSectionTag(RCSection) && !secondaryOccDoc.RCEdited)
                            {
                                fractionSection = XVProcessSectionFractions.RoofCovering;
                            }
                            else if (section == GetQuestionSectionTag(FSSection) && !secondaryOccDoc.FSEdited && FloorSystemAppliesForSecondaryOccupancy(secondaryOccDoc))
                            {
                                fractionSection = XVProcessSectionFractions.FloorSystem;
                            }
                            if (fractionSection != XVProcessSectionFractions.None)
                            {
                                double percent = (double)pInputDataBlocks[ii].Percent / 100;
                                // The enum value, cast to int, is passed as the section argument,
                                // with the block percent scaled from a whole number to a fraction.
                                Int32 sectionVal = GetSectionVal(value, (int)fractionSection, pOrigInputData, percent, fractions);

                                XVQuestionSectionItemsInfoDoc qsiiDoc = null;
                                // Every enum value set above has a case here, so a chosen section
                                // always has a list to update.
                                switch (fractionSection)
                                {
                                    case XVProcessSectionFractions.InteriorWallSystem:
                                        qsiiDoc = secondaryOccDoc.IWSItemsInfo;
                                        break;
                                    case XVProcessSectionFractions.FoundationMaterial:
                                        qsiiDoc = secondaryOccDoc.FMItemsInfo;
                                        break;
                                    case XVProcessSectionFractions.WindowDensity:
                                        qsiiDoc = secondaryOccDoc.WDItemsInfo;
                                        break;
                                    case XVProcessSectionFractions.ExteriorWallFinish:
                                        qsiiDoc = secondaryOccDoc.EWFItemsInfo;
                                        break;
                                    case XVProcessSectionFractions.RoofType:
                                        qsiiDoc = secondaryOccDoc.ROItemsInfo;
                                        break;
                                    case XVProcessSectionFractions.RoofSystem:
                                        qsiiDoc = secondaryOccDoc.RFSItemsInfo;
                                        break;
                                    case XVProcessSectionFractions.RoofCovering:
                                        qsiiDoc = secondaryOccDoc.RCItemsInfo;
                                        break;
                                    case XVProcessSectionFractions.FloorSystem:
                                        qsiiDoc = secondaryOccDoc.FSItemsInfo;
                                        break;
                                }
                                if (qsiiDoc != null)
                                {
                                    XVQuestionSectionItemInfoDoc itemInfoDoc = qsiiDoc.CreateItemInfoDoc();
                                    if (qsiiDoc.GetFirst(itemInfoDoc))
                                    {
                                        do
                                        {
                                            // Only the first entry with an equal tag is changed.
                                            // Percents add up across blocks, the same way as in
                                            // the structure defaults.
                                            if (tag == itemInfoDoc.Tag)
                                            {
                                                double percent1 = itemInfoDoc.Percent;
                                                double newPercent = percent1 + sectionVal;
                                                itemInfoDoc.Percent = newPercent;
                                                break;
                                            }
                                        }
                                        while (qsiiDoc.GetNext(itemInfoDoc, itemInfoDoc));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the conditional blocks for path, judged against calcInputData, then extracts
        /// structure items from them into plItems. It returns false as soon as either step fails.
        /// The second line of progress text is cleared only when both succeed. dataBlocks is filled
        /// by this call, and every caller shown passes in a new array.
        /// </summary>
        private bool GatherAndExtractItems(List<string> path, IHBlockArray dataBlocks, ABSymbolTree3Doc calcInputData, PLItemArray plItems)
        {
            if (!GetConditionalDataBlocks(path, dataBlocks, calcInputData))
            {
                return false;
            }
            if (!ExtractStructItems(plItems, dataBlocks, calcInputData))
            {
                return false;
            }
            OnCalcProgressSetLine2Text("");
            return true;
        }
        /// <summary>
        /// With PurposeOrUse equal to P, the path is
        /// CALCULATION/MAIN/ALL_MODELS/PU=P/ALL_DEFAULT_ITEMS. The result comes straight from
        /// GatherAndExtractItems.
        /// </summary>
        private bool GatherAndExtractItemsForPrimaryNonStructureAllDefaultItems(ABSymbolTree3Doc calcInputData, PLItemArray plItems)
        {
            IHBlockArray dataBlocks = new IHBlockArray();
            List<string> path = new List<string> { "CALCULATION", "MAIN", "ALL_MODELS" };
            string path2 = PurposeOrUse;
            string path3 = "PU=";
            path3 += path2;
            path.Add(path3);
            path.Add("ALL_DEFAULT_ITEMS");
            if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same path as the default items but ending in COMMON_FEAT, under the current primary
        /// purpose.
        /// </summary>
        private bool GatherAndExtractItemsForPrimaryNonStructureCommonFeatures(ABSymbolTree3Doc calcInputData, PLItemArray plItems)
        {
            IHBlockArray dataBlocks = new IHBlockArray();
            List<string> path = new List<string> { "CALCULATION", "MAIN", "ALL_MODELS" };
            string path2 = PurposeOrUse;
            string path3 = "PU=";
            path3 += path2;
            path.Add(path3);
            path.Add("COMMON_FEAT");
            if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Non-commercial estimates return true with nothing added, so a caller cannot tell "no
        /// balconies" apart from success.
        /// </summary>
        private bool GatherAndExtractItemsForPrimaryNonStructureBalconies(ABSymbolTree3Doc calcInputData, PLItemArray plItems)
        {
            if(IsCommercial)
            {
                IHBlockArray dataBlocks = new IHBlockArray();
                List<string> path = new List<string> { "CALCULATION", "MAIN", "ALL_MODELS" };
                string path2 = PurposeOrUse;
                string path3 = "PU=";
                path3 += path2;
                path.Add(path3);
                path.Add("BALCONY");
                if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Fixed path with no purpose level, so every purpose reads the same EXT_WALL_FIN branch.
        /// </summary>
        private bool GatherAndExtractItemsForPrimaryStructureExteriorWallFinish(ABSymbolTree3Doc calcInputData, PLItemArray plItems)
        {
            IHBlockArray dataBlocks = new IHBlockArray();
            List<string> path = new List<string> { "CALCULATION", "MAIN", "EXT_WALL_FIN" };
            if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
            {
                return false;
            }
            return true;
        }
        private bool GatherAndExtractItemsForPrimaryStructureFloorSystem(ABSymbolTree3Doc calcInputData, PLItemArray plItems)
        {
            // When the floor system does not apply, nothing is gathered and true is returned.
            if (FloorSystemAppliesForPrimaryOccupancy())
            {
                IHBlockArray dataBlocks = new IHBlockArray();
                List<string> path = new List<string> { "CALCULATION", "MAIN", "FLR_SYS" };
                if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Purpose-specific path ending in the foundation branch constant, not a literal name.
        /// </summary>
        private bool GatherAndExtractItemsForPrimaryStructureFoundation(ABSymbolTree3Doc calcInputData, PLItemArray plItems)
        {
            IHBlockArray dataBlocks = new IHBlockArray();
            List<string> path = new List<string> { "CALCULATION", "MAIN", "ALL_MODELS"};
            string path2 = PurposeOrUse;
            string path3 = "PU=";
            path3 += path2;
            path.Add(path3);
            path.Add(FOUNDATION_ITEM_HIER_BRANCH);
            if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Purpose-specific path ending in WINDOW_DENSITY, read under the current primary purpose.
        /// </summary>
        private bool GatherAndExtractItemsForPrimaryStructureWindowDensity(ABSymbolTree3Doc calcInputData, PLItemArray plItems)
        {
            IHBlockArray dataBlocks = new IHBlockArray();
            List<string> path = new List<string> { "CALCULATION", "MAIN", "ALL_MODELS" };
            string path2 = PurposeOrUse;
            string path3 = "PU=";
            path3 += path2;
            path.Add(path3);
            path.Add("WINDOW_DENSITY");
            if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
            {
                return false;
            }
            return true;
        }
        private bool GatherAndExtractItemsForSquareFootageUse(ABSymbolTree3Doc calcInputData, PLItemArray plItems)
        {
            IHBlockArray dataBlocks = new IHBlockArray();
            // Here the purpose level comes last, after SQ_FT_MODELS. With PurposeOrUse equal to P,
            // the path is CALCULATION/MAIN/ALL_MODELS/SQ_FT_MODELS/PU=P.
            List<string> path = new List<string> { "CALCULATION", "MAIN", "ALL_MODELS", "SQ_FT_MODELS" };
            string path2 = "PU=";
            path2 += PurposeOrUse;
            path.Add(path2);
            if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fixed INT_WALL_SYS path that does not depend on purpose.
        /// </summary>
        private bool GatherAndExtractItemsForPrimaryNonStructureInteriorWallSystem(ABSymbolTree3Doc calcInputData, PLItemArray plItems)
        {
            IHBlockArray dataBlocks = new IHBlockArray();
            List<string> path = new List<string> { "CALCULATION", "MAIN", "INT_WALL_SYS" };
            if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// _checkedForGeneralConst is set only after a successful gather. On failure it keeps its
        /// earlier value.
        /// </summary>
        private bool GatherAndExtractItemsForPrimaryGeneralConstruction(ABSymbolTree3Doc calcInputData, PLItemArray plItems)
        {
            IHBlockArray dataBlocks = new IHBlockArray();
            List<string> path = new List<string> { "CALCULATION", "MAIN", "GENERAL_CONST" };
            if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
            {
                return false;
            }
            _checkedForGeneralConst = true;
            return true;
        }
        /// <summary>
        /// Fixed EXT_ROOF_COV path that does not depend on purpose.
        /// </summary>
        private bool GatherAndExtractItemsForPrimaryStructureRoofCovering(ABSymbolTree3Doc calcInputData, PLItemArray plItems)
        {
            IHBlockArray dataBlocks = new IHBlockArray();
            List<string> path = new List<string> { "CALCULATION", "MAIN", "EXT_ROOF_COV" };
            if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Fixed EXT_ROOF_STR path that does not depend on purpose.
        /// </summary>
        private bool GatherAndExtractItemsForPrimaryStructureRoofStructure(ABSymbolTree3Doc calcInputData, PLItemArray plItems)
        {
            IHBlockArray dataBlocks = new IHBlockArray();
            List<string> path = new List<string> { "CALCULATION", "MAIN", "EXT_ROOF_STR" };
            if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Fixed TYPE_CONST path that does not depend on purpose.
        /// </summary>
        private bool GatherAndExtractItemsForPrimaryStructureTypeOfConstruction(ABSymbolTree3Doc calcInputData, PLItemArray plItems)
        {
            IHBlockArray dataBlocks = new IHBlockArray();
            List<string> path = new List<string> { "CALCULATION", "MAIN", "TYPE_CONST" };
            if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same path as the primary default items, but the PU= level uses the tag passed in instead
        /// of the current PurposeOrUse. No shared state needs swapping to run it.
        /// </summary>
        private bool GatherAndExtractItemsForSecondaryOccupancyAllDefaultItems(ABSymbolTree3Doc calcInputData, PLItemArray plItems, string secondaryOccupancyTag)
        {
            IHBlockArray dataBlocks = new IHBlockArray();
            List<string> path = new List<string> { "CALCULATION", "MAIN", "ALL_MODELS" };
            string path2 = secondaryOccupancyTag;
            string path3 = "PU=";
            path3 += path2;
            path.Add(path3);
            path.Add("ALL_DEFAULT_ITEMS");
            if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Secondary-occupancy form of the common-features gather. Its purpose level comes from
        /// secondaryOccupancyTag.
        /// </summary>
        private bool GatherAndExtractItemsForSecondaryOccupancyCommonFeatures(ABSymbolTree3Doc calcInputData, PLItemArray plItems, string secondaryOccupancyTag)
        {
            IHBlockArray dataBlocks = new IHBlockArray();
            List<string> path = new List<string> { "CALCULATION", "MAIN", "ALL_MODELS" };
            string path2 = secondaryOccupancyTag;
            string path3 = "PU=";
            path3 += path2;
            path.Add(path3);
            path.Add("COMMON_FEAT");
            if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
            {
                return false;
            }
            return true;
        }
    }
}
