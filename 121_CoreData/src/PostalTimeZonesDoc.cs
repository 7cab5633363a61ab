/*
 * Holds a TIMEZONES container of TIMEZONE entries, each mapping a country and a postal-code range
 * to an IANA zone ID, a GMT offset string and a DST flag. Lookup is a linear scan in document
 * order, and the first entry that matches is returned. Items gives a list view over the same
 * container, and CreateItem only builds a detached entry for the caller to add.
 */
using System;
using System.Xml.Serialization;
using Core.Sys;
using System.Collections.Generic;
using Jalterel.Core.Project;
using System.Runtime.Serialization;

namespace Core.Data
{
	public class PostalTimeZonesDoc : XactDocContainer<PostalTimeZoneDoc>, IPostalTimeZonesDoc
	{
		public PostalTimeZonesDoc()
			: base( TAG_ID )
		{
		}

		public PostalTimeZonesDoc( [NotNull] PostalTimeZonesDoc peer )
			: base( peer )
		{
		}

		public PostalTimeZonesDoc( [NotNull] XactDoc parent )
			: base( parent, TAG_ID )
		{
		}

		override protected XMLTag EleTag { get { return TAG_ID; } }

		public void Assign( [NotNull] PostalTimeZonesDoc peer ) { base.Assign( peer ); }

		/// <summary>
		/// A new list wrapper over this container on every access.
		/// </summary>
		public IList<IPostalTimeZoneDoc> Items
		{
			get { return new XactDocList<IPostalTimeZoneDoc, PostalTimeZoneDoc>( this ); }
		}

		/// <summary>
		/// The new item is not added to this container; the caller adds it through Items.
		/// </summary>
		public IPostalTimeZoneDoc CreateItem() { return new PostalTimeZoneDoc(); }

		/// <summary>
		/// An entry matches when its Country equals the argument and either its EndZip is empty and
		/// its StartZip equals startZip, or startZip lies between StartZip and EndZip inclusive.
		/// These are string comparisons, not numeric ones. With StartZip "10000" and EndZip
		/// "19999", "12345" matches, but "2" does not, because "2" sorts after "19999".
		/// </summary>
		public bool Get( string country, string startZip, out PostalTimeZoneDoc doc )
		{
			if( GetFirst( out doc ) )
			{
				do
				{
					if( doc.Country == country )
					{
						if( ((doc.EndZip.Length == 0) && (doc.StartZip.CompareTo( startZip ) == 0)) ||
							((doc.StartZip.CompareTo( startZip ) <= 0) && (doc.EndZip.CompareTo( startZip ) >= 0)) )
						{
							return true;
						}
					}

				} while( GetNext( ref doc ) );
			}

			return false;
		}

		static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("TIMEZONES");
	}


	/// <summary>
	/// Serializable through the private SerializationInfo constructor, which passes the data to the
	/// contained-document base.
	/// </summary>
	[Serializable]
	public class PostalTimeZoneDoc : XactDocContained, IPostalTimeZoneDoc
	{
		public PostalTimeZoneDoc()
			: base( TAG_ID )
		{
		}

		public PostalTimeZoneDoc( [NotNull] PostalTimeZoneDoc peer )
			: base( peer )
		{
		}

		private PostalTimeZoneDoc( [NotNull] SerializationInfo info, StreamingContext c ) : base( info, c ) { }

		override protected XMLTag EleTag { get { return TAG_ID; } }

		[NotNull]
		public string Country
		{
			get { return ReadString( ATTR_COUNTRY ); }
			set { Write( ATTR_COUNTRY, value ); }
		}

		[NotNull]
		public string StartZip
		{
			get { return ReadString( ATTR_START_ZIP ); }
			set { Write( ATTR_START_ZIP, value ); }
		}

		[NotNull]
		public string EndZip
		{
			get { return ReadString( ATTR_END_ZIP ); }
			set { Write( ATTR_END_ZIP, value ); }
		}

		public string IanaIdentifier
		{
			get { return ReadString( ATTR_IANA_ID ); }
			set { Write( ATTR_IANA_ID, value ); }
		}

		public string GMTOffset
		{
			get { return ReadString( ATTR_GMT_OFFSET ); }
			set { Write( ATTR_GMT_OFFSET, value ); }
		}

		public bool DST
		{
			get { return ReadBool( ATTR_DST ); }
			set { Write( ATTR_DST, value ); }
		}

		public void Assign( [NotNull] PostalTimeZoneDoc peer ) { base.Assign( peer ); }

		static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("TIMEZONE");
		static readonly XMLTag ATTR_COUNTRY = XMLTagStrings.GetTag("country");
		static readonly XMLTag ATTR_START_ZIP = XMLTagStrings.GetTag("startZip");
		static readonly XMLTag ATTR_END_ZIP = XMLTagStrings.GetTag("endZip");
		static readonly XMLTag ATTR_IANA_ID = XMLTagStrings.GetTag("ianaId");
		static readonly XMLTag ATTR_GMT_OFFSET = XMLTagStrings.GetTag("gmtOffset");
		static readonly XMLTag ATTR_DST = XMLTagStrings.GetTag("dst");
	}
}
