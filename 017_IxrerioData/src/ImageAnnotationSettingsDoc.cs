/*
 * Keeps image annotation drawing settings as attributes of an IMAGE_ANNOTATION_SETTINGS element.
 * The settings are line and fill colors, line thickness, font name and size, and text background.
 * An instance can be created alone, copied from a peer, or created with a parent document, and
 * each path passes its arguments to the base. Every property reads or writes its attribute
 * directly, so the document is the only state.
 */
using Core.Sys;

namespace Ixrerio.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ImageAnnotationSettingsDoc : XactDoc
    {
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("IMAGE_ANNOTATION_SETTINGS");
        private static readonly XMLTag ATTR_LINE_COLOR_ARGB = XMLTagStrings.GetTag("lineColorARGB");
        private static readonly XMLTag ATTR_LINE_THICKNESS = XMLTagStrings.GetTag("lineThickness");
        private static readonly XMLTag ATTR_FILL_COLOR_ARGB = XMLTagStrings.GetTag("fillColorARGB");
        private static readonly XMLTag ATTR_FONT_NAME = XMLTagStrings.GetTag("fontName");
        private static readonly XMLTag ATTR_FONT_SIZE = XMLTagStrings.GetTag("fontSize");
        private static readonly XMLTag ATTR_TEXT_BACKGROUND = XMLTagStrings.GetTag("textBackground");

        public ImageAnnotationSettingsDoc()
            :base(TAG_ID)
        {}

        public ImageAnnotationSettingsDoc(ImageAnnotationSettingsDoc peer)
            :base(peer)
        { }

        public ImageAnnotationSettingsDoc(XactDoc parent)
            :base(parent, TAG_ID)
        {}

        public int LineColorARGB
        {
            get { return ReadInt(ATTR_LINE_COLOR_ARGB);}
            set { Write(ATTR_LINE_COLOR_ARGB, value); }
        }

        /// <summary>
        /// The property is named LineWidth, but the attribute it stores is "lineThickness".
        /// Documents already saved depend on that attribute name.
        /// </summary>
        public int LineWidth
        {
            get { return ReadInt(ATTR_LINE_THICKNESS); }
            set { Write(ATTR_LINE_THICKNESS, value); }
        }

        public int FillColorARGB
        {
            get { return ReadInt(ATTR_FILL_COLOR_ARGB); }
            set { Write(ATTR_FILL_COLOR_ARGB, value); }
        }

        public string FontName
        {
            get { return ReadString(ATTR_FONT_NAME);}
            set { Write(ATTR_FONT_NAME, value); }
        }

        public int FontSize
        {
            get { return ReadInt(ATTR_FONT_SIZE);}
            set { Write(ATTR_FONT_SIZE, value); }
        }

        public string TextBackground
        {
            get { return ReadString(ATTR_TEXT_BACKGROUND); }
            set { Write(ATTR_TEXT_BACKGROUND, value); }
        }
    }
}
