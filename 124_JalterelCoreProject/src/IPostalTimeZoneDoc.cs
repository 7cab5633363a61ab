/*
 * Maps a country's zip range to an IANA zone, a string GMT offset and a DST flag.
 */
namespace Jalterel.Core.Project
{
    public interface IPostalTimeZoneDoc
    {
        string Country { get; set; }

        string StartZip { get; set; }

        string EndZip { get; set; }

        string IanaIdentifier { get; set; }

        string GMTOffset { get; set; }

        bool DST { get; set; }
    }
}
