/*
 * Fills question-section item lists and default answers from the item hierarchy. For a secondary
 * occupancy, each structure or common-fixtures list gets one row per question. The rows are parsed
 * from the first conditional data block found under a tag path. Default percentages are then added
 * onto matching rows, and rounding remainders carry across VALUE commands through a shared
 * fractions array. For the primary occupancy, data documents are gathered recursively and parsed
 * into master and dynamic question arrays, and subtotal group descriptions are read. Structure and
 * structural-options defaults first wipe the old answers, then send each VALUE to
 * OnlyProcessIfNotEdited.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.EDPL;

namespace XV
{
	public abstract partial class XVData
	{
		/// <summary>
		/// Does nothing unless the document is attached. Each flag picks one section to fill. The
		/// last branch is an else-if on the commercial ESO test, so the P section is filled for
		/// agricultural occupancies whatever clearESO is.
		/// </summary>
		void FillStructureInputsForSecondaryOcc(XVSecondaryOccupancyDoc secondaryOccDoc,
			bool clearTypeOfConstruction, bool clearFoundation, bool clearESO, bool clearGlobal)
		{
			if (secondaryOccDoc.Attached)
			{
				if (clearTypeOfConstruction)
				{
					FillStructureInputsForSecondaryOcc(
						GetQuestionSectionTag(TCSection),
						(XVQuestionSectionItemsInfoDoc)secondaryOccDoc.SupportingWallsItemsInfo);
				}
				if (clearFoundation)
				{
					FillStructureInputsForSecondaryOcc(
						GetQuestionSectionTag(FSection),
						(XVQuestionSectionItemsInfoDoc)secondaryOccDoc.FoundationItemsInfo);
				}
				if (clearGlobal)
				{
					FillStructureInputsForSecondaryOcc(
						GetQuestionSectionTag(GBLSection),
						(XVQuestionSectionItemsInfoDoc)secondaryOccDoc.GBLItemsInfo);
				}
				if (IsCommercial && clearESO)
				{
					FillStructureInputsForSecondaryOcc(
						GetQuestionSectionTag(ESOSection),
						(XVQuestionSectionItemsInfoDoc)secondaryOccDoc.ESOItemsInfo);
				}
				else if (IsAgricultural)
				{
					FillStructureInputsForSecondaryOcc(
						GetQuestionSectionTag(PSection),
						(XVQuestionSectionItemsInfoDoc)secondaryOccDoc.PItemsInfo);
				}
			}
		}

		/// <summary>
		/// Looks up blocks under the path INPUT_ITEM_HIER_BRANCH, "STRUCTURE", sectionTag. Only Add
		/// is called, so existing rows in itemsInfoDoc stay and each call appends one row per
		/// parsed question.
		/// </summary>
		void FillStructureInputsForSecondaryOcc(
			string sectionTag,
			XVQuestionSectionItemsInfoDoc itemsInfoDoc)
		{
			List<string> tags = new List<string>{INPUT_ITEM_HIER_BRANCH,
				"STRUCTURE", sectionTag};
			IHBlockArray dataBlocks = new IHBlockArray();
			// When no block matches the tag path, the count is zero and the list is left
			// unchanged.
			GetConditionalDataBlocks(tags, dataBlocks);
			int len = dataBlocks.Count;

			if (len > 0)
			{
				// Only the first matching block is read, even when several blocks match.
				string data = dataBlocks[0].Data;
				Questions questions = new Questions();
				FillQuestionArrayFromIH(questions, data);

				for (int i = 0, len2 = questions.Count; i < len2; ++i)
				{
					// Each row copies just the question's Tag, Group and Desc. Percent is left for
					// FillCommonFixturesDefaultsForSecondaryOcc to accumulate.
					XVQuestionSectionItemInfoDoc itemInfoDoc = itemsInfoDoc.CreateItemInfoDoc();
					string tag = questions[i].Tag;
					string group = questions[i].Group;
					string desc = questions[i].Desc;

					itemInfoDoc.Tag = tag;
					itemInfoDoc.Group = group;
					itemInfoDoc.Desc = desc;

					itemsInfoDoc.Add(itemInfoDoc);
				}
			}
		}

		/// <summary>
		/// Refills only the lists whose Edited flag is false, so lists the user has changed keep
		/// their contents. The bool argument picks the SYSTEMS branch: it is true for FP and HC on
		/// commercial occupancies and for HA and AC on agricultural ones.
		/// </summary>
		void FillCommonFixturesInputsForSecondaryOcc(XVSecondaryOccupancyDoc secondaryOccDoc)
		{
			if (IsCommercial)
			{
				if (!secondaryOccDoc.CSFEdited)
				{
					FillCommonFixturesInputsForSecondaryOcc(
						GetQuestionSectionTag(CSFSection), false,
						(XVQuestionSectionItemsInfoDoc)secondaryOccDoc.CSFItemsInfo);
				}
				if (!secondaryOccDoc.FPEdited)
				{
					FillCommonFixturesInputsForSecondaryOcc(
						GetQuestionSectionTag(FPSection), true,
						(XVQuestionSectionItemsInfoDoc)secondaryOccDoc.FPItemsInfo);
				}
				if (!secondaryOccDoc.HCEdited)
				{
					FillCommonFixturesInputsForSecondaryOcc(
						GetQuestionSectionTag(HCSection), true,
						(XVQuestionSectionItemsInfoDoc)secondaryOccDoc.HCItemsInfo);
				}
			}
			else if (IsAgricultural)
			{
				if (!secondaryOccDoc.STFEdited)
				{
					FillCommonFixturesInputsForSecondaryOcc(
						GetQuestionSectionTag(STFSection), false,
						(XVQuestionSectionItemsInfoDoc)secondaryOccDoc.STFItemsInfo);
				}
				if (!secondaryOccDoc.FEEdited)
				{
					FillCommonFixturesInputsForSecondaryOcc(
						GetQuestionSectionTag(FESection), false,
						(XVQuestionSectionItemsInfoDoc)secondaryOccDoc.FEItemsInfo);
				}
				if (!secondaryOccDoc.HAEdited)
				{
					FillCommonFixturesInputsForSecondaryOcc(
						GetQuestionSectionTag(HASection), true,
						(XVQuestionSectionItemsInfoDoc)secondaryOccDoc.HAItemsInfo);
				}
				if (!secondaryOccDoc.ACEdited)
				{
					FillCommonFixturesInputsForSecondaryOcc(
						GetQuestionSectionTag(ACSection), true,
						(XVQuestionSectionItemsInfoDoc)secondaryOccDoc.ACItemsInfo);
				}
			}
		}

		/// <summary>
		/// The tag path is INPUT_ITEM_HIER_BRANCH, then COMMON_FEAT or SYSTEMS depending on
		/// systemsSection, then sectionTag. After that it runs like the structure overload: it
		/// reads the first block only and appends rows.
		/// </summary>
		void FillCommonFixturesInputsForSecondaryOcc(
			string sectionTag, bool systemsSection,
			XVQuestionSectionItemsInfoDoc itemsInfoDoc)
		{
			List<string> tags = new List<string>{INPUT_ITEM_HIER_BRANCH};
			if (!systemsSection)
			{
				tags.Add("COMMON_FEAT");
			}
			else
			{
				tags.Add("SYSTEMS");
			}
			tags.Add(sectionTag);
			IHBlockArray dataBlocks = new IHBlockArray();
			GetConditionalDataBlocks(tags, dataBlocks);
			int len = dataBlocks.Count;

			if (len > 0)
			{
				string data = dataBlocks[0].Data;
				Questions questions = new Questions();
				FillQuestionArrayFromIH(questions, data);

				for (int i = 0, len2 = questions.Count; i < len2; ++i)
				{
					XVQuestionSectionItemInfoDoc itemInfoDoc = itemsInfoDoc.CreateItemInfoDoc();
					string tag = questions[i].Tag;
					string group = questions[i].Group;
					string desc = questions[i].Desc; 

					itemInfoDoc.Tag = tag;
					itemInfoDoc.Group = group;
					itemInfoDoc.Desc = desc;

					itemsInfoDoc.Add(itemInfoDoc);
				}
			}
		}

		//fill occupancy intrinsic components defaults
		void FillCommonFixturesDefaultsForSecondaryOcc(XVSecondaryOccupancyDoc secondaryOccDoc)
		{
			// Skipped entirely unless the defaults setting for the current occupancy kind is on.
			if ((IsCommercial && Settings.CmcUseDefaults) || (IsAgricultural && Settings.AgrUseDefaults))
			{
				// inputData is the project's answer tree. It is passed down so IV_ values can be
				// resolved from existing answers.
				ABSymbolTree3Doc inputData =
					((ProjectDoc)(EstData)).Info.XpertVars;

				IHBlockArray dataBlocks = new IHBlockArray();
				List<string> tags = new List<string> { 
					DATA_ITEM_HIER_BRANCH, 
					DEFAULT_VALUES_ITEM_HIER_BRANCH
				};
				// The extra TC_UNDEFINED tag is added only while the type-of-construction section
				// is unedited, so the set of matching default blocks depends on that edit state.
				if (!GetQuestionSectionEdited(TCSection))
				{
					tags.Add("TC_UNDEFINED");
				}
				GetConditionalDataBlocks(tags, dataBlocks);

				//Calculate the fractions, since we are using percentages in the item hierarchy
				double[] fractions = new double[7];

				// fractions holds one rounding remainder per process section, indexed by the int
				// value of XVProcessSection. It lives across every block, so remainders carry from
				// one VALUE to the next in the same section.
				for (int i = 0, len = dataBlocks.Count; i < len; ++i)
				{
					int index = 0;

					string section = String.Empty;
					string tag = String.Empty;

					bool isIndirectValuation;

					string cmd;
					string val;
					// ParseCommand advances index through the block text. SECTION and TAG set the
					// state used by every later VALUE, and all other commands are ignored.
					while (ParseCommand(out cmd, out val, ref index,
						out isIndirectValuation, dataBlocks[i].Data, String.Empty, String.Empty))
					{
						if (cmd == "SECTION")
						{
							section = val;
						}
						else if (cmd == "TAG")
						{
							tag = val;
						}
						else if (cmd == "VALUE")
						{
							// Maps the current section tag to a process section. Tags that match
							// none of the seven leave None, and their VALUE is skipped without
							// touching fractions.
							XVProcessSection ps = XVProcessSection.None;

							if (section == GetQuestionSectionTag(CSFSection))
							{
								ps = XVProcessSection.CommonStructureFixtures;
							}
							else if (section == GetQuestionSectionTag(STFSection))
							{
								ps = XVProcessSection.StructuralFeatures;
							}
							else if (section == GetQuestionSectionTag(FESection))
							{
								ps = XVProcessSection.FixturesEquipment;
							}
							else if (section == GetQuestionSectionTag(HASection))
							{
								ps = XVProcessSection.HeatingSystems;
							}
							else if (section == GetQuestionSectionTag(ACSection))
							{
								ps = XVProcessSection.CoolingSystems;
							}
							else if (section == GetQuestionSectionTag(FPSection))
							{
								ps = XVProcessSection.FireplaceSystems;
							}
							else if (section == GetQuestionSectionTag(HCSection))
							{
								ps = XVProcessSection.ComboHeatingAndCoolingSystems;
							}

							// The block's Percent is scaled to a fraction, so a Percent of 50
							// gives 0.5, and the value is weighted by it before rounding.
							if (ps != XVProcessSection.None)
							{
								// Multiply it by the percent fraction
								double percentFrac = dataBlocks[i].Percent / 100;

								// Get the (hopefully) integer percentage answer
								int iv = GetSectionVal(val, (int)ps, inputData, percentFrac, fractions);

								// Maps the process section back to the list that holds its rows.
								// Every non-None case has a list, so the null check only guards an
								// unset property.
								XVQuestionSectionItemsInfoDoc itemsInfoDoc = null;

								switch (ps)
								{
									case XVProcessSection.CommonStructureFixtures:
										itemsInfoDoc = secondaryOccDoc.CSFItemsInfo;
										break;
									case XVProcessSection.StructuralFeatures:
										itemsInfoDoc = secondaryOccDoc.STFItemsInfo;
										break;
									case XVProcessSection.FixturesEquipment:
										itemsInfoDoc = secondaryOccDoc.FEItemsInfo;
										break;
									case XVProcessSection.HeatingSystems:
										itemsInfoDoc = secondaryOccDoc.HAItemsInfo;
										break;
									case XVProcessSection.CoolingSystems:
										itemsInfoDoc = secondaryOccDoc.ACItemsInfo;
										break;
									case XVProcessSection.FireplaceSystems:
										itemsInfoDoc = secondaryOccDoc.FPItemsInfo;
										break;
									case XVProcessSection.ComboHeatingAndCoolingSystems:
										itemsInfoDoc = secondaryOccDoc.HCItemsInfo;
										break;
								}

								if (itemsInfoDoc != null)
								{
									XVQuestionSectionItemInfoDoc itemInfoDoc =
										itemsInfoDoc.CreateItemInfoDoc();

									// Linear search for the first row whose Tag equals the current
									// TAG. If no row matches, the rounded value is dropped,
									// although its remainder has already been stored in fractions.
									if (itemsInfoDoc.GetFirst(itemInfoDoc))
									{
										do
										{
											if (tag == itemInfoDoc.Tag)
											{
												// Adds rather than assigns, so several blocks
												// contributing to the same tag sum into one Percent.
												double previousPercent = itemInfoDoc.Percent;
												double newPercent = previousPercent + iv;

												itemInfoDoc.Percent = newPercent;
												break;
											}
										}
										while (itemsInfoDoc.GetNext(itemInfoDoc, itemInfoDoc));
									}
								}
							}
						}
					}
				}
			}
		}

		//Get the estimated percent (decimal is some cases) from the value
		int GetSectionVal(string value, int processSection, ABSymbolTree3Doc inputData,
			double percentFrac, double[] fractions)
		{
			//Get the (potentially - not under NSA) fractional estimated value
			double frac;

			//Handle indirect values without supporting expressions
			if (string.Compare(value, 0, "IV_", 0, "IV_".Length, true) == 0)
			{
				// A value starting with IV_ (case-insensitive) is an indirect valuation. Only the
				// text after the prefix is examined.
				string suffix = value.Substring("IV_".Length);

				int underscorePos = suffix.IndexOf('_');
				double ansDouble;

				// With no second underscore there is no lookup key pair, and the answer counts as
				// 0, so only the carried remainder contributes.
				if (underscorePos == -1)
				{
					ansDouble = 0;
				}
				else
				{
					// Compound indirect valuation lookup
					string suffix1 = suffix.Substring(0, underscorePos);
					// The suffix splits at its first underscore. A suffix "A_B" gives "A" and "B",
					// and any further underscores stay in the second part.
					string suffix2 = suffix.Substring(underscorePos + 1);

					ansDouble = GetInputDataPoint(inputData, suffix1, suffix2);
				}

				// The weighted answer plus the remainder left by the previous VALUE in this
				// process section.
				frac = ((ansDouble * percentFrac) + fractions[processSection]);
			}
			else
			{
				// Evaluate the expression 
				double value1 = EvaluateValueExpression(value);

				// Non-IV values are evaluated as expressions and then weighted and carried the
				// same way.
				frac = ((value1 * percentFrac) + fractions[processSection]);
			}

			// Round the fractional estimated value
			double frac1 = frac;
			// Rounds to a whole number and keeps the difference for the next call, so rounding
			// error does not pile up. With a weighted value of 13.2 each time and rounding to
			// nearest, the results are 13 (remainder 0.2), 13 (13.4, remainder 0.4), then 14
			// (13.6, remainder -0.4).
			frac = SysMath.Round(frac, 0);

			// Generate the remainder from before
			double newRemainder = frac1 - frac;

			//Set remainders for the next iteration
			int iv = (int)frac;
			// The remainder is negative when the value was rounded up, which pulls the next value
			// in the same section down.
			fractions[processSection] = newRemainder;

			return iv;
		}

		/// <summary>
		/// Depth-first walk collecting data documents in visit order. A header child is entered
		/// only when TestConditional accepts its description, and its description is appended to
		/// path with a backslash. A data child is cloned into the list. Any other type shows an
		/// error unless BuildType.IsEldaVio and returns false, and that false passes up through
		/// every level.
		/// </summary>
		protected bool GetIHDataDocs(
			string path,
			IHBaseDoc ihBaseDoc,
			List<IHDataDoc> ihDataDocs)
		{
			IHBaseDoc pChildIHDoc;

			if (ihBaseDoc.GetFirst(out pChildIHDoc))
			{
				do
				{
					switch (pChildIHDoc.Type)
					{
						case IHDocTypes.Header:

							bool valid = false;

							string desc = pChildIHDoc.Description;

							if (TestConditional(desc, ref valid))
							{
								string newPath = path + "\\" + pChildIHDoc.Description;

								if (!GetIHDataDocs(newPath, pChildIHDoc, ihDataDocs))
								{
									return false;
								}
							}
							break;
						case IHDocTypes.Data:

							IHDataDoc ihDataDoc = new IHDataDoc();

							// A new IHDataDoc is filled with CloneReferenceFrom so the list holds
							// its own document objects rather than the walk's cursor.
							ihDataDoc.CloneReferenceFrom(pChildIHDoc);

							ihDataDocs.Add(ihDataDoc);
							break;
						default:
							if (!BuildType.IsEldaVio)
							{
								OnShowErrorBox(XVRS.INVALID_ITEM_HIERARCHY_ENTRY_0_UNDER_1(
									pChildIHDoc.Description, path));
							}
							return false;
					}
				}
				while (ihBaseDoc.GetNext(ref pChildIHDoc));
			}

			return true;
		}

		/// <summary>
		/// Builds the path used in error messages, collects every data document under pIHDoc, then
		/// parses each one whose section is wanted. An empty questionSectionName selects every
		/// section.
		/// </summary>
		bool FillDataQuestionsFromIH(PriceList pl, IHBaseDoc pIHDoc, string questionSectionName, 
			bool useIncludeExcludes, bool isNew)
		{
			// Get the survey offering name (anything but data)
			string surveyOffering = pIHDoc.Description;

			// Recursively through the IH, find all data blocks
			string path = "ELDAVIO\\" + ItemHierBranch + "\\INPUT\\" + surveyOffering;

			List<IHDataDoc> ihDataDocs = new List<IHDataDoc>();

			if (!GetIHDataDocs(path, pIHDoc, ihDataDocs))
			{
				return false;
			}

			foreach (IHDataDoc ihDataDoc in ihDataDocs)
			{
				string section = ihDataDoc.Description;

				IHDataDoc idd = ihDataDoc;
				string data = idd.Data;

				//For each section, either fill all questions or the section of interest

				if (questionSectionName.Length == 0 || (questionSectionName.Length != 0 && section == questionSectionName))
				{
					// The section index picks the slot in _questions and _dynamicQuestions.
					// Sections handled before a failure stay filled.
					int k = GetQuestionSectionIndex(section);

					if (k == -1)
					{
						// If k is -1, there is an invalid section name
						// within the item hierarchy under the data. 
						// Give a warning, but only if allowed (this
						// is recorded in the IH and may be changed),
						// and fail

						if (!BuildType.IsEldaVio)
						{
							OnShowErrorBox(XVRS.UNKNOWN_IH_ENTRY_0_UNDER_1(section, path));
						}

						return false;
					}

					// The master array is rebuilt only when isNew, and its parse result is not
					// checked. The dynamic array is rebuilt on every call.
					if (isNew)
					{
						// Fill the base "master" question array - top scope only
						Questions questions = new Questions();
						FillQuestionArrayFromIH(pl, questions, data, path, section, useIncludeExcludes);
						_questions[k] = questions;
					}
					
					// Fill the dRDC's "override" question array - this instance
					Questions dynamicQuestions = new Questions();
					// _dynamicQuestions[k] is assigned before result is tested, so a failed parse
					// still leaves the partly filled array in that slot.
					bool result =
						FillQuestionArrayFromIH(pl, dynamicQuestions, data, path, section, useIncludeExcludes);
					_dynamicQuestions[k] = dynamicQuestions;

					if (!result)
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Reads subtotal group descriptions from the DATA branch of the main or
		/// auxiliary-structures hierarchy. Only the first SUBTOTALS_BRANCH child is used. Entries
		/// are appended to _subtotalGrpDescArray, which is not cleared here.
		/// </summary>
		void FillGroupingDescsFromItemHierarchy()
		{
			string path;

			if (!IsAuxiliaryStructures)
			{
				path = "ELDAVIO\\" + ItemHierBranch + "\\DATA";
			}
			else
			{
				path = "ELDAVIO\\" + AUXILIARY_STRUCTURES_ITEM_HIER_BRANCH + "\\DATA";
			}

			// Open the Item Hierarchy (or current profile overlay of it) and 
			// find the DATA branch

			ItemHierarchy ih = ItemHierarchy.OpenCurrentProfileDatabase(ProfileCode);

			IHBaseDoc dataBranch;

			// A missing branch shows an error and returns without adding anything.
			if (!ih.FindPath(path, out dataBranch))
			{
				OnShowErrorBox(XVRS.THERE_IS_NO_DATA_IN_ITEM_HIERARCHY_FOR_0(path));
				return;
			}

			IHBaseDoc child;

			if (dataBranch.GetFirst(out child))
			{
				do
				{
					string desc = child.Description;

					// If this is a subtotal branch containing data, extract the data

					if (desc == SUBTOTALS_BRANCH)
					{
						// The subtotals entry must itself be a data document. A header there shows
						// an error and stops.
						if (child.Type != IHDocTypes.Data)
						{
							OnShowErrorBox(XVRS.INVALID_ITEM_HIERARCHY_ENTRY_0_UNDER_1(desc, path));
							return;
						}

						IHDataDoc data = (IHDataDoc)child;

						string dataValue = data.Data;

						int index = 0;

						// Under this entry fill the sub total groups

						string cmd;
						string val;
						bool isIndirectValuation;

						bool atLeastOneProcessed = false;

						Question questionDesc = new Question();
						// Each TAG closes the previous entry and starts a new one, and TAG_DESC
						// sets the description of the current entry. For example, TAG a, TAG_DESC
						// x, TAG b yields entry a with x, then b. Any other command is ignored.
						while (ParseCommand(out cmd, out val, ref index, 
							out isIndirectValuation, dataValue, String.Empty, String.Empty))
						{
							if (cmd == "TAG")
							{
								//if an entry was added before then add it to the desc array
								if (atLeastOneProcessed)
								{
									_subtotalGrpDescArray.Add(questionDesc);
									questionDesc = new Question();
								}

								questionDesc.Tag = val;
								atLeastOneProcessed = true;
								continue;
							}

							else if (cmd == TAG_DESC)
							{
								questionDesc.Desc = val;
							}
						}

						//if an item is filled in the grpdesc, just add the last entry
						if (!atLeastOneProcessed)
						{
							// A subtotals block with no TAG ends the search with nothing added.
							break;
						}

						// The last entry has no following TAG to flush it, so it is added here.
						// Returning stops the scan of later children.
						_subtotalGrpDescArray.Add(questionDesc);
						return;
					}
				}
				while (dataBranch.GetNext(ref child));
			}
		}

		/// <summary>
		/// Uses the same tag path as the secondary-occupancy defaults, including TC_UNDEFINED while
		/// the given type-of-construction section is unedited. It writes into the caller's array.
		/// </summary>
		void FillInputDataBlocksFromCachedItemHierarchy(IHBlockArray pInputDataBlocks, int tcQuestionSection)
		{
			List<string> tags = new List<string> {
				DATA_ITEM_HIER_BRANCH,
				DEFAULT_VALUES_ITEM_HIER_BRANCH
			};
			if (!GetQuestionSectionEdited(tcQuestionSection))
			{
				tags.Add("TC_UNDEFINED");
			}
			GetConditionalDataBlocks(tags, pInputDataBlocks, null);
		}

		/// <summary>
		/// Parses one section's command text into array, one Question per TAG. A question is kept
		/// only if its INCLUDE tests allow it and no EXCLUDE matches. Unknown commands, duplicate
		/// kept tags and bad PL_DESC values show an error and return false.
		/// </summary>
		bool FillQuestionArrayFromIH(PriceList pl, Questions array, string data, string path,
			string name, bool useIncludeExcludes)
		{
			// itemDoc is only filled and read by the PL_DESC command.
			Ixrerio.Data.PLDoc.ItemDoc itemDoc = default(Ixrerio.Data.PLDoc.ItemDoc);

			if (IsCommercial || IsAgricultural)
			{
				// Commercial and agricultural sections also cache the raw block text under the
				// section name before parsing.
				FillCachedInputDataBlocks(name, data);
			}

			bool include = false;
			bool exclude = false;
			bool includeProcessed = false;
			bool excludeProcessed = false;
			bool questionStarted = false;

			int index = 0;
			string cmd;
			string val;
			bool isIndirectValuation;

			Question question = new Question();
			while (ParseCommand(out cmd, out val, ref index, out isIndirectValuation,
				data, path, name))
			{
				int intValue;
				bool boolValue;
				string category;
				string selection;

				switch (cmd)
				{
					case "TAG":
						// A new TAG flushes the previous question. It is added only when included
						// and not excluded, and its object is then replaced.
						if (questionStarted)
						{
							if (include && !exclude)
							{
								array.Add(question);
							}
							question = new Question();
						}

						// The duplicate check covers only questions already kept, so a tag reused
						// after an excluded question is accepted.
						for (int i = 0, len = array.Count; i < len; ++i)
						{
							if (array[i].Tag == val)
							{
								OnShowErrorBox(XVRS.TAG_0_ALREADY_USED_IN_IH_1_2(val, path, name));
								return false;
							}
						}

						// Every field is reset so nothing leaks from the previous question. AF and
						// Profit default to true only for commercial occupancies, and Loft and
						// Increment default to -1.
						question.Desc = String.Empty;
						question.Dim = String.Empty;
						question.Exclude = String.Empty;
						question.Group = String.Empty;
						question.Include = String.Empty;
						question.Limit = 0;
						question.Profile = 0;
						question.Section = String.Empty;
						question.Header = String.Empty;
						question.Image = String.Empty;
						question.Tag = val;
						question.AvgStoryHeight = 0;
						question.ShowQuality = true;
						question.ReportDesc = String.Empty;
						question.Type = String.Empty;
						question.Evh = 0;
						question.SecondaryUseOnly = false;
						if (IsCommercial)
						{
							question.AF = true;
							question.Profit = true;
						}
						else
						{
							question.AF = false;
							question.Profit = false;
						}
						question.ShowNumberOfWalls = true;
						question.Loft = -1;
						question.ShowUnfinished = false;
						question.ShowNumberOfUnits = false;
						question.ShowBelowGradeLevels = false;
						question.Points = 1;
						question.GroupID = String.Empty;
						question.GroupLimit = 0;
						question.IPU = true;
						question.IBU = true;
						question.IAU = true;
						question.SQU = false;
						question.HasBalconies = false;
						question.Increment = -1;
						question.NoMat = false;
						question.NoFeat = false;
						question.Qwp = 0;

						// include starts true, so a question with no INCLUDE command is kept
						// unless an EXCLUDE matches.
						questionStarted = true;
						include = true;
						exclude = false;
						includeProcessed = false;
						excludeProcessed = false;
						break;
					case "GROUP":
						question.Group = val;
						break;
					case TAG_DESC:
						question.Desc = val;
						break;
					case "SECTION":
						question.Section = val;
						break;
					case "LIMIT":
						// Numeric and boolean fields that fail to parse silently keep their
						// defaults. This holds for every TryParse case below.
						if (int.TryParse(val, out intValue))
						{
							question.Limit = intValue;
						}
						break;
					case "INCLUDE":
						if (useIncludeExcludes)
						{
							// Once included, further includes are not tested
							if (!includeProcessed || !include)
							{
								include = TestForInclude(val);
							}
							includeProcessed = true;
						}
						break;
					case "EXCLUDE":
						if (useIncludeExcludes)
						{
							// Once excluded, further excludes are not tested
							if (!excludeProcessed || !exclude)
							{
								exclude = TestForExclude(val);
							}
							excludeProcessed = true;
						}
						break;
					case "DIM":
						question.Dim = val;
						break;
					case TAG_PROFILE:
						if (int.TryParse(val, out intValue))
						{
							question.Profile = intValue;
						}
						break;
					case "ASH":
						if (int.TryParse(val, out intValue))
						{
							question.AvgStoryHeight = intValue;
						}
						break;
					case "HEADER":
						question.Header = val;
						break;
					case "IMAGE":
						question.Image = val;
						break;
					case "Q":
						if (bool.TryParse(val, out boolValue))
						{
							question.ShowQuality = boolValue;
						}
						break;
					case "REPORT_DESC":
						question.ReportDesc = val;
						break;
					case "TYPE":
						question.Type = val;
						break;
					case "EVH":
						if (int.TryParse(val, out intValue))
						{
							question.Evh = intValue;
						}
						break;
					case "AF":
						if (bool.TryParse(val, out boolValue))
						{
							question.AF = boolValue;
						}
						break;
					case "PROFIT":
						if (bool.TryParse(val, out boolValue))
						{
							question.Profit = boolValue;
						}
						break;
					case "NW":
						if (bool.TryParse(val, out boolValue))
						{
							question.ShowNumberOfWalls = boolValue;
						}
						break;
					case "LOFT":
						if (int.TryParse(val, out intValue))
						{
							question.Loft = intValue;
						}
						break;
					case "UNF":
						if (bool.TryParse(val, out boolValue))
						{
							question.ShowUnfinished = boolValue;
						}
						break;
					case "NU":
						if (bool.TryParse(val, out boolValue))
						{
							question.ShowNumberOfUnits = boolValue;
						}
						break;
					case "BGL":
						if (bool.TryParse(val, out boolValue))
						{
							question.ShowBelowGradeLevels = boolValue;
						}
						break;
					case "POINTS":
						if (int.TryParse(val, out intValue))
						{
							question.Points = intValue;
						}
						break;
					case "IPU":
						if (bool.TryParse(val, out boolValue))
						{
							question.IPU = boolValue;
						}
						break;
					case "IBU":
						if (bool.TryParse(val, out boolValue))
						{
							question.IBU = boolValue;
						}
						break;
					case "IAU":
						if (bool.TryParse(val, out boolValue))
						{
							question.IAU = boolValue;
						}
						break;
					case "BALC":
						if (bool.TryParse(val, out boolValue))
						{
							question.HasBalconies = boolValue;
						}
						break;
					case "GID":
						question.GroupID = val;
						break;
					case "GROUP_LIMIT":
						if (int.TryParse(val, out intValue))
						{
							question.GroupLimit = intValue;
						}
						break;
					case "INCR":
						if (int.TryParse(val, out intValue))
						{
							question.Increment = intValue;
						}
						break;
					case "PL_DESC":
						// Without a price list, PL_DESC is ignored and the description from
						// TAG_DESC stays.
						if (pl == null)
						{
							break;
						}

						if (!SplitValueIntoCatSel(val, out category, out selection))
						{
							OnShowErrorBox(XVRS.PL_DESC_0_SPECIFIES_CAT_AND_SEL_IN_IH_1_2(val, path, name));
							return false;
						}

						// The category and selection must name an existing price list item. Its
						// description replaces Desc, and a later TAG_DESC can overwrite it again.
						if (!pl.GetItem(category, selection, out itemDoc))
						{
							OnShowErrorBox(XVRS.PL_DESC_0_SPECIFIES_PL_ITEM_IN_IH_1_2(val, path, name));
							return false;
						}

						question.Desc = itemDoc.Description;
						break;
					case "MODE":
						// MODE S clears questionStarted, so the current question is neither added
						// at the next TAG nor at the end. Its object is reused, since TAG resets
						// every field.
						if (string.Equals(val, "S"))
						{
							questionStarted = false;
						}
						break;
					case "NOMAT":
						if (bool.TryParse(val, out boolValue))
						{
							question.NoMat = boolValue;
						}
						break;
					case "NOFEAT":
						if (bool.TryParse(val, out boolValue))
						{
							question.NoFeat = boolValue;
						}
						break;
					case "QWP":
						// QWP is parsed with SysConvert.StringToInt, unlike the other integer
						// fields.
						if (SysConvert.StringToInt(val, out intValue))
						{
							question.Qwp = intValue;
						}
						break;
					case "SQU":
						if (bool.TryParse(val, out boolValue))
						{
							question.SQU = boolValue;
						}
						break;
					default:
						OnShowErrorBox(XVRS.UNKNOWN_COMMAND_0_USED_IN_ITEM_HIERARCHY_1_2(cmd, path, name));
						return false;
				}
			}

			// The last question has no following TAG, so it is added here under the same include
			// and exclude rule.
			if (questionStarted)
			{
				if (include && !exclude)
				{
					array.Add(question);
				}
			}

			// Returns the isIndirectValuation value set by the final ParseCommand call, the one
			// that ended the loop.
			return isIndirectValuation;
		}

		/// <summary>
		/// Runs only with useDefaults, and in that case it wipes the existing structure answers
		/// before refilling. Blocks are loaded into the caller's pInputDataBlocks. Each VALUE goes
		/// to OnlyProcessIfNotEdited with the section index, which is set only for TC and F, and
		/// with the latest TAG's processTag.
		/// </summary>
		private void FillStructureDefaultInputDataForPrimaryOccupancy(
			int questionSectionCount, double[] fractions, IHBlockArray pInputDataBlocks,
			int tcQuestionSection, bool useDefaults)
		{
			if (!useDefaults)
			{
				return;
			}

			// First, wipe the existing structure answers
			ABSymbolTree3Doc inputData =
				((ProjectDoc)(EstData)).Info.XpertVars;

			// Wiping first means answers for tags that no longer get a default do not linger from
			// an earlier fill.
			WipeExistingStructureAnswers(inputData);

			FillInputDataBlocksFromCachedItemHierarchy(pInputDataBlocks, tcQuestionSection);

			for (int i = 0, len = pInputDataBlocks.Count; i < len; ++i)
			{
				int index = 0;

				string section = String.Empty;
				string tag = String.Empty;
				bool processTag = true;
				bool isIndirectValuation;

				string cmd;
				string val;
				while (ParseCommand(out cmd, out val, ref index, out isIndirectValuation,
					pInputDataBlocks[i].Data, String.Empty, String.Empty))
				{
					if (cmd == "SECTION")
					{
						section = val;
					}
					else if (cmd == "TAG")
					{
						tag = val;
						// processTag is recomputed at each TAG from the current SECTION. It stays
						// true until the first TAG in a block.
						int sectionIndex = GetQuestionSectionFromQuestionSectionTag(section,
							QuestionSectionCount);

						processTag = ProcessTag(sectionIndex, tag);
					}
					else if (cmd == "VALUE")
					{
						int index2 = -1;

						// Lazy for speed and ease
						for (int j = 0; j < questionSectionCount; j++)
						{
							// The first processable section whose tag matches ends the search
							// either way. index2 stays -1 unless that section is TC or F, and also
							// when nothing matches.
							if (section == GetQuestionSectionTag(j) &&
								ProcessSection(j))
							{
								if ((j == TCSection ||
									j == FSection))
								{
									index2 = j;
									break;
								}

								break;
							}
						}

						OnlyProcessIfNotEdited(inputData,
							pInputDataBlocks, i, val,
							section, tag, index2, processTag, fractions);
					}
				}
			}
		}

		/// <summary>
		/// Same flow as the structure defaults, but it wipes the structural-options answers. It
		/// also accepts a wider set of sections for index2, some only under conditions.
		/// </summary>
		private void FillStructuralOptionsDefaultInputDataForPrimaryOccupancy(
			int questionSectionCount, double[] fractions,
			IHBlockArray pInputDataBlocks, int tcQuestionSection, bool useDefaults)
		{
			if (!useDefaults)
			{
				return;
			}

			// First, wipe the existing structure answers
			ABSymbolTree3Doc inputData =
				((ProjectDoc)(EstData)).Info.XpertVars;

			// Wiping first means answers for tags that no longer get a default do not linger.
			WipeExistingStructuralOptionsAnswers(inputData);

			FillInputDataBlocksFromCachedItemHierarchy(pInputDataBlocks, tcQuestionSection);

			for (int i = 0, len = pInputDataBlocks.Count; i < len; ++i)
			{
				int index = 0;

				string section = String.Empty;
				string tag = String.Empty;
				bool processTag = true;
				bool isIndirectValuation;

				string cmd;
				string val;
				while (ParseCommand(out cmd, out val, ref index,
					out isIndirectValuation, pInputDataBlocks[i].Data, String.Empty, String.Empty))
				{
					if (cmd == "SECTION")
					{
						section = val;
					}
					else if (cmd == "TAG")
					{
						tag = val;
						int sectionIndex = GetQuestionSectionFromQuestionSectionTag(section,
							QuestionSectionCount);

						processTag = ProcessTag(sectionIndex, tag);
					}
					else if (cmd == "VALUE")
					{
						int index2 = -1;

						//Lazy for speed and ease
						for (int j = 0; j < questionSectionCount; j++)
						{
							// EWF, RO, RFS and RC are always accepted. FS needs the floor system
							// to apply to the primary occupancy. FM, WD and IWS are accepted only
							// on commercial occupancies, and FM and WD also need their applies
							// check. Any other matching section ends the search with index2 at -1.
							if (section == GetQuestionSectionTag(j) &&
								ProcessSection(j))
							{
								//Only choose structural options primary or global sections as we are filling
								//defaults now
								if (j == EWFSection ||
									j == ROSection ||
									j == RFSSection ||
									j == RCSection)
								{
									index2 = j;
									break;
								}

								//Only process floor values if the selected occupancy allows
								//it - as opposed to selected by derivation
								if (j == FSSection)
								{
									if (!FloorSystemAppliesForPrimaryOccupancy())
									{
										break;
									}

									index2 = j;
									break;
								}

								if (j == FMSection && IsCommercial)
								{
									if (!GetFoundationMaterialApplies())
									{
										break;
									}

									index2 = j;
									break;
								}

								if (j == WDSection && IsCommercial)
								{
									if (!GetWindowDensityApplies())
									{
										break;
									}

									index2 = j;
									break;
								}

								if (j == IWSSection && IsCommercial)
								{
									index2 = j;
									break;
								}

								break;
							}
						}

						// Called for every VALUE, even when index2 is -1, with the block index i
						// passed so the callee can reach that block.
						OnlyProcessIfNotEdited(inputData,
							pInputDataBlocks, i, val,
							section, tag, index2, processTag, fractions);
					}
				}
			}
		}
	}
}
