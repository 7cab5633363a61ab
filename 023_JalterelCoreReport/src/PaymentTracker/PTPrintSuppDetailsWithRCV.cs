using System;

using Jalterel.Core.Project;
using Jalterel.Core.Project.PaymentTracker;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.Report;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Report.PaymentTracker
{
    /// <summary>
    /// Provides properties and methods to format and generate sections for PT Supp Detail
    /// </summary>
    public class PTPrintSuppDetailsWithRCV
    {
        #region constants
        /// <summary>
        /// Thickness of every ruled line, in the same units as the positions below. The bottom rule
        /// uses it to sit flush with the section's edge.
        /// </summary>
        private const float LINE_WIDTH = 0.01f;
        private const float SPACING = 0.1f;

        /// <summary>
        /// Reference width that the three column lefts are laid out against.
        /// SetPositioningVariables overwrites it with the requested width, so it only holds 10.5
        /// until the first call, except when the Qty column resets it with the hard-coded lefts.
        /// </summary>
        private float SEC_WIDTH = 10.5f;

        //helper coordinates
        private float BEFORE_LEFT = 4.256757f;
        /// <summary>
        /// With BEFORE_LEFT and CHANGE_LEFT, this splits the section into description, previous,
        /// current and net-change columns. They are scaled in proportion to the requested width.
        /// </summary>
        private float AFTER_LEFT = 6.527027f;
        private float CHANGE_LEFT = 8.513514f;

        #endregion constants

        #region properties and stuff for squeezing supp details

        /// <summary>
        /// The fields below are derived in SetPositioningVariables and are only meaningful after it
        /// has run. Each generate method calls it first.
        /// </summary>
        private float CHANGE_SUB_WIDTH;
        private float CHANGE_QTY_LEFT;
        private float CHANGE_RCV_LEFT;
        private float CHANGE_ACV_LEFT;

        private float AFTER_SUB_WIDTH;
        private float AFTER_RCV_LEFT;
        private float AFTER_ACV_LEFT;

        private float BEFORE_SUB_WIDTH;
        private float BEFORE_RCV_LEFT;
        private float BEFORE_ACV_LEFT;

        /// <summary>
        /// Flag that can be passed to the object to have the "Net Change" column headers aligned with the
        /// left side of the column and not centered like the others. The group was complaining regarding
        /// this so we added this graphical only optional. The monotone non-color one should diasppear with
        /// colors being used since it is less noticable there.
        /// </summary>
        public bool AlignHeaderTokensRight { get; set; }

        /// <summary>
        /// When set, the first block header reads as general changes rather than ACV changes.
        /// </summary>
        public bool ChangeACVChangesToChanges { get; set; }

        /// <summary>
        /// For export changes in sync only, removes (ACV pmt) from final 'Net Change..' By default will include ACV Pmt Calculations
        /// </summary>
        public bool RemoveACVPmtFromNetChangeLabel { get; set; }

        /// <summary>
        /// For PTPrintSumPDF, include a Qty column in those Field Modifications as well? 
        /// </summary>
        public bool ShowQtyColumn { get; set; }

        /// <summary>
        /// Shifts each Added, Removed and Changed subtotal label one SPACING to the right.
        /// </summary>
        public bool IndentSubtotalLines { get; set; }

        /// <summary>
        /// When non-empty, it is passed as an extra argument into the net-change label.
        /// </summary>
        public string CoverageToAppendToNetChangeLabel { get; set; }

        #endregion


        /// <summary>
        /// For the given PTDiff instance, generates and populates a section with all information (including totals) for the given PTDiff instance,
        /// which must be configured with proper settings beforehand.
        /// </summary>
        /// <param name="diffs">PTDiff instance to generate the supp details section for</param>
        /// <param name="supplementNumber">Supplement number of the PTDiff instance</param>
        /// <param name="baseSecLeft">Left position where the section generated will be placed</param>
        /// <param name="baseSecWidth">Width of the section generated (height will be calculated)</param>
        /// <param name="isUnpaid">Boolean, if current PTDiff instance is unpaid</param>
        /// <param name="isTorsarix">Boolean, if current PTDiff instance has Torsarix specific data</param>
        /// <param name="orientation">OrientationData instance, to use for conversion</param>
        /// <returns>Section object if current PTDiff instance has any differences to report, otherwise empty (and null) section if not</returns>
        public Section GenerateSection(PTDiffs diffs, int supplementNumber, float baseSecLeft, float baseSecWidth, bool isUnpaid, bool isTorsarix, OrientationData orientation)
        {
            // first set some positioning variables that account for when we only want to print the change column vs the before and after column
            SetPositioningVariables(baseSecWidth);

            // A zero or negative supplement number leaves the number out of the net-change label
            // entirely.
            string supplementString = (supplementNumber < 1) ? string.Empty : supplementNumber.ToString();

            #region actual geek

            // Vertical positions below are built up in the running "top" variable. Every token
            // must get its Top before it is copied, because Copy snapshots the current values.
            Section mySec = new Section(orientation);
            mySec.Width = SEC_WIDTH;
            mySec.Left = baseSecLeft;
            mySec.Name = "SUPP_DETAILS";
            mySec.DataPath = "CUSTOM";
            mySec.Width = SEC_WIDTH;
           

            //set up the supp details line tokens
            LineToken horizLine = new LineToken(orientation);

            horizLine.Name = "HORIZ_LINE";
            horizLine.Width = SEC_WIDTH;
            horizLine.LineHeight = LINE_WIDTH;
            horizLine.Height = LINE_WIDTH;
            // A copy is added so that horizLine can be reused and repositioned for every later
            // rule.
            mySec.Add(horizLine.Copy());

            // vert lines to draw dividing columns
            LineToken vertLine = (LineToken)horizLine.Copy();

            vertLine.Name = "VERT_LINE";
            vertLine.Direction = LineDirection.Vertical;
            vertLine.Width = LINE_WIDTH;

            // FillSection stretches the column dividers to the full section height, however many
            // rows follow.
            vertLine.FillSection = true;
            mySec.Add(vertLine.Copy());
            // Copies are added in this order: the divider at 0, then the right edge, then the
            // three column boundaries. Each Left change applies to the next copy, not the one just
            // added.
            vertLine.Left = SEC_WIDTH - LINE_WIDTH;

            // left edge vert line
            mySec.Add(vertLine.Copy());
            vertLine.Left = BEFORE_LEFT;
            mySec.Add(vertLine.Copy());
            vertLine.Left = AFTER_LEFT;
            mySec.Add(vertLine.Copy());
            vertLine.Left = CHANGE_LEFT;
            mySec.Add(vertLine.Copy());

            // setup the header tokens
            TextToken headerToken = new TextToken(orientation);

            headerToken.Name = "HEADER_TOKEN";
            headerToken.Font = new System.Drawing.Font("Times New Roman", 8.00F, System.Drawing.FontStyle.Bold);
            headerToken.Width = BEFORE_LEFT;
            // Nudged down half a SPACING so the bold header text is not drawn against the top
            // rule.
            headerToken.Top = headerToken.Top + (SPACING / 2);
            headerToken.Alignment = TextAlign.Left;
            headerToken.CurrentValue = RS.PTD_DESC;
            mySec.Add(headerToken.Copy());

            headerToken.CurrentValue = RS.PTD_PREV;
            headerToken.Left = BEFORE_LEFT;
            headerToken.Width = BEFORE_SUB_WIDTH * 2;
            headerToken.Alignment = TextAlign.Left;
            mySec.Add(headerToken.Copy());

            headerToken.CurrentValue = RS.PTD_CURR;
            headerToken.Left = AFTER_LEFT;
            headerToken.Width = AFTER_SUB_WIDTH * 2;
            headerToken.Alignment = TextAlign.Left;
            mySec.Add(headerToken.Copy());

            headerToken.CurrentValue = RS.PTD_NET_CHG;
            headerToken.Left = CHANGE_LEFT;
            headerToken.Width = CHANGE_SUB_WIDTH * 2;
            headerToken.Alignment = TextAlign.Left;
            // The width computed on the line above is overridden here. The net-change title spans
            // to the right edge of the section.
            headerToken.Width = SEC_WIDTH - CHANGE_LEFT;
            mySec.Add(headerToken.Copy());

            // Second header row: the RCV/ACV sub-headers under each of the three column titles.
            headerToken.Top += headerToken.Height;

            headerToken.Left = BEFORE_RCV_LEFT;
            headerToken.Width = BEFORE_SUB_WIDTH;
            // Despite the property name, true centres the sub-headers and false left-aligns them.
            headerToken.Alignment = AlignHeaderTokensRight ? TextAlign.Center : TextAlign.Left;
            headerToken.CurrentValue = "RCV";
            mySec.Add(headerToken.Copy());

            headerToken.Left = BEFORE_ACV_LEFT;
            headerToken.Width = BEFORE_SUB_WIDTH;
            headerToken.CurrentValue = "ACV";
            mySec.Add(headerToken.Copy());

            headerToken.Left = AFTER_RCV_LEFT;
            headerToken.Width = AFTER_SUB_WIDTH;
            headerToken.CurrentValue = "RCV";
            mySec.Add(headerToken.Copy());

            headerToken.Left = AFTER_ACV_LEFT;
            headerToken.Width = AFTER_SUB_WIDTH;
            headerToken.CurrentValue = "ACV";
            mySec.Add(headerToken.Copy());

            // The Qty sub-header only exists when SetPositioningVariables split the change column
            // into three parts.
            if (ShowQtyColumn)
            {
                headerToken.Left = CHANGE_QTY_LEFT;
                headerToken.Width = CHANGE_SUB_WIDTH;
                headerToken.CurrentValue = RS.EWD2_QTY;
                mySec.Add(headerToken.Copy());
            }

            headerToken.Left = CHANGE_RCV_LEFT;
            headerToken.Width = CHANGE_SUB_WIDTH;
            headerToken.CurrentValue = "RCV";
            mySec.Add(headerToken.Copy());

            headerToken.Left = CHANGE_ACV_LEFT;
            headerToken.Width = CHANGE_SUB_WIDTH;
            headerToken.CurrentValue = "ACV";
            mySec.Add(headerToken.Copy());

            // 0.16 puts the rule just under the second header row.
            horizLine.Top = headerToken.Top + 0.16f;
            mySec.Add(horizLine.Copy());

            // The section header block needs this space before the first item row begins.
            float top = 0.30f; // leave some space to put in the '# (SUPP) ADDITIONS'

            // print in the additions
            headerToken.Top = top;
            // From here headerToken is reused as the right-aligned label for block titles and
            // subtotals. Its text is set to the Added title now, and to the other titles at the
            // end of each loop pass.
            headerToken.Left = SPACING;
            headerToken.Width = BEFORE_LEFT - .50f;
            headerToken.Alignment = TextAlign.Right;
            headerToken.CurrentValue = RS.PTD_ADD;

            // print out what the previous estimate had as the adds
            // print out what the actual 'supplement' shows as the adds
            // print out a horizontal line
            // list all the items added and the correct amounts
            // print out a line with the difference in totals
            NumericToken numberToken = new NumericToken(orientation);

            numberToken.Name = "NUM_TOK";
            numberToken.DataPath = "CUSTOM";
            numberToken.Font = new System.Drawing.Font("Times New Roman", 8F);
            numberToken.CurrencySymbol = true;
            numberToken.DecimalPlaces = 2;
            // This starting width and left are overwritten before every use. Only the font, height
            // and format settings carry through.
            numberToken.Width = AFTER_LEFT - BEFORE_LEFT - SPACING;
            numberToken.Left = BEFORE_LEFT;
            numberToken.Height = 0.1725f;
            numberToken.Alignment = TextAlign.Center;
            numberToken.UseCommas = true;

            // Bold copy used for the totals. It inherits every numeric formatting setting from
            // numberToken.
            NumericToken numberTokenBold = (NumericToken)numberToken.Copy();
            numberTokenBold.Font = new System.Drawing.Font("Times New Roman", 8F, System.Drawing.FontStyle.Bold);

            // list all the items an attribute
            TextToken itemToken = new TextToken(orientation);
            itemToken.Font = new System.Drawing.Font("Times New Roman", 8F);
            itemToken.Left = 0.75f;
            itemToken.Width = BEFORE_LEFT - itemToken.Left - SPACING;
            itemToken.Height = 0.1725f;

            int totalItems = diffs.ItemCount;

            // supp changes
            TextToken sectionHeaderToken = new TextToken(orientation);

            sectionHeaderToken.Font = new System.Drawing.Font("Times New Roman", 10F, System.Drawing.FontStyle.Bold);
            sectionHeaderToken.Width = BEFORE_LEFT - SPACING - SPACING;
            sectionHeaderToken.Height = 0.205f;
            sectionHeaderToken.Left = SPACING;
            sectionHeaderToken.Top = top;

            // This heading is the first thing below the column headers. It is also captured into
            // the repeating section header below.
            sectionHeaderToken.CurrentValue = ChangeACVChangesToChanges ? RS.CHANGES : RS.PTD_ACV_CHG;

            mySec.Add(sectionHeaderToken.Copy());

            top += SPACING + sectionHeaderToken.Height;

            #region prep supp details

            // Everything added so far (rules, column headers and the first heading) is copied into
            // a holding section. That copy becomes the section header, so the table head repeats
            // with the section.
            Section holdingSection = (Section)mySec.Copy();
            holdingSection.ResizeToContents();
            // we need to update the left/right/top/bot padding inside the supp details table
            float holdHeight = holdingSection.Height;

            // The dividers in the copy are fixed to the copy's own height rather than filling the
            // section. Otherwise they would extend past the header block.
            foreach (TokenBase tok in holdingSection.Children)
            {
                LineToken lt = tok as LineToken;

                if (lt != null && lt.Direction == LineDirection.Vertical)
                {
                    lt.Height = holdHeight;
                }
            }

            mySec.CreateSectionHeader();
            // The header height includes the holding section's Top offset so that its contents are
            // not clipped.
            mySec.SectionHeader.Height = holdingSection.Height + holdingSection.Top;
            mySec.SectionHeader.Add(holdingSection);

            PTDiffType currentDiffType = PTDiffType.Added;
            bool addedChanges = false;

            bool headerNameWroteOut;

            // Three passes over the same item list: pass 0 prints Added items, pass 1 Removed,
            // pass 2 Modified. Items of any other type are skipped here and printed in later
            // blocks.
            for (int j = 0; j < 3; j++)
            {
                // True until the first matching item is found. The block title and subtotal are
                // written only for types that have at least one item.
                headerNameWroteOut = true;

                // Reset on each pass so that the first group header of every block is printed,
                // even if it matches the last header of the previous block.
                string currHeader = string.Empty;

                for (int i = 0; i < totalItems; i++)
                {
                    PTDiffItemInfo tempInfo = diffs[i];
                    if (tempInfo.Type == currentDiffType)
                    {
                        if (headerNameWroteOut)
                        {
                            headerNameWroteOut = false;

                            headerToken.Top = top;

                            mySec.Add(headerToken.Copy());
                            top += headerToken.Height;
                        }

                        #region in i variant of AddSuppLine

                        // A group header is emitted whenever the item's Header differs from the
                        // previous one. Items are expected to arrive grouped by Header; an
                        // interleaved order would repeat the header.
                        if (tempInfo.Header != currHeader)
                        {
                            TextToken headerTempToken = (TextToken)headerToken.Copy();
                            headerTempToken.Left += SPACING;
                            headerTempToken.CurrentValue = tempInfo.Header;
                            headerTempToken.Top = top;

                            mySec.Add(headerTempToken.Copy());

                            currHeader = tempInfo.Header;

                            // finish up
                            top += headerToken.Height;
                        }

                        AddSuppLine(tempInfo, top, mySec);
                        top += (numberToken.Height + SPACING);

                        #endregion
                    }
                }

                // Reached only when this pass printed at least one item.
                if (headerNameWroteOut == false)
                {
                    addedChanges = true;
                    headerNameWroteOut = false;

                    headerToken.Top = top;

                    #region item totals

                    numberToken.Left = CHANGE_ACV_LEFT;
                    numberToken.Top = top;
                    numberToken.Width = CHANGE_SUB_WIDTH;

                    // The RCV copy is taken after Top and Width are set, so both subtotal numbers
                    // share the same row.
                    NumericToken numberTokenRCV = (NumericToken)numberToken.Copy();
                    numberTokenRCV.Left = CHANGE_RCV_LEFT;

                    if (currentDiffType == PTDiffType.Added)
                    {
                        headerToken.CurrentValue = RS.PTD_SUB_ADDED;
                        numberToken.CurrentValue = diffs.TotalItemsAddedACV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        numberTokenRCV.CurrentValue = diffs.TotalItemsAddedRCV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (currentDiffType == PTDiffType.Removed)
                    {
                        headerToken.CurrentValue = RS.PTD_SUB_DELETED;
                        // Removed totals are negated so that a deletion shows as a reduction. For
                        // example, 250.00 removed prints as -250.00.
                        numberToken.CurrentValue = (-1.0d * diffs.TotalItemsRemovedACV).ToString(System.Globalization.CultureInfo.InvariantCulture);
                        numberTokenRCV.CurrentValue = (-1.0d * diffs.TotalItemsRemovedRCV).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        headerToken.CurrentValue = RS.PTD_SUB_CHANGED;
                        numberToken.CurrentValue = diffs.TotalItemsModifiedACV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        numberTokenRCV.CurrentValue = diffs.TotalItemsModifiedRCV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }

                    // A copy is indented, so headerToken keeps its unindented Left for the rule
                    // drawn under the subtotal.
                    TokenBase subtotalToken = headerToken.Copy();
                    if (IndentSubtotalLines)
                    {
                        subtotalToken.Left += SPACING;
                    }

                    mySec.Add(subtotalToken);
                    mySec.Add(numberToken.Copy());
                    mySec.Add(numberTokenRCV);
                    top += numberToken.Height;

                    horizLine.Height = horizLine.LineHeight;
                    horizLine.Left = headerToken.Left;
                    horizLine.Width = SEC_WIDTH - horizLine.Left;
                    horizLine.Top = top;
                    mySec.Add(horizLine.Copy());
                    top += horizLine.Height;

                    // leave a space between each modification section; don't bother with the next modification type is null
                    if (j < 2)
                    {
                        top += SPACING;
                    }

                    #endregion end of item totals
                }

                // Prepares the title and the type for the next pass. After pass 2 nothing changes,
                // so headerToken still holds the last subtotal text when it is reused later.
                if (j == 0)
                {
                    headerToken.CurrentValue = RS.PTD_DEL;
                    currentDiffType = PTDiffType.Removed;
                }
                else if (j == 1)
                {
                    headerToken.CurrentValue = RS.PTD_CHG;
                    currentDiffType = PTDiffType.Modified;
                }
            } // end of the supp changes for added, deleted, modified

            // A combined total of item changes is printed only if some item block was printed and
            // at least one later block or adjustment exists. Otherwise it would just repeat the
            // single subtotal.
            if (addedChanges)
            {
                // A throwaway out-value. The Has calls here are used only for their true or false
                // result.
                double checkDouble = 0.00d;

                if (isUnpaid || diffs.HasDeferredItems() || diffs.HasPermitOrFeeDifference(out checkDouble) ||
                    diffs.HasDeductibleDifference(out checkDouble) || diffs.HasSalvageDifference(out checkDouble) ||
                    diffs.HasSettlementFactorDifference(out checkDouble) || diffs.HasAdvancePayments(out checkDouble) || diffs.HasACVPayments(out checkDouble))
                {
                    #region total changes

                    top += 0.02f;
                    sectionHeaderToken.CurrentValue = RS.PTD_TOT;
                    sectionHeaderToken.Top = top;
                    mySec.Add(sectionHeaderToken.Copy());

                    numberTokenBold.Left = CHANGE_ACV_LEFT;
                    numberTokenBold.Width = CHANGE_SUB_WIDTH;
                    numberTokenBold.Top = top;
                    // Net of items: added plus modified minus removed. For example, 500 + 120 -
                    // 250 gives 370.
                    numberTokenBold.CurrentValue = (diffs.TotalItemsAddedACV + diffs.TotalItemsModifiedACV - diffs.TotalItemsRemovedACV).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    mySec.Add(numberTokenBold.Copy());

                    numberTokenBold.Left = CHANGE_RCV_LEFT;
                    numberTokenBold.Width = CHANGE_SUB_WIDTH;
                    numberTokenBold.Top = top;
                    numberTokenBold.CurrentValue = (diffs.TotalItemsAddedRCV + diffs.TotalItemsModifiedRCV - diffs.TotalItemsRemovedRCV).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    mySec.Add(numberTokenBold.Copy());

                    top += SPACING + numberTokenBold.Height;

                    #endregion
                }
            }

            #region deferred ptds

            // Deferred block: the title is written only on the first Deferred item. Its total is
            // the negated paid amount of deleted items.
            sectionHeaderToken.Top = top;
            sectionHeaderToken.CurrentValue = RS.PTD_DEF_PAY_DEL;

            bool headerWroteOut = true;

            bool itemsNotZero = false;
            for (int i = 0; i < totalItems; i++)
            {
                PTDiffItemInfo tempInfo = diffs[i];
                if (tempInfo.Type == PTDiffType.DeletedRCBpaid)
                {
                    if (headerWroteOut)
                    {
                        itemsNotZero = true;
                        headerWroteOut = false;

                        sectionHeaderToken.Top = top;
                        mySec.Add(sectionHeaderToken.Copy());
                        top += sectionHeaderToken.Height;
                    }

                    AddSuppLine(tempInfo, top, mySec);
                    // Deferred rows get no extra SPACING, unlike the item rows above.
                    top += numberToken.Height;
                }
            }


            if (itemsNotZero)
            {
                horizLine.Height = horizLine.LineHeight;
                horizLine.Left = sectionHeaderToken.Left;
                horizLine.Width = SEC_WIDTH - horizLine.Left;
                horizLine.Top = top;
                mySec.Add(horizLine.Copy());
                // The extra 0.03 keeps the total row clear of the rule above it.
                top += horizLine.Height + 0.03f; // account for the heavier width line drawn above

                sectionHeaderToken.CurrentValue = RS.PTD_TOT;
                sectionHeaderToken.Top = top;
                mySec.Add(sectionHeaderToken.Copy());

                // Only the Left is moved here, so the Width left over from the last bold total is
                // reused.
                numberTokenBold.Left = CHANGE_LEFT;
                numberTokenBold.Top = top;
                numberTokenBold.CurrentValue = (-1.0d * diffs.DeletedRCBPaid).ToString(System.Globalization.CultureInfo.InvariantCulture);
                mySec.Add(numberTokenBold.Copy());

                top += SPACING + numberTokenBold.Height;
            }

            #endregion end of deferred ptds

            #region Other totals, fee, adv

            ///////////////////////////////////////
            // other totals
            ///////////////////////////////////////
            sectionHeaderToken.Top = top;
            // Only Top and text are set now; the token is added after the adjustments, and only if
            // at least one was printed. Top is fixed here, so the title still lands above the
            // first adjustment row.
            sectionHeaderToken.CurrentValue = RS.PTD_OTHER_CHG;
            top += sectionHeaderToken.Height;

            // Each Has call below writes its difference into tempDouble by reference. otherTotals
            // must take that value before the next Has call overwrites it, so the accumulate lines
            // cannot be reordered or merged.
            double tempDouble = 0.00d;
            double otherTotals = 0.00d;
            bool addedOtherChanges = false;

            // print out perm/fee
            if (diffs.HasPermitOrFeeDifference(out tempDouble))
            {
                addedOtherChanges = true;
                // The old and new amounts are repeated into both the RCV and ACV slots, because
                // the adjustment applies equally to both.
                AddSuppLine(RS.PTD_PERM_FEE, false,
                    diffs.OldPermitAndFees, diffs.OldPermitAndFees, diffs.NewPermitAndFees, diffs.NewPermitAndFees, 0.00d,
                    tempDouble,
                    tempDouble, top, mySec, string.Empty);
                top += numberToken.Height;
            }

            // The fee difference is added, and every later adjustment is subtracted. This runs
            // whether or not the Has call returned true, so whatever value the call leaves in
            // tempDouble is counted.
            otherTotals += tempDouble; // must do this before HasSettlementFactorDifference runs again because of the by-ref tempDouble update issue

            // print out settlement factor
            if (diffs.HasSettlementFactorDifference(out tempDouble))
            {
                addedOtherChanges = true;

                // Under isTorsarix the same settlement-factor row carries a different label.
                string settlementFactorLabel = isTorsarix
                                                ? RS.SOL_RPS
                                                : RS.PTD_SETTLEMENT_FACTOR;

                AddSuppLine(settlementFactorLabel, false,
                    diffs.OldSettlementFactor, diffs.OldSettlementFactor, diffs.NewSettlementFactor, diffs.NewSettlementFactor, 0.00d,
                    -tempDouble, // remember that the payee is a deduct, so this is actually subtracted out
                    -tempDouble, top, mySec, string.Empty);
                top += numberToken.Height;
            }

            // Subtracted, matching the -tempDouble shown on the row.
            otherTotals -= tempDouble;

            // print out deductible factor
            if (diffs.HasDeductibleDifference(out tempDouble))
            {
                addedOtherChanges = true;

                AddSuppLine(RS.PTD_D, false,
                    diffs.OldDeduct, diffs.OldDeduct, diffs.NewDeduct, diffs.NewDeduct, 0.00d,
                    -tempDouble, // remember that the payee is a deduct, so this is actually subtracted out
                    -tempDouble, top, mySec, string.Empty);
                top += numberToken.Height;
            }

            otherTotals -= tempDouble; // must do this before HasSettlementFactorDifference runs again because of the by-ref tempDouble update issue

            // print out salvage
            if (diffs.HasSalvageDifference(out tempDouble))
            {
                addedOtherChanges = true;

                AddSuppLine(RS.PTD_LUMP_SAL, false,
                    diffs.OldLumpSalvage, diffs.OldLumpSalvage, diffs.NewLumpSalvage, diffs.NewLumpSalvage, 0.00d,
                    -tempDouble, // remember that the payee is a deduct, so this is actually subtracted out
                    -tempDouble, top, mySec, string.Empty);
                top += numberToken.Height;
            }

            otherTotals -= tempDouble; // must do this before HasSettlementFactorDifference runs again because of the by-ref tempDouble update issue

            // print out Advance Payment
            if (diffs.HasAdvancePayments(out tempDouble))
            {
                addedOtherChanges = true;

                // The "previous" side of a payment row is always zero; the payment amount shows as
                // current and its negation as the change.
                AddSuppLine(RS.PTD_ADV_PAY_MADE, false,
                    0.0d, 0.0d, tempDouble, tempDouble, 0.0d,
                    -tempDouble,
                    -tempDouble, top, mySec, string.Empty);
                top += numberToken.Height;
            }

            otherTotals -= tempDouble;

            // print out ACV Payment
            if (diffs.HasACVPayments(out tempDouble))
            {
                addedOtherChanges = true;

                AddSuppLine(RS.PTD_ACV_PAY_MADE, false,
                    0.0d, 0.0d, tempDouble, tempDouble, 0.0d,
                    -tempDouble,
                    -tempDouble, top, mySec, string.Empty);
                top += numberToken.Height;
            }

            // Worked example: fee +50, deductible difference 100, ACV payment 1,000, others 0
            // gives 50 - 100 - 1,000 = -1,050.
            otherTotals -= tempDouble;

            if (addedOtherChanges)
            {
                // The title is added only now that some adjustment row is known to exist. It uses
                // the Top set before the rows.
                mySec.Add(sectionHeaderToken.Copy());

                horizLine.Height = horizLine.LineHeight;
                horizLine.Left = sectionHeaderToken.Left;
                horizLine.Width = SEC_WIDTH - horizLine.Left;
                horizLine.Top = top;
                mySec.Add(horizLine.Copy());
                top += horizLine.Height + 0.02f; // account for the heavier width line drawn above

                sectionHeaderToken.CurrentValue = RS.PTD_TOT;
                sectionHeaderToken.Top = top;
                mySec.Add(sectionHeaderToken.Copy());

                numberTokenBold.Left = CHANGE_RCV_LEFT;
                numberTokenBold.Width = CHANGE_SUB_WIDTH;
                numberTokenBold.Top = top;
                numberTokenBold.CurrentValue = otherTotals.ToString(System.Globalization.CultureInfo.InvariantCulture);
                mySec.Add(numberTokenBold.Copy());

                // The same total prints under both RCV and ACV, since these adjustments hit both
                // equally.
                numberTokenBold.Left = CHANGE_ACV_LEFT;
                mySec.Add(numberTokenBold.Copy());

                top += SPACING + numberTokenBold.Height;
            }

            #endregion

            #region direct replacements

            sectionHeaderToken.Top = top;
            sectionHeaderToken.CurrentValue = RS.PTD_DIRECT_REPLACEMENT;

            headerWroteOut = true;
            itemsNotZero = false;

            for (int i = 0; i < totalItems; i++)
            {
                PTDiffItemInfo tempInfo = diffs[i];
                if (tempInfo.Type == PTDiffType.DirectReplacement)
                {
                    if (headerWroteOut)
                    {
                        itemsNotZero = true;
                        headerWroteOut = false;

                        sectionHeaderToken.Top = top;
                        mySec.Add(sectionHeaderToken.Copy());
                        top += sectionHeaderToken.Height;
                    }

                    AddSuppLine(tempInfo, top, mySec);
                    // Direct-replacement rows are spaced like the item rows in the first blocks.
                    top += numberToken.Height + SPACING;
                }
            }

            if (itemsNotZero)
            {
                // do the sub total for the direct replacement items
                headerToken.CurrentValue = RS.PTD_SUB_DIRECTREPLACEMENT;
                headerToken.Top = top;
                mySec.Add(headerToken.Copy());

                numberTokenBold.Left = CHANGE_ACV_LEFT;
                numberTokenBold.Width = CHANGE_SUB_WIDTH;
                numberTokenBold.Top = top;
                numberTokenBold.CurrentValue = diffs.TotalDirectReplacementACV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                mySec.Add(numberTokenBold.Copy());

                numberTokenBold.Left = CHANGE_RCV_LEFT;
                numberTokenBold.Width = CHANGE_SUB_WIDTH;
                numberTokenBold.Top = top;
                numberTokenBold.CurrentValue = diffs.TotalDirectReplacementRCV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                mySec.Add(numberTokenBold.Copy());

                top += SPACING + numberTokenBold.Height;

                horizLine.Height = horizLine.LineHeight;
                horizLine.Left = headerToken.Left;
                horizLine.Width = SEC_WIDTH - horizLine.Left;
                horizLine.Top = top;
                mySec.Add(horizLine.Copy());
                top += horizLine.Height + 0.03f; // account for the heavier width line drawn above
            }

            #endregion

            // The net-change line is left out entirely for unpaid diffs.
            if (!isUnpaid)
            {
                top += (0.03f);

                // print out df/pe
                // labeled Net Change and the number from the comparison object
                sectionHeaderToken.Top = top;

                // Note: As below in GenerateTotalsSection, right here we know that there's no Acv/Seting changes line in sync changes which would indicate

                // that field adjustments had occured. So there isn't' a need to check the values of those lines. Just look for ACV Changes 
                object[] formatArgs = string.IsNullOrEmpty(CoverageToAppendToNetChangeLabel) ? new object[] { supplementString } : supplementString.Length == 0 ? new object[] { CoverageToAppendToNetChangeLabel } : new object[] { supplementString, CoverageToAppendToNetChangeLabel };
                // One argument means only the supplement number or only the coverage is present.
                // Two arguments means both, with the supplement number first.
                if (formatArgs.Length == 1)
                {
                    sectionHeaderToken.CurrentValue = RemoveACVPmtFromNetChangeLabel ? RS.PTD_NET_CHG_SUP(formatArgs[0]) : RS.PTD_NET_CHG_SUP_ACV_PMT(formatArgs[0]);
                }
                else // At the time this comment is written the last one will be Coverage to append
                {
                    sectionHeaderToken.CurrentValue = RemoveACVPmtFromNetChangeLabel ? RS.PTD_NET_CHG_SUP_COV(formatArgs[0], formatArgs[1]) : RS.PTD_NET_CHG_SUP_ACV_PMT_COV(formatArgs[0], formatArgs[1]); 
                }
                // The height is recalculated because the formatted label can wrap onto more lines
                // than the fixed 0.205.
                sectionHeaderToken.Height = sectionHeaderToken.CalculateHeight();
                mySec.Add(sectionHeaderToken.Copy());

                numberTokenBold.Left = CHANGE_ACV_LEFT;
                numberTokenBold.Width = CHANGE_SUB_WIDTH;
                numberTokenBold.Top = top;
                // Do same rounding that will occur in the report so the amounts will match report.
                numberTokenBold.CurrentValue = SysMath.Round(diffs.TotalACV, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                mySec.Add(numberTokenBold.Copy());

                numberTokenBold.Left = CHANGE_RCV_LEFT;
                // Do same rounding that will occur in the report so the amounts will match report.
                numberTokenBold.CurrentValue = SysMath.Round(diffs.TotalRCV, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                mySec.Add(numberTokenBold.Copy());
            }

            // initialize section height with starting top, then update to total of tokens
            #endregion end modifications
            mySec.Height = Section.TotalHeight(mySec.Children);
            horizLine.LineHeight = LINE_WIDTH;
            horizLine.Height = horizLine.LineHeight;
            horizLine.Left = 0.0f;
            horizLine.Width = SEC_WIDTH - horizLine.Left;
            // Places the closing rule at the bottom edge. Adding LINE_WIDTH back puts it at
            // mySec.Height, so the line is flush with the section's end.
            horizLine.Top = mySec.Height - horizLine.Height + LINE_WIDTH;
            mySec.Add(horizLine.Copy());

            #endregion

            return mySec;
        }

        /// <summary>
        ///
        /// Dynamically Set Positioning Variables based upon flags turned on in the Printing routines.
        /// Define the section and calculate all the locations of its differnet tokens.
        /// These are the location that would be used if all values were being printed.
        /// Location based values that are not valid will be updated per the specific flags.
        /// </summary>
        /// <param name="baseSecWidth"></param>
        private void SetPositioningVariables(float baseSecWidth)
        {
            #region Hard coded Positioning
            // With a Qty column, the previous and current columns start further left to free room
            // for the three-part change column. These hard-coded values replace the defaults
            // before scaling.
            if (ShowQtyColumn)
            {
                BEFORE_LEFT = 3.625f;
                AFTER_LEFT = 5.625f;
                CHANGE_LEFT = 7.625f;
                SEC_WIDTH = 10.5f;
            }
            #endregion

            // Scales positions from the current SEC_WIDTH. Because this method overwrites
            // SEC_WIDTH and the lefts, each call without the Qty column starts from whatever the
            // previous call left.
            // Example: for 7.5, the ratio is 7.5 / 10.5 ≈ 0.714, so BEFORE_LEFT becomes about 3.04
            // and AFTER_LEFT about 4.66.
            float percentWidth = baseSecWidth / SEC_WIDTH;

            #region Before Position
            SEC_WIDTH = baseSecWidth;
            BEFORE_LEFT *= percentWidth;
            AFTER_LEFT *= percentWidth;
            // Each column is split evenly into RCV and ACV halves. In the 7.5 example, (4.66 -
            // 3.04) / 2 ≈ 0.81, before the trim at the end.
            BEFORE_SUB_WIDTH = (AFTER_LEFT - BEFORE_LEFT) / 2;
            BEFORE_RCV_LEFT = BEFORE_LEFT;
            BEFORE_ACV_LEFT = BEFORE_LEFT + BEFORE_SUB_WIDTH;
            #endregion Before Postion

            #region After Position
            CHANGE_LEFT *= percentWidth;
            AFTER_SUB_WIDTH = (CHANGE_LEFT - AFTER_LEFT) / 2;
            AFTER_RCV_LEFT = AFTER_LEFT;
            AFTER_ACV_LEFT = AFTER_LEFT + AFTER_SUB_WIDTH;
            #endregion After Position

            #region Change Position
            if (ShowQtyColumn)
            {
                // The change column is split into thirds: Qty, then RCV, then ACV. Without Qty it
                // is split into halves.
                CHANGE_SUB_WIDTH = (SEC_WIDTH - CHANGE_LEFT) / 3;
                CHANGE_QTY_LEFT = CHANGE_LEFT;
                CHANGE_RCV_LEFT = CHANGE_QTY_LEFT + CHANGE_SUB_WIDTH;
                CHANGE_ACV_LEFT = CHANGE_RCV_LEFT + CHANGE_SUB_WIDTH;

            }
            else
            {
                CHANGE_SUB_WIDTH = (SEC_WIDTH - CHANGE_LEFT) / 2;
                CHANGE_RCV_LEFT = CHANGE_LEFT;
                CHANGE_ACV_LEFT = CHANGE_LEFT + CHANGE_SUB_WIDTH;
            }
            #endregion Change Position

            // Each sub-column is trimmed by 0.05 so that adjacent numbers do not touch. In the 7.5
            // example, 0.81 becomes about 0.76.
            BEFORE_SUB_WIDTH -= .05f;
            AFTER_SUB_WIDTH -= .05f;
            CHANGE_SUB_WIDTH -= .05f;
        }

        /// <summary>
        /// Using PTDiffItemInfo to set up the new supp line right
        /// </summary>
        /// <param name="diffInfo">Object containing the values to add to the supplement line</param>
        /// <param name="top">Vertical position of where to place the next line</param>
        /// <param name="section">The section of the report being added to</param>
        private void AddSuppLine(PTDiffItemInfo diffInfo, float top, Section section)
        {
            // set some default-ish stuff
            string desc = diffInfo.Desc;
            // Description-only rows (field modifications) never get a line-number prefix. Other
            // rows get "N. " only when a line number exists.
            if (!diffInfo.DescOnly && !string.IsNullOrEmpty(diffInfo.LinNum))
            {
                // the following is a temporary fix! look for description-only lines (i.e. field modification lines)
                desc = string.Format("{0}. {1}", diffInfo.LinNum, diffInfo.Desc);
            }

            // but demand sync export to toggle the field modifications line
            double qtyDiff = ShowQtyColumn ? SysMath.Round(diffInfo.NewQty - diffInfo.OldQty, 2) : 0.0d;

            // pass it all along to the underlying inner worker
            AddSuppLine(desc, diffInfo.DescOnly, diffInfo.OldRCVAmount, diffInfo.OldACVAmount, diffInfo.NewRCVAmount, diffInfo.NewACVAmount,
                qtyDiff, diffInfo.NewRCVAmount - diffInfo.OldRCVAmount, diffInfo.NewACVAmount - diffInfo.OldACVAmount, top, section, diffInfo.Unit);
        }

        /// <summary>
        /// An "in all the values" type setup that allows to use raw, pre-calculated (XML Export) values, and/or other information (outside PTDiffItemInfo scope)
        /// </summary>
        /// <param name="desc">String, description of the item</param>
        /// <param name="descOnly">Boolean, if to stick in a field modification desc only item (i.e. for xml sync export)</param>
        /// <param name="oldRCV">Double, what the old RCV value was</param>
        /// <param name="oldACV">Double, what the old ACV value was</param>
        /// <param name="newRCV">Double, what the new RCV value is</param>
        /// <param name="newACV">Double, what the new ACV value is</param>
        /// <param name="qtyDiff">Double, what the quantity difference is</param>
        /// <param name="rcvDiff">Double, what the RCV value difference is</param>
        /// <param name="acvDiff">Double, what the ACV value difference is</param>
        /// <param name="top">Float, point from top where to start adding next line</param>
        /// <param name="section">Section object, to add the output to</param>
        /// <param name="unit">String, referring to the unit for the line item</param>
        private void AddSuppLine(string desc, bool descOnly, double oldRCV, double oldACV, double newRCV, double newACV, double qtyDiff, double rcvDiff, double acvDiff, float top, Section section, string unit)
        {
            // The tokens are built fresh on every call, so a row's formatting never inherits
            // changes such as the Qty-specific settings from an earlier row.
            NumericToken numberToken = new NumericToken(section.OrientationData);

            numberToken.Name = "NUM_TOK";
            numberToken.DataPath = "CUSTOM";
            numberToken.Font = new System.Drawing.Font("Times New Roman", 8F);
            numberToken.CurrencySymbol = true;
            numberToken.DecimalPlaces = 2;
            numberToken.Width = AFTER_LEFT - BEFORE_LEFT - SPACING;
            numberToken.Left = BEFORE_LEFT;
            numberToken.Height = 0.1725f;
            numberToken.Alignment = TextAlign.Center;
            numberToken.UseCommas = true;

            // list all the item an attribute
            TextToken itemToken = new TextToken(section.OrientationData);
            itemToken.Font = new System.Drawing.Font("Times New Roman", 8F);
            itemToken.Left = 0.3333f;
            // Description-only rows are indented a further 0.17 under their item.
            if (descOnly)
            {
                itemToken.Left += 0.17f;
            }

            itemToken.Width = BEFORE_LEFT - itemToken.Left - SPACING;
            itemToken.Height = 0.1725f;
            itemToken.Top = top;
            itemToken.CurrentValue = desc;
            // added 2014 03 07 for now to provide code transform to this value
            itemToken.UseCodes = descOnly;
            section.Add(itemToken.Copy());

            // Description-only rows print just the text, with no amounts.
            if (!descOnly)
            {
                // previous estimate
                numberToken.Left = BEFORE_RCV_LEFT;
                numberToken.Width = BEFORE_SUB_WIDTH;
                numberToken.Top = top;
                numberToken.CurrentValue = oldRCV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                section.Add(numberToken.Copy());

                numberToken.Left = BEFORE_ACV_LEFT;
                numberToken.Width = BEFORE_SUB_WIDTH;
                numberToken.Top = top;
                numberToken.CurrentValue = oldACV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                section.Add(numberToken.Copy());

                numberToken.Left = AFTER_RCV_LEFT;
                numberToken.Width = AFTER_SUB_WIDTH;
                numberToken.CurrentValue = newRCV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                section.Add(numberToken.Copy());

                numberToken.Left = AFTER_ACV_LEFT;
                numberToken.Width = AFTER_SUB_WIDTH;
                numberToken.CurrentValue = newACV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                section.Add(numberToken.Copy());

                //difference
                numberToken.Left = CHANGE_RCV_LEFT;
                numberToken.Width = CHANGE_SUB_WIDTH;
                numberToken.CurrentValue = rcvDiff.ToString(System.Globalization.CultureInfo.InvariantCulture);
                section.Add(numberToken.Copy());

                numberToken.Left = CHANGE_ACV_LEFT;
                numberToken.Width = CHANGE_SUB_WIDTH;
                numberToken.CurrentValue = acvDiff.ToString(System.Globalization.CultureInfo.InvariantCulture);
                section.Add(numberToken.Copy());

                if (ShowQtyColumn)
                {
                    // The unit is drawn in a narrow 0.12 slot at the right end of the Qty
                    // sub-column.
                    itemToken.Width = 0.12f;
                    itemToken.Left = CHANGE_QTY_LEFT + CHANGE_SUB_WIDTH - itemToken.Width;
                    itemToken.CurrentValue = unit;
                    itemToken.UseCodes = false;
                    section.Add(itemToken.Copy());

                    float qtyDiffWidth = CHANGE_SUB_WIDTH - itemToken.Width - 0.05f;

                    // A zero quantity change shows a centred "-" instead of a number. The method
                    // returns here because nothing else follows for this row.
                    if (SysMath.IsZero(qtyDiff))
                    {
                        itemToken.Left = CHANGE_QTY_LEFT;
                        itemToken.Width = qtyDiffWidth;
                        itemToken.CurrentValue = "-";
                        itemToken.Alignment = TextAlign.Center;
                       
                        // The token is added without a copy; this is safe only because the method
                        // returns right after.
                        section.Add(itemToken);

                        return;
                    }

                    // Quantity is not money: no currency symbol, and trailing zeros are stripped.
                    numberToken.CurrencySymbol = false;
                    numberToken.StripTrailingZero = true;
                    numberToken.Left = CHANGE_QTY_LEFT;
                    numberToken.Width = CHANGE_SUB_WIDTH - itemToken.Width - 0.05f;
                    numberToken.CurrentValue = qtyDiff.ToString(System.Globalization.CultureInfo.InvariantCulture);

                    // Only positive changes get an explicit "+". Negatives already carry their own
                    // sign.
                    if (SysMath.CompareDoubles(qtyDiff, 0.0d) > 0)
                    {
                        numberToken.PreSymbol = "+";
                    }

                    section.Add(numberToken.Copy());
                }
            }
        }

        /// <summary>
        /// Method to handle generating the Supp Totals section for the Supp Details Report
        /// </summary>
        /// <param name="baseSecLeft">Float, where to position the section</param>
        /// <param name="baseSecWidth">Float, width of the section</param>
        /// <param name="supplementNumber">Integer, Supp Number</param>
        /// <param name="totalRcvDiff">Double, Total RCV Changes</param>
        /// <param name="totalAcvDiff">Double, Total ACV Changes</param>
        /// <param name="orientation">OrientationData object, to get info from if it exists</param>
        /// <returns>Section object</returns>
        public Section GenerateTotalsSection(float baseSecLeft, float baseSecWidth, int supplementNumber, double totalRcvDiff, double totalAcvDiff, OrientationData orientation)
        {
            // Recomputes the same column positions so the totals line up under the details section
            // built at the same width.
            SetPositioningVariables(baseSecWidth);

            Section mySec = new Section(orientation)
            {
                Width = SEC_WIDTH,
                Left = baseSecLeft,
                Name = "SUPP_DETAILS_TOTAL_CHANGES",
                DataPath = "CUSTOM"
            };

            //set up the supp details line tokens
            LineToken horizLine = new LineToken(orientation)
            {
                Name = "HORIZ_LINE",
                Width = SEC_WIDTH,
                LineHeight = LINE_WIDTH,
                Height = LINE_WIDTH
            };
            mySec.Add(horizLine.Copy());

            // vert lines to draw dividing columns
            LineToken vertLine = (LineToken)horizLine.Copy();

            vertLine.Name = "VERT_LINE";
            vertLine.Direction = LineDirection.Vertical;
            vertLine.Width = LINE_WIDTH;

            vertLine.FillSection = true;
            mySec.Add(vertLine.Copy());
            vertLine.Left = SEC_WIDTH - LINE_WIDTH;
            // Only the outer edges get dividers; this section has no previous or current columns.
            mySec.Add(vertLine.Copy());

            // setup the header tokens
            TextToken headerToken = new TextToken(orientation)
            {
                Name = "COL_HEADER_TOKEN",
                Font = new System.Drawing.Font("Times New Roman", 8F, System.Drawing.FontStyle.Bold),
                Top = 0.05f,
                Alignment = TextAlign.Center,
                Left = CHANGE_RCV_LEFT,
                Width = CHANGE_SUB_WIDTH,
                CurrentValue = RS.REP_UI_PROP_RCV // was "RCV" in SysDef strings
            };
            mySec.Add(headerToken.Copy());

            headerToken.Left = CHANGE_ACV_LEFT;
            headerToken.Width = CHANGE_SUB_WIDTH;
            headerToken.CurrentValue = RS.EWD2_ACV; // was "ACV" in SysDef strings
            mySec.Add(headerToken.Copy());

            horizLine.Top = headerToken.Top + 0.16f;
            mySec.Add(horizLine.Copy());

            // add change sub total section
            TextToken changeTotalHeaderToken = new TextToken(orientation)
            {
                Font = new System.Drawing.Font("Times New Roman", 10F, System.Drawing.FontStyle.Bold),
                Width = CHANGE_LEFT - SPACING - SPACING,
                Height = 0.205f,
                Left = SPACING,
                Top = horizLine.GetObjectTopPlusHeight() + SPACING
            };

            // in sync mode, pass in supplement number of zero (0), which we'll handle
            string addSupplementNumber = supplementNumber > 0 ? supplementNumber.ToString() : string.Empty;

            changeTotalHeaderToken.CurrentValue = RemoveACVPmtFromNetChangeLabel ? RS.PTD_TOTAL_NET_CHG_SUP(addSupplementNumber) : RS.PTD_TOTAL_NET_CHG_SUP_ACV_PMT(addSupplementNumber);

            mySec.Add(changeTotalHeaderToken.Copy());

            // add on the rcv amounts
            NumericToken numberToken = new NumericToken(orientation)
            {
                Name = "NUM_TOK",
                DataPath = "CUSTOM",
                Font = new System.Drawing.Font("Times New Roman", 8F, System.Drawing.FontStyle.Bold),
                CurrencySymbol = true,
                DecimalPlaces = 2,
                Top = changeTotalHeaderToken.Top,
                Width = CHANGE_SUB_WIDTH,
                Left = CHANGE_RCV_LEFT,
                Height = changeTotalHeaderToken.Height,
                Alignment = TextAlign.Center,
                UseCommas = true,
                CurrentValue = totalRcvDiff.ToString(System.Globalization.CultureInfo.InvariantCulture)
            };

            mySec.Add(numberToken.Copy());
            numberToken.Left = CHANGE_ACV_LEFT;
            numberToken.CurrentValue = totalAcvDiff.ToString(System.Globalization.CultureInfo.InvariantCulture);
            mySec.Add(numberToken.Copy());

            //// add last horizline
            horizLine.Top = Section.TotalHeight(mySec.Children);
            mySec.Add(horizLine.Copy());

            // reset height to include new items
            mySec.Height = Section.TotalHeight(mySec.Children);

            return mySec;
        }
    }
}
