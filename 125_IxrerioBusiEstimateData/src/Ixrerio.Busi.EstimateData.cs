/*
 * Reads and writes the dimension variables of a grouping's subrooms, rewrites variable names
 * inside formula strings, rebuilds deducted and summed dimension values, and totals prices, labor
 * and depreciation over the line items linked to a summary item. A variable name with trailing
 * digits, such as "W3", is split so that the number picks the subroom; a bare name reads the
 * grouping totals in DimVarsSum. Setters write the entered values in DimVarsIXVIVAN.
 * RecomputeVariables then copies those values into DimVars, subtracts missing-wall openings, sums
 * the results into DimVarsSum and recalculates quantities, so it has to run after variables
 * change. The pricing methods walk the QuickLookup links of a summary item and filter them by
 * group marks and settlement flags.
 */
using System;
using System.Windows;
using System.Xml.Serialization;
using System.Xml.Linq;

using Ixrerio.Data.ProjDoc;
using Core.Data;
using Core.Interface.ITables;
using static Core.Data.CalculatorData;
using Sketch.Interface;
using Ixrerio.Busi.XssCache;
using Ixrerio.Busi.Monetary;

using Core.Data.Res;
using Core.Sys;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.PL;
using Ixrerio.Data;

namespace Ixrerio.Busi.EstimateData
{
	/// <summary>
	/// This is the base level class that is shared by the estimate doc and the jewelry informaton doc
	/// </summary>
	public partial class EstData : EstimateDoc, IJewelryInformationProvider
	{
		#region Property Access

		/// <summary>
		/// Resolves a variable name to a value. A trailing number selects a subroom through the
		/// overload below, and a bare name reads the grouping total. Returns false when the name is
		/// unknown or its value is undefined.
		/// </summary>
		public bool GetVariableValue(DimDoc dim, string var, out object result)
		{
			// Starts as a boxed 0.0, so a caller that ignores the return value still gets a
			// double.
			result = 0.0;

			int i = var.Length - 1;

			if (Char.IsDigit(var[i]))
			{
				// Walks i back to the last non-digit character. For example, "PC12" leaves i at 1,
				// so n is 12 and the base is "PC".
				for (; Char.IsDigit(var[i]) && i > 0; i--)
				{
				}
				try
				{
					// A digit run too large for an int throws OverflowException, which is turned
					// into a false return.
					int n = Convert.ToInt32(var.Substring(i + 1));
					string v = var.Substring(0, i + 1);
					return GetVariableValue(dim, n, v, out result);
				}
				catch (OverflowException)
				{ return false; }
			}
			else
			{
				DimVarsSumDoc vs = dim.DimVarsSum;
				double x;

				// Upper-casing lets "w", "pc" and "Pc" match the cases below.
				var = var.ToUpper();
				bool success;
				switch (var)
				{
					case "W":
						success = vs.GetW(out x);
						break;
					case "C":
						success = vs.GetC(out x);
						break;
					case "WC":
						success = vs.GetWC(out x);
						break;
					case "F":
						success = vs.GetF(out x);
						break;
					case "PC":
						success = vs.GetPC(out x);
						break;
					case "PF":
						success = vs.GetPF(out x);
						break;
					case "SY":
						success = vs.GetSY(out x);
						break;
					case "LW":
						success = vs.GetLW(out x);
						break;
					case "SW":
						success = vs.GetSW(out x);
						break;
					// These names have no grouping total, so the bare form reads subroom 0
					// instead. For example, "HH" behaves like "HH0".
					case "SH":
					case "HH":
					case "WW":
					case "LL":
					case "SQ":
					case "R":
						return GetVariableValue(dim, 0, var, out result);
					case "V":
						success = vs.GetV(out x);
						break;
					// Unknown bare names fail here. Only the numbered form falls back to the
					// answer tree.
					default:
						success = false;
						x = 0;
						break;
				}
				if (success)
					result = x;
				return success;
			}
		}

