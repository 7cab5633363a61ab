/*
 * Supports a level setup screen in a sketch workspace. It proposes uniquely named levels with
 * default heights from user preferences, turns height text into workspace units in metric or
 * imperial form, formats values back, and passes chosen levels to the workspace to generate
 * exterior walls. The dimension limits and converter are fixed from the metric setting at
 * construction, while IsMetric and LevelNames read the workspace on every access.
 */
using Core.Sys;
using Sketch.Busi;
using Sketch.Interface;
using Sketch.UI.Logic;
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Calculations;
using UnitConvert = Jalterel.Core.Project.Calculations.UnitConvert;

namespace Ixdalor.Helpers
{
    public interface IGenerateWallsHelper
    {
        void GenerateExteriorWalls(IEnumerable<LevelData> levels);

        LevelData GetUniqueLevel(List<string> levelNamesInUse);

        double MaxCeilingHeight { get; }
        double MinCeilingHeight { get; }
        bool IsMetric { get; }
        List<string> LevelNames { get; }

        string MakeString(double inValue);

        double GetJoistHeightInSKU(string joistHeight);
        double GetCeilingHeightInSKU(string ceilingHeight);
        double TotalHeight(IEnumerable<LevelData> levelsData);
        bool LevelsExist(IEnumerable<LevelData> levelData);
    }

    public class GenerateWallsHelper : IGenerateWallsHelper
    {
        private readonly IWorkspaceController _workspaceController;
        private readonly IUserPreferences _userPreferences;
        private readonly DimDefs _dimDefs;
        private readonly UnitConvert _converter;

        public GenerateWallsHelper(IWorkspaceController workspaceController, IUserPreferences userPreferences)
        {
            var isMetric = workspaceController.IsMetric;
            _workspaceController = workspaceController;
            _userPreferences = userPreferences;
            // Both are fixed to the metric setting read here, while the IsMetric property reads
            // the workspace again on each call.
            _dimDefs = DimDefs.GetDimDef(isMetric);

            _converter = new UnitConvert(isMetric);
        }

        public void GenerateExteriorWalls(IEnumerable<LevelData> levels)
        {
            // Only the level codes are needed; the names output is discarded.
            _workspaceController.GetLevelNamesAndCodes(out _, out var levelCodes);
            var errorMessageList = new List<string>();

            _workspaceController.GenerateExteriorWalls(levels.ToList(), levelCodes, errorMessageList);
        }

        public LevelData GetUniqueLevel(List<string> levelNamesInUse)
        {
            var levelName = GetUniqueName(levelNamesInUse);
            // The joist height default is ExtendSurfaceDownLength, the same default
            // GetJoistHeightInSKU falls back to.
            return new LevelData(levelName, _userPreferences.CeilingHeight, _userPreferences.ExtendSurfaceDownLength);
        }

        public double MaxCeilingHeight => _dimDefs.MaxCeilingHeight;
        public double MinCeilingHeight => _dimDefs.MinCeilingHeight;
        public bool IsMetric => _workspaceController.IsMetric;
        public List<string> LevelNames => _workspaceController.GetLevelPropData().Select(levelProp => levelProp.Name).ToList();

        public string MakeString(double inValue)
        {
            return _converter.MakeString(inValue, IsMetric ? ConvertFormat.Meters : ConvertFormat.FtInch);
        }

        public double GetJoistHeightInSKU(string joistHeight)
        {
            return GetValueInSketchUnits(joistHeight, _userPreferences.ExtendSurfaceDownLength);
        }

        public double GetCeilingHeightInSKU(string ceilingHeight)
        {
            return GetValueInSketchUnits(ceilingHeight, _userPreferences.CeilingHeight);
        }

        public double TotalHeight(IEnumerable<LevelData> levelsData)
        {
            // Adds ceiling and joist height over all levels, so two levels of 8 plus 1 give 18,
            // and no levels give 0.
            return levelsData.Sum(x => x.CeilingHeight + x.JoistHeight);
        }

        public bool LevelsExist(IEnumerable<LevelData> levelData)
        {
            var newNames = levelData.Select(x => x.LevelName);
            // Intersect yields distinct names, so duplicate input names make the counts differ:
            // ["A","A"] with "A" existing gives 1 against 2, which is false. Empty input gives 0
            // against 0, which is true.
            var count = newNames.Intersect(LevelNames).Count();
            return count == newNames.Count();
        }

        /// <summary>
        /// Tries the RS.LEVEL text followed by 1, 2 and so on, and returns the first that is not in
        /// the list. If 1 and 2 are taken, it returns 3. Matching is exact and case-sensitive.
        /// </summary>
        string GetUniqueName(List<string> levelNamesInUse)
        {
            string levelName;
            var index = 1;
            do
            {
                levelName = $"{RS.LEVEL} {index++}";
            } while (levelNamesInUse.Contains(levelName));

            return levelName;
        }

        private double GetValueInSketchUnits(string valueString, double defaultValue)
        {
            // The default goes to the converter by ref, and the result is whatever the converter
            // leaves in it, so the preference value comes back unless the converter overwrites it.
            double value = defaultValue;
            if (_workspaceController.IsMetric)
            {
                _converter.MakeMetricUnit(valueString, ref value);
            }
            else
            {
                _converter.MakeUnit(valueString, ref value);
            }
            return value;
        }
    }
}
