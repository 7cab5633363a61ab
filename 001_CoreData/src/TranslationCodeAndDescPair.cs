/*
 * Maps real codes to display codes and descriptions, and optionally maps display codes back to
 * real codes. Lookups return the input unchanged when no mapping exists.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.NoRes;

namespace Core.Data
{
	public class TranslationCodeAndDescPair
	{
		public void Add([NotNull] string realCode, [NotNull] string realDesc, string dispCode, string dispDesc, bool bothDir)
        {
			TranslationStringPair.CheckDispSameAsEnglish(realCode, ref dispCode);
			TranslationStringPair.CheckDispSameAsEnglish(realDesc, ref dispDesc);

			var item = new CodeAndDesc { RealDesc = realDesc, DispCode = dispCode, DispDesc = dispDesc };
			// Adding an existing real code replaces its entry. With bothDir, a repeated display
			// code points to the last real code added.
			_realToDisp[realCode] = item;
			if (bothDir)
				_dispToReal[dispCode] = realCode;
		}

        [NotNull]
        public string RealCodeToDisplay([NotNull] string realCode)
        {
            CodeAndDesc existing;
            if(_realToDisp.TryGetValue(realCode, out existing))
            {
                return existing.DispCode;
            }
            return realCode;
        }

        public string DisplayCodeToReal([NotNull] string dispCode)
        {
            string existing;
            if(_dispToReal.TryGetValue(dispCode, out existing))
            {
                return existing;
            }
            return dispCode;
        }

        public string RealDescToDisplay([NotNull] string realCode, string realDesc)
        {
            CodeAndDesc codeAndDesc;
            if (_realToDisp.TryGetValue(realCode, out codeAndDesc))
            {
                // The display description is used only when the stored real description matches
                // exactly, so an edited description stays as given.
                if (codeAndDesc.RealDesc == realDesc)
                    return codeAndDesc.DispDesc;
            }

            string baseCode, suffix;
            // Failing that, a code with a suffix is retried by its base code, and the description
            // must match there too.
            if (TranslationStringPair.SplitSuffix(realCode, out baseCode, out suffix))
            {
                if (_realToDisp.TryGetValue(baseCode, out codeAndDesc))
                {
                    if (codeAndDesc.RealDesc == realDesc)
                        return codeAndDesc.DispDesc;
                }
            }

            return realDesc;
        }

        public string RealDescToDisplayIgnoreMatch([NotNull] string realCode, string realDesc)
        {
            // Unlike RealDescToDisplay, this skips the description comparison and the suffix
            // retry: any mapped code returns its stored display description.
            CodeAndDesc codeAndDesc;
            if (_realToDisp.TryGetValue(realCode, out codeAndDesc))
            {
                return codeAndDesc.DispDesc;
            }
            return realDesc;
        }

        private readonly Dictionary<string, CodeAndDesc> _realToDisp = new Dictionary<string, CodeAndDesc>();
		private readonly Dictionary<string, string> _dispToReal = new Dictionary<string, string>();
	}
}
