using System;
using Core.Data;
using Core.Sys;
using Core.Interface;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi
{
    /// <summary>
    /// One Activity element holding a process, its dates and descriptions as attributes.
    /// </summary>
    public class SVMActivityDoc : Core.Sys.XactDoc
    {
        // Element name
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("Activity");

        // Attribute Names
        private static readonly XMLTag ATTR_PROCESS = XMLTagStrings.GetTag("process");
        private static readonly XMLTag ATTR_ACTIVITY = XMLTagStrings.GetTag("activity");
        /// <summary>
        /// The due and completed dates are kept as separate attributes; either may be absent in a
        /// record.
        /// </summary>
        private static readonly XMLTag ATTR_DUE_DATE = XMLTagStrings.GetTag("dueDate");
        private static readonly XMLTag ATTR_COMPLETED_DATE = XMLTagStrings.GetTag("completedDate");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("description");
        private static readonly XMLTag ATTR_EXTENDED_DESC = XMLTagStrings.GetTag("extendedDesc");

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public SVMActivityDoc()
            : base(TAG_NAME) 
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="peer">Peer object</param>
        public SVMActivityDoc(SVMActivityDoc peer) 
            : base(peer) 
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent object</param>
        public SVMActivityDoc(XactDoc parent) 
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
        /// ASSIGN - Assigns another Activity to this document.
        /// </summary>
        /// <param name="peer">the SVMActivityDoc to be assigned</param>
        public void Assign(SVMActivityDoc peer)
        {
            // Have the base class do the heavy lifting -- this is the same as saying
            // "this = peer" only a lot more complicated...
            base.Assign(peer);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Process Flow
        /// </summary>
        public string Process
        {
            get { return ReadString(ATTR_PROCESS); }
            set { Write(ATTR_PROCESS, value); }
        }

        /// <summary>
        /// Activity
        /// </summary>
        public string Activity
        {
            get { return ReadString(ATTR_ACTIVITY); }
            set { Write(ATTR_ACTIVITY, value); }
        }

        /// <summary>
        /// Due Date
        /// </summary>
        public XWDateTime DueDate
        {
            // Read through the date reader into an XWDateTime rather than a plain string.
            get { return ReadDateTime(ATTR_DUE_DATE); }
            set { Write(ATTR_DUE_DATE, value); }
        }

        /// <summary>
        /// Completed Date
        /// </summary>
        public XWDateTime CompletedDate
        {
            // Read the same way as the due date, from its own attribute.
            get { return ReadDateTime(ATTR_COMPLETED_DATE); }
            set { Write(ATTR_COMPLETED_DATE, value); }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        /// <summary>
        /// Extended Description
        /// </summary>
        public string ExtendedDescription
        {
            get { return ReadString(ATTR_EXTENDED_DESC); }
            set { Write(ATTR_EXTENDED_DESC, value); }
        }
        #endregion
    }
}
