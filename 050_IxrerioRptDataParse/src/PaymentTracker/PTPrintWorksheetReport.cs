/*
 * Lays out a payment-tracking worksheet as report sections. A column row is built from the
 * document's ShowColumns flags, each worksheet header becomes a group section of item rows with an
 * optional subtotal row, and a column-header band and a grand-total row are added last. GetSection
 * is the entry point: it runs generation and wraps the result in a logical section at the base
 * section's position. All row builders share the column layout in _row, the font size computed
 * with it, and the option flags set through the properties before GetSection runs. Token templates
 * are repositioned for each cell and added through Copy; a column that does not print leaves the
 * template where the last printed column put it, and the divider lines rely on that.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using Core.Data;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;

namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
	/// <summary>
	/// Holds one worksheet's data, a copy of the base section that receives the generated content,
	/// and the layout options. The constructors fix the document, the base geometry and the column
	/// labels, the properties adjust options, and GetSection produces the printable result.
	/// </summary>
	public class PTPrintWorksheetReport
	{
		#region Constants...

		/// <summary>
		/// Heights, in the same units as token Top and Height, of the spacer placed above a
		/// subtotal row when BlankLineBeforeSubtotal is on, and below it when
		/// ExtraSpaceAfterSubtotal is on.
		/// </summary>
		private const float SPACE_ABOVE_SUBTOTAL = 0.08f;
		private const float SPACE_AFTER_SUBTOTAL = 0.12f;
		private const float EXTRA_SPACE_BETWEEN_ITEMS = 0.08f;
		/// <summary>
		/// Maximum number of characters in an item description. For a direct replacement the limit
		/// shrinks by the length RS.PT_DIRECT_REPLACEMENT_ABBREV_POST_APPEND gives for an empty
		/// string, leaving room for the suffix it appends.
		/// </summary>
		private const int DESC_CHAR_LIMIT = 100;

		#endregion

		#region Columns...

		/// <summary>
		/// Base font size in points. RecalulateWidths resets it to 6 and raises it for each hidden
		/// column, so a value set through ForceFontSize lasts only until the next RecalulateWidths
		/// call.
		/// </summary>
		private float _fontSize = 6;
		private bool _showLevelHeader = true;
		private bool _showLines = true;
		private bool _showSubtotals = true;
		private bool _showTotals = true;
		private bool _printRCBenefitsLabels = true;
		private bool _showLineNumber = true;

		/// <summary>
		/// Column widths, read only when RecalulateWidths builds _row; changing them afterwards
		/// shows no effect until RecalulateWidths runs again. The constructor can override the
		/// description and depreciation widths before its own call.
		/// </summary>
		private float _suppWidth = 0.35f;
		private float _descWidth = 0.75f;
		private float _qtyWidth = 0.96f;
		private float _unitPriceWidth = 0.66f;
		private float _estAmtWidth = 0.76f;
		private float _bscWidth = 0.76f;
		private float _addonsWidth = 0.76f;
		private float _taxesWidth = 0.76f;
		private float _extrasWidth = 0.76f;
		private float _rctWidth = 0.76f;
		private float _recDeprecWidth = 0.76f;
		private float _nonRecDeprecWidth = 0.76f;
		private float _deprecWidth = 0.76f;
		private float _acvWidth = 0.76f;
		private float _salvageWidth = 0.76f;
		private float _adjTotalWidth = 0.76f;
		private float _arcWidth = 0.76f;
		private float _paidWidth = 0.76f;
		private float _estRemainWidth = 0.76f;
		private float _pendPaymentWidth = 0.76f;
		private float _currPaymentWidth = 0.76f;

		/// <summary>
		/// Column header labels taken from resources. They also serve as the keys for
		/// _row.GetColumn and RemoveColumn, so a label the constructor changes (DESC, RCT) has to
		/// be changed before RecalulateWidths builds the row.
		/// </summary>
		private readonly string SUPPLEMENT = RS.PTD_SUP;
		private readonly string DESC = RS.PTD_DESC;
		private readonly string QTY = RS.PTD_QTY;
		private readonly string UNIT_PRICE = RS.PLC_CH_UNIT_PRICE;
		private readonly string EST_AMOUNT = RS.PTD_EST_AMT;
		private readonly string BSC = RS.PTD_BSC_S;
		private readonly string ADDONS = RS.PTD_ONP;
		private readonly string TAXES = RS.PTD_TAX;
		private readonly string EXTRAS = RS.PTD_EXTRAS;
		private readonly string RCT = RS.PTD_RCT;
		private readonly string REC_DEPREC = RS.PTD_RD;
		private readonly string NON_REC_DEPREC = RS.PTD_NRD;
		private readonly string DEPREC = RS.PTD_DEPRECIATION;
		private readonly string ACV = RS.PTD_ACV;
		private readonly string SALVAGE = RS.PTD_SLVG;
		private readonly string ADJ_TOTAL = RS.PTD_ADJ_TOT;
		private readonly string ARC = RS.PTD_ARC_L;
		private readonly string PAID = RS.PTD_PD;
		private readonly string EST_REMAIN = RS.PTD_EST_REM;
		private readonly string CURR_PAYMENT = RS.PTD_CURR_PAY;
		private readonly string PEND_PAYMENT = RS.PTD_PENDING_PAY;

        #endregion

		/// <summary>
		/// Worksheet data: headers with their items and subtotals, the grand totals, coverage and
		/// sublimit lookup, and the ShowColumns flags.
		/// </summary>
		[NotNull] private readonly PTReportWorksheetData _doc;
		/// <summary>
		/// Copy of the base section with its children removed; group sections, the totals section
		/// and the column header are added to it.
		/// </summary>
		[NotNull] private readonly Section _sec;
		/// <summary>
		/// Column layout rebuilt by RecalulateWidths; the Left and Width of every token are read
		/// from its columns.
		/// </summary>
		[NotNull] private Row _row;
		/// <summary>
		/// Position and width of the base section, read before it is copied. GetSection places its
		/// output at _top, and all rows span _width.
		/// </summary>
		private readonly float _top;
		private readonly float _width;
		/// <summary>
		/// When false, items marked Deleted are skipped; when true, they print in an underlined,
		/// struck-out font.
		/// </summary>
		private readonly bool _showDeleted;
		private bool _groupSectionBySublimit;
		private bool _showDoubleTotalLine;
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
		/// When true, the ARC column always shows the item's ARC amount; when false, items that
		/// have receipts show their receipt total there instead.
		/// </summary>
		private readonly bool _recieptARCIncludesAllACV;
		/// <summary>
		/// Decides whether a zero ARC prints for items whose ARC is empty.
		/// </summary>
		private readonly bool _isBraveBex;
		/// <summary>
		/// When true, the Paid, estimated remaining, pending payment and current payment columns
		/// are never added to the row, and every builder skips them.
		/// </summary>
		private bool _ptBenefitsWithinCoverage;

        #region Constructor...

		/// <summary>
		/// Defaults showDeleted to true.
		/// </summary>
		internal PTPrintWorksheetReport([NotNull] PTReportWorksheetData doc, [NotNull] Section baseSection, bool isBraveBex, bool receiptARCIncludesAllACV, bool ptBenefitsWithinCoverage)
			: this(doc, baseSection, true, isBraveBex, receiptARCIncludesAllACV, ptBenefitsWithinCoverage)
		{
		}

		/// <summary>
		/// Defaults to a two-line description label, the standard description and depreciation
		/// widths, and the RCT label.
		/// </summary>
		internal PTPrintWorksheetReport([NotNull] PTReportWorksheetData doc, [NotNull] Section baseSection, bool showDeleted, bool isBraveBex, bool receiptARCIncludesAllACV, bool ptBenefitsWithinCoverage)
			: this(doc, baseSection, showDeleted, true, false, false, false, isBraveBex, receiptARCIncludesAllACV, ptBenefitsWithinCoverage)
		{
		}

		/// <summary>
		/// Applies the label and width adjustments before RecalulateWidths, because the row reads
		/// them when it is built. The base section itself is left untouched; only its copy in _sec
		/// is cleared and filled.
		/// </summary>
		internal PTPrintWorksheetReport(
            [NotNull] PTReportWorksheetData doc,
            [NotNull] Section baseSection, 
            bool showDeleted,
			bool twoLineDescription,
			bool longDeprec,
			bool longerDesc,
			bool useRCVInsteadOfRCT, 
            bool isBraveBex,
            bool receiptARCIncludesAllACV,
            bool ptBenefitsWithinCoverage
            )
		{
			// Must be assigned before RecalulateWidths, which leaves out the payment columns when
			// this is true.
			_ptBenefitsWithinCoverage = ptBenefitsWithinCoverage;
			if (twoLineDescription)
			{
				// Adds a second line to the description header label, which makes the header band
				// taller when AddColumnHeaders measures it.
				DESC += "\n ";
			}

			// Swaps the label of the replacement-cost column, and with it that column's lookup
			// key.
			if (useRCVInsteadOfRCT)
			{
				RCT = RS.PTD_RCV;
			}

			_doc = doc;
			_showDeleted = showDeleted;
			_isBraveBex = isBraveBex;
			_recieptARCIncludesAllACV = receiptARCIncludesAllACV;

			if (longerDesc)
			{
				DescWidth = 2.5f;
			}

			if (longDeprec)
			{
				DeprecWidth = 1.25f;
			}

			_top = baseSection.Top;
			_width = baseSection.Width; 
			// CustomSection is turned off and the children are cleared, so the copy ends up
			// holding only content generated here.
			_sec = (Section)baseSection.Copy();
			_sec.CustomSection = false;
			_sec.Children.Clear();
			// Reads _width, so it has to come after the base section's width is captured.
			RecalulateWidths();
		}
        #endregion

        #region Properties...

	    public bool PrintOverride { get; set; }

        public bool GroupSectionBySublimit
        {
            set { _groupSectionBySublimit = value; }
        }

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

		public float ForceFontSize
		{
			set { _fontSize = value; }
		}

		public bool PrintRCBenefitsLabels
		{
			get { return _printRCBenefitsLabels; }
			set { _printRCBenefitsLabels = value; }
		}

		public float SuppWidth
		{
			get { return _suppWidth; }
			set { _suppWidth = value; }
		}

		public float DescWidth
		{
			get { return _descWidth; }
			set { _descWidth = value; }
		}

		public float QtyWidth
		{
			get { return _qtyWidth; }
			set { _qtyWidth = value; }
		}

		public float UnitPriceWidth
		{
			get { return _unitPriceWidth; }
			set { _unitPriceWidth = value; }
		}

		public float EstAmtWidth
		{
			get { return _estAmtWidth; }
			set { _estAmtWidth = value; }
		}

		public float BscWidth
		{
			get { return _bscWidth; }
			set { _bscWidth = value; }
		}

		public float AddonsWidth
		{
			get { return _addonsWidth; }
			set { _addonsWidth = value; }
		}

		public float TaxesWidth
		{
			get { return _taxesWidth; }
			set { _taxesWidth = value; }
		}

		public float ExtrasWidth
		{
			get { return _extrasWidth; }
			set { _extrasWidth = value; }
		}

		public float RctWidth
		{
			get { return _rctWidth; }
			set { _rctWidth = value; }
		}

		public float RecDeprecWidth
		{
			get { return _recDeprecWidth; }
			set { _recDeprecWidth = value; }
		}

		public float NonRecDeprecWidth
		{
			get { return _nonRecDeprecWidth; }
			set { _nonRecDeprecWidth = value; }
		}

		public float DeprecWidth
		{
			get { return _deprecWidth; }
			set { _deprecWidth = value; }
		}

		public float AcvWidth
		{
			get { return _acvWidth; }
			set { _acvWidth = value; }
		}

		public float SalvageWidth
		{
			get { return _salvageWidth; }
			set { _salvageWidth = value; }
		}

		public float AdjTotalWidth
		{
			get { return _adjTotalWidth; }
			set { _adjTotalWidth = value; }
		}

		public float ArcWidth
		{
			get { return _arcWidth; }
			set { _arcWidth = value; }
		}

		public float PaidWidth
		{
			get { return _paidWidth; }
			set { _paidWidth = value; }
		}

		public float EstRemainWidth
		{
			get { return _estRemainWidth; }
			set { _estRemainWidth = value; }
		}

		public float PendPaymentWidth
		{
			get { return _pendPaymentWidth; }
			set { _pendPaymentWidth = value; }
		}

		public float CurrPaymentWidth
		{
			get { return _currPaymentWidth; }
			set { _currPaymentWidth = value; }
		}

		public bool ShowLineNumbers
		{
			get { return _showLineNumber; }
			set { _showLineNumber = value; }
		}

		public bool LessIndent
		{
			get { return _lessIndent; }
			set { _lessIndent = value; }
		}

		public bool AddRoomTitleToSubtotal
		{
			get { return _addRoomTitleToSubtotal; }
			set { _addRoomTitleToSubtotal = value; }
		}

		public bool DoubleWidthSubtotal
		{
			get { return _doubleWidthSubtotal; }
			set { _doubleWidthSubtotal = value; }
		}

		public bool TotalsOnly
		{
			get { return _totalsOnly; }
			set { _totalsOnly = value; }
		}

		public bool PrintPriceNoteAsACV
		{
			get { return _printPriceNoteAsACV; }
			set { _printPriceNoteAsACV = value; }
		}

		public bool FullLengthHeaderDescription
		{
			get { return _fullLenHeaderDesc; }
			set { _fullLenHeaderDesc = value; }
		}

		public bool BlankLineBeforeSubtotal
		{
			get { return _blankLineBeforeSubtotal; }
			set { _blankLineBeforeSubtotal = value; }
		}

		public bool BoldLineNumber
		{
			get { return _boldLineNumber; }
			set { _boldLineNumber = value; }
		}

        public bool AddSpacingBetweenLineItems
		{
			get { return _addSpacingBetweenLineItems; }
			set { _addSpacingBetweenLineItems = value; }
		}

		public bool ExtraSpaceAfterSubtotal
		{
			get { return _extraSpaceAfterSubtotal; }
			set { _extraSpaceAfterSubtotal = value; }
		}

        public bool ExcludeExtraDepreciationInfo { get; set; }

        [CanBeNull] public EstData EstData { get; set; }

        #endregion

        #region Methods...

        #region Other generation methods...
        /// <summary>
        /// Rebuilds the column row from scratch in a fixed left-to-right order. It then drops each
        /// column the document hides and raises the font by 0.125 point per dropped column, so the
        /// remaining columns get larger text. The supplement column is only marked not to print and
        /// leaves the font size unchanged. Example: five hidden columns give 6 + 5 × 0.125 = 6.625,
        /// which rounds to 7; four give 6.5, which the default to-even rounding of Math.Round turns
        /// into 6.
        /// </summary>
        public void RecalulateWidths()
		{
			_fontSize = 6;
			_row = new Row();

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
			_row.AddColumn(new Column(true, REC_DEPREC, RecDeprecWidth, .42f));
			_row.AddColumn(new Column(true, NON_REC_DEPREC, NonRecDeprecWidth, .56f));
			_row.AddColumn(new Column(true, DEPREC, DeprecWidth, .56f));
			_row.AddColumn(new Column(true, ACV, AcvWidth, .28f));
			_row.AddColumn(new Column(true, SALVAGE, SalvageWidth, .42f));
			_row.AddColumn(new Column(true, ADJ_TOTAL, AdjTotalWidth, .14f));
			_row.AddColumn(new Column(true, ARC, ArcWidth, .28f));
		    // The payment columns exist only when benefits are not shown within coverage, and the
		    // removal checks below are guarded by the same condition.
		    if (!_ptBenefitsWithinCoverage)
		    {
		        _row.AddColumn(new Column(true, PAID, PaidWidth, .14f));
		        _row.AddColumn(new Column(true, EST_REMAIN, EstRemainWidth, .28f));
		        _row.AddColumn(new Column(true, PEND_PAYMENT, PendPaymentWidth, .28f));
		        _row.AddColumn(new Column(true, CURR_PAYMENT, CurrPaymentWidth, .28f));
		    }

			// Hidden through PrintColumn rather than RemoveColumn, and without the font-size
			// increase the other hidden columns get.
			if (!_doc.ShowColumns.Supplement)
			{
				_row.GetColumn(SUPPLEMENT).PrintColumn = false;
			}

			if (!_doc.ShowColumns.EstimateAmount)
			{
				_row.RemoveColumn(EST_AMOUNT, true);
				_fontSize += 0.125f;
			}

			if (!_doc.ShowColumns.UnitPrice)
			{
				_row.RemoveColumn(UNIT_PRICE, true);
				_fontSize += 0.125f;
			}

			if (!_doc.ShowColumns.BSC)
			{
				_row.RemoveColumn(BSC, true);
				_fontSize += 0.125f;
			}

			if (!_doc.ShowColumns.Addons)
			{
				_row.RemoveColumn(ADDONS, true);
				_fontSize += 0.125f;
			}

			if (!_doc.ShowColumns.Taxes)
			{
				_row.RemoveColumn(TAXES, true);
				_fontSize += 0.125f;
			}

			if (!_doc.ShowColumns.Extras)
			{
				_row.RemoveColumn(EXTRAS, true);
				_fontSize += 0.125f;
			}

			if (!_doc.ShowColumns.RecDeprec)
			{
				_row.RemoveColumn(REC_DEPREC, true);
				_fontSize += 0.125f;
			}

			if (!_doc.ShowColumns.NonRecDeprec)
			{
				_row.RemoveColumn(NON_REC_DEPREC, true);
				_fontSize += 0.125f;
			}

			if (!_doc.ShowColumns.CombineDeprec)
			{
				_row.RemoveColumn(DEPREC, true);
				_fontSize += 0.125f;
			}

			if (!_doc.ShowColumns.Salvage)
			{
				_row.RemoveColumn(SALVAGE, true);
				_fontSize += 0.125f;
			}

			if (!_doc.ShowColumns.AdjustedTotal)
			{
				_row.RemoveColumn(ADJ_TOTAL, true);
				_fontSize += 0.125f;
			}

			if (!_doc.ShowColumns.ARC)
			{
				_row.RemoveColumn(ARC, true);
				_fontSize += 0.125f;
			}

		    if (!_ptBenefitsWithinCoverage)
		    {
		        if (!_doc.ShowColumns.Paid)
		        {
		            _row.RemoveColumn(PAID, true);
		            _fontSize += 0.125f;
		        }

		        if (!_doc.ShowColumns.EstimatedRemaining)
		        {
		            _row.RemoveColumn(EST_REMAIN, true);
		            _fontSize += 0.125f;
		        }

		        if (!_doc.ShowColumns.PendingPayment)
		        {
		            _row.RemoveColumn(PEND_PAYMENT, true);
		            _fontSize += 0.125f;
		        }

		        if (!_doc.ShowColumns.CurrentPayment)
		        {
		            _row.RemoveColumn(CURR_PAYMENT, true);
		            _fontSize += 0.125f;
		        }
		    }

			// round font size
			_fontSize = (float)Math.Round(_fontSize, 0);
			// Upper bound on the text size.
			if (_fontSize > 12)
			{
				_fontSize = 12;
			}

			// Done last, so the column positions every row reads come from only the remaining
			// columns, sized against the section width.
			_row.ForceToSize(_width);
		}
        #endregion

        #region Section generation...

        /// <summary>
        /// Builds one group section per worksheet header unless TotalsOnly is set, then the column
        /// header and the grand-total row. Headers are processed in index order. A group is
        /// appended to _sec only if at least one item row was created for it, so a header whose
        /// items are all skipped prints nothing. AddTotals has to run after the groups because it
        /// places the totals below the current height of _sec.
        /// </summary>
        private void GenerateSection()
		{
			if (!_totalsOnly)
			{
				for (var h = 0; h < _doc.HeaderCount; h++)
				{
					PTReportWorksheetHeaderData header = _doc[h];

					// When the header is null, the group name falls back to a fixed text. Such a
					// group gets a section object but no rows, and it is never appended to _sec.
					var groupSection = new Section
					                   	{
					                   		Name = "groupSection_" + (header != null ? header.Description : "NO_GROUP_NAME"),
					                   		IsIterative = true,
					                   		SizeToContents = true,
					                   		SuppressIfEmpty = true,
					                   		Left = 0,
					                   		Width = _width
					                   	};
					// Zero-height KeepToBottomEnd marker at the top of the group. The same token
					// object is later switched to KeepToBottomAfter and added again, either after
					// the group's first item row by CreateActivityRow or at the group's bottom
					// below.
					var ctlBtok = new ControlToken
					              	{
					              		TypeOfControl = ControlType.KeepToBottomEnd,
					              		Top = 0,
					              		Left = 0,
					              		Height = 0
					              	};
					groupSection.Add(ctlBtok.Copy());
					// A full-width separator line goes above every group except the first.
					if (h > 0 && _showLines)
					{
						var line = new LineToken
						           	{
						           		LineHeight = 0.006f,
						           		Left = 0,
						           		Top = 0,
						           		Width = groupSection.Width
						           	};
						line.Height = line.LineHeight;
						groupSection.Add(line);
					}

					var txtGroup = new TextToken();
					if (_showLevelHeader && header != null && !string.IsNullOrEmpty(header.Description))
					{
						txtGroup.Name = "gName_" + header.Description;
						txtGroup.Left = 0.05f;
						txtGroup.Top = 0.05f;
						// With FullLengthHeaderDescription the header text spans the whole section
						// less a 0.05 margin on each side; otherwise it spans only the description
						// column's width.
						txtGroup.Width = _fullLenHeaderDesc ? _width - txtGroup.Left - txtGroup.Left : _row.GetColumn(DESC).Width;
						txtGroup.CurrentValue = header.Description;
						// One point larger than the body text, and bold.
						txtGroup.Font = FontCache.GetFont("Times New Roman", _fontSize + 1, FontStyle.Bold);
						groupSection.Add(txtGroup);
					}
					
					if (header != null)
					{
						LineToken vert;
						TextToken txtItemDesc;
						bool foundSupItem;
						bool endedBlock;
					    NumericToken numTok;
					    // Both builders return the last text and numeric tokens they used.
					    // CreateSubtotals reuses those tokens, so the subtotal row inherits any
					    // setting on them that it does not overwrite.
					    if (_groupSectionBySublimit)
						{
							CreateActivityRowsWithSublimitGroups(header, groupSection, ctlBtok, out vert, out txtItemDesc, out numTok, out foundSupItem, out endedBlock);
						}
						else
						{
							CreateActivityRowsWithoutSublimitGroups(header, groupSection, ctlBtok, out vert, out txtItemDesc, out numTok, out foundSupItem, out endedBlock); 
						}

						CreateSubtotals(header, h, groupSection, txtItemDesc, numTok, ref vert);
						// The height is taken from the children before the closing marker is
						// placed, so the marker sits exactly at the group's bottom.
						groupSection.Height = Section.TotalHeight(groupSection.Children);
						// If no row placed the KeepToBottomAfter marker, the marker goes to the
						// bottom of the group instead. This happens when the header has no printed
						// rows, or when its first item was skipped so that no row had index 0.
						if (!endedBlock)
						{
							ctlBtok.TypeOfControl = ControlType.KeepToBottomAfter;
							ctlBtok.Top = groupSection.Height;
							groupSection.Add(ctlBtok.Copy());
						}

						if (foundSupItem)
						{
							_sec.Add(groupSection);
						}
					}
				}
			}

			// The column header is built after the groups but attached to _sec as its section
			// header, not as a child; it is skipped once _sec already has one.
			AddColumnHeaders();
			if (_showTotals)
			{
				AddTotals();
			}
		}

        /// <summary>
        /// Regroups the header's items by coverage ID and then by sublimit ID, both in ascending
        /// key order. Each bucket with a positive coverage ID is printed inside its own titled
        /// sub-section; buckets with coverage ID 0 or less go straight into the group. Items keep
        /// their relative order within a bucket. Row indexes restart at 0 in each bucket, so the
        /// first row of each bucket draws its parent's divider lines.
        /// </summary>
        private void CreateActivityRowsWithSublimitGroups([NotNull] PTReportWorksheetHeaderData header, [NotNull] Section groupSection, [NotNull] ControlToken controlToken, out LineToken lineToken, [NotNull] out TextToken textToken, [NotNull] out NumericToken numericToken, out bool itemAdded, out bool endedBlock)
		{
			// no spacer lines for the sublimit grouped worksheet
			bool saveSpacerLine = _addSpacingBetweenLineItems;
			// The spacing flag is a shared field read by CreateActivityRow, so it is switched off
			// for the length of this method and restored at its end.
			_addSpacingBetweenLineItems = false;

            var coveragesToItems = new SortedDictionary<int, SortedDictionary<int, List<PTReportWorksheetItemData>>>();
			itemAdded = false;
			endedBlock = false;
			lineToken = new LineToken { LineHeight = 0.006f };
			textToken = new TextToken();

			numericToken = new NumericToken { Top = 0 };
			// cov and sub carry over between iterations. An attached note lands in the bucket of
			// the last non-note item before it, and an unattached note goes to coverage 0,
			// sublimit 0. Example: item A (coverage 2, sublimit 1), an attached note, item B
			// (coverage 1, sublimit 0) and an unattached note give {0:{0:[note2]}, 1:{0:[B]},
			// 2:{1:[A, note1]}}. The output is note2 directly, then coverage 1's section, then the
			// section for coverage 2, sublimit 1.
			int cov = 0;
			int sub = 0;
			for (int i = 0; i < header.ItemCount; i++)
			{
				PTReportWorksheetItemData item = header[i];
				if (!_showDeleted && item.Deleted)
				{
					continue;
				}

				if (!item.IsNote)
				{
					cov = item.CoverageID;
					sub = item.SublimitID;
				}
				else
				{
					if (!item.IsNoteAttached)
					{
						cov = sub = 0;
					}
				}

				if (!coveragesToItems.ContainsKey(cov))
				{
                    coveragesToItems.Add(cov, new SortedDictionary<int, List<PTReportWorksheetItemData>> { { sub, new List<PTReportWorksheetItemData> { item } } });
				}
				else
				{
					SortedDictionary<int, List<PTReportWorksheetItemData>> sublimtsToItems = coveragesToItems[cov];
					if (!sublimtsToItems.ContainsKey(sub))
					{
                        sublimtsToItems.Add(sub, new List<PTReportWorksheetItemData> { item });
					}
					else
					{
						List<PTReportWorksheetItemData> itemList = sublimtsToItems[sub];
						itemList.Add(item);
					}
				}
			}

		    foreach (KeyValuePair<int, SortedDictionary<int, List<PTReportWorksheetItemData>>> coverageKeyValue in coveragesToItems)
		    {
		        foreach (KeyValuePair<int, List<PTReportWorksheetItemData>> sublimitKeyValue in coverageKeyValue.Value)
		        {
		            // Coverage IDs above 0 are looked up in the document. A sublimit ID below 1
		            // means the bucket has no sublimit, so the sub-section is titled with the
		            // coverage name.
		            cov = coverageKeyValue.Key;
		            if (cov > 0)
		            {
		                PTReportWorksheetCoverageData coverage = _doc.Coverages[coverageKeyValue.Key];
		                sub = sublimitKeyValue.Key;
		                PTReportWorksheetSublimitData sublimit = sub < 1 ? null : coverage.Sublimits[sub];
		                // The offset 0.0223 is used only when level headers are on and this
		                // header's description is empty; otherwise the offset is 0.1823.
		                var sublimitSection = new Section
		                                      	{
		                                      		Height = 0.1f,
		                                      		Name = "sublimitSection_" + (sublimit != null ? sublimit.Name : coverage.Name),
		                                      		IsIterative = true,
		                                      		SizeToContents = true,
		                                      		SuppressIfEmpty = true,
		                                      		KeepTogether = false,
		                                      		Top = _showLevelHeader && string.IsNullOrEmpty(header.Description) ? 0.0223f : 0.1823f,
		                                      		Width = groupSection.Width
		                                      	};

		                // Title in RTF at seven-eighths of the body font size (5.25 points at size
		                // 6). It starts 0.2375 left of the description column and runs to the
		                // section's right edge.
		                var subText = new TextToken
		                              	{
		                              		Top = 0.08f,
		                              		Height = 0.16f,
		                              		Font = FontCache.GetFont("Times New Roman", _fontSize*7f/8f),
		                              		UseCodes = true,
		                              		CurrentValue = GetSublimitHeaderText(coverage, sublimit, false),
		                              		Alignment = TextAlign.Center,
		                              		Left = _row.GetColumn(DESC).Left - 0.2375f,
		                              		Width = groupSection.Width - (_row.GetColumn(DESC).Left - 0.2375f)
		                              	};
		                // textToken is handed back to the caller; when the bucket has rows,
		                // CreateActivityRow replaces it with its own token.
		                textToken = subText;
		                sublimitSection.Add(textToken.Copy());

		                for (var i = 0; i < sublimitKeyValue.Value.Count; i++)
		                {
		                    PTReportWorksheetItemData item = sublimitKeyValue.Value[i];
		                    CreateActivityRow(header, item, i, sublimitSection, controlToken, out lineToken, out textToken, out numericToken, out itemAdded, ref endedBlock);
		                }

		                groupSection.Add(sublimitSection);
		            }
		            else
		            {
		                // Items with no positive coverage ID are added to the group section
		                // itself, without a title.
		                for (var i = 0; i < sublimitKeyValue.Value.Count; i++)
		                {
		                    PTReportWorksheetItemData item = sublimitKeyValue.Value[i];
		                    CreateActivityRow(header, item, i, groupSection, controlToken, out lineToken, out textToken, out numericToken, out itemAdded, ref endedBlock);
		                }
		            }
		        }
		    }

		    // restore class variable to what it was before this function
		    _addSpacingBetweenLineItems = saveSpacerLine;
		}

        /// <summary>
        /// Builds an RTF title: the name in upper case and underlined, then the continued suffix if
        /// requested. When the aggregate limit is positive, a dash and an italic limit text follow,
        /// formatted as currency in the current culture; the single limit is included only when it
        /// is also positive. Without a sublimit, the coverage name is used and no limit text is
        /// added. The result is empty when the coverage is null, when the sublimit's name is empty
        /// (the coverage name is not used as a fallback), or when there is no sublimit and the
        /// coverage name is empty.
        /// </summary>
        private string GetSublimitHeaderText(PTReportWorksheetCoverageData coverage, PTReportWorksheetSublimitData sublimit, bool continued)
        {
            string retVal = string.Empty;
            // The call in CreateActivityRowsWithSublimitGroups passes false, so the suffix is
            // empty there.
            string contStr = continued ? Core.Rpt.Res.RS.RES_TOK_18617 : string.Empty;
            if (coverage != null)
            {
                if (sublimit != null)
                {
                    if (!string.IsNullOrEmpty(sublimit.Name))
                    {
                        if (sublimit.AggregateLimit > 0)
                        {
                            if (sublimit.SingleLimit > 0)
                            {
                                retVal = sublimit.Name != null ? string.Format("{{\\rtf1{{\\ul {0}}}{1} - {{\\i {2}}}}}", sublimit.Name.ToUpper(), contStr, Core.Rpt.Res.RS.RES_TOK_18608(sublimit.SingleLimit.ToString("C"), sublimit.AggregateLimit.ToString("C"))) : string.Empty;
                            }
                            else
                            {
                                retVal = sublimit.Name != null ? string.Format("{{\\rtf1{{\\ul {0}}}{1} - {{\\i {2}}}}}", sublimit.Name.ToUpper(), contStr, Core.Rpt.Res.RS.RES_TOK_18609(sublimit.AggregateLimit.ToString("C"))) : string.Empty;
                            }
                        }
                        else
                        {
                            retVal = string.Format("{{\\rtf1{{\\ul {0}}}{1}}}", sublimit.Name.ToUpper(), contStr);
                        }
                    }
                    else
                    {
                        retVal = string.Empty;
                    }
                }
                else if (!string.IsNullOrEmpty(coverage.Name))
                {
                    retVal = string.Format("{{\\rtf1{{\\ul {0}}}{1}}}", coverage.Name.ToUpper(), contStr);
                }
                else
                {
                    retVal = string.Empty;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Prints every non-null item in header order directly into the group section, skipping
        /// deleted items unless those are shown. The header index is passed as the row index. If
        /// the header's first item is skipped, no row counts as first, so the parent gets no
        /// divider lines from the rows and no KeepToBottomAfter marker from CreateActivityRow.
        /// </summary>
        private void CreateActivityRowsWithoutSublimitGroups([NotNull] PTReportWorksheetHeaderData header, [NotNull] Section groupSection, [NotNull] ControlToken controlToken, out LineToken lineToken, [NotNull] out TextToken textToken, [NotNull] out NumericToken numericToken, out bool itemAdded, out bool endedBlock)
        {
            itemAdded = false;
	    	endedBlock = false;
			lineToken = new LineToken { LineHeight = 0.006f };
			textToken = new TextToken();

			numericToken = new NumericToken { Top = 0 };
			for (int i = 0; i < header.ItemCount; i++)
			{
				PTReportWorksheetItemData item = header[i];
				if (item != null && (_showDeleted || !item.Deleted))
				{
					CreateActivityRow(header, item, i, groupSection, controlToken, out lineToken, out textToken, out numericToken, out itemAdded, ref endedBlock);
				}
			}
		}

        /// <summary>
        /// Builds one item row as a kept-together sub-section 0.16 high and appends it to
        /// parentSection. The row holds a left border, the supplement number, the description, the
        /// amount columns with dividers, the ARC amount and the payment amounts. Notes get only the
        /// description, widened to the row's right edge. For the row with index 0, each divider is
        /// also added to parentSection itself. endedBlock is shared across the rows of a group, so
        /// the KeepToBottomAfter marker appears only once.
        /// </summary>
        private void CreateActivityRow([NotNull] PTReportWorksheetHeaderData header, [NotNull] PTReportWorksheetItemData item, int itemIndex, [NotNull] Section parentSection, [NotNull] ControlToken controlToken, out LineToken lineToken, [NotNull] out TextToken textToken, [NotNull] out NumericToken numericToken, out bool itemAdded, ref bool endedBlock)
        {
            numericToken = new NumericToken { Top = 0 };
			itemAdded = true;
			var activitySection = new Section
			                      	{
			                      		Height = .16f,
			                      		Name = "itemSection_" + header.Description,
			                      		IsIterative = true,
			                      		SizeToContents = false,
			                      		SuppressIfEmpty = true,
			                      		KeepTogether = true,
			                      		Top = _showLevelHeader && string.IsNullOrEmpty(header.Description) ? 0.0223f : 0.1823f,
			                      		Width = parentSection.Width
			                      	};
			lineToken = new LineToken { LineHeight = 0.006f, Direction = LineDirection.Vertical, FillSection = true };
			lineToken.Width = lineToken.LineHeight;
			lineToken.Left = 0;
			if (itemIndex == 0 && _showLines)
			{
				parentSection.Add(lineToken.Copy());
			}

			if (_showLines)
			{
				activitySection.Add(lineToken.Copy());
			}

			textToken = new TextToken();
			// Extra top padding (0.08 instead of 0.05) applies only when spacing between items is
			// on, the row is not the first, and it is not an attached note; this keeps attached
			// notes close to their item.
			float top = !_addSpacingBetweenLineItems || itemIndex == 0 || (item.IsNote && item.IsNoteAttached)
                            ? 0.05f
                            : 0.08f;
            textToken.Top = top;
            numericToken.Top = top;
			// Without grid lines, the text takes the full row height.
			if (!_showLines)
			{
				textToken.Height = activitySection.Height;
			}
            	
			// pick up from strikeout on replaced activities
			textToken.Font = !item.Deleted ? FontCache.GetFont("Times New Roman", _fontSize) :
                                                                        FontCache.GetFont("Times New Roman", _fontSize, 
                                                                            FontStyle.Underline | FontStyle.Strikeout);
			// A supplement number of 0 prints; -1 and below print nothing.
			if (_row.GetColumn(SUPPLEMENT).PrintColumn && item.SupplementNum > -1)
			{
				textToken.CurrentValue = item.SupplementNum.ToString();
				textToken.Alignment = TextAlign.Left;
				textToken.Left = _row.GetColumn(SUPPLEMENT).Left;
				textToken.Width = _row.GetColumn(SUPPLEMENT).Width;
				activitySection.Add(textToken.Copy());
			}

			if (_row.GetColumn(DESC).PrintColumn)
			{
				// The text starts 0.05 left of the description column, or at a fixed 0.1 with
				// LessIndent.
				textToken.Left = _row.GetColumn(DESC).Left - 0.05f;
                if (_lessIndent)
                {
                    textToken.Left = 0.1f;
                }
				textToken.Width = _row.GetColumn(DESC).Width - 0.05f;

				// print line number
				if (!string.IsNullOrEmpty(item.Description))
				{
					string truncatedDescription = item.Description;
					if (ShowLineNumbers && !string.IsNullOrEmpty(item.LineNumber))
					{
						// With bold line numbers, the text becomes RTF with the line number in
						// bold, and the description is cut first so number plus description stay
						// within the limit. Example: a 4-character number and a 120-character
						// description that is not a direct replacement give 4 + 120 > 100, so the
						// description is cut to 96. Items that are already bold skip this path;
						// they get the plain concatenation and a bold font.
						if (_boldLineNumber && !item.IsBold)
						{
							int lineNumberLength = item.LineNumber.Length;
							int descLimit = !item.DirectReplacement ? DESC_CHAR_LIMIT : DESC_CHAR_LIMIT - RS.PT_DIRECT_REPLACEMENT_ABBREV_POST_APPEND(string.Empty).Length;
							if (lineNumberLength < descLimit && lineNumberLength + truncatedDescription.Length > descLimit)
							{
								descLimit = descLimit - lineNumberLength;
								truncatedDescription = truncatedDescription.Substring(0, descLimit);
							}

							// The direct-replacement suffix is added before the RTF conversion.
							// UseCodes is then set, so the plain-text truncation further down is
							// skipped and the suffix is not added twice.
							if (item.DirectReplacement)
							{
								truncatedDescription = RS.PT_DIRECT_REPLACEMENT_ABBREV_POST_APPEND(truncatedDescription);
							}

							textToken.CurrentValue = SysConvert.PlainTextToRtfWithFirstPartBolded(item.LineNumber, truncatedDescription);
							textToken.UseCodes = true;
						}
						else
						{
							// Plain form: the line number directly followed by the description.
							// The limit below truncates this combined string.
							textToken.CurrentValue = string.Format("{0}{1}", item.LineNumber, truncatedDescription);
						}
					}
					else
					{
						textToken.CurrentValue = truncatedDescription;
					}

					if (item.IsBold && textToken.Font != null)
					{
						// Bold is added on top of any strikeout from a deleted item.
						textToken.Font = FontCache.GetFont(textToken.Font.Name, textToken.Font.Size, textToken.Font.Style | FontStyle.Bold);
					}
				}
				else
				{
					textToken.CurrentValue = "";
				}

				textToken.Alignment = TextAlign.Center;
				// A note may carry RTF, and UseCodes follows whether its text parses as RTF. The
				// note spans from its left edge to the row's right edge; the amount block below is
				// skipped for notes.
				if (item.IsNote)
				{
					textToken.UseCodes = RtfParser.IsRtf(textToken.CurrentValue ?? "");
					textToken.Width = activitySection.Width - textToken.Left;
				}
				else if (!textToken.UseCodes && !string.IsNullOrEmpty(textToken.CurrentValue))
				{
					// limit description to DESC_CHAR_LIMIT
					if (textToken.CurrentValue.Length > DESC_CHAR_LIMIT)
					{
						// sometimes we add (Item #) at the end and that would put it over the DESC LIMIT
						int limit = !item.DirectReplacement ? DESC_CHAR_LIMIT : DESC_CHAR_LIMIT - RS.PT_DIRECT_REPLACEMENT_ABBREV_POST_APPEND(string.Empty).Length;
						// Example: a 130-character text on a direct replacement keeps its first
						// 100 − k characters, where k is the length the suffix call returns for an
						// empty string.
						textToken.CurrentValue = textToken.CurrentValue.Substring(0, limit);
					}

					if (item.DirectReplacement)
					{
						textToken.CurrentValue = RS.PT_DIRECT_REPLACEMENT_ABBREV_POST_APPEND(textToken.CurrentValue);
					}
				}
				
				activitySection.Add(textToken.Copy());

				// The divider after the description sits 0.1 past the text's right end.
				lineToken.Left = textToken.Left + textToken.Width + 0.1f;
				if (_showLines)
				{
					activitySection.Add(lineToken.Copy());
				}

				if (itemIndex == 0 && _showLines)
				{
					parentSection.Add(lineToken.Copy());
				}
			}

			if (!item.IsNote)
			{
			    // pick up styling from strikeout on replaced activities
				numericToken.Font = !item.Deleted ? FontCache.GetFont("Times New Roman", _fontSize) : 
                                                                        FontCache.GetFont("Times New Roman", _fontSize, 
                                                                            FontStyle.Underline | FontStyle.Strikeout);
				numericToken.Alignment = TextAlign.Right;
				numericToken.CurrencySymbol = true;
				numericToken.DecimalPlaces = 2;
				numericToken.UseCommas = true;
				if (!_showLines)
				{
					numericToken.Height = activitySection.Height;
				}
									
			    // Amounts print unless PrintPriceNoteAsACV is on and the item has a price note. In
			    // that case only the note text appears, in the ACV column, and quantity through
			    // salvage are left blank.
			    if (!_printPriceNoteAsACV || string.IsNullOrEmpty(item.PriceNote))
			    {	
				    numericToken.CurrencySymbol = false;
				    // The quantity prints without a currency sign, followed by a space and the
				    // item's unit.
				    AddNumericColumn(_row.GetColumn(QTY), numericToken, "Quantity", item.Quantity, "", " " + item.Unit, activitySection);
				    numericToken.PostSymbol = "";
				    numericToken.CurrencySymbol = true;
				    AddNumericColumn(_row.GetColumn(UNIT_PRICE), numericToken, "UnitPrice", item.Amounts.UnitCost, activitySection);
				    AddNumericColumn(_row.GetColumn(EST_AMOUNT), numericToken, "EstimateAmount", item.Amounts.EstimateAmount, activitySection);
				    AddNumericColumn(_row.GetColumn(BSC), numericToken, "BSC", item.Amounts.BSC, activitySection);
				    AddNumericColumn(_row.GetColumn(ADDONS), numericToken, "Addons", item.Amounts.Addons, activitySection);
				    AddNumericColumn(_row.GetColumn(TAXES), numericToken, "Taxes", item.Amounts.Taxes, activitySection);
				    AddNumericColumn(_row.GetColumn(EXTRAS), numericToken, "Extras", item.Amounts.Extras, activitySection);
				    AddNumericColumn(_row.GetColumn(RCT), numericToken, "ReplacementCost", item.Amounts.ReplacementCost, activitySection);
				    AddNumericColumn(_row.GetColumn(REC_DEPREC), numericToken, "RecDeprec", item.Amounts.RecDeprec, "-", activitySection);
				    AddNumericColumn(_row.GetColumn(NON_REC_DEPREC), numericToken, "NonRecDeprec", item.Amounts.NonRecDeprec, "-", activitySection);
				    string preSymbol = "-";
				    string postSymbol = "";
				    // Depreciation detail shows age and life expectancy when the age is positive
				    // (age 3, life 10 gives " (3/10yr)"). Otherwise it shows the percentage when
				    // that is above zero (" (25%)"). ExcludeExtraDepreciationInfo drops both.
				    if (!ExcludeExtraDepreciationInfo)
				    {
					    if (item.Amounts.Age > 0)
					    {
						    postSymbol = " (" + item.Amounts.Age + "/" + item.Amounts.LifeExpectancy + "yr)";
					    }
					    else if (SysMath.CompareDoubles(item.Amounts.DepreciationPercent, 0) > 0)
					    {
						    postSymbol = " (" + item.Amounts.DepreciationPercent + "%)";
					    }
				    }

				    // The combined depreciation column shows non-recoverable depreciation wrapped
				    // in < and > when there is any; otherwise it shows recoverable depreciation
				    // with a minus sign. Example: non-recoverable 40 at age 3 of 10 gets the
				    // pre-symbol "<-" and the post-symbol "> (3/10yr)".
				    if (item.Amounts.NonRecDeprec > 0)
				    {
					    preSymbol = "<-";
					    postSymbol = ">" + postSymbol;
					    AddNumericColumn(_row.GetColumn(DEPREC), numericToken, "Deprec", item.Amounts.NonRecDeprec, preSymbol, postSymbol, activitySection);
				    }
				    else
				    {
					    AddNumericColumn(_row.GetColumn(DEPREC), numericToken, "Deprec", item.Amounts.RecDeprec, preSymbol, postSymbol, activitySection);
				    }
				    AddNumericColumn(_row.GetColumn(ACV), numericToken, "ACV", item.Amounts.ACV, activitySection);
				    AddNumericColumn(_row.GetColumn(SALVAGE), numericToken, "Salvage", item.Amounts.Salvage, "-", activitySection);
			    }
				else
				{
					// The text token is borrowed for the price note and set back to centered
					// afterwards, because the same token is handed back to the caller.
					textToken.Alignment = TextAlign.Right;
					AddTextColumn(_row.GetColumn(ACV), textToken, "ACV", item.PriceNote, "", "", activitySection);
					textToken.Alignment = TextAlign.Center;	
				}
				var adj = _row.GetColumn(ADJ_TOTAL);
			    // A null Amounts counts as 0 here. The divider goes at the right edge of the
			    // adjusted-total column when that column prints, otherwise at the right edge of
			    // ACV.
			    if (AddNumericColumn(adj, numericToken, "AdjTotal", item.Amounts == null? 0 : item.Amounts.AdjustedTotal, activitySection))
				{
					lineToken.Left = adj.Left + adj.Width;
				}
				else
				{
					lineToken.Left = _row.GetColumn(ACV).Left + _row.GetColumn(ACV).Width;
				}

				if (_showLines)
				{
					activitySection.Add(lineToken.Copy());
				}

				if (itemIndex == 0 && _showLines)
				{
					parentSection.Add(lineToken.Copy());
				}

				// add the '*' if it's an excess ARC.
				if (item.Amounts.ExcessARC)
				{
					numericToken.PostSymbol = "*";
				}
                // #36194 Always add a separate line for ARC.
				Column arc = _row.GetColumn(ARC);
			    // When the item has no ARC, a zero is printed only for the isBraveBex layout.
			    // PrintIfZero and the "*" marker are reset right after, so later columns are
			    // unaffected.
			    numericToken.PrintIfZero = item.Amounts.ARCIsEmpty ? _isBraveBex : true;
				// Items without receipts, and every item when receipt ARC includes all ACV, show
				// ARC; other items with receipts show their receipt total. Example: ARC 500 and
				// receipt total 320, with receipts and the flag off, prints 320.
				double arcAmount = !item.HasReceipts || _recieptARCIncludesAllACV ? item.Amounts.ARC : item.Amounts.ReceiptTotal;
				AddNumericColumn(arc, numericToken, "ARC", arcAmount, activitySection);
				numericToken.PrintIfZero = true;
				numericToken.PostSymbol = "";
				// numericToken holds the position of the last column that printed, so this divider
				// follows whichever amount was drawn last. Since a token's right end is 0.1 short
				// of its column's right edge, the divider lands on that edge.
				lineToken.Left = numericToken.Left + numericToken.Width + 0.1f;
				if (_showLines)
				{
					activitySection.Add(lineToken.Copy());
				}

				if (itemIndex == 0 && _showLines)
				{
					parentSection.Add(lineToken.Copy());
				}

				if (!_ptBenefitsWithinCoverage)
				{
				    AddNumericColumn(_row.GetColumn(PAID), numericToken, "Paid", item.Amounts.Paid, activitySection);
				    AddNumericColumn(_row.GetColumn(EST_REMAIN), numericToken, "EstRemaining", item.Amounts.EstRemaining, activitySection);
				    AddNumericColumn(_row.GetColumn(PEND_PAYMENT), numericToken, "PendPayment", item.Amounts.PendingPayment, activitySection);
				    AddNumericColumn(_row.GetColumn(CURR_PAYMENT), numericToken, "CurrPayment", item.Amounts.CurrentPayment, activitySection);
				}

				// Closing divider after the last printed payment column, or after ARC when no
				// payment column prints.
				lineToken.Left = numericToken.Left + numericToken.Width + 0.1f;
				if (_showLines)
				{
					activitySection.Add(lineToken.Copy());
				}

				if (itemIndex == 0 && _showLines)
				{
					parentSection.Add(lineToken.Copy());
				}
			}

			parentSection.Add(activitySection);

			// endedBlock is shared by reference across a group's rows. The marker is therefore
			// added once, after the first row that has index 0.
			if (itemIndex == 0 && !endedBlock)
			{
				controlToken.TypeOfControl = ControlType.KeepToBottomAfter;
				// move down the page
				parentSection.Add(controlToken.Copy());
				endedBlock = true;
			}
		}

		/// <summary>
		/// Appends the header's subtotal row below the group's current content, reusing the text,
		/// numeric and line tokens the item rows left behind. Quantity and unit price have no
		/// subtotal, and the combined depreciation column shows the sum of both kinds of
		/// depreciation. Nothing is added when subtotals are off; lineToken then stays as the
		/// caller passed it.
		/// </summary>
		private void CreateSubtotals([NotNull] PTReportWorksheetHeaderData header, int headerIndex, [NotNull] Section groupSection, [NotNull] TextToken textToken, [NotNull] NumericToken numericToken, [NotNull] ref LineToken lineToken)
		{
			if (!_showSubtotals)
			{
				return;
			}

			// Rows are stacked by height, so the subtotal starts at the group's current bottom,
			// below an optional spacer.
			float top = Section.TotalHeight(groupSection.Children);

			if (_blankLineBeforeSubtotal)
			{
				groupSection.Add(CreateSpacerToken(SPACE_ABOVE_SUBTOTAL, top));
				top += SPACE_ABOVE_SUBTOTAL;
			}

			lineToken = new LineToken { LineHeight = 0.006f, Direction = LineDirection.Vertical, Top = top, FillSection = true };
			lineToken.Width = lineToken.LineHeight;
			lineToken.Left = 0;
			if (_showLines)
			{
				groupSection.Add(lineToken.Copy());
			}

			textToken.Font = FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Bold);
			textToken.Top = top;
			textToken.Left = 0.05f;
			// The label is as wide as the description column less 0.05; DoubleWidthSubtotal
			// doubles it so a long label can run into the next column.
			textToken.Width = _row.GetColumn(DESC).Width - 0.05f;			
			textToken.UseCodes = false;
			textToken.CurrentValue = RS.PTD_SUBS;
			if (_addRoomTitleToSubtotal && !string.IsNullOrEmpty(header.Description))
			{
				// Example: a header named Kitchen gives the subtotal label followed by " -
				// Kitchen".
				textToken.CurrentValue = textToken.CurrentValue + " - " + header.Description;
			}
			
			if (_doubleWidthSubtotal)
			{
				textToken.Width = textToken.Width * 2;
			}

			textToken.Alignment = TextAlign.Center;
			groupSection.Add(textToken.Copy());
			lineToken.Left = _row.GetColumn(DESC).Left + _row.GetColumn(DESC).Width;
			if (_showLines)
			{
				groupSection.Add(lineToken.Copy());
			}

			numericToken.Font = FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Bold);
			numericToken.Top = top;
			AddNumericColumn(_row.GetColumn(EST_AMOUNT), numericToken, "EstimateAmount", header.SubtotalAmounts.EstimateAmount, groupSection);
			AddNumericColumn(_row.GetColumn(BSC), numericToken, "BSC", header.SubtotalAmounts.BSC, groupSection);
			AddNumericColumn(_row.GetColumn(ADDONS), numericToken, "Addons", header.SubtotalAmounts.Addons, groupSection);
			AddNumericColumn(_row.GetColumn(TAXES), numericToken, "Taxes", header.SubtotalAmounts.Taxes, groupSection);
			AddNumericColumn(_row.GetColumn(EXTRAS), numericToken, "Extras", header.SubtotalAmounts.TotalExtras, groupSection);
			AddNumericColumn(_row.GetColumn(RCT), numericToken, "ReplacementCost", header.SubtotalAmounts.ReplacementCost, groupSection);
			AddNumericColumn(_row.GetColumn(REC_DEPREC), numericToken, "RecDeprec", header.SubtotalAmounts.RecDeprec, "-", groupSection);
			AddNumericColumn(_row.GetColumn(NON_REC_DEPREC), numericToken, "NonRecDeprec", header.SubtotalAmounts.NonRecDeprec, "-", groupSection);
			// Example: recoverable 120 and non-recoverable 30 print as 150 with a minus sign.
			AddNumericColumn(_row.GetColumn(DEPREC), numericToken, "Deprec", (header.SubtotalAmounts.NonRecDeprec + header.SubtotalAmounts.RecDeprec), "-", groupSection);
			AddNumericColumn(_row.GetColumn(ACV), numericToken, "ACV", header.SubtotalAmounts.ACV, groupSection);
			AddNumericColumn(_row.GetColumn(SALVAGE), numericToken, "Salvage", header.SubtotalAmounts.Salvage, "-", groupSection);
			if (AddNumericColumn(_row.GetColumn(ADJ_TOTAL), numericToken, "AdjTotal", header.SubtotalAmounts.AdjustedTotal, groupSection))
			{
				// The token's right end plus 0.1 works out to the column's right edge: (Left −
				// 0.05) + (Width − 0.05) + 0.1.
				lineToken.Left = numericToken.Left + numericToken.Width + 0.1f;
			}
			else
			{
				lineToken.Left = _row.GetColumn(ACV).Left + _row.GetColumn(ACV).Width;
			}

			if (_showLines)
			{
				groupSection.Add(lineToken.Copy());
			}

			if (header.SubtotalAmounts.ExcessARC)
			{
				numericToken.PostSymbol = "*";
			}
			AddNumericColumn(_row.GetColumn(ARC), numericToken, "ARC", header.SubtotalAmounts.ARC, groupSection);
			numericToken.PostSymbol = "";
			lineToken.Left = numericToken.Left + numericToken.Width + 0.1f;
			if (_showLines)
			{
				groupSection.Add(lineToken.Copy());
			}

			if (!_ptBenefitsWithinCoverage)
			{
			    AddNumericColumn(_row.GetColumn(PAID), numericToken, "Paid", header.SubtotalAmounts.Paid, groupSection);
			    AddNumericColumn(_row.GetColumn(EST_REMAIN), numericToken, "EstimatedRemaining", header.SubtotalAmounts.EstRemaining, groupSection);
			    AddNumericColumn(_row.GetColumn(PEND_PAYMENT), numericToken, "PendingPayment", header.SubtotalAmounts.PendingPayment, groupSection);
			    AddNumericColumn(_row.GetColumn(CURR_PAYMENT), numericToken, "CurrentPayment", header.SubtotalAmounts.CurrentPayment, groupSection);
			}

			// The spacer needs a following header, level headers switched on, and a description on
			// that next header. top then moves past the row and the spacer, so the closing divider
			// starts below both.
			if (_extraSpaceAfterSubtotal)
			{
				// Add extra space after subtotal if subtotal is not the last item in the document
				int index = headerIndex + 1;
				if (index < _doc.HeaderCount && _showLevelHeader)
				{
					var nextHeader = _doc[index];
					if (nextHeader != null && !string.IsNullOrEmpty(nextHeader.Description))
					{
						groupSection.Add(CreateSpacerToken(SPACE_AFTER_SUBTOTAL, top + numericToken.Height));
						top += numericToken.Height + SPACE_AFTER_SUBTOTAL;
					}
				}
			}

			lineToken.Left = numericToken.Left + numericToken.Width + 0.1f;
			if (_showLines)
			{
				lineToken.Top = top;
				groupSection.Add(lineToken.Copy());
			}
		}

		/// <summary>
		/// These overloads default the pre- and post-symbols to empty strings.
		/// </summary>
		internal static bool AddNumericColumn([NotNull] Column col, [NotNull] NumericToken numTk, [NotNull] string name, double amt, [NotNull] Section rowSec)
		{
			return AddNumericColumn(col, numTk, name, amt, "", rowSec);
		}

		internal static bool AddNumericColumn([NotNull] Column col, [NotNull] NumericToken numTk, [NotNull] string name, double amt, string preSymbol, [NotNull] Section rowSec)
		{
			return AddNumericColumn(col, numTk, name, amt, preSymbol, "", rowSec);
		}

		/// <summary>
		/// Places a copy of the numeric template in the column, 0.05 left of the column's start and
		/// 0.05 narrower, and reports whether it did. A non-printing column is skipped, and the
		/// template keeps the position of the last column placed, which callers use to draw the
		/// next divider. The amount is stored as an invariant-culture string, so 1234.5 stays
		/// 1234.5 in any locale; currency sign, commas and decimals are left to the token's own
		/// settings.
		/// </summary>
		internal static bool AddNumericColumn([NotNull] Column col, [NotNull] NumericToken numTk, [NotNull] string name, double amt, string preSymbol, string postSymbol, [NotNull] Section rowSec)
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
		/// Text counterpart of AddNumericColumn, with the same placement and the same return value.
		/// </summary>
		internal static bool AddTextColumn([NotNull] Column col, [NotNull] TextToken textTk, [NotNull] string name, string text, string preSymbol, string postSymbol, [NotNull] Section rowSec)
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
		/// Builds the column-header band and stores a copy of it as the section header of _sec; it
		/// returns at once if one is already set. The band's height is the tallest bold column
		/// label measured at its column width, plus 0.1, plus the benefits label's height when that
		/// label is drawn. Labels are aligned to the bottom of the band, and each printed column
		/// gets a vertical divider at its right edge.
		/// </summary>
		private void AddColumnHeaders()
		{
			if (_sec.SectionHeader != null)
			{
				return;
			}

			// 1) determine header height
			float headerHeight = 0;
			for (int i = 0; _row.Columns != null && i < _row.Columns.Count; i++)
			{
				Column col = _row.Columns[i];
				if (col != null && col.PrintColumn)
				{
					var tempToken = new TextToken
					                	{
					                		Font = FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Bold),
					                		Width = col.Width,
					                		CurrentValue = col.Name	
					                	};
					tempToken.Height = tempToken.CalculateHeight();
					if (tempToken.Height > headerHeight)
					{
						headerHeight = tempToken.Height;
					}
				}
			}

			// add in a bit extra for a blank line after the benefits label
			const float EXTRA_ROOM_FOR_RC_LABEL = 0.1f;
			headerHeight += EXTRA_ROOM_FOR_RC_LABEL;
			var sHeader = new Section { Name = "SECTION_HEADER", Width = _width };
			float columnLblTop = 0;
			var lblTk = new TextToken { Font = FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Bold), Alignment = TextAlign.Left, WrappingStyle = WrapStyle.NoWrapping };
			// The payment columns are looked up only when they exist in the row. With benefits
			// within coverage they stay null, and every use of them below is guarded.
			Column paid = _ptBenefitsWithinCoverage ? null : _row.GetColumn(PAID);
			Column estRemain = _ptBenefitsWithinCoverage ? null : _row.GetColumn(EST_REMAIN);
			Column pendPayment = _ptBenefitsWithinCoverage ? null : _row.GetColumn(PEND_PAYMENT);
			Column currPayment = _ptBenefitsWithinCoverage ? null : _row.GetColumn(CURR_PAYMENT);
			// Picks how the benefits label spans the printed payment columns: all four first, then
			// the three-column combinations, then the pairs, and the first match wins. With one
			// payment column printed, or none, no label is drawn. Example: with only Paid and
			// current payment printed, the two-column form is used on those two.
			if (!_ptBenefitsWithinCoverage && _printRCBenefitsLabels)
			{
				if (paid.PrintColumn && estRemain.PrintColumn && pendPayment.PrintColumn && currPayment.PrintColumn)
				{
					// With all four printed, the label runs from the middle of estimated remaining
					// to the middle of pending payment. Its bracket lines run from the middle of
					// Paid to the middle of current payment.
					lblTk.Left = estRemain.Left + estRemain.Width / 2;
					lblTk.Width = estRemain.Width / 2 + pendPayment.Width / 2;
					float leftLine = paid.Left + paid.Width / 2;
					float rightLine = currPayment.Left + currPayment.Width / 2;
					AddRCBenefitsLabelAndLines(sHeader, lblTk, leftLine, rightLine, ref columnLblTop, ref headerHeight);
				}
				else if (paid.PrintColumn && estRemain.PrintColumn && currPayment.PrintColumn)
				{
					AddRCBenefitsLabelAndLines3Col(sHeader, lblTk, paid, estRemain, currPayment, ref columnLblTop, ref headerHeight);
				}
				else if (paid.PrintColumn && estRemain.PrintColumn && pendPayment.PrintColumn)
				{
					AddRCBenefitsLabelAndLines3Col(sHeader, lblTk, paid, estRemain, pendPayment, ref columnLblTop, ref headerHeight);
				}
				else if (paid.PrintColumn && pendPayment.PrintColumn && currPayment.PrintColumn)
				{
					AddRCBenefitsLabelAndLines3Col(sHeader, lblTk, paid, pendPayment, currPayment, ref columnLblTop, ref headerHeight);
				}
				else if (estRemain.PrintColumn && pendPayment.PrintColumn && currPayment.PrintColumn)
				{
					AddRCBenefitsLabelAndLines3Col(sHeader, lblTk, estRemain, pendPayment, currPayment, ref columnLblTop, ref headerHeight);
				}
				else if (paid.PrintColumn && estRemain.PrintColumn)
				{
					AddRCBenefitsLabelAndLines2Col(sHeader, lblTk, paid, estRemain, ref columnLblTop, ref headerHeight);
				}
				else if (paid.PrintColumn && pendPayment.PrintColumn)
				{
					AddRCBenefitsLabelAndLines2Col(sHeader, lblTk, paid, pendPayment, ref columnLblTop, ref headerHeight);
				}
				else if (paid.PrintColumn && currPayment.PrintColumn)
				{
					AddRCBenefitsLabelAndLines2Col(sHeader, lblTk, paid, currPayment, ref columnLblTop, ref headerHeight);
				}
				else if (estRemain.PrintColumn && pendPayment.PrintColumn)
				{
					AddRCBenefitsLabelAndLines2Col(sHeader, lblTk, estRemain, pendPayment, ref columnLblTop, ref headerHeight);
				}
				else if (estRemain.PrintColumn && currPayment.PrintColumn)
				{
					AddRCBenefitsLabelAndLines2Col(sHeader, lblTk, estRemain, currPayment, ref columnLblTop, ref headerHeight);
				}
				else if (pendPayment.PrintColumn && currPayment.PrintColumn)
				{
					AddRCBenefitsLabelAndLines2Col(sHeader, lblTk, pendPayment, currPayment, ref columnLblTop, ref headerHeight);
				}
			} //end rc

			#region line and text tokens
			
			// The top rule goes under the benefits label, because drawing the label moved
			// columnLblTop past it; without a label the rule stays at 0.
			var line = new LineToken { LineHeight = 0.006f, Left = 0, Top = columnLblTop };
			line.Height = line.LineHeight;
			line.Width = sHeader.Width;
			if (_showLines)
			{
				sHeader.Add(line.Copy());
			}

			line.Top = headerHeight;
			// Column dividers run from just under the top rule to just above the band's bottom.
			var vert = new LineToken { LineHeight = 0.006f, Direction = LineDirection.Vertical, Left = 0, Top = columnLblTop + 0.004f, Height = headerHeight - columnLblTop - 0.006f };
			vert.Width = vert.LineHeight;
			vert.FillSection = true;
			if (_showLines)
			{
				sHeader.Add(vert.Copy());
			}

			Column desc = _row.GetColumn(DESC);
			// The supplement label spans from the left edge up to the description column.
			if (_row.GetColumn(SUPPLEMENT).PrintColumn)
			{
				lblTk.Left = 0;
				lblTk.Width = desc.Left;
				lblTk.CurrentValue = RS.PTD_SUP_H;
				lblTk.Height = lblTk.CalculateHeight();
				lblTk.Top = headerHeight - lblTk.Height;
				sHeader.Add(lblTk.Copy());
				vert.Left = desc.Left;
				if (_showLines)
				{
					sHeader.Add(vert.Copy());
				}
			}


			// Totals-only mode has no item rows, so the description, quantity and unit price
			// headers are left out.
			if (!_totalsOnly)
			{
				AddColumnHeader(desc, lblTk, 0, headerHeight, sHeader, vert);
				AddColumnHeader(_row.GetColumn(QTY), lblTk, 0, headerHeight, sHeader, vert);
				AddColumnHeader(_row.GetColumn(UNIT_PRICE), lblTk, .01f, headerHeight, sHeader, vert);
			}

			AddColumnHeader(_row.GetColumn(EST_AMOUNT), lblTk, .01f, headerHeight, sHeader, vert);
			AddColumnHeader(_row.GetColumn(BSC), lblTk, .01f, headerHeight, sHeader, vert);
			AddColumnHeader(_row.GetColumn(ADDONS), lblTk, .01f, headerHeight, sHeader, vert);
			AddColumnHeader(_row.GetColumn(TAXES), lblTk, .01f, headerHeight, sHeader, vert);
			AddColumnHeader(_row.GetColumn(EXTRAS), lblTk, .01f, headerHeight, sHeader, vert);
			AddColumnHeader(_row.GetColumn(RCT), lblTk, .01f, headerHeight, sHeader, vert);
			AddColumnHeader(_row.GetColumn(REC_DEPREC), lblTk, 0, headerHeight, sHeader, vert);
			AddColumnHeader(_row.GetColumn(NON_REC_DEPREC), lblTk, 0, headerHeight, sHeader, vert);			
			AddColumnHeader(_row.GetColumn(DEPREC), lblTk, 0, headerHeight, sHeader, vert);
			AddColumnHeader(_row.GetColumn(ACV), lblTk, 0, headerHeight, sHeader, vert);
			AddColumnHeader(_row.GetColumn(SALVAGE), lblTk, 0, headerHeight, sHeader, vert);
			AddColumnHeader(_row.GetColumn(ADJ_TOTAL), lblTk, 0, headerHeight, sHeader, vert);
			AddColumnHeader(_row.GetColumn(ARC), lblTk, 0, headerHeight, sHeader, vert);

			if (!_ptBenefitsWithinCoverage)
			{
			    AddColumnHeader(paid, lblTk, 0, headerHeight, sHeader, vert);
			    AddColumnHeader(estRemain, lblTk, 0, headerHeight, sHeader, vert);
			    AddColumnHeader(pendPayment, lblTk, 0, headerHeight, sHeader, vert);
			    AddColumnHeader(currPayment, lblTk, 0, headerHeight, sHeader, vert);
			}

			#endregion

			sHeader.Height = Section.TotalHeight(sHeader.Children);
			sHeader.KeepTogether = true;
			// The bottom rule sits at the band's final height and is added only when item rows
			// follow.
			line.Top = sHeader.Height - line.Height;
			line.Left = 0;
			if (!_totalsOnly)
			{
				sHeader.Add(line.Copy());
			}

			// Without lines, the band gets 0.05 of extra height and a fixed size.
			if (!_showLines)
			{
				sHeader.Height += 0.05f;
				sHeader.SizeToContents = false;
			}
			else
			{
				sHeader.SizeToContents = true;
			}

			// Once SectionHeader is set here, later calls return early.
			_sec.SectionHeader = (Section)sHeader.Copy();
			_sec.PrintSecHeaderFirstTime = true;
		}

		/// <summary>
		/// Draws one column label, bottom-aligned in the band and narrowed by subtractFromWidth,
		/// plus the divider at the column's right edge; a hidden column adds nothing.
		/// </summary>
		private void AddColumnHeader([NotNull] Column col, [NotNull] TextToken lblTk, float subtractFromWidth, float headerHeight, [NotNull] Section sHeader, [NotNull] LineToken vert)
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
				{
					sHeader.Add(vert.Copy());
				}
			}
		}

		/// <summary>
		/// Centres the label, sized to its measured width plus 0.05, on the right edge of the left
		/// column. The bracket lines run from a quarter into the left column to three quarters into
		/// the right one. Example: a left column at 5.0 with width 0.8 and a label 0.6 wide give
		/// label Left 5.5 and a left line at 5.2.
		/// </summary>
		private static void AddRCBenefitsLabelAndLines2Col([NotNull] Section sHeader, [NotNull] TextToken lblTk, [NotNull] Column left, [NotNull] Column right, ref float columnLblTop, ref float headerHeight)
		{
			lblTk.CurrentValue = RS.PTD_RC_BEN_H;
			lblTk.Width = CalculateWidth(lblTk) + 0.05f;
			lblTk.Left = left.Left + left.Width - lblTk.Width / 2;
			float leftLine = left.Left + (float)(left.Width * 0.25);
			float rightLine = right.Left + (float)(right.Width * 0.75);
			AddRCBenefitsLabelAndLines(sHeader, lblTk, leftLine, rightLine, ref columnLblTop, ref headerHeight);
		}

		/// <summary>
		/// Puts the label in the middle column's slot, with bracket lines from the centre of the
		/// left column to the centre of the right column.
		/// </summary>
		private static void AddRCBenefitsLabelAndLines3Col([NotNull] Section sHeader, [NotNull] TextToken lblTk, [NotNull] Column left, [NotNull] Column middle, [NotNull] Column right, ref float columnLblTop, ref float headerHeight)
		{
			lblTk.Left = middle.Left;
			lblTk.Width = middle.Width;
			float leftLine = left.Left + left.Width / 2;
			float rightLine = right.Left + right.Width / 2;
			AddRCBenefitsLabelAndLines(sHeader, lblTk, leftLine, rightLine, ref columnLblTop, ref headerHeight);
		}

		/// <summary>
		/// Draws the benefits label at the top of the header band and a bracket around it. Short
		/// vertical ticks at leftLine and rightLine reach down from just below the label's
		/// mid-height, each half the label's height. The horizontal segments sit at mid-height;
		/// both have width lblTk.Left − leftLine, and the first ends at the label's left edge while
		/// the second starts at its right edge. Afterwards columnLblTop moves to the label's bottom
		/// and headerHeight grows by the label's height, so the column labels and rules shift down.
		/// </summary>
		private static void AddRCBenefitsLabelAndLines([NotNull] Section sHeader, [NotNull] TextToken lblTk, float leftLine, float rightLine, ref float columnLblTop, ref float headerHeight)
		{
			lblTk.CurrentValue = RS.PTD_RC_BEN_H;
			lblTk.Top = 0;
			lblTk.Height = lblTk.CalculateHeight();
			sHeader.Add(lblTk.Copy());

			// Add lines above and below benefits label
			var horiz = new LineToken { LineHeight = 0.006f, Direction = LineDirection.Vertical };
			horiz.Width = horiz.LineHeight;
			float benefitsLabelHalfTextHeight = lblTk.Height / 2;
			horiz.Height = benefitsLabelHalfTextHeight;
			horiz.Top = benefitsLabelHalfTextHeight + 0.004f;
			horiz.Left = leftLine;
			sHeader.Add(horiz.Copy());
			horiz.Left = rightLine;
			sHeader.Add(horiz.Copy());

			var vert = new LineToken { LineHeight = 0.006f, Direction = LineDirection.Horizontal };
			vert.Left = leftLine;
			vert.Width = lblTk.Left - leftLine;
			vert.Height = vert.LineHeight;
			vert.Top = benefitsLabelHalfTextHeight;
			sHeader.Add(vert.Copy());
			vert.Left = lblTk.Left + lblTk.Width;
			sHeader.Add(vert.Copy());
			columnLblTop += lblTk.Top + lblTk.Height;
			headerHeight += lblTk.Height;
		}

		/// <summary>
		/// Measures the token's text in its font as HTML-format text, then rounds the result to
		/// four decimals.
		/// </summary>
		internal static float CalculateWidth([NotNull] TextToken t)
		{
			float stringWidth = PrintHelper.GetStringWidthByFormat(t.CurrentValue, t.Font, PrintFormat.Html);
			// #37240: Make sure that CalculateWidth returns the same number every time instead of arbitrary lengths 2002 and 2036
			return (float)SysMath.Round(stringWidth, 4);
		}

		/// <summary>
		/// Appends the grand-total row below everything currently in _sec, using the document's
		/// total amounts with the same columns and dividers as a subtotal row. The top rule is
		/// always drawn. A second rule 0.035 lower is added with ShowDoubleTotalLine, and the
		/// bottom rule is drawn only with grid lines.
		/// </summary>
		private void AddTotals()
		{
			float top = Section.TotalHeight(_sec.Children);
			// The top of totalSection is the current bottom of _sec; tokens inside it count their
			// positions from 0 again.
			var totalSection = new Section { Name = "TOTALS", Width = _width, Top = top, SizeToContents = true };
			top = 0;
			var lineTok = new LineToken { LineHeight = 0.006f, Left = 0, Width = _width, Direction = LineDirection.Horizontal };
			lineTok.Height = lineTok.LineHeight;
			totalSection.Add(lineTok.Copy());

			if (_showDoubleTotalLine)
			{
				lineTok.Top += 0.035f;
				totalSection.Add(lineTok.Copy());
			}

			var vert = new LineToken { LineHeight = 0.006f, Direction = LineDirection.Vertical, Top = top, FillSection = true };
			vert.Width = vert.LineHeight;
			vert.Left = 0;
			if (_showLines)
			{
				totalSection.Add(vert.Copy());
			}

			top = .1f;
			var txtTok = new TextToken { Font = FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Bold), Top = top, Left = 0.05f, Width = _row.GetColumn(DESC).Width - 0.05f };
			if (!_totalsOnly)
			{
				txtTok.CurrentValue = RS.PTD_TOTS;
			}
			else
			{
				// In totals-only mode the label reads as estimate totals and spans the whole
				// section width.
				txtTok.CurrentValue = RS.PTD_EST_TOTS;
				txtTok.Width = _sec.Width;
			}

			txtTok.Alignment = TextAlign.Center;
			totalSection.Add(txtTok.Copy());
			vert.Left = _row.GetColumn(DESC).Left + _row.GetColumn(DESC).Width;
			if (_showLines)
			{
				totalSection.Add(vert.Copy());
			}

			var numTok = new NumericToken { Font = FontCache.GetFont("Times New Roman", _fontSize, FontStyle.Bold), Top = top, Alignment = TextAlign.Right, CurrencySymbol = true, DecimalPlaces = 2, UseCommas = true };
			AddNumericColumn(_row.GetColumn(EST_AMOUNT), numTok, "EstimateAmount", _doc.TotalAmounts.EstimateAmount, totalSection);
			AddNumericColumn(_row.GetColumn(BSC), numTok, "BSC", _doc.TotalAmounts.BSC, totalSection);
			AddNumericColumn(_row.GetColumn(ADDONS), numTok, "Addons", _doc.TotalAmounts.Addons, totalSection);
			AddNumericColumn(_row.GetColumn(TAXES), numTok, "Taxes", _doc.TotalAmounts.Taxes, totalSection);
			AddNumericColumn(_row.GetColumn(EXTRAS), numTok, "Extras", _doc.TotalAmounts.TotalExtras, totalSection);
			AddNumericColumn(_row.GetColumn(RCT), numTok, "ReplacementCost", _doc.TotalAmounts.ReplacementCost, totalSection);
			AddNumericColumn(_row.GetColumn(REC_DEPREC), numTok, "RecDeprec", _doc.TotalAmounts.RecDeprec, "-", totalSection);
			AddNumericColumn(_row.GetColumn(NON_REC_DEPREC), numTok, "NonRecDeprec", _doc.TotalAmounts.NonRecDeprec, "-", totalSection);
			AddNumericColumn(_row.GetColumn(DEPREC), numTok, "Deprec", (_doc.TotalAmounts.RecDeprec + _doc.TotalAmounts.NonRecDeprec), "-", totalSection);
			AddNumericColumn(_row.GetColumn(ACV), numTok, "ACV", _doc.TotalAmounts.ACV, totalSection);
			AddNumericColumn(_row.GetColumn(SALVAGE), numTok, "Salvage", _doc.TotalAmounts.Salvage, "-", totalSection);
			if (AddNumericColumn(_row.GetColumn(ADJ_TOTAL), numTok, "AdjTotal", _doc.TotalAmounts.AdjustedTotal, totalSection))
			{
				vert.Left = numTok.Left + numTok.Width + 0.1f;
			}
			else
			{
				vert.Left = _row.GetColumn(ACV).Left + _row.GetColumn(ACV).Width;
			}

			if (_showLines)
			{
				totalSection.Add(vert.Copy());
			}
			AddNumericColumn(_row.GetColumn(ARC), numTok, "ARC", _doc.TotalAmounts.ARC, totalSection);
			vert.Left = numTok.Left + numTok.Width + 0.1f;
			if (_showLines)
			{
				totalSection.Add(vert.Copy());
			}

			if (!_ptBenefitsWithinCoverage)
			{
			    AddNumericColumn(_row.GetColumn(PAID), numTok, "Paid", _doc.TotalAmounts.Paid, totalSection);
			    AddNumericColumn(_row.GetColumn(EST_REMAIN), numTok, "EstimatedRemaining", _doc.TotalAmounts.EstRemaining, totalSection);
			    AddNumericColumn(_row.GetColumn(PEND_PAYMENT), numTok, "PendingPayment", _doc.TotalAmounts.PendingPayment, totalSection);
			    AddNumericColumn(_row.GetColumn(CURR_PAYMENT), numTok, "CurrentPayment", _doc.TotalAmounts.CurrentPayment, totalSection);
			}

			vert.Left = numTok.Left + numTok.Width + 0.1f;
			if (_showLines)
			{
				totalSection.Add(vert.Copy());
			}

			// The bottom rule goes below all content, the amounts included.
			lineTok.Top = Section.TotalHeight(totalSection.Children);
			if (_showLines)
			{
				totalSection.Add(lineTok.Copy());
			}
			totalSection.Height = Section.TotalHeight(totalSection.Children);
			_sec.Add(totalSection);
		}

		/// <summary>
		/// Returns an invisible label (NotShowOnUI, 4-point font) that only takes up the given
		/// height at the given top. Heights computed from the children therefore include the gap,
		/// and content placed afterwards starts below it.
		/// </summary>
		[NotNull]
		private static LabelToken CreateSpacerToken(float height, float top)
		{
			var spacer = new LabelToken
			             	{
			             		Font = new Font("Times New Roman", 4, FontStyle.Regular),
			             		Left = 0,
			             		CurrentValue = "Spacer",
			             		NotShowOnUI = true,
			             		Height = height,
			             		Top = top
			             	};
			return spacer;
		}

		/// <summary>
		/// Generates the worksheet content and wraps _sec, moved to Top 0 and sized to its
		/// children, in a logical section named WORKSHEET at the base section's top and width. All
		/// options must be set before this call, because generation reads them.
		/// </summary>
		public Section GetSection()
		{
			GenerateSection();
			var baseSection = new Section { Top = _top, Width = _width, IsLogicalSection = true, SizeToContents = true, Name = "WORKSHEET" };
			_sec.Height = Section.TotalHeight(_sec.Children);
			_sec.Top = 0;
			_sec.SizeToContents = true;
			baseSection.Add(_sec);
			baseSection.Height = Section.TotalHeight(baseSection.Children);
			return baseSection;
		}

		/// <summary>
		/// Uses the worksheet's current width, line setting, font size and column row, puts the
		/// text at 0.05, and draws no divider after the description.
		/// </summary>
		public Section GetSimpleTotal(string desc, double amount)
		{
			return GetSimpleTotal(desc, amount, _width, _showLines, _fontSize, _row, 0.05f, DESC, false);
		}

		/// <summary>
		/// Builds a 0.24-high box holding a label and one amount. The top and bottom rules are
		/// always drawn, and the label sits at textLeft with a width of 5. The amount goes into the
		/// right-most printed column of row, found by scanning the columns from the end. Vertical
		/// lines need showLines, and the one after colName also needs addLine. When no column
		/// prints, the amount is left out.
		/// </summary>
		internal static Section GetSimpleTotal(string desc, double amount, float width, bool showLines, float fontSize, [NotNull] Row row, float textLeft, string colName, bool addLine)
		{
			var totalSection = new Section { Width = width, Name = "SIMPLE_TOTAL", Height = .24f };

			var horiz = new LineToken { LineHeight = 0.006f, Left = 0, Width = width, Direction = LineDirection.Horizontal };
			horiz.Height = horiz.LineHeight;
			totalSection.Add(horiz.Copy());
			horiz.Top = .24f;
			totalSection.Add(horiz.Copy());

			var vert = new LineToken { LineHeight = 0.006f, Direction = LineDirection.Vertical, Top = 0, Height = .24f };
			vert.Width = vert.LineHeight;
			vert.Left = 0;
			if (showLines)
			{
				totalSection.Add(vert.Copy());
			}

			var txtTok = new TextToken { Font = FontCache.GetFont("Times New Roman", fontSize, FontStyle.Bold), Top = .05f, Width = 5 };
			txtTok.CurrentValue = desc;
			txtTok.Left = textLeft;
			totalSection.Add(txtTok.Copy());
			vert.Left = row.GetColumn(colName).Left + row.GetColumn(colName).Width;
			if (showLines)
			{
				if (addLine)
				{
					totalSection.Add(vert.Copy());
				}
			}

			var numTok = new NumericToken { Font = FontCache.GetFont("Times New Roman", fontSize, FontStyle.Bold), Top = .05f, Alignment = TextAlign.Right, CurrencySymbol = true, DecimalPlaces = 2, UseCommas = true };
			Column lastColumn = null;
			if (row.Columns != null)
			{
				int size = row.Columns.Count;
				// The scan stops at the first printed column found from the right.
				for (int i = size - 1; lastColumn == null && i > -1; i--)
				{
					var col = row.Columns[i];
					if (col != null && col.PrintColumn)
					{
						lastColumn = row.Columns[i];
					}
				}
			}

			if (lastColumn != null)
			{
				vert.Left = lastColumn.Left;
				if (showLines)
				{
					totalSection.Add(vert.Copy());
				}
				vert.Left = vert.Left + lastColumn.Width;
				if (showLines)
				{
					totalSection.Add(vert.Copy());
				}
				// The amount sits 0.05 inside the column on each side, which differs from the
				// placement in AddNumericColumn.
				numTok.Left = lastColumn.Left + .05f;
				numTok.Width = lastColumn.Width - .1f;
				numTok.CurrentValue = amount.ToString(CultureInfo.InvariantCulture);
				totalSection.Add(numTok.Copy());
			}
			totalSection.Height = Section.TotalHeight(totalSection.Children);
			return totalSection;
		}

        #endregion

        #endregion
    }
}
