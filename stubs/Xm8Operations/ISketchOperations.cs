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

        // What Shared.Project's older item-entry models (145) ask of the sketch through Shared's item entry operations,
        // in the forms SketchOperations and NullSketchOperations have.

        /// <summary>Puts the sketch's evaluated calculation of the item's group into the item's Calc.</summary>
        void UpdateEvaluatedSketchCalc(Ixrerio.Busi.Transfer.TransferItemDoc transferItem);

        /// <summary>Puts the calculation evaluated over the given sketch selections into the item's Calc (260's transfer-item helper).</summary>
        void UpdateEvaluatedSketchCalc(Ixrerio.Busi.Transfer.TransferItemDoc groupItemDoc, Sketch.Busi.VariableRefs groupSelections);

        void SetCurrentLevel(int levelId);

        void SetCurrentLevel(string code);

        void SelectGroups(System.Collections.Generic.List<int> groupIds);

        /// <summary>The sketch objects selected in the group (null where there is no sketch).</summary>
        Sketch.Busi.VariableRefs GetGroupSelections(int groupID);

        // What Shared.Project's sketch properties and item entry call, in the forms SketchOperations and
        // NullSketchOperations have.

        Ixrerio.Interface.ITables.Translator Translator { get; }

        bool IsMetric { get; }

        bool IsTranslationActive { get; }

        Ixrerio.Interface.ITables.IGroupCode GroupCode { get; }

        void AddUndo();

        /// <summary>The properties the selected objects share, merged into one set.</summary>
        Sketch.Busi.Properties FilterAndMergeProps(Sketch.Busi.Properties[] allProps, bool allInOneGroupSelected,
            bool allSameTypes, bool allSameMoistureReadingsType, int mainGroupIndex);

        void GetGroupSelectStats(out bool allInOneGroupSelected, out bool allSameTypes, out bool allSameReadingType);

        void GetProperties(Sketch.Busi.Properties properties, Sketch.Busi.Base selectedObject);

        Sketch.Busi.Base[] GetSelectedObjs();

        string[] GetValidProfiles();

        bool IsLevel(int id, bool isAddMode);

        void SetDocModified();

        void UpdateAfterPropertyChange(Sketch.Sys.UpdateType updateFlags);

        void UpdatePropertyVisibility(Sketch.Busi.Properties props, bool allInOneGroupSelected, bool allSameTypes);

        void UpdatePropertyVisibility(Sketch.Busi.Properties props);

        void SetSketchWindowActive(bool active);
    }
}
