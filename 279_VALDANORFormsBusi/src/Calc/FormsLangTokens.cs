/*
 * A two-level dictionary from string key to string key to FormElementToken, whose second
 * constructor fills the outer level from an existing dictionary.
 */
using System.Collections.Generic;
using VALDANOR.Forms.Busi.Calc.Tokens.Model;

namespace VALDANOR.Forms.Busi.Calc
{
    public class FormsLangTokens : Dictionary<string, Dictionary<string, FormElementToken>>
    {
        public FormsLangTokens()
        {
        }

        public FormsLangTokens(Dictionary<string, Dictionary<string, FormElementToken>> tokens) : base(tokens)
        {
        }
    }

}
