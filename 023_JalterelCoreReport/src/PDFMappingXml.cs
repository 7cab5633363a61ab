/*
 * Loads a PDF mapping document from a stream once, in the constructor. Forms then lazily wraps the
 * root element's direct FORM children as PDFMappingFormNode objects and caches that list after the
 * first read, so repeated reads return the same instances.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Jalterel.Core.Report
{
    public class PDFMappingXml
    {
        #region Private Fields

        private XmlDocument _xmlDoc;

        private List<PDFMappingFormNode> _forms;

        #endregion Private Fields

        #region Public Constructors

        public PDFMappingXml(Stream xml)
        {
            _xmlDoc = new XmlDocument();
            // Parsing happens here, so malformed XML throws from the constructor before any form
            // is wrapped.
            _xmlDoc.Load(xml);
        }

        #endregion Public Constructors

        #region Public Properties

        public List<PDFMappingFormNode> Forms
        {
            get
            {
                if (_forms == null)
                {
                    // Only direct FORM children of the root are selected; a root without any gives
                    // an empty, cached list.
                    var nodeForms = _xmlDoc.DocumentElement.SelectNodes($"{PDFMappingFormNode.FORM}");

                    _forms = new List<PDFMappingFormNode>();
                    foreach (XmlNode nodeForm in nodeForms)
                    {
                        _forms.Add(new PDFMappingFormNode(nodeForm));
                    }
                }

                return _forms;
            }
        }

        #endregion Public Properties
    }
}
