/*
 * A single XML element, not a container, that holds two shared settings as string attributes. Each
 * property forwards to the base ReadString and Write, so values live only in the underlying
 * document.
 */
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// SharedSettingsDoc
    /// </summary>
    public class SharedSettingsDoc : XactDoc
    {
        /// <summary>
        /// Unlike most document classes here, this one has no Serializable attribute and no
        /// constructor that takes a parent.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("SharedSettings");
        private static readonly XMLTag ATTR_XS_USER = XMLTagStrings.GetTag("altaBexUserId");
        private static readonly XMLTag ATTR_XS_EMAIL = XMLTagStrings.GetTag("altaBexEmail");

        /// <summary>
        /// SharedSettingsDoc
        /// </summary>
        public SharedSettingsDoc() :
            base(TAG_ID)
        {
        }

        /// <summary>
        /// SharedSettingsDoc
        /// </summary>
        public SharedSettingsDoc(SharedSettingsDoc peer) :
            base(peer)
        {
        }

        /// <summary>
        /// AltaBexUserId
        /// </summary>
        public string AltaBexUserId
        {
            get
            {
                return ReadString(ATTR_XS_USER);
            }

            set
            {
                // No id or email format check happens here; any string, including null, is passed
                // straight to Write.
                Write(ATTR_XS_USER, value);
            }
        }

        /// <summary>
        /// AltaBexEmail
        /// </summary>
        public string AltaBexEmail
        {
            get
            {
                return ReadString(ATTR_XS_EMAIL);
            }

            set
            {
                Write(ATTR_XS_EMAIL, value);
            }
        }
    }
}
