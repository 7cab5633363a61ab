/*
 * Runs one-time data migrations tracked by the preferences' ConvertedVersion string. Each public
 * entry first defaults a missing version to "1.4", then runs its step only when the step's version
 * sorts after the stored one, and records the step's version afterwards. The macro step copies
 * macros from the local itemSearch.db table into synced macros under newly generated codes and
 * returns those codes; the profile step copies profile codes from the local project filter into
 * preferences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Shared.ItemSearch.Macros;
using Shared.Managers;
using Shared.Util;
using Jalterel.Core.Pricelist;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Shared.Conversion
{
    public static class Conversions
    {
        public static List<string> ConvertMacrosIfNecessary(IXm8State xm8State)
        {
            // Stays null when no conversion runs, so callers treat null as nothing converted.
            List<string> listOfNewMacros = null;
            var prefs = FactoryManager.PreferenceFactory.Create();

            EnsurePrefsHasConvertedVersion(prefs);

            // Convert from local macro to synced macro
            if (NeedsConversion("1.3", prefs.ConvertedVersion))
            {
                listOfNewMacros = ConvertLocalMacrosToSyncedMacros(xm8State, prefs);
                // The version is recorded even when the helper returns null, for example when
                // itemSearch.db is absent, so this step is not attempted again.
                prefs.ConvertedVersion = "1.3";
            }

            return listOfNewMacros;
        }

        private static List<string> ConvertLocalMacrosToSyncedMacros(IXm8State xm8State, Shared.Interfaces.IPreferences prefs)
        {
            // we're grabbing the user macros straight from sql in case preferences are reset
            var userMacroDbFilePath = System.IO.Path.Combine(prefs.DatabaseDir, "itemSearch.db");

            // check that the file exists
            if (!System.IO.File.Exists(userMacroDbFilePath))
            {
                // Returns null without touching anything when the database file or its macro table
                // is missing.
                return null;
            }

            // create an operation object for the macro table
            var generalTableOps = new Xm8Operations.Xm8MacroTableOperations(xm8State);
            List<string> listOfNewMacros = null;

            // create the user macro table object
            using (Shared.ItemSearch.Macros.UserMacrosTable userMacroTable = new ItemSearch.Macros.UserMacrosTable(userMacroDbFilePath))
            {
                // make sure the table exists
                if (userMacroTable.TableExist())
                {
                    // convert and move the macro
                    var userMacroList = userMacroTable.GetAllMacros();
                    var allSaved = true;
                    if (userMacroList.Any()) // if the list is empty don't do anything
                    {
                        // Capacity is the macro count; the list may end up shorter because failed
                        // saves are filtered out below.
                        listOfNewMacros = new List<string>(userMacroList.Count); // make the list
                        // Macros that fail to save are left out of the result, and the table is then
                        // kept so they are not lost.
                        var savedCodes = userMacroList.                                                                     // start with user macro list
                                                                Select(macroListItem => userMacroTable.GetMacro(macroListItem.Code)). // get the user macro by its code
                                                                Select(userMacro => SaveAsSyncedMacro(userMacro, generalTableOps)).   // save the user macros as synced macros
                                                                ToList();
                        // ToList makes each save run exactly once before both lines read the
                        // results. With three macros where the second save fails, the list gets
                        // two new codes and allSaved is false.
                        listOfNewMacros.AddRange(savedCodes.Where(newMacroCode => newMacroCode != null));
                        allSaved = savedCodes.All(newMacroCode => newMacroCode != null);
                    }

                    // by dropping the table and its contents, we make sure that this conversion will only happen once per installation
                    if (allSaved)
                    {
                        // An empty table also counts as all saved, so it is dropped and the method
                        // returns null.
                        userMacroTable.DropMacroTables();
                    }
                }
            }

            return listOfNewMacros;
        }

        private static string SaveAsSyncedMacro(Shared.ItemSearch.Macros.UserMacro userMacro, global::Xm8Operations.IXm8MacroTableOperations generalTableOps)
        {
            // Each line item is copied into a new MacroLineItemDoc, and the synced macro gets a
            // freshly generated unique code rather than the user macro's code.
            var lineItemDocArray = new List<MacroLineItemDoc>(userMacro.MacroItems.Count);
            lineItemDocArray.AddRange(userMacro.MacroItems.Select(ConvertToMacroListItem));
            var generatedCode = generalTableOps.GenerateUniqueMacroCode();

            string errorMessage = null;
            var success = generalTableOps.AddUserMacroDoc(generatedCode, userMacro.Description, lineItemDocArray, ref errorMessage);

            // The error message from AddUserMacroDoc is discarded; the caller sees a failure only
            // as a null code.
            return success ? generatedCode : null;
        }

        private static MacroLineItemDoc ConvertToMacroListItem(Shared.ItemSearch.Macros.UserMacroItem macItem)
        {
            // Field-by-field copy: PriceNote is set to empty, CovType is cast to the synced enum
            // by its numeric value, and Tags is wrapped in a new TagCollection.
            return new MacroLineItemDoc
            {
                Act = macItem.Act,
                Attached = macItem.Attached,
                Bold = macItem.Bold,
                Calc = macItem.Calc,
                Cat = macItem.Cat,
                CompCode = macItem.CompCode,
                Cov = macItem.Cov,
                CovType = (Ixrerio.Data.CovBaseType) macItem.CovType,
                Div = macItem.Div,
                Excluded = macItem.Excluded,
                InternalNote = macItem.InternalNote,
                IsComponent = macItem.IsComponent,
                IsMILItem = macItem.IsMILItem,
                IsNote = macItem.IsNote,
                MILDeptID = macItem.MILDeptID,
                MILGroupID = macItem.MILGroupID,
                NoteText = macItem.NoteText,
                PriceNote = string.Empty,
                PWI = macItem.PWI,
                Recov = macItem.Recov,
                Sel = macItem.Sel,
                Tags = new Core.Data.TagCollection(macItem.Tags),
                TagsEdited = macItem.TagsEdited,
                Underline = macItem.Underline,
                UseDefaultAct = macItem.UseDefaultAct
            };
        }

        /// <summary>
        /// Same version gate as the macro step, using "1.4": a stored "1.3" runs it, while the
        /// "1.4" set for a null version skips it.
        /// </summary>
        public static void ConvertSyncedProfileCodesToBeInPreferencesIfNecessary(IXm8State xm8State, Shared.Interfaces.IPreferences preferences)
        {
            EnsurePrefsHasConvertedVersion(preferences);

            if (NeedsConversion("1.4", preferences.ConvertedVersion))
            {
                ConvertSyncedProfileCodesToBeInPreferences(xm8State, preferences);
                preferences.ConvertedVersion = "1.4";
            }
        }

        private static void ConvertSyncedProfileCodesToBeInPreferences(IXm8State xm8State, Shared.Interfaces.IPreferences preferences)
        {
            // Profile codes are read from the filter document named "local" and replace whatever
            // SyncedProfileCodes held.
            ProjFilterDoc filterDoc = Shared.Extensions.ProjectFilterModelExtension.GetFilterDoc(xm8State, "local");
            preferences.SyncedProfileCodes = filterDoc.GetProfiles();
        }

        private static void EnsurePrefsHasConvertedVersion(Shared.Interfaces.IPreferences preferences)
        {
            // A null version is treated as already at "1.4", so preferences without a version skip
            // every conversion step here.
            if (preferences.ConvertedVersion == null)
            {
                preferences.ConvertedVersion = "1.4";
            }
        }

        private static bool NeedsConversion(string compareVersion, string currentVersion)
        {
            // Versions compare as invariant-culture text, not as numbers: NeedsConversion("1.3",
            // "1.2") is true and NeedsConversion("1.4", "1.4") is false.
            return string.Compare(compareVersion, currentVersion, StringComparison.InvariantCulture) > 0;
        }

    }
}