		/// <summary>
		/// Reads one variable of subroom srNum. The fixed names come from the subroom's own
		/// getters, and any other name is asked as a question of the subroom's XpertVars answer
		/// tree. Returns false when the subroom does not exist.
		/// </summary>
		public bool GetVariableValue(DimDoc dim, int srNum, string var, out object result)
		{
			result = 0.0;

			DimSubroomDoc subroom;
			if ((subroom = dim[srNum]) == null)
				return false;

			var = var.ToUpper();

			double x;
			bool success;
			switch (var)
			{
				case "W":
					success = subroom.GetW(out x);
					break;
				case "C":
					success = subroom.GetC(out x);
					break;
				case "WC":
					success = subroom.GetWC(out x);
					break;
				case "F":
					success = subroom.GetF(out x);
					break;
				case "PC":
					success = subroom.GetPC(out x);
					break;
				case "PF":
					success = subroom.GetPF(out x);
					break;
				case "SY":
					success = subroom.GetSY(out x);
					break;
				case "LW":
					success = subroom.GetLW(out x);
					break;
				case "SW":
					success = subroom.GetSW(out x);
					break;
				case "LL":
					success = subroom.GetLL(out x);
					break;
				case "WW":
					success = subroom.GetWW(out x);
					break;
				case "HH":
					success = subroom.GetHH(out x);
					break;
				case "SH":
					success = subroom.GetSH(out x);
					break;
				case "SQ":
					success = subroom.GetSQ(out x);
					break;
				case "R":
					success = subroom.GetR(out x);
					break;
				case "V":
					success = subroom.GetV(out x);
					break;
				default:
					// For names outside the fixed set, the stored answer is returned as-is, so
					// result may hold a non-double object here.
					ABQuestion q = new ABQuestion(var);
					ABAnswer a = new ABAnswer();
					ABPair p = new ABPair(q, a);
					ABSymbolTree3Doc xpertVars = subroom.XpertVars;
					if (xpertVars.GetAnswer(p))
					{
						result = p.Answer.Answer;
						return true;
					}
					return false;
			}

			result = x;
			return success;
		}

		/// <summary>
		/// Finds the grouping by ID and forwards to SetVariableValue. A missing grouping throws
		/// instead of returning false.
		/// </summary>
		public void SetVariableValueForSubroom(int grpID, int srNum, string var, object result)
		{
			GroupingDoc grp;

			if (!Get(grpID, out grp))
				throw new Exception("Grouping not found in SetVariableValueForSubroom");

			SetVariableValue(grp.Dim, srNum, var, result);
		}

		/// <summary>
		/// Stores a value into a subroom's entered variables (DimVarsIXVIVAN), not into the derived
		/// DimVars. The derived totals change only when RecomputeVariables runs. The (double) casts
		/// need a boxed double: a boxed int or string throws InvalidCastException. A missing
		/// subroom throws.
		/// </summary>
		public void SetVariableValue(DimDoc dim, int srNum, string var, object result)
		{
			DimSubroomDoc subroom;
			if ((subroom = dim[srNum]) == null)
				throw new Exception("Subroom not found in SetVariableValue");

			DimSubroomVarsIXVIVANDoc vbmw = subroom.DimVarsIXVIVAN;

			var = var.ToUpper();
			switch (var)
			{
				case "C":
					vbmw.PutC((double)result);
					return;
				case "F":
					vbmw.PutF((double)result);
					return;
				case "HH":
					vbmw.PutHH((double)result);
					return;
				case "R":
					vbmw.PutR((double)result);
					return;
				case "SQ":
					vbmw.PutSQ((double)result);
					return;
				case "LL":
					vbmw.PutLL((double)result);
					return;
				case "LW":
					vbmw.PutLW((double)result);
					return;
				case "PC":
					vbmw.PutPC((double)result);
					return;
				case "PF":
					vbmw.PutPF((double)result);
					return;
				case "SH":
					vbmw.PutSH((double)result);
					return;
				case "SW":
					vbmw.PutSW((double)result);
					return;
				case "W":
					vbmw.PutW((double)result);
					return;
				case "WW":
					vbmw.PutWW((double)result);
					return;
				// SY and WC can only be read. Assigning them throws.
				case "SY":
				case "WC":
					throw new Exception("WC and SY should never be set");
				case "V":
					vbmw.PutV((double)result);
					return;
				default:
					// The printable-dimensions key stores result as a string, or null when result
					// is not a string. Every other unknown name is saved as an answer below.
					if (var == Ixrerio.Data.Res.RS.ED2_DIM_STR)
					{
						subroom.PrintableDimensions = result as string;
						return;
					}
					break;
			}

			// Any name not handled above becomes a question/answer pair in the subroom's answer
			// tree, where the default case of the getter finds it.
			ABQuestion q = new ABQuestion(var);
			ABAnswer a = new ABAnswer(result);
			ABPair p = new ABPair(q, a);
			subroom.XpertVars.SaveAnswer(p);
		}
		#endregion

		#region Formula Support

