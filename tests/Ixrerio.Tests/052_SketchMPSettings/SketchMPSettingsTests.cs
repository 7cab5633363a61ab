/*
 * Checks the sketch display page's presenter in both directions. The first test has one presenter
 * save changed values into a preference object and raise change flags. The preferences are then
 * turned into a string, parsed into a fresh object and loaded by a second presenter. The second
 * test loads preferences that differ from the model's own in one value and checks that only that
 * value's flag is raised.
 */
using Core.Data;
using Sketch.Interface;
using Sketch.MP.Settings.Model;
using Sketch.MP.Settings.Presenter;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Sketch.MP.Settings' display page: the presenter writes the page's values into the sketch
    /// preferences, which the program keeps as their serialized name/value list (the SketchOptions
    /// string of the preference data) and reads back into a page.
    /// </summary>
    public class SketchMPSettingsTests
    {
        [Fact]
        public void ViewPageSavesAndReloadsSettings()
        {
            var stored = new UserPreferences();
            var flags = new PreferenceChanges.SketchGeneralViewChangeFlags();
            // The model works on its own default preferences; stored is a separate object that
            // only SaveSkData writes into, and flags collects what the save reports as changed.
            var page = new SketchViewPresenter(new SketchViewModel(new UserPreferences(), flags, false));
            // Picks the highest valid rounding index, for example 2 when there are three choices.
            int lastRounding = page.RoundingOptions.Count - 1;
            // Taking the opposite of the default makes the saved grid value one that the flag and
            // the reload can tell apart from an unchanged one.
            bool grid = !stored.Grid;

            page.BaseFontSize = 17;
            page.ShowGrid = grid;
            page.SelectedMeasurementRounding = lastRounding;
            page.SaveSkData(stored);
            string saved = stored.SerializeToList();

            var reloaded = new UserPreferences();
            reloaded.Deserialize(saved);
            // No flag set is given, since this presenter only reads the values back.
            var again = new SketchViewPresenter(new SketchViewModel(new UserPreferences(), null, false));
            again.LoadSkData(reloaded);

            // These are the flags of the first presenter, raised by its save.
            Assert.True(flags.BaseFontSizeChanged && flags.ShowGridChanged && flags.MeasurementRoundingChanged);
            Assert.Equal(17, again.BaseFontSize);
            Assert.Equal(grid, again.ShowGrid);
            Assert.Equal(lastRounding, again.SelectedMeasurementRounding);
        }

        [Fact]
        public void LoadingRaisesOnlyTheFlagsOfValuesThatDiffer()
        {
            var current = new UserPreferences();
            // Only the font size differs, 3 above the default: a default of 12 is loaded as 15.
            // Grid and measurement font size keep their defaults.
            var other = new UserPreferences { BaseFontSize = current.BaseFontSize + 3 };
            var flags = new PreferenceChanges.SketchGeneralViewChangeFlags();

            // current is the model's own preference object, so the load compares other against it
            // value by value.
            new SketchViewPresenter(new SketchViewModel(current, flags, false)).LoadSkData(other);

            Assert.True(flags.BaseFontSizeChanged);
            Assert.False(flags.ShowGridChanged);
            Assert.False(flags.MeasurementFontSizeChanged);
        }
    }
}
