/*
 * A room is a named, grouped document object with an Empty flag.
 */
namespace Sketch.Interface {
	public interface IRoom : IDocumentObject, INamed, IGroup {
		bool Empty { get; }
	}
}
