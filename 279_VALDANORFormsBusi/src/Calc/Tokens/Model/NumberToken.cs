/*
 * Number field token with its optional value, format name and currency type.
 */
namespace VALDANOR.Forms.Busi.Calc.Tokens.Model
{
    public class NumberToken : FieldToken
    {
        public double? Value { get; set; }
        public string FormatType { get; set; }
        public string CurrencyType { get; set; }
    }
}
