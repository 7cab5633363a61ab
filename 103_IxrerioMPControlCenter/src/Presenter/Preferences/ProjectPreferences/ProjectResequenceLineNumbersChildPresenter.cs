/*
 * Binds two line-number resequence switches, on complete and on print, to the project preferences
 * model; each setter writes through and raises a change named after its property.
 */
using Ixrerio.MP.ControlCenter.Model.Preferences;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences.ProjectPreferences
{
    public class ProjectResequenceLineNumbersChildPresenter : ProjectPreferencesChildPresenterBase
    {
        #region Properties

        public bool ResequenceOnComplete
        {
            get
            {
                return Model.ResequenceOnComplete;
            }
            set
            {
                Model.ResequenceOnComplete = value;
                OnChange("ResequenceOnComplete");
            }
        }

        public bool ResequenceOnPrint
        {
            get
            {
                return Model.ResequenceOnPrint;
            }
            set
            {
                Model.ResequenceOnPrint = value;
                OnChange("ResequenceOnPrint");
            }
        }

        #endregion Properties

        #region Constructor

        public ProjectResequenceLineNumbersChildPresenter(ProjectPreferencesModel model) : base(model)
        {
        }

        #endregion Constructor

        #region Overrides

        /// <summary>
        /// Both values are read live from the model, so Refresh only raises a change notification
        /// with no property name.
        /// </summary>
        public override void Refresh()
        {
            OnChange();
        }

        #endregion Overrides
    }
}
