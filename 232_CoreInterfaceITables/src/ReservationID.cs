/*
 * A reservation token made of an expiry time and a uniquifier string, which ToString writes as
 * "expires|uniquifier" and FromString reads back. The empty token, MinValue with an empty
 * uniquifier, maps to and from the empty string. Now yields a token that expires at the current
 * UTC moment, so IsExpired holds at once.
 */
using System;
using System.Runtime.Serialization;

namespace Core.Interface.ITables
{
    [DataContract]
    public class ReservationID
    {
        public static TimeSpan DefaultReservationDuration = new TimeSpan(0, 10, 0);

        // serialized
        private DateTime _expires;
        private string _uniquifier;

        /// <summary>
        /// Both values are internal yet data members, so serialization carries them while code
        /// outside the assembly cannot set them.
        /// </summary>
        [DataMember]
        internal DateTime Expires
        {
            get
            {
                return _expires;
            }
            set
            {
                _expires = value;
            }
        }

        [DataMember]
        internal string Uniquifier
        {
            get
            {
                return _uniquifier;
            }
            set
            {
                _uniquifier = value;
            }
        }

        private static readonly DateTime EMPTY_DATETIME = DateTime.MinValue;
        private const string EMPTY_UNIQUIFIER = "";

        private ReservationID(DateTime expires, string uniquifier)
        {
            _expires = expires;
            _uniquifier = uniquifier ?? EMPTY_UNIQUIFIER;
        }

        private ReservationID(DateTime expires) : this(expires, Guid.NewGuid().ToString("N").Substring(0, 8))
        {
        }

        public override string ToString()
        {
            if (IsEmpty())
            {
                return string.Empty;
            }
            // The "O" format keeps full precision and the Kind marker, which FromString's
            // RoundtripKind parse restores.
            return string.Format("{0}|{1}", this._expires.ToString("O"), this._uniquifier);
        }

        public static ReservationID FromString(string text)
        {
            if (text == null)
            {
                return null;
            }

            if (text.Length == 0)
            {
                return new ReservationID(EMPTY_DATETIME, EMPTY_UNIQUIFIER);
            }

            // A uniquifier that contains '|' splits into more than two parts and makes FromString
            // throw.
            string[] parts = text.Split('|');
            if (parts.Length != 2)
            {
                throw new ArgumentException("Text must have 2 parts delimited by '|'", "text");
            }
            DateTime dt;
            if (!DateTime.TryParse(parts[0], null, System.Globalization.DateTimeStyles.RoundtripKind, out dt))
            {
                throw new ArgumentException("First part of text must be a valid datetime", "text");
            }
            return new ReservationID(dt, parts[1]);
        }

        public static ReservationID Now()
        {
            return new ReservationID(DateTime.UtcNow, string.Empty);
        }

        public bool IsEmpty()
        {
            return _expires == EMPTY_DATETIME && _uniquifier == EMPTY_UNIQUIFIER;
        }

        public void Clear()
        {
            _expires = EMPTY_DATETIME;
            _uniquifier = EMPTY_UNIQUIFIER;
        }

        public bool IsExpired()
        {
            // MinValue counts as expired, so an empty token is always expired. The test is against
            // UtcNow, so an expiry held in local time is off by the zone offset.
            return DateTime.UtcNow >= _expires;
        }
    }
}
