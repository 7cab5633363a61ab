/*
 * Builds an extended-price calculator from an estimate's data. The constructor reads the
 * estimate's parameter document to choose addons, either per-category margin or markup percents or
 * overhead and profit, and assigns them to the base class's Addons. It then passes the estimate's
 * sales taxes to the base class and copies the depreciation settings into fields. RefreshData
 * later re-reads the taxes and depreciation settings, but it leaves the addons and the coverage
 * count as they were. The copy constructor duplicates a peer's state, and the copy keeps the same
 * estimate reference.
 */
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.EstimateData
{
	public class ProjExtendedPriceCalculator : ExtendedPriceCalculator
	{
 		#region Internal Data

		/// <summary>
		/// This is a shared reference: copies made with the peer constructor point to the same
		/// EstData.
		/// </summary>
		[NotNull] internal EstData _estData;
		/// <summary>
		/// This is never below 1 after construction, even when the estimate reports no coverages.
		/// </summary>
		internal int _numCovs;
		/// <summary>
		/// This starts false and is set only through ExcludeDepreciation or a peer copy, so
		/// RefreshData leaves it untouched.
		/// </summary>
		internal bool _excludeDeprec;
		#endregion
		#region Private data

		/// <summary>
		/// This is stored as a fraction rather than a percent; for example, a MaxDepPercent of 40
		/// becomes 0.4.
		/// </summary>
		private double _maxDepRate;
		private double _ignoreItemDeprUnder;
		private bool _isDepreciateRemoval;
		private bool _isDepreciateMaterial;
		private bool _isDepreciateNonMaterial;
		private bool _isDepreciateAddons;
		private bool _isDepreciateTaxes;
		private bool _usingTaxableDefaultsPricelist;
		#endregion

		#region Construction

		/// <summary>
		/// The base class gets its behavior flags, the per-item rounding choice and the unit-price
		/// decimal places from the estimate.
		/// </summary>
		public ProjExtendedPriceCalculator([NotNull] EstData estData)
			: base(estData.IsDefect49996FlagSet(),
				estData.IsDefect51664FlagSet(),
				estData.IsDefect27_2ResetRepriceFlagSet(),
				estData.IsRoundTaxesAndAddonsPerItemFlagSet(),
				estData.QuickLookup.UnitPriceDecPlaces,
				estData.IsDefect28ResetRepriceFlagSet())
		{
			_estData = estData;
			_excludeDeprec = false;
			_numCovs = _estData.NumberOfCoverages;

			// A zero or negative coverage count is raised to 1.
			if (_numCovs < 1)
				_numCovs = 1;
			
			PrmDoc prm = estData.Prm;
			var addons = new ExtendedPriceAddons();
			// Per-category addons apply only outside the EldaVio build and when PL_5_6 is
			// available; otherwise overhead and profit are used. When the branch is taken but
			// IsPostAddon is false, the addons are left at their defaults.
			if (!Core.Data.BuildType.IsEldaVio && estData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.PL_5_6))
			{
				// Per category
				if (estData.Prm.IsPostAddon)
				{
					bool isMargin = prm.IsMargin;
					CategoryAddonsDoc categoryAddons = prm.CategoryAddons;

					// When the list is empty, no per-category percents are set, but the method and
					// both global percents below are still assigned.
					if (categoryAddons.GetFirst(out CategoryAddonDoc categoryAddon))
					{
						do
						{
							// Margin mode uses Addon1 and markup mode uses Addon2, and a category
							// flagged to use its default gets no per-category entry.
							if (isMargin && !categoryAddon.UseDefault1)
								addons.SetPercentPerCategory(categoryAddon.CatCode, categoryAddon.Addon1);
							else if (!isMargin && !categoryAddon.UseDefault2)
								addons.SetPercentPerCategory(categoryAddon.CatCode, categoryAddon.Addon2);
						}
						while (categoryAddons.GetNext(ref categoryAddon));
					}
					// Both the margin and markup percents are stored, whichever method is
					// selected.
					addons.Method = isMargin ? AddonsMethod.Margin : AddonsMethod.Markup;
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

			// The addons are fully built before being assigned.
			Addons = addons;
			SetSalesTaxes(_estData.SalesTaxes);

			_maxDepRate = prm.MaxDepPercent * .01; 
			_ignoreItemDeprUnder = prm.IgnoreItemDeprUnder;
			_isDepreciateRemoval = prm.IsDepreciateRemoval;
			_isDepreciateMaterial = prm.IsDepreciateMaterial;
			_isDepreciateNonMaterial = prm.IsDepreciateNonMaterial;
			_isDepreciateAddons = prm.IsDepreciateAddOns;
			_isDepreciateTaxes = prm.IsDepreciateTaxes;
			_usingTaxableDefaultsPricelist = prm.UsingTaxableDefaultsPricelist;
		}

		/// <summary>
		/// This copies every field from the peer after the base class copies its own state.
		/// </summary>
		public ProjExtendedPriceCalculator([NotNull] ProjExtendedPriceCalculator peer)
			: base(peer)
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
		/// Refresh info that the calculator needs
		/// </summary>
		public void RefreshData()
		{
			// Any values set through the properties below, other than ExcludeDepreciation, are
			// overwritten here with the parameter document's current values.
			PrmDoc prm = _estData.Prm;
			SetSalesTaxes(_estData.SalesTaxes);

			_maxDepRate = prm.MaxDepPercent*.01;
			_ignoreItemDeprUnder = prm.IgnoreItemDeprUnder;
			_isDepreciateRemoval = prm.IsDepreciateRemoval;
			_isDepreciateMaterial = prm.IsDepreciateMaterial;
			_isDepreciateNonMaterial = prm.IsDepreciateNonMaterial;
			_isDepreciateAddons = prm.IsDepreciateAddOns;
			_isDepreciateTaxes = prm.IsDepreciateTaxes;
			_usingTaxableDefaultsPricelist = prm.UsingTaxableDefaultsPricelist;
		}

		#region Properties

		public bool ExcludeDepreciation
		{
			get { return _excludeDeprec; }
			set { _excludeDeprec = value; }
		}
		/// <summary>
		/// The value is a fraction, matching the conversion done in the constructor and in
		/// RefreshData.
		/// </summary>
		public double MaxDepRate
		{
			get { return _maxDepRate; }
			set { _maxDepRate = value; }
		}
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
