using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
	/// <summary>
	/// basic interface for all our CORE objects, provides mechanism to 
	/// check id.
	/// </summary>
	public interface IDocumentObject
	{
		/// <summary>
		/// Identity of the object within its document.
		/// </summary>
		SktID ID { get; }
	}
}
