/*
 * Region selection data as three string properties, with RegionRecord adding nothing and
 * RegionColumnLengths giving fixed lengths for the code, name and server columns.
 */
namespace Ixrerio.Interface.ITables
{
    public class RegionColumnLengths
    {
        public const int     dbLengthCode                     = 2,
                             dbLengthName                     = 31,
                             dbLengthServer                   = 18;
    }

    public class RegionSelectionItem
    {
        public   string     Server { get; set; }
        public   string     Name   { get; set; }
        public   string     Code   { get; set; }
    }

    public class RegionRecord : RegionSelectionItem
    {
    }
}
