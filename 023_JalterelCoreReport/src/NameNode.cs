/*
 * Wraps an XmlNode and reads its "name" attribute; Name returns null when that attribute is
 * absent, because of the null-conditional access, so subclasses share this lookup.
 */
using System.Xml;

namespace Jalterel.Core.Report
{
    public class NameNode
    {
        #region Private Fields

        private const string ATTR_NAME = "name";

        protected XmlNode _node;

        #endregion Private Fields

        #region Public Constructors

        public NameNode(XmlNode node)
        {
            _node = node;
        }

        #endregion Public Constructors

        #region Public Properties

        public string Name
        {
            get { return _node.Attributes[ATTR_NAME]?.Value; }
        }

        #endregion Public Properties
    }
}
