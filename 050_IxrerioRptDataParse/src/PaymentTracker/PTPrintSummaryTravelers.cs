/*
 * Builds one report Section for a payment-tracker summary: a claim-rep contact block, then a
 * coverage table with a header row, one row per coverage, an optional loss-of-use row and a totals
 * row. The constructor copies the base section and sets up three template tokens (title, label,
 * number). GetSection runs four writers in a fixed order. Each writer moves the shared templates'
 * Top and Left and adds a copy at each position to _sec. The order matters: each writer starts
 * from the Top the previous one left, and WriteTotalsRow reads _numTk.Top and _deductibleTotal as
 * WriteCoveragesData left them.
 */
using System;
using System.Linq;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Rpt.Res;
using Core.Sys;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
  public class PTPrintSummaryTravelers
  {
    #region Constants

    /// <summary>
    /// Layout values in section units. Rows move down by ROW_HEIGHT, and each column starts at the
    /// previous column's Left plus its width plus the column margin.
    /// </summary>
    private const float CLAIM_REP_REFERENCE_INFO_ROW_1_TOP = 0.11f;
    private const float ROW_HEIGHT = 0.18f;

    private const float CLAIM_REP_REFERENCE_INFO_COL_MARGIN = 0.15f;
    private const float CLAIM_REP_INFO_COL_1_LEFT = 0.01f;
    private const float CLAIM_REP_INFO_COL_1_WIDTH = 0.99f;
    private const float CLAIM_REP_NAME_VALUE_WIDTH = 1.5f;
    private const float CLAIM_REP_COMPANY_VALUE_WIDTH = 1.5f;
    private const float CLAIM_REP_ADDRESS_VALUE_WIDTH = 1.5f;
    private const float CLAIM_REP_PHONE_LABEL_WIDTH = 1f;
    private const float CLAIM_REP_PHONE_VALUE_WIDTH = 1f;

    /// <summary>
    /// Coverage table columns, left to right. Starting at 0.125, the Limit column begins at 1.275,
    /// RCV at 2.175, Depreciation 3.075, ACV 3.975, Deductible 4.875, Prior 5.775, Pending 6.675,
    /// Total 7.775 and Available 8.675. The last column ends at 9.625, inside the 9.75-wide rule
    /// and the 10-wide section.
    /// </summary>
    private const float COVERAGES_TOP_MARGIN = 0.5f;
    private const float COVERAGES_LEFT = 0.125f;
    private const float COVERAGES_COLUMN_MARGIN = 0.15f;
    private const float COVERAGE_COLUMN_WIDTH = 1f;
    private const float LIMIT_COLUMN_WIDTH = 0.75f;
    private const float RCV_COLUMN_WIDTH = 0.75f;
    private const float DEPRECIATION_COLUMN_WIDTH = 0.75f;
    private const float ACV_COLUMN_WIDTH = 0.75f;
    private const float DEDUCTIBLE_COLUMN_WIDTH = 0.75f;
    private const float PRIOR_PAYMENTS_COLUMN_WIDTH = 0.75f;
    private const float PENDING_PAYMENTS_COLUMN_WIDTH = 0.95f;
    private const float TOTAL_PAYMENTS_COLUMN_WIDTH = 0.75f;
    private const float AMOUNTS_AVAILABLE_COLUMN_WIDTH = 0.95f;

    private const float LINE_TOKEN_HEIGHT = 0.01f;
    private const float LINE_TOKEN_WIDTH = 9.75f;
    private const float LINE_TOKEN_LEFT = 0.01f;

    #endregion


    #region Private Variables

    /// <summary>
    /// Source of the estimate document (EstData) and of the worksheet amounts and per-coverage data
    /// (Amounts) read by every writer.
    /// </summary>
    [NotNull]
    private readonly PTInfo _ptInfo;

    /// <summary>
    /// Mutable templates: the writers set position and value, then add a Copy() of the template.
    /// Later changes to the template therefore do not move tokens already added.
    /// </summary>
    [NotNull]
    private readonly TextToken _titleTk = new TextToken();

    [NotNull]
    private readonly TextToken _labelTk = new TextToken();

    [NotNull]
    private readonly NumericToken _numTk = new NumericToken();

    /// <summary>
    /// The section every token is added to. It comes from baseSection.Copy(), so nothing is added
    /// to baseSection itself.
    /// </summary>
    [NotNull]
    private readonly Section _sec;

    /// <summary>
    /// Sum of every coverage's deductible, including zero or negative ones that are not printed.
    /// WriteCoveragesData resets and fills it, and WriteTotalsRow prints it.
    /// </summary>
    private double _deductibleTotal;

    #endregion


    #region Constructor

    public PTPrintSummaryTravelers([NotNull] PTInfo ptInfo, [NotNull] Section baseSection)
    {
      _ptInfo = ptInfo;
      // Tokens are added to this copy, not to the caller's section.
      _sec = (Section)baseSection.Copy();

      //create & initialize tokens
      _titleTk.Font = FontCache.GetFont("Times New Roman", 8, System.Drawing.FontStyle.Bold);
      _titleTk.Name = "TITLE";
      _titleTk.Height = 0.1369f;
      _titleTk.Width = 1.7102f;

      _labelTk.Font = FontCache.GetFont("Times New Roman", 8);
      _labelTk.WrappingStyle = WrapStyle.Wrap;
      _labelTk.Name = "LABEL";
      _labelTk.Height = 0.1369f;
      _labelTk.Width = 1.85f;

      // The number template reuses the label font so figures match the label text. The currency,
      // comma and two-decimal settings apply to every amount column.
      _numTk.Font = _labelTk.Font;
      _numTk.DecimalPlaces = 2;
      _numTk.CurrencySymbol = true;
      _numTk.Name = "NUMBER";
      _numTk.UseCommas = true;
      _numTk.Height = 0.1369f;
      _numTk.Width = 1f;
      _numTk.Alignment = TextAlign.Left;
    }

    #endregion


    #region Public Methods

    /// <summary>
    /// Each call appends to the same _sec and starts from the positions the templates were left at,
    /// so a second call would add another full layout further down.
    /// </summary>
    public Section GetSection()
    {
      // _titleTk is passed in and its Top is moved down here. That Top then places the header row.
      WriteClaimRepInfo(_titleTk);

      WriteHeaderRow();

      WriteCoveragesData();

      WriteTotalsRow();

      // After all tokens are added, the section is set to the full 10-unit width, and its height
      // comes from the added children.
      _sec.Left = 0;
      _sec.Width = 10;
      _sec.SizeToContents = true;
      _sec.Height = Section.TotalHeight(_sec.Children);

      return _sec;
    }

    #endregion


    #region Private Methods

    /// <summary>
    /// Writes the claim-rep block. Row 1 holds the label, the name and, when a usable phone exists,
    /// the phone type and number. A Reference row follows only when a reference name exists, then
    /// the claim rep's address. Each optional row moves token.Top down, so the header row's
    /// position depends on which rows were written.
    /// </summary>
    private void WriteClaimRepInfo([NotNull] TextToken token)
    {
      ProjectDoc fullProject = _ptInfo.EstData;
      var claimRep = fullProject.Contacts.ClaimRep;

      token.Top = CLAIM_REP_REFERENCE_INFO_ROW_1_TOP;
      token.Left = CLAIM_REP_INFO_COL_1_LEFT;
      token.Width = CLAIM_REP_INFO_COL_1_WIDTH;
      token.Alignment = TextAlign.Left;
      token.CurrentValue = string.Concat(RS.RES_TOK_263, ":"); //Claim Rep:
      _sec.Add(token.Copy());

      // The name column starts at 0.01 + 0.99 + 0.15 = 1.15. The phone label follows at 2.8 and
      // the phone number at 3.95.
      token.Left += (CLAIM_REP_INFO_COL_1_WIDTH + CLAIM_REP_REFERENCE_INFO_COL_MARGIN);
      token.Width = CLAIM_REP_NAME_VALUE_WIDTH;
      token.Alignment = TextAlign.Center;
      token.CurrentValue = claimRep.Name;
      _sec.Add(token.Copy());

      var contactMethods = claimRep.ContactMethods;
      // Phone choice: use the primary phone if it is present and not empty. Otherwise walk from
      // the first phone with GetNextPhone until a non-empty one is found or the list ends. If none
      // is found, phone ends up null, and the two phone cells are left out.
      PhoneDoc phone = null;
      if (contactMethods.PhoneCount > 0)
      {
        if (!contactMethods.GetPrimaryPhone(out phone) || phone == null || phone.IsPhoneEmpty())
        {
          if (contactMethods.GetFirstPhone(out phone))
          {
            // The loop also exits when GetNextPhone returns false, so phone may still be empty
            // here. The check below turns that case into null.
            while (phone == null || phone.IsPhoneEmpty())
            {
              if (!contactMethods.GetNextPhone(ref phone))
              {
                break;
              }
            }
            if (phone != null && phone.IsPhoneEmpty())
            {
              phone = null;
            }
          }
          else
          {
            phone = null;
          }
        }
      }
      if (phone != null)
      {
        token.Left += (CLAIM_REP_NAME_VALUE_WIDTH + CLAIM_REP_REFERENCE_INFO_COL_MARGIN);
        token.Width = CLAIM_REP_PHONE_LABEL_WIDTH;
        token.Alignment = TextAlign.Left;
        token.CurrentValue = string.Concat(phone.Type, ":");
        _sec.Add(token.Copy());

        token.Left += (CLAIM_REP_PHONE_LABEL_WIDTH + CLAIM_REP_REFERENCE_INFO_COL_MARGIN);
        token.Width = CLAIM_REP_PHONE_VALUE_WIDTH;
        token.Alignment = TextAlign.Center;
        // The extension is part of the number only when the CONTACT_PHONE_EXTENSION feature is
        // available for this estimate.
        token.CurrentValue = phone.GetFullPhoneNumber(
            _ptInfo.EstData.Xm8State.IsAvailable(AvailableEnum.CONTACT_PHONE_EXTENSION));
        _sec.Add(token.Copy());
      }

      if (!string.IsNullOrEmpty(fullProject.Contacts.Reference.Name))
      {
        //write out the Reference info
        token.Top += ROW_HEIGHT;
        token.Left = CLAIM_REP_INFO_COL_1_LEFT;
        token.Width = CLAIM_REP_INFO_COL_1_WIDTH;
        token.Alignment = TextAlign.Left;
        token.CurrentValue = string.Concat(RS.RES_TOK_307, ":"); //Reference:
        _sec.Add(token.Copy());

        token.Left += (CLAIM_REP_INFO_COL_1_WIDTH + CLAIM_REP_REFERENCE_INFO_COL_MARGIN);
        token.Width = CLAIM_REP_ADDRESS_VALUE_WIDTH;
        token.Alignment = TextAlign.Center;
        token.CurrentValue = fullProject.Contacts.Reference.Name;
        _sec.Add(token.Copy());
      }

      // Prefers the first primary address and falls back to the first non-null one. Null entries
      // are skipped in both searches, and with no addresses the address block is left out.
      var claimRepAddressDoc =
          claimRep.Addresses.FirstOrDefault(
              currentAddress => currentAddress != null && currentAddress.Primary) ??
          claimRep.Addresses.FirstOrDefault(
              currentAddress => currentAddress != null);
      if (claimRepAddressDoc != null)
      {
        //write out the info...
        token.Left = CLAIM_REP_INFO_COL_1_LEFT;
        token.Width = CLAIM_REP_INFO_COL_1_WIDTH;
        token.Top += ROW_HEIGHT;
        token.Alignment = TextAlign.Left;
        token.CurrentValue = string.Concat(claimRepAddressDoc.Type, ":");
        _sec.Add(token.Copy());

        token.Left += (CLAIM_REP_INFO_COL_1_WIDTH + CLAIM_REP_REFERENCE_INFO_COL_MARGIN);
        token.Width = CLAIM_REP_ADDRESS_VALUE_WIDTH;
        token.Alignment = TextAlign.Center;
        string street = claimRepAddressDoc.Street;
        if (!string.IsNullOrEmpty(street))
        {
          token.CurrentValue = claimRepAddressDoc.Street;
          _sec.Add(token.Copy());

          // Street lines stack by the token height (0.1369), not ROW_HEIGHT, so a multi-line
          // address stays compact. Each empty street line is skipped without leaving a gap.
          token.Top += token.Height;
        }
        string street2 = claimRepAddressDoc.Street2;
        if (!string.IsNullOrEmpty(street2))
        {
          token.CurrentValue = street2;
          _sec.Add(token.Copy());

          token.Top += token.Height;
        }
        string street3 = claimRepAddressDoc.Street3;
        if (!string.IsNullOrEmpty(street3))
        {
          token.CurrentValue = street3;
          _sec.Add(token.Copy());

          token.Top += token.Height;
        }

        // City/state/postal always ends the address block, and Top is not moved after it. The
        // header row adds its own spacing from this Top.
        token.CurrentValue = claimRepAddressDoc.CityStatePostal;
        _sec.Add(token.Copy());
      }
    }

    /// <summary>
    /// Writes the column headings with the title template. Top starts one token height plus 0.5
    /// below the last claim-rep row. With only row 1 written, that is 0.11 + 0.1369 + 0.5 = 0.7469.
    /// </summary>
    private void WriteHeaderRow()
    {
      //select the header row to write
      var tok = _titleTk;

      //Coverage
      tok.Top = tok.Top + (tok.Height + COVERAGES_TOP_MARGIN);
      tok.Left = COVERAGES_LEFT;
      tok.Width = COVERAGE_COLUMN_WIDTH;
      // Only the Coverage heading is centered. The amount headings are left-aligned to match the
      // left-aligned figures below them.
      tok.Alignment = TextAlign.Center;
      tok.CurrentValue = RS.RES_TOK_3031; //Coverage;
      _sec.Add(tok.Copy());

      //Limits
      tok.Left = tok.Left + (COVERAGE_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
      tok.Width = LIMIT_COLUMN_WIDTH;
      tok.Alignment = TextAlign.Left;
      tok.CurrentValue = RS.RES_TOK_4365; //Limit;
      _sec.Add(tok.Copy());

      //RCV
      tok.Left = tok.Left + (LIMIT_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
      tok.Width = RCV_COLUMN_WIDTH;
      tok.Alignment = TextAlign.Left;
      tok.CurrentValue = RS.RES_TOK_100; //RCV;
      _sec.Add(tok.Copy());

      //Depreciation
      tok.Left = tok.Left + (RCV_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
      tok.Width = DEPRECIATION_COLUMN_WIDTH;
      tok.Alignment = TextAlign.Left;
      tok.CurrentValue = RS.RES_TOK_770; //Depreciation;
      _sec.Add(tok.Copy());

      //ACV
      tok.Left = tok.Left + (DEPRECIATION_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
      tok.Width = ACV_COLUMN_WIDTH;
      tok.Alignment = TextAlign.Left;
      tok.CurrentValue = RS.RES_TOK_1143; //ACV;
      _sec.Add(tok.Copy());

      //Deductible
      tok.Left = tok.Left + (ACV_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
      tok.Width = DEDUCTIBLE_COLUMN_WIDTH;
      tok.Alignment = TextAlign.Left;
      tok.CurrentValue = RS.RES_TOK_346; //Deductible;
      _sec.Add(tok.Copy());

      //Prior Payments
      tok.Left = tok.Left + (DEDUCTIBLE_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
      tok.Width = PRIOR_PAYMENTS_COLUMN_WIDTH;
      tok.Alignment = TextAlign.Left;
      tok.CurrentValue = RS.RES_TOK_20148; //Prior Payments (Net of LOU & R&B);
      _sec.Add(tok.Copy());

      //Pending Payments
      tok.Left = tok.Left + (PRIOR_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
      tok.Width = PENDING_PAYMENTS_COLUMN_WIDTH;
      tok.Alignment = TextAlign.Left;
      tok.CurrentValue = RS.RES_TOK_20149; // Line Item Pending Payments;
      _sec.Add(tok.Copy());

      //Total Payments--this combines Line Item Payments with LOU & R&B
      tok.Left = tok.Left + (PENDING_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
      tok.Width = TOTAL_PAYMENTS_COLUMN_WIDTH;
      tok.Alignment = TextAlign.Left;
      tok.CurrentValue = RS.RES_TOK_1844; //Total Payments;
      _sec.Add(tok.Copy());

      //Total Pending Payments
      tok.Left = tok.Left + (TOTAL_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
      tok.Width = AMOUNTS_AVAILABLE_COLUMN_WIDTH;
      tok.Alignment = TextAlign.Left;
      tok.CurrentValue = RS.RES_TOK_20150; //Total Pending Payments;
      _sec.Add(tok.Copy());
    }

    /// <summary>
    /// Writes one row per coverage in CovDataList, then an optional loss-of-use row. Rows start
    /// from the header's Top and move down by ROW_HEIGHT before each write, so the first data row
    /// sits 0.18 below the headings.
    /// </summary>
    private void WriteCoveragesData()
    {
      _labelTk.Top = _titleTk.Top;
      _labelTk.Width = COVERAGE_COLUMN_WIDTH;
      _labelTk.Left = COVERAGES_LEFT;
      _labelTk.Alignment = TextAlign.Center;

      _numTk.Alignment = TextAlign.Left;
      var wsAmounts = _ptInfo.Amounts.WSAmounts;
      var list = _ptInfo.Amounts.CovDataList;
      // Reset here so the totals row shows only this pass's deductibles.
      _deductibleTotal = 0;

      //For each block sum the non_LOU payments
      foreach (var pair in list)
      {
        int covID = pair.Key;
        var data = pair.Value;

        // A one-entry ID list, so every worksheet query below returns this coverage's amount only.
        CoverageIDList covIdList = new CoverageIDList();
        covIdList.Add(covID);
        double nonLOU = wsAmounts.GetTotNonLOUPaid(covIdList);
        double pendingPay = wsAmounts.GetTotalPaymentPending(covIdList);
        //write info for the specific entry

        _labelTk.Top += ROW_HEIGHT;
        _labelTk.CurrentValue = data.CoverageName;
        _sec.Add(_labelTk.Copy());

        _numTk.Top = _labelTk.Top;
        // Each row restarts at the Limit column (1.275). Each cell then adds the previous column's
        // width and margin to reach its own column.
        _numTk.Left = (COVERAGES_LEFT + COVERAGE_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);

        // get policy limit
        CoverageDoc covObj;
        // The limit is printed only when the coverage is found and its limit is positive. The RCV
        // step below still moves Left by the Limit column, so later cells stay aligned when the
        // limit is left blank.
        if (_ptInfo.EstData.Get(covID, out covObj))
        {
          var limit = _ptInfo.EstData.GetPolicyLimitAmount(covObj);
          if (!SysMath.IsZeroOrNegative(limit))
          {
            _numTk.Width = LIMIT_COLUMN_WIDTH;
            // Invariant culture writes the amount with '.' as the decimal point, whatever the
            // thread culture is.
            _numTk.CurrentValue = limit.ToString(System.Globalization.CultureInfo.InvariantCulture);
            _sec.Add(_numTk.Copy());
          }
        }

        _numTk.Width = RCV_COLUMN_WIDTH;
        _numTk.Left = _numTk.Left + (LIMIT_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
        _numTk.CurrentValue = wsAmounts.GetWorksheetDataPiece(PTDataPiece.ReplacementCost,
           covIdList).ToString(System.Globalization.CultureInfo.InvariantCulture);
        _sec.Add(_numTk.Copy());

        _numTk.Width = DEPRECIATION_COLUMN_WIDTH;
        _numTk.Left = _numTk.Left + (RCV_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
        // The Depreciation column shows the Depreciation and P_LABOR_DEPRECIATION worksheet
        // amounts added together.
        _numTk.CurrentValue = (wsAmounts.GetWorksheetDataPiece(PTDataPiece.Depreciation,
                                  covIdList) +
             wsAmounts.GetWorksheetDataPiece(PTDataPiece.P_LABOR_DEPRECIATION,
                                 covIdList)).ToString(System.Globalization.CultureInfo.InvariantCulture);
        _sec.Add(_numTk.Copy());

        _numTk.Width = ACV_COLUMN_WIDTH;
        _numTk.Left = _numTk.Left + (DEPRECIATION_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
        _numTk.CurrentValue = (wsAmounts.GetACVTotal(covIdList)).ToString(System.Globalization.CultureInfo.InvariantCulture);
        _sec.Add(_numTk.Copy());

        _numTk.Left = _numTk.Left + (ACV_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
        var deductible = data.Deductible;
        // Added to the total before the positive check, so zero or negative deductibles still
        // count toward the totals row.
        _deductibleTotal += deductible;
        if (deductible > 0)
        {
          _numTk.Width = DEDUCTIBLE_COLUMN_WIDTH;
          _numTk.CurrentValue = deductible.ToString(System.Globalization.CultureInfo.InvariantCulture);

          _sec.Add(_numTk.Copy());
        }

        _numTk.Width = PRIOR_PAYMENTS_COLUMN_WIDTH;
        _numTk.Left = _numTk.Left + (DEDUCTIBLE_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
        _numTk.CurrentValue = (nonLOU).ToString(System.Globalization.CultureInfo.InvariantCulture);
        _sec.Add(_numTk.Copy());

        //Payment Pending
        _numTk.Width = PENDING_PAYMENTS_COLUMN_WIDTH;
        _numTk.Left = _numTk.Left + (PRIOR_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
        _numTk.CurrentValue = (pendingPay).ToString(System.Globalization.CultureInfo.InvariantCulture);
        _sec.Add(_numTk.Copy());

        //Total Payment
        _numTk.Width = TOTAL_PAYMENTS_COLUMN_WIDTH;
        _numTk.Left = _numTk.Left + (PENDING_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
        // Total Payments = prior non-LOU payments + pending payments for this coverage. For
        // example, 1,000 paid and 250 pending print as 1,250.
        _numTk.CurrentValue = (nonLOU + pendingPay).ToString(System.Globalization.CultureInfo.InvariantCulture);
        _sec.Add(_numTk.Copy());

        //Amounts Available
        _numTk.Width = AMOUNTS_AVAILABLE_COLUMN_WIDTH;
        _numTk.Left = _numTk.Left + (TOTAL_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
        //for each coverage
        _numTk.CurrentValue = (wsAmounts.GetRCBEstRem(covIdList)).ToString(System.Globalization.CultureInfo.InvariantCulture);
        _sec.Add(_numTk.Copy());
      }

      // Loss-of-use paid across all listed coverages. The row is written only when this is
      // positive.
      var totLOU = wsAmounts.GetTotLOUPaid(list.Keys);
      if (totLOU > 0)
      {
        _labelTk.Top += ROW_HEIGHT;
        _labelTk.CurrentValue = RS.RES_TOK_2873;
        _sec.Add(_labelTk.Copy());

        _numTk.Top = _labelTk.Top;
        _numTk.Left = (COVERAGES_LEFT + COVERAGE_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);

        // get policy limit for loss of use
        var covObj = _ptInfo.EstData.Adm.CoverageLossInfo.Coverages.LossOfUseCovLimit;
        if (covObj > 0)
        {
          _numTk.Width = LIMIT_COLUMN_WIDTH;
          _numTk.CurrentValue = covObj.ToString(System.Globalization.CultureInfo.InvariantCulture);
          _sec.Add(_numTk.Copy());
        }

        // The RCV, Depreciation and ACV columns are skipped without writing, leaving them blank
        // for this row.
        _numTk.Left = _numTk.Left + (LIMIT_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
        _numTk.Left = _numTk.Left + (RCV_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
        _numTk.Left = _numTk.Left + (DEPRECIATION_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
        _numTk.Left = _numTk.Left + (ACV_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);

        _numTk.Width = DEDUCTIBLE_COLUMN_WIDTH;
        // After this step Left is at the Prior Payments column (5.775), so the LOU total goes
        // under Prior Payments. Pending is then skipped, and the same total is repeated under
        // Total Payments.
        _numTk.Left = _numTk.Left + (DEDUCTIBLE_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
        _numTk.CurrentValue = totLOU.ToString(System.Globalization.CultureInfo.InvariantCulture);
        _sec.Add(_numTk.Copy());

        //Payment Pending
        _numTk.Left = _numTk.Left + (PRIOR_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);

        //Total Payment
        _numTk.Width = TOTAL_PAYMENTS_COLUMN_WIDTH;
        _numTk.Left = _numTk.Left + (PENDING_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
        _numTk.CurrentValue = (totLOU).ToString(System.Globalization.CultureInfo.InvariantCulture);
        _sec.Add(_numTk.Copy());

      }
    }

    /// <summary>
    /// Writes a horizontal rule and the totals row, querying the worksheet with every coverage ID
    /// at once. Prior Payments here includes LOU, so totals can exceed the sum of the coverage rows
    /// above. There is no Limit total; that column is left blank.
    /// </summary>
    private void WriteTotalsRow()
    {
      var wsAmounts = _ptInfo.Amounts.WSAmounts;
      var list = _ptInfo.Amounts.CovDataList;
      var keys = list.Keys;
      CoverageIDList covIdList = new CoverageIDList(keys);

      var totLOU = wsAmounts.GetTotLOUPaid(list.Keys);
      // For example, 3,000 non-LOU plus 500 LOU gives 3,500 under Prior Payments. That figure plus
      // pending gives Total Payments.
      var totNonLOU = wsAmounts.GetTotNonLOUPaid(covIdList) + totLOU;
      var pendingPay = wsAmounts.GetTotalPaymentPending(covIdList);

      LineToken tok = new LineToken();
      tok.LineHeight = LINE_TOKEN_HEIGHT;
      tok.Height = LINE_TOKEN_HEIGHT;
      tok.Width = LINE_TOKEN_WIDTH;
      tok.Left = LINE_TOKEN_LEFT;
      // The rule goes one row below the last amount row written by WriteCoveragesData: the LOU row
      // when it exists, otherwise the last coverage row.
      tok.Top = _numTk.Top + ROW_HEIGHT;
      _sec.Add(tok.Copy());

      // The Totals label sits 0.09 below the rule. It keeps the Coverage column's Left, width and
      // centering set in WriteCoveragesData.
      _labelTk.Top = tok.Top + 0.09f;
      _labelTk.CurrentValue = RS.RES_TOK_6390; //Totals
      _sec.Add(_labelTk.Copy());

      _numTk.Top = _labelTk.Top;

      _numTk.Width = RCV_COLUMN_WIDTH;
      // Starts directly at the RCV column: 0.125 + 1 + 0.15 + 0.75 + 0.15 = 2.175.
      _numTk.Left = (COVERAGES_LEFT + COVERAGE_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN +
          LIMIT_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
      _numTk.CurrentValue = wsAmounts.GetWorksheetDataPiece(PTDataPiece.ReplacementCost,
          covIdList).ToString(System.Globalization.CultureInfo.InvariantCulture);
      _sec.Add(_numTk.Copy());

      _numTk.Width = DEPRECIATION_COLUMN_WIDTH;
      _numTk.Left = _numTk.Left + (RCV_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
      _numTk.CurrentValue = (wsAmounts.GetWorksheetDataPiece(PTDataPiece.Depreciation,
           covIdList) +
      wsAmounts.GetWorksheetDataPiece(PTDataPiece.P_LABOR_DEPRECIATION,
          covIdList)).ToString(System.Globalization.CultureInfo.InvariantCulture);
      _sec.Add(_numTk.Copy());

      _numTk.Width = ACV_COLUMN_WIDTH;
      _numTk.Left = _numTk.Left + (DEPRECIATION_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
      _numTk.CurrentValue = (wsAmounts.GetACVTotal(covIdList)).ToString(System.Globalization.CultureInfo.InvariantCulture);
      _sec.Add(_numTk.Copy());

      _numTk.Width = DEDUCTIBLE_COLUMN_WIDTH;
      _numTk.Left = _numTk.Left + (ACV_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
      // Printed even when zero, unlike the per-row deductibles.
      _numTk.CurrentValue = _deductibleTotal.ToString(System.Globalization.CultureInfo.InvariantCulture);
      _sec.Add(_numTk.Copy());

      //prior payments includes both line item payments and LOU
      _numTk.Width = PRIOR_PAYMENTS_COLUMN_WIDTH;
      _numTk.Left = _numTk.Left + (DEDUCTIBLE_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
      _numTk.CurrentValue = totNonLOU.ToString(System.Globalization.CultureInfo.InvariantCulture);
      _sec.Add(_numTk.Copy());

      //Payment Pending
      _numTk.Width = PENDING_PAYMENTS_COLUMN_WIDTH;
      _numTk.Left = _numTk.Left + (PRIOR_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
      _numTk.CurrentValue = (pendingPay).ToString(System.Globalization.CultureInfo.InvariantCulture);
      _sec.Add(_numTk.Copy());


      //Total Payment (INCLUDING LOU)
      _numTk.Width = TOTAL_PAYMENTS_COLUMN_WIDTH;
      _numTk.Left = _numTk.Left + (PENDING_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
      _numTk.CurrentValue = (totNonLOU + pendingPay).ToString(System.Globalization.CultureInfo.InvariantCulture);
      _sec.Add(_numTk.Copy());

      _numTk.Width = AMOUNTS_AVAILABLE_COLUMN_WIDTH;
      _numTk.Left = _numTk.Left + (TOTAL_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN);
      // Amounts Available for all coverages, taken directly from the worksheet rather than summed
      // from the rows above.
      _numTk.CurrentValue = (wsAmounts.GetRCBEstRem(covIdList)).ToString(System.Globalization.CultureInfo.InvariantCulture);

      _sec.Add(_numTk.Copy());
    }

    #endregion
  }
}
