/*
 * A day card: a collection of expense entries plus the employee, the branch and the start and
 * finish dates it covers.
 */
using System;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IEvvezoDayCardDoc : ICollectionDoc<IDayCardExpenseDoc>
    {
        string EmployeeName { get; set; }
        string EmployeeNumber { get; set; }
        string BranchNumber { get; set; }
        DateTime StartDate { get; set; }
        DateTime FinishDate { get; set; }
    }
}
