/*
 * Builds the report sections that compare a supplement's items before and after a change. Each row
 * shows the prior RCV and ACV, the current RCV and ACV, and the change, with an optional quantity
 * change. GenerateSection lays out the column header, then the added, removed and modified item
 * groups with their subtotals, then deferred items, other charges, direct replacement and the net
 * change line. GenerateTotalsSection builds a small box holding only the overall RCV and ACV
 * change. Both first call SetPositioningVariables, which scales the column geometry fields to the
 * requested width. The AddSuppLine overloads use those fields to place each row at a running
 * vertical position.
 */
using System;
using System.Linq;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.PaymentTracker;
using System.Drawing;
using Ixrerio.Data.Res;

namespace Ixrerio.Rpt.DataParse
{
    /// <summary>
    /// Column geometry lives in mutable instance fields that SetPositioningVariables rewrites in
    /// place, so one instance carries its scaled layout from one call to the next. Token templates
    /// are built once per call, then moved and relabelled, and a copy of each state is added to the
    /// section.
    /// </summary>
    public class PTPrintSuppDetailsWithRCV
    {
        /// <summary>
        /// LINE_WIDTH is the thickness of every rule and the width of the vertical rules. SPACING
        /// serves as vertical gap, left indent and width trim throughout the layout.
        /// </summary>
        private const float LINE_WIDTH = 0.01f;
        private const float SPACING = 0.1f;

        /// <summary>
        /// When set, the second-row RCV, ACV and Qty labels are centred in their sub-columns;
        /// otherwise they are left aligned.
        /// </summary>
        public bool AlignHeaderTokensRight { get; set; }

        /// <summary>
        /// These are derived by SetPositioningVariables. The change group spans from CHANGE_LEFT to
        /// the right edge and is split into RCV and ACV sub-columns, or into Qty, RCV and ACV when
        /// ShowQtyColumn is set.
        /// </summary>
        private float CHANGE_SUB_WIDTH;
        private float CHANGE_QTY_LEFT;
        private float CHANGE_RCV_LEFT;
        private float CHANGE_ACV_LEFT;

        /// <summary>
        /// The current-value group runs from AFTER_LEFT to CHANGE_LEFT and is split in half, RCV
        /// first.
        /// </summary>
        private float AFTER_SUB_WIDTH;
        private float AFTER_RCV_LEFT;
        private float AFTER_ACV_LEFT;

        /// <summary>
        /// The prior-value group runs from BEFORE_LEFT to AFTER_LEFT and is split in half, RCV
        /// first.
        /// </summary>
        private float BEFORE_SUB_WIDTH;
        private float BEFORE_RCV_LEFT;
        private float BEFORE_ACV_LEFT;

        /// <summary>
        /// Selects which of two resource strings titles the body, RS.CHANGES when set and
        /// RS.PTD_ACV_CHG otherwise.
        /// </summary>
        public bool ChangeACVChangesToChanges { get; set; }
        /// <summary>
        /// Selects which resource formatter produces the net change labels in both GenerateSection
        /// and GenerateTotalsSection.
        /// </summary>
        public bool RemoveACVPmtFromNetChangeLabel { get; set; }
        /// <summary>
        /// Besides adding the Qty header and per-row quantity cells, this makes
        /// SetPositioningVariables reset the group lefts to narrower fixed values before scaling.
        /// </summary>
        public bool ShowQtyColumn { get; set; }
        /// <summary>
        /// When set, each group subtotal label is shifted right by SPACING; the rule under it still
        /// starts at the unshifted left.
        /// </summary>
        public bool IndentSubtotalLines { get; set; }

        /// <summary>
        /// When non-empty, this text is passed to the net change label formatter, alone or after
        /// the supplement number.
        /// </summary>
        public string CoverageToAppendToNetChangeLabel { get; set; }

        /// <summary>
        /// Defaults describe a 10.5-wide layout. SetPositioningVariables overwrites them with
        /// scaled values, so later calls start from the last scaled layout unless ShowQtyColumn
        /// resets them.
        /// </summary>
        private float SEC_WIDTH = 10.5f;
        private float BEFORE_LEFT = 4.256757f;
        private float AFTER_LEFT = 6.527027f;
        private float CHANGE_LEFT = 8.513514f;

