/*
 * Describes a report template with six string fields. Even Permanent and LastUpdated are text
 * rather than bool or DateTime.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class ReportTemplateData
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Permanent { get; set; }
        public string Description { get; set; }
        public string LastUpdated { get; set; }
        public string BaseInstance { get; set; }
    }
}
