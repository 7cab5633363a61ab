/*
 * Holds the labor minimums for one estimate: those already in the estimate's embedded price list
 * and those in the loaded price list that could be added. RefreshModel rebuilds both lists from
 * the documents and records each used code, so a code already in the estimate is left out of the
 * picker and cannot be added twice. Add, remove, base-amount and apply changes first update the
 * embedded MinimumDoc collection, then ask EstData to recalculate, and copy the adjusted amount
 * back into the matching item. SearchText filters what the public list properties return, while
 * the private lists keep every item.
 */
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using System;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Shared.Project
{ 
	public class LaborMinimumModel
	{
		/// <summary>
		/// Items for the minimums in the estimate, in document order; NextItemIndex is their count,
		/// and row indexes in RemoveLaborMinimum refer to this list, not the searched view.
		/// </summary>
		private readonly List<LaborMinimumItem> _estimateMinimums = new List<LaborMinimumItem>();
		private List<LaborMinimumItem> _priceListMinimums = new List<LaborMinimumItem>();
		/// <summary>
		/// Code of each estimate minimum, kept in step with _estimateMinimums by RefreshModel,
		/// AddLaborMinimum and RemoveLaborMinimum.
		/// </summary>
		private readonly List<string> _usedMinimumCodes = new List<string>();
		private EDPL _edpl;
		private readonly EstData _estData;
		private PLDoc _plDoc;
		private string _searchText;

		/// <summary>
		/// With refreshNow false both lists stay empty until RefreshModel is called.
		/// </summary>
		public LaborMinimumModel(EDPL edpl, bool refreshNow = true)
		{
			this._edpl = edpl;
			if (_edpl != null)
			{
				_estData = edpl.ED;
			}

			// Starts empty, so the list properties return the unfiltered lists.
			this._searchText = "";

			if (refreshNow)
			{
				RefreshModel();
			}
		}

		public bool PageVisited
		{
			get => _estData.EstimateDoc.Prm.LaborMinimumsPageVisited;
			set => _estData.EstimateDoc.Prm.LaborMinimumsPageVisited = value;
		}

		public List<LaborMinimumItem> EstimateMinimums
		{
			get
			{
				if (!string.IsNullOrEmpty(this.SearchText))
				{
					return this.SearchEstimateMinimums;
				}
				return this._estimateMinimums;
			}
		}

		public List<LaborMinimumItem> PriceListMinimums
		{
			get
			{
				if (!string.IsNullOrEmpty(this.SearchText))
				{
					return this.SearchPriceListMinimums;
				}
				return this._priceListMinimums;
			}
		}

		public List<LaborMinimumItem> UnusedPriceListMinimums
		{
			get
			{
				// Keeps price list minimums whose code is not yet used and whose translated
				// description contains SearchText, ignoring case; with an empty SearchText,
				// IndexOf returns 0, so every unused item passes.
				return this._priceListMinimums.FindAll(item => (!this._usedMinimumCodes.Contains(item.Code)) && (item.TranslatedDescription.IndexOf(this.SearchText, 0, StringComparison.CurrentCultureIgnoreCase) != -1));
			}
		}

		public string SearchText
		{
			get => this._searchText;
		    // Null is stored as an empty string, so the IndexOf calls in the filters never receive
		    // null.
		    set => this._searchText = value ?? "";
		}

		public int NextItemIndex
		{
			get => this._estimateMinimums.Count;
		}

		public bool PriceListLoaded
		{
			// Both must hold: the estimate reports a price list, and the EDPL reports it as
			// loaded.
			get => _estData.PriceListAvailable && this._edpl.PriceListLoaded;
		}

		public bool NoMinimumsInPriceList
		{
			get
			{
				return this.PriceListLoaded && this._priceListMinimums.Count == 0;
			}
		}

		private List<LaborMinimumItem> SearchEstimateMinimums
		{
			get
			{
				// Estimate search matches category, selector or translated description; the price
				// list search below matches only the untranslated Description.
				return this._estimateMinimums.FindAll(
						   item => (item.TranslatedCategory.IndexOf(this.SearchText, 0, StringComparison.CurrentCultureIgnoreCase) != -1) ||
							   (item.TranslatedSelector.IndexOf(this.SearchText, 0, StringComparison.CurrentCultureIgnoreCase) != -1) ||
							   (item.TranslatedDescription.IndexOf(this.SearchText, 0, StringComparison.CurrentCultureIgnoreCase) != -1)
					   );
			}
		}

		private List<LaborMinimumItem> SearchPriceListMinimums
		{
			get
			{
				return this._priceListMinimums.FindAll(
						   item => (item.Description.IndexOf(this.SearchText, 0, StringComparison.CurrentCultureIgnoreCase) != -1)
					   );
			}
		}

		public void RefreshModel()
		{
			this._estimateMinimums.Clear();
			this._priceListMinimums.Clear();
			this._usedMinimumCodes.Clear();

			MinimumDoc minimumDoc;
			// GetFirst and GetNext walk the embedded minimums, and the do-while runs only if
			// GetFirst found one, so an empty collection leaves the lists empty; AdjustedValue is
			// read from EstData by ID, not from the doc.
			if (_estData.EstimateDoc.EmbeddedPL.Minimums.GetFirst(out minimumDoc))
			{
				do
				{
					LaborMinimumItem laborMinimum = new LaborMinimumItem(minimumDoc, this._estData.Translator, _estData.EstimateDoc.EmbeddedPL.NonEnglishBased);
					laborMinimum.AdjustedValue = _estData.GetLaborMinAdjustedAmount(laborMinimum.ID);
					this._estimateMinimums.Add(laborMinimum);
					this._usedMinimumCodes.Add(laborMinimum.Code);
				} while (_estData.EstimateDoc.EmbeddedPL.Minimums.GetNext(ref minimumDoc));
			}

			RegenerateAvailableMinimums();
		}

		private void RegenerateAvailableMinimums()
		{
			this._priceListMinimums.Clear();

			if (!_estData.PriceListAvailable)
			{
				return;
			}

			// _plDoc is reassigned only when the price list is loaded; otherwise a PLDoc kept from
			// an earlier refresh is still read below.
			if (_edpl.PriceListLoaded)
			{
				_plDoc = (PLDoc)_edpl.PL.PLDoc;
			}

			if ( _plDoc != null)
			{
				PlMinimumDoc plMinDoc = null;
				if ( _plDoc.Minimums.GetFirst(out plMinDoc))
				{
					do 
					{
						// An entry whose ID is already collected is skipped, so with duplicate IDs
						// the first one seen is kept; each check is a linear search.
						LaborMinimumItem minimum = this._priceListMinimums.FirstOrDefault(x => x.ID == plMinDoc.ID);
						if (minimum == null)
						{
							this._priceListMinimums.Add(new LaborMinimumItem(plMinDoc, _estData.Translator, _estData.EstimateDoc.EmbeddedPL.NonEnglishBased));
						}
					}
					while (_plDoc.Minimums.GetNext(ref plMinDoc));
				}
				
			}
		}

		/// <summary>
		/// Does nothing when the ID is not among the estimate minimums. Otherwise it updates the
		/// item, then the first MinimumDoc with that ID, marks the estimate changed, recalculates
		/// and copies the adjusted amount back.
		/// </summary>
		public void ModifyBaseAmount(int id, double newBaseAmount)
		{
			LaborMinimumItem laborMinimum;
			if (!this.EstimateMinimumExists(id, out laborMinimum))
			{
				return;
			}
			laborMinimum.BaseAmount = newBaseAmount;

			MinimumDoc minimumDoc = null;
			if (_estData.EstimateDoc.EmbeddedPL.Minimums.GetFirst(out minimumDoc))
			{
				do
				{
					if (minimumDoc.ID.Equals(id))
					{
						minimumDoc.Amount = newBaseAmount;
						_estData.Changed = true;
						_estData.RecalculateLaborMinimumAdjustedAmount(id);
						laborMinimum.AdjustedValue = _estData.GetLaborMinAdjustedAmount(id);
						return;
					}

				} while (_estData.EstimateDoc.EmbeddedPL.Minimums.GetNext(ref minimumDoc));
			}

		}
		public void ModifyApply(int id, bool apply)
		{
			LaborMinimumItem laborMinimum;
			if (!this.EstimateMinimumExists(id, out laborMinimum))
			{
				return;
			}
			// An unchanged value returns early, so ApplyModified stays as it was and no
			// recalculation runs.
			if (apply == laborMinimum.Apply)
			{
				return;
			}

			laborMinimum.Apply = apply;
			MinimumDoc minimumDoc = null;
			if (_estData.EstimateDoc.EmbeddedPL.Minimums.GetFirst(out minimumDoc))
			{
				do
				{
					if (minimumDoc.ID.Equals(id))
					{
						minimumDoc.Apply = apply;
						// Marks the flag as set by the user and flags the estimate as changed.
						minimumDoc.ApplyModified = true;
						_estData.RecalculateLaborMinimumAdjustedAmount(id);
						laborMinimum.AdjustedValue = _estData.GetLaborMinAdjustedAmount(id);
						_estData.Changed = true;
						return;
					}

				} while (_estData.EstimateDoc.EmbeddedPL.Minimums.GetNext(ref minimumDoc));
			}
		}

		/// <summary>
		/// Linear search by ID over the unfiltered estimate list; item is null when the result is
		/// false.
		/// </summary>
		public bool EstimateMinimumExists(int id,out LaborMinimumItem item)
		{
			for (int i = 0; i < this._estimateMinimums.Count; i++)
			{
				if (this._estimateMinimums[i].ID.Equals(id))
				{
					item = this._estimateMinimums[i];
					return true;
				}
			}
			item = null;
			return false;
		}

		public bool PriceListMinimumExists(int id, out LaborMinimumItem item)
		{
			for (int i = 0; i < this._priceListMinimums.Count; i++)
			{
				if (this._priceListMinimums[i].ID.Equals(id))
				{
					item = this._priceListMinimums[i];
					return true;
				}
			}
			item = null;
			return false;
		}

		public LaborMinimumItem GetPriceListMinimum(int id)
		{
			for (int i = 0; i < this._priceListMinimums.Count; i++)
			{
				if (this._priceListMinimums[i].ID.Equals(id))
				{
					return this._priceListMinimums[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Exact, case-sensitive match on TranslatedDescription, the strings GetPickerList returns;
		/// the first match wins.
		/// </summary>
		public LaborMinimumItem GetPriceListMinimum(string displayDesc)
		{
			foreach (LaborMinimumItem current in this._priceListMinimums)
			{
				if (current.TranslatedDescription == displayDesc)
				{
					return current;
				}
			}
			return null;
		}

		public string[] GetPickerList()
		{
			// Translated descriptions of unused, search-matching price list minimums, sorted
			// ignoring case under the current culture.
			return UnusedPriceListMinimums
				.Select(item => item.TranslatedDescription)
				.OrderBy(item => item, StringComparer.CurrentCultureIgnoreCase)
				.ToArray<string>();
		}

		public LaborMinimumItem AddLaborMinimum(LaborMinimumItem priceListMinimumItem)
		{
			// Returns null when the code is already in the estimate, so each code can be added
			// only once.
			if (this._usedMinimumCodes.Contains(priceListMinimumItem.Code))
			{
				return null;
			}
			MinimumDoc minimumDoc = new MinimumDoc();

			minimumDoc.Amount = priceListMinimumItem.BaseAmount;
			minimumDoc.Category = priceListMinimumItem.Category;
			minimumDoc.Description = priceListMinimumItem.Description;
			minimumDoc.LineNumber = ++_estData.EstimateDoc.Info.LastLineNumber;
			minimumDoc.Selector = priceListMinimumItem.Selector;
			minimumDoc.OPable = priceListMinimumItem.OPable;
			minimumDoc.Taxable = priceListMinimumItem.Taxable;
			minimumDoc.PhaseID = priceListMinimumItem.PhaseID;
			minimumDoc.ID = _estData.EstimateDoc.EmbeddedPL.Minimums.GetNextAvailableID();
			minimumDoc.Apply = true;

			// The doc joins the collection, then EstData registers the minimum with its amount and
			// Apply true, then recalculates, all before the new item reads its adjusted amount.
			this._estData.EstimateDoc.EmbeddedPL.Minimums.Add(minimumDoc);
			this._estData.AddLaborMinimum(minimumDoc.ID, minimumDoc.Amount, minimumDoc.Apply);
			this._estData.RecalculateLaborMinimumAdjustedAmount(minimumDoc.ID);

			this._usedMinimumCodes.Add(priceListMinimumItem.Code);
			LaborMinimumItem newEstimateMin = new LaborMinimumItem(minimumDoc, _estData.Translator, _estData.EstimateDoc.EmbeddedPL.NonEnglishBased);
			newEstimateMin.AdjustedValue = _estData.GetLaborMinAdjustedAmount(newEstimateMin.ID);
			this._estimateMinimums.Add(newEstimateMin);
			return newEstimateMin;
		}


		public void RemoveLaborMinimum(int rowIndex)
		{
			// Indexes at or past the end do nothing, and the index points into the unfiltered
			// estimate list.
			if (rowIndex >= this._estimateMinimums.Count)
			{
				return;
			}

			LaborMinimumItem laborMinimum = this._estimateMinimums[rowIndex];
			if (laborMinimum != null)
			{
				RemoveLaborMinimum(laborMinimum);
			}
		}

		public void RemoveLaborMinimum(LaborMinimumItem item)
		{
			int minId = item.ID; ;

			MinimumDoc currentMinimumDoc;
			bool foundDoc = false;
			if (_estData.EstimateDoc.EmbeddedPL.Minimums.GetFirst(out currentMinimumDoc))
			{
				do
				{
					// On a match, EstData first clears the items that use this minimum, then the
					// doc leaves the collection and EstData drops the minimum; foundDoc ends the
					// loop.
					foundDoc = currentMinimumDoc.ID.Equals(minId);
					if (foundDoc)
					{
						_estData.CleanUpItemsUsingALaborMinForRemove(minId);
						_estData.EstimateDoc.EmbeddedPL.Minimums.Remove(currentMinimumDoc);
						_estData.RemoveLaborMinimum(minId);
					}

				} while (_estData.EstimateDoc.EmbeddedPL.Minimums.GetNext(ref currentMinimumDoc) && (!foundDoc));
			}

			// The cached item and its code are removed only when a matching doc was found, so an
			// item with no doc stays in both lists.
			if (foundDoc)
			{
				this._estimateMinimums.Remove(item);
				this._usedMinimumCodes.Remove(item.Code);
			}

			return;
		}
	}
}
