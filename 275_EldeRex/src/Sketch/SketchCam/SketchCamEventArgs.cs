/*
 * Carries a room polygon, and optionally a latitude and longitude, to handlers of SketchCam
 * events.
 */
using System;
using Sketch.Sys;

namespace EldeRex.Sketch.SketchCam
{
	public class SketchCamEventArgs : EventArgs
	{
		#region Fields
		private Polygon _roomPoly;
		double _latitude = 0;
		double _longitude = 0;
		#endregion

		#region Constructors


		public SketchCamEventArgs(double lat, double lon, Polygon poly)
			: base()
		{
			_latitude = lat;
			_longitude = lon;
			_roomPoly = poly;
		}

		/// <summary>
		/// Latitude and Longitude stay 0 when this constructor is used.
		/// </summary>
		public SketchCamEventArgs(Polygon poly)
			: base()
		{
			_roomPoly = poly;
		}

		#endregion

		#region Properties
		public Polygon RoomPoly
		{
			get { return _roomPoly; }
		}

		public double Latitude
		{
			get { return _latitude; }
		}

		public double Longitude
		{
			get { return _longitude; }
		}
		#endregion Properties
	}
}
