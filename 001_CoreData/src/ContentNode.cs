using System;
using System.Runtime.Serialization;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    /// <summary>
    /// Created by many tools to package multiple files together for export.
    /// Also used when exporting a labor pricelist for support tickets.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class ContentNode : XactDocContainer<ContentNode>
    {
        /// <summary>
        /// URL attribute of a packaged content node.
        /// </summary>
        internal static readonly XMLTag ATTR_URL = XMLTagStrings.GetTag("url");

        /// <summary>
        /// Name of the packaged content. Not used by Jalterel desktop packages.
        /// Used where packages are provided by 3rd party companies.
        /// Maximum Label Length is 255 characters
        /// </summary>
        internal static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        /// <summary>
        /// XML Tag for this document.
        /// </summary>
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ContentNode");

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ContentNode()
            : base(TAG_ID)
        {
        }

        /// <summary>
        /// Return the XMLTag for this document.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }
    }
}
