/*
 * Windows-based host typed to RegionalSettingsPresenter and RegionalSettingsModel, running
 * LanguageReplacer on itself during construction.
 */
namespace Ixrerio.UI.Setup
{
    using System;
    using Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction;
    using Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction;
    using Ixrerio.UI.Global;

    public class RegionalSettingsControlsViewWrapper : Core.UI.WindowBase<RegionalSettingsPresenter, RegionalSettingsModel>
    {
        #region Constructors (1) 

        public RegionalSettingsControlsViewWrapper()
        {
            Core.UI.LanguageReplacer.Replace(this);
        }

        #endregion Constructors 

    }
}
