/*
 * Builds the report block that lists payment override items as a bordered table, plus a thin
 * wrapper that prints one payment's worksheet followed by its note. PTPrintOverrideDeferredAmounts
 * fixes its column layout in the constructor, then GetSection calls GenerateSection, which fills a
 * cleared copy of the base section with one row section per distinct override line and ends by
 * calling AddColumnHeaders. GetSection then wraps that table under a bold heading, or returns an
 * empty or "no items" section when no override was found. The layout row, the copied section and
 * the override flag are instance state shared by these three methods. PTPrintPaymentDetailsReport
 * delegates the worksheet layout to PTPrintWorksheetReport and appends a comments section below
 * it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Report;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Report;
using RS = Jalterel.Core.ResourceStrings.Data.RS;

namespace Jalterel.Core.Report.PaymentTracker
{
    /// <summary>
    /// When payments are recorded, overrides can be added to payments.
    /// These will be printed on any payment receipt where this occurs.
    /// </summary>
    public class PTPrintOverrideDeferredAmounts
    {
        #region Constructors

        /// <summary>
        /// Wraps the single payment in a one-element list and delegates, so both constructors
        /// produce the same layout.
        /// </summary>
        public PTPrintOverrideDeferredAmounts(PTReportPaymentData doc, Section baseSection, bool deprec, bool printingApprovedOverridesReport = false, bool isSolveLioXCO = false)
            : this(new List<PTReportPaymentData>(new[] { doc }), baseSection, deprec, printingApprovedOverridesReport, isSolveLioXCO)
        { }

        /// <summary>
        /// Sets the column set from the flags and prepares an empty working section; no item data
        /// is read until GetSection runs.
        /// </summary>
        public PTPrintOverrideDeferredAmounts(IEnumerable<PTReportPaymentData> docs, Section baseSection, bool deprec, bool printingApprovedOverridesReport = false, bool isSolveLioXCO = false)
        {
            _docs = docs;
            _row = new Row();
            // Each column's name is also its lookup key for GetColumn and its header label, so
            // these resource strings must differ from one another.
            _row.AddColumn(new Column(false, SUPPLEMENT, .35f, .14f));
            _row.AddColumn(new Column(false, DESC, 1.65f, .14f));
            _row.AddColumn(new Column(true, RCT, .76f, .28f));
            _printingApprovedOverridesReport = printingApprovedOverridesReport;
            _deprec = deprec;
            // The depreciation columns exist only when deprec is set; GenerateSection and
            // AddColumnHeaders test the same flag before looking them up, so the two must stay in
            // step.
            if (_deprec)
            {
                _row.AddColumn(new Column(true, REC_DEPREC, .76f, .42f));
                _row.AddColumn(new Column(true, NON_REC_DEPREC, .76f, .56f));
            }

            _row.AddColumn(new Column(true, ARC, .76f, .28f));
            _row.AddColumn(new Column(true, OVERRIDE_AMOUNT, .76f, .14f));
            // The total override column is added only for this flag, and both later methods test
            // the stored copy of it before calling GetColumn on TOTAL_OVERRIDE.
            if (isSolveLioXCO)
            {
                _row.AddColumn(new Column(true, TOTAL_OVERRIDE, .76f, .14f));
            }
            _row.AddColumn(new Column(true, OVERRIDE_NOTES, 2f, .28f));
            // Position and width come from the caller's section, while the working section is a
            // copy with its children removed, so only the rows built here end up inside it.
            _top = baseSection.Top;
            _width = baseSection.Width;
            _sec = (Section)baseSection.Copy();
            _sec.CustomSection = false;
            _sec.Children.Clear();
            if (_fontSize > 12f)
                _fontSize = 12f;

            // Runs after every column has been added; the Left and Width values read from _row by
            // both layout methods are taken after this call.
            _row.ForceToSize(10f);
            _isSolveLioXCO = isSolveLioXCO;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Enumerated in full by each GenerateSection call.
        /// </summary>
        private IEnumerable<PTReportPaymentData> _docs;
        private Section _sec;
        private Row _row;
        private float _top;
        private float _width;
        private float _fontSize = 8f;
        /// <summary>
        /// Set as soon as one override row is built; GetSection uses it to choose between the table
        /// and an empty result.
        /// </summary>
        private bool _hasOverrideItems;
        private bool _deprec;
        /// <summary>
        /// Header labels, also used as the keys that find each column in _row.
        /// </summary>
        private readonly string SUPPLEMENT = RS.PTD_SUP;
        private readonly string DESC = RS.PTD_DESC;
        private readonly string RCT = RS.PTD_RC_TOTAL;
        private readonly string REC_DEPREC = RS.PTD_LESS_RD;
        private readonly string NON_REC_DEPREC = RS.PTD_LESS_NRD;
        private readonly string ARC = RS.PTD_ARC;
        private readonly string OVERRIDE_AMOUNT = RS.PTD_OVER_DEF;
        private readonly string TOTAL_OVERRIDE = RS.TOTAL_OVERRIDE_RPT;
        private readonly string OVERRIDE_NOTES = RS.PTD_NOTES;
        private bool _printingApprovedOverridesReport;
        private bool _isSolveLioXCO;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Create the wksheet section and any contained subsections
        /// </summary>
        private void GenerateSection()
        {
            var baseLineToken = new LineToken(_sec.OrientationData);
            TextToken textToken;
            var numericToken = new NumericToken(_sec.OrientationData);

            var sectionCount = 1;
            // Line numbers already printed, shared across every payment, so an override line that
            // appears in several payments is printed once, taken from the first payment that has
            // it.
            var coveredLineItems = new HashSet<string>();

            foreach (var paymentData in _docs)
            {
                foreach (var item in paymentData.Worksheet.NextOverrideItem())
                {
                    // Null items and repeated line numbers are skipped before any layout work or
                    // numbering happens.
                    if (item == null || coveredLineItems.Contains(item.LineNumber)) continue;

                    coveredLineItems.Add(item.LineNumber);
                    _hasOverrideItems = true;
                    // One iterative section per override line; sectionCount gives the names
                    // itemSection_1, itemSection_2 and so on in print order.
                    var itemSection = new Section(_sec.OrientationData);
                    itemSection.Height = 0.16f;
                    itemSection.Name = "itemSection_" + (sectionCount++);
                    itemSection.IsIterative = true;
                    itemSection.SizeToContents = false;
                    itemSection.SuppressIfEmpty = true;
                    itemSection.Top = 0.1823f; //0.05 + section header height
                    itemSection.Width = _width;
                    // A fresh vertical rule per row; its Left is moved and a copy is added at each
                    // border, so the same token gives the left edge and the later dividers.
                    baseLineToken = new LineToken(_sec.OrientationData);
                    baseLineToken.Direction = LineDirection.Vertical;
                    baseLineToken.Top = 0.0f;
                    baseLineToken.FillSection = true;
                    baseLineToken.Width = baseLineToken.LineHeight;
                    baseLineToken.Left = .0f;
                    itemSection.Add(baseLineToken.Copy());

                    textToken = new TextToken(_sec.OrientationData);
                    textToken.Font = FontCache.GetFont("Times New Roman", _fontSize);
                    textToken.Top = .05f;
                    // Cell text is inset 0.05 on the left and made 0.10 narrower, keeping it off
                    // the rules on both sides; every numeric and note cell below uses the same
                    // padding.
                    var cellLeft = (float)_row.GetColumn(DESC).Left;
                    var cellWidth = (float)_row.GetColumn(DESC).Width;
                    textToken.Left = cellLeft + .05f;
                    textToken.Width = cellWidth - .10f;
                    // Line number and description are joined with nothing between them.
                    textToken.CurrentValue = string.Format("{0}{1}", item.LineNumber, item.Description);
                    textToken.Alignment = TextAlign.Left;
                    itemSection.Add(textToken.Copy());
                    baseLineToken.Left = cellLeft + cellWidth;
                    itemSection.Add(baseLineToken.Copy());

                    //numeric cells
                    numericToken.Font = FontCache.GetFont("Times New Roman", _fontSize);
                    numericToken.Top = .05f;
                    numericToken.Alignment = TextAlign.Right;
                    numericToken.CurrencySymbol = true;
                    numericToken.DecimalPlaces = 2;
                    numericToken.UseCommas = true;

                    cellLeft = (float)_row.GetColumn(RCT).Left;
                    cellWidth = (float)_row.GetColumn(RCT).Width;
                    numericToken.Left = cellLeft + .05f;
                    numericToken.Width = cellWidth - .10f;
                    numericToken.Name = "ReplacementCost";
                    // Amounts are written with the invariant culture, so the decimal separator is
                    // a period whatever the current thread culture is.
                    numericToken.CurrentValue = item.Amounts.ReplacementCost.ToString(CultureInfo.InvariantCulture);
                    itemSection.Add(numericToken.Copy());

                    if (_deprec)
                    {
                        cellLeft = (float)_row.GetColumn(REC_DEPREC).Left;
                        cellWidth = (float)_row.GetColumn(REC_DEPREC).Width;
                        numericToken.Left = cellLeft + .05f;
                        numericToken.Width = cellWidth - .10f;
                        numericToken.Name = "RecDeprec";
                        numericToken.CurrentValue = item.Amounts.RecDeprec.ToString(CultureInfo.InvariantCulture);
                        // Depreciation amounts print with a leading minus because they reduce the
                        // replacement cost.
                        numericToken.PreSymbol = "-";
                        itemSection.Add(numericToken.Copy());

                        // The prefix is cleared right after each depreciation copy so the minus
                        // does not leak into the following cells.
                        numericToken.PreSymbol = "";
                        cellLeft = (float)_row.GetColumn(NON_REC_DEPREC).Left;
                        cellWidth = (float)_row.GetColumn(NON_REC_DEPREC).Width;
                        numericToken.Left = cellLeft + .05f;
                        numericToken.Width = cellWidth - .10f;
                        numericToken.Name = "NonRecDeprec";
                        numericToken.CurrentValue = item.Amounts.NonRecDeprec.ToString(CultureInfo.InvariantCulture);
                        numericToken.PreSymbol = "-";
                        itemSection.Add(numericToken.Copy());
                        numericToken.PreSymbol = "";
                    }

                    cellLeft = (float)_row.GetColumn(ARC).Left;
                    cellWidth = (float)_row.GetColumn(ARC).Width;
                    numericToken.Left = cellLeft + .05f;
                    numericToken.Width = cellWidth - .10f;
                    numericToken.Name = "ARC";
                    numericToken.CurrentValue = item.Amounts.ARC.ToString(CultureInfo.InvariantCulture);
                    itemSection.Add(numericToken.Copy());

                    cellLeft = (float)_row.GetColumn(OVERRIDE_AMOUNT).Left;
                    cellWidth = (float)_row.GetColumn(OVERRIDE_AMOUNT).Width;
                    numericToken.Left = cellLeft + .05f;
                    numericToken.Width = cellWidth - .10f;
                    numericToken.Name = "OVERRIDE_AMOUNT";
                    // The override amount column shows the item's CurrentPayment.
                    numericToken.CurrentValue = item.Amounts.CurrentPayment.ToString(CultureInfo.InvariantCulture);
                    itemSection.Add(numericToken.Copy());

                    if (_isSolveLioXCO)
                    {
                        cellLeft = (float)_row.GetColumn(TOTAL_OVERRIDE).Left;
                        cellWidth = (float)_row.GetColumn(TOTAL_OVERRIDE).Width;
                        numericToken.Left = cellLeft + .05f;
                        numericToken.Width = cellWidth - .10f;
                        numericToken.Name = "TOTAL_OVERRIDE";
                        // Total override is ARC minus replacement cost; for example ARC 1200 and
                        // replacement cost 1000 print 200, and an ARC below the cost prints a
                        // negative value.
                        numericToken.CurrentValue = (item.Amounts.ARC - item.Amounts.ReplacementCost).ToString(CultureInfo.InvariantCulture);
                        itemSection.Add(numericToken.Copy());
                    }

                    // cellLeft and cellWidth still hold the last numeric column drawn (total
                    // override when that flag is set, otherwise override amount), so this rule
                    // closes the numeric block; the row draws no rules between the numeric cells.
                    baseLineToken.Left = cellLeft + cellWidth;
                    itemSection.Add(baseLineToken.Copy());

                    cellLeft = (float)_row.GetColumn(OVERRIDE_NOTES).Left;
                    cellWidth = (float)_row.GetColumn(OVERRIDE_NOTES).Width;
                    // The description's text token is reused, so the note cell keeps its font, top
                    // offset and left alignment and only its position and name change.
                    textToken.Left = cellLeft + .05f;
                    textToken.Width = cellWidth - .10f;
                    textToken.Name = "OVERRIDE_NOTES";
                    // A null note becomes empty so the formatting and newline normalising below
                    // never see null.
                    var noteText = item.OverrideNote ?? string.Empty;
                    if (_printingApprovedOverridesReport)
                    {
                        // Only the approved overrides report adds the payment date, built from the
                        // date part of DatePaid.
                        var paymentDateString = RS.PAID_ON_DATE(paymentData.DatePaid.Date.ToShortDateString());
                        // If the override was entered without a reason. (override must have a note)
                        if (string.IsNullOrEmpty(item.OverrideReason))
                        {
                            // With no reason the note gets the date on a new line, or the date
                            // alone when the note is empty; a note "Hail" becomes "Hail", newline,
                            // then the paid-on text.
                            noteText = string.Format("{0}{1}{2}", noteText, string.IsNullOrEmpty(noteText) ? string.Empty : "\n", paymentDateString);
                        }
                        else
                        {
                            // With a reason the text reads reason, " - ", note, then the date on
                            // its own line, even when the note is empty.
                            noteText = string.Format("{0} - {1}\n{2}", item.OverrideReason, noteText, paymentDateString);
                        }
                    }
                    
                    // Windows line endings are turned into single newlines first and lone carriage
                    // returns after; doing the char replace first would turn each "\r\n" into two
                    // newlines.
                    textToken.CurrentValue = noteText.Replace("\r\n", "\n").Replace('\r', '\n');
                    itemSection.Add(textToken.Copy());
                    baseLineToken.Left = cellLeft + cellWidth;
                    itemSection.Add(baseLineToken.Copy());
                    // The finished row joins the working section in the order items were met.
                    _sec.Add(itemSection);
                }
            }

            // Height is measured from the rows before the bottom rule is added, so the rule lands
            // exactly under the last row.
            _sec.Height = Section.TotalHeight(_sec.Children);

            // Reuses the last row's rule token (or the unused initial one when there were no rows)
            // as the table's closing horizontal line across the full width.
            baseLineToken.Direction = LineDirection.Horizontal;
            baseLineToken.Height = baseLineToken.LineHeight;
            baseLineToken.Left = 0f;
            baseLineToken.Top = _sec.Height;
            baseLineToken.Width = _sec.Width;
            _sec.Add(baseLineToken.Copy());

            // Headers are built last because the header section is stored on _sec rather than
            // added as a child.
            AddColumnHeaders();
        }

        private void AddColumnHeaders()
        {
            // A header that already exists is kept, so repeated calls do not rebuild it.
            if (_sec.SectionHeader != null)
                return;

            var headerHeight = 0f;

            // Header height is the largest Height among the columns whose PrintColumn is set, so
            // every label can sit on one shared bottom edge.
            for (var i = 0; i < _row.Columns.Count; i++)
            {
                if (_row.Columns[i].PrintColumn && _row.Columns[i].Height > headerHeight)
                    headerHeight = _row.Columns[i].Height;
            }

            var sec = new Section(_sec.OrientationData);
            sec.Name = "SECTION_HEADER";
            sec.Width = _width;
            var textToken = new TextToken(_sec.OrientationData);
            textToken.Font = FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Bold);
            textToken.Alignment = TextAlign.Center;
            textToken.WrappingStyle = WrapStyle.NoWrapping;
            var lineToken = new LineToken(_sec.OrientationData);
            lineToken.Left = .0f;
            lineToken.Top = .0f;
            lineToken.Height = lineToken.LineHeight;
            lineToken.Width = sec.Width;
            sec.Add(lineToken.Copy());
            // The same horizontal token is copied twice, once at the top and once at headerHeight,
            // framing the label band.
            lineToken.Top = headerHeight;
            sec.Add(lineToken.Copy());

            var vLine = new LineToken(_sec.OrientationData);
            vLine.Direction = LineDirection.Vertical;
            vLine.Left = .0f;
            vLine.Top = .0f;
            // Each vertical divider is a copy of this token moved to the right edge of a column;
            // FillSection lets it span the header section.
            vLine.Height = headerHeight - .0f;
            vLine.Width = vLine.LineHeight;
            vLine.FillSection = true;
            sec.Add(vLine.Copy());

            textToken.Left = _row.GetColumn(DESC).Left;
            textToken.Width = _row.GetColumn(DESC).Width;
            textToken.CurrentValue = _row.GetColumn(DESC).Name;
            textToken.Height = textToken.CalculateHeight();
            // Labels are bottom aligned: with headerHeight 0.56 and a label 0.14 tall, the label's
            // Top is 0.42.
            textToken.Top = headerHeight - textToken.Height;
            sec.Add(textToken.Copy());

            vLine.Left = _row.GetColumn(DESC).Left + _row.GetColumn(DESC).Width;
            sec.Add(vLine.Copy());

            textToken.Left = _row.GetColumn(RCT).Left;
            textToken.Width = _row.GetColumn(RCT).Width - 0.1f; //the page height will be off without the 0.1 in here -- no extra line is drawn, it just gets taller without it
            textToken.CurrentValue = _row.GetColumn(RCT).Name;
            textToken.Height = textToken.CalculateHeight();
            textToken.Top = headerHeight - textToken.Height;
            sec.Add(textToken.Copy());

            vLine.Left = _row.GetColumn(RCT).Left + _row.GetColumn(RCT).Width;
            sec.Add(vLine.Copy());

            if (_deprec)
            {
                textToken.Left = _row.GetColumn(REC_DEPREC).Left;
                textToken.Width = _row.GetColumn(REC_DEPREC).Width;
                textToken.CurrentValue = _row.GetColumn(REC_DEPREC).Name;
                textToken.Height = textToken.CalculateHeight();
                textToken.Top = headerHeight - textToken.Height;
                sec.Add(textToken.Copy());

                vLine.Left = _row.GetColumn(REC_DEPREC).Left + _row.GetColumn(REC_DEPREC).Width;
                sec.Add(vLine.Copy());

                textToken.Left = _row.GetColumn(NON_REC_DEPREC).Left;
                textToken.Width = _row.GetColumn(NON_REC_DEPREC).Width;
                textToken.CurrentValue = _row.GetColumn(NON_REC_DEPREC).Name;
                textToken.Height = textToken.CalculateHeight();
                textToken.Top = headerHeight - textToken.Height;
                sec.Add(textToken.Copy());

                vLine.Left = _row.GetColumn(NON_REC_DEPREC).Left + _row.GetColumn(NON_REC_DEPREC).Width;
                sec.Add(vLine.Copy());

                // With depreciation columns an extra divider is drawn at the ARC column's left
                // edge.
                vLine.Left = _row.GetColumn(ARC).Left;
                sec.Add(vLine.Copy());
            }

            textToken.Left = _row.GetColumn(ARC).Left;
            textToken.Width = _row.GetColumn(ARC).Width;
            textToken.CurrentValue = _row.GetColumn(ARC).Name;
            textToken.Height = textToken.CalculateHeight();
            textToken.Top = headerHeight - textToken.Height;
            sec.Add(textToken.Copy());

            // From here the divider position comes from the label token's own Left and Width,
            // which equal the column's because they were just copied from it.
            vLine.Left = textToken.Left + textToken.Width;
            sec.Add(vLine.Copy());

            textToken.Left = _row.GetColumn(OVERRIDE_AMOUNT).Left;
            textToken.Width = _row.GetColumn(OVERRIDE_AMOUNT).Width;
            textToken.CurrentValue = _row.GetColumn(OVERRIDE_AMOUNT).Name;
            textToken.Height = textToken.CalculateHeight();
            textToken.Top = headerHeight - textToken.Height;
            sec.Add(textToken.Copy());

            vLine.Left = textToken.Left + textToken.Width;
            sec.Add(vLine.Copy());

            if (_isSolveLioXCO)
            {
                textToken.Left = _row.GetColumn(TOTAL_OVERRIDE).Left;
                textToken.Width = _row.GetColumn(TOTAL_OVERRIDE).Width;
                textToken.CurrentValue = _row.GetColumn(TOTAL_OVERRIDE).Name;
                textToken.Height = textToken.CalculateHeight();
                textToken.Top = headerHeight - textToken.Height;
                sec.Add(textToken.Copy());

                vLine.Left = textToken.Left + textToken.Width;
                sec.Add(vLine.Copy());
            }

            textToken.Left = _row.GetColumn(OVERRIDE_NOTES).Left;
            textToken.Width = _row.GetColumn(OVERRIDE_NOTES).Width;
            textToken.CurrentValue = _row.GetColumn(OVERRIDE_NOTES).Name;
            textToken.Height = textToken.CalculateHeight();
            textToken.Top = headerHeight - textToken.Height;
            sec.Add(textToken.Copy());

            vLine.Left = textToken.Left + textToken.Width;
            sec.Add(vLine.Copy());

            // The header sizes to its contents and is kept together so its labels and rules stay
            // on one page.
            sec.Height = Section.TotalHeight(sec.Children);
            sec.SizeToContents = true;
            sec.KeepTogether = true;
            // A copy is stored as the section header, and PrintSecHeaderFirstTime makes it print
            // at the start of the table.
            _sec.SectionHeader = (Section)sec.Copy();
            _sec.PrintSecHeaderFirstTime = true;
        }

        /// <summary>
        /// Will create a wksheet section, and any subsections
        /// </summary>
        public Section GetSection()
        {
            // Must run first, as it fills _sec, sets _hasOverrideItems and attaches the header
            // that the wrapper depends on.
            GenerateSection();
            var wrapperSec = new Section(_sec.OrientationData);
            wrapperSec.Top = _top;
            wrapperSec.Width = _width;
            wrapperSec.IsLogicalSection = true; //try to keep together with its contents all on one page
            wrapperSec.SizeToContents = true;
            wrapperSec.Name = "WORKSHEET";

            var heading = new TextToken(_sec.OrientationData);
            heading.Font = FontCache.GetFont("Times New Roman", 12, FontStyle.Bold);
            heading.Left = .0f;
            heading.Top = .0f;
            heading.Width = 4.0f;
            heading.CurrentValue = RS.PTD_OVER_DEF_AMTS;
            wrapperSec.Add(heading.Copy());

            // The table starts directly beneath the heading's height, and its height is measured
            // again now that it holds the closing rule.
            _sec.Top = heading.Height;
            _sec.Height = Section.TotalHeight(_sec.Children);
            wrapperSec.Add(_sec);
            wrapperSec.Height = Section.TotalHeight(wrapperSec.Children);
            // Without override rows the built wrapper is discarded, so no heading or empty table
            // prints.
            if (!_hasOverrideItems)
            {
                // The replacement section has zero height and, outside the approved overrides
                // report, no children, so it takes up no space in the layout.
                wrapperSec = new Section(_sec.OrientationData);
                wrapperSec.Children.Clear();
                wrapperSec.Height = 0f;

                if (_printingApprovedOverridesReport)
                {
                    // If we don't have any items to print (for the main approved overrides report) then show that we have no items to print.
                    wrapperSec.PageBreakBefore = true;
                    // The heading token is reused with a regular weight font, keeping its position
                    // and width, to show the no-items message on a new page.
                    heading.Font = FontCache.GetFont("Times New Roman", 12);
                    heading.CurrentValue = RS.NO_ITEMS_TO_PRINT;
                    wrapperSec.Add(heading.Copy());
                }
            }

            return wrapperSec;
        }

        #endregion Methods
    }

    /// <summary>
    /// Lays out one payment's worksheet through PTPrintWorksheetReport and puts that payment's note
    /// beneath it.
    /// </summary>
    internal class PTPrintPaymentDetailsReport
    {
        private readonly PTPrintWorksheetReport _wksheet;

        private bool ShowLineItemNotes { get; set; }

        private string Note { get; set; }

        private bool _printRCBenefitsLabels = true;
        internal bool PrintRCBenefitsLabels
        {
            get { return _printRCBenefitsLabels; }
            set { _printRCBenefitsLabels = value; }
        }

        internal PTPrintPaymentDetailsReport(PTReportPaymentData doc, Section baseSection, bool isBraveBex, bool showLineItemNotes, bool receiptARCIncludesAllACV, bool ptBenefitsWithinCoverage)
        {
            ShowLineItemNotes = showLineItemNotes;
            // The worksheet report is built once here from the payment's worksheet; the display
            // switches that can change are applied to it in GetSection.
            _wksheet = new PTPrintWorksheetReport(doc.Worksheet, baseSection, false, false, false, ShowLineItemNotes, false, isBraveBex, receiptARCIncludesAllACV, ptBenefitsWithinCoverage);
            Note = doc.Note;
        }

        internal Section GetSection()
        {
            // Settings are pushed into the worksheet report at each GetSection call, so a
            // PrintRCBenefitsLabels change made after construction still takes effect.
            _wksheet.PrintRCBenefitsLabels = _printRCBenefitsLabels;
            // Line rules and full-length header descriptions are switched by the same flag:
            // showing line item notes hides the lines and widens the descriptions.
            _wksheet.ShowLines = !ShowLineItemNotes;
            _wksheet.FullLengthHeaderDescription = ShowLineItemNotes;
            var sec = _wksheet.GetSection(null);
            // The comments section is placed at the worksheet's Top plus Height, so the note
            // starts right below it at the same width.
            sec.Add(PTReport.GetCommentsSection(Note, 0f, sec.Height + sec.Top, sec.Width, sec.OrientationData));
            return sec;
        }
    }
}