		/// <summary>
		/// Replaces every whole-variable occurrence of oldName in expr, ignoring case, and returns
		/// the number of occurrences. For example, "W1*2+w1" renamed from "W1" to "C1" becomes
		/// "C1*2+C1" and returns 2. expr is left untouched when nothing matches.
		/// </summary>
		public static int RenameVariable(ref string expr, string oldName, string newName)
		{
			string var;
			string outStr = "";
			int i = 0;
			int j = 0;
			int rc = 0;
			// When the names differ only by case, matches are still counted but the text is kept
			// as written.
			bool sameName = (String.Compare(oldName, newName, StringComparison.CurrentCultureIgnoreCase) == 0);
			while (i < expr.Length)
			{
				// NextUsageOfVariableInExpression moves i to the start of the next variable, and j
				// marks how far the input has already been copied to outStr.
				if (Evaluator.NextUsageOfVariableInExpression(expr, ref i, out var))
				{
					outStr += expr.Substring(j, i - j);
					i += var.Length;						// start of next index
					j = i;									// absorb skipped string that has already been deposited into outStr
					if (String.Compare(var, oldName, StringComparison.CurrentCultureIgnoreCase) == 0)
					{
						if (!sameName)
							var = (newName.Length == 0) ? "0.0" : newName;
						rc++;
					}
					outStr += var;
				}
				else
				{
					// No further variable was found, so the remaining text is copied unchanged.
					outStr += expr.Substring(j, expr.Length - j);
					break;
				}
			}
			if (rc > 0)
				expr = outStr;
			return rc;
		}

		// find and shift subroom variables

		public static bool SlideSubroomVariables(string calc, int first, int last, int count, out string resultCalc)
		{
			// Renumbers subroom variables whose number lies in first..last by adding count, and
			// copies all other text and variables unchanged. For example, first=2, last=5 and
			// count=1 turn "W3+C1+F6" into "W4+C1+F6". resultCalc is always filled, and the return
			// value reports whether any variable was renumbered.
			bool changed = false;
			resultCalc = "";

			int start = 0;
			int end = calc.Length;
			string var;
			int n;

			while (start < end)
			{
				int oldStart = start;
				if (Evaluator.NextUsageOfVariableInExpression(calc, ref start, out var) == false)
				{
					resultCalc += calc.Substring(oldStart);
					break;
				}
				// Copies the operators and literals between the previous variable and this one.
				if (start != oldStart)
					resultCalc += calc.Substring(oldStart, start - oldStart);

				if (Dim.IsLegalVariable(var) && Dim.GetVariableSubroomNumber(var, out n) && n >= first && n <= last)
				{
					string varBase = Dim.GetVariableBase(var);
					string newVar = varBase + (n + count).ToString();

					resultCalc += newVar;
					changed = true;
				}
				else
				{
					resultCalc += var;
				}
				// Moves past the variable just emitted. Breaking at the end avoids one more search
				// when nothing is left to copy.
				start += var.Length;
				if (start >= end)
					break;
			}
			return changed;
		}

		#endregion Formula Support

		/// <summary>
		/// Subroom 0 is named after its container: the project code for the root group, otherwise
		/// the grouping's translated description. The grouping code is used when the description is
		/// empty. Returns false with null when the grouping is not found.
		/// </summary>
		public bool GetSubroom0Desc(int grpID, out string desc)
		{
			if (grpID == RootGroup.ID)
			{
				desc = Info.ProjCode;
				return true;
			}

			GroupingDoc grp;
			if (Get(grpID, out grp))
			{
				desc = grp.Desc.Length == 0 ? grp.Code : Translator.GrpDescToDisplay(grp.Desc); return true;
			}

			desc = null;
			return false;
		}

		/// <summary>
		/// Convenience form that returns an empty string instead of reporting failure.
		/// </summary>
		public string GetSubroom0Desc(int grpID)
		{
			string desc;
			if (!GetSubroom0Desc(grpID, out desc))
				return String.Empty;
			return desc;
		}

		/// <summary>
		/// Builds the display list of subrooms, with keys "0", "1", … in document order. Subroom 0
		/// is named by GetSubroom0Desc and later subrooms by their own names. Sketch rooms come
		/// from a separate list. Returns null for an unknown grouping and an empty list when there
		/// are no subrooms.
		/// </summary>
		public ListData GetSubroomList(int grpID)
		{
			if (IsSketchRoom(grpID) == true)
				return GetSketchSubromList(grpID);

			ListData list = new ListData();

			GroupingDoc grp;
			if (Get(grpID, out grp) == false)
				return null;

			DimDoc dim = grp.Dim;

			DimSubroomDoc sr;
			if (dim.GetFirst(out sr) == false)
				return list;

			int k = 0;
			do
			{
				string desc;
				if (k != 0)
				{
					string d = sr.Name;
					desc = Translator.SubroomDescToDisplay(d);
				}
				else
				{
					desc = GetSubroom0Desc(grpID);
				}
				list.Add(new ListMember(k.ToString(), desc));
				k++;
			} while (dim.GetNext(ref sr) == true);

			return list;
		}

