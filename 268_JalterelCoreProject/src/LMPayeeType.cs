/*
 * Payee kinds with explicit values: MortIns 0, Insured 1 and Other 2.
 */
namespace Jalterel.Core.Project
{
    using global::Sketch.CoreEnumerations;

    [XamlGenerateEnum]
    public enum LMPayeeType
    {
        MortIns = 0,
        Insured = 1,
        Other = 2
    }
}
