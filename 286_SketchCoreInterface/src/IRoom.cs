/*
 * Combines the document-object, naming and grouping contracts, adding only a read-only Empty flag.
 */
namespace Sketch.CoreInterface
{
	public interface IRoom : IDocumentObject, INamed, IGroup
	{
		bool Empty { get; }
	}
}
