using System.Collections.Generic;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc.SuppEvent;
using Jalterel.Core.Project.ProjDoc;
using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Represents an Jalterel database of building components and their quantities.
    /// </summary>
    public abstract class BaseComponentsDoc<TInterface, TImplementation> : XactDocContainer<TImplementation>, ICollectionDoc<TInterface>
        where TInterface : IComponentDoc
        where TImplementation : XactDocContained, TInterface, new()
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentsDoc"/> class.
        /// </summary>
        protected BaseComponentsDoc(XMLTag tag)
            : base(tag)
        {
        }

	    protected BaseComponentsDoc(XactDocContainer<TImplementation> peer) : base(peer)
	    {
	    }

	    /// <summary>
        /// Initializes a new instance of the <see cref="ComponentsDoc"/> class.
        /// </summary>
        protected BaseComponentsDoc(XactDoc parent, XMLTag tag)
            : base(parent, tag)
        {
        }
        #endregion

		/// <summary>
		/// Creates a detached item of the concrete type; the caller adds it through the collection.
		/// </summary>
		public abstract TInterface CreateItem();

		/// <summary>
		/// Routes container adds through AddComponent so items added by the base container and
		/// through the interface take the same path. The double cast is needed because the generic
		/// parameters are not known to be related at compile time.
		/// </summary>
		public override void Add(TImplementation childDoc)
		{
			((ICollectionDoc<TInterface>)this).AddComponent((TInterface)(object)childDoc);
		}

		public abstract IList<TInterface> Items { get; }
    }

    /// <summary>
    /// Supplement event counterpart of BaseComponentsDoc, with items constrained to ISuppEventDoc.
    /// </summary>
    public abstract class BaseSuppEventsDoc<TInterface, TImplementation> : XactDocContainer<TImplementation>, ICollectionDoc<TInterface>
        where TInterface : ISuppEventDoc
        where TImplementation : XactDocContained, TInterface, new()
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentsDoc"/> class.
        /// </summary>
        protected BaseSuppEventsDoc(XMLTag tag)
            : base(tag)
        {
        }

		protected BaseSuppEventsDoc(XactDocContainer<TImplementation> peer) : base(peer)
		{
		}

		/// <summary>
        /// Initializes a new instance of the <see cref="ComponentsDoc"/> class.
        /// </summary>
        protected BaseSuppEventsDoc(XactDoc parent, XMLTag tag)
            : base(parent, tag)
        {
        }
		#endregion

		public abstract TInterface CreateItem();

		/// <summary>
		/// Routes container adds through AddSuppEvent, mirroring the component collection.
		/// </summary>
		public override void Add(TImplementation childDoc)
		{
			((ICollectionDoc<TInterface>)this).AddSuppEvent((TInterface)(object)childDoc);
		}

        public abstract IList<TInterface> Items { get; }
    }
}