		// JIRA 2060
		public void CopySketchVariablesToListMode(int grpID)
		{
			// Copies the subroom-0 values of C, F, PC, PF, W and V, as read by
			// GetVariableValueForGrp, into the grouping totals. Each total is written only when
			// its read succeeds, so other totals keep their previous value. Unknown groupings are
			// ignored.
			GroupingDoc grp;

			if (!Get(grpID, out grp))
				return;

			DimDoc dim = grp.Dim;

			DimVarsSumDoc vars = dim.DimVarsSum;

			object v;
			if (GetVariableValueForGrp(grpID, 0, "C", out v, false))
				vars.PutC(Convert.ToDouble(v));

			if (GetVariableValueForGrp(grpID, 0, "F", out v, false))
				vars.PutF(Convert.ToDouble(v));

			if (GetVariableValueForGrp(grpID, 0, "PC", out v, false))
				vars.PutPC(Convert.ToDouble(v));

			if (GetVariableValueForGrp(grpID, 0, "PF", out v, false))
				vars.PutPF(Convert.ToDouble(v));

			if (GetVariableValueForGrp(grpID, 0, "W", out v, false))
				vars.PutW(Convert.ToDouble(v));

			if (GetVariableValueForGrp(grpID, 0, "V", out v, false))
				vars.PutV(Convert.ToDouble(v));
		}


		/// <summary>
		/// Clears the grouping's dimensioning. Returns false only when the grouping is not found.
		/// </summary>
		public bool DeleteRoomDimensions(int grpID)
		{
			GroupingDoc grp;
			if (!Get(grpID, out grp))
				return false;

			grp.ClearDimensioning();

			return true;
		}

		/// <summary>
		/// Scans the grouping's items that have a summary reference and stops at the first one
		/// whose calculation uses a variable of the given subroom. That item's ID is returned
		/// through retItemID, which is 0 when nothing is found.
		/// </summary>
		public bool SubroomVariableInUse(int subroom, int grpID, out int retItemID)
		{
			retItemID = 0;

			GroupingDoc grp;
			if (!Get(grpID, out grp))
				return false;

			ItemsDoc items = grp.Items;
			ItemDoc item;
			if (items.GetFirst(out item) == true)
			{
				do
				{
					int itemID = item.ID;
					ItemSummaryRefDoc iref;
					if (item.GetSummaryRef(out iref))
					{
						if (SubroomVariableInUse(subroom, iref.Calc))
						{
							retItemID = itemID;
							return true;
						}
					}
				} while (items.GetNext(ref item));
			}
			return false;
		}

		/// <summary>
		/// Builds each known variable base plus the subroom number, such as "W2" for subroom 2, and
		/// compares it to whole variable names in expr, ignoring case. So "W12" does not count as a
		/// use of subroom 1.
		/// </summary>
		static private bool SubroomVariableInUse(int subroom, string expr)
		{
			string var;
			int i = 0;
			int max = expr.Length;

			while (i < max)
			{
				if (Evaluator.NextUsageOfVariableInExpression(expr, ref i, out var) == false)
					break;

				int m = Dim.Vars.Length;
				for (int j = 0; j < m; j++)
				{
					string v = Dim.Vars[j].Var + subroom.ToString();
					if (String.Compare(v, var, StringComparison.CurrentCultureIgnoreCase) == 0)
						return true;
				}

				i += var.Length;
			}
			return false;
		}

