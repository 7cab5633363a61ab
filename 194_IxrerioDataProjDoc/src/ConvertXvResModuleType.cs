/*
 * Marks the held document as residential by appending an Integer XPERT_VAR named MO_R, with value
 * 1, under its SOLDEFEN struct.
 */
using Core.Sys.ScaledXML;

namespace Ixrerio.Data.ProjDoc
{
    class ConvertXvResModuleType
    {
        private Document _doc;

        internal ConvertXvResModuleType(Document doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// Returns true without changes when the flag is false or no document is held. Each true
        /// call appends another MO_R, because existing vars are not checked.
        /// </summary>
        internal bool SetResidentialModuleType(bool isResidentialModule)
        {
            if (isResidentialModule && _doc != null)
            {
                Element xval = ConversionXvUtils.GoToStructSOLDEFEN(_doc);

                // Returns false when the SOLDEFEN struct is absent and nothing is written.
                if (xval == null) return false;

                Element resModType = ConversionXvUtils.CreateXpertVar(_doc, "MO_R", "Integer", "1");
                
                if (resModType == null) return false;
                
                xval.AppendChild(resModType);
            }
            return true;
        }
    }
}
