/*
 * Lets an enum field carry a resource name through ResourceName, and turns that name into text
 * through RSName, which returns the RS member whose name matches the stored string. The attribute
 * can only be placed on fields, and one field may carry it more than once.
 */
using System;
using Ixrerio.Data.Res;

namespace Ixrerio.Data
{
  /// <summary>
  /// Attribute defining the resource name for an enum field
  /// </summary>
  [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
  public sealed class EnumResourceNameAttribute : Attribute
  {
    /// <summary>
    /// Set only through the ResourceName property, usually as a named argument in the attribute
    /// usage; stays null until then.
    /// </summary>
    private string _resourceName;
    public EnumResourceNameAttribute()
    {
    }

    public string ResourceName
    {
      set { _resourceName = value; }
      get { return _resourceName; }
    }

    public string RSName
    {
      get
      {
        // Matching is exact and case-sensitive: "MONDAY" returns RS.MONDAY, but "Monday" matches
        // no case. A null or unlisted name falls through to string.Empty, so each new name needs
        // its own case here.
        switch (_resourceName)
        {
          case "FIRST": return RS.FIRST;
          case "SECOND": return RS.SECOND;
          case "THIRD": return RS.THIRD;
          case "FOURTH": return RS.FOURTH;
          case "LAST": return RS.LAST;
          case "SUNDAY": return RS.SUNDAY;
          case "MONDAY": return RS.MONDAY;
          case "TUESDAY": return RS.TUESDAY;
          case "WEDNESDAY": return RS.WEDNESDAY;
          case "THURSDAY": return RS.THURSDAY;
          case "FRIDAY": return RS.FRIDAY;
          case "SATURDAY": return RS.SATURDAY;
          case "DAY": return RS.DAY;
          case "WEEKDAY": return RS.WEEKDAY;
          case "WEEKEND_DAY": return RS.WEEKEND_DAY;
          case "MONTH_ABBREV_JANUARY": return RS.MONTH_ABBREV_JANUARY;
          case "MONTH_ABBREV_FEBRUARY": return RS.MONTH_ABBREV_FEBRUARY;
          case "MONTH_ABBREV_MARCH": return RS.MONTH_ABBREV_MARCH;
          case "MONTH_ABBREV_APRIL": return RS.MONTH_ABBREV_APRIL;
          case "MONTH_ABBREV_MAY": return RS.MONTH_ABBREV_MAY;
          case "MONTH_ABBREV_JUNE": return RS.MONTH_ABBREV_JUNE;
          case "MONTH_ABBREV_JULY": return RS.MONTH_ABBREV_JULY;
          case "MONTH_ABBREV_AUGUST": return RS.MONTH_ABBREV_AUGUST;
          case "MONTH_ABBREV_SEPTEMBER": return RS.MONTH_ABBREV_SEPTEMBER;
          case "MONTH_ABBREV_OCTOBER": return RS.MONTH_ABBREV_OCTOBER;
          case "MONTH_ABBREV_NOVEMBER": return RS.MONTH_ABBREV_NOVEMBER;
          case "MONTH_ABBREV_DECEMBER": return RS.MONTH_ABBREV_DECEMBER;
          case "ALL_HOLIDAYS": return RS.ALL_HOLIDAYS;
        }
        return string.Empty;
      }
    }
  }
}
