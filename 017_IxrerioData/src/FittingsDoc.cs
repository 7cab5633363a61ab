/*
 * Container element tagged FITTINGS that holds FittingDoc children and also exposes them through
 * the IFittingDoc interface. Items builds its interface-typed list over this container on first
 * access and reuses it afterwards. CreateItem only returns a new FittingDoc and does not add it to
 * this container.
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
    /// Document containing Fitting Docs
    /// </summary>
    [Serializable]
    public class FittingsDoc : XactDocContainer<FittingDoc>, IFittingsDoc, ICollectionDoc<IFittingDoc>
    {
        public IFittingDoc CreateItem()
        {
            return new FittingDoc();
        }

        private XactDocList<IFittingDoc, FittingDoc> _items;

        public IList<IFittingDoc> Items
        {
            get
            {
                if (_items == null)
                {
                    // Built once with this container passed in, then cached in _items and returned
                    // on later calls.
                    _items = new XactDocList<IFittingDoc, FittingDoc>(this);
                }
                return _items;
            }
        }

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FITTINGS");

        public FittingsDoc() : base( TAG_NAME) { }

        public FittingsDoc(FittingsDoc peer) : base( peer ) { }

        public FittingsDoc( XactDoc parent )
            : base( parent, TAG_NAME ) { }

        public FittingsDoc( SerializationInfo info, StreamingContext c ) : base( info, c ) { }

        protected override XMLTag EleTag {
            get { return TAG_NAME; }
        }
    }
}
