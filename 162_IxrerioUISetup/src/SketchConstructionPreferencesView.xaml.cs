namespace Ixrerio.UI.Setup
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using Core.UI;
    using Telerik.Windows.Controls;
    using Ixrerio.MP.Proj;
    using Ixrerio.MP.Proj.Model.Preferences.Sketch;
    using Ixrerio.MP.Proj.Presenter.Preferences.Sketch;
    
    [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class SketchConstructionPreferencesView : Core.UI.ControlBase, Ixrerio.MP.Proj.IPreferencePageView<Ixrerio.MP.Proj.Presenter.Preferences.Sketch.SketchConstructionPresenter, Ixrerio.MP.Proj.Model.Preferences.Sketch.SketchConstructionModel>, Core.Sys.IViewControl<Ixrerio.MP.Proj.Presenter.Preferences.Sketch.SketchConstructionPresenter, Ixrerio.MP.Proj.Model.Preferences.Sketch.SketchConstructionModel>, System.Windows.Markup.IComponentConnector {

        /// LayoutRoot Name Field
        internal System.Windows.Controls.StackPanel LayoutRoot;

        /// _profileRbn Name Field
        internal System.Windows.Controls.RadioButton _profileRbn;

        /// _contrTbk Name Field
        internal System.Windows.Controls.TextBlock _contrTbk;

        /// _label1 Name Field
        internal System.Windows.Controls.TextBlock _label1;

        /// _userRbn Name Field
        internal System.Windows.Controls.RadioButton _userRbn;

        /// _allowTbk Name Field
        internal System.Windows.Controls.TextBlock _allowTbk;

        /// _regionGbx Name Field
        internal Telerik.Windows.Controls.GroupBox _regionGbx;

        /// _smartList Name Field
        internal Ixrerio.UI.Setup.SketchConstructionSL _smartList;

        private bool _contentLoaded;

        public SketchConstructionPreferencesView() {
            this.InitializeComponent();
        }
        
        public void Initialize(SketchConstructionPresenter presenter) {
            base.DataContext = presenter;
            presenter.Initialized();
            presenter.SLPresenter.SmartListPresenter.ShowGroupPanel = false;
            this._smartList.Initialize(presenter.SLPresenter);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (this._contentLoaded) {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.Setup;component/sketchconstructionpreferencesview.xaml", System.UriKind.Relative);

#line 1 "..\..\..\Xm8.UI.Setup\v44\Preferences\Sketch\Construction\SketchConstructionPreferencesView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);

#line default
#line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                this.LayoutRoot = ((System.Windows.Controls.StackPanel)(target));
                return;
            case 2:
                this._profileRbn = ((System.Windows.Controls.RadioButton)(target));
                return;
            case 3:
                this._contrTbk = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 4:
                this._label1 = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 5:
                this._userRbn = ((System.Windows.Controls.RadioButton)(target));
                return;
            case 6:
                this._allowTbk = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 7:
                this._regionGbx = ((Telerik.Windows.Controls.GroupBox)(target));
                return;
            case 8:
                this._smartList = ((Ixrerio.UI.Setup.SketchConstructionSL)(target));
                return;
            }
            this._contentLoaded = true;
        }

    }
}
