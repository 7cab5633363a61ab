/*
 * Wraps an XML element named BACKUP_VERSION through the XactDoc base and exposes its version
 * string and timestamp as attributes. It can be created standalone, copied from a peer, or
 * attached under a parent document; Assign forwards to the base copy.
 */
using System;
using Core.Sys;

namespace Ixrerio.App.Backup
{
    public class BackupVersionDoc : XactDoc
    {
        // tags and attribute tags ---------------------------------------------

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BACKUP_VERSION");
        /// <summary>
        /// Attribute tags are resolved once and shared by every instance.
        /// </summary>
        private static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");
        private static readonly XMLTag ATTR_TIMESTAMP = XMLTagStrings.GetTag("timestamp");

        public BackupVersionDoc() : base(TAG_NAME) { }
        public BackupVersionDoc(BackupVersionDoc peer) : base(peer) { }
        public BackupVersionDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {}

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        #region Members

        public string Version
        {
            get { return ReadString(ATTR_VERSION); }
            set { Write(ATTR_VERSION, value); }
        }

        public XWDateTime Timestamp
        {
            get { return ReadDateTime(ATTR_TIMESTAMP); }
            set { Write(ATTR_TIMESTAMP, value); }
        }

        #endregion

        public void Assign(
            BackupVersionDoc peer)
        {
            base.Assign(peer);
        }
    }
}
