/*
 * Keeps a sorted local list of level property data and routes level changes to the workspace
 * controller and the sketch document. RefreshLevelList replaces the list from the controller,
 * ordered by falling elevation. AddLevelToDoc and UpdateLevel also patch the list, while CopyLevel
 * and DeleteLevel change the document without reloading it. The selected level comes from the
 * controller's current level, with the first listed level as fallback.
 */
using Sketch;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.UI.Logic;
using Shared.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Ixrerio.Data.Res;

namespace Ixdalor.Helpers.SketchHelpers
{
    public class SketchLevelHelper : ISketchLevelHelper
    {
        private WorkspaceController _workspaceController;
        private WorkspaceModel _workspaceModel;

        public long SelectedLevelID => GetSelectedLevelId();

        public List<LevelPropData> Levels { get; private set; }

        public bool IsAllLevelsAvailable => _workspaceController.ViewIs3D && Levels.Count > 1;

        public bool IsAllLevelsSelected => _workspaceController.DisplayingAllLevels && IsAllLevelsAvailable;

        private LevelComparer comparer = new LevelComparer();

        /// <summary>
        /// RefreshLevelList must run here, because the properties and every method read Levels,
        /// which is null until it is loaded.
        /// </summary>
        public SketchLevelHelper(WorkspaceController workspaceController, WorkspaceModel workspaceModel)
        {
            _workspaceController = workspaceController;
            _workspaceModel = workspaceModel;
            RefreshLevelList();
        }

        /// <summary>
        /// Records an undo step before the controller adds the level, then writes the new ID back
        /// into levelData. Only the first level still at GrpID 0 is inserted into grouping. Levels
        /// is then pushed to the controller, reloaded and re-sorted, and the new level is selected.
        /// </summary>
        public void AddLevelToDoc(LevelPropData levelData, bool addAbove)
        {
            Levels.Add(levelData);
            _workspaceController.AddUndo();
            _workspaceController.AddLevel(levelData.Name, levelData.Code, levelData.Elevation, addAbove, StructureType.None, out long levelID, false, -1);
            levelData.ID = levelID;
            IEnumerable<Level> levels = _workspaceModel.GetWrapDoc(_workspaceModel.AppDoc.CurrDocIndex).SktDoc.GetAllLevels();
            foreach (Level level in levels)
            {
                if (level.GrpID == 0)
                {
                    level.InsertLevelIntoGrouping();
                    break;
                }
            }
            _workspaceController.UpdateLevelsWithLevelPropData(Levels);
            RefreshLevelList();
            SelectLevel(levelData.ID);
        }

        public LevelPropData GetCurrentLevel()
        {
            return Levels.SingleOrDefault(l => l.ID == (long)_workspaceController.CurrentSketchLevelID);
        }

        public void RefreshLevelList()
        {
            Levels = _workspaceController.GetLevelPropData();
            Levels.Sort(comparer);
        }

        /// <summary>
        /// For example, "Main Floor!" becomes "Main_Floor": spaces turn into underscores and \W
        /// removes non-word characters. If that code is taken, the loop tries "Main_Floor_1",
        /// "Main_Floor_2" and so on, and the winning code is returned upper-cased, such as
        /// "MAIN_FLOOR_1".
        /// </summary>
        public string GenUniqueLevelCodeFromName(string name, int originalLevelPosition)
        {
            string andReplace = Regex.Replace(name.Replace(' ', '_'), @"\W", string.Empty);
            string candidateCode = andReplace;
            int suffixNumber = 0;
            while (!IsLevelCodeUnique(candidateCode, originalLevelPosition))
            {
                ++suffixNumber;
                candidateCode = andReplace + "_" + suffixNumber;
            }
            return candidateCode.ToUpper();
        }

