using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Sys;
using Sketch.Utils;
using Sketch.Data.Res;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

namespace Sketch.Busi {

	// Class to wrap sketch building objects for external code integration.
	public class WrapStructureNew : IStructure {

		#region Fields and Properties

		/// <summary>
		/// Readonly, so a wrapper always refers to the structure it was built with.
		/// </summary>
		public readonly Structure SktStruct;


		public WrapStructureNew(Structure struc) {
			SktStruct = struc;
		}

		// Returns the structure type.
		public StructureType StructureType {
			get {

				StructureType stype = StructureType.None;			// assume unknown state
				// Only Proposed maps across, and every other core type reports None.
				if (SktStruct.StructureType == Sketch.CoreEnumerations.StructureType.Proposed) 
					stype = StructureType.Proposed;

				return stype;
			}
		}


		// Returns the object's unique ID.
		public SktID ID {
			get { return SktStruct.ID; }
		}

		// Returns the structure name in current language. Note that this is the main structure
		// name and not the DB structure specifier.
		public string Name {
			get {
				string structureName;
				// The name comes from resources and depends only on the structure type, not on any
				// stored name.
				if (SktStruct.StructureType == Sketch.CoreEnumerations.StructureType.Proposed) {
					structureName = RC.GetStr("PROPOSED_INITIAL_CAPS");
				}
				else {
					structureName = RC.GetStr("EXISTING_INITIAL_CAPS");
				}
				return structureName;
			}
		}

		// Returns the wrapper object's group ID.
		public int GroupID => SktStruct.GrpID;

		// Returns the wrapper's parent group ID.
		public int ParentGroupID => SktStruct.GroupParentID;

		#endregion


		#region Methods

		// Helper to sort levels in order of lowest (basement) to highest (attic).
		public int CompareLevels(Level pLevel1, Level pLevel2) {

			// Compares by floor elevation only, so levels at equal elevations have no defined
			// relative order after List.Sort.
			return pLevel1.FloorElev.CompareTo(pLevel2.FloorElev);
		}

		// Get a list of wrapped level objects from the passed structure. This is the primary/exposed entry to level information.
		//	In case the map UI wants to act on level the active level.
		public List<ILevel> GetLevels() {

			// A structure with no levels returns an empty list, never null.
			List<ILevel> wrapLevels = new List<ILevel>();
			// Get the unsorted list of core levels.
			List<Level> levels = new Levels(SktStruct.GetLevels());
			// Sort them from low to high.
			levels.Sort(CompareLevels);

			// Each call creates new wrappers, so wrapper identity is not stable between calls.
			levels.ForEach(lev => {
				WrapLevelNew wrapLevel = new WrapLevelNew(lev);
				wrapLevels.Add(wrapLevel);
			});

			return wrapLevels;
		}

		// Get the level by the passed ID.
		public ILevel GetLevelByID(SktID id) {
			// Stays null when the ID does not belong to a level in this structure.
			WrapLevelNew wrapLevel = null;
			Level level = SktStruct.GetByID<Level>(id);
			if (level != null) {
				wrapLevel = new WrapLevelNew(level);
			}
			return wrapLevel;
		}

		// Get the exterior level from the building wrapper.
		public ILevel GetExteriorLevel() {

			List<Level> levels = SktStruct.GetLevels().ToList();
			foreach (Level level in levels) {
				// Returns the first exterior level in unsorted core order, and ignores any later
				// ones.
				if (level.IsExteriorLevel == true) {

					return new WrapLevelNew(level);
				}
			}
			return null;	// If this fails, caller needs to guard this.
		}

		#endregion
	}
}