		/// <summary>
		/// Rebuilds the derived dimension values of one grouping in three passes. First the entered
		/// W, PF, PC and V are copied into DimVars, or undefined there. Then missing walls are
		/// subtracted. Finally, totals are summed into DimVarsSum before quantities are
		/// recalculated.
		/// </summary>
		public void RecomputeVariables(int grpID)
		{
			GroupingDoc grp;

			if (Get(grpID, out grp) == false)
				return;

			double x;
			DimDoc dim = grp.Dim;
			DimSubroomDoc sr;
			if (dim.GetFirst(out sr) == true)
			{
				do
				{
					DimSubroomVarsDoc vs = sr.DimVars;
					DimSubroomVarsIXVIVANDoc vbmw = sr.DimVarsIXVIVAN;
					if (vbmw.GetW(out x))
						vs.PutW(x);
					else
						vs.UndefineW();
					if (vbmw.GetPF(out x))
						vs.PutPF(x);
					else
						vs.UndefinePF();
					if (vbmw.GetPC(out x))
						vs.PutPC(x);
					else
						vs.UndefinePC();
					if (vbmw.GetV(out x))
						vs.PutV(x);
					else
						vs.UndefineV();
				} while (dim.GetNext(ref sr) == true);
			}

			// Every subroom is reset before any missing wall is applied, so a deduction made
			// into a later subroom is not lost when that subroom is reset.
			if (dim.GetFirst(out sr) == true)
			{
				do
				{
					DimSubroomVarsDoc vs = sr.DimVars;
					DimMissingWallsDoc mws = sr.MissingWalls;
					DimMissingWallDoc mwd;
					if (mws.GetFirst(out mwd) == true)
					{
						bool m = Info.IsMetric;
						do
						{
							// Worked example: an opening 3 long with Qty 2 and height 2.5 gives
							// mwLength 6 and mwArea 15, so a wall area of 100 becomes 85. Lengths
							// and heights are converted to match Info.IsMetric.
							double length = mwd.GetLengthConvert(m);
							length = length * mwd.Qty;
							double mwLength = length;
							double mwArea = mwLength * mwd.GetHeightConvert(m);
							if (vs.GetW(out x))
								vs.PutW(x - mwArea);
							if (mwd.OpensToCeil)
								if (vs.GetPC(out x))
									vs.PutPC(x - mwLength);
							if (mwd.OpensToFloor)
								if (vs.GetPF(out x))
									vs.PutPF(x - mwLength);
							if (mwd.OpensIntoExterior == false)
							{
								// When the opening leads into another subroom, that subroom loses
								// the same wall area, and its perimeters are adjusted by the rules
								// below.
								int srNum = mwd.OpensInto;
								DimSubroomDoc into;
								if ((into = dim[srNum]) != null)
								{
									DimSubroomVarsDoc vs2 = into.DimVars;
									DimSubroomVarsIXVIVANDoc vbmw2 = into.DimVarsIXVIVAN;
									double x2;
									// The neighbour's HH is read from its entered values and the
									// return flag is ignored. An HH of zero, or one no greater
									// than the opening's height, means the opening reaches that
									// room's ceiling, so its PC is reduced too.
									vbmw2.GetHH(out x2);

									if (vs2.GetW(out x))
										vs2.PutW(x - mwArea);
									if (mwd.OpensToCeil == true ||
										x2 == 0 || x2 <= mwd.GetHeightConvert(m))
									{
										if (vs2.GetPC(out x))
											vs2.PutPC(x - mwLength);
									}
									if (mwd.OpensToFloor == true)
									{
										if (vs2.GetPF(out x))
											vs2.PutPF(x - mwLength);
									}
								}
							}
						} while (mws.GetNext(ref mwd) == true);
					}
				} while (dim.GetNext(ref sr) == true);
			}

			// C, F, LW, SW and V are summed from the entered values, while PC, PF and W come from
			// the deducted DimVars. Each U flag records whether any subroom defined the value. A
			// total that no subroom defines is undefined, not zero. For example, W values of 85
			// and 40 plus one undefined W give 125.
			DimVarsSumDoc vars = dim.DimVarsSum;
			double C = 0;
			double F = 0;
			double PC = 0;
			double PF = 0;
			double W = 0;
			double LW = 0;
			double SW = 0;
			double V = 0;

			bool UC = false;
			bool UF = false;
			bool UPC = false;
			bool UPF = false;
			bool UW = false;
			bool ULW = false;
			bool USW = false;
			bool UV = false;

			if (dim.GetFirst(out sr) == true)
			{
				do
				{
					DimSubroomVarsDoc vs = sr.DimVars;
					DimSubroomVarsIXVIVANDoc vbmw = sr.DimVarsIXVIVAN;

					if (vbmw.GetC(out x))
					{
						C += x;
						UC = true;
					}
					if (vbmw.GetF(out x))
					{
						F += x;
						UF = true;
					}
					if (vs.GetPC(out x))
					{
						PC += x;
						UPC = true;
					}
					if (vs.GetPF(out x))
					{
						PF += x;
						UPF = true;
					}
					if (vs.GetW(out x))
					{
						W += x;
						UW = true;
					}
					if (vbmw.GetLW(out x))
					{
						LW += x;
						ULW = true;
					}
					if (vbmw.GetSW(out x))
					{
						SW += x;
						USW = true;
					}
					if (vbmw.GetV(out x))
					{
						V += x;
						UV = true;
					}
				} while (dim.GetNext(ref sr) == true);
			}

			if (UC)
				vars.PutC(C);
			else
				vars.UndefineC();
			if (UF)
				vars.PutF(F);
			else
				vars.UndefineF();
			if (UPC)
				vars.PutPC(PC);
			else
				vars.UndefinePC();
			if (UPF)
				vars.PutPF(PF);
			else
				vars.UndefinePF();
			if (UW)
				vars.PutW(W);
			else
				vars.UndefineW();
			if (ULW)
				vars.PutLW(LW);
			else
				vars.UndefineLW();
			if (USW)
				vars.PutSW(SW);
			else
				vars.UndefineSW();
			if (UV)
				vars.PutV(V);
			else
				vars.UndefineV();

			// Quantities are recalculated only after the totals are stored, so formulas that read
			// them see the new values. The UI is notified only when an exchange is attached.
			RecalculateAllQuantities(grpID);

			if (UIExchange != null)
				UIExchange.EDCommSetChanged();
		}

