/*
 * Lets implementers such as rooms and structures expose a read-only name.
 */
namespace Sketch.CoreInterface
{
	public interface INamed
	{
		string Name { get; }
	}
}
