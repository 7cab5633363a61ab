/*
 * Wraps a SketchPreferencesModel and adds only its change flags to what PreferencesPresenterBase
 * provides.
 */
using Ixrerio.MP.ControlCenter.Data.Preferences.Sketch;
using Ixrerio.MP.ControlCenter.Model.Preferences.Sketch;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences.Sketch
{
  public class SketchPreferencesPresenter : PreferencesPresenterBase<SketchPreferencesDataChanged>
  {
    #region Constructors
    public SketchPreferencesPresenter(SketchPreferencesModel model) : base(model)
    {
    }
    #endregion Constructors

    #region Properties
    /// <summary>
    /// Null when the base model is not a SketchPreferencesModel, because the ?. access stops before
    /// reading the flags.
    /// </summary>
    public SketchPreferencesDataChanged PreferenceChangeFlags => (_model as SketchPreferencesModel)?.PreferenceChangeFlags;
    #endregion Properties
  }
}
