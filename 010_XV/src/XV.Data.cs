/*
 * Runs the final valuation for an estimate and fills questionnaire data into the XV data from the
 * item hierarchy. CalculateFinalValuation checks the price list, processes the zip code for some
 * estimate kinds, and runs CalculateTotalValuation; it stores the totals only when that succeeds.
 * The server entry point loads the price list from the local data folder, copies its taxes and
 * fees into EstData, runs the same calculation and writes the results back to EstData. The
 * item-hierarchy fillers resolve the INPUT branch for the current profile and pass each header or
 * page to FillDataQuestionsFromIH. The XML writers build or rebuild the SOLDEFEN question tree for
 * a section, with one value element per question that carries only non-default attributes.
 */
using System;

using Core.Data;
using Core.Sys;
using ScaledXML = Core.Sys.ScaledXML;

using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;

using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;

namespace XV
{
	public abstract partial class XVData
	{
		/// <summary>
		/// Calculates the valuation.  EstData and its children must have been filled, and the CBData
		/// must be set using a call to new FillCBDataFromEstData().
		/// </summary>
		public bool CalculateFinalValuation(PriceList pl, IWindowHandle pParentWin, ref string pErrStr)
		{
			// errStr only receives the calculation's messages when the caller passed null for
			// pErrStr, and those messages are then dropped.
			string errStr;

			// A null price list fails at once, before any progress window opens or any state
			// changes, so _valuationCalculatedSuccessfully keeps its previous value.
			if (pl == null) {
				return false;
			}

			// An illegal valuation also returns before the outcome flag is written further down,
			// so that flag still holds the result of the last completed attempt.
			if (!this.FinalValuationIsLegal(pl)) {
				return false;
			}

            // Zip code processing runs only when IsResidential, IsCondoBWI or IsManHome is set,
            // and only once: later calls skip it while ZipCodeProcessed is set.
            if (this.IsResidential ||
                this.IsCondoBWI ||
                this.IsManHome)
            {
                if (!this.ZipCodeProcessed)
                {
                    this.ProcessZipCode();
                }
            }

			// The progress window is shown only when a parent window is given, and the server path
			// passes null. Its title is the resource text plus a space and the project code.
			if (pParentWin != null) {
				this.OnCalcProgressOpen();
				string title = XVRS.CALCULATING_FINAL_VALUATION_FOR_;
				title += " " + this.EstData.Info.ProjCode;
				this.OnCalcProgressSetTitleText(title);
			}

			// Both totals start at zero and CalculateTotalValuation fills them by reference; they
			// are stored only if it reports success.
			double grandTotal = 0.0;
			double acvGrandTotal = 0.0;

			bool cvOk;
			// When pErrStr is non-null, the messages go into a fresh tail and are appended: first
			// a newline if pErrStr already has text, then a fixed heading, then the tail. For
			// example, "A" with tail "B" becomes "A\nFinal Valuation had the following
			// problems:\n\nB".
			if (pErrStr != null) {
				string tail = string.Empty;
				cvOk = this.CalculateTotalValuation(pl, ref grandTotal, ref acvGrandTotal, true, ref tail);
				if (pErrStr.Length != 0) {
					pErrStr = pErrStr + "\n";
				}
				pErrStr = pErrStr + "Final Valuation had the following problems:\n\n";
				pErrStr = pErrStr + tail;
			}
			else {
				errStr = string.Empty;
				cvOk = this.CalculateTotalValuation(pl, ref grandTotal, ref acvGrandTotal, true, ref errStr);
			}

			// The progress window closes whether the calculation succeeded or not, which matches
			// the open above.
			if (pParentWin != null) {
				this.OnCalcProgressClose();
			}

			// The calculation log in _calcResults is copied into _finalCalcResults on both success
			// and failure, so it always reflects the last attempt that got this far.
			this._finalCalcResults = this._calcResults.ToString();

			// The final and ACV values are written only on success; a failed run does not
			// overwrite the previously stored values here.
			if (cvOk) {
				this.PutFinalValuation(grandTotal);
				this.PutFinalACVValuation(acvGrandTotal);
			}

			// Unlike the early returns above, this line is reached on both outcomes of the
			// calculation, so the flag matches the return value.
			this._valuationCalculatedSuccessfully = cvOk;

			return cvOk;
		}

