/*
 * Models a small keyed document tree: a PARENT element that exposes one PLURAL list of SINGLE
 * entries and one standalone SINGLE entry, each wrapper created on first access with this doc as
 * its parent. Entries added to the list are placed by their code attribute through the container's
 * Add.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;

namespace Core.Sys.XactDocs
{
    public class FakeParentDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PARENT");

        private PluralDocWithKey _plural;
        private SingleDocWithKey _single;

        public FakeParentDoc() : base(TAG_NAME) { }

        protected override XMLTag EleTag => TAG_NAME;

        /// <summary>
        /// Created once and cached, so repeated reads return the same wrapper until
        /// DestroySubElements clears it.
        /// </summary>
        public PluralDocWithKey Plural
        {
            get
            {
                if (_plural == null)
                    _plural = new PluralDocWithKey(this);
                return _plural;
            }
        }

        public SingleDocWithKey Single
        {
            get
            {
                if (_single == null)
                    _single = new SingleDocWithKey(this);
                return _single;
            }
        }

        /// <summary>
        /// Dropping both cached wrappers makes the next Plural or Single read build fresh ones
        /// bound to this doc.
        /// </summary>
        protected override void DestroySubElements()
        {
            _plural = null;
            _single = null;
        }
    }

    public class PluralDocWithKey : XactDocContainer<SingleDocWithKey>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PLURAL");

        public PluralDocWithKey() : base(TAG_NAME) { }
        public PluralDocWithKey(PluralDocWithKey peer) : base(peer) { }
        public PluralDocWithKey(XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag => TAG_NAME;
    }

    public class SingleDocWithKey : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SINGLE");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");

        public SingleDocWithKey() : base(TAG_NAME) { }
        public SingleDocWithKey(SingleDocWithKey peer) : base(peer) { }
        public SingleDocWithKey(XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag => TAG_NAME;

        /// <summary>
        /// The code attribute is the key, so adding an entry with code "X" to a list that already
        /// holds "X" leaves one entry, the newer one, in the old position.
        /// </summary>
        public override string GetKey() => Code;

        /// <summary>
        /// Setting Code does not re-run the container's ordering; only Add places an entry by key.
        /// </summary>
        public string Code
        {
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }

        public string Desc
        {
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }
    }

}
