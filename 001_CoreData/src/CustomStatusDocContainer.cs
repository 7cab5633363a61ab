/*
 * Holds CustomStatusDoc children under a CustomStatuses element and exposes them through
 * ICustomStatusDocContainer as an IList of interface items. Items wraps this container in an
 * XactDocList that is created on first use. CreateItem returns a fresh CustomStatusDoc for the
 * caller to fill in, and DestroySubElements drops the cached list so the next read builds a new
 * one.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;

namespace Core.Data
{
    public class CustomStatusDocContainer : XactDocContainer<CustomStatusDoc>, ICustomStatusDocContainer, ICollectionDoc<ICustomStatusDoc>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CustomStatuses");

        private XactDocList<ICustomStatusDoc, CustomStatusDoc> _customStatusDocContainer;

        public CustomStatusDocContainer([NotNull] XactDoc parent): base(parent,TAG_NAME)
        {
            
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Built once over this container on first read and reused until DestroySubElements sets it
        /// back to null.
        /// </summary>
        public IList<ICustomStatusDoc> Items
        {
            get
            {
                if (_customStatusDocContainer == null)
                {
                    _customStatusDocContainer = new XactDocList<ICustomStatusDoc, CustomStatusDoc>(this);
                }

                return _customStatusDocContainer;
            }
        }

        /// <summary>
        /// The new status is not added to the container here.
        /// </summary>
        public ICustomStatusDoc CreateItem()
        {
            return new CustomStatusDoc();
        }

        /// <summary>
        /// called when we need to discard our object hairarchy
        /// </summary>
        protected override void DestroySubElements()
        {
            _customStatusDocContainer = null;
        }
    }
}
