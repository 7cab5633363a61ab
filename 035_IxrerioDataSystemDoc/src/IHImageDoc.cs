/*
 * An image node whose picture bytes live in external-file attributes named IMAGE, or IMAGE_ plus
 * an upper-cased culture code, and whose children are hot spots. Reads prefer the culture-specific
 * entry and fall back to the plain IMAGE one. GetOldStyleHotspotString flattens the child hot
 * spots into one delimited string.
 */
namespace Ixrerio.Data.SystemDoc
{
	using System;
	using Core.Sys;

	//=========================================
	[ClassCertified ( NoMonetaryCalculations = true )]
	public class IHImageDoc : IHBaseDoc
	{
		private const IHDocTypes ATTACHABLE_TYPES	= IHDocTypes.HotSpot;
		private const string ATTR_IMAGE	= "IMAGE";
		internal static readonly XMLTag TAG_NAME	= XMLTagStrings.GetTag ( "IHIMAGE" );

		#region ==================================== PUBLIC METHODS =============================

		//==============================
		public IHImageDoc() : base( TAG_NAME )
		{
		}

		//==============================
		public IHImageDoc( IHImageDoc peer ) : base( peer ) {	}

		//==============================
		public IHImageDoc( XactDoc parent ) : base( parent, TAG_NAME ) {	}

		//==============================
		public void Assign(IHImageDoc peer)
		{
			base.Assign(peer);
		}
		//==============================
		public string GetOldStyleHotspotString()
		{
			string rtnStr = "";

			IHBaseDoc hsChild;

			if( this.GetFirst( out hsChild ) )
			{
				do
				{
					// Every child must be a hot spot, because any other typed child makes this
					// cast throw InvalidCastException.
					IHHotSpotDoc hs = (IHHotSpotDoc)hsChild;
					int left	= hs.Left;
					int top		= hs.Top;
					int right	= left + hs.Width;
					int bottom	= top + hs.Height;

					// Each hot spot becomes left,top,right,bottom,description followed by ';'.
					// Example: Left 10, Top 20, Width 30, Height 40 and Description Door give
					// 10,20,40,60,Door; and no children give an empty string.
					rtnStr += left.ToString()		+ "," 
						+ top.ToString()			+ "," 
						+ right.ToString()	+ "," 
						+ bottom.ToString() + "," 
						+ hs.Description			+ ";";
				}
				while( this.GetNext( ref hsChild ) );
			}
			return rtnStr;
		}

		//==============================
		
		public byte[] GetCultureImageBytes ( String cultureCode )
		{
			// The code is upper-cased, so fr-fr and FR-FR read the same IMAGE_FR-FR entry, and a
			// missing entry falls back to plain IMAGE.
			XMLTag rootTag = XMLTagStrings.GetExternalFileTag(IHImageDoc.ATTR_IMAGE + "_" + cultureCode.ToUpper());

			byte[] retImage = this.ReadByteArray ( rootTag, null );
			
			if ( retImage == null )
			{
				rootTag = XMLTagStrings.GetExternalFileTag(IHImageDoc.ATTR_IMAGE);
				retImage = this.ReadByteArray ( rootTag, null );
			}
			return retImage;
		}

		#endregion PUBLIC METHODS

		#region PROPERTIES

		//==============================
		public override IHDocTypes AttachableTypes
		{
			get
			{
				return ATTACHABLE_TYPES;
			}
		}
		//==============================

		private static XMLTag GetImageAttr()
		{
			// English US uses the plain IMAGE name; any other current culture uses its suffixed
			// name.
			return Cultures.IsEnglishUS 
				? XMLTagStrings.GetExternalFileTag ( ATTR_IMAGE ) 
				: XMLTagStrings.GetExternalFileTag ( ATTR_IMAGE + "_" + Cultures.Current.ToUpper() );
		}

		//==============================

		public byte[]	Image
		{
			get
			{
				byte[] retImage = ReadByteArray ( GetImageAttr(), null );
				return retImage ?? ( ReadByteArray ( XMLTagStrings.GetExternalFileTag ( ATTR_IMAGE ), null ) );
			}
			set
			{
				// Writes under the current culture's name only. On a non-US culture, the plain
				// IMAGE entry that other cultures fall back to stays unchanged.
				Write ( GetImageAttr(), value, Description, false );
			}
		}

		// ==================================== HELPERS ================================================
		#region ==================================== HELPERS ================================================

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#endregion

		//==============================
		public override IHDocTypes Type
		{
			get
			{
				return IHDocTypes.Image;
			}
		}

		#endregion // PROPERTIES

	}

}
