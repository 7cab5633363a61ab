/*
 * Serves as the Android Application for the app. On create it installs and starts the analytics
 * wrapper, redirects the data path to the app's files directory and exposes itself through the
 * static Instance. It also registers as a process-wide lifecycle observer, so network monitoring
 * starts when the app comes to the foreground and stops when it goes to the background. The
 * current culture code is remembered so that a configuration change resets the locale and
 * translator only when the language or country really differs.
 */
using System;
using Android.App;
using Android.Arch.Lifecycle;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Core.Busi;
using Core.Data;
using Java.Interop;
using Shared.IoC;
using Shared.Logging;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.AndroidShared
{
    [Application(Label = "Jalterel", Theme = "@style/XactHoloLightTheme.XactCloudTheme", Icon = "@mipmap/ic_launcher", LargeHeap = true, AllowBackup = false)]
    [MetaData("com.google.android.maps.v2.API_KEY", Value = "@string/key_google_maps")]
    [MetaData("com.google.android.gms.version", Value = "@integer/google_play_services_version")]
    class XactApplication : Application, ILifecycleObserver
    {
        public const string JalterelPackageName = "com.fendanex.jalterel";

        public static Android.Content.Context Instance { get; private set; }
        string _previousCultureCode;

        public XactApplication()
        {
        }

        public override void OnCreate()
        {
            // The analytics wrapper is installed and its session started before base.OnCreate and
            // before Instance is assigned.
            AnalyticsWrapper.SharedInstance = new RenneRolyticsWrapper();
            AnalyticsWrapper.SharedInstance.StartSession();

            //Setting Data path override 
			Paths.DataPathOverride = FilesDir.Path;

            Instance = this;
            base.OnCreate();

			// ProcessLifecycleOwner reports start and stop for the whole process, not per
			// activity. The two exported methods below receive those events.
			ProcessLifecycleOwner.Get().Lifecycle.AddObserver(this);

			Java.Util.Locale current = Resources.Configuration.Locale;
            // This is the baseline that OnConfigurationChanged compares against.
            _previousCultureCode = LocaleUtil.ConstructCultureCode(current.Language, current.Country);
        }
        /// <summary>
        /// This is the JNI handle constructor that the Xamarin.Android runtime uses when it wraps
        /// an existing Java instance.
        /// </summary>
        protected XactApplication(IntPtr handle, JniHandleOwnership transfer)
			:base(handle, transfer)
        {
            
        }

		/// <summary>
		/// Export makes the method visible to Java so the lifecycle annotation can invoke it.
		/// </summary>
		[Android.Arch.Lifecycle.Lifecycle.Event.OnStart]
        [Export]
		void AppEnteredForeground()
        {
            AppStateLogger.EnteredForeground();

			// The as cast means monitoring only starts when the registered INetworkState is a
			// NetworkConnectionState.
			var networkState = IoCContainer.Instance.Resolve<INetworkState>() as NetworkConnectionState;
			networkState?.BeginMonitoring();
		}

		[Android.Arch.Lifecycle.Lifecycle.Event.OnStop]
        [Export]
		void AppEnteredBackground()
        {
            AppStateLogger.EnteredBackground();

			var networkState = IoCContainer.Instance.Resolve<INetworkState>() as NetworkConnectionState;
			networkState?.EndMonitoring();
		}

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            var newCode = LocaleUtil.ConstructCultureCode(newConfig.Locale.Language, newConfig.Locale.Country);

            // Other configuration changes, such as rotation, skip this block and go straight to
            // base.
            if (_previousCultureCode != newCode)
            {
                //force the update of the locale for ResourceManager to catch
                LocaleUtil.SetLocale(newConfig.Locale, true);
                _previousCultureCode = newCode;

                // The translator is reset only when both the global state and its translator
                // exist.
                Shared.Data.GlobalXm8StateWrapper.Xm8State?.Translator?.ResetCulture(null);
            }

            base.OnConfigurationChanged(newConfig);
        }
    }
}
