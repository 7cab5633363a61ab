/*
 * Represents one VOICE_MEMO element: a FileDoc whose file type is Audio, so FileDoc's data-file
 * methods handle it as audio, plus a DateCreated timestamp.
 */
using Core.Sys;

namespace Core.Data.ContentsMobile
{
    public class VoiceMemoDoc : FileDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VOICE_MEMO");
        
        private static readonly XMLTag DATE_CREATED  = XMLTagStrings.GetTag("dateCreated");

        public VoiceMemoDoc()
            : base(TAG_NAME)
        {
            // Assigned after the base constructor returns. Both constructors set it, so a memo
            // built from a peer also has the Audio type.
            _fileType = ExtFileType.Audio;
        }

        public VoiceMemoDoc([NotNull] VoiceMemoDoc peerDoc)
            :base(peerDoc)
        {
            _fileType = ExtFileType.Audio;
        }

        protected override XMLTag EleTag => TAG_NAME;

        /// <summary>
        /// Indicates when this voice memo was added to contents.
        /// </summary>
        public XWDateTime DateCreated
        {
            get { return ReadDateTime(DATE_CREATED); }
            set { Write(DATE_CREATED, value);        }
        }

        public void Assign([NotNull] VoiceMemoDoc peer)
        {
            base.Assign(peer);
        }
    }
}
