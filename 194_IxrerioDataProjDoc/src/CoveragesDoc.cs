using System;
using System.Collections.Generic;

using Core.Sys;

//----------------------------------------------------------------

namespace Ixrerio.Data.ProjDoc
{
//----------------------------------------------------------------

	/// <summary>
	/// This holds a bunch of coverages...
	/// </summary>
	[SchemaElement(AsContainerInSchemaFor="Ixrerio.Data.ProjDoc.CoverageDoc")]
	[ClassCertified(NoMonetaryCalculations=false)]
	public partial class CoveragesDoc : XactDoc
	{

//----------------------------------------------------------------

		/// <summary>
		/// Called to initialize a <c>CoveragesDoc</c> object...
		/// </summary>
		public CoveragesDoc() : base(TAG_NAME) {}

//----------------------------------------------------------------

		/// <summary>
		/// Called to initialize a <c>CoveragesDoc</c> object...
		/// </summary>
		/// <param name="peer">
		/// The <c>CoveragesDoc</c> to clone.
		/// </param>
		public CoveragesDoc([NotNull] CoveragesDoc peer) : base(peer) {}

//----------------------------------------------------------------

		/// <summary>
		/// Called to initialize a <c>CoveragesDoc</c> object...
		/// </summary>
		/// <param name="parent">
		/// The parent (typically a <c>ProjDoc</c>).
		/// </param>
		public CoveragesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) {}

//----------------------------------------------------------------

		/// <summary>
		/// Adds the specified <c>CoverageDoc</c> to this collection of
		/// <c>CoverageDocs</c>.  It is assigned a unique ID for this
		/// <c>CoveragesDoc</c>.
		/// </summary>
		/// <param name="appendBeforeDoc">
		/// The <c>CoverageDoc</c> this <c>CoverageDoc</c> will be
		/// appended before (may be NULL).
		/// </param>
		/// <param name="covDoc">
		/// The <c>CoverageDoc</c> to add.
		/// </param>
		/// <returns>
		/// The ID which is now assigned to the <c>CoverageDoc</c>.
		/// </returns>
		public int AddCoverage(CoverageDoc appendBeforeDoc, [NotNull] CoverageDoc covDoc)
		{
			CoverageDoc t;
			// If the only coverage is a Group coverage, it is removed before the new one goes in.
			// Adding a coverage therefore replaces a lone Group entry instead of sitting beside
			// it, and the next ID is computed after that removal.
			if ((Count == 1) && (GetFirst(false, out t)))
			{
				if(t.Type == CovBaseType.Group)
				{
					this.Remove(t);
				}
			}

			// The ID is taken after the Group removal, so a removed Group coverage's ID can be
			// handed out again when it was the highest.
			int id = this.NextAvailableID;
			this.AddCoverage(appendBeforeDoc, covDoc, id);
			return id;
		}
		
//----------------------------------------------------------------

		/// <summary>
		/// Adds the specified <c>CoverageDoc</c> to this collection of
		/// <c>CoverageDocs</c> using the specified ID.
		/// </summary>
		/// <param name="appendBeforeDoc">
		/// The <c>CoverageDoc</c> this <c>CoverageDoc</c> will be
		/// appended before (may be NULL).
		/// </param>
		/// <param name="covDoc">
		/// The <c>CoverageDoc</c> to add.
		/// </param>
		/// <param name="id">
		/// The ID to use for the <c>CoverageDoc</c>.
		/// </param>
		/// <exception cref="System.Exception">
		/// If the specified ID is already in use.
		/// </exception>
		public void AddCoverage(CoverageDoc appendBeforeDoc,
								[NotNull] CoverageDoc covDoc,
								int id)
		{
			// The ID is written to covDoc before the duplicate check, so covDoc carries the
			// requested ID even when the check throws.
			covDoc.ID = id;
			// The check scans every coverage, additional ones included, so an ID can never repeat
			// across main and additional coverages.
			if (this.IdIsInUse(id))
			{
				throw new Exception("ID specified for new coverage is already in use.");
			}
				
			// Add to end of coverages if appendBeforeDoc is NULL.
			if (appendBeforeDoc == null)
			{
				this.AppendChild(covDoc);
			}
			else	// Add before the specified doc...
			{
				this.AddChildBefore(appendBeforeDoc, covDoc);
			}
		}
		
//----------------------------------------------------------------

		/// <summary>
		/// Removes the coverage.
		/// </summary>
		/// <param name="coverageName">
		/// Coverage name.
		/// </param>
		public void Remove(string coverageName)
		{
			CoverageDoc temp;
			// An unknown name is ignored rather than reported. Only the first coverage with that
			// name is removed.
			if (this.Get(coverageName, out temp))
			{
				this.Remove(temp);
			}
		}			

//----------------------------------------------------------------

		/// <summary>
		/// Removes specified coverage from this collection of
		/// <c>Coverages</c>.
		/// </summary>
		/// <param name="doc">
		/// The <c>CoverageDoc</c> to remove.
		/// </param>
		public void Remove(CoverageDoc doc)
		{
			this.RemoveChild(doc);
		}

//----------------------------------------------------------------

		/// <summary>
		/// Removes the coverage.
		/// </summary>
		/// <param name="covID">
		/// The ID of the coverage to remove.
		/// </param>
		public void Remove(int covID)
		{
			CoverageDoc temp;
			// An unknown ID is ignored rather than reported.
			if (this.GetByID(covID, out temp))
			{
				this.Remove(temp);
			}
		}			

//----------------------------------------------------------------

		public int NextAvailableID
		{
			[SchemaMethod(ExcludeFromSchema=true)]
			get
			{
				// The result is one past the highest ID in use, additional coverages included. An
				// empty collection gives 1, and gaps are never reused: IDs 1, 2 and 5 give 6.
				int ret = 0;
				CoverageDoc temp;
				if (this.GetFirst(true, out temp))
				{
					do
					{
						if (temp.ID > ret)
						{
							ret = temp.ID;
						}
					}
					while (this.GetNext(true, ref temp));
				}
				else
				{
					// nothing to do...
				}
				
				return ret + 1;
			}
		}
		
//----------------------------------------------------------------

		/// <summary>
		/// Returns true if the specified ID is already used for a coverage.
		/// </summary>
		/// <param name="id">
		/// The ID to check.
		/// </param>
		/// <returns>
		/// Whether or not the specified ID is used.
		/// </returns>
		public bool IdIsInUse(int id)
		{
			// Additional coverages are scanned too, since they share one ID space with main
			// coverages.
			bool ret = false;
			CoverageDoc temp;
			if (this.GetFirst(true, out temp))
			{
				do
				{
					if (temp.ID == id)
					{
						ret = true;
						break;
					}
				}
				while (this.GetNext(true, ref temp));
			}
			else
			{
				// nothing to do...
			}
			
			return ret;
		}
		
//----------------------------------------------------------------

		/// <summary>
		/// Gets the <c>CoverageDoc</c> that matches the specified ID.
		/// </summary>
		/// <param name="covID">
		/// The ID of the coverage to match.
		/// </param>
		/// <param name="doc">
		/// The returned <c>CoverageDoc</c>.
		/// </param>
		/// <returns>
		/// Whether or not an ID was found.
		/// </returns>
		public bool GetByID(int covID, out CoverageDoc doc)
		{
			// Additional coverages are included, so an additional coverage's ID is found as well.
			// On a miss doc ends up null.
			if (this.GetFirst(true, out doc))
			{
				do
				{
					if (doc.ID == covID)
					{
						return true;
					}
				}
				while(this.GetNext(true, ref doc));
			}
			else
			{
				// nothing to do...
			}
			
			return false;
		}

//----------------------------------------------------------------

		public bool Get(string covName, CovBaseType covBaseType, out CoverageDoc doc)
		{
			// Additional coverages are included. Both the name and the base type must match, and
			// the first match wins.
			if (this.GetFirst(true, out doc))
			{
				do
				{
					if ((doc.Name == covName) && (doc.Type == covBaseType))
					{
						return true;
					}
				}
				while (this.GetNext(true, ref doc));
			}
			else
			{
				// nothing to do...
			}
			
			return false;
		}
		
// ---------------------------------------------------------------------------

