/*
 * Two translation tables between real codes and descriptions and the ones shown to the user.
 * TranslationCodeAndDescUniquePair keys on code and description together, joined by '|', in both
 * directions. TranslationCodeAndDescPair keys on the real code alone and checks descriptions
 * against the stored entry. Both pass display values through
 * TranslationStringPair.CheckDispSameAsEnglish before storing them, and a failed lookup returns
 * the input unchanged, except in the overloads that return null.
 */
using System.Collections.Generic;

using Core.Sys;

namespace Core.Data
{
	public class TranslationCodeAndDescUniquePair
	{
	    /// <summary>
	    /// Keys are realCode + '|' + realDesc; _dispToReal uses the same layout with the display
	    /// values.
	    /// </summary>
	    private readonly Dictionary<string, CodeAndDesc> _realToDisp = new Dictionary<string, CodeAndDesc>();
		private readonly Dictionary<string, CodeAndDesc> _dispToReal = new Dictionary<string, CodeAndDesc>();

		public void Add([NotNull] string realCode,
						[NotNull] string realDesc,
						string dispCode,
						string dispDesc,
						bool bothDir)
		{
			TranslationStringPair.CheckDispSameAsEnglish(realCode, ref dispCode);
			TranslationStringPair.CheckDispSameAsEnglish(realDesc, ref dispDesc);
			// Built before the parameters are reused as keys below, so the entry holds the
			// separate code and description strings.
			var both = new CodeAndDesc
						   {
							   RealCode = realCode,
							   RealDesc = realDesc,
							   DispCode = dispCode,
							   DispDesc = dispDesc
						   };
			// For example, code "M1" with description "Bolt" gives the key "M1|Bolt".
			realCode = realCode + '|' + realDesc;
			dispCode = dispCode + '|' + dispDesc;

			// A later Add with the same key replaces the earlier entry instead of throwing.
			_realToDisp[realCode] = both;
			// With bothDir false the pair is only translated from real to display.
			if (bothDir)
			{
				_dispToReal[dispCode] = both;
			}
		}

		[NotNull]
		public void RealToDisplay([NotNull] string realCode,
                                      [NotNull] string realDesc,
                                      out string dispCode,
                                      out string dispDesc)
		{
			CodeAndDesc codeAndDesc;
			// Both code and description must match a stored pair; otherwise the real values are
			// returned as the display values.
			if (_realToDisp.TryGetValue(realCode + '|' + realDesc, out codeAndDesc))
			{
				dispCode = codeAndDesc.DispCode;
				dispDesc = codeAndDesc.DispDesc;
				return;
			}
			dispCode = realCode;
			dispDesc = realDesc;
		}

		public void DisplayToReal([NotNull] string dispCode, 
									[NotNull] string dispDesc, 
									out string realCode, 
									out string realDesc)
		{
			CodeAndDesc codeAndDesc;
			// Finds only pairs added with bothDir true; otherwise the display values are returned
			// as the real values.
			if (_dispToReal.TryGetValue(dispCode + '|' + dispDesc, out codeAndDesc))
			{
				realCode = codeAndDesc.RealCode;
				realDesc = codeAndDesc.RealDesc;
				return;
			}
			realCode = dispCode;
			realDesc = dispDesc;
		}
	}

    /// <summary>
    /// Forward lookups are keyed on the real code alone, and the reverse table maps a display code
    /// straight to its real code.
    /// </summary>
    public class TranslationCodeAndDescPair
    {
        private readonly Dictionary<string, CodeAndDesc> _realToDisp = new Dictionary<string, CodeAndDesc>();
        private readonly Dictionary<string, string> _dispToReal = new Dictionary<string, string>();

        public void Add([NotNull] string realCode,
                        [NotNull] string realDesc,
                        string dispCode,
                        string dispDesc,
                        bool bothDir)
        {
            TranslationStringPair.CheckDispSameAsEnglish(realCode, ref dispCode);
            TranslationStringPair.CheckDispSameAsEnglish(realDesc, ref dispDesc);
            // RealCode is left unset because the dictionary key already is the real code.
            var outSide = new CodeAndDesc
            {
                RealDesc = realDesc,
                DispCode = dispCode,
                DispDesc = dispDesc
            };
            // Adding the same real code again replaces its description and display values.
            _realToDisp[realCode] = outSide;
            if (bothDir)
            {
                _dispToReal[dispCode] = realCode;
            }
        }

