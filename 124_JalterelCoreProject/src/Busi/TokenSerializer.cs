/*
 * Replaces bracketed tokens such as [CLAIM_NUM] in report and template text with values read from
 * one estimate. ConvertRtfwTokensToString turns the text into RTF, finds each bracketed name and
 * hands it, without brackets, to GetTokenValue. That method tries fixed contact, date and claim
 * fields, then numbered mortgagees, then payment-tracker supplements, then project totals from
 * ProjAmounts, and last numbered coverage tokens through GetCoverageTokenValue. The coverage
 * lists, both PTInfo objects and the ProjAmounts accumulation are built on first use and kept, so
 * values reflect the estimate as it stood then. Reading EBRCB tokens can also write back to the
 * estimate's stored EBRCB values.
 */
using System;
using System.Text.RegularExpressions;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.AnswerBase;
using Jalterel.Core.Project.Calculations;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.PaymentTracker;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Report;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// A class to serialize tokens, both rtf and non-rtf.
    /// </summary>
    public class TokenSerializer
    {
        /// <summary>
        /// The one estimate every token reads from. It is also written to: the EBRCB override
        /// checks update its PreviouslyCalculated values and can clear its ManuallyOverridden ones,
        /// so expanding text is not a pure read of this estimate.
        /// </summary>
        private readonly EstDataBase _estData;
        /// <summary>
        /// Matches an opening bracket, one or more word characters and a closing bracket. In .NET,
        /// \w covers letters, digits and underscore, accented letters included, so "[DATE_TERMINÉ]"
        /// matches. "[CLAIM NUM]", "[CLAIM-NUM]" and "[]" do not match and pass through the
        /// converter untouched.
        /// </summary>
        private readonly Regex _tokenRegEx = new Regex(@"\[\w+\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Set from RS.INVALID_TOKEN when the type is initialised. GetTokenValue,
        /// GetCoverageTokenValue and GetPTTokenValue return it for names that no rule handles.
        /// ConvertRtfwTokensToString compares each result with it by string value to decide whether
        /// to keep the bracketed token.
        /// </summary>
        public static readonly string InvalidToken = RS.INVALID_TOKEN;

        /// <summary>
        /// Caches behind FilteredCoverageIDList, AllCoverageIDList, PayTrackInfo and
        /// PTInfoFromTmpEstDataWithUpdatedPTData. Null means not yet built. Nothing in this class
        /// sets them back to null, so each is built at most once per serializer, and later edits to
        /// the estimate are not reflected in them.
        /// </summary>
        private CoverageIDList _filteredCovIDList;
        private CoverageIDList _allCovIDList;
        private PTInfo _ptInfo;
        private PTInfo _cachedPTInfoFromTmpEstData;
        /// <summary>
        /// Fixed at construction from GetFirstID(null, true). SALVAGE_RETENTION and
        /// SUM_SALVAGE_RETENTION read this single coverage, while most other project totals pass -1
        /// instead.
        /// </summary>
        private readonly int _firstCovID;

        /// <summary>
        /// Supplies ReportTots, the totals behind the SUM_, EBRCB and COV_ amounts, and the print
        /// Settings from which FilteredCoverageIDList is built. GetTokenValue calls Accumulate only
        /// while AccumulateRan is false, and only once a token gets past the fixed fields,
        /// mortgagees and supplements. Text whose tokens all resolve in those earlier stages
        /// therefore does not run it.
        /// </summary>
        private ProjAmounts ProjAmounts { get; }

        /// <summary>
        /// Both arguments are kept by reference. The coverage list is read at once to take the
        /// first coverage ID, so estData and its Estimate.Adm.CoverageLossInfo.Coverages must be
        /// populated when the serializer is created. projAmounts is first touched only by a token
        /// lookup.
        /// </summary>
        public TokenSerializer(EstDataBase estData, ProjAmounts projAmounts)
        {
            _estData = estData;
            ProjAmounts = projAmounts;

            // Taken once at construction. A coverage added later does not change which coverage the
            // salvage-retention tokens use.
            _firstCovID = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstID(null, true);
        }

        /// <summary>
        /// The formatting style used for the access phone and third-party phone tokens, which have no
        /// stored format of their own.
        /// </summary>
        private PhoneFormats PhoneFormat
        {
            get
            {
                // Checked on every access, not cached, so the provider's answer at the moment a
                // phone token is expanded decides the format. Only the access and third-party
                // phone tokens read this property.
                if (!_estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FreeFormPhoneFormat))
                {
                    return PhoneFormats.NorthAmerica;
                }

                return PhoneFormats.FreeForm;
            }
        }

        /// <summary>
        /// Whether phone numbers print their area code with a dash rather than in parentheses.
        /// </summary>
        private bool UseDashForAreaCodeSeparator
        {
            // Also read on every call. It applies to the access and third-party phones, which are
            // formatted with PhoneFormat, and to contact phones in GetPhoneValue, which are
            // formatted with each phone's own stored format. Turning the feature on or off changes
            // both kinds at once.
            get { return _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports); }
        }

        private ITranslator Translator
        {
            // Fetched from the provider each time it is used. Only the type-of-loss code and
            // description tokens call it, to turn the stored TOL code and description into display
            // text.
            get { return _estData.GetGeneralDataProvider().GetTranslator(); }
        }

        /// <summary>
        /// EstData updated with replaced lines and no additional lines
        /// </summary>
        private PTInfo PTInfoFromTmpEstDataWithUpdatedPTData
        {
            // Built once and then cached for the life of this serializer. When the estimate is
            // already the temporary copy with updated payment-tracker data, the regular PayTrackInfo
            // is reused. Otherwise a temporary copy is built, and its amounts are accumulated before
            // use.
            get
            {
                if (_cachedPTInfoFromTmpEstData == null)
                {
                    if (_estData.IsTempEstDataWithUpdatedPTInfo)
                    {
                        // Reusing PayTrackInfo makes both properties return the same object, which
                        // is accumulated once inside PayTrackInfo. No second PTInfo is built for
                        // an estimate that is already the temporary copy.
                        _cachedPTInfoFromTmpEstData = PayTrackInfo;
                    }
                    else
                    {
                        bool areAddedInPT = false; //ignored here
                        // ReportUtils builds a separate temporary estimate from _estData. Only
                        // that copy is wrapped in the new PTInfo, while PayTrackInfo keeps working
                        // on _estData itself. The ref flag has to be passed as a variable because
                        // the parameter is declared ref.
                        EstDataBase tempEstDataWithUpdatedPTInfo = ReportUtils.GetTempEstDataWithUpdatedPTInfo(_estData, ref areAddedInPT);
                        _cachedPTInfoFromTmpEstData = new PTInfo(tempEstDataWithUpdatedPTInfo);
                        // Accumulated with the same argument that PayTrackInfo uses, so the PTInfo
                        // that GetPTTokenValue compares is in the same accumulated state whichever
                        // branch built it.
                        _cachedPTInfoFromTmpEstData.Amounts.AccumulateAll(false);
                    }
                }

                // Both branches leave the cache set, so the temporary estimate copy is built at
                // most once per serializer, however many supplement tokens a template holds.
                return _cachedPTInfoFromTmpEstData;
            }
        }

        /// <summary>
        /// The Project all coverages ID list.
        /// </summary>
        public CoverageIDList AllCoverageIDList
        {
            // Built lazily and cached. Later changes to the estimate's coverages are not picked up by
            // this instance.
            get
            {
                if (_allCovIDList == null)
                {
                    // The order of this list defines the 1-based numbers in coverage tokens.
                    // "COV_NAME_1" names the coverage at position 0 and "COV_NAME_3" the one at
                    // position 2, whether or not the print settings include them.
                    // SUM_ADVANCE_PAYMENT also passes this full list, so its total covers every
                    // coverage.
                    _allCovIDList = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetAllCoveragesIDLIst();
                }

                return _allCovIDList;
            }
        }

        /// <summary>
        /// The Project filtered coverages ID list.
        /// </summary>
        public CoverageIDList FilteredCoverageIDList
        {
            // When every coverage is printed, this is a copy of the full list. Otherwise each filter
            // is matched either to a coverage directly or to the coverage that contains a sublimit
            // with that name. For the sublimit case, a coverage already in the list is not added
            // again.
            get
            {
                if (_filteredCovIDList == null)
                {
                    // AllCoverages comes from the print settings. The list built in either branch
                    // is a separate object, so adding to it does not change AllCoverageIDList.
                    // Within this class, GetPTTokenValue and the EBRCB multi-coverage check are
                    // its readers.
                    if (ProjAmounts.Settings.AllCoverages)
                    {
                        // select all coverages
                        _filteredCovIDList = new CoverageIDList(AllCoverageIDList);
                    }
                    else
                    {
                        // printed only filtered coverages
                        _filteredCovIDList = new CoverageIDList();
                        ICoveragesDoc covsDoc = _estData.Estimate.Adm.CoverageLossInfo.Coverages;
                        // An empty filter collection leaves the list empty, and any supplement and
                        // EBRCB checks that use it then see no coverages.
                        foreach (ICoveragePrintFilter covFilter in ProjAmounts.Settings.Coverages.Items)
                        {
                            ICoverageDoc covDoc;
                            // A filter matches a coverage directly only when Get finds both its
                            // CovName and its CovType. Failing that, CovName is tried as a
                            // sublimit name, so a filter that names a sublimit selects the whole
                            // coverage containing it. A filter that matches neither adds nothing
                            // and raises no error.
                            if (covsDoc.Get(covFilter.CovName, covFilter.CovType, out covDoc))
                            {
                                _filteredCovIDList.Add(covDoc.ID);
                            }
                            else if (covsDoc.GetCoverageContainingSublimit(covFilter.CovName, out covDoc) &&
                                !_filteredCovIDList.Contains(covDoc.ID))
                            {
                                // The Contains check keeps a coverage reached through two sublimit
                                // filters from being listed twice. This matters to
                                // MultipleCoveragesWithEBRCBRecDeprExist, which counts list
                                // entries one by one.
                                _filteredCovIDList.Add(covDoc.ID);
                            }
                        }
                    }
                }

                return _filteredCovIDList;
            }
        }

        /// <summary>
        /// Converts tokens in string and escapes special characters returns the string.
        /// If the spec token is passed in as origToken, it will not change it.
        /// </summary>
        public string ConvertRtfwTokensToString(string rtf, string origToken)
        {
            MatchCollection mc;
            int i;

            // The input is normalised to RTF first, and tokens are matched in that converted text. A
            // token split by formatting codes is then not matched by \[\w+\].
            string str = RtfConvert.MleAndHtmlToRtf(rtf);

            // Replacements run from the last match back to the first. Each edit then changes only
            // text after the matches still to be processed, so their Index values stay valid.
            mc = _tokenRegEx.Matches(str);
            // For "Claim [CLAIM_NUM] on [DATE_LOSS]" the matches start at index 6 and 21.
            // [DATE_LOSS] is replaced first, so however long its value is, [CLAIM_NUM] still
            // starts at index 6 when its turn comes. Working forwards would shift every later
            // Index by the difference between each value's length and its token's length.
            for (i = mc.Count - 1; i >= 0; i--)
            {
                // The matched value includes its brackets. origToken must therefore be passed with
                // brackets too, as "[DESC_LOSS_DAMAGE]" is. The comparison is ordinal and
                // case-sensitive, so "[desc_loss_damage]" in the text does not equal it.
                string token = mc[i].Value;
                // A token equal to origToken is left as it is. This lets a caller expand a text that
                // contains the token currently being resolved without recursing into it.
                if (origToken != null && token == origToken)
                {
                    continue;
                }

                // Tokens that resolve to InvalidToken stay in the text unchanged, brackets included,
                // so unknown names remain visible. A token that resolves to an empty string is
                // removed.
                string val = GetTokenValue(token.Substring(1, token.Length - 2));
                if (val != InvalidToken)
                {
                    // Removing Length characters at Index and inserting at the same Index replaces
                    // the whole bracketed text, brackets included. For example, the 11 characters
                    // of "[CLAIM_NUM]" at index 6 give way to the claim value.
                    str = str.Remove(mc[i].Index, mc[i].Length);
                    str = str.Insert(mc[i].Index, val);
                }
            }

            // The result is the RTF built by MleAndHtmlToRtf with the substitutions made, whatever
            // format the input was in. Callers receive RTF even for plain or HTML input.
            return str;
        }

        /// <summary>
        /// Returns the plain text with trailing control characters such as CR, LF or NUL removed.
        /// Leading text and inner line breaks are kept. When every character is a control character,
        /// or the text is empty, the result is "".
        /// </summary>
        private static string GetTrimmedPlainText(string rtf)
        {
            // The RTF markup is stripped first, so only the visible text is tested for trailing
            // control characters.
            string plainText = RtfParser.PlainTextFromRtf(rtf);
            // Scans backwards for the last character that is not a control character. For "Roof
            // leak\r\n\0" the scan skips the NUL, LF and CR, stops at 'k' at index 8 and returns
            // the first 9 characters, "Roof leak". Spaces are not control characters, so trailing
            // spaces stay.
            for (int t = plainText.Length - 1; t >= 0; t--)
            {
                if (!char.IsControl(plainText, t))
                {
                    return plainText.Substring(0, t + 1);
                }
            }
            return "";
        }

        /// <summary>
        /// Get a token value with the correct tag, given all tokens.
        /// </summary>
        public string GetTokenValue(string token)
        {
            // Null or empty names yield InvalidToken, and the calling converters then leave the text
            // unchanged.
            if (string.IsNullOrEmpty(token))
            {
                return InvalidToken;
            }

            // Matching is case-insensitive because the name is upper-cased here and every case label
            // is upper case. ToUpper uses the current culture, and accented labels such as
            // "DATE_TERMINÉ" depend on that mapping.
            token = token.ToUpper();

            // This first switch holds values read directly from estimate fields and from the loss
            // recap, each listed under several English, Dutch and French labels. A synonym is
            // added by adding a case label to its group. Names handled here return before the
            // mortgagee check and before the accumulation step, so on their own they do not run
            // it; the loss description can, through tokens nested in its text. The later stages
            // (mortgagees, supplements, totals, coverage tokens) run in that order, so a name
            // listed here also hides any later meaning it could have.
            switch (token)
            {
                // The adjuster-number labels return Adm.FileNumber, the same field as FILE_NO
                // further down, so both always print the same text.
                case "ADJUSTER_NUM":
                case "EXPERTNUMMER":
                case "EXPERT_NUM": return _estData.Estimate.Adm.FileNumber;
                // Code, contact, name and position tokens return the stored property unchanged. No
                // empty check or formatting is applied, unlike the date tokens further down.
                case "AGENT_CODE":
                case "BROKER_CODE":
                case "MAKELAAR_CODE":
                case "AGENCE_CODE": return _estData.Estimate.Contacts.Agency.QuickCode;
                // Extension tokens return only the Extension text of the "Business" phone, as
                // stored. The matching B_PHONE tokens also hand that same extension to
                // FormatPhone, together with RS.DEFAULT_PHONE_EXT_SEP.
                case "AGENT_B_EXT":
                case "BROKER_B_EXT":
                case "AGENCE_TEL_BUREAU_EXT":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Agency.ContactMethods, "Business", ABID.PHONE_EXT);
                    }
                // GetPhoneValue looks the phone up by its type string and formats it with that
                // phone's own stored Format. When the agency has no "Business" phone, the token
                // prints empty and is removed from the text rather than left in brackets.
                case "AGENT_B_PHONE":
                case "BROKER_B_PHONE":
                case "MAKELAAR_TELEFOON_Z":
                case "AGENCE_TEL_BUREAU":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Agency.ContactMethods, "Business", ABID.PHONE);
                    }
                case "AGENT_C_PHONE":
                case "BROKER_M_PHONE":
                case "MAKELAAR_TELEFOON_M":
                case "AGENT_TEL_CELL":
                    {
                        // A cellular number takes priority. The "Mobile" entry is used only when no
                        // cellular number exists or it formats to empty. The same fallback applies to
                        // every contact's cell-phone tokens.
                        string ret =
                            GetPhoneValue(_estData.Estimate.Contacts.Agency.ContactMethods, "Cellular", ABID.PHONE);
                        if (string.IsNullOrEmpty(ret))
                        {
                            ret =
                                GetPhoneValue(_estData.Estimate.Contacts.Agency.ContactMethods, "Mobile", ABID.PHONE);
                        }
                        return ret;
                    }
                case "AGENT_CONTACT":
                case "BROKER_CONTACT":
                case "MAKELAAR_CONTACT":
                case "AGENCE_CONTACT": return _estData.Estimate.Contacts.Agency.PrimaryContact;
                // Each phone kind is selected by a fixed type string: "Business", "Cellular",
                // "Mobile", "Fax", "Home" or "Pager". The string has to match the stored phone
                // type as GetPhone compares it. A phone stored under any other type is not printed
                // by these tokens.
                case "AGENT_F_PHONE":
                case "BROKER_F_PHONE":
                case "MAKELAAR_FAX":
                case "AGENCE_TELECOPIEUR_B":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Agency.ContactMethods, "Fax", ABID.PHONE);
                    }
                case "AGENT_H_PHONE":
                case "BROKER_H_PHONE":
                case "MAKELAAR_TELEFOON_T":
                case "AGENT_TEL_MAISON":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Agency.ContactMethods, "Home", ABID.PHONE);
                    }
                case "AGENT_NAME":
                case "BROKER_NAME":
                case "MAKELAAR_NAAM":
                case "AGENCE_NOM": return _estData.Estimate.Contacts.Agency.Name;
                case "AGENT_PAGER":
                case "BROKER_PAGER":
                case "MAKELAAR_SEMAFOON":
                case "AGENT_TELEAVERTISSEUR":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Agency.ContactMethods, "Pager", ABID.PHONE);
                    }
                // The agency and the reference print PrimaryContactPosition, while the claimant,
                // claim representative and estimator print their Position property.
                case "AGENT_POSITION":
                case "BROKER_POSITION":
                case "MAKELAAR_POSITIE": return _estData.Estimate.Contacts.Agency.PrimaryContactPosition;

                // Adm.BranchNumber is a different field from AdminInfo.OrigBranch, which
                // ORIG_BRANCH_NUM and MORTGAGE_CO return further down.
                case "BRANCH_NUM":
                case "SUCCURSALE_NUM": return _estData.Estimate.Adm.BranchNumber;

                // Claimant tokens follow the agency pattern but read Contacts.Claimant and use
                // Position. The claimant has no address, e-mail or contact-person tokens in this
                // switch.
                case "CLAIMANT_B_EXT":
                case "DEMANDEUR_TEL_BUREAU_EXT":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Claimant.ContactMethods, "Business", ABID.PHONE_EXT);
                    }
                case "CLAIMANT_B_PHONE":
                case "3DE_PARTIJ_TELEFOON_Z":
                case "DEMANDEUR_TEL_BUREAU":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Claimant.ContactMethods, "Business", ABID.PHONE);
                    }
                case "CLAIMANT_C_PHONE":
                case "CLAIMANT_M_PHONE":
                case "3DE_PARTIJ_TELEFOON_M":
                case "DEMANDEUR_TEL_CELL":
                    {
                        string ret =
                            GetPhoneValue(_estData.Estimate.Contacts.Claimant.ContactMethods, "Cellular", ABID.PHONE);
                        if (string.IsNullOrEmpty(ret))
                        {
                            ret =
                                GetPhoneValue(_estData.Estimate.Contacts.Claimant.ContactMethods, "Mobile", ABID.PHONE);
                        }
                        return ret;
                    }
                case "CLAIMANT_CODE":
                case "3DE_PARTIJ_CODE":
                case "DEMANDEUR_CODE": return _estData.Estimate.Contacts.Claimant.QuickCode;
                case "CLAIMANT_F_PHONE":
                case "3DE_PARTIJ_FAX":
                case "DEMANDEUR_TELECOPIEUR":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Claimant.ContactMethods, "Fax", ABID.PHONE);
                    }
                case "CLAIMANT_H_PHONE":
                case "3DE_PARTIJ_TELEFOON_T":
                case "DEMANDEUR_R_TELEPHONE":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Claimant.ContactMethods, "Home", ABID.PHONE);
                    }
                case "CLAIMANT_NAME":
                case "3DE_PARTIJ_NAAM":
                case "DEMANDEUR_NOM": return _estData.Estimate.Contacts.Claimant.Name;
                case "CLAIMANT_PAGER":
                case "3DE_PARTIJ_SEMAFOON":
                case "DEMANDEUR_TELEAVERTISSEUR":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Claimant.ContactMethods, "Pager", ABID.PHONE);
                    }
                case "CLAIMANT_POSITION":
                case "3DE_PARTIJ_POSITIE":
                case "DEMANDEUR_POSITION": return _estData.Estimate.Contacts.Claimant.Position;

                // Claim representative tokens cover the widest set: adjuster number and FCN,
                // e-mail, every phone kind, code, name, position and the four parts of the
                // "Business" address.
                case "CLAIM_REP_ADJUSTER_NUMBER":
                case "CLAIM_HANDLER_ADJUSTER_NUMBER":
                case "SCHADEBEHAND_EXPERTNUMMER":
                case "EXPERT_NUM_REPRÉ":
                    {
                        // This adjuster number is a field of the claim representative contact,
                        // separate from the Adm.FileNumber that ADJUSTER_NUM prints.
                        return _estData.Estimate.Contacts.ClaimRep.AdjusterNumber;
                    }
                // CLAIM_REP_ADJUSTER_FCN has one spelling only; there is no translated label for
                // it.
                case "CLAIM_REP_ADJUSTER_FCN":
                    {
                        return _estData.Estimate.Contacts.ClaimRep.AdjusterFCN;
                    }
                case "CLAIM_REP_B_EXT":
                case "CLAIM_HANDLER_B_EXT":
                case "EXPERT_TELEPHONE_BUREAU_EXT":
                    {
                        return GetPhoneValue(
                            _estData.Estimate.Contacts.ClaimRep.ContactMethods, "Business", ABID.PHONE_EXT);
                    }
                case "CLAIM_REP_B_PHONE":
                case "CLAIM_HANDLER_B_PHONE":
                case "SCHADEBEHAND_TELEFOON_Z":
                case "EXPERT_TELEPHONE_BUREAU":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.ClaimRep.ContactMethods, "Business",
                            ABID.PHONE);
                    }
                case "CLAIM_REP_CODE":
                case "CLAIM_HANDLER_CODE":
                case "SCHADEBEHAND_CODE":
                case "EXPERT_CODE": return _estData.Estimate.Contacts.ClaimRep.QuickCode;
                // E-mail tokens read ContactMethods.Email.Address directly. There is no type
                // lookup as with GetPhone or Get on addresses, so no empty-string fallback is
                // added here.
                case "CLAIM_REP_E_MAIL":
                case "CLAIM_HANDLER_E_MAIL":
                case "SCHADEBEHAND_EMAIL":
                case "EXPERT_COURRIEL": return _estData.Estimate.Contacts.ClaimRep.ContactMethods.Email.Address;
                case "CLAIM_REP_C_PHONE":
                case "CLAIM_HANDLER_M_PHONE":
                case "SCHADEBEHAND_TELEFOON_M":
                case "EXPERT_TEL_CELL":
                    {
                        string ret =
                            GetPhoneValue(_estData.Estimate.Contacts.ClaimRep.ContactMethods, "Cellular",
                            ABID.PHONE);
                        if (string.IsNullOrEmpty(ret))
                        {
                            ret =
                                GetPhoneValue(_estData.Estimate.Contacts.ClaimRep.ContactMethods, "Mobile",
                                ABID.PHONE);
                        }
                        return ret;
                    }
                case "CLAIM_REP_F_PHONE":
                case "CLAIM_HANDLER_F_PHONE":
                case "SCHADEBEHAND_FAX":
                case "EXPERT_TELECOPIEUR":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.ClaimRep.ContactMethods, "Fax", ABID.PHONE);
                    }
                case "CLAIM_REP_H_PHONE":
                case "CLAIM_HANDLER_H_PHONE":
                case "SCHADEBEHAND_TELEFOON_T":
                case "EXPERT_TEL_MAISON":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.ClaimRep.ContactMethods, "Home", ABID.PHONE);
                    }
                case "CLAIM_REP_NAME":
                case "CLAIM_HANDLER_NAME":
                case "SCHADEBEHAND_NAAM":
                case "EXPERT_NOM": return _estData.Estimate.Contacts.ClaimRep.Name;
                case "CLAIM_REP_PAGER":
                case "CLAIM_HANDLER_PAGER":
                case "SCHADEBEHAND_SEMAFOON":
                case "EXPERT_TELEAVERTISSEUR":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.ClaimRep.ContactMethods, "Pager", ABID.PHONE);
                    }
                // Each address part does its own "Business" lookup through GetAddressValue. A
                // contact with no business address therefore gives empty street, city, state and
                // postal tokens alike, and each is removed from the text.
                case "CLAIM_REP_B_STREET":
                case "CLAIM_HANDLER_B_STREET":
                case "SCHADEBEHAND_STRAAT_Z":
                case "EXPERT_ADRESSE_BUREAU":
                    {
                        return GetAddressValue(_estData.Estimate.Contacts.ClaimRep.Addresses, "Business", ABID.ADDRESS);
                    }
                case "CLAIM_REP_B_CITY":
                case "CLAIM_HANDLER_B_CITY":
                case "SCHADEBEHAND_STAD_Z":
                case "EXPERT_VILLE_BUREAU":
                    {
                        return GetAddressValue(_estData.Estimate.Contacts.ClaimRep.Addresses, "Business", ABID.CITY);
                    }
                // The STATE and COUNTY labels both read ABID.STATE; there is no separate county
                // field.
                case "CLAIM_REP_B_STATE":
                case "CLAIM_HANDLER_B_COUNTY":
                case "SCHADEBEHAND_PROVINCIE_Z":
                case "EXPERT_PROVINCE_BUREAU":
                    {
                        return GetAddressValue(_estData.Estimate.Contacts.ClaimRep.Addresses, "Business", ABID.STATE);
                    }
                // ZIP and POST labels return the same value: the postal code formatted by
                // ZipCodeFormatting with the format stored on that address. Two addresses can
                // therefore print their codes in different layouts.
                case "CLAIM_REP_B_ZIP":
                case "CLAIM_HANDLER_B_POST":
                case "SCHADEBEHAND_POST_Z":
                case "EXPERT_CPOSTAL_BUREAU":
                    {
                        return GetAddressValue(_estData.Estimate.Contacts.ClaimRep.Addresses, "Business", ABID.ZIP);
                    }
                case "CLAIM_REP_POSITION":
                case "CLAIM_HANDLER_POSITION":
                case "SCHADEBEHAND_POSITIE":
                case "EXPERT_POSITION": return _estData.Estimate.Contacts.ClaimRep.Position;

                // Client tokens read ClaimInfo.AdminInfo.ClientDoc and Adm.ClientCode, not
                // Contacts.Client. The INSURED_ tokens, and CLIENT_EMAIL, read Contacts.Client
                // instead.
                case "CLIENT_ATTN":
                case "CLIENT_COORDONNÉES": return _estData.Estimate.ClaimInfo.AdminInfo.ClientDoc.PrimaryContact;

                case "CLIENT_NAME":
                case "CLIENT_NOM": return _estData.Estimate.ClaimInfo.AdminInfo.ClientDoc.ClientDesc;

                // CLIENT_NUM has a single label and reads Adm.ClientCode, not the QuickCode of any
                // contact.
                case "CLIENT_NUM": return _estData.Estimate.Adm.ClientCode;

                // Company Header
                //----------------------
                case "COMPANY_HDR_CODE":
                case "BEDRIJFSKOPTEKST_CODE":
                case "COMPAGNIE_ENTENTE_CODE":
                    // Company header values come from Estimate.Prm and are returned as stored,
                    // with no lookup or formatting.
                    return _estData.Estimate.Prm.CompanyHeader.Code;
                case "COMPANY_HDR_INFO":
                case "BEDRIJFSKOPTEKST_INFO":
                case "COMPAGNIE_ENTETE_INFO":
                    return _estData.Estimate.Prm.CompanyHeader.Info;
                case "COMPANY_HDR_NAME":
                case "BEDRIJFSKOPTEKST_NAAM":
                case "COMPAGNIE_ENTETE_NOM":
                    return _estData.Estimate.Prm.CompanyHeader.Name;

                // The access contact is held as plain fields on AdminInfo (name, phone, extension)
                // rather than as a contact record, so no type lookup is made for it.
                case "CONTACT_ACCESS_PROP_NAME":
                case "CONTACTER_DE_NOM": return
                    _estData.Estimate.ClaimInfo.AdminInfo.AccessName;

                case "CONTACT_ACCESS_PROP_PHONE":
                case "CONTACTER_TEL":
                    {
                        // Unlike GetPhoneValue, this passes the PhoneFormat property, which
                        // feature availability chooses. The same digits can therefore print
                        // differently here and in a contact phone token that carries its own
                        // stored format.
                        return PhoneFormatting.FormatPhone(_estData.Estimate.ClaimInfo.AdminInfo.AccessPhone,
                            _estData.Estimate.ClaimInfo.AdminInfo.AccessPhoneExt, RS.DEFAULT_PHONE_EXT_SEP,
                            false, PhoneFormat, UseDashForAreaCodeSeparator);
                    }
                // Contractor tokens mirror the claim representative's phone and "Business" address
                // tokens and add COMPANY and CONTACT. There is no contractor e-mail or position
                // token.
                case "CONTRACTOR_B_EXT":
                case "ENTREPRENEUR_TEL_BUREAU_EXT":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Contractor.ContactMethods, "Business", ABID.PHONE_EXT);
                    }
                case "CONTRACTOR_B_PHONE":
                case "AANNEMER_TELEFOON_Z":
                case "ENTREPRENEUR_TEL_BUREAU":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Contractor.ContactMethods, "Business",
                            ABID.PHONE);
                    }
                case "CONTRACTOR_B_STREET":
                case "AANNEMER_STRAAT_Z":
                case "ENTREPRENEUR_ADRESSE_BUREAU":
                    {
                        return GetAddressValue(_estData.Estimate.Contacts.Contractor.Addresses, "Business", ABID.ADDRESS);
                    }
                case "CONTRACTOR_B_CITY":
                case "AANNEMER_STAD_Z":
                case "ENTREPRENEUR_VILLE_BUREAU":
                    {
                        return GetAddressValue(_estData.Estimate.Contacts.Contractor.Addresses, "Business", ABID.CITY);
                    }
                case "CONTRACTOR_B_STATE":
                case "CONTRACTOR_B_COUNTY":
                case "AANNEMER_PROVINCIE_Z":
                case "ENTREPRENEUR_PROVINCE_BUREAU":
                    {
                        return GetAddressValue(_estData.Estimate.Contacts.Contractor.Addresses, "Business", ABID.STATE);
                    }
                case "CONTRACTOR_B_ZIP":
                case "CONTRACTOR_B_POST":
                case "AANNEMER_POST_Z":
                case "ENTREPRENEUR_CPOSTAL_BUREAU":
                    {
                        return GetAddressValue(_estData.Estimate.Contacts.Contractor.Addresses, "Business", ABID.ZIP);
                    }
                case "CONTRACTOR_CODE":
                case "AANNEMER_CODE":
                case "ENTREPRENEUR_CODE": return _estData.Estimate.Contacts.Contractor.QuickCode;
                case "CONTRACTOR_COMPANY":
                case "AANNEMERBEDRIJF":
                case "ENTREPRENEUR_COMPAGNIE": return _estData.Estimate.Contacts.Contractor.Name;
                case "CONTRACTOR_CONTACT":
                case "AANNEMER_CONTACT":
                case "ENTREPRENEUR_CONTACTE": return _estData.Estimate.Contacts.Contractor.PrimaryContact;
                case "CONTRACTOR_C_PHONE":
                case "CONTRACTOR_M_PHONE":
                case "AANNEMER_TELEFOON_M":
                case "ENTREPRENEUR_TEL_CELL":
                    {
                        string ret =
                            GetPhoneValue(_estData.Estimate.Contacts.Contractor.ContactMethods, "Cellular",
                            ABID.PHONE);
                        if (string.IsNullOrEmpty(ret))
                        {
                            ret =
                                GetPhoneValue(_estData.Estimate.Contacts.Contractor.ContactMethods, "Mobile",
                                ABID.PHONE);
                        }
                        return ret;
                    }
                case "CONTRACTOR_F_PHONE":
                case "AANNEMER_FAX":
                case "ENTREPRENEUR_TELECOPIEUR":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Contractor.ContactMethods, "Fax", ABID.PHONE);
                    }
                case "CONTRACTOR_H_PHONE":
                case "AANNEMER_TELEFOON_T":
                case "ENTREPRENEUR_TEL_MAISON":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Contractor.ContactMethods, "Home", ABID.PHONE);
                    }
                case "CONTRACTOR_PAGER":
                case "AANNEMER_SEMAFOON":
                case "ENTREPRENEUR_TELEAVERTISSEUR":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Contractor.ContactMethods, "Pager", ABID.PHONE);
                    }
                case "DATE_ASSIGNED":
                case "DATUM_TOEGEWEZEN":
                case "DATE_AUTORISATION":
                    {
                        // A date with zero ticks (DateTime.MinValue) counts as not entered and is
                        // printed as an empty string. The same rule applies to every date token below.
                        if (_estData.Estimate.Adm.DateAssigned.Ticks > 0)
                        {
                            // ToShortDateString follows the current culture's short date pattern,
                            // so the same stored date prints month-first under en-US and day-first
                            // under nl-NL. SetCulltureToUiCulture changes only the UI culture, not
                            // this formatting culture.
                            return _estData.Estimate.Adm.DateAssigned.ToShortDateString();
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                case "DATE_COMPLETED":
                case "DATUM_VOLTOOIEN":
                case "DATE_TERMINÉ":
                    {
                        if (_estData.Estimate.Adm.DateProjectCompleted.Ticks > 0)
                        {
                            return _estData.Estimate.Adm.DateProjectCompleted.ToShortDateString();
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                case "DATE_CONTACTED":
                case "DATUM_CONTACT":
                case "DATE_DE_CONTACT":
                    {
                        if (_estData.Estimate.Adm.DateContacted.Ticks > 0)
                        {
                            return _estData.Estimate.Adm.DateContacted.ToShortDateString();
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                case "DATE_CONTACTED_TIME":
                case "HEURE_DU_CONTACT":
                    {
                        // The time is printed only when the date is set and is marked as storing a time.
                        // Otherwise the result is empty, never a midnight time.
                        if (_estData.Estimate.Adm.DateContacted.Ticks > 0 && _estData.Estimate.Adm.DateContacted.HasTime())
                        {
                            // ToShortTimeString also follows the current culture, so whether the
                            // time carries AM or PM depends on the thread's culture.
                            return _estData.Estimate.Adm.DateContacted.ToShortTimeString();
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }

                case "DATE_CURRENT":
                case "DATUM_LOPENDE":
                case "DATE_DU_JOUR":
                    {
                        // Uses the local machine clock at the moment of expansion, so the output differs
                        // on each run.
                        DateTime dt = DateTime.Now;
                        // DATE_CURRENT and DATE_TIME_CURRENT each read DateTime.Now separately.
                        // Two such tokens in one text can therefore straddle a minute or day
                        // boundary and disagree.
                        return dt.ToShortDateString();
                    }
                case "DATE_TIME_CURRENT":
                case "HUIDIGE_DATUM_TIJD":
                case "DATE_HEURE_COURANTE":
                    {
                        DateTime dt = DateTime.Now;
                        // "g" is the general short date and time pattern of the current culture.
                        return dt.ToString("g");
                    }
                case "DATE_ENTERED":
                case "DATUM_MELDING":
                case "DATE_ANTREE":
                    {
                        if (_estData.Estimate.Adm.DateEntered.Ticks > 0)
                        {
                            return _estData.Estimate.Adm.DateEntered.ToShortDateString();
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                // DATE_JOB_BEGAN is another label for the inspection date: it reads
                // Adm.DateInspected, not a separate start date.
                case "DATE_INSPECTED":
                case "DATE_JOB_BEGAN":
                case "DATUM_INSPECTIE":
                case "DATE_INSPECTION":
                    {
                        if (_estData.Estimate.Adm.DateInspected.Ticks > 0)
                        {
                            return _estData.Estimate.Adm.DateInspected.ToShortDateString();
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                // Job-completed reads Adm.DateJobCompleted, while DATE_COMPLETED above reads
                // Adm.DateProjectCompleted; the two are separate fields.
                case "DATE_JOB_COMPLETED":
                case "DATE_TRAVAUX_COMPLÉTÉS":
                    {
                        if (_estData.Estimate.Adm.DateJobCompleted.Ticks > 0)
                        {
                            return _estData.Estimate.Adm.DateJobCompleted.ToShortDateString();
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                // Four labels, LOSS_DATE included, share the date part of Adm.DateOfLoss. The time
                // part is the separate DATE_LOSS_TIME token below.
                case "DATE_LOSS":
                case "LOSS_DATE":
                case "DATUM_SCHADE":
                case "DATE_DU_SINISTRE":
                    {
                        if (_estData.Estimate.Adm.DateOfLoss.Ticks > 0)
                        {
                            return _estData.Estimate.Adm.DateOfLoss.ToShortDateString();
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                // TIME_LOSS and DATE_LOSS_TIME give only the time part of DateOfLoss. They print
                // empty when the loss date has no time stored.
                case "DATE_LOSS_TIME":
                case "TIME_LOSS":
                case "DATE_HEURE_DU_SINISTRE":
                    {
                        if (_estData.Estimate.Adm.DateOfLoss.Ticks > 0 && _estData.Estimate.Adm.DateOfLoss.HasTime())
                        {
                            return _estData.Estimate.Adm.DateOfLoss.ToShortTimeString();
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                // Policy start and end dates come from CoverageLossInfo rather than Adm, under the
                // same zero-ticks rule.
                case "DATE_POLICY_EFFECTIVE":
                case "INGANGSDATUM_POLIS":
                case "DATE_VIGUEUR_POLICE":
                    {
                        if (_estData.Estimate.Adm.CoverageLossInfo.PolicyStart.Ticks > 0)
                        {
                            return _estData.Estimate.Adm.CoverageLossInfo.PolicyStart.ToShortDateString();
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                case "DATE_POLICY_TERM":
                case "DATUM_POLISLOOPTIJD":
                case "DATE_TERME_POLICE":
                    {
                        if (_estData.Estimate.Adm.CoverageLossInfo.PolicyEnd.Ticks > 0)
                        {
                            return _estData.Estimate.Adm.CoverageLossInfo.PolicyEnd.ToShortDateString();
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                // DATE_CONTRACTED is another label for the received date, Adm.DateReceived.
                case "DATE_RECEIVED":
                case "DATE_CONTRACTED":
                case "DATUM_ONTVANGEN":
                case "DATE_RECEPTION":
                    {
                        if (_estData.Estimate.Adm.DateReceived.Ticks > 0)
                        {
                            return _estData.Estimate.Adm.DateReceived.ToShortDateString();
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                // The referral date lives on ClaimInfo.AdminInfo instead of Adm, but follows the
                // same zero-ticks rule.
                case "DATE_REFERRAL":
                case "DATE_REFERENCE":
                    {
                        if (_estData.Estimate.ClaimInfo.AdminInfo.ReferralDate.Ticks > 0)
                        {
                            return _estData.Estimate.ClaimInfo.AdminInfo.ReferralDate.ToShortDateString();
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                // The description may itself contain tokens. They are expanded by this same
                // serializer, which can run the ProjAmounts accumulation, before the text is
                // flattened to plain text. Only an exact "[DESC_LOSS_DAMAGE]" inside it is kept as
                // is, so the description does not expand itself; text around it is returned in
                // full.
                case "DESC_LOSS_DAMAGE":
                case "DESC_DE_DOMMAGES":
                    {
                        // The loss description is stored as rich or HTML text. It is expanded and converted
                        // to RTF, and then only its plain text is returned, with trailing control
                        // characters removed.
                        return GetTrimmedPlainText(ConvertRtfwTokensToString(_estData.Estimate.ClaimInfo.LossInfo.DescLossInfo, "[DESC_LOSS_DAMAGE]"));
                    }
                // ESTIMATE_CODE and PROJECT_NAME both return Info.ProjCode.
                case "ESTIMATE_CODE":
                case "PROJECTNAAM":
                case "ESTIMÉ_CODE": return _estData.Estimate.Info.ProjCode;
                case "ESTIMATE_IS_READONLY":
                case "KOSTENRAMING_LEZEN":
                case "ESTIME_EN_LECTURE_SEUL":
                    {
                        // IsReadOnlyStatus is asked at expansion time, and the answer is printed
                        // as the RS.EWD2_YES or RS.EWD2_NO text.
                        if (_estData.IsReadOnlyStatus())
                        {
                            return RS.EWD2_YES;
                        }
                        else
                        {
                            return RS.EWD2_NO;
                        }
                    }
                // Estimator tokens, under ESTIMATOR_, SURVEYOR_ and translated labels, cover code,
                // name, position, e-mail and every phone kind, but no address.
                case "ESTIMATOR_B_EXT":
                case "SURVEYOR_B_EXT":
                case "ESTIMATEUR_TEL_BUREAU_EXT":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Estimator.ContactMethods, "Business", ABID.PHONE_EXT);
                    }
                case "ESTIMATOR_B_PHONE":
                case "SURVEYOR_B_PHONE":
                case "TAXATEUR_TELEFOON_Z":
                case "ESTIMATEUR_TEL_BUREAU":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Estimator.ContactMethods, "Business",
                            ABID.PHONE);
                    }
                case "ESTIMATOR_CODE":
                case "SURVEYOR_CODE":
                case "TAXATEUR_CODE":
                case "ESTIMATEUR_CODE": return _estData.Estimate.Contacts.Estimator.QuickCode;
                case "ESTIMATOR_C_PHONE":
                case "SURVEYOR_M_PHONE":
                case "TAXATEUR_TELEFOON_M":
                case "ESTIMATEUR_TEL_CELL":
                    {
                        string ret =
                            GetPhoneValue(_estData.Estimate.Contacts.Estimator.ContactMethods, "Cellular",
                            ABID.PHONE);
                        if (string.IsNullOrEmpty(ret))
                        {
                            ret =
                                GetPhoneValue(_estData.Estimate.Contacts.Estimator.ContactMethods, "Mobile",
                                ABID.PHONE);
                        }
                        return ret;
                    }
                case "ESTIMATOR_E_MAIL":
                case "SURVEYOR_E_MAIL":
                case "TAXATEUR_EMAIL":
                case "ESTIMATEUR_COURRIEL": return _estData.Estimate.Contacts.Estimator.ContactMethods.Email.Address;
                case "ESTIMATOR_F_PHONE":
                case "SURVEYOR_F_PHONE":
                case "TAXATEUR_FAX":
                case "ESTIMATEUR_TELECOPIEUR":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Estimator.ContactMethods, "Fax", ABID.PHONE);
                    }
                case "ESTIMATOR_H_PHONE":
                case "SURVEYOR_H_PHONE":
                case "TAXATEUR_TELEFOON_T":
                case "ESTIMATEUR_TEL_MAISON":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Estimator.ContactMethods, "Home", ABID.PHONE);
                    }
                case "ESTIMATOR_NAME":
                case "SURVEYOR_NAME":
                case "TAXATEUR_NAAM":
                case "ESTIMATEUR_NOM": return _estData.Estimate.Contacts.Estimator.Name;
                case "ESTIMATOR_PAGER":
                case "SURVEYOR_PAGER":
                case "TAXATEUR_SEMAFOON":
                case "ESTIMATEUR_TELEAVERTISSEUR":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Estimator.ContactMethods, "Pager", ABID.PHONE);
                    }
                case "ESTIMATOR_POSITION":
                case "SURVEYOR_POSITION":
                case "TAXATEUR_POSITIE":
                case "ESTIMATEUR_POSITION": return _estData.Estimate.Contacts.Estimator.Position;
                case "FILE_NO":
                case "BESTANDSNUMMER":
                case "NUMERO_DE_FICHIER": return _estData.Estimate.Adm.FileNumber;
                case "FORM_NO":
                case "FORMULIERNUMMER":
                // The policy forms come back as one comma-separated string built by the forms
                // collection's CommaDelimitedList.
                case "NUMERO_DE_FORMULAIRE": return _estData.Estimate.Adm.CoverageLossInfo.Forms.CommaDelimitedList();
                // Insured tokens read Contacts.Client. Unlike the other contacts, there is no
                // insured extension, code or position token.
                case "INSURED_B_PHONE":
                case "VERZERDE_TELEFOON_Z":
                case "ASSURE_TEL_BUREAU":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Client.ContactMethods, "Business", ABID.PHONE);
                    }
                case "INSURED_C_PHONE":
                case "INSURED_M_PHONE":
                case "VERZERDE_TELEFOON_M":
                case "ASSURE_TEL_CELL":
                    {
                        string ret =
                            GetPhoneValue(_estData.Estimate.Contacts.Client.ContactMethods, "Cellular", ABID.PHONE);
                        if (string.IsNullOrEmpty(ret))
                        {
                            ret =
                                GetPhoneValue(_estData.Estimate.Contacts.Client.ContactMethods, "Mobile", ABID.PHONE);
                        }
                        return ret;
                    }
                case "INSURED_F_PHONE":
                case "VERZERDE_FAX":
                case "ASSURE_TELECOPIEUR":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Client.ContactMethods, "Fax", ABID.PHONE);
                    }
                case "INSURED_H_PHONE":
                case "VERZERDE_TELEFOON_T":
                case "ASSURE_TEL_MAISON":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Client.ContactMethods, "Home", ABID.PHONE);
                    }
                case "INSURED_PAGER":
                case "VERZERDE_SEMAFOON":
                case "ASSURE_TELEAVERTISSEUR":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Client.ContactMethods, "Pager", ABID.PHONE);
                    }
                // INSURED_EMAIL and CLIENT_EMAIL both read Contacts.Client, although CLIENT_NAME
                // and CLIENT_ATTN read the ClientDoc on AdminInfo.
                case "INSURED_EMAIL":
                case "CLIENT_EMAIL":
                    {
                        return _estData.Estimate.Contacts.Client.ContactMethods.Email.Address;
                    }
                // Home address tokens look up the "Home" address. The INSURED_P_ and
                // LOSS_LOCATION_ tokens below look up "Property" on the same contact, so the loss
                // location prints the insured's property address.
                case "INSURED_H_STREET":
                case "VERZERDE_STRAAT_T":
                case "ASSURE_ADRESSE_MAISON":
                    {
                        return GetAddressValue(_estData.Estimate.Contacts.Client.Addresses, "Home", ABID.ADDRESS);
                    }
                case "INSURED_H_CITY":
                case "VERZERDE_STAD_T":
                case "ASSURE_VILLE_MAISON":
                    {
                        return GetAddressValue(_estData.Estimate.Contacts.Client.Addresses, "Home", ABID.CITY);
                    }
                case "INSURED_H_STATE":
                case "INSURED_H_COUNTY":
                case "VERZERDE_PROVINCIE_T":
                case "ASSURE_PROVINCE_MAISON":
                    {
                        return GetAddressValue(_estData.Estimate.Contacts.Client.Addresses, "Home", ABID.STATE);
                    }
                case "INSURED_H_ZIP":
                case "INSURED_H_POST":
                case "VERZERDE_POST_T":
                case "ASSURE_CPOSTAL_MAISON":
                    {
                        return GetAddressValue(_estData.Estimate.Contacts.Client.Addresses, "Home", ABID.ZIP);
                    }
                case "INSURED_P_STREET":
                case "INSURED_P_ADDRESS1":
                case "LOSS_LOCATION_STREET":
                case "VERZERDE_STRAAT_E":
                case "ASSURE_ADRESSE_PROPRIETE":
                    {
                        // INSURED_P_ADDRESS1 returns all street lines of the property address
                        // joined with CRLF, the same text as INSURED_P_STREET.
                        return GetAddressValue(_estData.Estimate.Contacts.Client.Addresses, "Property", ABID.ADDRESS);
                    }
                case "INSURED_P_CITY":
                case "LOSS_LOCATION_CITY":
                case "VERZERDE_STADT_E":
                case "ASSURE_VILLE_PROPRIETE":
                    {
                        return GetAddressValue(_estData.Estimate.Contacts.Client.Addresses, "Property", ABID.CITY);
                    }
                case "INSURED_P_STATE":
                case "INSURED_P_COUNTY":
                case "LOSS_LOCATION_STATE":
                case "VERZERDE_PROVINCIE_E":
                case "ASSURE_PROVINCE_PROPRIETE":
                    {
                        return GetAddressValue(_estData.Estimate.Contacts.Client.Addresses, "Property", ABID.STATE);
                    }
                case "INSURED_P_ZIP":
                case "INSURED_P_POST":
                case "LOSS_LOCATION_ZIP":
                case "VERZERDE_POST_E":
                case "ASSURE_CPOSTAL_PROPRIETE":
                    {
                        return GetAddressValue(_estData.Estimate.Contacts.Client.Addresses, "Property", ABID.ZIP);
                    }
                case "INSURED_NAME":
                case "VERZERDE_NAAM":
                case "ASSURE_NOM": return _estData.Estimate.Contacts.Client.Name;
                case "JURISDICTION":
                case "BELASTINGJURISDICTIE":
                case "JURIDICTION_FISCALE": return _estData.Estimate.Prm.Jurisdiction;
                // LossOfUseCovLimit is printed with "N2": a limit of 5000 prints "5,000.00" under
                // en-US and "5.000,00" under nl-NL.
                case "LIMIT_LOSS_USE":
                case "PRIVATION_JOUISSANCE_LIMITE": return
                    _estData.Estimate.Adm.CoverageLossInfo.Coverages.LossOfUseCovLimit.ToString("N2");
                // MORTGAGE_CO and CREANCIER_COMPAGNIE return AdminInfo.OrigBranch, the same as
                // ORIG_BRANCH_NUM. Because this switch runs first, CREANCIER_COMPAGNIE never
                // reaches the mortgagee prefix rule below, even though it starts with CREANCIER.
                case "MORTGAGE_CO":
                case "ORIG_BRANCH_NUM":
                case "CREANCIER_COMPAGNIE":
                    {
                        return _estData.Estimate.ClaimInfo.AdminInfo.OrigBranch;
                    }
                case "ORIG_FILE_NUM":
                case "FICHIER_ORIG_NUM":
                    {
                        return _estData.Estimate.ClaimInfo.AdminInfo.OrigFileNumber;
                    }
                case "PRICE_LIST":
                case "PRIJSLIJST":
                case "LISTE_DE_PRIX": return _estData.Estimate.Prm.PriceList;
                case "PROJECT_NAME":
                case "NAAM_PROJECT":
                case "NOM_DU_PROJET": return _estData.Estimate.Info.ProjCode;
                // Reference tokens mirror the contractor set and add e-mail and position. As for
                // the agency, the position comes from PrimaryContactPosition.
                case "REFERENCE_B_EXT":
                case "REFERENCE_TEL_BUREAU_EXT":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Reference.ContactMethods, "Business", ABID.PHONE_EXT);
                    }
                case "REFERENCE_B_PHONE":
                case "REFERENTIE_TELEFOON_Z":
                case "REFERENCE_TEL_BUREAU":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Reference.ContactMethods, "Business",
                            ABID.PHONE);
                    }
                case "REFERENCE_B_STREET":
                case "REFERENTIE_STRAAT_Z":
                case "REFERENCE_ADRESSE_BUREAU":
                    {
                        return GetAddressValue(_estData.Estimate.Contacts.Reference.Addresses, "Business", ABID.ADDRESS);
                    }
                case "REFERENCE_B_CITY":
                case "REFERENTIE_STAD_Z":
                case "REFERENCE_VILLE_BUREAU":
                    {
                        return GetAddressValue(_estData.Estimate.Contacts.Reference.Addresses, "Business", ABID.CITY);
                    }
                case "REFERENCE_B_STATE":
                case "REFERENCE_B_COUNTY":
                case "REFERENTIE_PROVINCIE_Z":
                case "REFERENCE_PROVINCE":
                    {
                        return GetAddressValue(_estData.Estimate.Contacts.Reference.Addresses, "Business", ABID.STATE);
                    }
                case "REFERENCE_B_ZIP":
                case "REFERENCE_B_POST":
                case "REFERENTIE_POST_Z":
                case "REFERENCE_CPOSTAL_BUREAU":
                    {
                        return GetAddressValue(_estData.Estimate.Contacts.Reference.Addresses, "Business", ABID.ZIP);
                    }
                case "REFERENCE_CODE":
                case "REFERENTIE_CODE": return _estData.Estimate.Contacts.Reference.QuickCode;
                case "REFERENCE_COMPANY":
                case "REFERENTIEBEDRIJF":
                case "REFERENCE_NOM_COMPAGNIE": return _estData.Estimate.Contacts.Reference.Name;
                case "REFERENCE_CONTACT":
                case "REFERENTIE_CONTACT": return _estData.Estimate.Contacts.Reference.PrimaryContact;
                case "REFERENCE_C_PHONE":
                case "REFERENCE_M_PHONE":
                case "REFERENTIE_TELEFOON_M":
                case "REFERENCE_TEL_CELL":
                    {
                        string ret =
                            GetPhoneValue(_estData.Estimate.Contacts.Reference.ContactMethods, "Cellular",
                            ABID.PHONE);
                        if (string.IsNullOrEmpty(ret))
                        {
                            ret =
                                GetPhoneValue(_estData.Estimate.Contacts.Reference.ContactMethods, "Mobile",
                                ABID.PHONE);
                        }
                        return ret;
                    }
                case "REFERENCE_F_PHONE":
                case "REFERENTIE_FAX":
                case "REFERENCE_TELECOPIEUR":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Reference.ContactMethods, "Fax", ABID.PHONE);
                    }
                case "REFERENCE_H_PHONE":
                case "REFERENTIE_TELEFOON_T":
                case "REFERENCE_TEL_MAISON":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Reference.ContactMethods, "Home", ABID.PHONE);
                    }
                case "REFERENCE_PAGER":
                case "REFERENTIE_SEMAFOON":
                case "REFERENCE_TELEAVERTISSEUR":
                    {
                        return GetPhoneValue(_estData.Estimate.Contacts.Reference.ContactMethods, "Pager", ABID.PHONE);
                    }
                case "REFERENCE_POSITION":
                case "REFERENTIE_POSITIE": return _estData.Estimate.Contacts.Reference.PrimaryContactPosition;
                case "REFERENCE_EMAIL":
                case "REFERENTIE_EMAIL":
                case "REFERENCE_COURRIEL": return _estData.Estimate.Contacts.Reference.ContactMethods.Email.Address;
                // RESERVE_LOSS_USE and RESERVE_EMERGENCY_EXP print the same LossOfUseReserve
                // amount.
                case "RESERVE_LOSS_USE":
                case "RESERVE_EMERGENCY_EXP":
                case "RESERVE_NOODUITGAVEN":
                case "PERTE_RESERVE": return _estData.Estimate.Adm.CoverageLossInfo.Coverages.LossOfUseReserve.ToString("N2");

                case "CATASTROPHE_CODE":
                case "CATASTROPHE_NUM":
                case "TOL_CAT_AS_CODE":
                case "RAMPCODE":
                    {
                        // Catastrophe, claim and policy numbers are single text fields on
                        // CoverageLossInfo, returned as stored.
                        return _estData.Estimate.Adm.CoverageLossInfo.Catastrophe;
                    }
                case "CLAIM_NUM":
                case "CLAIM_REF":
                case "TOL_CLAIM_NUM":
                case "CLAIMREFERENTIE":
                case "DECLARATION_NUM":
                    {
                        return _estData.Estimate.Adm.CoverageLossInfo.Claim;
                    }
                case "TOL_CODE":
                case "PERIL_CODE":
                case "TYPE_OF_LOSS_CODE":
                case "GEVAARCODE":
                case "CODE_TYPE_PERTE":
                    {
                        // Both the code and the stored description are handed to the translator,
                        // which decides the display form of the code.
                        string tolcode = _estData.Estimate.Adm.CoverageLossInfo.TOL.Code;
                        string c = _estData.Estimate.Adm.CoverageLossInfo.TOL.Desc;
                        return Translator.TOLCodeToDisplay(tolcode, c);
                    }
                case "TOL_DESC":
                case "TYPE_OF_LOSS_DESC":
                case "PERIL_DESC":
                case "GEVAAROMSCHRIJVING":
                case "DESCRIPTION_PERTE":
                    {
                        // The description is translated first. TOLDescToDisplay also receives the
                        // code, so the displayed description can depend on both values.
                        string descTol = _estData.Estimate.Adm.CoverageLossInfo.TOL.Desc;
                        string tolcode = _estData.Estimate.Adm.CoverageLossInfo.TOL.Code;
                        descTol = Translator.TOLDescToDisplay(tolcode, descTol);
                        // When no description is shown for the loss type, the display form of its code
                        // is used instead, so the token is empty only when both are empty.
                        if (descTol.Length == 0)
                        {
                            descTol = Translator.TOLCodeToDisplay(tolcode, descTol);
                        }

                        return descTol;
                    }
                case "POLICY_NUM":
                case "POLICY_REF":
                case "TOL_POLICY_NUM":
                case "POLISREFERENTIE":
                case "NUMERO_DE_POLICE":
                    {
                        return _estData.Estimate.Adm.CoverageLossInfo.Policy;
                    }
                // Loss recap totals are computed by CoverageLossInfo on each read and do not use
                // ProjAmounts. Because they sit in this first switch, they do not set off the
                // accumulation.
                case "LR_ACV_CLAIM":
                case "LR_IDV_CLAIM":
                case "TOTAAL_IDV_CLAIM":
                case "TOTAL_RECLAMATION_VJS":
                    {
                        var total = _estData.Estimate.Adm.CoverageLossInfo.GetLossRecapACVClaimTotal();
                        // "N2" follows the current culture: 1234.5 gives "1,234.50" in en-US and "1.234,50"
                        // in nl-NL.
                        return total.ToString("N2");
                    }
                case "LR_ACV_LOSS":
                case "LR_IDV_LOSS":
                case "TOTAAL_IDV_SCHADE":
                case "TOTAL_PERTE_VJS":
                    {
                        var total = _estData.Estimate.Adm.CoverageLossInfo.GetLossRecapACVLossTotal(null);
                        return total.ToString("N2");
                    }
                case "LR_DEDUCT_APPLIED":
                case "LR_EXCESS_APPLIED":
                case "TOTAAL_EIGEN_RISICO":
                case "TOTAL_FRANCHISE_APPLIQUÉE":
                    {
                        var total = _estData.Estimate.Adm.CoverageLossInfo.GetLossRecapDeductibleTotal(null);
                        return total.ToString("N2");
                    }
                case "LR_NR_DEPR":
                case "TOTAAL_NR_AFSCHRIJVING":
                case "TOTAL_AMORTI_NR":
                    {
                        var total = _estData.Estimate.Adm.CoverageLossInfo.GetLossRecapNonRecoverableDeprecationTotal();
                        return total.ToString("N2");
                    }
                case "LR_POTENTIAL_SUPP_CLAIM":
                case "TOTAAL_POTENTIELE_AANVULL_SCHADE":
                case "TOTAL_POTENTIEL_SUPP_RECLAM":
                    {
                        var total = _estData.Estimate.Adm.CoverageLossInfo.GetLossRecapPotentialSupplementClaimTotal(null);
                        return total.ToString("N2");
                    }
                case "LR_RC_CLAIM":
                case "LR_RV_CLAIM":
                case "TOTAAL_VERVANGINGSW_CLAIM":
                case "TOTAL_RECLAMATION":
                    {
                        var total = _estData.Estimate.Adm.CoverageLossInfo.GetLossRecapRCClaimTotal();
                        return total.ToString("N2");
                    }
                case "LR_R_DEPR":
                case "TOTAAL_RECUPER_AFSCHRIJVING":
                case "TOTAL_AMORTI_R":
                    {
                        var total = _estData.Estimate.Adm.CoverageLossInfo.GetLossRecapRecoverableDepreciationTotal();
                        return total.ToString("N2");
                    }
                case "LR_RC_LOSS":
                case "LR_RV_LOSS":
                case "TOTAAL_VERVANGINGSW_SCHADE":
                case "TOTAL_PERTE":
                    {
                        var total = _estData.Estimate.Adm.CoverageLossInfo.GetLossRecapRCLTotal(null);
                        return total.ToString("N2");
                    }

                //------- Project Info and Summary tokens
                case "USER_ID":
                // USER_ID prints Info.User as stored on the estimate.
                case "ID_GEBUIKER":
                case "ID_UTILISATEUR":
                    {
                        return _estData.Estimate.Info.User;
                    }
                case "THIRD_PARTY_CLAIMANT":
                    {
                        return _estData.Estimate.ClaimInfo.AdminInfo.ThirdPartyClaimant;
                    }
                // No extension field is read for the third-party phone, so string.Empty goes where
                // the access phone passes AccessPhoneExt. Like the access phone, it is formatted
                // with the PhoneFormat property.
                case "THIRD_PARTY_PHONE":
                    {
                        return PhoneFormatting.FormatPhone(_estData.Estimate.ClaimInfo.AdminInfo.ThirdPartyPhone,
                            string.Empty, RS.DEFAULT_PHONE_EXT_SEP, false, PhoneFormat,
                            UseDashForAreaCodeSeparator);
                    }

                    #region Flood Fields
                // Flood enum fields are turned into text by FloodFormUtils through an out
                // parameter, and that text is returned as is.
                case "FLOOD_BUILDING_TYPE":
                    {
                        string res;
                        FloodFormUtils.BuildingTypeEnumToString(_estData.Estimate.ClaimInfo.PreliminaryRpt.Building.Type, out res);
                        return res;
                    }
                case "FLOOD_DATE_CONSTRUCTED":
                    {
                        // Flood date fields go through DateToString, which adds the time of day
                        // only when HasTime reports one.
                        return DateToString(_estData.Estimate.ClaimInfo.FinalRpt.DateConstructed);
                    }
                case "FLOOD_OCCUPANCY":
                    {
                        string res;
                        FloodFormUtils.OccupancyEnumToString(_estData.Estimate.ClaimInfo.PreliminaryRpt.Building.Occupancy, out res);
                        return res;
                    }
                case "FLOOD_RESIDENCY":
                    {
                        string res;
                        FloodFormUtils.ResidencyEnumToString(_estData.Estimate.ClaimInfo.PreliminaryRpt.Building.Residency, out res);
                        return res;
                    }
                case "FLOOD_INSURED_AT_PREMISE_DATE":
                    {
                        return DateToString(_estData.Estimate.ClaimInfo.FinalRpt.InsuredAtPremiseDate);
                    }
                case "FLOOD_NUMBER_OF_FLOORS":
                    {
                        string res;
                        FloodFormUtils.NumberOfFloorsEnumToString(_estData.Estimate.ClaimInfo.PreliminaryRpt.Occupancy.Floors, out res);
                        return res;
                    }
                case "FLOOD_TYPE_OF_BASEMENT":
                    {
                        string res;
                        FloodFormUtils.BasementTypeEnumToString(_estData.Estimate.ClaimInfo.PreliminaryRpt.Basement.Type, out res);
                        return res;
                    }
                case "FLOOD_FOUNDATION_AREA_ENCLOSURE":
                    {
                        string res;
                        FloodFormUtils.BasementEnclosureEnumToString(_estData.Estimate.ClaimInfo.PreliminaryRpt.Basement.Enclosure, out res);
                        return res;
                    }
                case "FLOOD_UNDER_CONSTRUCTION":
                    {
                        string res;
                        FloodFormUtils.UnderConstEnumToString(_estData.Estimate.ClaimInfo.PreliminaryRpt.Building.UnderConstruction, out res);
                        return res;
                    }
                case "FLOOD_FIRM_DATE":
                    {
                        return DateToString(_estData.Estimate.ClaimInfo.PreliminaryRpt.Building.FirmDate);
                    }
                case "FLOOD_ZONE":
                    {
                        // FLOOD_ZONE is read from the ICCAdjusterReport, not from the
                        // PreliminaryRpt or FinalRpt that the other flood tokens use.
                        return _estData.Estimate.ClaimInfo.ICCAdjusterReport.FloodZone;
                    }
                case "FLOOD_PRIOR_CONDITION_OF_BUILDING":
                    {
                        string res;
                        FloodFormUtils.PriorCondEnumToString(_estData.Estimate.ClaimInfo.PreliminaryRpt.Building.PriorCondition, out res);
                        return res;
                    }
                case "FLOOD_PRIOR_CONDITION_OF_CONTENTS":
                    {
                        string res;
                        // Building and contents prior condition share PriorCondEnumToString, so
                        // both print from the same set of texts.
                        FloodFormUtils.PriorCondEnumToString(_estData.Estimate.ClaimInfo.PreliminaryRpt.Contents.PriorCondition, out res);
                        return res;
                    }
                case "FLOOD_INS_COVERAGE_VERIFIED_FROM":
                    {
                        string res;
                        FloodFormUtils.VerifiedFromEnumToString(_estData.Estimate.ClaimInfo.PreliminaryRpt.CoverageVerifiedFrom, out res);
                        return res;
                    }
                case "FLOOD_INS_PROGRAM":
                    {
                        string res;
                        FloodFormUtils.ProgramEnumToString(_estData.Estimate.ClaimInfo.PreliminaryRpt.Program, out res);
                        return res;
                    }
                case "FLOOD_INS_FORM":
                    {
                        string res;
                        FloodFormUtils.FormEnumToString(_estData.Estimate.ClaimInfo.PreliminaryRpt.Form, out res);
                        return res;
                    }
                case "FLOOD_INS_ADVANCE_PAYMENT_BUILDING":
                    {
                        var total = _estData.Estimate.ClaimInfo.PreliminaryRpt.AdvancePayment.Building;
                        return total.ToString("N2");
                    }
                case "FLOOD_INS_ADVANCE_PAYMENT_CONTENTS":
                    {
                        var total = _estData.Estimate.ClaimInfo.PreliminaryRpt.AdvancePayment.Contents;
                        return total.ToString("N2");
                    }
                case "FLOOD_INS_ADVANCE_PAYMENT_TOTAL":
                    {
                        var total = _estData.Estimate.ClaimInfo.PreliminaryRpt.AdvancePayment.Building + _estData.Estimate.ClaimInfo.PreliminaryRpt.AdvancePayment.Contents;
                        // This total is formatted with "C", so it carries the current culture's currency
                        // symbol. The separate building and contents payments use "N2"; in en-US, 1500 +
                        // 250.5 gives "$1,750.50" here but "1,500.00" and "250.50" there.
                        return total.ToString("C");
                    }
                case "FLOOD_FINAL_REPORT_REPORT_DATE":
                    {
                        return DateToString(_estData.Estimate.ClaimInfo.FinalRpt.ReportDate);
                    }
                case "FLOOD_PRELIMINARY_REPORT_REPORT_DATE":
                    {
                        return DateToString(_estData.Estimate.ClaimInfo.PreliminaryRpt.ReportDate);
                    }
                case "FLOOD_FLOODPROOFED_BASEMENT":
                    {
                        // bool.ToString gives "True" or "False", not translated text.
                        return _estData.Estimate.ClaimInfo.PreliminaryRpt.Basement.Floodproofed.ToString();
                    }
                case "FLOOD_BUILDING_ELEVATED":
                    {
                        return _estData.Estimate.ClaimInfo.PreliminaryRpt.Basement.Elevated.ToString();
                    }
                case "FLOOD_PRE_FIRM":
                    {
                        // PreFirm and PostFirm are read as two separate flags, each printed on its
                        // own as "True" or "False".
                        return _estData.Estimate.ClaimInfo.PreliminaryRpt.Building.PreFirm.ToString();
                    }
                case "FLOOD_POST_FIRM":
                    {
                        return _estData.Estimate.ClaimInfo.PreliminaryRpt.Building.PostFirm.ToString();
                    }
                    #endregion
            }

            // Mortgagee tokens take an optional 1-based number suffix. "MORTGAGEE" or "CREANCIER"
            // alone, with a 9-character prefix, or "HYPOTHEEKHOUDER" alone, with a 15-character
            // prefix, returns the whole mortgagee list. "MORTGAGEE2" returns the entry at index 1.
            if (token.StartsWith("MORTGAGEE") || token.StartsWith("HYPOTHEEKHOUDER") || token.StartsWith("CREANCIER"))
            {
                int prefixLength = token.StartsWith("HYPOTHEEKHOUDER") ? 15 : 9;
                if (token.Length == prefixLength)
                {
                    return _estData.Estimate.Contacts.Client.Mortgages.GetMortgageeList(RS.NONE);
                }
                int i;
                // A suffix that is not a number, such as "MORTGAGEE_X", returns "". "MORTGAGEE0"
                // becomes index -1, and that index or any past the last mortgage also returns "".
                if (int.TryParse(token.Substring(prefixLength), out i))
                {
                    // int.TryParse accepts a leading sign, so "MORTGAGEE+2" also reads the second
                    // entry. "MORTGAGEE_2" fails on the underscore and prints empty.
                    i--;
                }
                else
                {
                    return "";
                }
                // With two mortgages, MORTGAGEE1 and MORTGAGEE2 print names and MORTGAGEE3 prints
                // "", which removes the token from the text instead of leaving it visible. Every
                // path in this block returns, so no name with these prefixes reaches the totals or
                // the coverage lookup.
                if (i >= 0 && i < _estData.Estimate.Contacts.Client.Mortgages.Items.Count)
                {
                    return _estData.Estimate.Contacts.Client.Mortgages.Items[i].Mortgagee;
                }
                else
                {
                    return "";
                }
            }

            // The payment-tracker supplements are resolved before the project accumulation below.
            // They are computed from their own PTInfo and do not need ProjAmounts.
            switch (token)
            {
                // These four supplement labels use PTInfoFromTmpEstDataWithUpdatedPTData and
                // FilteredCoverageIDList, which can build a temporary estimate copy on first use.
                case "PT_SUPPLEMENT_ACV":
                case "PT_SUPPLEMENT_RCV":
                case "SUIVI_PAIEMENT_VJS":
                case "SUIVI_PAIEMENT_VAN":
                    {
                        return GetPTTokenValue(token);
                    }
            }

            // Every token from here on reads ProjAmounts.ReportTots, so the accumulation runs once,
            // lazily, on the first amount token. Afterwards AccumulateRan keeps it from running
            // again.
            if (!ProjAmounts.AccumulateRan)
            {
                ProjAmounts.Accumulate();
            }

            // Project totals from ReportTots, each printed with "N2" in the current culture. Any
            // name that reaches this point, including an unknown one such as "FOO", has already
            // caused the accumulation above.
            switch (token)
            {
                case "PERMIT_AMOUNT":
                case "BEDRAG_VERGUNNING":
                case "MONTANT_PERMIT":
                    {
                        var total = ProjAmounts.ReportTots.PermitAndFeesTotal;
                        return total.ToString("N2");
                    }
                case "EBRCB_RCV":
                case "EBRCB_VAN":
                    {
                        double value;
                        // The project-level override takes precedence. When it is rejected, the stored
                        // previously calculated value is returned instead, and the override check has
                        // just refreshed that value to the current rounded total.
                        if (GetManuallyOverriddenEbrcbRCV(out value))
                        {
                            // The override is printed in place of the calculated total. A rejected
                            // override has already been cleared from the estimate by the time the
                            // fallback below runs.
                            return value.ToString("N2");
                        }
                        // ?? 0.0 makes a missing previously calculated value print as 0.00. The
                        // same fallback applies to the three EBRCB tokens that follow.
                        return (_estData.Estimate.Prm.EBRCBValues.PreviouslyCalculated.ReplacementCostValue ?? 0.0).ToString("N2");
                    }
                case "EBRCB_DEPR":
                case "EBRCB_AMORT":
                    {
                        double value;
                        if (GetManuallyOverriddenEbrcbDepr(out value))
                        {
                            return value.ToString("N2");
                        }
                        return (_estData.Estimate.Prm.EBRCBValues.PreviouslyCalculated.Depreciation ?? 0.0).ToString("N2");
                    }
                case "EBRCB_NET_ACV_PAYMENT":
                case "EBRCB_NET_VJS":
                    {
                        double value;
                        if (GetManuallyOverriddenEbrcbNetAcvPmt(out value))
                        {
                            return value.ToString("N2");
                        }
                        return (_estData.Estimate.Prm.EBRCBValues.PreviouslyCalculated.NetACVPayment ?? 0.0).ToString("N2");
                    }
                case "EBRCB_RECOVERABLE_DEPR":
                case "EBRCB_RECOUV_AMORT":
                    {
                        double value;
                        if (GetManuallyOverriddenEbrcbRecDepr(out value))
                        {
                            return value.ToString("N2");
                        }
                        return (_estData.Estimate.Prm.EBRCBValues.PreviouslyCalculated.RecoverableDepreciation ?? 0.0).ToString("N2");
                    }
                case "SUM_ADVANCE_PAYMENT":
                case "SOMMAIRE_PAIEMENTS_ANTICIPES":
                    {
                        // Advance payments are summed from PayTrackInfo over AllCoverageIDList, so
                        // coverages left out of the print settings still count in this project
                        // total.
                        var total = PayTrackInfo.Amounts.WSAmounts.GetAdvancesPaid(AllCoverageIDList);
                        return total.ToString("N2");
                    }
                case "SUM_AMOUNT_OVER_LIMITS":
                case "OVERZICHT_BEDRAG_VERZEKERDE":
                case "SOMMAIRE_EXEDANT_LIMITE":
                    {
                        var total = ProjAmounts.ReportTots.AmountOverLimitsACVTotal;
                        return total.ToString("N2");
                    }
                // Six labels, SUM_RC_CLAIM among them, share NetClaimWithRecoverableTotal.
                case "NET_CLAIM_W_RECOVERABLE":
                case "SUM_NET_CLAIM_W_RECOVERABLE":
                case "SUM_RC_CLAIM":
                case "SUM_RV_CLAIM":
                case "OVERZICHT_VERVANGINGSW_CLAIM":
                case "SOMMAIRE_RECLAMATION_CR":
                    {
                        var total = ProjAmounts.ReportTots.NetClaimWithRecoverableTotal;
                        return total.ToString("N2");
                    }
                case "SALVAGE_RETENTION":
                case "SUM_SALVAGE_RETENTION":
                    {
                        // Uses the first coverage ID taken at construction time, not a project-wide sum.
                        var total = ProjAmounts.ReportTots.GetSalvageInsuredByCov(_firstCovID);
                        return total.ToString("N2");
                    }
                case "SUM_ACV":
                case "SUM_IDV":
                case "OVERZICHT_IDV_SCHADE":
                case "SOMMAIRE_VJS":
                    {
                        // -1 is passed as the coverage ID for the project-wide figure. The same
                        // convention applies to the other ...ByCov(-1) calls below.
                        var total = ProjAmounts.ReportTots.GetACVWithPFAndAddonsByCov(-1);
                        return total.ToString("N2");
                    }
                case "SUM_BSC":
                case "SUM_TOTAL_ADJUSTMENT":
                case "OVERZICHT_BASISSERVICEKOSTEN":
                case "SOMMAIRE_SERVICES_DE_BASE":
                    {
                        var total = ProjAmounts.ReportTots.BSCTotal;
                        return total.ToString("N2");
                    }
                // Eight labels, covering both the _APPLIED and the SUM_LESS_ spellings, share
                // DeductACVAdjustedTotal.
                case "SUM_DEDUCTIBLE_APPLIED":
                case "SUM_EXCESS_APPLIED":
                case "SUM_LESS_DEDUCTIBLE":
                case "SUM_LESS_EXCESS":
                case "OVERZICHT_MINUS_EIGEN_RISICO":
                case "OVERZICHT_EIGEN_RISICO":
                case "SOMMAIRE_FRANCHISE_APPLIQUE":
                case "SOMMAIRE_MOINS_AMORT":
                    {
                        var total = ProjAmounts.ReportTots.DeductACVAdjustedTotal;
                        return total.ToString("N2");
                    }
                case "SUM_NET_CLAIM":
                case "SUM_GRAND_TOTAL":
                case "OVERZICHT_ALGEMEEN_TOTAAL":
                case "SOMMAIRE_RECLAM_NETTE":
                case "SOMMAIRE_SOMME_GLOBALE":
                    {
                        // Five labels, SUM_GRAND_TOTAL among them, share NetClaimTotal, which is a
                        // different total from the NetClaimWithRecoverableTotal above.
                        var total = ProjAmounts.ReportTots.NetClaimTotal;
                        return total.ToString("N2");
                    }
                case "SUM_LESS_SALVAGE":
                case "OVERZICHT_MINUS_SALVAGE":
                case "SOMMAIRE_MOINS_SAUVETAGE":
                    {
                        var total = ProjAmounts.ReportTots.SalvRetACVAdjustedTotal;
                        return total.ToString("N2");
                    }
                case "SUM_MARGIN_OR_MARKUP":
                case "SOMMAIRE_MARGE_ET_MAJORATION":
                    {
                        // When the feature is unavailable the amount is always shown as 0.00, whatever
                        // the addon totals hold.
                        if (_estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.MarginAndMarkup))
                        {
                            // SUM_MARGIN_OR_MARKUP and SUM_OVERHEAD print the same addon-1 total,
                            // each under its own feature check. With both features on, they show
                            // the same amount.
                            var total = ProjAmounts.ReportTots.Addons1WithPermitAndFeesAmountTotal;
                            return total.ToString("N2");
                        }
                        else
                        {
                            var total = 0.0; //addons1 total will be 0
                            return total.ToString("N2");
                        }
                    }
                case "SUM_NEITHER_TAX":
                case "OVERZICHT_BELASTINGSTYPE_GEEN":
                case "SOMMAIRE_AUCUNE_TAX_TYPE":
                    {
                        // Tax totals are split by a one-letter filter passed to ReportTots: "N"
                        // here, "A" for SUM_OP_TAX and "T" for SUM_TAX_OP. The per-coverage tax
                        // tokens use the same three letters.
                        var total = ProjAmounts.ReportTots.GetSalesTaxAmountTotalByFilter("N");
                        return total.ToString("N2");
                    }
                case "SUM_NONRECOVERABLE_DEPRECIATION":
                case "OVERZICHT_NIET_RECUP_AFSCHRIJVING":
                case "SOMMAIRE_ARMORTI_NR":
                    {
                        var total = ProjAmounts.ReportTots.NonRecovererableDeprecWithAddonsTotal;
                        return total.ToString("N2");
                    }
                case "SUM_OP_TAX":
                case "SUM_M_OR_M_ON_TAX":
                case "OVERZICHT_BELASTINGSTYPE_OW":
                case "SOMMAIRE_ADMIN":
                case "SOMMAIRE_MARGE_ET_MAJORATION_SUR_TAX":
                    {
                        var total = ProjAmounts.ReportTots.GetSalesTaxAmountTotalByFilter("A");
                        return total.ToString("N2");
                    }
                case "SUM_OVERHEAD":
                case "OVERZICHT_OVERHEAD":
                case "SOMMAIRE_ADMINISTRATION":
                    {
                        // Overhead and profit come from addons 1 and 2 only when O&P is split into two
                        // addons. Without that they always show 0.00.
                        if (_estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.OverheadAndProfit))
                        {
                            var total = ProjAmounts.ReportTots.Addons1WithPermitAndFeesAmountTotal;
                            return total.ToString("N2");
                        }
                        else
                        {
                            var total = 0.0; //addons1 total will be 0
                            return total.ToString("N2");
                        }
                    }
                case "SUM_PROFIT":
                case "OVERZICHT_WINST":
                case "SOMMAIRE_PROFIT":
                    {
                        if (_estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.OverheadAndProfit))
                        {
                            // SUM_PROFIT reads the addon-2 total under the same OverheadAndProfit
                            // check that SUM_OVERHEAD uses for addon 1.
                            var total = ProjAmounts.ReportTots.Addons2WithPermitAndFeesAmountTotal;
                            return total.ToString("N2");
                        }
                        else
                        {
                            var total = 0.0; //addons2 total will be 0
                            return total.ToString("N2");
                        }
                    }
                case "SUM_RCV":
                case "SUM_RV":
                case "OVERZICHT_VERVANGINGSW_SCHADE":
                case "SOMMAIRE_RECLAMATION_VAN":
                    {
                        // SUM_RCV reads RCVWithPFAndAddonsTotal, a different total from the
                        // RCVWithPermitAndFeesTotal behind SUM_SUBTOTAL.
                        var total = ProjAmounts.ReportTots.RCVWithPFAndAddonsTotal;
                        return total.ToString("N2");
                    }
                case "SUM_RECOVERABLE_DEPRECIATION":
                case "OVERZICHT_RECUP_AFSCHRIJVING":
                case "SOMMAIRE_AMORTISSEMENT_RECOUVRABLE":
                    {
                        var total = ProjAmounts.ReportTots.GetRecoverableDeprecWithAddonsByCov(-1);
                        return total.ToString("N2");
                    }
                case "SUM_RESIDUAL_DEDUCTIBLE":
                case "SUM_RESIDUAL_EXCESS":
                case "OVERZICHT_REST_EIGEN_RISICO":
                case "SOMMAIRE_FRANCHISE_RESIDUELLE":
                    {
                        var total = ProjAmounts.ReportTots.DeductResidualTotal;
                        return total.ToString("N2");
                    }
                case "SUM_RESIDUAL_SALVAGE_RETENTION":
                case "OVERZICHT_REST_SALVAGE":
                case "SOMMAIRE_RESIDUELLE_SAUVETAGE":
                    {
                        // Residual salvage retention is asked for with -1, while
                        // SUM_SALVAGE_RETENTION above uses the first coverage ID taken at
                        // construction.
                        var total = ProjAmounts.ReportTots.GetSRResidualByCov(-1);
                        return total.ToString("N2");
                    }
                case "SUM_SUBTOTAL":
                case "OVERZICHT_SUBTOTAAL":
                case "SOMMAIRE_SOUS_TOTAL_AVEC_SDB":
                    {
                        var total = ProjAmounts.ReportTots.RCVWithPermitAndFeesTotal;
                        return total.ToString("N2");
                    }
                case "SUM_TAX":
                case "OVERZICHT_BTW":
                case "SOMMAIRE_TAXES_VENTE":
                    {
                        // SUM_TAX is the unfiltered sales tax total. The "N", "A" and "T" filtered
                        // totals are separate tokens.
                        var total = ProjAmounts.ReportTots.SalesTaxAmountTotal;
                        return total.ToString("N2");
                    }
                case "SUM_TAX_OP":
                case "SUM_TAX_ON_M_OR_M":
                case "OVERZICHT_BTW_OW":
                case "SOMMAIRE_TAXES_ADMINISTRATION_PROFIT":
                    {
                        var total = ProjAmounts.ReportTots.GetSalesTaxAmountTotalByFilter("T");
                        return total.ToString("N2");
                    }
                case "SUM_TOTAL_DEDUCTIBLE":
                case "SUM_TOTAL_EXCESS":
                case "OVERZICHT_TOTAAL_EIGEN_RISICO":
                case "SOMMAIRE_FRANCHISE":
                    {
                        var total = ProjAmounts.ReportTots.DeductTotal;
                        return total.ToString("N2");
                    }
                case "SUM_TOTAL_LINE_ITEMS":
                case "OVERZICHT_TOTAAL_KOSTENPOSTEN":
                case "SOMMAIRE_SOUS_TOTAL_SANS_SDB":
                    {
                        var total = ProjAmounts.ReportTots.ItemTotal;
                        return total.ToString("N2");
                    }
                // The two direct-replacement tokens have English labels only, here and in the
                // coverage form.
                case "SUM_DIRECT_REPLACEMENT":
                    {
                        var total = ProjAmounts.ReportTots.RCVReplServTotal;
                        return total.ToString("N2");
                    }
                case "SUM_DIRECT_REPLACEMENT_OWED":
                    {
                        var total = ProjAmounts.ReportTots.RCVReplServOwedByInsuredTotal;
                        return total.ToString("N2");
                    }
                // Any name not matched above is tried as an indexed coverage token. Names that are
                // neither give "" or InvalidToken, depending on how GetCoverageTokenValue parses them.
                default:
                    {
                        string tokenValue = GetCoverageTokenValue(token);
                        return tokenValue;
                    }
            }
        }

        // Given a coverage token ending in _# where # is an index depending on the order of the covs
        // this gets the desired coverage and returns false if there is an error
        private bool GetCoverageFromToken(string token, out string tokenBase, out int covID, out ICoverageDoc covDoc)
        {
            // tokenBase starts as the whole token and is shortened only when the part after the
            // last underscore parses as an integer. covID and covDoc start at 0 and null, so every
            // false path leaves them defined.
            tokenBase = token;
            covID = 0;
            covDoc = null;
            int covIndex;
            // LastIndexOf picks the final underscore, so in "COV_NET_CLAIM_W_RECOVERABLE_2" only
            // "2" is the index and the base keeps its inner underscores.
            int lastUnderscore = token.LastIndexOf('_');
            if (lastUnderscore >= 0)
            {
                string indexString = token.Substring(lastUnderscore + 1);
                if (!int.TryParse(indexString, out covIndex))
                {
                    // A non-numeric last part selects index 0, the first coverage, and keeps the
                    // whole token as the base. "COV_ACV" with no number therefore acts like
                    // "COV_ACV_1". An unknown name such as "FOO_BAR" also resolves to the first
                    // coverage and reaches the switch in GetCoverageTokenValue.
                    covIndex = 0;
                }
                else
                {
                    tokenBase = token.Substring(0, lastUnderscore);
                    // Converts to 0-based: "_1" becomes index 0 and "_3" becomes index 2.
                    covIndex--;
                }
            }
            else
            {
                // A name with no underscore, such as "FOO", fails here. GetCoverageTokenValue then
                // returns "", and the converter removes "[FOO]" from the text.
                return false;
            }

            // Indices outside 1..Count return false. "COV_ACV_0" and "COV_ACV_9" with three coverages
            // both fail, and the caller turns that into "".
            if (covIndex >= 0 && covIndex < AllCoverageIDList.Count)
            {
                // The 0-based position becomes a coverage ID through the cached list: "COV_ACV_2"
                // reads the ID at position 1.
                int desiredCovID = AllCoverageIDList[covIndex];
                ICoveragesDoc covsDoc = _estData.Estimate.Adm.CoverageLossInfo.Coverages;
                // The position is resolved through AllCoverageIDList, which is ordered by the coverage
                // list rather than by the print filter. Index 1 is therefore always the first coverage
                // in the project, even if it is filtered out of the print.
                covDoc = covsDoc.GetByID(desiredCovID);
                if (covDoc == null)
                {
                    // An ID from the cached list that GetByID no longer finds also fails, and the
                    // token prints empty.
                    return false;
                }
            }
            else
            {
                return false;
            }

            covID = covDoc.ID;
            return true;
        }

        /// <summary>
        /// Get Coverage Token values based on the Coverage Docs order,
        /// so that the 1st Coverage token would use a Coverage in the first index of the Coveragedocs order.
        /// </summary>
        private string GetCoverageTokenValue(string token)
        {
            // Get coverage base name and ID
            string tokenBase;
            int covID;
            ICoverageDoc covDoc;
            // A name that fails to parse as a coverage token yields "", not InvalidToken. Only a
            // parsed base that is not listed in the switch returns InvalidToken.
            if (!GetCoverageFromToken(token, out tokenBase, out covID, out covDoc) || covDoc == null)
            {
                return "";
            }
            // COV_NAME and its labels return text before the numeric switch, so they skip the
            // rounding and "N2" formatting at the end.
            if (tokenBase == "COV_NAME" || tokenBase == "DEKKING_NAAM" || tokenBase == "COUVERT_NOM")
            {
                return covDoc.Name;
            }

            // Amount cases set result and break. Text cases (apply-to, type, shared limit) and the
            // default return directly.
            double result;
            switch (tokenBase)
            {
                case "COV_ADVANCE_PAYMENT":
                case "COUVERT_AVANCE_PAIMENT":
                    {
                        // A one-element list limits GetAdvancesPaid to this coverage. It is the
                        // same call SUM_ADVANCE_PAYMENT makes with every coverage.
                        var cov = new CoverageIDList();
                        cov.Add(covID);
                        result = PayTrackInfo.Amounts.WSAmounts.GetAdvancesPaid(cov);
                        break;
                    }
                case "COV_APPLY_TO":
                case "COUVERT_APPLIQUE_A":
                    // Apply-to and type values outside the listed cases return "".
                    switch (_estData.Estimate.Adm.CoverageLossInfo.Coverages.GetApplyTo(covDoc))
                    {
                        case CovApplyTo.RCV:
                            return RS.APPLY_TO_RC;
                        case CovApplyTo.ACV:
                            return RS.APPLY_TO_ACV;
                        case CovApplyTo.BOTH:
                            return RS.APPLY_TO_BOTH;
                    }
                    return "";
                case "COV_POLICY_LIMIT":
                case "COV_SUMS_INSURED":
                case "DEKKING_VERZEKERDE_BEDRAGEN":
                case "COUVERT_LIMITE_GARANTIE":
                    {
                        var policyLimStr = "";
                        // A shared policy limit is returned as its own text and bypasses the 2-decimal
                        // rounding and formatting at the end.
                        if (_estData.GetSharedPolicyLimitString(covDoc, out policyLimStr))
                        {
                            return policyLimStr;
                        }

                        // Without a shared limit string, the coverage's own limit amount from the
                        // estimate is rounded and formatted like the other amounts.
                        result = _estData.Estimate.GetPolicyLimitAmount(covDoc);
                    }
                    break;
                case "COV_DEDUCTIBLE":
                case "COV_EXCESS":
                case "DEKKING_EIGEN_RISICO":
                case "COUVERT_DEDUCTIBLE":
                    result = ProjAmounts.ReportTots.GetDeductByCov(covID);
                    break;
                case "COV_RESERVE":
                case "DEKKING_EIGEN_RESERVE":
                case "COUVERT_RESERVE":
                    {
                        // The reserve is read straight from the coverage document rather than from
                        // ReportTots.
                        result = covDoc.ReserveAmount;
                    }
                    break;
                // TOL_TMAAAII is handled as a coverage token despite its TOL_ prefix, so it is
                // resolved by coverage number like the COV_ names.
                case "TOL_TMAAAII":
                case "COV_TMAAAII":
                case "COUVERT_TMAAAII":
                    {
                        result = ProjAmounts.ReportTots.GetTMAAAIIPWIWithAddonsByCov(covID);
                    }
                    break;
                case "COV_NET_CLAIM_W_RECOVERABLE":
                    result = ProjAmounts.ReportTots.GetNetClaimWithRecoverableByCov(covID);
                    break;
                case "COV_SALVAGE_RETENTION":
                case "COUVERT_SAUVETAGE_RETENTION":
                    result = ProjAmounts.ReportTots.GetSalvageInsuredByCov(covID);
                    break;
                case "COV_ACV":
                case "COUVERT_VJS":
                    result = ProjAmounts.ReportTots.GetACVWithPFAndAddonsByCov(covID);
                    break;
                case "COV_DEDUCTIBLE_APPLIED":
                case "COV_LESS_DEDUCTIBLE":
                case "COUVERT_DEDUCTIBLE_APPLIQUE":
                    result = ProjAmounts.ReportTots.GetDeductACVAdjustedByCov(covID);
                    break;
                case "COV_LESS_SALVAGE":
                case "COUVERT_MOIN_SAUVETAGE":
                    result = ProjAmounts.ReportTots.GetSalvRetACVAdjustedByCov(covID);
                    break;
                case "COV_NEITHER_TAX":
                case "COUVERT_TAXES_AUCUN":
                    result = ProjAmounts.ReportTots.GetSalesTaxAmountByCovByFilter(covID, "N");
                    break;
                case "COV_GRAND_TOTAL":
                case "COV_NET_CLAIM":
                case "COUVERT_SOMME_GLOBALE":
                    result = ProjAmounts.ReportTots.GetNetClaimByCov(covID);
                    break;
                case "COV_NONRECOVERABLE_DEPRECIATION":
                case "COUVERT_NON_RECOUV_AMORTI":
                    result = ProjAmounts.ReportTots.GetNonRecoverableDeprecWithAddonsByCov(covID);
                    break;
                case "COV_OP_TAX":
                case "COUVERT_ADMIN_PROFIT_TAXES":
                    result = ProjAmounts.ReportTots.GetSalesTaxAmountByCovByFilter(covID, "A");
                    break;
                case "COV_OVERHEAD":
                case "COUVERT_FRAIS_GENERAUX":
                    {
                        // Without the OverheadAndProfit feature, both the per-coverage overhead
                        // and profit print 0.00, matching SUM_OVERHEAD and SUM_PROFIT.
                        double addon1StatePFT = _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.OverheadAndProfit)
                        ? ProjAmounts.ReportTots.GetAddons1WithPermitAndFeesAmountByCov(covID)
                        : 0.0; //addons1 won't have a value
                        result = addon1StatePFT;
                    }
                    break;
                case "COV_PROFIT":
                case "COVERT_PROFIT":
                    {
                        double addon2StatePFT = _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.OverheadAndProfit)
                        ? ProjAmounts.ReportTots.GetAddons2WithPermitAndFeesAmountByCov(covID)
                        : 0.0; //addons2 won't have a value
                        result = addon2StatePFT;
                    }
                    break;
                // COV_RC_CLAIM reads the same per-coverage figure as COV_NET_CLAIM_W_RECOVERABLE
                // above.
                case "COV_RC_CLAIM":
                case "COUVERT_COUT_REMPLACE":
                    result = ProjAmounts.ReportTots.GetNetClaimWithRecoverableByCov(covID);
                    break;
                case "COV_RCV":
                case "COUVERT_COUT_REMPLACE_PERTE":
                    result = ProjAmounts.ReportTots.GetRCVWithPFAndAddonsByCov(covID);
                    break;
                case "COV_RECOVERABLE_DEPRECIATION":
                case "COUVERT_AMORTI_RECOUVRABLE":
                    result = ProjAmounts.ReportTots.GetRecoverableDeprecWithAddonsByCov(covID);
                    break;
                case "COV_RESIDUAL_DEDUCTIBLE":
                case "COUVERT_FRANCHISE_RESIDUEL":
                    result = ProjAmounts.ReportTots.GetDeductResidualByCov(covID);
                    break;
                case "COV_RESIDUAL_SALVAGE_RETENTION":
                case "COUVERT_SAUVETAGE_RESIDU":
                    result = ProjAmounts.ReportTots.GetSRResidualByCov(covID);
                    break;
                case "COV_SUBTOTAL":
                case "COUVERT_SOUS_TOTAL":
                    result = ProjAmounts.ReportTots.GetRCVWithPermitAndFeesByCov(covID);
                    break;
                case "COV_TAX":
                case "COUVERT_TOTAL_TAXES":
                    result = ProjAmounts.ReportTots.GetSalesTaxAmountByCov(covID);
                    break;
                case "COV_TAX_OP":
                case "COUVERT_TAXES_FRAIS_GENERAUX_PROFIT":
                    result = ProjAmounts.ReportTots.GetSalesTaxAmountByCovByFilter(covID, "T");
                    break;
                case "COV_BSC":
                case "COV_TOTAL_ADJUSTMENT":
                case "COUVERT_SDB":
                    result = ProjAmounts.ReportTots.GetBSCByCov(covID);
                    break;
                case "COV_ITEMS_TOTAL":
                case "COV_TOTAL_LINE_ITEMS":
                case "DEKKING_TOTAAL_ITEMS":
                case "COUVERT_TOTAL_ITEMS":
                case "COUVERT_TOTAL__ENTRE_ITEMS":
                    result = ProjAmounts.ReportTots.GetItemTotalByCov(covID);
                    break;
                case "COV_AMOUNT_OVER_LIMITS":
                case "DEKKING_BOVEN_VERZ_BEDRAGEN":
                case "COUVERT_MONTANT_AU_DESSUS_LIMITE":
                    result = ProjAmounts.ReportTots.GetAmountOverLimitsACVByCov(covID);
                    break;
                case "COV_TYPE":
                case "DEKKING_TYPE":
                case "COUVERT_TIPE":
                case "COUVERT_TIPE_1":
                    switch (covDoc.Type)
                    {
                        case CovBaseType.Structural:
                            return RS.COV_BASE_STRUCTURAL;
                        case CovBaseType.OtherStructures:
                            return RS.COV_BASE_OTHER_STRUCTURES;
                        case CovBaseType.Contents:
                            return RS.COV_BASE_CONTENTS;
                    }
                    return "";
                // The EBRCB overrides are project-wide values. When one is accepted, every coverage
                // index returns that same amount, and the per-coverage figure is used only when no
                // override applies.
                case "COV_EBRCB_DEPR":
                    if (GetManuallyOverriddenEbrcbDepr(out result))
                    {
                        break;
                    }
                    else
                    {
                        // Each COV_EBRCB token falls back to its per-coverage total. The
                        // project-level EBRCB tokens instead fall back to the stored previously
                        // calculated value.
                        result = ProjAmounts.ReportTots.GetEBRCBDepreciationByCov(covID);
                    }
                    break;
                case "COV_EBRCB_NET_ACV_PAYMENT":
                    if (GetManuallyOverriddenEbrcbNetAcvPmt(out result))
                    {
                        break;
                    }
                    else
                    {
                        // The net ACV payment fallback is GetNACVPNoPWIWithAddonsByCov, the
                        // per-coverage form of the NACVPNoPWIWithAddonsTotal that the override is
                        // checked against.
                        result = ProjAmounts.ReportTots.GetNACVPNoPWIWithAddonsByCov(covID);
                    }
                    break;
                case "COV_EBRCB_RCV":
                    if (GetManuallyOverriddenEbrcbRCV(out result))
                    {
                        break;
                    }
                    else
                    {
                        result = ProjAmounts.ReportTots.GetRCVWithAddonsNoPWIByCov(covID);
                    }
                    break;
                case "COV_EBRCB_RECOVERABLE_DEPR":
                    if (GetManuallyOverriddenEbrcbRecDepr(out result))
                    {
                        break;
                    }
                    else
                    {
                        result = ProjAmounts.ReportTots.GetEBRCBRecDepreciationByCov(covID);
                    }
                    break;
                case "COV_DIRECT_REPLACEMENT":
                    result = ProjAmounts.ReportTots.GetRCVReplServByCov(covID);
                    break;
                case "COV_DIRECT_REPLACEMENT_OWED":
                    result = ProjAmounts.ReportTots.GetRCVReplServOwedByInsuredByCov(covID);
                    break;
                default:
                    // A parsed base not listed above gives InvalidToken. For example, "FOO_BAR" in
                    // a project with at least one coverage keeps "[FOO_BAR]" visible, while with
                    // no coverages the same name prints empty.
                    return InvalidToken;
            }

            // Every amount is rounded to 2 decimals before "N2" formatting; for example 10.005 is
            // rounded by SysMath.Round and then printed as "10.01" or "10.00", depending on its
            // rounding rule.
            result = SysMath.Round(result, 2);
            return result.ToString("N2");
        }

        // Is this coverage token part of this coverage?
        // Returns the base token value in tokenBase
        public bool IsCoverageToken(string token, out string tokenBase)
        {
            int covID;
            ICoverageDoc covDoc;
            // Unlike the static overload, this one needs the numbered coverage to exist:
            // "COV_ACV_5" with three coverages gives false although its base is valid. tokenBase
            // is still filled in on the false path, with either the base or the whole token.
            if (!GetCoverageFromToken(token, out tokenBase, out covID, out covDoc) || covDoc == null)
            {
                return false;
            }

            return IsCoverageTokenBase(tokenBase);
        }

        /// <summary>
        /// Whether the name has the form of a coverage token, a coverage token name with or without its
        /// 1-based coverage number suffix, whatever coverages the estimate holds. Templates may hold more
        /// coverage slots than the estimate has, and such tokens then print empty. The template fillers
        /// pass the name as it stands in the template, "[IXRERIO_NAME_2]" or "IXRERIO_NAME_2".
        /// </summary>
        public static bool IsCoverageToken(string token)
        {
            // Trim removes any run of leading or trailing brackets, so "[[COV_ACV_1]]" is checked
            // as "COV_ACV_1".
            token = token.Trim('[', ']');
            // The prefix is compared ordinally, so only the exact upper-case "IXRERIO_" is
            // stripped. "IXRERIO_COV_RCV_2" is then checked as "COV_RCV_2".
            if (token.StartsWith("IXRERIO_", StringComparison.Ordinal))
            {
                token = token.Substring("IXRERIO_".Length);
            }

            int lastUnderscore = token.LastIndexOf('_');
            if (lastUnderscore < 0)
            {
                // A name without an underscore is never treated as a coverage token, whatever it
                // spells.
                return false;
            }

            int covIndex;
            // No coverage count is consulted, so "COV_RCV_99" passes. A non-numeric tail keeps the
            // whole name as the base, so "COV_RCV" passes too. The later switch is case-sensitive,
            // unlike GetTokenValue, which upper-cases first.
            string tokenBase = int.TryParse(token.Substring(lastUnderscore + 1), out covIndex)
                ? token.Substring(0, lastUnderscore)
                : token;
            return IsCoverageTokenBase(tokenBase);
        }

        private static bool IsCoverageTokenBase(string tokenBase)
        {
            // This switch holds the same base names that GetCoverageTokenValue handles, COV_NAME
            // and its labels included. A new coverage token has to be added to both lists, or the
            // IsCoverageToken overloads will not recognise it.
            switch (tokenBase)
            {
                case "COV_NAME":
                case "DEKKING_NAAM":
                case "COUVERT_NOM":
                case "COV_ADVANCE_PAYMENT":
                case "COUVERT_AVANCE_PAIMENT":
                case "COV_APPLY_TO":
                case "COUVERT_APPLIQUE_A":
                case "COV_POLICY_LIMIT":
                case "COV_SUMS_INSURED":
                case "DEKKING_VERZEKERDE_BEDRAGEN":
                case "COUVERT_LIMITE_GARANTIE":
                case "COV_DEDUCTIBLE":
                case "COV_EXCESS":
                case "DEKKING_EIGEN_RISICO":
                case "COUVERT_DEDUCTIBLE":
                case "COV_RESERVE":
                case "DEKKING_EIGEN_RESERVE":
                case "COUVERT_RESERVE":
                case "TOL_TMAAAII":
                case "COV_TMAAAII":
                case "COUVERT_TMAAAII":
                case "COV_NET_CLAIM_W_RECOVERABLE":
                case "COV_SALVAGE_RETENTION":
                case "COUVERT_SAUVETAGE_RETENTION":
                case "COV_ACV":
                case "COUVERT_VJS":
                case "COV_DEDUCTIBLE_APPLIED":
                case "COV_LESS_DEDUCTIBLE":
                case "COUVERT_DEDUCTIBLE_APPLIQUE":
                case "COV_LESS_SALVAGE":
                case "COUVERT_MOIN_SAUVETAGE":
                case "COV_NEITHER_TAX":
                case "COUVERT_TAXES_AUCUN":
                case "COV_GRAND_TOTAL":
                case "COV_NET_CLAIM":
                case "COUVERT_SOMME_GLOBALE":
                case "COV_NONRECOVERABLE_DEPRECIATION":
                case "COUVERT_NON_RECOUV_AMORTI":
                case "COV_OP_TAX":
                case "COUVERT_ADMIN_PROFIT_TAXES":
                case "COV_OVERHEAD":
                case "COUVERT_FRAIS_GENERAUX":
                case "COV_PROFIT":
                case "COVERT_PROFIT":
                case "COV_RC_CLAIM":
                case "COUVERT_COUT_REMPLACE":
                case "COV_RCV":
                case "COUVERT_COUT_REMPLACE_PERTE":
                case "COV_RECOVERABLE_DEPRECIATION":
                case "COUVERT_AMORTI_RECOUVRABLE":
                case "COV_RESIDUAL_DEDUCTIBLE":
                case "COUVERT_FRANCHISE_RESIDUEL":
                case "COV_RESIDUAL_SALVAGE_RETENTION":
                case "COUVERT_SAUVETAGE_RESIDU":
                case "COV_SUBTOTAL":
                case "COUVERT_SOUS_TOTAL":
                case "COV_TAX":
                case "COUVERT_TOTAL_TAXES":
                case "COV_TAX_OP":
                case "COUVERT_TAXES_FRAIS_GENERAUX_PROFIT":
                case "COV_BSC":
                case "COV_TOTAL_ADJUSTMENT":
                case "COUVERT_SDB":
                case "COV_ITEMS_TOTAL":
                case "COV_TOTAL_LINE_ITEMS":
                case "DEKKING_TOTAAL_ITEMS":
                case "COUVERT_TOTAL_ITEMS":
                case "COUVERT_TOTAL__ENTRE_ITEMS":
                case "COV_AMOUNT_OVER_LIMITS":
                case "DEKKING_BOVEN_VERZ_BEDRAGEN":
                case "COUVERT_MONTANT_AU_DESSUS_LIMITE":
                case "COV_TYPE":
                case "DEKKING_TYPE":
                case "COUVERT_TIPE":
                case "COUVERT_TIPE_1":
                case "COV_EBRCB_DEPR":
                case "COV_EBRCB_NET_ACV_PAYMENT":
                case "COV_EBRCB_RCV":
                case "COV_EBRCB_RECOVERABLE_DEPR":
                case "COV_DIRECT_REPLACEMENT":
                case "COV_DIRECT_REPLACEMENT_OWED":
                    return true;
            }
            return false;
        }

        #region Tokens values helpers
        /// <summary>
        /// A date with a time of day prints as date and time; a date alone prints as the short date.
        /// </summary>
        private static string DateToString(DateTime dt)
        {
            if (dt.HasTime())
            {
                // DateTime.ToString() uses the current culture's general pattern with the long
                // time, so a stored time prints with seconds under en-US.
                return dt.ToString();
            }
            return dt.ToShortDateString();
        }

        /// <summary>
        /// Returns "" when the contact has no address of this type. Street lines are joined with
        /// CRLF, so a multi-line street spans several lines in the output.
        /// </summary>
        private static string GetAddressValue(IAddressesDoc addresses, string addressType, ABID token)
        {
            IAddressDoc address;
            // Get returns false when the contact has no address of this type. That case, and any
            // ABID other than the four handled, falls through to "".
            if (addresses.Get(addressType, out address))
            {
                switch (token)
                {
                    case ABID.ADDRESS:
                        return address.AllStreets("\r\n");
                    case ABID.CITY:
                        return address.City;
                    case ABID.STATE:
                        return address.State;
                    case ABID.ZIP:
                        // The postal code is formatted according to the format stored with that address.
                        return ZipCodeFormatting.FormatPostal(address.Format, address.Postal);
                }
            }

            return "";
        }

        /// <summary>
        /// Returns "" when the contact has no phone of this type. The number is formatted with the
        /// phone's own stored format, not with the PhoneFormat property, and the extension is
        /// returned raw.
        /// </summary>
        private string GetPhoneValue(IContactMethodsDoc cMethods, string phoneType, ABID token)
        {
            IPhoneDoc payPhone;
            if (cMethods.GetPhone(phoneType, out payPhone))
            {
                switch (token)
                {
                    case ABID.PHONE:
                        // The number and its format come from the phone itself, but the dash
                        // choice comes from UseDashForAreaCodeSeparator, so a feature change
                        // alters every contact phone at once.
                        return PhoneFormatting.FormatPhone(payPhone.PhoneUnformatted(),
                            payPhone.Extension, RS.DEFAULT_PHONE_EXT_SEP, false, payPhone.Format,
                            UseDashForAreaCodeSeparator);
                    case ABID.PHONE_EXT:
                        // The extension is returned as stored, without the number or separator.
                        return payPhone.Extension;
                }
            }
            return "";
        }

        #endregion

        #region PayTrack tokens

        /// <summary>
        /// PayTrack info.
        /// </summary>
        public PTInfo PayTrackInfo
        {
            // Created and accumulated on first access, then cached. Values reflect the estimate as it
            // was at that moment.
            get
            {
                if (_ptInfo == null)
                {
                    _ptInfo = new PTInfo(_estData);
                    _ptInfo.Amounts.AccumulateAll(false);
                }

                return _ptInfo;
            }
        }

        /// <summary>
        /// Resolves the two payment-tracker supplement totals, each under an English and a French
        /// label, from the temporary-copy PTInfo. GetTokenValue sends it only those four labels.
        /// </summary>
        private string GetPTTokenValue(string token)
        {
            // Supplements compare the payment tracker with the estimate rebuilt from its replaced
            // lines. Only the filtered coverages are counted.
            PTInfo ptInfo = PTInfoFromTmpEstDataWithUpdatedPTData;
            switch (token)
            {
                case "PT_SUPPLEMENT_ACV":
                case "SUIVI_PAIEMENT_VJS":
                    {
                        // GetListOfDifferences compares the tracker's PaymentTracker data with the
                        // same PTInfo's amounts over FilteredCoverageIDList. Each token calls it
                        // again, so text with both the ACV and the RCV supplement tokens runs the
                        // comparison twice, with the same flags.
                        double total = PTInfo.GetListOfDifferences(ptInfo.PaymentTracker, ptInfo, FilteredCoverageIDList,
                            true, false, false, false).TotalACV;
                        return total.ToString("N2");
                    }
                case "PT_SUPPLEMENT_RCV":
                case "SUIVI_PAIEMENT_VAN":
                    {
                        double total = PTInfo.GetListOfDifferences(ptInfo.PaymentTracker, ptInfo, FilteredCoverageIDList,
                            true, false, false, false).TotalRCV;
                        return total.ToString("N2");
                    }
            }

            // Reached only for names not listed above. Callers then leave the token in the text
            // unchanged.
            return InvalidToken;
        }

        #endregion

        /// <summary>
        /// Counts the filtered coverages whose EBRCB recoverable depreciation is above zero, and
        /// stops as soon as a second one is found. It returns true only when at least two have it.
        /// The out value holds the last matching coverage seen, which is the single match when the
        /// result is false, and 0 when there is none.
        /// </summary>
        private bool MultipleCoveragesWithEBRCBRecDeprExist(out int covIDThatHasRecDepr)
        {
            // The out value starts at 0, so it is defined when no filtered coverage has
            // recoverable depreciation.
            covIDThatHasRecDepr = 0;
            int covIDsWithRecDepr = 0;
            CoverageIDList filteredCovIDList = FilteredCoverageIDList;
            // With filtered coverages 11, 12 and 13 holding 0.00, 40.00 and 12.50, coverage 11 is
            // skipped, 12 sets the count to 1, and 13 raises it to 2. The method then returns true
            // with 13 as the out value. Only coverages in the print filter are counted.
            foreach (int covID in filteredCovIDList)
            {
                // CompareDoubles decides the sign, and only values it ranks above 0.0 count, so
                // zero or negative recoverable depreciation is ignored.
                if (SysMath.CompareDoubles(ProjAmounts.ReportTots.GetEBRCBRecDepreciationByCov(covID), 0.0) > 0)
                {
                    covIDThatHasRecDepr = covID;
                    covIDsWithRecDepr++;
                }
                // The count is tested after every coverage, so the loop stops at the second match
                // without visiting the rest.
                if (covIDsWithRecDepr > 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gives back the manually overridden EBRCB depreciation, if one is still valid. The stored
        /// override is kept only while the freshly calculated value, rounded to 2 decimals, still
        /// equals the previously calculated value, and while no more than one coverage carries
        /// recoverable depreciation. Otherwise the override is removed from the estimate and false is
        /// returned. This method writes to the estimate data, so reading the token can change it.
        /// </summary>
        private bool GetManuallyOverriddenEbrcbDepr(out double overriddenDepr)
        {
            IEBRCBValuesDoc ebrcbVals = _estData.Estimate.Prm.EBRCBValues;
            // Rounding to 2 decimals before comparing means a total of 1,312.404 and a stored
            // 1,312.40 count as equal. No save or drop happens for differences that vanish when
            // rounded.
            double rounded = SysMath.Round(ProjAmounts.ReportTots.GetEBRCBDepreciation(), 2);
            bool newValue = false;
            // When the recalculated amount differs (for example 1,250.00 stored against 1,312.40
            // now), the new amount is saved as the previously calculated value. The override is then
            // treated as stale.
            if (SysMath.CompareDoubles(rounded, ebrcbVals.PreviouslyCalculated.Depreciation ?? 0.0) != 0)
            {
                newValue = true;
                ebrcbVals.PreviouslyCalculated.Depreciation = rounded;
            }

            // The out value is set before the checks, so it holds the stored override, or 0.0,
            // even on the false path. Callers read it only when true is returned.
            overriddenDepr = ebrcbVals.ManuallyOverridden.Depreciation ?? 0.0;
            if (ebrcbVals.ManuallyOverridden.Depreciation.HasValue)
            {
                int covIDThatHasRecDepr;
                // An override is honoured only when the totals have not moved since it was entered and
                // at most one coverage has recoverable depreciation. In any other case it is dropped
                // permanently.
                if (!MultipleCoveragesWithEBRCBRecDeprExist(out covIDThatHasRecDepr) && !newValue)
                {
                    return true;
                }
                else
                {
                    // Clearing to null makes the drop permanent: the next call sees no value and
                    // returns false at once, even if the totals later match again.
                    ebrcbVals.ManuallyOverridden.Depreciation = null;
                }
            }
            return false;
        }

        /// <summary>
        /// Same keep-or-drop rule as the depreciation override, applied to the net ACV payment total
        /// without PWI.
        /// </summary>
        private bool GetManuallyOverriddenEbrcbNetAcvPmt(out double overriddenNetACVPayment)
        {
            IEBRCBValuesDoc ebrcbVals = _estData.Estimate.Prm.EBRCBValues;
            double rounded = SysMath.Round(ProjAmounts.ReportTots.NACVPNoPWIWithAddonsTotal, 2);
            bool newValue = false;
            if (SysMath.CompareDoubles(rounded, ebrcbVals.PreviouslyCalculated.NetACVPayment ?? 0.0) != 0)
            {
                newValue = true;
                // This newly saved rounded total is what EBRCB_NET_ACV_PAYMENT prints when no
                // override survives.
                ebrcbVals.PreviouslyCalculated.NetACVPayment = rounded;
            }

            overriddenNetACVPayment = ebrcbVals.ManuallyOverridden.NetACVPayment ?? 0.0;
            if (ebrcbVals.ManuallyOverridden.NetACVPayment.HasValue)
            {
                int covIDThatHasRecDepr;
                // The multi-coverage check reads FilteredCoverageIDList, so which coverages the
                // print settings select can decide whether an override is dropped, even when the
                // totals have not moved.
                if (!MultipleCoveragesWithEBRCBRecDeprExist(out covIDThatHasRecDepr) && !newValue)
                {
                    return true;
                }
                else
                {
                    ebrcbVals.ManuallyOverridden.NetACVPayment = null;
                }
            }
            return false;
        }

        /// <summary>
        /// Same keep-or-drop rule, applied to the RCV-with-addons total without PWI.
        /// </summary>
        private bool GetManuallyOverriddenEbrcbRCV(out double overriddenRCV)
        {
            IEBRCBValuesDoc ebrcbVals = _estData.Estimate.Prm.EBRCBValues;
            // The RCV total without PWI is the project figure. COV_EBRCB_RCV uses the per-coverage
            // GetRCVWithAddonsNoPWIByCov when no override applies.
            double rounded = SysMath.Round(ProjAmounts.ReportTots.RCVWithAddonsNoPWITotal, 2);
            bool newValue = false;
            if (SysMath.CompareDoubles(rounded, ebrcbVals.PreviouslyCalculated.ReplacementCostValue ?? 0.0) != 0)
            {
                newValue = true;
                ebrcbVals.PreviouslyCalculated.ReplacementCostValue = rounded;
            }

            overriddenRCV = ebrcbVals.ManuallyOverridden.ReplacementCostValue ?? 0.0;
            if (ebrcbVals.ManuallyOverridden.ReplacementCostValue.HasValue)
            {
                int covIDThatHasRecDepr;
                if (!MultipleCoveragesWithEBRCBRecDeprExist(out covIDThatHasRecDepr) && !newValue)
                {
                    return true;
                }
                else
                {
                    ebrcbVals.ManuallyOverridden.ReplacementCostValue = null;
                }
            }
            return false;
        }

        /// <summary>
        /// Same keep-or-drop rule, applied to the total EBRCB recoverable depreciation.
        /// </summary>
        private bool GetManuallyOverriddenEbrcbRecDepr(out double overriddenRecDepr)
        {
            IEBRCBValuesDoc ebrcbVals = _estData.Estimate.Prm.EBRCBValues;
            // Each override is checked against its own total, so the recoverable-depreciation
            // override can survive while the depreciation override is dropped, and the reverse.
            double rounded = SysMath.Round(ProjAmounts.ReportTots.GetEBRCBRecDepreciation(), 2);
            bool newValue = false;
            if (SysMath.CompareDoubles(rounded, ebrcbVals.PreviouslyCalculated.RecoverableDepreciation ?? 0.0) != 0)
            {
                newValue = true;
                ebrcbVals.PreviouslyCalculated.RecoverableDepreciation = rounded;
            }

            overriddenRecDepr = ebrcbVals.ManuallyOverridden.RecoverableDepreciation ?? 0.0;
            if (ebrcbVals.ManuallyOverridden.RecoverableDepreciation.HasValue)
            {
                int covIDThatHasRecDepr;
                // With two filtered coverages carrying recoverable depreciation, each stored
                // override is dropped on its next read, whatever the totals.
                if (!MultipleCoveragesWithEBRCBRecDeprExist(out covIDThatHasRecDepr) && !newValue)
                {
                    return true;
                }
                else
                {
                    ebrcbVals.ManuallyOverridden.RecoverableDepreciation = null;
                }
            }
            return false;
        }
    }
}
