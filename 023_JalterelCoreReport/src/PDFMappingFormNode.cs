/*
 * Wraps one FORM element, rejecting any other element name, and lazily builds wrappers for its
 * child FIELD elements plus a name-to-value dictionary from them. Fields is filled on its first
 * read and then cached. FieldValues is built from Fields, so both reflect the XML as it stood at
 * first access, and later changes to the underlying node are not seen through them.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Jalterel.Core.Report
{
    public class PDFMappingFormNode : NameNode
    {
        #region Public Fields

        public const string FORM = "FORM";

        #endregion Public Fields

        #region Private Fields

        private const string ATTR_NUMBER = "number";

        private List<PDFMappingFieldNode> _fieldNodes;
        private Dictionary<string, string> _fieldValues;

        #endregion Private Fields

        #region Public Constructors

        public PDFMappingFormNode(XmlNode node) : base(node)
        {
            if (_node.Name != FORM)
            {
                throw new Exception($"node name is not equal to \"{FORM}\"");
            }
        }

        #endregion Public Constructors

        #region Public Properties

        public string Number
        {
            // GetNamedItem returns null for a missing attribute, and the null-conditional then
            // makes Number null rather than throwing.
            get { return _node.Attributes.GetNamedItem(ATTR_NUMBER)?.Value; }
        }

        public List<PDFMappingFieldNode> Fields
        {
            get
            {
                if (_fieldNodes == null)
                {
                    _fieldNodes = new List<PDFMappingFieldNode>();

                    // The XPath is relative to this FORM element, so it matches only direct FIELD
                    // children, not deeper descendants; a form with none yields an empty list.
                    var nodeFields = _node.SelectNodes($"{PDFMappingFieldNode.FIELD}");
                    foreach (XmlNode nodeField in nodeFields)
                    {
                        _fieldNodes.Add(new PDFMappingFieldNode(nodeField));
                    }
                }

                return _fieldNodes;
            }
        }

        public Dictionary<string, string> FieldValues
        {
            get
            {
                if (_fieldValues == null)
                {
                    _fieldValues = new Dictionary<string, string>();

                    foreach (var @field in Fields)
                    {
                        // When names repeat, the first field wins; for example, fields a=1 then
                        // a=2 give the dictionary entry a→1, and the second value is dropped.
                        if (!_fieldValues.ContainsKey(@field.Name))
                        {
                            _fieldValues.Add(@field.Name, @field.MappingValue);
                        }
                    }
                }

                return _fieldValues;
            }
        }

        #endregion Public Properties
    }
}
