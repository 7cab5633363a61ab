/*
 * Chooses which WPF DataTemplate shows an InspectionRule's details, based on the rule's
 * UpperRuleName. The six properties hold the candidate templates, and SelectTemplate returns one
 * of them. Five named rules map to specific templates. Any other rule gets the with-maximum
 * template if it reports a maximum. Everything else, including items that are not an
 * InspectionRule, gets DefaultDetailTemplate.
 */
namespace Ixrerio.UI.Setup {

  using System.Windows.Controls;
  using System.Windows;

  using Ixrerio.MP.Proj.Model.Preferences.System;
    using Ixrerio.MP.Proj.Model.Preferences;
    using Core.Sys;

  ///<summary>Provides designtime base element for Details templates of InspectionRule.</summary>
  ///<remarks>The selection rule: depending on type of a rule item selects a specific Details template.</remarks>
  public class InspectionRuleDetailsTemplateSelector : DataTemplateSelector
  {

    #region Editorable properties

    /// <summary>
    /// The getter may return null if no template was assigned, while the setter expects a non-null
    /// template. The other template properties below follow the same contract.
    /// </summary>
    public DataTemplate DefaultDetailTemplate {
      [CanBeNull]
      get { return _defaultDetailTemplate; }
      [NotNull]
      set { _defaultDetailTemplate = value; }
    }

    public DataTemplate DefaultWithMaxDetailTemplate {
      [CanBeNull]
      get { return _defaultWithMaxDetailTemplate; }
      [NotNull]
      set { _defaultWithMaxDetailTemplate = value; }
    }

    public DataTemplate TypeOfLossCodesDetailTemplate {
      [CanBeNull]
      get { return _typeOfLossCodesDetailTemplate; }
      [NotNull]
      set { _typeOfLossCodesDetailTemplate = value; }
    }

    public DataTemplate CatCodesDetailTemplate {
      [CanBeNull]
      get { return _catCodesDetailTemplate; }
      [NotNull]
      set { _catCodesDetailTemplate = value; }
    }

    public DataTemplate CatCodesWithMaxDetailTemplate {
        [CanBeNull]
        get { return _catCodesWithMaxDetailTemplate; }
        [NotNull]
        set { _catCodesWithMaxDetailTemplate = value; }
    }

    public DataTemplate WasteDetailTemplate
    {
        [CanBeNull]
        get { return _wasteDetailTemplate; }
        [NotNull]
        set { _wasteDetailTemplate = value; }
    }  
    
    #endregion

    #region Private fields

    private DataTemplate _defaultDetailTemplate;
    private DataTemplate _defaultWithMaxDetailTemplate;
    private DataTemplate _typeOfLossCodesDetailTemplate;
    private DataTemplate _catCodesDetailTemplate;
    private DataTemplate _catCodesWithMaxDetailTemplate;
    private DataTemplate _wasteDetailTemplate;

    #endregion

    #region Public functions

    public override DataTemplate SelectTemplate(object item, DependencyObject container) {

        // An item that is not an InspectionRule leaves rule null and falls through to
        // DefaultDetailTemplate.
        InspectionRule rule = item as InspectionRule;

        if (rule != null)
        {
            // Matching is exact and case-sensitive against UpperRuleName. Any name not listed here
            // goes to the default branch.
            switch (rule.UpperRuleName)
            {
                case "INSPECT_FACTOR_AND_TYPE_OF_LOSS":
                    return TypeOfLossCodesDetailTemplate;

                case "INSPECT_OVERHEAD_AND_PROFIT_PER_CAT_CODE":
                    return CatCodesDetailTemplate;

                // Both best-practices rules share the category-codes-with-maximum template.
                case "INSPECT_BEST_PRACTICES_3":
                case "INSPECT_BEST_PRACTICES_4":
                    return CatCodesWithMaxDetailTemplate;

                case "INSPECT_MASTER_WASTE":
                    return WasteDetailTemplate;

                default:

                    // has a maximum, use default with max template
                    double maximum;
                    // Only the bool result of GetMaximum matters here; the value it writes to
                    // maximum is not used. A false result breaks out to DefaultDetailTemplate.
                    if ( rule.GetMaximum(out maximum) ) {
                        return DefaultWithMaxDetailTemplate;
                    }
                    break;    
            }
        }

        // The returned template is null if its property was never assigned.
        return DefaultDetailTemplate;
    }

    #endregion

  }

}
