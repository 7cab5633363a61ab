/*
 * Carries the outcome of one geocode lookup: a status, the coordinates and address found, and how
 * precise the match was. A fresh result reports Unknown status, None sensitivity and accuracy, an
 * empty message list and an empty error message, and Location and Address stay null until a parser
 * fills them. Each optional place-name string is paired with a read-only flag that is true when
 * that name is non-empty.
 */
using System.Collections.Generic;

namespace Shared.Geocode
{
	public class GeocodeResult
	{
		public GeocodeResult() { }

		public GeoLocation Location
		{
			get
			{
				return _location;
			}
			set
			{
				_location = value;
			}
		}

		public GeoAddress Address
		{
			get
			{
				return _address;
			}
			set
			{
				_address = value;
			}
		}

		/// <summary>
		/// Check this first. On SystemError only ErrorMessage carries information, and on other
		/// non-successful statuses the parser returns without filling Location or Address.
		/// </summary>
		public GeocodeResultStatus Status
		{
			get
			{
				return _status;
			}
			set
			{
				_status = value;
			}
		}

		public GeocodeSensitivity Sensitivity
		{
			get
			{
				return _sensitivity;
			}
			set
			{
				_sensitivity = value;
			}
		}

		public GeocodeAccuracyLevel Accuracy
		{
			get
			{
				return _accuracy;
			}
			set
			{
				_accuracy = value;
			}
		}

		/// <summary>
		/// Starts as an empty list rather than null, so callers can add to it directly; the setter
		/// can still replace the whole list.
		/// </summary>
		public List<string> Messages
		{
			get
			{
				return _messages;
			}
			set
			{
				_messages = value;
			}
		}

		public string ErrorMessage
		{
			get
			{
				return _errMsg;
			}
			set
			{
				_errMsg = value;
			}
		}

		/// <summary>
		/// The name properties are independent plain strings, and setting one is what turns on its
		/// matching flag further down.
		/// </summary>
		public string SublocalityName
		{
			get;
			set;
		}

		public string NeighborhoodName
		{
			get;
			set;
		}

		public string PremiseName
		{
			get;
			set;
		}

		public string SubpremiseName
		{
			get;
			set;
		}

		public string NaturalFeatureName
		{
			get;
			set;
		}

		public string AirportName
		{
			get;
			set;
		}

		public string ParkName
		{
			get;
			set;
		}

		public string PointOfInterestName
		{
			get;
			set;
		}

		public string PostboxName
		{
			get;
			set;
		}

		public string StreetNumberName
		{
			get;
			set;
		}

		public string FloorName
		{
			get;
			set;
		}

		public string RoomName
		{
			get;
			set;
		}

		// Accessor methods
		public bool Sublocality
		{
			// Each flag is recomputed from its name property on every read, so it has no setter
			// and cannot disagree with the name. Null and empty both read as false.
			get
			{
				return !string.IsNullOrEmpty(SublocalityName);
			}
		}

		public bool Neighborhood
		{
			get
			{
				return !string.IsNullOrEmpty(NeighborhoodName);
			}
		}

		public bool Premise
		{
			get
			{
				return !string.IsNullOrEmpty(PremiseName);
			}
		}

		public bool Subpremise
		{
			get
			{
				return !string.IsNullOrEmpty(SubpremiseName);
			}
		}

		public bool NaturalFeature
		{
			get
			{
				return !string.IsNullOrEmpty(NaturalFeatureName);
			}
		}

		public bool Airport
		{
			get
			{
				return !string.IsNullOrEmpty(AirportName);
			}
		}

		public bool Park
		{
			get
			{
				return !string.IsNullOrEmpty(ParkName);
			}
		}

		public bool PointOfInterest
		{
			get
			{
				return !string.IsNullOrEmpty(PointOfInterestName);
			}
		}

		public bool Postbox
		{
			get
			{
				return !string.IsNullOrEmpty(PostboxName);
			}
		}

		/// <summary>
		/// This StreetNumber is a flag, unlike GeoAddress.StreetNumber, which holds the number text
		/// itself.
		/// </summary>
		public bool StreetNumber
		{
			get
			{
				return !string.IsNullOrEmpty(StreetNumberName);
			}
		}

		public bool Floor
		{
			get
			{
				return !string.IsNullOrEmpty(FloorName);
			}
		}

		public bool Room
		{
			get
			{
				return !string.IsNullOrEmpty(RoomName);
			}
		}

		private GeoLocation _location;
		private GeoAddress _address;
		private GeocodeResultStatus _status = GeocodeResultStatus.Unknown;
		private GeocodeSensitivity _sensitivity = GeocodeSensitivity.None;
		private GeocodeAccuracyLevel _accuracy = GeocodeAccuracyLevel.None;
		private List<string> _messages = new List<string>();
		private string _errMsg = string.Empty;
	}
}
