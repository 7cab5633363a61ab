/*
 * Packages table exports into zipped smart objects and writes them to a shared target folder. Each
 * public Publish method hands a per-profile handler to Publish or PublishProfileLess. The handler
 * exports its table into a fresh temp folder and wraps the exported files, as a zip, in a Data
 * smart object through CreateProfileSmartObject. PublishSmartObjectZip then zips the collected
 * smart objects into one ProductPackage smart object, deletes earlier output with the same base
 * name and dumps the new package under TargetPath while impersonating ImpersonateUser. TargetPath
 * and the credentials are static, so every call shares them and they must be set before
 * publishing; failed checks return false with a reason, while exceptions from file or export calls
 * pass through after finally blocks restore the profile and remove temp folders.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Core.Busi.SmartObjects;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;

using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.DataTransfer
{
    /// <summary>
    /// Result record of one transfer item; it starts as a failure with empty profile code, code and
    /// reason, so the NotNull properties hold before anything is filled in.
    /// </summary>
    public class ItemStatus
    {
        public ItemStatus()
        {
            Status = XfrStatus.Fail;
            Reason = string.Empty;
            Code = string.Empty;
            ProfileCode = string.Empty;
        }

        [NotNull]
        public string ProfileCode { get; set; }

        [NotNull]
        public string Code { get; set; }

        [NotNull]
        public string Reason { get; set; }

        public XfrStatus Status { get; set; }
    }

    public class XfrPublish
    {
        #region -- parameters --

        /// <summary>
        /// Folder that PublishSmartObjectZip clears and dumps into and where Active.ini is read; a
        /// null or empty value makes publishing fail with a reason and makes IsActive return false.
        /// </summary>
        [CanBeNull]
        public static string TargetPath { get; set; }

        /// <summary>
        /// Passed with ImpersonatePassword to ImpersonationContext while PublishSmartObjectZip
        /// deletes old files, reads Active.ini and dumps the package.
        /// </summary>
        [CanBeNull]
        public static string ImpersonateUser { get; set; }

        [CanBeNull]
        public static string ImpersonatePassword { get; set; }

        #endregion

        #region -- helper methods --

        /// <summary>
        /// Resolves which profiles to publish: a null filter yields the state's own owned-profile
        /// collection, otherwise each listed name is passed on only if it is non-null and owned.
        /// Example: filter {"A", null, "B"} with owned {"A", "C"} gives {"A"}. An empty result
        /// makes Publish fail with its no-profiles reason.
        /// </summary>
        [NotNull]
        private static SysDictionary<string> GetProfiles([CanBeNull]IEnumerable<string> profiles,
            [NotNull]ICoreState coreState)
        {
            var ownedProfiles = coreState.OwnedProfiles;

            if (profiles == null)
                return ownedProfiles;

            var result = new SysDictionary<string>();

            foreach (var profile in profiles)
            {
                if (profile != null && ownedProfiles.Contains(profile))
                    result.AddIfNotExists(profile);
            }

            return result;
        }

        /// <summary>
        /// Fills the properties shared by both kinds of smart object built here; the flag XfrUtils
        /// receives is true exactly when no profile is given, and only a given profile is written
        /// as the Profile property.
        /// </summary>
        private static void AddSmartObjectProperties([NotNull]SmartObject smartObj, [NotNull]string itemName, [NotNull]string desc,
            [CanBeNull]string profile, TransferOption transferOption, bool desktopOnly)
        {
            XfrUtils.AddSmartObjectProperties(smartObj, itemName, desc, null, profile == null, transferOption);

            // Today's local date as eight digits, year then month then day.
            smartObj.SetProperty(PropertyID.Date, DateTime.Today.ToString("yyyyMMdd"), true);

            smartObj.SetProperty(PropertyID.Automatic, "Yes", true);

            // Single version entry built from the build major number: with major M it is
            // "M.0-ABOVE" when desktopOnly, else "M.0-ALL"; callers set desktopOnly only for the
            // user-roles table.
            smartObj.SetVersions(new[] { string.Format("{0}.0-{1}", BuildNo.ResourceBuildInfo.XactNetMajor,
                desktopOnly ? "ABOVE" : "ALL") });

            if (profile != null)
                smartObj.SetProperty(PropertyID.Profile, profile, true);
        }

        /// <summary>
        /// Turns one export into a Data smart object whose only attachment is a zip of the exported
        /// files. It returns true with a null smart object when nothing was exported, so callers
        /// add nothing for that profile, and returns false only when the zip cannot be saved.
        /// </summary>
        private static bool CreateProfileSmartObject(
            [NotNull] ITable tbl,
            [CanBeNull] ICollection<string> files, int basePathLength, [CanBeNull] string profileCode, [CanBeNull] string profileName,
            [CanBeNull] out SmartObject smartObj, [CanBeNull] out string reason)
        {
            smartObj = null;

            if (files == null || files.Count == 0)
            {
                reason = null;
                return true;
            }

            // make zip file
            var zip = new XactZip();

            foreach (var file in files)
            {
                // Stores each file under its path relative to the temp folder, which needs every
                // path to start with the base folder plus one separator. Example: base "C:\Tmp\x1"
                // has length 9, so "C:\Tmp\x1\a\b.dat" is cut from index 10 to "a\b.dat".
                string filename = file.Substring(basePathLength + 1);
                zip.AddFile(filename, File.ReadAllBytes(file));
            }

            byte[] zipBytes;

            if (!zip.SaveToByteArray(true, out zipBytes))
            {
                reason = "Could not zip smart objects";
                return false;
            }

            // Base name is the upper-cased token name, an underscore and the profile code: token
            // "abc" with profile "P1" gives "ABC_P1", while a null profile code, as for user
            // roles, leaves "ABC_".
            string baseName = string.Format("{0}_{1}", tbl.GetName(NameStyleEnum.Token).ToUpper(), profileCode ?? string.Empty);
            string itemName = tbl.GetName(NameStyleEnum.Short) ?? "<null>";
            // Description joins profile name, long table name and today's date as day, short month
            // and year; a null profile name leaves a leading space.
            string desc = string.Format("{0} {1} ({2})", profileName ?? string.Empty, tbl.GetName(NameStyleEnum.Long), DateTime.Today.ToString("d MMM yyyy"));

            // build smart object
            smartObj = new SmartObject { Filename = baseName, Type = SmartObjectTypeEnum.Data };
            smartObj.Files.Add(new AttachedFile(zipBytes, "ZIP", "001", false, false) { OriginalName = string.Format("{0}.ZIP", baseName) });
            // The short table name, upper-cased, becomes the item name, falling back to "<null>"
            // when the short name is null.
            AddSmartObjectProperties(smartObj, itemName.ToUpper(), desc, profileCode, TransferOption.DataSmartObject,
                tbl is IUserRoles);

            reason = null;
            return true;
        }

        /// <summary>
        /// Bundles the per-profile smart objects into one ProductPackage smart object and writes it
        /// to TargetPath. With an empty list it returns true and writes or deletes nothing, so
        /// earlier published files stay. Otherwise every smart object contributes its attachments
        /// and its header to one zip, which becomes the package's single ZIP attachment.
        /// </summary>
        private static bool PublishSmartObjectZip([NotNull]ICollection<SmartObject> smartObjects,
            [NotNull]string companyName, [CanBeNull]IEnumerable<string> profiles, CompanyTypeEnum? companyType,
            [NotNull]ITable tbl, [NotNull]IXm8State xm8State, [CanBeNull]out string reason)
        {
            if (smartObjects.Count == 0)
            {
                reason = null;
                return true;
            }

            // make zip file
            var zip = new XactZip();

            foreach (var smartObject in smartObjects)
            {
                // Attachments are stored as Filename.Extension, and null content becomes an empty
                // entry, so a missing payload does not stop the bundle.
                foreach (var affectedFile in smartObject.Files)
                    zip.AddFile(string.Format("{0}.{1}", smartObject.Filename, affectedFile.Extension), affectedFile.GetContent(false) ?? new byte[0]);

                zip.AddFile(smartObject.GetHeaderFilename() ?? "<null>", smartObject.DumpHeader() ?? new byte[0]);
            }

            byte[] zipBytes;

            if (!zip.SaveToByteArray(true, out zipBytes))
            {
                reason = "Could not zip smart objects";
                return false;
            }

            // Company type goes in as its integer value, or empty when none is given, so the base
            // name is for instance "ABC_3" or "ABC_"; this base name also selects which old files
            // are deleted below.
            string strType = !companyType.HasValue ? string.Empty : ((int)companyType.Value).ToString();
            string baseName = string.Format("{0}_{1}", tbl.GetName(NameStyleEnum.Token).ToUpper(), strType);
            string filename = string.Format("{0}.ZIP", baseName);
            string desc = string.Format("{0} {1} ({2})", companyName, tbl.GetName(NameStyleEnum.Long), DateTime.Today.ToString("d MMM yyyy"));

            // build smart object
            var smartObj = new SmartObject { Filename = baseName, Type = SmartObjectTypeEnum.ProductPackage };
            smartObj.Files.Add(new AttachedFile(zipBytes, "ZIP", "001", false, false) { OriginalName = filename });
            // Item name and description both get the description text, and no profile is passed,
            // so the no-profile flag is set and Profile entries are instead added below.
            AddSmartObjectProperties(smartObj, desc, desc, null, TransferOption.Version4to5UpdatePacks, tbl is IUserRoles);

            // AddProperty is called once per published profile, giving one Profile entry each;
            // with no list, as from PublishProfileLess, the single value "00" is added.
            if (profiles != null)
            {
                foreach (var profile in profiles)
                {
                    smartObj.AddProperty(PropertyID.Profile, profile, true);
                }
            }
            else
            {
                smartObj.AddProperty(PropertyID.Profile, "00", true);
            }

            // Type and CompanyType are written only when a company type was supplied.
            if (strType.Length != 0)
            {
                smartObj.SetProperty(PropertyID.Type, strType, true);
                smartObj.SetProperty(PropertyID.CompanyType, strType, true);
            }

            // The path check comes after the package is built, so an unset TargetPath fails here
            // with nothing written or deleted.
            if (string.IsNullOrEmpty(TargetPath))
            {
                reason = RS.DATA_TRANS_EMPTY_PATH;
                return false;
            }

            using (new ImpersonationContext(ImpersonateUser, ImpersonatePassword))
            {
                // Removes every file named baseName with any extension, so the new dump replaces
                // the previous package for the same table and company type; a failing delete
                // throws out of this method.
                foreach (var entry in Directory.GetFiles(TargetPath, string.Format("{0}.*", baseName)))
                {
                    if (entry != null)
                        File.Delete(entry);
                }

                // "Active.ini"
                smartObj.AddProperty(PropertyID.Is50, IsActive(profiles, xm8State) ? "Yes" : "No", true);

                // Dumps inside the impersonation scope, after Is50 has been set to "Yes" or "No"
                // from Active.ini just above, read under the same impersonation.
                smartObj.Dump(TargetPath, xm8State.CoreTables);
            }

            reason = null;
            return true;
        }

        #endregion

        #region -- is active --

        /// <summary>
        /// Active.ini inside TargetPath, or the bare relative name when TargetPath is null.
        /// </summary>
        [NotNull]
        public static string ActiveIniFilename
        {
            get
            {
                return TargetPath != null ? Path.Combine(TargetPath, "Active.ini") : "Active.ini";
            }
        }

        /// <summary>
        /// Decides the Is50 value: true if the state's company type, the CD key from the core
        /// tables or any given profile has a yes value in the "Company Types", "CD Keys" or
        /// "Profiles" section, checked in that order. A missing path or a file that fails to load
        /// gives false. Example: key "3" set to "Yes" under "Company Types" makes every package
        /// published with company type 3 active.
        /// </summary>
        internal static bool IsActive([CanBeNull]IEnumerable<string> profiles, [NotNull]IXm8State xm8State)
        {
            if (string.IsNullOrEmpty(TargetPath))
                return false;

            string filename = ActiveIniFilename;
            var iniFile = new IniFile(filename);
            string filenameFound;

            if (!iniFile.Load(out filenameFound))
                return false;

            if (IsIniValueYes(iniFile, "Company Types", ((int)xm8State.CompanyType).ToString()))
                return true;

            if (IsIniValueYes(iniFile, "CD Keys", IniFileRecord.GetCDKey(xm8State.CoreTables)))
                return true;

            if (profiles != null)
            {
                foreach (var profile in profiles)
                {
                    if (IsIniValueYes(iniFile, "Profiles", profile))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A key counts as yes when it is non-null, found in the section and its value starts with
        /// "y" in any case, so "Yes", "y" and "YES" pass while "No" or an empty value do not.
        /// </summary>
        private static bool IsIniValueYes([NotNull]IniFile iniFile, [NotNull]string section, [CanBeNull]string key)
        {
            string value = string.Empty;
            string actualKey;

            return key != null && iniFile.GetValue(section, key, ref value, out actualKey) &&
                !string.IsNullOrEmpty(value) &&
                value.ToLower().StartsWith("y");
        }

        #endregion

        #region -- common pub methods --

        /// <summary>
        /// Shape of a per-profile handler: it exports for whatever profile is current in the state
        /// and may return true with a null smart object when there is nothing to publish.
        /// </summary>
        private delegate bool PulbishHandler<in T>([CanBeNull]T keys, bool overwrite, [NotNull]IXm8State xm8State,
            [CanBeNull]out SmartObject smartObj, [CanBeNull]out string reason);

        /// <summary>
        /// Runs the handler once per resolved profile, switching the state's current profile before
        /// each call, then bundles the results. The first profile's name becomes the company name
        /// in the package description, and a failure for any profile stops the run before anything
        /// is written.
        /// </summary>
        private static bool Publish<T>([CanBeNull]IEnumerable<string> profiles, [CanBeNull]T keys, bool overwrite, bool companyTypeOnly,
            [NotNull]IXm8State xm8State, [NotNull]PulbishHandler<T> publishFunc, [NotNull]ITable tbl,
            [CanBeNull]out string reason)
        {
            var currProfiles = GetProfiles(profiles, xm8State);

            if (currProfiles.Count == 0)
            {
                reason = RS.NO_PROFILES_TO_PUBLISH;
                return false;
            }

            string companyName = null;
            var lstSmartObjects = new List<SmartObject>();
            // Saved so the finally block can switch back to the profile active before publishing.
            string oldProf = xm8State.ProfileCode;

            try
            {
                foreach (string profile in currProfiles)
                {
                    if (!xm8State.ChangeProfile(profile, out reason))
                        return false;

                    string curCompanyName = xm8State.CoreTables.ProfileMethods.GetProfileName(profile);
                    if (companyName == null)
                        companyName = curCompanyName;

                    SmartObject smartObj;

                    if (!publishFunc(keys, overwrite, xm8State, out smartObj, out reason))
                        return false;

                    if (smartObj != null)
                        lstSmartObjects.Add(smartObj);
                }
            }
            finally
            {
                // Runs on every exit, including early false returns and exceptions; the restore
                // outcome is ignored, so a failed restore does not change the result.
                string restoreReason;
                xm8State.ChangeProfile(oldProf, out restoreReason);
            }

            CompanyTypeEnum? companyType = null;

            // Read after the original profile has been restored, not while the last published
            // profile was current.
            if (companyTypeOnly)
                companyType = xm8State.CompanyType;

            // All resolved profiles are passed on, so each gets a Profile property and each can
            // make the package active through Active.ini.
            if (!PublishSmartObjectZip(lstSmartObjects, companyName ?? "<null>", currProfiles, companyType, tbl, xm8State,
                out reason))
                return false;

            reason = null;
            return true;
        }

        /// <summary>
        /// Runs the handler once against the current profile without switching, for a table not
        /// kept per profile. At least one owned profile is still needed, because the first one's
        /// name becomes the company name. The package gets no profile list, so it carries Profile
        /// "00", and it is always tied to the state's company type.
        /// </summary>
        private static bool PublishProfileLess<T>([CanBeNull]T keys, bool overwrite,
            [NotNull]IXm8State xm8State, [NotNull]PulbishHandler<T> publishFunc, [NotNull]ITable tbl,
            [CanBeNull]out string reason)
        {
            // Copied into a list so the first owned profile can be taken by index.
            var currProfiles = new List<string>(xm8State.OwnedProfiles);

            if (currProfiles.Count == 0)
            {
                reason = RS.NO_PROFILES_TO_PUBLISH;
                return false;
            }

            SmartObject smartObj;

            if (!publishFunc(keys, overwrite, xm8State, out smartObj, out reason))
                return false;

            var lstSmartObjects = new List<SmartObject>();

            if (smartObj != null)
                lstSmartObjects.Add(smartObj);

            string currCompanyName = xm8State.CoreTables.ProfileMethods.GetProfileName(currProfiles[0]);

            if (!PublishSmartObjectZip(lstSmartObjects, currCompanyName, null, xm8State.CompanyType, tbl, xm8State,
                out reason))
                return false;

            reason = null;
            return true;
        }

        #endregion

        #region -- company headers --

        /// <summary>
        /// Publish Company Headers
        /// </summary>
        /// <param name="profiles">profiles filter (null all current profiles)</param>
        /// <param name="keys">keys (null for all)</param>
        /// <param name="overwrite">overwrite records (used only if keys is null)</param>
        /// <param name="companyTypeOnly">publish to company type only?</param>
        /// <param name="xm8State">ixrerio state</param>
        /// <param name="reason">reason for fail</param>
        /// <returns>true if successs</returns>
        public static bool PublishCompanyHeaders([CanBeNull]IEnumerable<string> profiles, [CanBeNull]IEnumerable<CompanyHeaderKey> keys, 
            bool overwrite, bool companyTypeOnly,
            [NotNull]IXm8State xm8State, [CanBeNull]out string reason)
        {
            return Publish(profiles, keys, overwrite, companyTypeOnly, xm8State, PublishCompanyHeaderProfile,
                xm8State.Xm8Tables.CompanyHeader, out reason);
        }


        /// <summary>
        /// Exports the company header table of the current profile into a fresh temp folder and
        /// wraps the files via CreateProfileSmartObject. The finally block deletes the folder
        /// recursively whether export or zipping succeeded, failed or threw; by then the file
        /// contents are held in the zip bytes of the smart object.
        /// </summary>
        private static bool PublishCompanyHeaderProfile([CanBeNull]IEnumerable<CompanyHeaderKey> keys, bool overwrite,
            [NotNull]IXm8State xm8State, [CanBeNull]out SmartObject smartObj, [CanBeNull]out string reason)
        {
            smartObj = null;

            string baseTempPath = Paths.GetTempFilename(xm8State.Instance);

            Directory.CreateDirectory(baseTempPath);

            ICompanyHeader tblCompanyHeader = xm8State.Xm8Tables.CompanyHeader;

            try
            {
                if (keys != null)        // re-dump everything if selected
                    overwrite = false;

                var files = new List<string>();

                // Export fills files with full paths under baseTempPath; a false return passes its
                // reason straight up and Publish stops with no package written.
                if (!tblCompanyHeader.Export(baseTempPath, true, ExportStyleEnum.Auto, true, overwrite, ref files, out reason))
                    return false;

                // The table's own Profile supplies both the profile name for the description and
                // the profile code in the base name.
                string profileName = xm8State.CoreTables.ProfileMethods.GetProfileName(tblCompanyHeader.Profile);

                if (!CreateProfileSmartObject(tblCompanyHeader, files, baseTempPath.Length,
                    tblCompanyHeader.Profile, profileName, out smartObj, out reason))
                    return false;
            }
            finally
            {
                Directory.Delete(baseTempPath, true);
            }

            reason = null;
            return true;
        }

        #endregion


        #region -- model statements --

        /// <summary>
        /// Entry point for model opening statements; parameters mean the same as for
        /// PublishCompanyHeaders, and the work runs per profile through Publish.
        /// </summary>
        public static bool PublishModelStatements([CanBeNull]IEnumerable<string> profiles,
            [CanBeNull]IEnumerable<ModelOpeningStatementKey> keys, bool overwrite, bool companyTypeOnly,
            [NotNull]IXm8State xm8State, [CanBeNull]out string reason)
        {
            return Publish(profiles, keys, overwrite, companyTypeOnly, xm8State, PublishModelStatementProfile,
                xm8State.Xm8Tables.ModelOpeningStatement, out reason);
        }


        /// <summary>
        /// Same export-and-wrap flow as the company header handler, applied to the model opening
        /// statement table.
        /// </summary>
        private static bool PublishModelStatementProfile([CanBeNull]IEnumerable<ModelOpeningStatementKey> keys, bool overwrite,
            [NotNull]IXm8State xm8State, [CanBeNull]out SmartObject smartObj, [CanBeNull]out string reason)
        {
            smartObj = null;

            string baseTempPath = Paths.GetTempFilename(xm8State.Instance);

            Directory.CreateDirectory(baseTempPath);

            IModelOpeningStatement tblModelStatement = xm8State.Xm8Tables.ModelOpeningStatement;

            try
            {
                if (keys != null)        // re-dump everything if selected
                    overwrite = false;

                var files = new List<string>();

                if (!tblModelStatement.Export(baseTempPath, true, ExportStyleEnum.Auto, true, overwrite, ref files, out reason))
                    return false;

                string profileName = xm8State.CoreTables.ProfileMethods.GetProfileName(tblModelStatement.Profile);

                if (!CreateProfileSmartObject(tblModelStatement, files, baseTempPath.Length,
                    tblModelStatement.Profile, profileName, out smartObj, out reason))
                    return false;
            }
            finally
            {
                Directory.Delete(baseTempPath, true);
            }

            reason = null;
            return true;
        }

        #endregion

        #region -- ebrcb --

        /// <summary>
        /// Entry point for the PCA table under the EBRCB name, run per profile through Publish like
        /// the other per-profile tables.
        /// </summary>
        public static bool PublishEBRCBs([CanBeNull]IEnumerable<string> profiles,
            [CanBeNull]IEnumerable<PCASelectionItem> keys, bool overwrite, bool companyTypeOnly,
            [NotNull]IXm8State xm8State, [CanBeNull]out string reason)
        {
            return Publish(profiles, keys, overwrite, companyTypeOnly, xm8State, PublishEBRCBProfile,
                xm8State.Xm8Tables.PCA, out reason);
        }

        /// <summary>
        /// Same export-and-wrap flow as the company header handler, applied to the PCA table.
        /// </summary>
        private static bool PublishEBRCBProfile([CanBeNull]IEnumerable<PCASelectionItem> keys, bool overwrite,
            [NotNull]IXm8State xm8State, [CanBeNull]out SmartObject smartObj, [CanBeNull]out string reason)
        {
            smartObj = null;

            string baseTempPath = Paths.GetTempFilename(xm8State.Instance);

            Directory.CreateDirectory(baseTempPath);

            IPCA tblPCA = xm8State.Xm8Tables.PCA;

            try
            {
                if (keys != null)        // re-dump everything if selected
                    overwrite = false;

                var files = new List<string>();

                if (!tblPCA.Export(baseTempPath, true, ExportStyleEnum.Auto, true, overwrite, ref files, out reason))
                    return false;

                string profileName = xm8State.CoreTables.ProfileMethods.GetProfileName(tblPCA.Profile);

                if (!CreateProfileSmartObject(tblPCA, files, baseTempPath.Length,
                    tblPCA.Profile, profileName, out smartObj, out reason))
                    return false;
            }
            finally
            {
                Directory.Delete(baseTempPath, true);
            }

            reason = null;
            return true;
        }

        #endregion

        #region -- user roles --

        /// <summary>
        /// Publishes user roles once through PublishProfileLess rather than per profile, so the
        /// package holds at most one smart object.
        /// </summary>
        public static bool PublishUserRoles([CanBeNull]IEnumerable<string> keys, bool overwrite,
            [NotNull]IXm8State xm8State, [CanBeNull]out string reason)
        {
            return PublishProfileLess(keys, overwrite, xm8State, PublishUserRoleProfile,
                xm8State.CoreTables.UserRoles, out reason);
        }

        /// <summary>
        /// Same export-and-wrap flow for the user-roles table, but with no profile code or name,
        /// giving a base name ending in an underscore and a description starting with a space;
        /// because the table is IUserRoles, its version entry ends in ABOVE.
        /// </summary>
        private static bool PublishUserRoleProfile([CanBeNull]IEnumerable<string> keys, bool overwrite,
            [NotNull]IXm8State xm8State, [CanBeNull]out SmartObject smartObj, [CanBeNull]out string reason)
        {
            smartObj = null;

            string baseTempPath = Paths.GetTempFilename(xm8State.Instance);

            Directory.CreateDirectory(baseTempPath);

            IUserRoles tblUserRole = xm8State.CoreTables.UserRoles;

            try
            {
                if (keys != null)        // re-dump everything if selected
                    overwrite = false;

                var files = new List<string>();

                if (!tblUserRole.Export(baseTempPath, true, ExportStyleEnum.Auto, true, overwrite,ref files, out reason))
                    return false;

                if (!CreateProfileSmartObject(tblUserRole, files,baseTempPath.Length, null, null, out smartObj, out reason))
                    return false;
            }
            finally
            {
                Directory.Delete(baseTempPath, true);
            }

            reason = null;
            return true;
        }

        #endregion
    }

}
