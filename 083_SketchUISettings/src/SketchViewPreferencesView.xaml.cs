/*
 * A preferences page for view settings. Initialize stores the presenter, makes it the binding
 * source and signals it once it is bound. SaveSkData and LoadSkData forward the preferences object
 * straight to that presenter, so they depend on Initialize having run first.
 */
using System.Windows;
using System.Windows.Controls;
using Sketch.MP.Settings;
using Sketch.MP.Settings.Presenter;
using Sketch.Interface;
using Core.Sys;
using Sketch.MP.Settings.Model;

namespace Sketch.UI.Settings
{
    public partial class SketchViewPreferencesView : SketchOptionsCtrl,
                                                  IPreferencePageView<SketchViewPresenter, SketchViewModel>
    {
        #region Private Members
        private SketchViewPresenter _presenter;
        #endregion

        #region Constructor

        public SketchViewPreferencesView()
        {
            InitializeComponent();
        }

        public void Initialize([NotNull]SketchViewPresenter presenter)
        {
            // The cast is to the parameter's own declared type, so _presenter simply holds the
            // same reference as presenter.
            this._presenter = presenter as SketchViewPresenter;
            this.DataContext = presenter;
            presenter.Initialized();
        }


        public override void SaveSkData([NotNull]Sketch.CoreInterface.Preferences prefs)
        {
            _presenter.SaveSkData(prefs);
        }
        public override void LoadSkData([NotNull]Sketch.CoreInterface.Preferences prefs)
        {
            _presenter.LoadSkData(prefs);
        }
        #endregion
    }
}
