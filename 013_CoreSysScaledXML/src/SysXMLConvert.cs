/*
 * Static helpers that write a Document to a byte buffer through Write and read one back through
 * ReadFromBuffer. The batch versions convert item by item in input order, putting null wherever a
 * single conversion yields null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Sys.NoRes;

namespace Core.Sys.ScaledXML
{
    public class SysXMLConvert
    {
        public static byte[] ConvertScaledXmlDocumentToByteArray(Document doc)
        {
            byte[] buffer = null;
            // A null document or one without a head element yields a null buffer instead of an
            // empty one.
            if (doc != null && doc.HeadElement != null)
            {
                doc.Write(out buffer, false, true);
            }
            return buffer;
        }

        public static T ConvertScaledXmlDocumentFromByteArray<T>(byte[] buffer) where T : Document, new()
        {
            var newDoc = new T();
            // When reading fails, null is returned rather than the partly filled document.
            if (buffer != null && newDoc.ReadFromBuffer(buffer, false))
            {
                return newDoc;
            }
            return null;
        }

        public static ObservableCollection<byte[]> ConvertScaledXmlDocumentsToByteArrays<T>(IEnumerable<T> docs) where T : Document
        {
            var buffers = new ObservableCollection<byte[]>();
            foreach (var doc in docs)
            {
                buffers.Add(ConvertScaledXmlDocumentToByteArray(doc));
            }
            return buffers;
        }

        public static ObservableCollection<T> ConvertScaledXmlDocumentsFromByteArrays<T>(IEnumerable<byte[]> buffers) where T : Document, new()
        {
            var docs = new ObservableCollection<T>();
            foreach (var buffer in buffers)
            {
                docs.Add(ConvertScaledXmlDocumentFromByteArray<T>(buffer));
            }
            return docs;
        }
    }
}
