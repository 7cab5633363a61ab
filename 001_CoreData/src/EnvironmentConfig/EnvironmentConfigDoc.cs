using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;

namespace Core.Data.EnvironmentConfig
{
    /// <summary>
    /// Describes the environments settings for the various data sources within Jalterel.
    /// </summary>
    public partial class EnvironmentConfigDoc : LastModifiedDoc
    {
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ENVIRONMENT_CONFIG");

        public EnvironmentConfigDoc()
            : base(TAG_ID)
        {
        }
        /// <summary>
        /// Get a <see cref="RegionDoc"/> xml document by its ID.
        /// </summary>
        /// <param name="id">The region ID.</param>
        /// <param name="doc">The output doc.</param>
        /// <returns>True if successful.</returns>
        public bool Get(string id, out RegionDoc doc)
        {
            doc = new RegionDoc();
            return GetDocFromID(id, doc);
        }

        /// <summary>
        /// Get a <see cref="UrlGroupDoc"/> xml document by its ID.
        /// </summary>
        /// <param name="id">The URL group ID.</param>
        /// <param name="doc">The output doc.</param>
        /// <returns><see langword="true"/> on success, <see langword="false"/> otherwise.</returns>
        public bool Get(string id, out UrlGroupDoc doc)
        {
            doc = new UrlGroupDoc();
            return GetDocFromID(id, doc);
        }

        /// <inheritdoc />
        protected override void DestroySubElements()
        {
            base.DestroySubElements();

            _regions = null;
            _helpSettings = null;
            _urlGroups = null;
            _languageGroups = null;
            _singleSignOnSettingsDoc = null;
            _ssoClientsDoc = null;
        }
    }
}
