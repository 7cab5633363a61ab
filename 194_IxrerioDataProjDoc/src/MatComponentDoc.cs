using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Represents a Material type ComponentDoc.
    /// </summary>
    public class MatComponentDoc : ComponentDoc, IMatComponentDoc
    {
        /// <summary>
        /// Material-only attribute; the other component kinds do not carry it.
        /// </summary>
        private static readonly XMLTag ATTR_CONTENTS_FLAG = XMLTagStrings.GetTag("cFlag");

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentDoc"/> class.
        /// </summary>
        public MatComponentDoc()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentDoc"/> class from a peer.
        /// </summary>
        /// <param name="peer">A peer of component doc.</param>
        public MatComponentDoc([NotNull] ComponentDoc peer)
            : base(peer)
        {
        }

        #region Implementation of IMatComponentDoc

        /// <summary>
        /// Required string attribute, stored exactly as given with no parsing.
        /// </summary>
        public string ContentsFlagString
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadString(ATTR_CONTENTS_FLAG); }
            set { Write(ATTR_CONTENTS_FLAG, value); }
        }

        #endregion Implementation of IMatComponentDoc

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentDoc"/> class within a parent.
        /// </summary>
        /// <param name="parent">The parent of this doc.</param>
        public MatComponentDoc([NotNull] XactDoc parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Internal constructor that forwards the int to the matching base overload.
        /// </summary>
        internal MatComponentDoc(int empty)
            : base(empty)
        {
        }
        #endregion
    }
}
