// Stand-in for Telerik's HTML export settings, for this project: the settings Core.Sys.RtfParser
// gives. DocumentExportLevel chooses between a whole page and a fragment; the style and image
// settings are kept but change nothing, as the exported document holds no styles or images.
namespace Telerik.Windows.Documents.FormatProviders.Html
{
    public enum DocumentExportLevel
    {
        Document,
        Fragment
    }

    public enum StyleRepositoryExportMode
    {
        DontExportStyles
    }

    public enum StylesExportMode
    {
        Inline
    }

    public enum ImageExportMode
    {
        Base64Encoded
    }

    public class HtmlExportSettings
    {
        public DocumentExportLevel DocumentExportLevel { get; set; }

        public bool ExportFontStylesAsTags { get; set; }

        public StyleRepositoryExportMode StyleRepositoryExportMode { get; set; }

        public bool ExportStyleMetadata { get; set; }

        public StylesExportMode StylesExportMode { get; set; }

        public ImageExportMode ImageExportMode { get; set; }
    }
}
