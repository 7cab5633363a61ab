/*
 * Works out which template layout a worksheet uses from the text in cell A1. SheetHasValidVersion
 * reads that cell, removes whitespace after the colon and passes the result to
 * GetVersionImportData, which maps exact version strings to a layout object.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.Res;
using Res = Ixrerio.Data.Res.RS;

namespace Ixrerio.Busi.Windows
{
    public class ContentsImportVersions
    {
        private const string VersionLocation = "A1";

        private const string V4_1 = "Template Version:4.1";
        private const string V4_2 = "Template Version:4.2";
        private const string V5_0 = "Template Version:5.0";

        /// <summary>
        /// The match is exact and case-sensitive, and any other text, including null, yields null.
        /// </summary>
        public static IContentsImportVersionData GetVersionImportData(string version)
        {
            switch (version)
            {
                case V4_1:
                    return new ContentsImportV4_1();
                case V4_2:
                    return new ContentsImportV4_2();
                case V5_0:
                    return new ContentsImportV5_0();

                default:
                    return null;
            }
        }

        public static bool SheetHasValidVersion(Worksheet worksheet, out IContentsImportVersionData versionData)
        {
            versionData = null;

            var range = worksheet.Range[VersionLocation];
            // A cell holding a number or a date, or an empty cell, gives null here, so the sheet
            // is rejected.
            string versionString = range.Value as string;
            if (string.IsNullOrEmpty(versionString))
            {
                return false;
            }

            // Sometimes there is a space after the : which fails the match.
            versionString = System.Text.RegularExpressions.Regex.Replace(versionString, @":\s*", ":");


            // For example "Template Version: 4.2" becomes "Template Version:4.2" and selects
            // ContentsImportV4_2.
            versionData = GetVersionImportData(versionString);

            return versionData != null;
        }
    }
}
