/*
 * Exposes the four wall, spacing and ceiling height values of a TrapDimControlModel as read/write
 * properties, each forwarding directly to the model given to the constructor.
 */
using Ixrerio.MP.Proj.Model.Dim;

namespace Ixrerio.MP.Proj.Presenter.Dim
{
	public class TrapDimControlPresenter : BaseDimControlPresenter
	{
		public TrapDimControlPresenter(TrapDimControlModel model) : base(model)
		{
		}

		public double LongParallelWall
		{
			get
			{
				// Every access casts the base model, so it relies on that model being the
				// TrapDimControlModel passed in; any other model type would throw
				// InvalidCastException.
				return ((TrapDimControlModel)this._model).LongParallelWall;
			}
			set
			{
				((TrapDimControlModel)this._model).LongParallelWall = value;
			}
		}

		public double DistanceApart
		{
			get
			{
				return ((TrapDimControlModel)this._model).DistanceApart;
			}
			set
			{
				((TrapDimControlModel)this._model).DistanceApart = value;
			}
		}

		public double OppositeWall
		{
			get
			{
				return ((TrapDimControlModel)this._model).OppositeWall;
			}
			set
			{
				((TrapDimControlModel)this._model).OppositeWall = value;
			}
		}

		public double CeilingHeight
		{
			get
			{
				return ((TrapDimControlModel)this._model).CeilingHeight;
			}
			set
			{
				((TrapDimControlModel)this._model).CeilingHeight = value;
			}
		}
	}
}
