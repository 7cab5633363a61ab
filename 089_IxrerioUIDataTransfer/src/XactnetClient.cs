/*
 * Requests price lists from the remote transfer service and accepts the downloaded results into
 * local tables, reporting outcomes through callbacks. The public interface methods wrap static
 * helpers. Each helper creates one or more request records in the outbox (by a name found from a
 * zip code, by state and cities, or by a custom id), collects their stamps and passes them to
 * DownloadPriceLists. That method briefly swaps the caller's after-connect delegate for one that
 * stores connection results in a static field. It runs the download, restores the delegate,
 * accepts what was received, and then forwards the stored results to the original delegate. The
 * static field is shared by every instance and call, so it holds whatever the last hooked
 * connection recorded.
 */
using Core.Busi.XactNet;
using Core.Busi.VelmeRo;
using Core.Data;
using Core.Sys;
using Core.Busi.SmartObjects;
using Core.Interface.ITables;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ixrerio.UI.DataTransfer
{
	public class XactnetClient : IVelmeroClient
	{
		/// <summary>
		/// The profile sent when the profile code is null, empty or "00".
		/// </summary>
		private const string ATTRIB_ALL_PROFILES = "00-All";

		[NotNull]
		private readonly IXm8State Xm8State;

		/// <summary>
		/// May be null; the static helpers then run without a progress display and without
		/// capturing connection results.
		/// </summary>
		private readonly XfrDelegates XfrDelegates;

		public XactnetClient([NotNull] IXm8State xm8State, [CanBeNull] XfrDelegates xfrDelegates)
		{
			Xm8State = xm8State;
			XfrDelegates = xfrDelegates;
		}

		/// <summary>
		/// Looks up the zip record under the country code and returns its PriceList. It returns an
		/// empty string, never null, when either input is empty, no record is found or PriceList is
		/// null, so callers test the result with IsNullOrEmpty.
		/// </summary>
		[NotNull]
		internal static string GetPLNameFromZipcode([CanBeNull] string country, [CanBeNull] string zip, [NotNull] IXm8State xm8State)
		{
			var plName = default(string);
			if (!String.IsNullOrEmpty(country) && !String.IsNullOrEmpty(zip) && (((ICoreState)xm8State).GetZipCodeRecord(CountryCode.GetFromCode(country), zip, out XEZipCodeRecord plNameRecord))) {
				plName = plNameRecord.PriceList;
			}
			return plName ?? String.Empty;
		}

		/// <summary>
		/// Maps the code to the profile sent: null, empty or "00" becomes "00-All", and anything
		/// else passes through unchanged, for example "12" stays "12". On success the new stamp is
		/// appended to stamps and reason is null.
		/// </summary>
		internal static bool CreateRequest(PLRequestData plData, [CanBeNull] string profileCode, [NotNull] List<string> stamps, [NotNull] IXm8State xm8State, [CanBeNull] out string reason)
		{
			//Determine Profile
			var profile = ATTRIB_ALL_PROFILES;
			if (!String.IsNullOrEmpty(profileCode) && profileCode != "00") 
			{
				profile = profileCode;
			}
			//Create request
			if (!CreateOneRequest(plData, profile, stamps, xm8State, out reason))
			{
				return false;
			}
			reason = null;
			return true;
		}

		/// <summary>
		/// Names the item by Name when UseName is set, otherwise by State and City. Date is applied
		/// only when it is not null. The record is created in the outbox, and its stamp is added to
		/// stamps only after Create succeeds, so a failure leaves stamps unchanged.
		/// </summary>
		internal static bool CreateOneRequest(PLRequestData plData, [NotNull] string profile, [NotNull] List<string> stamps, [NotNull] IXm8State xm8State, [CanBeNull] out string reason)
		{
			var priceListRequest = new FendanexPriceListRequest(xm8State);
			priceListRequest.SetProfiles(new[] { profile });
			if (plData.UseName) 
			{
				priceListRequest.SetItemName(plData.Country, plData.Name);
			} 
			else 
			{
				priceListRequest.SetItemName(plData.Country, plData.State, plData.City);
			}
			if (plData.Date != null) 
			{
				priceListRequest.ItemDate = plData.Date;
			}
			if (!priceListRequest.Create(DirectoryType.Outbox, ((ICoreState)xm8State).CoreTables))
			{
				reason = Core.Data.Res.RS.COULD_NOT_ADD_TO_TABLE;
				return false;
			}
			stamps.Add(priceListRequest.Record.Stamp);
			reason = null;
			return true;
		}

		/// <summary>
		/// Downloads every stamped request in one call and accepts whatever arrives. It returns
		/// false with PLS_NOT_DOWNLOADED when nothing was received. Otherwise it returns the accept
		/// result, with reason set to either the completion message or a prompt to close estimates
		/// and accept from the inbox. plCodes starts empty and is replaced by the accept call's
		/// output.
		/// </summary>
		internal static bool DownloadPriceLists([NotNull] List<string> stamps, [NotNull] IXm8State xm8State, [CanBeNull] XfrDelegates xfrDelegates, [CanBeNull] out string reason, [NotNull] out ObservableCollection<string> plCodes)
		{
			plCodes = new ObservableCollection<string>();
			// Reset so that results left over from an earlier call are not forwarded when this
			// download records none.
			connectionResults = null;
			// The caller's after-connect delegate is saved and replaced during AutoDownload so
			// that connection results land in connectionResults. It is restored immediately
			// afterwards, before any return, and called later with the captured results.
			var priorConnectionFunction = (xfrDelegates == null) ? null : xfrDelegates.ConnectionDelegates.AfterConnectFunction;
			if (xfrDelegates != null)
			{
				xfrDelegates.ConnectionDelegates.AfterConnectFunction = AfterConnectHandlerFunc;
			}
			var results = XfrEngine.AutoDownload(stamps, xm8State, null, xfrDelegates);
			if (xfrDelegates != null)
			{
				xfrDelegates.ConnectionDelegates.AfterConnectFunction = priorConnectionFunction;
			}
			if (results.Received == null || results.Received.Count == 0)
			{
				// On this early return the finally block below is never entered, so the prior
				// delegate gets the captured results here instead.
				if (priorConnectionFunction != null)
				{
					priorConnectionFunction(connectionResults);
				}
				reason = Ixrerio.Data.Res.RS.PLS_NOT_DOWNLOADED;
				return false;
			}
			// A progress display opens only when delegates were supplied; otherwise dynamic stays
			// null and is passed to AcceptSmartObjects as it is.
			var dynamic = (xfrDelegates == null) ? null : xfrDelegates.DynamicProgressDelegates.OnOpenDynamicProgress();
			try
			{
				var success = XfrEngine.AcceptSmartObjects(results.Received, xm8State, dynamic, null, xfrDelegates, out plCodes);
				reason = success ? Ixrerio.Data.Res.RS.OPERATION_COMPLETED : Ixrerio.Data.Res.RS.PLEASE_CLOSE_ESTIMATES_THEN_ACCEPT_PRICE_LIST_FROM_INBOX;
				// The singleton may be absent; when present, its price list is refreshed after
				// accepting whether or not the accept succeeded.
				var m8 = JalterelMessage.Instance();
				if (m8 != null)
				{
					m8.RefreshPriceList();
				}
				return success;
			}
			finally
			{
				// This runs after a successful accept, a failed one, or an exception. It forwards
				// the captured results to the prior delegate, yields the thread's time slice, and
				// then closes the progress display opened above.
				if (xfrDelegates != null)
				{
					if (priorConnectionFunction != null)
					{
						priorConnectionFunction(connectionResults);
					}
					System.Threading.Thread.Sleep(0);
					xfrDelegates.DynamicProgressDelegates.OnCloseDynamicProgress(dynamic);
				}
			}
		}

		/// <summary>
		/// Shared across all calls and instances; written only by AfterConnectHandlerFunc and reset
		/// at the start of each download.
		/// </summary>
		private static ConnectionResults connectionResults;

		private static void AfterConnectHandlerFunc(ConnectionResults connResults)
		{
			connectionResults = connResults;
		}

		/// <summary>
		/// plName comes from GetPLNameFromZipcode. An empty name means the zip lookup found
		/// nothing, and the method stops before creating any request. Otherwise it creates one
		/// request by name and downloads it.
		/// </summary>
		internal static bool CreatePlRequestByZip([NotNull] string profile, [NotNull] string zip, [NotNull] string country, [CanBeNull] string date, [NotNull] string plName, [NotNull] IXm8State xm8State, [CanBeNull] XfrDelegates xfrDelegates, [CanBeNull] out string reason, [NotNull] out ObservableCollection<string> plCodes)
		{
			plCodes = new ObservableCollection<string>();
			if (String.IsNullOrEmpty(plName)) {
				reason = Core.Data.Res.RS.THE_ZIP_CODE_WAS_NOT_FOUND;
				return false;
			}
			var plData = new PLRequestData { Country = country, UseName = true, Name = plName, Date = date };
			var stamps = new List<string>();
			//Create request
			if (!CreateRequest(plData, profile, stamps, xm8State, out reason))
			{
				return false;
			}
			if (!DownloadPriceLists(stamps, xm8State, xfrDelegates, out reason, out plCodes))
			{
				return false;
			}
			reason = null;
			return true;
		}

		/// <summary>
		/// Creates one state-and-city request for each non-empty city. A single PLRequestData is
		/// reused with only City changing; because it is a struct, each call receives a copy. A
		/// failed creation is counted and its reason appended to reasons, but the loop carries on,
		/// and the download runs for whatever stamps were made. For example, three cities with one
		/// failed creation and a good download return false with one reason.
		/// </summary>
		internal static bool CreatePlRequest([NotNull] string profile, [NotNull] ObservableCollection<string> cities, [NotNull] string state, [NotNull] string country, [CanBeNull] string date, [NotNull] IXm8State xm8State, [CanBeNull] XfrDelegates xfrDelegates, [NotNull] ObservableCollection<string> reasons, [NotNull] out ObservableCollection<string> plCodes)
		{
			//Create requests
			var plData = new PLRequestData { Country = country, UseName = false, State = state, Date = date };
			var stamps = new List<string>();
			var reason = (string)null;
			var failures = 0;

			foreach (var city in cities.Where(name => !string.IsNullOrEmpty(name)))
			{
				plData.City = city;
				//Create request
				if (!CreateRequest(plData, profile, stamps, xm8State, out reason))
				{
					failures++;
					reasons.Add(reason);
				}
			}
			//Download Price Lists
			if (!DownloadPriceLists(stamps, xm8State, xfrDelegates, out reason, out plCodes))
			{
				failures++;
				reasons.Add(reason);
			}
			return failures == 0;
		}

		/// <summary>
		/// Creates one manual request whose Name is the trimmed id and whose Profile is the code, a
		/// dash and the profile name; for example, code "12" with name "Main" gives "12-Main". The
		/// request is then downloaded.
		/// </summary>
		internal static bool CreateCustomPlRequest([NotNull] string profile, [NotNull] string priceListId, [NotNull] IXm8State xm8State, [CanBeNull] XfrDelegates xfrDelegates, [CanBeNull] out string reason, [NotNull] out ObservableCollection<string> plCodes)
		{
			plCodes = new ObservableCollection<string>();
			//New request
			var customPriceListRequest = new CustomPriceListRequest(xm8State)
			{
				Automatic = false,
				Name = priceListId.Trim(),
				Profile = profile + "-" + ((ICoreState)xm8State).CoreTables.ProfileMethods.GetProfileName(profile)
			};
			//Create request
			if (!customPriceListRequest.Create(DirectoryType.Outbox, ((ICoreState)xm8State).CoreTables))
			{
				reason = Core.Data.Res.RS.COULD_NOT_ADD_TO_TABLE;
				return false;
			}
			var stamps = new List<string> { customPriceListRequest.Record.Stamp };
			return DownloadPriceLists(stamps, xm8State, xfrDelegates, out reason, out plCodes);
		}

		#region Implementation Of IXactnetClient

		public void CreateCustomPlWithStampRequest(string profile, string priceListId, string stamp, [CanBeNull] string culture, Action<bool, bool, string, string> onComplete, Action<string, string, IEnumerable<XnItemMessage>, bool> update)
		{
		}

		/// <summary>
		/// Runs synchronously and reports through onComplete with the trimmed id and the reason;
		/// the second argument passed is always false.
		/// </summary>
		public void CreateCustomPlRequest([NotNull] string profile, [NotNull] string priceListId, [CanBeNull] string culture, [NotNull] Action<bool, bool, string, string> onComplete, [NotNull] Action<string, string, IEnumerable<XnItemMessage>, bool> update)
		{
			var success = CreateCustomPlRequest(profile, priceListId, Xm8State, XfrDelegates, out string reason, out ObservableCollection<string> plCodes);
			onComplete.Invoke(success, false, priceListId.Trim(), reason);
		}

		/// <summary>
		/// All collected reasons are joined with CRLF into one string, which is empty when there
		/// were none, and passed along with the downloaded codes.
		/// </summary>
		public void CreatePlRequest([NotNull] string profile, [NotNull] ObservableCollection<string> cities, [NotNull] string state, [NotNull] string country, [CanBeNull] string date, [CanBeNull] string culture, [NotNull] Action<bool, bool, ObservableCollection<string>, string> onComplete, [NotNull] Action<string, string, IEnumerable<XnItemMessage>, bool> update)
		{
			var reasons = new ObservableCollection<string>();
			var success = CreatePlRequest(profile, cities, state, country, date, Xm8State, XfrDelegates, reasons, out ObservableCollection<string> plCodes);
			string reason = String.Join("\r\n", reasons);
			onComplete.Invoke(success, false, plCodes, reason);
		}

		/// <summary>
		/// Reports only the first downloaded code, or an empty string when none came back.
		/// </summary>
		public void CreatePlRequestByZip([NotNull] string profile, [NotNull] string zip, [NotNull] string country, [CanBeNull] string date, [CanBeNull] string culture, [NotNull] Action<bool, bool, string, string> onComplete, [NotNull] Action<string, string, IEnumerable<XnItemMessage>, bool> update)
		{
			var plName = GetPLNameFromZipcode(country, zip, Xm8State);
			var success = CreatePlRequestByZip(profile, zip, country, date, plName, Xm8State, XfrDelegates, out var reason, out ObservableCollection<string> plCodes);
			onComplete.Invoke(success, false, plCodes.Count > 0 ? plCodes[0] : String.Empty, reason);
		}

		public event Action<string, Action> SendWarning;

		public void ConnectToXN(bool includeInventory, RequestForUsersEnum requestForUsers, string culture, [NotNull] Action<string,string, IEnumerable<XnItemMessage>, bool> update)
		{
		}

		public void InstallNewProfiles([CanBeNull] string serializedSelectionList, [NotNull] Action<string, string, bool> update)
		{
		}

		/// <summary>
		/// Raises SendWarning with an empty message and a null callback, only if a handler is
		/// attached.
		/// </summary>
		public void DoSendWarning()
		{
			SendWarning?.Invoke("", null);
		}

		#endregion Implementation Of IXactnetClient
	}
}
