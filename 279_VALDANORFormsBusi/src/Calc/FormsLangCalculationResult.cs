/*
 * Maps string keys to evaluated FormsLangResult values, adding nothing to Dictionary.
 */
using System.Collections.Generic;
using VALDANOR.Forms.Busi.Calc.Evaluation;

namespace VALDANOR.Forms.Busi.Calc
{
    public class FormsLangCalculationResult : Dictionary<string, FormsLangResult>
    {
    }
}
