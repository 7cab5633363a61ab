/*
 * Keeps a two-way lookup between real code/description pairs and their display forms, where each
 * pair is keyed as the code and description joined by "|". Add resolves the display strings
 * through TranslationStringPair.CheckDispSameAsEnglish, then stores one shared CodeAndDesc entry
 * under the real key and, when asked, under the display key too. RealToDisplay and DisplayToReal
 * build the same joined key for lookup and hand back the input pair unchanged when no entry
 * exists.
 */
using System.Collections.Generic;
using Core.Sys.NoRes;

namespace Core.Data
{
    // ================================================================================================================
    /// <summary>
    /// This class handles pairs of translations where both strings are unique.
    /// </summary>

    public class TranslationCodeAndDescUniquePair
    {
        /// <summary>
        /// Both maps share the same CodeAndDesc objects; a later Add with the same joined key
        /// replaces the earlier entry.
        /// </summary>
        private readonly Dictionary<string, CodeAndDesc> _realToDisp = new Dictionary<string, CodeAndDesc>();
        private readonly Dictionary<string, CodeAndDesc> _dispToReal = new Dictionary<string, CodeAndDesc>();

        // --------------------------------------------------------------------------------------------------------------
        public void Add([NotNull] string realCode, [NotNull] string realDesc, string dispCode, string dispDesc, bool bothDir)
        {
            TranslationStringPair.CheckDispSameAsEnglish(realCode, ref dispCode);
            TranslationStringPair.CheckDispSameAsEnglish(realDesc, ref dispDesc);

            var entry = new CodeAndDesc();
            entry.RealCode = realCode;
            entry.RealDesc = realDesc;
            entry.DispCode = dispCode;
            entry.DispDesc = dispDesc;

            // The entry is filled before these parameters are reused as keys, so it keeps the
            // separate code and description; e.g. "A1" and "Wall" become the key "A1|Wall".
            realCode = realCode + "|" + realDesc;
            dispCode = dispCode + "|" + dispDesc;

            _realToDisp[realCode] = entry;
            // With bothDir false only the real-to-display direction exists, so DisplayToReal
            // returns its input for that pair.
            if (bothDir)
            {
                _dispToReal[dispCode] = entry;
            }
        }

        // --------------------------------------------------------------------------------------------------------------
        [NotNull]
        public void RealToDisplay([NotNull] string realCode, [NotNull] string realDesc, out string dispCode, out string dispDesc)
        {
            CodeAndDesc entry;
              if (_realToDisp.TryGetValue(realCode + "|" + realDesc, out entry))
              {
            dispCode = entry.DispCode;
            dispDesc = entry.DispDesc;
            return;
              }

            dispCode = realCode;
            dispDesc = realDesc;
        }
        // --------------------------------------------------------------------------------------------------------------
        public void DisplayToReal([NotNull] string dispCode, [NotNull] string dispDesc, out string realCode, out string realDesc)
        {
            CodeAndDesc entry;
            if (_dispToReal.TryGetValue(dispCode + "|" + dispDesc, out entry))
            {
                realCode = entry.RealCode;
                realDesc = entry.RealDesc;
                return;
            }

            realCode = dispCode;
            realDesc = dispDesc;
        }
    }
}
