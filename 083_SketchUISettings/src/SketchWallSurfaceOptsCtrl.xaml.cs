/*
 * Shows the wall-surface options page, binds it to a presenter and passes option reads and writes
 * through to that presenter. Every member checks for a missing presenter: before Initialize,
 * GetOpts returns null, SetFields does nothing and GetAll returns false. GetAll fills the
 * dictionary only when the current options differ, as judged by CompareData.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Core.Sys.Windows;
using Core.Sys.NoRes;
using Core.UI;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.MP.Settings;
using Sketch.MP.Settings.Model;
using Sketch.MP.Settings.Presenter;

namespace Sketch.UI.Settings
{
	public partial class SketchWallSurfaceOptsCtrl: SketchOptionsCtrl, IPreferencePageView<SketchWallSurfaceOptsCtrlPresenter, SketchWallSurfaceOptsCtrlModel>, IWallSurfaceConstrView
	{
		#region public methods
		public SketchWallSurfaceOptsCtrl()
		{
			this.InitializeComponent();
			// Makes the scroll viewer scroll by pixels rather than by whole items.
			_scrollViewer.CanContentScroll = false;
		}

		public void Initialize(SketchWallSurfaceOptsCtrlPresenter presenter)
		{
			_wallSurfPresenter = presenter;
			DataContext = presenter;
		}

		public IWallSurfaceConstrOpts GetOpts()
		{
			if( _wallSurfPresenter != null )
			{
				return _wallSurfPresenter.GetOpts();
			}

			return null;
		}

		public void SetFields(IWallSurfaceConstrOpts opts)
		{
			if( _wallSurfPresenter != null )
			{
				_wallSurfPresenter.SetFields( opts );
			}
		}

		public override bool GetAll(Dictionary<string, object> opts)
		{
			if( _wallSurfPresenter != null )
			{
				SketchOpts so = _wallSurfPresenter.Opts;

				// Options are copied only when CompareData gives a nonzero result; returning true
				// then tells the caller that opts was filled.
				if( CompareData(so) != 0)
				{
					so.GetAll( opts );
					return true;
				}
			}

			return false;
		}
		#endregion

		private SketchWallSurfaceOptsCtrlPresenter _wallSurfPresenter;
	}
}
