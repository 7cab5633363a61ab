/*
 * Carries the migration launch settings as one command-line argument. ToArgumentString serializes
 * them to JSON under short property names, UTF-8 encodes that and then Base64 encodes it, and
 * FromArgumentString undoes the three steps in reverse.
 */
#region

using System;
using System.Collections.Generic;
using Newtonsoft.Json;

#endregion

namespace Ixrerio.MP.Proj.Data
{
    public class MigrationParameters
    {
        /// <summary>
        /// The short JSON names are the wire format: a renamed one is ignored when reading older
        /// arguments, and its property stays at its default.
        /// </summary>
        [JsonProperty("cult")]
        public string Culture { get; set; }
        [JsonProperty("device")]
        public string DeviceId { get; set; }
        [JsonProperty("forceOpen")]
        public bool ForceOpen { get; set; }
        [JsonProperty("hidePopup")]
        public bool HidePopup { get; set; }
        [JsonProperty("instId")]
        public int InstanceId { get; set; }
        [JsonProperty("instName")]
        public string InstanceName { get; set; }
        [JsonProperty("network")]
        public bool IsNetwork { get; set; }
        [JsonProperty("profs")]
        public List<string> Profiles { get; set; }
        [JsonProperty("uiCult")]
        public string UiCulture { get; set; }
        [JsonProperty("uninstall")]
        public bool Uninstall { get; set; }
        [JsonProperty("userCode")]
        public string UserCode { get; set; }
        [JsonProperty("xidLogin")]
        public string XidLogin { get; set; }

        public static string ToArgumentString(MigrationParameters prms)
        {
            return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(prms)));
        }

        /// <summary>
        /// Input that is not valid Base64 throws a FormatException, and a JSON payload of null
        /// returns null.
        /// </summary>
        public static MigrationParameters FromArgumentString(string arg)
        {
            return JsonConvert.DeserializeObject<MigrationParameters>(System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(arg)));
        }
    }
}
