namespace Sketch.Geometry
{
    /// <summary>
    /// Create an externla geometry based on external file importers.
    /// </summary>
    public class ExternalGeometryFactory
    {
        /// <summary>
        /// Order matters: Import and GetFilter walk this list in insertion order, so the first
        /// importer that claims an extension handles it.
        /// </summary>
        private readonly List<ExternalGeometryImporterBase> _importers = new List<ExternalGeometryImporterBase>();

        public ExternalGeometryFactory()
        {
        }

        /// <summary>
        /// Get the filter for the supported extensions.
        /// </summary>
        /// <returns>The filter to be used as dialog filter pattern.</returns>
        public string GetFilter()
        {
            // Each enabled importer appends "|Label (exts)|exts", so the result always starts with
            // the all-files entry and alternates label and pattern pairs.
            string filterExtensions = string.Empty;
            List<string> allExtensions = new List<string>();

            foreach (ExternalGeometryImporterBase importer in _importers)
            {
                if (importer.Enabled)
                {
                    allExtensions.AddRange(importer.Extensions);
                    string extensions = string.Join(";", importer.Extensions);
                    filterExtensions += $"|{importer.Filter} ({extensions})|{extensions}";
                }
            }

            // Extensions keep their "*." prefix, so a joined list reads like "*.jpg;*.bmp" and
            // works both as shown text and as the dialog pattern.
            string allExts = string.Join(";", allExtensions);
            filterExtensions = $"{Data.Res.RS.ALL_FILES}({allExts})|{allExts}{filterExtensions}";
            return filterExtensions;
        }

        /// <summary>
        /// Adds an external geometry importer to the factory.
        /// </summary>
        /// <param name="loader">The instance of the importer that will be added.</param>
        public void AddImporter(ExternalGeometryImporterBase loader)
        {
            _importers.Add(loader);
        }

        /// <summary>
        /// Removes an external geometry importer based on its type.
        /// </summary>
        /// <typeparam name="Type">The type of the importer to remove.</typeparam>
        public void RemoveImporter<Type>()
        {
            // Only the first importer of the given type is removed; returning right after Remove
            // keeps the enumeration from continuing over a changed list.
            foreach (ExternalGeometryImporterBase importer in _importers)
            {
                if (importer is Type)
                {
                    _importers.Remove(importer);
                    return;
                }
            }
        }

        /// <summary>
        /// Notifies all importers of the need of including DWG extensions.
        /// </summary>
        /// <param name="value">If the DWG extensions must be included.</param>
        public void SetDWGFlag(bool value)
        {
            // Importers that don't override SetDWGFlag ignore the call through the empty base
            // implementation.
            foreach (ExternalGeometryImporterBase importer in _importers)
            {
                importer.SetDWGFlag(value);
            }
        }

        /// <summary>
        /// Import external geometry.
        /// </summary>
        /// <param name="fileName">The name of the file.</param>
        /// <param name="fileData">The data that represents the file content.</param>
        /// <param name="dependencies">Dictionary containing file dependencies.</param>
        /// <returns>An instance of a IExternalGeometry, null if the import fails or the file extension isn't supported.</returns>
        public IExternalGeometry Import(string fileName, byte[] fileData, Dictionary<string, byte[]> dependencies = null)
        {
            // An empty dictionary makes every resource lookup miss, so dependent files come back
            // as null data instead of throwing.
            dependencies ??= new Dictionary<string, byte[]>();

            // The first argument is passed straight back; only the second is used as the
            // dependency key.
            Func<string, string, (string, byte[])> _readResourceFunc = (string resourceName, string resource) =>
            {
                if (dependencies.TryGetValue(resource, out byte[] data))
                {
                    return (resourceName, data);
                }
                
                return (resourceName, null);
            };

            // Returns null both when no importer claims the extension and when the importer itself
            // returns null.
            return Import(fileName, fileData, _readResourceFunc)?.Geometry;
        }

        public ExternalGeometryImportData Import(string fileName, byte[]fileData, Func<string, string, (string, byte[])> readResourceFunc)
        {
            // Path.GetExtension keeps the leading dot, e.g. ".obj", which ManageExtension turns
            // into "*.obj". The match is case-sensitive, so ".OBJ" finds no importer.
            string ext = System.IO.Path.GetExtension(fileName);

            // Disabled importers are still consulted here; Enabled only controls whether they
            // appear in the filter.
            foreach (ExternalGeometryImporterBase importer in _importers)
            {
                if (importer.ManageExtension(ext))
                {
                    return importer.Import(fileName, fileData, readResourceFunc);
                }
            }

            return null;
        }
    }
}
