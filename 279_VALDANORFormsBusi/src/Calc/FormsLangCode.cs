/*
 * A dictionary from string keys to string code, with an empty constructor and one that fills it
 * from an existing dictionary.
 */
using System.Collections.Generic;

namespace VALDANOR.Forms.Busi.Calc
{
    public class FormsLangCode : Dictionary<string, string>
    {
        public FormsLangCode() : base()
        {
        }

        public FormsLangCode(Dictionary<string, string> code) : base(code)
        {
        }
    }
}
