/*
 * Walks an item hierarchy for diagnosis. Starting from a branch path, it recurses through the
 * headers, gathers each data node into an IHBlock, and fills caller-supplied lists with messages
 * instead of stopping on problems. Header conditionals are parsed and checked against known
 * structure, room and question-section variables, but the header test always returns true, so
 * every branch is visited and only unknown names and values are reported. The Extract methods then
 * run each gathered block through an aggregate or room conditional before pulling items from it.
 * CalculateQuantitiesForDebugWalkIH evaluates each item's quantity and looks the item up in the
 * price list. The message lists are only appended to in this code, so one set of lists collects
 * messages from a whole walk.
 */
using System;
using System.Collections.Generic;

using Core.Sys;

using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;

using Evaluator = Core.Sys.Evaluator;

namespace XV
{
	public partial class XVDataRes : XVData
	{
		/// <summary>
		/// Entry point of the walk: joins the branch and path into a hierarchy key, finds that
		/// node, and hands it to the recursive overload. It returns false after showing an error
		/// box when the key is not found, otherwise true. dataBlocks and the three message lists
		/// are filled in place and are not cleared first.
		/// </summary>
		public bool GetConditionalDataBlocksForDebugWalkIH(
			List<string> path,
			IHBlockArray dataBlocks,
			List<string> unknownVariableArray,
			List<string> noItemsInPathArray,
			List<string> mismatchedQualityConditionalsArray)
		{
			// Builds the full lookup key from the branch and the path segments. For example,
			// branch "B" and path ["A","C"] give "ELDAVIO\B\A\C", with no trailing backslash.
			string pathString = string.Format("ELDAVIO\\{0}\\", ItemHierBranch);
			// The hierarchy for the current profile is searched below by the full
			// backslash-separated key.
			ItemHierarchy itemHier = ItemHierarchy.OpenCurrentProfileDatabase(ProfileCode);
			int i = 0;
			int c = path.Count;
			// Separators go only between segments. With an empty path nothing is appended, so the
			// key keeps the trailing backslash from the format string, for example "ELDAVIO\B\".
			while (i < c)
			{
				pathString += path[i];
				++i;
				if (i < c)
				{
					pathString += "\\";
				}
			}
			IHBaseDoc pIHDoc;
			if (itemHier.FindPath(pathString, out pIHDoc))
			{
				// The recursive overload appends each header name directly to the path, so the
				// path must end in a backslash. For path ["A","C"] the key passed on is
				// "ELDAVIO\B\A\C\".
				pathString += "\\";
				GetConditionalDataBlocksForDebugWalkIH(pathString, pIHDoc, dataBlocks, unknownVariableArray, noItemsInPathArray, mismatchedQualityConditionalsArray);
			}
			else
			{
				OnShowErrorBox(XVRS._0_IS_MISSING_FROM_THE_ITEM_HIERARCHY(pathString));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Recursive step that visits each child of pIHDoc in order. A header child is checked for
		/// unbalanced quality conditionals and, if its conditional passes, walked with the header
		/// text appended to path. A data child becomes a block tagged with the header chain that
		/// led to it. Children of any other type are skipped.
		/// </summary>
		public void GetConditionalDataBlocksForDebugWalkIH(
			string path,
			IHBaseDoc pIHDoc,
			IHBlockArray dataBlocks,
			List<string> unknownVariableArray,
			List<string> noItemsInPathArray,
			List<string> mismatchedQualityConditionalsArray)
		{
			IHBaseDoc pIHDocChild;
			// The do-while sits under the if, so a node with no children gets no visit. GetNext
			// advances pIHDocChild by reference until it reports no more siblings.
			if (pIHDoc.GetFirst(out pIHDocChild))
			do
			{
				if (pIHDocChild.Type == IHDocTypes.Header)
				{
					string name = pIHDocChild.Description;
					CheckForMismatchedQualityConditionals(name, mismatchedQualityConditionalsArray, path);
					// TestConditionalForDebugWalkIH always returns true, so this recurses into
					// every header; the call still matters for the unknown-variable messages it
					// records.
					if (TestConditionalForDebugWalkIH(path, name, unknownVariableArray))
					{
						// Example: path "ELDAVIO\B\A\" and header "RT=BTH" give
						// "ELDAVIO\B\A\RT=BTH\" for the child walk. Strings are immutable, so
						// sibling headers each start from the same unchanged prefix.
						string branchPath = path;
						branchPath += name;
						branchPath += "\\";
						GetConditionalDataBlocksForDebugWalkIH(branchPath, pIHDocChild, dataBlocks, unknownVariableArray, noItemsInPathArray, mismatchedQualityConditionalsArray);
					}
				}
				else if (pIHDocChild.Type == IHDocTypes.Data)
				{
					IHBlock pDataBlock = new IHBlock();
					IHDataDoc pIHDataDoc = (IHDataDoc)pIHDocChild;
					pDataBlock.Data = pIHDataDoc.Data;
					// Blocks gathered by the walk start at full weight, 100.
					pDataBlock.Percent = 100;
					// This path is later passed to the conditional tests, which use it in their
					// messages.
					pDataBlock.Path = path;
					dataBlocks.Add(pDataBlock);

					// An empty data node is still added as a block; it is only reported, both to
					// the calculation log and to noItemsInPathArray.
					if (pDataBlock.Data.Length == 0)
					{
						string mess = string.Format("*****No items in path {0}", path);
						LogCalcResult(mess);
						noItemsInPathArray.Add(mess);
					}

					LogCalcResult(string.Format("Processed Path: {0}", path));
				}
			}
			while (pIHDoc.GetNext(ref pIHDocChild));
		}

		/// <summary>
		/// Reports a header whose OR pieces use a quality conditional without its matching
		/// quality-point conditional, or the reverse. This is checked for both the plain (Q/QP) and
		/// the regional (RQ/RQP) pairs. Only the start of each piece is examined, and one message
		/// is added per header however many pairs are unbalanced.
		/// </summary>
		public void CheckForMismatchedQualityConditionals(
			string name,
			List<string> mismatchedQualityConditionalsArray,
			string path)
		{
			List<string> orPieces = GetOrPieces(name);

			bool foundQualityConditional = false;
			bool foundQualityPointConditional = false;

			bool foundRegionalQualityConditional = false;
			bool foundRegionalQualityPointConditional = false;

			for (int i = orPieces.Count, j=0; j<i; ++j)
			{
				string pieceOr = orPieces[j];
				// IndexOf with start 0 and a count equal to the token length matches only at the
				// start of the piece, so this is a prefix test. The length guard keeps start plus
				// count within the string, since IndexOf throws otherwise. "QP=..." does not set
				// the Q flag, because its second character is P, not =.
				if (pieceOr.Length >= 2 && pieceOr.IndexOf("Q=", 0, 2) != -1)
				{
					foundQualityConditional = true;
				}
				if (pieceOr.Length >= 3 && pieceOr.IndexOf("QP=", 0, 3) != -1)
				{
					foundQualityPointConditional = true;
				}

				if (pieceOr.Length >= 3 && pieceOr.IndexOf("RQ=", 0, 3) != -1)
				{
					foundRegionalQualityConditional = true;
				}

				if (pieceOr.Length >= 4 && pieceOr.IndexOf("RQP=", 0, 4) != -1)
				{
					foundRegionalQualityPointConditional = true;
				}
			}

			// Example: "Q=A | QP=2" sets both plain flags and adds nothing. "Q=A | RQ=U" leaves QP
			// and RQP unset and adds one message. A header with none of the four tokens passes.
			if ((foundQualityConditional && !foundQualityPointConditional) ||
				(foundQualityPointConditional && !foundQualityConditional) ||
				(foundRegionalQualityConditional && !foundRegionalQualityPointConditional) ||
				(foundRegionalQualityPointConditional && !foundRegionalQualityConditional))
			{
				string mess;
				// The message path includes the header itself, matching the path its children
				// would be walked under.
				string strPath = path;
				strPath += name;
				strPath += "\\";
				mess = string.Format("*****Quality conditional not matching Quality Point conditional in item hierarchy header {0}", strPath);
				mismatchedQualityConditionalsArray.Add(mess);
			}
		}

		/// <summary>
		/// Splits cond on '|' into OR pieces and each piece on '&amp;' into parts, then runs every
		/// part through TestPartForDebugWalkIH for the unknown-variable messages it records. The
		/// result of each part is discarded, and the method always returns true, so no header is
		/// pruned in this walk.
		/// </summary>
		public bool TestConditionalForDebugWalkIH(
			string path,
			string cond,
			List<string> unknownVariableArray)
		{
			List<string> orPieces = GetOrPieces(cond);

			int iP;
			int iO;
			// Each '|' ends one trimmed piece, and iO moves past the separator; the text after the
			// last separator is added below. Example: "A=1 | B=2" adds "A=1" and then "B=2".
			for (iO = 0; (iP = cond.IndexOf('|', iO)) != -1; iO = iP+1)
			{
				string pieceOr = cond.Substring(iO, iP-iO);
				pieceOr = pieceOr.Trim();
				orPieces.Add(pieceOr);
			}

			string finalPieceOr = cond.Substring(iO);
			finalPieceOr = finalPieceOr.Trim();
			orPieces.Add(finalPieceOr);

			for (int i = orPieces.Count, j=0; j<i; ++j)
			{
				bool result = true;
				string pieceOr = orPieces[j];

				int iP2;
				int iS;
				// The same split on '&': parts before each '&' are tested in this loop, and the
				// remainder after the last '&' is tested below. That remainder is the whole piece
				// when the piece has no '&'. These parts are passed untrimmed.
				for (iS = 0; (iP2 = pieceOr.IndexOf('&', iS)) != -1; iS = iP2+1)
				{
					string piece = pieceOr.Substring(iS, iP2-iS);

					// percentage and conditional are throwaway outputs here.
					double dummy = 0;
					string str = String.Empty;
					TestPartForDebugWalkIH(path, ref piece, ref dummy, ref str, unknownVariableArray);
				}

				if (result)
				{
					string piece = pieceOr.Substring(iS);

					double dummy = 0;
					string str = String.Empty;
					TestPartForDebugWalkIH(path, ref piece, ref dummy, ref str, unknownVariableArray);
				}
			}

			return true;
		}

		/// <summary>
		/// Parses one conditional part into a variable, its expressions and a NOT flag, then tests
		/// each expression. It tries the structure variables first and then, unless the variable is
		/// a room variable, the question sections. An unknown variable/expression pair is logged
		/// and added to unknownVariableArray. Always returns true. A part that does not parse sets
		/// percentage to 100 and skips all tests.
		/// </summary>
		public bool TestPartForDebugWalkIH(
			string path,
			ref string part,
			ref double percentage,
			ref string conditional,
			List<string> unknownVariableArray)
		{
			string var = string.Empty;
			List<string> exprList = new List<string>();
			bool isNotOp = false;
			bool isPercentage = false;
			bool trueValue = false;

			if (!ParseConditionalPart(part, ref var, exprList, ref isNotOp))
			{
				percentage = 100;
				return true;
			}

			percentage = 0;
			for (int i=0; i<exprList.Count; ++i)
			{
				string expr = exprList[i];

				if (!TestStructVarForDebugWalkIH(var, expr, ref isPercentage, ref percentage, ref trueValue))
				{
					bool foundQuestion = false;
					// Room variables cannot be tested in this pass, so they skip the section
					// lookup and the unknown-variable message.
					if (RoomVars.LookupTag(var)==-1)
					{
						if (TestStructSectionVarForDebugWalkIH(path, var, expr, ref isPercentage, ref percentage, ref trueValue))
						{
							foundQuestion = true;
						}
						else
						{
							string mess = string.Format("*****Unknown variable {0} or expression {1} in item hierarchy header {2}", var, expr, path);
							LogCalcResult(mess);
							unknownVariableArray.Add(mess);
						}
					}

					// Anything not resolved by the structure test or a question section, room
					// variables included, is appended to conditional and counted as true.
					if (!foundQuestion)
					{
						AppendConditional(ref conditional, var, expr, ref isNotOp);
						trueValue = true;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Checks whether var is a structure variable this class recognizes and expr is an accepted
		/// value for it. On a match it sets trueValue (and, for P, percentage) and returns true.
		/// For most variables only the value's validity is checked; CDQ, DEMO and HIST also read
		/// estimate state. Names not matched here, and values a case rejects, fall through to the
		/// base class.
		/// </summary>
		protected override bool TestStructVarForDebugWalkIH(string var, string expr, ref bool isPercentage, ref double percentage, ref bool trueValue)
		{
			switch(var)
			{
			case "ACC":
				{
					int accOffset = 0;
					int accLo, accHi;
					// Any expr that parses as an integer range is accepted, and the parsed bounds
					// and offset are not used. APH, FIN and SUP follow the same pattern.
					if (ParseIntegerRange(out accLo, out accHi, ref accOffset, ref expr))
					{
						trueValue = true;
						return true;
					}
				}
				break;
			case "APH":
				{
					int aphOffset = 0;
					int aphLo, aphHi;
					if (ParseIntegerRange(out aphLo, out aphHi, ref aphOffset, ref expr))
					{
						trueValue = true;
						return true;
					}
				}
				break;
			case "CDQ":
				// For a residential estimate any CDQ value is accepted without looking at expr.
				if (IsResidential)
				{
					trueValue = true;
					return true;
				}

				// Dispatches on the first letter, then compares the whole code. A listed first
				// letter with no exact match breaks out and reaches the base class. Any other
				// first letter returns false at once without asking the base class.
				switch (expr[0])
				{
				case 'A':
					if (expr == "A")
					{
						trueValue = true;
						return true;
					}
					break;
				case 'C':
					if (expr == "CCT")
					{
						trueValue = true;
						return true;
					}
					break;
				case 'E':
					if (expr == "ED")
					{
						trueValue = true;
						return true;
					}
					if (expr == "ER")
					{
						trueValue = true;
						return true;
					}
					break;
				case 'G':
					if (expr == "GF")
					{
						trueValue = true;
						return true;
					}
					break;
				case 'H':
					if (expr == "HR")
					{
						trueValue = true;
						return true;
					}
					break;
				case 'I':
					if (expr == "ID" || expr == "IT")
					{
						trueValue = true;
						return true;
					}
					if (expr == "IWM")
					{
						trueValue = true;
						return true;
					}
					break;
				case 'L':
					if (expr == "LF")
					{
						trueValue = true;
						return true;
					}
					break;
				case 'O':
					if (expr == "OAS")
					{
						trueValue = true;
						return true;
					}
					break;
				case 'P':
					if (expr == "PF")
					{
						trueValue = true;
						return true;
					}
					if (expr == "PR")
					{
						trueValue = true;
						return true;
					}
					break;
				case 'W':
					if (expr == "W")
					{
						trueValue = true;
						return true;
					}
					break;
				default:
					return false;
				}
				break;
			case "DEMO":
				// DEMO always returns true, so any value counts as known. trueValue is OR'ed with
				// the setting, so TRUE passes when the setting is on and FALSE passes when it is
				// off. The comparison ignores case.
				if (expr.Equals("TRUE", StringComparison.OrdinalIgnoreCase))
				{
					trueValue |= Settings.ResIncludeDebrisRemoval;
				}
				else if (expr.Equals("FALSE", StringComparison.OrdinalIgnoreCase))
				{
					trueValue |= !Settings.ResIncludeDebrisRemoval;
				}
				return true;
			case "EWT":
				{
					// Section variables are accepted when expr equals the Tag of a question in the
					// section named by var. An unknown section or tag falls through to the base
					// class. HH, P, PU, Q, RO, S, SA, SH, WT, WNM, WS and the wood-frame tag
					// repeat this loop.
					int iSec = GetQuestionSectionIndex(var);
					if (iSec>-1)
					{
						Questions questList = GetQuestions(iSec);
						int i = questList.Count;
						for (int j=0; j<i; ++j)
						{
							if (expr==questList[j].Tag)
							{
								trueValue = true;
								return true;
							}
						}
					}
				}
				break;
			case "FIN":
				{
					int finOffset = 0;
					int finLo, finHi;
					if (ParseIntegerRange(out finLo, out finHi, ref finOffset, ref expr))
					{
						trueValue = true;
						return true;
					}
				}
				break;
			case "HIST":
				// Same scheme as DEMO, but the match is exact and case-sensitive.
				if (expr.Equals("TRUE"))
				{
					trueValue |= IsHistoricalHome;
				}
				else if (expr.Equals("FALSE"))
				{
					trueValue |= !IsHistoricalHome;
				}
				return true;
			case "HH":
				{
					int iSec = GetQuestionSectionIndex(var);
					if (iSec>-1)
					{
						Questions questList = GetQuestions(iSec);
						int i = questList.Count;
						for (int j=0; j<i; ++j)
						{
							if (expr==questList[j].Tag)
							{
								trueValue = true;
								return true;
							}
						}
					}
				}
				break;
			case "M":
				if (expr=="S" || expr=="L")
				{
					trueValue = true;
					return true;
				}
				break;
			case "P":
				{
					int iSec = GetQuestionSectionIndex(var);
					if (iSec>-1)
					{
						Questions questList = GetQuestions(iSec);
						int i = questList.Count;
						for (int j=0; j<i; ++j)
						{
							if (expr==questList[j].Tag)
							{
								trueValue = true;
								// P is the one case that reports a percentage. Each matching
								// expression adds 100, so two matching expressions in one part
								// leave the caller's total at 200.
								isPercentage = true;
								percentage += 100;
								return true;
							}
						}
					}
				}
				break;
			case "PU":
				{
					int iSec = GetQuestionSectionIndex(var);
					if (iSec>-1)
					{
						Questions questList = GetQuestions(iSec);
						int i = questList.Count;
						for (int j=0; j<i; ++j)
						{
							if (expr==questList[j].Tag)
							{
								trueValue = true;
								return true;
							}
						}
					}
				}
				break;
			case "Q":
				{
					int iSec = GetQuestionSectionIndex(var);
					if (iSec>-1)
					{
						Questions questList = GetQuestions(iSec);
						int i = questList.Count;
						for (int j=0; j<i; ++j)
						{
							if (expr==questList[j].Tag)
							{
								trueValue = true;
								return true;
							}
						}
					}
				}
				break;
			case "QP":
				// Any QP value is accepted.
				trueValue = true;
				return true;
			case "RO":
				{
					int iSec = GetQuestionSectionIndex(var);
					if (iSec>-1)
					{
						Questions questList = GetQuestions(iSec);
						int i = questList.Count;
						for (int j=0; j<i; ++j)
						{
							if (expr==questList[j].Tag)
							{
								trueValue = true;
								return true;
							}
						}
					}
				}
				break;
			case "S":
				{
					int iSec = GetQuestionSectionIndex(var);
					if (iSec>-1)
					{
						Questions questList = GetQuestions(iSec);
						int i = questList.Count;
						for (int j=0; j<i; ++j)
						{
							if (expr==questList[j].Tag)
							{
								trueValue = true;
								return true;
							}
						}
					}
				}
				break;
			case "SA":
				{
					int iSec = GetQuestionSectionIndex(var);
					if (iSec>-1)
					{
						Questions questList = GetQuestions(iSec);
						int i = questList.Count;
						for (int j=0; j<i; ++j)
						{
							if (expr==questList[j].Tag)
							{
								trueValue = true;
								return true;
							}
						}
					}
				}
				break;
			case "SH":
				{
					int iSec = GetQuestionSectionIndex(var);
					if (iSec>-1)
					{
						Questions questList = GetQuestions(iSec);
						int i = questList.Count;
						for (int j=0; j<i; ++j)
						{
							if (expr==questList[j].Tag)
							{
								trueValue = true;
								return true;
							}
						}
					}
				}
				break;
			case "SUP":
				{
					int supOffset = 0;
					int supLo, supHi;
					if (ParseIntegerRange(out supLo, out supHi, ref supOffset, ref expr))
					{
						trueValue = true;
						return true;
					}
				}
				break;
			case "SZ":
				if (IsSeismicZone(expr))
				{
					trueValue = true;
					return true;
				}
				break;
			case "WO":
				// Only the lowercase strings are accepted; "TRUE" falls through to the base class.
				if (expr=="true" || expr=="false")
				{
					trueValue = true;
					return true;
				}
				break;
			case "WT":
				{
					int iSec = GetQuestionSectionIndex(var);
					if (iSec>-1)
					{
						Questions questList = GetQuestions(iSec);
						int i = questList.Count;
						for (int j=0; j<i; ++j)
						{
							if (expr==questList[j].Tag)
							{
								trueValue = true;
								return true;
							}
						}
					}
				}
				break;
			case "WNM":
				{
					int iSec = GetQuestionSectionIndex(var);
					if (iSec>-1)
					{
						Questions questList = GetQuestions(iSec);
						int i = questList.Count;
						for (int j=0; j<i; ++j)
						{
							if (expr==questList[j].Tag)
							{
								trueValue = true;
								return true;
							}
						}
					}
				}
				break;
			case "WS":
				{
					int iSec = GetQuestionSectionIndex(var);
					if (iSec>-1)
					{
						Questions questList = GetQuestions(iSec);
						int i = questList.Count;
						for (int j=0; j<i; ++j)
						{
							if (expr==questList[j].Tag)
							{
								trueValue = true;
								return true;
							}
						}
					}
				}
				break;
			case TYPE_CONSTRUCTION_TAG_WOOD_FRAME:
				{
					int iSec = GetQuestionSectionIndex(var);
					if (iSec>-1)
					{
						Questions questList = GetQuestions(iSec);
						int i = questList.Count;
						for (int j=0; j<i; ++j)
						{
							if (expr==questList[j].Tag)
							{
								trueValue = true;
								return true;
							}
						}
					}
				}
				break;
			}

			// Reached by break from any case whose value was not accepted, and by names not listed
			// above.
			return base.TestStructVarForDebugWalkIH(var, expr, ref isPercentage, ref percentage, ref trueValue);
		}

		/// <summary>
		/// Fallback for variables named after a question section. It returns true and sets
		/// trueValue when expr equals the Tag of a question in that section. It returns false when
		/// var names no section or no tag matches. isPercentage and percentage are left unchanged.
		/// </summary>
		public bool TestStructSectionVarForDebugWalkIH(
			string path,
			string var,
			string expr,
			ref bool isPercentage,
			ref double percentage,
			ref bool trueValue)
		{
			int iSec = GetQuestionSectionIndex(var);
			if (iSec==-1)
			{
				return false;
			}

			Questions questList = GetQuestions(iSec);
			int i = questList.Count;
			for (int j=0; j<i; ++j)
			{
				if (expr==questList[j].Tag)
				{
					trueValue = true;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// For each gathered block, tests its conditional with no room and extracts its items at
		/// the resulting percentage. A block whose conditional fails is skipped. The method returns
		/// false only when extraction fails for a passing block.
		/// </summary>
		public bool ExtractStructItemsForDebugWalkIH(
			PLItemArray plItems,
			IHBlockArray dataBlockArray,
			List<string> unknownVariableArray,
			List<string> incorrectFormatArray,
			List<string> unknownOptionArray,
			List<string> unknownValueArray)
		{
			// for each data block and quantity
			for (int i=dataBlockArray.Count, j = 0; j<i; ++j)
			{
				double percentage = 0;
				// The && short-circuits, so extraction runs only for passing blocks. Because ==
				// binds tighter than &&, == false applies to the extraction result alone.
				if (
					(TestAggregateRoomConditionalForDebugWalkIH(
					dataBlockArray[j].Conditional,
					ref percentage,
					dataBlockArray[j].Path,
					unknownVariableArray,
					unknownValueArray))
					&& ExtractItemsFromDataForDebugWalkIH(plItems, dataBlockArray[j], null, -1, percentage, incorrectFormatArray, unknownOptionArray)
					== false)
				{
					return false;
				}
			}
			return true;
		}

		public bool ExtractRoomItemsForDebugWalkIH(
			PLItemArray plItems,
			IHBlockArray dataBlockArray,
			List<string> unknownVariableArray,
			List<string> incorrectFormatArray,
			List<string> unknownOptionArray,
			List<string> unknownValueArray)
		{
			// The same new XVRoomDoc and size 0 are passed for every block. Since the room is not
			// null, room variables go through TestRoomVarForDebugWalkIH. conditional is passed by
			// reference to each test, so what it gathers carries over from block to block.
			XVRoomDoc pRoom = new XVRoomDoc();
			int roomSize = 0, blockCount = dataBlockArray.Count;
			string conditional = string.Empty;

			// for each data block and quantity
			for (int i=0; i<blockCount; ++i)
			{
				double percentage = 0;
				if (
					(TestRoomConditionalForDebugWalkIH(
					pRoom,
					roomSize,
					dataBlockArray[i].Conditional,
					ref percentage,
					ref conditional,
					dataBlockArray[i].Path,
					unknownVariableArray,
					unknownValueArray))
					&& ExtractItemsFromDataForDebugWalkIH(plItems, dataBlockArray[i], pRoom, roomSize, percentage, incorrectFormatArray, unknownOptionArray)
					== false)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Evaluates each item's Calc into Qty and checks that its category, selector and action
		/// exist in the price list, recording failures in the two lists. plItems must list all
		/// structure items (RoomID 0) before any room items. The first loop stops at the first room
		/// item, and the second loop continues from that index.
		/// </summary>
		public bool CalculateQuantitiesForDebugWalkIH(
			PLItemArray plItems,
			XVDataResCalc dataCalc,
			PriceList pl,
			List<string> unableToEvaluateArray,
			List<string> unableToFindItemArray)
		{
			LogCalcResult("\nCALCULATING QUANTITIES:");

			int ss=0, rs=0;

			int i, c = plItems.Count;

			ResEvalHandlerS structEvalHandler = new ResEvalHandlerS(this, dataCalc);

			for (i=0; i<c; ++i)
			{
				PLItem plItem = plItems[i];
				// The first room item ends the structure pass; i keeps its value for the room loop
				// below.
				if (plItems[i].RoomID != 0)
				{
					break;
				}

				try
				{
					// On a failed evaluation the item is recorded and skipped. It is not counted,
					// logged or looked up, and its Qty keeps its previous value because the
					// assignment never completes.
					plItem.Qty = (double)Evaluator.Calculate(plItem.Calc, structEvalHandler);
				}
				catch (EvaluatorErrorException)
				{
					string mess = string.Format("*****Unable to evaluate {0} in path {1}", plItem.Calc, plItem.Path);
					LogCalcResult(mess);
					unableToEvaluateArray.Add(mess);
					continue;
				}

				// Quantities keep two decimals; for example, 12.3456 becomes 12.35.
				plItem.Qty = SysMath.Round(plItem.Qty, 2);

				LogPLItemString(plItem);

				++ss;

				string selectorAction;
				// An empty action is looked up as "+"; the room loop uses the same default.
				if (plItem.Act.Length == 0)
				{
					selectorAction = "+";
				}
				else
				{
					selectorAction = plItem.Act;
				}
				TransferItemDoc itemDoc = TransferItemDoc.Create();
				// The item document is not kept; only the returned status is used.
				ErrorStatus err = itemDoc.GetFromPLAsUsedInEstimate(EstData.Xm8State, (ProjectDoc)EstData, pl, 0, plItem.Cat, plItem.Sel, selectorAction, XVITEMFLAGS);

				if (err != ErrorStatus.Success)
				{
					string mess = string.Format("*****Unable to find item {0} {1} {2} in price list", plItem.Cat, plItem.Sel, selectorAction);
					LogCalcResult(mess);
					unableToFindItemArray.Add(mess);
				}
			}

			// Room quantities
			// ****************************************************************
			int currRoomId = 0;
			XVRoomDoc pRoom = new XVRoomDoc();
			int currSize = -1;
			// dimVars, the symbol tree and the handler are created once and reused for every room
			// item. The dimensions start at zero until FillDimensioningVars fills them.
			DimVars dimVars = new DimVars
			{
				C = 0,
				F = 0,
				HH = 0,
				PC = 0,
				PF = 0,
				LL = 0,
				LW = 0,
				SY = 0,
				W = 0,
				WC = 0,
				SW = 0,
				WW = 0,
				NumberOfCars = 0,
				NumberOfStories = 0
			};

			ABSymbolTree3Doc symTree = new ABSymbolTree3Doc();

			ResEvalHandler kResEvalHandler = new ResEvalHandler(this, dataCalc, symTree, dimVars);

			// Example: items with RoomIDs 0, 0, 5, 5, 7 and sizes -, -, 1, 2, 1. The first loop
			// handles two items. Room 5 is then loaded and filled for size 1 and refilled for size
			// 2, and room 7 is loaded and filled for size 1.
			for (; i<c; ++i)
			{
				PLItem plItem = plItems[i];

				// On a room change the room is looked up by ID, and a missing room shows an error
				// box and ends the calculation with false. Otherwise RoomCount is set to 1, and
				// the symbol tree is emptied and reloaded from the room's variables. currSize is
				// reset so that a new room's first item refills the dimensions even when its size
				// equals the last room's.
				if (plItem.RoomID !=  currRoomId)
				{
					currRoomId = plItem.RoomID;

					XVRoomDoc pTempRoom = new XVRoomDoc();
					if (!XVRooms.GetFromID(currRoomId, pTempRoom))
					{
						OnShowErrorBox(XVRS.UNABLE_TO_FIND_ROOM_IN_CALCULATEQUANTITIES);
						return false;
					}
					pRoom = pTempRoom;

					kResEvalHandler.RoomCount = 1;

					currSize = -1;

					symTree.Empty();
					symTree.Assign(pRoom.XpertVars);
				}

				if (plItem.RoomSize != currSize)
				{
					currSize = plItem.RoomSize;

					FillDimensioningVars(ref dimVars, dataCalc, pRoom, currSize, ref kResEvalHandler);
				}

				try
				{
					plItem.Qty = (double)Evaluator.Calculate(plItem.Calc, kResEvalHandler);
				}
				catch (EvaluatorErrorException)
				{
					string mess = string.Format("*****Unable to evaluate {0} in path {1}", plItem.Calc, plItem.Path);
					LogCalcResult(mess);
					unableToEvaluateArray.Add(mess);
					continue;
				}

				plItem.Qty = SysMath.Round(plItem.Qty, 2);

				LogPLItemString(plItem, true);

				++rs;

				string selectorAction;
				if (plItem.Act.Length == 0)
				{
					selectorAction = "+";
				}
				else
				{
					selectorAction = plItem.Act;
				}
				TransferItemDoc itemDoc = TransferItemDoc.Create();

				ErrorStatus err = itemDoc.GetFromPLAsUsedInEstimate(EstData.Xm8State, (ProjectDoc)EstData, pl, 0, plItem.Cat, plItem.Sel, selectorAction, XVITEMFLAGS);

				if (err != ErrorStatus.Success)
				{
					string mess = string.Format("*****Unable to find item {0} {1} {2} in price list", plItem.Cat, plItem.Sel, selectorAction);
					LogCalcResult(mess);
					unableToFindItemArray.Add(mess);
				}
			}

			// ss and rs count only items that evaluated; items not found in the price list are
			// still counted.
			LogCalcResult("\nNumber of Structure items = {0:D}", ss);
			LogCalcResult("Number of Room items = {0:D}", rs);
			LogCalcResult("Total Number of items = {0:D}", ss+rs);

			return true;
		}

		/// <summary>
		/// Computes the percentage for a block conditional with no room. OR pieces are tried in
		/// order, and within one piece the percentages of its '&amp;' parts are multiplied
		/// together, scaled to 100. The first OR piece whose last part passes returns true with
		/// that product; the method returns false when none passes. Example: parts giving 50 and 40
		/// yield 100*50/100 = 50, then 50*40/100 = 20.
		/// </summary>
		public bool TestAggregateRoomConditionalForDebugWalkIH(
			string cond,
			ref double percentage,
			string path,
			List<string> unknownVariableArray,
			List<string> unknownValueArray)
		{
			percentage = 100;

			List<string> orPieces = GetOrPieces(cond);

			for (int i = orPieces.Count, j=0; j<i; ++j)
			{
				string pieceOr = orPieces[j];
				// Reset for each OR piece so that an earlier piece's product does not carry into
				// the next.
				percentage = 100;

				int iP;
				int iS;
				double part;
				for (iS = 0; (iP = pieceOr.IndexOf('&', iS)) != -1; iS = iP+1)
				{
					string piece = pieceOr.Substring(iS, iP-iS);

					// Parts before the last '&' scale the percentage whatever their result; only
					// the final part decides whether this OR piece passes.
					TestRoomPartForDebugWalkIH(null, 0, piece, out part, path, unknownVariableArray, unknownValueArray);
					percentage = percentage * part / 100;
				}

				string piece2 = pieceOr.Substring(iS);

				if (TestRoomPartForDebugWalkIH(null, 0, piece2, out part, path, unknownVariableArray, unknownValueArray))
				{
					percentage = percentage * part / 100;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Tests one conditional part for a room, or for a structure block when pRoom is null. A
		/// part that does not parse passes at 100%. Each expression is tried as a room variable
		/// first when there is a room, then passed to the section test. The method returns false as
		/// soon as the section test does, otherwise true. trueValue is combined from the
		/// expressions but not returned.
		/// </summary>
		public bool TestRoomPartForDebugWalkIH(
			XVRoomDoc pRoom,
			int roomSize,
			string part,
			out double percentage,
			string path,
			List<string> unknownVariableArray,
			List<string> unknownValueArray)
		{
			string var = string.Empty;
			List<string> exprList = new List<string>();
			bool isNotOp = false;
			bool isPercentage = false;
			bool trueValue = false;

			if (!ParseConditionalPart(part, ref var, exprList, ref isNotOp))
			{
				percentage = 100;
				return true;
			}

			// For a parsed part, percentage starts at 0 and is changed only by the section test; a
			// room-variable match leaves it untouched.
			percentage = 0;

			for (int i=0; i<exprList.Count; ++i)
			{
				string expr = exprList[i];
				bool result = false;
				if (pRoom!=null) // structs wil be null
				{
					if (TestRoomVarForDebugWalkIH(pRoom, roomSize, var, expr, path, ref result, unknownValueArray))
					{
						trueValue |= result;
						continue;
					}
				}

				// An expression that is not a room variable goes to the section test, which logs an
				// unknown variable and lets the part pass either way.
				if (!TestRoomSectionVarForDebugWalkIH(pRoom, var, expr, ref isPercentage, ref percentage, ref trueValue, path, unknownVariableArray))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Recognizes room variables and returns true, with result set, when var is one it handles
		/// and expr is acceptable for it. For RS, RT and RQ an unrecognized value is logged to
		/// unknownValueArray, and the method returns false with result false. DS and GST log an
		/// unknown value but still accept it. Any variable not listed returns false.
		/// </summary>
		public bool TestRoomVarForDebugWalkIH(
			XVRoomDoc room,
			int roomSize,
			string var,
			string expr,
			string path,
			ref bool result,
			List<string> unknownValueArray)
		{
			result = false;

			switch(var)
			{
			case "BOP":
				// BOP and HEAT return true for any value, but result is true only for an exact
				// "TRUE" or "FALSE".
				if (expr.Equals("TRUE"))
				{
					result = true;
				}
				else if (expr.Equals("FALSE"))
				{
					result = true;
				}
				return true;
			case "COV":
				result = true;
				return true;
			case AGR_DIM_BY_DH:
				result = true;
				return true;
			case "DL":
				result = true;
				return true;
			case "DS":
				{
					// The lookup only decides whether to log; the value is accepted either way.
					int iVal = DeckShapeValues.LookupTag(expr);
					if (iVal==-1)
					{
						string mess = string.Format("Unknown value {0} for variable {1} in item hierarchy header in path {2}", expr, var, path);
						LogCalcResult(mess);
						unknownValueArray.Add(mess);
					}
				}
				result = true;
				return true;
			case "ENC":
				result = true;
				return true;
			case "GST":
				{
					int iVal = GarageSubTypeValues.LookupTag(expr);
					if (iVal==-1)
					{
						string mess = string.Format("Unknown value {0} for variable {1} in item hierarchy header in path {2}", expr, var, path);
						LogCalcResult(mess);
						unknownValueArray.Add(mess);
					}
				}
				result = true;
				return true;
			case "HEAT":
				if (expr.Equals("TRUE"))
				{
					result = true;
				}
				else if (expr.Equals("FALSE"))
				{
					result = true;
				}
				return true;
			case "LH":
				result = true;
				return true;
			case "NCW":
				result = true;
				return true;
			case "OFD":
				result = true;
				return true;
			case "RS":
				{
					// A room size is accepted when it matches a standard room size tag or a garage
					// size tag, checked in that order.
					int nStandardRoomSizeValues = StandardRoomSizeValues.Count;
					for (int i=0; i<nStandardRoomSizeValues; ++i)
					{
						if (expr==StandardRoomSizeValues.GetTag(i))
						{
							result = true;
							return true;
						}
					}

					int nGarageSizeValues = _garageSizeValues.Count;
					for (int i=0; i<nGarageSizeValues; ++i)
					{
						if (expr==_garageSizeValues.GetTag(i))
						{
							result = true;
							return true;
						}
					}

					string mess = string.Format("Unknown value {0} for variable {1} in item hierarchy header in path {2}", expr, var, path);
					LogCalcResult(mess);
					unknownValueArray.Add(mess);
				}
				break;
			case "RT":
				// BTH is accepted before the room-type list is searched.
				if (expr=="BTH")
				{
					result = true;
					return true;
				}

				int nRoomTypeValues = XVData.RoomTypeIHValues.Count;
				for (int i=0; i<nRoomTypeValues; ++i)
				{
					if (expr==XVData.RoomTypeIHValues.GetTag(i))
					{
						result = true;
						return true;
					}
				}

				{
					string mess = string.Format("Unknown value {0} for variable {1} in item hierarchy header in path {2}", expr, var, path);
					LogCalcResult(mess);
					unknownValueArray.Add(mess);
				}
				break;
			case "RQ":
				// Accepted quality values are U, A, H, C, P and the economy tag constant.
				if ((expr=="U") || (expr==QUALITY_TAG_ECONOMY) || (expr=="A") || (expr=="H") || (expr=="C") || (expr=="P"))
				{
					result = true;
					return true;
				}
				else
				{
					string mess = string.Format("Unknown value {0} for variable {1} in item hierarchy header in path {2}", expr, var, path);
					LogCalcResult(mess);
					unknownValueArray.Add(mess);
				}
				break;
			case "RQP":
				result = true;
				return true;
			}
			return false;
		}
	}
}
