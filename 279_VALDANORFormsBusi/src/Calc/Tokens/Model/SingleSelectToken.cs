/*
 * Token for single-choice fields; Name is an alias of Value, which holds the chosen option name or
 * the Other text.
 */
namespace VALDANOR.Forms.Busi.Calc.Tokens.Model
{
    public class SingleSelectToken : FieldToken
    {
        public string Value { get; set; }
        public string Name => Value;
        public string SelectedOptionId { get; set; }
        public double? NumberValue { get; set; }
        public bool IsOtherSelected { get; set; }
        public string OtherTextValue { get; set; }
    }
}
