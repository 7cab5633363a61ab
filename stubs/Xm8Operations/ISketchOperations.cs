// Stand-in for ISketchOperations of the Xm8Operations library (not in the tree, served by no registry), implemented by Shared's NullSketchOperations and SketchOperations.
// Members are added as their callers name them.
namespace Xm8Operations
{
    public interface ISketchOperations
    {
        // What Shared.Project's item entry and macros call, in the forms Shared's SketchOperations and
        // NullSketchOperations have.

        /// <summary>The groups selected in the sketch.</summary>
        System.Collections.Generic.List<int> GetSelectedGroups();

        /// <summary>True when the group is a sketch level.</summary>
        bool IsSketchLevel(int groupId);

        /// <summary>Runs the macro on the selected groups; false when it could not.</summary>
        bool RunMacro(Sketch.CoreInterface.IMacroData macroData, bool fromSketch);

        // What Shared's ItemsGroup asks of a group (its GroupId, its level's Code), in the forms
        // SketchOperations and NullSketchOperations have; ItemsGroup passes the id alone.

        /// <summary>The floor elevation of the level with that code; null when no level has it.</summary>
        double? GetLevelElevation(string code);

        /// <summary>True when the group is a roof.</summary>
        bool IsRoof(int id, bool isAddMode = false);

        /// <summary>True when the group is a room.</summary>
        bool IsRoom(int id, bool isAddMode = false);

        /// <summary>True when the group is a staircase.</summary>
        bool IsStairs(int id, bool isAddMode = false);
    }
}
