
/*
 * Delegate type for callbacks that are handed a ParseTemplate to configure.
 */
namespace Jalterel.Core.Report
{
    public delegate void ConfigureParseTemplateEventHandler(ParseTemplate template);
}
