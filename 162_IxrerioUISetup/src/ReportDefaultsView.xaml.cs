/*
 * Connects the report-defaults screen to a ReportsPresenter. Initialize stores the presenter,
 * passes its RTF presenter to the embedded editor, makes it the data context, calls Initialized,
 * and then initializes the resequence settings control.
 */
namespace Ixrerio.UI.Setup
{
    using Core.UI;
    using Core.Sys;
    using Ixrerio.MP.Proj.Presenter.Preferences;
    using Ixrerio.MP.Proj.Model.Preferences;

    /// <summary>
    ///     ReportDefaultsView provides an interface for setting report default values.
    /// </summary>
    public partial class ReportDefaultsView : ControlBase, IViewControl<ReportsPresenter, ReportsModel>
    {
        #region fields

        private ReportsPresenter _presenter;
        #endregion

        #region constructors & destructors
        public ReportDefaultsView()
        {
            InitializeComponent();
        }
        #endregion

        #region methods
        public void Initialize(ReportsPresenter presenter)
        {
            _presenter = presenter;
            // A null presenter returns early, so the editor, data context and resequence control
            // all stay unbound.
            if (_presenter == null)
            {
                return;
            }

            _rtfEditor.Initialize(presenter.RtfPresenter);
            DataContext = _presenter;
            _presenter.Initialized();
            _resequenceSettings.Initialize(_presenter.ResequenceSettingsPresenter);
        }
        #endregion
    }
}
