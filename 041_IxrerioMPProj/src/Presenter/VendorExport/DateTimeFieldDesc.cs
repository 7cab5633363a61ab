namespace Ixrerio.MP.Proj.Presenter.VendorExport
{
  using System;

  using Core.Sys;
  using Core.Sys.XactDocs;

  using Data;
  using Ixrerio.Data;

  /// <summary>The date time field desc.</summary>
  public class DateTimeFieldDesc : DynamicFieldDesc
  {
    #region Fields

    /// <summary>The _selected date.</summary>
    private DateTime _selectedDate;

    #endregion

    #region Public Properties

    /// <summary>Gets or sets the selected date.</summary>
    public DateTime SelectedDate
    {
      get
      {
        return this._selectedDate;
      }

      set
      {
        this._selectedDate = value;
        this.OnFieldChanged(this.GetValue());
        this.OnChange(() => this.SelectedDate);
      }
    }

    /// <summary>
    /// Gets an error message indicating what is wrong with this object.
    /// </summary>
    /// <param name="propertyName">
    /// The name of the property whose error message to get. 
    /// </param>
    /// <returns>
    /// The error message for the property. The default is an empty string ("").
    /// </returns>
    public override string this[string propertyName]
    {
      get
      {
        // DateTime.MinValue is the empty-date marker used throughout this class.
        if (this.IsRequired && propertyName == "SelectedDate" && this.SelectedDate == DateTime.MinValue)
        {
          return Ixrerio.Data.Res.RS.IS_REQUIRED;
        }

        return string.Empty;
      }
    }

    #endregion

    #region Public Methods and Operators

    /// <summary>The set value.</summary>
    /// <param name="value">The value.</param>
    /// <param name="notifyFieldChanged">The notify Field Changed.</param>
    /// <param name="overrideIfNull">The override If Null.</param>
    public override void SetValue(string value, bool notifyFieldChanged = true, bool overrideIfNull = true)
    {
      // With overrideIfNull false, a null value keeps the current date; the generator relies on
      // this when it layers saved vendor values over Default.
      if (value == null && !overrideIfNull)
      {
        return;
      }

      this.NotifyFieldChanged = notifyFieldChanged;
      DateTime temp;
      // Unparsable text is ignored and the old date stays. Parsing follows the current thread
      // culture.
      if (DateTime.TryParse(value, out temp))
      {
        this.SelectedDate = temp;
      }

      this.NotifyFieldChanged = true;
    }

    /// <summary>The set value.</summary>
    /// <param name="value">The value.</param>
    public void SetValue(DateTime value)
    {
      // MinValue means "no value" and never overwrites an existing date. This overload does not
      // change NotifyFieldChanged.
      if (value == DateTime.MinValue)
      {
        return;
      }

      this.SelectedDate = value;
    }

    /// <summary>The get value.</summary>
    /// <returns>The <see cref="XmlDoc"/>.</returns>
    public override object GetValue()
    {
      Type type;
      return this.GetValue(out type);
    }
    
    /// <summary>The get value.</summary>
    /// <param name="returnType">The return type.</param>
    /// <returns>The <see cref="XmlDoc"/>.</returns>
    public override object GetValue(out Type returnType)
    {
      // Fields backed by estimate data return an XWDateTime; vendor fields return a VendorFieldDoc
      // with a short date string, or an empty string when no date is set.
      if (this.IsFromEst)
      {
        returnType = typeof(XWDateTime);
        return new XWDateTime(this.SelectedDate, SaveFormat.XML);
      }

      returnType = typeof(VendorFieldDoc);
      return new VendorFieldDoc
               {
                 FieldName = this.Path,
                 Type = CustomFieldGenerator.REQ_DATE_TYPE,
                 Value =
                   this.SelectedDate == DateTime.MinValue ? string.Empty : this.SelectedDate.ToShortDateString()
               };
    }

    #endregion
  }
}
