/*
 * Smart list: numeric ID with a get-only view of columns.
 */
namespace Jalterel.Core.Project
{
    public interface ISmartListDoc
    {
        IViewDoc View { get; }
        int ID { get; set; }
    }
}
