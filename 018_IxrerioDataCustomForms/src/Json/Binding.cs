using Ixrerio.Data.CustomForms.Json.Enums;

namespace Ixrerio.Data.CustomForms.Json
{
    public class Binding
    {
        public string Token { get; set; }
        public FormBindingMode Mode { get; set; }

        /// <summary>
        /// Gets the database Path that links to the metadata for <see cref="Token"/>
        /// </summary>
        public string EstDataPath
        {
            get { return GetEstimateDataPath(); }
        }

        /// <summary>
        /// A null or empty token gives a null path; any other token must be a key in the lookup, or
        /// the indexer throws.
        /// </summary>
        private string GetEstimateDataPath()
        {
            if (string.IsNullOrEmpty(Token))
                return null;

            return Ixrerio.Data.CustomForms.Json.EstDataPath.PathByTokenLookup[Token].Path;
        }
    }
}
