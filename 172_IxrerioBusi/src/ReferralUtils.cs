using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi
{
    /// <summary>
    /// Static helpers that keep an office's referral program list (ProfileDataTypes.Referral) and
    /// its saved selections and notes (ProfileDataTypes.ReferralFilter) in step, and match programs
    /// to a claim by carrier and sender.
    /// </summary>
    public class ReferralUtils
    {
        /// <summary>
        /// Returns false with refsDoc null only when no Referral doc is stored; a missing filter
        /// doc still returns true with the unfiltered program list.
        /// </summary>
        public static bool GetReferralFilterList(IXm8Tables xm8Tables, bool programsOnly, out ReferralsDoc refsDoc)
        {
            // read in referral doc from table
            XactDoc doc;
            if (xm8Tables.ProfileData.Get(ProfileDataTypes.Referral, out doc))
            {
                refsDoc = new ReferralsDoc();
                refsDoc.CloneReferenceFrom(doc);
            }
            else
            {
                refsDoc = null;
                return false;
            }

            // read in referral filter doc from table
            XactDoc filterDoc;
            // With programsOnly true, filter entries whose ID is not in the program list are
            // dropped; with false they are appended as extra referrals.
            if (xm8Tables.ProfileData.Get(ProfileDataTypes.ReferralFilter, out filterDoc) && filterDoc != null)
            {
                // make a referral doc out of the filter
                ReferralsDoc refFiltersDoc = new ReferralsDoc();
                refFiltersDoc.CloneReferenceFrom(filterDoc);

                // update the main referral doc
                ProcessReferralDoc(refFiltersDoc, programsOnly, ref refsDoc);
            }
            return true;
        }

        /// <summary>
        /// Does nothing at all when onComplete is null, so no read is started. On success the
        /// handler runs inside the second read's callback, after both docs are loaded.
        /// </summary>
        public static void GetReferralFilterListAsync([NotNull] IXm8Tables xm8Tables, bool programsOnly,
                                                      Action<bool, ReferralsDoc> onComplete)
        {
            Action<bool, ReferralsDoc> handler = onComplete;
            if (handler == null)
                return;
            // read in referral doc from table
            xm8Tables.ProfileData.GetAsync(ProfileDataTypes.Referral,
            rBytes => 
                {
                    // create a referral doc from source bytes
                    var refsDoc = new ReferralsDoc();
                    // A missing or unloadable Referral doc reports (false, null); a missing or bad
                    // filter doc still reports success with the plain list.
                    if (rBytes == null || !refsDoc.Load(rBytes, true))
                    {
                        handler(false, null);
                        return;
                    }

                    // read in referral filter doc from table
                    xm8Tables.ProfileData.GetAsync(ProfileDataTypes.ReferralFilter, 
                    rfBytes => 
                        {
                            // create a referral doc from source bytes
                            var filterDoc = new ReferralsDoc();
                            if (rfBytes != null && filterDoc.Load(rfBytes, true))
                            {
                                // update the main referral doc
                                ProcessReferralDoc(filterDoc, programsOnly, ref refsDoc);
                            }

                            // report the results
                            handler(true, refsDoc);
                        });
                });
        }

        /// <summary>
        /// Copies only the selection state (coverage and category flags and lists, plus Return)
        /// from filter entries onto matching programs; other program fields keep the values from
        /// the Referral doc.
        /// </summary>
        private static void ProcessReferralDoc([NotNull] ReferralsDoc refFiltersDoc, bool programsOnly,
                                               [NotNull] ref ReferralsDoc refsDoc)
        {
            ReferralDoc filterRef, rawRef = null;
            if (refFiltersDoc.GetFirst(out filterRef))
            {
                do
                {
                    if (refsDoc.Get(filterRef.ID, out rawRef))
                    {
                        rawRef.CoverageSelect = filterRef.CoverageSelect;
                        rawRef.CategorySelect = filterRef.CategorySelect;
                        rawRef.PutCoveragesSelected(filterRef.GetCoveragesSelected());
                        rawRef.PutCategoriesSelected(filterRef.GetCategoriesSelected());
                        rawRef.Return = filterRef.Return;
                    }
                    else if (!programsOnly)
                    {
                        refsDoc.Add(filterRef);
                    }
                } while (refFiltersDoc.GetNext(ref filterRef));
            }
        }

        /// <summary>
        /// The filter doc keeps only referrals that carry user state: a coverage or category
        /// selection, a note, or an XNet address. When none remain, the stored filter is deleted
        /// rather than saved empty, so readers treat it as absent.
        /// </summary>
        public static bool UpdateFilters([NotNull] IXm8Tables xm8Tables, [NotNull] ReferralsDoc refsDoc)
        {
            // create temp filter doc
            var filterDoc = new ReferralsDoc();

            // move over only the selected, noted and XNet address referrals
            ReferralDoc refRef;
            if (refsDoc.GetFirst(out refRef))
            {
                do
                {
                    if (refRef.CoverageSelect || refRef.CategorySelect || !string.IsNullOrEmpty(refRef.Note) ||
                        !string.IsNullOrEmpty(refRef.XnetAddress))
                        filterDoc.Add(refRef);
                } while (refsDoc.GetNext(ref refRef));
            }

            // store the filter doc if there is content
            if (filterDoc.Count > 0)
                return xm8Tables.ProfileData.AddOrUpdate(null, ProfileDataTypes.ReferralFilter, filterDoc);

            xm8Tables.ProfileData.Delete(ProfileDataTypes.ReferralFilter);
            return true;
        }

        /// <summary>
        /// Returns silently, without calling onComplete, when either argument is null. Null entries
        /// are skipped here, unlike the synchronous version.
        /// </summary>
        public static void UpdateFiltersAsync([NotNull] IXm8Tables xm8Tables, [NotNull] ReferralsDoc refsDoc, [CanBeNull] Action<bool> onComplete)
        {
            if (xm8Tables == null || refsDoc == null)
                return;

            // create temp filter doc
            var filterDoc = new ReferralsDoc();

            // move over only the selected, noted and XNet address referrals
            ReferralDoc refRef;
            if (refsDoc.GetFirst(out refRef))
            {
                do
                {
                    if (refRef == null)
                        continue;
                    if (refRef.CoverageSelect || refRef.CategorySelect ||
                        !string.IsNullOrEmpty(refRef.Note) ||
                        !string.IsNullOrEmpty(refRef.XnetAddress))
                        filterDoc.Add(refRef);
                } while (refsDoc.GetNext(ref refRef));
            }

            // store the filter doc if there is content
            if (filterDoc.Count > 0)
            {
                byte[] bytes;
                // A save failure is reported as false and nothing is written.
                if (!filterDoc.Save(out bytes, true))
                {
                    if (onComplete != null)
                        onComplete(false);
                    return;
                }

                xm8Tables.ProfileData.AddOrUpdateAsync(null, ProfileDataTypes.ReferralFilter, bytes,
                    result =>
                        {
                            if (onComplete != null)
                                onComplete(result);
                        });
            }
            else
            {
                // The delete is started but not awaited; onComplete(true) is reported at once,
                // whatever the delete's outcome.
                xm8Tables.ProfileData.DeleteAsync(ProfileDataTypes.ReferralFilter, string.Empty, null);
                if (onComplete != null)
                    onComplete(true);
            }
        }

        /// <summary>
        /// Profiles are processed in two passes. Valid profiles are merged through
        /// UpdateOldReferrals, and each processed doc is removed from profRefsDoc. Docs left over
        /// belong to profiles not in the valid list and are written whole, replacing any stored
        /// filter. The first merge failure stops everything and returns false, and reason holds the
        /// text.
        /// </summary>
        public static bool UpdateProgramsForAllProfiles(IXm8State xm8State, ProfileReferralsDoc profRefsDoc, ref string reason)
        {
            foreach (string pcode in xm8State.Xm8Tables.Core.GetValidProfiles())
            {
                // get the profile-specific doc from the profile-all doc
                ReferralsDoc refsDoc = null;
				if (!profRefsDoc.Get(pcode, out refsDoc))
				{
					// A null doc makes UpdateOldReferrals delete this profile's stored programs
					// and filters.
					refsDoc = null; // this profile does not have a referrals doc
				}

                // update/add the referral programs for this profile
                if (!UpdateOldReferrals(xm8State.GetXm8TablesForProfile(pcode), refsDoc, ref reason))
                    return false;

                // the profile's DT has been processed, so remove it from the profile-all doc
                profRefsDoc.Remove(refsDoc);
            }

            // now process remaining profile-specific doocs in the profile-all doc
            ReferralsDoc pRefsDoc;
            if (profRefsDoc.GetFirst(out pRefsDoc))
            {
                do
                {
                    // get the profile's xm8Tables interface to add the program right into the profile DB
                    var xm8Tables = xm8State.GetXm8TablesForProfile(pRefsDoc.ProfileCode);

                    // delete the old referral filter doc
                    xm8Tables.ProfileData.Delete(ProfileDataTypes.ReferralFilter);

                    // add the referral doc
                    xm8Tables.ProfileData.AddOrUpdate(null, ProfileDataTypes.Referral, new ReferralsDoc(pRefsDoc));
                } while (profRefsDoc.GetNext(ref pRefsDoc));
            }
            return true;
        }

        /// <summary>
        /// Returns false only when no internet-address items exist or the EagleView feature check
        /// fails; every other path, including a code that matches no item, returns true.
        /// </summary>
        public static bool IsProviderAvailable(IXm8State state, string code)
        {
            var items = state.Xm8Tables.Core.InstanceData.GetSelectionItems(Core.Interface.ITables.InstanceDataType.RoofMeasurementXNAddr);
            if (items.Count == 0)
                return false;

            ReferralsDoc allRefsDoc;
            // This holds whether a Referral doc exists, not a programs-only mode.
            bool programsOnly = GetReferralFilterList(state.Xm8Tables, true, out allRefsDoc);
            foreach (Core.Interface.ITables.InstanceDataSelectionItem item in items)
            {
                if (item.Code == code)
                {
                    // eagleview also requires its features to be available
                    if (code == RS.NAME_EAGLEVIEW && !state.IsAvailable(Core.Interface.ITables.AvailableEnum.EagleViewFeatures))
                        return false;

                    // see if this ProviderCode is in the referrals
                    if (programsOnly && allRefsDoc != null)
                    {
                        ReferralDoc curRef;
                        if (allRefsDoc.GetFirst(out curRef))
                        {
                            do
                            {
                                if (curRef.XnetAddress == item.Desc)
                                    return true;
                            } while (allRefsDoc.GetNext(ref curRef));
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Matching runs only for claims with a non-empty XNet transaction ID; otherwise, or on any
        /// exception, the result is an empty list and the flag stays false.
        /// </summary>
        public static List<ReferralDoc> GetMatchedReferrals(EstData ed, out bool allowSendReferralsToXnetAddress)
        {
            allowSendReferralsToXnetAddress = false;
            var allReferrals = new List<ReferralDoc>();
            if (ed != null && ed.XNetInfo.TransactionID.Length != 0) 
            {
                try
                {
                    ReferralsDoc referralsDoc;
                    if (GetReferralFilterList(ed.Xm8Tables, true, out referralsDoc))
                    {
                        ProcessMatchedReferrals(out allowSendReferralsToXnetAddress, referralsDoc, ed, allReferrals);
                    }
                }
                catch (Exception)
                {
                }
            }
            return allReferrals;
        }

        /// <summary>
        /// Unlike the synchronous version, an estimate with no transaction ID reports a null list,
        /// not an empty one.
        /// </summary>
        public static void GetMatchedReferralsAsync(EstData ed,
                                                    Action<bool, List<ReferralDoc>> onComplete)
        {
            if (onComplete == null)
                return;

            Action<bool, ReferralsDoc> handler = (success, referralsDoc)=>
                        {
                            bool allowSendReferralsToXnetAddress = false;
                            var allReferrals = new List<ReferralDoc>();
                            if (success)
                            {
                                try
                                {
                                    ProcessMatchedReferrals(out allowSendReferralsToXnetAddress, referralsDoc, ed,
                                                            allReferrals);
                                }
                                catch (Exception)
                                {
                                }
                            }

                            // report matched referrals
                            onComplete(allowSendReferralsToXnetAddress, allReferrals);
                        };

            if (ed != null && ed.XNetInfo.TransactionID.Length != 0)
            {
                // get list of valid referrals
                GetReferralFilterListAsync(ed.Xm8Tables, true, handler);
            }
            else
            {
                // report matched referrals
                onComplete(false, null);
            }
        }

        /// <summary>
        /// An unparseable carrier or sender code counts as 0. A referral with both IDs 0 always
        /// matches; with one ID set, only that one must match; with both set, both must match. For
        /// example, refCID 0 and refSID 12 matches any carrier when the sender is 12.
        /// </summary>
        private static void ProcessMatchedReferrals(out bool allowSendReferralsToXnetAddress, ReferralsDoc referralsDoc, EstData ed, List<ReferralDoc> allReferrals)
        {
            // get the carrier and senderID
            allowSendReferralsToXnetAddress = referralsDoc.AllowSendToXactNetAddress;

            int carrierID = 0;
            int tempCarrierID;
            if (int.TryParse(ed.XNetInfo.ProfileCompanyCode, out tempCarrierID))
                carrierID = tempCarrierID;

            int senderID = 0;
            int tempSenderID;
            if (int.TryParse(ed.XNetInfo.SenderID, out tempSenderID))
                senderID = tempSenderID;

            // populate the send options with referrals that either don't specify senderID or carrierID, or that match the current EstData
            ReferralDoc referral;
            if (referralsDoc.GetFirst(out referral))
            {
                do
                {
                    int refCID = referral.CarrierID;
                    int refSID = referral.SenderID;

                    if (refCID == 0 && refSID == 0)
                        allReferrals.Add(referral);
                    else if (refCID != 0 && refSID != 0)
                    {
                        if (carrierID == refCID && senderID == refSID)
                            allReferrals.Add(referral);
                    }
                    else if (refSID != 0)
                    {
                        if (senderID == refSID)
                            allReferrals.Add(referral);
                    }
                    else if (carrierID == refCID)
                        allReferrals.Add(referral);
                } while (referralsDoc.GetNext(ref referral));
            }
        }

        #region Routing

        /// <summary>
        /// Used by reports to determine if recipient allows ReportTab lms supplement
        /// </summary>
        public static bool IsRoofMeasureProviderFoundInReferralRules(EstData ed, string code)
        {
            bool allowSendReferralsToXnetAddress;
            var refs = GetMatchedReferrals(ed, out allowSendReferralsToXnetAddress);
            if (refs == null || refs.Count == 0)
                return false;

            var provider = GetProviderReferralRules(ed.Xm8State, refs, code);

            return provider.Count > 0;
        }

        /// <summary>
        /// Address comparison ignores case. A referral is added once per item that has the
        /// requested code, so duplicate items give duplicate results.
        /// </summary>
        public static List<ReferralDoc> GetProviderReferralRules(IXm8State state, List<ReferralDoc> referrals, string code)
        {
            var result = new List<ReferralDoc>();
            if (referrals == null || referrals.Count == 0)
                return result;

            var items = state.Xm8Tables.Core.InstanceData.GetSelectionItems(Core.Interface.ITables.InstanceDataType.RoofMeasurementXNAddr);
            foreach (Core.Interface.ITables.InstanceDataSelectionItem item in items)
            {
                if (item.Code == code)
                {
                    foreach (ReferralDoc refDoc in referrals)
                    {
                        if (refDoc.XnetAddress.ToLower() == item.Desc.ToLower())
                        {
                            result.Add(refDoc);
                        }
                    }
                }
            }

            return result;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// An empty or null new list removes both stored docs; a delete failure appends to reason
        /// and returns false. Otherwise new programs replace existing ones by ID, so filter
        /// selections for IDs still offered survive.
        /// </summary>
        private static bool UpdateOldReferrals(IXm8Tables xm8Tables, ReferralsDoc newRefsDoc, ref string reason)
        {
            IProfileData pdb = xm8Tables.ProfileData;
            if (newRefsDoc == null || newRefsDoc.Count == 0)
            {
                // PROGRAMS WERE REMOVED COMPLETELY, REMOVE ALL PROGRAMS
                if ((pdb.Exists(ProfileDataTypes.Referral) && (!pdb.Delete(ProfileDataTypes.Referral))) ||
                    (pdb.Exists(ProfileDataTypes.ReferralFilter) && (!pdb.Delete(ProfileDataTypes.ReferralFilter))))
                {
                    reason += "Could not Remove old referrals from table.";
                    return false;
                }
                return true;
            }

            XactDoc curDoc;

            // make an editable copy of the referral doc
            ReferralsDoc refsDoc = null;
            bool docExists = pdb.Get(ProfileDataTypes.Referral, out curDoc);
            if (docExists && curDoc != null)
            {
                refsDoc = new ReferralsDoc();
                refsDoc.CloneReferenceFrom(curDoc);
            }

            if (refsDoc == null || refsDoc.Count == 0)
            {
                // PROGRAMS WERE ADDED COMPLETELY, ADD ALL PROGRAMS
                if (!pdb.AddOrUpdate(docExists, ProfileDataTypes.Referral, new ReferralsDoc(newRefsDoc)))   // make a copy to NOT save by reference
                {
                    reason += string.Format("Could not add Referral Document doc to table\n");
                    return false;
                }
                return true;
            }
            else  // heavy lifting of proper merging and removing programs
            {
                // make a copy of the referral filter doc
                ReferralsDoc filtersDoc = null;                    
                bool docFilterExists = pdb.Get(ProfileDataTypes.ReferralFilter, out curDoc);
                if (docFilterExists && curDoc != null)
                {
                    filtersDoc = new ReferralsDoc();
                    filtersDoc.CloneReferenceFrom(curDoc);
                }

                // copy over any new referrals and remove any that are no longer available
                MergeReferralProgramsIntoOldDocs(newRefsDoc, refsDoc, filtersDoc);

                if (!pdb.AddOrUpdate(docExists, ProfileDataTypes.Referral, new ReferralsDoc(refsDoc))) // make a copy to NOT save by reference
                {
                    reason += string.Format("Could not add Referral Document doc to table\n");
                    return false;
                }

                // update the filters in the profile DB
                if (filtersDoc != null && !pdb.AddOrUpdate(docFilterExists, ProfileDataTypes.ReferralFilter, new ReferralsDoc(filtersDoc))) // make a copy to NOT save by reference
                {
                    reason += string.Format("Could not add Referral Document doc to table\n");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Programs whose IDs are absent from the new list are removed from both the programs and
        /// the filters. Every new program then replaces its older copy, so program data always
        /// comes from the new list, while filter entries for kept IDs stay untouched.
        /// </summary>
        private static void MergeReferralProgramsIntoOldDocs(ReferralsDoc newRefsDoc, ReferralsDoc oldRefsDoc, ReferralsDoc oldFiltersDoc)
        {
            // get list of IDs from the new doc
            List<string> idList = GetAllIDs(newRefsDoc);

            // get list of IDs from the old doc that aren't found in the new list
            List<string> delIDs = GetIDsNotInList(idList, oldRefsDoc);

            // remove programs from the docs in the delete list
            ReferralDoc refDoc = null;
            foreach (string id in delIDs)
            {
                // remove from the old referrals
                if (oldRefsDoc.Get(id, out refDoc))
                {
                    oldRefsDoc.Remove(refDoc);
                }
                // remove from the old referral filters
                if (oldFiltersDoc != null && oldFiltersDoc.Get(id, out refDoc))
                {
                    oldFiltersDoc.Remove(refDoc);
                }
            }

            // update the old docs with the program information
			ReferralDoc firstRDoc, nRefDoc = null;
            if (newRefsDoc.GetFirst(out firstRDoc))
            {
                do
                {
                    // replace any older versions
                    if (oldRefsDoc.Get(firstRDoc.ID, out nRefDoc))
						 oldRefsDoc.Remove(nRefDoc);

                    // merge doc into old referral doc
                    oldRefsDoc.Add(firstRDoc);
                } while (newRefsDoc.GetNext(ref firstRDoc));
            }

            // merge doc Xnet Address Flag
            oldRefsDoc.AllowSendToXactNetAddress = newRefsDoc.AllowSendToXactNetAddress;
        }

        private static List<string> GetIDsNotInList(List<string> idList, ReferralsDoc refsDoc)
        {
            var delList = new List<string>();
            ReferralDoc curRef;
            if (refsDoc.GetFirst(out curRef))
            {
                do
                {
                    if (!idList.Contains(curRef.ID))
                        delList.Add(curRef.ID);
                } while (refsDoc.GetNext(ref curRef));
            }
            return delList;
        }

        private static List<string> GetAllIDs(ReferralsDoc refsDoc)
        {
            var idList = new List<string>();
            ReferralDoc curRef;
            if (refsDoc.GetFirst(out curRef))
            {
                do
                {
                    idList.Add(curRef.ID);
                } while (refsDoc.GetNext(ref curRef));
            }
            return idList;
        }
        #endregion Private methods
    }
}
