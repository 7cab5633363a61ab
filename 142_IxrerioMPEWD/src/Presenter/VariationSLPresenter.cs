/*
 * Dialog presenter over a VariationSLModel: it builds a SmartListPresenter on the same model,
 * closes the window when the model raises CloseDialog, and re-raises the model's
 * ShowItemActivityView requests to its own subscribers.
 */
using System;

using Core.MP.Presenter;
using Core.Sys;

using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.MP.EWD.Presenter
{
	public class VariationSLPresenter : PresenterDialog<VariationSLModel>
	{
		public event Action<ItemActivityPresenter> ShowItemActivityView;

		public SmartListPresenter SlPresenter { get; set; }

		#region ACCESSORS
		public string WindowText
		{
			get
			{
				return _model.WindowText;
			}
			set
			{
				_model.WindowText = value;
			}
		}
		#endregion

		#region CONSTRUCTORS
		public VariationSLPresenter( VariationSLModel model )
			: base( model )
		{
			SlPresenter = new SmartListPresenter( _model, false );
			_model.CloseDialog += new VoidDelegate( _model_CloseDialog );
			_model.ShowItemActivityView += ( OnShowItemActivityView );
		}
		#endregion

		#region INITIALIZED
		public override void Initialized()
		{
		}
		#endregion

		void _model_CloseDialog()
		{
			CloseWindow();
		}

		void OnShowItemActivityView( ItemActivityPresenter presenter )
		{
			ShowItemActivityView.RunAction( presenter );
		}

		/// <summary>
		/// Call before dropping the presenter so the model stops forwarding activity-view requests
		/// to it.
		/// </summary>
		public void CleanUp()
		{
			if( _model != null )
			{
				_model.ShowItemActivityView -= ( OnShowItemActivityView );
			}
		}
	}
}
