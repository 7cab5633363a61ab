/*
 * Wraps one FIELD element of a PDF mapping document. It rejects any other element name at
 * construction and exposes the element's name attribute and its inner text as the mapped value.
 */
using System;
using System.Xml;

namespace Jalterel.Core.Report
{
    public class PDFMappingFieldNode : NameNode
    {
        #region Public Fields

        public const string FIELD = "FIELD";

        #endregion Public Fields

        #region Public Constructors

        public PDFMappingFieldNode(XmlNode node) : base(node)
        {
            // The comparison is case-sensitive, so an element named "field" throws.
            if (_node.Name != FIELD)
            {
                throw new Exception($"node name is not equal to \"{FIELD}\"");
            }
        }

        #endregion Public Constructors

        #region Public Properties

        public string MappingValue
        {
            get { return _node.InnerText; }
        }

        #endregion Public Properties
    }
}
