/*
 * Builds the printable payment-tracker worksheet as a tree of report sections. A column layout is
 * chosen once, then each generation lays out one group section per worksheet header, one row
 * section per printed item, subtotal rows, a column-header band and a totals section. The
 * constructor copies the caller's base section into _sec as an empty template and calls
 * RecalulateWidths, which builds _row and derives the font size from how many optional columns are
 * hidden. GetSection and GetSectionWithOnlyPaymentItems clear _sec, run GenerateSection and wrap a
 * copy of _sec in an outer section. Every token is placed by reading Left and Width from _row
 * columns, so layout properties must be set before a section is generated.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Report;
using RS = Jalterel.Core.ResourceStrings.Data.RS;
using ReportStrings = Jalterel.Core.ResourceStrings.Report.RS;
using static Jalterel.Core.Report.PaymentTracker.PTReport;

#endregion

namespace Jalterel.Core.Report.PaymentTracker
{
    /// <summary>
    /// Instances are stateful: _sec, _row, _fontSize and the label strings are changed by the
    /// generation methods. One instance therefore builds one worksheet layout, and its
    /// column-header band is built only on the first generation.
    /// </summary>
    public class PTPrintWorksheetReport
    {
        /// <summary>
        /// Start value only; RecalulateWidths resets it to 5.875 and adds 0.125 per hidden column,
        /// so a ForceFontSize value set before that call is lost.
        /// </summary>
        private float _fontSize = 6.0f;
        private readonly PTReportWorksheetData _doc;
        /// <summary>
        /// Working copy of the base section, emptied in the constructor; every GetSection call
        /// clears and refills its children before handing out a copy of it.
        /// </summary>
        private readonly Section _sec;
        /// <summary>
        /// Column layout behind every Left and Width lookup in this class; rebuilt by
        /// RecalulateWidths, which the constructor calls once.
        /// </summary>
        private Row _row;
        /// <summary>
        /// Both are read from the base section before it is copied; _width is given to every group,
        /// header and total section and passed to ForceToSize.
        /// </summary>
        private readonly float _top;
        private readonly float _width;
        /// <summary>
        /// When false, items flagged Deleted are skipped; when true they print with an underline
        /// and strikeout font.
        /// </summary>
        private readonly bool _showDeleted;
        /// <summary>
        /// The flags below are read only while sections are generated, so changing them affects the
        /// next GetSection call only.
        /// </summary>
        private bool _showLevelHeader = true;
        private bool _showLines = true;
        private bool _showSubtotals = true;
        private bool _showTotals = true;
        /// <summary>
        /// Chooses between the sublimit-grouped and the plain row builder in GenerateSection.
        /// </summary>
        private bool _groupSectionBySublimit;
        private bool _showDoubleTotalLine;

        private bool _printRCBenefitsLabels = true;
        private bool _showLineNumber = true;

        /// <summary>
        /// Default column widths, in the same units as section widths; they reach the layout only
        /// when RecalulateWidths builds _row from them.
        /// </summary>
        private float _suppWidth = .35f;
        private float _descWidth = .75f;
        private float _qtyWidth = .96f;
        private float _unitPriceWidth = .66f;
        private float _estAmtWidth = .76f;
        private float _bscWidth = .76f;
        private float _addonsWidth = .76f;
        private float _taxesWidth = .76f;
        private float _extrasWidth = .76f;
        private float _rctWidth = .76f;
        private float _ageCondLifeWidth = .96f;
        private float _recDeprecWidth = .76f;
        private float _nonRecDeprecWidth = .76f;
        private float _deprecWidth = .76f;
        private float _acvWidth = .76f;
        private float _salvageWidth = .76f;
        private float _adjTotalWidth = .76f;
        private float _arcWidth = .76f;
        private float _paidWidth = .76f;
        private float _estRemainWidth = .76f;
        private float _pendPaymentWidth = .76f;
        private float _currPaymentWidth = .76f;


        /// <summary>
        /// When false and an item has receipts, the ARC cell shows the item's receipt total instead
        /// of its ARC amount.
        /// </summary>
        private readonly bool _recieptARCIncludesAllACV;
        /// <summary>
        /// When set, the ARC cell prints a zero even for items whose ARC is empty.
        /// </summary>
        private readonly bool _isBraveBex;
        /// <summary>
        /// When true the paid, estimated remaining, pending and current payment columns are never
        /// created, and every block that would print or label them is skipped.
        /// </summary>
        private bool _ptBenefitsWithinCoverage;
        private bool _lessIndent;
        private bool _printPriceNoteAsACV;
        private bool _addRoomTitleToSubtotal;
        private bool _doubleWidthSubtotal;
        private bool _totalsOnly;
        private bool _fullLenHeaderDesc;
        private bool _blankLineBeforeSubtotal;
        private bool _boldLineNumber;
        private bool _addSpacingBetweenLineItems;
        private bool _extraSpaceAfterSubtotal;

        /// <summary>
        /// Heights of the invisible spacers added before and after subtotal rows, and the row top
        /// used in place of 0.05 when extra spacing between items is on.
        /// </summary>
        private const float SPACE_ABOVE_SUBTOTAL = 0.08f;
        private const float SPACE_AFTER_SUBTOTAL = 0.12f;
        private const float EXTRA_SPACE_BETWEEN_ITEMS = 0.08f;
        /// <summary>
        /// Character cap used when trimming item descriptions; CreateActivityRow shows how the line
        /// number and the direct-replacement suffix count against it.
        /// </summary>
        private const int DESC_CHAR_LIMIT = 100;

        /// <summary>
        /// Column labels; each also serves as the key passed to _row.GetColumn, so the same field
        /// must be used when a column is added and when it is looked up. DESC and RCT may be
        /// replaced in the constructor before any column is created from them.
        /// </summary>
        private readonly string SUPPLEMENT = RS.PTD_SUP;
        private readonly string DESC = RS.PTD_DESC;
        private readonly string QTY = RS.PTD_QTY;
        private readonly string UNIT_PRICE = RS.PLC_CH_UNIT_PRICE;
        private readonly string EST_AMOUNT = RS.PTD_EST_AMT;
        private readonly string BSC = RS.PTD_BSC_S;
        private readonly string AGE_COND_LIFE = RS.PTD_AGE_COND_LIFE;
        private readonly string ADDONS = RS.PTD_ONP;
        private readonly string TAXES = RS.PTD_TAX;
        private readonly string EXTRAS = RS.PTD_EXTRAS;
        private readonly string RCT = RS.PTD_RCT;
        private readonly string REC_DEPREC = RS.PTD_RD;
        private readonly string NON_REC_DEPREC = RS.PTD_NRD;
        private readonly string DEPREC = RS.PTD_LESS_DEPRECIATION;
        private readonly string ACV = RS.PTD_ACV;
        private readonly string SALVAGE = RS.PTD_SLVG;
        private readonly string ADJ_TOTAL = RS.PTD_ADJ_TOT;
        private readonly string ARC = RS.PTD_ARC_L;
        private readonly string PAID = RS.PTD_PD;
        private string EST_REMAIN = RS.PTD_EST_REM;
        /// <summary>
        /// Header label drawn over the payment columns, not a column key; ForSolveLioPTWR appends a
        /// caret to it.
        /// </summary>
        private string RC_BENEFITS = RS.PTD_RC_BEN_H;
        private readonly string CURR_PAYMENT = RS.PTD_CURR_PAY;
        private readonly string PEND_PAYMENT = RS.PTD_PENDING_PAY;
        private bool _forSolveLioPtwr;

        /// <summary>
        /// Shows deleted items and forwards everything else to the next overload.
        /// </summary>
        internal PTPrintWorksheetReport(PTReportWorksheetData doc, Section baseSection, bool isBraveBex, bool receiptARCIncludesAllACV, bool ptBenefitsWithinCoverage)
            : this(doc, baseSection, true, isBraveBex, receiptARCIncludesAllACV, ptBenefitsWithinCoverage)
        { }

        /// <summary>
        /// Uses the two-line description label and leaves the long depreciation, longer description
        /// and RCV options off.
        /// </summary>
        internal PTPrintWorksheetReport(PTReportWorksheetData doc, Section baseSection, bool showDeleted, bool isBraveBex, bool receiptARCIncludesAllACV, bool ptBenefitsWithinCoverage)
            : this(doc, baseSection, showDeleted, true, false, false, false, isBraveBex, receiptARCIncludesAllACV, ptBenefitsWithinCoverage)
        { }

        /// <summary>
        /// Label and width changes come before RecalulateWidths because that call creates the
        /// columns from these fields.
        /// </summary>
        internal PTPrintWorksheetReport(PTReportWorksheetData doc, Section baseSection, bool showDeleted, bool twoLineDescription, bool longDeprec, bool longerDesc, bool useRCVInsteadOfRCT, bool isBraveBex, bool receiptARCIncludesAllACV, bool ptBenefitsWithinCoverage)
        {
            _ptBenefitsWithinCoverage = ptBenefitsWithinCoverage;
            // Adds a second line to the description header label; since DESC is also the column
            // key, every later GetColumn(DESC) uses the altered text too, and they stay
            // consistent.
            if (twoLineDescription)
                DESC = DESC + "\n ";

            // Swaps the replacement cost label; RCT stays the key used to look up that column.
            if (useRCVInsteadOfRCT)
                RCT = RS.PTD_RCV;

            _doc = doc;
            _showDeleted = showDeleted;
            _isBraveBex = isBraveBex;
            _recieptARCIncludesAllACV = receiptARCIncludesAllACV;

            // These overwrite the property defaults before the columns are built, so they win
            // unless a width is set again and RecalulateWidths is rerun.
            if (longerDesc)
                DescWidth = 2.5f;

            if (longDeprec)
                DeprecWidth = 1.25f;

            // Position and width are kept from the caller's section; _sec is a copy of it, emptied
            // and with CustomSection off, that GenerateSection fills.
            _top = baseSection.Top;
            _width = baseSection.Width;
            _sec = (Section)baseSection.Copy();
            _sec.CustomSection = false;
            _sec.Children.Clear();

            RecalulateWidths();
        }

        /// <summary>
        /// Rebuilds _row from the current width properties, then hides the columns that
        /// _doc.ShowColumns turns off and raises the font size for each one. Call it again after
        /// changing any width property; it also discards any ForceFontSize value.
        /// </summary>
        public void RecalulateWidths()
        {
            _fontSize = 5.875f;
            _row = new Row();
            // Columns are added in left-to-right print order; GetSimpleTotal depends on this order
            // to find the rightmost printed column.
            _row.AddColumn(new Column(false, SUPPLEMENT, SuppWidth, .14f));
            _row.AddColumn(new Column(true, DESC, DescWidth, .14f));
            _row.AddColumn(new Column(true, QTY, QtyWidth, .14f));
            _row.AddColumn(new Column(true, UNIT_PRICE, UnitPriceWidth, .14f));
            _row.AddColumn(new Column(true, EST_AMOUNT, EstAmtWidth, .28f));
            _row.AddColumn(new Column(true, BSC, BscWidth, .42f));
            _row.AddColumn(new Column(true, ADDONS, AddonsWidth, .28f));
            _row.AddColumn(new Column(true, TAXES, TaxesWidth, .28f));
            _row.AddColumn(new Column(true, EXTRAS, ExtrasWidth, .28f));
            _row.AddColumn(new Column(true, RCT, RctWidth, .28f));
            _row.AddColumn(new Column(true, AGE_COND_LIFE, AgeCondLifeWidth, .42f));
            _row.AddColumn(new Column(true, REC_DEPREC, RecDeprecWidth, .42f));
            _row.AddColumn(new Column(true, NON_REC_DEPREC, NonRecDeprecWidth, .56f));
            _row.AddColumn(new Column(true, DEPREC, DeprecWidth, .56f));
            _row.AddColumn(new Column(true, ACV, AcvWidth, .28f));
            _row.AddColumn(new Column(true, SALVAGE, SalvageWidth, .42f));
            _row.AddColumn(new Column(true, ADJ_TOTAL, AdjTotalWidth, .14f));
            _row.AddColumn(new Column(true, ARC, ArcWidth, .28f));
            // The payment columns exist only when benefits are not within coverage; every later
            // use of PAID, EST_REMAIN, PEND_PAYMENT or CURR_PAYMENT sits behind the same check.
            if (!_ptBenefitsWithinCoverage)
            {
                _row.AddColumn(new Column(true, PAID, PaidWidth, .14f));
                _row.AddColumn(new Column(true, EST_REMAIN, EstRemainWidth, .28f));
                _row.AddColumn(new Column(true, PEND_PAYMENT, PendPaymentWidth, .28f));
                _row.AddColumn(new Column(true, CURR_PAYMENT, CurrPaymentWidth, .28f));
            }

            // The supplement column is only marked not to print and, unlike the columns below,
            // does not raise the font size.
            if (!_doc.ShowColumns.Supplement)
                _row.GetColumn(SUPPLEMENT).PrintColumn = false;

            if (!_doc.ShowColumns.EstimateAmount)
            {
                // RemoveColumn is called with true; later steps still call GetColumn on these
                // names and test PrintColumn, so that lookup must keep working after this call.
                _row.RemoveColumn(EST_AMOUNT, true);
                _fontSize = _fontSize + .125f;
            }
            if (!_doc.ShowColumns.UnitPrice)
            {
                _row.RemoveColumn(UNIT_PRICE, true);
                _fontSize = _fontSize + .125f;
            }
            if (!_doc.ShowColumns.BSC)
            {
                _row.RemoveColumn(BSC, true);
                _fontSize = _fontSize + .125f;
            }
            if (!_doc.ShowColumns.Addons)
            {
                _row.RemoveColumn(ADDONS, true);
                _fontSize = _fontSize + .125f;
            }
            if (!_doc.ShowColumns.Taxes)
            {
                _row.RemoveColumn(TAXES, true);
                _fontSize = _fontSize + .125f;
            }
            if (!_doc.ShowColumns.Extras)
            {
                _row.RemoveColumn(EXTRAS, true);
                _fontSize = _fontSize + .125f;
            }
            if (!_doc.ShowColumns.AgeCondLife)
            {
                _row.RemoveColumn(AGE_COND_LIFE, true);
                _fontSize = _fontSize + .125f;
            }
            if (!_doc.ShowColumns.RecDeprec)
            {
                _row.RemoveColumn(REC_DEPREC, true);
                _fontSize = _fontSize + .125f;
            }
            if (!_doc.ShowColumns.NonRecDeprec)
            {
                _row.RemoveColumn(NON_REC_DEPREC, true);
                _fontSize = _fontSize + .125f;
            }
            if (!_doc.ShowColumns.CombineDeprec)
            {
                _row.RemoveColumn(DEPREC, true);
                _fontSize = _fontSize + .125f;
            }
            if (!_doc.ShowColumns.Salvage)
            {
                _row.RemoveColumn(SALVAGE, true);
                _fontSize = _fontSize + .125f;
            }
            if (!_doc.ShowColumns.AdjustedTotal)
            {
                _row.RemoveColumn(ADJ_TOTAL, true);
                _fontSize = _fontSize + .125f;
            }
            if (!_doc.ShowColumns.ARC)
            {
                _row.RemoveColumn(ARC, true);
                _fontSize = _fontSize + .125f;
            }
            // Guarded like their creation, since these columns do not exist otherwise.
            if (!_ptBenefitsWithinCoverage)
            {
                if (!_doc.ShowColumns.Paid)
                {
                    _row.RemoveColumn(PAID, true);
                    _fontSize = _fontSize + .125f;
                }
                if (!_doc.ShowColumns.EstimatedRemaining)
                {
                    _row.RemoveColumn(EST_REMAIN, true);
                    _fontSize = _fontSize + .125f;
                }
                if (!_doc.ShowColumns.PendingPayment)
                {
                    _row.RemoveColumn(PEND_PAYMENT, true);
                    _fontSize = _fontSize + .125f;
                }
                if (!_doc.ShowColumns.CurrentPayment)
                {
                    _row.RemoveColumn(CURR_PAYMENT, true);
                    _fontSize = _fontSize + .125f;
                }
            }

            // Math.Round rounds midpoints to even: three hidden columns give 6.25 → 6, five give
            // 6.5 → 6, seven give 6.75 → 7, and fourteen would give 7.625 → 8.
            _fontSize = (float)Math.Round(_fontSize, 0);
            // Cap applies after rounding, so no more than 12 points is used however many columns
            // are hidden.
            if (_fontSize > 12f)
                _fontSize = 12f;

            // Runs last, once every hide and removal above is done, so all Left values read later
            // come from this final layout.
            _row.ForceToSize(_width);
        }

        /// <summary>
        /// Fills _sec with one group section per header, then attaches the column-header band and
        /// appends totals. When onlyPrintTheseItems is given, items are filtered by ItemRefID and
        /// both subtotals and grand totals are skipped, so only item rows and headers print.
        /// currentPaymentItems only drives the asterisk markers on paid and ACV cells.
        /// </summary>
        private void GenerateSection(Dictionary<int, PTItemCurrentPaymentType> currentPaymentItems = null, List<int> onlyPrintTheseItems = null)
        {
            var printAll = onlyPrintTheseItems == null;
            // TotalsOnly builds no group sections at all; only the column-header band and the
            // totals section are produced.
            if (!_totalsOnly)
            {
                for (var i = 0; i < _doc.HeaderCount; i++)
                {
                    var header = _doc[i];

                    // A null header still gets a group section under a fixed name, but nothing is
                    // added to it for items and it is never attached to _sec.
                    var groupSection = new Section(_sec.OrientationData)
                    {
                        Name = "groupSection_" + (header?.Description ?? "NO_GROUP_NAME"),
                        IsIterative = true,
                        SizeToContents = true,
                        SuppressIfEmpty = true,
                        Left = 0,
                        Width = _width
                    };

                    // Copies of this End control token go in three places: at the top of every
                    // group, after the first item row (added by CreateActivityRow), and at the
                    // bottom when no row added one.
                    var controlToken = new ControlToken(_sec.OrientationData)
                    {
                        TypeOfControl = ControlType.End,
                        Top = 0,
                        Left = 0,
                        Height = 0
                    };

                    groupSection.Add(controlToken.Copy());

                    // When there are more than one floor (or header type) this adds an blank line between the sections.
                    if (i > 0 && _showLines)
                    {
                        var blankline = new LineToken(_sec.OrientationData)
                        {
                            LineHeight = 0.006f,
                            Left = 0,
                            Top = 0,
                            Width = groupSection.Width
                        };
                        blankline.Height = blankline.LineHeight;
                        groupSection.Add(blankline);
                    }

                    var textToken = new TextToken(_sec.OrientationData);
                    // The title prints only when level headers are on and the header has a
                    // description. Its width is the description column unless
                    // FullLengthHeaderDescription stretches it to the section width minus a 0.05
                    // margin on each side. Coverage headers use an underlined regular font one
                    // point larger than rows, grouping names a bold font three points larger, and
                    // the rest bold one point larger.
                    if (_showLevelHeader && header != null && !string.IsNullOrEmpty(header.Description))
                    {
                        textToken.Name = "gName_" + header.Description;
                        textToken.Left = 0.05f;
                        textToken.Top = 0.05f;
                        textToken.Width = _fullLenHeaderDesc
                                              ? _width - textToken.Left - textToken.Left
                                              : _row.GetColumn(DESC).Width;
                        textToken.CurrentValue = header.Description;
                        textToken.Font = FontCache.GetFont("Times New Roman", _fontSize + 1f, FontStyle.Bold);
                        if (header.GetHeaderType == PTReportWorksheetHeaderData.PTReportWorksheetHeaderType.Coverage)
                        {
                            textToken.PrintUnderline = true;
                            textToken.Font = FontCache.GetFont("Times New Roman",
                                _fontSize + 1f, FontStyle.Regular);
                        }
                        else if (header.GetHeaderType == PTReportWorksheetHeaderData.PTReportWorksheetHeaderType.GroupingName)
                        {
                            textToken.Font = FontCache.GetFont("Times New Roman",
                                _fontSize + 3f, FontStyle.Bold);
                        }
                        groupSection.Add(textToken);
                    }

                    if (header != null)
                    {
                        bool itemAdded, endedBlock;
                        LineToken lineToken;
                        TextToken subtotalTextToken;
                        NumericToken subtotalNumericToken;
                        // Both builders return the last tokens they used; CreateSubtotals reuses
                        // the text and numeric tokens with new fonts and tops and replaces the
                        // line token.
                        if (_groupSectionBySublimit)
                            CreateActivityRowsWithSublimitGroups(header, groupSection, controlToken, 
                                out lineToken, out subtotalTextToken, out subtotalNumericToken, out itemAdded, out endedBlock,
                                currentPaymentItems, onlyPrintTheseItems);
                        else
                            CreateActivityRowsWithoutSublimitGroups(header, groupSection, controlToken, 
                                out lineToken, out subtotalTextToken, out subtotalNumericToken, out itemAdded, out endedBlock,
                                currentPaymentItems, onlyPrintTheseItems);

                        // Subtotals only print for unfiltered generation.
                        if (printAll) CreateSubtotals(header, i, groupSection, subtotalTextToken, subtotalNumericToken, ref lineToken);
                        // Height is taken from the children so the closing control token below can
                        // be placed at the bottom.
                        groupSection.Height = Section.TotalHeight(groupSection.Children);

                        if (!endedBlock)
                        {
                            controlToken.TypeOfControl = ControlType.End;
                            controlToken.Top = groupSection.Height;
                            groupSection.Add(controlToken.Copy());
                        }

                        // Groups with no printed item are dropped, except grouping-name headers,
                        // which keep their title even when empty; itemAdded only becomes true
                        // inside CreateActivityRow.
                        if (itemAdded || header.GetHeaderType == PTReportWorksheetHeaderData.PTReportWorksheetHeaderType.GroupingName)
                            _sec.Add(groupSection);
                    }
                }
            }

            // Built after the rows, but attached as _sec's section header rather than added as a
            // child, so its position does not depend on the rows.
            AddColumnHeaders();

            // Totals need ShowTotals and an unfiltered run.
            if (_showTotals && printAll) AddTotals();
        }


        /// <summary>
        /// Buckets the header's printable items by coverage id and then sublimit id in sorted
        /// dictionaries, so rows print in ascending coverage and sublimit order rather than header
        /// order, while each bucket keeps the items' original order. Coverage 0 items go straight
        /// into groupSection; every other coverage and sublimit pair gets its own sublimit section
        /// headed by a title. Item spacing is switched off while rows are built here and restored
        /// afterwards.
        /// </summary>
        private void CreateActivityRowsWithSublimitGroups(PTReportWorksheetHeaderData header, Section groupSection, ControlToken controlToken, 
            out LineToken lineToken, out TextToken textToken, out NumericToken numericToken, out bool itemAdded, out bool endedBlock, 
            Dictionary<int, PTItemCurrentPaymentType> currentPaymentItems = null, List<int> onlyPrintTheseItems = null)
        {
            // The saved value is written back after all rows are built.
            var addSpacingBetweenLineItems = _addSpacingBetweenLineItems; // setting off for this row
            _addSpacingBetweenLineItems = false;

            var coverageIndexedData = new SortedDictionary<int, SortedDictionary<int, List<PTReportWorksheetItemData>>>();

            itemAdded = endedBlock = false;

            lineToken = new LineToken(_sec.OrientationData) { LineHeight = 0.006f };
            textToken = new TextToken(_sec.OrientationData);
            numericToken = new NumericToken(_sec.OrientationData) { Top = 0 };
            
            // Notes carry no coverage of their own: they inherit the ids of the last non-note item
            // kept, so a note is bucketed with the item before it. A note seen before any such
            // item lands in coverage 0, sublimit 0.
            var curCoverageId = 0;
            var curSublimitId = 0;
            for (var j = 0; j < header.ItemCount; j++)
            {
                var item = header[j];
                // Filtering happens before bucketing, so skipped items do not change the current
                // coverage and sublimit ids.
                if (onlyPrintTheseItems == null || onlyPrintTheseItems.Contains(item.ItemRefID))
                {
                    if (_showDeleted || !item.Deleted)
                    {
                        if (!item.IsNote)
                        {
                            curCoverageId = item.CoverageID;
                            curSublimitId = item.SublimitID;
                        }

                        if (!coverageIndexedData.ContainsKey(curCoverageId))
                        {
                            coverageIndexedData.Add(curCoverageId, new SortedDictionary<int, List<PTReportWorksheetItemData>>
                            {
                                { curSublimitId, new List<PTReportWorksheetItemData> { item } }
                            });
                        }
                        else
                        {
                            var coverageArray = coverageIndexedData[curCoverageId];

                            if (!coverageArray.ContainsKey(curSublimitId))
                            {
                                coverageArray.Add(curSublimitId, new List<PTReportWorksheetItemData> { item });
                            }
                            else
                            {
                                coverageArray[curSublimitId].Add(item);
                            }
                        }
                    }
                }
            }

            foreach (var coverageEntry in coverageIndexedData)
            {
                foreach (var sublimitEntry in coverageEntry.Value)
                {
                    curCoverageId = coverageEntry.Key;

                    // Coverage 0 has no coverage record to look up; its items print without a
                    // title directly in the group section.
                    if (curCoverageId > 0)
                    {
                        var coverage = _doc.Coverages[coverageEntry.Key];
                        curSublimitId = sublimitEntry.Key;
                        // Sublimit ids below 1 mean the items belong to the coverage itself, and
                        // the title then shows the coverage name.
                        var sublimit = curSublimitId >= 1 ? coverage.Sublimits[curSublimitId] : null;

                        // The top offset is 0.0223 when level headers are on and this header has
                        // no description, and 0.1823 otherwise.
                        var sublimitSec = new Section(_sec.OrientationData)
                        {
                            Height = .1f,
                            Name = "sublimitSection_" + (sublimit != null ? sublimit.Name : coverage.Name),
                            IsIterative = true,
                            SizeToContents = true,
                            SuppressIfEmpty = true,
                            KeepTogether = false,
                            Top = _showLevelHeader && string.IsNullOrEmpty(header.Description) ? .0223f : .1823f,
                            Width = groupSection.Width
                        };

                        // The title starts 0.2375 to the left of the description column and runs
                        // to the right edge of the group.
                        textToken = new TextToken(_sec.OrientationData)
                        {
                            Top = 0.08f,
                            Height = 0.16f,
                            Font = FontCache.GetFont("Times New Roman", _fontSize * 7.0f / 8.0f),// smaller font per look of Exp reports
                            UseCodes = true,
                            CurrentValue = GetSublimitHeaderText(coverage, sublimit, false),
                            Alignment = TextAlign.Right,
                            Left = _row.GetColumn(DESC).Left - 0.2375f,
                            Width = groupSection.Width - (_row.GetColumn(DESC).Left - 0.2375f)
                        };

                        // Added as a copy because textToken is replaced by each CreateActivityRow
                        // call through its out parameter.
                        sublimitSec.Add(textToken.Copy());

                        // j restarts for every sublimit, so each sublimit's first item copies the
                        // border rules into sublimitSec; endedBlock is shared, so the End control
                        // token is added only after the first row overall.
                        for (var j = 0; j < sublimitEntry.Value.Count; j++)
                        {
                            var item = sublimitEntry.Value[j];
                            CreateActivityRow(header, item, j, sublimitSec, controlToken,
                                out lineToken, out textToken, out numericToken, out itemAdded, ref endedBlock,
                                currentPaymentItems);

                        }

                        groupSection.Add(sublimitSec);
                    }
                    else
                    {
                        // Coverage 0 rows also restart j per sublimit, so the first item of each
                        // such bucket copies its border rules into groupSection.
                        for (var j = 0; j < sublimitEntry.Value.Count; j++)
                        {
                            var item = sublimitEntry.Value[j];
                            // one line per item
                            CreateActivityRow(header, item, j, groupSection, controlToken,
                                out lineToken, out textToken, out numericToken, out itemAdded, ref endedBlock,
                                currentPaymentItems);
                        }
                    }
                }
            }

            _addSpacingBetweenLineItems = addSpacingBetweenLineItems;
        }

        private string GetSublimitHeaderText(PTReportWorksheetCoverageData coverage, PTReportWorksheetSublimitData sublimit, bool continued)
        {
            var thisString = string.Empty;
            var continuedString = continued ? ReportStrings.RES_TOK_18617 : string.Empty;


            if (coverage != null)
            {
                if (sublimit != null)
                {
                    if (!string.IsNullOrEmpty(sublimit.Name))
                    {

                        if (!sublimit.IsAdditionalAmountLimit && sublimit.AggregateLimit > 0)
                        {
                            if (sublimit.SingleLimit > 0)
                            {
                                thisString = string.Format("{{\\rtf1{{\\ul {0}}}{1} - {{\\i {2}}}}}",
                                    sublimit.Name?.ToUpper(), continuedString,
                                    ReportStrings.RES_TOK_18608(sublimit.SingleLimit.ToString("C"),
                                        sublimit.AggregateLimit.ToString("C"))
                                    );
                            }
                            else
                            {
                                thisString = string.Format("{{\\rtf1{{\\ul {0}}}{1} - {{\\i {2}}}}}",
                                    sublimit.Name?.ToUpper(), continuedString, ReportStrings.RES_TOK_18609(sublimit.AggregateLimit.ToString("C"))
                                    );
                            }
                        }
                        else
                        {
                            thisString = string.Format("{{\\rtf1{{\\ul {0}}}{1}}}", sublimit.Name.ToUpper(), continuedString);
                        }
                    }
                    else
                        thisString = string.Empty;
                }
                else // coverage
                {
                    if (!string.IsNullOrEmpty(coverage.Name))
                        thisString = string.Format("{{\\rtf1{{\\ul {0}}}{1}}}", coverage.Name.ToUpper(), continuedString);
                    else
                        thisString = string.Empty;
                }
            }

            return thisString;
        }

        /// <summary>
        /// Prints the header's items in stored order. The index passed to CreateActivityRow is the
        /// position within the header, not among printed items, so when item 0 is skipped no row
        /// sees itemIndex 0: no border rules are copied into groupSection and endedBlock stays
        /// false, leaving GenerateSection to add the End control token at the bottom.
        /// </summary>
        private void CreateActivityRowsWithoutSublimitGroups(PTReportWorksheetHeaderData header, Section groupSection, ControlToken controlToken, 
            out LineToken lineToken, out TextToken textToken, out NumericToken numericToken, out bool itemAdded, out bool endedBlock, 
            Dictionary<int, PTItemCurrentPaymentType> currentPaymentItems = null, List<int> onlyPrintTheseItems = null)
        {
            itemAdded = endedBlock = false;

            lineToken = new LineToken(_sec.OrientationData) { LineHeight = 0.006f };
            textToken = new TextToken(_sec.OrientationData);
            numericToken = new NumericToken(_sec.OrientationData) { Top = 0 };

            for (var j = 0; j < header.ItemCount; j++)
            {
                var item = header[j];

                // Skips null items, deleted items unless _showDeleted is set, and items outside
                // the filter.
                if (item == null || header == null || !(_showDeleted || !item.Deleted) ||
                    (onlyPrintTheseItems != null && !onlyPrintTheseItems.Contains(item.ItemRefID))) continue;

                // one line per item
                CreateActivityRow(header, item, j, groupSection, controlToken, 
                    out lineToken, out textToken, out numericToken, out itemAdded, ref endedBlock, currentPaymentItems);
            }
        }

        /// <summary>
        /// Builds one fixed-height row section for item and appends it to parentSection. Cells are
        /// placed left to right from _row columns, with vertical rules at the left edge, after the
        /// description, after adjusted total (or ACV), after ARC and after the last payment cell. A
        /// row at itemIndex 0 also copies each rule into parentSection. Notes print only supplement
        /// and description cells. itemAdded is always set to true.
        /// </summary>
        private void CreateActivityRow(PTReportWorksheetHeaderData header,
            PTReportWorksheetItemData item, int itemIndex, Section parentSection, ControlToken controlToken, 
            out LineToken lineToken, out TextToken textToken, out NumericToken numericToken, out bool itemAdded, 
            ref bool endedBlock,
            Dictionary<int, PTItemCurrentPaymentType> currentPaymentItems = null)
        {
            numericToken = new NumericToken(_sec.OrientationData) { Top = 0 };

            itemAdded = true;

            // KeepTogether is on and SizeToContents off, unlike the group and sublimit sections,
            // so each row keeps the 0.16 height it starts with.
            var rowSec = new Section(_sec.OrientationData)
            {
                Height = 0.16f,
                Name = "itemSection_" + header.Description,
                IsIterative = true,
                SizeToContents = false,
                SuppressIfEmpty = true,
                KeepTogether = true,
                Top = _showLevelHeader && string.IsNullOrEmpty(header.Description) ? .0223f : .1823f,
                Width = parentSection.Width
            };

            // One rule template: its Left is moved before each copy, so each Add places a rule at
            // the current column boundary.
            lineToken = new LineToken(_sec.OrientationData)
            {
                LineHeight = 0.006f,
                Direction = LineDirection.Vertical,
                FillSection = true
            };

            lineToken.Width = lineToken.LineHeight;

            lineToken.Left = 0;

            if (itemIndex == 0 && _showLines)
                parentSection.Add(lineToken.Copy());

            if (_showLines)
                rowSec.Add(lineToken.Copy());

            textToken = new TextToken(_sec.OrientationData);
            // Rows after the first drop to 0.08 instead of 0.05 when extra spacing is on, except
            // notes attached to an item, which stay at 0.05; the sublimit path always has this
            // setting off.
            var verticalOffset = _addSpacingBetweenLineItems && itemIndex != 0 && (!item.IsNote || !item.IsNoteAttached) ? EXTRA_SPACE_BETWEEN_ITEMS : .05f;
            textToken.Top = verticalOffset;
            numericToken.Top = verticalOffset;

            // Without rules the text cell spans the full row height.
            if (!_showLines)
                textToken.Height = rowSec.Height;

            // The same deleted-item font is applied to the amount cells further down.
            textToken.Font = item.Deleted ? FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Underline | FontStyle.Strikeout) : FontCache.GetFont("Times New Roman", _fontSize);

            // A supplement number below 0 leaves the cell empty.
            if (_row.GetColumn(SUPPLEMENT).PrintColumn && item.SupplementNum > -1)
            {
                textToken.CurrentValue = item.SupplementNum.ToString();
                textToken.Alignment = TextAlign.Left;
                textToken.Left = _row.GetColumn(SUPPLEMENT).Left;
                textToken.Width = _row.GetColumn(SUPPLEMENT).Width;
                rowSec.Add(textToken.Copy());
            }

            if (_row.GetColumn(DESC).PrintColumn)
            {
                textToken.Left = _row.GetColumn(DESC).Left - 0.05f;
                // LessIndent overrides the column-based left with a fixed 0.1 while keeping the
                // column's width.
                if (_lessIndent) textToken.Left = 0.1f;

                textToken.Width = _row.GetColumn(DESC).Width - 0.05f;
                if (!string.IsNullOrEmpty(item.Description))
                {
                    var itemDescription = item.Description;
                    if (ShowLineNumbers && !string.IsNullOrEmpty(item.LineNumber))
                    {
                        // BoldLineNumber cuts the description so line number plus description fit
                        // effectiveMax: 100, less the direct-replacement suffix length measured by
                        // formatting an empty string. With line number "12. " and a 110-character
                        // description without direct replacement, 4 < 100 and 114 > 100, so the
                        // description keeps 96 characters. The suffix is added here and the result
                        // is RTF with the number bold, so the plain-text trimming below is
                        // skipped.
                        if (_boldLineNumber && !item.IsBold)
                        {
                            var lineNumLength = item.LineNumber.Length;
                            var effectiveMax = !item.DirectReplacement ? DESC_CHAR_LIMIT : DESC_CHAR_LIMIT - RS.PT_DIRECT_REPLACEMENT_ABBREV_POST_APPEND("").Length;

                            if (lineNumLength < effectiveMax && (lineNumLength + itemDescription.Length) > effectiveMax)
                            {
                                effectiveMax = effectiveMax - lineNumLength;
                                itemDescription = itemDescription.Substring(0, effectiveMax);
                            }
                            if (item.DirectReplacement)
                                itemDescription = RS.PT_DIRECT_REPLACEMENT_ABBREV_POST_APPEND(itemDescription);

                            textToken.CurrentValue = global::Core.Sys.SysConvert.PlainTextToRtfWithFirstPartBolded(item.LineNumber, itemDescription);
                            textToken.UseCodes = true;
                        }
                        else
                        {
                            // Without BoldLineNumber the number is just prefixed, and the combined
                            // text is trimmed below.
                            textToken.CurrentValue = $"{item.LineNumber}{itemDescription}";
                        }
                    }
                    else
                    {
                        textToken.CurrentValue = itemDescription;
                    }
                    // Bold is added to the existing style, so a deleted bold item keeps its
                    // strikeout and underline.
                    if (item.IsBold && textToken.Font != null)
                        textToken.Font = FontCache.GetFont(textToken.Font.Name, textToken.Font.Size, textToken.Font.Style | FontStyle.Bold);
                }
                else
                {
                    textToken.CurrentValue = "";
                }

                textToken.Alignment = TextAlign.Right;
                // Notes keep their full text, are treated as RTF only when the parser recognises
                // RTF, and widen to the row's right edge, which also places the next rule 0.1 past
                // the row width.
                if (item.IsNote)
                {
                    textToken.UseCodes = RtfParser.IsRtf(textToken.CurrentValue ?? "");
                    textToken.Width = rowSec.Width - textToken.Left;
                }
                else if (!textToken.UseCodes && !string.IsNullOrEmpty(textToken.CurrentValue))
                {
                    // Plain text over 100 characters, line number included, is cut to 100, or to
                    // 100 minus the suffix length for direct replacements, and then the suffix is
                    // added; shorter text keeps its length and still gets the suffix.
                    if (textToken.CurrentValue.Length > DESC_CHAR_LIMIT)
                    {
                        var effectiveMax = !item.DirectReplacement ? DESC_CHAR_LIMIT : DESC_CHAR_LIMIT - RS.PT_DIRECT_REPLACEMENT_ABBREV_POST_APPEND("").Length;
                        textToken.CurrentValue = textToken.CurrentValue.Substring(0, effectiveMax);
                    }

                    if (item.DirectReplacement)
                        textToken.CurrentValue = RS.PT_DIRECT_REPLACEMENT_ABBREV_POST_APPEND(textToken.CurrentValue);
                }

                rowSec.Add(textToken.Copy());
                // Quantity labels are stacked under the description by prefixing newlines:
                // floor(description height / 0.107) of them, one more after each label. A
                // description 0.25 high gives floor(2.34) = 2 leading newlines for the first
                // label, 3 for the next and 4 for a third. The labels are indented 0.125 and the
                // indent is undone afterwards so the rule below lines up with the description
                // cell.
                if (item.ShowQuantityPaid || item.ShowQuantityRemaining)
                {
                    var addLineSpace = "";
                    var numLines = (int)Math.Floor(textToken.CalculateHeight() / 0.107f);

                    for (var j = numLines; j > 0; j--) addLineSpace = addLineSpace + "\n";

                    textToken.Left = textToken.Left + .125f;
                    if (item.ShowQuantityPaid)
                    {
                        textToken.CurrentValue = $"{addLineSpace}{RS.QUANTITY_INCLUDED_IN_CURRENT_LABEL} {item.QuantityCurrentPayment}";
                        rowSec.Add(textToken.Copy());
                        addLineSpace = addLineSpace + "\n";

                        textToken.CurrentValue = $"{addLineSpace}{RS.QUANTITY_PREVIOUSLY_PAID_LABEL} {item.QuantityPreviouslyPaid}";
                        rowSec.Add(textToken.Copy());
                        addLineSpace = addLineSpace + "\n";
                    }
                    if (item.ShowQuantityRemaining)
                    {
                        textToken.CurrentValue = $"{addLineSpace}{RS.QUANTITY_REMAINING_LABEL} {item.QuantityRemaining}";
                        rowSec.Add(textToken.Copy());
                    }

                    textToken.Left = textToken.Left - .125f;
                }

                // The rule after the description sits 0.1 past the text cell's right edge.
                lineToken.Left = textToken.Left + textToken.Width + .1f;
                if (_showLines)
                    rowSec.Add(lineToken.Copy());

                if (itemIndex == 0 && _showLines)
                    parentSection.Add(lineToken.Copy());
            }

            // Amount cells and the remaining rules only print for non-note items.
            if (!item.IsNote)
            {
                numericToken.Font = item.Deleted ? FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Underline | FontStyle.Strikeout) : FontCache.GetFont("Times New Roman", _fontSize);
                numericToken.Alignment = TextAlign.Center;
                numericToken.CurrencySymbol = true;
                numericToken.DecimalPlaces = 2;
                numericToken.UseCommas = true;
                if (!_showLines)
                    numericToken.Height = rowSec.Height;

                // With PrintPriceNoteAsACV and a price note, every cell from quantity through
                // salvage is replaced by the note text centred in the ACV column.
                if (!_printPriceNoteAsACV || string.IsNullOrEmpty(item.PriceNote))
                {
                    // Quantity prints without a currency symbol and with the unit as suffix; the
                    // suffix is cleared and the symbol turned back on before the currency cells.
                    numericToken.CurrencySymbol = false;

                    AddNumericColumn(_row.GetColumn(QTY), numericToken, "Quantity", item.Quantity, "", " " + item.Unit, rowSec);
                    numericToken.PostSymbol = "";
                    numericToken.CurrencySymbol = true;

                    AddNumericColumn(_row.GetColumn(UNIT_PRICE), numericToken, "UnitPrice", item.Amounts.UnitCost, rowSec);
                    AddNumericColumn(_row.GetColumn(EST_AMOUNT), numericToken, "EstimateAmount", item.Amounts.EstimateAmount, rowSec);
                    AddNumericColumn(_row.GetColumn(BSC), numericToken, "BSC", item.Amounts.BSC, rowSec);
                    AddNumericColumn(_row.GetColumn(ADDONS), numericToken, "Addons", item.Amounts.Addons, rowSec);
                    AddNumericColumn(_row.GetColumn(TAXES), numericToken, "Taxes", item.Amounts.Taxes, rowSec);
                    AddNumericColumn(_row.GetColumn(EXTRAS), numericToken, "Extras", item.Amounts.Extras, rowSec);
                    AddNumericColumn(_row.GetColumn(RCT), numericToken, "ReplacementCost", item.Amounts.ReplacementCost, rowSec);
                    AddNumericColumn(_row.GetColumn(REC_DEPREC), numericToken, "RecDeprec", item.Amounts.RecDeprec, "-", rowSec);
                    AddNumericColumn(_row.GetColumn(NON_REC_DEPREC), numericToken, "NonRecDeprec", item.Amounts.NonRecDeprec, "-", rowSec);
                    // Text cells use the shared text token, so its alignment becomes centred here.
                    textToken.Alignment = TextAlign.Center;
                    AddTextColumn(_row.GetColumn(AGE_COND_LIFE), textToken, "AgeCondLife", GetAgeCondLifeString(item), "", "", rowSec);

                    string deprecAmountSign = "-";
                    string unpaidArcAdditionalPortionDescription = "";

                    // The combined depreciation cell gets an age/life note such as " (5/20yr)" for
                    // age 5 and life 20, or a percent note when age is 0 and the percent is above
                    // zero; ExcludeExtraDepreciationInfo suppresses both.
                    if (!ExcludeExtraDepreciationInfo)
                    {
                        if (item.Amounts.Age > 0)
                            unpaidArcAdditionalPortionDescription =
                                $" ({item.Amounts.Age}/{item.Amounts.LifeExpectancy}yr)";
                        else if (SysMath.CompareDoubles(item.Amounts.DepreciationPercent, 0) > 0)
                            unpaidArcAdditionalPortionDescription =
                                $" ({item.Amounts.DepreciationPercent}%)";
                    }

                    // Non-recoverable depreciation takes precedence when above zero and is wrapped
                    // as "<-" amount ">"; otherwise the recoverable amount prints with a plain
                    // minus. With non-recoverable 100 and age 5 of 20 the pre symbol is "<-" and
                    // the post symbol "> (5/20yr)".
                    if (item.Amounts.NonRecDeprec > 0)
                    {
                        deprecAmountSign = "<-";
                        unpaidArcAdditionalPortionDescription = ">" + unpaidArcAdditionalPortionDescription;
                        AddNumericColumn(_row.GetColumn(DEPREC), numericToken, "Deprec", item.Amounts.NonRecDeprec,
                            deprecAmountSign, unpaidArcAdditionalPortionDescription, rowSec);
                    }
                    else
                    {
                        AddNumericColumn(_row.GetColumn(DEPREC), numericToken, "Deprec", item.Amounts.RecDeprec,
                            deprecAmountSign, unpaidArcAdditionalPortionDescription, rowSec);
                    }

                    // An asterisk marks the ACV when the current-payment map flags this item with
                    // ACV.
                    var postSymbolACV = IsACVAmountPartOfCurrentPayment(item, currentPaymentItems) ? "*" : "";
                    AddNumericColumn(_row.GetColumn(ACV), numericToken, "ACV", item.Amounts.ACV, "", postSymbolACV, rowSec);

                    AddNumericColumn(_row.GetColumn(SALVAGE), numericToken, "Salvage", item.Amounts.Salvage, "-", rowSec);
                }
                else
                {
                    var postSymbolPriceNote = IsACVAmountPartOfCurrentPayment(item, currentPaymentItems) ? "*" : "";
                    textToken.Alignment = TextAlign.Center;
                    AddTextColumn(_row.GetColumn(ACV), textToken, "ACV", item.PriceNote, "", postSymbolPriceNote, rowSec);
                    textToken.Alignment = TextAlign.Right;
                }

                var adjTotalCol = _row.GetColumn(ADJ_TOTAL);
                // AddNumericColumn reports whether the cell printed; when adjusted total is hidden
                // the rule goes at the ACV column's right edge instead.
                if (AddNumericColumn(adjTotalCol, numericToken, "AdjTotal", item.Amounts?.AdjustedTotal ?? 0, rowSec))
                {
                    lineToken.Left = adjTotalCol.Left + adjTotalCol.Width;
                }
                else // calculate based on previous column instead
                {
                    lineToken.Left = _row.GetColumn(ACV).Left + _row.GetColumn(ACV).Width;
                }
                if (_showLines)
                    rowSec.Add(lineToken.Copy());

                if (itemIndex == 0 && _showLines)
                    parentSection.Add(lineToken.Copy());

                // Excess ARC adds an asterisk; PrintIfZero and PostSymbol are reset right after
                // the ARC cell so later cells are unaffected.
                if (item.Amounts.ExcessARC)
                    numericToken.PostSymbol = "*";

                var arcCol = _row.GetColumn(ARC);
                // Arc
                numericToken.PrintIfZero = !item.Amounts.ARCIsEmpty || _isBraveBex;
                // Receipt totals replace ARC only when the item has receipts and the receipt ARC
                // setting does not include all ACV.
                var arcValue = item.HasReceipts && !_recieptARCIncludesAllACV
                    ? item.Amounts.ReceiptTotal
                    : item.Amounts.ARC;
                AddNumericColumn(arcCol, numericToken, "ARC", arcValue, rowSec);
                numericToken.PrintIfZero = true;
                numericToken.PostSymbol = "";
                // numericToken keeps the position of the last amount cell that printed, so when
                // ARC is hidden this rule follows the previous printed amount cell.
                lineToken.Left = numericToken.Left + numericToken.Width + .1f;
                if (_showLines)
                    rowSec.Add(lineToken.Copy());

                if (itemIndex == 0 && _showLines)
                    parentSection.Add(lineToken.Copy());

                if (!_ptBenefitsWithinCoverage)
                {
                    // An asterisk marks the paid amount when the current-payment map flags this
                    // item with RCB.
                    var isPaidBasedOnCurrentPayment = IsPaidAmountPartOfCurrentPayment(item, currentPaymentItems);
                    var postSymbolPaid = isPaidBasedOnCurrentPayment ? "*" : "";

                    AddNumericColumn(_row.GetColumn(PAID), numericToken, "Paid", item.Amounts.Paid, "", postSymbolPaid, rowSec);
                    AddNumericColumn(_row.GetColumn(EST_REMAIN), numericToken, "EstRemaining", item.Amounts.EstRemaining, rowSec);
                    AddNumericColumn(_row.GetColumn(PEND_PAYMENT), numericToken, "PendPayment", item.Amounts.PendingPayment, rowSec);
                    AddNumericColumn(_row.GetColumn(CURR_PAYMENT), numericToken, "CurrPayment", item.Amounts.CurrentPayment, rowSec);
                }

                // Placed after whichever payment cell printed last, or after ARC when none did.
                lineToken.Left = numericToken.Left + numericToken.Width + .1f;
                if (_showLines)
                    rowSec.Add(lineToken.Copy());

                if (itemIndex == 0 && _showLines)
                    parentSection.Add(lineToken.Copy());
            }
            // Added after all its tokens, so its place in parentSection follows the rules copied
            // there for the first row.
            parentSection.Add(rowSec);

            // Only the first row of a parent adds the End control token, and only once across the
            // calls sharing endedBlock.
            if (itemIndex == 0 && !endedBlock)
            {
                controlToken.TypeOfControl = ControlType.End;
                parentSection.Add(controlToken.Copy());
                endedBlock = true;
            }
        }

        /// <summary>
        /// Appends a bold subtotal row at the current bottom of groupSection from
        /// header.SubtotalAmounts. Unlike item rows, the depreciation cell always shows recoverable
        /// plus non-recoverable, and there are no quantity, unit price or age cells. Grouping-name
        /// headers and ShowSubtotals off produce nothing. The text and numeric tokens from the row
        /// builders are reused with new fonts and tops, and lineToken is replaced by a fresh
        /// vertical rule.
        /// </summary>
        private void CreateSubtotals(PTReportWorksheetHeaderData header, int headerIndex, Section groupSection, TextToken textToken, NumericToken numericToken, ref LineToken lineToken)
        {
            if (_showSubtotals && header.GetHeaderType != PTReportWorksheetHeaderData.PTReportWorksheetHeaderType.GroupingName)
            {
                // Every subtotal token is placed at the accumulated child height; the optional
                // spacers advance it so later tokens sit lower.
                var headerHeight = Section.TotalHeight(groupSection.Children);

                if (_blankLineBeforeSubtotal)
                {
                    groupSection.Add(CreateSpacerToken(SPACE_ABOVE_SUBTOTAL, headerHeight, groupSection.OrientationData));
                    headerHeight = headerHeight + SPACE_ABOVE_SUBTOTAL;
                }

                lineToken = new LineToken(groupSection.OrientationData)
                {
                    LineHeight = 0.006f,
                    Direction = LineDirection.Vertical,
                    Top = headerHeight,
                    FillSection = true
                };

                lineToken.Width = lineToken.LineHeight;

                lineToken.Left = 0;

                if (_showLines)
                    groupSection.Add(lineToken.Copy());

                textToken.Font = FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Bold);
                textToken.Top = headerHeight;
                textToken.Left = 0.05f;
                textToken.Width = _row.GetColumn(DESC).Width - 0.05f;
                textToken.UseCodes = false;
                textToken.CurrentValue = RS.PTD_SUBS;
                // Appends the header description to the label when requested and present.
                if (_addRoomTitleToSubtotal && !string.IsNullOrEmpty(header.Description))
                    textToken.CurrentValue = textToken.CurrentValue + @" - " + header.Description;

                // Doubling the width lets the label run into the columns to its right.
                if (_doubleWidthSubtotal)
                    textToken.Width = 2.0f * textToken.Width;
                textToken.Alignment = TextAlign.Right;
                groupSection.Add(textToken.Copy());

                lineToken.Left = _row.GetColumn(DESC).Left + _row.GetColumn(DESC).Width;
                if (_showLines)
                    groupSection.Add(lineToken.Copy());

                numericToken.Font = FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Bold);
                numericToken.Top = headerHeight;
                numericToken.Alignment = TextAlign.Center;
                numericToken.CurrencySymbol = true;
                AddNumericColumn(_row.GetColumn(EST_AMOUNT), numericToken, "EstimateAmount", header.SubtotalAmounts.EstimateAmount, groupSection);
                AddNumericColumn(_row.GetColumn(BSC), numericToken, "BSC", header.SubtotalAmounts.BSC, groupSection);
                AddNumericColumn(_row.GetColumn(ADDONS), numericToken, "Addons", header.SubtotalAmounts.Addons, groupSection);
                AddNumericColumn(_row.GetColumn(TAXES), numericToken, "Taxes", header.SubtotalAmounts.Taxes, groupSection);
                AddNumericColumn(_row.GetColumn(EXTRAS), numericToken, "Extras", header.SubtotalAmounts.TotalExtras, groupSection);
                AddNumericColumn(_row.GetColumn(RCT), numericToken, "ReplacementCost", header.SubtotalAmounts.ReplacementCost, groupSection);
                AddNumericColumn(_row.GetColumn(REC_DEPREC), numericToken, "RecDeprec", header.SubtotalAmounts.RecDeprec, "-", groupSection);
                AddNumericColumn(_row.GetColumn(NON_REC_DEPREC), numericToken, "NonRecDeprec", header.SubtotalAmounts.NonRecDeprec, "-", groupSection);
                // Combined amount, unlike item rows, which show one of the two.
                AddNumericColumn(_row.GetColumn(DEPREC), numericToken, "Deprec", header.SubtotalAmounts.NonRecDeprec + header.SubtotalAmounts.RecDeprec, "-", groupSection);
                AddNumericColumn(_row.GetColumn(ACV), numericToken, "ACV", header.SubtotalAmounts.ACV, groupSection);
                AddNumericColumn(_row.GetColumn(SALVAGE), numericToken, "Salvage", header.SubtotalAmounts.Salvage, "-", groupSection);
                var adjTotalCol = _row.GetColumn(ADJ_TOTAL);
                // Here the rule goes 0.1 past the adjusted total cell, while item rows put it on
                // the column's right edge.
                if (AddNumericColumn(adjTotalCol, numericToken, "AdjTotal", header.SubtotalAmounts.AdjustedTotal, groupSection))
                {
                    lineToken.Left = numericToken.Left + numericToken.Width + .1f;
                }
                else // calculate based on previous column instead
                {
                    lineToken.Left = _row.GetColumn(ACV).Left + _row.GetColumn(ACV).Width;
                }

                if (_showLines)
                    groupSection.Add(lineToken.Copy());

                // The ARC asterisk comes from the subtotal's own excess flag, not from the items.
                if (header.SubtotalAmounts.ExcessARC)
                    numericToken.PostSymbol = "*";

                AddNumericColumn(_row.GetColumn(ARC), numericToken, "ARC", header.SubtotalAmounts.ARC, groupSection);
                numericToken.PostSymbol = "";
                lineToken.Left = numericToken.Left + numericToken.Width + .1f;
                if (_showLines)
                    groupSection.Add(lineToken.Copy());

                if (!_ptBenefitsWithinCoverage)
                {
                    AddNumericColumn(_row.GetColumn(PAID), numericToken, "Paid", header.SubtotalAmounts.Paid, groupSection);
                    AddNumericColumn(_row.GetColumn(EST_REMAIN), numericToken, "EstimatedRemaining", header.SubtotalAmounts.EstRemaining, groupSection);
                    AddNumericColumn(_row.GetColumn(PEND_PAYMENT), numericToken, "PendingPayment", header.SubtotalAmounts.PendingPayment, groupSection);
                    AddNumericColumn(_row.GetColumn(CURR_PAYMENT), numericToken, "CurrentPayment", header.SubtotalAmounts.CurrentPayment, groupSection);
                }

                // Extra space is added only when another header follows, level headers are on and
                // that header has a description, which is when a title will print next.
                if (_extraSpaceAfterSubtotal)
                {
                    var nextHeaderIndex = headerIndex + 1;

                    if (nextHeaderIndex < _doc.HeaderCount && _showLevelHeader)
                    {
                        var nextHeader = _doc[nextHeaderIndex];

                        if (nextHeader != null && !string.IsNullOrEmpty(nextHeader.Description))
                        {
                            // The spacer starts under the subtotal cells, and headerHeight moves
                            // below it so the closing rule starts at the new bottom.
                            groupSection.Add(CreateSpacerToken(SPACE_AFTER_SUBTOTAL, headerHeight + numericToken.Height, groupSection.OrientationData));
                            headerHeight = headerHeight + numericToken.Height + SPACE_AFTER_SUBTOTAL;
                        }
                    }
                }

                lineToken.Left = numericToken.Left + numericToken.Width + .1f;
                if (_showLines)
                {
                    lineToken.Top = headerHeight;
                    groupSection.Add(lineToken.Copy());
                }
            }
        }

        /// <summary>
        /// Shorter overloads default the pre and post symbols to empty strings.
        /// </summary>
        internal static bool AddNumericColumn(Column col, NumericToken numTk, string name, double amt, Section rowSec)
        {
            return AddNumericColumn(col, numTk, name, amt, "", rowSec);
        }
        internal static bool AddNumericColumn(Column col, NumericToken numTk, string name, double amt, string preSymbol, Section rowSec)
        {
            return AddNumericColumn(col, numTk, name, amt, preSymbol, "", rowSec);
        }
        /// <summary>
        /// Places a copy of numTk in col, shifted 0.05 left of the column and 0.05 narrower, and
        /// returns whether the column prints. The template is changed only when it prints, so its
        /// Left and Width keep the last printed column's position, which callers read to place
        /// rules. The amount is stored as an invariant-culture string, so a decimal point is used
        /// whatever the thread culture.
        /// </summary>
        internal static bool AddNumericColumn(Column col, NumericToken numTk, string name, double amt, string preSymbol, string postSymbol, Section rowSec)
        {
            if (col.PrintColumn)
            {
                numTk.Left = col.Left - 0.05f;
                numTk.Width = col.Width - 0.05f;
                numTk.Name = name;
                numTk.CurrentValue = amt.ToString(CultureInfo.InvariantCulture);
                numTk.PreSymbol = preSymbol;
                numTk.PostSymbol = postSymbol;
                rowSec.Add(numTk.Copy());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Text counterpart of AddNumericColumn with the same placement and return rule.
        /// </summary>
        internal static bool AddTextColumn(Column col, TextToken textTk, string name, string text, string preSymbol, string postSymbol, Section rowSec)
        {
            if (col.PrintColumn)
            {
                textTk.Left = col.Left - 0.05f;
                textTk.Width = col.Width - 0.05f;
                textTk.Name = name;
                textTk.CurrentValue = text;
                textTk.PreSymbol = preSymbol;
                textTk.PostSymbol = postSymbol;
                rowSec.Add(textTk.Copy());
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only when the current-payment map has the item with the RCB flag set; a null map or
        /// item gives false.
        /// </summary>
        private static bool IsPaidAmountPartOfCurrentPayment(PTReportWorksheetItemData item, Dictionary<int, PTItemCurrentPaymentType> currentPaymentItems)
        {
            if (currentPaymentItems == null || item == null)
                return false;

            return currentPaymentItems.ContainsKey(item.ItemRefID)
                   && currentPaymentItems.TryGetValue(item.ItemRefID, out var paymentItemType)
                   && paymentItemType.HasFlag(PTItemCurrentPaymentType.RCB);
        }

        /// <summary>
        /// Same test as the paid check, but for the ACV flag.
        /// </summary>
        private static bool IsACVAmountPartOfCurrentPayment(PTReportWorksheetItemData item, Dictionary<int, PTItemCurrentPaymentType> currentPaymentItems)
        {
            if (currentPaymentItems == null || item == null)
                return false;

            return currentPaymentItems.ContainsKey(item.ItemRefID)
                    && currentPaymentItems.TryGetValue(item.ItemRefID, out var paymentItemType)
                    && currentPaymentItems.TryGetValue(item.ItemRefID, out paymentItemType)
                    && paymentItemType.HasFlag(PTItemCurrentPaymentType.ACV);
        }

        /// <summary>
        /// Formats as "age y/ condition /life y"; age 5, average condition and life 20 give "5 y/ "
        /// + the average label + " /20 y". Items without amounts give an empty string.
        /// </summary>
        private static string GetAgeCondLifeString(PTReportWorksheetItemData item)
        {
            if (item.Amounts != null)
                return item.Amounts.Age + " y/ " +
                       GetCondString(item.Condition) + " /" + item.Amounts.LifeExpectancy + " y";

            return string.Empty;
        }

        /// <summary>
        /// Any condition not listed, Average included, maps to the average label.
        /// </summary>
        private static string GetCondString(DeprecCondition condition)
        {
            switch (condition)
            {
                case DeprecCondition.BelowAverage: return RS.DEPREC_CONDITION_BELOW_AVERAGE_RPT;
                case DeprecCondition.InsReplaced: return RS.DEPREC_CONDITION_INS_REPLACED_ABBR;
                case DeprecCondition.AboveAverage: return RS.DEPREC_CONDITION_ABOVE_AVERAGE_RPT;
                case DeprecCondition.New: return RS.DEPREC_CONDITION_NEW;
                default: return RS.DEPREC_CONDITION_AVERAGE_RPT;
            }
        }

        /// <summary>
        /// Builds the column-label band and stores it as _sec.SectionHeader with
        /// PrintSecHeaderFirstTime set. It returns at once when a header already exists, so labels,
        /// widths and the RC benefits text are fixed by the first build. The band height is the
        /// tallest wrapped bold label among printed columns plus 0.1, raised further by the RC
        /// benefits row when it is shown; each label is bottom-aligned to that height with a rule
        /// at its column's right edge.
        /// </summary>
        private void AddColumnHeaders()
        {
            if (_sec.SectionHeader != null)
                return;

            var largestHeight = 0f;

            if (_row.Columns != null)
                for (var i = 0; i < _row.Columns.Count; i++)
                {
                    var column = _row.Columns[i];
                    if (column == null || !column.PrintColumn) continue;

                    var testToken = new TextToken(_sec.OrientationData) { Font = FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Bold), Width = column.Width, CurrentValue = column.Name };
                    testToken.Height = testToken.CalculateHeight();
                    if (testToken.Height > largestHeight)
                        largestHeight = testToken.Height;
                }

            largestHeight = largestHeight + .1f;

            var sHeader = new Section(_sec.OrientationData) { Name = "SECTION_HEADER", Width = _width };

            var columnLblTop = 0f;
            TextToken lblTk = new TextToken(_sec.OrientationData)
            {
                Font = FontCache.GetFont("Times New Roman", _fontSize,
                    FontStyle.Bold),
                Alignment = TextAlign.Left,
                WrappingStyle = WrapStyle.NoWrapping
            };

            // Fetched only when payment columns exist; they stay null otherwise and are only used
            // behind the same check.
            Column paid = !_ptBenefitsWithinCoverage ? _row.GetColumn(PAID) : null;
            Column estRem = !_ptBenefitsWithinCoverage ? _row.GetColumn(EST_REMAIN) : null;
            Column pendPayment = !_ptBenefitsWithinCoverage ? _row.GetColumn(PEND_PAYMENT) : null;
            Column currPayment = !_ptBenefitsWithinCoverage ? _row.GetColumn(CURR_PAYMENT) : null;

            // The RC benefits label spans the printed payment columns. With all four it runs from
            // the middle of estimated remaining to the middle of pending; with three it fills the
            // middle column; with two it straddles the first column's right edge; with one or none
            // it is left out. Checks go from most columns to fewest, so the first matching set
            // wins.
            if (!_ptBenefitsWithinCoverage && _printRCBenefitsLabels)
            {
                if (paid.PrintColumn && estRem.PrintColumn && pendPayment.PrintColumn && currPayment.PrintColumn)
                {

                    // E.g. estimated remaining at 8.0 with width 0.76 and pending width 0.76 give
                    // label Left 8.38 and width 0.76.
                    lblTk.Left = estRem.Left + estRem.Width / 2;
                    lblTk.Width = estRem.Width / 2 + pendPayment.Width / 2;

                    var leftLine = paid.Left + paid.Width / 2;
                    var rightLine = currPayment.Left + currPayment.Width / 2;

                    AddRCBenefitsLabelAndLines(sHeader, lblTk, leftLine, rightLine,
                        ref columnLblTop, ref largestHeight);
                }
                else if (paid.PrintColumn && estRem.PrintColumn && currPayment.PrintColumn)
                {
                    AddRCBenefitsLabelAndLines3Col(sHeader, lblTk, paid, estRem, currPayment,
                        ref columnLblTop, ref largestHeight);
                }
                else if (paid.PrintColumn && estRem.PrintColumn && pendPayment.PrintColumn)
                {
                    AddRCBenefitsLabelAndLines3Col(sHeader, lblTk, paid, estRem, pendPayment,
                        ref columnLblTop, ref largestHeight);
                }
                else if (paid.PrintColumn && pendPayment.PrintColumn && currPayment.PrintColumn)
                {
                    AddRCBenefitsLabelAndLines3Col(sHeader, lblTk, paid, pendPayment, currPayment,
                        ref columnLblTop, ref largestHeight);
                }
                else if (estRem.PrintColumn && pendPayment.PrintColumn && currPayment.PrintColumn)
                {
                    AddRCBenefitsLabelAndLines3Col(sHeader, lblTk, estRem, pendPayment, currPayment,
                        ref columnLblTop, ref largestHeight);
                }
                else if (paid.PrintColumn && estRem.PrintColumn)
                {
                    AddRCBenefitsLabelAndLines2Col(sHeader, lblTk, paid, estRem, ref columnLblTop, ref largestHeight);
                }
                else if (paid.PrintColumn && pendPayment.PrintColumn)
                {
                    AddRCBenefitsLabelAndLines2Col(sHeader, lblTk, paid, pendPayment, ref columnLblTop, ref largestHeight);
                }
                else if (paid.PrintColumn && currPayment.PrintColumn)
                {
                    AddRCBenefitsLabelAndLines2Col(sHeader, lblTk, paid, currPayment, ref columnLblTop, ref largestHeight);
                }
                else if (estRem.PrintColumn && pendPayment.PrintColumn)
                {
                    AddRCBenefitsLabelAndLines2Col(sHeader, lblTk, estRem, pendPayment, ref columnLblTop, ref largestHeight);
                }
                else if (estRem.PrintColumn && currPayment.PrintColumn)
                {
                    AddRCBenefitsLabelAndLines2Col(sHeader, lblTk, estRem, currPayment, ref columnLblTop, ref largestHeight);
                }
                else if (pendPayment.PrintColumn && currPayment.PrintColumn)
                {
                    AddRCBenefitsLabelAndLines2Col(sHeader, lblTk, pendPayment, currPayment, ref columnLblTop, ref largestHeight);
                }
            }

            // The top rule sits under the RC benefits row, or at 0 without it.
            var hor = new LineToken(_sec.OrientationData)
            {
                LineHeight = 0.006f,
                Left = 0,
                Top = columnLblTop
            };
            hor.Height = hor.LineHeight;
            hor.Width = sHeader.Width;
            if (_showLines)
                sHeader.Add(hor.Copy());
            hor.Top = largestHeight;

            // Vertical rules start 0.004 below the top rule and end 0.002 above the label bottom:
            // top + height = largestHeight - 0.002.
            var vert = new LineToken(_sec.OrientationData)
            {
                LineHeight = 0.006f,
                Direction = LineDirection.Vertical,
                Left = 0,
                Top = columnLblTop + .004f,
                Height = largestHeight - columnLblTop - .006f
            };
            vert.Width = vert.LineHeight;
            vert.FillSection = true;
            if (_showLines)
                sHeader.Add(vert.Copy());

            var desc = _row.GetColumn(DESC);

            // The supplement label spans from the left edge to the description column, and its
            // rule sits on the description's left edge.
            if (_row.GetColumn(SUPPLEMENT).PrintColumn)
            {
                lblTk.Left = 0;
                lblTk.Width = desc.Left;
                lblTk.CurrentValue = RS.PTD_SUP_H;
                lblTk.Height = lblTk.CalculateHeight();
                lblTk.Top = largestHeight - lblTk.Height;
                sHeader.Add(lblTk.Copy());

                vert.Left = desc.Left;
                if (_showLines)
                    sHeader.Add(vert.Copy());
            }
            // TotalsOnly has no item rows, so the description, quantity and unit price labels are
            // left out.
            if (!_totalsOnly)
            {
                AddColumnHeader(desc, lblTk, 0, largestHeight, sHeader, vert);
                AddColumnHeader(_row.GetColumn(QTY), lblTk, 0, largestHeight, sHeader, vert);
                AddColumnHeader(_row.GetColumn(UNIT_PRICE), lblTk, .01f, largestHeight, sHeader, vert);
            }
            AddColumnHeader(_row.GetColumn(EST_AMOUNT), lblTk, .01f, largestHeight, sHeader, vert);
            AddColumnHeader(_row.GetColumn(BSC), lblTk, .01f, largestHeight, sHeader, vert);
            AddColumnHeader(_row.GetColumn(ADDONS), lblTk, .01f, largestHeight, sHeader, vert);
            AddColumnHeader(_row.GetColumn(TAXES), lblTk, .01f, largestHeight, sHeader, vert);
            AddColumnHeader(_row.GetColumn(EXTRAS), lblTk, .01f, largestHeight, sHeader, vert);
            AddColumnHeader(_row.GetColumn(RCT), lblTk, .01f, largestHeight, sHeader, vert);
            AddColumnHeader(_row.GetColumn(AGE_COND_LIFE), lblTk, .01f, largestHeight, sHeader, vert);
            AddColumnHeader(_row.GetColumn(REC_DEPREC), lblTk, 0, largestHeight, sHeader, vert);
            AddColumnHeader(_row.GetColumn(NON_REC_DEPREC), lblTk, 0, largestHeight, sHeader, vert);
            AddColumnHeader(_row.GetColumn(DEPREC), lblTk, 0, largestHeight, sHeader, vert);
            AddColumnHeader(_row.GetColumn(ACV), lblTk, 0, largestHeight, sHeader, vert);
            AddColumnHeader(_row.GetColumn(SALVAGE), lblTk, 0, largestHeight, sHeader, vert);
            AddColumnHeader(_row.GetColumn(ADJ_TOTAL), lblTk, 0, largestHeight, sHeader, vert);
            AddColumnHeader(_row.GetColumn(ARC), lblTk, 0, largestHeight, sHeader, vert);

            if (!_ptBenefitsWithinCoverage)
            {
                AddColumnHeader(paid, lblTk, 0, largestHeight, sHeader, vert);
                AddColumnHeader(estRem, lblTk, 0, largestHeight, sHeader, vert);
                AddColumnHeader(pendPayment, lblTk, 0, largestHeight, sHeader, vert);
                AddColumnHeader(currPayment, lblTk, 0, largestHeight, sHeader, vert);
            }

            sHeader.Height = Section.TotalHeight(sHeader.Children);
            sHeader.KeepTogether = true;

            // The bottom rule is drawn even when ShowLines is off, but not in totals-only mode.
            hor.Top = sHeader.Height - hor.Height;
            hor.Left = 0;
            if (!_totalsOnly)
                sHeader.Add(hor.Copy());

            // Without rules the band gets 0.05 extra and keeps that fixed height; with rules it
            // sizes to its contents.
            if (!_showLines)
            {
                sHeader.Height = sHeader.Height + 0.05f;
                sHeader.SizeToContents = false;
            }
            else
                sHeader.SizeToContents = true;

            _sec.SectionHeader = (Section)sHeader.Copy();
            _sec.PrintSecHeaderFirstTime = true;
        }

        /// <summary>
        /// Bottom-aligns the column's label to headerHeight and adds a rule at the column's right
        /// edge; hidden columns add nothing. subtractFromWidth narrows the label so it wraps a
        /// little earlier.
        /// </summary>
        private void AddColumnHeader(Column col, TextToken lblTk, float subtractFromWidth, float headerHeight,
            Section sHeader, LineToken vert)
        {
            if (!col.PrintColumn) return;

            lblTk.Left = col.Left;
            lblTk.Width = col.Width - subtractFromWidth;
            lblTk.CurrentValue = col.Name;
            lblTk.Height = lblTk.CalculateHeight();
            lblTk.Top = headerHeight - lblTk.Height;
            sHeader.Add(lblTk.Copy());

            vert.Left = col.Left + col.Width;
            if (_showLines)
                sHeader.Add(vert.Copy());
        }

        /// <summary>
        /// Sizes the label to its measured text plus 0.05 and centres it on the left column's right
        /// edge, with the bracket running from 25% into the left column to 75% into the right. With
        /// the left column at 5.0, width 0.76, and a label 0.6 wide, the label starts at 5.46 and
        /// the bracket at 5.19.
        /// </summary>
        private void AddRCBenefitsLabelAndLines2Col(Section sHeader, TextToken lblTk, Column left, Column right, ref float columnLblTop, ref float headerHeight)
        {
            lblTk.CurrentValue = RC_BENEFITS;
            lblTk.Width = CalculateWidth(lblTk) + .05f;

            lblTk.Left = left.Left + left.Width - lblTk.Width / 2;

            var leftLine = left.Left + (float)(left.Width * .25);
            var rightLine = right.Left + (float)(right.Width * .75);

            AddRCBenefitsLabelAndLines(sHeader, lblTk, leftLine, rightLine, ref columnLblTop, ref headerHeight);
        }

        /// <summary>
        /// The label fills the middle column, and the bracket runs from the middle of the left
        /// column to the middle of the right.
        /// </summary>
        private void AddRCBenefitsLabelAndLines3Col(Section sHeader, TextToken lblTk, Column left, Column middle, Column right, ref float columnLblTop, ref float headerHeight)
        {
            lblTk.Left = middle.Left;
            lblTk.Width = middle.Width;

            var leftLine = left.Left + left.Width / 2;
            var rightLine = right.Left + right.Width / 2;

            AddRCBenefitsLabelAndLines(sHeader, lblTk, leftLine, rightLine, ref columnLblTop, ref headerHeight);
        }

        /// <summary>
        /// Draws the label at the top of the band with a bracket under its ends: vertical ticks at
        /// leftLine and rightLine from half the label height downward, and horizontal segments at
        /// half height from leftLine to the label's left and from the label's right with the same
        /// length. Both ref values grow by the label height, pushing the column labels and their
        /// rules down.
        /// </summary>
        private void AddRCBenefitsLabelAndLines(Section sHeader, TextToken lblTk, float leftLine, float rightLine, ref float columnLblTop, ref float headerHeight)
        {
            lblTk.CurrentValue = RC_BENEFITS;
            lblTk.Top = 0;
            lblTk.Height = lblTk.CalculateHeight();
            sHeader.Add(lblTk.Copy());

            var lineHeight = lblTk.Height / 2;

            var topBorders = new LineToken(sHeader.OrientationData)
            {
                LineHeight = 0.006f,
                Direction = LineDirection.Vertical
            };
            topBorders.Width = topBorders.LineHeight; // washes out line end space used to give skirt look
            topBorders.Height = lineHeight;
            topBorders.Top = lineHeight + .004f;

            topBorders.Left = leftLine;
            sHeader.Add(topBorders.Copy());

            topBorders.Left = rightLine;
            sHeader.Add(topBorders.Copy());

            topBorders.Direction = LineDirection.Horizontal;
            topBorders.Left = leftLine;
            topBorders.Width = lblTk.Left - leftLine;
            topBorders.Height = topBorders.LineHeight; // washes out line end space used to give skirt look
            topBorders.Top = lineHeight;
            sHeader.Add(topBorders.Copy());

            topBorders.Left = lblTk.Left + lblTk.Width;
            sHeader.Add(topBorders.Copy());

            columnLblTop = columnLblTop + (lblTk.Top + lblTk.Height);
            headerHeight = headerHeight + lblTk.Height;
        }

        /// <summary>
        /// Measures the token's text in its font using the preview format and rounds to four
        /// decimals; the token's Width is not read.
        /// </summary>
        internal static float CalculateWidth(TextToken t)
        {
            return (float)SysMath.Round(PrintHelper.GetStringWidthByFormat(t.CurrentValue, t.Font, PrintFormat.Preview),
                4);
        }

        /// <summary>
        /// Appends a totals section at the current bottom of _sec with bold amounts from
        /// _doc.TotalAmounts. The top rule is always drawn, plus a second one 0.035 below with
        /// ShowDoubleTotalLine; the side and bottom rules need ShowLines. As in subtotals,
        /// depreciation is the combined amount.
        /// </summary>
        private void AddTotals()
        {
            var top = Section.TotalHeight(_sec.Children);
            var total = new Section(_sec.OrientationData)
            {
                Name = "TOTALS",
                Width = _width,
                Top = top,
                SizeToContents = true
            };

            top = 0;

            var hor = new LineToken(_sec.OrientationData)
            {
                LineHeight = 0.006f,
                Left = 0,
                Width = _width,
                Direction = LineDirection.Horizontal
            };
            hor.Height = hor.LineHeight;
            total.Add(hor.Copy());

            if (_showDoubleTotalLine)
            {
                hor.Top = hor.Top + .035f;
                total.Add(hor.Copy());
            }

            var vert = new LineToken(_sec.OrientationData)
            {
                LineHeight = 0.006f,
                Direction = LineDirection.Vertical,
                Top = top,
                FillSection = true
            };
            vert.Width = vert.LineHeight; // washes out line end space used to give skirt look
            vert.Left = 0;
            if (_showLines)
                total.Add(vert.Copy());

            top = 0.1f;

            var colTotalLabel = new TextToken(_sec.OrientationData)
            {
                Font =
                    FontCache.GetFont("Times New Roman", _fontSize,
                        FontStyle.Bold),
                Top = top,
                Left = 0.05f,
                Width = _row.GetColumn(DESC).Width - 0.05f
            };

            // In totals-only mode the label switches and widens to the whole section, since no
            // column sits beside it.
            if (!_totalsOnly)
                colTotalLabel.CurrentValue = RS.PTD_TOTS;
            else
            {
                colTotalLabel.CurrentValue = RS.PTD_EST_TOTS;
                colTotalLabel.Width = _sec.Width;
            }

            colTotalLabel.Alignment = TextAlign.Right;
            total.Add(colTotalLabel.Copy());

            vert.Left = _row.GetColumn(DESC).Left + _row.GetColumn(DESC).Width;
            if (_showLines)
                total.Add(vert.Copy());

            var numTk = new NumericToken(_sec.OrientationData)
            {
                Font =
                    FontCache.GetFont("Times New Roman", _fontSize,
                        FontStyle.Bold),
                Top = top,
                Alignment = TextAlign.Center,
                CurrencySymbol = true,
                DecimalPlaces = 2,
                UseCommas = true
            };
            AddNumericColumn(_row.GetColumn(EST_AMOUNT), numTk, "EstimateAmount", _doc.TotalAmounts.EstimateAmount, total);
            AddNumericColumn(_row.GetColumn(BSC), numTk, "BSC", _doc.TotalAmounts.BSC, total);
            AddNumericColumn(_row.GetColumn(ADDONS), numTk, "Addons", _doc.TotalAmounts.Addons, total);
            AddNumericColumn(_row.GetColumn(TAXES), numTk, "Taxes", _doc.TotalAmounts.Taxes, total);
            AddNumericColumn(_row.GetColumn(EXTRAS), numTk, "Extras", _doc.TotalAmounts.TotalExtras, total);
            AddNumericColumn(_row.GetColumn(RCT), numTk, "ReplacementCost", _doc.TotalAmounts.ReplacementCost, total);
            AddNumericColumn(_row.GetColumn(REC_DEPREC), numTk, "RecDeprec", _doc.TotalAmounts.RecDeprec, "-", total);
            AddNumericColumn(_row.GetColumn(NON_REC_DEPREC), numTk, "NonRecDeprec", _doc.TotalAmounts.NonRecDeprec, "-", total);
            AddNumericColumn(_row.GetColumn(DEPREC), numTk, "Deprec", (_doc.TotalAmounts.RecDeprec + _doc.TotalAmounts.NonRecDeprec),
                "-", total);
            AddNumericColumn(_row.GetColumn(ACV), numTk, "ACV", _doc.TotalAmounts.ACV, total);
            AddNumericColumn(_row.GetColumn(SALVAGE), numTk, "Salvage", _doc.TotalAmounts.Salvage, "-", total);
            var adjTotalCol = _row.GetColumn(ADJ_TOTAL);
            if (AddNumericColumn(adjTotalCol, numTk, "AdjTotal", _doc.TotalAmounts.AdjustedTotal, total))
            {
                vert.Left = numTk.Left + numTk.Width + .1f;
            }
            else // calculate based on previous column instead
            {
                vert.Left = _row.GetColumn(ACV).Left + _row.GetColumn(ACV).Width;
            }

            if (_showLines)
                total.Add(vert.Copy());
            // No excess-ARC asterisk is added at this level.
            AddNumericColumn(_row.GetColumn(ARC), numTk, "ARC", _doc.TotalAmounts.ARC, total);
            vert.Left = numTk.Left + numTk.Width + .1f;

            if (_showLines)
                total.Add(vert.Copy());

            if (!_ptBenefitsWithinCoverage)
            {

                AddNumericColumn(_row.GetColumn(PAID), numTk, "Paid", _doc.TotalAmounts.Paid, total);
                AddNumericColumn(_row.GetColumn(EST_REMAIN), numTk, "EstimatedRemaining",
                    _doc.TotalAmounts.EstRemaining,
                    total);
                AddNumericColumn(_row.GetColumn(PEND_PAYMENT), numTk, "PendingPayment",
                    _doc.TotalAmounts.PendingPayment,
                    total);
                AddNumericColumn(_row.GetColumn(CURR_PAYMENT), numTk, "CurrentPayment",
                    _doc.TotalAmounts.CurrentPayment,
                    total);
            }


            vert.Left = numTk.Left + numTk.Width + .1f;
            if (_showLines)
                total.Add(vert.Copy());

            // The bottom rule goes under everything added so far, so the section height includes
            // it.
            hor.Top = Section.TotalHeight(total.Children);
            if (_showLines)
                total.Add(hor.Copy());
            total.Height = Section.TotalHeight(total.Children);
            _sec.Add(total);
        }

        /// <summary>
        /// Invisible label whose only role is to take up vertical space, so Section.TotalHeight and
        /// later tops account for the gap.
        /// </summary>
        private static LabelToken CreateSpacerToken(float height, float top, OrientationData orientation)
        {
            return new LabelToken(orientation)
            {
                Font = new Font("Times New Roman", 4f, FontStyle.Regular),
                Left = 0f,
                CurrentValue = "Spacer",
                NotShowOnUI = true,
                Height = height,
                Top = top
            };
        }

        /// <summary>
        /// Wraps a freshly generated _sec in a logical section at the base section's top and width.
        /// ForSolveLioPTWR adds page breaks on both sides and a bold title; currentPaymentItems
        /// only adds asterisks to paid and ACV cells. Each call regenerates _sec's children from
        /// scratch.
        /// </summary>
        public Section GetSection(Dictionary<int, PTItemCurrentPaymentType> currentPaymentItems = null)
        {
            var worksheetSection = new Section(_sec.OrientationData)
            {
                Top = _top,
                Width = _width,
                IsLogicalSection = true,
                SizeToContents = true,
                PageBreakBefore = ForSolveLioPTWR,
                PageBreakAfter = ForSolveLioPTWR,
                Name = "WORKSHEET"
            };

            if (ForSolveLioPTWR)
            {
                var dropConstraintTitle = new TextToken(_sec.OrientationData)
                {
                    Font = FontCache.GetFont("Times New Roman", 11f, FontStyle.Bold),
                    Width = 10.5f,
                    Left = 0f,
                    Top = 0f,
                    CurrentValue = ReportStrings.RES_TOK_5692,
                    Alignment = TextAlign.Left
                };
                worksheetSection.Add(dropConstraintTitle);
            }

            // _sec is reused, so its children are cleared before each generation.
            _sec.Children.Clear();
            GenerateSection(currentPaymentItems);

            _sec.Height = Section.TotalHeight(_sec.Children);
            _sec.Top = 0;
            _sec.SizeToContents = true;

            worksheetSection.Add(_sec.Copy());
            worksheetSection.Height = Section.TotalHeight(worksheetSection.Children);

            return worksheetSection;
        }

        /// <summary>
        /// Prints only items whose ItemRefID is a key of currentPaymentItems, on its own pages,
        /// without subtotals or totals. A null or empty map returns the outer section with its page
        /// breaks but no worksheet content.
        /// </summary>
        public Section GetSectionWithOnlyPaymentItems(Dictionary<int, PTItemCurrentPaymentType> currentPaymentItems = null)
        {
            var worksheetSection = new Section(_sec.OrientationData)
            {
                Top = _top,
                Width = _width,
                IsLogicalSection = true,
                SizeToContents = true,
                PageBreakBefore = true,
                PageBreakAfter = true,
                Name = "WORKSHEET_PAYMENT_ITEMS"
            };

            if (currentPaymentItems != null && currentPaymentItems.Any())
            {
                var dropConstraintTitle = new TextToken(_sec.OrientationData)
                {
                    Font = FontCache.GetFont("Times New Roman", 11f, FontStyle.Bold),
                    Width = 10.5f,
                    Left = 0f,
                    Top = 0f,
                    CurrentValue = ReportStrings.RES_TOK_22107,
                    Alignment = TextAlign.Left
                };
                worksheetSection.Add(dropConstraintTitle);

                _sec.Children.Clear();

                // The map's keys become the item filter; passing it makes GenerateSection skip
                // subtotals and totals.
                var filteredItems = currentPaymentItems.Select(item => item.Key).ToList();

                GenerateSection(currentPaymentItems, filteredItems);

                _sec.Height = Section.TotalHeight(_sec.Children);
                _sec.Top = 0;
                _sec.SizeToContents = true;

                worksheetSection.Add(_sec.Copy());
            }
            worksheetSection.Height = Section.TotalHeight(worksheetSection.Children);

            return worksheetSection;
        }

        /// <summary>
        /// Uses the instance's width, rule setting, font size and layout, with the label 0.05 from
        /// the left and no rule after the description column.
        /// </summary>
        public Section GetSimpleTotal(string desc, double amount)
        {
            return GetSimpleTotal(desc, amount, _width, _showLines, _fontSize, _row, 0.05f, DESC, false, _sec.OrientationData);
        }

        /// <summary>
        /// Builds a fixed box 0.24 high with the label at textLeft and the amount in the rightmost
        /// printed column, between two vertical rules.
        /// </summary>
        internal static Section GetSimpleTotal(string desc, double amount, float width, bool showLines, float fontSize, Row row, float textLeft, string colName, bool addLine, OrientationData orientation)
        {
            var total = new Section(orientation)
            {
                Width = width,
                Name = "SIMPLE_TOTAL",
                Height = 0.24f
            };

            var hor = new LineToken(orientation)
            {
                LineHeight = 0.006f,
                Left = 0,
                Width = width,
                Direction = LineDirection.Horizontal,
                Height = 0.006f
            };
            // Top and bottom rules at 0 and 0.24 are added regardless of showLines.
            total.Add(hor.Copy());
            hor.Top = 0.24f;
            total.Add(hor.Copy());

            var vert = new LineToken(orientation)
            {
                LineHeight = 0.006f,
                Direction = LineDirection.Vertical,
                Top = 0,
                Height = 0.24f,
            };
            vert.Width = vert.LineHeight;
            vert.Left = 0;
            if (showLines)
                total.Add(vert.Copy());

            var colTotalLabel = new TextToken(orientation)
            {
                Font = FontCache.GetFont("Times New Roman", fontSize, FontStyle.Bold),
                Top = 0.05f,
                Width = 5,
                CurrentValue = desc,
                Left = textLeft
            };
            total.Add(colTotalLabel.Copy());

            // The rule after the colName column needs both showLines and addLine.
            vert.Left = row.GetColumn(colName).Left + row.GetColumn(colName).Width;
            if (showLines && addLine)
                total.Add(vert.Copy());

            var numTk = new NumericToken(orientation)
            {
                Font = FontCache.GetFont("Times New Roman", fontSize, FontStyle.Bold),
                Top = 0.05f,
                Alignment = TextAlign.Center,
                CurrencySymbol = true,
                DecimalPlaces = 2,
                UseCommas = true
            };

            // Scans from the right for the last printed column; with none, only the label and
            // horizontal rules remain.
            Column lastPrintCol = null;

            if (row.Columns != null)
                for (var i = row.Columns.Count - 1; lastPrintCol == null && i > -1; i--)
                {
                    var column = row.Columns[i];
                    if (column != null && column.PrintColumn)
                        lastPrintCol = row.Columns[i];
                }

            if (lastPrintCol != null)
            {
                vert.Left = lastPrintCol.Left;
                if (showLines)
                    total.Add(vert.Copy());

                vert.Left = vert.Left + lastPrintCol.Width;
                if (showLines)
                    total.Add(vert.Copy());

                // Inset 0.05 on each side, unlike AddNumericColumn's leftward shift.
                numTk.Left = lastPrintCol.Left + 0.05f;
                numTk.Width = lastPrintCol.Width - 0.1f;
                numTk.CurrentValue = amount.ToString(CultureInfo.InvariantCulture);
                total.Add(numTk.Copy());
            }

            // Recomputed from the children rather than kept at 0.24.
            total.Height = Section.TotalHeight(total.Children);
            return total;
        }

        public bool PrintOverride { get; set; }
        /// <summary>
        /// Write-only switches, read during the next generation.
        /// </summary>
        public bool GroupSectionBySublimit
        {
            set => _groupSectionBySublimit = value;
        }
        public bool ShowLevelHeader
        {
            set => _showLevelHeader = value;
        }
        public bool ShowLines
        {
            set => _showLines = value;
        }
        public bool ShowTotals
        {
            set => _showTotals = value;
        }
        public bool ShowSubtotals
        {
            set => _showSubtotals = value;
        }
        public bool ShowDoubleTotalLine
        {
            set => _showDoubleTotalLine = value;
        }
        /// <summary>
        /// Overwritten whenever RecalulateWidths runs, so set it after the constructor and after
        /// any later RecalulateWidths call.
        /// </summary>
        public float ForceFontSize
        {
            set => _fontSize = value;
        }
        public bool PrintRCBenefitsLabels { get => _printRCBenefitsLabels; set => _printRCBenefitsLabels = value; }
        /// <summary>
        /// Column widths are read only by RecalulateWidths; changes take effect only when it runs
        /// again.
        /// </summary>
        public float SuppWidth { get => _suppWidth; set => _suppWidth = value; }
        public float DescWidth { get => _descWidth; set => _descWidth = value; }
        public float QtyWidth { get => _qtyWidth; set => _qtyWidth = value; }
        public float UnitPriceWidth { get => _unitPriceWidth; set => _unitPriceWidth = value; }
        public float EstAmtWidth { get => _estAmtWidth; set => _estAmtWidth = value; }
        public float BscWidth { get => _bscWidth; set => _bscWidth = value; }
        public float AddonsWidth { get => _addonsWidth; set => _addonsWidth = value; }
        public float TaxesWidth { get => _taxesWidth; set => _taxesWidth = value; }
        public float ExtrasWidth { get => _extrasWidth; set => _extrasWidth = value; }
        public float RctWidth { get => _rctWidth; set => _rctWidth = value; }
        public float AgeCondLifeWidth { get => _ageCondLifeWidth; set => _ageCondLifeWidth = value; }
        public float RecDeprecWidth { get => _recDeprecWidth; set => _recDeprecWidth = value; }
        public float NonRecDeprecWidth { get => _nonRecDeprecWidth; set => _nonRecDeprecWidth = value; }
        public float DeprecWidth { get => _deprecWidth; set => _deprecWidth = value; }
        public float AcvWidth { get => _acvWidth; set => _acvWidth = value; }
        public float SalvageWidth { get => _salvageWidth; set => _salvageWidth = value; }
        public float AdjTotalWidth { get => _adjTotalWidth; set => _adjTotalWidth = value; }
        public float ArcWidth { get => _arcWidth; set => _arcWidth = value; }
        public float PaidWidth { get => _paidWidth; set => _paidWidth = value; }
        public float EstRemainWidth { get => _estRemainWidth; set => _estRemainWidth = value; }
        public float PendPaymentWidth { get => _pendPaymentWidth; set => _pendPaymentWidth = value; }
        public float CurrPaymentWidth { get => _currPaymentWidth; set => _currPaymentWidth = value; }
        /// <summary>
        /// Line numbers are prefixed to item descriptions only when set and the item has one.
        /// </summary>
        public bool ShowLineNumbers
        {
            get => _showLineNumber;
            set => _showLineNumber = value;
        }

        public bool LessIndent
        {
            get => _lessIndent;
            set => _lessIndent = value;
        }
        public bool AddRoomTitleToSubtotal
        {
            get => _addRoomTitleToSubtotal;
            set => _addRoomTitleToSubtotal = value;
        }

        public bool DoubleWidthSubtotal
        {
            get => _doubleWidthSubtotal;
            set => _doubleWidthSubtotal = value;
        }

        /// <summary>
        /// When set, no item rows or subtotals are built and the totals label spans the section.
        /// </summary>
        public bool TotalsOnly
        {
            get => _totalsOnly;
            set => _totalsOnly = value;
        }

        /// <summary>
        /// Items with a price note then show the note in the ACV column instead of their amounts.
        /// </summary>
        public bool PrintPriceNoteAsACV
        {
            get => _printPriceNoteAsACV;
            set => _printPriceNoteAsACV = value;
        }

        public bool FullLengthHeaderDescription
        {
            get => _fullLenHeaderDesc;
            set => _fullLenHeaderDesc = value;
        }

        public bool BlankLineBeforeSubtotal
        {
            get => _blankLineBeforeSubtotal;
            set => _blankLineBeforeSubtotal = value;
        }

        public bool BoldLineNumber
        {
            get => _boldLineNumber;
            set => _boldLineNumber = value;
        }

        /// <summary>
        /// Has no effect on sublimit-grouped rows, which switch it off while they are built.
        /// </summary>
        public bool AddSpacingBetweenLineItems
        {
            get => _addSpacingBetweenLineItems;
            set => _addSpacingBetweenLineItems = value;
        }

        public bool ExtraSpaceAfterSubtotal
        {
            get => _extraSpaceAfterSubtotal;
            set => _extraSpaceAfterSubtotal = value;
        }

        /// <summary>
        /// When set, item depreciation cells get no age/life or percent note.
        /// </summary>
        public bool ExcludeExtraDepreciationInfo { get; set; }
        /// <summary>
        /// Also appends a caret to the RC benefits label; set it before the first generation,
        /// because the column header is built once and keeps the label it had then. GetSection uses
        /// it for page breaks and a title.
        /// </summary>
        public bool ForSolveLioPTWR {
            get => _forSolveLioPtwr;
            set
            {
                _forSolveLioPtwr = value;
                RC_BENEFITS = RS.PTD_RC_BEN_H + (value ? "^" : "");
            }
        }

        public EstDataBase EstData { get; set; }
    }
}
