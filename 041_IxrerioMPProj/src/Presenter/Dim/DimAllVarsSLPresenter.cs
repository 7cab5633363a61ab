/*
 * Presenter for the dimension variables list: it wraps a DimAllVarsSLModel in a
 * SmartListPresenter, exposes the estimate data and the dimensioning-dialog event straight from
 * the model, and passes model property changes on to the view.
 */
using System;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.Proj.Model.Dim;

namespace Ixrerio.MP.Proj.Presenter.Dim
{
	public class DimAllVarsSLPresenter : Presenter<DimAllVarsSLModel>
	{
		public DimAllVarsSLPresenter(DimAllVarsSLModel model)
			: base(model)
		{
			SlPresenter = new SmartListPresenter(_model);
			_model.PropertyChanged += OnChange;
		}

		#region event
	 
		public event Action<BaseDimensionFormPresenter> ShowDimensioningDialog
		{
			add{_model.ShowDimensioningDialog  += value;}
			remove{_model.ShowDimensioningDialog  -= value;}
		}

		#endregion

		#region properties

		public SmartListPresenter SlPresenter { get; private set; }

		#endregion

		#region methods

		public override void Initialized()
		{
			// Column property changes only reach OnChange once Initialized has run; the plain
			// PropertyChanged link is made earlier, in the constructor.
			_model.COLPropertyChanged += OnPropertyChange;
		}

		#endregion

		#region Estimate Data

		public EstData ED
		{
			get { return _model.ED; }
			set { _model.ED = value; }
		}

		#endregion

		#region event handlers

		private void OnPropertyChange(string property)
		{
			OnChange(property);
		}

		#endregion
	}
}
