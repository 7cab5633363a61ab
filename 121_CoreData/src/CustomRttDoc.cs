/*
 * Container element whose children are ContentNode entries, giving a tree of named URL nodes under
 * one root. Its own element uses the tag text "Content", the same text ContentDoc2 uses for its
 * entries.
 */
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// CustomRttDoc
    /// </summary>
    [System.Serializable]
    public class CustomRttDoc : XactDocContainer<ContentNode>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("Content");

        /// <summary>
        /// CustomRttDoc
        /// </summary>
        public CustomRttDoc() :
            base(TAG_ID)
        {
        }

        /// <summary>
        /// CustomRttDoc
        /// </summary>
        public CustomRttDoc(CustomRttDoc peer) :
            base(peer)
        {
        }

        /// <summary>
        /// CustomRttDoc
        /// </summary>
        public CustomRttDoc(XactDoc parent) :
            base(parent, TAG_ID)
        {
        }


        public void Assign(CustomRttDoc peer)
        {
            // The cast selects the base Assign overload, so this method does not call itself.
            Assign((XactDocContainer<ContentNode>)peer);
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_ID;
            }
        }
    }
}
