namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// Represents a structure which stores a geographical coordinate, as well as
    /// the accuracy of the location, which is the maximum distance (in meters)
    /// the true location could be recorded at.
    /// </summary>
    public class GeoCoordinate
    {
        public double Latitude { set; get; }
        public double Longitude { set; get; }
        public double HorizontalAccuracy { set; get; }
    }
}
