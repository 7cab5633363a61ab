/*
 * A serializable link with a name, a URL and a flag for always opening it externally. Its
 * properties have setters only, so values given through them or the constructor end up in private
 * fields, which are what serialization of this type stores.
 */
using System;
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;
using Core.Sys.NoRes;

namespace Core.Data.Search
{
    [Serializable]
    public class UrlLink
    {
        string _name;
        string _url;
        bool _alwaysOpenExternal;

        public String Name
        {
            set { _name = value; }
        }

        public String Url
        {
            set { _url = value; }
        }

        public bool AlwaysOpenExternal
        {
            set { _alwaysOpenExternal = value; }
        }

        public UrlLink()
        { }

        public UrlLink(string name, string url, bool alwaysOpenExternal)
        {
            Name = name;
            Url = url;
            AlwaysOpenExternal = alwaysOpenExternal;
        }
    }
}
