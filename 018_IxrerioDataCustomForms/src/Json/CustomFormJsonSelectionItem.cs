using Core.Sys;
using Jalterel.Core.Project.CustomForms.Json;

namespace Ixrerio.Data.CustomForms.Json
{
    /// <summary>
    /// Name and Description are translatable, and they are resolved to one culture only when a
    /// generic selection item is built from this.
    /// </summary>
    public class CustomFormJsonSelectionItem
    {
        /// <summary>
        /// Gets or sets the template id.
        /// </summary>
        public string TemplateId { get; set; }

        /// <summary>
        /// Gets or sets the version id.
        /// </summary>
        public string VersionId { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public ITranslatableText Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public ITranslatableText Description { get; set; }

        /// <summary>
        /// Gets or sets when the last version of the form was published.
        /// </summary>
        public XWDateTime PublishedOn { get; set; }

        /// <summary>
        /// Gets or sets the meta data associated with the form.
        /// </summary>
        public JsonFormMetaData Metadata { get; set; }
    }
}
