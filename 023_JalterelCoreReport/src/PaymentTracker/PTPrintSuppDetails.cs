/*
 * Builds the report section that compares previous and current ACV figures in a bordered
 * four-column table of description, previous, current and net change. GenerateSection draws the
 * grid and headings, prints the Added, Removed and Modified item groups with subtotals and a
 * total, and calls AddLittleSection for the DeletedRCBpaid and DirectReplacement groups. It then
 * lists the other changes (permit fees, settlement factor, deductible, salvage and payments made)
 * with their own total, and, when not unpaid, the net change line. Each row comes from moving one
 * shared template token down a running currentRow offset and adding a Copy of it. The column
 * positions live in static fields that every call rescales and that persist between calls.
 */
using System;
using System.Globalization;
using Jalterel.Core.Project.PaymentTracker;
using Jalterel.Core.Project.Report;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Calculations;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;

namespace Jalterel.Core.Report.PaymentTracker
{
	public class PTPrintSuppDetails
	{
		#region class constants

		/// <summary>
		/// Thickness of the border and grid lines; it is also reused as a small vertical gap after
		/// rules.
		/// </summary>
		private const float LINE_WIDTH = .01f;

		/// <summary>
		/// Fixed rule thickness for AddLittleSection totals, unlike the progressively thinned rules
		/// in GenerateSection.
		/// </summary>
		private const float SM_LINE_WIDTH = .0075f;

		private const float SPACING	= .10f;

		/// <summary>
		/// Not const: GenerateSection overwrites it with the requested width, and the next call
		/// computes its scale ratio against this stored value.
		/// </summary>
		private static float SEC_WIDTH = 9.25f;

		/// <summary>
		/// Left edges of the previous, current and net change columns for a 9.25 wide section; each
		/// call rescales them in place.
		/// </summary>
		private static float BEFORE_LEFT = 5.25f;

		private static float AFTER_LEFT	= 6.50f;

		private static float CHANGE_LEFT = 7.75f;

		#endregion

		#region Static Methods

