/*
 * Exposes eight tray dimensions of a TrayDimControlModel as pass-through properties and connects
 * the model's focus requests and change notices to the view. The view assigns the five SetFocus
 * delegates, and Initialized adds each one to the model's delegate of the same name. Model
 * PropertyChanged notices are relayed through OnChange. The delegates must be assigned before
 * Initialized runs, because += combines the value they hold at that moment, so assigning them
 * later has no effect on the model.
 */
using Ixrerio.MP.Proj.Model.Dim;
using System;

namespace Ixrerio.MP.Proj.Presenter.Dim
{
	public class TrayDimControlPresenter : BaseDimControlPresenter
	{
		/// <summary>
		/// Assigned by the view before Initialized; if it is still null then, nothing is added to
		/// the model's delegate.
		/// </summary>
		public Action SetFocusCeilWidith;

		public Action SetFocusOpeningWidth;

		public Action SetFocusRecessedCeilingWidth;

		public Action SetFocusOpeningLength;

		public Action SetFocusRecessedCeilingLength;

		/// <summary>
		/// Refers to the same object as base._model, kept with its concrete type so Initialized can
		/// subscribe without casting.
		/// </summary>
		private TrayDimControlModel _trayModel;

		public double CeilingLength
		{
			get
			{
				return ((TrayDimControlModel)base._model).CeilingLength;
			}
			set
			{
				((TrayDimControlModel)this._model).CeilingLength = value;
			}
		}

		public double OpeningLength
		{
			get
			{
				return ((TrayDimControlModel)base._model).OpeningLength;
			}
			set
			{
				((TrayDimControlModel)this._model).OpeningLength = value;
			}
		}

		public double RecessedCeilingLength
		{
			get
			{
				return ((TrayDimControlModel)base._model).RecessedCeilingLength;
			}
			set
			{
				((TrayDimControlModel)this._model).RecessedCeilingLength = value;
			}
		}

		public double CeilingWidth
		{
			get
			{
				return ((TrayDimControlModel)base._model).CeilingWidth;
			}
			set
			{
				((TrayDimControlModel)this._model).CeilingWidth = value;
			}
		}

		public double OpeningWidth
		{
			get
			{
				return ((TrayDimControlModel)base._model).OpeningWidth;
			}
			set
			{
				((TrayDimControlModel)this._model).OpeningWidth = value;
			}
		}

		public double OpeningHeight
		{
			get
			{
				return ((TrayDimControlModel)base._model).OpeningHeight;
			}
			set
			{
				((TrayDimControlModel)this._model).OpeningHeight = value;
			}
		}

		public double WallHeight
		{
			get
			{
				return ((TrayDimControlModel)base._model).WallHeight;
			}
			set
			{
				((TrayDimControlModel)this._model).WallHeight = value;
			}
		}

		public double RecessedCeilingWidth
		{
			get
			{
				return ((TrayDimControlModel)base._model).RecessedCeilingWidth;
			}
			set
			{
				((TrayDimControlModel)this._model).RecessedCeilingWidth = value;
			}
		}

		public TrayDimControlPresenter(TrayDimControlModel model) : base (model)
		{
			this._trayModel = model;
		}

		public override void Initialized()
		{
			// Each call adds another copy of every delegate and handler to the model.
			this._trayModel.SetFocusCeilWidith += this.SetFocusCeilWidith;
			this._trayModel.SetFocusOpeningLength += this.SetFocusOpeningLength;
			this._trayModel.SetFocusOpeningWidth += this.SetFocusOpeningWidth;
			this._trayModel.SetFocusRecessedCeilingWidth += this.SetFocusRecessedCeilingWidth;
			this._trayModel.SetFocusRecessedCeilingLength += this.SetFocusRecessedCeilingLength;
			// The property name is passed unchanged to base.OnChange, so the presenter reports the
			// model's own property names.
			this._trayModel.PropertyChanged += new Action<string>(this._trayModel_PropertyChanged);
		}

		private void _trayModel_PropertyChanged(string propertyName)
		{
			base.OnChange(propertyName);
		}
	}
}
