/*
 * Keeps field-name to localized-text mappings under ITEM_FIELD_MAP and exposes them through a
 * string indexer that finds, creates, updates or removes the entry whose FieldName matches the
 * key. The public constants are field-name strings for item fields that can serve as keys.
 */
using System;
using System.Linq;
using Core.Sys;
using Core.Data;

namespace Core.Data.SollaTro
{
	public partial class ItemFieldMapDoc : XactDocContainer<ItemFieldMapEntryDoc>
	{
		public const string LINE_NUMBER_FIELD_NAME = "Line Number";
		public const string BRAND_MANUFACTURER_FIELD_NAME = "Brand Manufacturer";
		public const string MODEL_NUMBER_FIELD_NAME = "Model Number";
		public const string ITEM_DESCRIPTION_FIELD_NAME = "Item Description";
		public const string QUANTITY_LOST_FIELD_NAME = "Quantity Lost";
		public const string AGE_YEARS_FIELD_NAME = "Age Years";
		public const string AGE_MONTHS_FIELD_NAME = "Age Months";
		public const string COST_TO_REPLACE_FIELD_NAME = "Cost To Replace";
		public const string REPLACEMENT_COST_SOURCE_FIELD_NAME = "Replacement Cost Source";
		public const string ORIGINAL_COST_FIELD_NAME = "Original Cost";
		public const string VALUE_AT_TIME_OF_LOSS_FIELD_NAME = "Value at Time of Loss";
		public const string PURCHASED_FROM_FIELD_NAME = "Purchased From";
		public const string METHOD_FIELD_NAME = "Method";
		public const string IMAGES_FIELD_NAME = "Image";
		public const string USE_FIELD_NAME = "Use";
		public const string BUSINESS_USE_FIELD_NAME = "Business Use";
		//====================================================================================

		public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "ITEM_FIELD_MAP" );

		//====================================================================================

		public ItemFieldMapDoc()
		: base( TAG_NAME )
		{
		}

		//====================================================================================

		public ItemFieldMapDoc( [NotNull] XactDoc parent )
		: base( parent, TAG_NAME )
		{
		}

		//====================================================================================

		public ItemFieldMapDoc( [NotNull] ItemFieldMapDoc peer )
		: base( peer )
		{
		}

		//====================================================================================

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		//====================================================================================

		public LocalizedStringDoc this[string itemAttribute] 
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				// Linear scan that skips null entries and takes the first entry whose FieldName
				// equals the key under case-sensitive ordinal comparison; a missing key yields
				// null.
				var mapEntry = this.Where( itemFieldMapEntry => itemFieldMapEntry != null && itemFieldMapEntry.FieldName.Equals(itemAttribute) ).FirstOrDefault();
				return mapEntry == null ? null : mapEntry.MappedValue;
			}
			set
			{
				var mapEntry = this.Where( itemFieldMapEntry => itemFieldMapEntry != null && itemFieldMapEntry.FieldName.Equals(itemAttribute) ).FirstOrDefault();
				// A non-null value upserts: map["Brand Manufacturer"] = text creates an entry with
				// that FieldName on the first call and overwrites its MappedValue on later calls.
				if ( null != value )
				{
					if ( null == mapEntry )
					{
						mapEntry = new ItemFieldMapEntryDoc();
						mapEntry.FieldName = itemAttribute;
						// The new entry is added to the container before its value is assigned, so
						// the copy below lands in an entry that is already in the list.
						Add( mapEntry );
					}
					mapEntry.MappedValue = value;
				}
				else if ( null != mapEntry )
				{
					// Setting null removes the first matching entry, if any; when names are
					// duplicated, only that first entry is affected.
					Remove( mapEntry );
				}
			}
		}

		//====================================================================================

		public void Assign( [NotNull] ItemFieldMapDoc peer )
		{
			base.Assign( peer );
		}
	}
}
