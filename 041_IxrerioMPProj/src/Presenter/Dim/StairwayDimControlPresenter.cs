/*
 * Presenter for the stairway dimension control: it forwards lengths, heights, riser count,
 * overhang and ceiling type to a StairwayDimControlModel. It raises change notifications so the
 * view re-reads values the model derives, such as TreadWidth and StepLengthEnabled. Model property
 * changes reach OnChange once Initialized has attached the handler.
 */
using System;
using System.Collections.ObjectModel;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model.Dim;

namespace Ixrerio.MP.Proj.Presenter.Dim
{
	public class StairwayDimControlPresenter : BaseDimControlPresenter
	{
		private readonly StairwayDimControlModel _stairwayModel;
		
		public StairwayDimControlPresenter(StairwayDimControlModel model)
			: base(model)
		{
			_stairwayModel = model;
			// The add order fixes list positions: flat at 0, sloped at 1, stepped at 2.
			CeilingType = new ObservableCollection<string>();
			CeilingType.Add(RS.DIM_UI_FLAT);
			CeilingType.Add(RS.DIM_UI_SLOPED);
			CeilingType.Add(RS.DIM_UI_STEPPED);
		}

		#region properties

		public Action SetFocusNumRisers;
		public Action SetFocusRiserHeight;

		public double Length
		{
			get { return _stairwayModel.Length; }
			set 
			{
				_stairwayModel.Length = value;
				// TreadWidth has no setter here and is read from the model, so the view only sees
				// its new value after this notification.
				OnChange("TreadWidth");
			}
		}

		public double Width
		{
			get { return _stairwayModel.Width; }
			set { _stairwayModel.Width = value; }
		}

		public double HeightBase
		{
			get { return _stairwayModel.HeightBase; }
			set
			{
				_stairwayModel.HeightBase = value;
				// These setters raise the change with an empty name instead of naming one
				// property, unlike Length and CeilingTypeIndex.
				OnChange("");
			}
		}

		public double StepLength
		{
			get { return _stairwayModel.StepLength; }
			set { _stairwayModel.StepLength = value; }
		}

		public int NumberOfRisers
		{
			get { return _stairwayModel.NumberOfRisers; }
			set 
			{
				_stairwayModel.NumberOfRisers = value;
				OnChange("");
			}
		}

		public double TreadOverhang
		{
			get { return _stairwayModel.TreadOverhang; }
			set 
			{
				_stairwayModel.TreadOverhang = value;
				OnChange("");
			}
		}

		public double RiserHeight
		{
			get { return _stairwayModel.RiserHeight; }
			set
			{
				_stairwayModel.RiserHeight = value;
				OnChange("");
			}
		}

		public double HeightTop
		{
			get { return _stairwayModel.HeightTop; }
			set 
			{ 
				_stairwayModel.HeightTop = value;
				OnChange("");
			}
		}

		public double TotalRise
		{
			get { return _stairwayModel.TotalRise; }
			set
			{
				_stairwayModel.TotalRise = value;
				OnChange("");
			}
		}

		public double TreadWidth
		{
			get { return _stairwayModel.TreadWidth; }
		}

		public ObservableCollection<string> CeilingType { get; private set; }

		public bool StepLengthEnabled 
		{ 
			get { return _stairwayModel.StepLengthEnabled; } 
		}

		public int CeilingTypeIndex 
		{
			get { return _stairwayModel.CeilingTypeIndex; } 
			set
			{
				_stairwayModel.CeilingTypeIndex = value;
				// StepLengthEnabled is read-only and comes from the model, so changing the ceiling
				// type has to announce it before the view re-reads it.
				OnChange("StepLengthEnabled");
			}
		}

		#endregion

		#region methods

		/// <summary>
		/// gets called after dimension controls are loaded and initialized
		/// </summary>
		public override void Initialized()
		{
			// This does not call the base Initialized, so the base SetFocus action stays
			// unattached; the two focus actions must be assigned before this runs.
			_stairwayModel.SetFocusNumRisers += SetFocusNumRisers;
			_stairwayModel.SetFocusRiserHeight += SetFocusRiserHeight;
			_stairwayModel.PropertyChanged += _stairwayModel_PropertyChanged;
		}

		private void _stairwayModel_PropertyChanged(string propertyName)
		{
			OnChange(propertyName);
		}

		#endregion
	}
}