		/// <summary>
		/// Retrieves the coverage with the specified name.
		/// </summary>
		/// <param name="covName">
		/// The name of the coverage.
		/// </param>
		/// <param name="doc">
		/// The returned <c>CoverageDoc</c>.
		/// </param>
		/// <returns>
		/// Whether or not a coverage was found.
		/// </returns>
		public bool Get(string covName, out CoverageDoc doc)
		{
			// Only the name is compared, with an exact case-sensitive match, and the first
			// coverage in document order wins.
			if (this.GetFirst(true, out doc))
			{
				do
				{
					if (doc.Name == covName)
					{
						return true;
					}
				}
				while (this.GetNext(true, ref doc));
			}
			else
			{
				// nothing to do...
			}
			
			return false;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the first item in the collection.
		/// </summary>
		/// <param name="includeAddlCovs">
		/// Whether or not to include additional coverages.
		/// </param>
		/// <param name="doc">
		/// The <c>CoverageDoc</c> representing
		/// the first item in the collection.
		/// </param>
		/// <returns>
		/// Whether or not there is a first item in the collection.
		/// </returns>
		/// <seealso cref="DocumentDoc.GetFirst(DocType, bool, out
		/// DocumentDoc)"/>
		/// <seealso cref="GetNext(bool, ref CoverageDoc)"/>
		public bool GetFirst(bool includeAddlCovs, out CoverageDoc doc)
		{
			// A fresh wrapper is filled by GetFirstChild, so the returned object is not shared
			// with earlier calls.
			CoverageDoc firstCovDoc = new CoverageDoc();
			if (this.GetFirstChild(firstCovDoc))
			{
				doc = firstCovDoc;
				
				// Skip additional coverages if desired...
				if (includeAddlCovs || !firstCovDoc.IsAdditionalCoverage)
				{
					return true;
				}
				else
				{
					return GetNext(false, ref doc);
				}
			}
			else			
			{
				doc = null;
				return false;
			}
		}
					
//----------------------------------------------------------------

		public bool GetFirst(CovBaseType? covBaseType, bool includeAddlCovs, out CoverageDoc covDoc)
		{
			// A null covBaseType matches every coverage.
			if (this.GetFirst(includeAddlCovs, out covDoc))
			{
				do
				{
					if (covBaseType != null && covDoc.Type != covBaseType)
					{
						// In a do-while, continue jumps to the while condition, so the scan moves
						// on to the next coverage rather than looping on the same one.
						continue;
					}

					return true;
				}
				while (this.GetNext(includeAddlCovs, ref covDoc));
			}
			else
			{
				// Nothing to do...
			}

			// covDoc is cleared so a caller never gets back a coverage that failed the type test.
			covDoc = null;
			return false;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Returns the ID of the first coverage with the specified base
		/// type.
		/// </summary>
		/// <param name="covBaseType">
		/// The base type to match (if null, anything matches).
		/// </param>
		/// <param name="includeAddlCovs">
		/// Whether or not additional coverages are to be counted.
		/// </param>
		/// <returns>
		/// The ID of the first coverage which matches.
		/// </returns>
		public int GetFirstID(CovBaseType? covBaseType,
							  bool includeAddlCovs)
		{
			CoverageDoc covDoc;
			if (this.GetFirst(covBaseType, includeAddlCovs, out covDoc))
			{
				return covDoc.ID;
			}
			else
			{
				// Zero means no match; elsewhere in this class an ID of 0 also marks an empty
				// shared-limit or shared-deductible reference.
				return 0;
			}
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the first additional coverage for the specified coverage.
		/// </summary>
		/// <param name="covID">
		/// The coverage's ID.
		/// </param>
		/// <param name="covDoc">
		/// The additional coverage.
		/// </param>
		/// <returns>
		/// Whether an additional coverage was found.
		/// </returns>
		public bool GetFirstAdditionalCoverage(int covID, out CoverageDoc covDoc)
		{
			// The search walks the whole collection from the start. Additional coverages are
			// matched by AssociatedCoverageID, not by position next to their main coverage.
			if (this.GetFirst(true, out covDoc))
			{
				// Check the first coverage doc...
				if (covDoc.IsAdditionalCoverage &&
				    (covDoc.AssociatedCoverageID == covID))
				{
					return true;
				}
				else
				{
					// non-found yet, check the rest of them...
					return GetNextAdditionalCoverage(covID, ref covDoc);
				}
			}
			else
			{
				return false;
			}
		}

//----------------------------------------------------------------
		
		/// <summary>
		/// Gets the next additional coverage associated with the specified
		/// main coverage.
		/// </summary>
		/// <param name="covID">
		/// The ID of the associated coverage.
		/// </param>
		/// <param name="covDoc">
		/// The first additional coverage.
		/// </param>
		/// <returns>
		/// Whether or not an additional coverage was found.
		/// </returns>
		public bool GetNextAdditionalCoverage(int covID,
											ref CoverageDoc covDoc)
		{
			// The scan starts after the coverage passed in, so repeated calls walk the matches in
			// document order. covDoc is null when the end is reached.
			while(this.GetNext(true, ref covDoc))
			{
				if (covDoc.IsAdditionalCoverage &&
				    (covDoc.AssociatedCoverageID == covID))
			    {
			    	return true;
			    }
			}
			
			return false;
		}
		
//----------------------------------------------------------------
		
		/// <summary>
		/// Gets the last additional coverage for the specified coverage.
		/// </summary>
		/// <param name="covID">
		/// The coverage's ID.
		/// </param>
		/// <param name="covDoc">
		/// The additional coverage.
		/// </param>
		/// <returns>
		/// Whether an additional coverage was found.
		/// </returns>
		public bool GetLastAdditionalCoverage(int covID, out CoverageDoc covDoc)
		{
			// GetLast does not filter out additional coverages, so the last child can itself be
			// the match.
			if (this.GetLast(out covDoc))
			{
				// Check the last coverage doc...
				if (covDoc.IsAdditionalCoverage &&
				    (covDoc.AssociatedCoverageID == covID))
				{
					return true;
				}
				else
				{
					// non-found yet, check the rest of them...
					return GetPrevAdditionalCoverage(covID, ref covDoc);
				}
			}
			else
			{
				return false;
			}
		}

//----------------------------------------------------------------
		
		/// <summary>
		/// Gets the previous additional coverage associated with the
		/// specified main coverage.
		/// </summary>
		/// <param name="covID">
		/// The ID of the associated coverage.
		/// </param>
		/// <param name="covDoc">
		/// The prev additional coverage.
		/// </param>
		/// <returns>
		/// Whether or not an additional coverage was found.
		/// </returns>
		public bool GetPrevAdditionalCoverage(int covID,
											ref CoverageDoc covDoc)
		{
			// The scan walks backward with no filter, and covDoc is null once the start is passed.
			while(this.GetPrev(ref covDoc))
			{
				if (covDoc.IsAdditionalCoverage &&
				    (covDoc.AssociatedCoverageID == covID))
			    {
			    	return true;
			    }
			}
			
			return false;
		}

//----------------------------------------------------------------
		
		public CovBaseType GetCoverageTypeFromID(int covID)
		{
			CoverageDoc doc;
			if (this.GetByID(covID, out doc))
			{
				return doc.Type;				
			}
			else
			{
				// An unknown ID is reported as Structural rather than as a failure, so callers
				// cannot tell a miss from a real structural coverage.
				return CovBaseType.Structural;
			}
		}
		
// ---------------------------------------------------------------------------

		/// <summary>
		/// Gets the next <c>CoverageDoc</c> in this collection after the one
		/// specified.
		/// </summary>
		/// <param name="doc">
		/// The first CoverageDoc.
		/// </param>
		/// <param name="includeAddlCovs">
		/// Whether or not to include additional coverages in the search for
		/// coverages.
		/// </param>
		/// <param name="nextDoc">
		/// The second <c>CoverageDoc</c>.
		/// </param>
		/// <returns>
		/// Whether or not a next coverage was found.
		/// </returns>
		/// <see cref="GetNext(bool, ref CoverageDoc)"/>
		public bool GetNext([NotNull] CoverageDoc doc,
							bool includeAddlCovs,
							out CoverageDoc nextDoc)
		{
			// Loop until we 1) reach the end or 2) hit a coverage we can use...
			for(CoverageDoc tempDoc = new CoverageDoc();
				this.GetNextChild(doc, tempDoc);
				doc = tempDoc)
			{
				// If we can use it, return it. 
				if (includeAddlCovs ||
					!tempDoc.IsAdditionalCoverage)
				{
					nextDoc = tempDoc;
				    return true;
				}
				else
				{
					continue;
				}
			}
			
			nextDoc = null;
			return false;
		}

// ---------------------------------------------------------------------------

		/// <summary>
		/// Gets the next <c>CoverageDoc</c> in the collection.
		/// </summary>
		/// <param name="includeAddlCovs">
		/// Whether or not to include additional coverages.
		/// </param>
		/// <param name="doc">
		/// The returned <c>CoverageDoc</c>.
		/// </param>
		/// <returns>
		/// If there is a next item in the collection.
		/// </returns>
		public bool GetNext(bool includeAddlCovs, ref CoverageDoc doc)
		{
			// The same variable is passed as input and as output, so doc moves to the next
			// coverage, or to null at the end.
			return this.GetNext(doc, includeAddlCovs, out doc);
		}

//---------------------------------------------------------------------------

		/// <summary>
		/// Gets the last item in the collection.
		/// </summary>
		/// <param name="doc">
		/// The <c>CoverageDoc</c> representing the last item in the
		/// collection.
		/// </param>
		/// <returns>
		/// Whether or not there is a last item in the collection.
		/// </returns>
		public bool GetLast(out CoverageDoc doc)
		{
			// The last child is returned whether or not it is an additional coverage.
			CoverageDoc lastCovDoc = new CoverageDoc();
			if (this.GetLastChild(lastCovDoc))
			{
				doc = lastCovDoc;
				return true;
			}
			else			
			{
				doc = null;
				return false;
			}
		}

// ---------------------------------------------------------------------------

		public bool GetPrev([NotNull] CoverageDoc doc, out CoverageDoc prevDoc)
		{
			CoverageDoc tempDoc = new CoverageDoc();
			if (this.GetPrevChild(doc, tempDoc))
			{
				prevDoc = tempDoc;
				return true;
			}
			else
			{
				prevDoc = null;
				return false;
			}
		}

// ---------------------------------------------------------------------------

		/// <summary>
		/// Gets the previous <c>CoverageDoc</c> in the collection.
		/// </summary>
		/// <param name="doc">
		/// The returned <c>CoverageDoc</c>.
		/// </param>
		/// <returns>
		/// Whether or not there is a previous item in the collection.
		/// </returns>
		public bool GetPrev(ref CoverageDoc doc)
		{
			// doc moves to the previous child, additional coverages included, or to null at the
			// start.
			return this.GetPrev(doc, out doc);
		}

//---------------------------------------------------------------------------

		/// <summary>
		/// Checks to see if the <c>CoverageDoc</c> is the first one in
		/// the collection.
		/// </summary>
		/// <param name="covDoc">
		/// The <c>CoverageDoc</c> to check.
		/// </param>
		/// <returns>
		/// Whether or not the <c>CoverageDoc</c> is the first one in the
		/// collection.
		/// </returns>
		/// <seealso cref="SectionDoc.IsFirstSection(SectionDoc)"/>
		public bool IsFirstCoverage([NotNull] CoverageDoc covDoc)
		{
			// The position counts every child, so an additional coverage placed first would make a
			// main coverage not count as first.
			return this.GetChildPos(covDoc) == 0;
		}
		
//----------------------------------------------------------------

		/// <summary>
		/// Gets the first coverage's deductible.
		/// </summary>
		/// <returns>
		/// The first coverage's deductible.
		/// </returns>
		public double GetFirstDeductible()
		{
			CoverageDoc firstDoc;
			// Zero is returned when there is no main coverage, so it cannot be told apart from a
			// real zero deductible.
			if (!GetFirst(false, out firstDoc))
			{
				return 0.0;
			}
			return firstDoc.Deductible;
		}

		/// <summary>
		/// Sets the first coverage's deductible.
		/// </summary>
		/// <param name="amount">The value to set the first
		/// coverage's deductible to.</param>
		public void SetFirstDeductible(double amount)
		{
			CoverageDoc firstDoc;
			// The first main coverage is updated, not the first child. With no main coverage the
			// call does nothing.
			if (GetFirst(false, out firstDoc))
			{
				firstDoc.Deductible = amount;
			}
		}

//----------------------------------------------------------------

		public bool MoreThanOneStructuralType()
		{
			// The scan stops as soon as a second structural main coverage is seen, and additional
			// coverages are never counted.
			int numStructuralTypes = 0;
			CoverageDoc doc;
			if (this.GetFirst(false, out doc))
			{
				do
				{
					if (doc.Type == CovBaseType.Structural)
					{
						++numStructuralTypes;
						if (numStructuralTypes > 1)
						{
							return true;
						}
					}
				}
				while (this.GetNext(false, ref doc));
			}
			
			return false;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the first coverage with a type of structural.
		/// </summary>
		/// <returns>
		/// The first structural coverage, or null if none exist.
		/// </returns>
		public CoverageDoc GetFirstStructural()
		{
			CoverageDoc doc;
			if (this.GetFirst(false, out doc))
			{
				do
				{
					if (doc.Type == CovBaseType.Structural)
					{
						return doc;
					}
				}
				while (this.GetNext(false, ref doc));
			}
			
			return null;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the first coverage with a type of OtherStructural.
		/// </summary>
		/// <returns>
		/// The first other structural coverage, or NULL if none exist.
		/// </returns>
		public CoverageDoc GetFirstOtherStructures()
		{
			CoverageDoc doc;
			if (this.GetFirst(false, out doc))
			{
				do
				{
					if (doc.Type == CovBaseType.OtherStructures)
					{
						return doc;
					}
				}
				while (this.GetNext(false, ref doc));
			}
			
			return null;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the first coverage that's removal protection for building.
		/// </summary>
		/// <returns>
		/// The first coverage that's removal protection for building,
		/// or NULL if none exist.
		/// </returns>
		public CoverageDoc GetBuildingRemoval()
		{
			CoverageDoc doc;
			if (this.GetFirst(false, out doc))
			{
				do
				{
					// Building removal is a structural removal-protection coverage with a nonzero
					// CombinedCoverageRefID. GetBuildingProtection is the same test with a zero
					// reference.
					if ((doc.Type == CovBaseType.Structural) &&
						doc.IsRemovalProtection &&
						(doc.CombinedCoverageRefID != 0))
					{
						return doc;
					}
				}
				while (this.GetNext(false, ref doc));
			}
			
			return null;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the first coverage that's removal protection for building
		/// without a combined coverage reference.
		/// </summary>
		/// <returns>
		/// The first such building protection coverage, or NULL if none
		/// exist.
		/// </returns>
		public CoverageDoc GetBuildingProtection()
		{
			CoverageDoc doc;
			if (this.GetFirst(false, out doc))
			{
				do
				{
					// This is the zero-reference counterpart of GetBuildingRemoval, so a given
					// coverage matches exactly one of the two.
					if ((doc.Type == CovBaseType.Structural) &&
						doc.IsRemovalProtection &&
						(doc.CombinedCoverageRefID == 0))
					{
						return doc;
					}
				}
				while (this.GetNext(false, ref doc));
			}
			
			return null;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Retrieves the first coverage that is personal property
		/// removal protection.
		/// </summary>
		/// <returns>
		/// The first coverage that's removal protection for contents,
		/// or null if not found.
		/// </returns>
		public CoverageDoc GetPersonalPropertyRemoval()
		{
			CoverageDoc doc;
			if (this.GetFirst(false, out doc))
			{
				do
				{
					// Contents removal protection also needs a nonzero CombinedCoverageRefID. No
					// contents method here matches the zero-reference case.
					if ((doc.Type == CovBaseType.Contents) &&
						doc.IsRemovalProtection &&
						(doc.CombinedCoverageRefID != 0))
					{
						return doc;
					}
				}
				while (this.GetNext(false, ref doc));
			}
			
			return null;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Decide whether the additional amount of insurance should
		/// be checked for a FEMA.
		/// </summary>
		/// <returns>
		/// Whether or the additional amount of insurance should be
		/// checked for a Fema.
		/// </returns>
		public bool ShouldAddlAmountInsuranceBeCheckedForFema()
		{
			// Only the first structural and first other-structures main coverages are compared.
			CoverageDoc strCovDoc = this.GetFirstStructural();
			CoverageDoc othStrucCovDoc = this.GetFirstOtherStructures();

			// The result is true only when both exist and the other-structures coverage does not
			// share its limit with the structural one. When either is missing the answer is false.
			return (strCovDoc != null &&
					othStrucCovDoc != null &&
				   (othStrucCovDoc.SharedLimitRefID != strCovDoc.ID));
		}


//----------------------------------------------------------------

		/// <summary>
		/// Gets the actual cash value from the other structure(s).
		/// Other structure coverages are assumed to be aggregated.
		/// </summary>
		/// <returns>
		/// The actual cash value from the other structure(s), or zero
		/// if there is no other structure.
		/// </returns>
		public double GetFirstOtherStructuralACVValuation()
		{
			CoverageDoc doc = GetFirstOtherStructures();
			if (doc != null)
			{
				// Only the first other-structures coverage is read. Any later ones are expected to
				// be rolled into it, as the summary says.
				return doc.LossRecapData.ValACV;
			}

			return 0.0;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the estimated RCL from the other structure(s).
		/// Other structure coverages are assumed to be aggregated.
		/// </summary>
		/// <returns>
		/// The estimated RCL from the other structure(s), or zero if there
		/// is no other structure.
		/// </returns>
		public double GetFirstOtherStructuralRCL()
		{
			CoverageDoc doc = GetFirstOtherStructures();
			if (doc != null)
			{
				return doc.LossRecapData.RCL;
			}

			return 0.0;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the betterment depreciation from the other structure(s).
		/// Other structure coverages are assumed to be aggregated.
		/// </summary>
		/// <returns>
		/// The betterment depreciation from the other structure(s), or
		/// zero if there is no other structure.
		/// </returns>
		public double GetFirstOtherStructuralBetterment()
		{
			CoverageDoc doc = GetFirstOtherStructures();
			if (doc != null)
			{
				return doc.LossRecapData.BettermentDepr;
			}

			return 0.0;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the actual cash value claim from the other structure(s).
		/// Other structure coverages are assumed to be aggregated.
		/// </summary>
		/// <returns>
		/// The actual cash value claim from the other structure(s), or
		/// zero if there is no other structure.
		/// </returns>
		public double GetFirstOtherStructuralACVClaim()
		{
			CoverageDoc doc = GetFirstOtherStructures();
			if (doc != null)
			{
				return doc.LossRecapData.ACVClaim;
			}

			return 0.0;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the estimated RCL from the structural coverage,
		/// possibly including the other structure and removal.
		/// Coverages are assumed to be aggregated.
		/// </summary>
		/// <param name="includeOtherStructure">
		/// Whether or not to include other structure.
		/// </param>
		/// <param name="includeRemovalProtection">
		/// Whether or not to include removal.
		/// </param>
		/// <returns>
		/// The estimated RCL from the first structural coverage.
		/// </returns>
		public double GetFirstStructuralRCL(bool includeOtherStructure,
											bool includeRemovalProtection)
		{
			// The base figure comes from the first structural coverage only. The optional parts
			// are added on top in this order: other structure, then removal protection.
			double retVal = GetFirstStructuralRCL();
			if (includeOtherStructure)
			{
				retVal += GetFirstOtherStructuralRCL();
			}

			CoverageDoc doc;
			// Every structural main coverage flagged as removal protection is added, with or
			// without a combined coverage reference.
			if (includeRemovalProtection &&
				GetFirst(false, out doc))
			{
				do
				{
					if ((doc.Type == CovBaseType.Structural) &&
					    doc.IsRemovalProtection)
					{
						retVal += doc.LossRecapData.RCL;
					}
				}
				while (GetNext(false, ref doc));
			}

			return retVal;
		}
		
//----------------------------------------------------------------

		/// <summary>
		/// Gets the estimated RCL from the structural coverage.
		/// Coverages are assumed to be aggregated.
		/// </summary>
		/// <returns>
		/// The estimated RCL from the first structural coverage.
		/// </returns>
		public double GetFirstStructuralRCL()
		{
			CoverageDoc doc = GetFirstStructural();
			if (doc != null)
			{
				return doc.LossRecapData.RCL;
			}

			return 0.0;
		}
		
//----------------------------------------------------------------

		/// <summary>
		/// Gets the actual cash value loss from the other structure coverage.
		/// Coverages are assumed to be aggregated.
		/// </summary>
		/// <returns>
		/// The actual cash value loss from the first other structure
		/// coverage.
		/// </returns>
		public double GetFirstOtherStructuralACV()
		{
			CoverageDoc doc = GetFirstOtherStructures();
			if (doc != null)
			{
				return doc.LossRecapData.ACVLoss;
			}

			return 0.0;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the actual cash value loss from the structural coverage,
		/// possibly including the other structure as well.
		/// Coverages are assumed to be aggregated.
		/// </summary>
		/// <param name="includeOtherStructure">
		/// Whether or not to include the other structure's ACV.
		/// </param>
		/// <returns>
		/// The actual cash value loss from the first structural
		/// coverage.
		/// </returns>
		public double GetFirstStructuralACV(bool includeOtherStructure)
		{
			// Removal protection never enters the ACV loss total, unlike the RCL, betterment and
			// ACV claim totals.
			double retVal = GetFirstStructuralACV();
			if (includeOtherStructure)
			{
				retVal += GetFirstOtherStructuralACV();
			}

			return retVal;
		}	
	
//----------------------------------------------------------------

		/// <summary>
		/// Gets the actual cash value loss from the structural coverage.
		/// Coverages are assumed to be aggregated.
		/// </summary>
		/// <returns>
		/// The actual cash value loss from the first structural
		/// coverage.
		/// </returns>
		public double GetFirstStructuralACV()
		{
			CoverageDoc doc = GetFirstStructural();
			if (doc != null)
			{
				return doc.LossRecapData.ACVLoss;
			}

			return 0.0;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the actual cash value from the structural coverage,
		/// possibly including other structure as well.
		/// Coverages are assumed to be aggregated.
		/// </summary>
		/// <param name="includeOtherStructure">
		/// Whether or not to include the other structure.
		/// </param>
		/// <returns>
		/// The actual cash value from the first structural coverage, and
		/// possibly the other structure.
		/// </returns>
		[MethodCertified]
		public double GetFirstStructuralACVValuation(bool includeOtherStructure)
		{
			double retVal = GetFirstStructuralACVValuation();
			if (includeOtherStructure)
			{
				retVal += GetFirstOtherStructuralACVValuation();
			}

			return retVal;
		}		
	
//----------------------------------------------------------------

		/// <summary>
		/// Gets the actual cash value from the structural coverage.
		/// Coverages are assumed to be aggregated.
		/// </summary>
		/// <returns>
		/// The actual cash value from the first structural coverage.
		/// </returns>
		public double GetFirstStructuralACVValuation()
		{
			CoverageDoc doc = GetFirstStructural();
			if (doc != null)
			{
				return doc.LossRecapData.ValACV;
			}

			return 0.0;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the replacement cost from the structural coverage.
		/// Coverages are assumed to be aggregated.
		/// </summary>
		/// <returns>
		/// The replacement cost from the first structural coverage.
		/// </returns>
		public double GetFirstStructuralRCVValuation()
		{
			CoverageDoc doc = GetFirstStructural();
			if (doc != null)
			{
				return doc.LossRecapData.ValRCV;
			}

			return 0.0;
		}
		
//----------------------------------------------------------------

		/// <summary>
		/// Gets the structures's depreciation (RCV-ACV) valuation.
		/// Coverages are assumed to be aggregated.
		/// </summary>
		/// <returns>
		/// The depreciation from the first structural coverage, or zero
		/// if the RCV or ACV aren't set.
		/// </returns>
		[MethodCertified]
		public double GetFirstStructuralValuationDeprec()
		{
			CoverageDoc strCovDoc = this.GetFirstStructural();
			double retVal = 0.0;
			
			if (strCovDoc != null)
			{
				double valRCV = strCovDoc.LossRecapData.ValRCV;
				double valACV = strCovDoc.LossRecapData.ValACV;

				// Depreciation is reported only when ACV is positive, and it is clamped at zero.
				// For example, RCV 10000 and ACV 7500 give 2500; RCV 5000 and ACV 6000 give 0; any
				// RCV with ACV 0 gives 0.
				if (valACV > 0.0)
				{
					retVal = (valRCV - valACV);
					retVal = SysMath.AtLeastZero(retVal);
				}
			}
			
			return retVal;
		}

//----------------------------------------------------------------

		[MethodCertified]
		public double GetFirstStructuralBetterment(bool includeOtherStructure,
												   bool includeRemovalProtection)
		{
			// This follows the same pattern as the RCL total: the first structural coverage, then
			// optionally other structures, then every structural removal-protection coverage.
			double retVal = GetFirstStructuralBetterment();
			if (includeOtherStructure)
			{
				retVal += GetFirstOtherStructuralBetterment();
			}

			CoverageDoc doc;
			if (includeRemovalProtection &&
				GetFirst(false, out doc))
			{
				do
				{
					if ((doc.Type == CovBaseType.Structural) &&
					    doc.IsRemovalProtection)
					{
						retVal += doc.LossRecapData.BettermentDepr;
					}
				}
				while (GetNext(false, ref doc));
			}

			return retVal;
		}

//----------------------------------------------------------------

		public double GetFirstStructuralBetterment()
		{
			CoverageDoc doc = GetFirstStructural();
			if (doc != null)
			{
				return doc.LossRecapData.BettermentDepr;
			}

			return 0.0;
		}

//----------------------------------------------------------------

		public double GetFirstStructuralDeductibleApplied()
		{
			CoverageDoc doc = GetFirstStructural();
			if (doc != null)
			{
				return doc.LossRecapData.DeductApplied;
			}

			return 0.0;
		}

//----------------------------------------------------------------

		[MethodCertified]
		public double GetFirstStructuralACVClaim(bool includeOtherStructure,
											     bool includeRemovalProtection)
		{
			// This also follows the RCL pattern, summing ACVClaim from the first structural
			// coverage and then the optional parts.
			double retVal = GetFirstStructuralACVClaim();
			if (includeOtherStructure)
			{
				retVal += GetFirstOtherStructuralACVClaim();
			}

			CoverageDoc doc;
			if (includeRemovalProtection &&
				GetFirst(false, out doc))
			{
				do
				{
					if ((doc.Type == CovBaseType.Structural) &&
						doc.IsRemovalProtection)
					{
						retVal += doc.LossRecapData.ACVClaim;
					}
				}
				while (GetNext(false, ref doc));
			}

			return retVal;
		}

//----------------------------------------------------------------

		public double GetFirstStructuralACVClaim()
		{
			CoverageDoc doc = GetFirstStructural();
			if (doc != null)
			{
				return doc.LossRecapData.ACVClaim;
			}

			return 0.0;
		}

//----------------------------------------------------------------

		public double GetFirstStructuralRCVClaim()
		{
			CoverageDoc doc = GetFirstStructural();
			if (doc != null)
			{
				return doc.LossRecapData.RCVClaim;
			}

			return 0.0;
		}
		
//----------------------------------------------------------------

		/// <summary>
		/// Gets the potential supplemental of the first structural
		/// coverage.
		/// </summary>
		/// <returns>
		/// The potential supplemental of the first structural coverage,
		/// or zero if there is no structural coverage.
		/// </returns>
		public double GetFirstStructuralPotentialSupp()
		{
			CoverageDoc doc = GetFirstStructural();
			if (doc != null)
			{
				return doc.LossRecapData.PotentialSupp;
			}

			return 0.0;
		}
		
//----------------------------------------------------------------

		/// <summary>
		/// Gets the structural coverage's reserved amount, if present.
		/// </summary>
		/// <returns>
		/// The structural coverage's reserved amount, zero if no
		/// structural coverage is present.
		/// </returns>
		public double GetFirstStructuralReserve()
		{
			CoverageDoc doc = GetFirstStructural();
			if (doc != null)
			{
				return doc.ReserveAmount;
			}

			return 0.0;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the structural coverage's deductible, if present.
		/// </summary>
		/// <returns>
		/// The structural coverage's deductible, zero if not
		/// present.
		/// </returns>
		public double GetFirstStructuralDeduct()
		{
			CoverageDoc doc = GetFirstStructural();
			if (doc != null)
			{
				return doc.Deductible;
			}

			return 0.0;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the first coverage with a type of Contents.
		/// </summary>
		/// <returns>
		/// The first coverage with a type of Contents, or null if not
		/// present.
		/// </returns>
		public CoverageDoc GetFirstContents()
		{
			CoverageDoc doc;
			if (GetFirst(false, out doc))
			{
				do
				{
					if (doc.Type == CovBaseType.Contents)
					{
						return doc;
					}
				}
				while (GetNext(false, ref doc));
			}

			return null;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the estimated RCL from the contents coverage,
		/// possibly including the removal protection.
		/// Coverages are assumed to be aggregated.
		/// </summary>
		/// <param name="includeRemovalProtection">
		/// Whether or not to include removal.
		/// </param>
		/// <returns>
		/// The estimated RCL from the first contents coverage.
		/// </returns>
		public double GetFirstContentsRCL(bool includeRemovalProtection)
		{
			// The contents totals have no other-structure part. Only removal protection can be
			// added.
			double retVal = GetFirstContentsRCL();

			CoverageDoc doc;
			// Every contents main coverage flagged as removal protection is added, regardless of
			// its combined coverage reference.
			if (includeRemovalProtection &&
				GetFirst(false, out doc))
			{
				do
				{
					if ((doc.Type == CovBaseType.Contents) &&
					    doc.IsRemovalProtection)
					{
						retVal += doc.LossRecapData.RCL;
					}
				}
				while (GetNext(false, ref doc));
			}

			return retVal;
		}
		
//----------------------------------------------------------------

		public double GetFirstContentsRCL()
		{
			CoverageDoc doc = GetFirstContents();
			if (doc != null)
			{
				return doc.LossRecapData.RCL;
			}

			return 0.0;
		}
		
//----------------------------------------------------------------

		public double GetFirstContentsACV()
		{
			CoverageDoc doc = GetFirstContents();
			if (doc != null)
			{
				return doc.LossRecapData.ACVLoss;
			}

			return 0.0;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the actual cash value from the contents coverage.
		/// Coverages are assumed to be aggregated.
		/// </summary>
		/// <returns>
		/// The actual cash value from the first contents coverage.
		/// </returns>
		public double GetFirstContentsACVValuation()
		{
			CoverageDoc doc = GetFirstContents();
			if (doc != null)
			{
				return doc.LossRecapData.ValACV;
			}

			return 0.0;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the replacement cost from the contents coverage.
		/// Coverages are assumed to be aggregated.
		/// </summary>
		/// <returns>
		/// The replacement cost from the first contents coverage.
		/// </returns>
		public double GetFirstContentsRCVValuation()
		{
			CoverageDoc doc = GetFirstContents();
			if (doc != null)
			{
				return doc.LossRecapData.ValRCV;
			}

			return 0.0;
		}

//----------------------------------------------------------------

		public double GetFirstContentsBetterment(bool includeRemovalProtection)
		{
			// This has the same shape as GetFirstContentsRCL, summing BettermentDepr instead.
			double retVal = GetFirstContentsBetterment();

			CoverageDoc doc;
			if (includeRemovalProtection &&
				GetFirst(false, out doc))
			{
				do
				{
					if ((doc.Type == CovBaseType.Contents) &&
					    doc.IsRemovalProtection)
					{
						retVal += doc.LossRecapData.BettermentDepr;
					}
				}
				while (GetNext(false, ref doc));
			}
			
			return retVal;
		}

//----------------------------------------------------------------

		public double GetFirstContentsBetterment()
		{
			CoverageDoc doc = GetFirstContents();
			if (doc != null)
			{
				return doc.LossRecapData.BettermentDepr;
			}

			return 0.0;
		}

//----------------------------------------------------------------

		public double GetFirstContentsDeductibleApplied()
		{
			CoverageDoc doc = GetFirstContents();
			if (doc != null)
			{
				return doc.LossRecapData.DeductApplied;
			}

			return 0.0;
		}

//----------------------------------------------------------------

		public double GetFirstContentsRCVClaim()
		{
			CoverageDoc doc = GetFirstContents();
			if (doc != null)
			{
				return doc.LossRecapData.RCVClaim;
			}

			return 0.0;
		}

//----------------------------------------------------------------

		public double GetFirstContentsACVClaim(bool includeRemovalProtection)
		{
			// This has the same shape as GetFirstContentsRCL, summing ACVClaim instead.
			double retVal = GetFirstContentsACVClaim();

			CoverageDoc doc;
			if (includeRemovalProtection &&
				GetFirst(false, out doc))
			{
				do
				{
					if ((doc.Type == CovBaseType.Contents) &&
					    doc.IsRemovalProtection)
					{
						retVal += doc.LossRecapData.ACVClaim;
					}
				}
				while (GetNext(false, ref doc));
			}

			return retVal;
		}

//----------------------------------------------------------------

		public double GetFirstContentsACVClaim()
		{
			CoverageDoc doc = GetFirstContents();
			if (doc != null)
			{
				return doc.LossRecapData.ACVClaim;
			}

			return 0.0;
		}
		
//----------------------------------------------------------------

		/// <summary>
		/// Gets the potential supplemental of the first contents
		/// coverage.
		/// </summary>
		/// <returns>
		/// The potential supplemental of the first contents coverage, or
		/// zero if there is no contents coverage.
		/// </returns>
		public double GetFirstContentsPotentialSupp()
		{
			CoverageDoc doc = GetFirstContents();
			if (doc != null)
			{
				return doc.LossRecapData.PotentialSupp;
			}

			return 0.0;
		}
		
//----------------------------------------------------------------

		/// <summary>
		/// Gets the contents coverage's reserved amount, if present.
		/// </summary>
		/// <returns>
		/// The contents coverage's reserved amount, zero if no
		/// contents coverage is present.
		/// </returns>
		public double GetFirstContentReserve()
		{
			CoverageDoc doc = GetFirstContents();
			if (doc != null)
			{
				return doc.ReserveAmount;
			}

			return 0.0;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the contents coverage's deductible, if present.
		/// </summary>
		/// <returns>
		/// The contents coverage's deductible, zero if not
		/// present.
		/// </returns>
		public double GetFirstContentDeduct()
		{
			CoverageDoc doc = GetFirstContents();
			if (doc != null)
			{
				return doc.Deductible;
			}

			return 0.0;
		}
		
//----------------------------------------------------------------

		/// <summary>
		/// Returns a list of all policy limits.
		/// </summary>
		/// <returns>
		/// All the policy limits.
		/// </returns>
		[NotNull]
		public List<double> GetPolicyLimits()
		{
			return this.ReadDoubleFromChildren(BaseCoverageDoc.ATTR_POLICY_LIMIT);
		}

//----------------------------------------------------------------

		/// <summary>
		/// Returns a list of deductible amounts for all coverages.
		/// </summary>
		/// <returns>
		/// The deductibles.
		/// </returns>
		[NotNull]
		public List<double> GetDeductibles()
		{
			return this.ReadDoubleFromChildren(CoverageDoc.ATTR_DEDUCTIBLE);
		}

//----------------------------------------------------------------

		/// <summary>
		/// Returns a list of coverage IDs in the order they appear in
		/// this collection.
		/// </summary>
		/// <param name="includeAddlCovs">
		/// Whether or not to include additional coverages.
		/// </param>
		/// <returns>
		/// A list of all coverage IDs in this collection.
		/// </returns>
		public List<int> GetCoverageIDs(bool includeAddlCovs)
		{
			// The capacity is the full child count, so it over-allocates when additional coverages
			// are excluded.
			List<int> ret = new List<int>(this.Count);

			CoverageDoc doc;
			if (this.GetFirst(includeAddlCovs, out doc))
			{
				do
				{
					ret.Add(doc.ID);
				}
				while (this.GetNext(includeAddlCovs, ref doc));
			}
			
			return ret;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Retrieves a list of additional upgrade coverages that's associated with
		/// the coverage.
		/// </summary>
		/// <returns>
		/// List of additional upgrade coverage IDs and their corresponding
		/// associated coverage IDs.
		/// </returns>
		public Dictionary<int, int> GetAdditionalUpgradeCoverageIDs()
		{
			Dictionary<int, int> ret = new Dictionary<int, int>();
			CoverageDoc doc = null;

			if (GetFirst(true, out doc))
			{
				do
				{
					// Dictionary.Add throws on a repeated key. This relies on coverage IDs being
					// unique, which AddCoverage enforces.
					if (doc.IsAdditionalUpgradeCoverage)
					{
						ret.Add(doc.ID, doc.AssociatedCoverageID);
					}
				} while (GetNext(true, ref doc));
			}

			return ret;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Retrieves a list of additional coverages that's associated with
		/// the coverage.
		/// </summary>
		/// <returns>
		/// List of additional coverage IDs and their corresponding
		/// associated coverage IDs.
		/// </returns>
		public Dictionary<int, int> GetAdditionalCoverageIDs()
		{
			Dictionary<int, int> ret = new Dictionary<int, int>();
			CoverageDoc doc = null;

			if (GetFirst(true, out doc))
			{
				do
				{
					if (doc.IsAdditionalCoverage)
					{
						// The key is the additional coverage's ID and the value is the ID of the
						// main coverage it belongs to.
						ret.Add(doc.ID, doc.AssociatedCoverageID);
					}
				} while (GetNext(true, ref doc));
			}

			return ret;
		}

//----------------------------------------------------------------

		public List<int> GetAdditionalCoverageIDs(int covID)
		{
			List<int> idList = new List<int>();

			CoverageDoc addCovDoc;
			// The list follows document order, and it is empty rather than null when there are no
			// matches.
			if (GetFirstAdditionalCoverage(covID, out addCovDoc))
			{
				// put the rest into the list
				do
				{
					idList.Add(addCovDoc.ID);
				}
				while (GetNextAdditionalCoverage(covID,
												ref addCovDoc));
			}
			
			return idList;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets a list of additional coverages that are subject to the primary
		/// coverage limit.
		/// </summary>
		/// <param name="covID">
		/// The coverage ID of the primary coverage.
		/// </param>
		/// <param name="addlCovIDs">
		/// The list of additional cov IDs subject to primary coverage limit.
		/// </param>
		/// <returns>
		/// Whether or not additional coverages that are subject to the
		/// primary coverage were found.
		/// </returns>
		public bool GetAdditionalCovsSubjectToPrimaryLimit(int covID, out List<int> addlCovIDs)
		{
			// The list stays null until the first match, so the return value and a non-null list
			// always agree.
			addlCovIDs = null;
			CoverageDoc addCovDoc;
			if (GetFirstAdditionalCoverage(covID, out addCovDoc))
			{
				do
				{
					if(addCovDoc.AdditionalCoverageSubjectToPrimaryCoverageLimit)
					{
						
						if(addlCovIDs == null)
						{
							// Found addl cov subject to primary limit, create list
							addlCovIDs = new List<int>();
						}
						addlCovIDs.Add(addCovDoc.ID);
                        
                    }
				}
				while (GetNextAdditionalCoverage(covID, ref addCovDoc));
			}

			return (addlCovIDs != null);
		}

//----------------------------------------------------------------

		public bool HasAdditionalAssocCov(int id)
		{
			CoverageDoc doc;
			
			// Only existence matters here, so the found coverage is discarded.
			return this.GetFirstAdditionalCoverage(id, out doc);
		}

//----------------------------------------------------------------

		/// <summary>
		/// Gets the first coverage containing the sublimit with the
		/// specified feature.
		/// </summary>
		/// <param name="subName">
		/// The name of the sublimit.
		/// </param>
		/// <param name="doc">
		/// The returned covergage.
		/// </param>
		/// <returns>
		/// Whether or not a matching coverage was found.
		/// </returns>
		public bool GetCoverageContainingSublimit(string subName, out CoverageDoc doc)
		{
			// Additional coverages are searched too. The first coverage with a sublimit whose
			// Feature equals subName exactly wins.
			if (GetFirst(true, out doc))
			{
				do
				{
					// Check each coverage for a match in the specified sublimit
					SubLimitDoc sublimitDoc;
					if (doc.SubLimits.GetFirst(out sublimitDoc))
					{
						do
						{
							if (sublimitDoc.Feature == subName)
							{
								return true;
							}
						}
						while (doc.SubLimits.GetNext(ref sublimitDoc));
					}
					else
					{
						// nothing to do...
					}
				}
				while (GetNext(true, ref doc));
			}
			else
			{
				// Nothing to do...
			}
			
			return false;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Sets the shared deductible reference id for all coverage deductibles
		/// deferring to the first coverage deductible.
		/// </summary>
		public void SetSharedDeductibleRefIDToFirstCoverage()
		{
			CoverageDoc firstDoc;
			if (GetFirst(false, out firstDoc))
			{
				// The first main coverage becomes the single deductible owner. Its own reference
				// is cleared so it never points at itself.
				int id = firstDoc.ID;
				
				// Set first coverge shared deductible reference to 0.
				firstDoc.SharedDeductibleRefID = 0;
				
				// All others should be assigned to first coverage's id.
				// We're also going to change the deductibles to equal 0.0 
				// as a precautionary measure. This should be checked
				// and changed properly in the VB code.
				while(GetNext(false, ref firstDoc))
				{
					firstDoc.SharedDeductibleRefID = id;
					firstDoc.Deductible = 0.0;
				}
			}
		}
		
//---------------------------------------------------------------------------		

		/// <summary>
		/// Assigns all SharedDeductibleRefIDs to zero.
		/// </summary>
		public void RemoveAllSharedDeductibleReferences()
		{
			CoverageDoc doc;
			if (GetFirst(false, out doc))
			{
				do
				{
					doc.SharedDeductibleRefID = 0;
				}
				while (GetNext(false, ref doc));
			}
		}
		
//----------------------------------------------------------------

		/// <summary>
		/// Builds a list of coverages that are allowed to have shared 
		/// deductible reference id training to the current coverage.
		/// Uses more restrictions than
		/// <code>CoveragesDoc.GetListOfCoveragesAllowedToShareLimitWith(int)</code>.
		/// </summary>
		/// <param name="currentCoverageID">The current coverage to build from.</param>
		/// <returns>
		/// 	<c>CoverageDoc list</c> A list of coverages that are allowed 
		/// to share a deductible with the current coverage.
		/// </returns>
		public List<int> GetListOfCoveragesAllowedToShareDeductibleWith(int currentCoverageID)
		{
			// A coverage that others already point at is an owner, so it cannot also become a
			// sharer. References therefore stay one level deep.
			if (IsAnotherCoverageSharingDeductibleWithThisCoverage(currentCoverageID))
			{
				return new List<int>();
			}
			
			// We've passed all tests, build our list...
			List<int> retVal = new List<int>();
			
			CoverageDoc doc;
			if (GetFirst(false, out doc))
			{
				do 
				{
					// A candidate must be a different main coverage that does not itself defer to
					// another deductible.
					if ( (doc.ID != currentCoverageID) &&
					     (doc.SharedDeductibleRefID == 0) )
					{
						retVal.Add(doc.ID);
					}
				}
				while (GetNext(false, ref doc));
			}
			
			return retVal;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Builds a list of coverages that are allowed to have shared 
		/// limit reference id training to the current coverage.
		/// Uses more restrictions than
		/// <code>CoveragesDoc.GetListOfCoveragesAllowedToShareDeductibleWith(int)</code>.
		/// </summary>
		/// <param name="currentCoverageID">The current coverage to build from.</param>
		/// <returns>
		///	<c>CoverageDoc list</c> A list of coverages that are allowed
		/// to share a limit with the current coverage.
		/// </returns>
		public List<int> GetListOfCoveragesAllowedToShareLimitWith(int currentCoverageID)
		{		
			CoverageDoc doc;
			
			if (GetByID(currentCoverageID, out doc))
			{
				// A coverage with a nonzero co-insurance percent may not share a limit at all. An
				// unknown ID skips this test.
				if (doc.CoInsurancePercent != 0)
				{
					return new List<int>();	
				}
			}
			
			
			// As with deductibles, a coverage that others already reference cannot itself
			// reference another coverage.
			if (IsAnotherCoverageSharingLimitWithThisCoverage(currentCoverageID))
			{
				return new List<int>();
			}
			
			// We've passed all tests, build our list...
			List<int> retVal = new List<int>();
						
			if (GetFirst(false, out doc))
			{
				do 
				{
					// Candidates also need a zero co-insurance percent, which is the extra
					// restriction the deductible list lacks.
					if ( (doc.ID != currentCoverageID) &&
					     (doc.SharedLimitRefID == 0) &&
					     (doc.CoInsurancePercent == 0) )
					{
						retVal.Add(doc.ID);
					}
				}
				while (GetNext(false, ref doc));
			}
			
			return retVal;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Runs through all coverages in this collection and checks to make sure
		/// the shared deductible coverage reference ids are acceptable.
		/// </summary>
		public void ValidateSharedDeductibleCoverage()
		{	
			CoverageDoc doc;
			if (GetFirst(false, out doc))
			{
				do
				{
					CoverageDoc doc2;
					// A reference is kept only if it names an existing coverage that is itself an
					// owner, with a zero reference. Anything else is cleared: a zero or unknown
					// ID, a chain, or a self-reference. A self-reference fails because the
					// coverage finds itself with a nonzero reference.
					if (GetByID(doc.SharedDeductibleRefID, out doc2) && (doc2.SharedDeductibleRefID == 0))
					{
						// All's well! Continue...
					}
					else
					{
						// Get stid'a here.
						doc.SharedDeductibleRefID = 0;
					}
				}
				while(GetNext(false, ref doc));
			}
		}
		
//----------------------------------------------------------------

		/// <summary>
		/// Runs through all coverages in this collection and checks to make sure
		/// the shared limit coverage reference ids are acceptable.
		/// </summary>
		public void ValidateSharedLimitCoverage()
		{	
			CoverageDoc covDoc;
			if (GetFirst(false, out covDoc))
			{
				do
				{
					CoverageDoc refDoc;
					// Make sure id != 0 to make sure the cov does not share
					// limit with the coverage it's referencing.
					if ( this.GetByID(covDoc.SharedLimitRefID, out refDoc) && 
					     (refDoc.SharedLimitRefID == 0) )
					{
						// All's well! Continue...
					}
					else
					{
						// Get stid'a here.
						covDoc.SharedLimitRefID = 0;
					}
				}
				while(GetNext(false, ref covDoc));
			}
		}			
		
//----------------------------------------------------------------
		
		/// <summary>
		/// This method performs a save of the first coverage deductible.
		/// Any sharing between deductibles are also cleared.
		/// </summary>
		/// <param name="newDeductible">The new deductible assigned to the first
		/// coverage.</param>
		/// <param name="previousDeductible">The previous deductible before the save.</param>
		/// <param name="coverageName">The name of the coverage in which deductible was
		/// changed on.</param>
		/// <returns>True if the first coverage's deductible has changed as a result of
		/// this operation. False otherwise.</returns>
		public bool SaveFirstCoverageDeductible(double newDeductible, 
			                                out double previousDeductible, 
			                                out string coverageName)
		{
			CoverageDoc firstCov;
			
			// Are we changing the deductible?
			if ( GetFirst(false, out firstCov) &&
			     SysMath.CompareDoubles(firstCov.Deductible, newDeductible) != 0 )
			{
				// Save working data to return.
				// and return true to signal a change occured.
				previousDeductible = firstCov.Deductible;
				coverageName = firstCov.Name;
				
				// Save new deductible.
				firstCov.Deductible = newDeductible;
				// The first coverage becomes an owner with its own deductible. Validation then
				// drops any reference that pointed at it through a chain, while direct references
				// to it stay valid.
				firstCov.SharedDeductibleRefID = 0;
				
				// Make sure our changes are ok...
				ValidateSharedDeductibleCoverage();
				
				// Return true... we've changed the deductible.
				return true;
			}
			else
			{
				// No change has been made...
				
				// Nothing to process...
				previousDeductible = 0.0;
				// On no change the outputs are 0.0 and an empty name, so callers must use the
				// return value rather than these outputs.
				coverageName = string.Empty;
						
				// Return false... we haven't made a change.
				return false;
			}
		}

//----------------------------------------------------------------

		/// <summary>
		/// Determines whether or not the limit of this current coverage
		/// is shared with another coverage. Referenced coverage must also
		/// be in this collection of CoveragesDoc.
		/// </summary>
		/// <param name="covID">The coverages to be checked for sharing.</param>
		/// <returns>True if the coverage sharing with is in this collection, false
		/// otherwise.</returns>
		public bool IsCoverageSharingLimit(int covID)
		{
			CoverageDoc doc;

			// This is true if the coverage references another limit or if some other coverage
			// references it. An unknown covID can still return true through the second test.
			if ( (this.GetByID(covID, out doc) && (doc.SharedLimitRefID != 0) )
			     ||
			     IsAnotherCoverageSharingLimitWithThisCoverage(covID) )
			{
				return true;
			}
			
			return false;
		}

//----------------------------------------------------------------

		/// <summary>
		/// Checks to see if there's another coverage in this collection sharing
		/// a limit with the coverage with the following ID.
		/// </summary>
		/// <param name="covID">Current coverages ID.</param>
		/// <returns>True if another coverage is already sharing a limit with this
		/// coverage. False otherwise.</returns>
		public bool IsAnotherCoverageSharingLimitWithThisCoverage (int covID)
		{
			CoverageDoc covDoc;
			if (GetFirst(false, out covDoc))
			{
				do
				{
					// The coverage is not excluded from the scan, so a self-reference also counts.
					if (covDoc.SharedLimitRefID == covID)
					{
						return true;
					}
				}
				while (GetNext(false, ref covDoc));
			}
			
			return false;
		}
		
//----------------------------------------------------------------

		/// <summary>
		/// Checks to see if there's another coverage in this collection sharing
		/// a deductible with the coverage with the following ID.
		/// </summary>
		/// <param name="covID">Coverages to check.</param>
		/// <returns>True if another coverage is already sharing a deductible with this
		/// coverage. False otherwise.</returns>
		private bool IsAnotherCoverageSharingDeductibleWithThisCoverage (int covID)
		{
			CoverageDoc covDoc;
			if (GetFirst(false, out covDoc))
			{
				do
				{
					if (covDoc.SharedDeductibleRefID == covID)
					{
						return true;
					}
				}
				while (GetNext(false, ref covDoc));
			}
			
			return false;
		}

//----------------------------------------------------------------

		public bool SetSameFactorOnSharedLimitCoverages(
			[NotNull] CoverageDoc mainCovDoc,
			out List<int> sharingCoveragesChanged)
		{
			sharingCoveragesChanged = new List<int>();
			CoverageDoc doc;
			if (GetFirst(false, out doc))
			{
				do
				{
					// Only coverages that point directly at mainCovDoc are updated. Unchanged
					// factors are skipped, so the list holds just the IDs actually rewritten.
					if ((doc.SharedLimitRefID == mainCovDoc.ID)
						&& (doc.Factor != mainCovDoc.Factor))
					{
						doc.Factor = mainCovDoc.Factor;
						sharingCoveragesChanged.Add(doc.ID);
					}
				}
				while (GetNext(false, ref doc));
			}

			return (sharingCoveragesChanged.Count > 0);
		}

//----------------------------------------------------------------

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

//----------------------------------------------------------------

		public int Count
		{
			[SchemaMethod(ExcludeFromSchema=true)]
			get
			{
				// This counts every child, additional coverages included.
				return this.GetChildCount();
			}
		}

//----------------------------------------------------------------

		public bool ApplyLimits
		{
			// The stored attribute is the negation, doNotApplyLimits, so writing true to
			// ApplyLimits stores false.
			[SchemaMethod(
				 TypeOfData=TypeOfData.type_xbool,
				 SchemaType=SchemaType.Attribute,
				 Use=SchemaUsage.optional,
				 RequiresReview=true)]
			get 
			{
				// NegateTrueCheck...
				return !this.ReadBool(ATTR_DO_NOT_APPLY_LIMITS);
			}
			set 
			{
				// NegateTrueCheck...
				this.Write(ATTR_DO_NOT_APPLY_LIMITS, !value);
			}
		}

//----------------------------------------------------------------

		public double LossOfUseCovLimit
		{
			[SchemaMethod(
				 TypeOfData=TypeOfData.type_double,
				 SchemaType=SchemaType.Attribute,
				 Use=SchemaUsage.optional,
				 RequiresReview=true)]
			get
			{
				return this.ReadDouble(ATTR_LOSS_OF_USE_LIMIT);
			}
			set
			{
				this.Write(ATTR_LOSS_OF_USE_LIMIT, value);
			}
		}

//----------------------------------------------------------------

		/// <summary>
		/// This is the total amount of loss of use expenses claimed on the FEMA,
		/// which is used to determine avg. monthly rent and the number of months 
		/// the insured was displaced.  Since this field is distinct from
		/// LossOfUseCovLimit (unlike SummDoc.LossOfUseTotVal and
		/// Lou_Cov_Limit) this field is kept in the XCOVERages tag.
		/// </summary>
		/// <value>
		/// The Loss Of Use total... duh.
		/// </value>
		public double LossOfUseTotal
		{
			[SchemaMethod(
				 TypeOfData=TypeOfData.type_double,
				 SchemaType=SchemaType.Attribute,
				 Use=SchemaUsage.optional,
				 RequiresReview=true)]
			get
			{
				return this.ReadDouble(ATTR_LOSS_OF_USE_TOTAL);
			}
			set
			{
				this.Write(ATTR_LOSS_OF_USE_TOTAL, value);
			}
		}

//----------------------------------------------------------------

		[MethodCertified]
		public double LossOfUseClaim
		{
			[SchemaMethod(ExcludeFromSchema=true)]
			get
			{
				// The claim is the total capped at the limit. A total of 3000 with a limit of 2000
				// gives 2000, and a limit of 0 caps any positive total to 0.
				double lossOfUse = LossOfUseTotal;
				double lossOfUseCovLimit = LossOfUseCovLimit;

				if (lossOfUse > lossOfUseCovLimit)
				{
					return lossOfUseCovLimit;
				}
				
				return lossOfUse;
			}
		}

//----------------------------------------------------------------

		public double LossOfUseReserve
		{
			[SchemaMethod(
				 TypeOfData=TypeOfData.type_double,
				 SchemaType=SchemaType.Attribute,
				 Use=SchemaUsage.optional,
				 RequiresReview=true)]
			get
			{
				return this.ReadDouble(ATTR_LOSS_OF_USE_RESERVE);
			}
			set
			{
				this.Write(ATTR_LOSS_OF_USE_RESERVE, value);
			}
		}

//----------------------------------------------------------------

		public int CurrentCoverage
		{
			// This is held only in memory and not written as an attribute, so it is lost when the
			// document is reloaded.
			set { this._currentCoverage = value; }
			[SchemaMethod(ExcludeFromSchema=true)]
			get { return this._currentCoverage; }
		}

//----------------------------------------------------------------
		
		public CoverageIDList AllCoveragesIDLIst
		{
			[SchemaMethod(ExcludeFromSchema=true)]
			get
			{
				CoverageIDList coverageIds = new CoverageIDList();
				CoverageDoc coverageDoc;
				// Additional coverages are included, in document order.
				if (this.GetFirst(true, out coverageDoc))
				{
					do 
					{
						coverageIds.Add(coverageDoc.ID);
					}
					while(this.GetNext(true, ref coverageDoc));
				}
				
				return coverageIds;
			}
		}

//----------------------------------------------------------------

		/// <summary>
		/// Returns the ID of the coverage last referenced in the clipboard.
		/// </summary>
		public int LastUsedCov
		{
			[SchemaMethod(
				 TypeOfData=TypeOfData.type_integer,
				 SchemaType=SchemaType.Attribute,
				 Use=SchemaUsage.optional)]
			get 
			{
				return this.ReadInt(ATTR_LAST_USED_COVERAGE);
			}
			set 
			{
				this.Write(ATTR_LAST_USED_COVERAGE, value);
			}
		}

//----------------------------------------------------------------

		public int LastUsedSub
		{
			[SchemaMethod(
				 TypeOfData=TypeOfData.type_integer,
				 SchemaType=SchemaType.Attribute,
				 Use=SchemaUsage.optional)]
			get 
			{
				return this.ReadInt(ATTR_LAST_USED_SUB);
			}
			set 
			{
				this.Write(ATTR_LAST_USED_SUB, value);
			}
		}

//---------------------------------------------------------------------------

		private static readonly XMLTag TAG_NAME =
			XMLTagStrings.GetTag("COVERAGES");
		
		private static readonly XMLTag ATTR_DO_NOT_APPLY_LIMITS =
			XMLTagStrings.GetTag("doNotApplyLimits");
		private static readonly XMLTag ATTR_LOSS_OF_USE_LIMIT =
			XMLTagStrings.GetTag("lossOfUse");
		private static readonly XMLTag ATTR_LOSS_OF_USE_TOTAL =
			XMLTagStrings.GetTag("lossOfUseTotal");
		private static readonly XMLTag ATTR_LOSS_OF_USE_RESERVE =
			XMLTagStrings.GetTag("lossOfUseReserve");

		private static readonly XMLTag ATTR_LAST_USED_COVERAGE =
			XMLTagStrings.GetTag("lastUsedCov");
		private static readonly XMLTag ATTR_LAST_USED_SUB =
			XMLTagStrings.GetTag("lastUsedSub");

//----------------------------------------------------------------

		private int _currentCoverage;
	}
}

//----------------------------------------------------------------
