/*
 * Extends the shared mapping fields with a category string to form an account mapping row.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IQBAccountDoc : IQBBaseMappingDoc
    {
        string Cat { get; set; }
    }
}
