/*
 * Maps string keys to FormsLangCalculationResult dictionaries, giving a two-level result lookup.
 */
using System.Collections.Generic;

namespace VALDANOR.Forms.Busi.Calc
{
    public class FormsLangOutput : Dictionary<string, Busi.Calc.FormsLangCalculationResult>
    {
    }
}
