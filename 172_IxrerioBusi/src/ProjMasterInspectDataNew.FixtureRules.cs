/*
 * Runs one estimate grouping through a set of inspection rules, each a separate method, and adds
 * any broken rule to the caller's violation list. Every rule follows the same pattern. It asks
 * ShouldRun whether the rule applies and, where needed, reads a grouping dimension and skips
 * undimensioned groupings. It then builds a candidate violation with SetViolation into the shared
 * TempViolation field and sums the quantities of tagged items through AccumulateItemsForTag. It
 * adds TempViolation to the list only when those sums break the rule. Where IsNotUk is false for
 * the instance product, the code swaps in the rule names and tag families used there.
 * DuplicateMinimums and RoofingACVDepreciation collect offending item ids from EstimateItemList
 * instead of comparing tag sums.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Core.Data.Estimation;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi
{
	public partial class ProjMasterInspectDataNew
	{
		// The XactNet rule numbers these rules pass to SetViolation are held by no part of the tree (the other
		// rules write theirs as literals); 0 is the number of a violation that has none.
		private const int Check_Contents = 0;
		/// <summary>
		/// Check_Diagram_Num is passed both by InspectResetInteriorTrim and by InspectSealAndPaint,
		/// so those two rules share a check number.
		/// </summary>
		private const int Check_Diagram_Num = 0;
		private const int Check_Drywall_Plaster = 0;
		private const int Check_Drywall_Wallpaper = 0;
		private const int Check_Duplicate_Minimums = 0;
		private const int Check_Ext_Lockset_And_Db = 0;
		private const int Check_Flooring = 0;
		private const int Check_Hardware_Hinges = 0;
		private const int Check_Hardware_Removal = 0;
		private const int Check_PocketDoorLockset = 0;
		private const int Check_Remove_Sink_And_Hdware = 0;
		private const int Check_Remove_Toilet_And_Seat = 0;
		private const int Check_Reset_Doors_And_Hardware = 0;
		private const int Check_Reset_Sink_And_Hw = 0;
		private const int Check_Reset_Toilet_And_Seat = 0;
		private const int Check_Roofing_ACV_Depreciation = 0;
		private const int Check_Roofing_Felt_Overlap = 0;
		private const int Check_Wall_Cover = 0;
		private const int Check_Wall_Cover2 = 0;

		#region inspectResetInteriorTrim
		/// <summary>
		/// Flags the grouping when the jamb footage or the trim footage exceeds the door-opening
		/// footage PF, or when the labor count exceeds the door-opening count PC. For example, PF
		/// 40 with jamb items of 30 and 12 gives 42, which is above 40, so a violation is added
		/// even if trim and labor are within bounds.
		/// </summary>
		private void InspectResetInteriorTrim(
			[NotNull] Dictionary<string, double> grpVars, [NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList,
			List<string> rules, [NotNull] List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			// The rule proceeds when ShouldRun returns true or when it reports flagged. The out
			// values are handed to SetViolation unchanged, so the violation carries the rule's
			// status and text.
			if (
				!ShouldRun(Inspect_Reset_Int_Trim, rules, out ruleStatus, out ruleStatusText, out flagged, out ruleFlagged) &&
				!flagged)
			{
				return;
			}

			// PF is the footage compared against jamb and trim, and PC is the count compared
			// against labor.
			var doorOpeningsLF = GetVariableValue("PF", grpVars);
			var doorOpeningsQty = GetVariableValue("PC", grpVars);

			// Both values must be dimensioned. Otherwise the method returns before SetViolation,
			// and TempViolation still holds whatever the previous rule stored there.
			if (!Dimensioned(doorOpeningsLF) || !Dimensioned(doorOpeningsQty))
			{
				return;
			}

			// TempViolation must be assigned before the comparison, because the object added below
			// is the one created here. PF is passed as the violation's value.
			TempViolation = SetViolation(grp, Inspect_Reset_Int_Trim, Check_Diagram_Num, doorOpeningsLF, string.Empty,
				ViolationEditor.LinPad, ruleStatus, ruleStatusText, flagged, ruleFlagged);

			// Each quantity adds a "+" tag and an "R" tag, so items under either tag count toward
			// the same total that is compared against PF.
			var jambQty = AccumulateItemsForTag("Insp_Reset_Int_Trim_1%+,LF", itemList) +
			              AccumulateItemsForTag("Insp_Reset_Int_Trim_2%R,LF", itemList);

			var trimQty = AccumulateItemsForTag("Insp_Reset_Int_Trim_3%+,LF", itemList) +
			              AccumulateItemsForTag("Insp_Reset_Int_Trim_4%R,LF", itemList);

			var labor = AccumulateItemsForTag("Insp_Reset_Int_Trim_5%+,LF", itemList) +
			            AccumulateItemsForTag("Insp_Reset_Int_Trim_6%R,LF", itemList);

			// Any one of the three excesses is enough; totals equal to the limits pass.
			if ((jambQty.CompareDoubles(doorOpeningsLF) > 0) || (trimQty.CompareDoubles(doorOpeningsLF) > 0) ||
			    (labor.CompareDoubles(doorOpeningsQty) > 0))
			{
				violations.Add(TempViolation);
			}
		}
		#endregion inspectResetInteriorTrim

		#region inspectRemoveSinkAndHardware
		/// <summary>
		/// Flags the grouping when items under both removal tags (sink, and faucet) have a positive
		/// total, meaning both removals are present together.
		/// </summary>
		private void InspectRemoveSinkAndHardware(
			[NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules,
			[NotNull] List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			if (
				!ShouldRun(Inspect_Remove_Sink_And_Hdware, rules, out ruleStatus, out ruleStatusText, out flagged,
					out ruleFlagged) && !flagged)
			{
				return;
			}

			// No grouping dimension is involved, so 0 is passed as the violation value.
			TempViolation = SetViolation(grp, Inspect_Remove_Sink_And_Hdware, Check_Remove_Sink_And_Hdware, 0,
				string.Empty, ViolationEditor.LinPad, ruleStatus, ruleStatusText, flagged, ruleFlagged);

			var sink = AccumulateItemsForTag("Inspect_Remove_Sink_And_Hdware_1%-,#", itemList);
			var removeFaucet = AccumulateItemsForTag("Inspect_Remove_Sink_And_Hdware_2%-,#", itemList);

			// Both sums must be above zero; one removal on its own passes.
			if ((sink.CompareDoubles(0) > 0) && (removeFaucet.CompareDoubles(0) > 0))
			{
				violations.Add(TempViolation);
			}
		}
		#endregion inspectRemoveSinkAndHardware

		#region inspectResetToiletAndSeat
		/// <summary>
		/// Flags the grouping when both the first pair of tags and the second pair have positive
		/// totals. Each pair sums an "R" tag and a "+" tag.
		/// </summary>
		private void InspectResetToiletAndSeat(
			[NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules,
			[NotNull] List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			// Reset_Toilet_And_Seat is not translated for UK, so use Refit for UK.
			var ruleName = IsNotUk(_estData.Xm8State.InstanceProduct)
				? Inspect_Reset_Toilet_And_Seat
				: Inspect_Refit_Toilet_And_Seat;
			// ShouldRun is asked about the rule name chosen above, so the status text matches the
			// UK or non-UK rule.
			if (
				!ShouldRun(ruleName, rules, out ruleStatus, out ruleStatusText, out flagged, out ruleFlagged) && !flagged)
			{
				return;
			}

			TempViolation = SetViolation(grp, ruleName, Check_Reset_Toilet_And_Seat, 0,
				string.Empty, ViolationEditor.LinPad, ruleStatus, ruleStatusText, flagged, ruleFlagged);

			double tankRL, tankLab;
			// The same IsNotUk test picks the tag family, so the tags always belong to the same
			// rule as ruleName.
			if (IsNotUk(_estData.Xm8State.InstanceProduct))
			{
				tankRL = AccumulateItemsForTag("Inspect_Reset_Toilet_And_Seat_1%R,#", itemList) +
				         AccumulateItemsForTag("Inspect_Reset_Toilet_And_Seat_2%+,#", itemList);
				tankLab = AccumulateItemsForTag("Inspect_Reset_Toilet_And_Seat_3%R,#", itemList) +
				          AccumulateItemsForTag("Inspect_Reset_Toilet_And_Seat_4%+,#", itemList);
			}
			else
			{
				// Wicket uses Refit codes for reset
				tankRL = AccumulateItemsForTag("Inspect_Refit_Toilet_And_Seat_1%R,#", itemList) +
				         AccumulateItemsForTag("Inspect_Refit_Toilet_And_Seat_2%+,#", itemList);
				tankLab = AccumulateItemsForTag("Inspect_Refit_Toilet_And_Seat_3%R,#", itemList) +
				          AccumulateItemsForTag("Inspect_Refit_Toilet_And_Seat_4%+,#", itemList);
			}


			// A positive total in only one of the two groups passes.
			if ((tankRL.CompareDoubles(0) > 0) && (tankLab.CompareDoubles(0) > 0))
			{
				violations.Add(TempViolation);
			}
		}
		#endregion inspectResetToiletAndSeat

		#region inspectRemoveToiletAndSeat
		/// <summary>
		/// Flags the grouping when the tank removal tag and the bowl removal tag both have a
		/// positive total.
		/// </summary>
		private void InspectRemoveToiletAndSeat(
			[NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules,
			[NotNull] List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			if (
				!ShouldRun(Inspect_Remove_Toilet_And_Seat, rules, out ruleStatus, out ruleStatusText, out flagged,
					out ruleFlagged) && !flagged)
			{
				return;
			}

			TempViolation = SetViolation(grp, Inspect_Remove_Toilet_And_Seat, Check_Remove_Toilet_And_Seat, 0,
				string.Empty, ViolationEditor.LinPad, ruleStatus, ruleStatusText, flagged, ruleFlagged);

			var tank = AccumulateItemsForTag("Inspect_Remove_Toilet_And_Seat_1%-,#", itemList);
			var bowl = AccumulateItemsForTag("Inspect_Remove_Toilet_And_Seat_2%-,#", itemList);

			// Both removals must be present; either one alone passes.
			if ((tank.CompareDoubles(0) > 0) && (bowl.CompareDoubles(0) > 0))
			{
				violations.Add(TempViolation);
			}
		}
		#endregion inspectRemoveToiletAndSeat

		#region inspectResetDoorsAndHardware
		/// <summary>
		/// Flags the grouping when both the remove group and the replace group have positive
		/// totals. Each group adds an "R" tag and a "+" tag from the product-specific tag family.
		/// </summary>
		private void InspectResetDoorsAndHardware(
			[NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules,
			[NotNull] List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			// Reset_Doors_And_Hw is not translated for UK, so use Refit for UK.
			var ruleName = IsNotUk(_estData.Xm8State.InstanceProduct) ? Inspect_Reset_Doors_And_Hw : Inspect_Refit_Doors_And_Hw;
			if (
				!ShouldRun(ruleName, rules, out ruleStatus, out ruleStatusText, out flagged, out ruleFlagged) && !flagged)
			{
				return;
			}

			TempViolation = SetViolation(grp, ruleName, Check_Reset_Doors_And_Hardware, 0, string.Empty,
				ViolationEditor.LinPad, ruleStatus, ruleStatusText, flagged, ruleFlagged);

			double remove, replace;
			// The tag family follows the same product test as ruleName, keeping the counted items
			// consistent with the rule being reported.
			if (IsNotUk(_estData.Xm8State.InstanceProduct))
			{
				remove = AccumulateItemsForTag("Inspect_Reset_Doors_And_Hw_1%R,#", itemList) +
				         AccumulateItemsForTag("Inspect_Reset_Doors_And_Hw_2%+,#", itemList);
				replace = AccumulateItemsForTag("Inspect_Reset_Doors_And_Hw_3%R,#", itemList) +
				          AccumulateItemsForTag("Inspect_Reset_Doors_And_Hw_4%+,#", itemList);
			}
			else
			{
				// Wicket uses Refit codes for reset
				remove = AccumulateItemsForTag("Inspect_Refit_Doors_And_Hw_1%R,#", itemList) +
				         AccumulateItemsForTag("Inspect_Refit_Doors_And_Hw_2%+,#", itemList);
				replace = AccumulateItemsForTag("Inspect_Refit_Doors_And_Hw_3%R,#", itemList) +
				          AccumulateItemsForTag("Inspect_Refit_Doors_And_Hw_4%+,#", itemList);
			}

			// Zero in either group passes the check.
			if ((remove.CompareDoubles(0) > 0) && (replace.CompareDoubles(0) > 0))
			{
				violations.Add(TempViolation);
			}
		}
		#endregion inspectResetDoorsAndHardware

		#region inspectContents
		/// <summary>
		/// Flags the grouping when the combined Contents tag quantity exceeds 1. For example, two
		/// items of quantity 1 give 2 and are flagged, while a single item of quantity 1 passes.
		/// </summary>
		private void InspectContents(
			[NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules,
			[NotNull] List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			if (!ShouldRun(Inspect_Contents, rules, out ruleStatus, out ruleStatusText, out flagged, out ruleFlagged) &&
			    !flagged)
			{
				return;
			}

			TempViolation = SetViolation(grp, Inspect_Contents, Check_Contents, 0, string.Empty, ViolationEditor.LinPad,
				ruleStatus, ruleStatusText, flagged, ruleFlagged);

			var inspectContentsTag = AccumulateItemsForTag("Inspect_Contents%+,#", itemList);

			// The threshold is 1, not 0, so exactly one unit is allowed.
			if (inspectContentsTag.CompareDoubles(1) > 0)
			{
				violations.Add(TempViolation);
			}
		}
		#endregion inspectContents
		
		#region inspectDrywallPlaster
		/// <summary>
		/// Flags the grouping when the area of items under the plaster tag exceeds the wall-cover
		/// area WC. Non-UK products use the SF tag, and UK products use the M2 tag and the Plaster
		/// rule.
		/// </summary>
		private void InspectDrywallPlaster(
			[NotNull] Dictionary<string, double> grpVars, [NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList,
			List<string> rules, [NotNull] List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			// Inspect_Drywall_Plaster is not translated for UK, so use Inspect_Plaster for UK
			var ruleName = IsNotUk(_estData.Xm8State.InstanceProduct) ? Inspect_Drywall_Plaster : Inspect_Plaster;
			if (!ShouldRun(ruleName, rules, out ruleStatus, out ruleStatusText, out flagged, out ruleFlagged) && !flagged)
			{
				return;
			}

			var wallCoverSQFT = GetVariableValue("WC", grpVars);

			// Groupings without a dimensioned WC are skipped before any violation is built.
			if (!Dimensioned(wallCoverSQFT))
			{
				return;
			}

			TempViolation = SetViolation(grp, ruleName, Check_Drywall_Plaster, wallCoverSQFT, string.Empty, ViolationEditor.LinPad,
				ruleStatus, ruleStatusText, flagged, ruleFlagged);

			// The tag follows the same product test as ruleName, so a UK grouping is measured with
			// its M2 tag.
			var tag = IsNotUk(_estData.Xm8State.InstanceProduct) ? "Inspect_Drywall_Plaster%+,SF" : "Inspect_Plaster%+,M2";
			var drywallPlasterSQFT = AccumulateItemsForTag(tag, itemList);

			// Equal areas pass. For example, WC 320 with 330 of tagged area is flagged.
			if (drywallPlasterSQFT.CompareDoubles(wallCoverSQFT) > 0)
			{
				violations.Add(TempViolation);
			}
		}
		#endregion inspectDrywallPlaster

		#region inspectExteriorLocksetAndDeadbolt

		/// <summary>
		/// Flags the grouping when both lockset tags have positive totals. These tags use "@" after
		/// the percent sign instead of "+", "-" or "R".
		/// </summary>
		private void InspectExteriorLocksetAndDeadbolt(
			[NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules,
			[NotNull] List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			if (
				!ShouldRun(Inspect_Ext_Lockset_And_Db, rules, out ruleStatus, out ruleStatusText, out flagged,
					out ruleFlagged) && !flagged)
			{
				return;
			}

			TempViolation = SetViolation(grp, Inspect_Ext_Lockset_And_Db, Check_Ext_Lockset_And_Db, 0, string.Empty,
				ViolationEditor.LinPad, ruleStatus, ruleStatusText, flagged, ruleFlagged);

			var l1 = AccumulateItemsForTag("Inspect_Ext_Lockset_And_Db_1%@,#", itemList);
			var l2 = AccumulateItemsForTag("Inspect_Ext_Lockset_And_Db_2%@,#", itemList);

			// Both must be above zero for the violation to be added.
			if ((l1.CompareDoubles(0) > 0) && (l2.CompareDoubles(0) > 0))
			{
				violations.Add(TempViolation);
			}
		}

		#endregion inspectExteriorLocksetAndDeadbolt

		#region inspectDuplicateMinimums

		/// <summary>
		/// Does not take an item list. It offers every EstimateItemList entry whose Sel is "MN" as
		/// an offending item, then lets DuplicateMinimumsExist judge the resulting violation.
		/// </summary>
		private void InspectDuplicateMinimums(
			[NotNull] GroupingDoc grp, List<string> rules, List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			if (!ShouldRun(Inspect_Duplicate_Minimums, rules, out ruleStatus, out ruleStatusText, out flagged, out ruleFlagged) &&
					!flagged)
			{
				return;
			}

			TempViolation = SetViolation(grp, Inspect_Duplicate_Minimums, Check_Duplicate_Minimums, 0, string.Empty, ViolationEditor.LinPad,
				ruleStatus, ruleStatusText, flagged, ruleFlagged);

			// Every matching id is added before the check, so DuplicateMinimumsExist sees the full
			// set of candidates on TempViolation.
			foreach (var item in EstimateItemList.Where(i => i.Sel == "MN"))
			{
				TempViolation.AddOffendingItem(item.Id);
			}

			// The violation is added only when DuplicateMinimumsExist returns true for the
			// collected items.
			if (DuplicateMinimumsExist(TempViolation))
			{
				violations.Add(TempViolation);
			}
		}

		#endregion inspectDuplicateMinimums

		#region inspectInspectRoofingACVDepreciation

		/// <summary>
		/// Collects roofing items when the coverage forms include HO-493 or HO-709TR. The rule runs
		/// only under those forms, and the violation is reported only if at least one item is
		/// collected.
		/// </summary>
		private void InspectInspectRoofingACVDepreciation(
			[NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules,
			List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			if (!ShouldRun(Inspect_Roofing_ACV_Depreciation, rules, out ruleStatus, out ruleStatusText, out flagged, out ruleFlagged) &&
					!flagged)
			{
				return;
			}

			TempViolation = SetViolation(grp, Inspect_Roofing_ACV_Depreciation, Check_Roofing_ACV_Depreciation, 0, string.Empty,
				ViolationEditor.LinPad, ruleStatus, ruleStatusText, flagged, ruleFlagged);

			//Check to see if they have ho-493 or ho-709
			var hoForms = _estData.Adm.CoverageLossInfo.Forms.CommaDelimitedList();

			// When neither form is present, no items are collected and the violation is dropped at
			// the count check below.
			if (hoForms.Contains("HO-493") || hoForms.Contains("HO-709TR"))
			{
				foreach (var itemListItem in EstimateItemList)
				{
					ItemDoc item;
					// Ids that _estData.Get cannot resolve are skipped rather than stopping the
					// loop.
					if (!_estData.Get(itemListItem.Id, out item))
					{
						continue;
					}

					//We Want to create an item transfer doc because this is the doc that controls the info at runtime for the primary side.
					var ifDoc = TransferItemDoc.Create();
					// The transfer doc is filled from the item before Recoverable, DeprecType,
					// Deprec and Age are read, so those values reflect this item.
					ifDoc.GetFromLinObj(_estData, item, null, ItemFlags.LinFill);

					// Only items whose Cat is "RFG" are considered.
					if (itemListItem.Cat == "RFG")
					{
						// Items whose Act is "-" are considered only when the estimate parameters
						// say removal is depreciated; every other action is always considered.
						if (_estData.Prm.IsDepreciateRemoval || itemListItem.Act != "-")
						{
							// Every recoverable item that reaches this point is offending,
							// whatever its depreciation.
							if (ifDoc.Recoverable)
							{
								TempViolation.AddOffendingItem(itemListItem.Id);
							}
							else
							{
								var failed = false;

								// A Percent type needs a positive Deprec and an Age type needs a
								// positive Age; any other type leaves failed false. For example,
								// Percent with Deprec 0 is offending, while Age with Age 10 is
								// not.
								switch (ifDoc.DeprecType)
								{
									case DeprecType.Percent:
										failed = ifDoc.Deprec.CompareDoubles(0) > 0;
										break;
									case DeprecType.Age:
										failed = ifDoc.Age.CompareDoubles(0) > 0;
										break;
								}
								if (!failed)
								{
									TempViolation.AddOffendingItem(itemListItem.Id);
								}
							}
						}
					}
				}
			}

			// The collected items alone decide the outcome: with no offending items the violation
			// is discarded.
			if (TempViolation.OffendingItems.Count > 0)
			{
				violations.Add(TempViolation);
			}
		}

		#endregion inspectInspectRoofingACVDepreciation

		#region inspectRoofingFeltOverlap
		/// <summary>
		/// Flags the grouping when both felt tags have positive totals on the same grouping.
		/// </summary>
		private void InspectRoofingFeltOverlap(
			[NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules,
			[NotNull] List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			if (!ShouldRun(Inspect_Roofing_Felt_Overlap, rules, out ruleStatus, out ruleStatusText, out flagged, out ruleFlagged) &&
					!flagged)
			{
				return;
			}

			TempViolation = SetViolation(grp, Inspect_Roofing_Felt_Overlap, Check_Roofing_Felt_Overlap, 0,
				string.Empty, ViolationEditor.LinPad, ruleStatus, ruleStatusText, flagged, ruleFlagged);

			var felt = AccumulateItemsForTag("Inspect_Roofing_Felt_Overlap_1%+,#", itemList);
			var feltUnderlaymg = AccumulateItemsForTag("Inspect_Roofing_Felt_Overlap_2%+,#", itemList);

			// Zero in either sum passes.
			if ((felt.CompareDoubles(0) > 0) && (feltUnderlaymg.CompareDoubles(0) > 0))
			{
				violations.Add(TempViolation);
			}
		}
		#endregion inspectRoofingFeltOverlap

		#region inspectDrywallWallpaper
		/// <summary>
		/// Flags wallpaper removal only when three conditions hold: the removal area exceeds the
		/// wall-cover area WC, and both the second and third tag totals are positive. Non-UK
		/// products use the SF tag and the Drywall rule; UK products use the M2 tag and the
		/// Wallboard rule.
		/// </summary>
		private void InspectDrywallWallpaper(
			[NotNull] Dictionary<string, double> grpVars, [NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList,
			List<string> rules, [NotNull] List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			// Drywall_Wallpaper is not translated for UK, so use Wallboard_Wallpaper for UK
			var ruleName = IsNotUk(_estData.Xm8State.InstanceProduct) ? Inspect_Drywall_Wallpaper : Inspect_Wallboard_Wallpaper;
			if (!ShouldRun(ruleName, rules, out ruleStatus, out ruleStatusText, out flagged, out ruleFlagged) && !flagged)
			{
				return;
			}

			var wallCoverSQFT = GetVariableValue("WC", grpVars);

			// Groupings with no dimensioned WC are skipped before SetViolation.
			if (!Dimensioned(wallCoverSQFT))
			{
				return;
			}

			TempViolation = SetViolation(grp, ruleName, Check_Drywall_Wallpaper, wallCoverSQFT, string.Empty,
				ViolationEditor.LinPad, ruleStatus, ruleStatusText, flagged, ruleFlagged);

			double wallpaperSQFT, removeRL, wallpaperLAB;

			// The tag family follows the same product test as ruleName.
			if (IsNotUk(_estData.Xm8State.InstanceProduct))
			{
				wallpaperSQFT = AccumulateItemsForTag("Inspect_Drywall_Wallpaper_1%-,SF", itemList);
				removeRL = AccumulateItemsForTag("Inspect_Drywall_Wallpaper_2%-,#", itemList);
				wallpaperLAB = AccumulateItemsForTag("Inspect_Drywall_Wallpaper_3%-,#", itemList);
			}
			else
			{
				wallpaperSQFT = AccumulateItemsForTag("Inspect_Wallboard_Wallpaper_1%-,M2", itemList);
				removeRL = AccumulateItemsForTag("Inspect_Wallboard_Wallpaper_2%-,#", itemList);
				wallpaperLAB = AccumulateItemsForTag("Inspect_Wallboard_Wallpaper_3%-,#", itemList);
			}

			// All three conditions must hold. For example, WC 300 with 310 removed but a third-tag
			// total of 0 passes.
			if ((wallpaperSQFT.CompareDoubles(wallCoverSQFT) > 0) && (removeRL.CompareDoubles(0) > 0) &&
			    (wallpaperLAB.CompareDoubles(0) > 0))
			{
				violations.Add(TempViolation);
			}
		}
		#endregion inspectDrywallWallpaper

		#region inspectResetSinkAndHardware
		/// <summary>
		/// Flags the grouping when both the remove and the replace totals are positive. Non-UK
		/// products add an "R" and a "+" tag on each side.
		/// </summary>
		private void InspectResetSinkAndHardware(
			[NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules,
			[NotNull] List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			// Reset_Sink_and_Hw is not translated for UK, so use Refit for UK
			var ruleName = IsNotUk(_estData.Xm8State.InstanceProduct) ? Inspect_Reset_Sink_And_Hw : Inspect_Refit_Sink_And_Hw;
			if (
				!ShouldRun(ruleName, rules, out ruleStatus, out ruleStatusText, out flagged, out ruleFlagged) && !flagged)
			{
				return;
			}

			TempViolation = SetViolation(grp, ruleName, Check_Reset_Sink_And_Hw, 0, string.Empty,
				ViolationEditor.LinPad, ruleStatus, ruleStatusText, flagged, ruleFlagged);

			double remove, replace;
			// In the UK branch, remove sums only the "_1" R tag, while replace still adds the "_3"
			// R and "_4" + tags.
			if (IsNotUk(_estData.Xm8State.InstanceProduct))
			{
				remove = AccumulateItemsForTag("Inspect_Reset_Sink_And_Hw_1%R,#", itemList) +
								 AccumulateItemsForTag("Inspect_Reset_Sink_And_Hw_2%+,#", itemList);
				replace = AccumulateItemsForTag("Inspect_Reset_Sink_And_Hw_3%R,#", itemList) +
									AccumulateItemsForTag("Inspect_Reset_Sink_And_Hw_4%+,#", itemList);
			}
			else
			{
				// Wicket uses Refit codes for reset
				remove = AccumulateItemsForTag("Inspect_Refit_Sink_And_Hw_1%R,#", itemList);
				replace = AccumulateItemsForTag("Inspect_Refit_Sink_And_Hw_3%R,#", itemList) +
									AccumulateItemsForTag("Inspect_Refit_Sink_And_Hw_4%+,#", itemList);
			}

			// A zero on either side passes.
			if ((remove.CompareDoubles(0) > 0) && (replace.CompareDoubles(0) > 0))
			{
				violations.Add(TempViolation);
			}
		}
		#endregion inspectResetSinkAndHardware

		#region inspectPocketDoorAndLockset
		/// <summary>
		/// Flags the grouping when a pocket door and a privacy lockset are both present but the
		/// hinged-door tag total is zero.
		/// </summary>
		private void InspectPocketDoorAndLockset(
			[NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules,
			[NotNull] List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			if (
				!ShouldRun(Inspect_Pocket_Door_And_Lckset, rules, out ruleStatus, out ruleStatusText, out flagged,
					out ruleFlagged) && !flagged)
			{
				return;
			}

			TempViolation = SetViolation(grp, Inspect_Pocket_Door_And_Lckset, Check_PocketDoorLockset, 0, string.Empty,
				ViolationEditor.LinPad, ruleStatus, ruleStatusText, flagged, ruleFlagged);

			var pocketDoor = AccumulateItemsForTag("Inspect_Pocket_Door_And_Lckset_1%+,#", itemList);
			var privLockSet = AccumulateItemsForTag("Inspect_Pocket_Door_And_Lckset_2%+,#", itemList);
			var hingedDoor = AccumulateItemsForTag("Inspect_Pocket_Door_And_Lckset_3%+,#", itemList);

			// The hinged-door test uses equality with zero, so any positive hinged-door quantity
			// clears the violation.
			if ((pocketDoor.CompareDoubles(0) > 0) && (privLockSet.CompareDoubles(0) > 0) &&
			    (hingedDoor.CompareDoubles(0) == 0))
			{
				violations.Add(TempViolation);
			}
		}
		#endregion inspectPocketDoorAndLockset

		#region inspectDoorHardwareHinges
		/// <summary>
		/// Flags the grouping when door hardware and hinges both have positive totals.
		/// </summary>
		private void InspectDoorHardwareHinges(
			[NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules,
			[NotNull] List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			if (
				!ShouldRun(Inspect_Door_Hardware_Hinges, rules, out ruleStatus, out ruleStatusText, out flagged,
					out ruleFlagged) && !flagged)
			{
				return;
			}

			TempViolation = SetViolation(grp, Inspect_Door_Hardware_Hinges, Check_Hardware_Hinges, 0,
				string.Empty, ViolationEditor.LinPad, ruleStatus, ruleStatusText, flagged, ruleFlagged);

			var doorHardware = AccumulateItemsForTag("Inspect_Door_Hardware_Hinges_1%+,#", itemList);
			var hinges = AccumulateItemsForTag("Inspect_Door_Hardware_Hinges_2%+,#", itemList);

			// Either sum being zero passes.
			if ((doorHardware.CompareDoubles(0) > 0) && (hinges.CompareDoubles(0) > 0))
			{
				violations.Add(TempViolation);
			}
		}
		#endregion inspectDoorHardwareHinges

		#region inspectWallCover
		/// <summary>
		/// Flags the grouping when the total of items under the wall-cover tag exceeds the WC area.
		/// The tag is the SF variant for non-UK products and the M2 variant for UK products.
		/// </summary>
		private void InspectWallCover(
			[NotNull] Dictionary<string, double> grpVars, [NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList,
			List<string> rules, [NotNull] List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			if (!ShouldRun(Inspect_Wall_Cover, rules, out ruleStatus, out ruleStatusText, out flagged, out ruleFlagged) && !flagged)
			{
				return;
			}

			var wallCoverSQFT = GetVariableValue("WC", grpVars);

			// A grouping with an undimensioned WC returns before a violation is created.
			if (!Dimensioned(wallCoverSQFT))
			{
				return;
			}

			TempViolation = SetViolation(grp, Inspect_Wall_Cover, Check_Wall_Cover, wallCoverSQFT, string.Empty,
				ViolationEditor.LinPad, ruleStatus, ruleStatusText, flagged, ruleFlagged);

			var tag = IsNotUk(_estData.Xm8State.InstanceProduct) ? "Inspect_Wall_Cover%+,SF" : "Inspect_Wall_Cover%+,M2";
			var validationItemsSQFT = AccumulateItemsForTag(tag, itemList);

			// Equal totals pass. For example, WC 250 with 260 tagged is flagged.
			if (validationItemsSQFT.CompareDoubles(wallCoverSQFT) > 0)
			{
				violations.Add(TempViolation);
			}
		}
		#endregion inspectWallCover

		#region inspectWallCover2
		/// <summary>
		/// Flags the grouping when the first tag's removal total exceeds the second tag's total.
		/// Non-UK products use the Q tags and UK products use the M2 tags.
		/// </summary>
		private void InspectWallCover2(
			[NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules,
			List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			if (
				!ShouldRun(Inspect_Wall_Cover2, rules, out ruleStatus, out ruleStatusText, out flagged, out ruleFlagged) &&
				!flagged)
			{
				return;
			}

			TempViolation = SetViolation(grp, Inspect_Wall_Cover2, Check_Wall_Cover2, 0,
				string.Empty, ViolationEditor.LinPad, ruleStatus, ruleStatusText, flagged, ruleFlagged);

			double remove, replace;
			if (IsNotUk(_estData.Xm8State.InstanceProduct))
			{
				remove = AccumulateItemsForTag("Inspect_Wall_Cover2_1%-,Q", itemList);
				replace = AccumulateItemsForTag("Inspect_Wall_Cover2_2%-,Q", itemList);
			}
			else
			{
				remove = AccumulateItemsForTag("Inspect_Wall_Cover2_1%-,M2", itemList);
				replace = AccumulateItemsForTag("Inspect_Wall_Cover2_2%-,M2", itemList);
			}

			// For example, remove 12 against replace 10 is flagged; equal totals pass.
			if (remove.CompareDoubles(replace) > 0)
			{
				violations.Add(TempViolation);
			}
		}
		#endregion inspectWallCover2

		#region inspectDoorHardwareRemoval
		/// <summary>
		/// Flags the grouping when both lock removal and privacy lock removal are present. For
		/// non-UK products, the privacy total also includes the third tag.
		/// </summary>
		private void InspectDoorHardwareRemoval(
			[NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules,
			List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			if (
				!ShouldRun(Inspect_Door_Hardware_Removal, rules, out ruleStatus, out ruleStatusText, out flagged,
					out ruleFlagged) && !flagged)
			{
				return;
			}

			TempViolation = SetViolation(grp, Inspect_Door_Hardware_Removal, Check_Hardware_Removal, 0,
				string.Empty, ViolationEditor.LinPad, ruleStatus, ruleStatusText, flagged, ruleFlagged);

			var removeLock = AccumulateItemsForTag("Inspect_Door_Hardware_Removal_1%-,#", itemList);
			var removePrivLock = AccumulateItemsForTag("Inspect_Door_Hardware_Removal_2%-,#", itemList);
			// The third tag is added only outside the UK, so a UK grouping's privacy total comes
			// from the second tag alone.
			if (IsNotUk(_estData.Xm8State.InstanceProduct))
			{
				removePrivLock += AccumulateItemsForTag("Inspect_Door_Hardware_Removal_3%-,#", itemList);
			}

			// Both totals must be above zero.
			if ((removeLock.CompareDoubles(0) > 0) && (removePrivLock.CompareDoubles(0) > 0))
			{
				violations.Add(TempViolation);
			}
		}
		#endregion inspectDoorHardwareRemoval

		#region flooring

		/// <summary>
		/// Returns the FBS sketch variable for a grouping that the sketch reports as a staircase.
		/// It returns 0 when there is no sketch, when the grouping is not a staircase, when
		/// GetAllVariables fails, or when FBS is not found.
		/// </summary>
		internal double GetFBSVariableValue([NotNull] GroupingDoc grp)
		{
			//check to see if the grouping has a sketch, staircase definition
			if (_estData.SketchDocument != null && _estData.SketchDocument.IsSketchStaircaseType(Convert.ToUInt32(grp.ID)))
			{
				//Now pull the value of the variable
				var groupingElement = new Sketch.CoreInterface.GroupingElement(grp.ID);
				// GetAllVariables fills groupingElement's Dimensions; the variables are read only
				// when it returns true.
				bool ret = _estData.SketchDocument.GetAllVariables(groupingElement);
				if (ret)
				{
					Sketch.CoreInterface.SketchVars sv = groupingElement.Dimensions.Variables;

					// FindIndexOfVar returns a negative index when FBS is absent, and that case
					// falls through to 0.
					int loc = sv.FindIndexOfVar("FBS");
					if (loc >= 0)
					{
						return sv.GetValue(loc);
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Compares carpet, pad and floor-coat quantities against the floor area. The floor area is
		/// the grouping's F value plus the staircase FBS value, and the limits differ between
		/// non-UK and UK products.
		/// </summary>
		private void InspectFlooring(
			[NotNull] Dictionary<string, double> grpVars, [NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList,
			List<string> rules, [NotNull] List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			if (!ShouldRun(Inspect_Flooring, rules, out ruleStatus, out ruleStatusText, out flagged, out ruleFlagged) &&
			    !flagged)
			{
				return;
			}

			// For a non-staircase grouping, GetFBSVariableValue adds 0, so the floor area is F
			// alone.
			var floorSQFT = GetVariableValue("F", grpVars) + GetFBSVariableValue(grp);

			// A grouping whose combined area is not dimensioned is skipped before any violation is
			// built.
			if (!Dimensioned(floorSQFT))
			{
				return;
			}

			TempViolation = SetViolation(grp, Inspect_Flooring, Check_Flooring, floorSQFT, string.Empty,
				ViolationEditor.LinPad, ruleStatus, ruleStatusText, flagged, ruleFlagged);

			double removeCarpet, replaceCarpet, padRL, removeFloorCoat;
			bool passInsp;

			if (IsNotUk(_estData.Xm8State.InstanceProduct))
			{
				removeCarpet = AccumulateItemsForTag("Inspect_Flooring_1%+,SF", itemList);
				replaceCarpet = AccumulateItemsForTag("Inspect_Flooring_2%+,SF", itemList);
				padRL = AccumulateItemsForTag("Inspect_Flooring_3%+,SF", itemList);
				removeFloorCoat = AccumulateItemsForTag("Inspect_Flooring_4%+,SF", itemList);

				// For non-UK products, carpet removal and replacement may not exceed the floor
				// area, and pad may not exceed floor * 1.15 plus Rounding. For example, floor 100
				// with pad 112 passes, since 112 is within 115 plus Rounding.
				passInsp = removeCarpet.CompareDoubles(floorSQFT) <= 0 && replaceCarpet.CompareDoubles(floorSQFT) <= 0;
				passInsp = passInsp && (padRL.CompareDoubles(floorSQFT * 1.15 + Rounding) <= 0);
				// The floor-coat limit grows with the pad quantity: the floor area plus Rounding
				// plus padRL times FifteenPercentWaste.
				passInsp = passInsp && removeFloorCoat.CompareDoubles(floorSQFT + Rounding + padRL * FifteenPercentWaste) <=
				           0;

				if (!passInsp)
				{
					violations.Add(TempViolation);
				}
			}

			else //is uk
			{
				removeCarpet = AccumulateItemsForTag("Inspect_Flooring_1%+,M2", itemList);
				replaceCarpet = AccumulateItemsForTag("Inspect_Flooring_2%+,M2", itemList);
				padRL = AccumulateItemsForTag("Inspect_Flooring_3%+,M2", itemList);
				removeFloorCoat = AccumulateItemsForTag("Inspect_Flooring_4%+,M2", itemList);

				// For UK products, the 1.15 allowance applies to carpet replacement instead of
				// pad. For example, floor 20 allows replacement up to 23 plus Rounding, while
				// removal must stay within 20.
				passInsp = removeCarpet.CompareDoubles(floorSQFT) <= 0 && replaceCarpet.CompareDoubles(floorSQFT * 1.15 + Rounding) <= 0;
				// Here pad is limited by the floor area plus Rounding plus removeFloorCoat times
				// FifteenPercentWaste, and the floor-coat quantity has no limit of its own.
				passInsp = passInsp && (padRL.CompareDoubles(removeFloorCoat * FifteenPercentWaste + floorSQFT + Rounding) <= 0);

				if (!passInsp)
				{
					violations.Add(TempViolation);
				}
			}
		}
		#endregion flooring

		#region SealAndPaint
		/// <summary>
		/// Flags the grouping when either the seal area or the paint area exceeds the wall-cover
		/// area WC. The SF tags are used for every product.
		/// </summary>
		private void InspectSealAndPaint(
			[NotNull] Dictionary<string, double> grpVars, [NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList,
			List<string> rules, [NotNull] List<Violation> violations)
		{
			bool flagged;
			string ruleStatus, ruleStatusText;
			bool ruleFlagged;

			if (
				!ShouldRun(Inspect_Seal_And_Paint, rules, out ruleStatus, out ruleStatusText, out flagged, out ruleFlagged) &&
				!flagged)
			{
				return;
			}

			var wallCoverSQFT = GetVariableValue("WC", grpVars);

			// Groupings without a dimensioned WC return before SetViolation.
			if (!Dimensioned(wallCoverSQFT))
			{
				return;
			}

			TempViolation = SetViolation(grp, Inspect_Seal_And_Paint, Check_Diagram_Num, wallCoverSQFT, string.Empty,
				ViolationEditor.LinPad, ruleStatus, ruleStatusText, flagged, ruleFlagged);

			var sealSQFT = AccumulateItemsForTag("Inspect_Seal_And_Paint_1%+,SF", itemList);
			var paintSQFT = AccumulateItemsForTag("Inspect_Seal_And_Paint_2%+,SF", itemList);

			// Either excess alone is enough. For example, WC 400 with seal 380 and paint 410 is
			// flagged because of the paint.
			if ((sealSQFT.CompareDoubles(wallCoverSQFT) > 0) || (paintSQFT.CompareDoubles(wallCoverSQFT) > 0))
			{
				violations.Add(TempViolation);
			}
		}
		#endregion sealAndPaint
	}
}
