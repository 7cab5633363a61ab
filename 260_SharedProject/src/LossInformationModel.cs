namespace Shared.Project
{
    using Core.Data;
    using Core.Sys;
    using Core.Sys.XactDocs;
    using global::Xm8Operations;
    using Shared.Data;
    using Shared.IoC;
    using Shared.Res;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Jalterel.Core.Project;
    using DenialEnum = Ixrerio.Data.ProjDoc.DenialEnum;
    using Jalterel.Core.Project.Extensions.ProjDoc;
    using Jalterel.Core.Project.ProjDoc;
    using Ixrerio.Busi;
    using Ixrerio.Busi.Transfer;
    using Ixrerio.Data;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Interface.ITables;

    public class LossInformationModel
    {
        private readonly IXm8EstimateOperations _xm8Operations;
        public Func<string, string, string> TranslateDescToDisplay;
        private readonly TypeOfLossModel _typeOfLossModel;
        private IProfileData _profileData;
        private ILossSettings _lossSettings;
        private Translator _translator;
        private bool _isFemaFlood;
        private const int DefaultPolicyTypeIndex = 0;

        //Untranslated
        private readonly string Unspecified = "<Unspecified>";
        /// <summary>
        /// Fixed to en-US so the stored value does not depend on the UI culture; it has to match
        /// what SelectedCauseOfLoss writes.
        /// </summary>
        private readonly string OtherUntranslated = RC.GetCultureStr("OTHER", "en-US");
        public AdmDoc Adm { get; }

        public bool IsContractorType => _xm8Operations != null && _xm8Operations.IsAvailable(AvailableEnum.Contractor);

        public LossInformationModel(AdmDoc adm, IProfileData profileData, ILossSettings lossSettings,
            Translator translator, IXm8EstimateOperations xm8Operations, bool isFemaFlood)
        {
            CheckParameters(adm, profileData, lossSettings);
            Adm = adm;
            _profileData = profileData;
            _lossSettings = lossSettings;
            _translator = translator;
            _xm8Operations = xm8Operations;
            _typeOfLossModel = new TypeOfLossModel(profileData, _translator);
            _isFemaFlood = isFemaFlood;
        }

        /// <summary>
        /// Translator and xm8Operations are not checked here; members that use them throw if they
        /// are null.
        /// </summary>
        private static void CheckParameters(AdmDoc adm, IProfileData profileData, ILossSettings lossSettings)
        {
            if (adm == null)
            {
                throw new InvalidOperationException("AdmDoc cannot be null.");
            }
            if (profileData == null)
            {
                throw new InvalidOperationException("IProfileData cannot be null.");
            }
            if (lossSettings == null)
            {
                throw new InvalidOperationException("ILossSettings cannot be null.");
            }
        }

        /// <summary>
        /// The handler is copied to a local so a concurrent unsubscribe cannot null it between the
        /// check and the call; with no handler the raw description is shown.
        /// </summary>
        private string TranslateDescToDisplayHandler(string code, string desc)
        {
            var handler = TranslateDescToDisplay;
            return handler == null ? desc : handler(code, desc);
        }

        #region Read only setting for controls

        public bool ShouldShowClaimNumber => _lossSettings.HasClaimNumber;

        public bool ShouldShowPolicyNumber => _lossSettings.HasPolicyNumber;

        public bool ShouldShowPolicyType => _lossSettings.HasPolicyType;

        public bool ShouldShowCatCode => _lossSettings.HasCatCode;

        public bool ShouldShowTypeOfLoss => _lossSettings.HasTypeOfLoss;

        public bool ShouldShowCauseOfLoss => _lossSettings.HasCauseOfLoss;

        public bool ShouldShowInceptionDate => _lossSettings.HasInceptionDate;

        public bool ShouldShowEffectiveDate => _lossSettings.HasEffectiveDate;

        public bool ShouldShowExpirationDate => _lossSettings.HasExpirationDate;

        public bool ShouldShowNumRoomsAffected => _lossSettings.HasNumRoomsAffected;

        /// <summary>
        /// Water category and class only apply when the carrier enables them and the current type
        /// of loss code is a water type.
        /// </summary>
        public bool ShouldShowWaterCategoryFields
        {
            get
            {
                var isWaterType = TypeOfLoss.CodeIsWaterType(Adm.CoverageLossInfo.TOLCode);
                return _lossSettings.HasWaterCategories && isWaterType;
            }
        }

        public bool ShouldShowLossType => _lossSettings.HasDenial;
        
        public bool ShouldShowFormattedProjectNames => _lossSettings.HasFormattedProjectNames;
        
        public bool ShouldShowRoofDamage => _lossSettings.HasRoofDamageRequirement;
        
        public bool ShouldShowRoofTypeAndAge => _lossSettings.HasRoofTypeAndAge;
        
        public bool ShouldShowFullRoofReplacement => _lossSettings.HasFullRoofReplacement;

        public bool ShouldShowPartialRoofReplacement => _lossSettings.HasPartialRoofReplacement;

        public bool ShouldShowPaidBillOnly => _lossSettings.HasPaidBillOnly;

        public bool ShouldShowWaiver => _lossSettings.HasWaiver;

        #endregion Read only setting for controls

        /// <summary>
        /// Unlike IsContractorType, this does not check _xm8Operations for null and throws if none
        /// was supplied.
        /// </summary>
        public bool ShouldShowAdjusterFileNumber => _xm8Operations.IsAvailable(AvailableEnum.AdjFileNumVisible);

        public bool IsClaimReadOnly => _lossSettings.IsClaimReadOnly;

        public bool ClaimNumberModifiable => _lossSettings.ClaimNumberModifiable;

        public bool PolicyNumberModifiable => _lossSettings.PolicyNumberModifiable;

        public bool CatCodeModifiable => _lossSettings.CatCodeModifiable;

        public bool TypeOfLossModifiable => _lossSettings.TypeOfLossModifiable;

        /// <summary>
        /// Causes come from the selected type of loss, so with no type of loss chosen there is
        /// nothing to pick from.
        /// </summary>
        public bool CauseOfLossEnabled => !string.IsNullOrWhiteSpace(Adm.CoverageLossInfo.TOLCode);

        public string ClaimNumber
        {
            get { return Adm.CoverageLossInfo.Claim; }
            set { Adm.CoverageLossInfo.Claim = value; }
        }

        /// <summary>
        /// Without formatted project names a free 30-character mask is used; otherwise the mask
        /// comes from ProjectUtils.
        /// </summary>
        public string ClaimNumberMask
        {
            get
            {
                if (!_lossSettings.HasFormattedProjectNames)
                {
                    return UnformattedProjectNamesClaimNumberMask;
                }

                return FormattedProjectNamesClaimNumberMask;
            }
        }

        private string FormattedProjectNamesClaimNumberMask => ProjectUtils.GetClaimNumberMask(_lossSettings.HasFormattedProjectNames);

        /// <summary>
        /// Thirty 'c' characters, one per allowed input position.
        /// </summary>
        private static string UnformattedProjectNamesClaimNumberMask => new string('c', 30);

#if false // No caller; Core.Data's MaskType holds no AllUpperCase or EndorsementString (mask kinds of another version).
        public MaskType ClaimNumberMaskType => MaskType.AllUpperCase;
#endif

        public string AdjusterFileNumber
        {
            get { return Adm.FileNumber; }
            set { Adm.FileNumber = value; }
        }

        public string PolicyNumber
        {
            get { return Adm.CoverageLossInfo.Policy; }
            set { Adm.CoverageLossInfo.Policy = value; }
        }

        public string PolicyNumberMask
        {
            get
            {
                if (!_lossSettings.HasFormattedProjectNames)
                {
                    return UnformattedProjectNamesPolicyNumberMask;
                }

                return FormattedProjectNamesPolicyNumberMask;
            }
        }

        /// <summary>
        /// With formatted names the policy number uses the EndorsementString mask type rather than
        /// all-uppercase.
        /// </summary>
        private static string FormattedProjectNamesPolicyNumberMask => "256c";

        private static string UnformattedProjectNamesPolicyNumberMask => new string('c', 20);

#if false // No caller; Core.Data's MaskType holds no AllUpperCase or EndorsementString (mask kinds of another version).
        public MaskType PolicyNumberMaskType
        {
            get
            {
                if (!_lossSettings.HasFormattedProjectNames)
                {
                    return MaskType.AllUpperCase;
                }

                return MaskType.EndorsementString;
            }
        }
#endif
        
        public PolicyTypeEnum PolicyType
        {
            get { return (PolicyTypeEnum)Adm.CoverageLossInfo.PolicyType; }
            set { Adm.CoverageLossInfo.PolicyType = (CovLossInfoDoc.PolicyTypeEnum)value; }
        }

        /// <summary>
        /// Must stay in the same order as PolicyTypeList, because the picker index maps one list
        /// onto the other.
        /// </summary>
        public List<string> PolicyTypeStringsList
        {
            get
            {
                if (_isFemaFlood)
                {
                    return new List<string>
                    {
                        RS.LBL_COVERAGE_NAME_DWELLING, // Dwelling
                        RS.GENERAL_PROPERTY, // General Property
                        RS.RCBAP // RCBAP
                    };
                }
                return new List<string>
                {
                    RS.HOMEOWNER, // Residential
                    RS.COMMERCIAL // Commercial
                };
            }
        }

        public List<PolicyTypeEnum> PolicyTypeList
        {
            get
            {
                if (_isFemaFlood)
                {
                    return new List<PolicyTypeEnum>
                    {
                        PolicyTypeEnum.Dwelling,
                        PolicyTypeEnum.GeneralProperty,
                        PolicyTypeEnum.RCBAP
                    };
                }
                return new List<PolicyTypeEnum>
                {
                    PolicyTypeEnum.Residential,
                    PolicyTypeEnum.Commercial
                };
            }
        }

        //Given the PolicyType, return index to be used as selected index in PolicyTypes listview
        public int GetSelectedIndexFromPolicyType()
        {
            var index = PolicyTypeList.IndexOf(PolicyType);
            if (index < 0 || index >= PolicyTypeList.Count)
            {
                return DefaultPolicyTypeIndex;
            }

            return index;
        }

        public bool ShouldShowLossDateIndex => _lossSettings.HasLossDateIndex;

        public bool ShouldShowPolicyIndex => _lossSettings.HasPolicyIndex;

        public string LossDateIndex
        {
            get { return Adm.LossDateIndex; }
            set { Adm.LossDateIndex = value; }
        }

        public string PolicyIndex
        {
            get { return Adm.PolicyIndex; }
            set { Adm.PolicyIndex = value; }
        }

        public XWDateTime InceptionDate
        {
            get { return Adm.CoverageLossInfo.DateInitCoverage; }
            set { Adm.CoverageLossInfo.DateInitCoverage = value; }
        }

        public XWDateTime EffectiveDate
        {
            get { return Adm.CoverageLossInfo.PolicyStart; }
            set { Adm.CoverageLossInfo.PolicyStart = value; }
        }

        public XWDateTime ExpirationDate
        {
            get { return Adm.CoverageLossInfo.PolicyEnd; }
            set { Adm.CoverageLossInfo.PolicyEnd = value; }
        }

        public string CatCode
        {
            get { return Adm.CoverageLossInfo.Catastrophe; }
            set { Adm.CoverageLossInfo.Catastrophe = value; }
        }

        public string CatCodeMask
        {
            get
            {
                if (!_lossSettings.HasFormattedProjectNames)
                {
                    return UnformattedProjectNamesCatCodeMask;
                }

                return FormattedProjectNamesCatCodeMask;
            }
        }

        /// <summary>
        /// Formatted names limit the catastrophe code to 2 positions; unformatted ones allow 15.
        /// </summary>
        private static string FormattedProjectNamesCatCodeMask => new string('T', 2);

        private static string UnformattedProjectNamesCatCodeMask => new string('T', 15);

#if false // No caller; Core.Data's MaskType holds no AllUpperCase or EndorsementString (mask kinds of another version).
        public MaskType CatCodeMaskType => MaskType.AllUpperCase;
#endif

        public string FileNumber
        {
            get { return Adm.FileNumber; }
            set { Adm.FileNumber = value; }
        }

        public string FileNumberMask => new string('c', 36);

#if false // No caller; Core.Data's MaskType holds no AllUpperCase or EndorsementString (mask kinds of another version).
        public MaskType FileNumberMaskType => MaskType.AllUpperCase;
#endif

        public double Deductible
        {
            get { return Adm.Deductible; }
            set { Adm.Deductible = value; }
        }

        public string NumRoomsAffected
        {
            get { return Adm.NumRoomsAffected; }
            set { Adm.NumRoomsAffected = value; }
        }

        public List<ProfileDataSelectionItem> TypesOfLoss
        {
            get
            {
                var tolList = _typeOfLossModel.TypesOfLoss;

                // In case the doc has a different TOL than presented from the XSource
                if (!string.IsNullOrEmpty(Adm.CoverageLossInfo.TOLCode) &&
                    !tolList.Any(tol => tol.Code == Adm.CoverageLossInfo.TOLCode))
                {
                    tolList.Add(new ProfileDataSelectionItem(null, ProfileDataTypes.TypeOfLoss,
                        Adm.CoverageLossInfo.TOLCode, Adm.CoverageLossInfo.TOLDesc));
                }
                return tolList;
            }
        }

        public CoveragesDoc CoverageOptions => Adm.CoverageLossInfo.Coverages;

        public List<LossTypeData> TypeOfLossList => _typeOfLossModel.TypeOfLossList;

        public CovLossInfoDoc CoverageLossInfo
        {
            get { return Adm.CoverageLossInfo; }
            set { Adm.CoverageLossInfo = value; }
        }

        public ProfileDataSelectionItem SelectedTypeOfLoss
        {
            get
            {
                var selectedCode = Adm.CoverageLossInfo.TOLCode;
                var tol = TypesOfLoss.FirstOrDefault(item => item.Code == selectedCode);
                if (tol == null)
                {
                    return new ProfileDataSelectionItem(string.Empty, ProfileDataTypes.TypeOfLoss,
                        Adm.CoverageLossInfo.TOLCode, Adm.CoverageLossInfo.TOLDesc);
                }
                return tol;
            }
            set
            {
                // Only code and description are kept; a new TOLDoc replaces the previous type of
                // loss entirely. A null value throws.
                var tol = new TOLDoc
                {
                    Code = value.Code,
                    Desc = value.Desc
                };
                Adm.CoverageLossInfo.TOL = tol;
            }
        }

        /// <summary>
        /// The index refers to TypeOfLossList, and TypesOfLoss is then searched by code; an
        /// unmatched code passes null to the setter, which throws.
        /// </summary>
        public void SetTolBySelectedIndex(int index)
        {
            var tol = TypeOfLossList[index];
            SelectedTypeOfLoss = TypesOfLoss.FirstOrDefault(item => item.Code == tol.Code);
        }

        /// <summary>
        /// Returns -1 when the selected code is not in TypeOfLossList, because the appended
        /// document entry only exists in TypesOfLoss.
        /// </summary>
        public int GetSelectedIndexFromTolCode() => TypeOfLossList.FindIndex(tolItem => tolItem.Code == SelectedTypeOfLoss.Code);

        public string GetTranslatedSelectedTypeOfLoss => TranslateDescToDisplayHandler(SelectedTypeOfLoss.Code, SelectedTypeOfLoss.Desc);

        public List<CauseOfLossDoc> CausesOfLoss
        {
            get
            {
                var retVal = GetCauseOfLossesDocFromProfileData();
                // An "Other" entry is always appended after the profile causes, so the list is
                // never empty even when no type of loss is set or the profile has no matching
                // entry.
                retVal.Add(new CauseOfLossDoc
                {
                    Desc = OtherUntranslated,
                    OtherDesc = Adm.CoverageLossInfo.OtherCause
                });
                // A stored cause that matches neither a profile cause nor "Other" is appended so
                // the current value stays selectable; the comparison is on the untranslated Desc.
                if (!string.IsNullOrEmpty(Adm.CoverageLossInfo.CauseOfLoss) &&
                    !retVal.Any(doc => doc.Desc == Adm.CoverageLossInfo.CauseOfLoss))
                {
                    retVal.Add(new CauseOfLossDoc
                    {
                        Desc = _translator?.TOLCodeFromDisplay(Adm.CoverageLossInfo.CauseOfLoss, string.Empty) ?? Adm.CoverageLossInfo.CauseOfLoss,
                        OtherDesc = _translator?.TOLCodeToDisplay(Adm.CoverageLossInfo.CauseOfLoss, string.Empty) ?? Adm.CoverageLossInfo.CauseOfLoss
                    });
                }
                // ToList returns a fresh copy, so callers can change the result without touching
                // the profile-derived document.
                return retVal.ToList();
            }
        }

        public List<CauseOfLossTypeData> CauseOfLossSortedAndTranslatedList
        {
            get
            {
                var causeOfLossList = new List<CauseOfLossTypeData>();
                // The culture is set before translating so that DisplayDesc and the sort order
                // follow the user's current culture.
                _translator.SetCulture(Cultures.Current);
                foreach (var causeOfLoss in CausesOfLoss)
                {
                    var causeOfLossData = new CauseOfLossTypeData
                    {
                        Desc = causeOfLoss.Desc,
                        DisplayDesc = _translator.TOLCodeToDisplay(causeOfLoss.Desc, string.Empty)
                    };
                    causeOfLossList.Add(causeOfLossData);
                }
                // Sorting is ordinal on the translated text, so the order depends on the current
                // culture; indices into this list are only valid for the same culture, and the
                // list is rebuilt on every get.
                causeOfLossList.Sort((c1, c2) => string.CompareOrdinal(c1.DisplayDesc, c2.DisplayDesc));
                return causeOfLossList;
            }
        }

        private CauseOfLossesDoc GetCauseOfLossesDocFromProfileData()
        {
            var causeOfLossesDoc = new CauseOfLossesDoc();
            // With no type of loss set, an empty document is returned and only the appended
            // entries show up in CausesOfLoss.
            if (!string.IsNullOrWhiteSpace(Adm.CoverageLossInfo.TOLCode))
            {
                if (_profileData.Get(ProfileDataTypes.TypeOfLoss, Adm.CoverageLossInfo.TOLCode, out var _, out var typeOfLossDoc))
                {
                    causeOfLossesDoc.CloneReferenceFrom(typeOfLossDoc);
                }
            }
            return causeOfLossesDoc;
        }

        public CauseOfLossDoc SelectedCauseOfLoss
        {
            get
            {
                return new CauseOfLossDoc
                {
                    Desc = Adm.CoverageLossInfo.CauseOfLoss,
                    OtherDesc = Adm.CoverageLossInfo.OtherCause
                };
            }
            set
            {
                Adm.CoverageLossInfo.CauseOfLoss = value.Desc;
                // OtherCause is written only when "Other" is chosen; picking another cause keeps
                // the old free text rather than clearing it.
                if (value.Desc == OtherUntranslated)
                {
                    Adm.CoverageLossInfo.OtherCause = value.OtherDesc;
                }
            }
        }

        public string GetTranslatedCauseOfLossDescription(CauseOfLossDoc causeOfLossDoc)
        {
            return causeOfLossDoc.Desc == Unspecified
                ? string.Empty
                : _translator.TOLCodeToDisplay(causeOfLossDoc.Desc, string.Empty);
        }

        /// <summary>
        /// Compared against the en-US "OTHER" string, because the document stores untranslated
        /// descriptions.
        /// </summary>
        public bool ShowCauseOfLossOtherField => Adm.CoverageLossInfo.CauseOfLoss == OtherUntranslated;

        /// <summary>
        /// The index refers to the sorted, translated list, not to CausesOfLoss; the match goes
        /// back through the untranslated Desc. An out-of-range index throws.
        /// </summary>
        public void SetCauseOfLossBySelectedIndex(int index)
        {
            var col = CauseOfLossSortedAndTranslatedList[index];
            // If no cause matches, FirstOrDefault yields null and the SelectedCauseOfLoss setter
            // dereferences it.
            SelectedCauseOfLoss = CausesOfLoss.FirstOrDefault(item => item.Desc == col.Desc);
        }

        /// <summary>
        /// Returns -1 when the stored cause is not in the list, which the appended entries in
        /// CausesOfLoss are there to prevent.
        /// </summary>
        public int GetSelectedIndexFromCauseOfLossDesc() => CauseOfLossSortedAndTranslatedList.FindIndex(colItem => colItem.Desc == SelectedCauseOfLoss.Desc);
        #region Water Loss Category

        /// <summary>
        /// The order must follow the WaterLossCategory values the picker maps to, with Unknown
        /// last.
        /// </summary>
        public List<string> WaterLossCategoryOptions => new List<string>
        {
            Ixrerio.Data.Res.RS.CATEGORY_ONE,
            Ixrerio.Data.Res.RS.CATEGORY_TWO,
            Ixrerio.Data.Res.RS.CATEGORY_THREE,
            Jalterel.Core.ResourceStrings.Data.RS.GLOBAL_UNKNOWN
        };

        public WaterLossCategory WaterLossCategory
        {
            get => (WaterLossCategory)Adm.CoverageLossInfo.WaterLossCatType;
            set => Adm.CoverageLossInfo.WaterLossCatType = (CovLossInfoDoc.WaterLossCategory)value;
        }

        #endregion Water Loss Category

        #region Water Loss Class

        /// <summary>
        /// Same order rule as the category options: classes one to four, then Unknown.
        /// </summary>
        public List<string> WaterLossClassOptions => new List<string>
        {
            Ixrerio.Data.Res.RS.CLASS_ONE,
            Ixrerio.Data.Res.RS.CLASS_TWO,
            Ixrerio.Data.Res.RS.CLASS_THREE,
            Ixrerio.Data.Res.RS.CLASS_FOUR,
            Jalterel.Core.ResourceStrings.Data.RS.GLOBAL_UNKNOWN
        };

        public WaterLossClass WaterLossClass
        {
            get => (WaterLossClass)Adm.CoverageLossInfo.WaterLossClassType;
            set => Adm.CoverageLossInfo.WaterLossClassType = (CovLossInfoDoc.WaterLossClass)value;
        }

        #endregion Water Loss Class

        public string RoofType => Adm.CoverageLossInfo.RoofType;

        public int RoofAge => Adm.CoverageLossInfo.RoofAge;

        public bool FullRoofReplacement
        {
            get { return Adm.CoverageLossInfo.FullRoofReplacement; }
            set { Adm.CoverageLossInfo.FullRoofReplacement = value; }
        }

        public bool PaidBillOnly
        {
            get { return Adm.CoverageLossInfo.PaidBillOnly; }
            set { Adm.CoverageLossInfo.PaidBillOnly = value; }
        }
        public bool Waiver
        {
            get { return Adm.CoverageLossInfo.Waiver; }
            set { Adm.CoverageLossInfo.Waiver = value; }
        }

        /// <summary>
        /// Index-aligned with LossTypeOptionTypes; both lists must change together.
        /// </summary>
        public List<string> LossTypeOptions => new List<string>
        {
            RS.COVERED_LOSS,
            RS.PARTIAL_DENIAL,
            RS.DENIAL,
            RS.NON_DENIAL_LETTER
        };

        public List<DenialEnum> LossTypeOptionTypes => new List<DenialEnum>
        {
            DenialEnum.CoveredLoss,
            DenialEnum.PartialDenial,
            DenialEnum.Denial,
            DenialEnum.LetterNeeded
        };

        public DenialEnum LossType
        {
            get { return Adm.Denial; }
            set { Adm.Denial = value; }
        }

        public string LossTypeExplanation
        {
            get { return Adm.DenialExplanation; }
            set { Adm.DenialExplanation = value; }
        }

        /// <summary>
        /// An explanation is only asked for when the outcome is a partial or full denial or a
        /// non-denial letter.
        /// </summary>
        public bool ShowLossTypeExplanationField => Adm.Denial != DenialEnum.Unknown && Adm.Denial != DenialEnum.CoveredLoss;

        /// <summary>
        /// Unlike LossTypeOptions, this list starts with Unknown, so its indices are shifted by
        /// one.
        /// </summary>
        public string[] GetDenialList() => new string[]
        {
            RS.UNKNOWN,
            RS.COVERED_LOSS,
            RS.PARTIAL_DENIAL,
            RS.DENIAL,
            RS.NON_DENIAL_LETTER
        };

        public string CoverageDescToDisplay(string coverageName) => _translator.CoverageDescToDisplay(coverageName);

        public string CoverageDescFromDisplay(string displayName) => _translator.CoverageDescFromDisplay(displayName);

        /// <summary>
        /// The replacement picker includes Unknown, while RoofDamageList below does not.
        /// </summary>
        public List<Jalterel.Core.Project.RoofReplacementType> RoofReplacementList => new List<Jalterel.Core.Project.RoofReplacementType>
        {
            Jalterel.Core.Project.RoofReplacementType.Unknown,
            Jalterel.Core.Project.RoofReplacementType.None,
            Jalterel.Core.Project.RoofReplacementType.PartialReplacement,
            Jalterel.Core.Project.RoofReplacementType.TotalReplacement
        };

        public Jalterel.Core.Project.RoofReplacementType RoofReplacementType
        {
            get => Adm.CoverageLossInfo.GetLossReportingRoofReplaceState();
            set => Adm.CoverageLossInfo.SetLossReportingRoofReplaceState(value);
        }

        public List<Jalterel.Core.Project.RoofReplacementType> RoofDamageList => new List<Jalterel.Core.Project.RoofReplacementType>
        {
            Jalterel.Core.Project.RoofReplacementType.None,
            Jalterel.Core.Project.RoofReplacementType.PartialReplacement,
            Jalterel.Core.Project.RoofReplacementType.TotalReplacement
        };

        public Jalterel.Core.Project.RoofReplacementType RoofDamageType
        {
            get => (Jalterel.Core.Project.RoofReplacementType)Adm.CoverageLossInfo.RoofDamageType;
            set => Adm.CoverageLossInfo.RoofDamageType = (CovLossInfoDoc.RoofReplacementType)value;
        }
    }
}
