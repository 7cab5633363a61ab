using System.ComponentModel;

namespace Ixrerio.Models.Searches
{
    /// <summary>
    /// Represents the languages supported by IXRERIO in their search algorithms.
    /// </summary>
    public enum QueryLanguage
    {
        /// <summary>
        /// A search done in Dutch.
        /// </summary>
        [Description("Dutch")]
        Dutch,

        /// <summary>
        /// A search done in English.
        /// </summary>
        [Description("English")]
        English,

        /// <summary>
        /// A search done in French.
        /// </summary>
        [Description("French")]
        French,

        /// <summary>
        /// A search done in German.
        /// </summary>
        [Description("German")]
        German,

        /// <summary>
        /// A search done in Portuguese.
        /// </summary>
        [Description("Portuguese")]
        Portuguese,

        /// <summary>
        /// A search done in Spanish.
        /// </summary>
        [Description("Spanish")]
        Spanish
    }
}
