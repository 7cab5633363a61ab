// Written for this project from its one caller (Ixrerio.UI.Reporting's FrmResList, which adds a report string to the
// strings .resx files of Core.Rpt.Res): no part holds Core.UI.ResourceTools. Only the members that caller uses.
using System.Collections.Generic;
using System.Xml;

namespace Core.UI.ResourceTools
{
    /// <summary>
    /// One string of a strings .resx file: its text, the xml:space it is written with, and the translation marks
    /// (kept in the entry's comment).
    /// </summary>
    public class StringInfo
    {
        public const string TAG_PRESERVE = "preserve";

        internal const string COMMENT_NOT_TRANSLATED = "NotTranslated";
        internal const string COMMENT_SAME_AS_ENGLISH = "SameAsEnglish";

        public string Val { get; set; }

        public string XmlSpace { get; set; }

        public bool NotTranslated { get; set; }

        public bool SameAsEnglish { get; set; }
    }

    /// <summary>
    /// The strings of one .resx file by name. Save writes the file as loaded with the set's strings put in.
    /// </summary>
    public class StringSet : Dictionary<string, StringInfo>
    {
        private XmlDocument _doc;

        /// <summary>
        /// Reads the file's string entries; other entries (those with a type or mimetype) only when loadAll.
        /// </summary>
        public void LoadFromStringsResx(string path, bool loadAll)
        {
            Clear();
            _doc = new XmlDocument { PreserveWhitespace = true };
            _doc.Load(path);
            foreach (XmlElement data in _doc.DocumentElement.SelectNodes("data"))
            {
                if (!loadAll && (data.HasAttribute("type") || data.HasAttribute("mimetype")))
                    continue;
                var comment = data["comment"] == null ? "" : data["comment"].InnerText;
                this[data.GetAttribute("name")] = new StringInfo
                {
                    Val = data["value"] == null ? "" : data["value"].InnerText,
                    XmlSpace = data.GetAttribute("xml:space"),
                    NotTranslated = comment == StringInfo.COMMENT_NOT_TRANSLATED,
                    SameAsEnglish = comment == StringInfo.COMMENT_SAME_AS_ENGLISH
                };
            }
        }

        public void Save(string path)
        {
            foreach (var pair in this)
            {
                XmlElement data = null;
                foreach (XmlElement d in _doc.DocumentElement.SelectNodes("data"))
                    if (d.GetAttribute("name") == pair.Key)
                        data = d;
                if (data == null)
                {
                    data = _doc.CreateElement("data");
                    data.SetAttribute("name", pair.Key);
                    _doc.DocumentElement.AppendChild(data);
                }
                if (!string.IsNullOrEmpty(pair.Value.XmlSpace))
                    data.SetAttribute("space", "http://www.w3.org/XML/1998/namespace", pair.Value.XmlSpace);
                SetChild(data, "value", pair.Value.Val ?? "");
                var comment = pair.Value.NotTranslated ? StringInfo.COMMENT_NOT_TRANSLATED
                    : pair.Value.SameAsEnglish ? StringInfo.COMMENT_SAME_AS_ENGLISH : null;
                if (comment != null)
                    SetChild(data, "comment", comment);
            }
            _doc.Save(path);
        }

        private void SetChild(XmlElement data, string name, string text)
        {
            var child = data[name] ?? (XmlElement)data.AppendChild(_doc.CreateElement(name));
            child.InnerText = text;
        }

    }
}
