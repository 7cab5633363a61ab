/*
 * Works out, for each installed profile, which stored version it may move to and whether that move
 * is ready, then builds and saves the desired-profile document. GetProfileAnswer does the core
 * work: it reads a profile's allowed versions and its current stored version, gathers candidates
 * into a sorted helper list, and picks a target through a chain of fallbacks. ProfileAnswers
 * caches one answer per profile, and NeedUserInput and GetDesiredProfilesDoc read that cache, each
 * calling CheckInfo per answer. SaveDesiredProfileChangesAsync writes the result and keeps it in
 * LastDesired. A null service pack version means no service pack is in play, and the checks that
 * compare against it are skipped.
 */
using System;
using System.Collections.Generic;

using Core.Data;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi
{
	/// <summary>
	/// Provides inscance methods work with InstalldTing checks.
	/// </summary>
	public class ManageProfilesData : ProfileVersionData
	{
		/// <summary>
		/// Shared by all instances. When set, the actual version it names is left out of the
		/// filtered map in GetProfileAnswer, so that entry can't qualify a candidate there.
		/// </summary>
		public static string UpgradingFromActualVersion { get; set; }

		/// <summary>
		/// data back for upload/download by profiles.
		/// a quick access bulk of ProfileAnswers.
		/// </summary>
		private Dictionary<int, ProfileAnswer> _profileAnswers;

		/// <summary>
		/// Contains allowed ActualVersions and Expiration for the version, names for current profiles.
		///  </summary>
		private readonly string _servicePackActualVersion;

		/// <summary>
		/// A null servicePackActualVersion means no service pack. ModifyAllowed and the last
		/// fallback in GetProfileAnswer then use the greatest installed version or the current
		/// version instead.
		/// </summary>
		public ManageProfilesData(string servicePackActualVersion)
		{
			_servicePackActualVersion = servicePackActualVersion;
		}

		public Dictionary<int, ProfileAnswer> ProfileAnswers
		{
			get
			{
				// Built on first read and reused afterwards. Profiles with no allowed-version
				// document (a null answer) or named "XX" are left out, so the count can be lower
				// than the number of installed profiles.
				if (_profileAnswers == null)
				{
					string greatest = ActualToStoredVersions.GetGreatestVersion();
					_profileAnswers = new Dictionary<int, ProfileAnswer>();
					foreach (var item in InstalledProfiles.Keys)
					{
						ProfileAnswer answer = GetProfileAnswer(item, greatest);
						if ((answer != null) && (answer.ProfileName != "XX"))
						{
							_profileAnswers.Add(item, answer);
						}
					}
				}
				return _profileAnswers;
			}
		}

		public string ServicePackActualVersion
		{
			get { return _servicePackActualVersion; }
		}

		/// <summary>
		/// Load and check data.
		/// </summary>
		/// <param name="coreState"></param>
		/// <param name="reason"></param>
		/// <returns></returns>
		public override bool Load([NotNull] ICoreState coreState, [CanBeNull] out string reason)
		{
			if (!base.Load(coreState, out reason))
			{
				return false;
			}

			// On success the reason is reset to null, whatever the base set it to.
			reason = null;
			return true;
		}

		#region Helper classes

		private class StoredVersionExpiration
		{
			internal readonly string StoredVersion;
			internal readonly XWDateTime Expiration;

			internal StoredVersionExpiration(string storedVersion, XWDateTime expiration)
			{
				StoredVersion = storedVersion;
				Expiration = expiration;
			}
		}

		private class ActualVersionExpirations : SysSortedList<string, StoredVersionExpiration>
		{
		}

		#endregion

		/// <summary>
		/// helper method to add allowed version keyed to ActualVersion.
		/// </summary>
		/// <param name="actualVersion"></param>
		/// <param name="storedVersion"></param>
		/// <param name="expiration"></param>
		/// <param name="allowed"></param>
		private void AddAllowed(string actualVersion, string storedVersion,
				XWDateTime expiration, ActualVersionExpirations allowed)
		{
			// A version older than the greatest one (the service pack version, or else the
			// greatest installed version) gets a composed key from ModifyAllowed. A historical
			// stored version is keyed under itself instead, so each historical build stays a
			// separate entry.
			string actualMod = ModifyAllowed(actualVersion);
			if (InstalledVersionInfo.IsHistoricalVersion(storedVersion))
			{
				actualMod = storedVersion;
			}

			// The first entry for a key wins. Later allowed versions that map to the same key are
			// dropped, and the earlier expiration is kept.
			if (!allowed.ContainsKey(actualMod))
			{
				allowed.Add(actualMod, new StoredVersionExpiration(storedVersion, expiration));
			}
		}

		/// <summary>
		/// Used when moving data forward to a new release
		/// StoredVersion.ProfileID <- English, USA
		/// 920.USA        - was choosed by Helper class
		/// 914.895.EU     - was changed manually by the local Administrator
		///              this setup will moved now.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public string GetMoveToStoredVersion(int id)
		{
			string greatest = ActualToStoredVersions.GetGreatestVersion();
			ProfileAnswer answer = GetProfileAnswer(id, greatest);
			// Returns null rather than an empty string when the profile has no answer, is named
			// "XX", or got no target.
			if ((answer != null) && (answer.ProfileName != "XX")
					&& !string.IsNullOrEmpty(answer.MoveToStoredVersion))
			{
				return answer.MoveToStoredVersion;
			}

			return null;
		}

		/// <summary>
		/// Returns null when the profile has no allowed-version document. When there is no live
		/// document, storedVersion stays empty, which lets every allowed version pass the
		/// newer-or-equal test in the first pass.
		/// </summary>
		private ProfileAnswer GetProfileAnswer(int id, string greatestInstalled)
		{
			ProfileVersionDoc allowedDoc = CurrentAllowed.GetProfileVersionDoc(id);
			if (allowedDoc == null)
			{
				return null;
			}

			string storedVersion = string.Empty;
			LiveProfileDoc profileDoc = LastLive.GetProfileDoc(id);
			if (profileDoc != null)
			{
				storedVersion = profileDoc.StoredVersion;
			}

			var result = new ProfileAnswer
				{
					ID = id,
					ProfileName = GetProfileName(id),
					CurrentStoredVersion = storedVersion,
				};

			// which ones qualify?
			ActualVersionExpirations allowed = new ActualVersionExpirations();
			string actual;
			XWDateTime expiration;
			AllowedVersionDoc version;
			// First pass: allowed versions older than the actual version of the current stored
			// version are skipped. An installed actual version adds each of its stored versions.
			// An actual version that isn't installed counts only if it is newer than the greatest
			// installed version.
			if (allowedDoc.AllowedVersions.GetFirst(out version))
			{
				do
				{
					actual = version.ActualVersion;
					expiration = version.ExpirationDate;

					// we must be newer are equal to our current version
					if ((storedVersion.Length <= 0)
							|| (VersionData.CompareVersions(actual,
									StoredToActualVersion(storedVersion)) >= 0))
					{
						if (ActualToStoredVersions.ContainsKey(actual))
						{
							// It's either a normal release or a modified release
							// For each of the stored versions that match this actual
							// insert if unknown
							// other wise post the actualver
							foreach (var storedValue in ActualToStoredVersions[actual])
							{
								AddAllowed(actual, storedValue, expiration, allowed);
							}
						}
						else if (VersionData.CompareVersions(actual, greatestInstalled) > 0)
						{
							AddAllowed(actual, actual, expiration, allowed);
						}
					}
				} while (allowedDoc.AllowedVersions.GetNext(ref version));
			}

			string display;
			// Copies the candidates into the answer, keyed by stored version. When two keys share
			// a stored version, the later key's display text replaces the earlier one.
			foreach (string key in allowed.Keys)
			{
				display = StoredOrActualToDisplay(key, allowed[key].Expiration);

				if (!result.AllowedStoredVersions.ContainsKey(allowed[key].StoredVersion))
				{
					result.AllowedStoredVersions.Add(allowed[key].StoredVersion, display);
				}
				else
				{
					result.AllowedStoredVersions[allowed[key].StoredVersion] = display;
				}
			}

			bool isStandard = false;

			// Filter out versions for SP update (if present)
			var standardActualToRegularActual = new ActualToStoredVersions();
			// Copies the actual-to-stored map without the current version (only when a service
			// pack is set) and without UpgradingFromActualVersion, so those entries can't qualify
			// a candidate below.
			foreach (KeyValuePair<string, StoredList> item in this.ActualToStoredVersions)
			{
				if ((_servicePackActualVersion != null && item.Key == VersionData.CurrentVersionActualValue)
					|| (UpgradingFromActualVersion != null && item.Key == UpgradingFromActualVersion))
				{
					continue;
				}
				standardActualToRegularActual.Add(item.Key, item.Value);
			}
			// Starts empty so that the Length checks in the fallbacks below can tell whether a
			// target has been found.
			result.MoveToStoredVersion = "";
			if (allowed.Count > 0)
			{
				// Walks the candidate keys from the last index down. It takes the first key whose
				// actual version is still in the filtered map, or that equals the service pack
				// version.
				for (var i = allowed.Count - 1; i >= 0; i--)
				{
					var connectedStoredVersion = allowed.Keys[i];
					if (standardActualToRegularActual.ContainsKey(StoredToActualVersion(connectedStoredVersion)) ||
						(_servicePackActualVersion != null && connectedStoredVersion == _servicePackActualVersion))
					{
						result.MoveToStoredVersion = connectedStoredVersion;
						break;
					}
				}
			}

			// bad condition where we are moving up to a version
			// where we might still be allowed software
			if (result.MoveToStoredVersion.Length == 0)
			{
				// Second fallback: takes allowed versions between the current actual version and
				// the greatest installed version, both inclusive. The last key becomes a composed
				// key and is added to the choices if it is missing.
				ActualVersionExpirations allowed2 = new ActualVersionExpirations();
				if (allowedDoc.AllowedVersions.GetFirst(out version))
				{
					do
					{
						actual = version.ActualVersion;
						expiration = version.ExpirationDate;

						if ((VersionData.CompareVersions(actual, greatestInstalled) <= 0)
							&& (VersionData.CompareVersions(actual,
									VersionData.StoredVersionToActual(result.CurrentStoredVersion, out isStandard)) >= 0))
						{
							string actual2;
							// Uses the actual version itself when no stored version is known for
							// it.
							if (!GetStoredVersionForActualVersion(actual, out actual2))
							{
								actual2 = actual;
							}
							allowed2.Add(actual,
									new StoredVersionExpiration(actual2, expiration));
						}
					} while (allowedDoc.AllowedVersions.GetNext(ref version));
				}
				if (allowed2.Count > 0)
				{
					string mod = allowed2.Keys[allowed2.Count - 1];
					XWDateTime exp = allowed2[mod].Expiration;
					result.MoveToStoredVersion = InstalledVersionInfo.ComposeKey(mod, true);
					if (!result.AllowedStoredVersions.ContainsKey(result.MoveToStoredVersion))
					{
						result.AllowedStoredVersions.Add(result.MoveToStoredVersion,
								StoredOrActualToDisplay(
										InstalledVersionInfo.ComposeKey(mod, true), exp));
					}
				}
			}

			string stored;
			// still no move, then just stay with same ver for now
			if (result.MoveToStoredVersion.Length == 0)
			{
				// Last fallback: with no candidates, the profile stays on its stored version, or,
				// if it has none, moves to the service pack version or the current version.
				// Otherwise the first candidate key is taken.
				if (allowed.Count == 0)
				{
					if (storedVersion.Length != 0)
					{
						result.MoveToStoredVersion = storedVersion;
						result.AllowedStoredVersions.Add(result.MoveToStoredVersion,
								StoredOrActualToDisplay(storedVersion, null));
					}
					else
					{
						result.MoveToStoredVersion = _servicePackActualVersion ?? VersionData.CurrentVersionActualValue;
					}
				}
				else
				{
					stored = allowed.Keys[0];
					result.MoveToStoredVersion = stored;
				}
			}

			return result;
		}

		/// <summary>
		/// Returns false when there are no answers. Returns true as soon as one answer has no
		/// target, needs a move according to CheckInfo, or, with a service pack set, targets
		/// something that is neither an installed actual version nor the service pack version.
		/// </summary>
		public bool NeedUserInput()
		{
			if (ProfileAnswers.Count == 0)
			{
				return false;
			}

			foreach (var answer in ProfileAnswers.Values)
			{
				if (String.IsNullOrEmpty(answer.MoveToStoredVersion))
				{
					return true;
				}
				string linkText;
				ProfileAnswerStatusEnum status = CheckInfo(answer, out linkText);
				if (status == ProfileAnswerStatusEnum.Move)
				{
					return true;
				}
				string moveToStoredVersion = answer.MoveToStoredVersion;
				if (!ActualToStoredVersions.ContainsKey(moveToStoredVersion) && _servicePackActualVersion != null
					&& moveToStoredVersion != _servicePackActualVersion)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// First resolves a target that is an actual version to the first stored version listed for
		/// it. Availability is then decided one of three ways: a historical target only has to be
		/// installed; a target sharing the service pack's version part must also have the service
		/// pack as its actual version; any other target must map back to the same actual version.
		/// </summary>
		public ProfileAnswerStatusEnum CheckInfo(ProfileAnswer answer, out string linkText)
		{
			// calc the versions to shrink SP usage later
			string moveToStored = this.ActualToStoredVersions.ContainsKey(answer.MoveToStoredVersion) == true ? ActualToStoredVersions[answer.MoveToStoredVersion][0] : answer.MoveToStoredVersion;
			string actualVersion = StoredToActualVersion(answer.MoveToStoredVersion);
			string profileVersionInstalledInExe = answer.CurrentStoredVersion;

			bool spVersion = false;
			if (_servicePackActualVersion != null)
			{
				string version, platform;
				bool arch;
				// spVersion stays false unless both the service pack value and the target split
				// successfully and their version parts match.
				if (VersionData.SplitVersionStoredValue(_servicePackActualVersion, out version, out platform, out arch))
				{
					string version2;
					if (VersionData.SplitVersionStoredValue(moveToStored, out version2, out platform, out arch))
					{
						spVersion = version == version2;
					}
				}
			}

			bool isAvailable;
			bool isHistorical = InstalledVersionInfo.IsHistoricalVersion(moveToStored);

			// check historical
			if (isHistorical)
			{
				// handled historicaly
				isAvailable = StoredToActualVersions.ContainsKey(moveToStored);
			}
			else if (spVersion)
			{
				// support service pack updates
				isAvailable = StoredToActualVersions.ContainsKey(moveToStored)
					&& actualVersion == _servicePackActualVersion;
			}
			else
			{
				// standard
				isAvailable = StoredToActualVersions.ContainsKey(moveToStored)
					&& (StoredToActualVersion(moveToStored) == actualVersion);
			}

			// An available target that equals the profile's current stored version is Ok, or
			// FutureServicePack when it is the non-historical service pack version. An available
			// target that differs is Move. An unavailable target stays NoMove.
			ProfileAnswerStatusEnum status = ProfileAnswerStatusEnum.NoMove;
			if (isAvailable)
			{
				if (moveToStored == profileVersionInstalledInExe)
				{
					if (_servicePackActualVersion != null && !isHistorical && spVersion != false)
					{
						status = ProfileAnswerStatusEnum.FutureServicePack;
					}
					else
					{
						status = ProfileAnswerStatusEnum.Ok;
					}
				}
				else
				{
					status = ProfileAnswerStatusEnum.Move;
				}
			}

			// The link text stays empty unless the target is unavailable. In that case it asks for
			// a download of the display form of the target's modified actual version.
			linkText = String.Empty;
			if (!isAvailable)
			{
				linkText = Core.Data.Res.RS.DOWNLOAD_VERSION(StoredOrActualToDisplay(ModifyAllowed(actualVersion), null));
			}

			return status;
		}

		/// <summary>
		/// Used when there is a Service Pack in play.
		/// Service Pack version.
		/// </summary>
		/// <param name="actualVersion"></param>
		/// <returns></returns>
		private string ModifyAllowed(string actualVersion)
		{
			// Compares against the service pack version when one is set, otherwise against the
			// greatest installed version. An actual version equal to or newer than that comes back
			// unchanged. An older one is returned through ComposeKey with true.
			string greatest = _servicePackActualVersion ?? ActualToStoredVersions.GetGreatestVersion();
			string version = actualVersion;
			if (VersionData.CompareVersions(greatest, version) > 0)
			{
				return InstalledVersionInfo.ComposeKey(actualVersion, true);
			}

			return actualVersion;
		}

		/// <summary>
		/// Get collection of ActualVersions with ProfileIDs and Profile's Names.
		/// </summary>
		/// <returns></returns>
		public ActualVersionProfiles GetPostServicePackActualVersions()
		{
			// Groups profile IDs and names under the actual version of each profile's move target.
			// Profiles with no allowed-version document are grouped under the service pack
			// version. Unlike ProfileAnswers, "XX" profiles are included and nothing is cached.
			var result = new ActualVersionProfiles();
			string greatest = this.ActualToStoredVersions.GetGreatestVersion();
			foreach (var id in InstalledProfiles.Keys)
			{
				ProfileAnswer answer = GetProfileAnswer(id, greatest);
				var version = answer == null ? _servicePackActualVersion : StoredToActualVersion(answer.MoveToStoredVersion);
				ProfileList item;
				if (!result.TryGetValue(version, out item))
				{
					item = new ProfileList();
					result.Add(version, item);
				}
				if (!item.ContainsKey(id))
				{
					item.Add(id, GetProfileName(id));
				}
			}
			return result;
		}

		/// <summary>
		/// Returns Document desired profile versions and output with a list of profiles need confirmation.
		/// </summary>
		/// <param name="needsConfirm"></param>
		/// <returns></returns>
		public DesiredProfileVersionsDoc GetDesiredProfilesDoc(out SysSortedList<string, KeyList> needsConfirm)
		{
			// Each cached answer becomes a desired entry, with an actual-version key resolved to
			// its first stored value as in CheckInfo. Profiles whose status is Move are also
			// listed by name under their target's display text. That text uses the stored value
			// for historical targets and the actual version otherwise.
			needsConfirm = new SysSortedList<string, KeyList>();
			DesiredProfileVersionsDoc desiredProfilesDoc = new DesiredProfileVersionsDoc();
			foreach (ProfileAnswer answer in ProfileAnswers.Values)
			{
				DesiredProfileDoc profileDoc = new DesiredProfileDoc
				{
					ID = answer.ID,
					StoredVersion = this.ActualToStoredVersions.ContainsKey(answer.MoveToStoredVersion) == true ? this.ActualToStoredVersions[answer.MoveToStoredVersion][0] : answer.MoveToStoredVersion
				};
				desiredProfilesDoc.DesiredProfiles.Add(profileDoc);
				string linkText;
				ProfileAnswerStatusEnum status = CheckInfo(answer, out linkText);
				if (status == ProfileAnswerStatusEnum.Move)
				{
					string display;
					if (InstalledVersionInfo.IsHistoricalVersion(profileDoc.StoredVersion))
					{
						display = StoredOrActualToDisplay(profileDoc.StoredVersion, null);
					}
					else
					{
						display = StoredOrActualToDisplay(StoredToActualVersion(answer.MoveToStoredVersion), null);
					}

					KeyList temp = null;
					if (!needsConfirm.TryGetValue(display, out temp))
					{
						temp = new KeyList();
						needsConfirm.Add(display, temp);
					}
					temp.AddIfNotExists(GetProfileName(profileDoc.ID));
				}
			}

			// Let us only add a new profile, leave existing profile as it is.
			DesiredProfileDoc temp2;
			// Entries from LastDesired whose IDs aren't already present are appended unchanged, so
			// profiles outside the answers keep their earlier choice.
			DesiredProfileDoc existing = null;
			var doc = LastDesired.DesiredProfiles;
			if (doc.GetFirst(out temp2))
			{
				do
				{
					if (!desiredProfilesDoc.DesiredProfiles.Get(temp2.ID, out existing))
					{
						desiredProfilesDoc.DesiredProfiles.Add(temp2);
					}
				} while (doc.GetNext(ref temp2));
			}
			return desiredProfilesDoc;
		}

		public void SaveDesiredProfileChangesAsync(DesiredProfileVersionsDoc doc, [NotNull] ISharedInstanceData tbl, [CanBeNull] Action<bool> onComplete)
		{
			// A document equal to LastDesired reports success through onComplete without writing
			// anything.
			if (LastDesired != null && doc.SameAs(LastDesired, false))
			{
				SysAction.RunAction(onComplete, true);
				return;
			}

			// serialize document and store as bytes
			byte[] docBytes;
			// A missing table, a failed serialization or null bytes reports false and leaves
			// LastDesired unchanged.
			if ((tbl == null) || !XactDoc.Save(doc, out docBytes) ||
					docBytes == null)
			{
				SysAction.RunAction(onComplete, false);
				return;
			}

			// save data async
			LastDesired = doc;
			tbl.AddOrUpdateAsync(null, SharedInstanceDataType.DesiredProfileVersions,
					"Last Reconciled", string.Empty, docBytes, onComplete);
		}
	}
}
