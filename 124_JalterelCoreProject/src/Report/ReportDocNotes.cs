/*
 * Holds the text of a notes element: XmlText makes XmlSerializer read and write NotesContent as
 * the element's inner text.
 */
using Jalterel.Core.ResourceStrings.Data;
using System;
using System.Xml;
using System.Xml.Serialization;
using Jalterel.Core.ResourceStrings.Report;

namespace Jalterel.Core.Project.Report
{
    public class ReportDocNotes
    {
        [XmlText]
        public String NotesContent { get; set; }
    }
}
