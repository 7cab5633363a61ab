/*
 * Sets up an extended price calculator from an estimate's parameters. The base class gets flags
 * from UseFixedCodeForDefect and the unit price decimal places, and the constructor then sets the
 * addon method, the sales taxes and the depreciation settings that the read-only properties
 * expose. The addon setup ends one of three ways: margin or markup based with per-category
 * percents, the ExtendedPriceAddons defaults left as constructed, or overhead and profit. Every
 * value is read once at construction, so later changes to the estimate's parameters are not seen.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// An Jalterel Extended Price calculator that operates on an estimate project.
    /// </summary>
    public class ProjExtendedPriceCalculator : ExtendedPriceCalculator
    {
	    #region Viewmodel fields   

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

		/// <summary>
        /// Creates a new instance of the ExtendedPriceCalculator class.
        /// </summary>
        /// <param name="estData">The estimate data to calculate extended prices for.</param>
        public ProjExtendedPriceCalculator(EstDataBase estData) 
            : base(estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect49996),
                    estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect51664),
                    estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_2ResetReprice),
                    estData.Estimate.UseFixedCodeForDefect(DefectFlags.RoundTaxesAndAddonsPerItemFlagSet),
					estData.GetUnitPriceDecPlaces(), estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28ResetReprice))
        {
            _estData = estData;
            _excludeDeprec = false;
            _numCovs = _estData.GetNumberOfCoverages();
            // At least one coverage is assumed, so a zero or negative count from
            // GetNumberOfCoverages becomes 1.
            if (_numCovs < 1)
                _numCovs = 1;

            IPrmDoc prm = _estData.Estimate.Prm;

            ExtendedPriceAddons addons = new ExtendedPriceAddons();
            // Margin or markup addons apply only when the build type check is false and
            // MarginAndMarkup is available; every other case falls to overhead and profit. If that
            // branch is taken but IsPostAddon is false, the addons object keeps its constructed
            // defaults.
            if (!_estData.GetGeneralDataProvider().IsEldaVioBuildType() && estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.MarginAndMarkup))
            {
                if(estData.Estimate.Prm.IsPostAddon)
                {
                    bool isMargin = prm.IsMargin;
                    foreach (var cadi in prm.CategoryAddons.Items)
                    {
                        // A category gets its own percent only when its matching UseDefault flag
                        // is off: Addon1 for margin and Addon2 for markup. All other categories
                        // get no per-category entry.
                        if (isMargin && !cadi.UseDefault1)
                            addons.SetPercentPerCategory(cadi.CatCode, cadi.Addon1);
                        else if (!isMargin && !cadi.UseDefault2)
                            addons.SetPercentPerCategory(cadi.CatCode, cadi.Addon2);
                    }

                    addons.Method = isMargin ? AddonsMethod.MarginBased : AddonsMethod.MarkupBased;
                    // Both percents are copied whichever method was chosen.
                    addons.MarginPercent = prm.Margin;
                    addons.MarkupPercent = prm.Markup;
                }
            }
            else
            {
                addons.Method = AddonsMethod.OP;
                addons.OverheadPercent = prm.Overhead;
                addons.ProfitPercent = prm.Profit;
                addons.CumulativeOP = prm.CumulativeOP;
            }

            Addons = addons;

            SetSalesTaxes(_estData.Estimate.Prm.SalesTaxes);

            // MaxDepPercent is stored as a rate scaled by OneHundredth, while IgnoreItemDeprUnder
            // is kept as given.
            _maxDepRate = prm.MaxDepPercent * CalculationConstants.OneHundredth;
            _ignoreItemDeprUnder = prm.IgnoreItemDeprUnder;

            _isDepreciateRemoval = prm.IsDepreciateRemoval;
            _isDepreciateMaterial = prm.IsDepreciateMaterial;
            _isDepreciateNonMaterial = prm.IsDepreciateNonMaterial;
            _isDepreciateAddons = prm.IsDepreciateAddOns;
            _isDepreciateTaxes = prm.IsDepreciateTaxes;
            _usingTaxableDefaultsPricelist = prm.UsingTaxableDefaultsPricelist;
        }
        
        public EstDataBase EstData => _estData;

        public double MaxDepRate => _maxDepRate;
        public double IgnoreItemDeprUnder => _ignoreItemDeprUnder;
        public bool IsDepreciateRemoval => _isDepreciateRemoval;
        public bool IsDepreciateMaterial => _isDepreciateMaterial;
        public bool IsDepreciateNonMaterial => _isDepreciateNonMaterial;
        public bool IsDepreciateAddons => _isDepreciateAddons;
        public bool IsDepreciateTaxes => _isDepreciateTaxes;
        public bool UsingTaxableDefaultsPricelist => _usingTaxableDefaultsPricelist;
    }
}
