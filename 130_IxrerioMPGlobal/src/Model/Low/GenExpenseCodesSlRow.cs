/*
 * One row of the expense code smart list, holding the raw code and description next to their
 * display forms. The list model builds each row from a server selection item, passing the item's
 * code and description both raw and through the translator. The grid reads cells by column name
 * through GetColVal, and each setter raises a change notice only when the value really changes.
 */
using System;
using Core.Data;

namespace Ixrerio.MP.Global.Model.Low {
public class GenExpenseCodesSlRow : SmartListRow {
    public const string COL_CODE = "code";
    public const string COL_DESC = "desc";
    public const string COL_CODE_DISP = "ExpenseCode";
    public const string COL_DESC_DISP = "Description";

    private string _code;
    private string _desc;
    private string _expenseCode;
    private string _expenseDesc;

    public GenExpenseCodesSlRow(string code, string desc, 
        string expenseCode, string expenseDesc) {
        
        _code = code;
        _desc = desc;
        _expenseCode = expenseCode;
        _expenseDesc = expenseDesc;
    } // ctor


    /// <summary>
    /// Maps a column key to its property. The two lowercase keys give the raw values and the two
    /// display keys give the translated ones. Any other key throws, so a column added to the grid
    /// needs a case here.
    /// </summary>
    public override object GetColVal(string columnName) {
        switch (columnName) {
            case COL_CODE:
                return this.Code;
            case COL_DESC:
                return this.Desc;
            case COL_CODE_DISP:
                return this.ExpenseCode;
            case COL_DESC_DISP:
                return this.Description;
            default:
                throw new ArgumentException(String.Format("Invalid column name: {0}", columnName), "columnName");
        }
    } //GetColVal

    /// <summary>
    /// The raw code is the only key column; the translated display code plays no part in
    /// identifying a row.
    /// </summary>
    public override string[] ColumnKeys {
        get { return _keyColumns; }
    }
    
    public string Code {
        get { return _code; }
        set {
            if (value != _code ) {
                _code = value;
                OnChange( "Code" );
            }
        }
    } //Code

    public string Desc {
        get { return _desc; }
        set {
            if (value != _desc) {
                _desc = value;
                OnChange("Desc");
            }
        }
    } // Desc

    public string ExpenseCode {
        get { return _expenseCode; }
        set {
            if (value != _expenseCode) {
                _expenseCode = value;
                OnChange(COL_CODE_DISP);
            }
        }
    } //ExpenseCode

    public string Description {
        get { return _expenseDesc; }
        set {
            if (value != _expenseDesc) {
                _expenseDesc = value;
                OnChange(COL_DESC_DISP);
            }
        }
    } // Desc

    private static readonly string[] _keyColumns = new string[] {
        COL_CODE
    };
} // GenExpenseCodesSLRow
} // ns
