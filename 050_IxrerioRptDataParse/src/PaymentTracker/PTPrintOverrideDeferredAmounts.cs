/*
 * Builds a titled table of the worksheet items that are excess RC payments or have an overridden
 * deferred amount, with columns for description, amounts and notes. The constructor lays out the
 * columns in a Row, adding two depreciation columns only when deprec is true. It also turns a copy
 * of the base section, emptied of children, into the working table section. GetSection calls
 * GenerateSection, which appends one row section per matching item and a closing line, then calls
 * AddColumnHeaders to attach the header band. When no item matched, GetSection returns an empty
 * section of zero height instead.
 */
using System;
using System.Globalization;


using Core.Rpt.Data;
using Core.Sys;

namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
    public class PTPrintOverrideDeferredAmounts
    {
        /// <summary>
        /// Worksheet data, read header by header and then item by item.
        /// </summary>
        private PTReportWorksheetData _doc;
        /// <summary>
        /// Working table: a child-free copy of the base section that receives the row sections, the
        /// bottom line and the section header.
        /// </summary>
        private Section _sec;
        /// <summary>
        /// Column layout. GenerateSection and AddColumnHeaders look columns up by their label text
        /// through GetColumn.
        /// </summary>
        private Row _row;
        private float _top;
        private float _width;
        private float _fontSize = 8;
        /// <summary>
        /// Set by GenerateSection as soon as one item qualifies. GetSection uses it to decide
        /// whether to return the table at all.
        /// </summary>
        private bool _hasOverrideItems = false;
        /// <summary>
        /// When true, the recoverable and non-recoverable depreciation columns appear in the
        /// layout, in each row and in the header.
        /// </summary>
        private bool _deprec = false;

        /// <summary>
        /// These resource labels are both the printed header texts and the keys passed to
        /// _row.GetColumn.
        /// </summary>
        private readonly string SUPPLEMENT = Ixrerio.Data.Res.RS.PTD_SUP;
        private readonly string DESC = Ixrerio.Data.Res.RS.PTD_DESC;
        private readonly string RCT = Ixrerio.Data.Res.RS.PTD_RC_TOTAL;
        private readonly string REC_DEPREC = Ixrerio.Data.Res.RS.PTD_LESS_RD;
        private readonly string NON_REC_DEPREC = Ixrerio.Data.Res.RS.PTD_LESS_NRD;
        private readonly string ARC = Ixrerio.Data.Res.RS.PTD_ARC;
        private readonly string OVERRIDE_AMOUNT = Ixrerio.Data.Res.RS.PTD_OVER_DEF;
        private readonly string OVERRIDE_NOTES = Ixrerio.Data.Res.RS.PTD_NOTES;

        public PTPrintOverrideDeferredAmounts(PTReportWorksheetData doc, Section baseSection, bool deprec)
        {
            _doc = doc;
            _row = new Row();

            _row.AddColumn(new Column(false, SUPPLEMENT, .35f, .14f));
            _row.AddColumn(new Column(false, DESC, 1.65f, .14f));
            _row.AddColumn(new Column(true, RCT, .76f, .28f));
            _deprec = deprec;
            if (_deprec)
            {
                // These header heights are the tallest. With deprec the header band is 0.56 high;
                // without it the band is 0.28, the height of the RC total, ARC and notes headers.
                _row.AddColumn(new Column(true, REC_DEPREC, .76f, .42f));
                _row.AddColumn(new Column(true, NON_REC_DEPREC, .76f, .56f));
            }
            _row.AddColumn(new Column(true, ARC, .76f, .28f));
            _row.AddColumn(new Column(true, OVERRIDE_AMOUNT, .76f, .14f));
            _row.AddColumn(new Column(true, OVERRIDE_NOTES, 2, .28f));
            
            _top = baseSection.Top;
            _width = baseSection.Width;
            // The base section is copied so its layout settings are kept. Its children are then
            // cleared so only the rows built here are printed.
            _sec = (Section)baseSection.Copy();
            _sec.CustomSection = false;
            _sec.Children.Clear();

            if (_fontSize > 12)
            {
                _fontSize = 12;
            }

            // GenerateSection and AddColumnHeaders read Left and Width from _row after this call,
            // so they place cells at the positions it leaves.
            _row.ForceToSize(10);
        }

        /// <summary>
        /// Generates the section for the report
        /// </summary>
        private void GenerateSection()
        {
            LineToken l = new LineToken();
            TextToken t;
            NumericToken num = new NumericToken();

            // Every item under every header is checked. Notes are skipped, and so are items with
            // neither ExcessRCPayment nor OverrideDeferred set. For example, an item with only
            // OverrideDeferred true is listed.
            for (int i = 0; i < _doc.HeaderCount; i++)
            {
                PTReportWorksheetHeaderData h = _doc[i];
                for (int j = 0; j < h.ItemCount; j++)
                {
                    PTReportWorksheetItemData item = h[j];
                    if (item.IsNote)
                    {
                        continue;
                    }

                    if (!item.Amounts.ExcessRCPayment && !item.OverrideDeferred)
                    {
                        continue;
                    }

                    _hasOverrideItems = true;
                    
                    // Each listed item gets its own row section, 0.16 high and not sized to its
                    // contents, spanning the full table width.
                    Section rowSec = new Section();
                    rowSec.Height = 0.16f;
                    rowSec.Name = "itemSection_" + h.Description;
                    rowSec.IsIterative = true;
                    rowSec.SizeToContents = false;
                    rowSec.SuppressIfEmpty = true;
                    rowSec.Top = 0.1823f;
                    rowSec.Width = _width;

                    // A vertical line at the left edge fills the row's height. The same token is
                    // then moved to draw separators after the description, the override amount and
                    // the notes.
                    l = new LineToken();
                    l.Direction = LineDirection.Vertical;
                    l.Top = 0;
                    l.FillSection = true;
                    l.Width = l.LineHeight;
                    l.Left = 0;
                    rowSec.Add(l.Copy());
                    
                    t = new TextToken();
                    t.Font = FontCache.GetFont("Times New Roman", _fontSize);
                    t.Top = .05f;
                    float left = _row.GetColumn(DESC).Left;
                    float width = _row.GetColumn(DESC).Width;
                    // Cell text is inset 0.05 from the column's left and narrowed by 0.1, so a
                    // 1.65-wide column gives a 1.55-wide text area inside its borders.
                    t.Left = left + .05f;
                    t.Width = width - .1f;
                    // The line number and description are joined with no separator added between
                    // them.
                    t.CurrentValue = string.Format("{0}{1}", item.LineNumber, item.Description);
                    t.Alignment = TextAlign.Left;
                    rowSec.Add(t.Copy());

                    l.Left = left + width;
                    rowSec.Add(l.Copy());
                    
                    /*
                     * Amounts
                     */                   

                    num.Font = FontCache.GetFont("Times New Roman", _fontSize);
                    // One NumericToken is shared by all amount cells. It is formatted once
                    // (right-aligned, currency symbol, two decimals, commas), and only its
                    // position, name and value change per cell.
                    num.Top = .05f;
                    num.Alignment = TextAlign.Right;
                    num.CurrencySymbol = true;
                    num.DecimalPlaces = 2;
                    num.UseCommas = true;

                    left = _row.GetColumn(RCT).Left;
                    width = _row.GetColumn(RCT).Width;
                    num.Left = left + .05f;
                    num.Width = width - .10f;
                    num.Name = "ReplacementCost";
                    // Amounts are passed as invariant-culture strings so the decimal point is the
                    // same on every machine.
                    num.CurrentValue = item.Amounts.ReplacementCost.ToString(CultureInfo.InvariantCulture);
                    rowSec.Add(num.Copy());

                    if (_deprec)
                    {
                        left = _row.GetColumn(REC_DEPREC).Left;
                        width = _row.GetColumn(REC_DEPREC).Width;
                        num.Left = left + .05f;
                        num.Width = width - .10f;
                        num.Name = "RecDeprec";
                        num.CurrentValue = item.Amounts.RecDeprec.ToString(CultureInfo.InvariantCulture);
                        // Depreciation amounts print with a leading "-". PreSymbol is cleared
                        // after each one, so the ARC and override amounts that follow print
                        // without it.
                        num.PreSymbol = "-";
                        rowSec.Add(num.Copy());

                        num.PreSymbol = string.Empty;
                        left = _row.GetColumn(NON_REC_DEPREC).Left;
                        width = _row.GetColumn(NON_REC_DEPREC).Width;
                        num.Left = left + .05f;
                        num.Width = width - .10f;
                        num.Name = "NonRecDeprec";
                        num.CurrentValue = item.Amounts.NonRecDeprec.ToString(CultureInfo.InvariantCulture);
                        num.PreSymbol = "-";
                        rowSec.Add(num.Copy());
                        num.PreSymbol = string.Empty;
                    }

                    left = _row.GetColumn(ARC).Left;
                    width = _row.GetColumn(ARC).Width;
                    num.Left = left + .05f;
                    num.Width = width - .10f;
                    num.Name = "ARC";
                    num.CurrentValue = item.Amounts.ARC.ToString(CultureInfo.InvariantCulture);
                    rowSec.Add(num.Copy());
                 
                    left = _row.GetColumn(OVERRIDE_AMOUNT).Left;
                    width = _row.GetColumn(OVERRIDE_AMOUNT).Width;
                    num.Left = left + .05f;
                    num.Width = width - .10f;
                    num.Name = "OVERRIDE_AMOUNT";
                    // The override amount column prints the item's CurrentPayment.
                    num.CurrentValue = item.Amounts.CurrentPayment.ToString(CultureInfo.InvariantCulture);
                    rowSec.Add(num.Copy());
                    l.Left = left + width;
                    rowSec.Add(l.Copy());
                    /*
                     * notes
                     */
                    left = _row.GetColumn(OVERRIDE_NOTES).Left;
                    // The notes cell reuses the description token t, so it keeps that token's
                    // font, top and left alignment; only its position, name and value change.
                    width = _row.GetColumn(OVERRIDE_NOTES).Width;
                    t.Left = left + .05f;
                    t.Width = width - .1f;
                    t.Name = "OVERRIDE_NOTES";

                    // Normalize line breaks to \n.
                    string norm = (item.OverrideNote ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n');
                    // A null note prints as empty text. For example, "a\r\nb\rc" becomes
                    // "a\nb\nc".
                    t.CurrentValue = norm;
                    rowSec.Add(t.Copy());
                    l.Left = left + width;
                    rowSec.Add(l.Copy());
                    
                    _sec.Add(rowSec);
                }
            }

            // After all rows, the height is summed and the same line token, switched to
            // horizontal, draws the bottom border across the full width at that height.
            _sec.Height = Section.TotalHeight(_sec.Children);
            l.Direction = LineDirection.Horizontal;
            l.Height = l.LineHeight;
            l.Left = 0;
            l.Top = _sec.Height;
            l.Width = _sec.Width;
            _sec.Add(l.Copy());
            // Headers are added last, once the rows and the bottom line are in place.
            AddColumnHeaders();
        }

        /// <summary>
        /// Adds headers and footer line to the worksheet section
        /// </summary>
        private void AddColumnHeaders()
        {
            // If _sec already has a header, it is kept and this method builds nothing.
            if (_sec.SectionHeader != null)
                return;

            // The header band is as tall as the tallest printed column header: 0.28 without
            // depreciation columns and 0.56 with them.
            float maxHeight = 0;
            for (int i = 0; i < _row.Columns.Count; i++)
            {
                if (_row.Columns[i].PrintColumn &&
                    _row.Columns[i].Height > maxHeight)
                    maxHeight = _row.Columns[i].Height;
            }

            Section sec = new Section();
            sec.Name = "SECTION_HEADER";
            sec.Width = _width;

            /*
             * Header columns
             */
            /* Add lines */
            TextToken t = new TextToken();
            t.Font = FontCache.GetFont("Times New Roman", _fontSize, System.Drawing.FontStyle.Bold);
            t.Alignment = TextAlign.Left;
            t.WrappingStyle = WrapStyle.Row;

            // Two full-width horizontal lines, at 0 and at maxHeight, bound the header band top
            // and bottom.
            LineToken l = new LineToken();
            l.Left = 0;
            l.Top = 0;
            l.Height = l.LineHeight;
            l.Width = sec.Width;
            sec.Add(l.Copy());

            l.Top = maxHeight;
            sec.Add(l.Copy());

            // A vertical line template spanning the band starts at the left edge and is then moved
            // to each column's right edge.
            LineToken v = new LineToken();
            v.Direction = LineDirection.Vertical;
            v.Left = 0;
            v.Top = 0;
            v.Height = maxHeight - 0;
            v.Width = v.LineHeight;
            v.FillSection = true;
            sec.Add(v.Copy());

            /*
             * Description
             */
            t.Left = _row.GetColumn(DESC).Left;
            t.Width = _row.GetColumn(DESC).Width;
            t.CurrentValue = _row.GetColumn(DESC).Name;
            t.Height = t.CalculateHeight();
            // Labels are bottom-aligned in the band: top = maxHeight − label height. For example,
            // a 0.14-high label in a 0.56 band starts at 0.42.
            t.Top = maxHeight - t.Height;
            sec.Add(t.Copy());

            v.Left = _row.GetColumn(DESC).Left + _row.GetColumn(DESC).Width;
            sec.Add(v.Copy());

            /*
             * RCT
             */
            t.Left = _row.GetColumn(RCT).Left;
            // Unlike the other labels, the RC total label is narrowed by 0.1.
            t.Width = _row.GetColumn(RCT).Width - .1f;
            t.CurrentValue = _row.GetColumn(RCT).Name;
            t.Height = t.CalculateHeight();
            t.Top = maxHeight - t.Height;
            sec.Add(t.Copy());

            v.Left = _row.GetColumn(RCT).Left + _row.GetColumn(RCT).Width;
            sec.Add(v.Copy());

            /*
             * LESS
             */
            if (_deprec)
            {
                t.Left = _row.GetColumn(REC_DEPREC).Left;
                t.Width = _row.GetColumn(REC_DEPREC).Width;
                t.CurrentValue = _row.GetColumn(REC_DEPREC).Name;
                t.Height = t.CalculateHeight();
                t.Top = maxHeight - t.Height;
                sec.Add(t.Copy());

                v.Left = _row.GetColumn(REC_DEPREC).Left + _row.GetColumn(REC_DEPREC).Width;
                sec.Add(v.Copy());

                t.Left = _row.GetColumn(NON_REC_DEPREC).Left;
                t.Width = _row.GetColumn(NON_REC_DEPREC).Width;
                t.CurrentValue = _row.GetColumn(NON_REC_DEPREC).Name;
                t.Height = t.CalculateHeight();
                t.Top = maxHeight - t.Height;
                sec.Add(t.Copy());

                v.Left = _row.GetColumn(NON_REC_DEPREC).Left + _row.GetColumn(NON_REC_DEPREC).Width;
                sec.Add(v.Copy());
                // With depreciation columns, a vertical line is also drawn at ARC's left edge, in
                // addition to the one at the right edge of the non-recoverable column.
                v.Left = _row.GetColumn(ARC).Left;
                sec.Add(v.Copy());
            }

            t.Left = _row.GetColumn(ARC).Left;
            t.Width = _row.GetColumn(ARC).Width;
            t.CurrentValue = _row.GetColumn(ARC).Name;
            t.Height = t.CalculateHeight();
            t.Top = maxHeight - t.Height;
            sec.Add(t.Copy());

            // From ARC onward, each separator's left edge is t.Left + t.Width, which equals the
            // column's right edge because t takes the full column width.
            v.Left = t.Left + t.Width;
            sec.Add(v.Copy());

            t.Left = _row.GetColumn(OVERRIDE_AMOUNT).Left;
            t.Width = _row.GetColumn(OVERRIDE_AMOUNT).Width;
            t.CurrentValue = _row.GetColumn(OVERRIDE_AMOUNT).Name;
            t.Height = t.CalculateHeight();
            t.Top = maxHeight - t.Height;
            sec.Add(t.Copy());

            v.Left = t.Left + t.Width;
            sec.Add(v.Copy());

            t.Left = _row.GetColumn(OVERRIDE_NOTES).Left;
            t.Width = _row.GetColumn(OVERRIDE_NOTES).Width;
            t.CurrentValue = _row.GetColumn(OVERRIDE_NOTES).Name;
            t.Height = t.CalculateHeight();
            t.Top = maxHeight - t.Height;
            sec.Add(t.Copy());

            v.Left = t.Left + t.Width;
            sec.Add(v.Copy());

            sec.Height = Section.TotalHeight(sec.Children);
            sec.SizeToContents = true;
            sec.KeepTogether = true;

            // A copy of the band becomes the table's section header, and the header is set to
            // print the first time the table prints.
            _sec.SectionHeader = (Section)sec.Copy();
            _sec.PrintSecHeaderFirstTime = true;
        }

        /// <summary>
        /// Returns the generated section
        /// </summary>
        /// <returns></returns>
        public Section GetSection()
        {
            // GenerateSection runs first so that _sec and _hasOverrideItems are filled before they
            // are wrapped and checked.
            GenerateSection();
            
            Section s = new Section();
            // The wrapper is a logical section at the base section's top. It holds a bold 12pt
            // title, and the table is placed at the title token's height below it.
            s.Top = _top;
            s.Width = _width;
            s.IsLogicalSection = true;
            s.SizeToContents = true;
            s.Name = "WORKSHEET";

            TextToken t = new TextToken();
            t.Font = FontCache.GetFont("Times New Roman", 12, System.Drawing.FontStyle.Bold);
            t.Left = 0;
            t.Top = 0;
            t.Width = 4;
            t.CurrentValue = Ixrerio.Data.Res.RS.PTD_OVER_DEF_AMTS;
            s.Add(t.Copy());
            
            _sec.Top = t.Height;
            _sec.Height = Section.TotalHeight(_sec.Children);
            
            s.Add(_sec);
            s.Height = Section.TotalHeight(s.Children);

            // When no item qualified, the titled wrapper is discarded and a fresh section of
            // height 0 with no children is returned.
            if (!_hasOverrideItems)
            {
                s = new Section();
                s.Children.Clear();
                s.Height = 0;
            }
            return s;
        }
    }
}
