/*
 * Container element tagged BALUSTERS that holds BalusterDoc children and also exposes them through
 * the IBalusterDoc interface. Items builds its interface-typed list over this container on first
 * access and reuses it afterwards. CreateItem only returns a new BalusterDoc and does not add it
 * to this container.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Core.Sys.ScaledXML;
using Jalterel.Core.Pricelist;
using Core.Sys;
using Jalterel.Core.Project.Sketch;

namespace Ixrerio.Data
{
    /// <summary>
    /// Document containing Baluster Docs
    /// </summary>
    [Serializable]
    public class BalustersDoc : XactDocContainer<BalusterDoc>, IBalustersDoc, ICollectionDoc<IBalusterDoc>
    {
        public IBalusterDoc CreateItem()
        {
            return new BalusterDoc();
        }

        private XactDocList<IBalusterDoc, BalusterDoc> _items;

        public IList<IBalusterDoc> Items
        {
            get
            {
                if (_items == null)
                {
                    // Built once with this container passed in, then cached in _items and returned
                    // on later calls.
                    _items = new XactDocList<IBalusterDoc, BalusterDoc>(this);
                }
                return _items;
            }
        }
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BALUSTERS");

        public BalustersDoc() : base( TAG_NAME) { }

        public BalustersDoc(BalustersDoc peer) : base( peer ) { }

        public BalustersDoc( XactDoc parent )
            : base( parent, TAG_NAME ) { }

        public BalustersDoc( SerializationInfo info, StreamingContext c ) : base( info, c ) { }

        protected override XMLTag EleTag {
            get { return TAG_NAME; }
        }
    }
}
