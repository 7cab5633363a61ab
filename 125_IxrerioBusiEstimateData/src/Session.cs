/*
 * Gathers usage counts for category/selector codes during a session and folds them into the
 * profile's frequently used data. Session accumulates a count per code. Master loads a MasterDoc
 * from the current profile or merges entries from several, and Apply ages the history by the
 * months elapsed since the last access before adding the session counts. Save and SaveAsync write
 * the document back. ApplySession and ApplySessionAsync wrap this in a Modify lock on the
 * FrequentlyUsed profile data, trying up to five times 100 ms apart. GetTopItemResults ranks items
 * for display through Results, and GeneratePriceListFromResults copies those items into a new
 * price list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.EstimateData
{
	public class Session
	{
		/// <summary>
		/// Keys are codes from Item.BuildCode and values are this session's counts. Master.Apply
		/// reads the keys and values by index.
		/// </summary>
		internal SysSortedList<string, int> _list = new SysSortedList<string, int>();

		public void Add(string cat, string sel)
		{
			string code = Item.BuildCode(cat, sel);
			int index;
			// Repeated Adds of the same pair increment the count, so three Adds give 3. The
			// checked increment throws on overflow.
			if (!_list.TryGetValue(code, out index))
			{
				_list[code] = 1;
			}
			else
			{
				_list[code] = checked((index + 1));
			}
		}

		public void Remove(string cat, string sel)
		{
			string code = Item.BuildCode(cat, sel);
			int index;
			if (!_list.TryGetValue(code, out index))
			{
				// A decremented entry stays in the list even at zero or below, and Apply adds its
				// value as it is.
				_list.Remove(code);
			}
			else
			{
				_list[code] = checked(index - 1);
			}
		}
	}

	internal struct Result
	{
		internal string _code;
		internal int _count;

		public Result(string code, int count)
		{
			_code = code;
			_count = count;
		}
	}

	public class Results
	{
		private List<Result> _list = new List<Result>();

		public int Count
		{
			get { return _list.Count; }
		}

		/// <summary>
		/// Returns false with an empty code and a zero count when n is at or past the end.
		/// </summary>
		public bool GetNthInfo(int n, out string code, out int count)
		{
			if (n >= Count)
			{
				code = "";
				count = 0;
				return false;
			}
			Result result = _list[n];
			code = result._code;
			count = result._count;
			return true;
		}

		internal void Add(Result result)
		{
			_list.Add(result);
		}
	}

	public class Master
	{
		private MasterDoc _masterDoc = new MasterDoc();
		private XWDateTime _dt = new XWDateTime(true);

		/// <summary>
		/// Calls OnComplete with true when the session is empty or after save and unlock. It calls
		/// OnComplete with false when no lock is obtained within five tries. A null xm8Tables
		/// throws synchronously, but only for a non-empty session.
		/// </summary>
		public static void ApplySessionAsync(Session session, IXm8Tables xm8Tables, Action<bool> OnComplete)
		{
			if (session._list.Count == 0)
			{
				OnComplete.RunAction(true);
				return;
			}

			if (xm8Tables == null)
				throw new Exception("Unable to open Frequently used data");

			LockProfileAsync(xm8Tables, locked =>
			{
				if (!locked)
				{
					OnComplete.RunAction(false);
					return;
				}

				// Passing false loads only the current profile's data, without merging other
				// profiles.
				CreateMasterAsync(xm8Tables, false, master =>
				{
					master.Apply(session);
					master.SaveAsync(xm8Tables, () =>
					{
						xm8Tables.ProfileData.UnlockAsync(ProfileDataTypes.FrequentlyUsed, string.Empty, success =>
						{
							// The unlock result is not checked. The session is cleared only on
							// this path, so a failed lock keeps its counts for a later attempt.
							session._list.Clear();
							OnComplete.RunAction(true);
						});
					});
				});
			});
		}

		private static void LockProfileAsync(IXm8Tables xm8Tables, Action<bool> OnComplete)
		{
			LockProfileAsync(xm8Tables, 5, OnComplete);
		}
		/// <summary>
		/// Each failed attempt sleeps 100 ms on the thread running the callback, then recurses with
		/// one try fewer until none remain.
		/// </summary>
		private static void LockProfileAsync(IXm8Tables xm8Tables, int triesRemaining, Action<bool> OnComplete)
		{
			if (triesRemaining <= 0)
			{
				OnComplete.RunAction(false);
				return;
			}

			xm8Tables.ProfileData.LockAsync(ProfileDataTypes.FrequentlyUsed, LockTypeEnum.Modify, null, (success, lockedBy) =>
			{
				if (success)
				{
					OnComplete.RunAction(true);
				}
				else
				{
					System.Threading.Thread.Sleep(100);
					LockProfileAsync(xm8Tables, checked(triesRemaining - 1), OnComplete);
				}
			});
		}

		/// <summary>
		/// The synchronous counterpart. Unlock runs in finally even if Apply or Save throws, and
		/// the session is cleared only when no exception escapes.
		/// </summary>
		public static bool ApplySession(Session session, IXm8Tables xm8Tables)
		{
			if (session._list.Count == 0)
				return true;

			if (xm8Tables == null)
				throw new Exception("Unable to open Frequently used data");

			bool locked = false;
			string[] LockedBy = null;
			for (int i = 0; i < 5; i = checked(i + 1))
			{
				if (xm8Tables.ProfileData.Lock(ProfileDataTypes.FrequentlyUsed, LockTypeEnum.Modify, null, out LockedBy))
				{
					locked = true;
					break;
				}

				System.Threading.Thread.Sleep(100);
			}
			if (!locked)
				return false;

			try
			{
				Master master = new Master(xm8Tables, false);
				master.Apply(session);
				master.Save(xm8Tables);
			}
			finally
			{
				xm8Tables.ProfileData.Unlock(ProfileDataTypes.FrequentlyUsed);
			}

			session._list.Clear();
			return true;
		}


		public Master(IXm8Tables xm8Tables, bool merge)
		{
			Load(xm8Tables, merge);
		}

		/// <summary>
		/// With useEmpty true, _masterDoc stays a new empty document until LoadAsync fills it.
		/// </summary>
		public Master(bool useEmpty, IXm8Tables xm8Tables, bool merge)
		{
			// Supress loading when useEmpty == true. This is to avoid reading from the
			// database during construction, which can be a time-consuming operation.
			if (!useEmpty)
				Load(xm8Tables, merge);
		}

		/// <summary>
		/// _dt is the current time CheckDate compares against and stamps. It defaults to the
		/// construction time.
		/// </summary>
		public void SetAccessDateTime(XWDateTime dt)
		{
			_dt = dt;
		}

		public static void CreateMasterAsync(IXm8Tables xm8Tables, bool merge, Action<Master> OnComplete)
		{
			Master master = new Master(useEmpty: true, xm8Tables: xm8Tables, merge: merge);
			master.LoadAsync(xm8Tables, merge, () =>
			{
				OnComplete(master);
			});
		}

		public void LoadAsync(IXm8Tables xm8Tables, bool merge, Action OnComplete)
		{
			if (xm8Tables == null)
				throw new Exception("Unable to open Frequently used data");

			IProfileData profiles = xm8Tables.ProfileData;

			// With no profile set, loading completes at once and leaves the document empty.
			if (!merge)
			{
				if (!string.IsNullOrEmpty(xm8Tables.Profile))
				{
					profiles.GetAsync(ProfileDataTypes.FrequentlyUsed, (bytes) =>
					{
						_masterDoc.Load(bytes, true);
						OnComplete.RunAction();
					});
				}
				else
				{
					OnComplete.RunAction();
				}
			}
			else
			{
				// The merge path switches profiles while loading and switches back to the original
				// profile afterwards.
				string origProfile = xm8Tables.Profile;

				xm8Tables.Core.GetValidProfilesAsync(validProfiles =>
				{
					var profilesList = validProfiles.ToList();
				
					LoadFromProfilesAsync(xm8Tables, profilesList, () =>
					{
						if (xm8Tables.Profile != origProfile)
							xm8Tables.SetProfile(origProfile);

						OnComplete.RunAction();
					});
				});
			}
		}

		/// <summary>
		/// Makes the first valid profile current and fetches every FrequentlyUsed entry for it. The
		/// first entry becomes the base document. Each later item's total over all slots, taken
		/// with GetCount(Int32.MaxValue), is added to the base item's newest slot. Example: a later
		/// item with "4,,1" adds 5 to the newest slot.
		/// </summary>
		private void LoadFromProfilesAsync([NotNull] IXm8Tables xm8Tables, [NotNull] List<string> validProfiles, [CanBeNull] Action OnComplete)
		{
			IProfileData profiles = xm8Tables.ProfileData;

			// Only the first valid profile is selected; an empty list completes with nothing loaded.
			if (validProfiles.Count == 0)
			{
				OnComplete.RunAction();
				return;
			}
			xm8Tables.SetProfile(validProfiles[0]);

			bool loaded = false;

			profiles.GetAllAsync(ProfileDataTypes.FrequentlyUsed, (profilesBytes) =>
			{
				foreach (var profileBytes in profilesBytes)
				{
					if (!loaded)
					{
						// Don't merge the first
						_masterDoc.Load(profileBytes, true);
						loaded = true;
					}
					else
					{
						MasterDoc masterDoc = new MasterDoc();
						// Entries that fail to load are skipped without affecting the others.
						if (masterDoc.Load(profileBytes, true))
						{
							foreach (MasterItemDoc miDoc in masterDoc.MasterItems)
							{
								MasterItemDoc masterItemDoc;
								if (_masterDoc.MasterItems.GetFromCode(miDoc.Code, out masterItemDoc))
								{
									masterItemDoc.AddCount(miDoc.GetCount(Int32.MaxValue));
								}
								else
								{
									masterItemDoc = new MasterItemDoc { Code = miDoc.Code };
									masterItemDoc.AddCount(miDoc.GetCount(Int32.MaxValue));
									_masterDoc.MasterItems.Add(masterItemDoc);
								}
							}
						}
					}
				}

				OnComplete.RunAction();
			});
		}

		private void Load(IXm8Tables xm8Tables, bool merge)
		{
			if (xm8Tables == null)
				throw new Exception("Unable to open Frequently used data");

			IProfileData profiles = xm8Tables.ProfileData;

			if (!merge)
			{
				if (!string.IsNullOrEmpty(xm8Tables.Profile))
				{
					XactDoc bytes;
					if (profiles.Get(ProfileDataTypes.FrequentlyUsed, out bytes))
					{
						_masterDoc.CloneReferenceFrom(bytes);
					}
				}
			}
			else
			{
				string origProfile = xm8Tables.Profile;

				try
				{
					// Walks every valid profile, making each current in turn. The first profile
					// with data becomes the base, and the items of later ones are summed into it
					// as in LoadFromProfilesAsync.
					bool firstFound = false;
					List<string> validProfiles = new List<string>(xm8Tables.Core.GetValidProfiles());
					foreach (string profile in validProfiles)
					{
						xm8Tables.SetProfile(profile);

						XactDoc bytes;
						if (profiles.Get(ProfileDataTypes.FrequentlyUsed, out bytes))
						{
							if (!firstFound)
							{
								// Don't merge the first
								_masterDoc.CloneReferenceFrom(bytes);
								firstFound = true;
							}
							else
							{
								MasterDoc masterDoc = new MasterDoc();
								masterDoc.CloneReferenceFrom(bytes);
								foreach (MasterItemDoc miDoc in masterDoc.MasterItems)
								{
									MasterItemDoc masterItemDoc;
									if (_masterDoc.MasterItems.GetFromCode(miDoc.Code, out masterItemDoc))
									{
										masterItemDoc.AddCount(miDoc.GetCount(Int32.MaxValue));
									}
									else
									{
										masterItemDoc = new MasterItemDoc();
										masterItemDoc.Code = miDoc.Code;
										masterItemDoc.AddCount(miDoc.GetCount(Int32.MaxValue));
										_masterDoc.MasterItems.Add(masterItemDoc);
									}
								}
							}
						}
					}
				}
				finally
				{
					// Restores the original profile even when loading throws.
					if (xm8Tables.Profile != origProfile)
						xm8Tables.SetProfile(origProfile);
				}
			}
		}
		public void Save(IXm8Tables xm8Tables)
		{
			if (xm8Tables == null)
				throw new Exception("Unable to open Frequently used data");

      IProfileData profiles = xm8Tables.ProfileData;

      // Whether the data exists decides between Update and Add.
      if (profiles.Exists(ProfileDataTypes.FrequentlyUsed))
				profiles.Update(ProfileDataTypes.FrequentlyUsed, _masterDoc);
			else
				profiles.Add(ProfileDataTypes.FrequentlyUsed, _masterDoc);
		}

    public void SaveAsync(IXm8Tables xm8Tables, Action OnComplete)
    {
      if (xm8Tables == null)
        throw new Exception("Unable to open Frequently used data");

      IProfileData profileData = xm8Tables.ProfileData;

      profileData.ExistsAsync(ProfileDataTypes.FrequentlyUsed, string.Empty, exists =>
      {
        byte[] bytes;
        // If serialization fails, OnComplete still runs and nothing is written. The
        // AddOrUpdateAsync success flag is not passed on.
        if (!_masterDoc.Save(out bytes, true))
        {
          OnComplete.RunAction();
          return;
        }

        profileData.AddOrUpdateAsync(exists, ProfileDataTypes.FrequentlyUsed, bytes,
          (success) => OnComplete.RunAction());
      });
    }

    public void Apply(Session session)
		{
			// First look for usage dates that need to be slid
			CheckDate();

			// Add/Increment rest of counts
			MasterItemsDoc miList = _masterDoc.MasterItems;
			SysSortedList<string, int> slList = session._list;
			int slCount = slList.Count;
			for (int idx = 0; idx < slCount; ++idx)
			{
				string code = slList.Keys[idx];
				int count = slList.Values[idx];

				MasterItemDoc miDoc;
				if (miList.GetFromCode(code, out miDoc))	// Found in frequently used, then increment count
				{
					miDoc.AddCount(count);
				}
				else	// Not found, add to frequently used
				{
					miDoc = new MasterItemDoc();
					miDoc.Code = code;
					miDoc.AddCount(count);
					miList.Add(miDoc);
				}
			}
		}


		/// <summary>
		/// Counts months as year*12+month, ignoring days and times. Example: last access in month
		/// 11 of year Y and now in month 2 of year Y+1 gives diff 12+2-11 = 3, so every item slides
		/// by 3. A zero or negative diff slides nothing, but LastAccessed is still overwritten with
		/// _dt.
		/// </summary>
		private void CheckDate()
		{
			// If month has changed, slide counts
			MasterItemsDoc miList = _masterDoc.MasterItems;
			XWDateTime nextDate = _dt;
			XWDateTime lastDate = _masterDoc.LastAccessed;
			// Only check m and y, not d, h, min and sec
			int nextDateMonths = nextDate.Year * 12 + nextDate.Month;
			int lastDateMonths = lastDate.Year * 12 + lastDate.Month;
			int diff = checked(nextDateMonths - lastDateMonths);
			if (diff >= 1)
				miList.SlideAllCounts(diff);

			// Stamp new last accessed date
			_masterDoc.LastAccessed = _dt;
		}

		public Results GetTopItemResults(int number, int pastMonths)
		{
			// Even a read ages the counts and restamps the document in memory.
			CheckDate();

			MasterItemsDoc miList = _masterDoc.MasterItems;
			MasterItemDoc miDoc;
			List<Result> resultsList = new List<Result>();
			if (miList.GetFirst(out miDoc))
			{
				do
				{
					string code = miDoc.Code;
					// Sums the newest pastMonths slots. Items whose sum is zero are left out of
					// the results.
					int count = miDoc.GetCount(pastMonths);
					if (count != 0)
					{
						Result result = new Result(code, count);
						resultsList.Add(result);
					}
				} while (miList.GetNext(ref miDoc));
			}

			// The sort puts higher counts first and breaks ties by ordinal code order. Example:
			// A=5, B=5 and C=9 with number 2 give C, then A. A number of zero or less yields no
			// results.
			CompareResult compare = new CompareResult();
			resultsList.Sort(compare);
			int resultsCount = resultsList.Count;
			int max = Math.Min(number, resultsCount);
			Results results = new Results();

			for (int i = 0; i < max; i = checked(i + 1))
			{
				// Counts below one sort last, so the loop stops at the first of them.
				if (resultsList[i]._count < 1)
					break;

				results.Add(resultsList[i]);
			}
			return results;
		}

		/// <summary>
		/// Builds a new price list that copies the source's info, burden taxes and jurisdictions.
		/// Its protections and password are cleared and it is marked as manually created. Each
		/// result code is split into category and selector and transferred in result order. Items
		/// not found in the source are skipped.
		/// </summary>
		public PriceList GeneratePriceListFromResults(PriceList srcPL, Results results)
		{
			PriceList dstPL = new PriceList(new PLDoc());

			// First modify our new blank price list doc
			PLInfoDoc plInfoDoc = new PLInfoDoc(srcPL.PLDoc.PLInfo);
			dstPL.PLDoc.PLInfo = plInfoDoc;
			plInfoDoc.FendanexPricing = false;
			plInfoDoc.ProtectModify = false;
			plInfoDoc.ProtectDuplicate = false;
			plInfoDoc.ProtectDelete = false;
			plInfoDoc.Password = "";
			plInfoDoc.CreationType = PLInfoDoc.PLCreationType.Manual;
			plInfoDoc.SetOriginalCopy(new PLDoc());

			BurdenTaxesDoc btDoc = new BurdenTaxesDoc(srcPL.PLDoc.BurdenTaxes);
			dstPL.PLDoc.BurdenTaxes = btDoc;

			JurisdictionsDoc jurDoc = new JurisdictionsDoc(srcPL.PLDoc.Jurisdictions);
			dstPL.PLDoc.Jurisdictions = jurDoc;

			// Local utlity constant
			const ItemFlags checkAll = (ItemFlags.PLItem | ItemFlags.PLItem);

			// Now let's do the transfer price item by price item
			int count = results.Count;
			for (int idx = 0; idx < count; ++idx)
			{
				string code;
				int resultsCount;
				results.GetNthInfo(idx, out code, out resultsCount);

				string cat;
				string sel;
				Item.ExtractCodePieces(code, out cat, out sel);

				TransferItemDoc transDoc = TransferItemDoc.Create();
				if (transDoc.GetFromPriceList(srcPL, cat, sel, null, checkAll, LaborEfficienciesType.CarpentryRemodel) != ErrorStatus.Success)
					continue;

				transDoc.PutToPL(dstPL, null, null);
			}

			return dstPL;
		}
	}

	/// <summary>
	/// Orders results by descending count, then ascending ordinal code, so equal counts sort in a
	/// fixed order.
	/// </summary>
	internal class CompareResult : IComparer<Result>
	{
		public int Compare(Result x, Result y)
		{
			int countX = x._count;
			int countY = y._count;
			if (countX > countY)
				return -1;
			else if (countX < countY)
				return 1;
			else
				return string.CompareOrdinal(x._code, y._code);
		}
	}
}
