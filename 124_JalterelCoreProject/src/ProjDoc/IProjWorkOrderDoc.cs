/*
 * Holds one work order: a name, company and contact, plus its content as bytes.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IProjWorkOrderDoc
    {
        string Name { get; set; }
        string Company { get; set; }
        string Contact { get; set; }
        //RTF
        byte[] WorkOrder { get; set; }
    }
}