        /// <summary>
        /// Returns one section whose header is a copy of the column heading block and whose body
        /// grows downward by advancing curTop after each row. Blocks are only emitted when they
        /// have content, except the final net change line, which depends only on isUnpaid. The
        /// section height is measured from its children at the end.
        /// </summary>
        public Section GenerateSection(PTDiffs diffs, int supplementNumber, float baseSecLeft, 
            float baseSecWidth, bool isUnpaid, bool isTorsarix)
        {
            // Must run before any token is placed, because every left and width below reads the
            // fields it sets.
            SetPositioningVariables(baseSecWidth);

            // If supp 0, don't print it so it will show totals from xact straight up.
            string suppNumStr = supplementNumber < 1 ? string.Empty : supplementNumber.ToString();

            #region Create the objects

            Section section = new Section();
            section.Width = SEC_WIDTH;
            section.Left = baseSecLeft;
            section.Name = "SUPP_DETAILS";
            section.DataPath = "CUSTOM";
            section.Width = SEC_WIDTH;

            // One horizontal template is reused for every rule in the section. The first copy,
            // with no Top set, becomes the top border.
            LineToken horizLine = new LineToken();
            horizLine.Name = "HORIZ_LINE";
            horizLine.Width = SEC_WIDTH;
            horizLine.LineHeight = LINE_WIDTH;
            horizLine.Height = LINE_WIDTH;
            section.Add(horizLine.Copy());

            // Five vertical rules fill the section height: the two outer edges and one separator
            // at each of BEFORE_LEFT, AFTER_LEFT and CHANGE_LEFT.
            LineToken vertLine = (LineToken)horizLine.Copy();
            vertLine.Name = "VERT_LINE";
            vertLine.Direction = LineDirection.Vertical;
            vertLine.Width = LINE_WIDTH;
            vertLine.FillSection = true;

            // Left has not been set on the template yet, so this first copy takes the token's
            // default Left as the left edge.
            section.Add(vertLine.Copy());                   // left margin
            vertLine.Left = SEC_WIDTH - LINE_WIDTH;
            section.Add(vertLine.Copy());                   // right side
            vertLine.Left = BEFORE_LEFT;
            section.Add(vertLine.Copy());                   // separator after description
            vertLine.Left = AFTER_LEFT;
            section.Add(vertLine.Copy());                   // separator after prior actual
            vertLine.Left = CHANGE_LEFT; 
            section.Add(vertLine.Copy());                   // separator change

            // headerTok is reused as a template for the whole method. It first makes the two
            // header rows, then the group labels, then the subtotal labels.
            TextToken headerTok = new TextToken();
            headerTok.Name = "HEADER_TOKEN";
            headerTok.Font = new Font("Times New Roman", 8, FontStyle.Bold);
            headerTok.Width = BEFORE_LEFT;
            headerTok.Top += 0.05f;
            headerTok.Alignment = TextAlign.Left;
            headerTok.CurrentValue = RS.PTD_DESC;
            
            section.Add(headerTok.Copy());                  // Header Desc
            
            headerTok.CurrentValue = RS.PTD_PREV;
            headerTok.Left = BEFORE_LEFT;
            // The Previous and Current labels span both sub-columns of their group, which is twice
            // the trimmed sub-width.
            headerTok.Width = BEFORE_SUB_WIDTH * 2;
            headerTok.Alignment = TextAlign.Left;
            section.Add(headerTok.Copy());                   // Header Previous
            
            headerTok.CurrentValue = RS.PTD_CURR;
            headerTok.Left = AFTER_LEFT;
            headerTok.Width = AFTER_SUB_WIDTH * 2;
            headerTok.Alignment = TextAlign.Left;
            section.Add(headerTok.Copy());                         // Header Current
            
            headerTok.CurrentValue = RS.PTD_NET_CHG;
            headerTok.Left = CHANGE_LEFT;
            headerTok.Width = CHANGE_SUB_WIDTH * 2;
            headerTok.Alignment = TextAlign.Left;
            // This second assignment wins, so the Net Change label stretches from CHANGE_LEFT to
            // the section's right edge.
            headerTok.Width = SEC_WIDTH - CHANGE_LEFT;
            section.Add(headerTok.Copy());                    // Header Change

            // The second header row sits exactly one token height below the first and holds the
            // per-column RCV, ACV and Qty labels.
            headerTok.Top += headerTok.Height;
            headerTok.Left = BEFORE_RCV_LEFT;
            headerTok.Width = BEFORE_SUB_WIDTH;
            headerTok.Alignment = AlignHeaderTokensRight ? TextAlign.Center : TextAlign.Left;
            headerTok.CurrentValue = "RCV";
            section.Add(headerTok.Copy());                   // Header RCV

            headerTok.Left = BEFORE_ACV_LEFT;
            headerTok.Width = BEFORE_SUB_WIDTH;
            headerTok.CurrentValue = "ACV";
            section.Add(headerTok.Copy());                   // Header ACV

            headerTok.Left = AFTER_RCV_LEFT;
            headerTok.Width = AFTER_SUB_WIDTH;
            headerTok.CurrentValue = "RCV";
            section.Add(headerTok.Copy());                   // Header RCV

            headerTok.Left = AFTER_ACV_LEFT;
            headerTok.Width = AFTER_SUB_WIDTH;
            headerTok.CurrentValue = "ACV";
            section.Add(headerTok.Copy());                   // Header ACV

            // The Qty label occupies the first third of the change group only when
            // SetPositioningVariables split that group into three.
            if (ShowQtyColumn)
            {
                headerTok.Left = CHANGE_QTY_LEFT;
                headerTok.Width = CHANGE_SUB_WIDTH;
                headerTok.CurrentValue = RS.EWD2_QTY;
                section.Add(headerTok.Copy());                   // Header Qty
            }

            headerTok.Left = CHANGE_RCV_LEFT;
            headerTok.Width = CHANGE_SUB_WIDTH;
            headerTok.CurrentValue = "RCV";
            section.Add(headerTok.Copy());                   // Header RCV

            headerTok.Left = CHANGE_ACV_LEFT;
            headerTok.Width = CHANGE_SUB_WIDTH;
            headerTok.CurrentValue = "ACV";
            section.Add(headerTok.Copy());                   // Header ACV

            // This rule sits 0.16 below the top of the second header row, under the column labels.
            horizLine.Top = headerTok.Top + 0.16f;
            section.Add(horizLine.Copy());

            // Body content starts at 0.3. The title added below advances curTop to 0.3 + 0.1 +
            // 0.205 = 0.605.
            float curTop = 0.3f;
            
            // This sets this text token.
            headerTok.Top = curTop;
            // headerTok now becomes the right-aligned group label in the description column. It
            // starts as the Added text, and the end of each pass changes it for the next group.
            headerTok.Left = SPACING;
            headerTok.Width = (BEFORE_LEFT - 0.5f);
            headerTok.Alignment = TextAlign.Right;
            headerTok.CurrentValue = RS.PTD_ADD;

            // Only numTok.Height is relied on for row spacing later. Its Left, Top and Width are
            // repositioned when it is reused for subtotal values.
            NumericToken numTok = new NumericToken();
            numTok.Name = "NUM_TOK";
            numTok.DataPath = "CUSTOM";
            numTok.Font = new Font("Times New Roman", 8);
            numTok.CurrencySymbol = true;
            numTok.DecimalPlaces = 2;
            numTok.Width = AFTER_LEFT - BEFORE_LEFT - SPACING;
            numTok.Left = BEFORE_LEFT;
            numTok.Height = 0.1725f;
            numTok.Alignment = TextAlign.Center;
            numTok.UseCommas = true;

            // This sets the bold ending text token.
            NumericToken totalNumTok = (NumericToken)numTok.Copy();
            // Bold copy used for every total line. Each total sets its own Left and Top, but not
            // always its Width, so Width can carry over from an earlier total.
            totalNumTok.Font = new Font("Times New Roman", 8, FontStyle.Bold);

            // This sets the reg tot text token.
            TextToken regTotTok = new TextToken();
            regTotTok.Font = new Font("Times New Roman", 8);
            regTotTok.Left = 0.75f;
            regTotTok.Width = BEFORE_LEFT - regTotTok.Left - SPACING;
            regTotTok.Height = 0.1725f;

            // This sets the ending text token.
            TextToken endingText = new TextToken();
            // endingText is the template for block titles and for the bold total labels. It is
            // wider and taller than the row text.
            endingText.Font = new Font("Times New Roman", 10, FontStyle.Bold);
            endingText.Width = BEFORE_LEFT - SPACING - SPACING;
            endingText.Height = 0.205f;
            endingText.Left = SPACING;
            endingText.Top = curTop;
            endingText.CurrentValue = ChangeACVChangesToChanges ? RS.CHANGES : RS.PTD_ACV_CHG;

            // This title is the last token of the heading block. Everything added so far is copied
            // into the section header next.
            section.Add(endingText.Copy());
            curTop += SPACING + endingText.Height;

            #endregion

            // The copy is resized to its contents. Its vertical rules are then given that height
            // so the header draws its own separators across its full depth.
            Section headerSection = (Section)section.Copy();
            headerSection.ResizeToContents();
            float lineHeight = headerSection.Height;

            foreach (TokenBase tb in headerSection.Children)
            {
                vertLine = tb as LineToken;
                if (vertLine != null && vertLine.Direction == LineDirection.Vertical)
                {
                    vertLine.Height = lineHeight; 
                }
            }
            // The header height adds the copy's Top to its Height, so any top offset of the copied
            // block is not cut off.
            section.CreateSectionHeader();
            section.SectionHeader.Height = headerSection.Height + headerSection.Top;
            section.SectionHeader.Add(headerSection);

            #region Sort and Add Supp Diffs
            // regTot only receives out values from the Has... checks below; it is not read
            // afterward.
            double regTot = 0;
            // The three passes below step type through Added, Removed and Modified. It is advanced
            // at the end of each pass together with the label text.
            PTDiffType type = PTDiffType.Added;
            bool isFirst;

            #region First run - Add Sub Lines
            bool hasItemsOfThisType = false;
            string curHeader;
            bool hasSupLines = false;
            int diffCount = diffs.ItemCount;
            // Each pass scans every item and keeps only those of the current type, so items of one
            // type need not be adjacent in diffs.
            for (int i = 0; i < 3; i++)
            {
                // curHeader is reset per pass, so a header that appears in two types is printed
                // again in each group.
                isFirst = true;
                curHeader = string.Empty;

                #region Add each section of diffs
                for (int j = 0; j < diffCount; j++)
                {
                    // A sub-header is printed whenever the header differs from the previous
                    // matching item, so an order of headers A, B, A prints A twice.
                    PTDiffItemInfo info = diffs[j];
                    if (info.Type != type) continue;

                    if (isFirst)
                    {
                        isFirst = false;
                        hasItemsOfThisType = true;
                        headerTok.Top = curTop;
                        section.Add(headerTok.Copy());  // Add change text

                        // Make it bigger than the header
                        curTop += headerTok.Height;
                    }

                    // Add the header
                    if (info.Header != curHeader)
                    {
                        // Sub-headers are indented one SPACING right of the group label, at the
                        // same vertical step.
                        TextToken headerText = (TextToken)headerTok.Copy();
                        headerText.Left += SPACING;
                        headerText.CurrentValue = info.Header;
                        headerText.Top = curTop;

                        section.Add(headerText.Copy());  // Add change text
                        curHeader = info.Header;

                        // Make it bigger than the header
                        curTop += headerTok.Height;
                    }

                    // Add the token
                    AddSuppLine(info, curTop, section);

                    // Each item row advances 0.1725 + 0.1 = 0.2725.
                    curTop += numTok.Height + SPACING;
                }
                #endregion

                #region Add Totals of Section
                // The subtotal is written only for a pass that produced rows. hasSupLines then
                // records that at least one group was printed.
                if (hasItemsOfThisType)
                {
                    hasSupLines = true;
                    hasItemsOfThisType = false;
                    // Now add the total lines.
                    headerTok.Top = curTop;
                    // numTok is moved to the change group for the subtotal, and rcvNum takes the
                    // RCV position. Both share curTop.
                    numTok.Left = CHANGE_ACV_LEFT;
                    numTok.Top = curTop;
                    numTok.Width = CHANGE_SUB_WIDTH;
                    NumericToken rcvNum = (NumericToken)numTok.Copy();
                    rcvNum.Left = CHANGE_RCV_LEFT;

                    // Removed totals are negated so they read as reductions. A
                    // TotalItemsRemovedACV of 250 prints as -250.
                    if (type == PTDiffType.Added)
                    {
                        headerTok.CurrentValue = RS.PTD_SUB_ADDED;
                        numTok.CurrentValue = diffs.TotalItemsAddedACV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        rcvNum.CurrentValue = diffs.TotalItemsAddedRCV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (type == PTDiffType.Removed)
                    {
                        headerTok.CurrentValue = RS.PTD_SUB_DELETED;
                        numTok.CurrentValue = (-1 * diffs.TotalItemsRemovedACV).ToString(System.Globalization.CultureInfo.InvariantCulture);
                        rcvNum.CurrentValue = (-1 * diffs.TotalItemsRemovedRCV).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        headerTok.CurrentValue = RS.PTD_SUB_CHANGED;
                        numTok.CurrentValue = diffs.TotalItemsModifiedACV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        rcvNum.CurrentValue = diffs.TotalItemsModifiedRCV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                    // Only the added copy is indented. headerTok keeps its unindented Left, which
                    // the rule below reads.
                    var htoken = headerTok.Copy();
                    if ( this.IndentSubtotalLines )
                    {
                        htoken.Left += SPACING;
                    }
                    section.Add( htoken );
                    section.Add(numTok.Copy());
                    section.Add(rcvNum);
                    
                    curTop += numTok.Height;

                    // The rule under the subtotal runs from the group label's left edge to the
                    // right border.
                    horizLine.Height = horizLine.LineHeight;
                    horizLine.Left = headerTok.Left;
                    horizLine.Width = SEC_WIDTH - horizLine.Left;
                    horizLine.Top = curTop;
                
                    section.Add(horizLine.Copy());

                    curTop += horizLine.Height;
                    // Extra space is added only between groups, not after the third.
                    if (i < 2) curTop += SPACING; // Add a little space to start the new lines.

                    #endregion
                }
                // The label and type are advanced even when the pass printed nothing. This keeps
                // the three passes aligned with Added, Removed and Modified.
                if (i == 0)
                {
                    headerTok.CurrentValue = RS.PTD_DEL;
                    type = PTDiffType.Removed;
                }
                else if (i == 1)
                {
                    headerTok.CurrentValue = RS.PTD_CHG;
                    type = PTDiffType.Modified;
                }
            }
            #endregion

            #region Add Sub-Total
            // The combined total is printed only when some group existed and further blocks will
            // follow. Because || short-circuits, later Has... calls are skipped once an earlier
            // one returns true.
            if (hasSupLines)
            {
                if (isUnpaid || diffs.HasDeferredItems() ||
                    diffs.HasPermitOrFeeDifference(out regTot) ||
                    diffs.HasDeductibleDifference(out regTot) ||
                    diffs.HasSalvageDifference(out regTot) ||
                    diffs.HasSettlementFactorDifference(out regTot) ||
                    diffs.HasAdvancePayments(out regTot) ||
                    diffs.HasACVPayments(out regTot))
                {
                    // This is the total line for items changed.
                    curTop += 0.02f;
                    endingText.CurrentValue = RS.PTD_TOT;
                    endingText.Top = curTop;
                    section.Add(endingText.Copy());

                    totalNumTok.Left = CHANGE_ACV_LEFT;
                    totalNumTok.Width = CHANGE_SUB_WIDTH;
                    totalNumTok.Top = curTop;
                    // ACV total = added + modified − removed. For example, 100 + 40 − 30 gives
                    // 110; the RCV total is built the same way.
                    totalNumTok.CurrentValue = (diffs.TotalItemsAddedACV +
                        diffs.TotalItemsModifiedACV - diffs.TotalItemsRemovedACV).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    section.Add(totalNumTok.Copy());

                    totalNumTok.Left = CHANGE_RCV_LEFT;
                    totalNumTok.Width = CHANGE_SUB_WIDTH;
                    totalNumTok.Top = curTop;
                    totalNumTok.CurrentValue = (diffs.TotalItemsAddedRCV +
                        diffs.TotalItemsModifiedRCV - diffs.TotalItemsRemovedRCV).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    section.Add(totalNumTok.Copy());

                    curTop += SPACING + totalNumTok.Height;
                }
            }
            #endregion

            #region Add Deferred Stuff
            // The deferred title is placed on the first deferred item. It is followed by one row
            // per item with no SPACING between rows.
            endingText.Top = curTop;
            endingText.CurrentValue = RS.PTD_DEF_PAY_DEL;

            bool firstTime = true;
            bool defPayLines = false;

            int count = diffs.ItemCount;
            PTDiffItemInfo info2;
            for (int i = 0; i < count; i++)
            {
                info2 = diffs[i];

                if (info2.Type == PTDiffType.Deferred)
                {
                    if (firstTime)
                    {
                        defPayLines = true;
                        firstTime = false;
                        endingText.Top = curTop;
                        section.Add(endingText.Copy());  // Add Change Text
                        curTop += endingText.Height;
                    }
                   
                    AddSuppLine(info2, curTop, section);
                    curTop += numTok.Height;
                }
            }

            // The deferred total is the negated DeletedRCBPaid, placed at CHANGE_LEFT. Only Left
            // and Top are set, so its width is whatever the previous total left.
            if (defPayLines)
            {
                horizLine.Height = horizLine.LineHeight;
                horizLine.Left = endingText.Left;
                horizLine.Width = SEC_WIDTH - horizLine.Left;
                horizLine.Top = curTop;

                section.Add(horizLine.Copy());

                curTop += horizLine.Height + 0.03f;
                endingText.CurrentValue = RS.PTD_TOT;
                endingText.Top = curTop;

                section.Add(endingText.Copy());  // Add Change Text

                totalNumTok.Left = CHANGE_LEFT;
                totalNumTok.Top = curTop;
                totalNumTok.CurrentValue = (-1 * diffs.DeletedRCBPaid).ToString(System.Globalization.CultureInfo.InvariantCulture);
                section.Add(totalNumTok.Copy());

                curTop += SPACING + totalNumTok.Height;
            }
            #endregion

            #region Do Other Items
            // curTop is advanced for the Other Changes title before it is known whether any line
            // follows. The gap therefore remains even when no other-charge line is printed.
            endingText.Top = curTop;
            endingText.CurrentValue = RS.PTD_OTHER_CHG;
            curTop += endingText.Height;

            // supChgTot adds the permit and fee change and subtracts each later amount. For
            // example, a permit change of 50 and a deductible change of 500 give 50 − 500 = −450.
            double subChgTot = 0;
            double supChgTot = 0;
            string label;
            bool hasAnySub = false;

            // Permit and fee rows repeat the old and new values in both the RCV and ACV columns,
            // and show the change unnegated in both change columns.
            if (diffs.HasPermitOrFeeDifference(out subChgTot))
            {
                hasAnySub = true;
                AddSuppLine(RS.PTD_PERM_FEE, false,
                    diffs.OldPermitAndFees, diffs.OldPermitAndFees,
                    diffs.NewPermitAndFees, diffs.NewPermitAndFees,
                    0, subChgTot, subChgTot, curTop, section, string.Empty);

                curTop += numTok.Height;
            }

            // These accumulation lines run outside the if, so they use whatever each Has... call
            // wrote to subChgTot even when it returned false.
            supChgTot += subChgTot;

            // The settlement factor label depends on isTorsarix. Its change, like the deductible,
            // salvage and payment rows below, is shown negated.
            if (diffs.HasSettlementFactorDifference(out subChgTot))
            {
                hasAnySub = true;
                label = isTorsarix ? RS.SOL_RPS : RS.PTD_SETTLEMENT_FACTOR;
                AddSuppLine(label, false,
                    diffs.OldSettlementFactor, diffs.OldSettlementFactor,
                    diffs.NewSettlementFactor, diffs.NewSettlementFactor,
                    0, -subChgTot, -subChgTot, curTop, section, string.Empty);

                curTop += numTok.Height;
            }

            supChgTot -= subChgTot;

            // A deductible that rises by 500 shows −500 in both change columns and reduces
            // supChgTot by 500.
            if (diffs.HasDeductibleDifference(out subChgTot))
            {
                hasAnySub = true;
                AddSuppLine(RS.PTD_D, false,
                    diffs.OldDeduct, diffs.OldDeduct,
                    diffs.NewDeduct, diffs.NewDeduct,
                    0, -subChgTot, -subChgTot, curTop, section, string.Empty);

                curTop += numTok.Height;
            }

            supChgTot -= subChgTot;

            if (diffs.HasSalvageDifference(out subChgTot))
            {
                hasAnySub = true;
                AddSuppLine(RS.PTD_LUMP_SAL, false,
                    diffs.OldLumpSalvage, diffs.OldLumpSalvage,
                   diffs.NewLumpSalvage, diffs.NewLumpSalvage,
                   0, -subChgTot, -subChgTot, curTop, section, string.Empty);

                curTop += numTok.Height;
            }

            supChgTot -= subChgTot;

            // Payment rows show 0 as the old value and the payment as the new value in both
            // groups, with the negated payment as the change.
            if (diffs.HasAdvancePayments(out subChgTot))
            {
                hasAnySub = true;
                AddSuppLine(RS.PTD_ADV_PAY_MADE, false,
                    0, 0, subChgTot, subChgTot,
                    0, -subChgTot, -subChgTot, curTop, section, string.Empty);

                curTop += numTok.Height;
            }

            supChgTot -= subChgTot;

            if (diffs.HasACVPayments(out subChgTot))
            {
                hasAnySub = true;
                AddSuppLine(RS.PTD_ACV_PAY_MADE, false,
                    0, 0, subChgTot, subChgTot,
                    0, -subChgTot, -subChgTot, curTop, section, string.Empty);

                curTop += numTok.Height;
            }

            supChgTot -= subChgTot;

            // The title is added now, at the Top stored before the rows, so it lands above them.
            if (hasAnySub)
            {
                section.Add(endingText.Copy());

                horizLine.Height = horizLine.LineHeight;
                horizLine.Left = endingText.Left;
                horizLine.Width = SEC_WIDTH - horizLine.Left;
                horizLine.Top = curTop;

                section.Add(horizLine.Copy());

                curTop += horizLine.Height + 0.02f;
                endingText.CurrentValue = RS.PTD_TOT;
                endingText.Top = curTop;

                section.Add(endingText.Copy());  // Add Change Text

                // The same supChgTot is written to both the RCV and the ACV change columns.
                totalNumTok.Left = CHANGE_RCV_LEFT;
                totalNumTok.Width = CHANGE_SUB_WIDTH;
                totalNumTok.Top = curTop;
                totalNumTok.CurrentValue = supChgTot.ToString(System.Globalization.CultureInfo.InvariantCulture);
                section.Add(totalNumTok.Copy());

                totalNumTok.Left = CHANGE_ACV_LEFT;
                section.Add(totalNumTok.Copy());

                curTop += SPACING + totalNumTok.Height;
            }
            #endregion

            #region Add Direct Replacement
            // Direct replacement items follow the deferred pattern, but their rows step by
            // numTok.Height + SPACING.
            endingText.Top = curTop;
            endingText.CurrentValue = RS.PTD_DIRECT_REPLACEMENT;
            firstTime = true;
            bool drLines = false;

            for (int i = 0; i < count; i++)
            {
                info2 = diffs[i];

                if (info2.Type == PTDiffType.DirectReplacement)
                {
                    if (firstTime)
                    {
                        drLines = true;
                        firstTime = false;
                        endingText.Top = curTop;
                        section.Add(endingText.Copy());  // Add Change Text
                        curTop += endingText.Height;
                    }
                    
                    AddSuppLine(info2, curTop, section);
                    curTop += numTok.Height + SPACING;
                }
            }

            if (drLines)
            {
                // The subtotal label reuses headerTok, which still holds the right-aligned group
                // label geometry.
                headerTok.CurrentValue = RS.PTD_SUB_DIRECTREPLACEMENT;
                headerTok.Top = curTop;
                section.Add(headerTok.Copy());

                totalNumTok.Left = CHANGE_ACV_LEFT;
                totalNumTok.Width = CHANGE_SUB_WIDTH;
                totalNumTok.Top = curTop;
                totalNumTok.CurrentValue = diffs.TotalDirectReplacementACV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                section.Add(totalNumTok.Copy());

                totalNumTok.Left = CHANGE_RCV_LEFT;
                totalNumTok.Width = CHANGE_SUB_WIDTH;
                totalNumTok.Top = curTop;
                totalNumTok.CurrentValue = diffs.TotalDirectReplacementRCV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                section.Add(totalNumTok.Copy());

                curTop += SPACING + totalNumTok.Height;

                horizLine.Height = horizLine.LineHeight;
                // headerTok.Left is unindented here, so this rule starts at SPACING, like the
                // group rules.
                horizLine.Left = headerTok.Left;
                horizLine.Width = SEC_WIDTH - horizLine.Left;
                horizLine.Top = curTop;

                section.Add(horizLine.Copy());

                curTop += horizLine.Height + 0.03f;
            }
            #endregion

            #region Do the unpaid ending tokens
            // The net change line is emitted only when isUnpaid is false.
            if (!isUnpaid)
            {
                curTop += 0.03f;
                endingText.Top = curTop;

                // An empty supplement text is never passed as a second argument. Supplement 2 with
                // a coverage gives both values, while supplement 0 with a coverage passes the
                // coverage text alone to the single-argument formatter.
                object[] args = string.IsNullOrEmpty(CoverageToAppendToNetChangeLabel)
                    ? new object[] { suppNumStr }
                    : suppNumStr.Length == 0
                        ? new object[] { CoverageToAppendToNetChangeLabel }
                        : new object[] { suppNumStr, CoverageToAppendToNetChangeLabel };

                if (args.Length == 1)
                {
                    endingText.CurrentValue = RemoveACVPmtFromNetChangeLabel ? RS.PTD_NET_CHG_SUP(args[0]) : RS.PTD_NET_CHG_SUP_ACV_PMT(args[0]);
                }
                else
                {
                    endingText.CurrentValue = RemoveACVPmtFromNetChangeLabel ? RS.PTD_NET_CHG_SUP_COV(args[0], args[1]) : RS.PTD_NET_CHG_SUP_ACV_PMT_COV(args[0], args[1]);
                }

                // The label height is measured from its text so a long label can grow taller.
                // curTop is not advanced afterward; the section height below is measured instead.
                endingText.Height = endingText.CalculateHeight();
                section.Add(endingText.Copy());  // Add Change Text

                totalNumTok.Left = CHANGE_ACV_LEFT;
                totalNumTok.Width = CHANGE_SUB_WIDTH;
                totalNumTok.Top = curTop;
                // Both net totals are rounded to two decimals before formatting with the invariant
                // culture.
                totalNumTok.CurrentValue = SysMath.Round(diffs.TotalACV, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                section.Add(totalNumTok.Copy());

                totalNumTok.Left = CHANGE_RCV_LEFT;
                totalNumTok.CurrentValue = SysMath.Round(diffs.TotalRCV, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                section.Add(totalNumTok.Copy());
            }
            #endregion
            // The height is measured before the bottom rule is added and is not recomputed
            // afterward.
            section.Height = Section.TotalHeight(section.Children);

            horizLine.LineHeight = LINE_WIDTH;
            horizLine.Height = horizLine.LineHeight;
            horizLine.Left = 0;
            horizLine.Width = SEC_WIDTH - horizLine.Left;
            // Top = height − 0.01 + 0.01, so for a height of 3.2 the bottom rule starts at exactly
            // 3.2.
            horizLine.Top = section.Height - horizLine.Height + LINE_WIDTH;
            section.Add(horizLine.Copy());

            return section;
            #endregion
        }


        /// <summary>
        /// Scales the default or previous lefts by baseSecWidth / SEC_WIDTH and derives the
        /// sub-column lefts and widths from them. For 7.5 without Qty, f ≈ 0.714 gives BEFORE_LEFT
        /// ≈ 3.041, AFTER_LEFT ≈ 4.662 and CHANGE_LEFT ≈ 6.081. The change sub-width is then (7.5 −
        /// 6.081) / 2 − 0.05 ≈ 0.659.
        /// </summary>
        private void SetPositioningVariables(float baseSecWidth)
        {
            // With Qty, the lefts are reset to fixed values against a width of 10.5 before
            // scaling, so earlier calls do not affect them.
            if ( this.ShowQtyColumn )
            {
                // widen the Desc section
                this.BEFORE_LEFT = 3.625f;
                this.AFTER_LEFT = 5.625f;
                this.CHANGE_LEFT = 7.625f ;
                this.SEC_WIDTH = 10.5f;
            }

            // Proportionally rescale the positioning for new section width
            float f = baseSecWidth / this.SEC_WIDTH;
            // f uses the current SEC_WIDTH, so repeated calls keep each left at the same fraction
            // of the width.
            this.SEC_WIDTH = baseSecWidth;

            this.BEFORE_LEFT *= f;
            this.AFTER_LEFT *= f;
            // Each group's RCV sub-column starts at the group's left, and ACV starts halfway
            // across the group.
            this.BEFORE_SUB_WIDTH = (this.AFTER_LEFT - this.BEFORE_LEFT) / 2;
            this.BEFORE_RCV_LEFT = this.BEFORE_LEFT;
            this.BEFORE_ACV_LEFT = this.BEFORE_LEFT + this.BEFORE_SUB_WIDTH;

            this.CHANGE_LEFT *= f;
            this.AFTER_SUB_WIDTH = (this.CHANGE_LEFT - this.AFTER_LEFT) / 2;
            this.AFTER_RCV_LEFT = this.AFTER_LEFT;
            this.AFTER_ACV_LEFT = this.AFTER_LEFT + this.AFTER_SUB_WIDTH;

            if ( this.ShowQtyColumn )
            {
                // With Qty at width 10.5, the width is (10.5 − 7.625) / 3 ≈ 0.958, giving Qty at
                // 7.625, RCV ≈ 8.583 and ACV ≈ 9.542.
                this.CHANGE_SUB_WIDTH = (SEC_WIDTH - this.CHANGE_LEFT) / 3;
                this.CHANGE_QTY_LEFT = this.CHANGE_LEFT;
                this.CHANGE_RCV_LEFT = this.CHANGE_QTY_LEFT + this.CHANGE_SUB_WIDTH;
                this.CHANGE_ACV_LEFT = this.CHANGE_RCV_LEFT + this.CHANGE_SUB_WIDTH;
            }
            else
            {
                this.CHANGE_SUB_WIDTH = (SEC_WIDTH - this.CHANGE_LEFT) / 2;
                this.CHANGE_RCV_LEFT = this.CHANGE_LEFT ;
                this.CHANGE_ACV_LEFT = this.CHANGE_LEFT + this.CHANGE_SUB_WIDTH;
            }

            // Widths are trimmed only after every left is derived, leaving a 0.05 gap at the end
            // of each sub-column. The trim does not accumulate, because each call recomputes the
            // widths from the lefts.
            this.BEFORE_SUB_WIDTH -= 0.05f;
            this.AFTER_SUB_WIDTH -= 0.05f;
            this.CHANGE_SUB_WIDTH -= 0.05f;
        }


        /// <summary>
        /// Converts one item to the full overload's arguments. It derives the label, the quantity
        /// change and new − old for RCV and ACV, so an old RCV of 100 and a new RCV of 150 show 50.
        /// </summary>
        private void AddSuppLine(PTDiffItemInfo diffInfo, float top, Section section)
        {
            string desc = diffInfo.Desc;
            // Numbered rows read like "12. Desc"; description-only rows and rows with an empty
            // line number keep the bare text.
            if (!diffInfo.DescOnly && !string.IsNullOrEmpty(diffInfo.LinNum))
            {
                desc = string.Format("{0}. {1}", diffInfo.LinNum, diffInfo.Desc);
            }

            // The quantity change is computed and rounded to two decimals only when the Qty column
            // is shown; otherwise it stays 0 and is unused.
            double qtyDiff = this.ShowQtyColumn
                ? SysMath.Round(diffInfo.NewQty - diffInfo.OldQty, 2)
                : 0;

            this.AddSuppLine(desc, diffInfo.DescOnly, diffInfo.OldRCVAmount, diffInfo.OldACVAmount,
                diffInfo.NewRCVAmount, diffInfo.NewACVAmount, qtyDiff, diffInfo.NewRCVAmount - diffInfo.OldRCVAmount,
                diffInfo.NewACVAmount - diffInfo.OldACVAmount, top, section, diffInfo.Unit);
        }

        /// <summary>
        /// Adds one row at top: the description, then the six money cells unless descOnly, then the
        /// unit and quantity cells when the Qty column is shown. It relies on
        /// SetPositioningVariables having run.
        /// </summary>
        private void AddSuppLine(string desc, bool descOnly, double oldRCV, double oldACV,
            double newRCV, double newACV, double qtyDiff, double rcvDiff, double acvDiff, float top, 
            Section section, string unit)
        {
            #region Create the tokens
            // This row's numTok is separate from GenerateSection's template, so its changes below
            // affect only this row.
            NumericToken numTok = new NumericToken();
            numTok.Name = "NUM_TOK";
            numTok.DataPath = "CUSTOM";
            numTok.Font = new Font("Times New Roman", 8);
            numTok.CurrencySymbol = true;
            numTok.DecimalPlaces = 2;
            numTok.Width = AFTER_LEFT - BEFORE_LEFT - SPACING;
            numTok.Left = BEFORE_LEFT;
            numTok.Height = 0.1725f;
            numTok.Alignment = TextAlign.Center;
            numTok.UseCommas = true;

            TextToken supLineDesc = new TextToken();
            supLineDesc.Font = new Font("Times New Roman", 8);
            supLineDesc.Left = 0.3333f;
            if (descOnly) supLineDesc.Left += 0.17f; // don't have to factor in index numbers that are under 2 characters long(10-99)
            supLineDesc.Width = BEFORE_LEFT - supLineDesc.Left - SPACING;
            supLineDesc.Height = 0.1725f;
            supLineDesc.Top = top;
            supLineDesc.CurrentValue = desc;
            // Formatting codes are enabled only for description-only rows.
            supLineDesc.UseCodes = descOnly;

            section.Add(supLineDesc.Copy());
            #endregion

            #region Add diff lines
            // Description-only rows stop after the label and get no money or quantity cells.
            if (!descOnly)
            {
                numTok.Left = BEFORE_RCV_LEFT;
                numTok.Width = BEFORE_SUB_WIDTH;
                numTok.Top = top;
                numTok.CurrentValue = oldRCV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                section.Add(numTok.Copy());                   // Before RCV

                numTok.Left = BEFORE_ACV_LEFT;
                numTok.Width = BEFORE_SUB_WIDTH;
                numTok.Top = top;
                numTok.CurrentValue = oldACV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                section.Add(numTok.Copy());                   // Before ACV
                

                numTok.Left = AFTER_RCV_LEFT;
                numTok.Width = AFTER_SUB_WIDTH;
                numTok.CurrentValue = newRCV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                section.Add(numTok.Copy());                   // After RCV

                numTok.Left = AFTER_ACV_LEFT;
                numTok.Width = AFTER_SUB_WIDTH;
                numTok.CurrentValue = newACV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                section.Add(numTok.Copy());                   // After ACV

                numTok.Left = CHANGE_RCV_LEFT;
                numTok.Width = CHANGE_SUB_WIDTH;
                numTok.CurrentValue = rcvDiff.ToString(System.Globalization.CultureInfo.InvariantCulture);
                section.Add(numTok.Copy());                   // Change RCV

                numTok.Left = CHANGE_ACV_LEFT;
                numTok.Width = CHANGE_SUB_WIDTH;
                numTok.CurrentValue = acvDiff.ToString(System.Globalization.CultureInfo.InvariantCulture);
                section.Add(numTok.Copy());                   // Change ACV

                // The Qty cell is drawn as two parts: a fixed-width unit label at the right end,
                // and the quantity value in the remaining width.
                if (this.ShowQtyColumn)
                {
                    // Find the width of the difference qty and print just that
                    // print the UOM
                    supLineDesc.Width = 0.12f; // hardcoded width for now. 
                    // The unit is right-aligned in the Qty sub-column. Its left is CHANGE_QTY_LEFT
                    // + CHANGE_SUB_WIDTH − 0.12.
                    supLineDesc.Left = CHANGE_QTY_LEFT + CHANGE_SUB_WIDTH - supLineDesc.Width;
                    supLineDesc.CurrentValue = unit;
                    supLineDesc.UseCodes = false;
                    section.Add(supLineDesc.Copy());

                    float qtyWidth = CHANGE_SUB_WIDTH - supLineDesc.Width - 0.05f;

                    // print the qty value as text and center it
                    if (SysMath.IsZero(qtyDiff))
                    {
                        // A zero change prints a centred dash instead of a number.
                        supLineDesc.Left = CHANGE_QTY_LEFT;
                        supLineDesc.Width = qtyWidth;
                        supLineDesc.CurrentValue = "-";
                        supLineDesc.Alignment = TextAlign.Center;
                        // supLineDesc itself is added rather than a copy; it is not used again in
                        // this call.
                        section.Add(supLineDesc);
                    }
                    else
                    {
                        // This reconfigures numTok away from currency, so it must stay after every
                        // money cell. For example, an old quantity of 3 and a new quantity of 5.5
                        // print as +2.5.
                        numTok.CurrencySymbol = false;
                        numTok.StripTrailingZero = true;
                        numTok.Left = CHANGE_QTY_LEFT;
                        numTok.Width = CHANGE_SUB_WIDTH - supLineDesc.Width - 0.05f;
                        numTok.CurrentValue = qtyDiff.ToString(System.Globalization.CultureInfo.InvariantCulture);

                        // Only positive changes get the explicit plus prefix.
                        if (SysMath.CompareDoubles(qtyDiff, 0) > 0)
                        {
                            numTok.PreSymbol = "+";
                        }
                        section.Add(numTok.Copy());
                    }

                }
            }
            #endregion
        }

        /// <summary>
        /// Builds a bordered box with RCV and ACV headers over the change columns and one bold line
        /// of overall differences. Its height is measured after the bottom rule is added.
        /// </summary>
        public Section GenerateTotalsSection(float baseSecLeft, float baseSecWidth, int supplementNumber, 
            double totalRcvDiff, double totalAcvDiff)
        {

            // The column lefts used below come from this call, so the box lines up with
            // GenerateSection at the same width.
            SetPositioningVariables(baseSecWidth);

            #region Create the objects
            Section section = new Section();
            section.Width = SEC_WIDTH;
            section.Left = baseSecLeft;
            section.Name = "SUPP_DETAILS_TOTAL_CHANGES";
            section.DataPath = "CUSTOM";

            LineToken horizLine = new LineToken();
            horizLine.Name = "HORIZ_LINE";
            horizLine.Width = SEC_WIDTH;
            horizLine.LineHeight = LINE_WIDTH;
            horizLine.Height = LINE_WIDTH;
            section.Add(horizLine.Copy());

            LineToken vertLine = (LineToken)horizLine.Copy();
            vertLine.Name = "VERT_LINE";
            vertLine.Direction = LineDirection.Vertical;
            vertLine.Width = LINE_WIDTH;
            vertLine.FillSection = true;

            section.Add(vertLine.Copy());                   // left margin
            vertLine.Left = SEC_WIDTH - LINE_WIDTH;
            section.Add(vertLine.Copy());                   // right side

            TextToken headerTok = new TextToken();
            headerTok.Name = "COL_HEADER_TOKEN";
            headerTok.Font = new Font("Times New Roman", 8, FontStyle.Bold);
            headerTok.Top = 0.05f;
            headerTok.Alignment = TextAlign.Center;
            headerTok.Left = CHANGE_RCV_LEFT;
            headerTok.Width = CHANGE_SUB_WIDTH;
            headerTok.CurrentValue = RS.REP_UI_PROP_RCV;
            // columnHeaderTxt refers to the same token as headerTok, so the changes below move
            // that one template.
            TextToken columnHeaderTxt = headerTok;

            section.Add(columnHeaderTxt.Copy());

            columnHeaderTxt.Left = CHANGE_ACV_LEFT;
            columnHeaderTxt.Width = CHANGE_SUB_WIDTH;
            columnHeaderTxt.CurrentValue = RS.EWD2_ACV;

            section.Add(columnHeaderTxt.Copy());

            horizLine.Top = columnHeaderTxt.Top + 0.16f;
            section.Add(horizLine.Copy());
            #endregion

            #region Add overall change values
            // This sets the ending text token.
            TextToken endingText = new TextToken();
            endingText.Font = new Font("Times New Roman", 10, FontStyle.Bold);
            endingText.Width = CHANGE_LEFT - SPACING - SPACING;
            endingText.Height = 0.205f;
            endingText.Left = SPACING;
            // The label starts one SPACING below the header rule and spans up to the change
            // columns.
            endingText.Top = Section.GetObjectTopPlusHeight(horizLine) + SPACING;
            // A supplement number below 1 passes an empty string to the label formatter.
            endingText.CurrentValue = RemoveACVPmtFromNetChangeLabel
                ? RS.PTD_TOTAL_NET_CHG_SUP((supplementNumber > 0 ? supplementNumber.ToString() : string.Empty))
                : RS.PTD_TOTAL_NET_CHG_SUP_ACV_PMT((supplementNumber > 0 ? supplementNumber.ToString() : string.Empty));
            section.Add(endingText.Copy());

            NumericToken numTok = new NumericToken();
            numTok.Name = "NUM_TOK";
            numTok.DataPath = "CUSTOM";
            numTok.Font = new Font("Times New Roman", 8, FontStyle.Bold);
            numTok.CurrencySymbol = true;
            numTok.DecimalPlaces = 2;
            numTok.Top = endingText.Top;
            numTok.Width = CHANGE_SUB_WIDTH;
            numTok.Left = CHANGE_RCV_LEFT;
            numTok.Height = endingText.Height;
            numTok.Alignment = TextAlign.Center;
            numTok.UseCommas = true;
            numTok.CurrentValue = totalRcvDiff.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // tRcv is the same token as numTok; it is moved to the ACV column after the RCV copy
            // is added.
            NumericToken tRcv = numTok;
            section.Add(tRcv.Copy());

            tRcv.Left = CHANGE_ACV_LEFT;
            tRcv.CurrentValue = totalAcvDiff.ToString(System.Globalization.CultureInfo.InvariantCulture);

            section.Add(tRcv.Copy());
            #endregion

            #region Add Bottom Line and return do the height
            // The bottom rule is placed at the height measured from the children so far, below the
            // totals line.
            horizLine.Top = Section.TotalHeight(section.Children);
            section.Add(horizLine.Copy());
            
            // Measured again after adding the bottom rule so the section includes it.
            section.Height = Section.TotalHeight(section.Children);
            return section;
            #endregion
        }
    }
}
