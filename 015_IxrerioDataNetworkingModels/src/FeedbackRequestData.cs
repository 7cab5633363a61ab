/*
 * Feedback record comparing a model output with the confirmed output for a file, serialized with
 * the snake_case JSON keys given by JsonProperty.
 */
using Newtonsoft.Json;

namespace Ixrerio.Data.NetworkingModels
{
    public class FeedbackRequestData
    {
        [JsonProperty("filename")]
        public string Filename { get; set; }

        [JsonProperty("confirmed_output")]
        public string ConfirmedOutput { get; set; }

        /// <summary>
        /// -1 is written when no index is assigned, which keeps it distinct from a real index of 0.
        /// </summary>
        [JsonProperty("confirmed_output_index")]
        public int ConfirmedOutputIndex { get; set; } = -1;

        [JsonProperty("model_output")]
        public string ModelOutput { get; set; }

        [JsonProperty("model_output_index")]
        public int ModelOutputIndex { get; set; } = -1;

        [JsonProperty("bu")]
        public string BusinessUnit { get; set; }

        /// <summary>
        /// Unless they are overwritten, user and session serialize as "-" and -1 instead of null
        /// and 0.
        /// </summary>
        [JsonProperty("user_id")] 
        public string UserID { get; set; } = "-";

        [JsonProperty("session_id")] 
        public int SessionID { get; set; } = -1;
    }
}
