/*
 * Read-write integer Position that callers can both read and set.
 */
namespace EldeRex.Documents
{
    public interface IPositionable
	{
		int Position { get; set; }
	}
}
