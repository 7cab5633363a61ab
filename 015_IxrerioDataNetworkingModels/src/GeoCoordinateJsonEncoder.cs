using Newtonsoft.Json;

namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// Encodes a single GeoCoordinate at a time as JSON, without type names,
    /// in the serialization format required by the back-end.
    /// </summary>
    public class GeoCoordinateJsonEncoder
    {
        /// <summary>
        /// The coordinate is captured once in the constructor; later changes to the same object
        /// still show up in ToString.
        /// </summary>
        readonly GeoCoordinate _coordinate;

        public GeoCoordinateJsonEncoder(GeoCoordinate coordinate)
        {
            _coordinate = coordinate;
        }

        /// <summary>
        /// Serializes the coordinate to JSON using its property names. TypeNameHandling.None keeps
        /// out "$type" entries the back-end would not accept.
        /// </summary>
        public override string ToString()
        {
            var coordinateSrt = JsonConvert.SerializeObject(_coordinate, new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.None
            });

            return coordinateSrt;
        }
    }
}
