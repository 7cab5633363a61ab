/*
 * Wraps one PATH element with a name and a path attribute, both stored as strings through the
 * base. PathsDoc looks entries up by Name, so within a list Name acts as the key.
 */
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// PathDoc
    /// </summary>
    public class PathDoc: XactDoc
    {
        private static readonly XMLTag TAG_ID   = XMLTagStrings.GetTag("PATH");
        private static readonly XMLTag ATTR_NAME   = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_PATH   = XMLTagStrings.GetTag("path");

        public PathDoc()                  : base(TAG_ID)        { }
        public PathDoc(PathDoc peer)      : base(peer)          { }
        public PathDoc(XactDoc parent)    : base(parent, TAG_ID){ }
        protected override XMLTag EleTag  => TAG_ID;
        [NotNull]
        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        [NotNull]
        public string Path
        {
            get { return ReadString(ATTR_PATH); }
            set { Write(ATTR_PATH, value); }
        }

        /// <summary>
        /// Forwards to the base Assign, taking another PathDoc.
        /// </summary>
        public void Assign(PathDoc peer)
        {
            base.Assign(peer);
        }

    } // PathDoc
} // Core.Data
