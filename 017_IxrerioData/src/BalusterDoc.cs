/*
 * Holds one baluster's settings as attributes of an XML-backed node tagged BALUSTER: its type,
 * count, count option and spacing. Each property reads or writes its attribute through the base
 * class, keyed by the static tags, so no value is kept in a field here.
 */
using System;
using System.Runtime.Serialization;
using Core.Sys.ScaledXML;
using Core.Sys;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Sketch;

namespace Ixrerio.Data
{
    /// <summary>
    /// Contains baluster info.
    /// </summary>
    [Serializable]
    public class BalusterDoc : XactDocContained,IBalusterDoc
    {
        /// <summary>
        /// Tags are resolved once per type and shared by all instances. The element and attribute
        /// names must match stored documents, because renaming one changes which attribute is read
        /// and written.
        /// </summary>
        internal static readonly XMLTag TAG_NAME                      = XMLTagStrings.GetTag("BALUSTER");
        internal static readonly XMLTag ATTR_TYPE                     = XMLTagStrings.GetTag("balusterType");
        internal static readonly XMLTag ATTR_NUM_BALUSTERS            = XMLTagStrings.GetTag("numBalusters");
        internal static readonly XMLTag ATTR_NUM_BALUSTERS_OPTION     = XMLTagStrings.GetTag("numBalustersOption");
        internal static readonly XMLTag ATTR_BALUSTER_SPACING         = XMLTagStrings.GetTag("balusterSpacing");

        public BalusterDoc() : base( TAG_NAME ) { }

        public BalusterDoc(BalusterDoc peer) : base( peer ) { }

        public BalusterDoc( SerializationInfo info, StreamingContext c ) : base( info,c ) { }

        protected override XMLTag EleTag {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Type of baluster
        /// </summary>
        public string BalusterType {
            get { return ReadString(ATTR_TYPE); }
            set { Write(ATTR_TYPE,value); }
        }

        public int NumBalusters
        {
            get { return ReadInt(ATTR_NUM_BALUSTERS); }
            set { Write( ATTR_NUM_BALUSTERS, value ); }
        }
        public BalusterOptions NumBalustersOptions
        {
            // The option is stored as a plain int and cast back, so any stored integer comes back
            // as a BalusterOptions value, even one with no matching member.
            get { return (BalusterOptions) ReadInt(ATTR_NUM_BALUSTERS_OPTION); }
            set { Write(ATTR_NUM_BALUSTERS_OPTION, (int)value); }
        }
        public long BalusterSpacing
        {
            get { return ReadLong(ATTR_BALUSTER_SPACING); }
            set { Write(ATTR_BALUSTER_SPACING, value); }
        }
    }
}
