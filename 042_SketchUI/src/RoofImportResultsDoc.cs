/*
 * Root of a roof import results document, holding one container of per-file entries. The container
 * is created on first access of Files and cached until DestroySubElements drops it, so the next
 * access builds a fresh wrapper. ToCSV writes a header line before the rows; ToCSVNoHead writes
 * only the rows.
 */
using System.Text;
using Sketch.Sys;
using System.Windows.Forms;
using Core.Sys;

namespace Sketch.UI 
{
    public class RoofImportResultsDoc : XactDoc
    {
        internal static readonly XMLTag TAG_ID = Core.Sys.XMLTagStrings.GetTag("ROOF_IMPORT_RESULTS"); 

        private RoofImportResultsFilesDoc _files;

        public RoofImportResultsDoc()
            : base(TAG_ID)
        {
            
        }
        public RoofImportResultsDoc(RoofImportResultsDoc peer)
            : base(peer) { }

        public RoofImportResultsDoc(XactDoc parent)
            : base(parent, TAG_ID) { }


        /// <summary>
        /// zero or more <see cref="RoofImportResultsFileDoc"/>s
        /// </summary>
        public RoofImportResultsFilesDoc Files
        {
            get
            {
               if (_files == null)
                _files = new RoofImportResultsFilesDoc(this);
                return _files;
            }
            // Assigning copies the given container's content into the existing one rather than
            // replacing the reference, creating that container first if needed.
            set { Files.Assign(value); }
        }


        public void ToCSV(StringBuilder output)
        {
            Files.ToCSV(output, true);
        }

        public void ToCSVNoHead(StringBuilder output)
        {
            Files.ToCSV(output, false);
        }

        protected override void DestroySubElements()
        {
            // Forgets the cached wrapper so Files recreates it against this document on next use.
            _files = null;
        }
    }
}
