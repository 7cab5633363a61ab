/*
 * Marks a document as residential by appending an integer MO_R var set to 1 under the SOLDEFEN
 * structure.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    class ConvertXvResModuleType
    {
        Document _doc;

        internal ConvertXvResModuleType(Document doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// Returns false only when a residential request finds no structure or cannot create the
        /// var. A non-residential request or a null document returns true and changes nothing.
        /// </summary>
        internal bool SetResidentialModuleType(bool isResidentialModule)
        {
            if (isResidentialModule && _doc != null)
            {
                Element eStructSOLDEFEN = ConversionXvUtils.GoToStructSOLDEFEN(_doc);
                if (eStructSOLDEFEN == null)
                    return false;

                Element eMO_R = ConversionXvUtils.CreateXpertVar(_doc, "MO_R", "Integer", "1");
                if (eMO_R == null)
                    return false;

                eStructSOLDEFEN.AppendChild(eMO_R);
            }
            return true;
        }
    }
}
