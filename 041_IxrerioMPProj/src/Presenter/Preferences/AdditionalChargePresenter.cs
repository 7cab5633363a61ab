/*
 * Exposes one additional charge's model to a bound view, forwarding each property to the model and
 * raising change notifications through OnChange. The editable values (definition, rate, maximum
 * and the OandP flag) raise a notification under their own names. The list selections only store
 * into the model. Changing the calculation type re-announces the enabled and visible flags and the
 * rate format, which the view then reads back from the model.
 */
namespace Ixrerio.MP.Proj.Presenter.Preferences
{
	using global::System.Collections.ObjectModel;
	using Core.Sys;
	using Ixrerio.MP.Proj.Model.Preferences;

	public class AdditionalChargePresenter : Presenter<AdditionalChargeModel>
	{
		#region construction
		public AdditionalChargePresenter(AdditionalChargeModel model)
			: base(model)
		{ }

		public override void Initialized()
		{ }
		#endregion construction

		#region properties
		public string Definition
		{
			get { return _model.Definition; }
			set { 
				_model.Definition = value;
				OnChange("Definition");
			}
		}

		public ObservableCollection<string> CalculationTypes
		{
			get { return _model.CalculationTypes; }
		}

		public double RateValue
		{
			get { return _model.RateValue; }
			set
			{ 
				_model.RateValue = value;
				OnChange("RateValue");
			}
		}

		public double MaxValue
		{
			get { return _model.MaxValue; }
			set
			{ 
				_model.MaxValue = value;
				OnChange("MaxValue");
			}
		}

		public bool ApplyOandP
		{
			get { return _model.ApplyOandP; }
			set
			{ 
				_model.ApplyOandP = value;
				OnChange("ApplyOandP");
			}
		}

		public NumberBoxFormat RateFormat
		{
			get { return _model.RateFormat; }
		}
		
		public ObservableCollection<string> Coverages
		{
			get { return _model.Coverages; }
		}

		public ObservableCollection<string> ItemsList
		{
			get { return _model.ItemsList; }
		}

		public ObservableCollection<string> TaxAsItems
		{
			get { return _model.TaxAsItems; }
		}

		/// <summary>
		/// The coverage, item list and tax selections are stored in the model without a change
		/// notification, so a view sees a new value only when it reads the property again.
		/// </summary>
		public string SelectedCoverage
		{
			get { return _model.SelectedCoverage; }
			set
			{
				_model.SelectedCoverage = value;
			}
		}

		public string SelectedItemList
		{
			get { return _model.SelectedItemList; }
			set
			{
				_model.SelectedItemList = value;
			}
		}

		public string SelectedTaxAsItems
		{
			get { return _model.SelectedTaxAsItems; }
			set
			{
				_model.SelectedTaxAsItems = value;
			}
		}

		/// <summary>
		/// After the new type is stored, UpdateCurrentCharge raises notifications so views read the
		/// flags and rate format below from the model again.
		/// </summary>
		public string SelectedCalculationType
		{
			get { return _model.SelectedCalculationType; }
			set
			{
				_model.SelectedCalculationType = value;
				UpdateCurrentCharge();
			}
		}

		public bool TagsVisible
		{
			get { return _model.TagsVisible; }
		}

		public bool TextBoxItemsVisible
		{
			get { return _model.TextBoxItemsVisible; }
		}

		public bool CoveragesEnabled
		{
			get { return _model.CoveragesEnabled; }
		}

		public bool ItemsListEnabled
		{
			get { return _model.ItemsListEnabled; }
		}

		public bool MaxEnabled
		{
			get { return _model.MaxEnabled; }
		}

		#endregion properties
 
		/// <summary>
		/// Raises one notification for each of the six read-only, model-backed properties so the
		/// view reevaluates them. The presenter keeps none of these values itself.
		/// </summary>
		private void UpdateCurrentCharge()
		{
			OnChange("CoveragesEnabled");
			OnChange("ItemsListEnabled");
			OnChange("MaxEnabled");
			OnChange("RateFormat");
			OnChange("TagsVisible");
			OnChange("TextBoxItemsVisible");
		}
	}
}
