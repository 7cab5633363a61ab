/*
 * Stores calendar activities in one of two places: the SysSettings record for activities with no
 * estimate code, or the ClaimInfo activity list of an estimate document chosen by profile and
 * estimate code. Each public add, delete and update reads the owning record, edits its activity
 * list through a shared private helper, and then writes the record back. The blocking methods and
 * the callback-based Async methods use the same helpers, so both edit lists in the same way.
 * Inside a list an activity is found by its LastUpdated timestamp, which is why adding to an
 * estimate waits until the new timestamp differs from the last entry's.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi
{
	/// <summary>
	/// This class provides functions related to the calendar builder
	/// </summary>
	public class Calendar
	{
		#region Public Methods

		/// <summary>
		/// Add an Activity to the system or to an estimate.  Add if its an estimate add the contact name to the Activity as well
		/// </summary>
		/// <param name="activity">Activity to be added</param>
		public static void AddActivity(ref ActivityDoc activity, IXm8State xm8State)
		{
			// The usage counter is bumped before any lookup, so it counts calls even when the
			// estimate cannot be selected.
			Core.Data.UsageCounts.Current.IncrementUsage(Core.Data.UsageCounts.Xm8Features.Calendar);
			ISysSettings tbl;
			SysSettingsRecord rec;
			// A null or empty EstCode marks a system-wide activity kept in SysSettings; any other
			// value names the estimate, together with ProfileCode.
			if (string.IsNullOrEmpty(activity.EstCode))
			{
				tbl = xm8State.Xm8Tables.SysSettings;
				tbl.Get(out rec);
				AddActivityToSysSettingsRecord(rec, activity);
				tbl.Update(rec);
			}
			else
			{
				IEstimate estTbl = xm8State.Xm8Tables.Estimate;
				string reason;
				var estData = new EstData(xm8State);
				// If the estimate cannot be selected, nothing is added or written, and the reason
				// is not passed back to the caller.
				if (estTbl.SelectDoc(activity.ProfileCode, activity.EstCode, estData, true, out reason))
				{
					// AddActivityInternal sets Insured and may replace LastUpdated, so because
					// activity is passed by ref the caller sees the stamped values afterwards.
					AddActivityInternal(activity, estData);
					estTbl.UpdateDoc(estData.Xm8State, activity.ProfileCode, activity.EstCode, estData);
				}
			}
		}

		/// <summary>
		/// Delete an Activity.
		/// </summary>
		/// <param name="activity">Activity to be deleted</param>
		public static bool DeleteActivity(ActivityDoc activity, IXm8State xm8State, bool lockIt, out string reason)
		{
			reason = string.Empty;

			Core.Data.UsageCounts.Current.IncrementUsage(Core.Data.UsageCounts.Xm8Features.Calendar);
			// EstCode must not be null here, since its Length is read directly rather than through
			// IsNullOrEmpty.
			if (activity.EstCode.Length == 0)
			{
				ISysSettings tbl = xm8State.Xm8Tables.SysSettings;
				SysSettingsRecord rec;
				tbl.Get(out rec);
				RemoveActivityFromSysSettingsRecord(rec, activity);
				tbl.Update(rec);
			}
			else
			{
				string profile = activity.ProfileCode;
				string estimate = activity.EstCode;
				// With lockIt set, a Modify lock is taken first; if it is refused, false is
				// returned with the lock message in reason and nothing is changed.
				if (lockIt)
				{
					if (!Lock(xm8State, profile, estimate, LockTypeEnum.Modify, out reason))
						return false;
				}
				// The finally block releases the lock even when selecting or updating throws, so a
				// failure here does not leave the estimate locked.
				try
				{
					IEstimate estTbl = xm8State.Xm8Tables.Estimate;
					var estData = new EstData(xm8State);
					// A failed select leaves the estimate untouched and leaves its message in
					// reason, while the method still reaches the final return true.
					if (estTbl.SelectDoc(profile, activity.EstCode, estData, true, out reason))
					{
						RemoveActivityFromEstimateDoc(estData, activity);
						estTbl.UpdateDoc(estData.Xm8State, profile, activity.EstCode, estData);
					}
				}
				finally
				{
					if (lockIt)
						Unlock(xm8State, activity.ProfileCode, activity.EstCode);
				}
			}
			// True means the lock step passed or was not needed, not that a matching activity was
			// found and removed.
			return true;
		}

		/// <summary>
		/// Return a list of available Activities.
		/// </summary>
		/// <param name="profile">Profile to look at</param>
		/// <param name="estimate">If null do all estimates, otherwise just the estimate</param>
		public static List<ActivityDoc> GetActivities(string profile, string estimate, IXm8State xm8State)
		{
			var activities = new List<ActivityDoc>();

			//SysSettings activities
			SysSettingsRecord sysRec;
			xm8State.Xm8Tables.SysSettings.Get(out sysRec);
			var sysActs = sysRec.Activities;
			if (sysActs != null)
			{
				foreach (ActivityDoc activity in sysActs)
				{
					// These assignments change the objects held in sysRec.Activities themselves,
					// blanking EstCode and Insured so they read as system activities.
					activity.EstCode = string.Empty;
					activity.Insured = string.Empty;
					activities.Add(activity);
				}
			}

			// The starting profile is saved because the all-estimates loop switches profiles; it
			// is restored after either branch.
			string startProfile = xm8State.ProfileCode;
			string reason;
			// The filtered copy lists estimates across all profiles without changing the filter on
			// the shared Estimate table.
			IEstimate tbl = GetModifiedIEstimate(xm8State);

			// Only null means all estimates; an empty string is treated as an estimate name and
			// goes to the single-estimate branch.
			if (estimate == null)
			{
				var items = tbl.GetFilteredSelectionItems();
				foreach (var item in items)
				{
					// Only Standard and WorkOrder projects are considered; other project types are
					// skipped.
					if (item.ProjectType == ProjectType.Standard || item.ProjectType == ProjectType.WorkOrder)
					{
						// The profile is switched to the item's own profile so the Calendar
						// availability check and the table copy apply to that profile; items whose
						// switch fails or lack Calendar are skipped.
						if (xm8State.ChangeProfile(item.Profile, out reason))
						{
							if (xm8State.IsAvailable(AvailableEnum.Calendar))
							{
								var estData = new EstData(xm8State);
								// tbl is reassigned to a copy taken after the switch; the item
								// list was already fetched, so this does not affect the loop.
								tbl = (IEstimate)xm8State.Xm8Tables.Estimate.ConstructCopy();
								if (tbl.SelectDoc(item.Profile, item.Name, estData, true, out reason))
								{
									// Each of the estimate's activities is tagged with the item's
									// name and profile before being added, so callers can tell
									// which estimate it came from.
									SetUpAndAddActivity(activities, estData, item.Name, item.Profile);
								}
							}
						}
					}
				}
			}
			else
			{
				var estData = new EstData(xm8State);
				// In this branch activities are added as stored, without EstCode or ProfileCode
				// being set from the arguments.
				if (tbl.SelectDoc(profile, estimate, estData, true, out reason))
				{
					AddActivities(activities, estData.ClaimInfo.Activities);
				}
			}
			// The result of restoring the profile is not checked.
			xm8State.ChangeProfile(startProfile, out reason);

			return activities;
		}

		/// <summary>
		/// Update an Activity.
		/// </summary>
		/// <param name="activity">Activity to be updated</param>
		public static void PutActivity(ActivityDoc activity, DateTime updated, IXm8State xm8State)
		{
			Core.Data.UsageCounts.Current.IncrementUsage(Core.Data.UsageCounts.Xm8Features.Calendar);
			// The caller's updated time is the activity's old timestamp, and it is used to find
			// the entry to replace, since activity.LastUpdated may already hold a new value.
			var xupdated = new XWDateTime(updated, SaveFormat.DateTime);
			if (activity.EstCode.Length == 0)
			{
				ISysSettings tbl = xm8State.Xm8Tables.SysSettings;
				SysSettingsRecord rec;
				// Unlike AddActivity, a failed Get skips the update entirely.
				if (tbl.Get(out rec))
				{
					RemoveAndReAddActivitySysSettings(rec, activity, xupdated);
					tbl.Update(rec);
				}
			}
			else
			{
				IEstimate tbl = xm8State.Xm8Tables.Estimate;
				string reason;
				var estData = new EstData(xm8State);
				// This select passes false where the add and delete paths pass true.
				if (tbl.SelectDoc(activity.ProfileCode, activity.EstCode, estData, false, out reason))
				{
					RemoveAndReAddActivityEstData(estData, activity, xupdated);
					tbl.UpdateDoc(estData.Xm8State, activity.ProfileCode, activity.EstCode, estData);
				}
			}
		}

		/// <summary>
		/// Attempt to lock the current Estimate.
		/// </summary>
		/// <param name="profile">Profile of current claim</param>
		/// <param name="name">Estimate name</param>
		/// <param name="lockNeeded">Type of lock being requested</param>
		/// <param name="reason">Reason result is true/false</param>
		/// <returns>True of lock was successful</returns>
		public static bool Lock(IXm8State xm8State, string profile, string name, LockTypeEnum lockNeeded, out string reason)
		{
			reason = string.Empty;
			string[] lockedBy;
			// On refusal, lockedBy lists who holds the estimate, and those names go into the
			// message.
			if (!xm8State.Xm8Tables.Estimate.Lock(profile, name, lockNeeded, null, out lockedBy))
			{
				var sb = new StringBuilder();
				sb.AppendFormat(RS.GLOBAL_PROJ_ALREADY_IN_USE(name, string.Join(", ", lockedBy)));
				// Trailing commas and spaces are trimmed from the whole formatted message, not
				// just from the joined names.
				reason = sb.ToString().TrimEnd(',', ' ');
				return false;
			}
			return true;
		}

		/// <summary>
		/// Unlock the Estimate.
		/// </summary>
		public static bool Unlock(IXm8State xm8State, string profile, string name)
		{
			return xm8State.Xm8Tables.Estimate.Unlock(profile, name);
		}

		#endregion

		#region Async Public Methods

		/// <summary>
		/// Asynchronously adds an Activity to the system or to an estimate.
		/// Add if its an estimate add the contact name to the Activity as well
		/// </summary>
		/// <param name="activity">Activity to be added</param>
		public static void AddActivityAsync([NotNull] ActivityDoc activity, [NotNull] IXm8State xm8State, [NotNull] Action<bool> onComplete)
		{
			Core.Data.UsageCounts.Current.IncrementUsage(Core.Data.UsageCounts.Xm8Features.Calendar);
			if (string.IsNullOrEmpty(activity.EstCode))
			{
				var sysSettings = xm8State.Xm8Tables.SysSettings;
				// The record arrives in the callback; a null record ends the call with
				// onComplete(false) and no write.
				sysSettings.GetAsync(
					(SysSettingsRecord rec) =>
					{
						if (rec != null)
						{
							AddActivityToSysSettingsRecord(rec, activity);
							sysSettings.UpdateAsync(rec, onComplete);
						}
						else
						{
							SysAction.RunAction(onComplete, false);
						}
					});
			}
			else
			{
				var estTbl = xm8State.Xm8Tables.Estimate;
				// The async select takes EstCode before ProfileCode, the reverse of the blocking
				// SelectDoc order.
				estTbl.SelectDocAsync(
					activity.EstCode,
					activity.ProfileCode,
					true,
					(bool success, ProjectDoc projDoc) =>
					{
						if (success)
						{
							AddActivityInternal(activity, projDoc);
							// onComplete is handed to UpdateDocAsync, so it reports the result of
							// the write rather than of the select.
							estTbl.UpdateDocAsync(xm8State, activity.ProfileCode, activity.EstCode, projDoc, onComplete);
						}
						else
						{
							SysAction.RunAction(onComplete, false);
						}
					});
			}
		}

		/// <summary>
		/// Asynchronously deletes an Activity.
		/// </summary>
		/// <param name="activity">Activity to be deleted</param>
		public static void DeleteActivityAsync([NotNull] ActivityDoc activity, [NotNull] IXm8State xm8State, [NotNull] Action<bool> onComplete)
		{
			Core.Data.UsageCounts.Current.IncrementUsage(Core.Data.UsageCounts.Xm8Features.Calendar);
			// As in DeleteActivity, EstCode must be non-null because its Length is read directly.
			if (activity.EstCode.Length == 0)
			{
				var sysSettings = xm8State.Xm8Tables.SysSettings;
				sysSettings.GetAsync(
					(SysSettingsRecord rec) =>
					{
						if (rec != null)
						{
							RemoveActivityFromSysSettingsRecord(rec, activity);
							sysSettings.UpdateAsync(rec, onComplete);
						}
						else
						{
							SysAction.RunAction(onComplete, false);
						}
					});
			}
			else
			{
				var estTbl = xm8State.Xm8Tables.Estimate;
				estTbl.SelectDocAsync(
					activity.EstCode,
					activity.ProfileCode,
					true,
					(bool success, ProjectDoc projDoc) =>
					{
						if (success)
						{
							// The activities are edited through the same helper as the blocking
							// delete, so every entry with a matching timestamp is removed.
							RemoveActivityFromEstimateDoc(projDoc, activity);
							estTbl.UpdateDocAsync(xm8State, activity.ProfileCode, activity.EstCode, projDoc, onComplete);
						}
						else
						{
							SysAction.RunAction(onComplete, false);
						}
					});
			}
		}

		/// <summary>
		/// Asynchronously return a list of available Activities.
		/// </summary>
		/// <param name="estimate">If null do all estimates, otherwise just the estimate</param>
		public static void GetActivitiesAsync([CanBeNull] string estimate, [NotNull] IXm8State xm8State, [NotNull] Action<ObservableCollection<ActivityDoc>> onComplete)
		{
			// An ObservableCollection is filled here so a bound view can see entries as they are
			// added.
			var activities = new ObservableCollection<ActivityDoc>();

			var sysSettings = xm8State.Xm8Tables.SysSettings;
			// If the system settings record comes back null, onComplete is called with an empty list.
			sysSettings.GetAsync(
				(SysSettingsRecord sysRec) =>
				{
					if (sysRec != null)
					{
						//SysSettings activities
						var sysActs = sysRec.Activities;
						if (sysActs != null)
						{
							foreach (ActivityDoc activity in sysActs)
							{
								activity.EstCode = string.Empty;
								activity.Insured = string.Empty;
								activities.Add(activity);
							}
						}

						var tbl = xm8State.Xm8Tables.Estimate;

						if (estimate == null)
						{
							// All estimate activities come from a single table call, with no
							// profile switching, and are added exactly as returned.
							tbl.GetAllActivitiesForEstimatesAsync(
								true,
								(activityDocs) =>
								{
									foreach (ActivityDoc activityDoc in activityDocs)
									{
										activities.Add(activityDoc);
									}

									SysAction.RunAction(onComplete, activities);
								});
						}
						else
						{
							// The single-estimate lookup always uses the current profile, since
							// this overload takes no profile argument.
							tbl.SelectDocAsync(
								estimate,
								xm8State.ProfileCode,
								true,
								(success, doc) =>
								{
									if (success)
									{
										AddActivities(activities, doc.ClaimInfo.Activities);
									}

									// onComplete runs whether or not the select succeeded; on
									// failure it gets only the system activities.
									SysAction.RunAction(onComplete, activities);
								});
						}
					}
					else
					{
						SysAction.RunAction(onComplete, activities);
					}
				});
		}

		/// <summary>
		/// Asynchronously update an Activity.
		/// </summary>
		/// <param name="activity">Activity to be updated</param>
		public static void PutActivityAsync([NotNull] ActivityDoc activity, [NotNull] DateTime updated, [NotNull] IXm8State xm8State, [NotNull] Action<bool> onComplete)
		{
			Core.Data.UsageCounts.Current.IncrementUsage(Core.Data.UsageCounts.Xm8Features.Calendar);
			// The old timestamp is wrapped once, before the callback, and is then captured by it.
			var xupdated = new XWDateTime(updated, SaveFormat.DateTime);
			if (activity.EstCode.Length == 0)
			{
				var sysSettings = xm8State.Xm8Tables.SysSettings;
				sysSettings.GetAsync(
					(SysSettingsRecord rec) =>
					{
						if (rec != null)
						{
							RemoveAndReAddActivitySysSettings(rec, activity, xupdated);
							sysSettings.UpdateAsync(rec, onComplete);
						}
						else
						{
							SysAction.RunAction(onComplete, false);
						}
					});
			}
			else
			{
				var estTbl = xm8State.Xm8Tables.Estimate;
				estTbl.SelectDocAsync(
					activity.EstCode,
					activity.ProfileCode,
					false,
					(success, projDoc) =>
					{
						if (success)
						{
							RemoveAndReAddActivityEstData(projDoc, activity, xupdated);
							estTbl.UpdateDocAsync(xm8State, activity.ProfileCode, activity.EstCode, projDoc, onComplete);
						}
						else
						{
							SysAction.RunAction(onComplete, false);
						}
					});
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Removes the old activity and adds the updated one from the estData
		/// </summary>
		private static void RemoveAndReAddActivityEstData([NotNull] ProjectDoc estData, [NotNull] ActivityDoc activity, [NotNull] XWDateTime xupdated)
		{
			// The modified time is captured before the loop and stored even when no activity
			// matches.
			var dateModified = new XWDateTime(true, SaveFormat.TimeZone);
			foreach (ActivityDoc activityDoc in estData.ClaimInfo.Activities)
			{
				// Only the first match is replaced; breaking right after the edit keeps the
				// foreach from moving on over a changed list. The new activity goes to the end, so
				// with entries at times t1, t2, t3 and xupdated t2 the list becomes t1, t3, then
				// the new one.
				if (activityDoc.LastUpdated.CompareTo(xupdated) == 0)
				{
					estData.ClaimInfo.Activities.Remove(activityDoc);
					estData.ClaimInfo.Activities.Add(activity);
					break;
				}
			}

			estData.ClaimInfo.DateClaimModified = dateModified;
		}

		/// <summary>
		/// Removed the old activity and adds the updated one to the sysRecord
		/// </summary>
		private static void RemoveAndReAddActivitySysSettings([NotNull] SysSettingsRecord rec, [NotNull] ActivityDoc activity, [NotNull] XWDateTime xupdated)
		{
			var activities = rec.Activities;
			foreach (ActivityDoc activityDoc in activities)
			{
				// Same replace-then-break pattern as the estimate version, but no modified date is
				// stored on the system record.
				if (activityDoc.LastUpdated == xupdated)
				{
					activities.Remove(activityDoc);
					activities.Add(activity);
					break;
				}
			}
		}

		private static void AddActivities([NotNull] IList<ActivityDoc> activities, [NotNull]ActivitiesDoc activitiesDoc)
		{
			// The same ActivityDoc objects are added, so later edits to them show up in both
			// lists.
			foreach (ActivityDoc activity in activitiesDoc)
			{
				activities.Add(activity);
			}
		}

		private static void SetUpAndAddActivity([NotNull] IList<ActivityDoc> activities, [NotNull] ProjectDoc estData, [NotNull] string Name, [NotNull] string Profile)
		{
			// EstCode and ProfileCode are overwritten on the document's own activity objects
			// before they are added.
			foreach (ActivityDoc activity in estData.ClaimInfo.Activities)
			{
				activity.EstCode = Name;
				activity.ProfileCode = Profile;
				activities.Add(activity);
			}
		}

		[NotNull]
		private static IEstimate GetModifiedIEstimate([NotNull] IXm8State xm8State)
		{
			// A copy is filtered so the shared Estimate table keeps its own filter; ResetFilter
			// clears earlier settings before the new ones are set.
			var tbl = (IEstimate)xm8State.Xm8Tables.Estimate.ConstructCopy();
			tbl.ResetFilter();
			tbl.Filter = true;
			tbl.FilterDoc = new ProjFilterDoc();
			var filterDoc = tbl.FilterDoc;
			filterDoc.Estimates = true;
			filterDoc.Valuations = false;
			filterDoc.XactInfos = false;
			filterDoc.WorkOrders = false;
			filterDoc.SetUsers(new[] { xm8State.UserCode });
			filterDoc.AllUsers = true;
			filterDoc.UseFilter = true;
			filterDoc.FilterOff = false;
			filterDoc.AllProfiles = true;

			return tbl;
		}

		private static void RemoveActivityFromEstimateDoc([NotNull] ProjectDoc estData, [NotNull] ActivityDoc activity)
		{
			// The loop runs backwards so removals do not shift entries still to be visited, and
			// every match is removed: for timestamps t1, t2, t2 and a target of t2, both t2
			// entries go and t1 remains.
			for (int i = estData.ClaimInfo.Activities.Count - 1; i >= 0; i--)
			{
				var activityDoc = estData.ClaimInfo.Activities[i];
				if (activityDoc.LastUpdated.CompareTo(activity.LastUpdated) == 0)
				{
					estData.ClaimInfo.Activities.Remove(activityDoc);
				}
			}
		}

		private static void AddActivityInternal([NotNull] ActivityDoc activity, [NotNull] ProjectDoc estData)
		{
			// Insured is taken from the estimate's client name, overwriting whatever the caller
			// set.
			activity.Insured = estData.Client.Name;

			// Only the last activity is checked for the same time; an empty list has none to check.
			var lastAct = estData.ClaimInfo.Activities.Count > 0 ? estData.ClaimInfo.Activities[estData.ClaimInfo.Activities.Count - 1] : null;
			if (lastAct != null)
			{
				//Hopefully 100 millisecond sleeps should prevent duplicate times
				while (activity.LastUpdated.CompareTo(lastAct.LastUpdated) == 0)
				{
					// Each pass sleeps 100 ms and takes the current time again until it differs
					// from the last entry; earlier entries are not compared.
					System.Threading.Thread.Sleep(100);
					activity.LastUpdated = new XWDateTime(true, SaveFormat.TimeZone);
				}
			}
			estData.ClaimInfo.Activities.Add(activity);
			// The claim's modified date is stamped after the append, so it is never earlier than
			// the new activity's time.
			estData.ClaimInfo.DateClaimModified = new XWDateTime(true, SaveFormat.TimeZone);
		}

		private static void AddActivityToSysSettingsRecord([NotNull] SysSettingsRecord rec, [NotNull] ActivityDoc activity)
		{
			// The list is created on first use, so a record with no activities can still take one.
			if (rec.Activities == null)
				rec.Activities = new ActivitiesDoc();
			rec.Activities.Add(activity);
		}

		private static void RemoveActivityFromSysSettingsRecord([NotNull] SysSettingsRecord rec, [NotNull] ActivityDoc activity)
		{
			var activities = rec.Activities;
			// rec.Activities must be non-null here, unlike the add path; only the first entry with
			// a matching timestamp is removed.
			foreach (ActivityDoc activityDoc in activities)
			{
				if (activityDoc.LastUpdated == activity.LastUpdated)
				{
					activities.Remove(activityDoc);
					break;
				}
			}
		}
		#endregion
	}
}
