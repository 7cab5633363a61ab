/*
 * Provides one shared set of Json.NET settings for serializing and deserializing payloads.
 */
using Newtonsoft.Json;

namespace Shared.SyncQueue.Shared.Serializer
{
    public class PayloadJsonSerializer
    {
        private static PayloadJsonSerializer _instance;
        /// <summary>
        /// Created on first use and reused afterward.
        /// </summary>
        public static PayloadJsonSerializer Instance => _instance ?? (_instance = new PayloadJsonSerializer());

        /// <summary>
        /// No $type metadata is written or read, and JSON properties that T lacks make Deserialize
        /// throw.
        /// </summary>
        private readonly JsonSerializerSettings _jsonSerializerSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.None,
            MissingMemberHandling = MissingMemberHandling.Error
        };

        private PayloadJsonSerializer() { }

        public string Serialize<T>(T obj) => JsonConvert.SerializeObject(obj, _jsonSerializerSettings);

        public T Deserialize<T>(string json) => JsonConvert.DeserializeObject<T>(json, _jsonSerializerSettings);
    }
}
