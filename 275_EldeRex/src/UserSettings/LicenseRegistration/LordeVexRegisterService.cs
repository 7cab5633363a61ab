/*
 * Runs registration work off the UI thread: it fetches the license text or registers a new
 * account, depending on a method-type string extra. `Run` reports back through a result intent.
 * That intent carries a `Success` flag, the echoed method type, and either the license text or an
 * error message. `Factory` builds the start request with the method parameter already set.
 * Exceptions from the blocking model calls are swallowed. A `NotAuthorized` network error also
 * triggers an authentication-error broadcast.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Shared.Networking.Errors;
using Shared.Res;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.UserSettings.LicenseRegistration
{
	[Service(Label = ServiceNameId)]
	public class LordeVexRegisterService : XactService
	{
		public const string ServiceNameId = "LordeVexRegisterService";

		/// <summary>
		/// This is a string enum which gets converted to and from one of the 
		/// MethodType enum values.
		/// </summary>
		private const string KeyMethodType = "MethodType";

		public const string KeyErrorMessage = "ErrorMessage";

		public const string KeyLicenseText = "LicenseText";

		public const string KeySuccess = "Success";

		/// <summary>
		/// Stores the enum name. `GetMethodType` parses it back, and `Enum.Parse` throws when the
		/// extra is missing or holds an unknown name.
		/// </summary>
		public static void SetMethodType(Intent intent, MethodType value)
		{
			intent.PutExtra(KeyMethodType, value.ToString());
		}

		public static MethodType GetMethodType(Intent intent)
		{
			return (MethodType)Enum.Parse(typeof(MethodType), intent.GetStringExtra(KeyMethodType));
		}

		public enum MethodType
		{
			GetLicense,
			RegisterNew
		}

		public LordeVexRegisterService()
			: base(ServiceNameId)
		{
		}

		/// <summary>
		/// Constructor the Xamarin runtime uses when it wraps an existing Java instance.
		/// </summary>
		protected LordeVexRegisterService(IntPtr javaRef, JniHandleOwnership transfer)
			: base(javaRef, transfer)
		{
		}

		protected override bool Run(Intent inputIntent, Intent resultIntent)
		{
			// Check that there's a network connection available (just as a sanity check - this service shouldn't be
			// started there's no connection).
			if (!NetworkConnectionState.Instance.HasInternetConnection)
			{
				resultIntent.PutExtra(KeySuccess, false);
				resultIntent.PutExtra(KeyErrorMessage, RS.ERROR_NO_NETWORK);

				return true;
			}

			MethodType method = GetMethodType(inputIntent);
			// Echoing the method type lets a receiver tell which operation produced the result.
			SetMethodType(resultIntent, method);

			switch (method)
			{
				case MethodType.GetLicense:
				{
					GetLicense(resultIntent);
					break;
				}
				case MethodType.RegisterNew:
				{
					Register(resultIntent);
					break;
				}
				default:
				{
					// `Enum.Parse` also accepts numeric strings, so a value outside both members
					// can reach this branch.
					throw new InvalidOperationException("Unexpected method specified in LordeVexRegisterService: " + method);
				}
			}

			return true;
		}

		/// <summary>
		/// A failure without its own message gets the generic connection error. An existing
		/// message, such as the no-network one, is kept.
		/// </summary>
		private static void SetResult(Intent resultIntent, bool success)
		{
			resultIntent.PutExtra(KeySuccess, success);

			if (!success && !resultIntent.HasExtra(KeyErrorMessage))
			{
				resultIntent.PutExtra(KeyErrorMessage, RS.UNABLE_CONNECT_INTERNET);
			}
		}

		/// <summary>
		/// Overwrites the phone and fax type labels on the cached registration info with localized
		/// strings. It skips either one when it, or the info, is null.
		/// </summary>
		private static void FixAndTranslatePhoneTypes()
		{
			var registrationInfo = ModelManager.XactNetRegistrationModel.RegistrationInfo;

			if (registrationInfo?.PhoneData != null)
			{
				registrationInfo.PhoneData.PhoneType = RS.VOICE_PHONE;
			}

			if (registrationInfo?.FaxData != null)
			{
				registrationInfo.FaxData.PhoneType = RS.FAX_NUMBER;
			}
		}

		private static void GetLicense(Intent resultIntent)
		{
			try
			{
				// `Result` blocks the service thread until the task ends, and task failures
				// surface as an `AggregateException`.
				var license = ModelManager.XactNetRegistrationModel.GetLicenseText().Result.License;

				FixAndTranslatePhoneTypes();

				// An empty license text counts as a failure, so the receiver gets an error message
				// instead of blank text.
				if (string.IsNullOrEmpty(license))
				{
					SetResult(resultIntent, false);
				}
				else
				{
					SetResult(resultIntent, true);
					resultIntent.PutExtra(KeyLicenseText, license);
				}
			}
			catch (AggregateException exception)
			{
				// Every inner exception is marked handled, so none rethrows; the result intent
				// reports failure.
				exception.Handle(HandleException);
				SetResult(resultIntent, false);
			}
			catch (Exception exception)
			{
				HandleException(exception);
				SetResult(resultIntent, false);
			}
		}

		private static void Register(Intent resultIntent)
		{
			try
			{
				// Blocks until registration completes and reports the model's boolean as the
				// result.
				var success = ModelManager.XactNetRegistrationModel.RegisterNewOnXactNet().Result;
				SetResult(resultIntent, success);
			}
			catch (AggregateException exception)
			{
				exception.Handle(HandleException);
			}
			catch (Exception exception)
			{
				HandleException(exception);
			}
		}

		public static string DisplayStatus => GetDisplayStatus(ServiceNameId);

		public static bool Running => IsRunning(ServiceNameId);

		/// <summary>
		/// The private constructor means requests can only be built through the two creators, each
		/// of which sets the method type.
		/// </summary>
		public class Factory : XactServiceFactory<LordeVexRegisterService>
		{
			private Factory()
				: base(ServiceNameId)
			{
			}

			public static new Factory CreateForGetLicense()
			{
				var f = new Factory();
				f.AddParameter(KeyMethodType, MethodType.GetLicense.ToString());

				return f;
			}

			public static new Factory CreateForRegisterNew()
			{
				var f = new Factory();
				f.AddParameter(KeyMethodType, MethodType.RegisterNew.ToString());

				return f;
			}
		}

		/// <summary>
		/// Always returns true, so `AggregateException.Handle` treats every inner exception as
		/// handled.
		/// </summary>
		private static bool HandleException(Exception exception)
		{
			if (exception is NetworkTaskException networkTaskException)
			{
				HandleNetworkTaskException(networkTaskException);
			}

			return true;
		}

		private static void HandleNetworkTaskException(NetworkTaskException networkTaskException)
		{
			// Only authorization failures are broadcast. Other network errors show up only through
			// the result intent.
			if (networkTaskException.Error == NetworkTaskException.ErrorType.NotAuthorized)
			{
				BroadcastUtil.SendAuthenticationErrorBroadcast();
			}
		}
	}
}
