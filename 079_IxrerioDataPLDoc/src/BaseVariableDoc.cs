using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;

namespace Ixrerio.Data.PLDoc {
    /// <summary>
    /// Represents a variable which can be used to set conditional base defaults.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class BaseVariableDoc : XactDocContained, IBaseVariableDoc {
        /// <summary>
        /// Element and attribute tags used when this variable is read from or written to XML.
        /// </summary>
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BASE_VARIABLE");
        static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        static readonly XMLTag ATTR_KEY = XMLTagStrings.GetTag("key");

        DescriptionDoc _description;

        /// <summary>
        /// Constructor.
        /// </summary>
        public BaseVariableDoc() : base(TAG_NAME) {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public BaseVariableDoc([NotNull] BaseVariableDoc peer) : base(peer) {
        }

        /// <summary>
        /// The ID (value) of this base.
        /// </summary>
        [NotNull]
        public string PLId {
            get { return ReadString(ATTR_ID); }
            set { Write(ATTR_ID, value); }
        }

        /// <summary>
        /// The key of this base.
        /// </summary>
        [NotNull]
        public string Key {
            get { return ReadString(ATTR_KEY); }
            set { Write(ATTR_KEY, value); }
        }

        /// <summary>
        /// Dropping the cached description makes the next read of Description build a fresh
        /// wrapper, so the reference always comes from this document's current contents.
        /// </summary>
        protected override void DestroySubElements() {
            _description = null;
        }

        /// <summary>
        /// A description container.
        /// </summary>
        [NotNull]
        public DescriptionDoc Description {
            // Created on first read, so Description is never null and a variable with no
            // description costs no child object until asked for.
            get {
                if (_description == null) {
                    _description = new DescriptionDoc(this);
                }

                return _description;
            }
            // Copies the given description's contents into this variable's own description rather
            // than keeping the passed object, so the child stays owned by this document.
            set { Description.Assign(value); }
        }

        IDescriptionDoc IBaseVariableDoc.Description {
            get { return Description; }
        }
    }
}
