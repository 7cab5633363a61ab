using System;
using Core.Data;
using Core.Sys;
using Core.Interface;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi
{
    /// <summary>
    /// One Tag element with a name, a numeric type and a string value.
    /// </summary>
    public class SVMTagDoc : Core.Sys.XactDoc
    {
        // Element name
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("Tag");

        // Attribute Names
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        private static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public SVMTagDoc()
            : base(TAG_NAME) 
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="peer">Peer object</param>
        public SVMTagDoc(SVMTagDoc peer) 
            : base(peer) 
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent object</param>
        public SVMTagDoc(XactDoc parent) 
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Property for the element tag name
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// ASSIGN - Assigns another Tag to this document.
        /// </summary>
        /// <param name="peer">the SVMTagDoc to be assigned</param>
        public void Assign(SVMTagDoc peer)
        {
            // Have the base class do the heavy lifting -- this is the same as saying
            // "this = peer" only a lot more complicated...
            base.Assign(peer);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Tag Name
        /// </summary>
        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        /// <summary>
        /// Tag Type
        /// </summary>
        public TagTypeEnum Type
        {
            get 
            {
                // Stored as a plain int; the cast below does not check that the number is a
                // defined TagTypeEnum member.
                int val = ReadInt(ATTR_TYPE);
                return (TagTypeEnum)val; 
            }
            // Written as the enum's underlying int, so renumbering the enum changes how stored
            // tags read back.
            set { Write(ATTR_TYPE, (int)value); }
        }

        /// <summary>
        /// Tag Value
        /// </summary>
        public string TagValue
        {
            get { return ReadString(ATTR_VALUE); }
            set { Write(ATTR_VALUE, value); }
        }
        #endregion
    }
}
