/*
 * Token for a form group, adding nothing to the common element data.
 */
namespace VALDANOR.Forms.Busi.Calc.Tokens.Model
{
    public class GroupToken : FormElementToken
    {
    }
}
