/*
 * Builds the printable layout of a deferred-payment worksheet as a tree of report sections and
 * tokens. The constructors copy the base section and call RecalulateWidths to build the shared
 * column Row. That row's column Left and Width values position every text, number and divider
 * token placed later. GetSection drives the work: GenerateSection adds one group section per
 * header with its item rows and optional subtotal, then the column-header section, then the grand
 * totals, and the result is wrapped in a logical section at the base section's position. When
 * ptBenefitsWithinCoverage is true, only the description, quantity and replacement-cost columns
 * are laid out.
 */
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Report.PaymentTracker
    {
    /// <summary>
    /// The display switches and width properties are read during layout, so they must be set before
    /// GetSection. The width properties only take effect once RecalulateWidths rebuilds the row.
    /// </summary>
    public class PTDeferredPaymentWkst
        {
        /// <summary>
        /// Source data: headers are reached by index through _doc[i], each holding items and
        /// optional subtotals, and the grand totals come from TotalAmounts.
        /// </summary>
        private PTReportWorksheetData _doc = null;
        /// <summary>
        /// Working copy of the base section with its children removed. It receives the group
        /// sections, the column-header SectionHeader and the totals section.
        /// </summary>
        private Jalterel.Core.Report.Section _sec = null;
        /// <summary>
        /// Column layout built by RecalulateWidths. Columns are looked up by their label strings
        /// (DESC, QTY, RCT and so on), which act as both header text and key.
        /// </summary>
        private Row _row = null;
        /// <summary>
        /// The base section's top and width are saved here. _sec itself is moved to top 0 inside
        /// the wrapper that GetSection returns.
        /// </summary>
        private float _top = 0;
        private float _width = 0;
        private bool _printOverride = false;
        private bool _showDeleted = false;
        private bool _showDoubleTotalLine = false;
        /// <summary>
        /// The initial 6 does not survive construction, because the constructor calls
        /// RecalulateWidths, which sets the size to 8.
        /// </summary>
        private float _fontSize = 6;
        private bool _showLevelHeader = true;
        private bool _showLines = true;
        private bool _showSubtotals = true;
        private bool _showTotals = true;
        private bool _printRCBenefitsLabels = true;
        /// <summary>
        /// Appended to the grand-totals label as " - name" when it is not empty.
        /// </summary>
        private string _receiptName = "";

        /// <summary>
        /// Starting widths handed to the Column constructors in RecalulateWidths. Changing them has
        /// no effect on layout until that method runs again.
        /// </summary>
        private float _descWidth = 3.27f;
        private float _qtyWidth = 0.4f;
        private float _rctWidth = 0.3f;
        private float _paidWidth = 0.3f;
        private float _currPaymentWidth = 0.3f;
        private float _estRemainWidth = 0.3f;
        /// <summary>
        /// Not readonly, because the constructor may append "\n " for a two-line description. The
        /// same string is both the column name and the GetColumn key, so the header label wraps to
        /// two lines while the DESC lookups still match.
        /// </summary>
        private string DESC = Jalterel.Core.ResourceStrings.Data.RS.PTD_DESC;
        private readonly string QTY = Jalterel.Core.ResourceStrings.Data.RS.PTD_QTY;
        private readonly string RCT = Jalterel.Core.ResourceStrings.Data.RS.PT_DEF_APPROVED_REP_COST;

        private readonly string PAID = Jalterel.Core.ResourceStrings.Data.RS.PT_DEF_LESS_PRIOR_PMTS;

        private readonly string CURR_PAYMENT = Jalterel.Core.ResourceStrings.Data.RS.PTD_CURR_PAY;
               
        private readonly string EST_REMAIN = Jalterel.Core.ResourceStrings.Data.RS.PTD_EST_REM;

        /// <summary>
        /// When true, the Paid, Current Payment and Est Remaining columns are never added to the
        /// row. Every use of those columns is therefore guarded by this flag.
        /// </summary>
        private bool _ptBenefitsWithinCoverage = false;
                
        /// <summary>
        /// Minimum height of the column-header label band.
        /// </summary>
        private readonly float HEADER_HEIGHT = 0.45f;

        /// <summary>
        /// Shows deleted items, and forwards to the next overload.
        /// </summary>
        public PTDeferredPaymentWkst(PTReportWorksheetData doc, Jalterel.Core.Report.Section baseSection, bool ptBenefitsWithinCoverage)
            : this(doc, baseSection, true, ptBenefitsWithinCoverage)
            {

            }
        /// <summary>
        /// Uses a two-line description header and the default description width.
        /// </summary>
        public PTDeferredPaymentWkst(PTReportWorksheetData doc, Jalterel.Core.Report.Section baseSection, bool showDeleted, bool ptBenefitsWithinCoverage)
            : this(doc, baseSection, showDeleted, true, false, ptBenefitsWithinCoverage)
            {

            }

        /// <summary>
        /// DESC and DescWidth must be settled before RecalulateWidths runs, because the row
        /// captures both when it is built.
        /// </summary>
        public PTDeferredPaymentWkst(PTReportWorksheetData doc, Jalterel.Core.Report.Section baseSection, bool showDeleted, bool twoLineDescription, bool longerDesc, bool ptBenefitsWithinCoverage)
            {
            _ptBenefitsWithinCoverage = ptBenefitsWithinCoverage;
            if (twoLineDescription)
                DESC += "\n ";
            _doc = doc;
            _showDeleted = showDeleted;
            if (longerDesc)
                DescWidth = 2.5f;
            _top = baseSection.Top;
            _width = baseSection.Width;
            // Copying keeps the base section's orientation and settings. Clearing the children
            // leaves only content generated by this class.
            _sec = baseSection.Copy() as Jalterel.Core.Report.Section;
            _sec.CustomSection = false;
            _sec.Children.Clear();
            RecalulateWidths();
            }

        /// <summary>
        /// Rebuilds _row from the current width properties and resets _fontSize to 8. A
        /// ForceFontSize value set before this call is lost, so set it afterwards.
        /// </summary>
        public void RecalulateWidths()
            {
            _fontSize = 8;
            _row = new Row();
            _row.AddColumn(new Column(true, DESC, DescWidth, 0.14f));
            _row.AddColumn(new Column(true, QTY, QtyWidth, 0.14f));
            _row.AddColumn(new Column(true, RCT, RctWidth, 0.28f));         
            if (_ptBenefitsWithinCoverage == false)
                {
                _row.AddColumn(new Column(true, PAID, PaidWidth, 0.14f));
                _row.AddColumn(new Column(true, CURR_PAYMENT, CurrPaymentWidth, 0.28f));
                _row.AddColumn(new Column(true, EST_REMAIN, EstRemainWidth, 0.28f));
                }

            // Fits the row to the section width. All later layout code reads each column's Left
            // and Width from _row after this call.
            _row.ForceToSize(_width);
            }

        /// <summary>
        /// Appends group sections and totals to _sec without clearing it first, so each call adds
        /// another full copy of the rows.
        /// </summary>
        private void GenerateSection()
            {
            //For Section in doc.Header
            for (int i = 0; i < _doc.HeaderCount; i++)
                {
                PTReportWorksheetHeaderData header = _doc[i];
                // One iterative group section per header, sized to its contents and suppressed
                // when empty.
                Jalterel.Core.Report.Section headerSection = new Jalterel.Core.Report.Section(_sec.OrientationData);
                bool itemAdded = false;
                headerSection.Name = "groupSection_" + header.Description;
                headerSection.IsIterative = true;
                headerSection.SizeToContents = true;
                headerSection.SuppressIfEmpty = true;
                headerSection.Left = 0;
                headerSection.Width = _width;

                //Control [DESCRIPTION]
                ControlToken control = new ControlToken(headerSection.OrientationData);
                // A Begin control token at the top of the group. The same token object is reused,
                // so copies are added rather than the token itself.
                control.TypeOfControl = ControlType.Begin;
                control.Top = 0;
                control.Left = 0;
                control.Height = 0;
                headerSection.Add(control.Copy());

                //HorizontalLine
                //Textblock [DESCRIPTION]
                if (i > 0)
                    {
                    // A horizontal separator above every group except the first. It is added only
                    // when lines are shown.
                    LineToken l = new LineToken(headerSection.OrientationData);
                    l.LineHeight = .006f;
                    l.Left = 0;
                    l.Top = 0;
                    l.Width = headerSection.Width;
                    l.Height = l.LineHeight;
                    if (_showLines)
                        headerSection.Add(l);
                    }
                TextToken t = new TextToken(headerSection.OrientationData);
                bool printGroupControl = false;
                if (_showLevelHeader)
                    {
                    t.Name = "gName_" + header.Description;
                    t.Left = .05f;
                    t.Top = .05f;
                    // The group title spans the description column and is one point larger than
                    // the item text, in bold.
                    t.Width = _row.GetColumn(DESC).Width;
                    t.CurrentValue = header.Description;
                    t.Font = FontCache.GetFont("Times New Roman", _fontSize + 1, System.Drawing.FontStyle.Bold);
                    headerSection.Add(t);
                    }

                // Placeholder divider. It is replaced for each item and again for the subtotal
                // row.
                LineToken lvert = new LineToken(headerSection.OrientationData);
                lvert.LineHeight = .006f;

                TextToken tbItem = new TextToken(headerSection.OrientationData);
                // One numeric token is shared by every item and the subtotal row. Each
                // AddNumericColumn call uses its current font and symbol settings, so the settings
                // must be reset between columns.
                NumericToken n = new NumericToken(headerSection.OrientationData);
                n.Top = 0;
                //ItemsSection
                //For item in section Items
                for (int j = 0; j < header.ItemCount; j++)
                    {
                    PTReportWorksheetItemData item = header[j];

                    // Deleted items are skipped unless _showDeleted is set.
                    if (_showDeleted || !item.Deleted)
                        {
                        // Only groups with at least one printed item are added to _sec (see the
                        // check after the loop).
                        itemAdded = true;
                        Jalterel.Core.Report.Section itemSection = new Jalterel.Core.Report.Section(headerSection.OrientationData);
                        itemSection.Height = .16f;
                        itemSection.Name = "itemSection_" + header.Description;
                        itemSection.IsIterative = true;
                        itemSection.SizeToContents = false;
                        itemSection.SuppressIfEmpty = true;
                        itemSection.KeepTogether = true;
                        // Evaluates to .1823.
                        itemSection.Top = .0689f + .1133f + +.0001f; ;
                        itemSection.Width = headerSection.Width;

                        //VerticalLine
                        lvert = new LineToken(headerSection.OrientationData);
                        lvert.LineHeight = .006f;
                        lvert.Direction = LineDirection.Vertical;
                        lvert.FillSection = true;
                        lvert.Width = lvert.LineHeight;
                        lvert.Left = 0;
                        // Dividers are added to the group section only while printGroupControl is
                        // false, that is, during the first printed item. The group therefore gets
                        // one set of dividers at that item's column positions, while every item
                        // section gets its own set.
                        if (!printGroupControl && _showLines)
                            headerSection.Add(lvert.Copy());

                        if (_showLines)
                            itemSection.Add(lvert.Copy());

                        //TextBlock [ITEM]
                        tbItem = new TextToken(headerSection.OrientationData);
                        tbItem.Top = 0;
                        // Without lines, the text takes the full row height of .16.
                        if (!_showLines)
                            tbItem.Height = itemSection.Height;

                        // Deleted items are drawn underlined and struck out.
                        if (item.Deleted)
                            tbItem.Font = FontCache.GetFont("Times New Roman", _fontSize, System.Drawing.FontStyle.Underline | System.Drawing.FontStyle.Strikeout);
                        else
                            tbItem.Font = FontCache.GetFont("Times New Roman", _fontSize);

                        if (_row.GetColumn(DESC).PrintColumn)
                            {
                            // The text is inset .1 on each side of the column. For example, with
                            // the column at Left 0 and Width 3.27, the text runs from .1 to 3.17,
                            // and the divider placed below lands at 3.17 + .1 = 3.27, the column's
                            // right edge.
                            tbItem.Left = _row.GetColumn(DESC).Left + .1f;
                            tbItem.Width = _row.GetColumn(DESC).Width - .2f;
                            if (item.Description.Length > 0)
                                {
                                // The line number is prepended with no separator between it and
                                // the description.
                                tbItem.CurrentValue = string.Format("{0}{1}", item.LineNumber, item.Description);
                                // The bold font replaces the whole style, so a bold deleted item
                                // shows no underline or strike-out.
                                if (item.IsBold)
                                    tbItem.Font = FontCache.GetFont(tbItem.Font.Name, _fontSize, System.Drawing.FontStyle.Bold);
                                }
                            else
                                {
                                // An empty description prints nothing, not even the line number.
                                tbItem.CurrentValue = "";

                                }
                            tbItem.Alignment = TextAlign.Left;
                            // Notes print the bare description (RTF codes honoured when the text
                            // is RTF) across the rest of the item row. The numeric columns are
                            // skipped for notes by the check below.
                            if (item.IsNote)
                                {
                                tbItem.CurrentValue = item.Description;
                                tbItem.UseCodes = Jalterel.Core.Calculations.RtfParser.IsRtf(tbItem.CurrentValue);
                                tbItem.Width = itemSection.Width - tbItem.Left;
                                }
                            itemSection.Add(tbItem.Copy());


                            // For a normal item this equals the column's right edge. For a note it
                            // lies .1 past the item section's right edge, because the note text
                            // was widened to that edge.
                            lvert.Left = tbItem.Left + tbItem.Width + .1f;
                            if (_showLines)
                                itemSection.Add(lvert.Copy());

                            if (!printGroupControl && _showLines)
                                headerSection.Add(lvert.Copy());
                            }
                        if (!item.IsNote)
                            {
                            //Numeric [ITEM.QUANTITY]
                            if (item.Deleted)
                                n.Font = FontCache.GetFont("Times New Roman", _fontSize, System.Drawing.FontStyle.Underline | System.Drawing.FontStyle.Strikeout);
                            else
                                n.Font = FontCache.GetFont("Times New Roman", _fontSize);
                            n.Alignment = TextAlign.Right;
                            n.CurrencySymbol = true;
                            // The amount columns use two decimals with commas. The currency symbol
                            // is switched off just below for the quantity and switched back on
                            // before the replacement cost.
                            n.DecimalPlaces = 2;
                            n.UseCommas = true;
                            if (!_showLines)
                                n.Height = itemSection.Height;
                            n.CurrencySymbol = false;
                            //Numeric [ITEM.QUANTITY.UNIT]
                            PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(QTY), n, "Quantity", item.Quantity, "", " " + item.Unit, itemSection);
                            // The unit is cleared so it does not carry over to the amount columns
                            // that reuse the same token.
                            n.PostSymbol = "";
                            // AddNumericColumn leaves n positioned in its column, so the divider
                            // goes .1 past n's right edge.
                            lvert.Left = n.Left + n.Width + .1f;
                            if (_showLines)
                                itemSection.Add(lvert.Copy());
                            if (!printGroupControl && _showLines)
                                headerSection.Add(lvert.Copy());

                            n.CurrencySymbol = true;
                            PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(RCT), n, "ReplacementCost", item.Amounts.ReceiptAllowedReplacement, itemSection);
                            lvert.Left = n.Left + n.Width + .1f;
                            //Divider                       
                            if (_showLines)
                                itemSection.Add(lvert.Copy());
                            if (!printGroupControl && _showLines)
                                headerSection.Add(lvert.Copy());

                            if (_ptBenefitsWithinCoverage == false)
                                {
                                // Prior payments are passed a "-" to mark them as a deduction.
                                PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(PAID), n, "Paid", item.Amounts.ReceiptPriorPayments, "-", itemSection);
                                lvert.Left = n.Left + n.Width + .1f;
                                if (_showLines)
                                    itemSection.Add(lvert.Copy());
                                if (!printGroupControl && _showLines)
                                    headerSection.Add(lvert.Copy());

                                // Only the current-payment figure is bold. The font is set back to
                                // regular afterwards for the estimated-remaining column.
                                n.Font = FontCache.GetFont(n.Font.Name, _fontSize, System.Drawing.FontStyle.Bold);
                                PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(CURR_PAYMENT), n, "CurrPayment", item.Amounts.ReceiptCurrPay, itemSection);
                                n.Font = FontCache.GetFont(n.Font.Name, _fontSize, System.Drawing.FontStyle.Regular);

                                lvert.Left = n.Left + n.Width + .1f;
                                if (_showLines)
                                    itemSection.Add(lvert.Copy());
                                if (!printGroupControl && _showLines)
                                    headerSection.Add(lvert.Copy());

                                PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(EST_REMAIN), n, "EstRemaining", item.Amounts.EstRemaining, itemSection);
                                lvert.Left = n.Left + n.Width + .1f;
                                if (_showLines)
                                    itemSection.Add(lvert.Copy());
                                if (!printGroupControl && _showLines)
                                    headerSection.Add(lvert.Copy());
                                }
                            }
                       
                        headerSection.Add(itemSection);
                        // After the first printed item, a second Begin control copy is added below
                        // its row. printGroupControl then stops the group-level dividers and this
                        // control from being added again.
                        if (!printGroupControl)
                            {
                            control.TypeOfControl = Jalterel.Core.Project.Report.ControlType.Begin;
                            headerSection.Add(control.Copy());
                            printGroupControl = true;
                            }
                        }
                    }


                // The subtotal row is added only when the header has subtotal amounts and
                // subtotals are enabled.
                if (header.SubtotalAmounts != null && _showSubtotals)
                    {
                    // The subtotal row starts at the current bottom of the group's content.
                    float height = Jalterel.Core.Report.Section.TotalHeight(headerSection.Children);
                    lvert = new LineToken(headerSection.OrientationData);
                    lvert.LineHeight = .006f;
                    lvert.Direction = LineDirection.Vertical;
                    lvert.Top = height;
                    lvert.FillSection = true;
                    lvert.Width = lvert.LineHeight;
                    lvert.Left = 0;
                    if (_showLines)
                        headerSection.Add(lvert.Copy());

                    //TextBlock [SUBS + HEADER.DESCRIPTION]
                    tbItem.Font = FontCache.GetFont("Times New Roman", _fontSize, System.Drawing.FontStyle.Bold);
                    tbItem.Top = height;
                    tbItem.Left = .05f;
                    tbItem.Width = _row.GetColumn(DESC).Width - .05f;
                    tbItem.CurrentValue = Jalterel.Core.ResourceStrings.Data.RS.PTD_SUBS + " - " + header.Description;
                    tbItem.Alignment = TextAlign.Left;
                    headerSection.Add(tbItem.Copy());

                    //vert desc
                    lvert.Left = _row.GetColumn(DESC).Left + _row.GetColumn(DESC).Width;
                    if (_showLines)
                        headerSection.Add(lvert.Copy());

                    //vert qty
                    float qtyLeft = _row.GetColumn(QTY).Left;
                    float qtyWidth = _row.GetColumn(QTY).Width;
                    lvert.Left = qtyLeft + qtyWidth;
                    if (_showLines)
                        headerSection.Add(lvert.Copy());

                    //Numeric [SUBS + HEADER.AMOUNTS.RCT]
                    n.Font = FontCache.GetFont("Times New Roman", _fontSize, System.Drawing.FontStyle.Bold);
                    n.Top = height;
                    PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(RCT), n, "ReplacementCost", header.SubtotalAmounts.ReceiptAllowedReplacement, headerSection);

                    if (_ptBenefitsWithinCoverage == false)
                        {
                        // The minus pre-symbol is set on the shared token for the prior-payments
                        // column only and cleared straight after, so later columns are not
                        // prefixed.
                        n.PreSymbol = "-";
                        PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(PAID), n, "Paid", header.SubtotalAmounts.ReceiptPriorPayments, "-", headerSection);
                        n.PreSymbol = "";

                        lvert.Left = n.Left + n.Width + .1f;
                        if (_showLines)
                            headerSection.Add(lvert.Copy());

                        PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(CURR_PAYMENT), n, "CurrentPayment", header.SubtotalAmounts.ReceiptCurrPay, headerSection);

                        lvert.Left = n.Left + n.Width + .1f;
                        if (_showLines)
                            headerSection.Add(lvert.Copy());

                        PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(EST_REMAIN), n, "EstimatedRemaining", header.SubtotalAmounts.EstRemaining, headerSection);
                        lvert.Left = n.Left + n.Width + .1f;
                        if (_showLines)
                            headerSection.Add(lvert.Copy());
                        }
                    }


                // The group height is recomputed from all children, including the subtotal row.
                headerSection.Height = Jalterel.Core.Report.Section.TotalHeight(headerSection.Children);
                if (!printGroupControl)
                    {
                    control.TypeOfControl = Jalterel.Core.Project.Report.ControlType.Begin;
                    control.Top = headerSection.Height;
                    headerSection.Add(control.Copy());
                    }
                // A group whose items were all skipped is dropped entirely, including its
                // subtotal.
                if (itemAdded)
                    _sec.Add((Jalterel.Core.Report.TokenBase)headerSection);
                }

            // The column header is stored as _sec.SectionHeader rather than added as a child.
            AddColumnHeaders();

            if (_showTotals)
                {
                string desc = Jalterel.Core.ResourceStrings.Data.RS.PT_DEF_TOTALS;
                if (_receiptName.Length > 0)
                    desc += " - " + _receiptName;
                // Estimated remaining is not passed in here; AddTotals reads it from _doc itself.
                AddTotals(desc, _doc.TotalAmounts.ReceiptAllowedReplacement, _doc.TotalAmounts.ReceiptPriorPayments, _doc.TotalAmounts.ReceiptCurrPay, true, true);
                }
            }

        /// <summary>
        /// Builds the column-header band unless _sec already has a SectionHeader. An existing
        /// header is kept, whether it came from the base section copy or an earlier call.
        /// </summary>
        private void AddColumnHeaders()
            {
            if (_sec.SectionHeader != null)
                return;

            // Finds the tallest wrapped label among the printed columns.
            float maxHeight = 0;
            //Calculate height
            for (int i = 0; i < _row.Columns.Count; i++)
                {
                Column c = _row.Columns[i];
                if (c.PrintColumn)
                    {
                    TextToken t = new TextToken(_sec.OrientationData);
                    t.Font = FontCache.GetFont("Times New Roman", _fontSize, System.Drawing.FontStyle.Bold);
                    t.Width = c.Width;
                    t.CurrentValue = c.Name;
                    t.Height = t.CalculateHeight();
                    if (t.Height > maxHeight)
                        maxHeight = t.Height;
                    }
                }

            // Adds .1 of padding and enforces the .45 minimum. For example, a tallest label of .3
            // gives .4, which is raised to .45; a tallest label of .5 gives .6.
            maxHeight = maxHeight + .1f;
            if (maxHeight < HEADER_HEIGHT)
                maxHeight = HEADER_HEIGHT;
            Jalterel.Core.Report.Section sHeader = new Jalterel.Core.Report.Section(_sec.OrientationData);
            sHeader.Name = "SECTION_HEADER";
            sHeader.Width = _width;
            TextToken lblTk = new TextToken(_sec.OrientationData);
            lblTk.Font = FontCache.GetFont("Times New Roman", _fontSize, System.Drawing.FontStyle.Bold);
            lblTk.Alignment = TextAlign.Center;
            lblTk.WrappingStyle = WrapStyle.Wrap;
            Column c1 = _row.GetColumn(DESC);
            // These columns exist only when benefits are not within coverage, otherwise they are
            // null. AddColumnHeader reads col.PrintColumn, so they are used only inside the
            // guarded branch below.
            Column c2 =_ptBenefitsWithinCoverage == false ? _row.GetColumn(PAID) : null;
            Column c3 = _ptBenefitsWithinCoverage == false ? _row.GetColumn(EST_REMAIN) : null;
            Column c4 = _ptBenefitsWithinCoverage == false ? _row.GetColumn(CURR_PAYMENT) : null;
            LineToken l = new LineToken(_sec.OrientationData);
            l.LineHeight = .006f;
            l.Left = 0;
            l.Top = 0;
            l.Height = l.LineHeight;
            l.Width = sHeader.Width;
            if (_showLines)
                sHeader.Add(l.Copy());
            l.Top = maxHeight;
            LineToken lvert = new LineToken(_sec.OrientationData);
            lvert.LineHeight = .006f;
            lvert.Direction = LineDirection.Vertical;
            lvert.Left = 0;
            // The left border starts .004 down, just below the top rule.
            lvert.Top = 0 + .004f;
            lvert.Height = maxHeight - 0;
            lvert.Width = lvert.LineHeight;
            lvert.FillSection = true;
            if (_showLines)
                sHeader.Add(lvert.Copy());
            // Each label takes its Left from its column, so the order of these calls does not
            // change where the labels land.
            AddColumnHeader(c1, lblTk, 0, maxHeight, sHeader, lvert);
            AddColumnHeader(_row.GetColumn(QTY), lblTk, 0, maxHeight, sHeader, lvert);
            // The replacement-cost label is .01 narrower than its column.
            AddColumnHeader(_row.GetColumn(RCT), lblTk, .01f, maxHeight, sHeader, lvert);

            if (_ptBenefitsWithinCoverage == false)
                {
                AddColumnHeader(c2, lblTk, 0, maxHeight, sHeader, lvert);
                AddColumnHeader(c3, lblTk, 0, maxHeight, sHeader, lvert);
                AddColumnHeader(c4, lblTk, 0, maxHeight, sHeader, lvert);
                }

            sHeader.Height = Jalterel.Core.Report.Section.TotalHeight(sHeader.Children);
            sHeader.KeepTogether = true;

            // A bottom rule flush with the band's bottom. Unlike the other lines, it is added even
            // when lines are hidden.
            l.Top = sHeader.Height - l.Height;
            l.Left = 0;
            sHeader.Add(l.Copy());
            // Without lines, the band gets .05 of extra height and a fixed size. With lines, it
            // sizes to its contents.
            if (!_showLines)
                {
                sHeader.Height += .05f;
                sHeader.SizeToContents = false;
                }
            else
                {
                sHeader.SizeToContents = true;
                }
            // A copy is stored and flagged to print on the first page as well.
            _sec.SectionHeader = sHeader.Copy() as Jalterel.Core.Report.Section;
            _sec.PrintSecHeaderFirstTime = true;
            }

        /// <summary>
        /// Adds one bottom-aligned header label and its right-edge divider, skipping columns whose
        /// PrintColumn is false. lblTk and vert are shared and mutated, so copies are added. For
        /// example, with a header height of .45 and a label height of .24, the label's top is .21.
        /// </summary>
        private void AddColumnHeader(Column col, TextToken lblTk, float subtractFromWidth, float headerHeight, Jalterel.Core.Report.Section sHeader, LineToken vert)
            {
            if (col.PrintColumn)
                {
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
            }

        /// <summary>
        /// Appends a TOTALS section below everything already in _sec. Estimated remaining is always
        /// taken from _doc.TotalAmounts, whatever the other arguments are.
        /// </summary>
        private void AddTotals(string desc, double arc, double paid, double currPay, bool printTopLine, bool printBottomLine)
            {
            // The current content bottom becomes the totals section's top. height is then reused
            // as a local coordinate starting from 0.
            float height = Jalterel.Core.Report.Section.TotalHeight(_sec.Children);
            Jalterel.Core.Report.Section totalSection = new Jalterel.Core.Report.Section(_sec.OrientationData);
            totalSection.Name = "TOTALS";
            totalSection.Width = _width;
            totalSection.Top = height;
            totalSection.SizeToContents = true;

            height = 0;

            LineToken l = new LineToken(_sec.OrientationData);
            l.LineHeight = .006f;
            l.Left = 0;
            l.Width = _width;
            l.Direction = LineDirection.Horizontal;
            l.Height = l.LineHeight;
            // The top rule is drawn even when lines are hidden. With the double-line option, a
            // second rule is drawn .035 lower.
            if (printTopLine)
                {
                totalSection.Add(l.Copy());
                if (_showDoubleTotalLine)
                    {
                    l.Top = l.Top + .035f;
                    totalSection.Add(l.Copy());
                    }
                }

            LineToken lvert = new LineToken(_sec.OrientationData);
            lvert.LineHeight = .006f;
            lvert.Direction = LineDirection.Vertical;
            lvert.Top = height;
            lvert.FillSection = true;
            lvert.Width = lvert.LineHeight;
            lvert.Left = 0;
            if (_showLines)
                totalSection.Add(lvert.Copy());
            // The text and numbers start .1 down, below the rule or rules.
            height = .1f;

            TextToken tbItem = new TextToken(_sec.OrientationData);
            tbItem.Font = FontCache.GetFont("Times New Roman", _fontSize, System.Drawing.FontStyle.Bold);
            tbItem.Top = height;
            tbItem.Left = .05f;
            tbItem.Width = _row.GetColumn(DESC).Width - .05f;
            tbItem.CurrentValue = desc;
            tbItem.Alignment = TextAlign.Left;
            totalSection.Add(tbItem.Copy());


            //vert desc
            lvert.Left = _row.GetColumn(DESC).Left + _row.GetColumn(DESC).Width;
            if (_showLines)
                totalSection.Add(lvert.Copy());

            //vert qty
            float qtyLeft = _row.GetColumn(QTY).Left;
            float qtyWidth = _row.GetColumn(QTY).Width;
            lvert.Left = qtyLeft + qtyWidth;
            if (_showLines)
                totalSection.Add(lvert.Copy());

            // A fresh token is used here, so none of the item-row settings carry over.
            NumericToken n = new NumericToken(_sec.OrientationData);
            n.Font = FontCache.GetFont("Times New Roman", _fontSize, System.Drawing.FontStyle.Bold);
            n.Top = height;
            n.Alignment = TextAlign.Right;     
            n.CurrencySymbol = true;
            n.DecimalPlaces = 2;
            n.UseCommas = true;
            PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(RCT), n, "ReplacementCost", arc, totalSection);

            if (_ptBenefitsWithinCoverage == false)
                {
                n.PreSymbol = "-";
                PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(PAID), n, "Paid", paid, "-", totalSection);
                n.PreSymbol = "";

                lvert.Left = n.Left + n.Width + .1f;

                if (_showLines)
                    totalSection.Add(lvert.Copy());

                PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(CURR_PAYMENT), n, "CurrentPayment", currPay, totalSection);
                lvert.Left = n.Left + n.Width + .1f;

                if (_showLines)
                    totalSection.Add(lvert.Copy());

                // The estimated-remaining total comes from the document, not from a parameter.
                PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(EST_REMAIN), n, "EstimatedRemaining", _doc.TotalAmounts.EstRemaining, totalSection);

                lvert.Left = n.Left + n.Width + .1f;
                if (_showLines)
                    totalSection.Add(lvert.Copy());
                }

            // The bottom rule is placed at the current bottom of the totals content.
            l.Top = Jalterel.Core.Report.Section.TotalHeight(totalSection.Children);

            if (printBottomLine && _showLines)
                totalSection.Add(l.Copy());

            totalSection.Height = Jalterel.Core.Report.Section.TotalHeight(totalSection.Children);
            _sec.Add(totalSection);
            }

        /// <summary>
        /// Generates the content and wraps _sec in a logical "WORKSHEET" section at the base
        /// section's original top and width. Because GenerateSection appends, a second call on the
        /// same instance repeats the groups and totals, though the column header is not rebuilt.
        /// </summary>
        public Jalterel.Core.Report.Section GetSection()
            {
            GenerateSection();
            Jalterel.Core.Report.Section sec = new Jalterel.Core.Report.Section(_sec.OrientationData);
            sec.Top = _top;
            sec.Width = _width;
            sec.IsLogicalSection = true;
            sec.SizeToContents = true;
            sec.Name = "WORKSHEET";
            // _sec sits at top 0 inside the wrapper, and the wrapper carries the original offset.
            _sec.Height = Jalterel.Core.Report.Section.TotalHeight(_sec.Children);
            _sec.Top = 0;
            _sec.SizeToContents = true;
            sec.Add(_sec);
            sec.Height = Jalterel.Core.Report.Section.TotalHeight(sec.Children);
            return sec;
            }

        /// <summary>
        /// Delegates using the current row, font size and line setting. The result therefore
        /// reflects the last RecalulateWidths and any setters applied since.
        /// </summary>
        public Jalterel.Core.Report.Section GetSimpleTotal(string desc, double amount)
            {
            return PTPrintWorksheetReport.GetSimpleTotal(desc, amount, _width, _showLines, _fontSize, _row, _row.GetColumn(DESC).Left, DESC, true, _sec.OrientationData);
            }

        public bool PrintOverride
            {
            get { return _printOverride; }
            set { _printOverride = value; }
            }

        /// <summary>
        /// These write-only switches are read only while GenerateSection and its helpers run, so
        /// they must be set before GetSection.
        /// </summary>
        public bool ShowLevelHeader
            {
            set { _showLevelHeader = value; }
            }
        public bool ShowLines
            {
            set { _showLines = value; }
            }
        public bool ShowTotals
            {
            set { _showTotals = value; }
            }
        public bool ShowSubtotals
            {
            set { _showSubtotals = value; }
            }
        public bool ShowDoubleTotalLine
            {
            set { _showDoubleTotalLine = value; }
            }

        /// <summary>
        /// Overwritten with 8 whenever RecalulateWidths runs.
        /// </summary>
        public float ForceFontSize
            {
            set { _fontSize = value; }
            }

        public bool PrintRCBenefitsLabels
            {
            get { return _printRCBenefitsLabels; }
            set { _printRCBenefitsLabels = value; }
            }
        /// <summary>
        /// Column width properties. Call RecalulateWidths after changing any of them to rebuild the
        /// row.
        /// </summary>
        public float DescWidth
            {
            get
                {
                return _descWidth;
                }
            set
                {
                _descWidth = value;
                }
            }

        public float QtyWidth
            {
            get
                {
                return _qtyWidth;
                }
            set
                {
                _qtyWidth = value;
                }
            }

        public float RctWidth
            {
            get
                {
                return _rctWidth;
                }
            set
                {
                _rctWidth = value;
                }
            }

        public float PaidWidth
            {
            get
                {
                return _paidWidth;
                }
            set
                {
                _paidWidth = value;
                }
            }

        public float EstRemainWidth
            {
            get
                {
                return _estRemainWidth;
                }
            set
                {
                _estRemainWidth = value;
                }
            }

        public float CurrPaymentWidth
            {
            get
                {
                return _currPaymentWidth;
                }
            set
                {
                _currPaymentWidth = value;

                }
            }

        /// <summary>
        /// When not empty, shown after the grand-totals label.
        /// </summary>
        public string ReceiptName
            {
            get
                {
                return _receiptName;
                }
            set
                {
                _receiptName = value;
                }
            }

        
    }
}
