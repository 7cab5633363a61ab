/*
 * Holds the choices for a referral assignment: which coverages and categories to include, plus
 * flags and text for the referral program, the XactNet address, returning the completed estimate
 * and a note. The coverage and category lists are read lazily from the estimate data reached
 * through Edpl, while the user's picks live in two key lists. SetCoverages and SetCategories
 * either replace those picks from saved list rows or just refresh after an All press. Either way
 * they clear the matching marked-list cache and rebuild the summary text for the selection.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.Global.Model.Low;

namespace Ixrerio.MP.Proj.Model
{
	public class ReferralAssignmentModel : IModel
	{
		/// <summary>
		/// Cache behind Coverages; it stays null until the first read, then is filled once and is
		/// never reset by any member of this class.
		/// </summary>
		[CanBeNull]
		List<CoverageData> _coverages;
		/// <summary>
		/// Snapshot behind MarkedCoverages; SetCoverages sets it back to null so the next read
		/// copies the current keys.
		/// </summary>
		[CanBeNull]
		List<string> _markedCoverages;
		/// <summary>
		/// Cache behind Categories, holding code and description pairs built on first read.
		/// </summary>
		[CanBeNull]
		List<string[]> _categories;
		[CanBeNull]
		List<string> _markedCategories;

		[NotNull]
		public EDPL Edpl { get; private set; }
		[NotNull]  public EstData ED     { get { return this.Edpl.ED; } }
		[NotNull]
		public IXm8State State { get { return this.Edpl.ED.Xm8State; } }

		// EquipRoofMeas
		[CanBeNull]  
		public ObservableCollection<InstanceDataSelectionItem> RoofMeasXNAddrs { get; set; }
		// Referral
		public bool                                             ReferralProgramEnabled { get; set; }
		public bool                                             ReferralProgramChecked { get; set; }
		[CanBeNull]  
		public List<ReferralDoc>                                ReferralProgramItems   { get; set; }
		[CanBeNull]  
		public ReferralDoc                                      ReferralProgramSelectedItem   { get; set; }

		// XactNet Address
		public bool                                             XactNetAddressEnabled  { get; set; }
		public bool                                             XactNetAddressChecked  { get; set; }
		[CanBeNull]  
		public string                                           XactNetAddressUnmaskedText   { get; set; }

		// Return completed estimate
		public bool                                             ReturnCompletedEnabled { get; set; }
		public bool                                             ReturnCompletedChecked { get; set; }

		// Coverages - All project coverages or a selected subset
		public bool                                             CovAllChecked          { get; set; }
		public bool                                             CovSelectChecked       { get; set; }
		[CanBeNull]       public string                         CovText                { get; set; }
		[NotNull]         public KeyList                        SelectedCoverages      { get; private set; }
		[NotNull]
		public List<CoverageData> Coverages
		{
			get
			{
				if(_coverages == null)
				{
					_coverages = new List<CoverageData>();

					// The list is built only on the first read, so later changes to the estimate's
					// coverages are not picked up through this property.
					List<CoverageDataRow> coverageDataList = ED.GetCoveragesUsedInEstimate(false, false, false);
					foreach(CoverageDataRow dataRow in coverageDataList)
					{
						_coverages.Add(new CoverageData(dataRow.Name, dataRow.Type));
					}
				}
				return _coverages;
			}
		}

		[NotNull]
		public List<string> MarkedCoverages
		{
			get
			{
				if(_markedCoverages == null)
				{
					_markedCoverages = new List<string>();

					// Copies the keys instead of returning SelectedCoverages itself, so later
					// edits to the key list show here only after the cache has been nulled.
					foreach(string coverage in this.SelectedCoverages)
					{
						_markedCoverages.Add(coverage);
					}
				}
				return _markedCoverages;
			}
		}

		// Categories - All project categories or a selected subset
		public bool               CatAllChecked     { get; set; }
		public bool               CatSelectChecked  { get; set; }
		[CanBeNull]  public string  CatText           { get; set; }
		[NotNull]    public KeyList SelectedCategories { get; private set; }

		[NotNull]
		public List<string[]> Categories
		{
			get
			{
				if(_categories == null)
				{
					_categories = new List<string[]>();

					CategoriesDoc  categoriesDoc = ED.Categories;
					CategoryDoc    categoryDoc;
					// GetFirst returns false for an empty category set, which leaves the list
					// empty; otherwise GetNext advances the same reference until it returns false.
					if(categoriesDoc.GetFirst(out categoryDoc))
					{
						do
						{
							// Each entry is a two-element array with the code at index 0 and the
							// description at index 1.
							_categories.Add(new string[] { categoryDoc.Code, categoryDoc.Desc });
						}while(categoriesDoc.GetNext(ref categoryDoc));
					}

				}
				return _categories;
			}
		}

		[NotNull]
		public List<string> MarkedCategories
		{
			get
			{
				if(_markedCategories == null)
				{
					_markedCategories = new List<string>();

					foreach(string category in this.SelectedCategories)
					{
						_markedCategories.Add(category);
					}
				}
				return _markedCategories;
			}
		}
		
		// Note
		[CanBeNull]  public string Note            { get; set; }
		// Project Note - tells us if was appended in the Manager
		public bool ProjNoteAdded { get; set; }

		// Send Enabled - for referral program only
		public bool SendEnabled { get; set; }

		public ReferralAssignmentModel([NotNull] EDPL edpl)
		{
			// With a null edpl, ED or Xm8State the constructor returns early, leaving every
			// property at its default, including the two key lists and the All flags.
			if(edpl == null || edpl.ED == null || edpl.ED.Xm8State == null) { return; }

			this.Edpl = edpl;

			// Both selections start in All mode with empty key lists, and CovText and CatText stay
			// null until a Set method runs.
			this.CovAllChecked = true;
			this.SelectedCoverages = new KeyList();
			this.CatAllChecked = true;
			this.SelectedCategories = new KeyList();
		}

		/// <summary>Called when users saves categories.</summary>
		public void SetCategories([NotNull] List<SmartListRow> rows)
		{
			// Drops the snapshot first so MarkedCategories recopies the new keys on its next read.
			_markedCategories = null;
			this.SelectedCategories.Clear();

			foreach(SmartListRow row in rows)
			{
				// Only CatSLModelRow rows add their Code; any other row type is skipped, so rows
				// with none of that type leave the selection empty.
				CatSLModelRow catRow = row as CatSLModelRow;
				if(catRow != null)
				{
					this.SelectedCategories.Add(catRow.Code);
				}
			}
			
			SetCatText();
		}

		/// <summary>Called when users selects "Select categories" by pressing the "All" button.</summary>
		public void SetCategories()
		{
			// Leaves SelectedCategories as it is; only the cache and the summary text are
			// refreshed.
			_markedCategories = null;
			SetCatText();
		}

		void SetCatText()
		{
			// Two or more picks show the shared multiple marker, one pick shows its own code, and
			// none gives an empty string; for example codes A and B give MULTString, while A alone
			// gives A.
			if(this.SelectedCategories.Count > 1) { this.CatText = MiscStrings.MULTString; }
			else
			if(this.SelectedCategories.Count == 1) { this.CatText = this.SelectedCategories.GetCommaDelimitedList(); }
			else
			{ this.CatText = ""; }
		}

		/// <summary>Called when users saves coverages.</summary>
		public void SetCoverages([NotNull] List<SmartListRow> rows)
		{
			_markedCoverages = null;
			this.SelectedCoverages.Clear();

			foreach(SmartListRow row in rows)
			{
				// Rows of any type other than CoverageSLRow are ignored, exactly as in the
				// category version.
				CoverageSLRow covRow = row as CoverageSLRow;
				if(covRow != null)
				{
					this.SelectedCoverages.Add(covRow.Coverage);
				}
			}

            SetCovText();
		}

		/// <summary>Called when users selects "Select coverages" by pressing the "All" button.</summary>
		public void SetCoverages()
		{
			// Keeps SelectedCoverages unchanged and only refreshes the cache and CovText.
			_markedCoverages = null;
			SetCovText();
		}

		void SetCovText()
		{
			if(this.SelectedCoverages.Count > 1) { this.CovText = MiscStrings.MULTString; }
			else
			if(this.SelectedCoverages.Count == 1) { 
				// Since we show the descriptions in the SmartList model we need to see what the actual display value should be
				KeyList punchList = new KeyList();
				// Only the single-pick case goes through State.Translator; with several picks the
				// multiple marker is shown and nothing is translated.
				foreach(string covDesc in this.SelectedCoverages)
				{
					punchList.Add(State.Translator.CoverageDescToDisplay(covDesc));
				}
				this.CovText = punchList.GetCommaDelimitedList(); 
			} else { 
				this.CovText = ""; 
			}
		}
	}
}
