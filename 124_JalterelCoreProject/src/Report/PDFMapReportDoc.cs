/*
 * Defines an XML-serializable report template rooted at TEMPLATE, carrying a PDF form-mapping
 * child element and notes. Boolean settings are XmlIgnore'd bool properties with string twins that
 * XmlSerializer writes as "0"/"1" attributes. LastModified likewise goes through a string twin.
 * String properties never return null, and child objects are created on first read.
 */
using System.Xml;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;
using Jalterel.Core.Pricelist;


namespace Jalterel.Core.Project.Report {
    /// <summary>
    /// Holds the StringTemplate attribute of the PDF_FORM_MAPPING element. The getter turns a null
    /// field into an empty string.
    /// </summary>
    public class PDFMappingElement {
        public PDFMappingElement() { }

        public PDFMappingElement(PDFMappingElement peer) {
            this.StringTemplate = peer.StringTemplate;
        }

        [XmlAttribute("StringTemplate")]
        [DefaultValue("")]
        public string StringTemplate { get => _stringTemplate ?? ""; set => _stringTemplate = value; }

        private string _stringTemplate;
    }

    [XmlRoot("TEMPLATE")]
    public class PDFMapReportDoc : IReportDoc {
        public PDFMapReportDoc() { }

        /// <summary>
        /// A null peer leaves all defaults. The Xml* assignments run the string setters again, so
        /// the bools keep the same values. LastModified becomes whatever DateTimeFromDbFormat
        /// parses from the peer's formatted string.
        /// </summary>
        public PDFMapReportDoc(PDFMapReportDoc peer) {
            if (peer != null) {
                this.Description = peer.Description;
                this.ImagesTemplate = peer.ImagesTemplate;
                this.IncludeImagesProperty = peer.IncludeImagesProperty;
                this.IncludeImagesWhenPackaged = peer.IncludeImagesWhenPackaged;
                this.IncludeLandscape = peer.IncludeLandscape;
                this.IncludbrimeRel = peer.IncludbrimeRel;
                this.LastModified = peer.LastModified;
                this.Name = peer.Name;
                this.Version = peer.Version;
                this.XmlIncludeImages = peer.XmlIncludeImages;
                this.XmlIncludeLandscape = peer.XmlIncludeLandscape;
                this.XmlIncludbrimeRel = peer.XmlIncludbrimeRel;
                this.XmlLastModified = peer.XmlLastModified;

                // The mapping element is copied rather than shared, so editing this template
                // leaves the peer unchanged.
                this.PDFMappingElement = new PDFMappingElement(peer.PDFMappingElement);
            }
        }

        [XmlAttribute("Name")]
        [DefaultValue("")]
        public string Name { get => _name ?? ""; set => _name = value; }

        [XmlAttribute("Desc")]
        [DefaultValue("")]
        public string Description { get => _description ?? ""; set => _description = value; }

        [XmlAttribute("version")]
        [DefaultValue(0)]
        public int Version { get; set; }

        /// <summary>
        /// Serialized form of LastModified. The getter formats it with DateTimeToDbFormat, and the
        /// setter parses the attribute text back with DateTimeFromDbFormat.
        /// </summary>
        [XmlAttribute("LastModified")]
        [DefaultValue("")]
        public string XmlLastModified {

            get { return LastModified.DateTimeToDbFormat(false, true, true); }
            set { LastModified = DateTimeExtensions.DateTimeFromDbFormat(new System.DateTime(), value); }
        }

        [XmlIgnore]
        public System.DateTime LastModified { get; set; }

        [XmlIgnore]
        public bool IncludbrimeRel { get; set; }

        /// <summary>
        /// Written as "1" or "0". On read the text is lower-cased before XmlConvert.ToBoolean, so
        /// "True", "false", "1" and "0" are all accepted, and other text throws FormatException.
        /// </summary>
        [XmlAttribute("IncludbrimeRel")]
        [DefaultValue("0")]
        public string XmlIncludbrimeRel {
            get {
                string name;
                if (IncludbrimeRel) {
                    name = "1";
                } else {
                    name = "0";
                }
                return name;
            }

            set { this.IncludbrimeRel = System.Xml.XmlConvert.ToBoolean(value.ToLower()); }
        }

        [XmlIgnore]
        public bool IncludeImagesProperty { get; set; }

