/*
 * Wraps one XV_WINDOW element. It holds code and description string pairs for material, type and
 * size, a feature list stored as one comma-joined attribute, free-text feature descriptions and
 * the number of windows the entry stands for.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class XVWindowDoc : XactDoc
	{
		public XVWindowDoc() : base(XVWindowDoc.TAG_NAME) { } 
		public XVWindowDoc (XVWindowDoc peer) : base (peer) { }
		public XVWindowDoc(XactDoc parent) : base(parent, XVWindowDoc.TAG_NAME) { }		//to be used only if peer is known not be null
		
		protected override XMLTag EleTag { get { return XVWindowDoc.TAG_NAME; } }

		public void Assign( XVWindowDoc peer )
		{
			base.Assign(peer);
		}

		public String Material { get { return ReadString(ATTR_MATERIAL); } set { Write(ATTR_MATERIAL, value); } }
		public String MaterialDesc { get { return ReadString(ATTR_MATERIAL_DESC); } set { Write(ATTR_MATERIAL_DESC, value); } }
		public String Type { get { return ReadString(ATTR_TYPE); } set { Write(ATTR_TYPE, value); } }
		public String TypeDesc { get { return ReadString(ATTR_TYPE_DESC); } set { Write(ATTR_TYPE_DESC, value); } }
		public String Size { get { return ReadString(ATTR_SIZE); } set { Write(ATTR_SIZE, value); } }
		public String SizeDesc { get { return ReadString(ATTR_SIZE_DESC); } set { Write(ATTR_SIZE_DESC, value); } }
		/// <summary>
		/// Stored as a single comma-separated attribute: the setter joins with ",", the getter
		/// splits on ','. Writing {"grid","tint"} stores "grid,tint" and reads back two entries. A
		/// feature that itself contains a comma comes back as several entries. An empty stored
		/// string splits into one empty entry, not an empty array.
		/// </summary>
		public String[] Features 
		{ 
			get 
			{
        String concatenatedList = this.ReadString( XVWindowDoc.ATTR_FEATURES );
        return concatenatedList.Split( ',' );
      } 
			set 
			{
        String concatenatedList = String.Join( ",", value );
        this.Write( XVWindowDoc.ATTR_FEATURES, concatenatedList );
      } 
		}
		/// <summary>
		/// A single string that is never split, unlike Features.
		/// </summary>
		public String FeatureDescs { get { return ReadString(ATTR_FEATURE_DESCS); } set { Write( ATTR_FEATURE_DESCS, value ); } }
		/// <summary>
		/// XVWindowsDoc.GetMaterialTypeSizeFeatures adds this value up across matching windows.
		/// </summary>
		public Int32 Count
		{ 
			get 
			{
				return ReadInt( ATTR_COUNT ); 
			} 
			set 
			{
				Write( ATTR_COUNT, value ); 
			} 
		}

		#region Private Data
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_WINDOW" );
		
		private static readonly XMLTag ATTR_MATERIAL = XMLTagStrings.GetTag("material");
		private static readonly XMLTag ATTR_MATERIAL_DESC = XMLTagStrings.GetTag("materialDesc");
		private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
		private static readonly XMLTag ATTR_TYPE_DESC = XMLTagStrings.GetTag("typeDesc");
		private static readonly XMLTag ATTR_SIZE = XMLTagStrings.GetTag("size");
		private static readonly XMLTag ATTR_SIZE_DESC = XMLTagStrings.GetTag("sizeDesc");
		private static readonly XMLTag ATTR_FEATURES = XMLTagStrings.GetTag("features");
		private static readonly XMLTag ATTR_FEATURE_DESCS = XMLTagStrings.GetTag("featureDescs");
		private static readonly XMLTag ATTR_COUNT = XMLTagStrings.GetTag("count");
		#endregion
	}
}
