/*
 * Declares the XML shape of a report template: a TEMPLATE root element, with every serialized
 * property mapped to an attribute.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Jalterel.Core.ResourceStrings;

namespace Jalterel.Core.Project.Report
{
    [XmlRoot("TEMPLATE")]
    public interface IReportDoc
    {
        [XmlAttribute("Name")]
        [DefaultValue("")]
        string Name { get; set; }

        [XmlAttribute("Desc")]
        [DefaultValue("")]
        string Description { get; set; }

        /// <summary>
        /// The include flags are strings that default to "0"; XmlSerializer omits an attribute
        /// whose value equals its DefaultValue, so a "0" flag is not written.
        /// </summary>
        [XmlAttribute("IncludbrimeRel")]
        [DefaultValue("0")]
        string XmlIncludbrimeRel { get; set; }

        [XmlAttribute("IncludeImages")]
        [DefaultValue("0")]
        string XmlIncludeImages { get; set; }

        [XmlAttribute("ImagesTemplate")]
        [DefaultValue("")]
        string ImagesTemplate { get; set; }

        /// <summary>
        /// Unlike the other include flags, this one defaults to an empty string.
        /// </summary>
        [XmlAttribute("IncludeImagesWhenPackaged")]
        [DefaultValue("")]
        string IncludeImagesWhenPackaged { get; set; }

        [XmlAttribute("IncludeLandscape")]
        [DefaultValue("0")]
        string XmlIncludeLandscape { get; set; }

        [XmlAttribute("version")]
        [DefaultValue(0)]
        int Version { get; set; }

        [XmlAttribute("LastModified")]
        [DefaultValue("")]
        string XmlLastModified { get; set; }

        /// <summary>
        /// Excluded from XML and read-only; the stored form is the XmlLastModified string.
        /// </summary>
        [XmlIgnore]
        DateTime LastModified { get; }
    }
}