        /// <summary>
        /// Same "1"/"0" mapping as XmlIncludbrimeRel, applied to IncludeImagesProperty.
        /// </summary>
        [XmlAttribute("IncludeImages")]
        [DefaultValue("0")]
        public string XmlIncludeImages {
            get {
                string returnstring;
                if (IncludeImagesProperty) {
                    returnstring = "1";
                } else {
                    returnstring = "0";
                }
                return returnstring;
            }
            set { this.IncludeImagesProperty = System.Xml.XmlConvert.ToBoolean(value.ToLower()); }
        }

        /// <summary>
        /// Images are included when the flag is set or an images template is named. For example, a
        /// false flag with ImagesTemplate "x" still returns true.
        /// </summary>
        public bool IncludeImages() {
            return IncludeImagesProperty || !string.IsNullOrEmpty(this.ImagesTemplate);
        }

        [XmlAttribute("ImagesTemplate")]
        [DefaultValue("")]
        public string ImagesTemplate { get => _imagesTemplate ?? ""; set => _imagesTemplate = value; }

        [XmlAttribute("IncludeImagesWhenPackaged")]
        [DefaultValue("")]
        public string IncludeImagesWhenPackaged { get => _includeImagesWhenPackaged ?? ""; set => _includeImagesWhenPackaged = value; }

        /// <summary>
        /// Interprets the raw attribute: blank text, "0" or "false" in any case mean false. Any
        /// other text, such as "1" or "yes", means true.
        /// </summary>
        [XmlIgnore]
        public bool ImagesIncludedWhenPackaged {
            get {
                if (string.IsNullOrWhiteSpace(this.IncludeImagesWhenPackaged) || (this.IncludeImagesWhenPackaged == "0") || (string.Compare(this.IncludeImagesWhenPackaged, "false", true) == 0)) {
                    return false;
                }
                return true;
            }
        }

        [XmlIgnore]
        public bool IncludeLandscape { get; set; }

        /// <summary>
        /// Same "1"/"0" mapping as XmlIncludbrimeRel, applied to IncludeLandscape.
        /// </summary>
        [XmlAttribute("IncludeLandscape")]
        [DefaultValue("0")]
        public string XmlIncludeLandscape {
            get {
                string name;
                if (IncludeLandscape) {
                    name = "1";
                } else {
                    name = "0";
                }
                return name;
            }

            set { this.IncludeLandscape = System.Xml.XmlConvert.ToBoolean(value.ToLower()); }
        }

        /// <summary>
        /// Created on first read, so callers never get null. As a result, the element is serialized
        /// even when its template is empty.
        /// </summary>
        [XmlElement(ElementName = "PDF_FORM_MAPPING")]
        public PDFMappingElement PDFMappingElement { get => _pdfMappingElement ?? (_pdfMappingElement = new PDFMappingElement()); set => _pdfMappingElement = value; }

        [XmlElement(ElementName = "EXT_NOTES")]
        public ReportDocNotes Notes { get => _notes ?? (_notes = new ReportDocNotes()); set => _notes = value; }

        /// <summary>
        /// Wraps the stored notes text in its MultiLangString encoding, so SetNotes followed by
        /// GetNotes keeps every culture.
        /// </summary>
        public MultiLangString GetNotes() {
            return new MultiLangString(Notes.NotesContent);
        }

        public void SetNotes(MultiLangString notes) {
            Notes.NotesContent = notes.ToString();
        }

        public static PDFMapReportDoc FromXmlString(string input) {
            return ReportUtils.TryFromXmlString<PDFMapReportDoc>(input);
        }

        /// <summary>
        /// Serializes with the runtime type and no XML declaration. The builder is read only after
        /// the using block disposes the writer, which flushes its output.
        /// </summary>
        public string ToXmlString() {
            XmlSerializer ser = new XmlSerializer(this.GetType());
            StringBuilder builder = new StringBuilder();

            using (XmlWriter w = XmlWriter.Create(builder, new XmlWriterSettings() { OmitXmlDeclaration = true })) {
                ser.Serialize(w, this);
            }

            return builder.ToString();
        }

        private PDFMappingElement _pdfMappingElement;
        private ReportDocNotes _notes;
        private string _name;
        private string _description;
        private string _imagesTemplate;
        private string _includeImagesWhenPackaged;
    }
}
