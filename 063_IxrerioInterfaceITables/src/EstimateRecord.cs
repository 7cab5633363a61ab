/*
 * Estimate records built on EstimateSelectionItem. EstimateRecordEx adds notes, property address,
 * coordinates, a satellite image and a profile company description, each kept in the base's tagged
 * storage through Write and Read calls keyed by the static XMLTag fields. LoadFromDoc fills these
 * from a ProjectDoc after the base has loaded its own fields. SaveToDoc writes them back after the
 * base save, then syncs the client's "Property" address and the satellite image description.
 */
using System;

using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Interface.ITables
{
	/// <summary>	An estimate packet.	</summary>
	public class EstimateRecord : EstimateSelectionItem
	{
		/// <summary>
		/// The copy constructor passes straight to the base copy; EstimateRecord adds no state of
		/// its own.
		/// </summary>
		public EstimateRecord([NotNull] EstimateRecord record) : base(record) { }
		public EstimateRecord() { }
	}

	/// <summary>	Several additional fields set when saving an estimate	</summary>
	public class EstimateRecordEx : EstimateRecord
	{
		public EstimateRecordEx([NotNull] EstimateRecordEx record) : base(record)
		{
			Notes = record.Notes;
			Latitude = record.Latitude;
			Longitude = record.Longitude;
			PropertyAddress = record.PropertyAddress;
			if (record.Image != null)
			{
				record.Image.CopyTo(Image, 0);
			}
			ProfileCompanyDescription = record.ProfileCompanyDescription;
		}

		/// <summary>
		/// Runs SetDefaults, so a new record reads -1 coordinates and empty strings until it is
		/// loaded from a document.
		/// </summary>
		public EstimateRecordEx() { SetDefaults(); }

		public string Notes
		{
			get { return ReadString(attrNotes); }
			set { Write(attrNotes, value); }
		}

		public string PropertyAddress
		{
			set { Write(attrPropertyAddress, value); }
			get { return ReadString(attrPropertyAddress); }
		}

		public double Latitude
		{
			set { Write(attrLatitude, value); }
			get { return ReadDouble(attrLatitude); }
		}

		public double Longitude
		{
			set { Write(attrLongitude, value); }
			get { return ReadDouble(attrLongitude); }
		}

		public byte[] Image
		{
			// Stored as a hex string under attrImage; a null value is written as the hex of an
			// empty array, so the tag is written in every case.
			set { Write(attrImage, SysConvert.ByteArrayToHexString(value ?? new byte[0]) ); }
			get { return SysConvert.HexStringToByteArray(ReadString(attrImage)); }
		}

		public string ProfileCompanyDescription
		{
			set { Write(attrProfileCompanyDescription, value); }
			get { return ReadString(attrProfileCompanyDescription); }
		}

		/// <summary>
		/// Resets the base fields first, then this class's fields; the coordinates start at -1,
		/// which LoadFromDoc replaces only when the Property address supplies them.
		/// </summary>
		public void SetDefaults()
		{
			base.SetDefaults();

			Notes = string.Empty;
			PropertyAddress = string.Empty;
			Latitude = -1;
			Longitude = -1;
			Image = null;
			ProfileCompanyDescription = string.Empty;
		}

		/// <summary>
		/// Loads the base fields first, then notes, image and profile description. Coordinates
		/// change only when a "Property" address exists and carries them: a value that fails to
		/// parse becomes 0, and a null one keeps its prior value. With no Property address,
		/// PropertyAddress becomes empty but Latitude and Longitude stay as they were.
		/// </summary>
		public void LoadFromDoc([NotNull] IXm8State xm8State, [NotNull] Ixrerio.Data.ProjDoc.ProjectDoc doc, string extra)
		{
			base.LoadFromDoc(xm8State, doc, extra);
			Notes = doc.Info.Notes;
			Image = doc.Info.SatelliteImage.Image;
			ProfileCompanyDescription = doc.XNetInfo.ProfileCompanyDesc;
			AddressDoc prop;
			if (doc.Contacts.Client.Addresses.Get("Property", out prop))
			{
				// Both separators are CRLF, so the address parts land on separate lines.
				PropertyAddress = prop.StreetCityStatePostal("\r\n", "\r\n");
				double lat;
				if (prop.Latitude != null)
				{
					Latitude = SysConvert.StringToDouble(prop.Latitude, out lat) ? lat : 0;
				}
				if (prop.Longitude != null)
				{
					Longitude = SysConvert.StringToDouble(prop.Longitude, out lat) ? lat : 0;
				}
			}
			else
			{
				PropertyAddress = "";
			}
		}

		public void SaveToDoc([NotNull] Ixrerio.Data.ProjDoc.ProjectDoc doc, [NotNull] IXm8State xm8State)
		{
			// The base fields are saved first through SaveToDocAsync with the state's tables, then
			// this class writes its own; null notes and a null image are written as empty values.
			SaveToDocAsync(doc, xm8State.Xm8Tables);

			doc.Info.Notes = Notes ?? string.Empty;
			doc.Info.SatelliteImage.Image = Image ?? new byte[0];
			doc.XNetInfo.ProfileCompanyDesc = ProfileCompanyDescription;

			UpdateAddressDoc(doc, xm8State);
		}

		/// <summary>
		/// Writes Latitude and Longitude as strings into the client's "Property" address, creating
		/// that address when absent and using Government format when the state reports
		/// GovernmentEntity available. CoordinateChanged is set only when either string differs
		/// from what the address holds. The satellite image description is rebuilt whenever either
		/// string is non-empty; if both are empty, nothing changes.
		/// </summary>
		private void UpdateAddressDoc([NotNull] ProjectDoc doc, [NotNull] IXm8State xm8State)
		{
			AddressDoc prop;

			string lat = SysConvert.DoubleToString(Latitude);
			string lon = SysConvert.DoubleToString(Longitude);
			if (lat.Length > 0 || lon.Length > 0)
			{
				AddressesDoc addrs = doc.Contacts.Client.Addresses;
				if (!addrs.Get("Property", out prop))
				{
					prop = new AddressDoc {Type = "Property"};
					if (xm8State.IsAvailable(AvailableEnum.GovernmentEntity))
					{
						prop.Format = AddressFormats.Government;
					}
					addrs.Add(prop);
				}
				if (lat != prop.Latitude || lon != prop.Longitude)
				{
					prop.Latitude = lat;
					prop.Longitude = lon;
					prop.CoordinateChanged = true;
				}

				doc.Info.SatelliteImage.Desc = 
					RS.SAT_IMAGE_DESCRIPTION_CS(
						prop.AllStreets(", "), prop.CityStatePostal, string.Empty, 
						SysFormat.Coordinates(prop.Latitude, prop.Longitude),
						SysFormat.CoordinatesDM(prop.Latitude, prop.Longitude));
			}
		}

		/// <summary>
		/// Tag keys for this class's values in the base's tagged storage; each property reads and
		/// writes through exactly one of them.
		/// </summary>
		private static readonly XMLTag attrNotes					= XMLTagStrings.GetTag("notes");
		private static readonly XMLTag attrPropertyAddress			= XMLTagStrings.GetTag("property_address");
		private static readonly XMLTag attrLatitude					= XMLTagStrings.GetTag("latitude");
		private static readonly XMLTag attrLongitude				= XMLTagStrings.GetTag("longitude");
		private static readonly XMLTag attrImage					= XMLTagStrings.GetTag("image");
		private static readonly XMLTag attrProfileCompanyDescription= XMLTagStrings.GetTag("profile_company_description");
	};
}
