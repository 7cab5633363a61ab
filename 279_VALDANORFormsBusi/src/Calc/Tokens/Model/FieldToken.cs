/*
 * Base for all field tokens, adding whether the field holds a value.
 */
namespace VALDANOR.Forms.Busi.Calc.Tokens.Model
{
    public abstract class FieldToken : FormElementToken
    {
        public bool HasValue { get; set; }
    }
}
