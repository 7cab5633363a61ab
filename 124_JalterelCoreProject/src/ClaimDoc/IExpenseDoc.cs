/*
 * A billable expense entry: code, description, amount, hours, miles, charge and payment flags, and
 * a work type. Hours and Miles are decimal, and Amount is double.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IExpenseDoc
    {
        string CodeDesc { get; set; }
        double Amount { get; set; }
        string Code { get; set; }
        decimal Hours { get; set; }
        decimal Miles { get; set; }
        bool NoCharge { get; set; }
        bool PaidByEmployee { get; set; }
        bool PersonalCar { get; set; }
        bool Prorated { get; set; }
        WorkTypeEnum WorkType { get; set; }
    }
}