		#region Quick Lookup Support

		/// <summary>
		/// A non-empty act overrides the transfer item's own activity. The activity "&amp;" prices
		/// both "+" and "-" and passes both unit prices, and any other activity passes its single
		/// price with 0 as the second. Prices are rounded to the QuickLookup unit-price decimal
		/// places.
		/// </summary>
		public void GetExtendedSummaryInfo(int sumID, string act, GroupMarks groupMarks, bool initialSettlementOnly, bool excludeUpgradedItems,
									out int count, out double qty, out double amt, TransferItemDoc trItem)
		{
			string keyAct = !string.IsNullOrEmpty(act) ? act : trItem.Act;

			if (keyAct == "&")
			{
				double unitPrc1 = trItem.GetUnitPrice("+", QuickLookup.UnitPriceDecPlaces);
				double unitPrc2 = trItem.GetUnitPrice("-", QuickLookup.UnitPriceDecPlaces);

				GetExtendedSummaryInfo(sumID, groupMarks, initialSettlementOnly, excludeUpgradedItems, out count, out qty, out amt, unitPrc1, unitPrc2);
			}
			else
			{
				double unitPrc1 = trItem.GetUnitPrice(keyAct, QuickLookup.UnitPriceDecPlaces);

				GetExtendedSummaryInfo(sumID, groupMarks, initialSettlementOnly, excludeUpgradedItems, out count, out qty, out amt, unitPrc1, 0.0);
			}
		}

		/// <summary>
		/// Builds a transfer item from the summary item, then counts only items that accumulate in
		/// the initial settlement, with upgraded items included.
		/// </summary>
		public void GetExtendedSummaryInfo(int sumID, string act, GroupMarks groupMarks,
									out int count, out double qty, out double amt)
		{
			TransferItemDoc trItem = TransferItemDoc.Create();
			trItem.GetFromSum(this, sumID, null, ItemFlags.SumFill);
			GetExtendedSummaryInfo(sumID, act, groupMarks, true, false, out count, out qty, out amt, trItem);
		}

		/// <summary>
		/// Walks every line item linked to the summary item. It skips items in unmarked groups (a
		/// null groupMarks keeps all groups), items that do not accumulate, items outside the
		/// initial settlement when that flag is set, and upgraded items when excluded. count and
		/// qty add up the remaining items. amt adds the extended cost of each unit price
		/// separately, using 2 decimal places.
		/// </summary>
		public void GetExtendedSummaryInfo(int sumID, GroupMarks groupMarks, bool initialSettlementOnly, bool excludeUpgradedItems,
					out int count, out double qty, out double amt,
					double unitPrc1, double unitPrc2)
		{
			count = 0;
			qty = 0;
			amt = 0;

			QuickLookup qLookup = QuickLookup;

			int numLinLinks = qLookup.GetSumNumLinLinks(sumID);

			for (int linIndex = 0; linIndex < numLinLinks; linIndex++)
			{
				QLLinItem linItem = qLookup.GetSumNthLinLink(sumID, linIndex);
				if (groupMarks != null)
				{
					if (!groupMarks.IsMarked(linItem.GrpID))
						continue;
				}

				if (!linItem.ItemAccumulates)
					continue;

				if (initialSettlementOnly && !linItem.ItemAccumulatesInInitialSettlement)
					continue;

				// JIRA 2365: Need to ignore upgraded items only in SC, not the PM
				if (excludeUpgradedItems && qLookup.IsUpgradedItem(linItem.LinID))
						continue;

				double itemQty = linItem.Qty;
				count++;
				qty += itemQty;

				amt += (Calculate.ExtendedCost(unitPrc1, itemQty, 2) + Calculate.ExtendedCost(unitPrc2, itemQty, 2));
			}
		}

