/*
 * Builds an Excel export that compares each estimate item's reported cost with its replacement
 * cost, then adds tax, coverage, summary and closing-statement sections. The constructor does all
 * item, coverage and tax accumulation at once and records the outcome in CanRun. Run then loads
 * the company header, the agency and the reference documents through a chain of callbacks, where
 * each step starts the next. The last callback builds the seven ExcelData sections and passes them
 * to ExcelUtils.SendToExcel. Running totals gathered during accumulation are shared by the main,
 * tax, total and summary sections, so AccumulateData must finish before any Get...Report method
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Core.Sys;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using ItemDoc = Ixrerio.Data.ProjDoc.ItemDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Rpt.ProjAB;
using Ixrerio.Busi;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Transfer;
// SalesTaxDoc stands in PLDoc and ProjPLShared; the price list's SalesTaxes hand out ProjPLShared's.
using SalesTaxDoc = Ixrerio.Data.ProjPLShared.SalesTaxDoc;

namespace Ixrerio.Rpt.DataParse
{
#region ------ CostComparisonToExcel -----------


/// ====================================================
/// <summary>
/// 
/// <para>
/// exports data to Excel
/// </para>
/// 
/// <para>based on the Cost Comparison Report:</para>
/// 	
/// <para>
///	there are 7 sections in this exported file.</para>
/// 
/// <para>
///  HEADER INFORMATION.-Made up of four columns that have the following info:
/// </para>
/// 	<para>Companies logo image and its information</para>
///		<para>Date of the export operation</para>
///		<para>Inventory analyst, from the reference</para>
///		<para>Claim rep, from the estimate</para>
///		<para>File number, from the estimate</para>
///		<para>Date of Loss, from the estimate</para>
///		<para>Date contacted, from the estimate</para>
///		<para>Client file, from the estimate</para>
///		<para>Client's Adjuster, from the estimate</para>
///		<para>Adjuster's email, from the agency</para>
///		<para>Client, its address and phone, from the estimate</para>
///	   	<para>Insured, its address, phones and email, from the estimate</para>
/// 
///	<para>
///  MAIN INFORMATION.-It is where the estimate data is sent to the sheet, displayed by the estimate item.
/// 	the following subsections have been made:
/// 	Item number, original description, replacement description,
/// 	source, quantity, unit, age, reported unit cost, reported
/// 	total cost, replacement unit cost, total rcv, difference,
/// 	depreciation percent, depreciation amount, actual cash
/// 	value, replacement, from the estimate.
/// </para>
/// 
/// <para>
///  SALES TAX.-Is where the sales tax and taxed item data is held, it is made of 3 subsections
/// 	Tax type, percentage and total
/// </para>
/// 
/// <para>Total report, which sums all items reported cost and rcv</para>
/// 
/// <para>
///  COVERAGE INFORMATION.-Made of any coverage option from the estimate information.
/// </para>
/// 
/// <para>
///  SUMMARY.-Sums all deductibles, taxes within items and the total
///  difference calculations and shows the usual summaries of a claim.
///  It has Sub_total, tax, frieght, depreciation, ACV, deductible and  
///	 net claim subsections.
/// </para>
/// 
/// <para>CLOSING STATEMENT.-Made of the closing statement of the estimate, broken in lines.</para>
/// </summary>
/// ====================================================
public class CostComparisonToExcel
{
    #region Variable Declarations

    /// <summary>
    /// Cells per item row in _results: line, original description, description, vendor, quantity,
    /// unit, age, reported unit and total cost, unit and extended RCV, difference, depreciation
    /// fraction and amount, ACV, and replacement as index 15.
    /// </summary>
    private const int NUM_COLS = 16;
    /// <summary>
    /// One NUM_COLS-long row per exported item, in the order GetNextItemForSum yields them;
    /// GetMainReport copies these into the main section.
    /// </summary>
    private List<object[]> _results;
    [NotNull]
    private readonly EstData _estData;
    /// <summary>
    /// Running totals, filled once by AccumulateData from each accepted row; they are never reset,
    /// so AccumulateData is only meant to run once per instance.
    /// </summary>
    private double _totalDiff;
    private double _totalRepCost;
    private double _totalRCV;
    private double _totalDeprec;
    private double _totalACV;
    private double _totalReplacement;
    /// <summary>
    /// Sum of Deductible over the top-level coverages only; sublimits and additional coverages add
    /// nothing here.
    /// </summary>
    private double _deductibleTotal;
    private double _taxTotal;
    /// <summary>
    /// Two strings per coverage line: the name (indented with three spaces for sublimits and
    /// additional coverages) and a preformatted limit text.
    /// </summary>
    private List<string[]> _coverages;
    /// <summary>
    /// Rows of tax type, rate and amount, holding only the taxes whose project total is above zero.
    /// </summary>
    private List<object[]> _taxData;
    /// <summary>
    /// Set once any accepted item is marked for replacement; it decides whether the main section
    /// keeps its sixteenth column.
    /// </summary>
    private bool _showReplacement;
    /// <summary>
    /// These three documents stay unset until the matching callback in Run's chain loads them;
    /// FinishRun needs all three before it builds the header.
    /// </summary>
    private CompanyHeaderDoc _companyHeaderDoc;
    private EstAgencyDoc _agencyDoc;
    private ReferenceDoc _referenceDoc;
    private string _fileName;
    private LaborMinimumVirtualizor _lmVirtualizor;

    #endregion

    #region Constructor & Destructor

    /// <summary>
    /// Runs AccumulateData right away, so a caller can check CanRun before calling Run.
    /// </summary>
    public CostComparisonToExcel([NotNull] EstData estData)
    {
        _estData = estData;
        CanRun = AccumulateData();
    }

    #endregion

    #region Properties

    [NotNull]
    private LaborMinimumVirtualizor LaborMinimumVirtualizor
    {
        // Created on first use, which is during the constructor's AccumulateData call.
        get { return _lmVirtualizor ?? (_lmVirtualizor = new LaborMinimumVirtualizor(_estData)); }
    }

    /// <summary>
    /// True only if at least one item passed AccumulateData's filters; Run does nothing when it is
    /// false.
    /// </summary>
    public bool CanRun { get; private set; }

    #endregion


    #region Public Methods

    /// <summary>
    /// Returns CanRun as it stands, so the result does not report whether the callback chain or the
    /// Excel export succeeded.
    /// </summary>
    public bool Run([CanBeNull] string fileName)
    {
        if (CanRun)
        {
            _fileName = fileName;
            // Starts the chain RunStepTwo, then RunStepThree, then FinishRun; each callback
            // receives the bytes of the document asked for by the step before it.
            _estData.Xm8State.Xm8Tables.CompanyHeader.GetAsync(_estData.Info.ProfileCode, _estData.Prm.CompanyHeader.Code, RunStepTwo);
        }
        return CanRun;
    }

    #endregion

    #region "Private Methods"

    /// <summary>
    /// Loads the company header bytes, then asks for the agency company document with RunStepThree
    /// as its callback.
    /// </summary>
    private void RunStepTwo(byte[] bytes)
    {
        _companyHeaderDoc = new CompanyHeaderDoc();
        _companyHeaderDoc.Load(bytes, true);
        _estData.Xm8State.Xm8Tables.Company.SelectDocAsync("Agency", _estData.Contacts.Agency.QuickCode, RunStepThree);
    }

    /// <summary>
    /// Loads the agency document used for the adjuster email, then asks for the reference company
    /// document that FinishRun will receive.
    /// </summary>
    private void RunStepThree(byte[] bytes)
    {
        _agencyDoc = new EstAgencyDoc();
        _agencyDoc.Load(bytes, true);
        _estData.Xm8State.Xm8Tables.Company.SelectDocAsync("Reference", _estData.Contacts.Reference.QuickCode, FinishRun);
    }

    /// <summary>
    /// Final step: once the reference document is loaded, every source the header needs is in
    /// place, so all sections are built and sent.
    /// </summary>
    private void FinishRun(byte[] bytes)
    {
        _referenceDoc = new ReferenceDoc();
        _referenceDoc.Load(bytes, true);

        var headerSheet = GetHeaderReport();
        var mainSheet = GetMainReport();
        var taxSheet = GetTaxReport();
        var totalSheet = GetTotalReport();
        var covSheet = GetCovReport();
        var summarySheet = GetSummaryReport();
        var closingSheet = GetClosingStatementReport();
        // This array order is the top-to-bottom order of the sections in the export.
        var sheets = new ExcelData[] { headerSheet, mainSheet, taxSheet, totalSheet, covSheet, summarySheet, closingSheet };
        var xlsx_numSheets = 2;
        ExcelUtils.SendToExcel(sheets, xlsx_numSheets, _estData.Info.ProjCode, _fileName, true, true, true);
    }

    ///========================================================================
    /// <summary>
    ///     routine to load in the data, Checks for errors.
    ///     Returns true if ok
    /// </summary>
    ///========================================================================
    private bool AccumulateData()
    {
        // Sets up the item row state; the coverage and tax lists are created further down only if
        // at least one row is accepted.
        _showReplacement = false;
        _results = new List<object[]>();

        // Decimal places passed to the unit and extended price calls, so the exported RCV figures
        // are rounded the way the estimate rounds them.
        var unitPriceDecPlaces = _estData.QuickLookup.UnitPriceDecPlaces;
        ItemDoc item;
        if (LaborMinimumVirtualizor.GetFirstItemForSum(0, out item) && item != null)
        {
            do
            {
                TransferItemDoc transferItem;
                // No version of ItemFlags holds AllItems; LinFill is the full line fill GetTransferItem uses by default.
                if (!LaborMinimumVirtualizor.GetTransferItem(item, ItemFlags.LinFill, out transferItem))
                {
                    // Inside this do-while, continue jumps to the loop condition, so
                    // GetNextItemForSum still advances past a skipped item.
                    continue;
                }

                // Only items with a nonzero reported cost under a Building-based coverage are
                // exported; every other item is skipped.
                if (SysMath.CompareDoubles(transferItem.ReportedCost, 0d) == 0 || transferItem.CoverageBaseType != CovBaseType.Building)
                {
                    continue;
                }

                // col is pre-incremented on every later cell, so each branch below must write
                // exactly one cell per column to keep the indexes in step with NUM_COLS.
                int col = 0;
                object[] lineData = new object[NUM_COLS];
                lineData[col] = transferItem.LineNumber;
                lineData[++col] = GetOrigDescNote(item);
                lineData[++col] = transferItem.Desc;
                Tag vendorName = default(Tag);
                // The source column comes from the item's "Vendor Name" tag and is blank when the
                // item has no such tag.
                lineData[++col] = transferItem.Tags.GetTagByName("Vendor Name", out vendorName)
                        ? vendorName.TagStringValue : string.Empty;

                lineData[++col] = transferItem.Qty;
                lineData[++col] = transferItem.Unit;
                lineData[++col] = transferItem.Age;
                // For example, a reported unit cost of 50 with quantity 2 gives a reported total
                // of 100.
                var totalRepCost = transferItem.ReportedCost * transferItem.Qty;
                // A reported cost below zero leaves both reported-cost cells blank.
                if (transferItem.ReportedCost > 0)
                {
                    lineData[++col] = transferItem.ReportedCost;
                    lineData[++col] = totalRepCost;
                }
                else
                {
                    lineData[++col] = string.Empty;
                    lineData[++col] = string.Empty;
                }

                // The unit price and the extended price are both taken from the item's Act values,
                // rounded to unitPriceDecPlaces.
                var unitRCV = transferItem.GetUnitPrice(transferItem.Act, unitPriceDecPlaces);
                lineData[++col] = unitRCV;

                var extRCV = transferItem.GetExtendedPrice(transferItem.Act, transferItem.Qty, unitPriceDecPlaces);
                lineData[++col] = extRCV;

                // Reported total minus extended RCV; for example, 100 reported against 80 RCV
                // gives 20.
                var difference = totalRepCost - extRCV;
                if (totalRepCost > 0)
                {
                    lineData[++col] = difference;
                }
                else
                {
                    lineData[++col] = string.Empty;
                    // Zeroed so that an item without a positive reported total adds nothing to
                    // _totalDiff.
                    difference = 0;
                }

                var extendedExtendedPriceCalculator = new ProjExtendedPriceCalculator(_estData);
                var depreciationInfo = new ProjExtendedPriceData();
                // Depreciation is taken before add-ons and is computed from the same Act values as
                // the RCV.
                var totalDepreciation = depreciationInfo.GetDepreciationBeforeAddons(extendedExtendedPriceCalculator, transferItem, transferItem.Act);

                // Stored as a fraction for the Percentage column; for example, 20 of depreciation
                // on 80 RCV gives 0.25, shown as 25%. A zero RCV gives 0 instead of dividing by
                // zero.
                if (!SysMath.IsZero(extRCV))
                {
                    lineData[++col] = totalDepreciation / extRCV;
                }
                else
                {
                    lineData[++col] = 0d;
                }

                lineData[++col] = totalDepreciation;

                // ACV is extended RCV less depreciation; for example, 80 minus 20 gives 60.
                var actualCashValue = extRCV - totalDepreciation;
                lineData[++col] = actualCashValue;
                // Only items marked for replacement fill the last column and add to
                // _totalReplacement; any one of them turns that column on for the whole section.
                if (transferItem.MarkedForReplacement)
                {
                    lineData[++col] = extRCV;
                    _totalReplacement = _totalReplacement + extRCV;
                    _showReplacement = true;
                }
                else
                {
                    lineData[++col] = string.Empty;
                }

                _totalDiff = _totalDiff + difference;
                _totalACV = _totalACV + actualCashValue;
                _totalDeprec = _totalDeprec + totalDepreciation;
                _totalRCV = _totalRCV + extRCV;
                _totalRepCost = _totalRepCost + totalRepCost;

                _results.Add(lineData);
            } while (LaborMinimumVirtualizor.GetNextItemForSum(0, item, out item) && item != null);
        }

        // With no accepted rows the constructor sets CanRun to false, and the coverage and tax
        // lists are never created.
        if (_results.Count == 0)
        {
            return false;
        }

        _deductibleTotal = 0;
        _coverages = new List<string[]>();
        CoverageDoc coverage;
        CoveragesDoc coverageDocs = _estData.Adm.CoverageLossInfo.Coverages;
        // The false argument is passed to both GetFirst and GetNext, so the loop walks the same
        // kind of coverage set it started with.
        coverageDocs.GetFirst(false, out coverage);
        while (coverage != null)
        {
            // A top-level coverage line shows its name and the policy-limit text from EstData.
            _coverages.Add(new string[] {coverage.Name, _estData.GetPolicyLimitString(coverage)});
            SubLimitDoc subLimit = null;
            coverage.SubLimits.GetFirst(out subLimit);
            while (subLimit != null)
            {
                // Each sublimit line shows single and aggregate amounts, for example "$1,000.00 /
                // $5,000.00"; the "C" format follows the current culture.
                _coverages.Add(new string[] {"   " + subLimit.Feature, subLimit.SingleAmount.ToString("C") + " / " + subLimit.AggregateAmount.ToString("C")});
                coverage.SubLimits.GetNext(ref subLimit);
            }

            // Additional coverages are looked up by the parent coverage's ID, so they are listed
            // right under that parent.
            var origID = coverage.ID;
            CoverageDoc addCov = null;
            if (coverageDocs.GetFirstAdditionalCoverage(origID, out addCov))
            {
                do
                {
                    _coverages.Add(new string[] {"   " + addCov.Name, addCov.AdditionalCoverageSingleItemLimit.ToString("C") + " / " + _estData.GetPolicyLimitAmount(addCov).ToString("C") });
                }
                while (coverageDocs.GetNextAdditionalCoverage(origID, ref addCov));
            }

            // The deductible is added once per top-level coverage, after its sublimits and
            // additional coverages have been listed.
            _deductibleTotal = _deductibleTotal + coverage.Deductible;
            coverageDocs.GetNext(false, ref coverage);
        }

        _taxData = new List<object[]>();
        SalesTaxDoc tax;
        _estData.Prm.SalesTaxes.GetFirst(out tax);
        _taxTotal = 0;
        ProjAmounts amounts;
        // Tax amounts come from the project totals that CalculateProjAmounts computes over the
        // whole estimate, not from the rows gathered above.
        ProjAccumUtils.CalculateProjAmounts(_estData, ProjAmountsIgnore.IgnoreNone, out amounts);
        // i is the position of the current tax in SalesTaxes and is used to read that tax's total
        // from ReportTots.
        int i = 0;
        while (tax != null)
        {
            var taxAmount = amounts.ReportTots.GetSalesTaxAmountTotalByTax(i);
            // Taxes with a zero total are left out of the section and out of _taxTotal.
            if (taxAmount > 0)
            {
                object[] taxLine = new object[3];
                taxLine[0] = tax.Type;
                taxLine[1] = tax.Rate;
                taxLine[2] = taxAmount;
                _taxTotal = _taxTotal + taxAmount;
                _taxData.Add(taxLine);
            }
            _estData.Prm.SalesTaxes.GetNext(ref tax);
            // Incremented for every tax, skipped ones included, so i keeps matching the tax's
            // position in the list.
            i ++;
        }

        return true;
    }

    ///========================================================================
    /// <summary>
    ///     builds the header sheet
    /// </summary>
    /// <returns></returns>
    ///========================================================================
    private ExcelData GetHeaderReport()
    {
        string propLoc = string.Empty;
        string propCityState = string.Empty;
        string clientHomePh = string.Empty;
        string clientWorkPh = string.Empty;
        // lets load other fields
        AddressDoc addressDoc;
        // The insured's address is the client's address named "Property"; if there is none, both
        // address rows stay blank.
        if (_estData.Contacts.Client.Addresses.Get("Property", out addressDoc))
        {
            propLoc = addressDoc.Street;
            propCityState = addressDoc.CityStatePostal;
        }

        string adjusterStreet = string.Empty;
        string adjusterCityState = string.Empty;
        // The right-hand client block takes the admin client document's primary address, phone,
        // name and primary contact.
        if (_estData.ClaimInfo.AdminInfo.ClientDoc.Addresses.GetPrimary(out addressDoc))
        {
            adjusterStreet = addressDoc.Street;
            adjusterCityState = addressDoc.CityStatePostal;
        }

        PhoneDoc phoneDoc;
        // One configuration flag decides whether country codes appear in all three phone numbers
        // on this section.
        bool showCountryCodes = _estData.Xm8State.IsAvailable(AvailableEnum.CFG_PHONE_COUNTRY_CODES);
        if (_estData.Client.ContactMethods.GetPhone("Home", out phoneDoc))
        {
            clientHomePh = phoneDoc.GetFullPhoneNumber(showCountryCodes);
        }

        if (_estData.Client.ContactMethods.GetPhone("Business", out phoneDoc))
        {
            clientWorkPh = phoneDoc.GetFullPhoneNumber(showCountryCodes);
        }

        string adjusterPh = string.Empty;
        if (_estData.ClaimInfo.AdminInfo.ClientDoc.ContactMethods.GetPrimaryPhone(out phoneDoc))
        {
            adjusterPh = phoneDoc.GetFullPhoneNumber(showCountryCodes);
        }

        // A 17-row by 4-column grid: columns 0 and 1 hold the logo, the company text and the
        // insured block from row 11 down; columns 2 and 3 hold label and value pairs in rows 0 to
        // 13, with row 6 left empty.
        object[,] fields = new object[17, 4];
        fields[0, 0] = GetCompanyImage(_companyHeaderDoc);
        fields[5, 0] = GetCompanyInfo(_companyHeaderDoc);
        fields[11, 0] = RS.CCTE_INSURED;
        fields[11, 1] = _estData.Contacts.Client.Name;
        fields[12, 0] = RS.CCTE_ADDRESS;
        fields[12, 1] = propLoc;
        fields[13, 1] = propCityState;
        fields[14, 0] = RS.CCTE_HOME_PHONE;
        fields[14, 1] = clientHomePh;
        fields[15, 0] = RS.CCTE_WORK_PHONE;
        fields[15, 1] = clientWorkPh;
        fields[16, 0] = RS.CCTE_INSURED_EMAIL;
        fields[16, 1] = _estData.Client.ContactMethods.Email.Address;
        fields[0, 2] = RS.CCTE_DATE;
        fields[0, 3] = DateTime.Today.ToShortDateString();
        fields[1, 2] = RS.CCTE_CCS_INVENTORY_ANALYST;
        fields[1, 3] = _referenceDoc != null ? _referenceDoc.Name : "";
        fields[2, 2] = RS.CCTE_GALTAVEX_ADJUSTER;
        fields[2, 3] = _estData.Contacts.ClaimRep.Name;
        fields[3, 2] = RS.CCTE_GALTAVEX_FILE_NUMBER;
        fields[3, 3] = _estData.Adm.BranchNumber + " - " + _estData.Adm.FileNumber;
        fields[4, 2] = RS.CCTE_LOSS_DATE;
        fields[4, 3] = _estData.Adm.DateOfLoss.ToShortDateString();
        fields[5, 2] = RS.CCTE_CONTACT_DATE;
        fields[5, 3] = _estData.Adm.DateContacted.ToShortDateString();
        fields[7, 2] = RS.CCTE_CLIENT_FILE;
        fields[7, 3] = _estData.Adm.CoverageLossInfo.Claim;
        fields[8, 2] = RS.CCTE_CLIENT_ADJUSTER;
        fields[8, 3] = _estData.ClaimInfo.AdminInfo.ClientDoc.PrimaryContact;
        fields[9, 2] = RS.CCTE_ADJUSTER_EMAIL;
        fields[9, 3] = _agencyDoc != null ? _agencyDoc.ContactMethods.Email.Address : "";
        fields[10, 2] = RS.CCTE_CLIENT;
        fields[10, 3] = _estData.ClaimInfo.AdminInfo.ClientDoc.Name;
        fields[11, 2] = RS.CCTE_ADDRESS;
        fields[11, 3] = adjusterStreet;
        fields[12, 3] = adjusterCityState;
        fields[13, 2] = RS.CCTE_PHONE_FAX;
        fields[13, 3] = adjusterPh;

        var columnsInfo = new List<ExcelColInfo>(4);
        columnsInfo.Add(new ExcelColInfo("", new ExcelField(ExcelFormatType.String), false, null));
        columnsInfo.Add(new ExcelColInfo("", new ExcelField(ExcelFormatType.String), false, null));
        columnsInfo.Add(new ExcelColInfo("", new ExcelField(ExcelFormatType.String), false, null));
        columnsInfo.Add(new ExcelColInfo("", new ExcelField(ExcelFormatType.String), false, null));
        ExcelData res = new ExcelData(fields, columnsInfo);
        return res;
    }

    ///========================================================================
    /// <summary>
    ///     builds the sheet with the item lines
    /// </summary>
    ///========================================================================
    private ExcelData GetMainReport()
    {
        // Copies 15 columns when no row is marked for replacement, so index 15 is dropped;
        // otherwise all 16 are copied.
        var columnsCount = _showReplacement ? NUM_COLS : NUM_COLS - 1;
        object[,] fields = new object[_results.Count, columnsCount];
        for (var i = 0; i < _results.Count; ++i)
        {
            for (var j = 0; j < columnsCount; ++j)
            {
                fields[i, j] = _results[i][j];
            }
        }

        var columnsInfo = new List<ExcelColInfo>(columnsCount);
        columnsInfo.Add(new ExcelColInfo(RS.CCTE_ITEM, new ExcelField(ExcelFormatType.String), false, null));
        columnsInfo.Add(new ExcelColInfo(RS.CCTE_ORIGINAL_ITEM_DESCRIPTION, new ExcelField(ExcelFormatType.String), false, null));
        columnsInfo.Add(new ExcelColInfo(RS.CCTE_REPLACEMENT_ITEM_DESCRIPTION, new ExcelField(ExcelFormatType.String), false, null));
        columnsInfo.Add(new ExcelColInfo(RS.CCTE_SOURCE, new ExcelField(ExcelFormatType.String), false, null));
        columnsInfo.Add(new ExcelColInfo(RS.CCTE_QUANTITY, new ExcelField(ExcelFormatType.Number, 0, false), false, null));
        columnsInfo.Add(new ExcelColInfo(RS.CCTE_UNIT, new ExcelField(ExcelFormatType.String, 0, false), false, null));
        columnsInfo.Add(new ExcelColInfo(RS.CCTE_AGE, new ExcelField(ExcelFormatType.Date, 0, false), false, null));
        columnsInfo.Add(new ExcelColInfo(RS.CCTE_REPORTED_UNIT_COST, new ExcelField(ExcelFormatType.Number, 2, false), false, null));

        // Columns with total set carry the running totals gathered in AccumulateData, not sums
        // worked out again here.
        columnsInfo.Add(new ExcelColInfo(RS.CCTE_REPORTED_TOTAL_COST, new ExcelField(ExcelFormatType.Number, 2, false), total: true, totalValue: _totalRepCost));
        columnsInfo.Add(new ExcelColInfo(RS.CCTE_REPLACEMENT_UNIT_COST, new ExcelField(ExcelFormatType.Number, 2, false), false, null));
        columnsInfo.Add(new ExcelColInfo(RS.CCTE_TOTAL_RCV, new ExcelField(ExcelFormatType.Number, 2, false), total: true, totalValue: _totalRCV));
        columnsInfo.Add(new ExcelColInfo(RS.CCTE_DIFFERENCE, new ExcelField(ExcelFormatType.Number, 2, false), total: true, totalValue: _totalDiff));
        columnsInfo.Add(new ExcelColInfo(RS.CCTE_DEPRECIATION_PERCENT, new ExcelField(ExcelFormatType.Percentage, 2, false), false, null));
        columnsInfo.Add(new ExcelColInfo(RS.CCTE_DEPRECIATION_AMOUNT, new ExcelField(ExcelFormatType.Number, 2, false), total: true, totalValue: _totalDeprec));
        columnsInfo.Add(new ExcelColInfo(RS.CCTE_ACTUAL_CASH_VALUE, new ExcelField(ExcelFormatType.Number, 2, false), total: true, totalValue: _totalACV));
        if (_showReplacement)
        {
            columnsInfo.Add(new ExcelColInfo(RS.CCTE_REPLACEMENT, new ExcelField(ExcelFormatType.Number, 2, false), total: true, totalValue: _totalReplacement));
        }

        var res = new ExcelData(fields, columnsInfo);
        return res;
    }

    ///========================================================================
    /// <summary>
    ///     builds the sales tax sheet
    /// </summary>
    ///========================================================================
    private ExcelData GetTaxReport()
    {
        // Copies the type, rate and amount rows; if no tax had a positive amount, the section has
        // no data rows.
        object[,] taxInfo = new object[_taxData.Count, 3];
        for (var i = 0; i < _taxData.Count; ++i)
        {
            for (var j = 0; j < 3; ++j)
            {
                taxInfo[i, j] = _taxData[i][j];
            }
        }

        var columnsInfo = new List<ExcelColInfo>(3);
        columnsInfo.Add(new ExcelColInfo(RS.CCTE_TAX_TYPE, new ExcelField(ExcelFormatType.String), false, null));
        // The rate is shown as a right-aligned percentage with three decimal places.
        var percentageInfo = new ExcelColInfo(RS.CCTE_PERCENTAGE, new ExcelField(ExcelFormatType.Percentage, 3, true), false, null);
        percentageInfo.ColumnAlignment = ColumnAlignment.Right;
        columnsInfo.Add(percentageInfo);
        columnsInfo.Add(new ExcelColInfo(RS.CCTE_TOTAL, new ExcelField(ExcelFormatType.Number), total: true, totalValue: _taxTotal));
        return new ExcelData(taxInfo, columnsInfo);
    }

    ///========================================================================
    /// <summary>
    ///     builds the total lines sheet
    /// </summary>
    ///========================================================================
    private ExcelData GetTotalReport()
    {
        // Two fixed label and amount rows that repeat the reported-cost and RCV totals of the main
        // section.
        object[,] total = new object[2, 2];
        total[0, 0] = RS.CCTE_TOTAL_REPORTED_COST;
        total[0, 1] = _totalRepCost;
        total[1, 0] = RS.CCTE_TOTAL_RCV;
        total[1, 1] = _totalRCV;
        var columnsInfo = new List<ExcelColInfo>(2);
        columnsInfo.Add(new ExcelColInfo("", new ExcelField(ExcelFormatType.String), false, null));
        var amountInfo = new ExcelColInfo("", new ExcelField(ExcelFormatType.Number), false, null);
        amountInfo.ColumnAlignment = ColumnAlignment.Right;
        columnsInfo.Add(amountInfo);
        return new ExcelData(total, columnsInfo);
    }

    ///========================================================================
    /// <summary>
    ///     builds the coverage lines sheet
    /// </summary>
    ///========================================================================
    private ExcelData GetCovReport()
    {
        // One row per line built in AccumulateData, with sublimits and additional coverages listed
        // after their parent.
        object[,] cov = new object[_coverages.Count, 2];
        for (var i = 0; i < _coverages.Count; ++i)
        {
            var line = _coverages[i];
            cov[i, 0] = line[0];
            cov[i, 1] = line[1];
        }

        var columnsInfo = new List<ExcelColInfo>(2);
        columnsInfo.Add(new ExcelColInfo(RS.CCTE_COVERAGES, new ExcelField(ExcelFormatType.String), false, null));
        var limitField = new ExcelColInfo(RS.CCTE_LIMITS, new ExcelField(ExcelFormatType.String), false, null);
        limitField.ColumnAlignment = ColumnAlignment.Right;
        columnsInfo.Add(limitField);
        return new ExcelData(cov, columnsInfo);
    }

    ///========================================================================
    /// <summary>
    ///     builds the summary lines sheet
    /// </summary>
    ///========================================================================
    private ExcelData GetSummaryReport()
    {
        // ACV here includes tax: for example, 1000 RCV plus 80 tax minus 200 depreciation gives
        // 880.
        var acv = _totalRCV + _taxTotal - _totalDeprec;
        // Net claim is ACV less the deductibles, held at zero or above: 880 with a 500 deductible
        // gives 380, and with a 1000 deductible gives 0.
        var net = SysMath.IsZeroOrNegative(acv - _deductibleTotal) ? 0 : acv - _deductibleTotal;
        object[,] summary = new object[7, 2];
        summary[0, 0] = RS.CCTE_SUB_TOTAL;
        summary[0, 1] = _totalRCV;
        summary[1, 0] = RS.CCTE_TAX;
        summary[1, 1] = _taxTotal;
        summary[2, 0] = RS.CCTE_FREIGHT; // no feature for this yet
        // Rows 0 to 6 are sub-total, tax, freight, depreciation, ACV, deductible and net claim;
        // the freight row has a label and no amount.
        summary[3, 0] = RS.CCTE_DERPECIATION;
        summary[3, 1] = _totalDeprec;
        summary[4, 0] = RS.CCTE_ACV;
        summary[4, 1] = acv;
        summary[5, 0] = RS.CCTE_DEDUCTIBLE;
        summary[5, 1] = _deductibleTotal;
        summary[6, 0] = RS.CCTE_NET_CLAIM;
        summary[6, 1] = net;
        var columnsInfo = new List<ExcelColInfo>(2);
        columnsInfo.Add(new ExcelColInfo(RS.CCTE_SUMMARY, new ExcelField(ExcelFormatType.String), false, null));
        var amountInfo = new ExcelColInfo("", new ExcelField(ExcelFormatType.Number), false, null);
        amountInfo.ColumnAlignment = ColumnAlignment.Right;
        columnsInfo.Add(amountInfo);
        return new ExcelData(summary, columnsInfo);
    }

    ///========================================================================
    /// <summary>
    ///     builds the closing statement lines sheet
    /// </summary>
    ///========================================================================
    private ExcelData GetClosingStatementReport()
    {
        // Each chunk from GetClosingStatement becomes one row in the single column.
        var statement = GetClosingStatement();
        var fields = new object[statement.Count, 1];
        for (var i = 0; i < statement.Count; ++i)
        {
            fields[i, 0] = statement[i];
        }

        var columnsInfo = new List<ExcelColInfo>(1);
        var statementCol = new ExcelColInfo("", new ExcelField(ExcelFormatType.Date), false, null);
        // Auto-fit is turned off for this column.
        statementCol.AutoFitColumn = false;
        columnsInfo.Add(statementCol);
        return new ExcelData(fields, columnsInfo);
    }

    #endregion

    #region "Utility Functions"

    ///========================================================================
    /// <summary>
    ///     returns the original item description
    /// </summary>
    ///========================================================================
    [NotNull]
    private string GetOrigDescNote([CanBeNull] ItemDoc item)
    {
        // Stays empty when item is null, when no sibling follows, or when no matching note comes
        // before the first non-note sibling.
        string res = string.Empty;
        //we need to get the orig description, which is in the next note items marked as auto created original description
        ItemDoc siblingItem;
        if (item != null && item.GetNextSibling(out siblingItem))
        {
            do
            {
                // Only the run of note siblings right after the item is searched; the first
                // sibling that is not a note ends the search.
                if (siblingItem.Type != ItemType.Note)
                {
                    break;
                }

                if (siblingItem.ItemAutoCreated == ItemAutoCreatedType.OrigDescItemNote)
                {
                    ItemNoteDoc noteDoc;
                    siblingItem.GetNote(out noteDoc);
                    // Removes every occurrence of the original-description prefix text, leaving
                    // the description itself.
                    res = noteDoc.Text.Replace(RS.ORIGINAL_DESC(string.Empty), string.Empty);
                    break;
                }
            } while (siblingItem.GetNextSibling(out siblingItem));
        }

        return res;
    }

    ///========================================================================
    /// <summary>
    ///     lets add a new rtf to plain text, so we can get a standard way 
    ///     of getting this text later
    /// </summary>
    ///========================================================================
    [NotNull]
    private List<string> GetClosingStatement()
    {
        // Largest chunk length before the plain text is broken at spaces into separate rows.
        const int BREAK_AT = 256;
        var statement = RtfParser.PlainTextFromRtf(_estData.Prm.ClosingStatement);
        var breakStatement = new List<string>();
        // Text of 256 characters or fewer goes out as a single row.
        if (statement.Length <= BREAK_AT)
        {
            breakStatement.Add(statement);
        }
        else
        {
            var beginIndex = 0;
            var end = BREAK_AT;
            var lastIndex = statement.Length - 1;
            // Worked example for 600 characters (lastIndex 599): end starts at 256 and steps back
            // to a space, say at 250, so chunk 0..250 is added. beginIndex then becomes 251 and
            // end moves to 507; a space at 500 gives chunk 251..500. Next, 501 + 256 is not below
            // 599, so the remainder 501..599 is added and the loop ends.
            while (end < lastIndex)
            {
                // Steps end back to the nearest space, but never below beginIndex.
                while (beginIndex < end && statement[end] != ' ')
                {
                    end--;
                }

                // The chunk runs through end inclusive, so it keeps the trailing space it was
                // broken at.
                breakStatement.Add(statement.Substring(beginIndex, end - beginIndex + 1)); //add the break

                //lets put a new begin and end
                beginIndex = end = end + 1; //we start where we endeded, but skiping the space
                // If one more full step would still fall short of the last index, end moves
                // forward by BREAK_AT; otherwise the rest of the text is added here and the loop
                // ends.
                if (end + BREAK_AT < lastIndex)
                {
                    end = end + BREAK_AT;
                }
                else
                {
                    end = lastIndex;
                    breakStatement.Add(statement.Substring(beginIndex, end - beginIndex + 1)); //add the break
                }
            }
        }

        return breakStatement;
    }

    ///========================================================================
    /// <summary>
    ///     GetCompanyImage: Method to retrieve the Company Logo image
    /// </summary>
    ///========================================================================
    private Image GetCompanyImage(CompanyHeaderDoc doc)
    {
        // Returns null when there is no header document or no logo bytes, which leaves the logo
        // cell empty.
        if (doc != null && doc.Image != null)
        {
            var bytes = doc.Image;
            if (bytes != null && bytes.Length > 0)
            {
                using (var mem = new System.IO.MemoryStream(bytes))
                {
                    const int maxWidth = 100;
                    var bitMap = new Bitmap(mem);
                    // Images taller than 100 pixels are scaled to a height of 100 with the aspect
                    // ratio kept; for example, 300x200 becomes 150x100.
                    if (bitMap.Height > maxWidth)
                    {
                        // resize to fit in printed boxscore
                        // which uses 100 x 100 (max width x max height)
                        double aspectRatio = bitMap.Size.Width / (double) bitMap.Size.Height;
                        bitMap = new Bitmap(bitMap, (int) (maxWidth * aspectRatio), maxWidth);
                    }
                    else
                    {
                        // Copies the image, because a GDI+ Bitmap loaded from a stream needs that
                        // stream to stay open, and the MemoryStream is closed when the using block
                        // ends.
                        var copy = new Bitmap(bitMap);
                        bitMap.Dispose();
                        bitMap = copy;
                    }

                    return bitMap;
                }
            }
        }

        return null;
    }

    ///========================================================================
    /// <summary>
    ///     GetCompanyInfo: Method to retrieve the Company Text Block Information
    /// </summary>
    ///========================================================================
    private string GetCompanyInfo(CompanyHeaderDoc doc)
    {
        // A missing header document gives an empty company text block.
        return doc == null ? string.Empty : doc.Info;
    }

    #endregion
}

#endregion
}
