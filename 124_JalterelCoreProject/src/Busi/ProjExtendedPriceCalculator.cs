/*
 * Extends ExtendedPriceCalculator with settings read from an estimate. The constructor passes
 * UseFixedCodeForDefect flags and unit price decimal places to the base, chooses the add-on
 * method, sets sales taxes and caches the depreciation parameters from the estimate's Prm
 * document. The copy constructor copies every cached field from a peer. RefreshData rereads taxes
 * and depreciation values from Prm and leaves the coverage count, depreciation exclusion and
 * add-ons as they were.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi
{
  public class ProjExtendedPriceCalculator : ExtendedPriceCalculator
  {
    #region Data Members

    internal EstDataBase _estData;

    internal int _numCovs;

    internal bool _excludeDeprec;

    private double _maxDepRate;

    private double _ignoreItemDeprUnder;

    private bool _isDepreciateRemoval;

    private bool _isDepreciateMaterial;

    private bool _isDepreciateNonMaterial;

    private bool _isDepreciateAddons;

    private bool _isDepreciateTaxes;

    private bool _usingTaxableDefaultsPricelist;
    #endregion

    #region Constructors
    /// <summary>
    /// The five flags and the decimal places are positional base arguments, so their order must
    /// match the base constructor's parameters.
    /// </summary>
    public ProjExtendedPriceCalculator(EstDataBase estData) : 
        base(estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect49996), 
             estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect51664), 
             estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_2ResetReprice), 
             estData.Estimate.UseFixedCodeForDefect(DefectFlags.RoundTaxesAndAddonsPerItemFlagSet),
             estData.GetUnitPriceDecPlaces(),
             estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28ResetReprice))
    {
      _estData = estData;
      _excludeDeprec = false;
      // At least one coverage is kept: a count of zero or less is stored as 1.
      _numCovs = _estData.GetNumberOfCoverages();
      if (_numCovs < 1)
          _numCovs = 1;

      IPrmDoc iPrm = _estData.Estimate.Prm;

      // If neither branch below is taken, this fresh ExtendedPriceAddons is assigned with only the
      // defaults its constructor sets.
      ExtendedPriceAddons addons = new ExtendedPriceAddons();

      // OP method when the total build type is used or margin and markup are unavailable
      if (estData.GetGeneralDataProvider().IsEldaVioBuildType() ||
          !estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.MarginAndMarkup)
         )
      {
        // The OP branch wins over any post-addon setting: overhead, profit and the cumulative flag
        // come straight from Prm.
        addons.Method = AddonsMethod.OP;
        addons.OverheadPercent = iPrm.Overhead;
        addons.ProfitPercent = iPrm.Profit;
        addons.CumulativeOP = iPrm.CumulativeOP;
      }
      else if (estData.Estimate.Prm.IsPostAddon)
      {
        // Margin selects both the add-on column and the method: Addon1 with UseDefault1 for
        // margin, Addon2 with UseDefault2 for markup; a category left on the default gets no
        // per-category percent.
        bool Margin = iPrm.IsMargin;
        foreach (ICategoryAddonDoc ica in iPrm.CategoryAddons.Items)
        {
          if (Margin == true)
          {
            // Margin - use Addon1
            if (ica.UseDefault1 == false)
            {
              addons.SetPercentPerCategory(ica.CatCode, ica.Addon1);
            }
          }
          else
          {
            // Markup - use Addon2
            if (ica.UseDefault2 == false)
            {
              addons.SetPercentPerCategory(ica.CatCode, ica.Addon2);
            }
          }
        }
        addons.Method = (Margin == true) ? AddonsMethod.Margin : AddonsMethod.Markup;
        // Both global percents are copied whichever method is chosen.
        addons.MarginPercent = iPrm.Margin;
        addons.MarkupPercent = iPrm.Markup;
      }
      Addons = addons;

      SetSalesTaxes(_estData.Estimate.Prm.SalesTaxes);

      // Prm holds a percent, so 25 becomes a rate of 0.25.
      _maxDepRate = iPrm.MaxDepPercent * .01;
      _ignoreItemDeprUnder = iPrm.IgnoreItemDeprUnder;
      _isDepreciateRemoval = iPrm.IsDepreciateRemoval;
      _isDepreciateMaterial = iPrm.IsDepreciateMaterial;
      _isDepreciateNonMaterial = iPrm.IsDepreciateNonMaterial;
      _isDepreciateAddons = iPrm.IsDepreciateAddOns;
      _isDepreciateTaxes = iPrm.IsDepreciateTaxes;
      _usingTaxableDefaultsPricelist = iPrm.UsingTaxableDefaultsPricelist;
    }

    /// <summary>
    /// Shares the same EstDataBase reference as the peer; the remaining fields are value copies.
    /// </summary>
    public ProjExtendedPriceCalculator(ProjExtendedPriceCalculator peer) : base(peer)
    {
      _estData = peer._estData;
      _numCovs = peer._numCovs;
      _excludeDeprec = peer._excludeDeprec;
      _maxDepRate = peer._maxDepRate;
      _ignoreItemDeprUnder = peer._ignoreItemDeprUnder;
      _isDepreciateRemoval = peer._isDepreciateRemoval;
      _isDepreciateMaterial = peer._isDepreciateMaterial;
      _isDepreciateNonMaterial = peer._isDepreciateNonMaterial;
      _isDepreciateAddons = peer._isDepreciateAddons;
      _isDepreciateTaxes = peer._isDepreciateTaxes;
      _usingTaxableDefaultsPricelist = peer._usingTaxableDefaultsPricelist;
    }
    #endregion

    /// <summary>
    /// Rereads everything the constructor takes from Prm except the add-ons; _numCovs and
    /// _excludeDeprec keep their current values.
    /// </summary>
    public void RefreshData()
    {
        IPrmDoc iPrm = _estData.Estimate.Prm;

        SetSalesTaxes(iPrm.SalesTaxes);

        _maxDepRate = iPrm.MaxDepPercent * .01;
        _ignoreItemDeprUnder = iPrm.IgnoreItemDeprUnder;
        _isDepreciateRemoval = iPrm.IsDepreciateRemoval;
        _isDepreciateMaterial = iPrm.IsDepreciateMaterial;
        _isDepreciateNonMaterial = iPrm.IsDepreciateNonMaterial;
        _isDepreciateAddons = iPrm.IsDepreciateAddOns;
        _isDepreciateTaxes = iPrm.IsDepreciateTaxes;
        _usingTaxableDefaultsPricelist = iPrm.UsingTaxableDefaultsPricelist;
    }

    #region Properties

    public EstDataBase EstData
    {
      get { return _estData; }
    }

    /// <summary>
    /// The setter does not apply the constructor's minimum of 1.
    /// </summary>
    public int NumberOfCoverages
    {
      get { return _numCovs; }
      set { _numCovs = value; }
    }

    public bool ExcludeDepreciation
    {
      get { return _excludeDeprec; }
      set { _excludeDeprec = value; }
    }

    /// <summary>
    /// Stored as a fraction, not a percent; the constructor and RefreshData derive it from
    /// Prm.MaxDepPercent.
    /// </summary>
    public double MaxDepRate
    {
      get { return _maxDepRate; }
      set { _maxDepRate = value; }
    }

    /// <summary>
    /// Copied from Prm without scaling, unlike MaxDepRate.
    /// </summary>
    public double IgnoreItemDeprUnder
    {
      get { return _ignoreItemDeprUnder; }
      set { _ignoreItemDeprUnder = value; }
    }

    public bool IsDepreciateRemoval
    {
      get { return _isDepreciateRemoval; }
      set { _isDepreciateRemoval = value; }
    }

    public bool IsDepreciateMaterial
    {
      get { return _isDepreciateMaterial; }
      set { _isDepreciateMaterial = value; }
    }

    public bool IsDepreciateNonMaterial
    {
      get { return _isDepreciateNonMaterial; }
      set { _isDepreciateNonMaterial = value; }
    }

    public bool IsDepreciateAddons
    {
      get { return _isDepreciateAddons; }
      set { _isDepreciateAddons = value; }
    }

    public bool IsDepreciateTaxes
    {
      get { return _isDepreciateTaxes; }
      set { _isDepreciateTaxes = value; }
    }

    public bool UsingTaxableDefaultsPricelist
    {
      get { return _usingTaxableDefaultsPricelist; }
      set { _usingTaxableDefaultsPricelist = value; }
    }
    #endregion
  }
}