		#endregion Quick Lookup Support

		/// <summary>
		/// Extended cost of a quantity at the summary item's activity price, where "&amp;" adds the
		/// "+" and "-" activities. A null activity or a price note contributes 0. Credit items
		/// return the negated amount, and an unknown sumID gives 0.
		/// </summary>
		public double GetExtendedCost(int sumID, double qty)
		{
			SumItemDoc sumItem;

			if (!Get(sumID, out sumItem))
				return 0.0;

			string act = sumItem.Act;
			SumActivitiesDoc sumActs = sumItem.SumActivities;
			SumActivityDoc sumAct;

			double amount;

			if (act == "&")
			{
				sumActs.Get("+", out sumAct);
				double p = GetActExtendedCost(sumItem, sumAct, qty);
				sumActs.Get("-", out sumAct);
				double n = GetActExtendedCost(sumItem, sumAct, qty);
				amount = n + p;
			}
			else
			{
				sumActs.Get(act, out sumAct);
				amount = GetActExtendedCost(sumItem, sumAct, qty);
			}

			if (sumItem.IsCredit)
				amount = -amount;

			return amount;
		}

		/// <summary>
		/// Any price note blanks the price, so such items cost 0 whatever the quantity.
		/// </summary>
		private double GetActExtendedCost(SumItemDoc sumItem, SumActivityDoc sumAct, double qty)
		{
			if (sumItem.PriceNote.Length > 0)
				return 0.0;

			double unitPrc = 0;
			if (sumAct != null)
				unitPrc = SUM_GetActUnitPrice(sumAct, false);

			return Calculate.ExtendedCost(unitPrc, qty, 2);
		}

		/// <summary>
		/// Labor counterpart of GetExtendedCost, built from each activity's labor total. Credit
		/// items go through Calculate.CreditAmount instead of plain negation.
		/// </summary>
		public double GetExtendedLaborCost(int sumID, double qty)
		{
			SumItemDoc sumItem;

			if (!Get(sumID, out sumItem))
				return 0.0;

			string act = sumItem.Act;
			SumActivitiesDoc sumActs = sumItem.SumActivities;
			SumActivityDoc sumAct;

			double amount;

			if (act == "&")
			{
				sumActs.Get("+", out sumAct);
				double p = GetActExtendedLaborCost(sumItem, sumAct, qty);
				sumActs.Get("-", out sumAct);
				double n = GetActExtendedLaborCost(sumItem, sumAct, qty);
				amount = n + p;
			}
			else
			{
				sumActs.Get(act, out sumAct);
				amount = GetActExtendedLaborCost(sumItem, sumAct, qty);
			}

			if (!sumItem.IsCredit)
				return amount;
			return Calculate.CreditAmount(amount);
		}

		private static double GetActExtendedLaborCost(SumItemDoc sumItem, SumActivityDoc sumAct, double qty)
		{
			if (sumItem.PriceNote.Length > 0)
				return 0.0;

			double cost = 0;
			if (sumAct != null)
				cost = SUM_GetActLaborTotal(sumAct);

			return Calculate.ExtendedCost(cost, qty, 2);
		}

		// JIRA 1007 -- total depreciation for SUM
		public double GetTotalDeprecForSum(int sumID, GroupMarks groupMarks)
		{
			// Sums depreciation before add-ons over the linked line items in marked groups that
			// accumulate in the initial settlement. One price calculator is shared by every item.
			double deprec = 0;

			QuickLookup qLookup = QuickLookup;

			int numLinLinks = qLookup.GetSumNumLinLinks(sumID);
			ProjExtendedPriceCalculator pepc = new ProjExtendedPriceCalculator(this);

			for (int i = 0; i < numLinLinks; i++)
			{
				QLLinItem linItem = qLookup.GetSumNthLinLink(sumID, i);

				if (groupMarks != null)
				{
					if (!groupMarks.IsMarked(linItem.GrpID))
					{
						continue;
					}
				}

				if (linItem.ItemAccumulatesInInitialSettlement)
				{
					var item = TransferItemDoc.Create();
					item.GetFromLinObj(this, linItem.LinID);
					var p = new ProjExtendedPriceData();
					double n = p.GetDepreciationBeforeAddons(pepc, item, item.Act);
					deprec += n;
				}
			}

			return deprec;
		}

		#region Create Summary Item Calcs

