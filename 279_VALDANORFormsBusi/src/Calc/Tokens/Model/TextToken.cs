/*
 * Token carrying a text value: entered text or a rendered label.
 */
namespace VALDANOR.Forms.Busi.Calc.Tokens.Model
{
    public class TextToken : FieldToken
    {
        public string Value { get; set; }
    }
}
