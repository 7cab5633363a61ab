using System;
using System.Collections.Generic;
using System.Linq;

using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ClaimDoc;

using IntLists = System.Collections.Generic.List<int>;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
	/// <summary>
	/// Extension helpers over a coverages document. IDs are expected to be unique within Items.
	/// Lookups return the first match in Items order, so the order of Items decides which coverage
	/// "first" means.
	/// </summary>
	public static class CoveragesDocExtensions {
		/// <summary>
		/// Searches for Structural coverage type in Coverage
		/// </summary>
		/// <param name="doc"></param>
		/// <returns>ICoverageDoc object if Structural coverage found, otherwise null</returns>
		public static ICoverageDoc GetFirstStructural(this ICoveragesDoc doc) => doc.Items.FirstOrDefault(cDoc => cDoc.Type == CovBaseType.Structure);

		/// <summary>
		/// Searches for OtherStructures coverage type in Coverage
		/// </summary>
		/// <param name="doc"></param>
		/// <returns>ICoverageDoc object if OtherStructures coverage found, otherwise null</returns>
		public static ICoverageDoc GetFirstOtherStructures(this ICoveragesDoc doc) => doc.Items.FirstOrDefault(cDoc => cDoc.Type == CovBaseType.OtherStructures);

		/// <summary>
		/// Searches for Contents coverage type in Coverage
		/// </summary>
		/// <param name="doc"></param>
		/// <returns>ICoverageDoc object if Contents coverage found, otherwise null</returns>
		public static ICoverageDoc GetFirstContents(this ICoveragesDoc doc) => doc.Items.FirstOrDefault(cDoc => cDoc.Type == CovBaseType.PersonalProperty);

		/// <summary>
		/// Adds coverage doc object into collection based on appendBeforeDoc object. When appendBeforeDoc is not defined
		/// new object is appended at the end of collection
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="appendBeforeDoc"></param>
		/// <param name="covDoc"></param>
		/// <returns>returns id of object</returns>
		public static int AddCoverage(this ICoveragesDoc doc, ICoverageDoc appendBeforeDoc, ICoverageDoc covDoc) {
			// When the only coverage is a placeholder of type UnknownCoverage, it is removed
			// before the new one is added, so the placeholder never remains beside a real
			// coverage. With zero or two or more items, nothing is removed here.
			if (doc.Items != null && doc.Items.Count == 1) {
				var firstCov = doc.Items.FirstOrDefault();
				if (firstCov != null && firstCov.Type == CovBaseType.UnknownCoverage) {
					Remove(doc, firstCov);
				}
			}

			// The ID is computed after any placeholder removal. NextAvailableId is one above the
			// highest existing ID, with 0 included so an empty list yields 1. For example, IDs 2
			// and 7 give 8, and a removed placeholder with ID 1 leaves an empty list that gives 1
			// again. Gaps below the maximum are never reused.
			var id = NextAvailableId(doc);
			AddCoverage(doc, appendBeforeDoc, covDoc, id);
			return id;
		}

		/// <summary>
		/// Adds coverage doc object into collection based on appendBeforeDoc object. When appendBeforeDoc is not defined
		/// new object is appended at the end of collection
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="appendBeforeDoc"></param>
		/// <param name="covDoc"></param>
		/// <param name="id">id of coverage object</param>
		public static void AddCoverage(this ICoveragesDoc doc, ICoverageDoc appendBeforeDoc, ICoverageDoc covDoc, int id) {
			// The ID is written onto covDoc before the duplicate check. If the check throws,
			// covDoc keeps the new ID but is not added to Items.
			covDoc.ID = id;
			if (doc.IdIsInUse(id)) {
				throw new Exception("ID specified for new coverage is already in use.");
			}

			if (appendBeforeDoc == null) {
				doc.Items.Add(covDoc);
			} else {
				// appendBeforeDoc must already be in Items. If it is not, IndexOf returns -1 and
				// Insert throws ArgumentOutOfRangeException. The new coverage takes its index,
				// which moves appendBeforeDoc and every later item back by one.
				doc.Items.Insert(doc.Items.IndexOf(appendBeforeDoc), covDoc);
			}
		}

		/// <summary>
		/// Checks if id is in use by any coverage object in collection
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public static bool IdIsInUse(this ICoveragesDoc doc, int id) => doc.Items.Any(cDoc => cDoc.ID == id);

		/// <summary>
		/// Removes coverage object specified by covDoc from coverage document
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="covDoc"></param>
		public static void Remove(this ICoveragesDoc doc, ICoverageDoc covDoc) => doc.Items.Remove(covDoc);

		/// <summary>
		/// Removes coverage object specified by ID, when object is not found exception is not thrown
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="covDocId"></param>
		public static void RemoveById(this ICoveragesDoc doc, int covDocId) {
			// Only the first coverage with a matching ID is removed. An ID with no match leaves
			// Items unchanged.
			var itemWithMatchingId = doc.Items.FirstOrDefault(coverageDoc => coverageDoc.ID == covDocId);
			if (itemWithMatchingId != null) {
				doc.Items.Remove(itemWithMatchingId);
			}
		}

		/// <summary>
		/// Calculates the next available coverage document id
		/// </summary>
		/// <param name="doc"></param>
		/// <returns></returns>
		public static int NextAvailableId(this ICoveragesDoc doc) => doc.Items.Select(cDoc => cDoc.ID).Concat(new[] { 0 }).Max() + 1;

		/// <summary>
		/// Gets the ICoverageDoc object specified by ID or null if object is not found in collection
		/// </summary>
		/// <param name="covsDoc"></param>
		/// <param name="covId"></param>
		/// <returns></returns>
		public static ICoverageDoc GetByID(this ICoveragesDoc covsDoc, int covId) => covsDoc.Items.FirstOrDefault(coverageDoc => coverageDoc.ID == covId);

		/// <summary>
		/// Gets the ICoverageDoc object specified by name or null if object is not found in collection
		/// </summary>
		/// <param name="self">Covrages doc instance</param>
		/// <param name="name">Name of coverage</param>
		/// <returns>Coverage object or null if coverage documnet with specified name is not found</returns>
		public static ICoverageDoc GetByName(this ICoveragesDoc self, string name) => self.Items.FirstOrDefault(x => x.Name == name);

		/// <summary>
		/// Gets CovApplyTo value for coverage object
		/// </summary>
		/// <param name="covs">Coverages doc instance</param>
		/// <param name="cov">Coverage document</param>
		/// <returns></returns>
		public static CovApplyTo GetApplyTo(this ICoveragesDoc covs, ICoverageDoc cov) {
			// An additional coverage takes ApplyTo from its associated primary coverage. If
			// AssociatedCoverageID no longer matches any item, the coverage's own ApplyTo is used.
			if (cov.IsAdditionalCoverage()) {
				var associatedCoverage = covs.Items.FirstOrDefault(c => c.ID == cov.AssociatedCoverageID);
				if (associatedCoverage != null) {
					return associatedCoverage.ApplyTo;
				}
			}

			return cov.ApplyTo;
		}

		/// <summary>
		/// Retrieves list of ICoverageDoc items
		/// </summary>
		/// <param name="self">Covrages doc instance</param>
		/// <param name="includeAdditionalCoverages">when true additional coverage docs are also included in list</param>
		/// <returns>List of ICoverageDoc items</returns>
		public static List<ICoverageDoc> GetList(this ICoveragesDoc self, bool includeAdditionalCoverages) => (includeAdditionalCoverages ? self.Items : self.Items.Where(x => !x.IsAdditionalCoverage())).ToList();
		
		/// <summary>
		/// Retrieves list of additional coverage ICoverageDoc items
		/// </summary>
		/// <param name="self">Covrages doc instance</param>
		/// <param name="includeAdditionalCoverages">when true additional coverage docs are also included in list</param>
		/// <param name="coverageId">primary coverage id for searching ICoverageDoc items</param>
		/// <returns>List of ICoverageDoc items</returns>
		public static List<ICoverageDoc> GetListOfAdditionalCoverages(this ICoveragesDoc self, bool includeAdditionalCoverages, int coverageId) => self.GetList(includeAdditionalCoverages).Where(x => x.IsAdditionalCoverage() && x.AssociatedCoverageID == coverageId).ToList();

		/// <summary>
		/// Gets the first found coverage cov ID
		/// </summary>
		/// <param name="self">Covrages doc instance</param>
		/// <param name="covBaseType">Coverage type</param>
		/// <param name="includeAddlCovs">when true additional coverage docs are also included in search of coverage</param>
		/// <returns></returns>
		public static int GetFirstID(this ICoveragesDoc self, CovBaseType? covBaseType, bool includeAddlCovs) => self.GetList(includeAddlCovs).FirstOrDefault(x => !covBaseType.HasValue || x.Type == covBaseType.Value)?.ID ?? 0;

		/// <summary>
		/// Gets the Coverage Type from the Coverage ID
		/// </summary>
		/// <param name="self">Coverages doc instance</param>
		/// <param name="covID">Coverage id</param>
		/// <returns></returns>
		public static CovBaseType GetCoverageTypeFromID(this ICoveragesDoc self, int covID) => self.GetByID(covID)?.Type ?? 0;
		
		/// <summary>
		/// Retrieves first coverage document defined by percentOfId
		/// </summary>
		/// <param name="self">Covrages doc instance</param>
		/// <param name="percentOfId">percentage id</param>
		/// <param name="coverageWithPercentOfId">out parameter of coverage with given percentage id</param>
		/// <returns>true if coverage with specified percent of id is found</returns>
		public static bool GetFirstCoverageWithPercentOfId(this ICoveragesDoc self, int percentOfId, out ICoverageDoc coverageWithPercentOfId) {
			// Matches on PolicyLimitPercentOfRefID and takes the first hit in Items order. The out
			// value is null when nothing matches.
			coverageWithPercentOfId = self.Items.FirstOrDefault(coverageDoc => coverageDoc.PolicyLimitPercentOfRefID == percentOfId);

			return coverageWithPercentOfId != null;
		}

		/// <summary>
		/// Determines if additional amount of insurance should be checked for fema
		/// </summary>
		/// <param name="self"></param>
		/// <returns></returns>
		public static bool ShouldAddlAmountInsuranceBeCheckedForFema(this ICoveragesDoc self) {
			var structural = self.GetFirstStructural();
			var otherStructures = self.GetFirstOtherStructures();

			// True only when both types are present and the other structures coverage does not
			// share its limit with the first structural coverage. Any later structural coverages
			// are not considered.
			return structural != null && otherStructures != null && otherStructures.SharedLimitRefID != structural.ID;
		}

		/// <summary>
		/// Gets rounded ACV valuation of the first structural coverage document
		/// </summary>
		/// <param name="self"></param>
		/// <returns></returns>
		public static double GetFirstStructuralACVValuation(this ICoveragesDoc self) {
			var structural = self.GetFirstStructural();
			// Returns 0.0 when there is no structural coverage, so an absent coverage and a zero
			// valuation look the same to callers.
			return structural != null ? structural.LossRecapData.GetRounded_ValACV() : 0.0;
		}

		/// <summary>
		/// Gets rounded RCV valuation of the first structural coverage document
		/// </summary>
		/// <param name="self"></param>
		/// <returns></returns>
		public static double GetFirstStructuralRCVValuation(this ICoveragesDoc self) {
			var structural = self.GetFirstStructural();
			return structural != null ? structural.LossRecapData.GetRounded_ValRCV() : 0.0;
		}

		/// <summary>
		/// Gets rounded ACV valuation of the first contents coverage document
		/// </summary>
		/// <param name="self"></param>
		/// <returns></returns>
		public static double GetFirstContentsACVValuation(this ICoveragesDoc self) {
			var content = self.GetFirstContents();
			return content != null ? content.LossRecapData.GetRounded_ValACV() : 0.0;
		}

		/// <summary>
		/// Gets rounded RCV valuation of the first contents coverage document
		/// </summary>
		/// <param name="self"></param>
		/// <returns></returns>
		public static double GetFirstContentsRCVValuation(this ICoveragesDoc self) {
			var content = self.GetFirstContents();
			return content != null ? content.LossRecapData.GetRounded_ValRCV() : 0.0;
		}

		/// <summary>
		/// Gets rounded RCV claim of the first contents coverage document
		/// </summary>
		/// <param name="self"></param>
		/// <returns></returns>
		public static double GetFirstContentsRCVClaim(this ICoveragesDoc self) {
			var content = self.GetFirstContents();
			return content != null ? content.LossRecapData.GetRounded_RCVClaim() : 0.0;
		}

		/// <summary>
		/// Gets capped value of total loss of use coverage
		/// </summary>
		/// <param name="self"></param>
		/// <returns></returns>
		public static double GetLossOfUseClaim(this ICoveragesDoc self) {
			var lossOfUseTotal = self.LossOfUseTotal;
			var lossOfUseCovLimit = self.LossOfUseCovLimit;
			// Caps the loss of use total at the coverage limit. For example, a total of 5,000 with
			// a limit of 3,000 gives 3,000, while a total of 2,000 gives 2,000.
			return lossOfUseTotal > lossOfUseCovLimit ? lossOfUseCovLimit : lossOfUseTotal;
		}
		
		/// <summary>
		/// Retrieves list of coverage ids
		/// </summary>
		/// <param name="self">Covrages doc instance</param>
		/// <param name="includeAddlCovs">when true additional coverage docs are also included in list</param>
		/// <returns>list of ids</returns>
		public static IntLists GetCoverageIDs(this ICoveragesDoc self, bool includeAddlCovs) {
			// Capacity is sized to all items even when additional coverages are filtered out, so
			// it is only an upper bound.
			var ids = new IntLists(self.Items.Count);
			var allCoverages = self.GetList(includeAddlCovs);
			ids.AddRange(allCoverages.Select(item => item.ID));

			return ids;
		}

		/// <summary>
		/// Retrieves additional upgrade coverage ids
		/// </summary>
		/// <param name="self">Covrages doc instance</param>
		/// <returns>dictionary of additional coverage Id to associated coverage Id</returns>
		public static Dictionary<int, int> GetAdditionalUpgradeCoverageIDs(this ICoveragesDoc self) {
			var additionalUpgradeCoverages = new Dictionary<int, int>();
			var allCoverages = self.GetList(true);
			foreach (var coverage in allCoverages) {
				if (coverage.IsAdditionalUpgradeCoverage()) {
					// Dictionary.Add throws ArgumentException on a repeated key, so additional
					// upgrade coverage IDs must be unique.
					additionalUpgradeCoverages.Add(coverage.ID, coverage.AssociatedCoverageID);
				}
			}
			return additionalUpgradeCoverages;
		}

		/// <summary>
		/// Finds all additional coverage docs identfied by covID and AdditionalCoverageSubjectToPrimaryCoverageLimit
		/// </summary>
		/// <param name="self">Covrages doc instance</param>
		/// <param name="covID">Id of primary coverage</param>
		/// <param name="addlCovIDs">list of additional coverage Ids</param>
		/// <returns>true if any found</returns>
		public static bool GetAdditionalCovsSubjectToPrimaryLimit(this ICoveragesDoc self, int covID, out IntLists addlCovIDs) {
			// addlCovIDs stays null, not an empty list, when nothing matches. The return value
			// mirrors that.
			addlCovIDs = null;
			var coveragesSubjectToPrimary = self.GetList(true)
												.Where(x => x.IsAdditionalCoverage() && x.AssociatedCoverageID == covID && x.AdditionalCoverageSubjectToPrimaryCoverageLimit)
												.Select(addlCov => addlCov.ID).ToList();
			if (coveragesSubjectToPrimary.Any()) {
				addlCovIDs = coveragesSubjectToPrimary;
			}

			return addlCovIDs != null;
		}

		/// <summary>
		/// Sets shared deductible reference id of all primary coverage objects to the first coverage
		/// </summary>
		/// <param name="self">Covrages doc instance</param>
		public static void SetSharedDeductibleRefIDToFirstCoverage(this ICoveragesDoc self) {
			// GetList(false) excludes additional coverages, so only primary coverages are changed
			// and additional coverages keep their deductible values. The first primary coverage in
			// Items order gets a reference of 0. Every later one points at its ID and has
			// Deductible, PolicyDeductible and DeductibleCredit set to 0. An empty list leaves
			// everything unchanged.
			var covDocsIncludingAdditionalCoverages = self.GetList(false);
			if (covDocsIncludingAdditionalCoverages.Any()) {
				var firstCoverageDoc = covDocsIncludingAdditionalCoverages.First();
				var firstCoverageId = firstCoverageDoc.ID;
				firstCoverageDoc.SharedDeductibleRefID = 0;

				foreach (var coverage in covDocsIncludingAdditionalCoverages.Skip(1)) {
					coverage.SharedDeductibleRefID = firstCoverageId;
					coverage.Deductible = 0.0;
					coverage.PolicyDeductible = 0.0;
					coverage.DeductibleCredit = 0.0;
				}
			}
		}
	}
}
