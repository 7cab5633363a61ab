/*
 * Copies a work order document's Name, Company, Contact and WorkOrder fields onto an existing
 * destination by assignment.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Project.ProjDoc;

    public static class ProjWorkOrderDocExtensions
    {
        public static void CopyTo(this IProjWorkOrderDoc source, IProjWorkOrderDoc dest)
        {
            dest.Name = source.Name;
            dest.Company = source.Company;
            dest.Contact = source.Contact;
            dest.WorkOrder = source.WorkOrder;
        }
    }
}
