using System.Runtime.Serialization;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    [DataContract]
    public class ProcessSelectionItem
    {
        [DataMember]
        public string Process { get; set; }
        [DataMember]
        public string Description { get; set; }
    }

    /// <summary>
    /// Adds no members; it is the record form of ProcessSelectionItem.
    /// </summary>
    public class ProcessRecord : ProcessSelectionItem
    {
    }

    /// <summary>
    /// Key of a process activity record (projects only).
    /// </summary>
    [DataContract]
    public class ProcessActivityKey
    {
        [DataMember]
        public string Process { get; set; }
        [DataMember]
        public string Activity { get; set; }
    }
    
    [DataContract]
    public class ProcessActivitySelectionItem : ProcessActivityKey
    {
        [DataMember]
        public string Description { get; set; }
    }

    public class ProcessActivityRecord : ProcessActivitySelectionItem
    {
        /// <summary>
        /// Text has no DataMember attribute, unlike the inherited properties.
        /// </summary>
        public string Text { get; set; }
        
        /// <summary>
        /// A null document leaves all four properties as they were instead of clearing them.
        /// </summary>
        public void FromDoc(ProcessActivityDoc doc)
        {
            if (doc != null)
            {
                Process     = doc.Process;
                Activity    = doc.Activity;
                Description = doc.Description;
                Text        = doc.Text;
            }
        }
        
        /// <summary>
        /// Each call builds a new standalone document through the parameterless constructor, so its
        /// element tag is TAG_ID and later changes to the record do not reach it.
        /// </summary>
        public ProcessActivityDoc ToDoc()
        {
            return new ProcessActivityDoc
                   {
                       Process     = Process,
                       Activity    = Activity,
                       Description = Description,
                       Text        = Text
                   };
        }
    }

    public class ProcessActivityDoc : XactDoc
    {
        // XML tags.
        
        private static readonly XMLTag TAG_ID          = XMLTagStrings.GetTag("PROCESS_ACTIVITY");
        /// <summary>
        /// Attribute tags for the four properties; each property getter and setter uses only its
        /// own tag.
        /// </summary>
        private static readonly XMLTag ATTR_PROCESS     = XMLTagStrings.GetTag("process");
        private static readonly XMLTag ATTR_ACTIVITY    = XMLTagStrings.GetTag("activity");
        private static readonly XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag("description");
        private static readonly XMLTag ATTR_TEXT        = XMLTagStrings.GetTag("text");

        // Constructors.
        
        public ProcessActivityDoc() : base(TAG_ID)
        {
        }

        public ProcessActivityDoc([NotNull] EstimateSelectionItem peer) : base(peer)
        {
        }

        public ProcessActivityDoc([NotNull] XactDoc parent) : base(parent, TAG_ID)
        {
        }

        // XactDoc overrides.

        protected override XMLTag EleTag
        {
            // Matches the tag that the parameterless and parent constructors pass to the base.
            get { return TAG_ID; }
        }

        // Properties.
        
        public string Process
        {
            get { return ReadString(ATTR_PROCESS); }
            set { Write(ATTR_PROCESS, value); }
        }
        
        public string Activity
        {
            get { return ReadString(ATTR_ACTIVITY); }
            set { Write(ATTR_ACTIVITY, value); }
        }
        
        public string Description
        {
            get { return ReadString(ATTR_DESCRIPTION); }
            set { Write(ATTR_DESCRIPTION, value); }
        }
        
        public string Text
        {
            get { return ReadString(ATTR_TEXT); }
            set { Write(ATTR_TEXT, value); }
        }
    }
    
}
