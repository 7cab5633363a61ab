using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// used to store xml that comprises a sketch
    /// </summary>
    public class SketchTemplateDoc : XactDoc
    {
        #region constructors

        /// <summary>
        /// construct Data
        /// </summary>
        public SketchTemplateDoc() : base()
        {
            // Each constructor sets DoubleZip after the base one runs, so even a copied document
            // is saved double-zipped whatever the peer had.
            this.DoubleZip = true;
        }

        /// <summary>
        /// copy construct Data
        /// </summary>
        public SketchTemplateDoc(SketchTemplateDoc peer) : base(peer)
        {
            this.DoubleZip = true;
        }

        /// <summary>
        /// copy construct Data
        /// </summary>
        public SketchTemplateDoc(Document doc) : base(doc)
        {
            this.DoubleZip = true;
        }
        #endregion
    }
}
