using System;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Core.Busi;

namespace Ixrerio.Busi.Transfer
{
	public partial class TransferMinimumDoc : XactDoc
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public TransferMinimumDoc()
			: base(TAG_NAME)
		{ 
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="peer">The instance to copy.</param>
		public TransferMinimumDoc([NotNull] TransferMinimumDoc peer)
			: base(peer)
		{
		}
		/// <summary>
		/// ID in the Transfer Project
		/// </summary>
		public Int32 ID
		{
			get
			{
				return this.ReadInt(ATTR_ID);
			}
			internal set
			{
				this.Write(ATTR_ID, value);
			}
		}	
		/// <summary>
		/// Gets or sets the category.
		/// </summary>
		/// <value>The category.</value>
		[NotNull]
		public string Category
		{
			get
			{
				return this.ReadString(ATTR_CAT);
			}
			set
			{
				this.Write(ATTR_CAT, value);
			}
		}
		/// <summary>
		/// Gets or sets the selector.
		/// </summary>
		/// <value>The selector.</value>
		[NotNull]
		public string Selector
		{
			get
			{
				return this.ReadString(ATTR_SEL);
			}
			set
			{
				this.Write(ATTR_SEL, value);
			}
		}
		/// <summary>
		/// Gets the sort code (Category + Selector).
		/// </summary>
		[NotNull]
		public string SortCode
		{
			get
			{
				return (this.Category + this.Selector);
			}
		}
		/// <summary>
		/// Reference to the minimum doc in the project.
		/// </summary>
		public Int32 RefID
		{
			get
			{
				return this.ReadInt(ATTR_REF_ID);
			}
			set
			{
				this.Write(ATTR_REF_ID, value);
			}
		}
		
		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		[NotNull]
		public string Description
		{
			get
			{
				return this.ReadString(ATTR_DESC);
			}
			set
			{
				this.Write(ATTR_DESC, value);
			}
		}

		/// <summary>
		/// Gets or sets the amount.
		/// </summary>
		/// <value>The amount.</value>
		public double Amount
		{
			get
			{
				return this.ReadDouble(ATTR_AMOUNT);
			}
			set
			{
				this.Write(ATTR_AMOUNT, value);
			}
		}

		/// <summary>
		/// Indicates if the item is considered taxable.
		/// </summary>
		public bool Taxable
		{
			get
			{
				return !this.ReadBool(ATTR_NON_TAXABLE);
			}
			set
			{
				this.Write(ATTR_NON_TAXABLE, !value);
			}
		}

		public int TaxJobType
		{
			get
			{
				return this.ReadInt(ATTR_TAX_JOB_TYPE);
			}
			set
			{
				this.Write(ATTR_TAX_JOB_TYPE, value);
			}
		}


		/// <summary>
		/// Gets or sets a value indicating whether the item has an O&P markup.
		/// </summary>
		/// <value><c>true</c> if the item has an O&P markup; otherwise, <c>false</c>.</value>
		public bool OPable
		{
			get
			{
				return !this.ReadBool(ATTR_NON_OPABLE);
			}
			set
			{
				this.Write(ATTR_NON_OPABLE, !value);
			}
		}

		/// <summary>
		/// Gets or sets the known coverage ID.
		/// </summary>
		/// <value>The known coverage ID.</value>
		public int KnownCoverageID
		{
			get
			{
				return this.ReadInt(ATTR_COVERAGE_ID);
			}
			set
			{
				this.Write(ATTR_COVERAGE_ID, value);
			}
		}
		/// <summary>
		/// Gets or sets the name of the coverage.
		/// </summary>
		/// <value>The name of the coverage.</value>
		[NotNull]
		public string CoverageName
		{
			get
			{
				return this.ReadString(ATTR_COVERAGE_NAME);
			}
			set
			{
				this.Write(ATTR_COVERAGE_NAME, value);
			}
		}
		/// <summary>
		/// Gets or sets the type of the coverage.
		/// </summary>
		/// <value>The type of the coverage.</value>
		public CovBaseType CoverageBaseType
		{
			get
			{
				return (CovBaseType)this.ReadInt(ATTR_COVERAGE_TYPE);
			}
			set
			{
				this.Write(ATTR_COVERAGE_TYPE, (int)value);
			}
		}

		/// <summary>
		/// Gets or sets the additional coverage type.
		/// </summary>
		/// <value>The additional coverage type.</value>
		public AdditionalCovType AdditionalCoverageType
		{
			get
			{
				return (AdditionalCovType)this.ReadInt(ATTR_ADDL_COV_TYPE);
			}
			set
			{
				this.Write(ATTR_ADDL_COV_TYPE, (int)value);
			}
		}

		/// <summary>
		/// Gets or sets the known sublimit ID.
		/// </summary>
		/// <value>The known sublimit ID.</value>
		public int KnownSublimitID
		{
			get
			{
				return (this.ReadInt(ATTR_SUBLIMIT_ID));
			}
			set
			{
				this.Write(ATTR_SUBLIMIT_ID, value);
			}
		}
		/// <summary>
		/// Gets or sets the name of the sublimit.
		/// </summary>
		/// <value>The name of the sublimit.</value>
		[NotNull]
		public string SublimitName
		{
			get
			{
				return this.ReadString(ATTR_SUBLIMIT_NAME);
			}
			set
			{
				this.Write(ATTR_SUBLIMIT_NAME, value);
			}
		}

		/// <summary>
		/// Gets or sets the depreciation percent.
		/// </summary>
		/// <value>The depreciation percent.</value>
		public double DepreciationPercent
		{
			get
			{
				return this.ReadDouble(ATTR_DEP);
			}
			set
			{
				this.Write(ATTR_DEP, value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether this instance is eligible for 
		/// receipt of depreciation.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is eligible for receipt of depreciation; 
		/// 	othewise, <c>false</c>.
		/// </value>
		public bool Recoverable
		{
			get
			{
				return this.ReadBool(ATTR_RECOVERABLE);
			}
			set
			{
				this.Write(ATTR_RECOVERABLE, value);
			}
		}

		/// <summary>
		/// Gets or sets the line number.
		/// </summary>
		/// <value>The line number.</value>
		public int LineNumber
		{
			get
			{
				return this.ReadInt(ATTR_LINE_NUMBER);
			}
			set
			{
				this.Write(ATTR_LINE_NUMBER, value);
			}
		}
		/// <summary>
		/// Gets a value indicating whether the amount is locked.
		/// </summary>
		/// <value><c>true</c> if amount is locked; otherwise, <c>false</c>.</value>
		public bool Locked
		{
			get
			{
				return this.AttributeExists(ATTR_LOCKED_AMOUNT);
			}
		}
		/// <summary>
		/// Gets the locked amount if the item is marked as locked; otherwise, 0.0 is returned.
		/// </summary>
		public double LockedAmount
		{
			get
			{
				return this.ReadDouble(ATTR_LOCKED_AMOUNT);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether the description has been modified.
		/// </summary>
		/// <value><c>true</c> if the description has been modified since the last update; otherwise, <c>false</c>.</value>
		public bool DescModified
		{
			get
			{
				return this.ReadBool(ATTR_DESC_MODIFIED);
			}
			set
			{
				this.Write(ATTR_DESC_MODIFIED, value);
			}
		}
		/// <summary>
		/// Gets or sets the id of the last session in which it was updated.
		/// </summary>
		/// <value>The id of the last session in which it was updated.</value>
		public Int32 LastModifiedSessionID
		{
			get
			{
				return this.ReadInt(ATTR_LAST_MOD_SESSION_ID);
			}
			set
			{
				this.Write(ATTR_LAST_MOD_SESSION_ID, value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether the amount has been modified.
		/// </summary>
		/// <value><c>true</c> if the amount has been modified; otherwise, <c>false</c>.</value>
		public bool AmountModified
		{
			get
			{
				return this.ReadBool(ATTR_AMT_MODIFIED);
			}
			set
			{
				this.Write(ATTR_AMT_MODIFIED, value);
			}
		}

		/// <summary>
		/// Get or set the PhaseID
		/// </summary>
		public int PhaseID
		{
			get
			{
				return this.ReadInt(ATTR_PHASE);
			}
			set
			{
				this.WriteEmptyIsSig(ATTR_PHASE, value);	// Zero (0) means PhaseID is unknown.
			}
		}

		/// <summary>
		/// Get or set the Paid When Incurred flag
		/// </summary>
		public bool PWI
		{
			get
			{
				return this.ReadBool(ATTR_PAID_WHEN_INCURRED);
			}
			set
			{
				this.Write(ATTR_PAID_WHEN_INCURRED, value);
			}
		}

		/// <summary>
		/// Get or set a flag indicating if the OP (and Tax) should be effective for this item.
		/// </summary>
		public bool Apply
		{
			get
			{
				return !this.ReadBool(ATTR_DO_NOT_APPLY);
			}
			set
			{
				this.Write(ATTR_DO_NOT_APPLY, !value);
			}
		}

		/// <summary>
		/// Creates a new instance based on a project minimum.
		/// </summary>
		/// <param name="projDoc">The project.</param>
		/// <param name="min">The minimum from which to baser the new item.</param>
		/// <param name="usedOutsideEstimate">If <c>true</c> a special mode is used in which members that
		/// identify the element within the project are no populated.</param>
		/// <returns>The new instance.</returns>
		[NotNull]
		public static TransferMinimumDoc GetFromProject(
			[NotNull] ProjectDoc projDoc,
			[NotNull] MinimumDoc min,
			bool usedOutsideEstimate)
		{
			// Only item content is copied here; the project-identity fields and the lock are set
			// below, because each depends on a condition.
			TransferMinimumDoc ret = new TransferMinimumDoc()
					{
						Category = min.Category,
						Selector = min.Selector,
						Description = min.Description,
						Amount = min.Amount,
						Taxable = min.Taxable,
						TaxJobType = min.TaxJobType,
						OPable = min.OPable,
						PhaseID = min.PhaseID,
						DepreciationPercent = min.DepreciationPercent,
						Recoverable = min.Recoverable,
						DescModified = min.DescModified,
						AmountModified = min.AmountModified,
						PWI = min.PWI,
						Apply = min.Apply,
					};
			// RefID, LineNumber and LastModifiedSessionID identify the line inside the project. In
			// outside-estimate mode they are left unset, and Matches ignores them in either mode.
			if (!usedOutsideEstimate)
			{
				ret.RefID = min.ID;
				ret.LineNumber = min.LineNumber;
				ret.LastModifiedSessionID = min.LastModifiedSessionID;
			}
			// Locked is true whenever the locked-amount attribute exists. Writing it
			// unconditionally would mark every copy as locked.
			if (min.Locked)
			{
				ret.SetLockedAmount(min.LockedAmount);
			}
			// Coverage goes last so that, in outside-estimate mode, only the coverage name and
			// type are recorded and the known IDs stay unset.
			ret.SetCoverageInfo(projDoc, min.CoverageID, min.SublimitID, usedOutsideEstimate);
			return ret;
		}

		/// <summary>
		/// Creates a new instance based on a pricelist item; returns <c>false</c> if not found.
		/// </summary>
		/// <param name="pl">The price list from which to retrieve the item.</param>
		/// <param name="cat">The category of the item sought.</param>
		/// <param name="sel">The selector of the item sought.</param>
		/// <param name="trMin">The new instance.</param>
		/// <returns><c>true</c> if the item was found; otherwise <c>false</c>.</returns>
		public static bool GetFromPricelist(
			[NotNull] PriceList pl,
			[NotNull] string cat,
			[NotNull] string sel,
			[CanBeNull] out TransferMinimumDoc trMin)
		{
			PlMinimumDoc plMin;
			// The key is built from cat and sel. A lookup that succeeds but yields null is treated
			// as not found.
			if (!pl.GetLaborMinGroupByKey(Item.BuildCode(cat, sel), out plMin) || (plMin == null))
			{
				trMin = null;
				return false;
			}
			trMin = TransferMinimumDoc.GetFromPricelist(plMin);
			return true;
		}

		/// <summary>
		/// Creates a new instance based on a pricelist minimum.
		/// </summary>
		/// <param name="plMin">The minimum from which to create the instance.</param>
		/// <returns>The new instance.</returns>
		[NotNull]
		public static TransferMinimumDoc GetFromPricelist([NotNull] PlMinimumDoc plMin)
		{
			// Only the fields a price-list minimum carries are copied. Tax job type, depreciation,
			// recoverability, coverage and lock keep their defaults.
			return new TransferMinimumDoc
					{
						Category = plMin.Category,
						Selector = plMin.Selector,
						Description = plMin.Description,
						Amount = plMin.Amount,
						Taxable = plMin.Taxable,
						OPable = plMin.OPable,
						PhaseID = plMin.PhaseID,
					};
		}

		/// <summary>
		/// Fills the estimate-side fields that a price-list item lacks, using the project defaults,
		/// and then records coverage.
		/// </summary>
		public void SetAsUsedInEstimateInfo([NotNull] ProjectDoc projDoc, int covID, int sublimitID, bool usedOutsideEstimate)
		{
			Recoverable = projDoc.Prm.DefaultRecoverable;
			TaxJobType = projDoc.Prm.DefaultJobTaxType;
			this.SetCoverageInfo(projDoc, covID, sublimitID, usedOutsideEstimate);
		}

		/// <summary>
		/// The known IDs are stored only when the item stays within the estimate. Coverage name,
		/// type and additional type are copied in both modes, so CoverageInfoMatches can still
		/// compare items whose IDs are absent.
		/// </summary>
		public void SetCoverageInfo([NotNull] ProjectDoc projDoc, int covID, int sublimitID, bool usedOutsideEstimate)
		{
			if (!usedOutsideEstimate)
			{
				KnownCoverageID = covID;
				KnownSublimitID = sublimitID;
			}

			CoverageDoc cov;
			// If the coverage ID is not found in the project, every coverage field except the IDs
			// keeps its previous value.
			if (projDoc.Get(covID, out cov))
			{
				CoverageBaseType = cov.Type;
				CoverageName = cov.Name;
				AdditionalCoverageType = cov.AdditionalCoverageType;

				SubLimitDoc sublimit;
				// A sublimit ID of zero or below means none. SublimitName is set only when the
				// sublimit is found and is otherwise left unchanged.
				if ((sublimitID > 0) && cov.SubLimits.GetByID(sublimitID, out sublimit) && (sublimit != null))
				{
					SublimitName = sublimit.Feature;
				}
			}
		}

		/// <summary>
		/// Fills the PL lab.
		/// </summary>
		/// <param name="pl">The pl.</param>
		/// <param name="lab">The lab.</param>
		public void FillPLLab([CanBeNull] PriceList pl, [NotNull] PlMinimumDoc lab)
		{
			// With a price list, the code is assigned through the list so that clashes with
			// existing labor minimum groups are detected. Without one, category and selector are
			// copied as they are.
			if (pl != null)
			{
				try
				{
					pl.SetLaborMinGroupCode(lab, Category, Selector);
				}
				catch (DuplicateException ex)
				{
					// On a clash, the alternative code offered by the exception becomes the
					// category and the selector is left empty. A clash on this second call is not
					// caught.
					pl.SetLaborMinGroupCode(lab, ex.AlternativeCode, "");
				}
			}
			else
			{
				lab.Category = this.Category;
				lab.Selector = this.Selector;
			}	

			lab.Amount = Amount;
			lab.Description = Description;
            lab.OPable = OPable;
            lab.Taxable = Taxable;
            lab.PhaseID = PhaseID;
		}

		/// <summary>
		/// Sets the amount to be locked.
		/// </summary>
		/// <param name="amount">The amount.</param>
		public void SetLockedAmount(double amount)
		{
            // Presence of this attribute is what makes Locked true. It is written with
            // WriteEmptyIsSig, the same call PhaseID uses where zero is significant.
            this.WriteEmptyIsSig(ATTR_LOCKED_AMOUNT, amount);
        }

		/// <summary>
		/// Indicates if two minimums contain the same information.
		/// </summary>
		/// <param name="min1">One minimum</param>
		/// <param name="min2">The other minimum</param>
		/// <returns>true if the two minimums contain the same information; otherwise false.</returns>
		/// <remarks>Two null minimums are considered to match.</remarks>
		public static bool Matches(
			[CanBeNull] TransferMinimumDoc min1, 
			[CanBeNull] TransferMinimumDoc min2)
		{
			// Both null counts as a match, and exactly one null does not.
			if (min1 == null || min2 == null)
                return (min1 == null && min2 == null);

            /*
			LastModifiedSessionID,
			RefID,
			LineNumber
			The above fields are excluded intentially from the comparison.
			*/
			return (
					 (min1.Category == min2.Category) &&
					 (min1.Selector == min2.Selector) &&
					 (min1.Description == min2.Description) &&
					 (SysMath.CompareDoubles(min1.Amount, min2.Amount) == 0) &&
					 (min1.Taxable == min2.Taxable) &&
					 (min1.TaxJobType == min2.TaxJobType) &&
					 (min1.OPable == min2.OPable) &&
					 (SysMath.CompareDoubles(min1.DepreciationPercent, min2.DepreciationPercent) == 0) &&
					 (min1.Recoverable == min2.Recoverable) &&
					 (min1.Locked == min2.Locked) &&
					 (min1.CoverageInfoMatches(min2)) &&
					 (SysMath.CompareDoubles(min1.LockedAmount, min2.LockedAmount) == 0)
				  );
		}


		/// <summary>
		/// Indicates if the coverage information for two minimums matches
		/// </summary>
		/// <param name="peer">The other doc.</param>
		/// <returns>true if the coverage information for the two minimums match; otherwise false.</returns>
		private bool CoverageInfoMatches([NotNull] TransferMinimumDoc peer)
		{
			int peerCovID, covID;
			covID = KnownCoverageID;
			peerCovID = peer.KnownCoverageID;
			// If either one doesn't have info, then we have to do it the long way
			if ((covID > 0) && (peerCovID > 0))
			{
				return (covID == peerCovID);
			}
			// Sublimit information takes no part in this comparison.
			return (CoverageBaseType == peer.CoverageBaseType) &&
                   (CoverageName == peer.CoverageName) &&
                   (AdditionalCoverageType == peer.AdditionalCoverageType);
		}

		/// <summary>
		/// The container class uses this same "MINIMUM" tag for its own node.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MINIMUM");
		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
		private static readonly XMLTag ATTR_REF_ID = XMLTagStrings.GetTag("refID");
		private static readonly XMLTag ATTR_CAT = XMLTagStrings.GetTag("cat");
		private static readonly XMLTag ATTR_SEL = XMLTagStrings.GetTag("sel");
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");
		private static readonly XMLTag ATTR_DEP = XMLTagStrings.GetTag("dep");
		private static readonly XMLTag ATTR_RECOVERABLE = XMLTagStrings.GetTag("recoverable");
		private static readonly XMLTag ATTR_COVERAGE_ID = XMLTagStrings.GetTag("covID");
		private static readonly XMLTag ATTR_COVERAGE_NAME = XMLTagStrings.GetTag("covName");
		private static readonly XMLTag ATTR_COVERAGE_TYPE = XMLTagStrings.GetTag("covType");
		private static readonly XMLTag ATTR_SUBLIMIT_ID = XMLTagStrings.GetTag("sublimitID");
		private static readonly XMLTag ATTR_SUBLIMIT_NAME = XMLTagStrings.GetTag("sublimitName");
		private static readonly XMLTag ATTR_ADDL_COV_TYPE = XMLTagStrings.GetTag("addlCovType");
		private static readonly XMLTag ATTR_NON_TAXABLE = XMLTagStrings.GetTag("taxable");
		private static readonly XMLTag ATTR_TAX_JOB_TYPE = XMLTagStrings.GetTag("taxJobType");
		private static readonly XMLTag ATTR_NON_OPABLE = XMLTagStrings.GetTag("opable");
		private static readonly XMLTag ATTR_LINE_NUMBER = XMLTagStrings.GetTag("lineNum");
		private static readonly XMLTag ATTR_LAST_MOD_SESSION_ID = XMLTagStrings.GetTag("lastModifiedSessionID");
		private static readonly XMLTag ATTR_LOCKED_AMOUNT = XMLTagStrings.GetTag("lockedAmount");
		private static readonly XMLTag ATTR_DESC_MODIFIED = XMLTagStrings.GetTag("descModified");
		private static readonly XMLTag ATTR_AMT_MODIFIED = XMLTagStrings.GetTag("amtModified");
		private static readonly XMLTag ATTR_PHASE = XMLTagStrings.GetTag("phase");
		private static readonly XMLTag ATTR_PAID_WHEN_INCURRED = XMLTagStrings.GetTag("pwi");
		private static readonly XMLTag ATTR_DO_NOT_APPLY = XMLTagStrings.GetTag("doNotApply");
	}
}
