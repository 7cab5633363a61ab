/*
 * One NEW_FEATURE entry that stores an image byte array and a more-info string as attributes. It
 * is the item type held by NewFeaturesDoc.
 */
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Data
{
	public class NewFeatureDoc : XactDocContained
	{
		private static readonly XMLTag		TAG_NAME							= XMLTagStrings.GetTag("NEW_FEATURE");
		private static readonly XMLTag		ATTR_IMAGE							= XMLTagStrings.GetTag("extFile_image");
		private static readonly XMLTag      ATTR_MORE_INFO						= XMLTagStrings.GetTag("moreInfo");

		#region constructors

        public NewFeatureDoc([NotNull] NewFeatureDoc peer)
            : base(peer)
		{
		}

		public NewFeatureDoc() : base (TAG_NAME)
		{
		}

        #endregion

        #region properties

        public byte[] Image
		{ 
			// Passes null as the read default. Writes go through the graphic writer rather than
			// the plain attribute writer.
			get { return ( base.ReadByteArray ( ATTR_IMAGE, null ) ); } 
			set { base.WriteGraphic ( ATTR_IMAGE, value ); }
		}

		public string MoreInfo
		{
			get { return ( base.ReadString( ATTR_MORE_INFO ) ); }
			set { base.Write( ATTR_MORE_INFO, value ); }
		}
		#endregion
		#region methods

		#endregion
	}
}
