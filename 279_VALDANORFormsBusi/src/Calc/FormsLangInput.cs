/*
 * Groups code dictionaries and token dictionaries under string keys, and BaseTokensKey always
 * returns the fixed key "base".
 */
using System.Collections.Generic;

namespace VALDANOR.Forms.Busi.Calc
{
    public class FormsLangInput
    {
        public static string BaseTokensKey => "base";

        public Dictionary<string, FormsLangCode> Code = new Dictionary<string, FormsLangCode>{ };

        public Dictionary<string, FormsLangTokens> Tokens = new Dictionary<string, FormsLangTokens>();
    }

}
