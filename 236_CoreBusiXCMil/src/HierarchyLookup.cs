/*
 * Builds and queries per-culture indexes of item hierarchy records, keyed by culture name.
 * Initialize loads a record set into a CultureHierarchyControl once per culture, and later calls
 * for a name that is already loaded are ignored, so newer data for that culture is never applied.
 * The lookup methods return null or an empty list until a culture is loaded, and a separate flag
 * set tracks cultures whose data is still being fetched. Nothing here takes a lock, so callers
 * must serialize access to the dictionaries.
 */
using System.Collections.Generic;
using System.Globalization;
using Core.Sys.NoRes;
using Core.Data;

namespace Core.Busi.XCMil
{
	internal class CultureHierarchyControl
	{
		/// <summary>
		/// Dictionary by HierarchyRec.HierarchyID to popuarlte the hierarchy for an item
		/// </summary>
		public readonly Dictionary<decimal, MILHierarchyRec> ByID = new Dictionary<decimal, MILHierarchyRec>();
		/// <summary>
		/// Each list keeps records in load order, and a key that is present always has at least one
		/// record.
		/// </summary>
		public readonly Dictionary<decimal, List<MILHierarchyRec>> ByParent = new Dictionary<decimal, List<MILHierarchyRec>>();
		public readonly Dictionary<string, List<MILHierarchyRec>> ByCode = new Dictionary<string, List<MILHierarchyRec>>();

		public void AddToParentList(MILHierarchyRec value)
		{
			AddToListDictionary(ByParent, value.ParentID, value);
		}

		public void AddToCodeList(MILHierarchyRec value)
		{
			// Records with a null or empty Cat never reach this index, because Initialize filters
			// them out before calling this.
			AddToListDictionary(ByCode, value.Cat, value);
		}

		private void AddToListDictionary<T>(Dictionary<T, List<MILHierarchyRec>> dict, T key, MILHierarchyRec value)
		{
			List<MILHierarchyRec> itemList;
			if (!dict.TryGetValue(key, out itemList))
			{
				itemList = new List<MILHierarchyRec>();
				dict[key] = itemList;
			}
			itemList.Add(value);
		}
	}

	/// <summary>
	/// Lookup stucture for item hierarchy records per culture
	/// </summary>
	public class MILHierarchyLookup
	{
		private readonly Dictionary<string, CultureHierarchyControl> _cultureHierarchys = new Dictionary<string, CultureHierarchyControl>();

		/// <summary>
		/// Only presence matters: a culture counts as in progress while its name is a key, and
		/// setting false removes the key instead of storing false.
		/// </summary>
		private readonly Dictionary<string, bool> _cultureDownloadInProgress = new Dictionary<string, bool>();

		public bool IsCultureInitialized(CultureInfo culture)
		{
			return _cultureHierarchys.ContainsKey(culture.Name);
		}

		public bool GetDownloadInProgress(CultureInfo culture)
		{
			return _cultureDownloadInProgress.ContainsKey(culture.Name);
		}

		public void SetDownloadInProgress(CultureInfo culture, bool value)
		{
			if (value) _cultureDownloadInProgress[culture.Name] = true;
			else if (_cultureDownloadInProgress.ContainsKey(culture.Name)) _cultureDownloadInProgress.Remove(culture.Name);
		}

		private string _prevCultureName = "";

		public void Initialize([NotNull] MILHierarchyRecs recs, CultureInfo culture)
		{
			if (culture.Name != _prevCultureName)
			{
				_prevCultureName = culture.Name;
			}

			if (!IsCultureInitialized(culture))
			{
				var control = new CultureHierarchyControl();

				foreach (var rec in recs)
				{
					// Duplicate HierarchyIDs overwrite here, so the last one wins while ByParent
					// keeps all of them; for example, two records with ID 5 give one ByID entry
					// and two list entries.
					control.ByID[rec.HierarchyID] = rec;
					control.AddToParentList(rec);

					if (!string.IsNullOrEmpty(rec.Cat))
					{
						control.AddToCodeList(rec);
					}
				}

				_cultureHierarchys.Add(culture.Name, control);
			}
		}

		/// <summary>
		/// Retrieves the immediate parent information for a given item.
		/// </summary>
		[CanBeNull]
		public MILHierarchyRec GetItemHierarchyByID(decimal id, CultureInfo culture)
		{
			MILHierarchyRec rec;

			if (IsCultureInitialized(culture) && _cultureHierarchys[culture.Name].ByID.TryGetValue(id, out rec))
			{
				return rec;
			}
			return null;
		}

		/// <summary>
		/// See GetItemHierarchyByID(decimal id) for detailed information.
		/// </summary>
		[NotNull]
		public List<MILHierarchyRec> GetItemHierarchyByParent(decimal parentID, CultureInfo culture)
		{
			List<MILHierarchyRec> recs;

			if (IsCultureInitialized(culture) && _cultureHierarchys[culture.Name].ByParent.TryGetValue(parentID, out recs))
			{
				// Returns the stored list itself, so changing it changes the index, while a miss
				// returns a fresh empty list.
				return recs;
			}
			return new List<MILHierarchyRec>();
		}
	}
}
