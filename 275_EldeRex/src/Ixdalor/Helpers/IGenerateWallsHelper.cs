using System.Collections.Generic;
using Sketch.Interface;

namespace Ixdalor.Helpers
{
    /// <summary>
    /// Defines functions responsible for fetching the exterior wall options of the current project
    /// </summary>
    public interface IGenerateWallsHelper
    {
        /// <summary>
        /// When true, heights are in metric units.
        /// </summary>
        bool IsMetric { get; }

        /// <summary>
        /// The generated ceiling height must stay between MinCeilingHeight and MaxCeilingHeight.
        /// </summary>
        double MaxCeilingHeight { get; }
        double MinCeilingHeight { get; }

        void GenerateExteriorWalls(IEnumerable<LevelData> levels);

        /// <summary>
        /// Returns a level whose name is not among levelNamesInUse.
        /// </summary>
        LevelData GetUniqueLevel(List<string> levelNamesInUse);
        string MakeString(double inValue);
        double TotalHeight(IEnumerable<LevelData> levelsData);
        /// <summary>
        /// Turns a height entered as text into a number.
        /// </summary>
        double GetJoistHeightInSKU(string joistHeight);
        double GetCeilingHeightInSKU(string ceilingHeight);
        bool LevelsExist(IEnumerable<LevelData> levelData);
    }
}
