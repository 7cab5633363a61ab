using System.Linq;
using Sketch.Sys;
using Sketch.Utils;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

namespace Sketch.Busi {
	// Class to wrap sketch room objects for external code integration. Be aware that the room object returned
	//  will be a group for rooms. If a placed object inside the room uses group association, the group object gets 
	//  updated automatically. If we don't use the groups, the it will not automatically update when user moves the underlying room.
	public class WrapRoomNew : IRoom {

		#region Fields and Properties

		// Set a room group from iterator method.
		public Group SktRoom;

		// Return boolean in the case a wrapped room is missing.
		public bool Empty {
			// True until GetNextRoom has assigned a group, or whenever a caller sets the field to
			// null.
			get { return SktRoom == null; }
		}

		// Returns the wrapper object's ID. Needed for unique object instance ID.
		public SktID ID {
			// Each getter falls back to 0 or "" when no group is set, so callers can read an
			// unassigned wrapper without a null check.
			get { return (SktRoom != null) ? SktRoom.ID : 0; }
		}

		// Returns the object name.
		public string Name {
			get { return (SktRoom != null) ? SktRoom.Name : ""; }
		}

		// Returns the wrapper object's group ID.
		public int GroupID {
			get { return (SktRoom != null) ? SktRoom.GrpID : 0; }
		}

		// Returns the wrapper's parent group ID.
		public int ParentGroupID {
			get { return (SktRoom != null) ? SktRoom.GroupParentID : 0; }
		}
		#endregion

	}	// Class WrapRoomNew
}
