/*
 * Binds the drop-down view to its presenter, after letting the presenter finish its own
 * initialization.
 */
using System;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;

namespace Core.UI {

	/// <summary>
	/// Interaction logic for SketchMeasureDropDownView.xaml
	/// </summary>
	public partial class SketchMeasureDropDownView : ControlBase, IViewControl<SketchMeasureDropDownPresenter, SketchMeasureDropDownModel> {
		public SketchMeasureDropDownView() {
			InitializeComponent();
		}

		#region IViewControl<SketchMeasureDropDownPresenter, SketchMeasureDropDownModel> Implementation

		public void Initialize(SketchMeasureDropDownPresenter presenter) {
			if (presenter == null) {
				throw new ArgumentNullException("presenter");
			}
			presenter.Initialized();
			// Clearing the context first makes bindings re-evaluate even when the same presenter
			// is passed again. Assigning an equal value would raise no change.
			this.DataContext = null;
			this.DataContext = presenter;
		}

		#endregion

	}
}
