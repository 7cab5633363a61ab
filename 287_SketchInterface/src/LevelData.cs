/*
 * An immutable, serializable value holding a level's name with its ceiling and joist heights, all
 * set once by the constructor.
 */
using System;

namespace Sketch.Interface
{
    [Serializable]
    public struct LevelData
    {
        public string LevelName { get; }
        public double CeilingHeight { get; }
        public double JoistHeight { get; }

        public LevelData(string levelName, double ceilingHeight, double joistHeight)
        {
            LevelName = levelName;
            CeilingHeight = ceilingHeight;
            JoistHeight = joistHeight;
        }
    }
}
