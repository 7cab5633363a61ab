/*
 * Implements ISketchLevelHelper with members that do nothing: commands are empty, queries return
 * 0, false or null, and DeleteLevel always returns false.
 */
using System.Collections.Generic;
using Sketch.Interface;

namespace Ixdalor.Helpers.SketchHelpers
{
    public class NullSketchLevelHelper : ISketchLevelHelper
    {
        public long SelectedLevelID => 0;

        public bool IsAllLevelsAvailable => false;

        public bool IsAllLevelsSelected => false;

        public void AddLevelToDoc(LevelPropData levelData, bool addAbove)
        {
        }

        public void CopyLevel(long id)
        {
        }

        public LevelPropData CreateLevelPropData()
        {
            // Returns null, so callers must handle a missing level.
            return null;
        }

        public bool DeleteLevel(long levelID)
        {
            return false;
        }

        public string GenUniqueLevelCodeFromName(string name, int originalLevelPosition)
        {
            return null;
        }

        public LevelPropData GetCurrentLevel()
        {
            return null;
        }

        public void RefreshLevelList()
        {
        }

        public void SelectAllLevels()
        {
        }

        public void SelectLevel(long id)
        {
        }

        public void UpdateLevel(long id, LevelPropData levelData)
        {
        }

        /// <summary>
        /// Unlike the other queries, this returns a real, empty list created once per instance, so
        /// callers can enumerate it without a null check.
        /// </summary>
        public List<LevelPropData> Levels { get; } = new List<LevelPropData>();
    }
}
