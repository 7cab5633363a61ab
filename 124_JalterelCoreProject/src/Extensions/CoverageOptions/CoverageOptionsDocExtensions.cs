namespace Jalterel.Core.Project.Extensions.CoverageOptions
{
    using Jalterel.Core.Project.CoverageOptions;

    /// <summary>
    /// CoverageOptionsDoc extensions using coverage options document
    /// </summary>
    public static class CoverageOptionsDocExtensions
    {
        /// <summary>
        /// Gets the combined coverage name for display purposes to the user
        /// </summary>
        /// <param name="coverageOptionsDoc">The coverage options doc.</param>
        /// <param name="coverageOptionsCode">The coverage options code.</param>
        /// <param name="coverageCodeDesc">The coverage code description, if found.</param>
        /// <param name="coverageCauseOfLossDesc">The coverage cause of loss description, if found.</param>
        /// <param name="coverageCommentCodeDesc">The coverage comment code description, if found.</param>
        /// <param name="coverageReasonCodeDesc">The reason code description, if found.</param>
        /// <returns></returns>
        public static string GetCombinedCoverageNameEnglish(
            this ICoverageOptionsDoc coverageOptionsDoc,
            string coverageOptionsCode,
            out string coverageCodeDesc,
            out string coverageCauseOfLossDesc,
            out string coverageCommentCodeDesc,
            out string coverageReasonCodeDesc)
        {
            string coverageCode;
            string coverageCauseOfLoss;
            string coverageCommentCode;
            string coverageReasonCode;

            // The code is split on '|' into up to four parts, and any part that is missing comes
            // back as an empty string. For example, "A|B|C|D" gives "A", "B", "C" and "D", while
            // "A|B" gives "A" and "B" with empty comment and reason codes.
            CoverageOptionsDocExtensions.GetCoverageOptionPropertyCodes(
                coverageOptionsCode, out coverageCode, out coverageCauseOfLoss, out coverageCommentCode, out coverageReasonCode);

            // The raw codes are used as the output descriptions by default, so every out parameter
            // has a value even when there is no options document to look them up in.
            coverageCodeDesc = coverageCode;
            coverageCauseOfLossDesc = coverageCauseOfLoss;
            coverageCommentCodeDesc = coverageCommentCode;
            coverageReasonCodeDesc = coverageReasonCode;

            if (coverageOptionsDoc != null)
            {
                coverageCodeDesc = coverageOptionsDoc.GetCoverageCodeDescEnglish(coverageCode);
                coverageCauseOfLossDesc = coverageOptionsDoc.GetCoverageCauseOfLossDescEnglish(coverageCauseOfLoss);
                coverageCommentCodeDesc = coverageOptionsDoc.GetCoverageCommentCodeDescEnglish(coverageCommentCode);
                coverageReasonCodeDesc = coverageOptionsDoc.GetCoverageReasonCodeDescEnglish(coverageReasonCode);
            }

            // Only the coverage code and the cause of loss are shown as descriptions. The comment
            // and reason parts of the name use the raw codes, even though their descriptions are
            // returned through the out parameters.
            return CoverageOptionsDocExtensions.GetCombinedCoverageName(coverageCodeDesc, coverageCauseOfLossDesc, coverageCommentCode, coverageReasonCode);
        }

        /// <summary>
        /// Gets the combined coverage name for display purposes to the user
        /// </summary>
        /// <param name="coverageOptionsDoc">The coverage options doc.</param>
        /// <param name="coverageOptionsCode">The coverage options code.</param>
        /// <returns></returns>
        public static string GetCombinedCoverageName(
            this ICoverageOptionsDoc coverageOptionsDoc,
            string coverageOptionsCode)
        {
            string coverageCode;
            string coverageCauseOfLoss;
            string coverageCommentCode;
            string coverageReasonCode;

            // For "A|B|C|D" the displayed name is "descA - descB - C - D": the comment and reason
            // codes are always shown raw.
            CoverageOptionsDocExtensions.GetCoverageOptionPropertyCodes(
                coverageOptionsCode, out coverageCode, out coverageCauseOfLoss, out coverageCommentCode, out coverageReasonCode);

            var coverageCodeDesc = coverageCode;
            var coverageCauseOfLossDesc = coverageCauseOfLoss;

            if (coverageOptionsDoc != null)
            {
                coverageCodeDesc = coverageOptionsDoc.GetCoverageCodeDesc(coverageCode);
                coverageCauseOfLossDesc = coverageOptionsDoc.GetCoverageCauseOfLossDesc(coverageCauseOfLoss);
            }

            return CoverageOptionsDocExtensions.GetCombinedCoverageName(coverageCodeDesc, coverageCauseOfLossDesc, coverageCommentCode, coverageReasonCode);
        }

        /// <summary>
        /// Gets the combined coverage name for additional upgrade.
        /// </summary>
        /// <param name="coverageOptionsDoc">The coverage options doc.</param>
        /// <param name="coverageOptionsCode">The coverage options code.</param>
        /// <param name="isUpgrade">if set to <c>true</c> [is upgrade].</param>
        /// <returns></returns>
        public static string GetCombinedCoverageNameForAdditionalUpgrade(
            this ICoverageOptionsDoc coverageOptionsDoc,
            string coverageOptionsCode,
            bool isUpgrade)
        {
            string coverageCode;
            string coverageCauseOfLoss;
            string coverageCommentCode;
            string coverageReasonCode;

            CoverageOptionsDocExtensions.GetCoverageOptionPropertyCodes(
                coverageOptionsCode, out coverageCode, out coverageCauseOfLoss, out coverageCommentCode, out coverageReasonCode);

            var coverageCodeDesc = coverageCode;
            var coverageCauseOfLossDesc = coverageCauseOfLoss;

            if (coverageOptionsDoc != null)
            {
                coverageCodeDesc = coverageOptionsDoc.GetCoverageCodeDesc(coverageCode);
                coverageCauseOfLossDesc = coverageOptionsDoc.GetCoverageCauseOfLossDesc(coverageCauseOfLoss);
            }

            // When isUpgrade is true, the fixed code "BC" replaces whatever reason code was
            // parsed.
            return CoverageOptionsDocExtensions.GetCombinedCoverageName(
                coverageCodeDesc, coverageCauseOfLossDesc, coverageCommentCode, isUpgrade ? "BC" : coverageReasonCode);
        }

        /// <summary>
        /// Gets the combined coverage name.
        /// </summary>
        /// <param name="coverageCode">The coverage code.</param>
        /// <param name="coverageCauseOfLoss">The cause of loss.</param>
        /// <param name="coverageCommentCode">The comment code.</param>
        /// <param name="coverageReasonCode">The reason code.</param>
        /// <returns></returns>
        public static string GetCombinedCoverageName(string coverageCode, string coverageCauseOfLoss, string coverageCommentCode, string coverageReasonCode)
        {
            // If either the coverage description or the cause of loss description is null, the
            // whole name is empty. The comment and reason parts are added only when they are
            // non-empty, so "A|B||" gives "A - B".
            if (coverageCode != null && coverageCauseOfLoss != null)
            {
                return coverageCode + " - " + coverageCauseOfLoss + 
                    (string.IsNullOrEmpty(coverageCommentCode) ? string.Empty : " - " + coverageCommentCode) +
                    (string.IsNullOrEmpty(coverageReasonCode) ? string.Empty : " - " + coverageReasonCode);
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the coverage options delimited string.
        /// </summary>
        /// <param name="coverageCode">The coverage code.</param>
        /// <param name="coverageCauseOfLoss">The coverage cause of loss.</param>
        /// <param name="coverageCommentCode">The coverage comment code.</param>
        /// <param name="coverageReasonCode">The coverage reason code.</param>
        /// <returns></returns>
        public static string GetCoverageOptionsDelimitedString(string coverageCode, string coverageCauseOfLoss, string coverageCommentCode, string coverageReasonCode)
        {
            // This is the inverse of GetCoverageOptionPropertyCodes. A value that itself contains
            // '|' would move every later part along by one position when the string is parsed
            // back.
            return coverageCode + "|" + coverageCauseOfLoss + "|" + coverageCommentCode + "|" + coverageReasonCode;
        }

        /// <summary>
        /// Gets the coverage option property codes.
        /// </summary>
        /// <param name="delimitedCode">The delimited code.</param>
        /// <param name="coverageCode">The coverage code.</param>
        /// <param name="coverageCauseOfLoss">The coverage cause of loss.</param>
        /// <param name="coverageCommentCode">The coverage comment code.</param>
        /// <param name="coverageReasonCode">The coverage reason code.</param>
        public static void GetCoverageOptionPropertyCodes(
            string delimitedCode,
            out string coverageCode,
            out string coverageCauseOfLoss,
            out string coverageCommentCode,
            out string coverageReasonCode)
        {
            // All four outputs start as empty, never null, so callers can read any of them after
            // an early return. A null delimitedCode throws at the Contains call.
            coverageCode = coverageCauseOfLoss = coverageCommentCode = coverageReasonCode = string.Empty;

            // A string with no '|' yields nothing at all, not even a coverage code. For example,
            // "A" gives four empty strings.
            if (!delimitedCode.Contains("|"))
            {
                return;
            }

            var index = delimitedCode.IndexOf('|');
            coverageCode = delimitedCode.Substring(0, index);

            // A trailing '|' ends the parse here. For example, "A|" gives only the coverage code.
            if (delimitedCode.Length <= index + 1)
            {
                return;
            }

            delimitedCode = delimitedCode.Substring(index + 1);

            // The cause of loss is filled only if a second '|' follows it. For example, "A|B"
            // keeps B in the remainder and returns an empty cause of loss.
            if (!delimitedCode.Contains("|"))
            {
                return;
            }

            index = delimitedCode.IndexOf('|');
            coverageCauseOfLoss = delimitedCode.Substring(0, index);

            if (delimitedCode.Length <= index + 1)
            {
                return;
            }

            delimitedCode = delimitedCode.Substring(index + 1);

            if (!delimitedCode.Contains("|"))
            {
                return;
            }

            index = delimitedCode.IndexOf('|');

            coverageCommentCode = delimitedCode.Substring(0, index);

            if (delimitedCode.Length <= index + 1)
            {
                return;
            }

            // Everything after the third '|' becomes the reason code, including any further '|'
            // characters. For example, "A|B|C|D|E" gives the reason code "D|E".
            coverageReasonCode = delimitedCode.Substring(index + 1);
        }
    }
}
