using System.Collections.Generic;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Jalterel.Core.Pricelist;

namespace Ixrerio.Data.PLDoc {
    /// <summary>
    /// Represents a collection of variables which can be used to conditionally set variable pricelist bases.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class BaseVariablesDoc : XactDocContainer<BaseVariableDoc>, IBaseVariablesDoc, ICollectionDoc<IBaseVariableDoc> {
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BASE_VARIABLES");

        XactDocList<IBaseVariableDoc, BaseVariableDoc> _variablesDoc;

        /// <summary>
        /// Constructor.
        /// </summary>
        public BaseVariablesDoc() : base(TAG_NAME) {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public BaseVariablesDoc([NotNull] BaseVariablesDoc peer) : base(peer) {
        }

        /// <summary>
        /// Constructor for automatically initializing.
        /// </summary>
        /// <param name="parent">Parent XDoc.</param>
        public BaseVariablesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) {
        }

        /// <summary>
        /// Returns a detached variable; it is not added to Items until the caller inserts it.
        /// </summary>
        public IBaseVariableDoc CreateItem() {
            return new BaseVariableDoc();
        }

        /// <summary>
        /// The list wrapper is built on first access and kept, so repeated reads return the same
        /// list until the sub-elements are destroyed.
        /// </summary>
        public IList<IBaseVariableDoc> Items {
            get {
                if (_variablesDoc == null) {
                    _variablesDoc = new XactDocList<IBaseVariableDoc, BaseVariableDoc>(this);
                }
                return _variablesDoc;
            }
        }

        /// <summary>
        /// Clears the cached list so the next read of Items rebuilds it over whatever children the
        /// document then holds.
        /// </summary>
        protected override void DestroySubElements() {
            _variablesDoc = null;
        }
    }
}
