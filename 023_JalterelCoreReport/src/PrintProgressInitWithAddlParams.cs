/*
 * Variant of PrintProgressInit that also passes dialog text and a cancel-button flag.
 */
namespace Jalterel.Core.Report
{
    public delegate void PrintProgressInitWithAddlParams(object sender, PrintProgress e, string dialogText, bool showCancelBtn);
}
