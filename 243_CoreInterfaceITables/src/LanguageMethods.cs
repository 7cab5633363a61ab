/*
 * Builds, on first use, one LanguageRecord per distinct installed profile code for the Jalterel
 * application, and answers whether a code is among them, ignoring case.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys.NoRes;

namespace Core.Interface.ITables
{
	[Serializable]
	public class LanguageMethods
	{
		private List<LanguageRecord> _recs;
		private readonly ICoreState _coreState;

		public LanguageMethods([NotNull] ICoreState coreState)
		{
			_coreState = coreState;
		}
		
		/// <summary>
		/// _recs is assigned before the loop, so the Get call inside it reads the partly built list
		/// instead of starting the build again; this is what drops codes that differ only in case.
		/// The list is built once and is then kept for the life of this object.
		/// </summary>
		private IEnumerable<LanguageRecord> Recs
		{
			get
			{
				if (_recs == null)
				{
					_recs = new List<LanguageRecord>();
					IEnumerable<ProfilesSelectionItem> profilesSelectionItems = _coreState.GetInstalledProfileItemsWithOverrides(ApplicationEnum.Jalterel, true, true, true);
					if (profilesSelectionItems != null)
					{
						foreach (ProfilesSelectionItem item in profilesSelectionItems)
						{
							LanguageRecord rec;
							string code = item.Code;
							if (!Get(code, out rec))
							{
								_recs.Add(new LanguageRecord(code));
							}
						}
					}
				}
				return _recs;
			}
		}

		internal bool RecExists(string code)
		{
			LanguageRecord rec;
			return Get(code, out rec);
		}

		/// <summary>
		/// Linear scan using an ordinal, case-insensitive comparison; the first matching record is
		/// returned.
		/// </summary>
		private bool Get(string code, out LanguageRecord rec)
		{
			foreach (LanguageRecord record in Recs)
			{
				if (string.Compare(record.Code, code, StringComparison.OrdinalIgnoreCase) == 0)
				{
					rec = record;
					return true;
				}
			}
			rec = null;
			return false;
		}

	}
}
