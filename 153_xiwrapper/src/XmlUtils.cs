/*
 * Loads an XML document from a stream and gathers the direct children, named row, of a node
 * reached by one or two name levels, comparing every name case-insensitively. Only the document's
 * direct children are searched for level1, so it must name the root element. On a missing node or
 * any exception, rows is null and the method returns false with a reason.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using XiWrapper.Res;

namespace xiwrapper
{
  class XmlUtils
  {
    internal static bool ReadRows(StreamReader streamReader, string level1, string level2, string row, out List<XmlNode> rows, out string reason)
    {
      try
      {
        XmlDocument document = new XmlDocument();
        document.Load(streamReader);

        XmlNode parent = FindNode(document, level1);
        if (parent == null)
        {
          rows = null;
          reason = String.Format(RC.GetStr("COULD_NOT_FIND_NODE"), level1);
          return false;
        }

        // A null level2 skips the second level, so rows come straight from the level1 node.
        if (level2 != null)
          if ((parent = FindNode(parent, level2)) == null)
          {
            rows = null;
            reason = String.Format(RC.GetStr("COULD_NOT_FIND_NODE"), level2);
            return false;
          }

        rows = new List<XmlNode>();
        for (XmlNode child = parent.FirstChild; child != null; child = child.NextSibling)
        {
          if (String.Compare(child.Name, row, true) == 0)
            rows.Add(child);
        }
      }
      catch(Exception e)
      {
        Program.LogException(e);
        rows = null;
        reason = e.Message;
        return false;
      }

      reason = null;
      return true;
    }

    /// <summary>
    /// Returns only the first matching direct child; deeper descendants and later duplicates are
    /// ignored.
    /// </summary>
    private static XmlNode FindNode(XmlNode parentNode, string name)
    {
      for (XmlNode node = parentNode.FirstChild; node != null; node = node.NextSibling)
      {
        if (String.Compare(node.Name, name, true) == 0)
          return node;
      }

      return null;
    }
  }
}
