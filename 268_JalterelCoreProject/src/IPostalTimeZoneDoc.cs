/*
 * Maps a country's postal code range to an IANA time zone identifier.
 */
namespace Jalterel.Core.Project
{
    public interface IPostalTimeZoneDoc
    {
        string Country { get; }
        string StartZip { get; }
        string EndZip { get; }
        string IanaIdentifier { get; }
    }
}
