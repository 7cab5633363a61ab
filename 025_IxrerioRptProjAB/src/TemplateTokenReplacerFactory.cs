/*
 * Builds one map from token placeholders to values out of the estimate data, then gives each
 * template file a replacer picked by its extension. The constructor does the whole projection
 * accumulation once. Every replacer from GetTemplateReplacer shares that same dictionary. Null or
 * empty projection values are stored as empty strings.
 */
using System;
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;


namespace Ixrerio.Rpt.ProjAB
{
    public class TemplateTokenReplacerFactory
    {
        public const string DOCX_EXT = ".docx";
        public const string DOTX_EXT = ".dotx";
        public const string DOCM_EXT = ".docm";
        public const string DOTM_EXT = ".dotm";
        public const string DOC_EXT = ".doc";
        public const string DOT_EXT = ".dot";
        public const string XLSX_EXT = ".xlsx";
        public const string XLTX_EXT = ".xltx";
        public const string XLSM_EXT = ".xlsm";
        public const string XLTM_EXT = ".xltm";
        public const string XLS_EXT = ".xls";
        public const string XLT_EXT = ".xlt";


        private Dictionary<string, string> _tokenReplacements;


        public TemplateTokenReplacerFactory(EstData estData)
        {
            SetTokenReplacements(estData);
        }


        public TemplateTokenReplacer GetTemplateReplacer(string filePath)
        {
            // The last dot is used, so "a.b.docx" gives ".docx". A path with no dot, a dot only in
            // a folder name (giving something like ".x\file"), or an unlisted extension returns
            // null, and the callers shown skip that file.
            int dotIndex = filePath.LastIndexOf('.');
            if (dotIndex < 0)
                return null;

            // Lowercasing makes the match case-insensitive, so ".DOCX" picks the same replacer as
            // ".docx".
            string extension = filePath.Substring(dotIndex).ToLower();

            switch (extension)
            {
                case DOCX_EXT:
                case DOTX_EXT:
                case DOCM_EXT:
                case DOTM_EXT:
                    return new DocxTemplateTokenReplacer(filePath, _tokenReplacements);
                case DOC_EXT:
                case DOT_EXT:
                    // The same legacy-format replacer handles Word and Excel files. Its flag is
                    // true for .doc and .dot and false for .xls and .xlt.
                    return new DocXlsTemplateTokenReplacer(filePath, _tokenReplacements, true);
                case XLSX_EXT:
                case XLTX_EXT:
                case XLSM_EXT:
                case XLTM_EXT:
                    return new XlsxTemplateTokenReplacer(filePath, _tokenReplacements);
                case XLS_EXT:
                case XLT_EXT:
                    return new DocXlsTemplateTokenReplacer(filePath, _tokenReplacements, false);
                default:
                    return null;
            }
        }


        private void SetTokenReplacements(EstData estData)
        {
            _tokenReplacements = GetTokenReplacements(estData);
        }


        public static Dictionary<string, string> GetTokenReplacements([NotNull] EstData estData)
        {
            Dictionary<string, string> replacements = new Dictionary<string, string>();

            IXpertAlias xpertAliasData = estData.Xm8State.CoreTables.XpertAlias;

            bool isDaylightSavings = default(bool);
            TimeSpan utcDiff = default(TimeSpan);
            // The offset is written back onto estData.Adm, so building the replacements changes
            // the caller's estimate as a side effect.
            estData.GetZipGmtDiff(out utcDiff, out isDaylightSavings);

            estData.Adm.ZipUTCDiff = utcDiff;

            ProjAB projAB = new ProjAB(estData, Busi.ProjAccum.ProjAmountsIgnore.Paid);
            // The three settings calls come before AccumulateProjAmounts, so the accumulation runs
            // with settings taken from the estimate.
            projAB.SetActivityAccumSettingsBasedOnEstimate();
            projAB.SetCategoryAccumSettingsBasedOnEstimate();
            projAB.SetCoverageAccumSettingsBasedOnEstimate(false);
            projAB.AccumulateProjAmounts();

            List<XpertAliasSelectionItem> names = xpertAliasData.GetSelectionItems();

            foreach (XpertAliasSelectionItem name in names)
            {
                string prettyTokenName = estData.Xm8State.Translator.TokenCodeToDisplay(name.Name);

                AddTokenToReplacements(prettyTokenName, projAB.GetTokenValue, replacements);

                string tokenBase;

                // A coverage token also gets numbered variants, one for each coverage after the
                // first.
                if (projAB.IsCoverageToken(prettyTokenName, out tokenBase))
                {
                    ExpandCovItems(tokenBase, estData.Adm.CoverageLossInfo.Coverages.Count, projAB.GetTokenValue, replacements);
                }
            }

            return replacements;
        }


        private static void ExpandCovItems(string tokenBase, int covCount, Func<string, string> getValue,
                                           Dictionary<string, string> replacements)
        {
            // The loop starts at 2. With three coverages and base "X", it adds "X_2" and "X_3". A
            // count of 0 or 1 adds nothing.
            for (int i = 2; i <= covCount; i++)
            {
                string tokenName = tokenBase + "_" + i;
                AddTokenToReplacements(tokenName, getValue, replacements);
            }
        }


        private static void AddTokenToReplacements(string tokenName, Func<string, string> getValue,
                                                   Dictionary<string, string> replacements)
        {
            string mergeCode = OfficeBusi.BuildTokenPlaceholder(tokenName);

            string value = getValue(tokenName);
            value = string.IsNullOrEmpty(value) ? string.Empty : value;

            // Dictionary.Add throws ArgumentException on a duplicate key. That happens if two
            // aliases produce the same placeholder, or if an expanded name matches an existing
            // one.
            replacements.Add(mergeCode, value);
        }
    }
}
