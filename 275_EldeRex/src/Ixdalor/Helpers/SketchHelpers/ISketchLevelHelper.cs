using Shared.Data;
using Sketch.Interface;
using System.Collections.Generic;

namespace Ixdalor.Helpers.SketchHelpers
{
    /// <summary>
    /// Selects, adds, edits and deletes sketch levels.
    /// </summary>
    public interface ISketchLevelHelper
    {
        /// <summary>
        /// Returns id of selected level.
        /// </summary>
        long SelectedLevelID { get; }

        /// <summary>
        /// Returns the list of all levels in sketch.
        /// </summary>
        List<LevelPropData> Levels { get; }

        /// <summary>
        /// Use this to add the given level to the current doc,
        /// </summary>
        /// <param name="levelData"></param>
        void AddLevelToDoc(LevelPropData levelData, bool addAbove);

        /// <summary>
        /// Returns level data for the currently selected level.
        /// </summary>
        /// <returns></returns>
        LevelPropData GetCurrentLevel();
        void RefreshLevelList();
        /// <summary>
        /// Unlike the dialog listener, this overload takes the original level position as an int.
        /// </summary>
        string GenUniqueLevelCodeFromName(string name, int originalLevelPosition);
        /// <summary>
        /// Returns a bool, so the delete can fail.
        /// </summary>
        bool DeleteLevel(long levelID);
        void CopyLevel(long id);
        void UpdateLevel(long id, LevelPropData levelData);
        void SelectLevel(long id);

        /// <summary>
        /// Gets the level data based upon the current preferences and initiliazes.
        /// </summary>
        /// <returns></returns>
        LevelPropData CreateLevelPropData();

        /// <summary>
        /// IsAllLevelsAvailable tells whether all levels can be selected at once, and
        /// IsAllLevelsSelected whether they are.
        /// </summary>
        bool IsAllLevelsAvailable { get; }

        bool IsAllLevelsSelected { get; }

        void SelectAllLevels();
    }
}