		/// <summary>
		/// Totals extended-price data over the summary item's linked line items. A null act uses
		/// each item's own activity. Items that fail to load or to price are skipped, and each
		/// item's data is rounded before it is added, so the total is a sum of rounded figures.
		/// </summary>
		public ExtendedPriceData SUM_GetExtendedPriceData(int sumID, ProjExtendedPriceCalculator pepc, string act, GroupMarks groupMarks, bool initialSettlementOnly)
		{
			QuickLookup qLookup = QuickLookup;
			int numLinLinks = qLookup.GetSumNumLinLinks(sumID);
			var data = new ExtendedPriceData();

			for (int linIndex = 0; linIndex < numLinLinks; linIndex++)
			{
				QLLinItem linItem = qLookup.GetSumNthLinLink(sumID, linIndex);
				if (groupMarks != null)
				{
					if (!groupMarks.IsMarked(linItem.GrpID))
						continue;
				}

				if (initialSettlementOnly && !linItem.ItemAccumulatesInInitialSettlement)
					continue;

				TransferItemDoc tItem = TransferItemDoc.Create();
				if (tItem.GetFromLinObj(this, linItem.LinID) != ErrorStatus.Success)
					continue;

				var extPrcData = new ProjExtendedPriceData();

				string errMsg;
				if (extPrcData.GetFromTransferItem(pepc, tItem, act ?? tItem.Act, out errMsg))
				{
					ExtendedPriceData b = extPrcData.GetItem();
					if (b != null)
					{
						b.Round();
						data = data + b;
					}
				}
			}

			return data;
		}

		/// <summary>
		/// Same walk as SUM_GetExtendedPriceData, but it adds the full project price data of each
		/// item without the rounding step.
		/// </summary>
		public ProjExtendedPriceData SUM_GetProjExtendedPriceData(int sumID, ProjExtendedPriceCalculator pepc, string act, GroupMarks groupMarks, bool initialSettlementOnly)
		{
			QuickLookup qLookup = QuickLookup;
			int numLinLinks = qLookup.GetSumNumLinLinks(sumID);
			var data = new ProjExtendedPriceData();

			for (int linIndex = 0; linIndex < numLinLinks; linIndex++)
			{
				QLLinItem linItem = qLookup.GetSumNthLinLink(sumID, linIndex);
				if (groupMarks != null)
				{
					if (!groupMarks.IsMarked(linItem.GrpID))
						continue;
				}

				if (initialSettlementOnly && !linItem.ItemAccumulatesInInitialSettlement)
					continue;

				TransferItemDoc tItem = TransferItemDoc.Create();
				if (tItem.GetFromLinObj(this, linItem.LinID) != ErrorStatus.Success)
					continue;

				var extPrcData = new ProjExtendedPriceData();

				string errMsg;
				if (extPrcData.GetFromTransferItem(pepc, tItem, act ?? tItem.Act, out errMsg))
				{
					data = data + extPrcData;
				}
			}

			return data;
		}

		/// <summary>
		/// Deletes a summary item and then follows its activities' assemblies. For each assembly,
		/// the link from the component to this summary item is removed, and the component and the
		/// SptRef target are deleted when no longer referenced. Returns false only when sumID is
		/// not found.
		/// </summary>
		public bool SUM_DirectDel(int sumID)
		{
			SumItemDoc sum;
			if (!Get(sumID, out sum))
				return false;

			// The copy keeps the activities and assemblies available for walking after the
			// original has been removed from SumItems.
			SumItemDoc sumCopy = new SumItemDoc(sum);
			SumItems.Remove(sum);

			SumActivitiesDoc subActs = sumCopy.SumActivities;
			SumActivityDoc subAct;
			if (subActs.GetFirst(out subAct))
			{
				do
				{
					SumAssembliesDoc assemblies = subAct.SumAssemblies;
					SumAssemblyDoc assembly;
					if (assemblies.GetFirst(out assembly))
					{
						do
						{
							int cmp = assembly.CmpRef;
							// The link is removed before the reference check, so this summary
							// item's own link is not counted.
							QuickLookup.RemoveCmpSumLink(cmp, sumID);
							if (!IsCmpBeingReferenced(cmp))
							{
								CMP_DirectDel(cmp);
							}
							int spt = assembly.SptRef;
							if (!IsSptBeingReferenced(spt))
							{
								SPT_DirectDel(spt);
							}
						} while (assemblies.GetNext(ref assembly));
					}
				} while (subActs.GetNext(ref subAct));
			}

			return true;
		}
		#endregion Create Summary Item Calcs
	}
}
