/*
 * Pairs a Handlebars template key with its value, both plain strings.
 */
namespace Ixrerio.Db.Windows.Records
{
    public class PrecompiledHandlebarsTemplate
    {
        public string HandlebarsTemplateKey { get; set; }
        public string HandlebarsTemplateValue { get; set; }
    }
}
