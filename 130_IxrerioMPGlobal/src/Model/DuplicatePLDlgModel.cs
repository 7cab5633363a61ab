/*
 * Holds the choices of a dialog that copies an existing price list under a new name and saves the
 * copy. The dialog fills the selection lists, the flags and ExistingPl. DuplicatePL then edits
 * ExistingPl's document directly: it drops unselected categories or items, optionally removes
 * unused categories, components and supporting events, and resets the identity fields. Once the
 * profile code has been looked up, it stores the result as a new price list. AllItemCodes and
 * AllCategories build fresh lists on every read.
 */
using System.Collections.Generic;
using Core.Sys;
using System;
using System.Linq;
using Core.Data;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;
using Core.Interface.ITables;

namespace Ixrerio.MP.Global.Model
{
    public class DuplicatePLDlgModel : IModel
    {
        public DuplicatePLDlgModel([NotNull] string plCode, [NotNull] IXm8State state)
        {
            State = state;
            ExistingPriceListCode = plCode;
        }

        [NotNull]
        public IXm8State State { get; set; }

        [NotNull]
        public string NewPlName { get; set; }

        /// <summary>
        /// This isn't really model data, but rather a setting that is tied to the 
        /// specific profile menu item that was selected.
        /// </summary>
        [NotNull]
        public string SpecificProfileName { get; set; }

        public PLItemsToCopyEnum ItemsToCopy { get; set; }

        [NotNull]
        public List<string> SelectedItemCodes { get; set; }

        /// <summary>
        /// List of Category Codes
        /// </summary>
        [NotNull]
        public List<string> SelectedCatCodes { get; set; }

        public bool RemoveCategories { get; set; }
        public bool RemoveComponents { get; set; }
        public bool RemoveSupportingEvents { get; set; }
        public bool DialogAccepted { get; internal set; }

        public bool OkEnabled { get; set; }
        public bool SelectEnabled { get; set; }

        [NotNull]
        public List<string> AvailableProfiles { get; set; }

        [NotNull]
        public List<string> AllItemCodes
        {
            get
            {
                // Empty when no price list is loaded, which also leaves ItemsToRemove empty.
                return ExistingPl != null ? new List<string>(ExistingPl.GetCompleteItemList()) : new List<string>();
            }
        }
        [NotNull]
        public List<string> AllCategories
        {
            get
            {
                return ExistingPl != null ? new List<string>(ExistingPl.GetSortedCatList(State)) : new List<string>();
            }
        }

        [NotNull] public List<string> ItemsToRemove
        {
            // Returns everything not selected: items A, B and C with B selected give A and C.
            // SelectedItemCodes must be set before this is read.
            get { return AllItemCodes.Where(code => !SelectedItemCodes.Contains(code)).ToList(); }
        }

        [NotNull] public List<string> CategoriesToRemove
        {
            get { return AllCategories.Where(code => !SelectedCatCodes.Contains(code)).ToList(); }
        }

        [CanBeNull]
        public PLDoc NewPlDoc
        {
            get;
            set;
        }

        [CanBeNull]
        public PriceList ExistingPl
        {
            get;
            set;
        }

        [NotNull]
        public string ExistingPriceListCode { get; set; }

        /// <summary>
        /// Completes the duplicate price list process.
        /// </summary>
        public void DuplicatePL([NotNull] Action<DBOperationStatus> onComplete)
        {
            // Get loaded prices from the existing price list
            PriceList existingModel = ExistingPl;
            // With no loaded list, document or info, the method returns without calling
            // onComplete, so a caller waiting on the callback gets no answer.
            if (existingModel == null || existingModel.PLDoc == null || existingModel.PLDoc.PLInfo == null)
            {
                return;
            }
            // strip off the save information, since the price list is 
            // now being saved as a different price list.
            existingModel.PLDoc.PLInfo.SetOriginalCopy(existingModel.PLDoc);
            existingModel.PLDoc.PLInfo.FendanexPricing = false;

            // ItemsToCopy decides what is kept. Categories removes each category not in
            // SelectedCatCodes, Items removes each item not in SelectedItemCodes, and any other
            // value keeps all prices.
            switch (ItemsToCopy)
            {
                case PLItemsToCopyEnum.Categories:
                    if (CategoriesToRemove != null)
                    {
                        foreach (string code in CategoriesToRemove)
                        {
                            existingModel.RemoveCategory(code);
                        }
                    }
                    break;
                case PLItemsToCopyEnum.Items:
                    existingModel.RemoveItems(ItemsToRemove, true);
                    break;
                default:
                    // Do nothing - keep all the prices.
                    break;
            }

            // These clean-ups run after the selection step, so they act on what the selection left
            // behind.
            if (RemoveCategories)
                existingModel.RemoveUnusedCategories();

            if (RemoveComponents || RemoveSupportingEvents)
                existingModel.RemoveUnusedComponentsAndSupportingEvents(RemoveComponents, RemoveSupportingEvents);

            // NewPlDoc refers to the same document ExistingPl holds, so both see the changes
            // below.
            NewPlDoc = existingModel.PLDoc;

            PLInfoDoc infoDoc = NewPlDoc.PLInfo;
            infoDoc.Name = NewPlName;
            // The copy gets fresh timestamps, no password, the current user and an empty
            // assignment stamp, so none of the source's ownership data carries over.
            infoDoc.Created = infoDoc.Modified = new XWDateTime(true);
            infoDoc.Password = null;
            infoDoc.User = State.UserCode;
            infoDoc.AssignmentStamp = string.Empty;

            // The chosen profile's display name is turned back into a profile name and looked up.
            // Only inside the callback is the profile code set and the save started, and
            // onComplete then receives the save status.
            State.CoreTables.Profile.LookupIdAsync(Language.ProfileNameFromDisplay(SpecificProfileName),
                                                    returnedCode =>
                                                    {

                                                        infoDoc.ProfileCode = returnedCode;
                                                        State.Xm8Tables.PriceList.AddAsync(NewPlDoc, onComplete);
                                                    });
        }

        /// <summary>
        /// Null or empty names fail before ValidData is asked.
        /// </summary>
        public bool ValidatePLName()
        {
            return !string.IsNullOrEmpty(NewPlName) && ValidData.IsValidPLName(NewPlName);
        }

        /// <summary>
        /// True when the original name has at least four characters and the new name does not start
        /// with the same four. For example, "ABCD Main" against "ABCX" gives true, and against
        /// "ABCD2" gives false. ExistingPl and NewPlName must be set.
        /// </summary>
        public bool HasAbbrevCity()
        {
            return ExistingPl.PLDoc.PLInfo.Name.Length >= 4 && (NewPlName.Length < 4 || ExistingPl.PLDoc.PLInfo.Name.Substring(0, 4) != NewPlName.Substring(0, 4));
        }
    }
}
