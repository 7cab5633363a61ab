using System.Collections.Generic;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;

namespace Ixrerio.Data.ProjPLShared
{
	/// <summary>
	/// This object defines a Unit that pricelist items can consume.
	/// </summary>
	public class UnitDoc : XactDocContained, IUnitDoc
	{
		#region File Tags
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("UNIT");
		#endregion

		private static readonly XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag("desc");

		private static readonly XMLTag ATTR_TAGS = XMLTagStrings.GetTag("tags");

		private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");

		private static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");

		#region Constructors

		public UnitDoc()
			: base( TAG_NAME )
		{
		}

		public UnitDoc( UnitDoc peer )
			: base( peer )
		{
		}

		#endregion

		#region Properties
		/// <summary>
		/// Prefix passed to the ID attribute read and write, so unit names are stored and read back
		/// under the same prefix.
		/// </summary>
		public static string IDPrefix
		{
			get { return "UNT"; }
		}

		[NotNull]
		public string Name
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, RequiresReview = true, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required )]
			get { return ReadIDAttributeString( IDPrefix ); }
			set { WriteIDAttribute( IDPrefix, value ); }
		}

		[NotNull]
		public string Description
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, RequiresReview = true, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required )]
			get { return ReadString( ATTR_DESCRIPTION ); }
			set { Write( ATTR_DESCRIPTION, value ); }
		}

		[NotNull]
		public UnitType Type
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, RequiresReview = true, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required )]
			get { return (UnitType)ReadInt( ATTR_TYPE ); }
			set { Write( ATTR_TYPE, (int)value ); }
		}

		[NotNull]
		public int Value
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, RequiresReview = true, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required )]
			get { return ReadInt( ATTR_VALUE ); }
			set { Write( ATTR_VALUE, value ); }
		}

		[NotNull]
		public List<TagNameAndValue> Tags
		{
			// The list is rebuilt from the attribute string on every get, so changes to the
			// returned list are only stored by assigning Tags.
			[SchemaMethod( SchemaType = SchemaType.Attribute, RequiresReview = true, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required )]
			get { return TagNameAndValue.ListFromString( ReadString( ATTR_TAGS ) ); }
			set { Write( ATTR_TAGS, TagNameAndValue.ListToString( value ) ); }
		}
		#endregion
	}

	/// <summary>
	/// This container manages a collection of UnitDocs.
	/// </summary>
	#region Collection Documents

	public class UnitsDoc : XactDocContainer<UnitDoc>, IUnitsDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "UNITS" );

		#region Private Data

		/// <summary>
		/// Cached results of GetDefaultUnit and GetHoursUnit; null means not yet looked up.
		/// </summary>
		private string _defaultUnit;
		private string _hoursUnit;
		#endregion

		#region Constructors

		public UnitsDoc()
			: base( TAG_NAME )
		{
		}

		public UnitsDoc( UnitsDoc peer )
			: base( peer )
		{
		}

		public UnitsDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		#endregion

		/// <summary>
		/// Clears both cached units so the next lookup scans the units again.
		/// </summary>
		protected override void DestroySubElements()
		{
			_defaultUnit = null;
			_hoursUnit = null;
		}

		/// <summary>
		/// Returns the name of the first unit with the EA tag (in an untagged list, the unit EA), or "EA" when none has it or
		/// the container is empty. The result is cached, so units added or retagged later are not
		/// seen until the cache is cleared.
		/// </summary>
		public string GetDefaultUnit()
		{
			if (_defaultUnit != null)
				return _defaultUnit;

			UnitDoc unitDoc;
			if (GetFirst( out unitDoc ))
			{
				do
				{
					if (UnitTags.HasTag( unitDoc.Name, unitDoc.Tags, false, UnitTag.EA ))
					{
						_defaultUnit = unitDoc.Name;
						return _defaultUnit;
					}
				} while (GetNext( ref unitDoc ));
			}

			// The fallback is cached too, so an empty container keeps returning "EA".
			_defaultUnit = "EA";
			return _defaultUnit;
		}

		/// <summary>
		/// Works like GetDefaultUnit, but looks for the UNIT_HR tag and falls back to "HR".
		/// </summary>
		public string GetHoursUnit()
		{
			if (_hoursUnit != null)
				return _hoursUnit;

			UnitDoc unitDoc;
			if (GetFirst( out unitDoc ))
			{
				do
				{
					if (UnitTags.HasTag( unitDoc.Name, unitDoc.Tags, false, UnitTag.UNIT_HR ))
					{
						_hoursUnit = unitDoc.Name;
						return _hoursUnit;
					}
				} while (GetNext( ref unitDoc ));
			}

			_hoursUnit = "HR";
			return _hoursUnit;
		}

		public IUnitDoc CreateItem()
		{
			return new UnitDoc();
		}

		public IList<IUnitDoc> Items
		{
			get
			{
				return new XactDocList<IUnitDoc, UnitDoc>( this );
			}
		}
	}

	#endregion
}
