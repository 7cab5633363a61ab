/*
 * A preferences page for system settings that holds no data of its own. Initialize stores the
 * presenter, binds it as the data context and lets it finish its setup. Saving and loading are
 * forwarded to the presenter, so Initialize must run before SaveSkData or LoadSkData.
 */
using System.Windows;
using System.Windows.Controls;
using Sketch.MP.Settings.Presenter;
using Sketch.Interface;
using Core.Sys;
using Sketch.MP.Settings.Model;

namespace Sketch.UI.Settings
{
    public partial class SketchSystemPreferencesView : SketchOptionsCtrl,
                                                  IViewControl<SketchSystemPresenter, SketchSystemModel>
    {
        #region Private Members

        private SketchSystemPresenter _presenter;
        #endregion

        #region Constructor

        public SketchSystemPreferencesView()
        {
            InitializeComponent();
        }

        public void Initialize([NotNull]SketchSystemPresenter presenter)
        {
            this._presenter = presenter;
            this.DataContext = presenter;
            // This is called after DataContext is assigned, so whatever the presenter does in
            // Initialized happens once the view is already bound to it.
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
