using System.Collections.Generic;
using Core.Sys;
using Jalterel.Core.Project;

namespace Core.Data
{
	/// <summary>
	/// A container class for holding the list of CustomStatusDoc in the CustomizationDoc class.
	/// </summary>
	public class CustomStatusDocContainer : XactDocContainer<CustomStatusDoc>, ICustomStatusDocContainer
	{
		/// <summary>
		/// This tag names the container element that holds the CustomStatus child nodes.
		/// </summary>
		internal static readonly XMLTag TAG_NAME =
            XMLTagStrings.GetTag("CustomStatuses");

		/// <summary>
		/// Default constructor. Will create an empty container.
		/// </summary>
		public CustomStatusDocContainer() : base(TAG_NAME) { }

		/// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="peer">The CustomStatusDocContainer object to copy from.</param>
		public CustomStatusDocContainer([NotNull] CustomStatusDocContainer peer)
            : base(peer) { }

		/// <summary>
		/// Constructor. Creates a child container of the given parent.
		/// </summary>
		/// <param name="parent">The parent object whose DOM tree will hold the
		/// container.</param>
		public CustomStatusDocContainer([NotNull] XactDoc parent)
          : base(parent, TAG_NAME) { }

		/// <summary>
		/// Gets the XML tag name of this container's XML node.
		/// </summary>
		/// <returns>The XMLTag containing the name.</returns>
		protected override XMLTag EleTag
		{
            // This returns the same tag the constructors pass to the base, so the element name
            // stays consistent.
            get { return TAG_NAME; }
		}

        private XactDocList<ICustomStatusDoc, CustomStatusDoc> _customStatusDocContainer;

        /// <summary>
        /// The list wrapper is created lazily and reset by DestroySubElements.
        /// </summary>
        public IList<ICustomStatusDoc> Items
        {
            get { return _customStatusDocContainer ?? (_customStatusDocContainer = new XactDocList<ICustomStatusDoc, CustomStatusDoc>(this)); }
        }

        /// <summary>
        /// Returns an unattached status; add it through Items to place it in this container.
        /// </summary>
        public ICustomStatusDoc CreateItem()
        {
            return new CustomStatusDoc();
        }

        protected override void DestroySubElements()
        {
            _customStatusDocContainer = null;
        }
	}
}
