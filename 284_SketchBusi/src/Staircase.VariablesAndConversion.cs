/*
 * Staircase room behaviour for variables, data conversion and step geometry. GetVariableDefs lists
 * the above-stair and below-stair measurement names with their units. GetVariableCandidates offers
 * either the above or the below set, depending on a view display flag. GetVariableRules registers
 * one macro per below-stair name that collects the long names of this room and its subgroups.
 * ConvertClientData uses GetConversionRules and GetConvertedDimVar to rewrite each line item's
 * Calc token by token, adjusts riser data and turns numeric material ids into codes. It also holds
 * the tread base height, the framing cache clear and the step point calculation.
 */
using System;
using System.Collections.Generic;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.Data.Res;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
	public partial class Staircase:Room
	{
		#region Methods

		#region Variable Stuff
		/// <summary>
		/// Return DefinedVariables for this room such as W, F, C, WC.
		/// </summary>
		public override VariableDefs GetVariableDefs(bool inclSubgroups, bool includeNonLineItemVariables)
		{
			// A new list is built on every call. Both branches below list the same names, except
			// that the metric branch has no square-yard SY and SYBS.
			VariableDefs defs = new VariableDefs();

			// The number passed with each unit is 2 for the area names, 3 for the volume names and
			// 1 for perimeters, heights and counts.
			if(!GetIsMetric())
			{
				defs.Add(new VariableDef("FLR_RMV", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RC.GetStr("FLOORING_MATERIALS_AREA_REMOVED") + " - " + RC.GetStr("STAIRCASE_SUM_OF_ABOVE_AND_BELOW")));
				defs.Add(new VariableDef("C", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RC.GetStr("CEILING_AREA_ABOVE_STAIRCASE")));
				defs.Add(new VariableDef("F", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RC.GetStr("FLOOR_AREA_ABOVE_STAIRCASE")));
				defs.Add(new VariableDef("SY", SKT_DIM_UNIT.SKT_DIM_YARD, 2, RC.GetStr("FLOOR_AREA_SQUARE_YARDS")));
				defs.Add(new VariableDef("SYBS", SKT_DIM_UNIT.SKT_DIM_YARD, 2, RC.GetStr("FLOOR_AREA_UNDER_STAIRCASE")));
				defs.Add(new VariableDef("PC", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RC.GetStr("PERIMETER_OF_CEILING_ABOVE_STAIRCASE")));
				defs.Add(new VariableDef("PF", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RC.GetStr("PERIMETER_OF_FLOOR_ABOVE_STAIRCASE")));
				defs.Add(new VariableDef("HH", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RC.GetStr("TALL_WALL_HEIGHT_LOWERCASE")));
				defs.Add(new VariableDef("W", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RC.GetStr("WALL_AREA_ABOVE_STAIRCASE")));
				defs.Add(new VariableDef("WC", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RC.GetStr("WALL_AND_CEILING_AREA_ABOVE_STAIRCASE")));
				defs.Add(new VariableDef("TC", SKT_DIM_UNIT.SKT_DIM_COUNT, 1, RC.GetStr("TREAD_COUNT")));
				defs.Add(new VariableDef("RC", SKT_DIM_UNIT.SKT_DIM_COUNT, 1, RC.GetStr("RISER_COUNT")));
				defs.Add(new VariableDef("V", SKT_DIM_UNIT.SKT_DIM_FOOT, 3, RC.GetStr("VOLUME_ABOVE_STAIRCASE")));
				defs.Add(new VariableDef("FWCBS", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RC.GetStr("WALL_AND_FLOOR_AND_CEILING_AREA_UNDER_STAIRCASE")));
				defs.Add(new VariableDef("WCBS", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RC.GetStr("WALL_AND_CEILING_AREA_UNDER_STAIRCASE")));
				defs.Add(new VariableDef("WBS", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RC.GetStr("WALL_AREA_UNDER_STAIRCASE")));
				defs.Add(new VariableDef("FBS", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RC.GetStr("FLOOR_AREA_UNDER_STAIRCASE")));
				defs.Add(new VariableDef("CBS", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RC.GetStr("CEILING_AREA_UNDER_STAIRCASE")));
				defs.Add(new VariableDef("PBS", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RC.GetStr("PERIMETER_OF_FLOOR_UNDER_STAIRCASE")));
				defs.Add(new VariableDef("PCBS", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RC.GetStr("PERIMETER_OF_CEILING_UNDER_STAIRCASE")));
				defs.Add(new VariableDef("VBS", SKT_DIM_UNIT.SKT_DIM_FOOT, 3, RC.GetStr("VOLUME_UNDER_STAIRCASE")));
				// LL and WW are offered only for a single simple regular stair. When several
				// stairs are selected, or the stair is not simple and regular, they are absent
				// from both unit branches.
				if(IsSimpleRegularStair(this) && !MultipleStairsSelected)
				{
					defs.Add(new VariableDef("LL", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RC.GetStr("HEIGHT")));
					defs.Add(new VariableDef("WW", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RC.GetStr("WIDTH")));
				}
			}
			else
			{
				defs.Clear();
				defs.Add(new VariableDef("FLR_RMV", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("FLOORING_MATERIALS_AREA_REMOVED") + " - " + RC.GetStr("STAIRCASE_SUM_OF_ABOVE_AND_BELOW")));
				defs.Add(new VariableDef("C", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("CEILING_AREA_ABOVE_STAIRCASE")));
				defs.Add(new VariableDef("F", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("FLOOR_AREA_ABOVE_STAIRCASE")));
				defs.Add(new VariableDef("PC", SKT_DIM_UNIT.SKT_DIM_METER, 1, RC.GetStr("PERIMETER_OF_CEILING_ABOVE_STAIRCASE")));
				defs.Add(new VariableDef("PF", SKT_DIM_UNIT.SKT_DIM_METER, 1, RC.GetStr("PERIMETER_OF_FLOOR_ABOVE_STAIRCASE")));
				defs.Add(new VariableDef("HH", SKT_DIM_UNIT.SKT_DIM_METER, 1, RC.GetStr("TALL_WALL_HEIGHT_LOWERCASE")));
				defs.Add(new VariableDef("W", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("WALL_AREA_ABOVE_STAIRCASE")));
				defs.Add(new VariableDef("WC", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("WALL_AND_CEILING_AREA_ABOVE_STAIRCASE")));
				defs.Add(new VariableDef("TC", SKT_DIM_UNIT.SKT_DIM_METER, 1, RC.GetStr("TREAD_COUNT")));
				defs.Add(new VariableDef("RC", SKT_DIM_UNIT.SKT_DIM_METER, 1, RC.GetStr("RISER_COUNT")));
				defs.Add(new VariableDef("V", SKT_DIM_UNIT.SKT_DIM_METER, 3, RC.GetStr("VOLUME_ABOVE_STAIRCASE")));
				defs.Add(new VariableDef("FWCBS", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("WALL_AND_FLOOR_AND_CEILING_AREA_UNDER_STAIRCASE")));
				defs.Add(new VariableDef("WCBS", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("WALL_AND_CEILING_AREA_UNDER_STAIRCASE")));
				defs.Add(new VariableDef("WBS", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("WALL_AREA_UNDER_STAIRCASE")));
				defs.Add(new VariableDef("FBS", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("FLOOR_AREA_UNDER_STAIRCASE")));
				defs.Add(new VariableDef("CBS", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("CEILING_AREA_UNDER_STAIRCASE")));
				defs.Add(new VariableDef("PBS", SKT_DIM_UNIT.SKT_DIM_METER, 1, RC.GetStr("PERIMETER_OF_FLOOR_UNDER_STAIRCASE")));
				defs.Add(new VariableDef("PCBS", SKT_DIM_UNIT.SKT_DIM_METER, 1, RC.GetStr("PERIMETER_OF_CEILING_UNDER_STAIRCASE")));
				defs.Add(new VariableDef("VBS", SKT_DIM_UNIT.SKT_DIM_METER, 3, RC.GetStr("VOLUME_UNDER_STAIRCASE")));
				if(IsSimpleRegularStair(this) && !MultipleStairsSelected)
				{
					defs.Add(new VariableDef("LL", SKT_DIM_UNIT.SKT_DIM_METER, 1, RC.GetStr("HEIGHT")));
					defs.Add(new VariableDef("WW", SKT_DIM_UNIT.SKT_DIM_METER, 1, RC.GetStr("WIDTH")));
				}
			}

			return defs;
		}
		/// <summary>
		/// Return variables like W, C and WC for this room that hit
		/// </summary>
		public override bool GetVariableCandidates(DisplayParams dp, PointD pt, VariableRefs variables, bool buddy, bool defaultsOnly)
		{
			// The base implementation decides whether this room is hit at all. Only then is the
			// list replaced with staircase candidates; otherwise false is returned and the list is
			// left as the base left it.
			if(base.GetVariableCandidates(dp, pt, variables, buddy, defaultsOnly))
			{
				string name = "";
				// With defaultsOnly the prefix stays empty, so candidates are plain names.
				// Otherwise the room's long-name formatting of an empty name becomes the prefix,
				// when the label is hit or the room is a subgroup.
				if(!defaultsOnly)
				{
					//within var name if hit
					if(GetLabel().IsPointIn(pt, dp) || IsSubGroup())
						name = FormatLongVarName(name);
				}

				// Clearing drops whatever the base call added, so only the above-stair or
				// below-stair set remains.
				variables.Clear();
				// Display flag 4 on the view selects the below-stair set; with it off, the
				// above-stair set is offered.
				if(!dp.view.IsDisplayFlagOn(4u))
					GetVariableCandidatesAboveStair(variables, name);
				else
					GetVariableCandidatesBelowStair(variables, name);

				return true;
			}
			return false;
		}
		/// <summary>
		/// Wall and ceiling names (WCBS, CBS, WBS) are skipped for exterior stairs. SYBS is added
		/// only in imperial units, matching GetVariableDefs.
		/// </summary>
		private void GetVariableCandidatesBelowStair(VariableRefs variables, string name)
		{
			variables.Add(CreateVariableRef(name + "FLR_RPL_BS"));
			variables.Add(CreateVariableRef(name + "FLR_RMV_BS"));
			if(!IsExterior)
				variables.Add(CreateVariableRef(name + "WCBS"));
			if(!IsExterior)
				variables.Add(CreateVariableRef(name + "CBS"));
			variables.Add(CreateVariableRef(name + "FBS"));
			if(!IsExterior)
				variables.Add(CreateVariableRef(name + "WBS"));
			variables.Add(CreateVariableRef(name + "VBS"));
			variables.Add(CreateVariableRef(name + "FWCBS"));
			variables.Add(CreateVariableRef(name + "PBS"));
			variables.Add(CreateVariableRef(name + "PCBS"));
			if(!GetIsMetric())
				variables.Add(CreateVariableRef(name + "SYBS"));
		}
		/// <summary>
		/// This set mirrors the below-stair one, plus the riser and tread counts and the combined
		/// F+WC name. The same exterior and imperial rules apply to W, C, WC and SY.
		/// </summary>
		private void GetVariableCandidatesAboveStair(VariableRefs variables, string name)
		{
			variables.Add(CreateVariableRef(name + "FLR_RPL"));
			variables.Add(CreateVariableRef(name + "FLR_RMV"));
			variables.Add(CreateVariableRef(name + "RC"));
			variables.Add(CreateVariableRef(name + "TC"));
			if(!IsExterior)
				variables.Add(CreateVariableRef(name + "WC"));
			if(!IsExterior)
				variables.Add(CreateVariableRef(name + "C"));
			variables.Add(CreateVariableRef(name + "F"));
			if(!IsExterior)
				variables.Add(CreateVariableRef(name + "W"));
			variables.Add(CreateVariableRef(name + "V"));
			variables.Add(CreateVariableRef(name + "F+WC"));
			variables.Add(CreateVariableRef(name + "PF"));
			variables.Add(CreateVariableRef(name + "PC"));
			if(!GetIsMetric())
				variables.Add(CreateVariableRef(name + "SY"));
		}
		/// <summary>
		/// Set up variable conversions
		/// </summary>
		public override void GetVariableRules(ExpressionEvaluator evaluator)
		{
			// Base rules are registered first; the below-stair macros are then created on the same
			// evaluator.
			base.GetVariableRules(evaluator);

			BSMacroCreator(evaluator, "FLR_RPL_BS");
			BSMacroCreator(evaluator, "FLR_RMV_BS");
			BSMacroCreator(evaluator, "WCBS");
			BSMacroCreator(evaluator, "FBS");
			BSMacroCreator(evaluator, "SYBS");
			BSMacroCreator(evaluator, "CBS");
			BSMacroCreator(evaluator, "PBS");
			BSMacroCreator(evaluator, "PCBS");
			BSMacroCreator(evaluator, "VBS");
			BSMacroCreator(evaluator, "SFBS");
			BSMacroCreator(evaluator, "M2BS");
			BSMacroCreator(evaluator, "FWCBS");
		}
		/// <summary>
		/// Collects this room's subgroups and then appends the room itself, so the room's own long
		/// name is added last. For example, with one subgroup, macro "FBS" receives the subgroup's
		/// long FBS name followed by this room's long FBS name.
		/// </summary>
		private void BSMacroCreator(ExpressionEvaluator evaluator, string var)
		{
			Groups groups = new Groups();
			GetSubGroups(groups);

			groups.Add(this);

			Macro longMac = evaluator.CreateMacro(var);
			foreach(Room room in groups)
			{
				longMac.AddVariable(room.FormatLongVarName(var));
			}
		}
		/// <summary>
		/// vars[0] names the macro and the remaining entries are its members; empty entries are
		/// skipped. With fewer than two entries nothing is created.
		/// </summary>
		private void MacroCreator(ExpressionEvaluator evaluator, params string[] vars)
		{
			if(vars.Length < 2)
				return;

			// For each room in the group list, a macro named by that room's long form of vars[0]
			// collects that room's long forms of the members.
			Macro shortMac;
			Groups groups = new Groups();
			GetSubGroups(groups);
			groups.Add(this);

			foreach(Room room in groups)
			{
				shortMac = evaluator.CreateMacro(room.FormatLongVarName(vars[0]));
				for(int i = 1; i < vars.Length; i++)
				{
					if(vars[i].Length > 0)
						shortMac.AddVariable(room.FormatLongVarName(vars[i]));
				}
			}

			//Main macro uses master variable list variables
			shortMac = evaluator.CreateMacro(vars[0]);
			// The main macro uses the plain names. For example, ("F", "F", "FBS") gives macro "F"
			// with members "F" and "FBS".
			for(int i = 1; i < vars.Length; i++)
			{
				if(vars[i].Length > 0)
					shortMac.AddVariable(vars[i]);
			}
		}
		/// <summary>
		/// Set up conversion rules for variables
		/// </summary>
		void GetConversionRules(ExpressionEvaluator evaluator)
		{
			// Unlike BSMacroCreator, this starts from the room's group (GetGroup) and that group's
			// subgroups, with the group itself last.
			Groups groups = new Groups();

			//Get Sub-groups
			Group group = GetGroup();
			group.GetSubGroups(groups);
			groups.Add(group);

			// Both the current names and the older AS-suffixed names get rules. Qualified forms of
			// either are therefore expanded into long names before tokenizing in
			// ConvertClientData.
			MakeConversionRule(groups, evaluator, "F");
			MakeConversionRule(groups, evaluator, "W");
			MakeConversionRule(groups, evaluator, "C");
			MakeConversionRule(groups, evaluator, "WC");
			MakeConversionRule(groups, evaluator, "F+WC");
			MakeConversionRule(groups, evaluator, "PC");
			MakeConversionRule(groups, evaluator, "PF");
			MakeConversionRule(groups, evaluator, "SY");
			MakeConversionRule(groups, evaluator, "V");
			MakeConversionRule(groups, evaluator, "FLR_RPL");
			MakeConversionRule(groups, evaluator, "FLR_RMV");
			MakeConversionRule(groups, evaluator, "FAS");
			MakeConversionRule(groups, evaluator, "WAS");
			MakeConversionRule(groups, evaluator, "CAS");
			MakeConversionRule(groups, evaluator, "WCAS");
			MakeConversionRule(groups, evaluator, "FWCAS");
			MakeConversionRule(groups, evaluator, "PCAS");
			MakeConversionRule(groups, evaluator, "PAS");
			MakeConversionRule(groups, evaluator, "SYAS");
			MakeConversionRule(groups, evaluator, "VAS");
			MakeConversionRule(groups, evaluator, "FLR_RPL_AS");
			MakeConversionRule(groups, evaluator, "FLR_RMV_AS");
		}
		/// <summary>
		/// The first pass maps the plain name to every group's long name. The second maps each
		/// group's short qualified name to that group's long name only.
		/// </summary>
		static void MakeConversionRule(Groups groups, ExpressionEvaluator evaluator, string variable)
		{
			Macro shortMac = evaluator.CreateMacro(variable);
			foreach(Group subGroup in groups)
			{
				shortMac.AddVariable(subGroup.FormatLongVarName(variable));
			}

			foreach(Group subGroup in groups)
			{
				shortMac = evaluator.CreateMacro(subGroup.FormatShortVarName(variable));
				shortMac.AddVariable(subGroup.FormatLongVarName(variable));
			}
		}
		/// <summary>
		/// Known AS-suffixed names are renamed to their above-stair equivalents and nothing more.
		/// Any other name is expanded through a temporary evaluator that pairs each base name with
		/// its below-stair counterpart.
		/// </summary>
		string GetConvertedDimVar(string objName, string oldVar)
		{
			string newVar = oldVar;
			bool useMainVar = false;

			switch(oldVar)
			{
				// "FWCAS" maps to the combined "F+WC" name, and a qualified "X.FWCAS" keeps its
				// object qualifier like the other names.
				case "FWCAS":
					newVar = "F+WC";
					break;
				case "CAS":
					newVar = "C";
					break;
				case "FAS":
					newVar = "F";
					break;
				case "PCAS":
					newVar = "PC";
					break;
				case "PAS":
					newVar = "PF";
					break;
				case "WAS":
					newVar = "W";
					break;
				case "WCAS":
					newVar = "WC";
					break;
				case "FLR_RPL_AS":
					newVar = "FLR_RPL";
					break;
				case "FLR_RMV_AS":
					newVar = "FLR_RMV";
					break;
				case "SYAS":
					newVar = "SY";
					break;
				default:
					useMainVar = true;
					break;
			}

			// A qualifier is kept in front of the result: objName "MAIN" with "FAS" gives
			// "MAIN.F". An empty objName leaves the bare name.
			if(objName.Length > 0)
				newVar = objName + "." + newVar;

			// Names outside the table reach this branch, for example a bare "F". The macros below
			// map "F" to "F" plus "FBS", so the converted calc covers both levels. The rules are
			// rebuilt on every such call.
			if(useMainVar)
			{
				ExpressionEvaluator macEval = new ExpressionEvaluator();
				MacroCreator(macEval, "FLR_RPL", "FLR_RPL", "FLR_RPL_BS");
				MacroCreator(macEval, "FLR_RMV", "FLR_RMV", "FLR_RMV_BS");
				MacroCreator(macEval, "WC", "WC", "WCBS");
				MacroCreator(macEval, "F", "F", "FBS");
				MacroCreator(macEval, "C", "C", "CBS");
				MacroCreator(macEval, "PF", "PF", "PBS");
				MacroCreator(macEval, "PC", "PC", "PCBS");
				MacroCreator(macEval, "V", "V", "VBS");
				MacroCreator(macEval, "SF", "SF", "SFBS");
				MacroCreator(macEval, "M2", "M2", "M2BS");
				MacroCreator(macEval, "F+WC", "F+WC", "FWCBS");

				newVar = macEval.Expand(newVar);
			}

			return newVar;
		}
		/// <summary>
		/// Return True if conversion success otherwise return False
		/// </summary>
		public override bool ConvertClientData()
		{
			// Staircase conversion runs only after the base room conversion succeeds. A failure
			// there is passed straight back.
			if(!base.ConvertClientData())
				return false;

			var doc = Document;
			// Riser and calc rewriting happen only for documents converted from version 123. The
			// material-code conversion further down also runs for lower versions.
			if(doc.ConvertedVersion == 123)
			{
				//converting from old kind of riser count to most recent - we use one higher than displayed
				if(_riserCount != 0)
				{
					// Angled treads gain one riser. Otherwise, only when a stair is connected
					// below, one riser's share of the rise is removed: _totalRise 100 with
					// _riserCount 4 becomes 75.
					if(_angledTreads)
						_riserCount++;
					else if(GetConnectedStairBelow() != null)
						_totalRise -= (_totalRise / (_riserCount));
				}

				List<ISketchTransferItemDoc> items = new List<ISketchTransferItemDoc>();
				IHost service = doc.Host;
				bool isSubGroup = IsSubGroup();
				// Line items are fetched for this room's group. The host's modification flag stays
				// set while each rewritten calc is pushed back, and is cleared after the loop.
				service.GetLinItems(GetGroup().GrpID, items, false);
				service.ItemModificationInProgress = true;

				ExpressionEvaluator removeBracketsEval = new ExpressionEvaluator();
				ExpressionEvaluator convertPeriodsEval = new ExpressionEvaluator();
				GetConversionRules(convertPeriodsEval);
				foreach(ISketchTransferItemDoc item in items)
				{
					// The calc is upper-cased so names match the rule names. Conversion rules are
					// then expanded before tokenizing.
					string calc = item.Calc.ToUpper();
					calc = convertPeriodsEval.Expand(calc);

					string result = "";
					Tokenizer tokenizer = new Tokenizer(calc);
					Tokenizer.TOKEN token = tokenizer.GetNext();
					while(token != Tokenizer.TOKEN.TK_END)
					{
						string tokenStr = tokenizer.TokenAsStr;
						if(token == Tokenizer.TOKEN.TK_IDENTIFIER)
						{
							//If we hit a period translate variable
							int pos = tokenStr.IndexOf('.');
							// Only identifiers with text before a dot are treated as qualified.
							// Identifiers without a dot, or starting with one, are converted as
							// bare names.
							if(pos > 0)
							{
								string objName = tokenStr.Substring(0, pos);
								// Qualified names are converted only when the qualifier is this
								// room's Code, or "MAIN" for a room that is not a subgroup. Names
								// qualified with other rooms pass through unchanged.
								if(objName.Equals(Code) || (isSubGroup == false && objName.Equals("MAIN")))
								{
									string oldVar = tokenStr.Substring(pos + 1, tokenStr.Length - pos - 1);
									tokenStr = GetConvertedDimVar(objName, oldVar);
								}
							}
							else
							{
								tokenStr = GetConvertedDimVar("", tokenStr);
							}
						}
						// Tokens that are not identifiers are appended verbatim, so the calc is
						// rebuilt by concatenating tokens in order.
						result += tokenStr;
						token = tokenizer.GetNext();
					}

					// The rebuilt text is passed through Simplify of a fresh evaluator with no
					// rules of its own. It is then stored on the item and sent to the host.
					result = removeBracketsEval.Simplify(result);
					item.Calc = result;
					service.ModifyLineItemCalc(item);
				}
				service.ItemModificationInProgress = false;
			}

			//Convert from numeric to string if neccessary
			if(doc.ConvertedVersion <= 123)
			{
				// Older files stored these material fields as numeric ids. Any field that parses
				// as an int is replaced by the full code for that id; non-numeric values, already
				// codes, stay unchanged.
				int mat;
				if(int.TryParse(RoughStringers, out mat))
					RoughStringers = FramingMaterial.GetFullCode((FRAME_MATERIAL_ID)mat);
				if(int.TryParse(Risers, out mat))
					Risers = FramingMaterial.GetFullCode((FRAME_MATERIAL_ID)mat);
				if(int.TryParse(Treads, out mat))
					Treads = FramingMaterial.GetFullCode((FRAME_MATERIAL_ID)mat);
				if(int.TryParse(FinishedTreads, out mat))
					FinishedTreads = FramingMaterial.GetFullCode((FRAME_MATERIAL_ID)mat);
				if(int.TryParse(StartingStep, out mat))
					StartingStep = FramingMaterial.GetFullCode((FRAME_MATERIAL_ID)mat);
				if(int.TryParse(SkirtWall, out mat))
					SkirtWall = FramingMaterial.GetFullCode((FRAME_MATERIAL_ID)mat);
				if(int.TryParse(SkirtOpen, out mat))
					SkirtOpen = FramingMaterial.GetFullCode((FRAME_MATERIAL_ID)mat);
			}

			return true;
		}
		public override void ConvertFromPrevLoss()
		{
			base.ConvertFromPrevLoss();
			// After the base conversion, the framing construction type is reset to None.
			_staircaseConstruction = StaircaseFramingConstructionType.None;
		}
		protected override bool IsValidCeilingType(object boxedEnum)
		{
			// The slanted stair ceiling is accepted in addition to every type the base accepts;
			// other types keep the base result.
			bool retPass = base.IsValidCeilingType(boxedEnum);
			if((CeilingTypeID)boxedEnum == CeilingTypeID.STAIR_SLANTED)
				retPass = true;
			return retPass;
		}
		#endregion

		/// <summary>
		///	OUT: Absolute base ceiling height, including the tread base height offset
		/// </summary>
		public override double AbsoluteCeilingHeight => _baseCeilingHeight + _treadBaseHeight;

		/// <summary>
		/// Only the field is assigned. AbsoluteCeilingHeight adds it directly, so the reported
		/// ceiling height moves by the same amount.
		/// </summary>
		public void SetTreadBaseHeightDontAdjust(double height)
		{
			_treadBaseHeight = height;
		}

		#region Framing
		/// <summary>
		/// Stair framing caching.. clear cache
		/// </summary>
		public void ClearFramingCache()
		{
			// Removes the render list entries identified by 5, so cached stair framing is rebuilt
			// on the next render.
			RenderList.Clear(5L);
		}
		/// <summary>
		/// start must hold at least two points. start[0] is the first step at the level's floor
		/// elevation plus FloorLevelOffset; start[1] is that point moved along the perpendicular of
		/// the stair orientation.
		/// </summary>
		public void GetStepPoints(PointD[] start, out PointD interval)
		{
			PointD prevPt;
			PointD nextPt;
			GetStartAndEndPoints(GetRoomPolygon(false, false, !_hasArcedWall), _angledTreads, out prevPt, out nextPt);
			prevPt = prevPt.SetZ(GetLevel().FloorElev + FloorLevelOffset);

			// The perpendicular is the orientation rotated 90 degrees in the XY plane and scaled
			// by a fixed 4572.
			PointD perp = _orientation.RotateXY90() * 4572d;

			start[0] = prevPt;
			start[1] = prevPt + perp;
			// Each step advances along the orientation by TreadWidth minus TreadOverhang and rises
			// by RiserHeight. For example, tread 280 with overhang 25 advances 255 per step.
			interval = (_orientation * (TreadWidth - TreadOverhang));
			interval = interval.SetZ(RiserHeight);
		}
		#endregion
		#endregion
	}
}
