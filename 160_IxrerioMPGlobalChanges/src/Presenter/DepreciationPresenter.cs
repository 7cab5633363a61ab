/*
 * Presents the depreciation page of the global changes dialog. Almost every bound property reads
 * and writes DepreciationModel directly, and the model's OnPropertyChange event is routed to the
 * inherited OnChange. The constructor also wraps the model's DeprCalcBoxModel in a
 * CalcBoxPresenter and fills TypeCollection, and the first selection made there sets the starting
 * state of the rest of the page. Choosing a depreciation type through SelectedDepreciation stores
 * it in the model, then sets the calc-box visibility, the depreciate-by check and the age flags to
 * match that type.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Data.Estimation;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.MP.GlobalChanges.Model;
using Ixrerio.Data.Res;


namespace Ixrerio.MP.GlobalChanges.Presenter
{
    public class DepreciationPresenter : Presenter<DepreciationModel>
    {
		/// <summary>
		/// Created once in the constructor from the model's DeprCalcBoxModel and exposed unchanged
		/// through DeprCalcBoxPresenter.
		/// </summary>
		readonly CalcBoxPresenter _deprCalcBoxPresenter;

		public DepreciationPresenter(DepreciationModel model)
            : base(model)
        {
			_deprCalcBoxPresenter = new CalcBoxPresenter(_model.DeprCalcBoxModel);

			_model.OnPropertyChange += OnChange;

			// Runs after the event hookup, so the flag changes made by the initial Unknown
			// selection reach the model while OnChange is already subscribed.
			InitializeTypeCollection();
        }

        public override void Initialized()
        {
        }

		#region bound properties

		public bool IsVisible
		{
			get { return _model.IsVisible; }
			set { _model.IsVisible = value; }
		}

		public bool IsDeprCalcBoxVisible
		{
			get { return _model.IsDeprCalcBoxVisible; }
			set { _model.IsDeprCalcBoxVisible = value; }
		}

		public double Age
		{
			get { return _model.Age; }
			set { _model.Age = value; }
		}

		public CalcBoxPresenter DeprCalcBoxPresenter
		{
			get { return _deprCalcBoxPresenter; }
		}


		public bool IsDepreciateByChecked
		{
			get { return _model.IsDepreciateByChecked; }
			set { _model.IsDepreciateByChecked = value; }
		}

		public bool DoNotChangeDeprChecked
		{
			get { return _model.DoNotChangeDeprChecked; }
			set { _model.DoNotChangeDeprChecked = value; }
		}

		public bool IsAllItems
		{
			get { return _model.IsAllItems; }
			set { _model.IsAllItems = value; }
		}

		public bool IsItemsWithDepr
		{
			get { return _model.IsItemsWithDepr; }
			set { _model.IsItemsWithDepr = value; }
		}

		public bool IsItemsWithNoDepr
		{
			get { return _model.IsItemsWithNoDepr; }
			set { _model.IsItemsWithNoDepr = value; }
		}


		public bool DoNotChangeAge
		{
			get { return _model.DoNotChangeAge; }
			set { _model.DoNotChangeAge = value; }
		}

		public bool IsAgeUseEnabled
		{
			get { return _model.IsAgeUseEnabled; }
			set { _model.IsAgeUseEnabled = value; }
		}

		public List<DeprecType> DeprList
		{
			get { return _model.DeprList; }
		}

		void InitializeTypeCollection()
		{
			// Maps each of the four DeprecType values to its display text. Add throws on a
			// duplicate key, so each type appears only once.
			TypeCollection = new Dictionary<DeprecType, string>();
			TypeCollection.Add(DeprecType.Unknown, RS.PL_UI_EXT_DONT_CHANGE);
			TypeCollection.Add(DeprecType.Amount, RS.DEPRECIATE_BY_AMOUNT);
			TypeCollection.Add(DeprecType.Percent, RS.DEPRECIATE_BY_PERCENT);
			TypeCollection.Add(DeprecType.Age, RS.DEPRECIATE_BY_AGE);

			// First throws if there is no Unknown entry. Selecting Unknown through the property
			// setter puts the page in its do-not-change state: age locked, calc box hidden and
			// depreciate-by unchecked.
			SelectedDepreciation = TypeCollection.First(x => x.Key == DeprecType.Unknown);
		}

		public Dictionary<DeprecType, string> TypeCollection { get; private set; }

		/// <summary>
		/// Gets or sets a depreciation ByField object.
		/// </summary>
		public KeyValuePair<DeprecType, string> SelectedDepreciation
		{
			get { return _model.SelectedDepreciation; }
			set
			{
				_model.SelectedDepreciation = value;
				// Amount and Percent share one branch. Age leaves DoNotChangeAge unchanged, so it
				// keeps the value set by the previous choice. A key outside these four cases
				// changes no flag.
				switch (value.Key)
				{
					case DeprecType.Unknown:
						DoNotChangeAge = true;
						IsAgeUseEnabled = false;
						IsDeprCalcBoxVisible = false;
						IsDepreciateByChecked = false;
						break;
					case DeprecType.Percent:
					case DeprecType.Amount:
						IsDeprCalcBoxVisible = true;
						IsDepreciateByChecked = true;
						IsAgeUseEnabled = false;
						DoNotChangeAge = true;
						break;
					case DeprecType.Age:
						IsDeprCalcBoxVisible = false;
						IsDepreciateByChecked = true;
						IsAgeUseEnabled = true;
						break;
				}
			}
		}


		public List<string> UseList
		{
			get { return _model.UseList; }
		}

		public int SelectedUseIndex
		{
			get { return _model.SelectedUseIndex; }
			set { _model.SelectedUseIndex = value; }
		}

		public List<string> DeprTypeList
		{
			get { return _model.DeprTypeList; }
		}

		public int SelectedDeprTypeIndex
		{
			get { return _model.SelectedDeprTypeIndex; }
			set { _model.SelectedDeprTypeIndex = value; }
		}
		#endregion
	}
}
