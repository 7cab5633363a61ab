/*
 * Wraps an estimate's coverage and loss data in view models and keeps that data consistent as
 * deductibles, limits and coverages change. UpdateCoverages builds coverage and combined-coverage
 * models from the estimate's CoverageDoc and CombinedCoverageDoc lists and refills three cached
 * lists in place. For FEMA flood estimates it also sets each coverage's read-only state, filters
 * some Property Removed entries and sorts the combined list. Global deductible values are read
 * from and written to the first coverage model, and each write re-links the other coverages'
 * SharedDeductibleRefID to it. Deductible choices and the selected choice index are built on first
 * read and then cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Interface.ITables;
using Core.Sys.XactDocs;
using Shared.Extensions;
using Shared.Res;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;
using Jalterel.Core.Project.Extensions.ProjDoc;
// The estimate operations' IsAvailable takes Jalterel's; the coverage type is the coverage documents' (Ixrerio.Data's).
using AvailableEnum = Jalterel.Core.Project.AvailableEnum;
using CovBaseType = Ixrerio.Data.CovBaseType;
using JRS = Jalterel.Core.ResourceStrings.Data.RS;

namespace Shared.Project
{
    /// <summary>
    /// this class is responsible for coordinating the 'shared' coverage and loss logic
    /// it provides 'data' from the estimate/pricelist and enforces flood business logic
    /// </summary>
    public class CoverageLossModel
    {
        /// <summary>
        /// Cached model lists stay null until the first UpdateCoverages, which creates all three at
        /// once. Later calls clear and refill the same list objects, so a caller holding a
        /// reference sees the new contents.
        /// </summary>
        List<CoverageModel> _coverages;
        List<CombinedCoverageModel> _combinedCoverages;
        List<BaseCoverageModel> _allCoverages;

        #region Container

        readonly EstData _estData;
        readonly IXm8EstimateOperations _xm8Operations;
        List<DeductibleChoice> _deductibleChoices;
        FloodCoverageDefaultsDoc _floodDefaultsDoc;
        /// <summary>
        /// Stays null until first read; after that the stored index is returned as is until it is
        /// set again.
        /// </summary>
        int? _selectedDeductibleIndex;
        FloodCoverageDefaultsDoc FloodDefaults
        {
            get
            {
                // The defaults doc is created once and cached. If the global data holds no
                // FloodCoverageDefaults entry, the empty doc is kept and the lookup is not
                // retried, so its FloodCoverages lookups later fall back to 0.
                if (_floodDefaultsDoc == null)
                {
                    _floodDefaultsDoc = new FloodCoverageDefaultsDoc();
                    if (_estData.Xm8State.CoreTables.GlobalData.Get(
                        Core.Interface.ITables.GlobalDataType.FloodCoverageDefaults, out Core.Sys.XactDoc docData) && docData != null)
                    {
                        _floodDefaultsDoc.CloneReferenceFrom(docData);
                    }
                }
                return _floodDefaultsDoc;
            }
        }

        #region Deductible Credit

        public bool IsDeductibleCreditAvailable =>
                _xm8Operations.IsAvailable(AvailableEnum.DeductibleCredit);

        public bool IsDeductibleCreditBasedOnXmlAttributeAvailable
        {
            get
            {
                // Both conditions must hold: the estimate operations must allow the XML-attribute
                // mode, and the first coverage must flag the credit for display. If there are no
                // coverages, the null-conditional chain yields null, which is not true, so the
                // result is false.
                return _xm8Operations.IsAvailable(AvailableEnum.DeductibleCreditBasedOnXmlAttribute) &&
                    Coverages?.FirstOrDefault()?.ShowAvailableDeductibleCreditInUI == true;
            }
        }
        public bool ShouldShowAvailableDeductibleCredit => IsDeductibleCreditBasedOnXmlAttributeAvailable;
        /// <summary>
        /// Reads from the first coverage only; with no coverages it is 0.
        /// </summary>
        public double AvailableDeductibleCredit => Coverages?.FirstOrDefault()?.AvailableDeductibleCredit ?? 0;
        // The labels Jalterel's DeductibleLabel chooses, asked through the estimate operations (EstData hands no
        // general data provider).
        public string DeductibleCreditLabel =>
            IsDeductibleCreditBasedOnXmlAttributeAvailable ? JRS.DEDUCTIBLE_REDUCTION_AMOUNT :
            _xm8Operations.IsAvailable(AvailableEnum.DeductibleCreditBasedOnXmlAttribute) ? JRS.APPLIED_DRA :
            _xm8Operations.IsAvailable(AvailableEnum.DeductibleRewardDisplay) ? JRS.DEDUCTIBLE_REWARD : JRS.DEDUCTIBLE_CREDIT;
        /// <summary>
        /// Unlike DeductibleCreditLabel, this depends only on the availability flag, not on the
        /// first coverage's display setting.
        /// </summary>
        public string DeductibleCreditAvailableLabel =>
            _xm8Operations.IsAvailable(AvailableEnum.DeductibleCreditBasedOnXmlAttribute) ? JRS.AVAILABLE_DRA : JRS.AVAILABLE_DEDUCTIBLE_CREDIT;

        #endregion Deductible Credit

        public bool UseChoicesForPolicyDeductible { get; set; } = false;

        /// <summary>
        /// IsFema is read once here. A later change to the estimate's flood flag is not seen until
        /// a new model is built, and UpdateCoverages keys its FEMA handling on this cached value.
        /// </summary>
        public CoverageLossModel(
            EstData estData,
            IXm8EstimateOperations xm8Operations,
            bool isXactContentsInstance)
        {
            _estData = estData;
            _xm8Operations = xm8Operations;
            IsFema = _estData.EstimateDoc.Info.IsFemaFlood;
            IsXactContentsInstance = isXactContentsInstance;
        }

        /// <summary>
        /// An estimate with a parent is treated as read-only. UpdateCoverages ORs this into every
        /// plain coverage model.
        /// </summary>
        public bool IsReadOnly => _estData.EstimateDoc.Info.HasParent;

        public bool IsFema { get; private set; }

        public bool IsXactContentsInstance { get; private set; }

        public CovLossInfoDoc CovInfo => _estData.EstimateDoc.Adm.CoverageLossInfo;

        public EstData EstimateData => _estData;

        public List<CoverageModel> Coverages
        {
            get
            {
                if (_coverages == null)
                {
                    UpdateCoverages();
                }
                return _coverages;
            }
        }

        public List<BaseCoverageModel> AllCoverages
        {
            get
            {
                if (_allCoverages == null)
                {
                    UpdateCoverages();
                }
                return _allCoverages;
            }
        }

        public List<CombinedCoverageModel> CombinedCoverages
        {
            get
            {
                if (_combinedCoverages == null)
                {
                    UpdateCoverages();
                }
                return _combinedCoverages;
            }
        }

        /// <summary>
        /// Indices outside 0..Count-1, including -1 for "no selection", are ignored.
        /// </summary>
        public void RemoveCoverage(int row)
        {
            if (row > -1 && row < Coverages.Count)
            {
                RemoveCoverageWithId(Coverages[row].ID);
            }
        }

        /// <summary>
        /// do not try to use model.instance.Coverage in foreach if removing items from list instance
        /// use this method instead
        /// </summary>
        public void RemoveCoverageWithId(int id)
        {
            // The model is found before the rebuild because its CoverageDoc is what is removed
            // from the estimate's items below.
            var model = Coverages.FirstOrDefault(cov => cov.ID == id);

            if (model != null)
            {
                // The rebuild replaces the list contents in place. Calling this while enumerating
                // Coverages or AllCoverages would therefore modify the list under the enumerator,
                // and List<T> throws InvalidOperationException in that case.
                UpdateCoverages();

                Coverages.RemoveAll(cov => cov.ID == id);
                AllCoverages.RemoveAll(cov => cov.ID == id);

                // Removing the doc from the estimate is what makes the removal survive the next
                // UpdateCoverages. Removing only from the cached lists would bring the coverage
                // back on the next rebuild.
                _estData.EstimateDoc.Adm.CoverageLossInfo.Coverages.Items.Remove(model.CoverageDoc);
            }
        }

        #region Global Properties

        public bool ApplyDeductible
        {
            get { return CovInfo.ApplyDeductibleAcrossAllCoveragesUI; }
            set
            {
                // The shared-deductible links are recomputed only on a real change, since the
                // refresh rewrites every coverage's SharedDeductibleRefID.
                if (CovInfo.ApplyDeductibleAcrossAllCoveragesUI != value)
                {
                    CovInfo.ApplyDeductibleAcrossAllCoveragesUI = value;
                    UpdateSharedDeductibleRefId();
                }
            }
        }

        public bool CanEditApplyDeductible
        {
            get
            {
                return !IsReadOnly && _xm8Operations.IsAvailable(AvailableEnum.CanEditApplyDeductibleAcrossAllCoverages);
            }
        }


        public bool ApplyLimits
        {
            get { return _estData.EstimateDoc.Adm.CoverageLossInfo.Coverages.ApplyLimits; }
            set
            {
                if (_estData.EstimateDoc.Adm.CoverageLossInfo.Coverages.ApplyLimits != value)
                {
                    _estData.EstimateDoc.Adm.CoverageLossInfo.Coverages.ApplyLimits = value;
                }
            }
        }

        public bool CanEditApplyLimits
        {
            get
            {
                return !IsReadOnly && _xm8Operations.IsAvailable(AvailableEnum.CanEditApplyLimits);
            }
        }

        public bool FloodIsSupplement
        {
            get { return _estData.EstimateDoc.Adm.CoverageLossInfo.Coverages.FloodIsSupplement; }
            set
            {
                if (_estData.EstimateDoc.Adm.CoverageLossInfo.Coverages.FloodIsSupplement != value)
                {
                    _estData.EstimateDoc.Adm.CoverageLossInfo.Coverages.FloodIsSupplement = value;
                }
            }
        }

        public double PolicyDeductible
        {
            // This and the next two values live on the first coverage model. They read 0 when
            // there are no coverages, and writes do nothing in that case.
            get { return Coverages?.FirstOrDefault()?.PolicyDeductible ?? 0; }
            set
            {
                var coverageModel = Coverages?.FirstOrDefault();
                if (coverageModel != null)
                {
                    coverageModel.PolicyDeductible = value;
                    // Re-links the other coverages to the first one after the change (see
                    // UpdateSharedDeductibleRefId).
                    UpdateSharedDeductibleRefId();
                }
            }
        }

        public double DeductibleCredit
        {
            get { return Coverages?.FirstOrDefault()?.DeductibleCredit ?? 0; }
            set
            {
                var coverageModel = Coverages?.FirstOrDefault();
                if (coverageModel != null)
                {
                    coverageModel.DeductibleCredit = value;
                    UpdateSharedDeductibleRefId();
                }
            }
        }

        public double Deductible
        {
            get { return Coverages?.FirstOrDefault()?.Deductible ?? 0; }
            set
            {
                var coverageModel = Coverages?.FirstOrDefault();
                if (coverageModel != null)
                {
                    coverageModel.Deductible = value;
                    UpdateSharedDeductibleRefId();
                }
            }
        }

        public int SelectedDeductibleIndex
        {
            get
            {
                // The index is computed lazily. It is -1 when there are no choices or when no
                // non-zero choice equals the editable deductible.
                if (!_selectedDeductibleIndex.HasValue)
                {
                    _selectedDeductibleIndex = GetIndexMatchingDeductibleValue();
                }

                return _selectedDeductibleIndex.Value;
            }
            set { _selectedDeductibleIndex = value; }
        }

        public List<DeductibleChoice> DeductibleChoices
        {
            get
            {
                // The field is assigned before GetIndexMatchingDeductibleValue runs. That call
                // reads DeductibleChoices again, so it gets this list instead of re-entering the
                // build. With no DeductChoices the property stays null.
                if (_deductibleChoices == null && CovInfo.DeductChoices.Count() > 0)
                {
                    _deductibleChoices = CovInfo.DeductChoices.Select(choice => new DeductibleChoice(choice.Description, choice.Amount, false)).ToList();
                    // A "specify amount" entry is always appended last with amount 0. Because
                    // matching ignores zero amounts, this entry is only selected through the
                    // branch below.
                    _deductibleChoices.Insert(_deductibleChoices.Count(), new DeductibleChoice(RS.SPECIFY_AMOUNT, 0, true));

                    // Add the custom deducitble choice if the value does not match any available choices
                    if (GetIndexMatchingDeductibleValue() == -1)
                    {
                        // Example: choices 500 and 1000 with a deductible of 750 find no match.
                        // The last entry's amount becomes 750 and the selected index becomes 2.
                        var value = UseChoicesForPolicyDeductible ? PolicyDeductible : Deductible;
                        _deductibleChoices.Last().Amount = value;
                        _selectedDeductibleIndex = _deductibleChoices.Count() - 1;
                    }
                }

                return _deductibleChoices;
            }
        }

        public bool IsDeductibleChoicesVisible => CovInfo.ApplyDeductibleAcrossAllCoveragesUI && CovInfo.DeductChoices.Count() > 0;

        #endregion Global Properties

        #endregion Container

        #region Methods

        /// <summary>
        /// You must call this any time you do a mass CoverageDoc add/delete
        /// </summary>
        public void UpdateCoverages()
        {
            // The lists are created only once and then cleared on each call, so their identities
            // never change after the first rebuild.
            if (_coverages == null)
            {
                InitCoverageLists();
            }
            ClearCoverageLists();

            var coverageModels = CreateCoverageModels(_estData.EstimateDoc.Adm.CoverageLossInfo.Coverages.Items.Cast<CoverageDoc>());
            var combinedCoverageModels = CreateCombinedCoverageModels(_estData.EstimateDoc.Adm.CoverageLossInfo.CombinedCoverages);
            // Union drops duplicate entries by default equality, which keeps AllCoverages free of
            // repeated model instances.
            var allCoverageModels =
                new List<BaseCoverageModel>(coverageModels).Union(combinedCoverageModels);
            if (IsFema)
            {
                UpdateFemaCoverages(coverageModels);
                allCoverageModels = FilterAllCoverages(allCoverageModels);
            }

            // This runs after the FEMA pass, so the FEMA pass setting Building or Personal
            // Property editable can never unlock an estimate that has a parent.
            coverageModels.ForEach(model => model.IsReadOnly |= _estData.EstimateDoc.Info.HasParent);
            _coverages.AddRange(coverageModels);
            _combinedCoverages.AddRange(combinedCoverageModels);
            _allCoverages.AddRange(allCoverageModels);

            // The sort runs on every rebuild, FEMA or not, so AllCoverages always has this
            // ordering.
            SortAllCoverages();
        }

        /// <summary>
        /// Filtering happens only when some coverage name ContainsAll three components: Property
        /// Removed, Building and Personal Property. In that case names that ContainsAll either pair
        /// (Property Removed with Personal Property, or Property Removed with Building) are
        /// dropped, unless they also contain all three.
        /// </summary>
        IEnumerable<BaseCoverageModel> FilterAllCoverages(IEnumerable<BaseCoverageModel> allCoverages)
        {
            var coveragesToExclude = new List<IEnumerable<string>>
            {
                new List<string>
                {
                    "Property Removed",
                    "Personal Property"
                },
                new List<string>
                {
                    "Property Removed",
                    "Building"
                }
            };

            var coveragesToInclude = new List<string>
            {
                "Property Removed",
                "Building",
                "Personal Property"
            };

            var hasPropertyRemoved = HasCoverageWithNameComponents(allCoverages, coveragesToInclude);

            if (!hasPropertyRemoved) return allCoverages;

            return FilterCoveragesByName(allCoverages, coveragesToExclude, coveragesToInclude);
        }

        bool HasCoverageWithNameComponents(IEnumerable<BaseCoverageModel> coverages,
            IEnumerable<string> components)
        {
            return coverages.Any(coverage => coverage.UntranslatedName.ContainsAll(components));
        }

        IEnumerable<BaseCoverageModel> FilterCoveragesByName(IEnumerable<BaseCoverageModel> coverages,
            IEnumerable<IEnumerable<string>> exclude,
            IEnumerable<string> include)
        {
            // A coverage is kept if its name has all include components, or if it matches none of
            // the exclude groups. The combined name therefore survives even though it also matches
            // both exclude pairs.
            return coverages.Where(coverage =>
                            coverage.UntranslatedName.ContainsAll(include) ||
                            !exclude.Any(ex => coverage.UntranslatedName.ContainsAll(ex)));
        }

        void SortAllCoverages()
        {
            // The ordering is: "Building" first, then names starting with "Property" in ordinal
            // order, then other names, then "ICC" last. Pairs of other names compare as 0. Because
            // List<T>.Sort is unstable, their relative order is not guaranteed to be kept.
            _allCoverages?.Sort((a, b) =>
            {
                if (a.UntranslatedName == "Building" ||
                    b.UntranslatedName == "Building")
                {
                    // Whichever side is "Building" sorts first. For example, a = "Building" and b
                    // = "ICC" returns -1.
                    return b.UntranslatedName == "Building" ? 1 : -1;
                }

                if (a.UntranslatedName == "ICC" ||
                    b.UntranslatedName == "ICC")
                {
                    return a.UntranslatedName == "ICC" ? 1 : -1;
                }

                Func<BaseCoverageModel, bool> checkStartsWithProperty =
                    coverage => coverage.UntranslatedName.StartsWith("Property", StringComparison.Ordinal);

                if (checkStartsWithProperty(a) && checkStartsWithProperty(b))
                {
                    return string.CompareOrdinal(a.UntranslatedName, b.UntranslatedName);
                }

                if (checkStartsWithProperty(a) || checkStartsWithProperty(b))
                {
                    // A "Property..." name sorts before any name that is neither Building, ICC nor
                    // Property-prefixed.
                    return checkStartsWithProperty(b) ? 1 : -1;
                }

                return 0;
            });
        }

        List<CoverageModel> CreateCoverageModels(IEnumerable<CoverageDoc> docs)
        {
            return docs.Select(doc => new CoverageModel(_estData, _xm8Operations, doc, IsXactContentsInstance)).ToList();
        }

        List<CombinedCoverageModel> CreateCombinedCoverageModels(IEnumerable<CombinedCoverageDoc> docs)
        {
            return docs.Select(doc => new CombinedCoverageModel(_estData, _xm8Operations, doc, IsXactContentsInstance)).ToList();
        }

        void InitCoverageLists()
        {
            _coverages = new List<CoverageModel>();
            _combinedCoverages = new List<CombinedCoverageModel>();
            _allCoverages = new List<BaseCoverageModel>();
        }

        void ClearCoverageLists()
        {
            _coverages.Clear();
            _combinedCoverages.Clear();
            _allCoverages.Clear();
        }

        void UpdateFemaCoverages(List<CoverageModel> coverageModels)
        {
            // We have to work with the CoverageDocs directly here

            foreach (var model in coverageModels)
            {
                switch ((CoverageId)model.CoverageDoc.ID)
                {
                    case CoverageId.Building:
                    case CoverageId.PersonalProperty:
                        // These are always editable. They are never edited from a value we read from flood default
                        model.IsReadOnly = false;
                        break;
                    case CoverageId.ICC:
                        // The ICC lock depends on the policy limit of the coverage with ID 1.
                        // CompareDoubles <= 0 locks ICC when that limit is zero or negative.
                        var icc = _estData.EstimateDoc.Adm.CoverageLossInfo.Coverages.GetByID(1);
                        // if the coverage with ID 1 has no policy limit we want to lock out the editable ICC field
                        model.IsReadOnly |= SysMath.CompareDoubles(icc.PolicyLimit, 0) <= 0;
                        // A locked ICC, whether locked here or already read-only, has its limit
                        // replaced from the flood defaults entry with ID 7, or 0 if that entry is
                        // absent.
                        if (model.IsReadOnly)
                        {
                            double d = FloodDefaults.FloodCoverages.FirstOrDefault(doc => doc.ID == 7)?.PolicyLimit ?? 0;
                            model.PolicyLimit = d;
                        }
                        break;
                    default: // the only editable coverages are Building, PP, and sometimes ICC
                        model.IsReadOnly = true;
                        break;
                }
            }
        }

        public void SetupDeductibleCredit()
        {
            // the check for if the deductible credit is 0 is required as we do not want to overwrite
            // the values that are taken from the estimate or the user's values entered
            if (IsDeductibleCreditBasedOnXmlAttributeAvailable
                && SysMath.CompareDoubles(DeductibleCredit, 0.0f) == 0)
            {
                // Goes through the DeductibleCredit setter, so the first coverage is updated and
                // the shared-deductible links are refreshed as well.
                DeductibleCredit = AvailableDeductibleCredit;
            }
        }

        #endregion

        /// <summary>
        /// need to call this after adding a new coverage.
        /// </summary>
        /// <returns>A new CoverageModel that is the CoverageDoc being applied to the model.</returns>
        public CoverageModel CreateNewCoverage()
        {
            // The new CoverageDoc is not added to the estimate's items or to the cached lists
            // here. It appears in Coverages only after it is added to the items and
            // UpdateCoverages runs.
            var model = new CoverageModel(_estData, _xm8Operations, new CoverageDoc(), IsXactContentsInstance);
            if (IsXactContentsInstance)
            {
                model.CoverageType = CovBaseType.Contents;
            }
            return model;
        }

        void UpdateSharedDeductibleRefId()
        {
            // The first coverage in this list owns the shared deductible. It gets 0, and every
            // later coverage gets the first coverage's ID when ApplyDeductible is on, or 0 when it
            // is off. Example: IDs 3, 5 and 8 with ApplyDeductible on become 0, 3 and 3.
            var list = _estData.EstimateDoc.Adm.CoverageLossInfo.Coverages.GetList(false);
            var firstCoverage = list.FirstOrDefault();

            if (firstCoverage != null)
            {
                int count;

                count = CovInfo.ApplyDeductibleAcrossAllCoveragesUI ? firstCoverage.ID : 0;

                firstCoverage.SharedDeductibleRefID = 0;
                var otherCoverages = list.Skip(1);
                foreach (var coverage in otherCoverages)
                {
                    coverage.SharedDeductibleRefID = count;
                }
            }
        }

        private int GetIndexMatchingDeductibleValue()
        {
            // DeductibleChoices is null when the estimate has no DeductChoices. In that case there
            // is nothing to match.
            if (DeductibleChoices == null) { return -1; }

            // What value is editable?
            var deductibleToMatch = UseChoicesForPolicyDeductible ? PolicyDeductible : Deductible;

            // The comparisons with double.Epsilon make this an exact match, and choices with
            // amount 0 never match. A deductible of 0 therefore always yields -1.
            int index = DeductibleChoices.FindIndex(deductibleChoice =>
                Math.Abs(deductibleChoice.Amount - deductibleToMatch) < double.Epsilon &&
                Math.Abs(deductibleChoice.Amount - (double)0) > double.Epsilon);

            return index;
        }
    }
}
