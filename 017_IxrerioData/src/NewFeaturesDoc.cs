/*
 * Container of NewFeatureDoc entries under a NEW_FEATURES element. It can be built empty, copied
 * from a peer or attached to a parent document.
 */
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Data
{
	public class NewFeaturesDoc : XactDocContainer<NewFeatureDoc>
	{
		private static readonly XMLTag		TAG_NAME							= XMLTagStrings.GetTag("NEW_FEATURES");

		#region constructors

        public NewFeaturesDoc([NotNull] NewFeaturesDoc peer)
            : base(peer)
		{
		}

		public NewFeaturesDoc([NotNull] XactDoc parent) : base (parent, TAG_NAME)
		{
		}

		public NewFeaturesDoc() : base (TAG_NAME)
		{
		}
		#endregion
    }
}
