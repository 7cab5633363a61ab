/*
 * Importer that accepts common image files and, when the DWG flag is set, also .dxf and .dwg. It
 * hands the raw bytes to ExternalImage unchanged.
 */
using Sketch.Data.Res;

namespace Sketch.Geometry
{
    /// <summary>
    /// Imports an image as an external geometry.
    /// </summary>
    public class ExternalImageImporter : ExternalGeometryImporterBase
    {
        private string[] _extensions;
        // All extensions that are recognized as images. Order must match the filter text    
        private readonly string _defaultExtensions = $"*{    /*1*/".jpg"};*{  /*2*/".bmp"};*{     /*3*/".png"};*{       /*4*/".gif"};*{       /*5*/".emf"};*{       /*6*/".tif"};*{       /*7*/".wmf"}";
        /// <summary>
        /// Put in front of the defaults, so splitting with the flag on gives 9 entries, and 7 with
        /// it off.
        /// </summary>
        private readonly string _dwgExtensions     = $"*.dxf;*.dwg;";
        
        internal ExternalImageImporter() 
        {
            // Fills _extensions so Extensions is never read before it is set.
            SetDWGFlag(false);
        }

        internal override bool Enabled => true;

        internal override string[] Extensions => _extensions;

        internal override string Filter => RS.IMAGE_FILE_FORMAT;

        internal override void SetDWGFlag(bool value)
        {
            _extensions = value ? (_dwgExtensions + _defaultExtensions).Split(';') : _defaultExtensions.Split(';');
        }

        internal override ExternalGeometryImportData Import(string fileName, byte[] fileData, Func<string, string, (string, byte[])> readResourceFunc)
        {
            // readResourceFunc is not needed, since an image has no dependencies.
            return ExternalImage.Import(fileName, fileData);
        }
    }
}
