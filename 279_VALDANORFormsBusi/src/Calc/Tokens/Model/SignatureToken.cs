/*
 * Signature field token whose value only says whether it is signed.
 */
namespace VALDANOR.Forms.Busi.Calc.Tokens.Model
{
    public class SignatureToken : FieldToken
    {
        public bool Value { get; set; }
    }
}
