/*
 * Turns a doc into bytes through its Save method, giving null for a null doc or a failed save.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Core.Sys.XactDocs
{
    public class SysConvertXactDoc
    {

        public static byte[] ConvertDocToByteArray(XactDoc doc)
        {
            return (doc != null && doc.Save(out byte[] arr, true) ? arr : null);
        }
    }


}
