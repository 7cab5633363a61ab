/*
 * Level dialog callbacks: build a unique code from a name and long id, and save new or edited
 * levels.
 */
using Sketch.Interface;

namespace EldeRex.Sketch
{
    public interface ISketchLevelEditDialogListener
    {
        string GenUniqueLevelCodeFromName(string name, long id);
        void SaveNewLevel(LevelPropData levelData, bool addAbove);
        void SaveEditedLevel(LevelPropData levelData);
    }
}
