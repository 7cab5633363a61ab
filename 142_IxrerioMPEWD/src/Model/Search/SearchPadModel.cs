/*
 * Builds and owns the models of the search panel's sub-controls from one state object and
 * estimate, and tracks which of its views (home, price list, breadcrumb, search results) is shown.
 * Each visibility setter reports its property name through PropertyChanged. IsReadOnly is taken
 * from the estimate's status at construction and also handed to the breadcrumb and results
 * sub-models.
 */
using System;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Transfer;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model.Search
{
	/// <summary>
	/// Defines a model for the search control.
	/// </summary>
	public class SearchPadModel : IModel
	{
		private readonly string PARAM_NAME_IS_READ_ONLY = "IsReadOnly";

		private bool _homeVisible;
		private bool _priceListVisible;
		private bool _breadCrumbVisible;
		private bool _srVisible;
		private bool _isReadOnly;
		public Action<string> PropertyChanged;

		private bool _vendorItemsHeaderVisible;

		/// <summary>
		/// Throws ArgumentNullException for a null state or edpl before any property is assigned.
		/// </summary>
		public SearchPadModel([NotNull] IXm8State state, [NotNull] EDPL edpl, bool sketchMode)
		{
			if (state == null)
			{
				throw new ArgumentNullException("state");
			}
			if (edpl == null)
			{
				throw new ArgumentNullException("edpl");
			}

			State = state;
			EDPL = edpl;
			SketchMode = sketchMode;
			// The status is read once and passed by value to the breadcrumb and results
			// sub-models, so a later assignment to this model's IsReadOnly does not change what
			// they were given.
			var readOnly = edpl.ED.IsReadOnlyStatus();
			SearchProcessor.Init(state.CoreTables);

			SearchBreadCrumbControlModel = new SearchBreadCrumbControlModel(readOnly);
			SearchControlModel = new SearchControlModel(edpl, sketchMode);
			SearchSRControlModel = new SearchSRControlModel(readOnly);
			AutoSearchResultsModel = new AutoSearchResultsModel(edpl, SketchMode);
			// Two independent instances built from the same arguments, so the two result lists
			// keep separate state.
			RefineAutoSearchResultsModel = new AutoSearchResultsModel(edpl, SketchMode);
			VendorItemsModel = new SearchVendorItemsModel(state);

			// Starts on the home view with the other panels hidden; these setters call OnChange,
			// but PropertyChanged is still null here.
			HomeVisible = true;
			PriceListVisible = false;
			BreadCrumbVisible = false;
			SRVisible = false;
			// Because _isReadOnly starts false, this raises an IsReadOnly change only when the
			// estimate is read-only.
			IsReadOnly = readOnly;
		}

		[NotNull]
		public IXm8State State { get; private set; }

		[NotNull]
		public EDPL EDPL { get; private set; }

		[NotNull]
		internal SearchBreadCrumbControlModel SearchBreadCrumbControlModel { get; set; }

		[NotNull]
		internal SearchControlModel SearchControlModel { get; set; }

		[NotNull]
		internal SearchSRControlModel SearchSRControlModel { get; set; }

		[NotNull]
		internal AutoSearchResultsModel AutoSearchResultsModel { get; private set; }

		[NotNull]
		internal AutoSearchResultsModel RefineAutoSearchResultsModel { get; private set; }

		[NotNull]
		internal SearchVendorItemsModel VendorItemsModel { get; private set; }

		public TransferItemDoc CurrentTransferItem { get; set; }

		public bool SketchMode { get; private set; }

		public bool HomeVisible
		{
			get { return _homeVisible; }
			// Unlike IsReadOnly, the visibility setters notify on every assignment, even when the
			// value is unchanged.
			set
			{
				_homeVisible = value;
				OnChange("HomeVisible");
			}
		}

		public bool PriceListVisible
		{
			get { return _priceListVisible; }
			set
			{
				_priceListVisible = value;
				OnChange("PriceListVisible");
			}
		}

		public bool BreadCrumbVisible
		{
			get { return _breadCrumbVisible; }
			set
			{
				_breadCrumbVisible = value;
				OnChange("BreadCrumbVisible");
			}
		}

		public bool SRVisible
		{
			get { return _srVisible; }
			set
			{
				_srVisible = value;
				OnChange("SRVisible");
			}
		}

		public bool VendorItemsHeaderVisible
		{
			// In sketch mode this always reads false and the setter discards the value; in neither
			// mode does it raise a notification.
			get { return !SketchMode && _vendorItemsHeaderVisible; }
			set
			{
				if (!SketchMode)
				{
					_vendorItemsHeaderVisible = value;
				}
			}
		}

		public bool IsReadOnly
		{
			get { return _isReadOnly; }
			set
			{
				if (_isReadOnly != value)
				{
					_isReadOnly = value;
					OnChange(PARAM_NAME_IS_READ_ONLY);
				}
			}
		}

		private void OnChange(string property)
		{
			Action<string> handler = PropertyChanged;
			if (handler != null)
			{
				handler.Invoke(property);
			}
		}
	}
}