		/// <summary>
		/// Returns a Section whose Height is measured from all its tokens. A supplementNumber below
		/// 1 drops the number from the final label, isUnpaid suppresses that final line, and
		/// isTorsarix only changes the settlement factor label.
		/// </summary>
		public static Section GenerateSection(PTDiffs diffs, int supplementNumber, float baseSecLeft, float baseSecWidth, bool isUnpaid, bool isTorsarix, OrientationData orientation)
		{
			// Adjust formatting if we are a wide sketch
			float ratio = baseSecWidth / SEC_WIDTH;
			// Scaling is relative to the previous call's width: from 9.25 to 18.5 gives ratio 2
			// and moves BEFORE_LEFT from 5.25 to 10.5, and a later call back at 9.25 gives ratio
			// .5 and returns it to 5.25.
			SEC_WIDTH = baseSecWidth;
			BEFORE_LEFT *= ratio;
			AFTER_LEFT *= ratio;
			CHANGE_LEFT *= ratio;
			
			// Declare our variables
			string suppNum = " " + supplementNumber;

			// For 3 the label suffix is " 3"; for 0 or a negative number it is empty, so the label
			// shows no number.
			if (supplementNumber < 1)
				suppNum = "";
			
			int numItems = diffs.ItemCount;

			Section workingSec = new Section(orientation);
			workingSec.Width = SEC_WIDTH;
			workingSec.Left = baseSecLeft;
			workingSec.Name = "SUPP_DETAILS";
			workingSec.DataPath = "CUSTOM";
			workingSec.Width = SEC_WIDTH;
			
			LineToken hLine	= new LineToken(orientation);
			hLine.Name = "HORIZ_LINE";
			hLine.Width = SEC_WIDTH;
			hLine.LineHeight = LINE_WIDTH;
			hLine.Height = LINE_WIDTH;
			// Top border; hLine stays the template for every later horizontal rule, and its Top,
			// Left, Width and LineHeight are changed in place as the layout proceeds.
			workingSec.Add((LineToken)hLine.Copy());

			// Copied from hLine, so it starts at the same Left; FillSection stretches it over the
			// whole section height.
			LineToken vLine = (LineToken) hLine.Copy();
			vLine.Name		= "VERT_LINE";
			vLine.Direction	= LineDirection.Vertical;
			vLine.Width		= LINE_WIDTH;
			vLine.FillSection = true;
			workingSec.Add((LineToken)vLine.Copy());
			
			// Create column seperaters
			vLine.Left = SEC_WIDTH - LINE_WIDTH;
			workingSec.Add((LineToken)vLine.Copy());
			vLine.Left = BEFORE_LEFT;
			workingSec.Add((LineToken)vLine.Copy());
			vLine.Left = CHANGE_LEFT;
			workingSec.Add((LineToken)vLine.Copy());
			
			TextToken headToken	= new TextToken(orientation);
			headToken.Name = "HEADER_TOKEN";
			headToken.Font = FontCache.GetFont("Times New Roman", 8f, FontStyle.Bold);
			headToken.Width		= BEFORE_LEFT;
			headToken.Top		= headToken.Top + .05f;
			headToken.Alignment = TextAlign.Left;

			// Create column headings
			headToken.CurrentValue = RS.PTD_DESC;
			workingSec.Add((TextToken)headToken.Copy());
			
			headToken.CurrentValue = RS.PTD_PREV;
			headToken.Left = BEFORE_LEFT;
			// The fixed 1.25 width equals the default gap between column starts (6.50 - 5.25), so
			// it does not follow the rescaled positions.
			headToken.Width = 1.25f;
			workingSec.Add((TextToken)headToken.Copy());
			
			headToken.CurrentValue = RS.PTD_CURR;
			headToken.Left = AFTER_LEFT;
			headToken.Width = 1.25f;
			workingSec.Add((TextToken)headToken.Copy());
			
			headToken.CurrentValue = RS.PTD_NET_CHG;
			headToken.Left = CHANGE_LEFT;
			headToken.Width = SEC_WIDTH - CHANGE_LEFT;
			workingSec.Add((TextToken)headToken.Copy());
			
			// Rule .16 below the top border, under the column headings.
			hLine.Top		= hLine.Top + .16f;
			workingSec.Add((LineToken)hLine.Copy());

			// Create data tokens that are used later
			float currentRow = .30f;
			// headToken now becomes the right-aligned group heading template; it is added only
			// when a group has at least one matching item.
			headToken.Top	= currentRow;
			headToken.Left = .50f;
			headToken.Width = BEFORE_LEFT - .50f;
			headToken.Alignment = TextAlign.Right;
			headToken.CurrentValue = RS.PTD_ADD;

			NumericToken numToken = new NumericToken(orientation);
			numToken.Name = "NUM_TOK";
			numToken.DataPath = "CUSTOM";
			numToken.Font = FontCache.GetFont("Times New Roman", 8f);
			numToken.CurrencySymbol = true;
			numToken.DecimalPlaces = 2;
			// Width leaves SPACING before the next column: 6.50 - 5.25 - .10 = 1.15 at default
			// width.
			numToken.Width = AFTER_LEFT - BEFORE_LEFT - SPACING;
			numToken.Left = BEFORE_LEFT;
			numToken.Height = .1725f;
			numToken.Alignment = TextAlign.Center;
			numToken.UseCommas = true;

			// Copied after the numeric settings so the bold total token shares them and differs
			// only in font.
			NumericToken boldNumToken	= (NumericToken) numToken.Copy();
			boldNumToken.Font = FontCache.GetFont("Times New Roman", 8f, FontStyle.Bold);
			
			TextToken itemToken	= new TextToken(orientation);
			itemToken.Font = FontCache.GetFont("Times New Roman", 8f);
			itemToken.Left = .75f;
			// At default width this is 5.25 - .75 - .10 = 4.40, so descriptions stop SPACING short
			// of the previous column.
			itemToken.Width = BEFORE_LEFT - itemToken.Left - SPACING;
			itemToken.Height	= .1725f;
			
			// Add the header
			TextToken tmpTok = new TextToken(orientation);
			tmpTok.Font = FontCache.GetFont("Times New Roman", 10f, FontStyle.Bold);
			tmpTok.Width	= 5f;
			tmpTok.Left		= SPACING;
			tmpTok.Top		= currentRow;
			tmpTok.CurrentValue = RS.PTD_ACV_CHG;
			workingSec.Add((TextToken)tmpTok.Copy());
			// Rows below the title start one title height plus SPACING lower.
			currentRow = currentRow + SPACING + tmpTok.Height;

			// Initialize for the PR loop
			PTDiffType diffType = PTDiffType.Added;
			// Set once any of the three groups prints, and gates the overall total.
			bool firstTotalRow = false;
			bool addHeader = false;
			
			// Create loop to go 3 times to print sections
			for (int currentSec = 0; currentSec < 3; currentSec++)
			{
				bool firstRow = true;
				// Every pass scans the whole item list and keeps only items of the current type,
				// so items print grouped by type in list order.
				for (int k = 0; k < numItems; k++)
				{
					// If this is of the current type
					PTDiffItemInfo itemInfo = diffs[k];
					if (itemInfo.Type == diffType)
					{
						// Add header if necessary
						if (firstRow)
						{
							firstRow = false;
							addHeader = true;
							headToken.Top = currentRow;
							workingSec.Add((TextToken)headToken.Copy());
							currentRow = currentRow + headToken.Height;
						}
						
						// First column - Desc
						itemToken.Top = currentRow;
						// LinNum 3 and "Roof" give the label "3. Roof".
						itemToken.CurrentValue = itemInfo.LinNum + ". " + itemInfo.Desc;
						workingSec.Add((TextToken)itemToken.Copy());

						// Second column - previous ACV Amount
						numToken.Left = BEFORE_LEFT;
						numToken.Top = currentRow;
						// Invariant formatting keeps a '.' decimal separator whatever the current
						// culture is.
						numToken.CurrentValue = itemInfo.OldACVAmount.ToString(NumberFormatInfo.InvariantInfo);
						workingSec.Add((NumericToken)numToken.Copy());
						
						// Third column - current ACV Amount
						numToken.Left = AFTER_LEFT;
						numToken.CurrentValue = itemInfo.NewACVAmount.ToString(NumberFormatInfo.InvariantInfo);
						workingSec.Add((NumericToken)numToken.Copy());
						
						// Fourth column - difference
						numToken.Left = CHANGE_LEFT;
						// Old 120 and new 150 show a change of 30; a decrease shows a negative
						// value.
						numToken.CurrentValue = (itemInfo.NewACVAmount - itemInfo.OldACVAmount).ToString(NumberFormatInfo.InvariantInfo);
						workingSec.Add((NumericToken)numToken.Copy());
						
						// Update variables
						currentRow = currentRow + numToken.Height;
					}
				}

				// Add sub total information if necessary
				if (addHeader)
				{
					firstTotalRow = true;
					addHeader = false;
					// The multiplier compounds on each use, so the first subtotal rule is .0075
					// thick, the next .005625, and so on.
					hLine.LineHeight = hLine.LineHeight * .75f;
					hLine.Height = hLine.LineHeight;
					hLine.Left = headToken.Left;
					hLine.Width = SEC_WIDTH - hLine.Left;
					hLine.Top = currentRow + LINE_WIDTH;
					workingSec.Add((LineToken)hLine.Copy());
					currentRow = currentRow + hLine.Height + .03f;
					
					headToken.Top = currentRow;
					headToken.CurrentValue = RS.PTD_SUB;
					workingSec.Add((TextToken)headToken.Copy());
					
					numToken.Left = CHANGE_LEFT;
					numToken.Top = currentRow;
					// Added and Modified subtotals show the totals as they are, while the Removed
					// subtotal shows the negated total.
					if (diffType == PTDiffType.Added)
					{
						numToken.CurrentValue = diffs.TotalItemsAddedACV.ToString(NumberFormatInfo.InvariantInfo);
					}
					else if (diffType == PTDiffType.Removed)
					{
						numToken.CurrentValue = ((-1.00) * diffs.TotalItemsRemovedACV).ToString(NumberFormatInfo.InvariantInfo);
					}
					else
					{
						numToken.CurrentValue = diffs.TotalItemsModifiedACV.ToString(NumberFormatInfo.InvariantInfo);
					}
					workingSec.Add((NumericToken)numToken.Copy());
					currentRow = currentRow + SPACING + numToken.Height;
				}
				// After the third pass diffType stays Modified; nothing reads it afterwards.
				if (currentSec == 0)
				{
					headToken.CurrentValue = RS.PTD_DEL;
					diffType = PTDiffType.Removed;
				}
				else if (currentSec == 1)
				{
					headToken.CurrentValue = RS.PTD_CHG;
					diffType = PTDiffType.Modified;
				}
			}
			
			//	Add the Total for the Section
			if (firstTotalRow)
			{
				hLine.LineHeight = hLine.LineHeight * .75f;
				hLine.Height = hLine.LineHeight;
				hLine.Left = tmpTok.Left;
				hLine.Width = SEC_WIDTH - hLine.Left;
				hLine.Top = currentRow;
				workingSec.Add((LineToken)hLine.Copy());
				currentRow = currentRow + hLine.Height + .03f;
				
				tmpTok.CurrentValue = RS.PTD_TOT;
				tmpTok.Top = currentRow;
				workingSec.Add((TextToken)tmpTok.Copy());
				
				boldNumToken.Left = CHANGE_LEFT;
				boldNumToken.Top = currentRow;
				// This matches the subtotals: added 100, removed 40 and modified 10 show subtotals
				// 100, -40 and 10 and a total of 70.
				boldNumToken.CurrentValue = (diffs.TotalItemsAddedACV + diffs.TotalItemsModifiedACV - diffs.TotalItemsRemovedACV)
					.ToString(NumberFormatInfo.InvariantInfo);
				
				workingSec.Add((NumericToken)boldNumToken.Copy());
				currentRow = currentRow + SPACING + boldNumToken.Height;
			}

			// Generate Line Items deleted from the Payment
			AddLittleSection(tmpTok, workingSec, itemToken, numToken, boldNumToken, hLine, ref currentRow, 
				PTDiffType.DeletedRCBpaid, RS.PTD_DEF_PAY_DEL, diffs, -diffs.DeletedRCBPaid);

			// Generate Line Items - Direct Replacements
			AddLittleSection(tmpTok, workingSec, itemToken, numToken, boldNumToken, hLine, ref currentRow,
			PTDiffType.DirectReplacement, RS.PTD_DIRECT_REPLACEMENT, diffs, diffs.TotalDirectReplacementACV);

			// OTHER CHANGES Heading
			tmpTok.Font = FontCache.GetFont("Times New Roman", 10f, FontStyle.Bold);
			// tmpTok is reset because AddLittleSection may have left it holding the PTD_TOT text.
			tmpTok.Width = 5f;
			tmpTok.Left = SPACING;
			tmpTok.Top	= currentRow;
			tmpTok.CurrentValue = RS.PTD_OTHER_CHG;
			// This heading's row is reserved now, but the token is added only after the rows, and
			// only if at least one row printed.
			currentRow = currentRow + tmpTok.Height;

			double otherChg = 0.00;
			// firstTotalRow is reused to mean that at least one other-change row printed.
			firstTotalRow = false;

			//	Generate Permit Fees
			double chgAmt = diffs.NewPermitAndFees - diffs.OldPermitAndFees;
			// A row appears only when SysMath.CompareDoubles reports the change as different from
			// zero.
			if (SysMath.CompareDoubles(chgAmt, 0.00) != 0)
			{
				firstTotalRow = true;
				itemToken.Top		= currentRow;
				itemToken.CurrentValue = RS.PTD_PERM_FEE;
				workingSec.Add((TextToken)itemToken.Copy());
				
				numToken.Top		= currentRow;
				numToken.Left		= BEFORE_LEFT;
				numToken.CurrentValue = diffs.OldPermitAndFees.ToString(NumberFormatInfo.InvariantInfo);
				workingSec.Add((NumericToken)numToken.Copy());
				
				numToken.Left		= AFTER_LEFT;
				numToken.CurrentValue = diffs.NewPermitAndFees.ToString(NumberFormatInfo.InvariantInfo);
				workingSec.Add((NumericToken)numToken.Copy());
				
				numToken.Left		= CHANGE_LEFT;
				numToken.CurrentValue = chgAmt.ToString(NumberFormatInfo.InvariantInfo);
				workingSec.Add((NumericToken)numToken.Copy());
				
				currentRow = currentRow + numToken.Height;
			}
			// Permit fee changes count positively; the later items are subtracted from otherChg.
			otherChg = otherChg + chgAmt;

			//	Generate Settlement Factor
			chgAmt = diffs.NewSettlementFactor - diffs.OldSettlementFactor;
			if (SysMath.CompareDoubles(chgAmt, 0.00) != 0)
			{
				firstTotalRow = true;
				itemToken.Top		= currentRow;
				// Only the label depends on isTorsarix; the values and sign are the same either
				// way.
				itemToken.CurrentValue = isTorsarix ? RS.SOL_RPS : RS.PTD_SETTLEMENT_FACTOR;
				workingSec.Add((TextToken)itemToken.Copy());
				
				numToken.Top		= currentRow;
				numToken.Left		= BEFORE_LEFT;
				numToken.CurrentValue = diffs.OldSettlementFactor.ToString(NumberFormatInfo.InvariantInfo);
				workingSec.Add((NumericToken)numToken.Copy());
				
				numToken.Left		= AFTER_LEFT;
				numToken.CurrentValue = diffs.NewSettlementFactor.ToString(NumberFormatInfo.InvariantInfo);
				workingSec.Add((NumericToken)numToken.Copy());
				
				numToken.Left		= CHANGE_LEFT;
				// The change column shows the negated difference, so a rise from .90 to .95 shows
				// -.05, matching the subtraction from otherChg.
				numToken.CurrentValue = (-1*chgAmt).ToString(NumberFormatInfo.InvariantInfo);
				workingSec.Add((NumericToken)numToken.Copy());
				
				currentRow = currentRow + numToken.Height;
			}	
			otherChg = otherChg - chgAmt;

			//	Generate Deductible
			chgAmt = diffs.NewDeduct - diffs.OldDeduct;
			if (SysMath.CompareDoubles(chgAmt, 0.00) != 0)
			{
				firstTotalRow = true;
				itemToken.Top		= currentRow;
				itemToken.CurrentValue = RS.PTD_D;
				workingSec.Add((TextToken)itemToken.Copy());
				
				numToken.Top		= currentRow;
				numToken.Left		= BEFORE_LEFT;
				numToken.CurrentValue = diffs.OldDeduct.ToString(NumberFormatInfo.InvariantInfo);
				workingSec.Add((NumericToken)numToken.Copy());
				
				numToken.Left		= AFTER_LEFT;
				numToken.CurrentValue = diffs.NewDeduct.ToString(NumberFormatInfo.InvariantInfo);
				workingSec.Add((NumericToken)numToken.Copy());
				
				numToken.Left		= CHANGE_LEFT;
				// A deductible rising from 500 to 1000 shows -500 and lowers otherChg by 500.
				numToken.CurrentValue = (-1*chgAmt).ToString(NumberFormatInfo.InvariantInfo);
				workingSec.Add((NumericToken)numToken.Copy());
				
				currentRow = currentRow + numToken.Height;
			}
			otherChg = otherChg - chgAmt;

			//	Generate Lump Sum Salvage
			chgAmt = diffs.NewLumpSalvage - diffs.OldLumpSalvage;
			if (SysMath.CompareDoubles(chgAmt, 0.00) != 0)
			{
				firstTotalRow = true;
				itemToken.Top		= currentRow;
				itemToken.CurrentValue = RS.PTD_LUMP_SAL;
				workingSec.Add((TextToken)itemToken.Copy());
				
				numToken.Top		= currentRow;
				numToken.Left		= BEFORE_LEFT;
				numToken.CurrentValue = diffs.OldLumpSalvage.ToString(NumberFormatInfo.InvariantInfo);
				workingSec.Add((NumericToken)numToken.Copy());
				
				numToken.Left		= AFTER_LEFT;
				numToken.CurrentValue = diffs.NewLumpSalvage.ToString(NumberFormatInfo.InvariantInfo);
				workingSec.Add((NumericToken)numToken.Copy());
				
				numToken.Left		= CHANGE_LEFT;
				numToken.CurrentValue = (-1*chgAmt).ToString(NumberFormatInfo.InvariantInfo);
				workingSec.Add((NumericToken)numToken.Copy());
				
				currentRow = currentRow + numToken.Height;
			}
			otherChg = otherChg - chgAmt;

			if (SysMath.CompareDoubles(diffs.AdvancedPaymentsMade, 0.00) != 0)
			{
				firstTotalRow = true;
				itemToken.Top		= currentRow;
				itemToken.CurrentValue = RS.PTD_ADV_PAY_MADE;
				workingSec.Add((TextToken)itemToken.Copy());
				
				numToken.Top		= currentRow;
				numToken.Left		= BEFORE_LEFT;
				// Payments made have no previous value, so the previous column shows 0 and the
				// current column shows the amount.
				numToken.CurrentValue = "0";
				workingSec.Add((NumericToken)numToken.Copy());
				
				numToken.Left		= AFTER_LEFT;
				numToken.CurrentValue = diffs.AdvancedPaymentsMade.ToString(NumberFormatInfo.InvariantInfo);
				workingSec.Add((NumericToken)numToken.Copy());
				
				numToken.Left		= CHANGE_LEFT;
				// The negative value is made by putting a minus sign in front of the formatted
				// text, not by negating the number.
				numToken.CurrentValue = "-" + diffs.AdvancedPaymentsMade.ToString(NumberFormatInfo.InvariantInfo);
				workingSec.Add((NumericToken)numToken.Copy());
				
				currentRow = currentRow + numToken.Height;
			}
			otherChg = otherChg - diffs.AdvancedPaymentsMade;

			double acvPmntMade = diffs.ACVPaymentsMade;
			if (SysMath.CompareDoubles(acvPmntMade, 0.00) != 0)
			{
				firstTotalRow = true;
				itemToken.Top		= currentRow;
				itemToken.CurrentValue = RS.PTD_ACV_PAY_MADE;
				workingSec.Add((TextToken)itemToken.Copy());
				
				numToken.Top		= currentRow;
				numToken.Left		= BEFORE_LEFT;
				numToken.CurrentValue = "0";
				workingSec.Add((NumericToken)numToken.Copy());
				
				numToken.Left		= AFTER_LEFT;
				numToken.CurrentValue = acvPmntMade.ToString(NumberFormatInfo.InvariantInfo);
				workingSec.Add((NumericToken)numToken.Copy());
				
				numToken.Left		= CHANGE_LEFT;
				numToken.CurrentValue = (-1 * acvPmntMade).ToString(NumberFormatInfo.InvariantInfo);
				workingSec.Add((NumericToken)numToken.Copy());
				
				currentRow = currentRow + numToken.Height;
			}
			otherChg = otherChg - acvPmntMade;

			// This rule is drawn even when no other-change rows printed.
			hLine.LineHeight = hLine.LineHeight * .75f;
			hLine.Height = hLine.LineHeight;
			hLine.Left = tmpTok.Left;
			hLine.Width = SEC_WIDTH - hLine.Left;
			hLine.Top = currentRow;
			workingSec.Add((LineToken)hLine.Copy());
			currentRow = currentRow + hLine.Height + LINE_WIDTH;
			
			//	Add the Total for the Section if need be
			if (firstTotalRow)
			{
				// The heading goes at the Top set before the rows, filling the row reserved for
				// it.
				workingSec.Add((TextToken)tmpTok.Copy());
				hLine.LineHeight = hLine.LineHeight * .75f;
				hLine.Height = hLine.LineHeight;
				hLine.Left = tmpTok.Left;
				hLine.Width = SEC_WIDTH - hLine.Left;
				hLine.Top = currentRow;
				workingSec.Add((LineToken)hLine.Copy());
				currentRow = currentRow + hLine.Height + LINE_WIDTH;

				tmpTok.CurrentValue = RS.PTD_TOT;
				tmpTok.Top	= currentRow;
				workingSec.Add((TextToken)tmpTok.Copy());
				
				boldNumToken.Left = CHANGE_LEFT;
				boldNumToken.Top = currentRow;
				boldNumToken.CurrentValue = otherChg.ToString(NumberFormatInfo.InvariantInfo);
				workingSec.Add((NumericToken)boldNumToken.Copy());
				currentRow = currentRow + SPACING + boldNumToken.Height;
			}

			// Unpaid sections end without the net change line.
			if (!isUnpaid)
			{
				currentRow = currentRow + .03f;
				
				tmpTok.Left			= SPACING;
				tmpTok.Top			= currentRow;
				tmpTok.CurrentValue = RS.PTD_NET_CHG_SUP_ACV_PMT(suppNum);
				workingSec.Add((TextToken)tmpTok.Copy());
				
				boldNumToken.Left = CHANGE_LEFT;
				boldNumToken.Top = currentRow;
				// Rounding to 2 places happens before formatting, which matches the tokens' 2
				// DecimalPlaces.
				boldNumToken.CurrentValue = SysMath.Round(diffs.TotalACV, 2).ToString(NumberFormatInfo.InvariantInfo);
				workingSec.Add((NumericToken)boldNumToken.Copy());
			}

			// The height is measured before the bottom border is added, and the border is then
			// placed inside that height.
			workingSec.Height = Section.TotalHeight(workingSec.Children);

			hLine.LineHeight = LINE_WIDTH;
			hLine.Height = hLine.LineHeight;
			hLine.Left = 0.00f;
			hLine.Width = SEC_WIDTH - hLine.Left;
			// Thickness returns to LINE_WIDTH so the bottom border matches the top border rather
			// than the thinned rules.
			hLine.Top = workingSec.Height - hLine.Height;
			workingSec.Add(hLine.Copy());
			
			return workingSec;
		}

