/*
 * Wraps the coverage and loss section of an estimate's project document for editing: it builds
 * coverage models from the document and exposes deductible, limit and supplement settings that
 * read and write the document directly. The three model lists are filled together by
 * UpdateCoverages on first access, which also applies FEMA flood read-only rules, filters the
 * combined list and sorts it. Deductible setters write to the first coverage and then call
 * UpdateSharedDeductibleRefId, so that the other coverages point at the first one while
 * apply-across-all is on. Deductible choices are built once from the document's choices, with a
 * trailing specify-amount entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Interface.ITables;
using Shared.Extensions;
using Shared.Res;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;
using AvailableEnum = Jalterel.Core.Project.AvailableEnum;

namespace Shared.Project
{
    public class CoverageLossModel
    {
        /// <summary>
        /// IsFema is captured once here, so later changes to the document's flood flag do not
        /// affect it.
        /// </summary>
        public CoverageLossModel(EstData estData, IXm8EstimateOperations xm8Operations)
        {
            _estData = estData;
            _xm8Operations = xm8Operations;
            IsFema = ((ProjectDoc)_estData.EstimateDoc).Info.IsFemaFlood;
        }

        /// <summary>
        /// The same parent check also forces every coverage model read-only in UpdateCoverages.
        /// </summary>
        public bool IsReadOnly => ((ProjectDoc)_estData.EstimateDoc).Info.HasParent;
        public bool IsFema { get; private set; }

        /// <summary>
        /// Loaded from global data on first access and cached; it is read only for the ICC case in
        /// UpdateFemaCoverages.
        /// </summary>
        private FloodCoverageDefaultsDoc FloodDefaults
        {
            get
            {
                if (_floodDefaultsDoc == null)
                {
                    ((ICoreState)_estData.Xm8State).CoreTables.GlobalData
                        .Get(GlobalDataType.FloodCoverageDefaults, out byte[] bytes);
                    _floodDefaultsDoc = new FloodCoverageDefaultsDoc();
                    _floodDefaultsDoc.Load(bytes, true);
                }

                return _floodDefaultsDoc;
            }
        }

        public bool IsDeductibleCreditAvailable => _xm8Operations.IsAvailable(AvailableEnum.DeductibleCredit);

        /// <summary>
        /// Reading Coverages may trigger UpdateCoverages. The property is false when there are no
        /// coverages, even if the feature is available.
        /// </summary>
        public bool IsDeductibleCreditBasedOnXmlAttributeAvailable =>
            _xm8Operations.IsAvailable(AvailableEnum.DeductibleCreditBasedOnXmlAttribute) &&
            (Coverages.FirstOrDefault()?.ShowAvailableDeductibleCreditInUI ?? false);

        public bool ShouldShowAvailableDeductibleCredit => IsDeductibleCreditBasedOnXmlAttributeAvailable;
        public double AvailableDeductibleCredit => Coverages.FirstOrDefault()?.AvailableDeductibleCredit ?? 0.0;

        public string DeductibleCreditLabel =>
            DeductibleLabel.GetDeductibleCreditLabel(
                _estData.GetGeneralDataProvider(),
                IsDeductibleCreditBasedOnXmlAttributeAvailable
            );

        public string DeductibleCreditAvailableLabel =>
            DeductibleLabel.GetDeductibleCreditAvailableLabel(_estData.GetGeneralDataProvider());

        public bool UseChoicesForPolicyDeductible { get; set; }

        public CovLossInfoDoc CovInfo => ((ProjectDoc)_estData.EstimateDoc).Adm.CoverageLossInfo;

        public EstData EstimateData => _estData;

        /// <summary>
        /// All three lists are created and filled by the same UpdateCoverages call, so the first
        /// access to any one of them fills the other two as well.
        /// </summary>
        public List<CoverageModel> Coverages
        {
            get
            {
                if (_coverages == null)
                    UpdateCoverages();

                return _coverages;
            }
        }

        public List<BaseCoverageModel> AllCoverages
        {
            get
            {
                if (_allCoverages == null)
                    UpdateCoverages();

                return _allCoverages;
            }
        }

        public List<CombinedCoverageModel> CombinedCoverages
        {
            get
            {
                if (_combinedCoverages == null)
                    UpdateCoverages();

                return _combinedCoverages;
            }
        }

        /// <summary>
        /// An out-of-range row is ignored. The coverage is captured before UpdateCoverages rebuilds
        /// the lists from the document, so the document item removed is the one shown at that row
        /// when the call is made.
        /// </summary>
        public void RemoveCoverage(int row)
        {
            if (row > -1 && row < Coverages.Count)
            {
                CoverageModel coverage = Coverages[row];
                UpdateCoverages();
                AllCoverages.Remove(Coverages[row]);
                Coverages.RemoveAt(row);
                ((ProjectDoc)_estData.EstimateDoc).Adm.CoverageLossInfo.Coverages.Items.Remove(coverage.CoverageDoc);
            }
        }

        /// <summary>
        /// FindIndex returns -1 when no ID matches, and RemoveCoverage ignores -1, so an unknown ID
        /// does nothing.
        /// </summary>
        public void RemoveCoverageWithId(int id)
        {
            RemoveCoverage(Coverages.FindIndex(coverage => coverage.ID == id));
        }

        /// <summary>
        /// The shared deductible references are recomputed only when the flag actually changes.
        /// </summary>
        public bool ApplyDeductible
        {
            get => CovInfo.ApplyDeductibleAcrossAllCoveragesUI;
            set
            {
                if (CovInfo.ApplyDeductibleAcrossAllCoveragesUI != value)
                {
                    CovInfo.ApplyDeductibleAcrossAllCoveragesUI = value;
                    UpdateSharedDeductibleRefId();
                }
            }
        }

        public bool CanEditApplyDeductible => !IsReadOnly && _xm8Operations.IsAvailable(AvailableEnum.ApplyCoverageDeductible);

        public bool ApplyLimits
        {
            get => ((ProjectDoc)_estData.EstimateDoc).Adm.CoverageLossInfo.Coverages.ApplyLimits;
            set
            {
                if (((ProjectDoc)_estData.EstimateDoc).Adm.CoverageLossInfo.Coverages.ApplyLimits != value)
                {
                    ((ProjectDoc)_estData.EstimateDoc).Adm.CoverageLossInfo.Coverages.ApplyLimits = value;
                }
            }
        }

        public bool CanEditApplyLimits => !IsReadOnly && _xm8Operations.IsAvailable(AvailableEnum.ApplyCoverageLimit);

        public bool FloodIsSupplement
        {
            get => ((ProjectDoc)_estData.EstimateDoc).Adm.CoverageLossInfo.Coverages.FloodIsSupplement;
            set
            {
                if (((ProjectDoc)_estData.EstimateDoc).Adm.CoverageLossInfo.Coverages.FloodIsSupplement != value)
                {
                    ((ProjectDoc)_estData.EstimateDoc).Adm.CoverageLossInfo.Coverages.FloodIsSupplement = value;
                }
            }
        }

        /// <summary>
        /// Reads and writes go through the first coverage. With no coverages, the getter returns 0
        /// and the setter does nothing.
        /// </summary>
        public double PolicyDeductible
        {
            get => Coverages.FirstOrDefault()?.PolicyDeductible ?? 0.0;
            set
            {
                CoverageModel first = Coverages.FirstOrDefault();
                if (first != null)
                {
                    first.PolicyDeductible = value;
                    UpdateSharedDeductibleRefId();
                }
            }
        }

        public double DeductibleCredit
        {
            get => Coverages.FirstOrDefault()?.DeductibleCredit ?? 0.0;
            set
            {
                CoverageModel first = Coverages.FirstOrDefault();
                if (first != null)
                {
                    first.DeductibleCredit = value;
                    UpdateSharedDeductibleRefId();
                }
            }
        }

        public double Deductible
        {
            get => Coverages.FirstOrDefault()?.Deductible ?? 0.0;
            set
            {
                CoverageModel first = Coverages.FirstOrDefault();
                if (first != null)
                {
                    first.Deductible = value;
                    UpdateSharedDeductibleRefId();
                }
            }
        }

        /// <summary>
        /// Computed on the first read and cached; -1 means no choice matches. Building
        /// DeductibleChoices inside that call may set the field first, but the returned value
        /// overwrites it. For example, with a deductible of 0 and no preset match, the specify
        /// entry gets amount 0, the match rejects zero amounts, and the index ends up as -1.
        /// </summary>
        public int SelectedDeductibleIndex
        {
            get => _selectedDeductibleIndex ?? (_selectedDeductibleIndex = GetIndexMatchingDeductibleValue()).Value;
            set => _selectedDeductibleIndex = value;
        }

        /// <summary>
        /// The list stays null and is rechecked on each access until the document has choices. When
        /// the current value matches no preset, it is copied into the specify-amount entry and that
        /// entry is selected. For example, presets of 500 and 1000 with a deductible of 750 give
        /// [500, 1000, specify=750] and select index 2.
        /// </summary>
        public List<DeductibleChoice> DeductibleChoices
        {
            get
            {
                if (_deductibleChoices == null && CovInfo.DeductChoices.Count() > 0)
                {
                    _deductibleChoices = CovInfo.DeductChoices
                        .Select(choice => new DeductibleChoice(choice.Description, choice.Amount, false))
                        .ToList();

                    // Inserting at Count appends the entry, so the specify-amount choice is always
                    // last.
                    _deductibleChoices.Insert(_deductibleChoices.Count(), new DeductibleChoice(RS.SPECIFY_AMOUNT, 0.0, true));

                    if (GetIndexMatchingDeductibleValue() == -1)
                    {
                        double amount = UseChoicesForPolicyDeductible ? PolicyDeductible : Deductible;
                        _deductibleChoices.Last().Amount = amount;
                        _selectedDeductibleIndex = _deductibleChoices.Count() - 1;
                    }
                }

                return _deductibleChoices;
            }
        }

        public bool IsDeductibleChoicesVisible => CovInfo.ApplyDeductibleAcrossAllCoveragesUI && CovInfo.DeductChoices.Count() > 0;

        /// <summary>
        /// The lists are created once and then cleared and refilled in place, so callers holding a
        /// list reference see the new contents.
        /// </summary>
        public void UpdateCoverages()
        {
            if (_coverages == null)
                InitCoverageLists();

            ClearCoverageLists();

            List<CoverageModel> coverageModels = CreateCoverageModels(((ProjectDoc)_estData.EstimateDoc).Adm.CoverageLossInfo.Coverages);
            List<CombinedCoverageModel> combinedCoverageModels =
                CreateCombinedCoverageModels(((ProjectDoc)_estData.EstimateDoc).Adm.CoverageLossInfo.CombinedCoverages);

            // Union drops items that compare equal, so a model present in both sources appears
            // once.
            IEnumerable<BaseCoverageModel> allCoverages = new List<BaseCoverageModel>(coverageModels).Union(combinedCoverageModels);

            // FEMA filtering applies only to the all-coverages list; Coverages keeps every model.
            if (IsFema)
            {
                UpdateFemaCoverages(coverageModels);
                allCoverages = FilterAllCoverages(allCoverages);
            }

            // Using |= means the parent check can only add read-only status. It never clears what
            // UpdateFemaCoverages set.
            coverageModels.ForEach(model => model.IsReadOnly |= ((ProjectDoc)_estData.EstimateDoc).Info.HasParent);

            _coverages.AddRange(coverageModels);
            _combinedCoverages.AddRange(combinedCoverageModels);
            _allCoverages.AddRange(allCoverages);

            SortAllCoverages();
        }

        /// <summary>
        /// Runs only when some name contains all three components. In that case, names containing
        /// just one of the excluded pairs are dropped, while names containing the full set are
        /// kept.
        /// </summary>
        private IEnumerable<BaseCoverageModel> FilterAllCoverages(IEnumerable<BaseCoverageModel> allCoverages)
        {
            var excludedCoverages = new List<IEnumerable<string>>
            {
                new List<string> { "Property Removed", "Personal Property" },
                new List<string> { "Property Removed", "Building" }
            };
            var includedCoverage = new List<string> { "Property Removed", "Building", "Personal Property" };

            return HasCoverageWithNameComponents(allCoverages, includedCoverage)
                ? FilterCoveragesByName(allCoverages, excludedCoverages, includedCoverage) 
                : allCoverages;
        }

        private bool HasCoverageWithNameComponents(IEnumerable<BaseCoverageModel> coverages, IEnumerable<string> components)
        {
            return coverages.Any(coverage => coverage.UntranslatedName.ContainsAll(components));
        }

        private IEnumerable<BaseCoverageModel> FilterCoveragesByName(IEnumerable<BaseCoverageModel> coverages, IEnumerable<IEnumerable<string>> exclude, IEnumerable<string> include)
        {
            // A coverage is kept if its name contains the whole include set, or if it contains
            // none of the exclude sets.
            return coverages.Where(coverage => coverage.UntranslatedName.ContainsAll(include) || !exclude.Any(ex => coverage.UntranslatedName.ContainsAll(ex)));
        }

        /// <summary>
        /// The resulting order is: Building first, then names starting with "Property" in ordinal
        /// order, then the rest, then ICC last. For example, [ICC, Contents, Property B, Building]
        /// becomes [Building, Property B, Contents, ICC]. List.Sort is not stable, so entries the
        /// comparer treats as equal may change order.
        /// </summary>
        private void SortAllCoverages()
        {
            _allCoverages?.Sort((BaseCoverageModel a, BaseCoverageModel b) =>
            {
                if (a.UntranslatedName == "Building" || b.UntranslatedName == "Building")
                {
                    return b.UntranslatedName == "Building"
                        ? 1
                        : -1;
                }

                if (a.UntranslatedName == "ICC" || b.UntranslatedName == "ICC")
                {
                    return a.UntranslatedName == "ICC"
                        ? 1
                        : -1;
                }

                Func<BaseCoverageModel, bool> startsWithProperty =
                    coverage => coverage.UntranslatedName.StartsWith("Property", StringComparison.Ordinal);

                if (startsWithProperty(a) && startsWithProperty(b))
                {
                    return string.CompareOrdinal(a.UntranslatedName, b.UntranslatedName);
                }

                if (startsWithProperty(a) || startsWithProperty(b))
                {
                    return startsWithProperty(b)
                        ? 1
                        : -1;
                }

                return 0;
            });
        }

        private List<CoverageModel> CreateCoverageModels(IEnumerable<CoverageDoc> docs)
        {
            return docs
                .Select(doc => new CoverageModel(_estData, _xm8Operations, doc))
                .ToList();
        }

        private List<CombinedCoverageModel> CreateCombinedCoverageModels(IEnumerable<CombinedCoverageDoc> docs)
        {
            return docs
                .Select(doc => new CombinedCoverageModel(_estData, _xm8Operations, doc))
                .ToList();
        }

        private void InitCoverageLists()
        {
            _coverages = new List<CoverageModel>();
            _combinedCoverages = new List<CombinedCoverageModel>();
            _allCoverages = new List<BaseCoverageModel>();
        }

        private void ClearCoverageLists()
        {
            _coverages.Clear();
            _combinedCoverages.Clear();
            _allCoverages.Clear();
        }

        /// <summary>
        /// Building and personal property stay editable, and every other coverage except ICC
        /// becomes read-only. ICC becomes read-only when the coverage with ID 1 has a policy limit
        /// of 0 or less. In that case its limit is replaced by the defaults entry with ID 7, or 0
        /// when that entry is absent.
        /// </summary>
        private void UpdateFemaCoverages(List<CoverageModel> coverageModels)
        {
            foreach (CoverageModel coverage in coverageModels)
            {
                switch ((CoverageId)coverage.CoverageDoc.ID)
                {
                    case CoverageId.Building:
                    case CoverageId.PersonalProperty:
                        coverage.IsReadOnly = false;
                        break;

                    case CoverageId.ICC:
                        ICoverageDoc coverageDoc = ((ProjectDoc)_estData.EstimateDoc).Adm.CoverageLossInfo.Coverages.GetByID(1);
                        // With |=, ICC stays read-only if it already was, whatever the limit of
                        // coverage 1.
                        coverage.IsReadOnly |= coverageDoc.PolicyLimit.CompareDoubles(0) <= 0;
                        if (coverage.IsReadOnly)
                        {
                            double value = FloodDefaults.FloodCoverages.FirstOrDefault(doc => doc.ID == 7)?.PolicyLimit ?? 0.0;
                            coverage.PolicyLimit = value;
                        }
                        break;
                    default:
                        coverage.IsReadOnly = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the credit only while it is zero, so a value already entered is kept. The write
        /// goes through the DeductibleCredit setter, which also updates the shared deductible
        /// references.
        /// </summary>
        public void SetupDeductibleCredit()
        {
            if (IsDeductibleCreditBasedOnXmlAttributeAvailable &&
                DeductibleCredit.CompareDoubles(0) == 0)
            {
                DeductibleCredit = AvailableDeductibleCredit;
            }
        }

        /// <summary>
        /// The new model and its document are not added to the document or to any of the lists.
        /// </summary>
        public CoverageModel CreateNewCoverage()
        {
            return new CoverageModel(_estData, _xm8Operations, new CoverageDoc());
        }

        /// <summary>
        /// The first coverage in the list is the owner and always gets 0. Each later coverage gets
        /// the owner's ID while apply-across-all is on, otherwise 0. For example, IDs 4, 5 and 9
        /// with the flag on give 0, 4 and 4.
        /// </summary>
        private void UpdateSharedDeductibleRefId()
        {
            List<ICoverageDoc> coverages = CovInfo.Coverages.GetList(includeRequired: false);
            ICoverageDoc firstCoverageDoc = coverages.FirstOrDefault();
            if (firstCoverageDoc != null)
            {
                int sharedDeductibleRefId = CovInfo.ApplyDeductibleAcrossAllCoveragesUI ? firstCoverageDoc.ID : 0;
                firstCoverageDoc.SharedDeductibleRefID = 0;
                foreach (ICoverageDoc coverageDoc in coverages.Skip(1))
                {
                    coverageDoc.SharedDeductibleRefID = sharedDeductibleRefId;
                }
            }
        }

        /// <summary>
        /// Returns -1 when there are no choices. Double.Epsilon is the smallest positive double, so
        /// the first test amounts to exact equality. The second test stops a zero amount, such as
        /// an unfilled specify entry, from ever matching.
        /// </summary>
        private int GetIndexMatchingDeductibleValue()
        {
            if (DeductibleChoices == null)
                return -1;

            double deductibleToMatch = UseChoicesForPolicyDeductible ? PolicyDeductible : Deductible;
            return DeductibleChoices.FindIndex(deductibleChoice =>
                Math.Abs(deductibleChoice.Amount - deductibleToMatch) < Double.Epsilon &&
                Math.Abs(deductibleChoice.Amount - 0.0) > Double.Epsilon);
        }

        private List<CoverageModel> _coverages;
        private List<CombinedCoverageModel> _combinedCoverages;
        private List<BaseCoverageModel> _allCoverages;
        private readonly EstData _estData;
        private readonly IXm8EstimateOperations _xm8Operations;
        private List<DeductibleChoice> _deductibleChoices;
        private FloodCoverageDefaultsDoc _floodDefaultsDoc;
        /// <summary>
        /// Null means the index has not been computed yet; it is filled on the first read of
        /// SelectedDeductibleIndex or while DeductibleChoices is being built.
        /// </summary>
        private int? _selectedDeductibleIndex;
    }
}
