/*
 * Answers report questions that are scoped by a chain of filters. Each filter is an ABPair whose
 * Next points to a deeper filter, and each GetNextValueFrom method reads one level of that chain.
 * When Next is null, the method answers the current QuestionID itself; otherwise it passes control
 * to the method for the next filter's question. Enumeration state sits in _abEnum: ItemNum counts
 * the calls so far, and LastAnswer holds a cursor (an index, an ID or an encoded string) that the
 * next call resumes from. The answer is written to _answer; OK returns a value, Error ends the
 * list, and NotHandled means this chain and question are not served here.
 */
#region

using System;

using Core.Data;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Core.Rpt.Res;
using Core.Sys;
using Core.Sys.Drawing;
using Sketch.Interface;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.ContactAB;
using ItemAgeGroup = Ixrerio.Busi.ProjAccum.ItemAgeGroupCollection.ItemAgeGroup;
using ComponentDoc = Ixrerio.Data.ProjDoc.ComponentDoc;
using ItemDoc = Ixrerio.Data.ProjDoc.ItemDoc;

#endregion

namespace Ixrerio.Rpt.ProjAB
{
	public partial class ProjAB : AnswerBase, IEstDataAB
	{
		#region Hierarchical data

		/// <summary>
		/// The filter here is the component level. With no deeper filter, only the BSC question is
		/// served. With a deeper filter, the call goes to the division or BSC walker, depending on
		/// which question that filter belongs to.
		/// </summary>
		private ABStatus GetNextValueFromComponent([NotNull] ABPair filter)
		{
			ABPair nextFilter = filter.Next;
			if (nextFilter == null)
			{
				//there's no extra filter.
				switch (QuestionID)
				{
					case ABID.BSC:
						// nextFilter is null on this path, so the BSC walker takes its first-level
						// branch and lists contractor labor components.
						return GetNextValueFromBSC(nextFilter);
					default:
						return ABStatus.NotHandled;
				}
			}

			//handle all filters
			switch ((ABID)nextFilter.Question.QuestionID)
			{
				case ABID.DIV:
					return GetNextValueFromComponentDiv(nextFilter);
				case ABID.BSC:
					return GetNextValueFromBSC(nextFilter);
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// The filter's answer is a one-letter division code that picks which component list of
		/// _estData.Components is walked. Only two shapes are served: a bare division listing
		/// component IDs, or a division with exactly one ITM_COMP_ID filter below it.
		/// </summary>
		private ABStatus GetNextValueFromComponentDiv([NotNull] ABPair filter)
		{
			ABPair nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (QuestionID)
				{
					case ABID.ITM_COMP_ID:
						{
							string divID = filter.Answer.GetString();
							var compDivider = _estData.Components;
							// LastAnswer stores the list position of the previous answer, not its
							// ID. The first call starts at -1 so that the first increment lands on
							// position 0.
							int idx = _abEnum.ItemNum == 0 ? -1 : (int)_abEnum.LastAnswer;
							do
							{
								// The checked context makes an overflow of the position throw
								// instead of wrapping to a negative index.
								idx = checked(idx + 1); //increment to the next component doc
								ComponentDoc compDoc;
								if (divID == "L")
									compDoc = compDivider.ContractorLabComponents[idx];
								else if (divID == "H")
									compDoc = compDivider.HomeownerLabComponents[idx];
								else if (divID == "M")
									compDoc = compDivider.MatComponents[idx];
								else if (divID == "E")
									compDoc = compDivider.EquComponents[idx];
								else
									return ABStatus.NotHandled;
								// A null document at the current position ends the list with
								// Error. After the last component, this is the only way the loop
								// stops.
								if (null == compDoc)
									return ABStatus.Error;

								//if this component is not in the _prjAmts object, skip it.
								ComponentInfo compInfo;
								// Components with no entry in _projAmounts.ComponentList are
								// skipped. Example: positions 0, 1 and 2 with only 0 and 2 listed;
								// the first call answers the ID at 0 and stores 0, and the second
								// call skips 1 and answers the ID at 2.
								_projAmounts.ComponentList.TryGetValue(compDoc.ID, out compInfo);
								if (null != compInfo)
								{
									_answer = compDoc.ID;
									_abEnum.LastAnswer = idx;
									return ABStatus.OK;
								}
							} while (true);
						}
					default:
						return ABStatus.NotHandled; //this file does not have anything else it can do
				}
			}

			// Only one ITM_COMP_ID level beneath the division is accepted; anything deeper falls
			// through to NotHandled.
			if ((ABID)nextFilter.Question.QuestionID == ABID.ITM_COMP_ID
				&& nextFilter.Next == null)
			{
				//could support 2 layers of filters, ITM_COMP_ID-> COMP_DIV_ID->PCC_BSC_ID, 
				//there is no use case, so I made it much simpler
				switch (QuestionID)
				{
					case ABID.LAB_BRD_TAX:
						// The component filter's integer answer is used as the component ID for
						// the labor burden tax lookup.
						return GetNextValueFromLabBrdTax(nextFilter.Answer.GetInt());
					case ABID.COV:
						return GetNextValueFromCoverage(null);
					default:
						return ABStatus.NotHandled;
				}
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// A null filter means BSC rows are listed at the first level by walking contractor labor
		/// components. A non-null filter must be a lone BSC filter, whose answer scopes the tax and
		/// coverage questions.
		/// </summary>
		private ABStatus GetNextValueFromBSC([CanBeNull] ABPair filter)
		{
			//BSC ID , not the same as PCC Line Item ID, BSC line items are also PCC items, but not all PCC items are BSC items.
			if (null == filter)
			{
				//is 1st level filter
				ComponentDoc compDoc;
				ComponentInfo compInfo;
				var contractorComponentsDiv = _estData.Components.ContractorLabComponents;
				// The first call starts at the first component. Later calls find the previous
				// component from the cursor and step past it.
				if (0 == _abEnum.ItemNum)
				{
					contractorComponentsDiv.GetFirst(out compDoc);
				}
				else
				{
					bool isFakeCreditBsc;
					// The cursor is either an int component ID for a real row or a string for a
					// synthetic credit row, and the decoder returns the ID in both cases.
					int prevCmpID = GetCmpIdFromBscIteration(_abEnum.LastAnswer, out isFakeCreditBsc);
					//_prevItem should be a PCC component doc
					if (false == contractorComponentsDiv.Get(prevCmpID, out compDoc))
					{
						return ABStatus.Error;
					}
					// A real row for a component that is upgraded-only and present in
					// FakeCreditBscList is followed by a synthetic row for the same component,
					// encoded as its ID plus "-". Example: after 42 the answer is "42-". The next
					// call decodes "42-" to 42 with the flag set, skips this branch and moves on
					// to the component after 42.
					if (!isFakeCreditBsc &&
							_projAmounts.ComponentList.TryGetValue(prevCmpID, out compInfo) &&
							compInfo.BscIsUpgradedOnly &&
							_projAmounts.FakeCreditBscList.ContainsKey(prevCmpID))
					{
						string buf = prevCmpID + "-";
						_answer = buf;
						_abEnum.LastAnswer = buf;
						return ABStatus.OK;
					}
					// Steps past the previous component before the skip loop below looks for the
					// next component that has amounts.
					contractorComponentsDiv.GetNext(ref compDoc);
				}

				if (null == compDoc)
				{
					return ABStatus.Error;
				}

				// Components without amounts are skipped. If GetNext fails or yields null before a
				// listed component is found, the list ends with Error.
				_projAmounts.ComponentList.TryGetValue(compDoc.ID, out compInfo);
				while (null == compInfo)
				{
					if (false == contractorComponentsDiv.GetNext(ref compDoc)
						|| null == compDoc)
					{
						return ABStatus.Error;
					}
					_projAmounts.ComponentList.TryGetValue(compDoc.ID, out compInfo);
				}
				//Only PCC Line Items with extended amounts, are shown in the PCC Summary report.
				_answer = compInfo.CmpID;
				// An int cursor is stored, so the following call treats this row as real and may
				// emit its credit row next.
				_abEnum.LastAnswer = compInfo.CmpID;
				return ABStatus.OK;
			}
			// Nested filters under BSC, or any other question at this level, are not served.
			if ((ABID)filter.Question.QuestionID != ABID.BSC || filter.Next != null)
			{
				return ABStatus.NotHandled; //this file does not have anything else it can do
			}

			switch (QuestionID)
			{
				case ABID.LAB_BRD_TAX:
					bool ownFakeCreditBsc;
					// The BSC filter's answer may be the "-" suffixed string. The decoder strips
					// it so the tax lookup gets the bare component ID, and the credit flag is
					// ignored.
					return GetNextValueFromLabBrdTax(GetCmpIdFromBscIteration(filter.Answer.Answer, out ownFakeCreditBsc));
				case ABID.COV:
					return GetNextValueFromCoverage(null);
				default:
					return ABStatus.NotHandled; //this file does not have anything else it can do
			}
		}

		/// <summary>
		/// Decodes a BSC cursor. A string is a credit row: its last character is dropped and the
		/// rest is parsed, so "42-" gives 42 and true. A boxed int gives itself and false, and any
		/// other value, null included, gives 0 and false.
		/// </summary>
		private static int GetCmpIdFromBscIteration(object answer, out bool isFakeCreditBsc)
		{
			if (answer is string)
			{
				string asString = (string)answer;
				isFakeCreditBsc = true;
				return Convert.ToInt32(asString.Substring(0, asString.Length - 1));
			}

			isFakeCreditBsc = false;
			return (!(answer is int)) ? 0 : (int)answer;
		}

		/// <summary>
		/// With no deeper filter, sketch documents are listed by position up to DocCount. A deeper
		/// filter is routed by its question, and each take-off question is mapped to its TakeOff
		/// kind.
		/// </summary>
		private ABStatus GetNextValueFromSketch([NotNull] ABPair filter)
		{
			ABPair nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (QuestionID)
				{
					case ABID.DOCUMENTS:
						if (_abEnum.ItemNum >= _estData.SketchDocument.DocCount)
							return ABStatus.Error;

						// The answer is simply the position, so no cursor is stored; ItemNum alone
						// drives the next call.
						_answer = _abEnum.ItemNum;
						return ABStatus.OK;

					default:
						return ABStatus.NotHandled; //this file does not have anything else it can do
				}
			}

			switch ((ABID)nextFilter.Question.QuestionID)
			{
				case ABID.DOCUMENTS:
					return GetNextValueFromSketchDocs(nextFilter);
				case ABID.TAKE_OFF_ID:
					return GetNextValueFromTakeoff(nextFilter, TakeOff.CEILING);
				case ABID.TAKE_OFF_DELUXE_ID:
					return GetNextValueFromTakeoff(nextFilter, TakeOff.DELUXE);
				case ABID.TAKE_OFF_LONG_ID:
					return GetNextValueFromTakeoff(nextFilter, TakeOff.LONG);
				case ABID.TAKE_OFF_SHORT_ID:
					return GetNextValueFromTakeoff(nextFilter, TakeOff.SHORT);
				case ABID.TAKE_OFF_STANDARD_ID:
					return GetNextValueFromTakeoff(nextFilter, TakeOff.STANDARD);
				case ABID.TAKE_OFF_MINIMUM_ID:
					return GetNextValueFromTakeoff(nextFilter, TakeOff.MINIMUM);
				case ABID.TAKE_OFF_CUSTOM_ID:
					return GetNextValueFromTakeoff(nextFilter, TakeOff.CUSTOM);
				default:
					return ABStatus.NotHandled; //this file does not have anything else it can do
			}
		}

		/// <summary>
		/// The sketch document filter must name one document by int index. A wildcard or a non-int
		/// answer is rejected before anything below is read.
		/// </summary>
		private ABStatus GetNextValueFromSketchDocs([NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;
			if (!(filter.Answer.Answer is int))
				return ABStatus.WildcardNotSupported;
			int sketchDocIdx = filter.Answer.GetInt();

			ABPair nextFilter = filter.Next;
			if (nextFilter == null)
			{
				ABID questionID = QuestionID;
				switch (questionID)
				{
					// Option names are kept in one list shared by all documents. The first call
					// uses GetFirst to find the first setting for this document and its list
					// index. Later calls re-fetch the setting at the stored index with GetNth,
					// then GetNext advances to the next one for the same document. LastAnswer
					// holds that list index while the answer is the name.
					case ABID.SKT_OPT_NAME__ID:
						if (_abEnum.ItemNum == 0)
						{
							int settingIndex;
							SketchOptSetting sketchOptSetting;
							if (_estData.Setting.SktOpts.GetFirst(sketchDocIdx, out sketchOptSetting, out settingIndex))
							{
								_answer = sketchOptSetting.Name;
								_abEnum.LastAnswer = settingIndex;
								return ABStatus.OK;
							}
						}
						else
						{
							SketchOptSetting sketchOptSetting;
							if (_estData.Setting.SktOpts.GetNth((int)_abEnum.LastAnswer, out sketchOptSetting))
							{
								var nextIdx = (int)_abEnum.LastAnswer;
								if (_estData.Setting.SktOpts.GetNext(sketchDocIdx, ref sketchOptSetting, ref nextIdx))
								{
									_answer = sketchOptSetting.Name;
									_abEnum.LastAnswer = nextIdx;
									return ABStatus.OK;
								}
							}
						}
						return ABStatus.Error;
					case ABID.FLOORING_MATERIAL:
						// Runs before the material count is read. The test ItemNum > count - 1
						// equals ItemNum >= count, so a document with no materials returns Error
						// on the first call.
						UpdateTakeoffIfNeeded();

						if (_abEnum.ItemNum > _estData.SketchDocument.GetFlooringMaterialCount(sketchDocIdx) - 1)
						{
							return ABStatus.Error;
						}
						_answer = _abEnum.ItemNum;
						return ABStatus.OK;
					case ABID.SKETCH_STRUCTURE:
						// Structures are found by position, and a returned ID of 0 means none
						// exists there. That case gives NotHandled rather than Error.
						long structID = _estData.GetSketchNthStructureID(sketchDocIdx, _abEnum.ItemNum);
						if (0 != structID)
						{
							_answer = structID;
							return ABStatus.OK;
						}
						return ABStatus.NotHandled;
					default:
						return ABStatus.NotHandled; //this file does not have anything else it can do
				}
			}

			switch ((ABID)nextFilter.Question.QuestionID)
			{
				case ABID.FLOORING_MATERIAL:
					return GetNextValueFromFlooringMaterial(nextFilter, sketchDocIdx);
				case ABID.SKETCH_STRUCTURE:
					// The structure filter's answer is turned into a structure ID for this
					// document before the walk goes one level deeper.
					long structID = GetSketchStructID(nextFilter, sketchDocIdx);
					return GetNextValueFromSketchStructure(nextFilter, sketchDocIdx, structID);
				default:
					return ABStatus.NotHandled; //this file does not have anything else it can do
			}
		}

		/// <summary>
		/// The filter's answer is the material index within document docIdx. Cuts and floor pages
		/// for that material are both listed by position.
		/// </summary>
		private ABStatus GetNextValueFromFlooringMaterial([NotNull] ABPair filter, int docIdx)
		{
			ABPair nextFilter = filter.Next;
			if (nextFilter != null)
			{
				return ABStatus.NotHandled; //no nested filters for flooring materials (yet)
			}

			switch (QuestionID)
			{
				case ABID.MATERIAL_CUTS:
					int materialIdx = filter.Answer.GetInt();
					// This check uses >=, matching the bound used for pages. The item number stays
					// below the cut count, so with 2 cuts, indices 0 and 1 succeed.
					if (_abEnum.ItemNum >= _estData.SketchDocument.GetFlooringMaterialCutCount(docIdx, materialIdx))
					{
						return ABStatus.Error;
					}
					_answer = _abEnum.ItemNum;
					return ABStatus.OK;
				case ABID.FLOOR_PAGE_ID:
					materialIdx = filter.Answer.GetInt();
					// The page count comes from the material's flooring split by
					// NUM_FEET_PER_PAGE; the test allows ItemNum from 0 to pages - 1.
					if (_abEnum.ItemNum >
							_estData.SketchDocument.GetFlooringPagesForMaterial(docIdx, materialIdx, NUM_FEET_PER_PAGE) - 1)
					{
						return ABStatus.Error;
					}
					_answer = _abEnum.ItemNum;
					return ABStatus.OK;
				default:
					return ABStatus.NotHandled; //this file does not have anything else it can do
			}
		}

		/// <summary>
		/// A take-off filter is only served with one DIV filter beneath it. A wildcard division
		/// answer is passed on as "*".
		/// </summary>
		private ABStatus GetNextValueFromTakeoff([NotNull] ABPair filter, TakeOff type)
		{
			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				return ABStatus.NotHandled; //we could add another layer of answer here, but there is no use case for it
			}

			if ((ABID)nextFilter.Question.QuestionID != ABID.DIV)
			{
				return ABStatus.NotHandled; //this file does not have anything else it can do
			}

			string divID;
			if (nextFilter.Answer.AllAnswers)
			{
				divID = "*";
			}
			else
			{
				divID = nextFilter.Answer.GetString();
			}

			return GetNextValueFromTakeoffDiv(nextFilter, type, divID);
		}

		/// <summary>
		/// Components are listed by position after CheckTakeoffCompGeneration succeeds for this
		/// type and division; a failed check gives Error. The count is read from
		/// _takeoff.Components only after that check.
		/// </summary>
		private ABStatus GetNextValueFromTakeoffDiv([NotNull] ABPair filter, TakeOff type, string div)
		{
			var nextFilter = filter.Next;
			if (nextFilter != null)
			{
				return ABStatus.NotHandled;
			}

			if (!CheckTakeoffCompGeneration(type, div))
			{
				return ABStatus.Error;
			}

			if (_abEnum.ItemNum < _takeoff.Components.Count)
			{
				_answer = _abEnum.ItemNum;
				return ABStatus.OK;
			}

			return ABStatus.Error;
		}

		private ABStatus GetNextValueFromSketchStructure([NotNull] ABPair filter, int docIdx, long structID)
		{
			// A structure ID not found in the document gives Error before any level is read.
			if (!_estData.SketchHasStructID(docIdx, structID))
			{
				return ABStatus.Error;
			}

			ABPair nextFilter = filter.Next;
			long levelID;
			if (nextFilter == null)
			{
				ABID questionID = QuestionID;
				switch (questionID)
				{
					case ABID.SKETCH_LEVEL:
						// Levels are found by position, and an ID of 0 means none exists there,
						// which gives NotHandled rather than Error.
						levelID = _estData.GetSketchNthLevelID(docIdx, structID, _abEnum.ItemNum);
						if (0 != levelID)
						{
							_answer = levelID;
							return ABStatus.OK;
						}
						return ABStatus.NotHandled;
					default:
						return ABStatus.NotHandled; //this file does not have anything else it can do
				}
			}

			if ((ABID)nextFilter.Question.QuestionID != ABID.SKETCH_LEVEL)
			{
				return ABStatus.NotHandled; //this file does not have anything else it can do
			}

			// The level filter's answer is read as a long ID and passed down with the document and
			// structure it belongs to.
			levelID = nextFilter.Answer.GetLong();
			return GetNextValueFromSketchLevel(nextFilter, docIdx, structID, levelID);
		}

		private ABStatus GetNextValueFromSketchLevel([NotNull] ABPair filter, int docIdx, long structID, long levelID)
		{
			// Walls, roof faces and roof report images are counted for the checked level and
			// answered by position. Any deeper filter gives NotHandled.
			if (!_estData.SketchHasLevelID(docIdx, structID, levelID))
			{
				return ABStatus.Error;
			}

			ABPair nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (base.QuestionID)
				{
					case ABID.SKETCH_WALL:
						if (_abEnum.ItemNum >= _estData.GetSketchLevel(docIdx, structID, levelID).GetWallCount())
						{
							return ABStatus.Error;
						}
						_answer = _abEnum.ItemNum;
						return ABStatus.OK;
					case ABID.ROOF_FACE_ID:
						ILevel level = _estData.GetSketchLevel(docIdx, structID, levelID);
						// Fills _cachedSktLevelRoofInfo for this level, so it must run before the
						// face count on the next line is read.
						UpdateLevelRoofInfoIfNeeded(level, docIdx, structID);
						if (_abEnum.ItemNum >= _cachedSktLevelRoofInfo.Faces.Count)
						{
							return ABStatus.Error;
						}
						_answer = _abEnum.ItemNum;
						return ABStatus.OK;
					case ABID.ROOF_REPORT_IMG_ID:
						// The level ID is cast to SktID to count the roof report images for this
						// level.
						if (_abEnum.ItemNum >= _estData.SketchDocument.GetRoofReportImagesCount(docIdx, new SketchRect(), 1, (SktID)levelID, null))
						{
							return ABStatus.Error;
						}
						_answer = _abEnum.ItemNum;
						return ABStatus.OK;
					default:
						return ABStatus.NotHandled; //this file does not have anything else it can do
				}
			}

			return ABStatus.NotHandled;//no nested filters yet for Levels (yet)
		}
		#endregion

		#region VariationSummary Hierarchical data

		/// <summary>
		/// With no deeper filter, usage items, base service charges or labor minimum divisions are
		/// listed by position from _variationAmounts. Both an index past Count and a null entry end
		/// the list.
		/// </summary>
		private ABStatus GetNextValueFromVariationItem([NotNull] ABPair filter)
		{
			ABPair nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (QuestionID)
				{
					case ABID.ITEM:
						int i = _abEnum.ItemNum;
						SysSortedList<VariationUsageItem> usageItems = _variationAmounts.Items;
						if (i >= usageItems.Count || null == usageItems[i])
							return ABStatus.Error; //no more answers

						_answer = i;
						return ABStatus.OK;
					case ABID.BSC:
						i = _abEnum.ItemNum;
						SysSortedList<VariationBSCItem> bscItems = _variationAmounts.BaseServiceCharges;
						if (i >= bscItems.Count || null == bscItems[i])
							return ABStatus.Error; //no more answers

						_answer = i;
						return ABStatus.OK;
					case ABID.LABOR_MIN_DIV:
						i = _abEnum.ItemNum;
						SysSortedList<string, VariationLaborMin> laborMins = _variationAmounts.LaborMinimums;
						VariationLaborMin laborMin;
						// LaborMinimums is keyed by string, so it is read by position through
						// GetByIndex. A failed lookup or a null value also ends the list.
						if (i >= laborMins.Count || !laborMins.GetByIndex(i, out laborMin) || null == laborMin)
							return ABStatus.Error; //no more answers

						_answer = i;
						return ABStatus.OK;
					default:
						return ABStatus.NotHandled; //this file does not have anything else it can do
				}
			}

			if ((ABID)nextFilter.Question.QuestionID == ABID.ITEM)
			{
				// Only an ITEM filter is served beneath this level; it scopes the note listing in
				// the next method.
				return GetNextValueFromVariationItemItem(nextFilter);
			}

			//next filter is unknown
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Lists the notes of one variation item. The filter's answer must be an int index into
		/// _variationAmounts.Items, and notes are answered by position. A non-int answer or any
		/// other question gives NotHandled.
		/// </summary>
		private ABStatus GetNextValueFromVariationItemItem([NotNull] ABPair filter)
		{
			ABPair nextFilter = filter.Next;
			if (nextFilter != null || (ABID)filter.Question.QuestionID != ABID.ITEM)
			{
				return ABStatus.NotHandled; //this file does not have anything else it can do with this filter pair, more nested filters are not supported yet
			}

			if (filter.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;

			if (QuestionID == ABID.VARIATION_ITEM_NOTE && filter.Answer.Answer is int)
			{
				int itemIdx = filter.Answer.GetInt();
				SysSortedList<VariationUsageItem> usageItems = _variationAmounts.Items;
				if (itemIdx < usageItems.Count)
				{
					VariationUsageItem usageItem = usageItems[itemIdx];
					if (null != usageItem)
					{
						int noteIndex = _abEnum.ItemNum;
						if (noteIndex < usageItem.Notes.Count && null != usageItem.Notes[noteIndex])
						{
							_answer = noteIndex;
							return ABStatus.OK;
						}
					}
				}

				return ABStatus.Error;
			}

			return ABStatus.NotHandled; //we don't know what this filter is yet.
		}

		#endregion

		#region PCASummary Hierarchical data

		/// <summary>
		/// Only the top-level ITEM question with no filter is served. The cursor is the sum item ID
		/// and the recon position joined by a comma, e.g. "17,3". The next call splits it, loads
		/// sum 17 and its recon at position 3, and asks for the recon after it.
		/// </summary>
		private ABStatus GetNextValueFromPCA(ABPair filter)
		{
			if (null != filter || QuestionID != ABID.ITEM)
			{
				//nested filter is not supported
				return ABStatus.NotHandled;
			}

			const char SEPARATOR = ',';
			PCAReconDoc nextRecon;
			if (_abEnum.ItemNum == 0)
			{
				//first time.
				if (false == _estData.GetFirstPCARecon(-1, out nextRecon))
					return ABStatus.Error; //there's no recon object here
			}
			else
			{
				//not the 1st time
				string lastAnswer = (string)_abEnum.LastAnswer;
				int sepIdx = lastAnswer.IndexOf(SEPARATOR);
				// A missing comma (-1) or one at the start (0) cannot be split into two numbers,
				// so the list ends with Error.
				if (sepIdx < 1)
					return ABStatus.Error;
				int sumIdx = Convert.ToInt32(lastAnswer.Substring(0, sepIdx));
				int reconIdx = Convert.ToInt32(lastAnswer.Substring(sepIdx + 1));

				SumItemDoc thissum;
				if (false == _estData.Get(sumIdx, out thissum))
					return ABStatus.Error;
				// Recons are found by their position within the sum item; a null entry gives
				// Error.
				PCAReconDoc thisrecon = thissum.PCARecons[reconIdx];
				if (null == thisrecon)
					return ABStatus.Error;
				if (false == _estData.GetNextPCARecon(-1, thisrecon, out nextRecon))
					return ABStatus.Error;//there's no next recon
			}

			SumItemDoc nextsum;
			if (false == nextRecon.GetSumItem(out nextsum))
				return ABStatus.Error;   //recon item does not have sum parent item ("should" never happen)

			// The leading "" makes this string concatenation. Without it, the int ID plus the char
			// separator would be added as numbers.
			string ans = "" + nextsum.ID + SEPARATOR + nextRecon.PosOfSelf;
			_answer = ans;
			_abEnum.LastAnswer = ans;
			return ABStatus.OK;
		}
		#endregion
		#region Corrosion Mitigation Hierarchical data

		/// <summary>
		/// Group data is built from _projAmounts.Settings on first use and kept in
		/// _corrosionMitInfo for later calls. CORROSION_GROUP lists groups by position. ITEM needs
		/// exactly one CORROSION_GROUP filter and lists that group's items by position.
		/// </summary>
		private ABStatus GetNextValueFromCorrosionMitigation([NotNull] ABPair filter)
		{
			ABPair nextFilter = filter.Next;
			switch (QuestionID)
			{
				case ABID.CORROSION_GROUP:
					if (null == nextFilter)
					{
						if (null == _corrosionMitInfo)
						{
							_corrosionMitInfo = new CorrosionMitigationInfo(_projAmounts.Settings);
						}
						if (_abEnum.ItemNum >= _corrosionMitInfo.NumGroups)
						{
							return ABStatus.Error;
						}
						_answer = _abEnum.ItemNum;
						return ABStatus.OK;
					}
					return ABStatus.NotHandled;
				case ABID.ITEM:
					if (null == nextFilter)
					{
						return ABStatus.NotHandled;//not supported
					}
					if ((ABID)nextFilter.Question.QuestionID != ABID.CORROSION_GROUP)
					{
						return ABStatus.NotHandled;//not supported
					}
					if (null != nextFilter.Next)
					{
						return ABStatus.NotHandled;//double nesting not supported
					}

					if (null == _corrosionMitInfo)
					{
						_corrosionMitInfo = new CorrosionMitigationInfo(_projAmounts.Settings);
					}
					CorrosionMitigationGrp nthGroup;
					// The group filter's int answer is passed to GetNthGroup. If no group is
					// found, the list ends with Error.
					int groupID = nextFilter.Answer.GetInt();
					if (_corrosionMitInfo.GetNthGroup(groupID, out nthGroup))
					{
						if (_abEnum.ItemNum >= nthGroup.NumItems)
						{
							return ABStatus.Error;
						}
						_answer = _abEnum.ItemNum;
						return ABStatus.OK;
					}
					return ABStatus.Error;
				default:
					return ABStatus.NotHandled;//not supported
			}
		}
		#endregion

		#region Custom Items Hierarchical data
		/// <summary>
		/// Custom items are listed by position only when no filter is given.
		/// </summary>
		private ABStatus GetNextValueFromCustomItems(ABPair filter)
		{
			if (null != filter || QuestionID != ABID.CUST_ITM_ID)
			{
				return ABStatus.NotHandled; //nested filters not supported
			}

			if (_abEnum.ItemNum < _estData.CustomItems.Count)
			{
				_answer = _abEnum.ItemNum;
				return ABStatus.OK;
			}
			return ABStatus.Error;
		}
		#endregion

		#region Discounted Items Hierarchical data

		/// <summary>
		/// Only a single filter level is served. ITEM lists discounted items, and SALES_TAX is
		/// handed on with a null filter.
		/// </summary>
		private ABStatus GetNextValueFromDiscountedItems([NotNull] ABPair filter)
		{
			ABPair nextFilter = filter.Next;
			if (nextFilter != null)
			{
				return ABStatus.NotHandled;
			}

			switch (QuestionID)
			{
				case ABID.ITEM:
					return GetNextValueFromDiscountedItem();
				case ABID.SALES_TAX:
					return GetNextValueFromSalesTax(null);
				default:
					return ABStatus.NotHandled;
			}
		}

		private ABStatus GetNextValueFromDiscountedItem()
		{
			int index = _abEnum.ItemNum;
			DiscountedItemInfo discountInfo;
			// Both the count bound and a successful GetItemByIndex are needed for an index to be
			// answered; the fetched info itself is not used.
			if (index >= DiscountedAmounts.NumberOfItems || !DiscountedAmounts.GetItemByIndex(index, out discountInfo))
			{
				return ABStatus.Error;
			}
			_answer = index;
			return ABStatus.OK;
		}
		#endregion

		#region Items By Age Hierarchical data

		/// <summary>
		/// With no deeper filter, non-empty age groups are listed. With one, that filter selects
		/// the group whose items are listed.
		/// </summary>
		private ABStatus GetNextValueFromItemsByAge([NotNull] ABPair filter)
		{
			ABStatus status = ABStatus.NotHandled;
			ABPair nextFilter = filter.Next;
			if (nextFilter == null)
			{
				if (QuestionID == ABID.ITEM_AGE_GROUP_ID)
				{
					status = GetNextAgeGroup();
				}
			}
			else
			{
				status = HandleAgeGroupPair(nextFilter);
			}
			return status;
		}

		private ABStatus GetNextAgeGroup()
		{
			ABStatus status = ABStatus.Error;
			// The first call has a null cursor, so the search starts from -1.
			int lastAnswer = -1;
			if (null != _abEnum.LastAnswer)
			{
				lastAnswer = (int)_abEnum.LastAnswer;
			}
			int nextAgeGroupIndex = _projAmounts.ItemAgeGroups.GetNextNonEmptyAgeGroupIndex(lastAnswer);
			// Empty groups are skipped by GetNextNonEmptyAgeGroupIndex. A result of -1 gives
			// Error, yet it is still written to _answer and LastAnswer.
			if (-1 < nextAgeGroupIndex)
			{
				status = ABStatus.OK;
			}
			_answer = nextAgeGroupIndex;
			_abEnum.LastAnswer = nextAgeGroupIndex;
			return status;
		}

		private ABStatus HandleAgeGroupPair([NotNull] ABPair ageGroupPair)
		{
			ABStatus status = ABStatus.NotHandled;
			ABPair nextFilter = ageGroupPair.Next;
			if (nextFilter == null && (ABID)_question.QuestionID == ABID.ITEM)
			{
				// The group is found by the filter's AnswerID. A missing group leaves the status
				// at NotHandled.
				ItemAgeGroup ageGroup = _projAmounts.ItemAgeGroups[ageGroupPair.AnswerID];
				if (null != ageGroup)
				{
					status = GetNextItemID(ageGroup);
				}
			}
			return status;
		}

		/// <summary>
		/// The cursor is the previous item ID; a null cursor starts at the group's first item.
		/// _answer and LastAnswer change only when a valid ID is found.
		/// </summary>
		private ABStatus GetNextItemID([NotNull] ItemAgeGroup ageGroup)
		{
			ABStatus status = ABStatus.Error;
			int nextItemID;
			bool isValidNextItemID;
			if (null != _abEnum.LastAnswer)
			{
				nextItemID = ageGroup.GetNextItemID((int)_abEnum.LastAnswer, out isValidNextItemID);
			}
			else
			{
				nextItemID = ageGroup.GetFirstItemID(out isValidNextItemID);
			}
			if (isValidNextItemID)
			{
				status = ABStatus.OK;
				_answer = nextItemID;
				_abEnum.LastAnswer = _answer;
			}
			return status;
		}

		#endregion

		#region Items By Grouping and Coverage Sublimit

		/// <summary>
		/// groupingID selects the grouping. With no pair, coverage sublimit indices are listed;
		/// with one, items of the chosen sublimit are listed.
		/// </summary>
		private ABStatus GetNextValueFromItemsByGroupingAndCoverageSublimit(int groupingID, ABPair coverageSublimitPair)
		{
			ABStatus status = ABStatus.NotHandled;
			if (coverageSublimitPair == null)
			{
				if (QuestionID == ABID.COV_SUBLIMIT_ID)
				{
					status = GetNextCoverageSublimitIndex(groupingID);
				}
			}
			else
			{
				status = GetNextGroupingCoverageSublimitItemID(groupingID, coverageSublimitPair);
			}
			return status;
		}

		private ABStatus GetNextCoverageSublimitIndex(int groupingID)
		{
			ABStatus status = ABStatus.Error;
			int nextIndex = -1;
			CoverageSublimitItemCollection grouping = _projAmounts.GroupingCoverageSublimitItemGroups[groupingID];
			if (null != grouping)
			{
				int lastAnswer = null == _abEnum.LastAnswer ? -1 : (int)_abEnum.LastAnswer;
				// Indices run from 0 to Count - 1. Example with Count 3: the cursor goes -1, 0, 1,
				// 2, and after 2 the test 2 < 2 fails, so Error is returned and -1 is stored.
				if (lastAnswer < grouping.Count - 1)
				{
					nextIndex = lastAnswer + 1;
					status = ABStatus.OK;
				}
			}
			_answer = nextIndex;
			_abEnum.LastAnswer = _answer;
			return status;
		}

		private ABStatus GetNextGroupingCoverageSublimitItemID(int groupingID, ABPair coverageSublimitPair)
		{
			ABStatus status = ABStatus.NotHandled;
			if (coverageSublimitPair != null && (ABID)_question.QuestionID == ABID.ITEM)
			{
				ABPair nextFilter = coverageSublimitPair.Next;
				if (nextFilter == null)
				{
					CoverageSublimitItemCollection grouping = _projAmounts.GroupingCoverageSublimitItemGroups[groupingID];
					if (null != grouping)
					{
						// The coverage sublimit pair's AnswerID picks the item collection within
						// the grouping.
						ItemCollection items = grouping[coverageSublimitPair.AnswerID];
						if (null != items)
						{
							status = GetNextItemID(items);
						}
					}
				}
			}
			return status;
		}

		/// <summary>
		/// The cursor is the previous item ID; a null cursor starts at the first item. Items
		/// rejected by IsItemInFilter are skipped, and the list ends with Error once GetNextItem
		/// fails.
		/// </summary>
		private ABStatus GetNextItemID(ItemCollection items)
		{
			ABStatus status = ABStatus.Error;
			if (items != null)
			{
				bool getNextItem;
				ItemDoc item;
				if (null != _abEnum.LastAnswer)
				{
					getNextItem = items.GetNextItem((int)_abEnum.LastAnswer, out item);
				}
				else
				{
					getNextItem = items.GetFirstItem(out item);
				}
				bool isItemInFilter;
				bool doesItemAccumulate;
				bool isTransferItem;
				// Only the return value of IsItemInFilter decides the skip; the three out values
				// are not read here.
				while (getNextItem && !
					   _projAmounts.IsItemInFilter(
							item,
							LaborMinimumVirtualizor.DoesItemAccumulate,
							LaborMinimumVirtualizor.GetTransferItem,
							out isItemInFilter,
							out doesItemAccumulate,
							out isTransferItem)
						)
				{
					// A skipped item's ID becomes the point from which GetNextItem searches next.
					getNextItem = items.GetNextItem(item.ID, out item);
				}
				if (getNextItem)
				{
					status = ABStatus.OK;
					_answer = item.ID;
					_abEnum.LastAnswer = _answer;
				}
			}
			return status;
		}
		#endregion

		#region PermitsAndFees Hierarchical data

		/// <summary>
		/// A nested COV_INFO filter has its int answer turned into an official coverage ID, which
		/// scopes the permits and fees listed. With no nested filter, COV_INFO lists coverage IDs,
		/// and PERMIT passes -1 in place of a coverage ID.
		/// </summary>
		private ABStatus GetNextValueFromPermitsAndFees([NotNull] ABPair filter)
		{
			ABPair nextFilter = filter.Next;
			if (nextFilter != null)
			{
				if ((ABID)nextFilter.Question.QuestionID == ABID.COV_INFO)
				{
					return GetNextValueFromPermitOrFee(nextFilter, GetOfficialCoverageID(nextFilter.Answer.GetInt()));
				}
				return ABStatus.NotHandled;
			}
			switch (QuestionID)
			{
				case ABID.COV_INFO:
					return GetNextCoverageID();
				case ABID.PERMIT:
					return GetNextValueFromPermitOrFee(filter, -1);
				default:
					return ABStatus.NotHandled;
			}
		}
		#endregion

	}

}
