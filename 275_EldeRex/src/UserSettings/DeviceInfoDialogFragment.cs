/*
 * Dialog that fills a layout with facts about the device and build: Android release, density scale
 * and bucket, x and y DPI, size in pixels and dp, whether the app is debuggable, and the
 * screen-size class. Initialize binds the text views from the inflated view and fills them
 * immediately. The values therefore reflect the moment the dialog is built.
 */
using System;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Dialogs;

namespace EldeRex.UserSettings
{
	public class DeviceInfoDialogFragment : XactDialogFragment
	{
		private TextView _androidVersion;
		private TextView _scaleFactor;
		private TextView _densityDpi;
		private TextView _xdpi;
		private TextView _ydpi;
		private TextView _heightPixels;
		private TextView _widthPixels;
		private TextView _debugMode;
		private TextView _screenSize;
		private TextView _widthDP;
		private TextView _heightDP;

		public DeviceInfoDialogFragment()
			: base(2131427443, Shared.Res.RS.DEVICE_INFO, Shared.Res.RS.OK, null, null)
		{ }

		public static DeviceInfoDialogFragment Create()
		{
			return new DeviceInfoDialogFragment();
		}

		public override void Initialize(Bundle savedInstanceState, View view)
		{
			_androidVersion = view.FindViewById<TextView>(2131230822);
			_scaleFactor = view.FindViewById<TextView>(2131231762);
			_densityDpi = view.FindViewById<TextView>(2131231071);
			_xdpi = view.FindViewById<TextView>(2131232147);
			_ydpi = view.FindViewById<TextView>(2131232172);
			_heightPixels = view.FindViewById<TextView>(2131231307);
			_widthPixels = view.FindViewById<TextView>(2131232142);
			_debugMode = view.FindViewById<TextView>(2131231059);
			_screenSize = view.FindViewById<TextView>(2131231764);
			_widthDP = view.FindViewById<TextView>(2131232140);
			_heightDP = view.FindViewById<TextView>(2131231306);

			InitValues();
		}

		private void InitValues()
		{
			// GetMetrics fills the object passed in, so it must be created first.
			DisplayMetrics dm = new DisplayMetrics();
			Activity.WindowManager.DefaultDisplay.GetMetrics(dm);

			_androidVersion.Text = Android.OS.Build.VERSION.Release;
			// Two decimals in the current culture, for example a density of 3 gives "3.00". Some
			// locales use a comma as the separator.
			_scaleFactor.Text = string.Format("{0:0.00}", dm.Density);
			_densityDpi.Text = GetDensityString(dm.DensityDpi);
			_xdpi.Text = string.Format("{0:0.00}", dm.Xdpi);
			_ydpi.Text = string.Format("{0:0.00}", dm.Ydpi);
			_heightPixels.Text = dm.HeightPixels.ToString();
			_widthPixels.Text = dm.WidthPixels.ToString();
			// The flag is isolated by masking, so other ApplicationInfo flags do not affect the
			// result.
			bool isDebuggable = (Activity.ApplicationInfo.Flags & Android.Content.PM.ApplicationInfoFlags.Debuggable) == Android.Content.PM.ApplicationInfoFlags.Debuggable;
			_debugMode.Text = isDebuggable.ToString();
			var configuration = Resources.Configuration;
			_screenSize.Text = GetScreenLayoutDisplay(configuration.ScreenLayout);
			_widthDP.Text = configuration.ScreenWidthDp.ToString();
			_heightDP.Text = configuration.ScreenHeightDp.ToString();
		}

		private static string GetDensityString(DisplayMetricsDensity densityDpi)
		{
			string result;

			// Default and Medium are the same density value, so both map to MDPI. Any density not
			// listed here, including ones higher than Xhigh, gives UNKNOWN.
			if (densityDpi == DisplayMetricsDensity.Low)
			{
				result = "LDPI";
			}
			else if (densityDpi == DisplayMetricsDensity.Medium || densityDpi == DisplayMetricsDensity.Default)
			{
				result = "MDPI";
			}
			else if (densityDpi == DisplayMetricsDensity.High)
			{
				result = "HDPI";
			}
			else if (densityDpi == DisplayMetricsDensity.Xhigh)
			{
				result = "XHDPI";
			}
			else if (densityDpi == DisplayMetricsDensity.Tv)
			{
				result = "TVDPI";
			}
			else
			{
				result = "UNKNOWN";
			}
			
			return result;
		}

		private static string GetScreenLayoutDisplay(Android.Content.Res.ScreenLayout layout)
		{
			// Only the size bits are compared, after masking with SizeMask. If no class matches,
			// the result stays empty before the long suffix is added. For example, a large, long
			// layout gives "Large (Long)".
			string result = "";
			if ((layout & Android.Content.Res.ScreenLayout.SizeMask) == Android.Content.Res.ScreenLayout.SizeSmall)
				result = "Small";
			else if ((layout & Android.Content.Res.ScreenLayout.SizeMask) == Android.Content.Res.ScreenLayout.SizeNormal)
				result = "Normal";
			else if ((layout & Android.Content.Res.ScreenLayout.SizeMask) == Android.Content.Res.ScreenLayout.SizeLarge)
				result = "Large";
			else if ((layout & Android.Content.Res.ScreenLayout.SizeMask) == Android.Content.Res.ScreenLayout.SizeXlarge)
				result = "XLarge";
			else if ((layout & Android.Content.Res.ScreenLayout.SizeMask) == Android.Content.Res.ScreenLayout.SizeUndefined)
				result = "Undefined";
			if ((layout & Android.Content.Res.ScreenLayout.LongMask) == Android.Content.Res.ScreenLayout.LongYes)
				//bit mask for isLong()
				result += " (Long)";

			return result;
		}
	}
}
