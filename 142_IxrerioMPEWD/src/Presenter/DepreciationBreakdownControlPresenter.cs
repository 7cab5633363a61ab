/*
 * Exposes a depreciation breakdown to a view. Label properties come from resource strings, and
 * value and visibility properties read the model directly on every get. Some labels are formatted
 * with model values, such as the capped maximum, the age, the life expectancy and the age
 * fraction. The model's PropertyChanged is routed to OnChange in the constructor, so model updates
 * reach the view, which then re-reads these getters.
 */
using System;

using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Core.Sys;
using Core.MP.Presenter;
using Core.Rpt.Data;

namespace Ixrerio.MP.EWD.Presenter
{
  public class  DepreciationBreakdownControlPresenter : Presenter<DepreciationBreakdownControlModel> {

		
    public DepreciationBreakdownControlPresenter(DepreciationBreakdownControlModel model) : base(model) {
			// Nothing is cached in this presenter, so each relayed notification makes the view
			// re-read current model values, including the formatted text properties.
			_model.PropertyChanged += OnChange;
		}
		#region Overrides of Presenter<DepreciationBreakdownControlModel>

		public override void Initialized() {
		
		}

		#endregion

		public String MaterialText { get { return RS.IXRERIO_UI_MATERIAL; }}

        public String MaterialValue { get { return _model.MaterialValue; } }

		public Boolean MaterialVisible { get { return _model.MaterialVisible; } }

		public String NonMaterialText { get { return RS.EWD2_NON_MATERIAL; } }

        public String NonMaterialValue { get { return _model.NonMaterialValue; } }

		public Boolean NonMaterialVisible { get { return _model.NonMaterialVisible; } }

		public String RemovalText { get { return RS.EWD2_REMOVAL; } }

        public String RemovalValue { get { return _model.RemovalValue; } }

		public Boolean RemovalVisible { get { return _model.RemovalVisible; } }

		public String AddonsText { get { return RS.EWD2_DEPR_ON_ADDONS; } }

        public String AddonsValue { get { return _model.AddonsValue; } }

		public Boolean AddonsVisible { get { return _model.AddonsVisible; } }

		public String AddonsBaseValue { get { return _model.AddonsBaseValue; } }

		public String TaxesText { get { return RS.EWD2_DEPR_ON_TAXES; }}

        public Boolean TaxesVisible { get { return _model.TaxesVisible; } }

        public String TaxesValue { get { return _model.TaxesValue; } }

        public String TaxesBaseValue { get { return _model.TaxesBaseValue; } }

        public String TotalValue { get { return _model.TotalValue; } }

        public String DepreciationTotal { get { return _model.DepreciationTotal; } }

        public String IntermediateTotalValue { get { return _model.IntermediateTotalValue; } }

		/// <summary>
		/// Appends " =" to the resource text, so the label reads as the left side of the percentage
		/// equation.
		/// </summary>
		public String PercentageText { get { return RS.EWD2_PERCENTAGE + " ="; } }
		
        public String PercentageRate { get { return _model.PercentageRate; } }

        public String UsedDeprecPercent{ get { return _model.UsedDeprecPercent; } }

        public Boolean PercentageVisible { get { return _model.PercentageVisible; } }

        public Boolean TotalDepreciationVisible { get { return _model.TotalDepreciationVisible; } }

        public String TotalDepreciationText { get { return RS.EWD2_DEPR_TOTAL; } }



        public String DepBaseText { get { return RS.EWD2_DEPRECIATION_BASE; } }


        public String DepBaseValue { get { return  _model.DepBaseValue; } }

        public Boolean DepBaseVisible { get { return _model.DepBaseVisible; } }

        public Boolean DepBaseSumVisible { get { return _model.DepBaseSumVisible; } }

        /// <summary>
        /// Formatted on each read from the model's capped source and maximum depreciation value.
        /// </summary>
        public String MaxDeprecText { get { return RS.EWD2_CAPPED_DEPRECIATION(_model.CappedSource, _model.MaxDeprecValue); } }

        public Boolean MaxDeprecVisible { get { return _model.MaxDeprecVisible; } }

        public String  AgeText { get { return RS.EWD2_DEPRECIATION_AGE(_model.AgeValue); }}

        public Boolean AgeVisible { get { return _model.AgeVisible; } }




        public String LifeExpectancyText { get { return RS.EWD2_LIFE_EXPECTANCY(_model.LifeExpectancyValue);} }
        
		/// <summary>
		/// Built from the age, the life expectancy and the age depreciation percent, all read from
		/// the model at the time of the get.
		/// </summary>
		public String AgeFractionText { get { return RS.EWD2_DEPR_AGE_FRACTION(_model.AgeValue,_model.LifeExpectancyValue,_model.AgeDeprecPercent);}}

		public String UseFactorText { get { return _model.UseFactorText; } }

        public Boolean UseFactorVisible { get { return _model.UseFactorVisible; } }

        public String ThresholdValue { get { return _model.ThresholdValue; } }

        public Boolean ThresholdVisible { get { return _model.ThresholdVisible; } }

        public String DepreciationNotAppliedText { get { return _model.DepreciationNotAppliedText; } }

        /// <summary>
        /// True when any of the material, removal or non-material rows is shown; false only when
        /// all three are hidden.
        /// </summary>
        public Boolean SumLineOneVisible { get { return this.MaterialVisible || this.RemovalVisible || this.NonMaterialVisible; } }

	}
}
