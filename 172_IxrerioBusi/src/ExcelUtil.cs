/*
 * Flattens an estimate into a DataTable and sends it to Excel. The public entry point builds the
 * table with one row per exported line item: fixed columns plus note and tag columns added as they
 * are met. Each item is filled into a fresh TransferItemDoc and priced with the
 * ProjExtendedPriceData/Calculator pair held by the instance. If the Excel.Application registry
 * key is present, SendToExcel drives Excel through COM interop. Otherwise ToExcelWorksheetDoc
 * converts the table into a worksheet document that is written to a file the user picks.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using Core.Data;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Core.Data.Estimation;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Core.Busi;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;
using ItemType = Ixrerio.Data.ProjDoc.ItemType;

namespace Ixrerio.Busi
{
  public class ExcelUtil
  {
    /// <summary>
    /// Static entry point: a throwaway instance owns the estimate and the price helpers for one
    /// build, so nothing per-build is kept between calls.
    /// </summary>
    public static DataTable BuildStandardDataTableForExcel( [NotNull] EstData data ) {
      var builder = new ExcelUtil( data );
      return builder.BuildStandardDataTableForExcel();
    }

    private ExcelUtil( [NotNull] EstData data ) {
      _ed = data;
      _extData = new ProjExtendedPriceData();
      _extCalc = new ProjExtendedPriceCalculator( _ed );
    }

    /// <summary>
    /// Walks every group ID returned for a null argument in the order given, so rows appear
    /// grouped, in that order.
    /// </summary>
    private DataTable BuildStandardDataTableForExcel() {
      var groups = _ed.GetGroupIDs( null );
      var table = CreateDataTableWithColumnHeaders();
      foreach ( int id in groups ) {
        AddGroupToDataTable( id, table );
      }
      return table;
    }

    /// <summary>
    /// Fills the static column names from resource strings. It runs on every table build, so the
    /// names follow the current resource culture. Until the first build, every one of these fields
    /// is null, and ToExcelWorksheetDoc and SendToExcel compare captions against them.
    /// </summary>
    private static void AssignColumnHeaders() {
      Col_GroupCode = RS.DATA_TRANS_GROUP_CODE;
      Col_GroupDesc = Core.Data.Res.RS.GROUP_DESCRIPTION;
      Col_Cat = RS.IXRERIO_CAT;
      Col_Sel = RS.IXRERIO_SEL;
      Col_Desc = RS.PL_COMP_MERGE_DESC;
      Col_Qty = RS.QTY1;
      Col_Age = RS.AGE;
      Col_Use = RS.USE;
      Col_ItemAmount = RS.ITEM_AMOUNT;
      Col_SalesTax = RS.SALES_TAX;
      Col_ReportedCost = RS.REPORTED_COST;
      Col_UnitCost = RS.UNIT_COST;
      Col_RCV = RS.RCV;
      Col_Life = RS.LIFE;
      Col_DeprRecoverable = RS.DEPRECIATE_RECOVERABLE;
      Col_DeprType = RS.DEPRECIATION_TYPE1;
      Col_DeprAmount = RS.CCTE_DEPRECIATION_AMOUNT;
      Col_ACV = RS.ACV;
      Col_Coverage = Jalterel.Core.ResourceStrings.Data.RS.COVERAGE;
      Col_Tax = RS.TAX;
      Col_Replace = RS.REPLACE;
      Col_Owner = RS.OWNER;
    }

    internal const string Col_Excluded = "Excluded";

    internal static string Col_GroupCode;
    internal static string Col_GroupDesc;
    internal static string Col_Cat;
    internal static string Col_Sel;
    internal static string Col_Desc;
    internal static string Col_Qty;
    internal static string Col_Age;
    internal static string Col_Use;
    internal static string Col_ItemAmount;
    internal static string Col_SalesTax;
    internal static string Col_ReportedCost;
    internal static string Col_UnitCost;
    internal static string Col_RCV;
    internal static string Col_Life;
    internal static string Col_DeprRecoverable;
    internal static string Col_DeprType;
    internal static string Col_DeprAmount;
    internal static string Col_ACV;
    internal static string Col_Coverage;
    internal static string Col_Tax;
    internal static string Col_Replace;
    internal static string Col_Owner;

    internal const string Col_LineNumber = "#";

    /// <summary>
    /// The column order here is the order of the sheet. Column 0 is always Col_Excluded; both
    /// export paths skip it and use it only to style rows. Note and tag columns are appended later,
    /// after Col_Owner.
    /// </summary>
    private static DataTable CreateDataTableWithColumnHeaders() {
      AssignColumnHeaders();
      var result = new DataTable();
      result.Columns.Add( Col_Excluded, typeof ( Boolean ) );
      result.Columns[Col_Excluded].DefaultValue = false;
      result.Columns.Add( Col_LineNumber, typeof( int ) );
      result.Columns.Add( Col_GroupCode, typeof( String ) );
      result.Columns.Add( Col_GroupDesc, typeof( String ) );
      result.Columns.Add( Col_Desc, typeof( String ) );
      result.Columns.Add( Col_Age, typeof( Double ) );
      result.Columns.Add( Col_Use, typeof( String ) );
      result.Columns.Add( Col_Qty, typeof( Double ) );
      result.Columns.Add( Col_ItemAmount, typeof( Double ) );
      result.Columns.Add( Col_ReportedCost, typeof( Double ) );
      result.Columns.Add( Col_UnitCost, typeof( Double ) );
      result.Columns.Add( Col_Coverage, typeof( String ) );
      result.Columns.Add( Col_SalesTax, typeof( Double ) );
      result.Columns.Add( Col_RCV, typeof ( String ) );
      result.Columns.Add( Col_Life, typeof( Double ) );
      result.Columns.Add( Col_DeprType, typeof( String ) );
      result.Columns.Add( Col_DeprAmount, typeof( Double ) );
      result.Columns.Add( Col_DeprRecoverable, typeof( String ) );
      result.Columns.Add( Col_ACV, typeof( Double ) );
      result.Columns.Add( Col_Tax, typeof( String ) );
      result.Columns.Add( Col_Replace, typeof( String ) );
      result.Columns.Add( Col_Cat, typeof( String ) );
      result.Columns.Add( Col_Sel, typeof( String ) );
      result.Columns.Add( Col_Owner, typeof( String ) );
      return result;
    }

    /// <summary>
    /// Groups that cannot be fetched, or that have no first item, add nothing. Otherwise every
    /// sibling item is visited through GetFirst/GetNextSibling.
    /// </summary>
    private void AddGroupToDataTable( int group, [NotNull] DataTable table ) {
      GroupingDoc forGroup;
      if (_ed.Get( group, out forGroup )) {
        var code = forGroup.Code;
        var desc = forGroup.Desc;
        ItemDoc item;
        if( !forGroup.Items.GetFirst( out item )) {
          return;
        }

        do {
          // A new TransferItemDoc per item keeps one item's values from carrying over to the next.
          // ShouldAddItemToExcel fills it, so that call must come before FillRowFromTrItem.
          var trItem = TransferItemDoc.Create();
          if( ShouldAddItemToExcel( item, trItem )) {
            var row = table.NewRow();
            FillRowFromTrItem( trItem, row );
            // Group code and description are written after FillRowFromTrItem, and they are the
            // same for every row of the group.
            row[Col_GroupCode] = code;
            row[Col_GroupDesc] = desc;
            AddNotes( table, row, item );
            table.Rows.Add( row );
          }
        } while( item.GetNextSibling( out item ));
      }
    }

    /// <summary>
    /// Notes are fetched with a coverage list set to all coverages of the estimate, so the fetch
    /// does not depend on the item's coverage.
    /// </summary>
    private void AddNotes( [NotNull] DataTable table, [NotNull] DataRow row, [NotNull] ItemDoc item ) {
      CoverageIDList coverages = new CoverageIDList();
      coverages.SetAllCoverages(_ed);
      var notes = _ed.GetNotesForItem( item.ID, true, false, 
        true, false, coverages );
      if ( notes == null ) return;
      // Note columns are created on demand and numbered from 1, e.g. an item with three notes uses
      // the NOTE1 resource followed by 1, 2 and 3. The table ends up as wide as the item with the
      // most notes.
      for ( int i = 0; i < notes.Count; i++ ) {
        string noteName = string.Format( RS.NOTE1 + " {0}", i + 1 );
        if ( !table.Columns.Contains( noteName ) ) {
          table.Columns.Add( noteName, typeof ( string ) );
          table.Columns[noteName].DefaultValue = String.Empty;
        }
        string noteText = RtfParser.PlainTextFromRtf( notes[i].NoteText );
        // RTF is reduced to plain text and line breaks become spaces, so each note fits on one
        // line of a cell.
        noteText = noteText.Replace( '\r', ' ' ).Replace( '\n', ' ' ).Trim();
        row[noteName] = noteText;
      }
    }

    /// <summary>
    /// Reads only values already loaded into trItem plus lookups on the estimate. The three Double
    /// price columns are rounded to 2 places, but Col_DeprAmount is written unrounded.
    /// </summary>
    private void FillRowFromTrItem( [NotNull] TransferItemDoc trItem, [NotNull] DataRow row ) {
      row[Col_Excluded] = trItem.Availability == ItemAvailabilityType.Excluded;
      row[Col_LineNumber] = trItem.LineNumber;
      row[Col_Cat] = trItem.Cat;
      row[Col_Sel] = trItem.Sel;
      string description;
      _ed.ExpandDescAndTranslate( trItem, out description );
      row[Col_Desc] = description;
      row[Col_Qty] = trItem.Qty;
      row[Col_Age] = trItem.Age;
      row[Col_Use] = DeprecUseMethods.GetName(trItem.DeprecUse);
      row[Col_ReportedCost] = trItem.ReportedCost;
      string displayUnitPrice;
      // GetUnitPrice may also return a display text. When that text is non-empty it replaces the
      // numeric RCV below, e.g. a non-empty display text is shown instead of a computed 125.40.
      double unitPrice = trItem.GetUnitPrice( trItem.Act, out displayUnitPrice, _ed.QuickLookup.UnitPriceDecPlaces );
      row[Col_UnitCost] = unitPrice;
      double depr;
      double acv;
      double rcv;
      double salesTax;
      CalculatePrices( trItem, out depr, out acv, out rcv, out salesTax );
      // The item amount comes from GetExtendedPrice on the unit price and quantity, separately
      // from the RCV that CalculatePrices returns.
      row[Col_ItemAmount] = trItem.GetExtendedPrice( trItem.Act, trItem.Qty, _ed.QuickLookup.UnitPriceDecPlaces );
      row[Col_SalesTax] = SysMath.Round( salesTax, 2 );
      row[Col_RCV] = displayUnitPrice.Length == 0 ? SysMath.Round(rcv, 2).ToString() : displayUnitPrice;
      row[Col_ACV] = SysMath.Round( acv, 2 );
      row[Col_DeprAmount] = depr;
      row[Col_Life] = trItem.LifeExpectancy;
      row[Col_DeprRecoverable] = YesNoFromBool( trItem.Recoverable );
      // DeprecType values other than these four leave the depreciation type cell empty.
      switch( trItem.DeprecType) {
      case DeprecType.Age:
        row[Col_DeprType] = RS.DEPRECIATE_BY_AGE;
        break;

      case DeprecType.Amount:
        row[Col_DeprType] = RS.DEPRECIATE_BY_AMOUNT;
        break;

      case DeprecType.Percent:
        row[Col_DeprType] = RS.DEPRECIATE_BY_PERCENT;
        break;

      case DeprecType.Unknown:
        row[Col_DeprType] = RS.GLOBAL_UNKNOWN;
        break;
      }

      var coverage = _ed.GetCoverageasUsedByItem( trItem );
      // With no known sub-limit coverage (ID 0) the coverage name is used. Otherwise the
      // sub-coverage name is looked up from the coverage's IDs.
      row[Col_Coverage] = trItem.KnownSubLimitCoverageID == 0
              ? coverage.Name
              : _ed.GetSubCovName( coverage.CoverageID, coverage.SubCoverageID );
      row[Col_Tax] = YesNoFromBool( trItem.Taxable );
      row[Col_Replace] = YesNoFromBool( trItem.MarkedForReplacement );
      row[Col_Owner] = trItem.Owner;
      AddTags(row, trItem.Tags);
    }

    /// <summary>
    /// Each distinct tag name becomes a string column, created the first time any item carries it.
    /// The tag's string value is written under that name.
    /// </summary>
    private static void AddTags( [NotNull] DataRow row, [NotNull] TagCollection tags ) {
      var table = row.Table;
      foreach (Tag tag in tags) {
        if ( !table.Columns.Contains( tag.Name )) {
          table.Columns.Add( tag.Name, typeof( string ));
          table.Columns[tag.Name].DefaultValue = String.Empty;
        }

        row[tag.Name] = tag.TagStringValue;
      }
    }

    private static string YesNoFromBool( bool value ) {
      return value ? RS.EWD2_YES : RS.EWD2_NO;
    }

    /// <summary>
    /// All four outputs start at 0 and stay 0 if the item cannot be loaded into the extended-price
    /// data. A missing price item is replaced by an empty ExtendedPriceData.
    /// </summary>
    private void CalculatePrices( [NotNull] TransferItemDoc trItem, out double depr, out double acv, out double rcv, out double salesTax ) {
      depr = 0;
      rcv = 0;
      acv = 0;
      salesTax = 0;
      string errorText;
      if( !_extData.GetFromTransferItem( _extCalc, trItem, out errorText )) {
        return;
      }
      var extPriceData = _extData.GetItem() ?? new ExtendedPriceData();

      depr = _extData.GetDeprecTotal();
      salesTax = extPriceData.GetTax();
      rcv = extPriceData.TotalPrice;
      // ACV is RCV minus depreciation. For a normal item a negative result is clamped, e.g. rcv
      // 100, depr 120 gives acv 0 with depr left at 120. For a credit item the same case gives acv
      // 100 and depr 0.
      acv = rcv - depr;

      if ( !trItem.CreditItem ) {
        acv = SysMath.AtLeastZero( acv );
      } else {
        if ( acv < 0 ) {
          acv = rcv;
          depr = 0;
      }
      }
    }

    private bool ShouldAddItemToExcel( [NotNull] ItemDoc item, [NotNull] TransferItemDoc trItem ) {
      if ( !_ed.UI.ShowExcluded && item.Availability == ItemAvailabilityType.Excluded ) {
        return false;
      }
      // GetFromLinObj loads trItem from the item. A status other than Success drops the item, as
      // does failing an active view filter.
      var status = trItem.GetFromLinObj( _ed, item, null, ItemFlags.LinFill );
      if ( status != ErrorStatus.Success || ( _ed.Ewd2Communicate != null && !_ed.Ewd2Communicate.IsItemInViewFilter( trItem ))) {
        return false;
      }

      // Only line items (transfer type Item) are exported. Excluded items are dropped unless
      // the UI shows them, and so are items outside the view filter when one is present.
      return trItem.Type == Jalterel.Core.Project.TransferItemType.Item;
    }

    private ProjExtendedPriceData _extData;
    private ProjExtendedPriceCalculator _extCalc;
    private readonly EstData _ed;
    /// <summary>
    /// Evaluated once, when the class is first used; only the existence of the registry key is
    /// checked, not whether Excel starts.
    /// </summary>
    private static readonly bool ExcelExists = Registry.DoesPathExist( RegistryRootEnum.LocalMachine, @"software\classes\Excel.Application" );

    /// <summary>
    /// The error text is only set on the interop path. The file path writes bytes from
    /// ExcelUtils.CreateWorkbook and does nothing if the dialog returns false.
    /// </summary>
    public static void SendQuickEntryToExcel( EstData estData, out string error ) {
      error = "";
      var wsd = BuildStandardDataTableForExcel( estData );
      if ( ExcelExists ) {
        SendToExcel( wsd, out error );
      } else {
        var saveFileDialog = new Microsoft.Win32.SaveFileDialog {
          FileName = "Book1",
          DefaultExt = ".xls",
          Filter = "Excel Files | *.xls"
        };

        bool? result = saveFileDialog.ShowDialog();
        if ( result.Value ) {
          using ( Stream fileStream = saveFileDialog.OpenFile() ) {
            byte[] contents = ExcelUtils.CreateWorkbook( ToExcelWorksheetDoc( wsd ) );
            fileStream.Write( contents, 0, contents.Length );
          }
        }
      }
    }

    [NotNull]
    public static ExcelWorksheetDoc ToExcelWorksheetDoc( [NotNull] DataTable table) {
      var doc = new ExcelWorksheetDoc();
      var rows = table.Rows;
      if ( rows.Count > 0 ) {
        var columnCount = table.Columns.Count;
        var headerRow = new ExcelRowDoc();
        headerRow.IsHeaderRow = true;
        for ( int i = 1; i < table.Columns.Count; ++i ) {
          var cell = new ExcelCellDoc();
          cell.Value = table.Columns[i].Caption;
          cell.Column = i - 1;
          cell.Format = CellFormatType.String;
          cell.Alignment = ColumnAlignment.Center;
          headerRow.Cells.Add( cell );
        }
        doc.Rows.Add( headerRow );
        for ( int i = 0; i < rows.Count; ++i ) {
          // Excluded rows are greyed in every cell. Only the Col_ACV and Col_RCV cells are also
          // struck through, matched by caption.
          bool isExcluded = (bool)rows[i][Col_Excluded];
          var row = new ExcelRowDoc();
          for ( int j = 1; j < columnCount; ++j ) {
            var cell = new ExcelCellDoc();
            cell.Value = rows[i][table.Columns[j].Caption].ToString();
            cell.Column = j - 1;
            cell.Format = CellFormatType.String;
            cell.Alignment = ColumnAlignment.Center;
            if ( isExcluded ) {
              cell.TextStyle = ExcelCellTextStyle.Grey;
              // In excluded rows the ACV and RCV cells are additionally struck through, matching
              // the strikethrough used in the interop path.
              if ( table.Columns[j].Caption == Col_ACV || table.Columns[j].Caption == Col_RCV ) {
                cell.TextStyle |= ExcelCellTextStyle.StrikeThrough;
              }
            }
            row.Cells.Add( cell );
          }
          doc.Rows.Add( row );
        }
      }

      return doc;
    }

    /// <summary>
    /// One spreadsheet column per table column except Col_Excluded. More than 256 of them stops the
    /// export with an error before Excel is started.
    /// </summary>
    private static void SendToExcel( DataTable dataTable, out string error ) {
      error = "";
      var rows = dataTable.Rows.Count;
      var columns = dataTable.Columns.Count - 1;
      if ( columns > 256 ) {
        error = RS.EWD2_EXCEL_TOO_MANY_COLUMNS( columns, 256 );
        return;
      }
      var originalCulture = CultureInfo.CurrentCulture;
      Microsoft.Office.Interop.Excel.Application excel = null;
      try {
        // The current culture is switched to 1033 for the session and restored in finally.
        // needsConversion decides whether the whole used range is formatted as text below.
        bool needsConversion = originalCulture.LCID != 1033;
        Cultures.CurrentInfo = new CultureInfo( 1033 );
        excel = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance( Type.GetTypeFromCLSID( new Guid( "00024500-0000-0000-C000-000000000046" ) ) );
        excel.Visible = false;

        bool longRTFCheckNeeded = false;
        int index = 0;
        string tmp = excel.Version;
        // Takes the first run of digits in Excel's version string. A major version above 10 turns
        // on cutting each value to 256 characters.
        while ( !Char.IsNumber( tmp [index] ) && index < tmp.Length )
            ++index;
        if ( index < tmp.Length ) {
          int startIndex = index;
          while ( Char.IsNumber( tmp [index] ) && index < tmp.Length )
              ++index;
          int version;
          if ( int.TryParse( tmp.Substring( startIndex, index - startIndex ), out version ) ) {
            longRTFCheckNeeded = version > 10;
          }
        }
        Microsoft.Office.Interop.Excel._Workbook workbook = excel.Workbooks.Add( Missing.Value );
        dynamic worksheet = (Microsoft.Office.Interop.Excel._Worksheet)workbook.ActiveSheet;
        Range cells = worksheet.Cells;
        // "@" is the text format. Under another culture the header and all data are text.
        // Otherwise only the header row and sheet column 2 (the group code) are.
        if ( needsConversion ) {
          worksheet.Range[cells[1, 1], cells[rows + 1, columns]].NumberFormat = "@";
        } else {
          worksheet.Range[cells[1, 1], cells[1, columns]].NumberFormat = "@";
          worksheet.Range[cells[1, 2], cells[rows + 1, 2]].NumberFormat = "@";
        }
        for ( int i = 1; i <= columns; ++i ) {
          // Table column i lands in sheet column i, so sheet column 1 holds the "#" column and the
          // header occupies row 1.
          cells[1, i] = dataTable.Columns[i].Caption;
        }
        // Values are gathered as strings into one array and written in a single Value2 assignment
        // below; data rows start at sheet row 2. Styling of excluded rows is applied cell range by
        // range while the array is built.
        var array = new object[rows, columns];
        for ( int r = 0; r < rows; ++r ) {
          var isExcluded = (bool)dataTable.Rows[r][Col_Excluded];
          if ( isExcluded) {
            worksheet.Range[cells[r + 2, 1], cells[r + 2, columns]].Font.Color = Color.DarkGray;
          }
          for ( int c = 0; c < columns; ++c ) {
            string value = dataTable.Rows[r][c + 1].ToString();
            if ( isExcluded && dataTable.Columns[c + 1].Caption == Col_RCV ) {
              var item = worksheet.Range[cells[r + 2, c + 1], cells[r + 2, c + 1]];
              item.Font.Strikethrough = true;
            } else if ( isExcluded && dataTable.Columns[c + 1].Caption == Col_ACV ) {
              var item = worksheet.Range[cells[r + 2, c + 1], cells[r + 2, c + 1]];
              item.Font.Strikethrough = true;
            }
            if ( longRTFCheckNeeded && value.Length > 256) {
              value = value.Substring( 0, 256 );
            }
            array[r, c] = value;
          }
        }
        worksheet.Range[cells[1, 1], cells[1, columns]].Font.Bold = true;
        worksheet.Range[cells[1, 1], cells[1, columns]].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
        worksheet.Range[cells[2, 1], cells[rows + 1, columns]].Value2 = array;
        Microsoft.Office.Interop.Excel.Range usedRange = worksheet.Range[cells[1, 1], cells[rows + 1, columns]];
        usedRange.EntireColumn.AutoFit();

      } catch ( Exception ex ) {
        // Any failure in the COM calls is returned as an error text instead of being thrown.
        error = Core.Data.Res.RS.CUI_EXCEL_EROR( ex.Message );
      } finally {
        // Whether or not the export succeeded, a started Excel instance is made visible and handed
        // to the user rather than closed.
        if ( excel != null ) {
          excel.Visible = true;
          excel.UserControl = true;
        }

        Cultures.CurrentInfo = originalCulture;
      }
    }
  }
}
