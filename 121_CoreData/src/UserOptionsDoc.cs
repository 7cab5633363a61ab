/*
 * Holds per-user option values as attributes of a USER_OPTIONS element: a sketch scrollbar flag,
 * the image quality for new photos and an autosave interval in minutes. Each property reads and
 * writes its attribute directly, with no cached state.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class UserOptionsDoc : XactDoc
    {
        /// <summary>
        /// The default interval (in minutes).
        /// </summary>
        public const int DefaultAutosaveInterval = 5;

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("USER_OPTIONS");

        public UserOptionsDoc() : base(TAG_ID)
        {
        }

        public UserOptionsDoc([NotNull] UserOptionsDoc peer) : base(peer)
        {
        }

        public UserOptionsDoc([NotNull] XactDoc parent) : base(parent, TAG_ID)
        {
        }

        private static readonly XMLTag ATTR_SHOW_SKETCH_SCROLLBAR = XMLTagStrings.GetTag("showSketchScrollbar");

        public bool ShowSketchScrollbar
        {
            get { return ReadBool(ATTR_SHOW_SKETCH_SCROLLBAR); }
            set { Write(ATTR_SHOW_SKETCH_SCROLLBAR, value); }
        }

        private static readonly XMLTag AttrImageQuality = XMLTagStrings.GetTag("imageQuality");

        /// <summary>
        /// Image quality (like the Quality attr in an IMAGE element) for new photos.
        /// </summary>
        public string ImageQuality
        {
            get { return this.ReadString(AttrImageQuality); }
            set { this.Write(AttrImageQuality, value); }
        }

        private static readonly XMLTag AttrAutosaveInterval = XMLTagStrings.GetTag("autoSaveInterval");
        /// <summary>
        /// The auto save interval in minutes.
        /// </summary>
        public int AutosaveInterval
        {
            get
            {
                // An absent attribute yields DefaultAutosaveInterval, so a fresh document reports
                // 5 minutes. Once the attribute exists, its stored value is returned as is,
                // including 0.
                return AttributeExists(AttrAutosaveInterval) ? this.ReadInt(AttrAutosaveInterval) : DefaultAutosaveInterval;
            }
            // Written through WriteEmptyIsSig rather than Write. The getter picks between stored
            // and default by whether the attribute exists, not by its value.
            set { this.WriteEmptyIsSig(AttrAutosaveInterval, value); }
        }
    }
}
