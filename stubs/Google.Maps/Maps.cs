// Stand-in for the gmaps-api-net library (Google.Maps: static map and street view image requests), for this
// project: only the members Ixrerio.MP.ControlCenter's project preview calls. Google's map host is not here, so
// GetImage throws as an unreachable host would; the preview then shows no image, as when the request fails.
using System;
using System.Collections.ObjectModel;
using System.Net;

namespace Google.Maps
{
    public enum GMapsImageFormats
    {
        Unspecified = 0,
        PNG8,
        PNG32,
        GIF,
        JPG,
        JPGbaseline
    }

    /// <summary>A place given by its address text.</summary>
    public class Location
    {
        public Location(string address)
        {
            Address = address;
        }

        public string Address { get; }

        public override string ToString() => Address;
    }

    public struct MapSize
    {
        public MapSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }
    }

    /// <summary>The places a static map marks.</summary>
    public class MapMarkersCollection : Collection<Location>
    {
    }

    internal static class MapHost
    {
        internal static byte[] GetImage(string what)
        {
            throw new WebException("The Google Maps " + what + " host is not reachable from here.", WebExceptionStatus.NameResolutionFailure);
        }
    }
}

namespace Google.Maps.StaticMaps
{
    public class StaticMapRequest
    {
        public GMapsImageFormats Format { get; set; }

        public MapSize Size { get; set; }

        public MapMarkersCollection Markers { get; set; }

        public int Scale { get; set; } = 1;
    }

    public class StaticMapService
    {
        public byte[] GetImage(StaticMapRequest request) => MapHost.GetImage("static map");
    }
}

namespace Google.Maps.StreetView
{
    public class StreetViewRequest
    {
        public GMapsImageFormats Format { get; set; }

        public Location Location { get; set; }

        public MapSize Size { get; set; }

        public int FieldOfView { get; set; } = 90;
    }

    public class StreetViewService
    {
        public byte[] GetImage(StreetViewRequest request) => MapHost.GetImage("street view");
    }
}

namespace Google.Maps
{
    /// <summary>
    /// The signing settings (client id, key, channel, referrer) every request would be signed with; AssignAllServices
    /// makes them the ones in use. Kept as given: no request leaves this machine.
    /// </summary>
    public class GoogleSigned
    {
        public GoogleSigned(string clientId, string signingKey, string channel, string referralUrl)
        {
            ClientId = clientId;
            SigningKey = signingKey;
            Channel = channel;
            ReferralUrl = referralUrl;
        }

        public static GoogleSigned SigningInstance { get; private set; }

        public string ClientId { get; }

        public string SigningKey { get; }

        public string Channel { get; }

        public string ReferralUrl { get; }

        public static void AssignAllServices(GoogleSigned signingInstance)
        {
            SigningInstance = signingInstance;
        }
    }
}
