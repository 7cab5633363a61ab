/*
 * Holds one fitting's type and count as attributes of an XML-backed node tagged FITTING. Both
 * properties go through the base class's read and write calls, keyed by the static tags, so no
 * value is kept in a field here.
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
    /// Contains Fitting info.
    /// </summary>
    [Serializable]
    public class FittingDoc : XactDocContained, IFittingDoc
    {
        /// <summary>
        /// These names must match stored documents, because changing one changes which attribute is
        /// read and written.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FITTING");
        internal static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("fittingType");
        internal static readonly XMLTag ATTR_NUM_FITTINGS = XMLTagStrings.GetTag("numFittings");

        public FittingDoc() : base(TAG_NAME) { }

        public FittingDoc(FittingDoc peer) : base(peer) { }

        public FittingDoc(SerializationInfo info, StreamingContext c) : base(info, c) { }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Type of fitting
        /// </summary>
        public string FittingType
        {
            get { return ReadString(ATTR_TYPE); }
            set { Write(ATTR_TYPE, value); }
        }

        public int NumFittings
        {
            get { return ReadInt(ATTR_NUM_FITTINGS); }
            set { Write(ATTR_NUM_FITTINGS, value); }
        }
    }
}
