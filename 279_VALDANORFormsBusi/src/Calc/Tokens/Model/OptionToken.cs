/*
 * One selected option: its id, rendered name and optional numeric value.
 */
namespace VALDANOR.Forms.Busi.Calc.Tokens.Model
{
    public class OptionToken
    {
        public string Name { get; set; }
        public string Id { get; set; }
        public double? NumberValue { get; set; }
    }
}
