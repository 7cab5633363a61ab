/*
 * Refit contract that reads form templates by version id, lists template metadata for a profile
 * code, and reads a single template's metadata.
 */
using Refit;
using RefitInternalGenerated;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.Forms;
using System.Collections.Generic;

namespace Shared.Networking.Api
{
    [Preserve(AllMembers = true)]
    public interface IFormBuilderApi
    {
        [Get ("/api/formbuilder/formtemplate/{versionId}")]
        Task<PartiallyDeserializedFormTemplate> GetFormTemplate (string versionId);

        [Get ("/api/formbuilder/gettemplatemetadata/{profileCode}")]
        Task<List<FormMetaData>> GetFormTemplateMetadataList (string profileCode);

        /// <summary>
        /// The fixed metadataOnly=true query reuses the template route but asks for metadata alone.
        /// </summary>
        [Get ("/api/formbuilder/formtemplate/{formTemplateId}?metadataOnly=true")]
        Task<FormMetaData> GetFormTemplateMetadata (string formTemplateId);
    }
}
