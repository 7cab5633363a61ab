/*
 * Copies the invalid field code and its input status from one invalid-field record to another.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class InspectInvalidFieldDocExtensions
    {
        public static void CopyTo(this Jalterel.Core.Project.ProjDoc.IInspectInvalidFieldDoc source, Jalterel.Core.Project.ProjDoc.IInspectInvalidFieldDoc dest)
        {
            dest.InvalidField = source.InvalidField;
            dest.InputStatus = source.InputStatus;
        }
    }
}
