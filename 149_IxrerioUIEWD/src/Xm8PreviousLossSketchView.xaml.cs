/*
 * Shows a previous-loss sketch view model's current sketch level in a preview element, filling it
 * on Loaded and emptying it on Unloaded.
 */
using System.Windows;
using Core.UI;
using Ixrerio.MP.EWD.ViewModel;

namespace Ixrerio.UI.EWD
{
	public partial class Xm8PreviousLossSketchView : ControlBase
	{
		public Xm8PreviousLossSketchView()
		{
			this.InitializeComponent();

            this.Loaded += Xm8PreviousLossSketchView_Loaded;
            this.Unloaded += Xm8PreviousLossSketchView_Unloaded;
		}

        void Xm8PreviousLossSketchView_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = this.DataContext as PreviousLossXm8SketchViewModel;
            if (vm != null)
            {
                // The content is set once per load, so later changes to CurrentSketchLevel appear
                // only after the next Loaded. A DataContext of another type leaves the content
                // untouched.
                this._sketchPreview.Content = vm.CurrentSketchLevel; 
            }
        }

        void Xm8PreviousLossSketchView_Unloaded(object sender, RoutedEventArgs e)
        {
            if (this._sketchPreview != null)
            {
                this._sketchPreview.Content = null; 
            }
        }

	}
}
