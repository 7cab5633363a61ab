/*
 * Abstract base for coverage documents, holding the attributes they share: an ID, a name and a
 * policy limit. The ID is read and written through the inherited ReadIDAttribute and
 * WriteIDAttribute helpers with whatever IDPrefix the subclass returns. Each subclass therefore
 * decides the prefix used for its ID, while callers see only the integer.
 */
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Base class for coverage documents (XMD-133)
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public abstract class BaseCoverageDoc : XactDocContained
    {

        #region constants and statics

        private static readonly XMLTag ATTR_COVERAGE_NAME = XMLTagStrings.GetTag("covName");
        /// <summary>
        /// Internal so that other classes in the assembly can refer to the policy limit attribute
        /// by its tag.
        /// </summary>
        internal static readonly XMLTag ATTR_POLICY_LIMIT = XMLTagStrings.GetTag("policyLimit");

        #endregion

        [NotNull]
        public abstract string IDPrefix { get; }

        protected BaseCoverageDoc(XMLTag tag) : base(tag) { }
        protected BaseCoverageDoc([NotNull] BaseCoverageDoc peer) : base(peer) { }
        protected BaseCoverageDoc([NotNull] XactDoc parent, XMLTag tag) : base(parent, tag) { }

        /// <summary>
        /// Both accessors pass IDPrefix, so the subclass's prefix is applied on every read and
        /// write of the ID.
        /// </summary>
        public int ID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadIDAttribute(IDPrefix);
            }
            set
            {
                WriteIDAttribute(IDPrefix, value);
            }
        }

        [NotNull]
        public string Name
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_COVERAGE_NAME);
            }
            set
            {
                Write(ATTR_COVERAGE_NAME, value);
            }
        }

        public double PolicyLimit
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDouble(ATTR_POLICY_LIMIT);
            }
            set
            {
                Write(ATTR_POLICY_LIMIT, value);
            }
        }
    }
}