        /// <summary>
        /// Runs the final valuation with no UI, loading the price list named by EstData.PLCode from
        /// disk. Each failure found here returns false. When pErrStr is non-null, that failure
        /// replaces its text rather than appending to it. Failures inside CalculateFinalValuation
        /// are appended instead.
        /// </summary>
        public bool CalculateFinalValuationXVServer(ref string pErrStr)
        {
            string plCode = this.EstData.PLCode;

            // The path is LocalDataPath\pls\<PLCode>.xml. ChangeExtension replaces any extension
            // already on the code, so both "P1" and "P1.old" resolve to pls\P1.xml.
            string dataPath = Core.Data.Paths.LocalDataPath;
            string plsPath = System.IO.Path.Combine(dataPath, "pls");
            string plPath = System.IO.Path.Combine(plsPath, plCode);
            plPath = System.IO.Path.ChangeExtension(plPath, ".xml");

            if (!System.IO.File.Exists(plPath))
            {
                if (pErrStr != null)
                {
                    pErrStr = string.Format("Unable to open price list: {0}", plPath);
                }
                return false;
            }

            // A file that exists but fails to load gives the same message as a missing file, so
            // the text alone does not tell the two cases apart.
            PLDoc plDoc = new PLDoc();
            if (!plDoc.Load(plPath, false))
            {
                if (pErrStr != null)
                {
                    pErrStr = string.Format("Unable to open price list: {0}", plPath);
                }
                return false;
            }

            PriceList pl = new PriceList(plDoc);

            // jurDoc serves only as an existence check: the estimate's jurisdiction must be
            // present in the price list before taxes are taken from it.
            JurisdictionDoc jurDoc;
            string curJur = this.EstData.Prm.Jurisdiction;
            if (!plDoc.Jurisdictions.Get(curJur, out jurDoc))
            {
                if(pErrStr != null)
                {
                    pErrStr = string.Format("Could not find tax jurisdiction {0} in the pricelist", curJur);
                }
                return false;
            }

            // Sales taxes and fees are copied from the price list into EstData first, so the
            // calculation below works with them already in place.
            EDPL.SetSalesTaxesFromPL(this.EstData, pl, true);
            EDPL.SetPLFeesFromPL(this.EstData, pl);
            // Passing null for the window skips the progress display, and any calculation messages
            // are appended to pErrStr.
            if (!this.CalculateFinalValuation(pl, null, ref pErrStr))
            {
                return false;
            }
            // Results reach EstData only after a successful calculation, and
            // ApplicationData.Collect is set only on this path.
            this.WriteToEstData();
            ApplicationData.Collect = true;

            return true;
        }

        #region ???_cs.cs
        #region Filling Inputs/Defaults

        /// <summary>
        /// This method fills the inputs and defaults of the Common Fixtures Q/S for all of the secondary occupancies and uses.
        /// This method should not be used for new Estimates or for re-classification as the code does not clear the
        /// common fixture's existing inputs and defaults.  Please check and may want to clear the inputs and defaults
        /// so the code does not try to fix a Q/S that has invalid data inputs and defaults.
        /// </summary>
        public void FillCommonFixturesInputsAndDefaultsForSecondaryOcc()
        {
            // The NewXVDoc property supplies the secondary occupancies that serve as the root of
            // the recursive walk.
            XVDoc xvDoc = this.NewXVDoc;
            XVSecondaryOccupanciesDoc secondaryOccsDoc = xvDoc.SecondaryOccupancies;

            FillCommonFixturesInputsAndDefaultsForSecondaryOcc(secondaryOccsDoc);
        }

        /// <summary>
        /// Walks one level of secondary occupancies and recurses into each entry's
        /// AdditionalOccupanciesUses. Common fixtures are refilled only for entries flagged
        /// CommonFixturesDataNeedsReset. An empty collection returns at once, which is also what
        /// ends the recursion at leaf levels.
        /// </summary>
        public void FillCommonFixturesInputsAndDefaultsForSecondaryOcc(XVSecondaryOccupanciesDoc secondaryOccsDoc)
        {
            // One document object is reused as a cursor: GetFirst and GetNext load each entry into
            // it in turn.
            XVSecondaryOccupancyDoc secondaryOccupancy = new XVSecondaryOccupancyDoc();
            if (!secondaryOccsDoc.GetFirst(secondaryOccupancy))
            {
                return;
            }
            do
            {
                // Clearing before refilling keeps old inputs from mixing with the new defaults.
                // The flag is then turned off so a later walk leaves this entry alone.
                if (secondaryOccupancy.CommonFixturesDataNeedsReset)
                {
                    ClearCommonFixturesForSecondaryOcc(secondaryOccupancy);
                    this.FillCommonFixturesInputsAndDefaultsForSecondaryOcc(secondaryOccupancy);
                    secondaryOccupancy.CommonFixturesDataNeedsReset = false;
                }

                // recurse for any child battons
                XVSecondaryOccupanciesDoc childSecondaryOccsDoc = secondaryOccupancy.AdditionalOccupanciesUses;
                // Recursion happens for every entry, flagged or not, so a flagged child under an
                // unflagged parent is still reset.
                this.FillCommonFixturesInputsAndDefaultsForSecondaryOcc(childSecondaryOccsDoc);

            } while (secondaryOccsDoc.GetNext(secondaryOccupancy, secondaryOccupancy));
        }


        #region QL as (A, B, C) xml
        /// <summary>
        /// Added ability to pass in list of QL as values
        /// </summary>
        /// <param name="array"> Questions object from _questions member of a XVData object</param>
        /// <param name="data">A.1, A.2, A.3, etc. </param>
        public void FillQuestionArrayFromIH(Questions array, string data)
        {
            // Forwards to the fuller overload with no price list, two empty strings and true; that
            // overload decides what those values mean.
            FillQuestionArrayFromIH((PriceList)null, array, data, string.Empty, string.Empty, true);
        }

