/*
 * Stores item tags as XML elements. Each ItemTagDoc keeps its name in a prefixed ID attribute and
 * packs its code-value pairs into one string attribute. ItemTagsDoc is the ITEM_TAGS container
 * that holds these elements and hands them out as IItemTagDoc through a list view.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;

namespace Ixrerio.Data.ProjPLShared
{
	public class ItemTagDoc : XactDocContained, IItemTagDoc
	{
		#region File Tags

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM_TAG");

		#endregion

		#region Attributebute Tags

		private static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("v");

		#endregion

		#region Constructors

		public ItemTagDoc()
			: base( TAG_NAME )
		{
		}

		public ItemTagDoc( ItemTagDoc peer )
			: base( peer )
		{
		}

		#endregion

		#region Properties
		/// <summary>
		/// Prefix passed to the ID attribute helpers, so Name is always read and written with the
		/// same ITG prefix.
		/// </summary>
		public static string IDPrefix
		{
			get { return "ITG"; }
		}

		[NotNull]
		public string Name
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, RequiresReview = true, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required )]
			get { return ReadIDAttributeString( IDPrefix ); }
			set { WriteIDAttribute( IDPrefix, value ); }
		}

		[NotNull]
		public List<ItemCodeAndValue> Value
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, RequiresReview = true, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required )]
			get { return ItemCodeAndValue.ListFromString( ReadString( ATTR_VALUE ) ); }
			set { Write( ATTR_VALUE, ItemCodeAndValue.ListToString( value ) ); }
		}

		#endregion
	}

	#region Collection Documents

	public class ItemTagsDoc : XactDocContainer<ItemTagDoc>, IItemTagsDoc
	{
		#region File Tags

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ITEM_TAGS" );

		#endregion

		#region Constructors

		public ItemTagsDoc()
			: base( TAG_NAME )
		{
		}

		public ItemTagsDoc( ItemTagsDoc peer )
			: base( peer )
		{
		}

		public ItemTagsDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}

		#endregion

		#region IItemTagsDoc Members
		public IItemTagDoc CreateItem()
		{
			// Only constructs the element; nothing here adds it to this container.
			return new ItemTagDoc();
		}

		public IList<IItemTagDoc> Items
		{
			get
			{
				// A new view over this container is built on every access.
				return new XactDocList<IItemTagDoc, ItemTagDoc>( this );
			}
		}

		#endregion
	}

	#endregion
}
