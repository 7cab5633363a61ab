/*
 * Keeps category entries ordered by category code, inserting each new entry before the first entry
 * whose code sorts after it, so entries with equal codes stay in arrival order. Lookups scan the
 * list and return the first entry with a matching code. GetNextCategory walks the list by code,
 * starting from a null or empty code. Subclasses use the protected list directly.
 */
using System;
using Core.Sys;
using Core.Data.Estimation;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.WorkOrderDoc;
using Core.Interface.ITables;

namespace Ixrerio.Busi.WorkOrder
{
	public class CategoryList
	{
		protected System.Collections.Generic.List<WorkOrderCategoryListItem> _categories;

		public CategoryList()
		{
			_categories = new System.Collections.Generic.List<WorkOrderCategoryListItem>();
		}
		public void AddCategory(WorkOrderCategoryListItem catInfo)
		{
			int count = _categories.Count;

			// insert in alpha order on cat code
			for (int i = 0; i < count; i++)
			{
				WorkOrderCategoryListItem catInfo2 = _categories[i];
				// An equal code does not compare lower, so adding "PTN" to [DMO, PTN, XYZ] goes in
				// at index 2, after the existing PTN.
				if (catInfo.Cat.CompareTo(catInfo2.Cat) < 0)
				{
					_categories.Insert(i, catInfo);
					return;
				}
			}
			_categories.Add(catInfo);
		}
		public WorkOrderCategoryListItem GetNextCategory(string prevCat)
		{
			int count = _categories.Count;

			if (string.IsNullOrEmpty(prevCat))
			{
				return count > 0 ? _categories[0] : null;
			}

			int prevIdx = GetCategoryIdx(prevCat);
			// Step past every entry sharing prevCat so the walk always advances.
			while (prevIdx >= 0 && prevIdx + 1 < count && _categories[prevIdx + 1].Cat == prevCat)
			{
				prevIdx++;
			}
			// An unknown prevCat leaves prevIdx at -1, so the walk ends with null instead of
			// restarting at the first entry.
			if (prevIdx + 1 < count && prevIdx >= 0)
			{
				return _categories[prevIdx + 1];
			}
			return null;
		}
		protected int GetCategoryIdx(string cat)
		{
			int count = _categories.Count;
			
			for (int i = 0; i < count; i++)
			{
				WorkOrderCategoryListItem cat2 = _categories[i];
				if (cat2.Cat == cat)
				{
					return i;
				}
			}
			return -1;
		}
		public WorkOrderCategoryListItem GetCategory(string cat)
		{
			int idx = this.GetCategoryIdx(cat);
			return idx < _categories.Count && idx >= 0 ? _categories[idx] : null;
		}
		public int Count
		{
			get { return _categories.Count; }
		}
		public WorkOrderCategoryListItem this[int n]
		{
			get { return _categories[n]; }
		}
		public void Clear()
		{
			_categories.Clear();
		}
    }
}
