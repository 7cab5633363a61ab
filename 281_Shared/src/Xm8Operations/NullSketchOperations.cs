using Xm8Operations;

namespace Shared.Xm8Operations
{
    using System;
    using System.Collections.Generic;
    using Sketch.Busi;
    using Sketch.CoreEnumerations;
    using Ixrerio.Busi.Transfer;
    using Ixrerio.Interface.ITables;
    using Sketch.Sys;
    using Sketch.CoreInterface;

    /// <summary>
    /// Mocks sketch's functions.
    /// </summary>
    public class NullSketchOperations: ISketchOperations
    {
        /// <summary>
        /// Every member returns an empty or neutral value, so callers receive null, false or empty
        /// collections and must handle them.
        /// </summary>
        public Translator Translator => null;


        public bool IsMetric => false;

        public bool IsTranslationActive => false;


        public IGroupCode GroupCode => null;

        public void AddUndo()
        {
            //Does not need to be implemented for the native app
        }

        /// <summary>
        /// Filter the props that should not be visible when a level is selected.  Deprecated
        /// </summary>
        public Properties FilterAndMergeProps(Properties[] allProps, bool allInOneGroupSelected,
            bool allSameTypes, bool allSameMoistureReadingsType, int mainGroupIndex)
        {
            // Always returns null, so callers must cope without merged properties.
            return null;
        }

        /// <summary>
        /// Gets the selections for a variable within a group. Gets the main group when 0 is given.
        /// </summary>
        public VariableRefs GetGroupSelections(int groupID)
        {
            // Returns null for every group id, including 0.
            return null;
        }

        /// <summary>
        /// Gets the stats on the selects. Was predominately used in the MeasureDescEditor.
        /// </summary>
        /// <param name="allInOneGroupSelected">True if all groups are in one group.</param>
        /// <param name="allSameTypes">True if all groups are the same type.</param>
        /// <param name="allSameReadingType">Gets if all moisture readings all are the same.</param>
        public void GetGroupSelectStats(out bool allInOneGroupSelected, out bool allSameTypes, out bool allSameReadingType)
        {
            //Does not need to be implemented for the native app
            allInOneGroupSelected = false;
            allSameTypes = false;
            allSameReadingType = false;
        }

        /// <summary>
        /// Gets the elevation of the level with the given code.
        /// </summary>
        public double? GetLevelElevation(string code)
        {
            return null;
        }

        /// <summary>
        /// Sets up the properties using the given group.
        /// </summary>
        public void GetProperties(Properties properties, Base selectedObject)
        {
            //Does not need to be implemented for the native app
        }

        /// <summary>
        /// Gets the group ids that are selected currently.
        /// </summary>
        public List<int> GetSelectedGroups()
        {
            // A new empty list is returned so that callers can iterate it without a null check.
            return new List<int>();
        }

        /// <summary>
        /// Gets the objects selected in the sketch.
        /// </summary>
        public Base[] GetSelectedObjs()
        {
            // An empty array means nothing is ever selected.
            return new Base[0];
        }

        /// <summary>
        /// Gets the valid profiles for the current selection. DEPRECATED
        /// </summary>
        public string[] GetValidProfiles()
        {
            // Returns null rather than an empty array.
            return null;
        }

        /// <summary>
        /// Returns true if the given id is a level currently.
        /// </summary>
        public bool IsLevel(int id, bool isAddMode)
        {
            // All shape queries report false for any id, so no object is ever treated as a level,
            // roof, room or stairs.
            return false;
        }

        /// <summary>
        /// Returns true if the given id is a roof currently.
        /// </summary>
        public bool IsRoof(int id, bool isAddMode)
        {
            return false;
        }

        /// <summary>
        /// Returns true if the given id is a room currently.
        /// </summary>
        public bool IsRoom(int id, bool isAddMode)
        {
            return false;
        }

        /// <summary>
        /// Returns true if the group is a level in the sketch.
        /// </summary>
        public bool IsSketchLevel(int groupId)
        {
            return false;
        }

        /// <summary>
        /// Returns true if this is a stairs using the given id, returns false if this is a stringer
        /// </summary>
        public bool IsStairs(int id, bool isAddMode)
        {
            return false;
        }

        /// <summary>
        /// Runs the given macro. A sketch needs to be open.
        /// </summary>
        /// <param name="macroData">Object containing all the macro data</param>
        /// <param name="fromSketch">True if the macro was called from the sketch</param>
        public bool RunMacro(IMacroData macroData, bool fromSketch)
        {
            // Macros never run; false is returned for every macro.
            return false;
        }

        /// <summary>
        /// Selects the sketch groups with the given ids.
        /// </summary>
        public void SelectGroups(List<int> groupIds)
        {
            //Does not need to be implemented for the native app
        }

        /// <summary>
        /// Sets the current level by id.
        /// </summary>
        public void SetCurrentLevel(int levelId)
        {

        }

        /// <summary>
        /// Sets the current level by level code.
        /// </summary>
        public void SetCurrentLevel(string code)
        {
            //Does not need to be implemented for the native app
        }

        /// <summary>
        /// Modification tracking does nothing here, so nothing is marked as modified.
        /// </summary>
        public void SetDocModified()
        {
            //Does not need to be implemented for the native app
        }

        /// <summary>
        /// Updates the sketch attrs with the given types.
        /// </summary>
        public void UpdateAfterPropertyChange(UpdateType updateFlags)
        {
            //Does not need to be implemented for the native app
        }

        /// <summary>
        /// Calls the sketch calc on all of the groups in the transfer item
        /// </summary>
        public void UpdateEvaluatedSketchCalc(TransferItemDoc transferItem)
        {

        }

        /// <summary>
        /// Updates the sketch calc (Still set as evaluated ahead of time, since the sketch is no longer created)
        /// </summary>
        /// <param name="groupSelections">Used for Is and Show. Will be removed when another language is added</param>
        public void UpdateEvaluatedSketchCalc(TransferItemDoc groupItemDoc, VariableRefs groupSelections)
        {
        }

        /// <summary>
        /// Sets up the properties using the given group.
        /// </summary>
        public void UpdatePropertyVisibility(Properties props, bool allInOneGroupSelected, bool allSameTypes)
        {
            //Does not need to be implemented for the native app
        }

        /// <summary>
        /// Sets up the properties using the given group.
        /// </summary>
        public void UpdatePropertyVisibility(Properties props)
        {
            //Does not need to be implemented for the native app
        }

        /// <summary>
        /// Sets the sketch window active to be able to add a new level without creating modal sketch window.  Need to now work with PC Sketch
        /// </summary>
        public void SetSketchWindowActive(bool active)
        {
            //Does not need to be implemented for the native app
        }
    }
}
