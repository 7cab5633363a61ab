/*
 * Two small mix-ins: a read-only Name, and a group ID with its parent group ID.
 */
namespace Sketch.Interface {
	public interface INamed {
		string Name { get; }
	}

	public interface IGroup {
		int GroupID { get; }
		int ParentGroupID { get; }
	}
}