        /// <summary>
        /// Returns the real code itself when it has no translation.
        /// </summary>
        [NotNull]
        public string RealCodeToDisplay([NotNull] string realCode)
        {
            CodeAndDesc codeAndDesc;
            if (_realToDisp.TryGetValue(realCode, out codeAndDesc))
            {
                return codeAndDesc.DispCode;
            }
            return realCode;
        }

        /// <summary>
        /// Unlike the one-argument overload, this returns null on a miss rather than the input.
        /// </summary>
        public string RealCodeToDisplay([NotNull] string realCode, bool retNullIfNotFound)
        {
            CodeAndDesc codeAndDesc;
            if (_realToDisp.TryGetValue(realCode, out codeAndDesc))
            {
                return codeAndDesc.DispCode;
            }
            return null;
        }


        /// <summary>
        /// Finds only codes added with bothDir true; otherwise it returns the display code
        /// unchanged.
        /// </summary>
        public string DisplayCodeToReal([NotNull] string dispCode)
        {
            string realCode;
            if (_dispToReal.TryGetValue(dispCode, out realCode))
            {
                return realCode;
            }
            return dispCode;
        }

        /// <summary>
        /// Returns null on a miss rather than the input.
        /// </summary>
        public string DisplayCodeToReal([NotNull] string dispCode, bool retNullIfNotFound)
        {
            string realCode;
            if (_dispToReal.TryGetValue(dispCode, out realCode))
            {
                return realCode;
            }
            return null;
        }

        /// <summary>
        /// Returns the display description only if the entry's stored real description equals
        /// realDesc. When TranslationStringPair.SplitSuffix splits the code, it retries with the
        /// prefix part, and it falls back to realDesc.
        /// </summary>
        public string RealDescToDisplay([NotNull] string realCode, string realDesc)
        {
            CodeAndDesc codeAndDesc;
            if (_realToDisp.TryGetValue(realCode, out codeAndDesc))
            {
                if (codeAndDesc.RealDesc == realDesc)
                {
                    return codeAndDesc.DispDesc;
                }
            }
            string unitPrefix;
            string unitSuffix;
            if (TranslationStringPair.SplitSuffix(realCode, out unitPrefix, out unitSuffix))
            {
                if (_realToDisp.TryGetValue(unitPrefix, out codeAndDesc))
                {
                    if (codeAndDesc.RealDesc == realDesc)
                    {
                        return codeAndDesc.DispDesc;
                    }
                }
            }
            return realDesc;
        }

        /// <summary>
        /// Returns the stored display description for the code without comparing the real
        /// description.
        /// </summary>
        public string RealDescToDisplayIgnoreMatch([NotNull] string realCode, string realDesc)
        {
            CodeAndDesc codeAndDesc;
            if (_realToDisp.TryGetValue(realCode, out codeAndDesc))
            {
                return codeAndDesc.DispDesc;
            }
            return realDesc;
        }

        /// <summary>
        /// Looks up by real code and returns the real description only if the stored display
        /// description equals dispDesc; otherwise it returns dispDesc.
        /// </summary>
        public string DisplayDescToReal([NotNull] string realCode, string dispDesc)
        {
            CodeAndDesc codeAndDesc;
            if (_realToDisp.TryGetValue(realCode, out codeAndDesc))
            {
                if (codeAndDesc.DispDesc == dispDesc)
                {
                    return codeAndDesc.RealDesc;
                }
            }
            return dispDesc;
        }
    }
    /// <summary>
    /// Entry shared by both tables; TranslationCodeAndDescPair leaves RealCode empty.
    /// </summary>
    internal sealed class CodeAndDesc
	{
		[NotNull]
		public string RealCode { get; set; }
		public string RealDesc { get; set; }
		[NotNull]
		public string DispCode { get; set; }
		public string DispDesc { get; set; }
	}
}
