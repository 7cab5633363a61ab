using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System;
using System.ServiceProcess;
using Core.Data.Res;

namespace Core.Data
{
	/// <summary>
	/// Checks the workstation for missing framework updates and running services known to conflict,
	/// collecting display lines for the user.
	/// </summary>
	public class ConfigCheck
	{
		/// <summary>
		/// This function starts checks that verify the users environment is correctly configurated
		/// </summary>
		/// <param name="message">The message to be displayed to the user</param>
		/// <param name="userInit">If this was called from a user initiated event (as opposed to logged in automatically) </param>
		/// <remarks era="13.0">The Framework Manifest Port service is verified.</remarks>
		public static bool CheckConfig(out List<string> message, bool userInit)
		{
			var configValue = ApplicationData.ConfigVerified;
			// Automatic checks are skipped while the counter is between 1 and 99, so after a
			// passing automatic check the next 98 automatic startups skip the check before it runs
			// again at 100; a user-initiated check always runs.
			if (!userInit && configValue > 0 && configValue < 100)
			{
				configValue++;
				ApplicationData.ConfigVerified = configValue;
				message = null;
				return true;
			}

			if (userInit || ApplicationData.CheckConfig)
			{
				message = new List<string>();
				var results = RecommendedNETUpdates(ref message);
				// Non-short-circuit &= so the service check still runs and adds its lines even
				// when updates are missing.
				results &= NoServiceConflicts(ref message);
				if (!results)
				{
					// A failure stores -1, which lies outside the skip range, so the next
					// automatic startup checks again.
					ApplicationData.ConfigVerified = -1;
					return false;
				}
				if (!userInit)
				{
					// Only an automatic pass restarts the skip counter; a user-initiated pass
					// leaves it as it was.
					ApplicationData.ConfigVerified = 1;
				}
			}
			// On success message is null rather than empty; callers must check for null before
			// reading it.
			message = null;
			return true;
		}
		/// <summary>
		/// Checks the user for specific arriving updates to .NET.
		/// Returns a string of the updates which can be downloaded that are missing.
		/// The register key HKLM/Software/Microsoft/Update/.NET Framework 4.0 Extended contains a key for each update which is installed on the machine.
		/// For each of the arrived required updates that is missing, return the URL and the update name.
		/// </summary>
		/// <param name="message">the string to be filled with the registry keys missing, to be downloaded by the user</param>
		/// <return>were all of the updates downloaded?</return>
		/// <remarks era="13.0">Created new function to detect and localize missing and recommended updates.</remarks>
		public static bool RecommendedNETUpdates(ref List<string> message)
		{
			// these are released themselves, but can't be put into windows updates downloads because they will ground the server.
			var recommendedUpdates = new string[]
			{
				// do not remove unless they are removed from corporate windows update by both internal IT and Microsoft IT
// ReSharper disable StringLiteralTypo
				"KB2468871", "KB2533523", "KB2600217"
// ReSharper restore StringLiteralTypo
			};

			const string baseKeyValue = @"SOFTWARE\Microsoft\Updates\Microsoft .NET Framework 4 Extended";
			const string baseKeyValue32Bit = @"SOFTWARE\Wow6432Node\Microsoft\Updates\Microsoft .NET Framework 4 Extended";
			// On a 64-bit OS the Wow6432Node path is read, since the update keys sit in the 32-bit
			// registry view.
			var keyName = (Environment.Is64BitOperatingSystem) ? baseKeyValue32Bit : baseKeyValue;
			var update = Registry.LocalMachine.OpenSubKey(keyName);
			var installedUpdates = (update == null)
				? new string[0]
				: update.GetSubKeyNames();

			var updatesNotFound = new List<string>();
			foreach (var item in recommendedUpdates)
			{
				// Matching against the subkey names is exact and case-sensitive; a missing parent
				// key counts as no updates installed.
				if (!installedUpdates.Contains(item))
				{
					updatesNotFound.Add(item);
				}
			}

			if (updatesNotFound.Count > 0)
			{
				//font label
				message.Add("<b>" + RS.REC_NET_UPDATES);
				foreach (var item in updatesNotFound)
				{
					// Substring(2) drops the "KB" prefix to form the support article number.
					message.Add(@"http://support.microsoft.com/kb/" + item.Substring(2));
				}
				message.Add(string.Empty);
				message.Add(string.Empty);
				return false;
			}
			return true;
		}

		/// <summary>
		/// This function validates key services to ensure that they are not present on the computer. 
		/// If they are present, then the user is alerted, and the appropriate action can be taken.
		/// </summary>
		/// <param name="message">a message explaining why there's potential service issues on the machine</param>
		/// <remarks era="13.0">Verified the user does not have c:ameleon's OnScreenDisplay blocking Manifest Port Service</remarks>
		public static bool NoServiceConflicts(ref List<string> message)
		{
			// Matched by exact display name, and only while the service is running; a stopped or
			// differently named service is not reported.
			List<string> servicesWeMustNotHave = new List<string>() { "On Screen Display" };
			List<string> foundServices = new List<string>();

			// Pull a list of all local services.
			ServiceController[] service = ServiceController.GetServices();
			for (int index = 0; index < service.Length; index++)
			{
				// Loop through the list to see if any of them are on our no-fly list.
				if (servicesWeMustNotHave.Contains(service[index].DisplayName) && 
					(service[index].Status == ServiceControllerStatus.Running) )
				{
					foundServices.Add(service[index].DisplayName);
				}
			}

			if (foundServices.Count > 0)
			{
				message.Add("<b>" + RS.POTENTIAL_SERVICE_CONFLICTS);
				message.Add(RS.SERVICE_CONFLICTS_EXPLANATION);
				message.AddRange(foundServices);
				message.Add(string.Empty);
				message.Add(string.Empty);
				return false;
			}

			return true;
		}
	}
}
