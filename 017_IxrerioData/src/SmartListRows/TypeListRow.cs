/*
 * Holds one entry, with a type name, address fields, phone, company and position, as a smart-list
 * row whose columns are looked up by the string constants below. Most setters compare the new
 * value with the stored one and call OnChange with the column's constant only when it differs, so
 * listeners hear only about real edits. GetColVal maps a column constant to its property and is
 * also how UniqueCol reads the column chosen at construction. ColumnKeys always reports TypeName,
 * regardless of that chosen column.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
  /// <summary>
  /// This code for TypeListRow must not be modified.  It is generated from the xml tag of the same name within
  /// the SmartListRows-CS.xml.  When you change the xml, this file will be replaced by the updated 
  /// auto-generated code.
  /// </summary>
  [DataContract]
  public class TypeListRow : SmartListRow
  {
    #region static members

    /// <summary/>
    public const string TYPENAME_COL = "TypeName";

    /// <summary/>
    public const string XACTNETADDRESS_COL = "XactNetAddress";

    /// <summary/>
    public const string NAME_COL = "Name";

    /// <summary/>
    public const string STREET_COL = "Street";

    /// <summary/>
    public const string CITY_COL = "City";

    /// <summary/>
    public const string STATE_COL = "State";

    /// <summary/>
    public const string ZIP_COL = "Zip";

    /// <summary/>
    public const string COUNTRY_COL = "Country";

    /// <summary/>
    public const string PRIMARY_COL = "Primary";

    /// <summary/>
    public const string PHONE_COL = "Phone";

    /// <summary/>
    public const string EXTENSION_COL = "Extension";

    /// <summary/>
    public const string COMPANY_COL = "Company";

    /// <summary/>
    public const string POSITION_COL = "Position";

    #endregion static members

    #region variables

    /// <summary/>
    [NotNull]
    private readonly string _uniqueColumnName;

    /// <summary/>
    private string _xactNetAddress;

    /// <summary/>
    private string _name;

    /// <summary/>
    private string _typeName;

    /// <summary/>
    private string _street;

    /// <summary/>
    private string _city;

    /// <summary/>
    private string _state;

    /// <summary/>
    private string _zip;

    /// <summary/>
    private string _country;

    /// <summary/>
    private bool _primary;

    /// <summary/>
    private string _phone;

    /// <summary/>
    private string _extension;

    /// <summary/>
    private string _company;

    /// <summary/>
    private string _position;

    #endregion variables

    #region properties

    /// <summary/>
    [DataMember, CanBeNull]
    public string XactNetAddress
    {
      get { return _xactNetAddress; }
      // Unlike most setters in this class, this one has no equality check, so assigning the
      // current value again still raises OnChange for the XactNetAddress column.
      set
      {
        _xactNetAddress = value;
        OnChange(XACTNETADDRESS_COL);
      }
    }

    /// <summary/>
    [DataMember, CanBeNull]
    public string Name
    {
      get { return _name; }
      set
      {
        // String != compares contents, so assigning an equal but separate string instance raises
        // no change, while going from null to "" does count as a change.
        if (value != _name)
        {
          _name = value;
          OnChange(NAME_COL);
        }
      }
    }

    /// <summary/>
    [DataMember, CanBeNull]
    public string TypeName
    {
      get { return _typeName; }
      set
      {
        if (value != _typeName)
        {
          _typeName = value;
          OnChange(TYPENAME_COL);
        }
      }
    }

    /// <summary/>
    [DataMember, CanBeNull]
    public string Street
    {
      get { return _street; }
      set
      {
        if (value != _street)
        {
          _street = value;
          OnChange(STREET_COL);
        }
      }
    }

    /// <summary/>
    [DataMember, CanBeNull]
    public string City
    {
      get { return _city; }
      set
      {
        if (value != _city)
        {
          _city = value;
          OnChange(CITY_COL);
        }
      }
    }

    /// <summary/>
    [DataMember, CanBeNull]
    public string State
    {
      get { return _state; }
      set
      {
        if (value != _state)
        {
          _state = value;
          OnChange(STATE_COL);
        }
      }
    }

    /// <summary/>
    [DataMember, CanBeNull]
    public string Zip
    {
      get { return _zip; }
      set
      {
        if (value != _zip)
        {
          _zip = value;
          OnChange(ZIP_COL);
        }
      }
    }

    /// <summary/>
    [DataMember, CanBeNull]
    public string Country
    {
      get { return _country; }
      set
      {
        if (value != _country)
        {
          _country = value;
          OnChange(COUNTRY_COL);
        }
      }
    }

    /// <summary/>
    [DataMember]
    public CountryType CountryEnum
    {
      get
      {
        // A null Country is passed as an empty string, so CountryCode.GetFromCode never receives
        // null.
        return CountryCode.GetFromCode(Country ?? "");
      }
      // Writes through the Country property rather than the field, so Country's equality check and
      // change notification apply. CountryEnum has no column constant of its own.
      set { var code = CountryCode.GetCode(value); Country = code; }
    }

    /// <summary/>
    [DataMember]
    public bool Primary
    {
      get { return _primary; }
      set
      {
        if(value != _primary)
        {
          _primary = value;
          OnChange(PRIMARY_COL);
        }
      }
    }

    /// <summary>
    /// This will return the value from name or type depending on which one you used to key off  
    /// </summary>
    [CanBeNull]
    public object UniqueCol
    {
      // Reads whatever column name the constructor stored. If that name is not one of the cases in
      // GetColVal, reading UniqueCol throws ArgumentException.
      get { return GetColVal(_uniqueColumnName); }
      set
      {
        // Only the TypeName column is writable through UniqueCol, and with any other unique column
        // the assignment is ignored. A null value becomes an empty string, and other values are
        // stored via ToString, e.g. 5 becomes "5".
        switch (_uniqueColumnName)
        {
          case TYPENAME_COL:
            TypeName = (value ?? "").ToString();
            break;
        }
      }
    }

    /// <summary/>
    [DataMember]
    [CanBeNull]
    public string Phone
    {
      get { return _phone; }
      set
      {
        if(value != _phone)
        {
          _phone = value;
          OnChange(PHONE_COL);
        }
      }
    }

    /// <summary/>
    [DataMember]
    [CanBeNull]
    public string Extension
    {
      get { return _extension; }
      set
      {
        if(value != _extension)
        {
          _extension = value;
          OnChange(EXTENSION_COL);
        }
      }
    }

    /// <summary/>
    [DataMember, CanBeNull]
    public string Company
    {
      get { return _company; }
      set
      {
        if(value != _company)
        {
          _company = value;
          OnChange(COMPANY_COL);
        }
      }
    }

    /// <summary/>
    [DataMember, CanBeNull]
    public string Position
    {
      get { return _position; }
      set
      {
        // Like XactNetAddress, Position raises OnChange on every assignment, even when the value
        // is unchanged.
        _position = value;
        OnChange(POSITION_COL);
      }
    }

    /// <summary/>
    [DataMember, CanBeNull]
    public string Type { get; set; }

    #endregion properties

    #region constructor

    /// <summary/>
    public TypeListRow()
    {
      // The parameterless constructor keys UniqueCol on TypeName, the only column whose UniqueCol
      // setter has any effect.
      _uniqueColumnName = TYPENAME_COL;
    }

    /// <summary/>
    public TypeListRow([NotNull] string uniqueColName)
    {
      // The name is not checked here. A value outside the column constants fails only later, when
      // UniqueCol is read.
      _uniqueColumnName = uniqueColName;
    }

    #endregion constructor

    #region column reflection

    /// <summary>
    /// Gets the value of a single column.
    /// </summary>
    /// <param name="columnName">Name of the column.</param>
    /// <returns>Value of the column</returns>
    /// <exception cref="System.ArgumentException">Invalid column name: "+columnName;</exception>
    public override object GetColVal(string columnName)
    {
      // Names match case-sensitively against the constants. Type, CountryEnum and UniqueCol have
      // no case here, so asking for "Type" throws.
      switch (columnName)
      {
        case TYPENAME_COL:
          return TypeName;
        case XACTNETADDRESS_COL:
          return XactNetAddress;
        case NAME_COL:
          return Name;
        case STREET_COL:
          return Street;
        case CITY_COL:
          return City;
        case STATE_COL:
          return State;
        case ZIP_COL:
          return Zip;
        case COUNTRY_COL:
          return Country;
        case PRIMARY_COL:
          // Primary is a bool, so this column comes back as a boxed bool rather than a string like
          // the others.
          return Primary;
        case PHONE_COL:
          return Phone;
        case EXTENSION_COL:
          return Extension;
        case COMPANY_COL:
          return Company;
        case POSITION_COL:
          return Position;
      }
      throw new ArgumentException("Invalid column name: " + columnName, "columnName");
    }

    /// <summary>
    /// The key stays TypeName for every instance, including rows built with a different unique
    /// column name. The array is shared by all rows, so callers must not modify it.
    /// </summary>
    private static readonly string[] _keyColumns = new string[] {"TypeName"};

    /// <summary>
    /// Returns an array of column names that make up this row's key.
    /// </summary>
    public override string[] ColumnKeys
    {
      get { return _keyColumns; }
    }

    #endregion // column reflection

  }
}
