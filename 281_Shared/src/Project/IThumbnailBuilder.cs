/*
 * Builds a thumbnail from a byte array and returns it as bytes.
 */
namespace Shared.Project
{
	public interface IThumbnailBuilder
	{
		byte[] BuildThumbnail(byte[] bytes);
	}
}
