/*
 * Builds a report Section that compares one supplement's previous and current payment tracker
 * values in four columns: description, previous, current and net change. GenerateSection sets up a
 * few template tokens for lines, headings, text and numbers. It then keeps moving them, changing
 * their value and adding a Copy to the section, while a running currentRow tracks the vertical
 * position. Added, removed and modified item groups come first, each with a sub-total, followed by
 * an ACV total, two further item groups from AddLittleSection, the non-ACV changes and an optional
 * net change row. AddLittleSection edits the caller's template tokens and currentRow, so whatever
 * it leaves on them carries into later rows.
 */
using System;
using System.Collections.Generic;
using Core.Rpt.Data;
using System.Drawing;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.Rpt.DataParse
{
	// Generates Supplement Details for Payment Tracker
	public class PTPrintSuppDetails
	{
		/// <summary>
		/// Column geometry shared by both methods; these are not constants, because GenerateSection
		/// rescales them in place on every call, so their values depend on earlier calls.
		/// </summary>
		static float SEC_WIDTH = 9.25f; // Width of base section
		static float BEFORE_LEFT = 5.25f; // Before value column left
		static float AFTER_LEFT = 6.5f; // After value column left
		static float CHANGE_LEFT = 7.75f; // Change value column left

		/// <summary>
		/// Thickness of the border lines; the sub-total and total rules start from this and are
		/// scaled down each time one is drawn.
		/// </summary>
		private const float LINE_WIDTH = 0.01f;
		/// <summary>
		/// Rule thickness used by AddLittleSection, which sets it as an absolute value rather than
		/// scaling from the current one.
		/// </summary>
		private const float SM_LINE_WIDTH = 0.0075f;
		/// <summary>
		/// Gap kept between columns and between blocks of rows.
		/// </summary>
		private const float SPACING = 0.1f;

		/// <summary>
		/// Returns a section sized to its content. A supplementNumber below 1 leaves the number out
		/// of the final label, isUnpaid leaves out the final net change row, and isTorsarix only
		/// swaps the settlement factor label.
		/// </summary>
		public static Section GenerateSection(PTDiffs diffs, int supplementNumber, float baseSecLeft, float baseSecWidth, bool isUnpaid,bool isTorsarix)
		{
			// Scale the columns
			float scaleFactor = baseSecWidth / SEC_WIDTH;
			// Each call scales from the width the previous call left, not from 9.25: a first call
			// with 18.5 gives factor 2 and BEFORE_LEFT 10.5, and a later call with 9.25 gives
			// factor 0.5 and brings it back to 5.25.
			PTPrintSuppDetails.SEC_WIDTH = baseSecWidth;
			PTPrintSuppDetails.BEFORE_LEFT *= scaleFactor;
			PTPrintSuppDetails.AFTER_LEFT *= scaleFactor;
			PTPrintSuppDetails.CHANGE_LEFT *= scaleFactor;

			// The leading space separates the number from the label text it is later inserted
			// into; zero or negative numbers give an empty suffix.
			string supplementText = " " + supplementNumber.ToString();
			if (supplementNumber < 1)
				supplementText = "";

			Section suppDetailSection = new Section();
			suppDetailSection.Width = SEC_WIDTH;
			suppDetailSection.Left = baseSecLeft;
			suppDetailSection.Name = "SUPP_DETAILS";
			suppDetailSection.DataPath = "CUSTOM";
			suppDetailSection.Width = SEC_WIDTH;

			// Horizontal Line Decorator
			LineToken horizLine = new LineToken();
			horizLine.Name = "HORIZ_LINE";
			horizLine.Width = SEC_WIDTH;
			horizLine.LineHeight = LINE_WIDTH;
			horizLine.Height = LINE_WIDTH;
			// Top border. Every token is added as a Copy, so the template can keep being moved and
			// edited without changing tokens already placed.
			suppDetailSection.Add(horizLine.Copy());

			// Vertical Line Decorator			
			LineToken vertLine = (LineToken)horizLine.Copy();
			// Copied from the horizontal template so it inherits LineHeight and Height, then
			// turned vertical and made one line thick.
			vertLine.Name = "VERT_LINE";
			vertLine.Direction = LineDirection.Vertical;
			vertLine.Width = LINE_WIDTH;
			vertLine.FillSection = true;
			suppDetailSection.Add(vertLine.Copy());

			// -----
			// Right decorator
			vertLine.Left = SEC_WIDTH - LINE_WIDTH;
			// The first copy sits at the template's starting Left as the left border, and later
			// copies reuse the template with new Left values for the right border and the dividers
			// at the previous and net change columns; no divider is drawn at AFTER_LEFT.
			suppDetailSection.Add(vertLine.Copy());
			// Left Before Section
			vertLine.Left = BEFORE_LEFT;
			// Add to section
			suppDetailSection.Add(vertLine.Copy());
			// Left Change Section
			vertLine.Left = CHANGE_LEFT;
			// Add to section
			suppDetailSection.Add(vertLine.Copy());

			// Column Headings
			TextToken headerTok = new TextToken();
			headerTok.Name = "HEADER_TOKEN";
			headerTok.Font = FontCache.GetFont("Times New Roman", 8f, FontStyle.Bold);
			// The description heading spans from the left edge up to the previous-value column.
			headerTok.Width = BEFORE_LEFT;
			// Headings sit 0.05 below the template's starting Top.
			headerTok.Top += .05f;
			headerTok.Alignment = TextAlign.Left;
			headerTok.CurrentValue = RS.PTD_DESC;
			suppDetailSection.Add(headerTok.Copy());

			headerTok.CurrentValue = RS.PTD_PREV;
			headerTok.Left = BEFORE_LEFT;
			// Previous and current headings keep a fixed 1.25 width, which is the unscaled column
			// spacing (6.5 - 5.25), even after scaling.
			headerTok.Width = 1.25f;
			suppDetailSection.Add(headerTok.Copy());

			headerTok.CurrentValue = RS.PTD_CURR;
			headerTok.Left = AFTER_LEFT;
			headerTok.Width = 1.25f;
			suppDetailSection.Add(headerTok.Copy());

			headerTok.CurrentValue = RS.PTD_NET_CHG;
			headerTok.Left = CHANGE_LEFT;
			// The net change heading takes the width left to the right edge, e.g. 9.25 - 7.75 =
			// 1.5 unscaled.
			headerTok.Width = SEC_WIDTH - CHANGE_LEFT;
			suppDetailSection.Add(headerTok.Copy());

			// Rule under the headings; horizLine keeps this Top until later code moves it.
			horizLine.Top += .16f;
			suppDetailSection.Add(horizLine.Copy());

			// Track current row
			float currentRow = .3f;

			// Generic TextToken for diff description lines
			headerTok.Top=currentRow;
			// headerTok is reused from here on as the right-aligned group heading for item types,
			// starting with the added label; the label is switched at the end of each loop pass.
			headerTok.Left = .5f;
			headerTok.Width = BEFORE_LEFT - .5f;
			headerTok.Alignment = TextAlign.Right;
			headerTok.CurrentValue = RS.PTD_ADD;

			// Num Tok to display the ACV values
			NumericToken numTok = new NumericToken();
			numTok.Name = "NUM_TOK";
			numTok.DataPath = "CUSTOM";
			numTok.Font = FontCache.GetFont("Times New Roman", 8f);
			numTok.CurrencySymbol = true;
			numTok.DecimalPlaces = 2;
			// Each value cell fits between two column starts less a gap, e.g. 6.5 - 5.25 - 0.1 =
			// 1.15 unscaled, and all three value columns reuse this width.
			numTok.Width = AFTER_LEFT - BEFORE_LEFT - SPACING;
			numTok.Left = BEFORE_LEFT;
			numTok.Height = .1725f;
			numTok.Alignment = TextAlign.Center;
			numTok.UseCommas = true;
			// Create a bold version
			NumericToken boldNumTok = (NumericToken)numTok.Copy();
			// Made after numTok is configured, so the bold version shares every setting except the
			// font; it is used for totals.
			boldNumTok.Font = FontCache.GetFont("Times New Roman", 8f, FontStyle.Bold);

			// Create tokens for the item description
			TextToken itemTok = new TextToken();
			itemTok.Font = FontCache.GetFont("Times New Roman", 8f);
			itemTok.Left = .75f;
			// Description cells run from 0.75 to just short of the previous column, e.g. 5.25 -
			// 0.75 - 0.1 = 4.4 unscaled.
			itemTok.Width = BEFORE_LEFT - itemTok.Left - SPACING;
			itemTok.Height = .1725f;

			int itemCount = diffs.ItemCount;

			// ACV Summary Heading
			TextToken sectionHeading = new TextToken();
			sectionHeading.Font = FontCache.GetFont("Times New Roman", 10f, FontStyle.Bold);
			sectionHeading.Width = 5;
			sectionHeading.Left = SPACING;
			sectionHeading.Top = currentRow;
			sectionHeading.CurrentValue = RS.PTD_ACV_CHG;
			suppDetailSection.Add(sectionHeading.Copy());
			// currentRow moves past the heading plus a gap, and every later row is placed relative
			// to it.
			currentRow += SPACING + sectionHeading.Height;			

			// Go through the diffs to create the diff section
			PTDiffType currItemType = PTDiffType.Added;
			// totalBoxNeeded records whether any item group was printed and controls the ACV
			// total; summaryBoxNeeded is set for each group and cleared after that group's
			// sub-total.
			bool totalBoxNeeded = false;
			bool summaryBoxNeeded = false;
			// Three passes in the order added, removed, modified. The full item list is scanned in
			// each pass, and currItemType and headerTok's label are advanced at the end of the
			// pass.
			for (int type = 0; type < 3; ++type)
			{
				// Stays true until the first item of this type is found, so the group heading is
				// emitted once per type and only when the type has items.
				bool itemOfTypeExists = true;
				for (int item = 0; item < itemCount; ++item)
				{
					PTDiffItemInfo diffItem = diffs[item];
					if (diffItem.Type == currItemType)
					{
						if (itemOfTypeExists)
						{
							itemOfTypeExists = false;
							summaryBoxNeeded = true;

							// Add Heading tok
							headerTok.Top = currentRow;
							suppDetailSection.Add(headerTok.Copy());
							currentRow += (float)headerTok.Height;
						}

						itemTok.Top = currentRow;
						// ex: 5. ENGINE, 3.8 L, V6, VIN: 8 OR 9
						itemTok.CurrentValue = String.Format("{0}. {1}", diffItem.LinNum, diffItem.Desc);
						suppDetailSection.Add(itemTok.Copy());

						// Add Before Value
						numTok.Left = BEFORE_LEFT;
						numTok.Top = currentRow;
						// Amounts are written with the invariant culture so the decimal separator
						// is always a period, whatever the thread culture.
						numTok.CurrentValue = diffItem.OldACVAmount.ToString(System.Globalization.CultureInfo.InvariantCulture);
						suppDetailSection.Add(numTok.Copy());

						// Add After Value
						numTok.Left = AFTER_LEFT;
						numTok.CurrentValue = diffItem.NewACVAmount.ToString(System.Globalization.CultureInfo.InvariantCulture);
						suppDetailSection.Add(numTok.Copy());

						// Add Change Value
						numTok.Left = CHANGE_LEFT;
						// Change is new minus old, e.g. 100 before and 150 after shows 50.
						numTok.CurrentValue = (diffItem.NewACVAmount - diffItem.OldACVAmount).ToString(System.Globalization.CultureInfo.InvariantCulture);
						suppDetailSection.Add(numTok.Copy());

						currentRow += (float)numTok.Height;
					}
				}


				// Add Section sub-total
				if (summaryBoxNeeded)
				{
					totalBoxNeeded = true;
					summaryBoxNeeded = false;
					// Horizontal line to mark Section sub-total
					horizLine.LineHeight *= .75f;
					// LineHeight is multiplied by 0.75 each time a sub-total or total rule is
					// drawn, so rules get thinner in order: 0.01 becomes 0.0075, then 0.005625.
					horizLine.Height = horizLine.LineHeight;
					// The rule starts at the group heading's left (0.5) and runs to the right
					// edge.
					horizLine.Left = headerTok.Left;
					horizLine.Width = SEC_WIDTH - horizLine.Left;
					horizLine.Top = currentRow + LINE_WIDTH;
					suppDetailSection.Add(horizLine.Copy());
					currentRow += horizLine.Height + .03f;

					// Total
					headerTok.CurrentValue = RS.PTD_SUB;
					headerTok.Top = currentRow;
					suppDetailSection.Add(headerTok.Copy());

					// Add Change Value
					numTok.Left = CHANGE_LEFT;
					numTok.Top = currentRow;
					// The sub-total is taken from the totals on diffs rather than summed from the
					// rows printed, and the removed total is shown negated.
					if (currItemType == PTDiffType.Added)
						numTok.CurrentValue = diffs.TotalItemsAddedACV.ToString(System.Globalization.CultureInfo.InvariantCulture);
					else if (currItemType == PTDiffType.Removed)
						numTok.CurrentValue = (-1 * diffs.TotalItemsRemovedACV).ToString(System.Globalization.CultureInfo.InvariantCulture);
					else
						numTok.CurrentValue = diffs.TotalItemsModifiedACV.ToString(System.Globalization.CultureInfo.InvariantCulture);
					suppDetailSection.Add(numTok.Copy());
					currentRow += SPACING + numTok.Height;
				}


				// Prepares the next pass; after the third pass nothing changes, so headerTok keeps
				// the modified label.
				if (type == 0)
				{
					headerTok.CurrentValue = RS.PTD_DEL;
					currItemType = PTDiffType.Removed;
				}
				else if (type == 1)
				{
					headerTok.CurrentValue = RS.PTD_CHG;
					currItemType = PTDiffType.Modified;
				}
			}

			// Add Section total

			if (totalBoxNeeded)
			{
				// Horizontal line to mark Section total
				horizLine.LineHeight *= .75f;
				// This rule is thinner again, because LineHeight keeps scaling from whatever the
				// last sub-total left.
				horizLine.Height = horizLine.LineHeight;
				horizLine.Left = sectionHeading.Left;
				horizLine.Width = SEC_WIDTH - horizLine.Left;
				horizLine.Top = currentRow;
				suppDetailSection.Add(horizLine.Copy());
				currentRow += horizLine.Height + .03f;

				// Section ACV Total
				sectionHeading.CurrentValue = RS.PTD_TOT;		
				sectionHeading.Top = currentRow;
				suppDetailSection.Add(sectionHeading.Copy());

				// Add Change Value
				boldNumTok.Left = CHANGE_LEFT;
				boldNumTok.Top = currentRow;
				// ACV total is added plus modified minus removed, e.g. 200 + 50 - 80 = 170, which
				// matches the negated removed sub-total.
				boldNumTok.CurrentValue = (diffs.TotalItemsAddedACV + diffs.TotalItemsModifiedACV - diffs.TotalItemsRemovedACV).ToString(System.Globalization.CultureInfo.InvariantCulture);
				suppDetailSection.Add(boldNumTok.Copy());
				currentRow += SPACING + boldNumTok.Height;
			}

			// Add Deleted Payment Section
			AddLittleSection(sectionHeading, suppDetailSection, itemTok, numTok, boldNumTok, horizLine, ref currentRow, PTDiffType.DeletedRCBpaid, RS.PTD_DEF_PAY_DEL, diffs, -diffs.DeletedRCBPaid);

			// Add Direct Replacement
			AddLittleSection(sectionHeading, suppDetailSection, itemTok, numTok, boldNumTok, horizLine, ref currentRow, PTDiffType.DirectReplacement, RS.PTD_DIRECT_REPLACEMENT, diffs, diffs.TotalDirectReplacementACV);			

			// Add Other Changes heading
			sectionHeading.Font = FontCache.GetFont("Times New Roman", 10f, FontStyle.Bold);
			// AddLittleSection may have changed sectionHeading, so font, width and left are set
			// again before reuse.
			sectionHeading.Width = 5;
			sectionHeading.Left = SPACING;
			sectionHeading.Top = currentRow;
			sectionHeading.CurrentValue = RS.PTD_OTHER_CHG;
			// Only the text and Top are set here. The heading is added later and only if some
			// other change row is printed, but its row space is reserved now either way.
			currentRow += sectionHeading.Height;

			// Collects the net effect of the rows below: the permit and fee change counts as
			// positive and every other entry counts as negative.
			double otherChanges = 0;			

			summaryBoxNeeded = false;

			// Permit and fee charges
			double nonACVChange = diffs.NewPermitAndFees - diffs.OldPermitAndFees;
			// The comparison with zero decides only whether the row is printed; the change is
			// added to otherChanges either way.
			if (Core.Sys.SysMath.CompareDoubles(nonACVChange, 0) != 0)
			{
				summaryBoxNeeded = true;				

				itemTok.Top = currentRow;
				itemTok.CurrentValue = RS.PTD_PERM_FEE;
				suppDetailSection.Add(itemTok.Copy());

				// Add Before Value
				numTok.Top = currentRow;
				numTok.Left = BEFORE_LEFT;
				numTok.CurrentValue = diffs.OldPermitAndFees.ToString(System.Globalization.CultureInfo.InvariantCulture);
				suppDetailSection.Add(numTok.Copy());

				// Add After Value
				numTok.Left = AFTER_LEFT;
				numTok.CurrentValue = diffs.NewPermitAndFees.ToString(System.Globalization.CultureInfo.InvariantCulture);
				suppDetailSection.Add(numTok.Copy());

				// Add Change Value
				numTok.Left = CHANGE_LEFT;
				numTok.CurrentValue = (nonACVChange).ToString(System.Globalization.CultureInfo.InvariantCulture);
				suppDetailSection.Add(numTok.Copy());

				currentRow += numTok.Height;
			}
			otherChanges += nonACVChange;

			// Settlement Factor
			nonACVChange = diffs.NewSettlementFactor - diffs.OldSettlementFactor;
			if (Core.Sys.SysMath.CompareDoubles(nonACVChange, 0) != 0)
			{
				summaryBoxNeeded = true;				

				itemTok.Top = currentRow;
				// isTorsarix changes only the label; the figures are the same.
				itemTok.CurrentValue = isTorsarix ? RS.SOL_RPS : RS.PTD_SETTLEMENT_FACTOR;
				suppDetailSection.Add(itemTok.Copy());

				// Add Before Value
				numTok.Top = currentRow;
				numTok.Left = BEFORE_LEFT;
				numTok.CurrentValue = diffs.OldSettlementFactor.ToString(System.Globalization.CultureInfo.InvariantCulture);
				suppDetailSection.Add(numTok.Copy());

				// Add After Value
				numTok.Left = AFTER_LEFT;
				numTok.CurrentValue = diffs.NewSettlementFactor.ToString(System.Globalization.CultureInfo.InvariantCulture);
				suppDetailSection.Add(numTok.Copy());

				// Add Change Value
				numTok.Left = CHANGE_LEFT;
				// Settlement factor, deductible, lump salvage and both payment rows show the
				// negated difference, matching their subtraction from otherChanges; e.g. a
				// deductible going from 500 to 1000 shows -500.
				numTok.CurrentValue = (-nonACVChange).ToString(System.Globalization.CultureInfo.InvariantCulture);
				suppDetailSection.Add(numTok.Copy());

				currentRow += numTok.Height;
			}
			otherChanges -= nonACVChange;

			// Deductible
			nonACVChange = diffs.NewDeduct - diffs.OldDeduct;
			if (Core.Sys.SysMath.CompareDoubles(nonACVChange, 0) != 0)
			{
				summaryBoxNeeded = true;

				itemTok.Top = currentRow;
				itemTok.CurrentValue = RS.PTD_D;
				suppDetailSection.Add(itemTok.Copy());

				// Add Before Value
				numTok.Top = currentRow;
				numTok.Left = BEFORE_LEFT;
				numTok.CurrentValue = diffs.OldDeduct.ToString(System.Globalization.CultureInfo.InvariantCulture);
				suppDetailSection.Add(numTok.Copy());

				// Add After Value
				numTok.Left = AFTER_LEFT;
				numTok.CurrentValue = diffs.NewDeduct.ToString(System.Globalization.CultureInfo.InvariantCulture);
				suppDetailSection.Add(numTok.Copy());

				// Add Change Value
				numTok.Left = CHANGE_LEFT;
				numTok.CurrentValue = (-nonACVChange).ToString(System.Globalization.CultureInfo.InvariantCulture);
				suppDetailSection.Add(numTok.Copy());

				currentRow += numTok.Height;
			}
			otherChanges -= nonACVChange;

			// Lump Sum Salvage
			nonACVChange = diffs.NewLumpSalvage - diffs.OldLumpSalvage;
			if (Core.Sys.SysMath.CompareDoubles(nonACVChange, 0) != 0)
			{
				summaryBoxNeeded = true;				

				itemTok.Top = currentRow;
				itemTok.CurrentValue = RS.PTD_LUMP_SAL;
				suppDetailSection.Add(itemTok.Copy());

				// Add Before Value
				numTok.Top = currentRow;
				numTok.Left = BEFORE_LEFT;
				numTok.CurrentValue = diffs.OldLumpSalvage.ToString(System.Globalization.CultureInfo.InvariantCulture);
				suppDetailSection.Add(numTok.Copy());

				// Add After Value
				numTok.Left = AFTER_LEFT;
				numTok.CurrentValue = diffs.NewLumpSalvage.ToString(System.Globalization.CultureInfo.InvariantCulture);
				suppDetailSection.Add(numTok.Copy());

				// Add Change Value
				numTok.Left = CHANGE_LEFT;
				numTok.CurrentValue = (-nonACVChange).ToString(System.Globalization.CultureInfo.InvariantCulture);
				suppDetailSection.Add(numTok.Copy());

				currentRow += numTok.Height;
			}
			otherChanges -= nonACVChange;

			// Advanced payments made
			if (Core.Sys.SysMath.CompareDoubles(diffs.AdvancedPaymentsMade, 0) != 0)
			{
				summaryBoxNeeded = true;				

				itemTok.Top = currentRow;
				itemTok.CurrentValue = RS.PTD_ADV_PAY_MADE;
				suppDetailSection.Add(itemTok.Copy());

				// Add Before Value
				numTok.Top = currentRow;
				numTok.Left = BEFORE_LEFT;
				// Payment rows have no previous amount, so the previous column shows zero and the
				// current column shows the amount paid.
				numTok.CurrentValue = "0";
				suppDetailSection.Add(numTok.Copy());

				// Add After Value
				numTok.Left = AFTER_LEFT;
				numTok.CurrentValue = diffs.AdvancedPaymentsMade.ToString(System.Globalization.CultureInfo.InvariantCulture);
				suppDetailSection.Add(numTok.Copy());

				// Add Change Value
				numTok.Left = CHANGE_LEFT;
				// The negative change is built by putting a minus sign in front of the text.
				numTok.CurrentValue = "-" + diffs.AdvancedPaymentsMade.ToString(System.Globalization.CultureInfo.InvariantCulture);
				suppDetailSection.Add(numTok.Copy());

				currentRow += numTok.Height;
			}
			// Subtracted even when the row was skipped as zero.
			otherChanges -= diffs.AdvancedPaymentsMade;

			// ACV payments made
			nonACVChange = diffs.ACVPaymentsMade;
			if (Core.Sys.SysMath.CompareDoubles(nonACVChange, 0) != 0)
			{
				summaryBoxNeeded = true;				

				itemTok.Top = currentRow;
				itemTok.CurrentValue = RS.PTD_ACV_PAY_MADE;
				suppDetailSection.Add(itemTok.Copy());

				// Add Before Value
				numTok.Top = currentRow;
				numTok.Left = BEFORE_LEFT;
				numTok.CurrentValue = "0";
				suppDetailSection.Add(numTok.Copy());

				// Add After Value
				numTok.Left = AFTER_LEFT;
				numTok.CurrentValue = nonACVChange.ToString(System.Globalization.CultureInfo.InvariantCulture);
				suppDetailSection.Add(numTok.Copy());

				// Add Change Value
				numTok.Left = CHANGE_LEFT;
				numTok.CurrentValue = (-nonACVChange).ToString(System.Globalization.CultureInfo.InvariantCulture);
				suppDetailSection.Add(numTok.Copy());

				currentRow += numTok.Height;
			}
			otherChanges -= nonACVChange;

			// Add Section Sub-Total heading and value onto section
			horizLine.LineHeight *= .75f;
			// This rule is drawn whether or not any other change row was printed.
			horizLine.Height = horizLine.LineHeight;
			horizLine.Left = sectionHeading.Left;
			horizLine.Width = SEC_WIDTH - horizLine.Left;
			horizLine.Top = currentRow;
			suppDetailSection.Add(horizLine.Copy());
			currentRow += LINE_WIDTH + horizLine.Height;

			// Add Sub-Total lines if required
			if (summaryBoxNeeded)
			{
				// Added with the Top set before the rows, so the heading lands above them.
				suppDetailSection.Add(sectionHeading.Copy());

				// Horizontal line to mark Section total
				horizLine.LineHeight *= .75f;
				horizLine.Height = horizLine.LineHeight;
				horizLine.Left = sectionHeading.Left;
				horizLine.Width = SEC_WIDTH - horizLine.Left;
				horizLine.Top = currentRow;
				suppDetailSection.Add(horizLine.Copy());
				currentRow += LINE_WIDTH + horizLine.Height;

				// Section ACV Total
				sectionHeading.CurrentValue = RS.PTD_TOT;
				sectionHeading.Top = currentRow;
				suppDetailSection.Add(sectionHeading.Copy());

				// Add Change Value
				boldNumTok.Left = CHANGE_LEFT;
				boldNumTok.Top = currentRow;
				// otherChanges is printed as a plain invariant string, without the rounding used
				// for the net change row.
				boldNumTok.CurrentValue = otherChanges.ToString(System.Globalization.CultureInfo.InvariantCulture);
				suppDetailSection.Add(boldNumTok.Copy());
				currentRow += SPACING + boldNumTok.Height;
			}

			// Add Total New Payment Change if supplement is paid
			if (!isUnpaid)
			{
				currentRow += .03f;
				// supplementText puts the supplement number into the label, e.g. " 2" for
				// supplement 2.
				sectionHeading.CurrentValue = RS.PTD_NET_CHG_SUP_ACV_PMT(supplementText);
				sectionHeading.Left = SPACING;
				sectionHeading.Top = currentRow;
				suppDetailSection.Add(sectionHeading.Copy());

				// Add Change Value
				boldNumTok.Left = CHANGE_LEFT;
				boldNumTok.Top = currentRow;
				// Uses the TotalACV on diffs rounded to two places, not a sum of the totals above.
				boldNumTok.CurrentValue = SysMath.Round(diffs.TotalACV,2).ToString(System.Globalization.CultureInfo.InvariantCulture);
				suppDetailSection.Add(boldNumTok.Copy());				
			}
			
			// Height is measured from the children added so far, before the bottom border is
			// added.
			suppDetailSection.Height = Section.TotalHeight(suppDetailSection.Children);

			// Horizontal Line Decorator
			horizLine.LineHeight = LINE_WIDTH;
			// LineHeight goes back to the full border thickness after the repeated 0.75 scaling.
			horizLine.Height = horizLine.LineHeight;
			horizLine.Left = 0;
			horizLine.Width = SEC_WIDTH - horizLine.Left;
			// Placed at Height minus its own thickness so the bottom border sits inside the
			// measured height.
			horizLine.Top = suppDetailSection.Height - horizLine.Height;
			suppDetailSection.Add(horizLine.Copy());

			return suppDetailSection;
		}

		/// <summary>
		/// Emits the items matching diffType under headingName, then a rule and a bold total, and
		/// adds nothing if no item matches. It edits the caller's tokens in place, moves the
		/// caller's currentRow through ref, and prints total exactly as given, so the caller
		/// negates the deleted amount before passing it.
		/// </summary>
		private static void AddLittleSection(TextToken headingToken, Section section, TextToken itemTok, NumericToken numTok, NumericToken boldNumTok, LineToken horizLine, ref float currentRow, PTDiffType diffType, string headingName, PTDiffs diffs, double total)
		{
			// headingToken is the caller's sectionHeading, so these settings and the final PTD_TOT
			// text are still on it after return.
			headingToken.Font = FontCache.GetFont("Times New Roman", 10f, FontStyle.Bold);
			headingToken.Width = 5;
			headingToken.Left = SPACING;
			headingToken.Top = currentRow;
			headingToken.CurrentValue = headingName;

			bool firstFound = true;
			bool foundItems = false;
			for (int i = 0; i < diffs.ItemCount; ++i)
			{
				PTDiffItemInfo diffItem = diffs[i];
				if (diffItem.Type == diffType)
				{
					if (firstFound)
					{
						foundItems = true;
						firstFound = false;

						// Add Heading Token
						headingToken.Top = currentRow;
						section.Add(headingToken.Copy());
						currentRow += (float)headingToken.Height;
					}

					// Item rows here use a dash between number and description, where the ACV
					// groups use a period.
					itemTok.Top = currentRow;
					// ex: 5 - ENGINE, 3.8 L, V6, VIN: 8 OR 9
					itemTok.CurrentValue = String.Format("{0} - {1}", diffItem.LinNum, diffItem.Desc);
					section.Add(itemTok.Copy());

					// Add Before Value
					numTok.Left = BEFORE_LEFT;
					numTok.Top = currentRow;
					numTok.CurrentValue = diffItem.OldACVAmount.ToString(System.Globalization.CultureInfo.InvariantCulture);
					section.Add(numTok.Copy());

					// Add After Value
					numTok.Left = AFTER_LEFT;
					numTok.CurrentValue = diffItem.NewACVAmount.ToString(System.Globalization.CultureInfo.InvariantCulture);
					section.Add(numTok.Copy());

					// Add Change Value
					numTok.Left = CHANGE_LEFT;
					numTok.CurrentValue = (diffItem.NewACVAmount - diffItem.OldACVAmount).ToString(System.Globalization.CultureInfo.InvariantCulture);
					section.Add(numTok.Copy());
					currentRow += numTok.Height;
				}
			}


			// Add Section sub-total
			if (foundItems)
			{
				// Horizontal line to mark Section sub-total
				horizLine.LineHeight = SM_LINE_WIDTH;
				// Rule thickness is set to SM_LINE_WIDTH, so after this call the caller's later
				// 0.75 scaling of horizLine starts again from 0.0075.
				horizLine.Height = horizLine.LineHeight;
				horizLine.Left = headingToken.Left;
				horizLine.Width = SEC_WIDTH - horizLine.Left;
				horizLine.Top = currentRow;
				section.Add(horizLine.Copy());
				currentRow += horizLine.Height + .03f;

				// Total
				headingToken.CurrentValue = RS.PTD_TOT;
				headingToken.Top = currentRow;
				section.Add(headingToken.Copy());

				// Add Change Value
				boldNumTok.Left = CHANGE_LEFT;
				boldNumTok.Top = currentRow;
				// Shows the caller's figure, which is not computed from the rows printed above.
				boldNumTok.CurrentValue = total.ToString(System.Globalization.CultureInfo.InvariantCulture);
				section.Add(boldNumTok.Copy());
				currentRow += SPACING + boldNumTok.Height;
			}			
		}
	}
}
