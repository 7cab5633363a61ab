/*
 * Exposes four wall and ceiling height values of a TriDimControlModel as read/write properties
 * that pass straight through to the model given to the constructor, with no checks or conversion.
 */
using Ixrerio.MP.Proj.Model.Dim;

namespace Ixrerio.MP.Proj.Presenter.Dim
{
	public class TriDimControlPresenter : BaseDimControlPresenter
	{
		public double LongestWall
		{
			get
			{
				// Every access casts the base model, so any model type other than
				// TriDimControlModel would throw InvalidCastException here.
				return ((TriDimControlModel)this._model).LongestWall;
			}
			set
			{
				((TriDimControlModel)this._model).LongestWall = value;
			}
		}

		public double LongWall
		{
			get
			{
				return ((TriDimControlModel)this._model).LongWall;
			}
			set
			{
				((TriDimControlModel)this._model).LongWall = value;
			}
		}

		public double ShortWall
		{
			get
			{
				return ((TriDimControlModel)this._model).ShortWall;
			}
			set
			{
				((TriDimControlModel)this._model).ShortWall = value;
			}
		}

		public double CeilingHeight
		{
			get
			{
				return ((TriDimControlModel)this._model).CeilingHeight;
			}
			set
			{
				((TriDimControlModel)this._model).CeilingHeight = value;
			}
		}

		/// <summary>
		/// Only passes the model to the base class; the cast properties above depend on it being a
		/// TriDimControlModel.
		/// </summary>
		public TriDimControlPresenter(TriDimControlModel model) : base(model)
		{
		}
	}
}
