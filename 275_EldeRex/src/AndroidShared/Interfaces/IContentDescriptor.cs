/*
 * Read-write content description string that callers can both set and read.
 */
namespace EldeRex.AndroidShared.Interfaces
{
    public interface IContentDescriptor
    {
        string ContentDescription { get; set; }
    }
}
