/*
 * Holds one payment line (number, description, quantity, money amounts, date and note) in plain
 * fields behind properties, and offers static helpers that format currency and quantity text. Each
 * property marked ExcelField declares a format type for its value. XWDate has no such mark and
 * shares its backing field with Date, so setting either one changes both.
 */
using Core.Sys;
using System;

namespace Ixrerio.UI.PaymentTracker
{
  public class RecRow
  {
    [ExcelField(ExcelFormatType.Number)]
    public int Num
    {
      get
      {
        return _num;
      }
      set
      {
        _num = value;
      }
    }

    [ExcelField(ExcelFormatType.String)]
    public string Desc
    {
      get
      {
        return _desc;
      }
      set
      {
        _desc = value;
      }
    }

    /// <summary>
    /// Quantity is a double shown as a number with three decimal places.
    /// </summary>
    [ExcelField(ExcelFormatType.Number, DecimalPlaces = 3)]
    public double Quantity
    {
      get
      {
        return _quantity;
      }
      set
      {
        _quantity = value;
      }
    }

    [ExcelField(ExcelFormatType.Currency)]
    public double Amount
    {
      get
      {
        return _amount;
      }
      set
      {
        _amount = value;
      }
    }

    [ExcelField(ExcelFormatType.Currency)]
    public double Allowed
    {
      get
      {
        return _allowed;
      }
      set
      {
        _allowed = value;
      }
    }

    [ExcelField(ExcelFormatType.Currency)]
    public double ACV
    {
      get
      {
        return _acv;
      }
      set
      {
        _acv = value;
      }
    }

    [ExcelField(ExcelFormatType.Currency)]
    public double RCBenefit
    {
      get
      {
        return _rcBen;
      }
      set
      {
        _rcBen = value;
      }
    }

    /// <summary>
    /// The setter wraps the plain DateTime in an XWDateTime with SaveFormat.Date, while XWDate
    /// stores whatever object it is given.
    /// </summary>
    [ExcelField(ExcelFormatType.Date)]
    public DateTime Date
    {
      get
      {
        return _date.DateTime;
      }
      set
      {
        _date = new XWDateTime(value, SaveFormat.Date);
      }
    }

    public XWDateTime XWDate
    {
      get
      {
        return _date;
      }
      set
      {
        _date = value;
      }
    }

    [ExcelField(ExcelFormatType.String)]
    public string Note
    {
      get 
      { 
        return _note; 
      }
      set 
      {
        _note = value; 
      }
    }

    /// <summary>
    /// Copies each argument without checks; the date goes straight into _date, skipping the
    /// wrapping done by the Date setter.
    /// </summary>
    public RecRow(int num, string desc, double qty, double amt, double allowed, double acv, double rc, XWDateTime date, string note)
    {
      _num = num;
      _desc = desc;
      _quantity = qty;
      _amount = amt;
      _allowed = allowed;
      _acv = acv;
      _rcBen = rc;
      _date = date;
      _note = note;
    }

    /// <summary>
    /// Uses the current culture's currency pattern with two decimals, so 1234.5 gives 1,234.50 with
    /// that culture's symbol and separators.
    /// </summary>
    public static string GetCurrencyStr(double val)
    {
      return val.ToString("c2");
    }

    /// <summary>
    /// Rounds to no decimals when wholeNum is set and to three otherwise, both with group
    /// separators: 12.3456 gives 12 or 12.346.
    /// </summary>
    public static string GetQuantityStr(double qty, bool wholeNum)
    {
      if (wholeNum)
        return qty.ToString("n0");

      return qty.ToString("n3");
    }

    private int _num;
    private string _desc;
    private double _quantity;
    private double _amount;
    private double _allowed;
    private double _acv;
    private double _rcBen;
    private XWDateTime _date;
    private string _note;
  }
}