		/// <summary>
		/// Prints one titled group of items of a single diffType with a total row, advancing the
		/// caller's currentRow by ref. It prints nothing, and leaves currentRow as it was, when no
		/// item has that type. The total is supplied by the caller rather than summed from the
		/// printed rows.
		/// </summary>
		private static void AddLittleSection(TextToken headingToken, Section section, TextToken itemTok, NumericToken numTok, NumericToken boldNumTok, 
			LineToken horizLine, ref float currentRow, PTDiffType diffType, string headingName, PTDiffs diffs, double total)
		{
			// Add the header
			headingToken.Font	= FontCache.GetFont("Times New Roman", 10f, FontStyle.Bold);
			headingToken.Width	= 5f;
			headingToken.Left	= SPACING;
			// The heading is positioned but added only with the first matching item.
			headingToken.Top	= currentRow;
			headingToken.CurrentValue = headingName;
			
			bool firstRow = true;
			bool addHeader = false;

			for (int k = 0; k < diffs.ItemCount; k++)
			{
				// If this is of the current type
				PTDiffItemInfo itemInfo = diffs[k];
				if (itemInfo.Type == diffType)
				{
					// Add header if necessary
					if (firstRow)
					{
						addHeader = true;
						firstRow = false;
						headingToken.Top = currentRow;
						section.Add((TextToken)headingToken.Copy());
						currentRow = currentRow + headingToken.Height;
					}
						
					// First column - Desc
					itemTok.Top = currentRow;
					// Uses " - " between number and description, so these labels read "3 - Roof"
					// rather than "3. Roof".
					itemTok.CurrentValue = itemInfo.LinNum + " - " + itemInfo.Desc;
					section.Add((TextToken)itemTok.Copy());

					// Second column - previous ACV Amount
					numTok.Left = BEFORE_LEFT;
					numTok.Top = currentRow;
					numTok.CurrentValue = itemInfo.OldACVAmount.ToString(NumberFormatInfo.InvariantInfo);
					section.Add((NumericToken)numTok.Copy());
						
					// Third column - current ACV Amount
					numTok.Left = AFTER_LEFT;
					numTok.CurrentValue = itemInfo.NewACVAmount.ToString(NumberFormatInfo.InvariantInfo);
					section.Add((NumericToken)numTok.Copy());
						
					// Fourth column - difference
					numTok.Left = CHANGE_LEFT;
					numTok.CurrentValue = (itemInfo.NewACVAmount - itemInfo.OldACVAmount).ToString(NumberFormatInfo.InvariantInfo);
					section.Add((NumericToken)numTok.Copy());
						
					// Update variables
					currentRow = currentRow + numTok.Height;
				}
			}

			if (addHeader)
			{
				// Sets a fixed thickness on the caller's hLine, which GenerateSection's next .75
				// scaling then starts from.
				horizLine.LineHeight = SM_LINE_WIDTH;
				horizLine.Height = horizLine.LineHeight;
				horizLine.Left = headingToken.Left;
				horizLine.Width = SEC_WIDTH - horizLine.Left;
				horizLine.Top = currentRow;
				section.Add((LineToken)horizLine.Copy());
				currentRow = currentRow + horizLine.Height + .03f;
					
				// The shared heading token is switched to the total label here, and the caller
				// sees this change.
				headingToken.CurrentValue = RS.PTD_TOT;
				headingToken.Top = currentRow;
				section.Add((TextToken)headingToken.Copy());
					
				boldNumTok.Left = CHANGE_LEFT;
				boldNumTok.Top = currentRow;
				// The total is printed as passed in; GenerateSection passes -DeletedRCBPaid for
				// the first group, so that group's total shows negated.
				boldNumTok.CurrentValue = total.ToString(NumberFormatInfo.InvariantInfo);
				section.Add((NumericToken)boldNumTok.Copy());
				currentRow = currentRow + SPACING + boldNumTok.Height;
			}
		}
		#endregion
	}
}
