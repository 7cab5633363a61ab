using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using VALDANOR.Forms.Responses.Data;

namespace VALDANOR.Forms.Busi.Utils
{
    /// <summary>
    /// Reads stored form answers (written from its callers in Ixrerio.Data.Forms).
    /// </summary>
    public static class Parser
    {
        private static readonly JsonSerializerSettings Settings
            = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.None, MissingMemberHandling = MissingMemberHandling.Ignore };

        /// <summary>
        /// The answers as FormResponseDTO JSON, as the forms data writes them; malformed JSON throws.
        /// </summary>
        public static FormResponseDTO ParseStringToFormResponseDTO(string formData)
        {
            return JsonConvert.DeserializeObject<FormResponseDTO>(formData, Settings);
        }

        /// <summary>
        /// Reads the answers of the older JSON forms (JsonFormEstDataStr) for their upgrade. The layout of that
        /// older data and its mapping onto the new answers are not in the tree, so this throws; the upgrade
        /// reports the form as failed and keeps its old data.
        /// </summary>
        public static LegacyUpgradeData ParseLegacyJsonFormEstDataStrForUpgradeData(string jsonFormEstDataStr)
        {
            throw new NotSupportedException("The older JSON form data cannot be read: its layout is not in the tree.");
        }
    }

    /// <summary>
    /// The upgraded answers of an older form and the image filter ids that replace the old ones.
    /// </summary>
    public class LegacyUpgradeData
    {
        public FormResponseDTO ResponseDTO { get; set; }

        public Dictionary<string, string> FilterIdByLegacyFilterId { get; set; }
    }
}
