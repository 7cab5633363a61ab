using System;

using Core.Sys;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

// No caller; reads a contents search results grid state (EstimateUIDoc.ContentsSearchResultsGridStateDoc) that this
// tree's EstimateUIDoc does not hold.
#if false
namespace Ixrerio.MP.EWD.ViewModel.Search
{
	public class ContentsSearchResultsGridColumnInfo : GalaSoft.MvvmLight.ViewModelBase
	{
		public Action<EstimateUIDoc> SaveLayout { get; set; }

		/// <summary>
		/// Every property change also saves the layout, so each column toggle is persisted at once.
		/// </summary>
		public override void RaisePropertyChanged<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression)
		{
			base.RaisePropertyChanged(propertyExpression);

			// This also runs for the assignments in the constructor, so _estData must be set
			// before any property is assigned.
			SysAction.RunAction(SaveLayout, _estData.EstimateDoc.UI);
		}


		#region Attributes

		private bool _isImageVisible;
		private bool _isDescriptionVisible;
		private bool _isPriceVisible;
		private bool _isBestPriceVisible;
		private bool _isMedianPriceVisible;
		private bool _isShippingCostVisible;
		private bool _isBrandVisible;
		private bool _isModelVisible;
		private bool _isSourceVisible;
		private bool _isVendorVisible;
		private bool _isVendorLinkVisible;
		private bool _isPriceDateVisible;
		private EstData _estData;
		#endregion


		#region Public Properties

		public bool IsImageVisible
		{
			get { return _isImageVisible; }
			set
			{
				_isImageVisible = value;
				RaisePropertyChanged(() => IsImageVisible);
			}
		}

		public bool IsDescriptionVisible
		{
			get { return _isDescriptionVisible; }
			set
			{
				_isDescriptionVisible = value;
				RaisePropertyChanged(() => IsDescriptionVisible);
			}
		}

		public bool IsPriceVisible
		{
			get { return _isPriceVisible; }
			set
			{
				_isPriceVisible = value;
				RaisePropertyChanged(() => IsPriceVisible);
			}
		}

		public bool IsBestPriceVisible
		{
			get { return _isBestPriceVisible; }
			set
			{
				_isBestPriceVisible = value;
				RaisePropertyChanged(() => IsBestPriceVisible);
			}
		}

		public bool IsMedianPriceVisible
		{
			get { return _isMedianPriceVisible; }
			set
			{
				_isMedianPriceVisible = value;
				RaisePropertyChanged(() => IsMedianPriceVisible);
			}
		}

		public bool IsShippingCostVisible
		{
			get { return _isShippingCostVisible; }
			set
			{
				_isShippingCostVisible = value;
				RaisePropertyChanged(() => IsShippingCostVisible);
			}
		}

		public bool IsBrandVisible
		{
			get { return _isBrandVisible; }
			set
			{
				_isBrandVisible = value;
				RaisePropertyChanged(() => IsBrandVisible);
			}
		}

		public bool IsModelVisible
		{
			get { return _isModelVisible; }
			set
			{
				_isModelVisible = value;
				RaisePropertyChanged(() => IsModelVisible);
			}
		}

		public bool IsSourceVisible
		{
			get { return _isSourceVisible; }
			set
			{
				_isSourceVisible = value;
				RaisePropertyChanged(() => IsSourceVisible);
			}
		}

		public bool IsVendorVisible
		{
			get { return _isVendorVisible; }
			set
			{
				_isVendorVisible = value;
				RaisePropertyChanged(() => IsVendorVisible);
			}
		}

		public bool IsVendorLinkVisible
		{
			get { return _isVendorLinkVisible; }
			set
			{
				_isVendorLinkVisible = value;
				RaisePropertyChanged(() => IsVendorLinkVisible);
			}
		}

		public bool IsPriceDateVisible
		{
			get { return _isPriceDateVisible; }
			set
			{
				_isPriceDateVisible = value;
				RaisePropertyChanged(() => IsPriceDateVisible);
			}
		}

		#endregion


		public ContentsSearchResultsGridColumnInfo(EstData estData)
		{
			_estData = estData;

			// The best price and median price columns are mutually exclusive; whichever one the
			// available option rules out is always hidden, whatever the saved state says.
			var useMedianPrice = _estData.Xm8State.IsAvailable(AvailableEnum.AL_ContentsMedianPrice);

			IsImageVisible			= IsVisible("ImageUrl");
			IsDescriptionVisible	= IsVisible("Description");
			IsPriceVisible			= IsVisible("PriceRange");
			IsBestPriceVisible		= !useMedianPrice && IsVisible("IsBestPriceFormatted");
			IsMedianPriceVisible	= useMedianPrice && IsVisible("IsMedianPriceFormatted");
			// Shipping cost is hidden unless the saved layout shows it; every other column is
			// shown by default.
			IsShippingCostVisible	= IsVisible("ShippingRate", defaultValue:false);
			IsBrandVisible			= IsVisible("Brand");
			IsModelVisible			= IsVisible("Model");
			IsSourceVisible			= IsVisible("Source");
			IsVendorVisible			= IsVisible("Vendor");
			IsVendorLinkVisible		= IsVisible("VendorLink");
			IsPriceDateVisible		= IsVisible("PriceDateFormatted");
		}

		/// <summary>
		/// Reads the saved grid state for a column, and falls back to defaultValue when the column
		/// is not found.
		/// </summary>
		private bool IsVisible(string colName, bool defaultValue = true)
        {
            var col = _estData.EstimateDoc.UI.ContentsSearchResultsGridStateDoc.Columns.GetByColumnName(colName, defaultValue);

            return col != null ? !col.Hidden : defaultValue;
        }
	}
}
#endif
