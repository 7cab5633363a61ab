/*
 * Fence construction options page that binds itself to its presenter, forwards option reads and
 * writes to it, and localizes its text under its own key when constructed.
 */
using Core.Sys;
using Core.UI;

using Label = Telerik.Windows.Controls.Label;
using GroupBox = Telerik.Windows.Controls.GroupBox;

using Sketch.MP.Settings;
using Sketch.MP.Settings.Model;
using Sketch.MP.Settings.Presenter;
using System.Windows.Controls;
using Sketch.Interface;
using System.Collections.Generic;

namespace Sketch.UI.Settings
{
	public partial class SketchFenceOptsCtrl : SketchOptionsCtrl, IPreferencePageView<SketchFenceOptsCtrlPresenter, SketchFenceOptsCtrlModel>
	{
		private SketchFenceOptsCtrlPresenter _fencePresenter;

		public SketchFenceOptsCtrl()
		{
			InitializeComponent();
            LanguageReplacer.Replace("Sketch.UI.Settings.SketchFenceOptsCtrl", this);
		}

		public void Initialize(SketchFenceOptsCtrlPresenter presenter)
		{
			_fencePresenter = presenter;
			DataContext = _fencePresenter;
		}

	 
		public IFenceConstrOpts GetOpts()
		{
			return _fencePresenter.GetOpts();
		}

		public void SetFields(IFenceConstrOpts opts)
		{
			_fencePresenter.SetFields(opts);
		}

		/// <summary>
		/// Adds the presenter's options to the dictionary only when CompareData on them returns
		/// nonzero. A zero result leaves the dictionary untouched and returns false, and otherwise
		/// it returns true. Initialize must have run first.
		/// </summary>
		public override bool GetAll(Dictionary<string, object> opts)
		{
			var sketchOpts = _fencePresenter.Opts;

			if (CompareData(sketchOpts) == 0)
				return false;
			
			sketchOpts.GetAll(opts);
			return true;
		}
	}
}
