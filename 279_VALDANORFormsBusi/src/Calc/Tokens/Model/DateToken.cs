/*
 * Date field token; the visitor stores the date as a round-trip string.
 */
namespace VALDANOR.Forms.Busi.Calc.Tokens.Model
{
    public class DateToken : FieldToken
    {
        public string Value { get; set; }
    }
}
