/*
 * Provides the sketch preferences page model, whose save runs the selected menu's pre-refresh save
 * action and whose refresh does nothing.
 */
using Ixrerio.MP.ControlCenter.Data.Preferences.Sketch;
using Ixrerio.MP.Low.Menu;


namespace Ixrerio.MP.ControlCenter.Model.Preferences.Sketch
{
  public class SketchPreferencesModel : PreferencesModelBase<SketchPreferencesDataChanged>
  {
    public SketchPreferencesModel(MenuItem menuItem) : base(menuItem)
    {
    }

    protected override void PerformSave()
    {
      // Each link is null-conditional, so saving silently does nothing when no menu or action is
      // set.
      MenuItem?.SelectedMenu?.SaveBeforeRefreshAction?.Invoke();
    }

    public SketchPreferencesDataChanged PreferenceChangeFlags => ChangeFlags;

    public override void Refresh()
    {
    }
  }
}
