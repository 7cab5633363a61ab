/*
 * Scales integer pixel values between 96 dpi and the screen's DPI. The factor is measured once
 * from a WinForms control's Graphics and cached in static fields. A display settings change clears
 * that cache, so the next call measures again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Core.UI
{
	public class DPIAdjustments
	{
		static DPIAdjustments()
		{
			// Runs once before the first use of the class.
			SystemEvents.DisplaySettingsChanged += new System.EventHandler( SystemEvents_DisplaySettingsChanged );

		}			// DPIAdjustments()


		private static float _dpiFactor = 1f;
		/// <summary>
		/// Null means the DPI has not been measured yet.
		/// </summary>
		private static bool? _hasDPIFactor = null;


		private static void SystemEvents_DisplaySettingsChanged( object sender, System.EventArgs e )
		{
			_hasDPIFactor = null;
			_dpiFactor = 1f;
		}			// SystemEvents_DisplaySettingsChanged()


		/// <summary>
		/// For DPI != 96, reference to base graphical resolution 96 dpi.
		/// </summary>
		public static void AdjustForDPI( ref int val, System.Windows.Forms.Control control )
		{
			if ( HasDPIFactor( control ) )
			{
				// Rounds up. At 120 dpi the factor is 1.25, so 10 becomes 13.
				val = (int)Math.Ceiling( _dpiFactor * val );
			}

		}			// AdjustForDPI()


		/// <summary>
		/// For DPI != 96, reference like on base graphical resolution 96 dpi.
		/// </summary>
		public static void ReverseAdjustForDPI( ref int val, System.Windows.Forms.Control control )
		{
			if ( HasDPIFactor( control ) )
			{
				// Also rounds up. At a factor of 1.25, 13 becomes 11, not 10.
				val = (int)Math.Ceiling( (val) / _dpiFactor );
			}

		}			// ReverseAdjustForDPI()



		/// <summary>
		/// Same as the ref overload, but returns the result.
		/// </summary>
		public static int ReverseAdjustForDPI( int val, System.Windows.Forms.Control control )
		{
			if ( HasDPIFactor( control ) )
			{
				return (int)Math.Ceiling( (val) / _dpiFactor );
			}

			return val;

		}			// ReverseAdjustForDPI()


		private static bool HasDPIFactor( System.Windows.Forms.Control control )
		{
			if ( !_hasDPIFactor.HasValue )
			{
				try
				{
					using ( Graphics gScreen = control.CreateGraphics() )
					{
						// Scaling applies only when both axes differ from 96. The factor comes
						// from the horizontal DPI alone.
						if ( gScreen.DpiX != 96f && gScreen.DpiY != 96f )
						{
							_dpiFactor = ( gScreen.DpiX ) / 96f;
							_hasDPIFactor = true;
						}
						else
						{
							_hasDPIFactor = false;
						}
					} // using...
				}
				catch
				{
					// Caches nothing here, so the next call tries to measure again. A null control
					// ends up here too.
					return false;
				}

			}   // if init...

			return _hasDPIFactor.Value;

		}			// HasDPIFactor()

	}	// class DPIAdjustments
}
