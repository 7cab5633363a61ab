using Refit;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixrerio.Data.Forms;

namespace Shared.Networking.Api
{
    /// <summary>
    /// Nested within the FormBuilderApi, these endpoints support form building operations.
    /// </summary>
    public interface IFormBuilderApi
    {
        /// <summary>
        /// Gets a specific form template.
        /// </summary>
        /// <param name="versionId">Id of the requested form template version.</param>
        /// <returns>The requested form template version.</returns>
        [Get("/formTemplates/versions/{versionId}")]
        Task<PartiallyDeserializedFormTemplate> GetFormTemplate([AliasAs("versionId")] string versionId);

        /// <summary>
        /// Gets all form template metadata of a give profile.
        /// </summary>
        /// <param name="profileCode">Profile code of the profile.</param>
        /// <returns>List of form template metadata</returns>
        [Get("/formTemplates/profile/{profileCode}")]
        Task<List<FormMetaData>> GetFormTemplateMetadataList([AliasAs("profileCode")] string profileCode);

        /// <summary>
        /// Gets the metadata for a form template. NOT TO BE CONFUSED WITH THE FORM TEMPLATE VERSION META METHOD that already exists.
        /// This was created as a temporary replacement of an already existing improper method. Endpoint will likely be replaced for
        /// form building once those considerations are made.
        /// </summary>
        /// <param name="formTemplateId">Id of the requested form template to get the metadata of.</param>
        /// <returns></returns>
        [Get("/formTemplates/{formTemplateId}")]
        Task<FormMetaData> GetFormTemplateMetadata([AliasAs("formTemplateId")] string formTemplateId);
    }
}
