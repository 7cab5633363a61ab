namespace Ixrerio.Data.SystemDoc
{
	using System;
	using Core.Sys;
	using Res;
	using Jalterel.Core.Project.SystemDoc;

	/// <summary>
	/// Represents all measurements associated with one roof
	/// </summary>
	public class RoofMeasurementDoc : XactDocContained, IRoofMeasurementDoc
	{
		/// <summary>
		/// Every stored id is this prefix followed by the number, which keeps it in line with the
		/// "ROOF[0-9]+" schema pattern.
		/// </summary>
		private const string ID_PREFIX = "ROOF";

		private static readonly XMLTag TAG_NAME							= XMLTagStrings.GetTag("ROOF_MEASUREMENT");
		/// <summary>
		/// The roof data is stored through an external-file tag, not as an ordinary inline
		/// attribute.
		/// </summary>
		private static readonly XMLTag ATTR_ROOF						= XMLTagStrings.GetExternalFileTag ( "roof" );
		private static readonly XMLTag ATTR_ID							= XMLTagStrings.GetTag						( "id" );
		private static readonly XMLTag ATTR_PROVIDER_NAME				= XMLTagStrings.GetTag						( "providerName" );
		private static readonly XMLTag ATTR_DATE_IMPORTED				= XMLTagStrings.GetTag						( "dateImported" );
		private static readonly XMLTag ATTR_SKETCH_IMPORTED				= XMLTagStrings.GetTag						( "sketchImported" );
		private static readonly XMLTag ATTR_SKETCH_ISPROPERTY			= XMLTagStrings.GetTag						( "isProperty" );

		#region ==================================== PUBLIC METHODS =================================

		/// <summary>
		/// Null constructor for CDP
		/// </summary>
		public RoofMeasurementDoc ( ) : base ( TAG_NAME )
		{
		}

		/// <summary>
		/// Peer constructor for CDP
		/// </summary>
		/// <param name="peer"></param>
		public RoofMeasurementDoc ( XactDocContained peer ) : base ( peer )
		{
		}

		/// <summary>
		/// Assignment operator, necessary due to lacking templating capabilities in C#
		/// </summary>
		/// <param name="peer"></param>
		public void Assign ( RoofMeasurementDoc peer )
		{
			base.Assign ( peer );
		}

		#endregion

		// ==================================== PROPERTIES ===================================

		#region ==================================== ID ===================================

		/// <summary>
		/// Gets/sets a string property representing the file object id.  The string format is
		/// IDPrefix + ID
		/// </summary>
		private string	IDString
		{
			[SchemaMethod ( 
				 SchemaType			= SchemaType.Attribute
				,TypeOfData			= TypeOfData.type_string
				,Pattern			= "ROOF[0-9]+"
				,Use				= SchemaUsage.required
				,RequiresReview		= true 
				)]
			get
			{
				return ReadString ( ATTR_ID );
			}
			set
			{
				Write ( ATTR_ID, value );
			}
		}

		/// <summary>
		/// Returns the filename prefix defining this doc id type for certification routines.
		/// </summary>
		private static string	IDPrefix
		{
			[SchemaMethod ( 
				 ExcludeFromSchema		= true 
				)]
			get
			{
				return ID_PREFIX;
			}
		}

		/// <summary>
		/// Gets/sets the unique ID for this object.
		/// </summary>
		public int	ID
		{
			[SchemaMethod ( 
				 ExcludeFromSchema		= true 
				)]
			get
			{
				string idStr = IDString;
				// An element with no id reads as 0, and NextAvailID never hands out 0, so 0 works
				// as "no id yet".
				if ( idStr.Length == 0 )
				{
					return 0;
				}
				// Strips the prefix and parses the rest, so "ROOF12" gives 12. The text after the
				// prefix must be all digits, or Convert.ToInt32 throws.
				return System.Convert.ToInt32 ( idStr.Substring ( IDPrefix.Length ) );
			}
			set
			{
				// For example, 7 is written as "ROOF7". A negative value gives "ROOF-7", which the
				// schema pattern does not allow.
				IDString = IDPrefix + value;
			}
		}

		#endregion

		#region ==================================== ROOF MEASUREMENT ===================================

		/// <summary>
		/// Gets/sets the measurement information for this roof.  This is stored as it is
		/// received, so inter-liners can decode it as this level is not aware of the
		/// measurement format.
		/// </summary>
		public byte[]	RoofMeasurements
		{
			[SchemaMethod ( 
				 SchemaType				= SchemaType.Attribute
				,TypeOfData				= TypeOfData.type_string
				,Use					= SchemaUsage.required
				,RequiresReview			= true 
				)]
			get
			{
				return ReadByteArray ( ATTR_ROOF, null );
			}
			set
			{
				// Null removes the attribute completely instead of writing an empty value, so the
				// getter's null default is returned afterwards.
				if ( value == null )
				{
					RemoveAttribute ( ATTR_ROOF );
				}
				else
				{
					// The bytes are kept exactly as received, because this layer does not know the
					// measurement format.
					WriteXmlFile ( ATTR_ROOF, value );
				}
			}
		}

		#endregion

		#region ==================================== ProviderName ===================================

		/// <summary>
		/// Gets/sets the provider name responsible for providing the current roof measurements.  Use
		/// GetProviderName to read it, optionally falling back to the default vendor name.
		/// </summary>
		public string	ProviderName
		{
			[SchemaMethod ( 
				 SchemaType				= SchemaType.Attribute
				,TypeOfData				= TypeOfData.type_string
				,Use					= SchemaUsage.required
				,RequiresReview			= true 
				)]
			private get
			{
				return ReadString ( ATTR_PROVIDER_NAME );
			}
			set
			{
				Write ( ATTR_PROVIDER_NAME, value );
			}
		}

		/// <summary>
		/// Returns the proper provider name for the current measurements, possibly using the
		/// default value.
		/// </summary>
		/// <param name="useDefaultIfBlank"></param>
		/// <returns></returns>
		public string	GetProviderName ( bool useDefaultIfBlank )
		{
			string providerName = ProviderName;
			// Both null and empty count as blank. The vendor fallback is used only when the caller
			// asks for it.
			if ( useDefaultIfBlank &&  string.IsNullOrEmpty ( providerName ) )
			{
				providerName	= RS.ROOF_VENDOR;
			}
			return providerName;
		}

		#endregion

		#region IMeasurementDoc Members

		byte[] IMeasurementDoc.Measurements { get { return RoofMeasurements; } set { RoofMeasurements = value; } }

		string IMeasurementDoc.ProviderName { get { return ProviderName; } set { ProviderName = value; } }

		DateTime IMeasurementDoc.DateImported { get { return DateImported.DateTime; } set { DateImported = new XWDateTime ( value, SaveFormat.DateTime ); } }

		#endregion

		#region ==================================== DateImported ===================================

		/// <summary>
		/// Gets/sets the XML date time object.  This is a subclass that understands how to read it from
		/// XML (typically in UTC) and localize it for display to users.
		/// </summary>
		public XWDateTime		DateImported
		{
			[SchemaMethod ( 
				 SchemaType		= SchemaType.Attribute
				,TypeOfData		= TypeOfData.type_XWDateTime
				,Use			= SchemaUsage.required
				,RequiresReview	= true 
				)]
			get
			{
				return ReadDateTime ( ATTR_DATE_IMPORTED );
			}
			set
			{
				Write ( ATTR_DATE_IMPORTED, value );
			}
		}

		#endregion
		#region ==================================== SketchImported ===================================

		/// <summary>
		/// Returns a value indicating whether a sketch was imported for this record.
		/// </summary>
		public bool		SketchImported
		{
			[SchemaMethod ( 
				 SchemaType		= SchemaType.Attribute
				,TypeOfData		= TypeOfData.type_xbool
				,Use			= SchemaUsage.required
				,RequiresReview	= true 
				)]
			get
			{
				return ReadBool ( ATTR_SKETCH_IMPORTED );
			}
			set
			{
				Write ( ATTR_SKETCH_IMPORTED, value );
			}
		}

		#endregion
		#region ==================================== IsProperty ===================================

		/// <summary>
		/// Returns a value indicating whether a sketch was verified as being a subject property.
		/// </summary>
		public bool IsProperty
		{
			[SchemaMethod ( 
				 SchemaType		= SchemaType.Attribute
				,TypeOfData		= TypeOfData.type_xbool
				,Use			= SchemaUsage.required
				,RequiresReview	= true 
				)]
			get
			{
				return ReadBool ( ATTR_SKETCH_ISPROPERTY );
			}
			set
			{
				Write ( ATTR_SKETCH_ISPROPERTY, value );
			}
		}

		#endregion
	}
}
