/*
 * Groups project, street and map GUID strings with an address, all as unchecked text.
 */
namespace Ixrerio.Db.Windows.Records
{
    public class Map
    {
        public string ProjectGuid { get; set; }
        public string StreetGuid { get; set; }
        public string MapGuid { get; set; }
        public string Address { get; set; }
    }
}
