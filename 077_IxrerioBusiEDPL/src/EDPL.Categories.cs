/*
 * Builds and caches category lists for an estimate, one list per label filter. When a price list
 * is loaded, the project categories are merged with its categories; otherwise the project
 * categories are used alone. Public getters check their caches (_validCategories, _usedCats,
 * _plCats, _validContentsCategories, _milDisplayCats) and regenerate an entry on a miss.
 * Display-code lists, code-only lists, contents-only lists and lists merged with MIL categories
 * are all derived from the valid-categories list. Completion is passed through callbacks, and
 * ResetValidCategoriesCache clears the valid cache together with the caches derived from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.PL;
using Ixrerio.Data;

namespace Ixrerio.Busi.EDPL
{
	public partial class EDPL : CSEDPLExchange
	{
		/// <summary>
		/// For each MIL group with entries, builds a list that starts with every contents category
		/// in cats and then adds the group's entries. Empty groups add no list, but cnt counts
		/// every group, so with 3 groups and one of them empty, OnComplete receives 2 lists and a
		/// count of 3.
		/// </summary>
		private static void GetXactContentsCatList(MILCatsByGroup milCats, CategoryList cats,
			List<List<XactContentsCatDesc>> xcCatListList, Action<List<List<XactContentsCatDesc>>, int> OnComplete)
		{
			int cnt = milCats.Count;
			foreach (CatCodeAndDescs arrCat in milCats.Values)
			{
				List<XactContentsCatDesc> xcCatList = new List<XactContentsCatDesc>();
				if (arrCat.Count > 0)
				{
					// The contents list is rebuilt for every group, so each inner list is a
					// separate object that later additions do not share.
					xcCatList = (from cat in cats where cat.IsContents
											 select new { cat, code = cat.Code }
						into a select new { a, desc = a.cat.Desc } into a 
						select new XactContentsCatDesc(a.a.code, a.desc)).ToList();

					// An entry is treated as a duplicate only when both Code and Desc match, so
					// the same code with a different description is still added.
					foreach (XactContentsCatDesc item in
						(from data in arrCat select new { data, code = data.Code } into a select new { a, desc = a.data.Desc } into a
						where !(from para in xcCatList
										where para.Code == a.a.data.Code && para.Desc == a.desc
										select para).Any()
						select new XactContentsCatDesc(a.a.data.Code, a.desc)))
					{
						xcCatList.Add(item);
					}
					xcCatListList.Add(xcCatList);
				}
			}
			OnComplete(xcCatListList, cnt);
		}
		
		public CategoryList GetValidCategoriesList(LabelFilters filter)
		{
			// The generator registers the list under the filter before filling it, so the indexer
			// below finds the key once this call returns.
			if (_validCategories == null || !_validCategories.ContainsKey(filter))
			{
				GenerateValidCategoriesCacheAsync(filter, null);
			}
			return _validCategories[filter];
		}

		public void GetValidCategoriesListAsync(LabelFilters filter, Action<CategoryList> onComplete)
		{
			if (_validCategories == null || !_validCategories.ContainsKey(filter))
			{
				// The callback reads the cache only after generation has filled the entry.
				GenerateValidCategoriesCacheAsync(filter, () => SysAction.RunAction(onComplete, _validCategories[filter]));
			}
			else
			{
				SysAction.RunAction(onComplete, _validCategories[filter]);
			}
		}

		/// <summary>
		/// Derived from the AllAdmin list and cached on its own; ResetValidCategoriesCache does not
		/// clear it, only ResetValidContentsCategoriesCache does.
		/// </summary>
		public CategoryList GetValidContentsCategoriesList()
		{
			if (_validContentsCategories == null)
			{
				_validContentsCategories = new CategoryList();
				CategoryList validCats = GetValidCategoriesList(LabelFilters.AllAdmin);
				foreach (var validCat in validCats)
				{
					if(validCat.IsContents) _validContentsCategories.Add(validCat);
				}
			}
			return _validContentsCategories;
		}
		
		public void ResetValidContentsCategoriesCache()
		{
			_validContentsCategories = null;
		}

		public void GetValidContentsCategoriesListAsync(Action<CategoryList> onComplete)
		{
			SysAction.RunAction(onComplete, GetValidContentsCategoriesList());
		}

		public void CacheAllCategoryListsAsync(Action onComplete)
		{
			// Filters are generated one at a time, and each generation's completion callback
			// dequeues the next filter; onComplete fires after the queue is empty.
			Queue<LabelFilters> filters = new Queue<LabelFilters>();
			filters.Enqueue(LabelFilters.None);
			filters.Enqueue(LabelFilters.AllAdmin);
			filters.Enqueue(LabelFilters.Loss);
			filters.Enqueue(LabelFilters.AllDev);
			filters.Enqueue(LabelFilters.AllEst);
			filters.Enqueue(LabelFilters.OtherDev);
			// The lambda is declared as null first so that it can pass itself as the completion
			// callback.
			Action generateList = null;
			generateList = () =>
			{
				if (filters.Count > 0)
				{
					GenerateValidCategoriesCacheAsync(filters.Dequeue(), generateList);
				}
				else
				{
					onComplete();
				}
			};
			generateList(); // initiate the process.
		}

		public void ResetValidCategoriesCache()
		{
            //reset categories and all associated caches 
			_validCategories = null;
			// These caches are all built from _validCategories, so they are dropped with it to
			// avoid serving stale data.
			_milDisplayCats = null;
			_usedCats = null;
			_plCats = null;
            _cmpItems = null;
		}

		/// <summary>
		/// Lazily creates the cache and its per-filter entry and returns the same list object that
		/// the cache holds.
		/// </summary>
		private CategoryList GetCreateCatCacheList(LabelFilters filter)
		{
			if (_validCategories == null)
			{
				_validCategories = new CategoryCache();
			}
			if (!_validCategories.ContainsKey(filter))
			{
				CategoryList catCache = new CategoryList();
				_validCategories.Add(filter, catCache);
			}
			return _validCategories[filter];
		}

		public void GenerateValidCategoriesCacheAsync(LabelFilters filter, Action OnComplete)
		{
			CategoryList list = GetCreateCatCacheList(filter);
			// The cached list is cleared in place, so any reference handed out earlier is emptied
			// and then refilled, not replaced.
			list.Clear();
			CategoriesDoc projCats = ED.Categories;
			if (PL == null)
			{
				list.AddRange(GetCategoriesCacheEstOnly(filter));
				AppendUserCat(list);
				if (OnComplete != null) OnComplete();
			}
			else
			{
				CategoryDoc projCat;
				List<string> compItemsCats = null;
				Ixrerio.Data.PLDoc.CategoriesDoc plCats = PL.PLDoc.Categories;
				Ixrerio.Data.PLDoc.CategoryDoc plCat;
				// Every filter except AllAdmin limits the result to categories used by component
				// items. OtherDev instead yields only the price list's FEE category and returns
				// early.
				if (filter != LabelFilters.AllAdmin)
				{
					if (filter == LabelFilters.OtherDev)
					{
						if (plCats.Get("FEE", out plCat))
						{
							CategoryInfo catInfo = new CategoryInfo
							{
								Code = plCat.Code,
								Desc = plCat.Desc,
								DisplayCode = Translator.CatCodeToDisplay(plCat.Code),
								DisplayDesc = Translator.CatDescToDisplay(plCat.Code, plCat.Desc),
                                IsContents = plCat.IsContents
							};
							list.Add(catInfo);
						}
						if (OnComplete != null) OnComplete();
						return;
					}
					compItemsCats = new List<string>();
					// Collects the distinct category codes of the component items; if there are
					// none, the check further down applies no restriction.
					var compItemData1 = GetComponentItemData(filter, null);
                    foreach (var cmptItm in compItemData1)
                    {
                        if (!compItemsCats.Contains(cmptItm.Cat))
                        {
                            compItemsCats.Add(cmptItm.Cat);
                        }
                    }
				}
				// Each step takes the smaller code under ordinal comparison, which gives a
				// single-pass merge when both sources iterate in ordinal order. Example: project
				// A, C and price list B, C yield A from the project, B from the price list, and C
				// once.
				bool projGood = projCats.GetFirst(out projCat);
				bool plGood = plCats.GetFirst(out plCat);
				while (projGood || plGood)
				{
					string code;
					string desc;
					bool contents;
					if ((projGood) && (plGood))
					{
								// When the codes match, the description comes from the project and
								// the contents flag comes from the price list, and both cursors
								// advance.
								if (projCat.Code == plCat.Code)
								{
									code = projCat.Code;
									desc = projCat.Desc;
									contents = plCat.IsContents;
									projGood = projCats.GetNext(ref projCat);
									plGood = plCats.GetNext(ref plCat);
								}
								else
								{
									var code2 = string.CompareOrdinal(projCat.Code, plCat.Code);
									if (code2 < 0)
									{
                    // A project-only code equal to the untranslated user marker is skipped without
                    // producing an entry.
                    if (string.CompareOrdinal(projCat.Code, Core.Data.Res.RS.USR_NOT_TRANSLATED) == 0)
                    {
											projGood = projCats.GetNext(ref projCat);
											continue;
                    }
										code = projCat.Code;
										desc = projCat.Desc;
										contents = projCat.IsContents;
										projGood = projCats.GetNext(ref projCat);
									}
									else
									{
										code = plCat.Code;
										desc = plCat.Desc;
										contents = plCat.IsContents;
										plGood = plCats.GetNext(ref plCat);
									}
								}
					}
					else if (projGood)
					{
						code = projCat.Code;
						desc = projCat.Desc;
						contents = projCat.IsContents;
						projGood = projCats.GetNext(ref projCat);
					}
					else
					{
						code = plCat.Code;
						desc = plCat.Desc;
						contents = plCat.IsContents;
						plGood = plCats.GetNext(ref plCat);
					}
					// Codes are upper-cased before the filter check, so the Contains test compares
					// the upper-case code with component item categories exactly as they were
					// stored.
					code = code.ToUpper();
					desc = desc.ToUpper();
                    if (compItemsCats == null || compItemsCats.Count == 0 || compItemsCats.Contains(code))
                    {
                        CategoryInfo catInfo = new CategoryInfo
                        {
                            Code = code,
                            Desc = desc,
                            DisplayCode = Translator.CatCodeToDisplay(code),
                            DisplayDesc = Translator.CatDescToDisplay(code, desc),
                            IsContents = contents
                        };
                        list.Add(catInfo);
                    }
				}
				// The user category is added after the merge whether or not a component filter was
				// applied.
				AppendUserCat(list);
				SysAction.RunAction(OnComplete);
				
			}
		}
		
		/// <summary>
		/// Adds the user category unless a category with its code is already present. Its contents
		/// flag follows whether the ESTIMATE_LABEL_UprSupp feature is available.
		/// </summary>
		private void AppendUserCat(CategoryList validCats)
		{
			var usrCatInfo = PriceList.CreateUsrCategoryInfo(Translator);
		    usrCatInfo.IsContents = _estData.Xm8State.IsAvailable(AvailableEnum.ESTIMATE_LABEL_UprSupp);
		    if (!validCats.Exists(usrCatInfo.Code))
            {
                validCats.Add(usrCatInfo);
		    }
		}

		public void GetAvailableDisplayCatsAsync(LabelFilters filter, Action<List<string>> OnComplete)
		{
			if (_usedCats == null)
			{
				_usedCats = new SysSortedList<LabelFilters, List<string>>();
			}
			// The list is also rebuilt when it was cached under another culture. _cultureOfUsedCat
			// is recorded only when the list contains the USR display code.
			if (!_usedCats.ContainsKey(filter) || ((!string.IsNullOrEmpty(_cultureOfUsedCat)) && (Cultures.Current != _cultureOfUsedCat)))
			{
				BuildAvailableDisplayCatsCacheAsync(filter, () => OnComplete(_usedCats[filter]));
			}
			else
			{
				OnComplete(_usedCats[filter]);
			}
		}

		public void GetAvailablePLCatsAsync(LabelFilters filter, Action<List<string>> OnComplete)
		{
			if (_plCats == null)
			{
				_plCats = new SysSortedList<LabelFilters, List<string>>();
			}
			if (!_plCats.ContainsKey(filter))
			{
				BuildAvailablePLCatsCacheAsync(filter, () => OnComplete(_plCats[filter]));
			}
			else
			{
				OnComplete(_plCats[filter]);
			}
		}

		/// <summary>
		/// MIL display codes are taken from all groups, translated and sorted. A code that appears
		/// in several groups stays repeated, and the array is cached until
		/// ResetValidCategoriesCache clears it.
		/// </summary>
		private string[] GetMILDisplayCats()
		{
			if (_milDisplayCats != null) return _milDisplayCats;
			MILCatsByGroup milCats = MILCatCache.GetCategories(ED.Xm8State);
      List<string> milCatList = 
	    (from list in milCats.Values from data in list select data.Code into code 
	    select ED.Translator.CatCodeToDisplay(code)).ToList(); 
      milCatList.Sort();
      _milDisplayCats = milCatList.ToArray();
      return _milDisplayCats;
		}

		/// <summary>
		/// Starts from a copy of the valid list and appends every MIL category whose code that list
		/// lacks, marking each appended entry as contents.
		/// </summary>
		public void GetPLCatsMergedWithMILCatsAsync(LabelFilters filter, Action<CategoryList> OnComplete)
		{
			GetValidCategoriesListAsync(filter, (plCatList) =>
			{
				CategoryList catList = new CategoryList(plCatList);
				MILCatsByGroup milCats = MILCatCache.GetCategories(ED.Xm8State);
				//locate mil cats not represented in PL and add their cat info to catList
				catList.AddRange(
										from list in milCats.Values from data in list select new { list, data } into a select new { a, code = a.data.Code } 
					into a select new { a, desc = a.a.data.Desc} into a 
					where !plCatList.Exists(a.a.code) select new CategoryInfo
				{
				    Code = a.a.code,
				    Desc = a.desc,
				    DisplayCode = Translator.CatCodeToDisplay(a.a.code),
				    DisplayDesc = Translator.CatDescToDisplay(a.a.code, a.desc),
				    IsContents = true
				});
				OnComplete(catList);
			});
		}
		
		/// <summary>
		/// Merges the valid display codes with the MIL display codes, skipping any already present,
		/// and sorts the result before caching it for the filter.
		/// </summary>
		private void BuildAvailableDisplayCatsCacheAsync(LabelFilters filter, Action OnComplete)
		{
			GetValidCategoriesListAsync(filter, (cache) =>
			{
				List<string> list = new List<string>();
				int cnt = cache.Count;
				for (int i = 0; i < cnt; i++)
				{
					list.Add(cache[i].DisplayCode);
				}
				string[] arr = GetMILDisplayCats();
				int milIndex = 0;
				int milCount = arr.Length;
				while (milIndex < milCount)
				{
					if (!list.Contains(arr[milIndex]))
					{
						list.Add(arr[milIndex]);
					}
					// The checked block throws on overflow instead of wrapping the index.
					checked { ++milIndex; }
				}
				list.Sort();
				_usedCats[filter] = list;
				if (list.Contains(RS.USR))
				{
					_cultureOfUsedCat = Cultures.Current;
				}
				OnComplete();
			});
		}

		/// <summary>
		/// Caches only the codes of the valid categories for the filter, in the order the valid
		/// list holds them.
		/// </summary>
		private void BuildAvailablePLCatsCacheAsync(LabelFilters filter, Action OnComplete)
		{
			GetValidCategoriesListAsync(filter, (list) =>
			{
			    List<string> catList = (from catInfo in list select catInfo.Code).ToList();
				_plCats[filter] = catList;
				OnComplete();
			});
		}

		/// <summary>
		/// Uses project categories alone. OtherDev yields just the FEE entry, and IsContents is
		/// never set here.
		/// </summary>
		public CategoryList GetCategoriesCacheEstOnly(LabelFilters filter)
		{
			CategoryList list = new CategoryList();
			CategoriesDoc projCats = ED.Categories;
			if (filter == LabelFilters.OtherDev)
			{
				CategoryDoc projCat;
				if (projCats.Get("FEE", out projCat))
				{
					CategoryInfo catInfo = new CategoryInfo
					{
						Code = projCat.Code,
						Desc = projCat.Desc,
						DisplayCode = Translator.CatCodeToDisplay(projCat.Code),
						DisplayDesc = Translator.CatDescToDisplay(projCat.Code, projCat.Desc)
					};
					list.Add(catInfo);
				}
			}
			else
			{
				CategoryDoc projCat;
				if (projCats.GetFirst(out projCat))
				{
					do
					{
						CategoryInfo catInfo = new CategoryInfo
						{
							Code = projCat.Code,
							Desc = projCat.Desc,
							DisplayCode = Translator.CatCodeToDisplay(projCat.Code),
							DisplayDesc = Translator.CatDescToDisplay(projCat.Code, projCat.Desc)
						};
						list.Add(catInfo);
					}
					while (projCats.GetNext(ref projCat));
				}
			}
			return list;
		}

		/// <summary>
		/// Returns a code and description pair for every project category, using the AllAdmin path
		/// of GetCategoriesCacheEstOnly.
		/// </summary>
		public List<string[]> GetAvailableCatsWithDesc()
		{
			List<string[]> cats = new List<string[]>();
			CategoryList list = GetCategoriesCacheEstOnly(LabelFilters.AllAdmin);
			int cnt = list.Count;
			for (int i = 0; i < cnt; i++)
			{
				cats.Add(new[] { list[i].Code, list[i].Desc });
			}
			return cats;
		}

		public bool GetFirstCatCode(CategoryList catList, out string catCode, out int coverageID)
		{
		    // coverageID is set from the first coverage even when catList is empty; catCode is set
		    // to the empty string and false is returned in that case.
		    coverageID = ED.Adm.CoverageLossInfo.Coverages.GetFirstID(null, false);
			if (catList.Count > 0)
			{
				catCode = catList[0].Code;
				return true;
			}
			catCode = string.Empty;
			return false;
		}
	}
}