        /// <summary>
        /// Compares case-insensitively, so "main" clashes with "MAIN". originalLevelPosition is an
        /// index into the sorted Levels list, and that entry is skipped so a level keeps its own
        /// code; passing -1 checks against every level.
        /// </summary>
        public bool IsLevelCodeUnique(string code, int originalLevelPosition)
        {
            for (int index = 0; index < Levels.Count; ++index)
            {
                if (index != originalLevelPosition && Levels[index].Code.Equals(code, System.StringComparison.CurrentCultureIgnoreCase))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Pushes only the changed level to the controller, then replaces the local entry at the
        /// same position without re-sorting. The id must be present in Levels.
        /// </summary>
        public void UpdateLevel(long id, LevelPropData levelData)
        {
            List<LevelPropData> temp = new List<LevelPropData>();
            temp.Add(levelData);
            _workspaceController.UpdateLevelsWithLevelPropData(temp);
            int index = Levels.FindIndex(level => level.ID == id);
            Levels[index] = levelData;
        }

        /// <summary>
        /// Names the copy from the source name plus the COPY resource text, appending 1, 2 and so
        /// on until no level in the document has that name. It then derives a unique code while
        /// skipping the source's own position. The copy is added above, at the current level's
        /// floor elevation, and the source level, not the copy, is selected afterwards.
        /// </summary>
        public void CopyLevel(long id)
        {
            int originalLevelPosition = Levels.FindIndex(levelToFind => levelToFind.ID == id);
            LevelPropData sourceLevel = Levels[originalLevelPosition];
            WorkspaceController workspaceController = _workspaceController;
            LevelPropData levelPropData = sourceLevel;

            if (levelPropData != null)
            {
                long levelID = 0;

                string name = levelPropData.Name + " " + RS.COPY;
                for (int i = 1; workspaceController.SktDoc.GetLevelByUIName(name) != null; ++i)
                    name = levelPropData.Name + " " + RS.COPY + " " + i.ToString();

                string code = GenUniqueLevelCodeFromName(name, originalLevelPosition);
                workspaceController.AddLevel(name, code, workspaceController.GetCurrentLevel().FloorElev, true, StructureType.None, out levelID, true, levelPropData.ID);

                SelectLevel(levelPropData.ID);
            }
        }

        /// <summary>
        /// Returns false when the ID is unknown or there are fewer than two levels. Otherwise the
        /// current level moves to the level above, or below when the level above is 0, before a
        /// Copy command performs the delete.
        /// </summary>
        public bool DeleteLevel(long levelID)
        {
            int currentSketchDocIndex = _workspaceController.CurrentSketchDocIndex;
            Document sktDoc = _workspaceModel.AppDoc.GetWrapDoc(currentSketchDocIndex).SktDoc;
            Level levelByID = sktDoc.GetLevelByID((SktID)levelID);
            if (levelByID == null)
                return false;
            IEnumerable<Level> allLevels = sktDoc.GetAllLevels();
            Structure parent = (Structure)levelByID.Parent;
            if (allLevels.Count<Level>() < 2)
                return false;
            long newCurrentLevelId = (long)parent.GetLevelAbove((SktID)levelID);
            if (newCurrentLevelId == 0L)
                newCurrentLevelId = (long)parent.GetLevelBelow((SktID)levelID);
            _workspaceController.SetCurrentLevel(newCurrentLevelId);
            Selections selections = new Selections();
            Selection selection = new Selection(levelByID);
            if (selections.Contains(selection))
                return false;
            selections.Add(selection);
            uint error = 0;
            return new Copy(sktDoc, levelByID.ID, selections, 0L, null).Delete(ref error);
        }

        public void SelectLevel(long id)
        {
            // The controller and the levels tab are touched only when the level actually changes,
            // but all-levels display is switched off on every call.
            if (SelectedLevelID != id)
            {
                _workspaceController.SetCurrentLevel(id);
                _workspaceController.SendUINotification(UINotification.UPDATE_LEVELS_TAB);
            }
            _workspaceController.SetDisplayAllLevels(false);
        }

        public LevelPropData CreateLevelPropData()
        {
            List<LevelPropData> temp = Levels;
            int index = temp.FindIndex(level => level.ID == SelectedLevelID);
            return temp[index];
        }

        /// <summary>
        /// Falls back to the first entry of the sorted list, the highest level, when the current ID
        /// is zero or negative or when there is only one level. With an empty list, that fallback
        /// yields 0.
        /// </summary>
        private long GetSelectedLevelId()
        {
            long? currentLevelId = (long?)_workspaceController.GetCurrentLevel()?.ID;
            long minValidId = 0;

            if (currentLevelId.GetValueOrDefault() <= minValidId & currentLevelId.HasValue || Levels.Count == 1)
                return Levels.FirstOrDefault()?.ID ?? 0;

            return currentLevelId.Value;
        }

        public void SelectAllLevels()
        {
            _workspaceController.SetDisplayAllLevels(true);
        }

        /// <summary>
        /// Orders by elevation from highest to lowest, then by code in reverse case-insensitive
        /// order. For example, elevations 10 and 0 put 10 first, and two levels at equal elevation
        /// with codes A and B put B first.
        /// </summary>
        private class LevelComparer : IComparer<LevelPropData>
        {
            public int Compare(LevelPropData p1, LevelPropData p2)
            {
                double elevation1 = p1.Elevation;
                double elevation2 = p2.Elevation;
                return elevation1 != elevation2 ? (elevation1 > elevation2 ? -1 : 1)
                                                : string.Compare(p2.Code, p1.Code, System.StringComparison.CurrentCultureIgnoreCase);
            }
        }
    }
}
