/*
 * Gathers item data blocks for a secondary occupancy along fixed calculation paths, resolves
 * auxiliary-structure variables, finds or creates grouping rooms, and turns an item hierarchy into
 * data blocks filtered by conditional headers. GetConditionalDataBlocks walks the hierarchy
 * depth-first and passes each header description to TestConditional. TestConditional splits the
 * text on '|' with GetOrPieces and then on '&', and sends each piece to TestPart or TestRoomPart.
 * Percentages multiply down the tree, and any variable that cannot be resolved yet is appended to
 * a conditional string that is stored in every resulting IHBlock. Line and number parsers and the
 * XML question reader are static helpers with no shared state. Two methods create _pXVRooms
 * lazily, rooted at the project's root group.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Data;
using Core.Data.Estimation;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Busi.Transfer;
using Element = Core.Sys.ScaledXML.Element;
namespace XV
{
	public abstract partial class XVData
	{
		/// <summary>
		/// Items under CALCULATION\MAIN\EXT_WALL_FIN are gathered only when the occupancy is
		/// attached. When it is not, plItems is untouched and the result is true. False comes only
		/// from a failed GatherAndExtractItems call, and each call uses a fresh local dataBlocks
		/// array.
		/// </summary>
		private bool GatherAndExtractItemsForSecondaryOccupancyExteriorWallFinish(ABSymbolTree3Doc calcInputData, PLItemArray plItems, bool secondaryOccupancyAttached)
		{
			if (secondaryOccupancyAttached)
			{
				IHBlockArray dataBlocks = new IHBlockArray();
				var path = new List<String>(new String[] {"CALCULATION", "MAIN", "EXT_WALL_FIN"});
				if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Both flags must be true before FLR_SYS is gathered. If either is false, nothing is
		/// gathered and the result is true.
		/// </summary>
		private bool GatherAndExtractItemsForSecondaryOccupancyFloorSystem(ABSymbolTree3Doc calcInputData, PLItemArray plItems, bool secondaryOccupancyAttached, bool secondaryOccupancyFloorSystemApplies)
		{
			if (secondaryOccupancyFloorSystemApplies)
			{
				if (secondaryOccupancyAttached)
				{
					IHBlockArray dataBlocks = new IHBlockArray();
					var path = new List<String>(new String[] {"CALCULATION", "MAIN", "FLR_SYS"});
					if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
					{
						return false;
					}
				}
			}
			return true;
		}
		/// <summary>
		/// The path is built from the occupancy tag: tag "B" gives CALCULATION\MAIN\ALL_MODELS\PU=B
		/// followed by the foundation branch constant.
		/// </summary>
		private bool GatherAndExtractItemsForSecondaryOccupancyFoundation(ABSymbolTree3Doc calcInputData, PLItemArray plItems, String secondaryOccupancyTag, bool secondaryOccupancyAttached)
		{
			if (secondaryOccupancyAttached)
			{
				IHBlockArray dataBlocks = new IHBlockArray();
				var path = new List<String>(new String[] {"CALCULATION", "MAIN", "ALL_MODELS", "PU=" + secondaryOccupancyTag, FOUNDATION_ITEM_HIER_BRANCH});
				// The gather result is not checked here, so this method returns true whether or
				// not gathering succeeds.
				GatherAndExtractItems(path, dataBlocks, calcInputData, plItems);
			}
			return true;
		}
		/// <summary>
		/// There is no attached flag here, so INT_WALL_SYS is gathered for every secondary
		/// occupancy.
		/// </summary>
		private bool GatherAndExtractItemsForSecondaryOccupancyInteriorWallSystems(ABSymbolTree3Doc calcInputData, PLItemArray plItems)
		{
			IHBlockArray dataBlocks = new IHBlockArray();
			var path = new List<String>(new String[] {"CALCULATION", "MAIN", "INT_WALL_SYS"});
			if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
			{
				return false;
			}
			return true;
		}
		private bool GatherAndExtractItemsForSecondaryOccupancyRoofCovering(ABSymbolTree3Doc calcInputData, PLItemArray plItems, bool secondaryOccupancyAttached)
		{
			if (secondaryOccupancyAttached)
			{
				IHBlockArray dataBlocks = new IHBlockArray();
				var path = new List<String>(new String[] {"CALCULATION", "MAIN", "EXT_ROOF_COV"});
				if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
				{
					return false;
				}
			}
			return true;
		}
		private bool GatherAndExtractItemsForSecondaryOccupancyRoofStructure(ABSymbolTree3Doc calcInputData, PLItemArray plItems, bool secondaryOccupancyAttached)
		{
			if (secondaryOccupancyAttached)
			{
				IHBlockArray dataBlocks = new IHBlockArray();
				var path = new List<String>(new String[] {"CALCULATION", "MAIN", "EXT_ROOF_STR"});
				if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
				{
					return false;
				}
			}
			return true;
		}
		private bool GatherAndExtractItemsForSecondaryOccupancySupportingWalls(ABSymbolTree3Doc calcInputData, PLItemArray plItems, bool secondaryOccupancyAttached)
		{
			if (secondaryOccupancyAttached)
			{
				IHBlockArray dataBlocks = new IHBlockArray();
				var path = new List<String>(new String[] {"CALCULATION", "MAIN", "TYPE_CONST"});
				if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// The SYSTEMS branch under the occupancy's PU= node is gathered unconditionally, and its
		/// failure is passed on as false.
		/// </summary>
		private bool GatherAndExtractItemsForSecondaryOccupancySystems(ABSymbolTree3Doc calcInputData, PLItemArray plItems, String secondaryOccupancyTag)
		{
			IHBlockArray dataBlocks = new IHBlockArray();
			var path = new List<String>(new String[] {"CALCULATION", "MAIN", "ALL_MODELS", "PU=" + secondaryOccupancyTag, "SYSTEMS"});
			if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
			{
				return false;
			}
			return true;
		}
		private bool GatherAndExtractItemsForSecondaryOccupancyBalconies(ABSymbolTree3Doc calcInputData, PLItemArray plItems, String secondaryOccupancyTag)
		{
			// The BALCONY branch is gathered only for commercial projects. For any other project
			// type the result is true with nothing added.
			if (IsCommercial)
			{
				IHBlockArray dataBlocks = new IHBlockArray();
				var path = new List<String>(new String[] {"CALCULATION", "MAIN", "ALL_MODELS", "PU=" + secondaryOccupancyTag, "BALCONY"});
				if (!GatherAndExtractItems(path, dataBlocks, calcInputData, plItems))
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Resolves a variable name, matched case-insensitively through ToUpper, against the
		/// current auxiliary structure. retValue is preset to a boxed 0.0, so callers still receive
		/// a value when the result is false. False is returned when there is no structure, when the
		/// name is not SF, W, L, H or WAT, or when W or H does not parse as an integer.
		/// </summary>
		public bool EvalAuxilaryStructuresVar(String var, out Object retValue)
		{
			retValue = 0.0;
			if (AuxiliaryStructure == null)
			{
				return false;
			}
			{
				String _switchVar1 = var.ToUpper();
				if (_switchVar1 == "SF")
				{
					// For the CAR and RG tags, square footage comes from the size table, not from
					// the stored SF. For example, size "3" gives 660.
					if (AuxiliaryStructure.Tag == "CAR" || AuxiliaryStructure.Tag == "RG")
					{
						retValue = CalcCarportOrGarageSfForAuxiliaryStructures(AuxiliaryStructure.Size);
					}
					else
					{
						retValue = AuxiliaryStructure.SF;
					}
					return true;
				}
				else if (_switchVar1 == "W")
				{
					{
						int _tempVal0;
						// Width is held as text. "12" yields a boxed int 12, but "12.5" or an
						// empty string fails to parse, and control falls through to return false
						// with retValue still 0.0.
						if (Int32.TryParse(AuxiliaryStructure.Width, out _tempVal0))
						{
							retValue = _tempVal0;
							return true;
						}
					}
				}
				else if (_switchVar1 == "L")
				{
					// L and WAT are returned exactly as stored, without conversion, so their boxed
					// type follows the property types.
					retValue = AuxiliaryStructure.Length;
					return true;
				}
				else if (_switchVar1 == "H")
				{
					{
						int _tempVal0;
						// Height follows the same parse rule as width: only whole-number text
						// succeeds.
						if (Int32.TryParse(AuxiliaryStructure.Height, out _tempVal0))
						{
							retValue = _tempVal0;
							return true;
						}
					}
				}
				else if (_switchVar1 == "WAT")
				{
					retValue = AuxiliaryStructure.Watt;
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Maps a size tag to square footage by exact string match, with no trimming or numeric
		/// conversion. "2.0" or " 2" does not match and yields 0. Size "2" returns the XV_MIN_SF
		/// constant instead of a literal.
		/// </summary>
		private static int CalcCarportOrGarageSfForAuxiliaryStructures(String sizeTag)
		{
			{
				String _switchVar1 = sizeTag;
				if (_switchVar1 == "1")
				{
					return 240;
				}
				else if (_switchVar1 == "1.5")
				{
					return 320;
				}
				else if (_switchVar1 == "2")
				{
					return XV_MIN_SF;
				}
				else if (_switchVar1 == "2.5")
				{
					return 520;
				}
				else if (_switchVar1 == "3")
				{
					return 660;
				}
				else if (_switchVar1 == "3.5")
				{
					return 748;
				}
				else if (_switchVar1 == "4")
				{
					return 836;
				}
				else if (_switchVar1 == "4.5")
				{
					return 968;
				}
				else if (_switchVar1 == "5")
				{
					return 1056;
				}
				else if (_switchVar1 == "5.5")
				{
					return 1196;
				}
				else if (_switchVar1 == "6")
				{
					return 1288;
				}
				else if (_switchVar1 == "6.5")
				{
					return 1426;
				}
				else if (_switchVar1 == "7")
				{
					return 1518;
				}
				else if (_switchVar1 == "7.5")
				{
					return 1680;
				}
				else if (_switchVar1 == "8")
				{
					return 1776;
				}
				else if (_switchVar1 == "8.5")
				{
					return 1920;
				}
				return 0;
			}
		}
		/// <summary>
		/// Looks up a group description by tag in the subtotal description list.
		/// </summary>
		private String GetGrpDescFromCode(String code)
		{
			Questions questions = GetSubtotalGrpDescArray();
			String searchCode = code;
			if (IsAuxiliaryStructures)
			{
				// remove the category from the tag
				int dashPos = code.IndexOf(' ');
				// The variable named dashPos actually holds the position of the first space. "CAR
				// X" becomes "CAR", while a tag with no space is searched unchanged.
				if (dashPos!=-1)
				{
					String auxStructTag = (code.Substring(0, dashPos));
					searchCode = auxStructTag;
				}
			}
			// The search is linear with an ordinal, case-sensitive comparison, and the first
			// matching tag wins.
			for (int i = 0, cnt = questions.Count; i < cnt; i++)
			{
				if (String.Equals(questions[i].Tag, searchCode))
				{
					String desc = questions[i].Desc;
					// A description longer than 50 characters is cut to its first 49. A
					// 60-character text becomes 49 characters, and one of exactly 50 is kept
					// whole.
					if (desc.Length > 50)
					{
						desc = desc.Substring(0, 49);
					}
					return desc;
				}
			}
			// An unknown code yields an empty description, not null.
			return "";
		}
		/// <summary>
		/// Returns the grouping ID that an item with this room code and group code should use. A
		/// missing room is created as a NonRoom entry with the next free ID. If the room already
		/// holds a child group with grpCode, that group's ID is returned. Otherwise a non-empty
		/// grpCode creates a new child group. An empty grpCode returns the room's own ID.
		/// </summary>
		private int GetItemGroupingMember(String grpCode, String code, String desc)
		{
			XVRoomDoc pRoom = new XVRoomDoc();
			bool found;
			if (IsResidential || IsCondoBWI || IsCondoAB || IsManHome)
			{
				found = XVRooms.GetFromCode(code, pRoom);
			}
			else
			{
				// Outside the residential, condo and manufactured-home types, _pXVRooms is created
				// on first use and rooted at the project root group before XVRooms is queried.
				if (_pXVRooms == null)
				{
					_pXVRooms = new XVRoomsDoc(this);
					_pXVRooms.SetGroupingRoot(((ProjectDoc)EstData).RootGroup);
				}
				found = XVRooms.GetFromCode(code, pRoom);
			}
			if (!found)
			{
				pRoom.Code = code;
				pRoom.Desc = desc;
				pRoom.Type = GroupingType.NonRoom;
				// The room ID is read from NextAvailID before the room is appended.
				pRoom.ID = XVRooms.NextAvailID;
				XVRooms.AddToEnd(pRoom);
			}
			else
			{
				GroupingDoc pChildGroup;
				// When the child group already exists, its ID is returned and nothing is added.
				// Repeated calls with the same pair therefore give the same ID.
				if (pRoom.GetFromCode(grpCode, out pChildGroup))
				{
					return pChildGroup.ID;
				}
			}
			// A room created just above also reaches this point, so it receives its child group in
			// the same call.
			if (grpCode.Length > 0)
			{
				int lowID = XVRooms.NextAvailID;
				GroupingDoc pNewGroup = new GroupingDoc();
				pNewGroup.Code = grpCode;
				// CondoAB projects use the group code itself as the description. All others go
				// through GetGrpDescFromCode, which may truncate the text or return an empty
				// string.
				if (!IsCondoAB)
				{
					pNewGroup.Desc = GetGrpDescFromCode(grpCode);
				}
				else
				{
					pNewGroup.Desc = grpCode;
				}
				pNewGroup.Type = GroupingType.NonRoom;
				pNewGroup.ID = lowID;
				pRoom.AddAfter(null, pNewGroup);
				return lowID;
			}
			// Reached only when grpCode is empty, so the item is grouped directly under the room.
			return pRoom.ID;
		}
		/// <summary>
		/// Sets up _pXVRooms if needed, then finds the auxiliary-structures branch room. Its
		/// children are removed before the group itself is deleted from the estimate data. It
		/// returns true whether or not the branch existed.
		/// </summary>
		protected bool ClearAuxiliaryStructureGrouping()
		{
			if (_pXVRooms == null)
			{
				_pXVRooms = new XVRoomsDoc(this);
				_pXVRooms.SetGroupingRoot(((ProjectDoc)EstData).RootGroup);
			}
			XVRoomDoc pRoom = new XVRoomDoc();
			if (XVRooms.GetFromCode(AUXILIARY_STRUCTURES_ITEM_HIER_BRANCH, pRoom))
			{
				pRoom.RemoveAll();
				EstData.DeleteGroup(pRoom);
			}
			return true;
		}
		/// <summary>
		/// Performs the same lookup as GetGrpDescFromCode but with no tag stripping and no
		/// truncation. It uses an exact == match and returns an empty string when no tag matches.
		/// </summary>
		private String GetCostBreakdownDescFromHeader(String header)
		{
			Questions questions = GetSubtotalGrpDescArray();
			for (int i = 0, cnt = questions.Count; i < cnt; i++)
			{
				if (questions[i].Tag == header)
				{
					return questions[i].Desc;
				}
			}
			return "";
		}
		/// <summary>
		/// Walks the children of pIHDoc depth-first. A header child whose description passes
		/// TestConditional is descended into with an extended path, a combined conditional and a
		/// scaled percent. A data child becomes one block. A node with no children that is itself
		/// data becomes a block using the path as passed in.
		/// </summary>
		private void GetConditionalDataBlocks(String path, IHBaseDoc pIHDoc, IHBlockArray dataBlocks, ABSymbolTree3Doc pInputData, String conditional, double percent, bool inLatestYear)
		{
			IHBaseDoc pCurIHDoc;
			if (pIHDoc.GetFirst(out pCurIHDoc))
			{
				do
				{
					double percentage = 0.0;
					if (pCurIHDoc.Type == IHDocTypes.Header)
					{
						String addConditional = String.Empty;
						// inLatestYear is this method's own copy, passed by ref, so a header that
						// changes it also affects the siblings processed after it, not only that
						// header's subtree.
						if (TestConditional(path, pCurIHDoc.Description, pInputData, ref percentage, ref addConditional, ref inLatestYear))
						{
							String newConditional;
							// Empty parts are dropped and others are joined with '&'. Inherited
							// "A=1" plus new "B=2" gives "A=1&B=2", while inherited "" plus "B=2"
							// gives "B=2".
							if (addConditional.Length == 0)
							{
								newConditional = conditional;
							}
							else if (conditional.Length == 0)
							{
								newConditional = addConditional;
							}
							else
							{
								newConditional = conditional + '&' + addConditional;
							}
							// Paths use a trailing backslash after each level. Path "" under
							// header "ROOF" becomes "ROOF\", and a data node "DECK" beneath it
							// becomes "ROOF\DECK\".
							String newPath = path + pCurIHDoc.Description + "\\";
							// Percentages multiply down the tree. With 100 passed in and a header
							// yielding 50, the children get 50. A nested header yielding 40 then
							// gives its children 50 × 40 / 100 = 20.
							double newPercentage = percentage * percent / 100.0;
							GetConditionalDataBlocks(newPath, pCurIHDoc, dataBlocks, pInputData, newConditional, newPercentage, inLatestYear);
						}
					}
					else if (pCurIHDoc.Type == IHDocTypes.Data)
					{
						String newPath = path + pCurIHDoc.Description + "\\";
						GetDataBlock(pCurIHDoc, percent, conditional, newPath, inLatestYear, dataBlocks);
					}
				}
				while (pIHDoc.GetNext(ref pCurIHDoc));
				return;
			}
			// This check runs only when there are no children, so a data node is never turned into
			// a block twice.
			if (pIHDoc.Type == IHDocTypes.Data)
			{
				GetDataBlock(pIHDoc, percent, conditional, path, inLatestYear, dataBlocks);
			}
		}
		/// <summary>
		/// The cast requires a data node and throws InvalidCastException otherwise. Both callers
		/// pass only nodes typed as Data.
		/// </summary>
		private static void GetDataBlock(IHBaseDoc pBaseDoc, double percent, String conditional, String path, bool inLatestYear, IHBlockArray dataBlocks)
		{
			IHBlock newBlock = new IHBlock();
			IHBaseDoc _tempVar4 = pBaseDoc;
			IHDataDoc pDataBlock = (IHDataDoc)_tempVar4;
			newBlock.Data = pDataBlock.Data;
			newBlock.Percent = percent;
			newBlock.Conditional = conditional;
			newBlock.Path = path;
			newBlock.InLatestYear = inLatestYear;
			dataBlocks.Add(newBlock);
		}
		/// <summary>
		/// The base version always reports size 0.
		/// </summary>
		protected virtual int GetRoomSizeFromDimensions(XVRoomDoc pRoom)
		{
			return 0;
		}
		/// <summary>
		/// Reads consecutive digits starting at newPos into num and leaves newPos on the first
		/// non-digit. For "x123y" with newPos 1, num becomes 123 and newPos 4. With no digit at
		/// newPos, num is 0, newPos is unchanged and the result is false.
		/// </summary>
		private static bool ParseInteger(/*ByRef*/ref int num, /*ByRef*/ref int newPos, String curLine)
		{
			String data = curLine;
			int length = curLine.Length;
			bool bFound = false;
			
			num = 0;
			while (newPos < length)
			{
				char ch = data[newPos];
				if (!Char.IsDigit(ch))
				{
					break;
				}
				num *= 10;
				num += ch - '0';
				bFound = true;
				newPos++;
			}
			return bFound;
		}
		/// <summary>
		/// Reads digits and dots from newPos. Digits before the first dot build the whole part, and
		/// each later digit adds d/10^n. A further dot only keeps fraction mode on and is consumed.
		/// For "12.50x", num is 12.5 with 2 decimal places and newPos ends on 'x'. A lone "."
		/// returns false, but newPos still moves past the dot.
		/// </summary>
		private static bool ParseDouble(/*ByRef*/ref double num, /*ByRef*/ref int numberOfDecimalPlaces, /*ByRef*/ref int newPos, String curLine)
		{
			String data = curLine;
			int length = curLine.Length;
			bool wholePart = true;
			int decimalPlaces = 0;
			bool bFound = false;
			
			num = 0.0;
			while (newPos < length)
			{
				char ch = data[newPos];
				if (Char.IsDigit(ch))
				{
					if (wholePart)
					{
						num = num * 10.0;
						num = num + (ch - '0');
					}
					else
					{
						decimalPlaces++;
						num = num + (ch - '0') / Math.Pow(10.0, decimalPlaces);
					}
					bFound = true;
				}
				else if (ch == '.')
				{
					wholePart = false;
				}
				else
				{
					break;
				}
				newPos++;
			}
			// The sum of powers of ten can carry binary error, so the value is rounded through
			// decimal to exactly the number of fraction digits read. Math.Round on decimal uses
			// round-half-to-even by default. A value beyond the decimal range makes this cast
			// throw OverflowException.
			decimal newNum = (decimal)num;
			newNum = Math.Round(newNum, decimalPlaces);
			num = (double)newNum;
			numberOfDecimalPlaces = decimalPlaces;
			return bFound;
		}
		/// <summary>
		/// Reads the next non-blank, trimmed line from data into curLine. curPos moves past its
		/// newline, or becomes -1 after the last line so that the next call returns false. For
		/// "a\n\nb", successive calls give "a" with curPos 2, then "b" with curPos -1, then false.
		/// Int32.MaxValue is also treated as end of input.
		/// </summary>
		private static bool ParseLine(/*ByRef*/ref String curLine, /*ByRef*/ref int curPos, String data)
		{
			if (curPos == -1 || curPos == Int32.MaxValue)
			{
				return false;
			}
			int newPos;
			while (true)
			{
				newPos = data.IndexOf('\n', curPos);
				if (newPos == -1)
				{
					curLine = data.Substring(curPos);
				}
				else
				{
					// An empty line directly at curPos is skipped without building a substring.
					if (newPos == curPos)
					{
						curPos++;
						continue;
					}
					curLine = data.Substring(curPos, newPos - curPos);
				}
				// Trimming also removes a trailing '\r', so text with CRLF line ends splits the
				// same as text with LF.
				curLine = curLine.Trim();
				if (curLine.Length == 0)
				{
					if (newPos != -1)
					{
						curPos = newPos + 1;
						continue;
					}
					// Only whitespace remains after the last newline. curPos stays where it was,
					// so every later call also returns false.
					return false;
				}
				break;
			}
			if (newPos == -1)
			{
				curPos = newPos;
			}
			else
			{
				curPos = newPos + 1;
			}
			return (true);
		}
		/// <summary>
		/// Follows QUESTIONS, then the named section, the iterated variable and each value element.
		/// Each entry with a description element becomes a Question that is added to both lists.
		/// Entries without a description are skipped but iteration continues. If any level of the
		/// path is missing, nothing is added.
		/// </summary>
		private static void ReadQuestions(Element parent, String section, Questions questions, Questions dynamicQuestions, bool isCommercial)
		{
			Element pQuestionsElem = GetFirstXpertVarByName(parent, "QUESTIONS");
			if (pQuestionsElem != null)
			{
				pQuestionsElem = GetSectionXpertVar(pQuestionsElem, section);
				if (pQuestionsElem != null)
				{
					pQuestionsElem = pQuestionsElem.GetFirstChildByTag(XVData.ATTR_ITERATED_XPERT_VAR);
					if (pQuestionsElem != null)
					{
						pQuestionsElem = pQuestionsElem.GetFirstChildByTag(XVData.ATTR_IXV_VALUE);
						if (pQuestionsElem != null)
						{
							do
							{
								// Defaults are assigned first, and each optional child variable
								// found below overrides one of them.
								Question pQuestion = new Question();
								pQuestion.Tag = pQuestionsElem.GetAttributeValue(XVData.ATTR_VALUE);
								Element pDescElem = GetFirstXpertVarByName(pQuestionsElem, TAG_DESC);
								if (pDescElem != null)
								{
									pQuestion.Desc = pDescElem.GetAttributeValue(XVData.ATTR_VALUE);
									pQuestion.Group = "";
									pQuestion.Section = "";
									pQuestion.Limit = 0;
									pQuestion.Include = "";
									pQuestion.Exclude = "";
									pQuestion.Dim = "";
									pQuestion.Profile = 0;
									pQuestion.Header = "";
									pQuestion.Image = "";
									pQuestion.AvgStoryHeight = 0;
									pQuestion.ShowQuality = true;
									pQuestion.ReportDesc = "";
									pQuestion.Type = "";
									pQuestion.Evh = 0;
									pQuestion.SecondaryUseOnly = false;
									// AF and Profit default to whether the project is commercial.
									// The else branches further down assign the same value again
									// when the element is absent.
									pQuestion.AF = isCommercial;
									pQuestion.Profit = isCommercial;
									pQuestion.ShowNumberOfWalls = true;
									pQuestion.Loft = 0;
									pQuestion.ShowUnfinished = false;
									pQuestion.ShowNumberOfUnits = false;
									pQuestion.ShowBelowGradeLevels = false;
									pQuestion.Points = 1;
									pQuestion.BuiltInUseOnly = false;
									pQuestion.HasBalconies = false;
									pQuestion.Increment = -1;
									Element pGroupElem = GetFirstXpertVarByName(pQuestionsElem, "GROUP");
									if (pGroupElem != null)
									{
										pQuestion.Group = pGroupElem.GetAttributeValue(XVData.ATTR_VALUE);
									}
									Element pSectionElem = GetFirstXpertVarByName(pQuestionsElem, "SECTION");
									if (pSectionElem != null)
									{
										pQuestion.Section = pSectionElem.GetAttributeValue(XVData.ATTR_VALUE);
									}
									Element pLimitElem = GetFirstXpertVarByName(pQuestionsElem, "LIMIT");
									if (pLimitElem != null)
									{
										pQuestion.Limit = pLimitElem.GetIntAttribute(XVData.ATTR_VALUE);
									}
									Element pIncludeElem = GetFirstXpertVarByName(pQuestionsElem, "INCLUDE");
									if (pIncludeElem != null)
									{
										pQuestion.Include = pIncludeElem.GetAttributeValue(XVData.ATTR_VALUE);
									}
									Element pExcludeElem = GetFirstXpertVarByName(pQuestionsElem, "EXCLUDE");
									if (pExcludeElem != null)
									{
										pQuestion.Exclude = pExcludeElem.GetAttributeValue(XVData.ATTR_VALUE);
									}
									Element pDimElem = GetFirstXpertVarByName(pQuestionsElem, "DIM");
									if (pDimElem != null)
									{
										pQuestion.Dim = pDimElem.GetAttributeValue(XVData.ATTR_VALUE);
									}
									Element pProfileElem = GetFirstXpertVarByName(pQuestionsElem, TAG_PROFILE);
									if (pProfileElem != null)
									{
										pQuestion.Profile = pProfileElem.GetIntAttribute(XVData.ATTR_VALUE);
									}
									Element pHeaderElem = GetFirstXpertVarByName(pQuestionsElem, "HEADER");
									if (pHeaderElem != null)
									{
										pQuestion.Header = pHeaderElem.GetAttributeValue(XVData.ATTR_VALUE);
									}
									Element pImageElem = GetFirstXpertVarByName(pQuestionsElem, "IMAGE");
									if (pImageElem != null)
									{
										pQuestion.Image = pImageElem.GetAttributeValue(XVData.ATTR_VALUE);
									}
									Element pAvgStoryHeightElem = GetFirstXpertVarByName(pQuestionsElem, TAG_AVG_STORY_HEIGHT);
									if (pAvgStoryHeightElem != null)
									{
										pQuestion.AvgStoryHeight = pAvgStoryHeightElem.GetIntAttribute(XVData.ATTR_VALUE);
									}
									Element pQualityElem = GetFirstXpertVarByName(pQuestionsElem, "SHOW_QUALITY");
									if (pQualityElem != null)
									{
										// Integer flags treat any nonzero value as true and 0 as
										// false.
										pQuestion.ShowQuality = (pQualityElem.GetIntAttribute(XVData.ATTR_VALUE) == 0) ? false : true;
									}
									Element pReportDescElem = GetFirstXpertVarByName(pQuestionsElem, "REPORT_DESC");
									if (pReportDescElem != null)
									{
										pQuestion.ReportDesc = pReportDescElem.GetAttributeValue(XVData.ATTR_VALUE);
									}
									Element pEvhElem = GetFirstXpertVarByName(pQuestionsElem, "EVH");
									if (pEvhElem != null)
									{
										pQuestion.Evh = pEvhElem.GetIntAttribute(XVData.ATTR_VALUE);
									}
									Element pAFElem = GetFirstXpertVarByName(pQuestionsElem, "AF");
									if (pAFElem != null)
									{
										pQuestion.AF = (pAFElem.GetIntAttribute(XVData.ATTR_VALUE) == 0) ? false : true;
									}
									else
									{
										if (isCommercial)
										{
											pQuestion.AF = true;
										}
										else 
										{
											pQuestion.AF = false;
										}
									}
									Element pProfitElem = GetFirstXpertVarByName(pQuestionsElem, "PROFIT");
									if (pProfitElem != null)
									{
										pQuestion.Profit = (pProfitElem.GetIntAttribute(XVData.ATTR_VALUE) == 0) ? false : true;
									}
									else
									{
										if (isCommercial)
										{
											pQuestion.Profit = true;
										}
										else 
										{
											pQuestion.Profit = false;
										}
									}
									Element pNumWallsElem = GetFirstXpertVarByName(pQuestionsElem, "NW");
									if (pNumWallsElem != null)
									{
										pQuestion.ShowNumberOfWalls = (pNumWallsElem.GetIntAttribute(XVData.ATTR_VALUE) == 0) ? false : true;
									}
									Element pLoftElem = GetFirstXpertVarByName(pQuestionsElem, "LOFT");
									if (pLoftElem != null)
									{
										pQuestion.Loft = pLoftElem.GetIntAttribute(XVData.ATTR_VALUE);
									}
									Element pTypeElem = GetFirstXpertVarByName(pQuestionsElem, "TYPE");
									if (pTypeElem != null)
									{
										pQuestion.Type = pTypeElem.GetAttributeValue(XVData.ATTR_VALUE);
									}
									Element pUnfinishedElem = GetFirstXpertVarByName(pQuestionsElem, "UNF");
									if (pUnfinishedElem != null)
									{
										pQuestion.ShowUnfinished = (pUnfinishedElem.GetIntAttribute(XVData.ATTR_VALUE) == 0) ? false : true;
									}
									Element pNumUnitsElem = GetFirstXpertVarByName(pQuestionsElem, "NU");
									if (pNumUnitsElem != null)
									{
										pQuestion.ShowNumberOfUnits = (pNumUnitsElem.GetIntAttribute(XVData.ATTR_VALUE) == 0) ? false : true;
									}
									Element pShowBelowGradeLevelsElem = GetFirstXpertVarByName(pQuestionsElem, "BGL");
									if (pShowBelowGradeLevelsElem != null)
									{
										pQuestion.ShowBelowGradeLevels = (pShowBelowGradeLevelsElem.GetIntAttribute(XVData.ATTR_VALUE) == 0) ? false : true;
									}
									Element pPointsElem = GetFirstXpertVarByName(pQuestionsElem, "POINTS");
									if (pPointsElem != null)
									{
										pQuestion.Points = pPointsElem.GetIntAttribute(XVData.ATTR_VALUE);
									}
									// IPU, IAU, IBU, SQU, GroupID and GroupLimit get no default
									// here. When their elements are absent, they keep whatever a
									// new Question starts with.
									Element pIPUElem = GetFirstXpertVarByName(pQuestionsElem, "IPU");
									if (pIPUElem != null)
									{
										pQuestion.IPU = (pIPUElem.GetIntAttribute(XVData.ATTR_VALUE) == 0) ? false : true;
									}
									Element pIAUElem = GetFirstXpertVarByName(pQuestionsElem, "IAU");
									if (pIAUElem != null)
									{
										pQuestion.IAU = (pIAUElem.GetIntAttribute(XVData.ATTR_VALUE) == 0) ? false : true;
									}
									Element pIBUElem = GetFirstXpertVarByName(pQuestionsElem, "IBU");
									if (pIBUElem != null)
									{
										pQuestion.IBU = (pIBUElem.GetIntAttribute(XVData.ATTR_VALUE) == 0) ? false : true;
									}
									Element pSQUElem = GetFirstXpertVarByName(pQuestionsElem, "SQU");
									if (pSQUElem != null)
									{
										pQuestion.SQU = (pSQUElem.GetIntAttribute(XVData.ATTR_VALUE) == 0) ? false : true;
									}
									Element pHasBalconiesElem = GetFirstXpertVarByName(pQuestionsElem, "BALC");
									if (pHasBalconiesElem != null)
									{
										pQuestion.HasBalconies = (pHasBalconiesElem.GetIntAttribute(XVData.ATTR_VALUE) == 0) ? false : true;
									}
									Element pGroupIDElem = GetFirstXpertVarByName(pQuestionsElem, "GID");
									if (pGroupIDElem != null)
									{
										pQuestion.GroupID = pGroupIDElem.GetAttributeValue(XVData.ATTR_VALUE);
									}
									Element pGroupLimitElem = GetFirstXpertVarByName(pQuestionsElem, "GROUP_LIMIT");
									if (pGroupLimitElem != null)
									{
										pQuestion.GroupLimit = pGroupLimitElem.GetIntAttribute(XVData.ATTR_VALUE);
									}
									Element pIncrementElem = GetFirstXpertVarByName(pQuestionsElem, "INCR");
									if (pIncrementElem != null)
									{
										pQuestion.Increment = pIncrementElem.GetIntAttribute(XVData.ATTR_VALUE);
									}
									questions.Add(pQuestion);
									dynamicQuestions.Add(pQuestion);
								}
								// Moves to the next sibling with the same value tag, and ends when
								// there is none.
								Element pNext = pQuestionsElem.GetNextSibByTag(XVData.ATTR_IXV_VALUE);
								pQuestionsElem = pNext;
							}
							while (pQuestionsElem != null);
						}
					}
				}
			}
		}
		/// <summary>
		/// Splits on '|' and trims each piece. There is always at least one piece: "" gives one
		/// empty piece, and "a | b|" gives "a", "b" and "". Parentheses are not taken into account.
		/// </summary>
		protected List<String> GetOrPieces(String conditional)
		{
			List<String> pieces = new List<String>();
			int pos;
			int newPos = 0;
			while ((pos = conditional.IndexOf('|', newPos)) != -1)
			{
				String piece = conditional.Substring(newPos, pos - newPos);
				piece = piece.Trim();
				pieces.Add(piece);
				newPos = pos + 1;
			}
			String part = conditional.Substring(newPos);
			part = part.Trim();
			pieces.Add(part);
			return pieces;
		}
		/// <summary>
		/// OR alternatives are tried in order, and the first one whose '&amp;' parts all pass
		/// returns true. The percent is the product of its parts: "A=1&amp;B=2" with parts yielding
		/// 50 and 40 gives 100 × 50 / 100 × 40 / 100 = 20. Variables that cannot be resolved yet
		/// come back from TestPart and are appended to conditional, joined with '&amp;'.
		/// </summary>
		private bool TestConditional(String path, String cond, ABSymbolTree3Doc pInputData, /*ByRef*/ref double percent, /*ByRef*/ref String conditional, ref bool inLatestYear)
		{
			// The percentage starts at 100 so the AND product has a neutral start. Each OR
			// alternative restarts the product at 100, so a failed alternative leaves no partial
			// product behind.
			percent = 100.0;
			List<String> orPieces = GetOrPieces(cond);
			for (int i = 0, nOrPieces = orPieces.Count; i < nOrPieces; i++)
			{
				bool okay = true;
				percent = 100.0;
				String orPiece = orPieces[i];
				int pos;
				int newPos = 0;
				while ((pos = orPiece.IndexOf('&', newPos)) != -1)
				{
					String andPiece = orPiece.Substring(newPos, pos - newPos);
					double percentage = 0.0;
					String addConditional = String.Empty;
					if (!TestPart(path, pInputData, andPiece, ref percentage, ref addConditional, ref inLatestYear))
					{
						okay = false;
						break;
					}
					if (addConditional.Length != 0)
					{
						if (conditional.Length != 0)
						{
							conditional += '&';
						}
						conditional += addConditional;
					}
					percent = percent * percentage / 100.0;
					newPos = pos + 1;
				}
				if (okay)
				{
					String part = orPiece.Substring(newPos);
					double percentage = 0.0;
					String addConditional = String.Empty;
					if (TestPart(path, pInputData, part, ref percentage, ref addConditional, ref inLatestYear))
					{
						percent = percent * percentage / 100.0;
						if (addConditional.Length != 0)
						{
							if (conditional.Length != 0)
							{
								conditional += '&';
							}
							conditional += addConditional;
						}
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Strips parentheses first, then applies the same OR-of-ANDs evaluation without
		/// percentages, passing isInclude through to each part.
		/// </summary>
		private bool TestConditional(String conditional, /*ByRef*/ref bool isInclude)
		{
			StripParenthesis(/*ByRef*/ref conditional);
			var orPieces = GetOrPieces(conditional);
			for (int i = 0, nOrPieces = orPieces.Count; i < nOrPieces; i++)
			{
				bool okay = true;
				String orPiece = orPieces[i];
				int pos;
				int newPos = 0;
				while ((pos = orPiece.IndexOf('&', newPos)) != -1)
				{
					// pos is turned into a length relative to newPos, so newPos += pos + 1 moves
					// just past the '&' in the full string.
					pos -= newPos;
					String andPiece = orPiece.Substring(newPos, pos);
					if (!TestPart(andPiece, ref isInclude))
					{
						okay = false;
						break;
					}
					newPos += pos + 1;
				}
				if (okay)
				{
					String part = orPiece.Substring(newPos);
					if (TestPart(part, ref isInclude))
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Splits a part into a variable, its candidate values and a negation flag. A part that
		/// cannot be parsed counts as passed at 100 percent. For each value, TestStructVar is tried
		/// first, then section input data. Any variable still unresolved is appended to conditional
		/// and counted as true, so the test is deferred. FinishTest combines the result with the
		/// negation.
		/// </summary>
		private bool TestPart(String path, ABSymbolTree3Doc pInputData, String part, /*ByRef*/ref double percentage, /*ByRef*/ref String conditional, ref bool inLatestYear)
		{
			String var = String.Empty;
			var values = new List<String>();
			bool not = false;
			bool isPercentage = false;
			bool trueValue = false;
			
			if (!ParseConditionalPart(part, ref var, values, ref not))
			{
				percentage = 100.0;
				return true;
			}
			percentage = 0.0;
			for (int i = 0; i < values.Count; i++)
			{
				String expr = values[i];
				bool compare = true;

				if (!TestStructVar(var, expr, ref isPercentage, ref percentage, ref trueValue, ref inLatestYear, ref compare))
				{
					bool found = false; 
					// For residential, condo BWI and manufactured-home projects, only names
					// missing from RoomVars are looked up in section data. Room variables are
					// deferred, except RQ in residential and condo BWI projects, which is marked
					// found without being appended.
					if (IsResidential || IsCondoBWI || IsManHome)
					{
						if (RoomVars.LookupTag(var) == -1)
						{
							if (pInputData != null && TestStructSectionVar(path, var, expr, pInputData, ref isPercentage, ref percentage, ref trueValue))
							{
								found = true;
							}
						}
						else if ((IsResidential || IsCondoBWI) && String.Equals(var, "RQ"))
						{
							found = true;
						}
					}
					else
					{
						if (pInputData != null && TestStructSectionVar(path, var, expr, pInputData, ref isPercentage, ref percentage, ref trueValue))
						{
							found = true;
						}
					}
					if (!found)
					{
						AppendConditional(ref conditional ,var, expr, ref not);
						trueValue = true;
					}
				}
			}
			return FinishTest(isPercentage, ref percentage, ref trueValue, not);
		}
		/// <summary>
		/// The return value of ParseConditionalPart is ignored here. The first value that sets
		/// trueValue returns true immediately, so FinishTest, and with it the negation, runs only
		/// when no value matched.
		/// </summary>
		private bool TestPart(String part, /*ByRef*/ref bool isInclude)
		{
			String var = String.Empty;
			var values = new List<String>();
			bool not = false;
			bool isPercentage = false;
			bool trueValue = false;
			double percentage = 0.0;
			ParseConditionalPart(part, ref var, values, ref not);

			for (int i = 0, nValues = values.Count; i < nValues; i++)
			{
				String expr = values[i];

				bool compare = true;
				TestStructVar(var, expr, ref isPercentage, ref percentage, ref trueValue, ref compare, ref isInclude);
				if (trueValue)
				{
					return true;
				}
			}
			return FinishTest(isPercentage, ref percentage, ref trueValue, not);
		}
		/// <summary>
		/// Evaluates a part against one room. Values that TestRoomVar handles are OR'ed into
		/// trueValue. Any other value is checked against section input data, and a failure there
		/// fails the whole part at once. An unparseable part passes at 100 percent.
		/// </summary>
		private bool TestRoomPart(XVRoomDoc pRoom, int roomSize, String part, /*ByRef*/ref double percentage, ABSymbolTree3Doc pInputData)
		{
			String var = String.Empty;
			var values = new List<String>();
			bool not = false;
			bool isPercentage = false;
			bool trueValue = false;

			if (!ParseConditionalPart(part, ref var, values, ref not))
			{
				percentage = 100.0;
				return true;
			}
			percentage = 0.0;
			for (int i = 0; i < values.Count; i++)
			{
				String expr = values[i];
				bool found = false;
				if (pRoom != null && TestRoomVar(pRoom, roomSize, var, ref expr, ref found))
				{
					trueValue = trueValue || found;
				}
				else if (pInputData != null && !TestRoomSectionVar(pRoom, var, expr, pInputData, ref isPercentage, ref percentage, ref trueValue))
				{
					return false;
				}
			}
			return FinishTest(isPercentage, ref percentage, ref trueValue, not);
		}
		/// <summary>
		/// Resolves var to a question section index. An unknown name shows an error and returns
		/// false. A room given to a section that does not apply to it also returns false.
		/// </summary>
		private bool TestRoomSectionVar(XVRoomDoc pRoom, String var, String expr, ABSymbolTree3Doc inputData, ref bool isPercentage, ref double percentage, ref bool trueValue)
		{
			int qs = GetQuestionSectionIndex(var);
			if (qs == -1)
			{
				OnShowErrorBox(XVRS.UNKNOWN_VARIABLE_0_IN_ITEM_HIERARCHY_HEADER(var));
				return false;
			}
			// Sections that are not counts are treated as percentages, and this flag is only ever
			// set to true here.
			if (!IsQuestionSectionCount(qs))
			{
				isPercentage = true;
			}
			if (pRoom != null)
			{
				if (!DoesQuestionSectionApply(qs, pRoom))
				{
					return false;
				}
			}

			double ip = GetInputDataPoint(inputData, var, expr);
			// Percentages add up across the values of one part, so inputs of 30 and 20 give 50.
			// Count sections only make trueValue true when some input is above zero.
			if (isPercentage)
			{
				percentage += ip;
			}
			else
			{
				trueValue = trueValue || ip > 0.0;
			}
			return true;
			
		}
	}
}
