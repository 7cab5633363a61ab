/*
 * Holds WPF value converters and a template selector for the coverage grid. They turn coverage
 * documents and rows into display text: currency, percent, apply-to labels and coverage names.
 * Most display converters return null for the coverage named RS.XC_CM_LOSS_OF_USE, so that row
 * shows an empty cell. ToDeductibleConverter, ToPolicyLimitConverter, ToFactorConverter and
 * ToITVConverter do their number formatting through ToCurrencyConverter or ToPercentConverter.
 * Only ApplyToConverter and ToCurrencyConverter convert back; the other ConvertBack methods throw.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.Busi;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global;
using Ixrerio.UI.Global;

namespace Ixrerio.UI.EWD
{
  #region Training Only
  /// <summary>
  /// Makes the grid's header texts and the loss-of-use name available as instance properties for
  /// binding; each getter reads the RS value at the time it is called.
  /// </summary>
  public class AllCoveragesViewTranslationHelper
  {
    public string LossOfUse
    {
      get
      {
        return RS.XC_CM_LOSS_OF_USE;
      }
    }

    public string CoverageHeader
    {
      get
      {
        return RS.COVERAGE;
      }
    }

    public string PolicyLimitHeader
    {
      get
      {
        return RS.POLICY_LIMIT;
      }
    }

    public string DeductibleHeader
    {
      get
      {
        return RS.AUDIT_DEDUCTIBLE;
      }
    }

    public string ApplyToHeader
    {
      get
      {
        return RS.IXRERIO_APPLY_TO;
      }
    }

    public string ReserveHeader
    {
      get
      {
        return RS.RESERVE;
      }
    }

    public string FactorHeader
    {
      get
      {
        return RS.FACTOR;
      }
    }

    public string OptionsHeader
    {
      get
      {
        return RS.OPTIONS;
      }
    }
  }
  #endregion


  /// <summary>
  /// Both templates are set from outside. A CoverageRow gets the loss-of-use template when
  /// IsLossOfUseRow is true and the normal template otherwise.
  /// </summary>
  public class PolicyLimitTemplateSelector : DataTemplateSelector
  {
    public DataTemplate PolicyLimitTemplate
    {
      get;
      set;
    }

    public DataTemplate LossOfUsePolicyLimitTemplate 
    { 
      get; 
      set;
    }

    public override DataTemplate SelectTemplate(object row, DependencyObject container)
    {
      var coverageRow = row as CoverageRow;
      if (coverageRow != null) 
      {
        return coverageRow.IsLossOfUseRow ? LossOfUsePolicyLimitTemplate : PolicyLimitTemplate;
      }
      else
      {
        // Items that are not a CoverageRow fall back to the base selector.
        return base.SelectTemplate(row, container);
      }
    }
  }
  #region ApplyToConverter
  /// <summary>
  /// changes covapplyto value into string
  /// value is a CoverageDoc
  /// </summary>
  public class ApplyToConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Convert takes the whole CoverageDoc and reads GetApplyTo, while ConvertBack takes a label
      // string and returns a CovApplyTo value. For example, ACV becomes RS.APPLY_TO_ACV, and that
      // label maps back to ACV.
      var coverageDoc = value as CoverageDoc;
      if (coverageDoc == null)
        return null;

      if (coverageDoc.Name != null && coverageDoc.Name.Equals(RS.XC_CM_LOSS_OF_USE))
        return null;

      switch (coverageDoc.GetApplyTo())
      {
        case CovApplyTo.RCV:
          return RS.APPLY_TO_RC;
        case CovApplyTo.ACV:
          return RS.APPLY_TO_ACV;
        case CovApplyTo.BOTH:
          return RS.APPLY_TO_BOTH;
        // Any enum value other than the three listed displays as nothing.
        default:
          return null;
      }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      string convertable = value as string;
      if (convertable == null)
        return null;

      if (convertable.Equals(RS.APPLY_TO_RC))
      {
        return CovApplyTo.RCV;
      }
      else if (convertable.Equals(RS.APPLY_TO_ACV))
      {
        return CovApplyTo.ACV;
      }
      else if (convertable.Equals(RS.APPLY_TO_BOTH))
      {
        return CovApplyTo.BOTH;
      }
      else
        return null;
    }
  }
  #endregion

  #region Coverage to string converter
  public class CoverageDocToStringConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // The parameter is the object[] that AllCoveragesView.Initialize sets: index 0 is the
      // CoverageOptionsDoc and index 1 is the Translator.
      if (parameter == null)
        return null;

      var parameters = (object[])parameter;

      // The casts are unchecked, so the value must be a CoverageDoc with a non-null
      // CoverageOptionsCode. An empty code falls back to Name.
      var covDoc = (CoverageDoc)value;
      var covName = covDoc.CoverageOptionsCode;
      if (covName.Length == 0)
        covName = covDoc.Name;

      if (covName.Equals(RS.XC_CM_LOSS_OF_USE))
        return RS.XC_CM_LOSS_OF_USE;
      
      string answer;

      // A name containing "|" is treated as combined and resolved through the options document;
      // for example, "A|B" goes to GetCombinedCoverageName, while "A" goes through the translator.
      if (covName.Contains("|"))
      {
        var covOptionsDoc = (CoverageOptionsDoc)parameters[0];
        answer = CoverageOptionsDoc.GetCombinedCoverageName(covOptionsDoc, covName);
      }
      else
      {
        var translator = (Translator)parameters[1];
        answer = translator.CoverageDescToDisplay(covName);
      }
        
      return answer;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new Exception("CoverageDocToStringConverter.ConvertBack is not implemented, so don't call it.");
    }
  }
  #endregion

  #region ToCusrrencyConverter
  public class ToCurrencyConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Anything that is not a boxed double, including null or an int, gives null. In an en-US
      // culture, 1500.0 with format "C" gives "$1,500.00".
      if (!(value is double))
        return null;
      else
        return ((double)value).ToString("C", culture);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      string sourceStr = value as string;
      // Parses only when a double is requested; NumberStyles.Currency accepts the culture's
      // currency symbol and group separators, so "$1,500.00" becomes 1500.0.
      if (targetType == typeof(double) && sourceStr != null)
      {
        double answer;
        bool success = Double.TryParse(sourceStr, NumberStyles.Currency, culture, out answer);
        if (success)
          return answer;
      }

      return null;
    }
  }
  #endregion

  #region ToCustomStringsConverter
  public class ToCustomStringsConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Supplies the choices for the apply-to drop-down, in the same order as the labels
      // ApplyToConverter maps.
      var coverageDoc = value as CoverageDoc;
      if (coverageDoc == null)
        return null;

      if (coverageDoc.Name != null && coverageDoc.Name.Equals(RS.XC_CM_LOSS_OF_USE))
        return null;

      var returnStrings = new ObservableCollection<string>
                          {
                            RS.APPLY_TO_RC,
                            RS.APPLY_TO_ACV,
                            RS.APPLY_TO_BOTH
                          };

      // If CovApplyTo gets a different number of values than these three labels, an extra text
      // entry is appended to the list.
      if (Enum.GetValues(typeof(CovApplyTo)).Length != returnStrings.Count)
        returnStrings.Add("There is no longer a one to one mapping between resourceStrings and the CovApplyTo enum");

      return returnStrings;
    }


    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new Exception("Don't call ToCustomStringsConverter.ConvertBack until you have implemented it.");
    }

  }
  #endregion

  #region ToDeductibleConverter
  public class ToDeductibleConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Binds to the whole CoverageRow; Coverage.Name must be non-null, since it is not checked
      // before Equals.
      var coverageRow = value as CoverageRow;
      if (coverageRow == null)
        return null;

      if (coverageRow.Coverage.Name.Equals(RS.XC_CM_LOSS_OF_USE))
        return null;

      // A shared deductible is returned as it is and takes precedence over the row's own amount.
      if (coverageRow.SharedDeductibleCoverage != null)
        return coverageRow.SharedDeductibleCoverage;

      //Handles normal coverages
      var toCurrencyConverter = new ToCurrencyConverter();
      // The result is null unless Deductible is boxed as a double.
      return toCurrencyConverter.Convert(coverageRow.Deductible, typeof(string), null, culture);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new Exception("Don't call ToDeductibleConverter.ConvertBack until you have implemented it.");
    }
  }
  #endregion

  #region ToFactorConverter
  public class ToFactorConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Factor is shown through ToPercentConverter, so 85.6 shows as "85%".
      var coverageDoc = value as CoverageDoc;
      if (coverageDoc == null)
        return null;

      if (coverageDoc.Name != null && coverageDoc.Name.Equals(RS.XC_CM_LOSS_OF_USE))
        return null;

      var toPercentConverter = new ToPercentConverter();
      return toPercentConverter.Convert(coverageDoc.Factor, typeof(string), null, culture);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new Exception("Don't call ToCustomStringsConverter.ConvertBack until you have implemented it.");
    }
  }
  #endregion

  #region ToITVConverter
  public class ToITVConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      var coverageDoc = value as CoverageDoc;
      if (coverageDoc == null)
        return null;

      if (coverageDoc.Name != null && coverageDoc.Name.Equals(RS.XC_CM_LOSS_OF_USE))
        return null;

      // CoInsurancePercent goes through the same whole-number percent formatting as the factor.
      var toPercentConverter = new ToPercentConverter();
      return toPercentConverter.Convert(coverageDoc.CoInsurancePercent, typeof(string), null, culture);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new Exception("Don't call ToCustomStringsConverter.ConvertBack until you have implemented it.");
    }
  }
  #endregion

  #region ToPercentConverter
  public class ToPercentConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      string answer = null;
      // A double is cast to int, which truncates toward zero: 12.9 gives "12%" and -3.7 gives
      // "-3%". Any other type, such as decimal, float or null, gives null.
      if (value is int || value is double)
        answer = (value is int ? (int)value : (int)(double)value).ToString(culture) + "%";

      return answer;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new Exception("Don't call ToPercentConverter.ConvertBack until you have implemented it.");
    }
  }
  #endregion

  #region ToPolicyLimitConverter
  public class ToPolicyLimitConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Unlike ToDeductibleConverter, this converter does not check for loss of use; a shared
      // policy limit is returned in place of the row's own amount.
      var coverageRow = value as CoverageRow;
      if (coverageRow == null)
        return null;      

      if (coverageRow.SharedPolicyLimitCoverage != null)
        return coverageRow.SharedPolicyLimitCoverage;

      //Handles normal coverages
      var toCurrencyConverter = new ToCurrencyConverter();
      return toCurrencyConverter.Convert(coverageRow.PolicyLimit, typeof(string), null, culture);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new Exception("Don't call ToPolicyLimitConverter.ConvertBack until you have implemented it.");
    }
  }
  #endregion
}
