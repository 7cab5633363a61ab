/*
 * Common token data: element id, visibility and the source component name.
 */
namespace VALDANOR.Forms.Busi.Calc.Tokens.Model
{
    public class FormElementToken
    {
        public string Id { get; set; }
        public bool IsShown { get; set; }
        public string Component { get; set; }
    }
}
