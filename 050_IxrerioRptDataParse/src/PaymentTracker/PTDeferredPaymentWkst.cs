/*
 * Builds a deferred-payment worksheet report section from PTReportWorksheetData. The worksheet has
 * one group per header and one row per item, showing description, quantity, replacement cost and,
 * unless benefits are within coverage, prior payments, current payment and estimated remaining.
 * Optional subtotals, a column header and a grand total follow. The constructor copies the base
 * section's geometry and builds the column layout in _row; GetSection then drives GenerateSection
 * to fill _sec, looking up every column by its label string. Display flags are plain fields read
 * at generation time, so they must be set before GetSection, and width properties change the
 * layout only when RecalulateWidths runs after them.
 */
using System.Drawing;
using Ixrerio.Data.Res;
using Core.Rpt.Data;
using Core.Sys;

namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
    public class PTDeferredPaymentWkst
    {
        /// <summary>
        /// Minimum column-header height; AddColumnHeaders raises any smaller measured height to
        /// this.
        /// </summary>
        const float HEADER_HEIGHT = 0.45f;
        /// <summary>
        /// Column labels double as the keys for _row.GetColumn, so the same field must be used when
        /// a column is added and when it is looked up.
        /// </summary>
        readonly string DESC = RS.PTD_DESC;
		readonly string QTY = RS.PTD_QTY;
		readonly string RCT = RS.PT_DEF_APPROVED_REP_COST;
		readonly string PAID = RS.PT_DEF_LESS_PRIOR_PMTS;
		readonly string CURR_PAYMENT = RS.PTD_CURR_PAY; 
		readonly string EST_REMAIN = RS.PTD_EST_REM;

		private PTReportWorksheetData _doc;
		
		/// <summary>
		/// Copy of the base section with its children removed; every group, the column header and
		/// the totals are added to it.
		/// </summary>
		private Section _sec;
		private Row _row;
		/// <summary>
		/// Top and width of the base section, used for the outer WORKSHEET section and as the width
		/// the column row is forced to.
		/// </summary>
		private float _top;
		private float _width;
		/// <summary>
		/// RecalulateWidths, which the constructor calls, overwrites this with 8, so the initial 6
		/// never reaches output.
		/// </summary>
		private float _fontSize = 6;

		private bool _printOverride = false;

        private bool _showLevelHeader = true;
        private bool _showLines = true;
        private bool _showSubtotals = true;
        private bool _showTotals = true;
		private bool _showDeleted = false;
        private bool _showDoubleTotalLine = false;
		private bool _printRCBenefitsLabels = true;

        /// <summary>
        /// When true, the prior payments, current payment and estimated remaining columns are
        /// neither laid out nor printed anywhere in the worksheet.
        /// </summary>
        bool _ptBenefitsWithinCoverage;

		private string _receiptName = "";

		/// <summary>
		/// Starting column widths; ForceToSize in RecalulateWidths then fits the row to the section
		/// width.
		/// </summary>
		private float _descWidth = 3.27f;
		private float _qtyWidth = .4F;
		private float _rctWidth = .3F;
		private float _paidWidth = .3F;
		private float _currPaymentWidth = .3F;
		private float _estRemainWidth = .3F;

        /// <summary>
        /// Defaults showDeleted to true, so deleted items print with underline and strikeout.
        /// </summary>
        public PTDeferredPaymentWkst(PTReportWorksheetData doc, Section baseSection, 
            bool ptBenefitsWithinCoverage)
            : this(doc, baseSection, true, ptBenefitsWithinCoverage)
        {
        }

        /// <summary>
        /// Defaults to a two-line description label and the standard description width.
        /// </summary>
        public PTDeferredPaymentWkst(PTReportWorksheetData doc, Section baseSection,
            bool showDeleted, bool ptBenefitsWithinCoverage)
            : this(doc, baseSection, showDeleted, true, false, ptBenefitsWithinCoverage)
        {
        }

        public PTDeferredPaymentWkst(PTReportWorksheetData doc, Section baseSection, bool showDeleted,
		bool twoLineDescription, bool longerDesc, bool ptBenefitsWithinCoverage)
		{
            _ptBenefitsWithinCoverage = ptBenefitsWithinCoverage;

			// The line break makes the description label wrap to two lines in the header; because
			// DESC is also the lookup key, it must change before RecalulateWidths builds the row.
			if(twoLineDescription)DESC += "\n ";
			_doc = doc;
			_showDeleted = showDeleted;
			// Takes effect only because RecalulateWidths runs after it.
			if(longerDesc)DescWidth = 2.5f;
			_top = baseSection.Top;
			_width = baseSection.Width;
			// The copy keeps the base section's settings but starts empty, and GenerateSection
			// refills it.
			_sec = (Section) baseSection.Copy();
			_sec.CustomSection = false;
			_sec.Children.Clear();
			RecalulateWidths();
		}

		/// <summary>
		/// Rebuilds the column layout from the current width properties, so call it again after
		/// changing any of them. It also resets the font size to 8, undoing an earlier
		/// ForceFontSize.
		/// </summary>
		public void RecalulateWidths()
		{
			_fontSize = 8;
			_row = new Row();
			_row.AddColumn(new Column(true, DESC, DescWidth, .14f));
			_row.AddColumn(new Column(true, QTY, QtyWidth, .14f));
			_row.AddColumn(new Column(true, RCT, RctWidth, .28f));
            // The three payment columns exist only outside coverage, and every later GetColumn
            // call for them sits behind the same check.
            if (!_ptBenefitsWithinCoverage)
            {
                _row.AddColumn(new Column(true, PAID, PaidWidth, .14f));
                _row.AddColumn(new Column(true, CURR_PAYMENT, CurrPaymentWidth, .28f));
                _row.AddColumn(new Column(true, EST_REMAIN, EstRemainWidth, .28f));
            }
			_row.ForceToSize(_width);
		}
		
		/// <summary>
		/// Walks every header and item of _doc and builds one group section per header that has at
		/// least one printable item. It then adds the column header and, optionally, the grand
		/// total. Each call adds to the same _sec.
		/// </summary>
		private void GenerateSection()
		{
			for(int a = 0; a < _doc.HeaderCount; a++)
			{
				PTReportWorksheetHeaderData head = _doc[a];
				Section groupSection = new Section();
				bool isData = false;
				groupSection.Name = "groupSection_" + head.Description;
				groupSection.IsIterative = true;
				groupSection.SizeToContents = true;
				groupSection.SuppressIfEmpty = true;
				groupSection.Left = 0;
				groupSection.Width = _width;

                // This token is copied in up to three ways: here as a section top line, after the
                // first printed item as a header/footer marker, or at the group's bottom when no
                // item printed.
                ControlToken sectionGen = new ControlToken();
				sectionGen.TypeOfControl = ControlType.EnforceSectionTopLine;
				sectionGen.Top = 0;
				sectionGen.Left = 0;
				sectionGen.Height = 0;
				groupSection.Add(sectionGen.Copy());


				LineToken topLine;
				// The first group sits right under the column header's bottom rule, so only later
				// groups get a separating line.
				if(a > 0)
				{
					topLine = new LineToken();
					topLine.LineHeight = .006f;
					topLine.Left = 0;
					topLine.Top = 0;
					topLine.Width = groupSection.Width;
					topLine.Height = topLine.LineHeight;

					if(this._showLines)
						groupSection.Add(topLine);
				}

                TextToken titleText = new TextToken();
				bool enforceGenPrinted = false;

				if(this._showLevelHeader)
				{
					titleText.Name = "gName_" + head.Description;
					titleText.Left = .05f;
					titleText.Top = .05f;
					
					titleText.Width = _row.GetColumn(this.DESC).Width;
					
					titleText.CurrentValue = head.Description;
					titleText.Font = FontCache.GetFont("Times New Roman", _fontSize + 1, FontStyle.Bold);
					groupSection.Add(titleText);
				}
					
                LineToken rowLine = new LineToken();
				rowLine.LineHeight = .006f;
				// Loop through all itmes
                TextToken descText = new TextToken();
                NumericToken numText = new NumericToken();
				numText.Top = 0;
				for(int j = 0; j < head.ItemCount; j++)
				{
					PTReportWorksheetItemData item = head[j];
					// isData becomes true only past this skip, so a header whose items are all
					// deleted, with _showDeleted off, produces no group at all.
					if(!this._showDeleted && item.Deleted)continue;	// No deleted items.
					isData = true;
					
                    Section itemSection = new Section();
					itemSection.Height = .16f;
					itemSection.Name = "itemSection_" + head.Description;
					itemSection.IsIterative = true;
					itemSection.SizeToContents = false;
					itemSection.SuppressIfEmpty = true;
					itemSection.KeepTogether = true;
					itemSection.Top = .1823f;
					itemSection.Width = groupSection.Width;
					
					rowLine = new LineToken();
					rowLine.LineHeight = .006f;
					rowLine.Direction = LineDirection.Vertical;
					rowLine.FillSection = true;

					rowLine.Width = rowLine.LineHeight;
					rowLine.Left = 0f;

					// Vertical lines are added to the group section only for the first printed item; with
					// FillSection they run the full group height, which covers the later rows and
					// the subtotal.
					if(!enforceGenPrinted && this._showLines)
						groupSection.Add(rowLine.Copy());
                    if (this._showLines)
						itemSection.Add(rowLine.Copy());

					descText = new TextToken();
					descText.Top = 0;
					// Without lines the text spans the row's full fixed height.
					if(!this._showLines) descText.Height = itemSection.Height;

					if(item.Deleted)
						descText.Font = FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Underline | FontStyle.Strikeout);
					else
						descText.Font = FontCache.GetFont("Times New Roman", _fontSize);
					
					if(_row.GetColumn(DESC).PrintColumn)
					{
						descText.Left = _row.GetColumn(DESC).Left + .1f;
						descText.Width = _row.GetColumn(DESC).Width - .2f;
						if(item.Description.Length > 0)
						{
							// Line number and description are joined with no separator; for
							// example, 3 and Roof give 3Roof.
							descText.CurrentValue = string.Format("{0}{1}", item.LineNumber, item.Description);
							if(item.IsBold) 
								descText.Font = FontCache.GetFont(descText.Font.Name, _fontSize, FontStyle.Bold);
							
						}
						else descText.CurrentValue = "";
						descText.Alignment = TextAlign.Center;
						// Notes replace the numbered text with the raw description and turn on
						// code parsing when it is RTF. They also widen to the row's right edge,
						// since notes print no numeric columns.
						if(item.IsNote)
						{
							descText.CurrentValue = item.Description;
							descText.UseCodes = RtfParser.IsRtf(descText.CurrentValue);
							descText.Width = itemSection.Width - descText.Left;
						}
						itemSection.Add(descText.Copy());
						// Each divider goes .1 past the right edge of the token just drawn; copies
						// are added so the same rowLine can move on to the next column.
						rowLine.Left = descText.Left + descText.Width + .1f;
						if(this._showLines)itemSection.Add(rowLine.Copy());
						if(!enforceGenPrinted && this._showLines)groupSection.Add(rowLine.Copy());
					}

					if(!item.IsNote)
					{

						if(item.Deleted)
							numText.Font = FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Underline | FontStyle.Strikeout);
						else
							numText.Font = FontCache.GetFont("Times New Roman", _fontSize);
						numText.Alignment = TextAlign.Right; 
						numText.CurrencySymbol = true;
						numText.DecimalPlaces = 2; numText.UseCommas = true;
					
						if(!this._showLines) numText.Height = itemSection.Height;
						// Quantity prints without a currency symbol and with the unit after a
						// space as its suffix. Clearing PostSymbol after the call keeps that unit
						// text off the money columns.
						numText.CurrencySymbol = false;
						PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(this.QTY), numText, "Quantity", item.Quantity, "", " " + item.Unit, itemSection); 
						numText.PostSymbol = "";
						
						rowLine.Left = numText.Left + numText.Width + .1f;
						if(this._showLines)itemSection.Add(rowLine.Copy());
						if(!enforceGenPrinted && this._showLines)groupSection.Add(rowLine.Copy());
					
						numText.CurrencySymbol = true;
						PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(this.RCT), numText, "ReplacementCost", item.Amounts.ReceiptAllowedReplacement, itemSection); 
						rowLine.Left = numText.Left + numText.Width + .1f;
						if(this._showLines)itemSection.Add(rowLine.Copy());
						if(!enforceGenPrinted && this._showLines)groupSection.Add(rowLine.Copy());

                        if (!this._ptBenefitsWithinCoverage)
                        {
                            PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(this.PAID), numText, "Paid", item.Amounts.ReceiptPriorPayments, "-", itemSection);
                            rowLine.Left = numText.Left + numText.Width + .1f;
                            if (this._showLines) itemSection.Add(rowLine.Copy());
                            if (!enforceGenPrinted && this._showLines) groupSection.Add(rowLine.Copy());

                            // Only current payment is bold; the font returns to regular before
                            // estimated remaining.
                            numText.Font = FontCache.GetFont(numText.Font.Name, _fontSize, FontStyle.Bold);
                            PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(this.CURR_PAYMENT), numText, "CurrPayment", item.Amounts.ReceiptCurrPay, itemSection);
                            numText.Font = FontCache.GetFont(numText.Font.Name, _fontSize, FontStyle.Regular);
                            rowLine.Left = numText.Left + numText.Width + .1f;
                            if (this._showLines) itemSection.Add(rowLine.Copy());
                            if (!enforceGenPrinted && this._showLines) groupSection.Add(rowLine.Copy());

                            PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(this.EST_REMAIN), numText, "EstRemaining", item.Amounts.EstRemaining, itemSection);
                            rowLine.Left = numText.Left + numText.Width + .1f;
                            if (this._showLines) itemSection.Add(rowLine.Copy());
                            if (!enforceGenPrinted && this._showLines) groupSection.Add(rowLine.Copy());
                        }
					}

					groupSection.Add(itemSection);
					// A header/footer marker follows only the first printed item, and the flag
					// also stops later items from adding more full-height dividers to the group.
					if(!enforceGenPrinted)
					{
						sectionGen.TypeOfControl = ControlType.EnforceHeaderFooter;
						groupSection.Add(sectionGen.Copy());
						enforceGenPrinted = true;
					}
					
				}
				// Subtotals are drawn below everything the group holds so far; quantity gets no
				// subtotal, only dividers on both sides of its column.
				if(head.SubtotalAmounts != null && this._showSubtotals)
				{
					float currVertHeight = Section.TotalHeight(groupSection.Children);
					
					rowLine = new LineToken();
					rowLine.LineHeight = .006f;
					rowLine.Direction = LineDirection.Vertical;
					rowLine.Top = currVertHeight;
										
					rowLine.FillSection = true;
					rowLine.Width = rowLine.LineHeight;
					rowLine.Left = 0f;

					if(this._showLines) 
						groupSection.Add(rowLine.Copy());

					descText.Font = FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Bold);
					descText.Top = currVertHeight;
					descText.Left = .05f;
					descText.Width = _row.GetColumn(DESC).Width - .05f;
					descText.CurrentValue = RS.PTD_SUBS + " - " + head.Description;
					descText.Alignment = TextAlign.Center;
					groupSection.Add(descText.Copy());
					
					rowLine.Left = _row.GetColumn(DESC).Left + _row.GetColumn(DESC).Width;	
					if(this._showLines)groupSection.Add(rowLine.Copy());
					
					float vertLeft = _row.GetColumn(QTY).Left; 
					float vertWidth = _row.GetColumn(QTY).Width; 
					rowLine.Left = vertLeft + vertWidth;
					if(this._showLines)groupSection.Add(rowLine.Copy());
					
					numText.Font = FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Bold);									
					numText.Top = currVertHeight;
					
					PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(this.RCT), numText, "ReplacementCost", head.SubtotalAmounts.ReceiptAllowedReplacement, groupSection);
					
					if(!this._ptBenefitsWithinCoverage)
					{
                        // The minus sign is a pre-symbol for this call only and is cleared after
                        // it, so current payment and estimated remaining print unsigned.
                        numText.PreSymbol = "-";
						PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(this.PAID), numText, "Paid", head.SubtotalAmounts.ReceiptPriorPayments, "-", groupSection);
						numText.PreSymbol = "";
						
						rowLine.Left = numText.Left + numText.Width + .1f;
						if(this._showLines)
							groupSection.Add(rowLine.Copy());

						PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(this.CURR_PAYMENT), numText, "CurrentPayment", head.SubtotalAmounts.ReceiptCurrPay, groupSection);
						
						rowLine.Left = numText.Left + numText.Width + .1f;
						if(this._showLines)groupSection.Add(rowLine.Copy());
						
						PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(this.EST_REMAIN), numText, "EstimatedRemaining", head.SubtotalAmounts.EstRemaining, groupSection);
						rowLine.Left = numText.Left + numText.Width + .1f;
						if(this._showLines)groupSection.Add(rowLine.Copy());	

					}
				}
				
				// Group height is the measured extent of all its children.
				groupSection.Height = Section.TotalHeight(groupSection.Children);

				if(!enforceGenPrinted)
				{
					sectionGen.TypeOfControl = ControlType.EnforceHeaderFooter;
					sectionGen.Top = groupSection.Height;
					groupSection.Add(sectionGen.Copy());
				}

				if(isData) _sec.Add(groupSection);
			}
			
			// Built after the groups but attached as _sec's section header rather than as a child.
			AddColumnHeaders();

			if(this._showTotals)
			{
				string allTotalName = RS.PT_DEF_TOTALS;

				// For example, a receipt name of R1 appends " - R1" to the totals label.
				if(_receiptName.Length > 0)
				{
					allTotalName = allTotalName + " - " + this._receiptName;
				}
				// Estimated remaining is not passed in; AddTotals reads it from _doc itself.
				AddTotals(allTotalName,
					_doc.TotalAmounts.ReceiptAllowedReplacement, 
					_doc.TotalAmounts.ReceiptPriorPayments,
					_doc.TotalAmounts.ReceiptCurrPay 
					, true, true);
			}
		}
		
		/// <summary>
		/// Builds the column header only once: an existing section header on _sec is kept as is.
		/// </summary>
		private void AddColumnHeaders()
		{
			if(_sec.SectionHeader != null) return;

			float headerHeight = 0.0f;
			
			int i;
			Column col;
            TextToken lblTk;

			// Calculate Max Header
			for(i = 0; i < _row.Columns.Count; i++)
			{
				col = (Column) _row.Columns[i];
				if(!col.PrintColumn) continue;
				
				lblTk  = new TextToken();
				lblTk.Font =  FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Bold);
				lblTk.Width = col.Width;
				lblTk.CurrentValue = col.Name;
				lblTk.Height = lblTk.CalculateHeight();
				if(lblTk.Height > headerHeight) headerHeight = lblTk.Height;					
			}
			headerHeight += .1f;
			if(headerHeight < HEADER_HEIGHT) headerHeight = HEADER_HEIGHT;

			Section sHeader = new Section();
			sHeader.Name = "SECTION_HEADER";
			sHeader.Width = _width;
			TextToken lblTkHeader = new TextToken();
			lblTkHeader.Font =  FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Bold);
			lblTkHeader.Alignment = TextAlign.Left;
			lblTkHeader.WrappingStyle = WrapStyle.ToFit;
			// These stay null within coverage and are used only behind the same check.
			Column col2 = null;
			if(!this._ptBenefitsWithinCoverage)			
                col2 = _row.GetColumn(this.PAID);

            Column col4 = null;
            if (!this._ptBenefitsWithinCoverage)
			    col4 = _row.GetColumn(this.EST_REMAIN);

            Column col3 = null;
            if (!this._ptBenefitsWithinCoverage)
                col3 = _row.GetColumn(this.CURR_PAYMENT);

            LineToken rowLine = new LineToken();
			rowLine.LineHeight = .006f;
			rowLine.Left = 0f;
			rowLine.Top = 0f;
			rowLine.Height = rowLine.LineHeight;
			rowLine.Width = sHeader.Width;
			if(this._showLines) sHeader.Add(rowLine.Copy());

			rowLine.Top = headerHeight;
			
			LineToken vertLine = new LineToken();
			vertLine.LineHeight = .006f;
			vertLine.Direction = LineDirection.Vertical;
			vertLine.Left = 0f;
			vertLine.Top = .004f; 
			vertLine.Height = headerHeight;
			vertLine.Width = vertLine.LineHeight;
			vertLine.FillSection = true;
			if(this._showLines) sHeader.Add(vertLine.Copy());

            Column col0 = _row.GetColumn(this.DESC);
            this.AddColumnHeader(col0, lblTkHeader, 0f, headerHeight, sHeader, vertLine);

			this.AddColumnHeader(_row.GetColumn(this.QTY), lblTkHeader, 0f, headerHeight, sHeader, vertLine);
			// The replacement cost label is .01 narrower than its column.
			this.AddColumnHeader(_row.GetColumn(this.RCT), lblTkHeader, .01f, headerHeight, sHeader, vertLine);

            // Add order does not affect layout, since each label and divider is placed from its
            // own column's Left.
            if (!this._ptBenefitsWithinCoverage)
            {
                this.AddColumnHeader(col2, lblTkHeader, 0f, headerHeight, sHeader, vertLine);
                this.AddColumnHeader(col4, lblTkHeader, 0f, headerHeight, sHeader, vertLine);
                this.AddColumnHeader(col3, lblTkHeader, 0f, headerHeight, sHeader, vertLine);
            }

			sHeader.Height = Section.TotalHeight(sHeader.Children);
			sHeader.KeepTogether = true;
			// The bottom rule sits inside the header's measured height and is added even when
			// lines are hidden.
			rowLine.Top = sHeader.Height - rowLine.Height;
			rowLine.Left = 0;
			sHeader.Add(rowLine.Copy());
			// Without lines the header gets .05 of fixed padding instead of sizing to its
			// contents.
			if(!this._showLines)
			{
				sHeader.Height += .05f;
				sHeader.SizeToContents = false;
			}
			else sHeader.SizeToContents = true;
			_sec.SectionHeader = (Section) sHeader.Copy();
			_sec.PrintSecHeaderFirstTime = true;
		}

		/// <summary>
		/// Bottom-aligns the label at headerHeight so labels of different heights end on the same
		/// line, then draws the column's right divider. Both tokens are shared and repositioned, so
		/// each add is a copy.
		/// </summary>
		private void AddColumnHeader(Column col, TextToken lblTk, float subtractFromWidth, float headerHeight, Section sHeader, LineToken vert)
		{
			if(!col.PrintColumn) return;
			lblTk.Left = col.Left; lblTk.Width = col.Width - subtractFromWidth;
			lblTk.CurrentValue = col.Name;
			lblTk.Height = lblTk.CalculateHeight();
			lblTk.Top = headerHeight - lblTk.Height;
			sHeader.Add(lblTk.Copy());
			vert.Left = col.Left + col.Width;
			if(this._showLines)	sHeader.Add(vert.Copy());
		} 

		/// <summary>
		/// Appends a totals block below _sec's current content; token tops inside it are relative
		/// to the block, so currHeight restarts at 0. The top rule depends only on printTopLine,
		/// while the bottom rule also needs _showLines.
		/// </summary>
		private void AddTotals(string desc, double arc, double paid, double currPay, bool printTopLine, bool printBottomLine)
		{
			float currHeight = Section.TotalHeight(_sec.Children);
						
			Section totalSection = new Section();
			totalSection.Name = "TOTALS";
			totalSection.Width = _width;
			totalSection.Top = currHeight;
			totalSection.SizeToContents = true;
			currHeight = 0;
			
			LineToken topLine = new LineToken();
			topLine.LineHeight = .006f;
			topLine.Left = 0;
			topLine.Width = _width;
			topLine.Direction = LineDirection.Horizontal;
			topLine.Height = topLine.LineHeight;
			if(printTopLine)
			{
				totalSection.Add(topLine.Copy());
				if(this._showDoubleTotalLine) 
				{
					// The second rule of a double line is drawn .035 below the first.
					topLine.Top += .035f;
					totalSection.Add(topLine.Copy());
				}
			}
			LineToken rowLine = new LineToken();
			rowLine.LineHeight = .006f;
			rowLine.Direction = LineDirection.Vertical;
			rowLine.Top = currHeight;
										
			rowLine.FillSection = true;
			rowLine.Width = rowLine.LineHeight;
			rowLine.Left = 0f;

			if(this._showLines) 
				totalSection.Add(rowLine.Copy());
				
			currHeight += .1f;

			TextToken lblText = new TextToken();
			lblText.Font = FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Bold);
			lblText.Top = currHeight;
			lblText.Left = .05f;
			lblText.Width = _row.GetColumn(DESC).Width - .05f;
			lblText.CurrentValue = desc;
			lblText.Alignment = TextAlign.Center;
			totalSection.Add(lblText.Copy());
			
			rowLine.Left = _row.GetColumn(DESC).Left + _row.GetColumn(DESC).Width;	
			if(this._showLines) totalSection.Add(rowLine.Copy());
			
			float vertLeft = _row.GetColumn(QTY).Left; 
			float vertWidth = _row.GetColumn(QTY).Width; 
			rowLine.Left = vertLeft + vertWidth;
			if(this._showLines) totalSection.Add(rowLine.Copy());
			
			
			NumericToken numText = new NumericToken();
			numText.Font = FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Bold);									
			numText.Top = currHeight;
			numText.Alignment = TextAlign.Right;
			numText.CurrencySymbol = true;
			numText.DecimalPlaces = 2;
			numText.UseCommas = true;

			
            PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(this.RCT), numText, "ReplacementCost", arc, totalSection);
			
			if(!this._ptBenefitsWithinCoverage)
			{
                numText.PreSymbol = "-";
				PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(this.PAID), numText, "Paid", paid, "-" , totalSection);
				numText.PreSymbol = "";
				
				rowLine.Left = numText.Left + numText.Width + .1f;
				if(this._showLines) totalSection.Add(rowLine.Copy());

				PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(this.CURR_PAYMENT), numText, "CurrentPayment", currPay, totalSection);
				
				rowLine.Left = numText.Left + numText.Width + .1f;
				if(this._showLines)totalSection.Add(rowLine.Copy());
			
				PTPrintWorksheetReport.AddNumericColumn(_row.GetColumn(this.EST_REMAIN), numText, "EstimatedRemaining", _doc.TotalAmounts.EstRemaining, totalSection);
								
				rowLine.Left = numText.Left + numText.Width + .1f;
				if(this._showLines)totalSection.Add(rowLine.Copy());
			}

			// The bottom rule reuses the top-line token, moved to the block's measured bottom.
			topLine.Top = Section.TotalHeight(totalSection.Children);
			if(printBottomLine && this._showLines)totalSection.Add(topLine.Copy());
			totalSection.Height = Section.TotalHeight(totalSection.Children);
			_sec.Add(totalSection);
		}
		
		/// <summary>
		/// Runs GenerateSection and wraps _sec in a logical WORKSHEET section at the base section's
		/// original top, with _sec moved to 0 inside it. Each call adds another set of groups and
		/// totals to _sec.
		/// </summary>
		public Section GetSection()
		{
			GenerateSection();

			Section sec = new Section();
			sec.Top = this._top;
			sec.Width = this._width;
			sec.IsLogicalSection =  true;
			sec.SizeToContents = true;
			sec.Name = "WORKSHEET";
			_sec.Height = Core.Rpt.Data.Section.TotalHeight(_sec.Children);
			_sec.Top = 0;
			this._sec.SizeToContents = true;
			sec.Add(this._sec);
			sec.Height = Section.TotalHeight(sec.Children);
			return sec;
		}

		/// <summary>
		/// Delegates to the shared helper with this worksheet's width, line setting, font size and
		/// column layout, aligned to the description column.
		/// </summary>
		public Section GetSimpleTotal(string desc, double amount)
		{
			return PTPrintWorksheetReport.GetSimpleTotal(desc, amount, this._width, this._showLines, this._fontSize, this._row, _row.GetColumn(DESC).Left, this.DESC, true);
		}
		
		#region Properties
		public bool PrintOverride
		{
			get{ return _printOverride; }
			set{ _printOverride = value; }
		}
		
		/// <summary>
		/// The Show setters are write-only flags read during GetSection, so they matter only when
		/// set before it.
		/// </summary>
		public bool ShowLevelHeader
		{
			set{ _showLevelHeader = value; }
		}
		
		public bool ShowLines
		{
			set{ _showLines = value; }
		}

		public bool ShowTotals
		{
			set{ _showTotals = value; }
		}
		public bool ShowSubtotals
		{
			set{ _showSubtotals = value; }
		}
        public bool ShowDoubleTotalLine
        {
            set { this._showDoubleTotalLine = value; }
        }

		/// <summary>
		/// Effective only when set after construction, since RecalulateWidths resets the size to 8.
		/// </summary>
		public float ForceFontSize
		{
			set{ _fontSize = value; }
		}

		public bool PrintRCBenefitsLabels
		{
			get{ return _printRCBenefitsLabels; }
			set{ _printRCBenefitsLabels = value; }
		}
		
		/// <summary>
		/// Width properties feed RecalulateWidths; setting one changes the layout only once that
		/// method runs again.
		/// </summary>
		public float DescWidth
		{
			get{ return _descWidth; }
			set{ _descWidth = value; }
		}
		public float QtyWidth
		{
			get{ return _qtyWidth; }
			set{ _qtyWidth = value; }
		}
		public float RctWidth
		{
			get{ return _rctWidth; }
			set{ _rctWidth = value; }
		}

		public float PaidWidth
		{
			get{ return _paidWidth; }
			set{ _paidWidth = value; }
		}

		
		public float EstRemainWidth
		{
			get{ return _estRemainWidth; }
			set{ _estRemainWidth = value; }
		}
		public float CurrPaymentWidth
		{
			get{ return _currPaymentWidth; }
			set{ _currPaymentWidth = value; }
		}

		/// <summary>
		/// When non-empty, appended after a dash to the grand-total label.
		/// </summary>
		public string ReceiptName
		{
			get{ return _receiptName; }
			set{ _receiptName = value; }
		}
		#endregion
	}
}
