namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// Report window types
    /// </summary>
    enum OpenWindow{
        /// <summary>
        /// Represents a report body window 
        /// </summary>
        Body,
        /// <summary>
        /// Represents a report header window
        /// </summary>
        Header,
        /// <summary>
        /// Represents a report footer window
        /// </summary>
        Footer,
        /// <summary>
        /// Represents a section header window
        /// </summary>
        SectionHeader
    }
}
