/*
 * Pairs a zoom level name with its ID, the kind of value preview requests send as zoom.
 */
namespace Ixrerio.Busi
{
    public class AerialZoomLevel
    {
        public string Name { get; set; }
        public string ID { get; set; }

        public AerialZoomLevel(string name, string id)
        {
            this.Name = name;
            this.ID = id;
        }
    }
} // namespace Ixrerio.Busi
