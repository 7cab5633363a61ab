/*
 * Keeps one in-memory XML log for the whole process: a SUPPORT_SESSION root gets one ACTION
 * element per AddSessionAction call, carrying a desc attribute, name/value attributes from
 * NodeDetails, or a CDATA body. PostSessionLogReport stamps the root with operating-system,
 * runtime and processor details, serializes the document and sends it as a form-encoded POST.
 * Entries accumulate from first use, and posting does not remove them, so a later report repeats
 * earlier actions.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using System.Web;

namespace GarroNia
{
    /// <summary>
    /// Summary description for NodeDetails.
    /// </summary>
    public class NodeDetails
    {
        private readonly string _name;
        private readonly string _value;

        /// <summary>
        /// SessionLog uses the name as an XML attribute name, so it must be a valid XML name or
        /// SetAttribute throws.
        /// </summary>
        public NodeDetails(string name, string val)
        {
            _name = name;
            _value = val;
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string Value
        {
            get
            {
                return _value;
            }
        }
    }

    /// <summary>
    /// Summary description for SessionLog.
    /// </summary>
    public static class SessionLog
    {
        private static readonly XmlDocument _doc;
        private static readonly XmlElement _root;

        private const string POST_URL = "https://apps.collector.example/collector/SupportReport.aspx";

        /// <summary>
        /// The static constructor runs once before first use, so every overload appends to the same
        /// root element.
        /// </summary>
        static SessionLog()
        {
            _doc = new XmlDocument();
            _root = _doc.CreateElement("SUPPORT_SESSION");
            _doc.AppendChild(_root);
        }

        public static void AddSessionAction(NodeDetails details)
        {
            XmlElement node = _doc.CreateElement("ACTION");
            _root.AppendChild(node);

            // Without details the ACTION element is still added, just with no attributes.
            if (details != null)
            {
                node.SetAttribute(details.Name, details.Value);
            }
        }

        public static void AddSessionAction(string actionDesc, NodeDetails[] details)
        {
            XmlElement node = _doc.CreateElement("ACTION");
            _root.AppendChild(node);
            node.SetAttribute("desc", actionDesc);

            if (details != null)
            {
                // Attributes with the same name overwrite each other, so the last NodeDetails with
                // a given Name wins.
                foreach (NodeDetails d in details)
                {
                    node.SetAttribute(d.Name, d.Value);
                }
            }
        }

        public static void AddSessionAction(string actionDesc)
        {
            XmlElement node = _doc.CreateElement("ACTION");
            _root.AppendChild(node);
            node.SetAttribute("desc", actionDesc);
        }

        public static void AddSessionAction(string actionDesc, string cData)
        {
            XmlElement node = _doc.CreateElement("ACTION");
            _root.AppendChild(node);
            node.SetAttribute("desc", actionDesc);
            // The CDATA section keeps text such as markup or query output verbatim inside the
            // element.
            XmlCDataSection cDataSection = _doc.CreateCDataSection(cData);
            node.AppendChild(cDataSection);
        }

        public static void PostSessionLogReport(string proxyUserName, string proxyPwd)
        {
            string report = GetXmlLogReport();
            // URL-encode any "content" chars that will mess up the POST/GET we submit (&)
            string encoded = String.Format("DOC={0}", HttpUtility.UrlEncode(report));
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(POST_URL);

            req.Method = "POST";
            req.ContentLength = encoded.Length;
            req.ContentType = "application/x-www-form-urlencoded";

            // Proxy credentials are set only when both name and password are non-empty; if either
            // is empty, the default proxy settings are left as they are.
            if (proxyUserName.Length > 0 && proxyPwd.Length > 0)
            {
                req.Proxy.Credentials = new NetworkCredential(proxyUserName, proxyPwd);
            }

            // Any failure writing the request or reading the response is caught here, so the
            // caller gets no indication whether the report arrived.
            try
            {
                StreamWriter sw = new StreamWriter(req.GetRequestStream());
                sw.Write(encoded);
                sw.Flush();
                sw.Close();

                using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
                {
                    HttpStatusCode status = res.StatusCode;
                }
            }
            catch (Exception)
            {
            }
        }

        private static string GetXmlLogReport()
        {
            // These attributes are set on each call, overwriting the values from any earlier
            // report.
            _root.SetAttribute("osVersion", Environment.OSVersion.Version.ToString());
            _root.SetAttribute("osPlatform", Environment.OSVersion.Platform.ToString());
            _root.SetAttribute("frameworkVersion", Environment.Version.ToString());
            _root.SetAttribute("processorID", Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER"));
            _root.SetAttribute("processorLevel", Environment.GetEnvironmentVariable("PROCESSOR_LEVEL")); 
            _root.SetAttribute("processorRevision", Environment.GetEnvironmentVariable("PROCESSOR_REVISION"));

            using (StringWriter sw = new StringWriter())
            {
                // Saving to a StringWriter produces the XML text that is sent as the DOC field.
                _doc.Save(sw);
                return sw.ToString();
            }
        }
    }
}
