/*
 * Base for office template handling that lists, deletes, zips and saves custom document templates.
 * Templates live either in profile data or in global profile data, and GetKeyLists splits
 * TemplateItems into one key list per store. Initialize must be called first, because every
 * instance method reads the Xm8 state it stores. Each operation chains asynchronous table calls
 * and reports once through the caller's callback. Profile data is deleted and zipped before global
 * data, while listing fetches global data first. Zipping and saving are left to subclasses.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model
{
    public abstract class OfficeTemplateBase : IOfficeTemplate
    {
        #region - Fields / Properties -

        protected IXm8State _state;
        /// <summary>
        /// Returns null until Initialize has run.
        /// </summary>
        public IXm8State Xm8State
        {
            get { return _state;}
        }

        #endregion - Fields / Properties -

        #region - Base State Properties / Methods -

        /// <summary>
        /// Must run before any other instance method, each of which dereferences _state.
        /// </summary>
        public void Initialize(IXm8State state)
        {
            _state = state;
        }

        #endregion - Base State Properties / Methods -

        #region - Abstract Methods -

        public abstract void GetReplacedTemplatesZipAndSaveAsync(string estimate, string profile, [NotNull] IEnumerable<TemplateItem> selectedTemplates, [NotNull] Stream stream, Action<bool> onComplete);

        public abstract void GetReplacedTemplatesZipAsync(string estimate, string profile, IEnumerable<TemplateItem> selectedTemplates, Action<XactZip> onComplete);

        #endregion - Abstract Methods -

        #region - Methods -

        /// <summary>
        /// Deletes profile-data items first, then global items, and reports every item actually
        /// removed in one list. The deleted keys that each table returns, not the input, decide
        /// what is reported. Global items also pass a permission filter first.
        /// </summary>
        public void DeleteAsync([NotNull] IEnumerable<TemplateItem> selectedTemplates, [NotNull] Action<List<TemplateItem>> onComplete)
        {
            List<ProfileDataKey> pdKeys;
            List<GlobalProfileDataKey> allGpdKeys;
            GetKeyLists(selectedTemplates, out pdKeys, out allGpdKeys);

            _state.Xm8Tables.ProfileData.DeleteListAsync(pdKeys, (pdResult, pdDeletedKeys) =>
                {
                    List<TemplateItem> deleted = new List<TemplateItem>();
                    // A failed or null profile-data result adds nothing, but the global step below
                    // still runs.
                    if (pdResult && pdDeletedKeys != null)
                    {
                        foreach (ProfileDataKey key in pdDeletedKeys)
                        {
                           TemplateItem item = new TemplateItem(false, key.Type.Key, key.Profile, key.Code)
                               { GetProfileNameFromCode = Xm8State.CoreTables.ProfileMethods.GetProfileName};
                           deleted.Add(item);
                        }
                    }

                    // Now deleted GlobalProfileData items.  Need to do each profile that CAN change
                    if (allGpdKeys.Count == 0)
                    {
                        onComplete(deleted);
                        return;
                    }

                    _state.GetProfilesWithAvailableAsync(AvailableEnum.ModifyGlobalOfficeTemplates, profileThatCanDelete =>
                        {
                           // Only add those GlobalProfileDataKeys that can be deleted
                           List<GlobalProfileDataKey> gpdKeys = new List<GlobalProfileDataKey>();
                           foreach (GlobalProfileDataKey key in allGpdKeys)
                           {
                              // Only global keys whose profile is in the returned list of profiles
                              // allowed to modify global office templates are kept. A null list
                              // keeps none, so the delete below gets an empty list.
                              if (profileThatCanDelete != null && profileThatCanDelete.Contains(key.Profile))
                                 gpdKeys.Add(key);
                           }

                           _state.Xm8Tables.GlobalProfileData.DeleteListAsync(gpdKeys, (gpdResult, gpdDeletedKeys) =>
                               {
                                   // Only the deleted-keys list is checked here, so gpdResult does
                                   // not change what is reported.
                                   if (gpdDeletedKeys != null)
                                   {
                                       foreach (GlobalProfileDataKey key in gpdDeletedKeys)
                                       {
                                           TemplateItem item = new TemplateItem(false, key.Type.Key, key.Profile, key.Code)
                                               { GetProfileNameFromCode = Xm8State.CoreTables.ProfileMethods.GetProfileName};
                                           deleted.Add(item);
                                       }
                                   }

                                   // Fires whether or not any global key was deleted, so it always
                                   // runs exactly once on this branch.
                                   onComplete(deleted);
                               });
                        });
                });
        }

        // Pass null state for ALL
        public void GetTemplateListAsync([CanBeNull]string state, [NotNull]Action<ObservableCollection<TemplateItem>> onTemplateItemsRetrieved)
        {
            // An empty profile code is turned into null, so the keys carry null rather than an
            // empty string.
            string PROFILE = string.IsNullOrEmpty(_state.ProfileCode) ? null : _state.ProfileCode;
            List<TemplateItem> list = new List<TemplateItem>();
            List<ProfileDataKey> pdKeys = new List<ProfileDataKey>();
            List<GlobalProfileDataKey> gpdKeys = new List<GlobalProfileDataKey>();

            // Add anything that is not country/state specific
            // Get for ALL (and PROFILE)
            ProfileDataType pdType = new ProfileDataType(ProfileDataTypeEnum.CustomDocument);
            // Each store is queried under the current profile and under the literal "--" profile.
            // With no state that gives two keys per list; a non-empty state adds two
            // state-specific keys, making four per list.
            pdKeys.Add(new ProfileDataKey(PROFILE, pdType, null));
            pdKeys.Add(new ProfileDataKey("--", pdType, null));

            GlobalProfileDataType gpdType = new GlobalProfileDataType(GlobalProfileDataTypeEnum.CustomDocument);
            gpdKeys.Add(new GlobalProfileDataKey(PROFILE, gpdType, null));
            gpdKeys.Add(new GlobalProfileDataKey("--", gpdType, null));

            // Get documents that are specific to the requested state
            if (!string.IsNullOrEmpty(state))
            {
                pdType = new ProfileDataType(ProfileDataTypeEnum.CustomDocument, state);
                pdKeys.Add(new ProfileDataKey(PROFILE, pdType, null));
                pdKeys.Add(new ProfileDataKey("--", pdType, null));

                gpdType = new GlobalProfileDataType(GlobalProfileDataTypeEnum.CustomDocument, state);
                gpdKeys.Add(new GlobalProfileDataKey(PROFILE, gpdType, null));
                gpdKeys.Add(new GlobalProfileDataKey("--", gpdType, null));
            }

            // Global items are fetched first and added before profile-data items, so the returned
            // collection lists global templates ahead of local ones.
            _state.Xm8Tables.GlobalProfileData.GetSelectionItemsAsync(gpdKeys, gpdItems =>
                                                        {
                                                            if (gpdItems != null)
                                                            {
                                                                foreach (GlobalProfileDataSelectionItem item in gpdItems)
                                                                {
                                                                    // The leading true marks these items as global,
                                                                    // which GetKeyLists later uses to route them back to
                                                                    // the global store.
                                                                    list.Add(new TemplateItem(true, item.Type.Key, item.Profile, item.Code)
                                                                        {
                                                                            DisplayText = item.Code,
                                                                            Description = item.Desc,
                                                                            GetProfileNameFromCode = Xm8State.CoreTables.ProfileMethods.GetProfileName
                                                                        });
                                                                }
                                                            }

                                                            // This nested call starts only after the global
                                                            // fetch returns, so both results land in the same
                                                            // list without interleaving.
                                                            _state.Xm8Tables.ProfileData.GetSelectionItemsAsync(pdKeys, pdItems =>
                                                                {
                                                                    if (pdItems != null)
                                                                    {
                                                                        foreach (ProfileDataSelectionItem item in pdItems)
                                                                        {
                                                                            list.Add(new TemplateItem(false, item.Type.Key, item.Profile, item.Code)
                                                                                {
                                                                                    DisplayText = item.Code,
                                                                                    Description = item.Desc,
                                                                                    GetProfileNameFromCode = Xm8State.CoreTables.ProfileMethods.GetProfileName
                                                                                });
                                                                        }
                                                                    }

                                                                    // Fire event
                                                                    SysAction.RunAction(onTemplateItemsRetrieved, new ObservableCollection<TemplateItem>(list));
                                                                });
                                                        });
        }


        /// <summary>
        /// Break up the list of TemplateItems into lists of PDK and GPDKs
        /// </summary>
        public static void GetKeyLists([NotNull]IEnumerable<TemplateItem> items, [NotNull]out List<ProfileDataKey> pdKeys, [NotNull]out List<GlobalProfileDataKey> gpdKeys)
        {
            // Each item goes to exactly one list according to IsGlobal, and input order is kept
            // within each list. For example, [global A, local B, global C] gives gpdKeys [A, C]
            // and pdKeys [B]. Empty input gives two empty lists.
            pdKeys = new List<ProfileDataKey>();
            gpdKeys = new List<GlobalProfileDataKey>();

            foreach (TemplateItem item in items)
            {
                if (item.IsGlobal)
                    gpdKeys.Add(new GlobalProfileDataKey(item.Profile, new GlobalProfileDataType(item.Type), item.Code));
                else
                    pdKeys.Add(new ProfileDataKey(item.Profile, new ProfileDataType(item.Type), item.Code)); 
            }
        }

        /// <summary>
        /// Builds one zip in memory from the custom-document byte arrays and writes it to the
        /// stream in a single write. If any array fails to load, or the zip fails to save, false is
        /// returned before anything is written, so the stream is untouched.
        /// </summary>
        private static bool AddToStream([NotNull]List<byte[]> byteArrays, [NotNull]Stream stream)
        {
            // If there is nothing to add, just skip this step
            if (byteArrays.Count == 0)
                return true;

            XactZip zip = new XactZip();
            foreach (byte[] customDocBytes in byteArrays)
            {
                CustomDocumentDoc cd = new CustomDocumentDoc();
                // Each array is loaded as a CustomDocumentDoc, and the archive entry uses its
                // stored file name and file bytes.
                if (!cd.Load(customDocBytes, true))
                    return false;

                zip.AddFile(cd.File, cd.FileBytes);
            }

            byte[] zipBytes;
            if (!zip.SaveToByteArray(true, out zipBytes))
                return false;

            stream.Write(zipBytes, 0, zipBytes.Length);

            return true;
        }

        /// <summary>
        /// Fetches profile data, then global data, appending one zip archive per non-empty set to
        /// the stream. Any failure reports false and returns at once.
        /// </summary>
        public void GetTempatesZipAndSaveAsync([NotNull]IEnumerable<TemplateItem> selectedTemplates, [NotNull]Stream stream, [NotNull]Action<bool> onComplete)
        {
            List<ProfileDataKey> pdKeys;
            List<GlobalProfileDataKey> gpdKeys;
            GetKeyLists(selectedTemplates, out pdKeys, out gpdKeys);

            IXm8Tables tables = _state.Xm8Tables;
            tables.ProfileData.GetListAsync(pdKeys, (pdResult, pdByteArrays) =>
                {
                    if (!pdResult || pdByteArrays == null)
                    {
                        onComplete(false);
                        return;
                    }

                    // Add first set
                    if (!AddToStream(pdByteArrays, stream))
                    {
                        onComplete(false);
                        return;
                    }

                    tables.GlobalProfileData.GetListAsync(gpdKeys, (gpdResult, gpdByteArrays) =>
                        {
                            if (!gpdResult || gpdByteArrays == null)
                            {
                                onComplete(false);
                                return;
                            }

                            // Add Second
                            if (stream == null || !AddToStream(gpdByteArrays, stream))
                            {
                                onComplete(false);
                                return;
                            }

                            // Fire events if all is good
                            stream.Close();
                            stream.Dispose();
                            SysAction.RunAction(onComplete, true);
                        });
                });
        }

        /// <param name="global">
        ///     if TRUE save as a Global file
        ///     if FALSE save as a local file
        /// </param>
        /// <param name="profile">
        ///     The profile name to save the file to (may be null if Global is specified)
        /// </param>
        /// <param name="state">
        ///     The state to save for 
        /// </param>
        public void SaveTemplatesAsync(bool global, [CanBeNull] string profile, [CanBeNull] string state, 
            [NotNull]IEnumerable<FileInfo> files, [NotNull]Action<bool, TemplateItem> onTemplateSaved)
        {
            // Need to make sure we can change profile first.
            _state.ChangeProfileAsCopyAsync(profile, (coreState, reason) =>
                {
                    IXm8State xm8State = coreState as IXm8State;
                    // Local saves are always allowed. Global saves need
                    // ModifyGlobalOfficeTemplates on the switched state, and the check is also
                    // skipped when that state is not an IXm8State. For example, global=true on a
                    // profile without the permission leaves canModify false, so every file reports
                    // false.
                    bool canModify = global == false || xm8State == null || coreState.IsAvailable(AvailableEnum.ModifyGlobalOfficeTemplates);

                    foreach (FileInfo file in files)
                    {
                        // Null entries are skipped and get no callback, so the callback count can
                        // be lower than the file count.
                        if (file != null)
                        {
                            // Each file is saved independently, and onTemplateSaved fires once per
                            // non-null file, in whatever order the saves finish.
                            SaveOneTemplateAsync(global, profile, state, file, canModify, xm8State, onTemplateSaved);                            
                        }
                    }
                });
        }

        private static void SaveOneTemplateAsync(bool global, [CanBeNull]string profile, [CanBeNull]string countryState, 
            [NotNull]FileInfo file, bool canModify, [NotNull]IXm8State xm8State, [NotNull]Action<bool, TemplateItem> onTemplateSaved)
        {
            // Exactly one of these two types is non-null, chosen by the global flag, and the
            // branch below uses only that one.
            GlobalProfileDataType globPdt = global ? new GlobalProfileDataType(GlobalProfileDataTypeEnum.CustomDocument, countryState) : null;
            ProfileDataType pdt = global ? null : new ProfileDataType(ProfileDataTypeEnum.CustomDocument, countryState);
            // The file name serves as the template code, the display text and the
            // CustomDocumentDoc file name.
            string desc = file.Name;

            TemplateItem item = new TemplateItem(false, global ? globPdt.Key : pdt.Key, profile, desc)
                { DisplayText = desc, Description = CustomDocumentDoc.GetDescription(file.Extension), 
                GetProfileNameFromCode = xm8State.CoreTables.ProfileMethods.GetProfileName};

            // Load data, ensure we can update
            try
            {
                byte[] fileBytes = SysFile.ReadAllBytes(file);
                CustomDocumentDoc customTemplate = new CustomDocumentDoc {File = desc, FileBytes = fileBytes, Path = file.FullName, State = countryState};

                byte[] newBytes;
                // When canModify is false, Save is never called and the file is still read, but
                // the callback reports false.
                if (!canModify || !customTemplate.Save(out newBytes, true))
                {
                    onTemplateSaved(false, item);
                    return;
                }

                if (global)
                {
                    xm8State.Xm8Tables.GlobalProfileData.AddOrUpdateAsync(
                        null, globPdt, item.Code, item.Description, newBytes, result => SysAction.RunAction(onTemplateSaved, result, item));

                }
                else
                {
                   xm8State.Xm8Tables.ProfileData.AddOrUpdateAsync(
                       null, pdt, item.Code, item.Description, newBytes, result => SysAction.RunAction(onTemplateSaved, result, item));
                }
            }
            catch
            {
                onTemplateSaved(false, item);
            }
        }
        #endregion - Methods -
    }
}
