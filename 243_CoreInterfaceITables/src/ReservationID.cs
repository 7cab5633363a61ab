/*
 * Expiry time and uniquifier string for a reservation, serialized as data members while staying
 * internal to this assembly in code.
 */
namespace Core.Interface.ITables
{
	#region using
	
	using System;
	using System.Runtime.Serialization;
	
	#endregion
	
	[System.Runtime.Serialization.DataContract]
	public class ReservationID
	{
		[System.Runtime.Serialization.DataMember]
		internal DateTime Expires
		{
			get { return _expires; }
			set { _expires = value; }
		}
		
		[System.Runtime.Serialization.DataMember]
		internal string Uniquifier
		{
			get { return _uniquifier; }
			set { _uniquifier = value; }
		}
		
		/// <summary>
		/// Ten minutes; the field is public, static and writable, so a change affects every reader.
		/// </summary>
		public static TimeSpan DefaultReservationDuration = new TimeSpan(0, 10, 0);
		
		private DateTime _expires;
		
		private string _uniquifier;
		
		private static readonly DateTime EMPTY_DATETIME = DateTime.MinValue;
	}
}
