using System;
using System.Linq;
using Core.Data;

namespace Core.Data
{
	using System.Runtime.Serialization;
	using Core.Sys.XactDocs;
	using Core.Sys.ScaledXML;
	using Jalterel.Core.Project;
	using Core.Sys.NoRes;

	/// <summary>
	/// This class hanldes all access to the s_postal_time_zone file
	/// </summary>
	[Serializable]
	public class PostalTimeZoneDoc : XactDocContained, IPostalTimeZoneDoc
	{
		#region General
		/// <summary>
		/// The identifier for getting the doc's results from the management doc
		/// </summary>
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(CxML.TIMEZONE);

		/// <summary>
		/// Creates the doc
		/// </summary>
		public PostalTimeZoneDoc() : base(TAG_ID) { }

		/// <summary>
		/// Creates the doc from serialization
		/// </summary>
		private PostalTimeZoneDoc([NotNull]SerializationInfo info, StreamingContext c) : base(info, c) { }

		/// <summary>
		/// Reimplementatino of XactDoc.EleTag
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}
		#endregion

        #region Access
		/// <summary>
		/// This is the tag to identify the country
		/// </summary>
		private static readonly XMLTag ATTR_COUNTRY = XMLTagStrings.GetTag(CxML.country);

		[NotNull]
		public string Country
		{
			get
			{
				return ReadString(ATTR_COUNTRY);
			}
		}

		/// <summary>
		/// This is the tag to identify the start zip
		/// </summary>
		private static readonly XMLTag ATTR_START_ZIP = XMLTagStrings.GetTag(CxML.startZip);

		[NotNull]
		public string StartZip
		{
			get
			{
				return ReadString(ATTR_START_ZIP);
			}
		}

		/// <summary>
		/// This is the tag to identify the end zip
		/// </summary>
		private static readonly XMLTag ATTR_END_ZIP = XMLTagStrings.GetTag(CxML.endZip);

		[NotNull]
		public string EndZip
		{
			get
			{
				return ReadString(ATTR_END_ZIP);
			}
		}

		/// <summary>
		/// This is the tag to identify the GMT Offset
		/// </summary>
		private static readonly XMLTag ATTR_GMT_OFFSET = XMLTagStrings.GetTag(CxML.gmtOffset);
		/// <summary>
		/// This is the tag to identify the DST
		/// </summary>
		private static readonly XMLTag ATTR_DST = XMLTagStrings.GetTag(CxML.dst);

		private static readonly XMLTag ATTR_IANA_ID = XMLTagStrings.GetTag(CxML.ianaId);
		/// <summary>
		/// Not marked NotNull, unlike the other attributes of this doc.
		/// </summary>
		public string IanaIdentifier
		{
			get
			{
				return ReadString(ATTR_IANA_ID);
			}
		}

        #endregion
    }
}
