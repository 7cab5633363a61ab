namespace Sketch.Geometry
{
    /// <summary>
    /// Abstract base class for an external geometry importer.
    /// </summary>
    public abstract class ExternalGeometryImporterBase
    {
        /// <summary>
        /// Gets a value indicating whether this <see cref="ExternalGeometryImporterBase"/> is enabled for management.
        /// Determines if filters should be created for this importer.
        /// </summary>
        /// <value>
        ///   <c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        internal abstract bool Enabled { get; }

        /// <summary>
        /// Gets the extensions of files supported by the importer.
        /// </summary>
        internal abstract string[] Extensions { get; }

        /// <summary>
        /// Label shown in the file dialog before the extension list.
        /// </summary>
        internal abstract string Filter { get; }

        /// <summary>
        /// Import data from a file as an IExternalGeometry.
        /// </summary>
        /// <param name="fileName">The name of the file.</param>
        /// <param name="fileData">The data that represents the file content.</param>
        /// <param name="readResourceFunc">Method for reading other files required to load aux files.</param>
        /// <returns>An instance of a IExternalGeometry, or null if it couldn't be loaded.</returns>
        internal abstract ExternalGeometryImportData Import(string fileName, byte[] fileData, Func<string, string, (string, byte[])> readResourceFunc);

        /// <summary>
        /// Notifies the over dwg flag.
        /// </summary>
        /// <param name="value">The new value of the flag.</param>
        internal virtual void SetDWGFlag(bool value) { }

        /// <summary>
        /// Gets a value indicating whether an extension is managed by the importer.
        /// </summary>
        /// <returns>True if the extension is supported, false otherwise.</returns>
        internal bool ManageExtension(string extension)
        {
            // Extensions are stored as "*.ext", so ".png" becomes "*.png" before comparing. An
            // empty extension becomes "*", which matches only an entry of exactly "*".
            extension = "*" + extension;
            foreach (string ext in Extensions)
            {
                if (ext == extension)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