        /// <summary>
        /// Fills questions for a single named page under the INPUT branch. For example, an
        /// ItemHierBranch of RES gives the key ELDAVIO\RES\INPUT. Auxiliary structures always use
        /// their fixed branch instead.
        /// </summary>
        public bool FillQuestionsForPageFromItemHierarchy(PriceList pl, ref string pageName)
        {
            // pageName is passed by ref but this method never changes it.
            string key;
            if (!this.IsAuxiliaryStructures)
            {
                key = string.Format("ELDAVIO\\{0}\\INPUT", this.ItemHierBranch);
            }
            else
            {
                key = string.Format("ELDAVIO\\{0}\\INPUT", AUXILIARY_STRUCTURES_ITEM_HIER_BRANCH);
            }
            // The hierarchy is opened for the current ProfileCode on every call; nothing here
            // keeps it between calls.
            ItemHierarchy ih = ItemHierarchy.OpenCurrentProfileDatabase(this.ProfileCode);
            IHBaseDoc parent;

            if (!ih.FindPath(key, out parent)) {
                this.OnShowErrorBox(XVRS.THERE_IS_NO_DATA_IN_ITEM_HIERARCHY_FOR_0(key));
                return false;
            }

            // Only a direct child of INPUT with this name is looked up, and a missing page shows
            // an error and returns false. Questions are filled with an empty section name,
            // include/exclude rules on and isNew false.
            IHBaseDoc page = parent.FindChild(pageName);
            if (page != null) {
                string questionSection = string.Empty;
                if (!FillDataQuestionsFromIH(pl, page, questionSection, true, false)) {
                    return false;
                }
            }
            else {
                this.OnShowErrorBox(XVRS.UNABLE_TO_FIND_PAGE_0_UNDER_1(pageName, key));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills questions from every header under INPUT for the named question section, with
        /// include/exclude rules on and isNew false. Unlike FillQuestionsFromItemHierarchy, a
        /// non-header child aborts with false, and an INPUT node with no children returns true with
        /// nothing filled. The ref name is not changed here.
        /// </summary>
        public bool FillQuestionsForQuestionSectionFromItemHierarchy(PriceList pl, ref string questionSectionName)
        {
            // The key is built the same way as in the page filler above, so the three fillers
            // always read the same INPUT node for a given estimate.
            string key;
            if (!this.IsAuxiliaryStructures)
            {
                key = string.Format("ELDAVIO\\{0}\\INPUT", this.ItemHierBranch);
            }
            else
            {
                key = string.Format("ELDAVIO\\{0}\\INPUT", AUXILIARY_STRUCTURES_ITEM_HIER_BRANCH);
            }
            ItemHierarchy ih = ItemHierarchy.OpenCurrentProfileDatabase(this.ProfileCode);
            IHBaseDoc parent;
            if (!ih.FindPath(key, out parent))
            {
                this.OnShowErrorBox(XVRS.THERE_IS_NO_DATA_IN_ITEM_HIERARCHY_FOR_0(key));
                return false;
            }
            IHBaseDoc child;
            // If a later header fails, the headers before it keep what they filled; nothing is
            // rolled back.
            if (parent.GetFirst(out child))
            {
                do
                {
                    if (child.Type != IHDocTypes.Header)
                    {
                        this.OnShowErrorBox(XVRS.INVALID_ITEM_HIERARCHY_ENTRY_0_UNDER_1(child.Description, key));
                        return false;
                    }
                    if (!FillDataQuestionsFromIH(pl, child, questionSectionName, true, false))
                    {
                        return false;
                    }
                }
                while (parent.GetNext(child, out child));

            }

            return true;
        }

        /// <summary>
        /// Fills questions from every header under INPUT with an empty section name, passing
        /// useIncludeExcludes and isNew through. A non-header child shows an error and is skipped.
        /// A fill failure stops the walk with false, and an INPUT node with no children is treated
        /// as an error.
        /// </summary>
        public virtual bool FillQuestionsFromItemHierarchy(PriceList pl, bool useIncludeExcludes, bool isNew)
        {
            string key;
            if (!this.IsAuxiliaryStructures)
            {
                key = string.Format("ELDAVIO\\{0}\\INPUT", this.ItemHierBranch);
            }
            else
            {
                key = string.Format("ELDAVIO\\{0}\\INPUT", AUXILIARY_STRUCTURES_ITEM_HIER_BRANCH);
            }
            ItemHierarchy ih = ItemHierarchy.OpenCurrentProfileDatabase(this.ProfileCode);
            IHBaseDoc parent;
            if (!ih.FindPath(key, out parent))
            {
                this.OnShowErrorBox(XVRS.THERE_IS_NO_DATA_IN_ITEM_HIERARCHY_FOR_0(key));
                return false;
            }
            IHBaseDoc child;
            if (parent.GetFirst(out child)) {
                do {
                    if (child.Type != IHDocTypes.Header) {
                        this.OnShowErrorBox(XVRS.INVALID_ITEM_HIERARCHY_ENTRY_0_UNDER_1(child.Description, key));
                        // In a do-while loop, continue jumps to the while condition, so GetNext
                        // still moves to the next sibling and the loop does not repeat the same
                        // child.
                        continue;
                    }
                    string questionSection = string.Empty;
                    if (!FillDataQuestionsFromIH(pl, child, questionSection, useIncludeExcludes, isNew)) {
                        return false;
                    }
                }
                while (parent.GetNext(ref child));
            } else {
                // An INPUT node with no children is reported and counts as failure, unlike in the
                // question-section filler.
                this.OnShowErrorBox(XVRS.NO_DATA_FOUND_UNDER_0(key));
                return false;
            }

            return true;
        }
        
        #endregion
        #endregion

        #region XVData_A.cs
        /// <summary>
        /// Tests one question-section variable from an item-hierarchy header against the input
        /// data. Count sections update trueValue, and other sections add to percentage and set
        /// isPercentage. Both results build up across calls: once trueValue is true it stays true,
        /// and values of 30 and 45 from a zero start leave percentage at 75. path is used only in
        /// the error text.
        /// </summary>
        private bool TestStructSectionVar(string path, string var, string expr, ABSymbolTree3Doc pInputData, ref bool isPercentage, ref double percentage, ref bool trueValue)
        {
            // -1 means var names no known question section, so the header is reported as bad.
            int qsi = this.GetQuestionSectionIndex(var);
            if (qsi == -1)
            {
                this.OnShowErrorBox(XVRS.UNKNOWN_VARIABLE_0_IN_ITEM_HIERARCHY_HEADER_1(var, path));
                return false;
            }
            // A section that does not apply returns false with no message and leaves all ref
            // outputs untouched.
            if (!this.DoesQuestionSectionApply(qsi, null))
            {
                return false;
            }

            double varValue = GetInputDataPoint(pInputData, var, expr);

            if (this.IsQuestionSectionCount(qsi))
            {
                // Only a positive value counts; zero or a negative value leaves trueValue as it
                // was. For example, 0 and then 2 give false and then true.
                trueValue = trueValue || (varValue > 0);
            }
            else
            {
                isPercentage = true;
                percentage += varValue;
            }

            return true;
        }

        /// <summary>
        /// Convenience overload that passes false for the second flag.
        /// </summary>
        public virtual void FillStructureDefaultInputData(bool doSecondaryOccupancies) {
            this.FillStructureDefaultInputData(doSecondaryOccupancies, false);
        }

        public void FillStructureInputsAndDefaultsForSecondaryOcc(bool clearTypeOfConstruction, bool clearFoundation, bool clearESO, bool clearGlobal)
        {
            // Builds the XV document from EstData with XVDoc.NewFromProjDoc rather than from
            // NewXVDoc, and passes the four clear flags through unchanged.
            XVDoc xvDoc = XVDoc.NewFromProjDoc(this.EstData);
            XVSecondaryOccupanciesDoc secondaryOccsDoc = xvDoc.SecondaryOccupancies;

            this.FillStructureInputsAndDefaultsForSecondaryOcc(secondaryOccsDoc, clearTypeOfConstruction, clearFoundation, clearESO, clearGlobal);
        }

        /// <summary>
        /// Sets every question tag in the section to 0 instead of removing it, scoped by the X /
        /// SOLDEFEN / SECTION filter.
        /// </summary>
        public void ClearQuestionSection(ABSymbolTree3Doc inputData, int qs, string tag)
        {
            // The questions for index qs are read once, and an empty list writes nothing.
            Questions questions = GetQuestions(qs);
            int max = questions.Count;
            ABPairSet filter = new ABPairSet();
            CreateSectionFilter(filter, tag);
            // Every answer is saved through the same filter, one zero per question tag, in
            // question index order.
            for (int i = 0; i < max; ++i)
            {
                ABPair answer = new ABPair(questions[i].Tag, 0);
                inputData.SaveAnswer(filter, answer);
            }
        }

        /// <summary>
        /// The pairs are appended in the order X, SOLDEFEN, SECTION, and the handler is set to the
        /// head pair. Callers rely on this shape when saving answers.
        /// </summary>
        public static void CreateSectionFilter(ABPairSet filter, string sect)
        {
            // The pairs are appended at the tail, so any pairs already in the set stay in front.
            // The handler then points at the set's head, which is the X pair only when the set was
            // empty on entry.
            ABPair xPair = new ABPair("X", 0.0);
            filter.AddPairToTail(xPair);
            ABPair soldeFenPair = new ABPair("SOLDEFEN", 0.0);
            filter.AddPairToTail(soldeFenPair);
            ABPair sectionPair = new ABPair("SECTION", sect);
            filter.AddPairToTail(sectionPair);
            filter.HandlerPair = filter.Head;
            filter.ResetWorkingHandler();
        }
        #endregion

        #region XVData_Char.cs
        /// <summary>
        /// If the section's iterated variable already exists, its value children are removed and
        /// rebuilt, so existing question entries are replaced rather than duplicated. Otherwise any
        /// missing QUESTIONS, SECTION or iterated levels are created. Nothing is written if the
        /// project info, expert-variable or SOLDEFEN elements are absent.
        /// </summary>
        private static void WriteQuestions(ScaledXML.Document doc, string section, Questions array, bool isCommercial)
        {
            // First pass: the old values are replaced only when the whole chain exists, from
            // project info through expert vars, SOLDEFEN, QUESTIONS and the section to the
            // iterated var.
            ScaledXML.Element head = doc.HeadElement;
            // newEntry stays true unless the first pass finds the iterated variable and rebuilds
            // it.
            bool newEntry = true;

            ScaledXML.Element projInfoEle = head.GetFirstChildByTag(ATTR_PROJECT_INFO);
            if (projInfoEle != null)
            {
                ScaledXML.Element xpertVarsEle = projInfoEle.GetFirstChildByTag(ATTR_XPERT_VARS);
                if (xpertVarsEle != null)
                {
                    ScaledXML.Element soldeFenEle = GetFirstXpertVarByName(xpertVarsEle, "SOLDEFEN");
                    if (soldeFenEle != null)
                    {
                        ScaledXML.Element questionsEle = GetFirstXpertVarByName(soldeFenEle, "QUESTIONS");
                        if (questionsEle != null)
                        {
                            ScaledXML.Element sectionEle = GetSectionXpertVar(questionsEle, section);
                            if (sectionEle != null)
                            {
                                ScaledXML.Element ixvEle = sectionEle.GetFirstChildByTag(ATTR_ITERATED_XPERT_VAR);
                                if (ixvEle != null)
                                {
                                    // The first value child is removed repeatedly until none is
                                    // left, which avoids walking a child list while removing from
                                    // it. Children of the iterated var with other tags stay.
                                    while (true)
                                    {
                                        ScaledXML.Element valueEle = ixvEle.GetFirstChildByTag(ATTR_IXV_VALUE);
                                        if (valueEle == null)
                                        {
                                            break;
                                        }
                                        ixvEle.RemoveChild(valueEle);
                                    }
                                    // CreateIXVValues appends, so after the removal the values
                                    // come back in Questions order.
                                    CreateIXVValues(array, doc, ixvEle, isCommercial);
                                    newEntry = false;
                                }
                            }
                        }
                    }
                }
            }
            // Second pass: the same chain is walked again and whatever is missing below SOLDEFEN
            // is created. If project info, expert vars or SOLDEFEN is missing, nothing is written
            // at all.
            if (newEntry)
            {
                ScaledXML.Element head2 = doc.HeadElement;
                ScaledXML.Element projInfoEle2 = head2.GetFirstChildByTag(ATTR_PROJECT_INFO);
                if (projInfoEle2 != null)
                {
                    ScaledXML.Element xpertVarsEle2 = projInfoEle2.GetFirstChildByTag(ATTR_XPERT_VARS);
                    if (xpertVarsEle2 != null)
                    {
                        ScaledXML.Element soldeFenEle2 = GetFirstXpertVarByName(xpertVarsEle2, "SOLDEFEN");
                        if (soldeFenEle2 != null)
                        {
                            ScaledXML.Element questionsEle = GetFirstXpertVarByName(soldeFenEle2, "QUESTIONS");
                            if (questionsEle != null)
                            {
                                ScaledXML.Element sectionEle = GetSectionXpertVar(questionsEle, section);
                                if (sectionEle != null)
                                {
                                    ScaledXML.Element ixvEle = sectionEle.GetFirstChildByTag(ATTR_ITERATED_XPERT_VAR);
                                    if (ixvEle != null)
                                    {
                                        CreateIXVValues(array, doc, ixvEle, isCommercial);
                                    }
                                    else
                                    {
                                        ixvEle = CreateIteratedXpertVar(doc, sectionEle);
                                        CreateIXVValues(array, doc, ixvEle, isCommercial);
                                    }
                                }
                                else
                                {
                                    // For example, with QUESTIONS present but no SECTION var for
                                    // "S1", a SECTION var with value S1 is added under QUESTIONS,
                                    // then a TAG iterated var under it, then the values.
                                    ScaledXML.Element newSectionEle = CreateSectionXpertVar(doc, questionsEle, section);
                                    ScaledXML.Element newIxvEle = CreateIteratedXpertVar(doc, newSectionEle);
                                    CreateIXVValues(array, doc, newIxvEle, isCommercial);
                                }
                            }
                            else
                            {
                                // With no QUESTIONS var, the whole branch (QUESTIONS, SECTION and
                                // the iterated var) is built fresh under SOLDEFEN.
                                ScaledXML.Element newQuestionsEle = CreateQuestionsXpertVar(doc, soldeFenEle2);
                                ScaledXML.Element newSectionEle = CreateSectionXpertVar(doc, newQuestionsEle, section);
                                ScaledXML.Element newIxvEle = CreateIteratedXpertVar(doc, newSectionEle);
                                CreateIXVValues(array, doc, newIxvEle, isCommercial);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads an EstData from a file with the given state and passes true for setFileNameBase.
        /// It returns null when Load fails, so callers must check the result before using it.
        /// </summary>
        protected static EstData CreateEstDataFromFile(string fileName, Ixrerio.Interface.ITables.IXm8State xm8State)
        {
            EstData srcEstData = new EstData(xm8State);
            bool setFileNameBase = true;
            bool loadOk = srcEstData.Load(fileName, setFileNameBase);
            if (!loadOk)
            {
                return null;
            }
            return srcEstData;
        }

        private static ScaledXML.Element CreateIteratedXpertVar(ScaledXML.Document doc, ScaledXML.Element sectionEle)
        {
            // The element is named TAG and appended as the section's last child.
            ScaledXML.Element iritEle = doc.CreateElement(ATTR_ITERATED_XPERT_VAR);
            iritEle.SetAttributeValue(ATTR_NAME, "TAG");
            sectionEle.AppendChild(iritEle);
            return iritEle;
        }

        private static ScaledXML.Element CreateSectionXpertVar(ScaledXML.Document doc, ScaledXML.Element questionsEle, string section)
        {
            ScaledXML.Element sectionEle = doc.CreateElement(ATTR_XPERT_VAR);
            sectionEle.SetAttributeValue(ATTR_NAME, "SECTION");
            sectionEle.SetAttributeValue(ATTR_TYPE, "String");
            sectionEle.SetAttributeValue(ATTR_VALUE, section);
            questionsEle.AppendChild(sectionEle);
            return sectionEle;
        }

        private static ScaledXML.Element CreateQuestionsXpertVar(ScaledXML.Document doc, ScaledXML.Element soldeFen)
        {
            // The QUESTIONS var is typed Numeric and gets only name and type attributes, with no
            // value.
            ScaledXML.Element questionsEle = doc.CreateElement(ATTR_XPERT_VAR);
            questionsEle.SetAttributeValue(ATTR_NAME, "QUESTIONS");
            questionsEle.SetAttributeValue(ATTR_TYPE, "Numeric");
            soldeFen.AppendChild(questionsEle);
            return questionsEle;
        }

        /// <summary>
        /// Appends one value element per question, in index order, each carrying the tag and a
        /// TAG_DESC child. The other children are written only when they differ from the value this
        /// code treats as the default, so a reader must assume that default when a child is absent.
        /// </summary>
        private static void CreateIXVValues(Questions array, ScaledXML.Document doc, ScaledXML.Element newIXV, bool isCommercial)
        {
            // An empty Questions list adds nothing, which leaves the iterated var with no values.
            int max = array.Count;
            for (int i = 0; i < max; ++i)
            {
                ScaledXML.Element valueIXVSectionEle = doc.CreateElement(ATTR_IXV_VALUE);
                valueIXVSectionEle.SetAttributeValue(ATTR_TYPE, "String");
                valueIXVSectionEle.SetAttributeValue(ATTR_VALUE, array[i].Tag);
                newIXV.AppendChild(valueIXVSectionEle);

                // The description child is written for every question, even when its text is
                // empty.
                ScaledXML.Element desc = doc.CreateElement(ATTR_XPERT_VAR);
                desc.SetAttributeValue(ATTR_NAME, TAG_DESC);
                desc.SetAttributeValue(ATTR_TYPE, "String");
                desc.SetAttributeValue(ATTR_VALUE, array[i].Desc);
                valueIXVSectionEle.AppendChild(desc);

                if (!string.IsNullOrEmpty(array[i].Group))
                {
                    ScaledXML.Element group = doc.CreateElement(ATTR_XPERT_VAR);
                    group.SetAttributeValue(ATTR_NAME, "GROUP");
                    group.SetAttributeValue(ATTR_TYPE, "String");
                    group.SetAttributeValue(ATTR_VALUE, array[i].Group);
                    valueIXVSectionEle.AppendChild(group);
                }

                if (array[i].Section.Length > 0)
                {
                    ScaledXML.Element section = doc.CreateElement(ATTR_XPERT_VAR);
                    section.SetAttributeValue(ATTR_NAME, "SECTION");
                    section.SetAttributeValue(ATTR_TYPE, "String");
                    section.SetAttributeValue(ATTR_VALUE, array[i].Section);
                    valueIXVSectionEle.AppendChild(section);
                }

                // Zero is the absent value for Limit, and the same holds for Profile,
                // AvgStoryHeight, Evh and GroupLimit further down.
                if (array[i].Limit != 0)
                {
                    ScaledXML.Element limit = doc.CreateElement(ATTR_XPERT_VAR);
                    limit.SetAttributeValue(ATTR_NAME, "LIMIT");
                    limit.SetAttributeValue(ATTR_TYPE, "Integer");
                    limit.SetAttributeValue(ATTR_VALUE, array[i].Limit.ToString());
                    valueIXVSectionEle.AppendChild(limit);
                }

                if (array[i].Include.Length > 0)
                {
                    ScaledXML.Element include = doc.CreateElement(ATTR_XPERT_VAR);
                    include.SetAttributeValue(ATTR_NAME, "INCLUDE");
                    include.SetAttributeValue(ATTR_TYPE, "String");
                    include.SetAttributeValue(ATTR_VALUE, array[i].Include);
                    valueIXVSectionEle.AppendChild(include);
                }

                if (array[i].Exclude.Length > 0)
                {
                    ScaledXML.Element exclude = doc.CreateElement(ATTR_XPERT_VAR);
                    exclude.SetAttributeValue(ATTR_NAME, "EXCLUDE");
                    exclude.SetAttributeValue(ATTR_TYPE, "String");
                    exclude.SetAttributeValue(ATTR_VALUE, array[i].Exclude);
                    valueIXVSectionEle.AppendChild(exclude);
                }

                if (!string.IsNullOrEmpty(array[i].Dim))
                {
                    ScaledXML.Element dim = doc.CreateElement(ATTR_XPERT_VAR);
                    dim.SetAttributeValue(ATTR_NAME, "DIM");
                    dim.SetAttributeValue(ATTR_TYPE, "String");
                    dim.SetAttributeValue(ATTR_VALUE, array[i].Dim);
                    valueIXVSectionEle.AppendChild(dim);
                }


                // A Profile of 0 is skipped, so any non-zero profile, including a negative one, is
                // written.
                if (array[i].Profile != 0)
                {
                    ScaledXML.Element profile = doc.CreateElement(ATTR_XPERT_VAR);
                    profile.SetAttributeValue(ATTR_NAME, TAG_PROFILE);
                    profile.SetAttributeValue(ATTR_TYPE, "Integer");
                    profile.SetAttributeValue(ATTR_VALUE, array[i].Profile.ToString());
                    valueIXVSectionEle.AppendChild(profile);
                }

                if (!string.IsNullOrEmpty(array[i].Header))
                {
                    ScaledXML.Element header = doc.CreateElement(ATTR_XPERT_VAR);
                    header.SetAttributeValue(ATTR_NAME, "HEADER");
                    header.SetAttributeValue(ATTR_TYPE, "String");
                    header.SetAttributeValue(ATTR_VALUE, array[i].Header);
                    valueIXVSectionEle.AppendChild(header);
                }

                if (!string.IsNullOrEmpty(array[i].Image))
                {
                    ScaledXML.Element image = doc.CreateElement(ATTR_XPERT_VAR);
                    image.SetAttributeValue(ATTR_NAME, "IMAGE");
                    image.SetAttributeValue(ATTR_TYPE, "String");
                    image.SetAttributeValue(ATTR_VALUE, array[i].Image);
                    valueIXVSectionEle.AppendChild(image);
                }

                if (array[i].AvgStoryHeight != 0)
                {
                    ScaledXML.Element storyHeight = doc.CreateElement(ATTR_XPERT_VAR);
                    storyHeight.SetAttributeValue(ATTR_NAME, TAG_AVG_STORY_HEIGHT);
                    storyHeight.SetAttributeValue(ATTR_TYPE, "Integer");
                    storyHeight.SetAttributeValue(ATTR_VALUE, array[i].AvgStoryHeight.ToString());
                    valueIXVSectionEle.AppendChild(storyHeight);
                }

                // ShowQuality is written only when false, so its absence reads as true.
                // ShowNumberOfWalls follows the same rule below.
                if (!array[i].ShowQuality)
                {
                    ScaledXML.Element showQuality = doc.CreateElement(ATTR_XPERT_VAR);
                    showQuality.SetAttributeValue(ATTR_NAME, "SHOW_QUALITY");
                    showQuality.SetAttributeValue(ATTR_TYPE, "Integer");
                    showQuality.SetAttributeValue(ATTR_VALUE, array[i].ShowQuality.ToString());
                    valueIXVSectionEle.AppendChild(showQuality);
                }

                if (!string.IsNullOrEmpty(array[i].ReportDesc))
                {
                    ScaledXML.Element reportDesc = doc.CreateElement(ATTR_XPERT_VAR);
                    reportDesc.SetAttributeValue(ATTR_NAME, "REPORT_DESC");
                    reportDesc.SetAttributeValue(ATTR_TYPE, "String");
                    reportDesc.SetAttributeValue(ATTR_VALUE, array[i].ReportDesc);
                    valueIXVSectionEle.AppendChild(reportDesc);
                }

                if (array[i].Evh != 0)
                {
                    ScaledXML.Element evh = doc.CreateElement(ATTR_XPERT_VAR);
                    evh.SetAttributeValue(ATTR_NAME, "EVH");
                    evh.SetAttributeValue(ATTR_TYPE, "Integer");
                    evh.SetAttributeValue(ATTR_VALUE, array[i].Evh.ToString());
                    valueIXVSectionEle.AppendChild(evh);
                }

                // AF is written only when it differs from isCommercial: a false AF is written for
                // a commercial estimate and a true AF for a non-commercial one. Its absence
                // therefore means AF equals isCommercial. PROFIT uses the same rule.
                if((!array[i].AF && isCommercial) || (array[i].AF && !isCommercial))
                {
                    ScaledXML.Element af = doc.CreateElement(ATTR_XPERT_VAR);
                    af.SetAttributeValue(ATTR_NAME, "AF");
                    af.SetAttributeValue(ATTR_TYPE, "Integer");
                    af.SetAttributeValue(ATTR_VALUE, array[i].AF.ToString());
                    valueIXVSectionEle.AppendChild(af);
                }

                if ((!array[i].Profit && isCommercial) || (array[i].Profit && !isCommercial))
                {
                    ScaledXML.Element profit = doc.CreateElement(ATTR_XPERT_VAR);
                    profit.SetAttributeValue(ATTR_NAME, "PROFIT");
                    profit.SetAttributeValue(ATTR_TYPE, "Integer");
                    profit.SetAttributeValue(ATTR_VALUE, array[i].Profit.ToString());
                    valueIXVSectionEle.AppendChild(profit);
                }

                if (!array[i].ShowNumberOfWalls)
                {
                    ScaledXML.Element nw = doc.CreateElement(ATTR_XPERT_VAR);
                    nw.SetAttributeValue(ATTR_NAME, "NW");
                    nw.SetAttributeValue(ATTR_TYPE, "Integer");
                    nw.SetAttributeValue(ATTR_VALUE, array[i].ShowNumberOfWalls.ToString());
                    valueIXVSectionEle.AppendChild(nw);
                }

                // Loft uses -1 as its absent value, so a loft of 0 or more is written, including
                // 0.
                if (array[i].Loft > -1)
                {
                    ScaledXML.Element loft = doc.CreateElement(ATTR_XPERT_VAR);
                    loft.SetAttributeValue(ATTR_NAME, "LOFT");
                    loft.SetAttributeValue(ATTR_TYPE, "Integer");
                    loft.SetAttributeValue(ATTR_VALUE, array[i].Loft.ToString());
                    valueIXVSectionEle.AppendChild(loft);
                }

                if (!string.IsNullOrEmpty(array[i].Type))
                {
                    ScaledXML.Element type = doc.CreateElement(ATTR_XPERT_VAR);
                    type.SetAttributeValue(ATTR_NAME, "TYPE");
                    type.SetAttributeValue(ATTR_TYPE, "String");
                    type.SetAttributeValue(ATTR_VALUE, array[i].Type);
                    valueIXVSectionEle.AppendChild(type);
                }

                // ShowUnfinished, ShowNumberOfUnits, ShowBelowGradeLevels and the IPU, IBU, IAU,
                // SQU and HasBalconies flags are written only when true, which is the opposite of
                // ShowQuality.
                if (array[i].ShowUnfinished)
                {
                    ScaledXML.Element unf = doc.CreateElement(ATTR_XPERT_VAR);
                    unf.SetAttributeValue(ATTR_NAME, "UNF");
                    unf.SetAttributeValue(ATTR_TYPE, "Integer");
                    unf.SetAttributeValue(ATTR_VALUE, array[i].ShowUnfinished.ToString());
                    valueIXVSectionEle.AppendChild(unf);
                }

                if (array[i].ShowNumberOfUnits)
                {
                    ScaledXML.Element nu = doc.CreateElement(ATTR_XPERT_VAR);
                    nu.SetAttributeValue(ATTR_NAME, "NU");
                    nu.SetAttributeValue(ATTR_TYPE, "Integer");
                    nu.SetAttributeValue(ATTR_VALUE, array[i].ShowNumberOfUnits.ToString());
                    valueIXVSectionEle.AppendChild(nu);
                }

                if (array[i].ShowBelowGradeLevels)
                {
                    ScaledXML.Element bgl = doc.CreateElement(ATTR_XPERT_VAR);
                    bgl.SetAttributeValue(ATTR_NAME, "BGL");
                    bgl.SetAttributeValue(ATTR_TYPE, "Integer");
                    bgl.SetAttributeValue(ATTR_VALUE, array[i].ShowBelowGradeLevels.ToString());
                    valueIXVSectionEle.AppendChild(bgl);
                }

                // The default for Points is 1: a value of 1 is skipped and anything else,
                // including 0, is written.
                if (array[i].Points != 1)
                {
                    ScaledXML.Element points = doc.CreateElement(ATTR_XPERT_VAR);
                    points.SetAttributeValue(ATTR_NAME, "POINTS");
                    points.SetAttributeValue(ATTR_TYPE, "Integer");
                    points.SetAttributeValue(ATTR_VALUE, array[i].Points.ToString());
                    valueIXVSectionEle.AppendChild(points);
                }

                if (array[i].IPU)
                {
                    ScaledXML.Element ipu = doc.CreateElement(ATTR_XPERT_VAR);
                    ipu.SetAttributeValue(ATTR_NAME, "IPU");
                    ipu.SetAttributeValue(ATTR_TYPE, "Integer");
                    ipu.SetAttributeValue(ATTR_VALUE, array[i].IPU.ToString());
                    valueIXVSectionEle.AppendChild(ipu);
                }

                if (array[i].IBU)
                {
                    ScaledXML.Element ibu = doc.CreateElement(ATTR_XPERT_VAR);
                    ibu.SetAttributeValue(ATTR_NAME, "IBU");
                    ibu.SetAttributeValue(ATTR_TYPE, "Integer");
                    ibu.SetAttributeValue(ATTR_VALUE, array[i].IBU.ToString());
                    valueIXVSectionEle.AppendChild(ibu);
                }

                if (array[i].IAU)
                {
                    ScaledXML.Element iau = doc.CreateElement(ATTR_XPERT_VAR);
                    iau.SetAttributeValue(ATTR_NAME, "IAU");
                    iau.SetAttributeValue(ATTR_TYPE, "Integer");
                    iau.SetAttributeValue(ATTR_VALUE, array[i].IAU.ToString());
                    valueIXVSectionEle.AppendChild(iau);
                }

                if (array[i].SQU)
                {
                    ScaledXML.Element squ = doc.CreateElement(ATTR_XPERT_VAR);
                    squ.SetAttributeValue(ATTR_NAME, "SQU");
                    squ.SetAttributeValue(ATTR_TYPE, "Integer");
                    squ.SetAttributeValue(ATTR_VALUE, array[i].SQU.ToString());
                    valueIXVSectionEle.AppendChild(squ);
                }

                if (array[i].HasBalconies)
                {
                    ScaledXML.Element balc = doc.CreateElement(ATTR_XPERT_VAR);
                    balc.SetAttributeValue(ATTR_NAME, "BALC");
                    balc.SetAttributeValue(ATTR_TYPE, "Integer");
                    balc.SetAttributeValue(ATTR_VALUE, array[i].HasBalconies.ToString());
                    valueIXVSectionEle.AppendChild(balc);
                }

                if (!string.IsNullOrEmpty(array[i].GroupID))
                {
                    ScaledXML.Element gid = doc.CreateElement(ATTR_XPERT_VAR);
                    gid.SetAttributeValue(ATTR_NAME, "GID");
                    gid.SetAttributeValue(ATTR_TYPE, "String");
                    gid.SetAttributeValue(ATTR_VALUE, array[i].GroupID);
                    valueIXVSectionEle.AppendChild(gid);
                }

                // A GroupLimit of 0 is skipped, whether or not a GroupID was written above.
                if (array[i].GroupLimit != 0)
                {
                    ScaledXML.Element groupLimit = doc.CreateElement(ATTR_XPERT_VAR);
                    groupLimit.SetAttributeValue(ATTR_NAME, "GROUP_LIMIT");
                    groupLimit.SetAttributeValue(ATTR_TYPE, "Integer");
                    groupLimit.SetAttributeValue(ATTR_VALUE, array[i].GroupLimit.ToString());
                    valueIXVSectionEle.AppendChild(groupLimit);
                }

                // Increment uses -1 as its absent value, so any other value, including 0, is
                // written.
                if (array[i].Increment != -1)
                {
                    ScaledXML.Element incr = doc.CreateElement(ATTR_XPERT_VAR);
                    incr.SetAttributeValue(ATTR_NAME, "INCR");
                    incr.SetAttributeValue(ATTR_TYPE, "Integer");
                    incr.SetAttributeValue(ATTR_VALUE, array[i].Increment.ToString());
                    valueIXVSectionEle.AppendChild(incr);
                }
            }
        }
        #endregion
        #endregion

    }
}
